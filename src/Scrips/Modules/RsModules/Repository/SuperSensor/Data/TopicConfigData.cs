using System.Collections.Generic;

namespace Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data
{
    /// <summary>
    /// A topic the writer can record, with the compressed types offered for it.
    /// </summary>
    public class TopicConfigData
    {
        public string topic;
        public string type;
        public List<string> compressedTypeList = new List<string>();
    }
}
