/*
 * Drives the sensor view's top-left toolbar. It wires buttons, two sliders and hover tooltips to
 * the shared ConfigGlobal flags and the SuperSensorRepository. Clicks flip config values, then the
 * Update* helpers mirror those values into the "Select" marker images and push the full set of
 * show flags to the SDK through SetShowConfig. Point size and brightness make a round trip: a
 * slider move writes the config and raises an event, and this panel's own listener redraws the
 * text and slider while a guard stops that redraw from writing back. Switching between frame and
 * SLAM point clouds also starts or stops the SLAM data writer.
 */
using Assets.Libs.Core.Base.Presenters;
using Assets.Libs.Core;
using Assets.Libs.Util.Event;
using Assets.Scripts.Modules.RsLanguage;
using Assets.Scrips.Modules.RsConfig;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor;
using Assets.Scrips.RsUtils;
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

namespace Assets.Scrips.Modules.RsModules.LevelModules.SuperSensor.UIPresenters.SuperSensor
{
    public class SuperSensorMainPanel : BaseUiFramePresenter
    {
        /// <summary>
        /// Set while OnPointSizeChange or OnBrightnessChange assign a slider value in code. Setting
        /// Slider.value raises onValueChanged, so without this flag the slider handlers would write
        /// the config and raise the change event again from inside the redraw.
        /// </summary>
        private bool _isUpdateValue;
        private Button _buttonSetting;
        private Button _buttonDeviceSetting;
        private Button _buttonRgbImageEnable;
        private Image _buttonRgbImageSelect;

        private Button _buttonLanguageSwitchEn;
        /// <summary>
        /// This button is a child of the English button and is shown only while Chinese is the
        /// current language (see SystemLanguageChange). The two together therefore act as a single
        /// language toggle.
        /// </summary>
        private Button _buttonLanguageSwitchCn;
        private Button _buttonSaveStart;
        private Button _buttonSaveStop;
        /// <summary>
        /// Blinked on and off by StopWriteAnim on every frame's Update, whether or not the stop
        /// button is currently visible.
        /// </summary>
        private Image _saveStopImage;
        private Button _buttonLoadStart;
        private Button _buttonFrameEnable;
        private Image _buttonFrameEnableSelect;
        private Button _buttonSlamEnable;
        private Image _buttonSlamEnableSelect;
        private Button _buttonSetPointSize;
        private Button _buttonSetBrightness;

        private Transform _pointSizeSliderParent;
        private Button _pointSizeSliderParentClose;
        private Slider _sliderPointsSize;
        private TMP_Text _textPointsSize;
        private Button _buttonTextPointsSize;

        private Transform _brightnessSliderParent;
        private Button _brightnessSliderParentClose;
        private Slider _sliderBrightness;
        private TMP_Text _textBrightness;
        private Button _buttonTextBrightness;

        private Button _buttonResetSlam;
        /// <summary>
        /// Environment.TickCount value, in milliseconds, of the last blink toggle. It is seeded in
        /// OnInitialized so the first toggle comes about 400 ms later.
        /// </summary>
        private int _tickCountStopWriteAnim;
        private Camera _uiCamera;
        private ConfigGlobal _config;
        private SuperSensorRepository _model;

