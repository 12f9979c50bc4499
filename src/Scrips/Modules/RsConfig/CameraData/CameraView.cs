namespace Assets.Scrips.Modules.RsConfig.CameraData
{
    /// <summary>
    /// Camera presets. No preset switches to MemberSpecial.
    /// </summary>
    public enum CameraView
    {
        FrontView,
        Top,
        Bottom,
        Left,
        Right,
        Forward,
        Back,
        MemberSpecial
    }
}
