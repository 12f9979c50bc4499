namespace Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data
{
    /// <summary>
    /// The version.json of a device or of an update folder, e.g. {"sys_version":{"ota":"1.2.0"}}.
    /// </summary>
    public class DeviceVersionJson
    {
        public SysVersion sys_version;

        public class SysVersion
        {
            public string ota;
        }
    }
}
