/*
 * Drives the playback control bar for a recording held by the shared LoadRecordData. While the
 * reader switch is on, Update polls every 300 ms through UpdateStatus, which refreshes the frame
 * counter, timestamp, progress slider and pause button. The buttons forward play, pause, stop,
 * restart and single-frame steps to the data. Moving the slider turns its position into a relative
 * frame skip. The panel shows or hides itself on the reader-switch event, and hover handlers on
 * the buttons raise tooltip events placed through the UI camera.
 */
using System;
using Assets.Libs.Core;
using Assets.Libs.Core.Base.Presenters;
using Assets.Libs.Util.Event;
using Assets.Scrips.Modules.RsConfig;
using Assets.Scripts.Modules.RsLanguage;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data;
using Assets.Scrips.RsUtils;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scrips.Modules.RsModules.LevelModules.Dispatch.UIPresenters.Setting {

    public class PlayerPanel : BaseUiFramePresenter {
        private Button _preFrame;
        private Button _nextFrame;
        private Button _reStart;
        private Button _play;
        private Button _pause;
        private Button _exit;
        private Slider _progress;
        private TMP_Text _frameCount;
        private TMP_Text _timeStamp;
        /// <summary>
        /// Environment.TickCount in milliseconds at the last poll in Update, used to throttle
        /// refreshes.
        /// </summary>
        private int _tickCount;
        private LoadRecordData _data;
        private ConfigGlobal _config;
        /// <summary>
        /// Cached by UpdateStatus so a slider change can compute its skip from the last polled
        /// position.
        /// </summary>
        private int _totalFrameCount;
        private int _currentFrameIndex;

        /// <summary>
        /// Environment.TickCount at the last seek triggered by the slider, used to throttle seeks.
        /// </summary>
        private int _progressTickCount;
        /// <summary>
        /// True while UpdateStatus writes the slider, so the onValueChanged callback that write
        /// triggers is ignored instead of causing a seek.
        /// </summary>
        private bool _isUpdateValue;

        // 大屏UICamera
        private Camera _uiCamera;

        protected override void InitComponent() {
            _preFrame = parent.Find("BottomCenter/MainPanel/PreFrame").GetComponent<Button>();
            _nextFrame = parent.Find("BottomCenter/MainPanel/NextFrame").GetComponent<Button>();
            _play = parent.Find("BottomCenter/MainPanel/Play").GetComponent<Button>();
            _reStart = parent.Find("BottomCenter/MainPanel/ReStart").GetComponent<Button>();
            _pause = parent.Find("BottomCenter/MainPanel/Pause").GetComponent<Button>();
            _exit = parent.Find("BottomCenter/MainPanel/Exit").GetComponent<Button>();
            _progress = parent.Find("BottomCenter/MainPanel/Progress").GetComponent<Slider>();
            _frameCount = parent.Find("BottomCenter/MainPanel/FrameCount").GetComponent<TMP_Text>();
            _timeStamp = parent.Find("BottomCenter/MainPanel/TimeStamp").GetComponent<TMP_Text>();
        }

        protected override void OnInitialized() {
            _tickCount = System.Environment.TickCount;
            _data = SuperSensorRepository.Instance.LoadRecordData;
            // Used to project tooltip anchor positions to screen points.
            _uiCamera = SuperSensorRepository.Instance.SceneCamera.uiCamera;
            _config = ConfigGlobal.Instance;

            _totalFrameCount = 0;
            _currentFrameIndex = 0;
            _progressTickCount = System.Environment.TickCount;
            _isUpdateValue = false;
        }

        protected override void AddListener() {
            _preFrame.onClick.AddListener(OnBtnPreFrameClick);
            _nextFrame.onClick.AddListener(OnBtnNextFrameClick);
            _play.onClick.AddListener(OnBtnPlayClick);
            _reStart.onClick.AddListener(OnReStart);
            _pause.onClick.AddListener(OnBtnPauseClick);
            _exit.onClick.AddListener(OnBtnExitClick);
            _progress.onValueChanged.AddListener(OnProgressValueChange);

            AddEventTooltip();
        }

        protected override void RemoveListener() {
            _preFrame.onClick.RemoveListener(OnBtnPreFrameClick);
            _nextFrame.onClick.RemoveListener(OnBtnNextFrameClick);
            _play.onClick.RemoveListener(OnBtnPlayClick);
            _reStart.onClick.RemoveListener(OnReStart);
            _pause.onClick.RemoveListener(OnBtnPauseClick);
            _exit.onClick.RemoveListener(OnBtnExitClick);
            _progress.onValueChanged.RemoveListener(OnProgressValueChange);

            RemoveEventTooltip();
        }

        public override void Update() {
            // No polling happens while the reader switch is off.
            if (!_data.ReaderSwitch) {
                return;
            }
            int curTickCount = Environment.TickCount;
            // Refreshes at most once every 300 ms, however often Update runs.
            if (curTickCount - _tickCount < 300) {
                return;
            }
            _tickCount = curTickCount;
            UpdateStatus();
        }

        protected override void AddEvent() {
            EventDispatcher.AddEventListener("OnReaderSwitchChange", OnReaderSwitchChange);
        }

        protected override void RemoveEvent() {
            EventDispatcher.RemoveEventListener("OnReaderSwitchChange", OnReaderSwitchChange);
        }

        public override void Enable() {
            base.Enable();
            InitOnEnable();
            // Refreshes immediately so the bar is correct before the first throttled Update.
            UpdateStatus();
        }

        protected override void PreDispose() {
        }

        void InitOnEnable() {
            int runMode = _config.appConfig.runMode;
            _preFrame.interactable = runMode == SdkRunMode.Normal;
            _nextFrame.interactable = runMode == SdkRunMode.Normal;
            _progress.interactable = runMode == SdkRunMode.Normal;

            // 前端组要求临时修改
            _preFrame.interactable = false;
            _nextFrame.interactable = false;
            _progress.interactable = false;
        }

        void UpdateStatus() {
            // Asks the data to update its player status before its values are read below.
            _data.UpdatePlayerStatus(null);
            _isUpdateValue = true;
            _totalFrameCount = (int) _data.TotalFrameCount;
            _currentFrameIndex = _data.CurrentFrameIndex;

            // Shows a one-based index, so index 0 of 200 frames reads 1/200.
            _frameCount.text = $"{_data.CurrentFrameIndex + 1}/{_data.TotalFrameCount}";

            // Scales the raw timestamp by 10^-9 and prints three decimals, so 1,500,000,000 shows
            // as 1.500.
            _timeStamp.text = $"{_data.CurrentTimestamp * Math.Pow(10, -9):F3}";

            // Avoids dividing by zero and an index past the end. Index 50 of 200 sets the slider
            // to 0.25, and a recording with no frames sets it to 0.
            if (_data.CurrentFrameIndex <= _data.TotalFrameCount && _data.TotalFrameCount > 0) {
                _progress.value = _data.CurrentFrameIndex * 1.0f / _data.TotalFrameCount;
            } else {
                _progress.value = 0;
            }

            bool isPlaying = _data.IsPlaying;
            // The pause button is visible only while playing, and SetActive is called only when
            // the visibility differs.
            if (_pause.gameObject.activeInHierarchy != isPlaying) {
                _pause.gameObject.SetActive(isPlaying);
            }
            _isUpdateValue = false;
        }

        void OnProgressValueChange(float arg0) {
            if (_isUpdateValue) {
                return;
            }
            int curTickCount = Environment.TickCount;
            // Seeks at most once every 500 ms; slider changes inside that window are dropped.
            if (curTickCount - _progressTickCount < 500) {
                return;
            }
            _progressTickCount = curTickCount;
            float value = Mathf.Clamp01(arg0);
            // Turns the slider position into a skip relative to the last polled frame. For 200
            // frames at 0.75 with current index 50, this skips 100 frames forward; moving the
            // slider left gives a negative skip.
            int skipFrameCount = (int)(_totalFrameCount * value) - _currentFrameIndex;
            _data.SkipFrame(skipFrameCount);
        }

        void OnBtnExitClick() {
            _data.StopReader();
        }

        void OnBtnPauseClick() {
            _data.Pause();
        }

        void OnBtnPlayClick() {
            _data.Play();
        }

        void OnBtnNextFrameClick() {
            _data.SkipFrame(1);
        }

        void OnBtnPreFrameClick() {
            _data.SkipFrame(-1);
        }

        /// <summary>
        /// On a reader-switch change, on shows and refreshes the bar. Off hides it and closes any
        /// open tooltip, so no tooltip stays on screen.
        /// </summary>
        void OnReaderSwitchChange() {
            if (_data.ReaderSwitch) {
                Enable();
                return;
            }
            Disable();
            EventDispatcher.TriggerEvent("OnShowTooltipChange", Vector2.zero, string.Empty, false);
        }

        void AddEventTooltip() {
            UnityEventUtil.AddGameObjectTriggerHoverOver(_play.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_pause.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_exit.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_preFrame.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_nextFrame.gameObject, ShowTooltipEvent, HideTooltipEvent);
            UnityEventUtil.AddGameObjectTriggerHoverOver(_reStart.gameObject, ShowTooltipEvent, HideTooltipEvent);
        }

        void RemoveEventTooltip() {
            // Each button is checked for null, so removal still runs if some buttons were never
            // looked up.
            if (_play != null) {
                UnityEventUtil.RemoveGameObjectTriggerHoverOver(_play.gameObject);
            }

            if (_pause != null) {
                UnityEventUtil.RemoveGameObjectTriggerHoverOver(_pause.gameObject);
            }

            if (_exit != null) {
                UnityEventUtil.RemoveGameObjectTriggerHoverOver(_exit.gameObject);
            }

            if (_preFrame != null) {
                UnityEventUtil.RemoveGameObjectTriggerHoverOver(_preFrame.gameObject);
            }

            if (_nextFrame != null) {
                UnityEventUtil.RemoveGameObjectTriggerHoverOver(_nextFrame.gameObject);
            }

            if (_reStart != null) {
                UnityEventUtil.RemoveGameObjectTriggerHoverOver(_reStart.gameObject);
            }
        }

        void ShowTooltipEvent(PointerEventData data) {
            // The hovered object's name selects the tooltip text, so the buttons must keep their
            // names. Any other name, such as a child under the pointer, yields no tooltip.
            GameObject curGameObject = data.pointerEnter;
            if (curGameObject == null) {
                return;
            }
            Transform curTransform = curGameObject.transform;
            var name = curGameObject.name;
            string value = string.Empty;
            switch (name) {
            case "PreFrame":
                value = LanguageModel.GetCurLanguageValue(11);
                break;
            case "NextFrame":
                value = LanguageModel.GetCurLanguageValue(12);
                break;
            case "Play":
                value = LanguageModel.GetCurLanguageValue(13);
                break;
            case "Pause":
                value = LanguageModel.GetCurLanguageValue(14);
                break;
            case "Exit":
                value = LanguageModel.GetCurLanguageValue(15);
                break;
            case "ReStart":
                value = LanguageModel.GetCurLanguageValue(30);
                break;
            }
            if (string.IsNullOrEmpty(value)) {
                return;
            }
            // Each button needs a child named Tooltip. Its world position, converted through the
            // UI camera, places the tooltip on screen.
            Transform refTransform = curTransform.Find("Tooltip");
            if (refTransform == null) {
                return;
            }
            Vector2 screenPosition = RectTransformUtility.WorldToScreenPoint(_uiCamera, refTransform.position);
            EventDispatcher.TriggerEvent("OnShowTooltipChange", screenPosition, value, true);
        }

        void HideTooltipEvent(PointerEventData data) {
            // Hiding sends a zero position and empty text with the show flag set to false.
            EventDispatcher.TriggerEvent("OnShowTooltipChange", Vector2.zero, string.Empty, false);
        }

        void OnReStart() {
            // Restart goes through StartReader on the data, not through a frame skip.
            _data.StartReader();
        }
    }

}