        /// <summary>
        /// Every control is looked up by a fixed hierarchy path under parent. If a child is missing
        /// or renamed, Find returns null and the chained GetComponent throws, so the paths here
        /// must match the prefab and the names tested in ShowTooltipEvent.
        /// </summary>
        protected override void InitComponent()
        {
            _buttonDeviceSetting = parent.Find("TopLeft/ButtonDeviceSetting").GetComponent<Button>();
            _buttonSetting = parent.Find("TopLeft/ButtonSensorSetting").GetComponent<Button>();
            _buttonRgbImageEnable = parent.Find("TopLeft/ButtonRgbImageEnable").GetComponent<Button>();
            _buttonRgbImageSelect = parent.Find("TopLeft/ButtonRgbImageEnable/Select").GetComponent<Image>();


            _buttonLanguageSwitchEn = parent.Find("TopLeft/ButtonLanguageSwitchEn").GetComponent<Button>();
            // The Chinese-language button is nested under the English one, and the stop-save
            // button is nested under the start-save button.
            _buttonLanguageSwitchCn = parent.Find("TopLeft/ButtonLanguageSwitchEn/ButtonLanguageSwitchCn").GetComponent<Button>();
            _buttonSaveStart = parent.Find("TopLeft/ButtonSaveStart").GetComponent<Button>();
            _buttonSaveStop = parent.Find("TopLeft/ButtonSaveStart/ButtonSaveStop").GetComponent<Button>();
            _saveStopImage = parent.Find("TopLeft/ButtonSaveStart/ButtonSaveStop/Image").GetComponent<Image>();
            _buttonLoadStart = parent.Find("TopLeft/ButtonLoadStart").GetComponent<Button>();
            _buttonFrameEnable = parent.Find("TopLeft/ButtonFrameEnable").GetComponent<Button>();
            _buttonFrameEnableSelect = parent.Find("TopLeft/ButtonFrameEnable/Select").GetComponent<Image>();
            _buttonSlamEnable = parent.Find("TopLeft/ButtonSlamEnable").GetComponent<Button>();
            _buttonSlamEnableSelect = parent.Find("TopLeft/ButtonSlamEnable/Select").GetComponent<Image>();
            _buttonSetPointSize = parent.Find("TopLeft/ButtonSetPointSize").GetComponent<Button>();
            _buttonSetBrightness = parent.Find("TopLeft/ButtonSetBrightness").GetComponent<Button>();
            _pointSizeSliderParent = parent.Find("TopLeft/PointSizeSliderParent");
            // The slider-popup controls are looked up relative to their popup root rather than
            // from parent.
            _pointSizeSliderParentClose = _pointSizeSliderParent.Find("BtnClose").GetComponent<Button>();
            _sliderPointsSize = _pointSizeSliderParent.Find("Slider").GetComponent<Slider>();
            _textPointsSize = _pointSizeSliderParent.Find("Text (TMP)").GetComponent<TMP_Text>();
            _buttonTextPointsSize = _pointSizeSliderParent.Find("ButtonTextPointsSize").GetComponent<Button>();
            _brightnessSliderParent = parent.Find("TopLeft/BrightnessSliderParent");
            _brightnessSliderParentClose = _brightnessSliderParent.Find("BtnClose").GetComponent<Button>();
            _sliderBrightness = _brightnessSliderParent.Find("Slider").GetComponent<Slider>();
            _textBrightness = _brightnessSliderParent.Find("Text (TMP)").GetComponent<TMP_Text>();
            _buttonTextBrightness = _brightnessSliderParent.Find("ButtonTextBrightness").GetComponent<Button>();
            _buttonResetSlam = parent.Find("TopLeft/ButtonResetSlam").GetComponent<Button>();
        }

        /// <summary>
        /// The stop-save button starts hidden and appears only once the repository reports that
        /// writing is on (OnStartWriteChange). SetSdkShowConfig reads _config and _model, so it
        /// depends on this method having run first.
        /// </summary>
        protected override void OnInitialized()
        {
            _buttonSaveStop.gameObject.SetActive(false);
            _tickCountStopWriteAnim = Environment.TickCount;
            _uiCamera = Singleton<SuperSensorRepository>.Instance.SceneCamera.uiCamera;
            _config = Singleton<ConfigGlobal>.Instance;
            _model = Singleton<SuperSensorRepository>.Instance;
        }

        /// <summary>
        /// Every handler added here is removed one for one in RemoveListener. A new control needs
        /// an entry in both places, and a hover entry in AddEventTooltip and RemoveEventTooltip if
        /// it should show a tooltip.
        /// </summary>
        protected override void AddListener()
        {
            _buttonSetting.onClick.AddListener(OnButtonSettingClick);
            _buttonDeviceSetting.onClick.AddListener(OnButtonDeviceSettingClick);
            _buttonRgbImageEnable.onClick.AddListener(OnButtonRgbImageEnableClick);
            _buttonLanguageSwitchEn.onClick.AddListener(OnLanguageSwitchEnClick);
            _buttonLanguageSwitchCn.onClick.AddListener(OnLanguageSwitchCnClick);
            _buttonSaveStart.onClick.AddListener(OnSaveStartClick);
            _buttonSaveStop.onClick.AddListener(OnSaveStopClick);
            _buttonLoadStart.onClick.AddListener(OnLoadStartClick);
            _buttonFrameEnable.onClick.AddListener(OnFrameClick);
            _buttonSlamEnable.onClick.AddListener(OnButtonSlamEnableClick);
            _buttonSetPointSize.onClick.AddListener(OnButtonSetPointSizeClick);
            _buttonSetBrightness.onClick.AddListener(OnButtonSetBrightnessClick);
            _pointSizeSliderParentClose.onClick.AddListener(OnPointSizeSliderParentCloseClick);
            _sliderPointsSize.onValueChanged.AddListener(OnSliderPointsSizeChange);
            _buttonTextPointsSize.onClick.AddListener(OnButtonTextPointsSizeClick);
            _brightnessSliderParentClose.onClick.AddListener(OnBrightnessSliderParentCloseClick);
            _sliderBrightness.onValueChanged.AddListener(OnSliderBrightnessChange);
            _buttonTextBrightness.onClick.AddListener(OnButtonTextBrightnessClick);
            _buttonResetSlam.onClick.AddListener(OnButtonResetSlamClick);

            AddEventTooltip();
        }

