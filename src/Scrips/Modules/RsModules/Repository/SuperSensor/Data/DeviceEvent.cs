namespace Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data
{
    /// <summary>
    /// One device as the SDK lists it. Event type 1 means online.
    /// </summary>
    public class DeviceEvent
    {
        public string uuid;
        public uint eventType;
        public bool isOpen;
    }
}
