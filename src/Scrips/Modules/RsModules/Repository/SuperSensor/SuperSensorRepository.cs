/*
 * Creates the sensor data objects one by one in Init, calling each one's Init in turn, with
 * Rendering first and the HMI interface last. Update forwards each tick to the device data and the
 * HMI interface. Dispose stops the reader, and the writer only when it is running, before it
 * disposes the rendering, version and SLAM data and destroys the HMI interface. Every property
 * stays null until Init runs, except SceneCamera.
 */
using Assets.Libs.Core;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data;
using Assets.Scrips.Modules.RsNet.Hmi;
using Assets.Scrips.Modules.UIPresenters.Dialog.Data;

namespace Assets.Scrips.Modules.RsModules.Repository.SuperSensor
{
    /// <summary>
    /// The sensor's data for the whole program: the frame buffer fed by the SDK and the record,
    /// picture, SLAM, device and setting operations. Init starts the SDK through Rendering first.
    /// </summary>
    public class SuperSensorRepository : Singleton<SuperSensorRepository>
    {
        public RenderBufferSdkData Rendering { get; private set; }
        public VersionData VersionData { get; private set; }
        public LoadRecordData LoadRecordData { get; private set; }
        public SaveRecordData SaveRecordData { get; private set; }
        public SlamSdkData SlamSdkData { get; private set; }
        public DeviceData DeviceData { get; private set; }
        public CommonOperationData CommonOperationData { get; private set; }
        /// <summary>
        /// Built at construction. Rendering4DLevelUnLoaded replaces it so the cached camera is not
        /// kept.
        /// </summary>
        public SceneCamera SceneCamera { get; private set; } = new SceneCamera();

        /// <summary>
        /// Update and Dispose use these properties, so calling either before Init throws a
        /// NullReferenceException.
        /// </summary>
        public void Init()
        {
            Rendering = new RenderBufferSdkData();
            Rendering.Init();
            VersionData = new VersionSdkData();
            VersionData.Init();
            LoadRecordData = new LoadRecordSdkData();
            LoadRecordData.Init();
            SaveRecordData = new SaveRecordSdkData();
            SaveRecordData.Init();
            SlamSdkData = new SlamSdkData();
            SlamSdkData.Init();
            DeviceData = new DeviceData();
            DeviceData.Init();
            // The only object here created without an Init call.
            CommonOperationData = new CommonOperationData();
            Singleton<HmiInterface>.Instance.Init();
        }

        public void Update()
        {
            DeviceData.Update();
            Singleton<HmiInterface>.Instance.Update();
        }

        public void Dispose()
        {
            // Called unconditionally and with no callback, even if no reader was started.
            LoadRecordData.StopReader();
            if (SaveRecordData.WriteSwitch)
            {
                SaveRecordData.StopWriter();
            }

            Rendering.Dispose();
            VersionData.Dispose();
            SlamSdkData.Dispose();
            Singleton<HmiInterface>.Instance.Destroy();
        }

        /// <summary>
        /// Drops what belonged to the unloaded level's scene.
        /// </summary>
        public void Rendering4DLevelUnLoaded()
        {
            // The fresh instance has no cached camera, so the next uiCamera access does a new
            // lookup.
            SceneCamera = new SceneCamera();
        }
    }
}