        protected override void RemoveListener()
        {
            _buttonSetting.onClick.RemoveListener(OnButtonSettingClick);
            _buttonDeviceSetting.onClick.RemoveListener(OnButtonDeviceSettingClick);
            _buttonRgbImageEnable.onClick.RemoveListener(OnButtonRgbImageEnableClick);
            _buttonLanguageSwitchEn.onClick.RemoveListener(OnLanguageSwitchEnClick);
            _buttonLanguageSwitchCn.onClick.RemoveListener(OnLanguageSwitchCnClick);
            _buttonSaveStart.onClick.RemoveListener(OnSaveStartClick);
            _buttonSaveStop.onClick.RemoveListener(OnSaveStopClick);
            _buttonLoadStart.onClick.RemoveListener(OnLoadStartClick);
            _buttonFrameEnable.onClick.RemoveListener(OnFrameClick);
            _buttonSlamEnable.onClick.RemoveListener(OnButtonSlamEnableClick);
            _buttonSetPointSize.onClick.RemoveListener(OnButtonSetPointSizeClick);
            _buttonSetBrightness.onClick.RemoveListener(OnButtonSetBrightnessClick);
            _pointSizeSliderParentClose.onClick.RemoveListener(OnPointSizeSliderParentCloseClick);
            _sliderPointsSize.onValueChanged.RemoveListener(OnSliderPointsSizeChange);
            _buttonTextPointsSize.onClick.RemoveListener(OnButtonTextPointsSizeClick);
            _brightnessSliderParentClose.onClick.RemoveListener(OnBrightnessSliderParentCloseClick);
            _sliderBrightness.onValueChanged.RemoveListener(OnSliderBrightnessChange);
            _buttonTextBrightness.onClick.RemoveListener(OnButtonTextBrightnessClick);
            _buttonResetSlam.onClick.RemoveListener(OnButtonResetSlamClick);

            RemoveEventTooltip();
        }

        /// <summary>
        /// Runs once per frame and only drives the stop-save blink.
        /// </summary>
        public override void Update()
        {
            StopWriteAnim();
        }

        /// <summary>
        /// These are named global events. Several are raised by this same class after it changes
        /// the config, so the panel redraws itself through the dispatcher instead of touching its
        /// own controls directly.
        /// </summary>
        protected override void AddEvent()
        {
            EventDispatcher.AddEventListener("OnPointSizeChange", OnPointSizeChange);
            EventDispatcher.AddEventListener("OnBrightnessChange", OnBrightnessChange);
            EventDispatcher.AddEventListener("OnWriteSwitchChange", OnStartWriteChange);
            EventDispatcher.AddEventListener("SystemLanguageChange", SystemLanguageChange);
        }

        protected override void RemoveEvent()
        {
            EventDispatcher.RemoveEventListener("OnPointSizeChange", OnPointSizeChange);
            EventDispatcher.RemoveEventListener("OnBrightnessChange", OnBrightnessChange);
            EventDispatcher.RemoveEventListener("OnWriteSwitchChange", OnStartWriteChange);
            EventDispatcher.RemoveEventListener("SystemLanguageChange", SystemLanguageChange);
        }

