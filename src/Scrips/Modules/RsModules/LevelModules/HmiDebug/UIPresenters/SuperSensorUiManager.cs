using Assets.Libs.Core.Base.Managers;
using Assets.Libs.Core.Base.Presenters;
using Assets.Libs.Util.Event;
using Assets.Scrips.Modules.RsModules.LevelModules.Dispatch.UIPresenters.Common;
using Assets.Scrips.Modules.RsModules.LevelModules.Dispatch.UIPresenters.ExecutorControl;
using Assets.Scrips.Modules.RsModules.LevelModules.Dispatch.UIPresenters.Setting;
using Assets.Scrips.Modules.RsModules.LevelModules.SuperSensor.UIPresenters.SuperSensor;
using UnityEngine;

namespace Assets.Scrips.Modules.RsModules.LevelModules.HmiDebug.UIPresenters
{
    /// <summary>
    /// Holds the panels of the SuperSensor level under their class names, which are the names
    /// sent with OnShowRendering4DPanel.
    /// </summary>
    public class SuperSensorUiManager : BasePresenterManager
    {
        protected override void Init()
        {
            base.Init();
            // Added in Init, so FilterUpdate puts the frame panels in the frame loop.
            Add<SuperSensorMainPanel>();
            Add<DeviceMangerPanel>();
            Add<SettingsPanel>();
            Add<LoadDataPanel>();
            Add<SaveDataPanel>();
            Add<PhoneRecordFilePanel>();
            Add<PlayerPanel>();
            Add<LoadingDataPanel>();
            Add<PcdExportPanel>();
            Add<OtaLocalVersionPanel>();
            Add<OtaInstallPanel>();
            Add<ImageTexturePanel>();
            Add<AlertPanel>();
            Add<HintPanel>();
            Add<TooltipPanel>();
            Add<LoadingPanel>();
        }

        /// <summary>
        /// Only the toolbar and the image view show at start; the others open on their events.
        /// </summary>
        protected override void OnInitialized()
        {
            base.OnInitialized();
            DisableAll();
            AlivePresenter(nameof(SuperSensorMainPanel), true);
            AlivePresenter(nameof(ImageTexturePanel), true);
        }

        protected override void AddEvent()
        {
            base.AddEvent();
            EventDispatcher.AddEventListener<string, bool>("OnShowRendering4DPanel", AlivePresenter);
        }

        protected override void RemoveEvent()
        {
            base.RemoveEvent();
            EventDispatcher.RemoveEventListener<string, bool>("OnShowRendering4DPanel", AlivePresenter);
        }

        private void Add<T>() where T : BasePresenter, new()
        {
            string presenterName = typeof(T).Name;
            AddPresenter<T>(presenterName, GameObject.Find("UIBase/Canvas/" + presenterName).transform, null);
        }
    }
}
