using System.Collections.Generic;

namespace Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data
{
    /// <summary>
    /// An update folder as loaded for installing: its version, changelog and update files.
    /// </summary>
    public class OtaInputData
    {
        public string otaDirectory;
        public string uuid;
        public string changelog;
        public DeviceVersionJson version;
        public readonly List<string> updateBinFile = new List<string>();
        public bool otaSuccess;
    }
}
