using System.Collections.Generic;

namespace Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data
{
    /// <summary>
    /// Topics and time span of one record file, as the SDK reports them.
    /// </summary>
    public class FileTopicData
    {
        public readonly List<string> fileTopicList = new List<string>();
        public long startTimestampNs;
        public long endTimestampNs;

        public void Reset()
        {
            fileTopicList.Clear();
            startTimestampNs = 0;
            endTimestampNs = 0;
        }

        public override string ToString()
        {
            return $"FileTopicData topics:[{string.Join(",", fileTopicList)}] startNs:{startTimestampNs} endNs:{endTimestampNs}";
        }
    }
}