        /// <summary>
        /// Redraws the point-size popup from the config. The label shows the value's position
        /// within the slider's range, not the raw size. For example, with a range of 0.001 to 0.011
        /// and pointSize 0.006, the label is (0.006 − 0.001) / 0.01 = 0.5, shown as "0.5". The flag
        /// brackets the slider assignment so OnSliderPointsSizeChange ignores the callback it
        /// triggers.
        /// </summary>
        private void OnPointSizeChange()
        {
            _isUpdateValue = true;
            var rsConfigGlobal = Singleton<ConfigGlobal>.Instance;
            var min = _sliderPointsSize.minValue;
            var max = _sliderPointsSize.maxValue;
            var val = ((rsConfigGlobal.pointSize - min) / (max - min)).ToString("F1");
            _textPointsSize.text = val;
            _sliderPointsSize.value = rsConfigGlobal.pointSize;
            _isUpdateValue = false;
        }

        /// <summary>
        /// Unlike the point-size label, the brightness label shows the raw config value to one
        /// decimal place. The flag is again set around the slider assignment to stop the
        /// write-back.
        /// </summary>
        private void OnBrightnessChange()
        {
            _isUpdateValue = true;
            var rsConfigGlobal = Singleton<ConfigGlobal>.Instance;
            _textBrightness.text = rsConfigGlobal.brightness.ToString("F1");
            _sliderBrightness.value = rsConfigGlobal.brightness;
            _isUpdateValue = false;
        }

        /// <summary>
        /// Shows or hides the stop-save button to match the repository's write switch, whatever the
        /// source of the change.
        /// </summary>
        private void OnStartWriteChange()
        {
            var bWrite = Singleton<SuperSensorRepository>.Instance.SaveRecordData.WriteSwitch;
            _buttonSaveStop.gameObject.SetActive(bWrite);
        }

        /// <summary>
        /// Toggles the stop image's visibility every 400 ms or more. Example: with the last toggle
        /// at 1000, a tick of 1399 returns early, and a tick of 1400 toggles and stores 1400. The
        /// int subtraction still gives the elapsed time when TickCount wraps past int.MaxValue.
        /// </summary>
        private void StopWriteAnim()
        {
            var tick = Environment.TickCount;
            if (tick - _tickCountStopWriteAnim < 400)
            {
                return;
            }

            _tickCountStopWriteAnim = tick;
            _saveStopImage.enabled = !_saveStopImage.enabled;
        }

        /// <summary>
        /// Re-syncs every control with the current config each time the panel is shown, since the
        /// config may have changed while it was hidden. Each Update* call below sends the full show
        /// config to the SDK, so showing the panel issues SetShowConfig three times.
        /// </summary>
        public override void Enable()
        {
            base.Enable();
            SystemLanguageChange();
            UpdateEnableRgbCamera();
            OnPointSizeChange();
            OnBrightnessChange();
            UpdateFramePointCloudEnable();
            UpdateSlamPointCloudEnable();
            UpdateResetSlamEnable();
        }

        protected override void PreDispose()
        {
        }

        /// <summary>
        /// Mirrors the RGB flag into the marker image, pushes all show flags to the SDK, then
        /// notifies whatever listens for the RGB window change.
        /// </summary>
        private void UpdateEnableRgbCamera()
        {
            var rsConfigGlobal = Singleton<ConfigGlobal>.Instance;
            _buttonRgbImageSelect.enabled = rsConfigGlobal.enableSensorRgbCamera;
            SetSdkShowConfig();
            EventDispatcher.TriggerEvent("UpdateWindowRgbCameraEnableChange");
        }

        /// <summary>
        /// Same pattern as UpdateEnableRgbCamera, applied to the per-frame point-cloud flag.
        /// </summary>
        private void UpdateFramePointCloudEnable()
        {
            var rsConfigGlobal = Singleton<ConfigGlobal>.Instance;
            _buttonFrameEnableSelect.enabled = rsConfigGlobal.enableFramePointCloud;
            Debug.Log($"enableFrame : {rsConfigGlobal.enableFramePointCloud}");
            SetSdkShowConfig();
            EventDispatcher.TriggerEvent("UpdateFramePointCloudEnableChange");
        }

        private void UpdateSlamPointCloudEnable()
        {
            var rsConfigGlobal = Singleton<ConfigGlobal>.Instance;
            _buttonSlamEnableSelect.enabled = rsConfigGlobal.enableSlamPointCloud;
            Debug.Log($"enableSlam : {rsConfigGlobal.enableSlamPointCloud}");
            SetSdkShowConfig();
            EventDispatcher.TriggerEvent("UpdateSlamPointCloudEnableChange");
        }

        /// <summary>
        /// Reset SLAM can only be pressed while the SLAM point cloud is the active mode.
        /// </summary>
        private void UpdateResetSlamEnable()
        {
            var rsConfigGlobal = Singleton<ConfigGlobal>.Instance;
            _buttonResetSlam.interactable = rsConfigGlobal.enableSlamPointCloud;
        }

