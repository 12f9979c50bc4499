namespace Assets.Scrips.Modules.RsConfig
{
    /// <summary>
    /// Values of ConfigGlobal.windowCameraFullScreenType: the RGB image in the small window, or
    /// full screen. Sensor is the window mode the RGB toggle resets to.
    /// </summary>
    public static class WindowCameraFullScreenType
    {
        public const int WindowRgb = 0;
        public const int Rgb = 1;
        public const int Sensor = WindowRgb;
    }
}
