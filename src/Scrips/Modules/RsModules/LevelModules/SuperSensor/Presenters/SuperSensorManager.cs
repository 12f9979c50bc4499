using Assets.Libs.Core.Base.Managers;
using Assets.Scrips.Modules.RsModules.LevelModules.HmiDebug.Presenters.HmiDebug.SensorSdk;
using UnityEngine;

namespace Assets.Scrips.Modules.RsModules.LevelModules.SuperSensor.Presenters
{
    /// <summary>
    /// Holds the scene presenters of the SuperSensor level. The sensor frames are drawn under
    /// AutomaticDrive, the model root that the camera turns.
    /// </summary>
    public class SuperSensorManager : BasePresenterManager
    {
        protected override void Init()
        {
            base.Init();
            // Added in Init, so FilterUpdate puts the presenter in the frame loop.
            AddPresenter<SensorSdkFramePresenter>(nameof(SensorSdkFramePresenter),
                GameObject.Find("AutomaticDrive/SensorSdk").transform, null);
        }
    }
}