        /// <summary>
        /// Flips the RGB flag and sets the fullscreen camera type to Sensor before refreshing, so
        /// listeners of the change event see both values already updated.
        /// </summary>
        private void OnButtonRgbImageEnableClick()
        {
            var rsConfigGlobal = Singleton<ConfigGlobal>.Instance;
            rsConfigGlobal.enableSensorRgbCamera = !rsConfigGlobal.enableSensorRgbCamera;
            rsConfigGlobal.windowCameraFullScreenType = WindowCameraFullScreenType.Sensor;
            UpdateEnableRgbCamera();
        }

        /// <summary>
        /// Panels are opened by name through the dispatcher rather than by direct reference. The
        /// name string must match what the panel host expects.
        /// </summary>
        private void OnLoadStartClick()
        {
            EventDispatcher.TriggerEvent("OnShowRendering4DPanel", "LoadDataPanel", true);
        }

        /// <summary>
        /// Only asks the repository to stop. The stop button is hidden later, when the write-switch
        /// event reaches OnStartWriteChange.
        /// </summary>
        private void OnSaveStopClick()
        {
            Singleton<SuperSensorRepository>.Instance.SaveRecordData.StopWriter();
        }

        private void OnSaveStartClick()
        {
            EventDispatcher.TriggerEvent("OnShowRendering4DPanel", "SaveDataPanel", true);
        }

        /// <summary>
        /// The Chinese button is visible only while Chinese is current, so clicking it switches
        /// back to English. SystemLanguageChange then hides it again, if the language model raises
        /// SystemLanguageChange.
        /// </summary>
        private void OnLanguageSwitchCnClick()
        {
            LanguageModel.CurLanguage = Language.En;
        }

        /// <summary>
        /// The English button is always present, so while English is current it switches to
        /// Chinese, which reveals the nested Chinese button.
        /// </summary>
        private void OnLanguageSwitchEnClick()
        {
            LanguageModel.CurLanguage = Language.Ch;
        }

        /// <summary>
        /// Frame and SLAM point clouds are mutually exclusive: this sets frame on and SLAM off,
        /// refreshes both markers and the reset button, and applies a larger point size (0.005)
        /// than SLAM mode (0.003). Because SLAM is now off, SlamDataWriterEnable always takes its
        /// stop branch here, even if no writer was running.
        /// </summary>
        private void OnFrameClick()
        {
            var rsConfigGlobal = Singleton<ConfigGlobal>.Instance;
            rsConfigGlobal.enableFramePointCloud = true;
            rsConfigGlobal.enableSlamPointCloud = false;
            UpdateFramePointCloudEnable();
            UpdateSlamPointCloudEnable();
            UpdateResetSlamEnable();
            const float pointSize = 0.005f;
            SuperSensorRepositoryHelper.SetPointCloudSize(_model, pointSize);
            SlamDataWriterEnable();
        }

        /// <summary>
        /// Mirror of OnFrameClick with the flags reversed and a point size of 0.003.
        /// SlamDataWriterEnable then takes its start branch, which may begin writing SLAM data.
        /// </summary>
        private void OnButtonSlamEnableClick()
        {
            var rsConfigGlobal = Singleton<ConfigGlobal>.Instance;
            rsConfigGlobal.enableFramePointCloud = false;
            rsConfigGlobal.enableSlamPointCloud = true;
            UpdateFramePointCloudEnable();
            UpdateSlamPointCloudEnable();
            UpdateResetSlamEnable();
            const float pointSize = 0.003f;
            SuperSensorRepositoryHelper.SetPointCloudSize(_model, pointSize);
            SlamDataWriterEnable();
        }

        private void OnButtonSettingClick()
        {
            EventDispatcher.TriggerEvent("OnShowRendering4DPanel", "SettingsPanel", true);
        }

        /// <summary>
        /// Does nothing until ConfigGlobal reports Initialized, so the device manager cannot open
        /// before configuration is ready.
        /// </summary>
        private void OnButtonDeviceSettingClick()
        {
            if (!Singleton<ConfigGlobal>.Instance.Initialized) return;
            EventDispatcher.TriggerEvent("OnShowRendering4DPanel", "DeviceMangerPanel", true);
        }

