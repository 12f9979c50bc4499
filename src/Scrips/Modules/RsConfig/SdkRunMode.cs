namespace Assets.Scrips.Modules.RsConfig
{
    /// <summary>
    /// Values of AppConfig.runMode, passed to the SDK.
    /// </summary>
    public static class SdkRunMode
    {
        public const int Normal = 1;
        public const int Slam = 2;
    }
}
