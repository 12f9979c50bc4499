namespace Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data
{
    /// <summary>
    /// A topic chosen for recording and the compressed type to record it with.
    /// </summary>
    public class TopicSettingData
    {
        public string topic;
        public string compressedType;
    }
}