        /// <summary>
        /// Each button gets the same show and hide callbacks. ShowTooltipEvent tells the buttons
        /// apart only by GameObject name.
        /// </summary>
        private void AddEventTooltip()
        {
            UnityEventUtil.AddGameObjectTriggerHoverOver(_buttonSetting.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_buttonDeviceSetting.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_buttonLanguageSwitchEn.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_buttonLanguageSwitchCn.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_buttonRgbImageEnable.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_buttonSaveStart.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_buttonSaveStop.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_buttonLoadStart.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_buttonFrameEnable.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_buttonSlamEnable.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_buttonSetPointSize.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_buttonTextPointsSize.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_buttonSetBrightness.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_buttonTextBrightness.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_buttonResetSlam.gameObject, ShowTooltipEvent, HideTooltipEvent);
        }

        /// <summary>
        /// Each button is null-checked before removal, so this tolerates being called when some
        /// lookups in InitComponent never completed.
        /// </summary>
        private void RemoveEventTooltip()
        {
            if (_buttonSetting != null) UnityEventUtil.RemoveGameObjectTriggerHoverOver(_buttonSetting.gameObject);
            if (_buttonDeviceSetting != null) UnityEventUtil.RemoveGameObjectTriggerHoverOver(_buttonDeviceSetting.gameObject);
            if (_buttonLanguageSwitchEn != null) UnityEventUtil.RemoveGameObjectTriggerHoverOver(_buttonLanguageSwitchEn.gameObject);
            if (_buttonLanguageSwitchCn != null) UnityEventUtil.RemoveGameObjectTriggerHoverOver(_buttonLanguageSwitchCn.gameObject);
            if (_buttonRgbImageEnable != null) UnityEventUtil.RemoveGameObjectTriggerHoverOver(_buttonRgbImageEnable.gameObject);
            if (_buttonSaveStart != null) UnityEventUtil.RemoveGameObjectTriggerHoverOver(_buttonSaveStart.gameObject);
            if (_buttonSaveStop != null) UnityEventUtil.RemoveGameObjectTriggerHoverOver(_buttonSaveStop.gameObject);
            if (_buttonLoadStart != null) UnityEventUtil.RemoveGameObjectTriggerHoverOver(_buttonLoadStart.gameObject);
            if (_buttonFrameEnable != null) UnityEventUtil.RemoveGameObjectTriggerHoverOver(_buttonFrameEnable.gameObject);
            if (_buttonSlamEnable != null) UnityEventUtil.RemoveGameObjectTriggerHoverOver(_buttonSlamEnable.gameObject);
            if (_buttonSetPointSize != null) UnityEventUtil.RemoveGameObjectTriggerHoverOver(_buttonSetPointSize.gameObject);
            if (_buttonTextPointsSize != null) UnityEventUtil.RemoveGameObjectTriggerHoverOver(_buttonTextPointsSize.gameObject);
            if (_buttonSetBrightness != null) UnityEventUtil.RemoveGameObjectTriggerHoverOver(_buttonSetBrightness.gameObject);
            if (_buttonTextBrightness != null) UnityEventUtil.RemoveGameObjectTriggerHoverOver(_buttonTextBrightness.gameObject);
            if (_buttonResetSlam != null) UnityEventUtil.RemoveGameObjectTriggerHoverOver(_buttonResetSlam.gameObject);
        }

