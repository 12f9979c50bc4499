/*
 * Drives a settings panel that copies global configuration and repository data into Unity UI
 * widgets and writes user edits back. InitComponent finds each widget by its hierarchy path,
 * AddListener and AddEvent wire the UI and dispatcher callbacks, OnInitialized caches four
 * SuperSensorRepository data objects and localizes the labels, and Enable reloads widget states
 * from ConfigGlobal each time the panel is shown. During a reload the _isUpdateValue flag is
 * raised, so some toggle handlers skip writing back changes made by the code itself. Edits leave
 * through ConfigGlobal properties, repository data calls and EventDispatcher string events. Folder
 * pickers open asynchronously and apply their result in a callback.
 */
using System;
using System.IO;
using Assets.Libs.Common;
using Assets.Libs.Util.Event;
using Assets.Scrips.Modules.RsConfig;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data;
using Assets.Scrips.RsUtils;
using Assets.Scripts.Modules.RsLanguage;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace Assets.Scrips.Modules.RsModules.LevelModules.Dispatch.UIPresenters.Setting
{
    /// <summary>
    /// 设置面板
    /// </summary>
    public class SettingsPanel : Libs.Core.Base.Presenters.BaseUiPresenter
    {
        /// <summary>
        /// 是否正在数据更新
        /// </summary>
        private bool _isUpdateValue;
        /// <summary>
        /// Widget references resolved once in InitComponent. Every handler and refresh method below
        /// assumes they are non-null, so InitComponent must run before AddListener or Enable.
        /// </summary>
        private Button _close;
        private Toggle _toggleCoordinateAxis;
        private Toggle _toggleRunModeSupportSlam;
        private TMP_InputField _slamRenderFrameCount;
        private Toggle _toggleReLocation;
        private Button _languageChinesePoint;
        private GameObject _languageChineseArrow;
        private Button _languageEnglishPoint;
        private GameObject _languageEnglishArrow;
        private Button _localUpdate;
        private Button _remoteUpdate;
        private Toggle _slamDataSave;
        private TMP_Text _slamFrameDataSavePath;
        private Button _slamFrameDataSavePathBrowser;
        private Button _exportPcd;

        /// <summary>
        /// Frame-save widgets. The three toggles together encode one PictureSaveType flag
        /// combination, rebuilt by SetPictureSaveType whenever any of them changes.
        /// </summary>
        private Toggle _frameSaveToggleImage;
        private Toggle _frameSaveTogglePc;
        private Toggle _frameSaveToggleImu;
        private TMP_Text _frameImageSavePath;
        private Button _frameImageSavePathBrowser;
        private Button _importAc;
        private Button _exportAc;

        /// <summary>
        /// Repository data holding slamDataWriterDirectory. It is assigned in OnInitialized, so
        /// Init and the SLAM folder picker need OnInitialized to have run first or they dereference
        /// null.
        /// </summary>
        private SlamSdkData _data;

        /// <summary>
        /// 数据保存Sdk数据
        /// </summary>
        private SaveRecordData _saveRecordSdkData;

        /// <summary>
        /// 通用操作
        /// </summary>
        private CommonOperationData _commonOperationData;

        /// <summary>
        /// 设备相关数据
        /// </summary>
        private DeviceData _deviceData;

        /// <summary>
        ///  初始化组件
        /// </summary>
        protected override void InitComponent()
        {
            // Paths are relative to parent and must match the prefab hierarchy exactly. If a
            // segment is renamed, the lookup fails here at initialization rather than later in a
            // handler.
            _close = parent.Find("Close").GetComponent<Button>();
            _toggleCoordinateAxis = parent.Find("TopLeft/MainPanel/CoordinateAxis/Toggle").GetComponent<Toggle>();
            _toggleRunModeSupportSlam = parent.Find("TopLeft/MainPanel/RunModeSupportSlam/Toggle").GetComponent<Toggle>();
            _slamRenderFrameCount = parent.Find("TopLeft/MainPanel/SlamRenderFrameCount/InputField (TMP)").GetComponent<TMP_InputField>();
            _toggleReLocation = parent.Find("TopLeft/MainPanel/ReLocation/Toggle").GetComponent<Toggle>();
            _languageChinesePoint = parent.Find("TopLeft/MainPanel/Language/Content/Cn/Btn").GetComponent<Button>();
            _languageChineseArrow = parent.Find("TopLeft/MainPanel/Language/Content/Cn/Arrow").gameObject;
            _languageEnglishPoint = parent.Find("TopLeft/MainPanel/Language/Content/En/Btn").GetComponent<Button>();
            _languageEnglishArrow = parent.Find("TopLeft/MainPanel/Language/Content/En/Arrow").gameObject;
            _localUpdate = parent.Find("TopLeft/MainPanel/SoftwareUpdate/Content/LocalUpdate").GetComponent<Button>();
            _remoteUpdate = parent.Find("TopLeft/MainPanel/SoftwareUpdate/Content/RemoteUpdate").GetComponent<Button>();
            _slamDataSave = parent.Find("TopLeft/MainPanel/SlamDataSave/Toggle").GetComponent<Toggle>();
            _slamFrameDataSavePath = parent.Find("TopLeft/MainPanel/SlamDataSave/DirectorySelect/Image/Text (TMP)").GetComponent<TMP_Text>();
            // The browse button sits next to the path label it updates. The selected folder is
            // written to the label in the picker callback.
            _slamFrameDataSavePathBrowser = parent.Find("TopLeft/MainPanel/SlamDataSave/DirectorySelect/Image/Button")
                .GetComponent<Button>();
            _exportPcd = parent.Find("TopLeft/MainPanel/SlamDataSave/ExportPcd").GetComponent<Button>();


            _frameSaveToggleImage = parent.Find("TopLeft/MainPanel/FrameImageSave/ToggleImage").GetComponent<Toggle>();
            _frameSaveTogglePc = parent.Find("TopLeft/MainPanel/FrameImageSave/TogglePc").GetComponent<Toggle>();
            _frameSaveToggleImu = parent.Find("TopLeft/MainPanel/FrameImageSave/ToggleImu").GetComponent<Toggle>();
            _frameImageSavePath = parent.Find("TopLeft/MainPanel/FrameImageSave/DirectorySelect/Image/Text (TMP)").GetComponent<TMP_Text>();
            _frameImageSavePathBrowser = parent.Find("TopLeft/MainPanel/FrameImageSave/DirectorySelect/Image/Button")
                .GetComponent<Button>();

            // Calibration import and export buttons. Both handlers first require a current device
            // uuid before doing anything.
            _importAc = parent.Find("TopLeft/MainPanel/CalibrationUpdate/Content/Import").GetComponent<Button>();
            _exportAc = parent.Find("TopLeft/MainPanel/CalibrationUpdate/Content/Export").GetComponent<Button>();
        }

        /// <summary>
        /// 添加监听
        /// </summary>
        protected override void AddListener()
        {
            // Each AddListener here is paired with a RemoveListener on the same method in
            // RemoveListener. Unity matches removals by delegate equality, so renaming a handler
            // in one list but not the other leaves a dangling subscription.
            _close.onClick.AddListener(OnBtnCloseClick);
            _toggleCoordinateAxis.onValueChanged.AddListener(OnToggleCoordinateAxisValueChange);
            _toggleRunModeSupportSlam.onValueChanged.AddListener(OnRunModeSupportSlamValueChange);
            _toggleReLocation.onValueChanged.AddListener(OnReLocationValueChange);
 
            _languageChinesePoint.onClick.AddListener(OnBtnLanguageChineseClick);
            _languageEnglishPoint.onClick.AddListener(OnBtnLanguageEnglishClick);
            _localUpdate.onClick.AddListener(OnLocalUpdateClick);
            _remoteUpdate.onClick.AddListener(OnRemoteUpdateClick);
            _slamDataSave.onValueChanged.AddListener(OnSlamDataSaveValueChange);
            _slamFrameDataSavePathBrowser.onClick.AddListener(OnSlamFrameDataSavePathBrowserClick);
            _exportPcd.onClick.AddListener(OnExportPcdClick);

            _frameSaveToggleImage.onValueChanged.AddListener(OnFrameSaveToggleImageValueChange);
            _frameSaveTogglePc.onValueChanged.AddListener(OnFrameSaveTogglePcValueChange);
            _frameSaveToggleImu.onValueChanged.AddListener(OnFrameSaveToggleImuValueChange);
            _frameImageSavePathBrowser.onClick.AddListener(OnFrameImageSavePathBrowserClick);

            // onEndEdit fires when editing finishes rather than on every keystroke, so the frame
            // count is parsed and saved once per edit instead of once per character.
            _slamRenderFrameCount.onEndEdit.AddListener(OnSlamRenderFrameCountEditChange);
            _importAc.onClick.AddListener(OnImportAcClick);
            _exportAc.onClick.AddListener(OnExportAcClick);
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        protected override void RemoveListener()
        {
            // Mirrors AddListener one-to-one. Any new widget callback must be added to both lists.
            _close.onClick.RemoveListener(OnBtnCloseClick);
            _toggleCoordinateAxis.onValueChanged.RemoveListener(OnToggleCoordinateAxisValueChange);
    _toggleRunModeSupportSlam.onValueChanged.RemoveListener(OnRunModeSupportSlamValueChange);
            _toggleReLocation.onValueChanged.RemoveListener(OnReLocationValueChange);
  
            _languageChinesePoint.onClick.RemoveListener(OnBtnLanguageChineseClick);
            _languageEnglishPoint.onClick.RemoveListener(OnBtnLanguageEnglishClick);
            _localUpdate.onClick.RemoveListener(OnLocalUpdateClick);
            _remoteUpdate.onClick.RemoveListener(OnRemoteUpdateClick);
            _slamDataSave.onValueChanged.RemoveListener(OnSlamDataSaveValueChange);
            _slamFrameDataSavePathBrowser.onClick.RemoveListener(OnSlamFrameDataSavePathBrowserClick);
            _exportPcd.onClick.RemoveListener(OnExportPcdClick);

            _frameSaveToggleImage.onValueChanged.RemoveListener(OnFrameSaveToggleImageValueChange);
            _frameSaveTogglePc.onValueChanged.RemoveListener(OnFrameSaveTogglePcValueChange);
            _frameSaveToggleImu.onValueChanged.RemoveListener(OnFrameSaveToggleImuValueChange);
            _frameImageSavePathBrowser.onClick.RemoveListener(OnFrameImageSavePathBrowserClick);

            _slamRenderFrameCount.onEndEdit.RemoveListener(OnSlamRenderFrameCountEditChange);
            _importAc.onClick.RemoveListener(OnImportAcClick);
            _exportAc.onClick.RemoveListener(OnExportAcClick);
        }

        /// <summary>
        /// 添加事件
        /// </summary>
        protected override void AddEvent()
        {
            // The event name is a plain string and must match the string used by whatever code
            // triggers the language change. The handler only rewrites label texts and the language
            // arrows.
            EventDispatcher.AddEventListener("SystemLanguageChange", SystemLanguageChange);
        }

        /// <summary>
        /// 移除事件
        /// </summary>
        protected override void RemoveEvent()
        {
            EventDispatcher.RemoveEventListener("SystemLanguageChange", SystemLanguageChange);
        }

        /// <summary>
        /// 初始化后会自动调用此处，包含激活
        /// </summary>
        protected override void OnInitialized()
        {
            // Caches references to the repository's shared data objects. Later writes, such as a
            // new save directory, change those shared objects and not copies held by this panel.
            _data = SuperSensorRepository.Instance.SlamSdkData;
            _saveRecordSdkData = SuperSensorRepository.Instance.SaveRecordData;
            _commonOperationData = SuperSensorRepository.Instance.CommonOperationData;
            _deviceData = SuperSensorRepository.Instance.DeviceData;
            // Localizes all labels once so the panel shows current-language text before any
            // language-change event arrives.
            SystemLanguageChange();
        }
        
        /// <summary>
        /// 激活组件
        /// </summary>
        public override void Enable()
        {
            // The base enable runs first. Init then reloads every widget from ConfigGlobal and the
            // cached data, so the panel reflects settings changed elsewhere while it was hidden.
            base.Enable();
            Init();
        }

        /// <summary>
        /// 组件释放
        /// </summary>
        protected override void PreDispose()
        {
        }
        
        /// <summary>
        /// 初始化
        /// </summary>
        private void Init()
        {
            // Each refresh below raises _isUpdateValue around its own assignments and clears it
            // afterwards, so the order matters only in that later refreshes see whatever config
            // earlier handlers may have written back.
            UpdateLanguageSet();
            UpdateAxis();
            SlamDataSave();
            FrameDataSave();
            UpdateSlamRenderFrameCount();
        }

        /// <summary>
        /// 更新语言设置面板
        /// </summary>
        private void UpdateLanguageSet()
        {
            // Exactly one arrow is shown when the language is Ch or En. Any other value of
            // CurLanguage hides both.
            _languageChineseArrow.SetActive(LanguageModel.CurLanguage == Language.Ch);
            _languageEnglishArrow.SetActive(LanguageModel.CurLanguage == Language.En);
        }

        /// <summary>
        /// 坐标轴更新
        /// </summary>
        private void UpdateAxis()
        {
            // While the flag is true, the coordinate-axis, run-mode and relocation handlers return
            // early. Setting Toggle.isOn to a different value invokes onValueChanged
            // synchronously, so without the flag this reload would write the same config back and
            // re-send events or runtime calls.
            _isUpdateValue = true;
            _toggleCoordinateAxis.isOn = ConfigGlobal.Instance.ShowCoordinateAxis;
            Debug.Log($"UpdateRunModeSupportSlam : runMode={ConfigGlobal.Instance.appConfig.runMode} ");
            // The toggle is on only for SdkRunMode.Slam. Every other run mode shows as off.
            _toggleRunModeSupportSlam.isOn = ConfigGlobal.Instance.appConfig.runMode == SdkRunMode.Slam;
            _toggleReLocation.isOn = ConfigGlobal.Instance.reLocation;
            _isUpdateValue = false;
        }

        /// <summary>
        /// 数据保存
        /// </summary>
        private void SlamDataSave()
        {
            // The flag is raised here too, but OnSlamDataSaveValueChange does not check it, so a
            // changed isOn re-enters that handler with the value just read from
            // ConfigGlobal.SlamDataExport.
            _isUpdateValue = true;
            _slamDataSave.isOn = ConfigGlobal.Instance.SlamDataExport; 
            _slamFrameDataSavePath.text = StringUtil.ToText(_data.slamDataWriterDirectory);
            _isUpdateValue = false;
        }

        private void FrameDataSave()
        {
            // These handlers do not check the flag either. Each isOn change calls
            // SetPictureSaveType with the toggle states at that moment; after the third
            // assignment, the rebuilt value holds exactly the Image, PointCloud and Imu flags read
            // from type.
            _isUpdateValue = true;
            var type = ConfigGlobal.Instance.PictureSaveType;
            _frameSaveToggleImage.isOn = type.HasFlag(PictureSaveType.Image);
            _frameSaveTogglePc.isOn = type.HasFlag(PictureSaveType.PointCloud);
            _frameSaveToggleImu.isOn = type.HasFlag(PictureSaveType.Imu);
            _frameImageSavePath.text = StringUtil.ToText(_saveRecordSdkData.PictureSaveDirectory);
            _isUpdateValue = false;
        }

        /// <summary>
        /// slamCount 更新
        /// </summary>
        private void UpdateSlamRenderFrameCount()
        {
            _isUpdateValue = true;
            var ac = ConfigGlobal.Instance.appConfig;
            // Shows the stored count as a plain unsigned integer. This is also how
            // OnSlamRenderFrameCountEditChange resets the field after rejected input.
            _slamRenderFrameCount.text = ac.slamFrameCount.ToString();
            _isUpdateValue = false;
        }
    
        /// <summary>
        /// 关闭按钮回调
        /// </summary>
        private void OnBtnCloseClick()
        {
            Disable();
        }

        /// <summary>
        /// 坐标轴显示Toggle回调
        /// </summary>
        /// <param name="arg0"></param>
        private void OnToggleCoordinateAxisValueChange(bool arg0)
        {
            // Skips writes caused by UpdateAxis. Only user clicks reach the config and the event
            // below.
            if (_isUpdateValue)
            {
                return;
            }

            // The config value is set before the event fires, so listeners of
            // OnShowCoordinateAxisChange can read the new state from ConfigGlobal.
            ConfigGlobal.Instance.ShowCoordinateAxis = arg0;
            EventDispatcher.TriggerEvent("OnShowCoordinateAxisChange");
        }

        /// <summary>
        /// 运行模式支持Slam Toggle回调
        /// </summary>
        /// <param name="arg0"></param>
        private void OnRunModeSupportSlamValueChange(bool arg0)
        {
            if (_isUpdateValue)
            {
                return;
            }

            // On maps to Slam and off maps to Normal. Turning the toggle off from any non-Slam
            // mode therefore also ends up at Normal. The new mode goes to the runtime through
            // SetRunMode with a null second argument.
            ConfigGlobal.Instance.appConfig.runMode = arg0 ? SdkRunMode.Slam : SdkRunMode.Normal;
            _commonOperationData.SetRunMode(ConfigGlobal.Instance.appConfig.runMode, null);
            // The app config is written to storage only when CurrentPlatform.Editor is false. In
            // the editor, the change lasts only in memory for the session.
            if (!CurrentPlatform.Editor)
            {
                ConfigGlobal.Instance.SaveAppConfig();
            }
        }

        /// <summary>
        /// 重定位Toggle回调
        /// </summary>
        /// <param name="arg0"></param>
        private void OnReLocationValueChange(bool arg0)
        {
            if (_isUpdateValue)
            {
                return;
            }

            // Updates the global flag and forwards the same value to the runtime through
            // SetEnableReLocalization. The flag is not saved to storage here.
            ConfigGlobal.Instance.reLocation = arg0;
            _commonOperationData.SetEnableReLocalization(arg0);
        }

        /// <summary>
        /// 语言设置中文点击回调
        /// </summary>
        private void OnBtnLanguageChineseClick()
        {
            // Sets the language and refreshes only the arrows. Label texts change through
            // SystemLanguageChange when the language-change event is received.
            LanguageModel.CurLanguage = Language.Ch;
            UpdateLanguageSet();
        }

        /// <summary>
        /// 语言设置英文点击回调
        /// </summary>
        private void OnBtnLanguageEnglishClick()
        {
            LanguageModel.CurLanguage = Language.En;
            UpdateLanguageSet();
        }

        /// <summary>
        /// 远程更新点击回调
        /// </summary>
        private void OnRemoteUpdateClick()
        {
            
        }

        /// <summary>
        /// 本地更新点击回调
        /// </summary>
        private void OnLocalUpdateClick()
        {
            // Asks another panel, identified by the string name, to be shown through the
            // dispatcher, then hides this panel.
            EventDispatcher.TriggerEvent("OnShowRendering4DPanel", "OtaLocalVersionPanel", true);
            Disable();
        }

        /// <summary>
        /// 导出pcd
        /// </summary>
        private void OnExportPcdClick()
        {
            // Same pattern as the local update button, with a different target panel name.
            EventDispatcher.TriggerEvent("OnShowRendering4DPanel", "PcdExportPanel", true);
            Disable();
        }

        /// <summary>
        /// 选择保存目录
        /// </summary>
        private void OnSlamFrameDataSavePathBrowserClick()
        {
            // The dialog opens asynchronously with single selection and starts in the current SLAM
            // data directory. The callback can run after this method returns.
            SFB.StandaloneFileBrowser.OpenFolderPanelAsync(
                "Select Folder",
                _data.slamDataWriterDirectory,
                false, paths =>
                {
                    try
                    {
                        // A cancelled dialog yields no paths, so the stored directory and label
                        // are left unchanged.
                        if (paths == null || paths.Length == 0)
                        {
                            Debug.Log("No folder selected");
                            return;
                        }

                        // Only the first path is used, and it must name an existing directory.
                        // Otherwise it is logged and ignored.
                        string dirStr = paths[0];
                        if (String.IsNullOrEmpty(dirStr) || !Directory.Exists(dirStr))
                        {
                            Debug.Log("directory invalid");
                            return;
                        }

                        // Updates the shared SlamSdkData object and the label together, so both
                        // show the same directory.
                        _data.slamDataWriterDirectory = dirStr;
                        _slamFrameDataSavePath.text = StringUtil.ToText(_data.slamDataWriterDirectory);
                    }
                    catch (Exception e)
                    {
                        // Any exception thrown in the callback is caught and logged, and the
                        // stored directory stays as it was.
                        Debug.Log("ImageTexturePanel OnBrowserBtnClick Exception:" + e.Message);
                    }
                });
        }
        
        /// <summary>
        /// 选择保存图片保存目录
        /// </summary>
        private void OnFrameImageSavePathBrowserClick()
        {
            // Same flow as the SLAM folder picker, but it targets
            // SaveRecordData.PictureSaveDirectory and its label.
            SFB.StandaloneFileBrowser.OpenFolderPanelAsync(
                "Select Folder",
                _saveRecordSdkData.PictureSaveDirectory,
                false, paths =>
                {
                    try
                    {
                        if (paths == null || paths.Length == 0)
                        {
                            Debug.Log("No folder selected");
                            return;
                        }

                        var dirStr = paths[0];
                        if (String.IsNullOrEmpty(dirStr) || !Directory.Exists(dirStr))
                        {
                            Debug.Log("directory invalid");
                            return;
                        }

                        // Writes to the repository's shared SaveRecordData, so anything else
                        // reading PictureSaveDirectory sees the new folder.
                        _saveRecordSdkData.PictureSaveDirectory = dirStr;
                        _frameImageSavePath.text = StringUtil.ToText(_saveRecordSdkData.PictureSaveDirectory);
                    }
                    catch (Exception e)
                    {
                        Debug.Log("ImageTexturePanel OnFrameImageSavePathBrowserClick Exception:" + e.Message);
                    }
                });
        }

        /// <summary>
        /// SlamRenderFrameCount编辑结束回调
        /// </summary>
        /// <param name="arg0"></param>
        private void OnSlamRenderFrameCountEditChange(string arg0)
        {
            // Empty input saves nothing. Invalid input also saves nothing, and the field is reset
            // to the stored value at the end. Examples: "abc", "-5" or a number above
            // uint.MaxValue fail to parse; "30" saves 30.
            if (!String.IsNullOrEmpty(arg0))
            {
                if (uint.TryParse(arg0, out var result))
                {
                    var config = ConfigGlobal.Instance;
                    // Zero is raised to 1 so the stored count is never zero. For example, an input
                    // of "0" saves 1, and the field then shows "1".
                    if (result == 0)
                    {
                        result = 1;
                    }

                    config.appConfig.slamFrameCount = result;
                    // Unlike the run-mode toggle, this saves the app config on every platform,
                    // including the editor, and then notifies listeners through OnSlamCountChange.
                    config.SaveAppConfig();
                    EventDispatcher.TriggerEvent("OnSlamCountChange");
                }
            }

            // Always runs, so the field shows the value actually stored: the clamped number, or
            // the previous value when parsing failed.
            UpdateSlamRenderFrameCount();
        }

        /// <summary>
        /// 转到AC导入
        /// </summary>
        private void OnImportAcClick()
        {
            // currentOpenUuid is read from the DeviceData type, not from the cached instance. An
            // empty or null uuid shows localized hint 76 and stops before any import.
            var uuid = DeviceData.currentOpenUuid;
            if (String.IsNullOrEmpty(uuid))
            {
                var message = LanguageModel.GetCurLanguageValue(76);
                EventDispatcher.TriggerEvent("OnShowHintChange", message);
                return;
            }

            // The two lambdas show localized hints 77 and 78 through OnShowHintChange. Which
            // callback DeviceData invokes, and when, is decided inside ImportCalibrationFileToAc.
            _deviceData.ImportCalibrationFileToAc(uuid, () =>
            {
                var message = LanguageModel.GetCurLanguageValue(77);
                EventDispatcher.TriggerEvent("OnShowHintChange", message);
            }, () =>
            {
                var message = LanguageModel.GetCurLanguageValue(78);
                EventDispatcher.TriggerEvent("OnShowHintChange", message);
            });
        }

        private void OnExportAcClick()
        {
            // The uuid is captured before the dialog opens, so the export targets the device that
            // was current at click time, even if it changes while the dialog is up.
            var uuid = DeviceData.currentOpenUuid;
            if (String.IsNullOrEmpty(uuid))
            {
                var message = LanguageModel.GetCurLanguageValue(76);
                EventDispatcher.TriggerEvent("OnShowHintChange", message);
                return;
            }

            // The folder dialog starts in the picture save directory. The chosen folder is used
            // only as the export target and is not stored.
            SFB.StandaloneFileBrowser.OpenFolderPanelAsync(
                "Select Folder",
                _saveRecordSdkData.PictureSaveDirectory,
                false, paths =>
                {
                    try
                    {
                        if (paths == null || paths.Length == 0)
                        {
                            Debug.Log("No folder selected");
                            return;
                        }

                        var dirStr = paths[0];
                        if (String.IsNullOrEmpty(dirStr) || !Directory.Exists(dirStr))
                        {
                            Debug.Log("directory invalid");
                            return;
                        }

                        // Runs only after a valid, existing folder is chosen. The two callbacks
                        // show localized hints 79 and 80.
                        _deviceData.ExportCalibrationFileToAc(uuid, dirStr, () =>
                        {
                            var message = LanguageModel.GetCurLanguageValue(79);
                            EventDispatcher.TriggerEvent("OnShowHintChange", message);
                        }, () =>
                        {
                            var message = LanguageModel.GetCurLanguageValue(80);
                            EventDispatcher.TriggerEvent("OnShowHintChange", message);
                        });
                    }
                    catch (Exception e)
                    {
                        // Exceptions thrown while validating the folder or starting the export are
                        // logged and otherwise ignored.
                        Debug.Log("ImageTexturePanel OnExportAcClick Exception:" + e.Message);
                    }
                });
        }

        private void OnSlamDataSaveValueChange(bool arg0)
        {
            // Writes straight to ConfigGlobal on every change, including changes made by
            // SlamDataSave during a reload.
            ConfigGlobal.Instance.SlamDataExport = arg0;
        }

        private void OnFrameSaveToggleImageValueChange(bool arg0)
        {
            // All three frame toggles share one rebuild, so the saved type always comes from the
            // full set of toggle states, not just the toggle that changed.
            SetPictureSaveType();
        }

        private void OnFrameSaveTogglePcValueChange(bool arg0)
        {
            SetPictureSaveType();
        }

        private void OnFrameSaveToggleImuValueChange(bool arg0)
        {
            SetPictureSaveType();
        }

        private void SetPictureSaveType()
        {
            // Example: image on, point cloud off, IMU on gives Image | Imu. All three off gives
            // zero cast to PictureSaveType. Only these three flags can appear in the result.
            var image = _frameSaveToggleImage.isOn;
            var pc = _frameSaveTogglePc.isOn;
            var imu = _frameSaveToggleImu.isOn;
            var r = (image ? (int)PictureSaveType.Image : 0) |
                    (pc ? (int)PictureSaveType.PointCloud : 0) | (imu ? (int)PictureSaveType.Imu : 0);
            ConfigGlobal.Instance.PictureSaveType = (PictureSaveType)r;
        }

        /// <summary>
        /// 系统语言切换
        /// </summary>
        private void SystemLanguageChange()
        {
            // Runs on each language change and once from OnInitialized. Each label is found by
            // path every time and set from LanguageModel by its numeric key.
            UpdateLanguageSet();
            // 坐标轴
            parent.Find("TopLeft/MainPanel/CoordinateAxis/Name").GetComponent<TMP_Text>().text =
                LanguageModel.GetCurLanguageValue(36);
            // 语言
            parent.Find("TopLeft/MainPanel/Language/LanguageIcon/Tip").GetComponent<TMP_Text>().text =
                LanguageModel.GetCurLanguageValue(0);
            parent.Find("TopLeft/MainPanel/Language/Content/Cn/Name").GetComponent<TMP_Text>().text =
                LanguageModel.GetCurLanguageValue(1);
            parent.Find("TopLeft/MainPanel/Language/Content/En/Name").GetComponent<TMP_Text>().text =
                LanguageModel.GetCurLanguageValue(2);

            // The "(Slam)" suffix is a fixed literal appended after the localized text, so it
            // stays the same in every language.
            parent.Find("TopLeft/MainPanel/RunModeSupportSlam/Name").GetComponent<TMP_Text>().text =
                LanguageModel.GetCurLanguageValue(48) + "(Slam)";
            parent.Find("TopLeft/MainPanel/SlamRenderFrameCount/Tip").GetComponent<TMP_Text>().text =
                LanguageModel.GetCurLanguageValue(49);
            parent.Find("TopLeft/MainPanel/ReLocation/Name").GetComponent<TMP_Text>().text =
                LanguageModel.GetCurLanguageValue(50);
            parent.Find("TopLeft/MainPanel/SlamDataSave/Name").GetComponent<TMP_Text>().text =
                LanguageModel.GetCurLanguageValue(51);
            parent.Find("TopLeft/MainPanel/SlamDataSave/DirectorySelect/Tip").GetComponent<TMP_Text>().text =
                LanguageModel.GetCurLanguageValue(52);
            parent.Find("TopLeft/MainPanel/SlamDataSave/ExportPcd/Text (TMP)").GetComponent<TMP_Text>().text =
                LanguageModel.GetCurLanguageValue(53);

            parent.Find("TopLeft/MainPanel/FrameImageSave/Name").GetComponent<TMP_Text>().text = LanguageModel.GetCurLanguageValue(54);
            parent.Find("TopLeft/MainPanel/FrameImageSave/ToggleImage/Title")
                .GetComponent<TMP_Text>().text = LanguageModel.GetCurLanguageValue(55);
            parent.Find("TopLeft/MainPanel/FrameImageSave/TogglePc/Title")
                .GetComponent<TMP_Text>().text = LanguageModel.GetCurLanguageValue(56);
            parent.Find("TopLeft/MainPanel/FrameImageSave/DirectorySelect/Tip")
                .GetComponent<TMP_Text>().text = LanguageModel.GetCurLanguageValue(57);
            // 软件更新
            parent.Find("TopLeft/MainPanel/SoftwareUpdate/Icon/Tip").GetComponent<TMP_Text>().text =
                LanguageModel.GetCurLanguageValue(58);
            // Software-update button labels. The remote button is labelled here even though its
            // click handler is empty.
            parent.Find("TopLeft/MainPanel/SoftwareUpdate/Content/LocalUpdate/Text (TMP)").GetComponent<TMP_Text>().text =
                LanguageModel.GetCurLanguageValue(59);
            parent.Find("TopLeft/MainPanel/SoftwareUpdate/Content/RemoteUpdate/Text (TMP)").GetComponent<TMP_Text>().text =
                LanguageModel.GetCurLanguageValue(60);
            
            // 标定更新
            parent.Find("TopLeft/MainPanel/CalibrationUpdate/Icon/Tip").GetComponent<TMP_Text>().text = LanguageModel.GetCurLanguageValue(73);
            // Calibration import and export labels, keyed 74 and 75. Their section title uses key
            // 73.
            parent.Find("TopLeft/MainPanel/CalibrationUpdate/Content/Import/Text (TMP)").GetComponent<TMP_Text>().text = LanguageModel.GetCurLanguageValue(74);
            parent.Find("TopLeft/MainPanel/CalibrationUpdate/Content/Export/Text (TMP)").GetComponent<TMP_Text>().text =  LanguageModel.GetCurLanguageValue(75);
        }
    }
}