        /// <summary>
        /// Chooses tooltip text from the exact name of the object under the pointer. If
        /// pointerEnter is a child with another name, the text stays empty and nothing is shown.
        /// The numbers are localisation keys passed to LanguageModel.
        /// </summary>
        private void ShowTooltipEvent(UnityEngine.EventSystems.PointerEventData data)
        {
            var obj = data.pointerEnter;
            if (obj == null) return;
            var t = obj.transform;
            var btnName = obj.name;

            var strTooltip = string.Empty;
            switch (btnName)
            {
                case "ButtonSensorSetting":
                    strTooltip = LanguageModel.GetCurLanguageValue(33);
                    break;
                case "ButtonDeviceSetting":
                    strTooltip = LanguageModel.GetCurLanguageValue(3);
                    break;
                case "ButtonLanguageSwitchEn":
                    strTooltip = LanguageModel.GetCurLanguageValue(1);
                    break;
                case "ButtonLanguageSwitchCn":
                    strTooltip = LanguageModel.GetCurLanguageValue(2);
                    break;
                case "ButtonRgbImageEnable":
                    strTooltip = LanguageModel.GetCurLanguageValue(4);
                    break;
                case "ButtonSaveStart":
                    strTooltip = LanguageModel.GetCurLanguageValue(5);
                    break;
                case "ButtonSaveStop":
                    strTooltip = LanguageModel.GetCurLanguageValue(6);
                    break;
                case "ButtonLoadStart":
                    strTooltip = LanguageModel.GetCurLanguageValue(7);
                    break;
                case "ButtonFrameEnable":
                    strTooltip = LanguageModel.GetCurLanguageValue(8);
                    break;
                case "ButtonSlamEnable":
                    strTooltip = LanguageModel.GetCurLanguageValue(9);
                    break;
                case "ButtonSetPointSize":
                    strTooltip = LanguageModel.GetCurLanguageValue(10);
                    break;
                case "ButtonTextPointsSize":
                    strTooltip = LanguageModel.GetCurLanguageValue(41);
                    break;
                case "ButtonSetBrightness":
                    strTooltip = LanguageModel.GetCurLanguageValue(39);
                    break;
                case "ButtonTextBrightness":
                    strTooltip = LanguageModel.GetCurLanguageValue(40);
                    break;
                case "ButtonResetSlam":
                    strTooltip = LanguageModel.GetCurLanguageValue(46);
                    break;
            }

            // A tooltip needs both text and a child named "Tooltip" under the hovered object. That
            // child's world position, converted to screen space through the UI camera, is where
            // the tooltip is anchored.
            if (string.IsNullOrEmpty(strTooltip)) return;
            var t1 = t.Find("Tooltip");
            if (t1 == null) return;
            var posScreenPoint = RectTransformUtility.WorldToScreenPoint(_uiCamera, t1.position);
            EventDispatcher.TriggerEvent("OnShowTooltipChange", posScreenPoint, strTooltip, true);
        }

        /// <summary>
        /// Hiding sends a zero position and empty text with the visibility flag set to false,
        /// whichever button was left.
        /// </summary>
        private void HideTooltipEvent(UnityEngine.EventSystems.PointerEventData data)
        {
            EventDispatcher.TriggerEvent("OnShowTooltipChange", Vector2.zero, string.Empty, false);
        }

        /// <summary>
        /// Always sends all six show flags together from the shared config, so every caller pushes
        /// the complete current state rather than only the flag it changed. The callback only logs
        /// completion.
        /// </summary>
        private void SetSdkShowConfig()
        {
            Debug.Log("call SetShowConfig start");
            Debug.Log($"enablePos:{_config.enablePos}  enableFramePointCloud:{_config.enableFramePointCloud}  enableSlamPointCloud:{_config.enableSlamPointCloud}" +
                      $"  enableTriangle:{_config.enableTriangle}  enableSensorRgbCamera:{_config.enableSensorRgbCamera}  " +
                      $"enableSensorDepthCamera:{_config.enableSensorDepthCamera}");
            _model.CommonOperationData.SetShowConfig(
                _config.enablePos,
                _config.enableFramePointCloud,
                _config.enableSlamPointCloud,
                _config.enableTriangle,
                _config.enableSensorRgbCamera,
                _config.enableSensorDepthCamera,
                () => { Debug.Log("call SetShowConfig res: finished"); });
        }

        /// <summary>
        /// Keeps the nested Chinese button's visibility tied to the current language. Enable calls
        /// this directly, so the toggle is correct on show as well as on the event.
        /// </summary>
        private void SystemLanguageChange()
        {
            _buttonLanguageSwitchCn.gameObject.SetActive(LanguageModel.CurLanguage == Language.Ch);
        }

        private void OnButtonSetPointSizeClick()
        {
            _pointSizeSliderParent.gameObject.SetActive(true);
        }

        private void OnPointSizeSliderParentCloseClick()
        {
            _pointSizeSliderParent.gameObject.SetActive(false);
        }

        /// <summary>
        /// Ignores callbacks caused by the panel's own redraw, and values equal to the current
        /// config. Otherwise it stores the new size and raises OnPointSizeChange, which returns to
        /// OnPointSizeChange above to refresh the label.
        /// </summary>
        private void OnSliderPointsSizeChange(float arg0)
        {
            if (_isUpdateValue) return;
            var rsConfigGlobal = Singleton<ConfigGlobal>.Instance;
            if (rsConfigGlobal.pointSize.Equals(arg0)) return;
            rsConfigGlobal.pointSize = arg0;
            EventDispatcher.TriggerEvent("OnPointSizeChange");
        }

        /// <summary>
        /// Clicking the label resets point size to ConfigGlobal.PointSizeDefault. No event is
        /// raised if the size already equals the default.
        /// </summary>
        private void OnButtonTextPointsSizeClick()
        {
            var rsConfigGlobal = Singleton<ConfigGlobal>.Instance;
            if (rsConfigGlobal.pointSize.Equals(ConfigGlobal.PointSizeDefault)) return;
            rsConfigGlobal.pointSize = ConfigGlobal.PointSizeDefault;
            EventDispatcher.TriggerEvent("OnPointSizeChange");
        }

        private void OnButtonSetBrightnessClick()
        {
            _brightnessSliderParent.gameObject.SetActive(true);
        }

        private void OnBrightnessSliderParentCloseClick()
        {
            _brightnessSliderParent.gameObject.SetActive(false);
        }

        /// <summary>
        /// Same guarded write-and-notify path as OnSliderPointsSizeChange, applied to brightness.
        /// </summary>
        private void OnSliderBrightnessChange(float arg0)
        {
            if (_isUpdateValue) return;
            var rsConfigGlobal = Singleton<ConfigGlobal>.Instance;
            if (rsConfigGlobal.brightness.Equals(arg0)) return;
            rsConfigGlobal.brightness = arg0;
            EventDispatcher.TriggerEvent("OnBrightnessChange");
        }

        /// <summary>
        /// Resets brightness to ConfigGlobal.BrightnessDefault, raising the event only when the
        /// value actually changes.
        /// </summary>
        private void OnButtonTextBrightnessClick()
        {
            var rsConfigGlobal = Singleton<ConfigGlobal>.Instance;
            if (rsConfigGlobal.brightness.Equals(ConfigGlobal.BrightnessDefault)) return;
            rsConfigGlobal.brightness = ConfigGlobal.BrightnessDefault;
            EventDispatcher.TriggerEvent("OnBrightnessChange");
        }

        /// <summary>
        /// After the SDK confirms the reset, the writer flag is cleared first and the handler for
        /// the active mode is then replayed. That replay re-sends the show config and point size.
        /// In SLAM mode the cleared flag lets SlamDataWriterEnable start a fresh writer.
        /// </summary>
        private void OnButtonResetSlamClick()
        {
            _model.SlamSdkData.ResetSlam(() =>
            {
                var rsConfigGlobal = Singleton<ConfigGlobal>.Instance;
                rsConfigGlobal.EnableSlamDataWriter = false;
                if (rsConfigGlobal.enableSlamPointCloud) OnButtonSlamEnableClick();
                if (rsConfigGlobal.enableFramePointCloud) OnFrameClick();
            });
        }

        /// <summary>
        /// In SLAM mode a writer is started only if none is marked running, the writer directory is
        /// set and exists on disk, and SlamDataExport is on. EnableSlamDataWriter becomes true only
        /// in the SDK's completion callback. In any other mode the writer is stopped, and once
        /// stopping completes the flag is cleared.
        /// </summary>
        private void SlamDataWriterEnable()
        {
            var slamSdkData = _model.SlamSdkData;
            var rsConfig = Singleton<ConfigGlobal>.Instance;
            if (rsConfig.enableSlamPointCloud)
            {
                if (rsConfig.EnableSlamDataWriter) return;
                if (string.IsNullOrEmpty(slamSdkData.slamDataWriterDirectory)) return;
                if (!Directory.Exists(slamSdkData.slamDataWriterDirectory)) return;
                if (rsConfig.SlamDataExport)
                {
                    _model.SlamSdkData.StartSlamDataWriter(slamSdkData.slamDataWriterDirectory, () =>
                    {
                        rsConfig.EnableSlamDataWriter = true;
                    });
                }
            }
            else
            {
                _model.SlamSdkData.StopSlamDataWriter(() =>
                {
                    rsConfig.EnableSlamDataWriter = false;
                    // When export is enabled, stopping the writer opens the PCD export panel.
                    // Because OnFrameClick always reaches this branch, this also happens when
                    // switching to frame mode.
                    if (rsConfig.SlamDataExport)
                    {
                        EventDispatcher.TriggerEvent("OnShowRendering4DPanel", "PcdExportPanel", true);
                    }
                });
            }
            
        }
    }
}
