/*
 * Builds and keeps current a list of device rows, one per uuid reported by the repository's
 * DeviceData, and lets the user open one device while closing the others. Each device-status event
 * triggers a mark-and-sweep refresh: existing rows are updated, new rows are cloned from a hidden
 * template, rows whose device is gone are destroyed, and the background is resized to fit. After
 * the refresh the panel asks DeviceData to auto-open and then to read the calibration uuid. If the
 * open device's uuid differs from it, an alert offers to pick a yaml calibration file, which is
 * copied before the application restarts. Clicking a row goes through DeviceItem to Select, which
 * sends the open and close requests.
 */
using Assets.Libs.Common;
using Assets.Libs.Core.Base.Presenters;
using Assets.Libs.Util.Event;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor;
using SuperSensorEvent = Assets.Scrips.Modules.RsModules.Event.EventConst;
using System.IO;
using System.Text;
using SFB;
using Assets.Scripts.Modules.RsLanguage;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data;
using Assets.Scrips.RsUtils;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scrips.Modules.RsModules.LevelModules.SuperSensor.UIPresenters.SuperSensor
{
    /// <summary>
    /// Wraps one cloned row, holding its button, selection mark, online mark and name label, plus
    /// the last DeviceEvent shown for it.
    /// </summary>
    public class DeviceItem
    {
        private DeviceMangerPanel _deviceParent;
        public DeviceEvent sdkDeviceEvent;

        private Transform _parent;

        private Button _buttonDevice;
        private Image _selectImage;
        private Image _online;
        private TMPro.TMP_Text _deviceName;

        /// <summary>
        /// Set by each update and cleared by the panel before a refresh. Rows still false after the
        /// refresh are removed.
        /// </summary>
        public bool dataUpdated = false;

        public void Init(Transform parentIn, DeviceMangerPanel deviceParentIn)
        {
            _deviceParent = deviceParentIn;
            _parent = parentIn;

            _buttonDevice = _parent.GetComponent<Button>();
            _selectImage = _parent.Find("Select").GetComponent<Image>();
            _online = _parent.Find("Online").GetComponent<Image>();
            _deviceName = _parent.Find("Text (TMP)").GetComponent<TMPro.TMP_Text>();

            dataUpdated = false;
            AddListener();
        }

        public void AddListener()
        {
            _buttonDevice.onClick.AddListener(OnButtonDeviceClick);
        }
        public void RemoveListener()
        {
            _buttonDevice.onClick.RemoveListener(OnButtonDeviceClick);
        }

        public void OnButtonDeviceClick()
        {
            // While the repository's ReaderSwitch flag is on, a click only shows a localized hint
            // and the open state is left unchanged.
            if (SuperSensorRepository.Instance.LoadRecordData.ReaderSwitch)
            {
                EventDispatcher.TriggerEvent(SuperSensorEvent.OnShowHintChange,
                    LanguageModel.GetCurLanguageValue(29));
            }
            else
            {
                _deviceParent.Select(sdkDeviceEvent.uuid);
            }
        }

        public void UpdateValue(DeviceEvent dataIn)
        {
            sdkDeviceEvent = dataIn;
            _deviceName.text = sdkDeviceEvent.uuid;
            _selectImage.enabled = dataIn.isOpen;
            // A device is drawn as online only when its eventType is 1.
            _online.enabled = sdkDeviceEvent.eventType == 1;
            dataUpdated = true;
        }

        /// <summary>
        /// Same as UpdateValue but leaves the label alone, because a row found by uuid already
        /// shows that uuid.
        /// </summary>
        public void UpdateDataNew(DeviceEvent dataIn)
        {
            sdkDeviceEvent = dataIn;
            _selectImage.enabled = dataIn.isOpen;
            _online.enabled = sdkDeviceEvent.eventType == 1;
            dataUpdated = true;
        }

        public void SetOpenStatus(bool isOpenIn)
        {
            _selectImage.enabled = isOpenIn;
        }

        /// <summary>
        /// Unhooks the click handler and destroys the row's GameObject. The caller must also drop
        /// the row from the dictionary.
        /// </summary>
        public void Destroy()
        {
            RemoveListener();

            UnityEngine.Object.Destroy(_parent.gameObject);
        }
    }

    public class DeviceMangerPanel : BaseUiPresenter
    {
        private Transform _deviceMangerBg;
        private Button _closeDeviceManger;

        private Transform _deviceParent;

        private GameObject _template;
        private GameObject _noDevice;


        /// <summary>
        /// Rows keyed by device uuid. Its count drives the background height.
        /// </summary>
        private readonly Dictionary<string, DeviceItem> _deviceItemDictionary = new Dictionary<string, DeviceItem>();

        private readonly StringBuilder _sbLog = new StringBuilder();

        private DeviceData _data;

        protected override void InitComponent()
        {
            var deviceParent = parent.Find("TopLeft/DeviceManger");

            _deviceMangerBg = deviceParent.Find("Bg");

            _closeDeviceManger = deviceParent.Find("BtnCloseDeviceManger").GetComponent<Button>();
            _deviceParent = deviceParent.Find("DeviceParent");

            _template = _deviceParent.Find("ButtonDevice").gameObject;
            // The template stays hidden, and only its clones are shown.
            _template.SetActive(false);
            _noDevice = _deviceParent.Find("NoDevice").gameObject;
            _noDevice.SetActive(true);
        }

        protected override void OnInitialized()
        {
            _data = SuperSensorRepository.Instance.DeviceData;

            InitDeviceStatusChange();
        }

        protected override void AddListener()
        {
            _closeDeviceManger.onClick.AddListener(OnCloseDeviceMangerClick);
        }

        protected override void RemoveListener()
        {
            _closeDeviceManger.onClick.RemoveListener(OnCloseDeviceMangerClick);
        }

        protected override void AddEvent()
        {
            EventDispatcher.AddEventListener(SuperSensorEvent.OnDeviceStatusChange, OnDeviceStatusChange);
        }

        protected override void RemoveEvent()
        {
            EventDispatcher.RemoveEventListener(SuperSensorEvent.OnDeviceStatusChange, OnDeviceStatusChange);
        }

        public override void Enable()
        {
            base.Enable();

            UpdateBgSize();
        }

        protected override void PreDispose()
        {
        }

        private void OnCloseDeviceMangerClick()
        {
            Disable();
        }

        private void UpdateBgSize()
        {
            int itemHeight = 30;
            int itemInterval = 8;
            int headFootHeight = 42;

            int result = itemHeight + headFootHeight;

            int itemCount = _deviceItemDictionary.Count;
            
            if (itemCount > 0)
            {
                // Example: three rows give 3 × 30 + 2 × 8 + 42 = 148. With no rows the height
                // stays 30 + 42 = 72, leaving room for the NoDevice line.
                result = itemCount * itemHeight + (itemCount - 1) * itemInterval + headFootHeight;
                
                _noDevice.SetActive(false);
            }
            else
            {
                _noDevice.SetActive(true);
            }

            var rectTransform = (RectTransform)_deviceMangerBg.transform;
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x, result);
        }

        private async void InitDeviceStatusChange()
        {
            // Runs a first refresh 500 ms after initialization, so rows appear without waiting for
            // a status event.
            await Task.Delay(500);

            OnDeviceStatusChange();
        }

        private void OnDeviceStatusChange()
        {
            var deviceList = _data.GetDeviceList();

            // Marking every row as stale first lets the sweep below find rows whose uuid is no
            // longer reported.
            foreach (var item in _deviceItemDictionary.Values)
            {
                item.dataUpdated = false;
            }

            foreach (var item in deviceList.Values)
            {
                var itemUuid = item.uuid;

                if (_deviceItemDictionary.ContainsKey(itemUuid))
                {
                    _deviceItemDictionary[itemUuid].UpdateDataNew(item);
                }
                else
                {
                    var deviceItem = UnityEngine.Object.Instantiate(_template.gameObject).transform;
                    // The clone is created without a parent, so its local rotation and scale are
                    // reset after reparenting to fit the list layout.
                    deviceItem.SetParent(_deviceParent);

                    deviceItem.localRotation = Quaternion.identity;
                    deviceItem.localScale = Vector3.one;

                    deviceItem.gameObject.SetActive(true);

                    var currentDeviceItem = new DeviceItem();
                    currentDeviceItem.Init(deviceItem, this);
                    currentDeviceItem.UpdateValue(item);
                    _deviceItemDictionary.Add(itemUuid, currentDeviceItem);
                }
            }

            // Keys are collected first because the dictionary cannot be modified while it is being
            // enumerated.
            var tempList = new List<string>();

            foreach (var item in _deviceItemDictionary)
            {
                if (!item.Value.dataUpdated)
                {
                    tempList.Add(item.Key);
                }
            }

            foreach (var item in tempList)
            {
                if (_deviceItemDictionary.ContainsKey(item))
                {
                    _deviceItemDictionary[item].Destroy();

                    _deviceItemDictionary.Remove(item);
                }
            }

            UpdateBgSize();

            // The nested callbacks run in order: auto-open first, then the calibration uuid query,
            // then the comparison.
            _data.AutoOpen(() =>
            {
                _data.GetCalibrationUuid(() =>
                {
                    var currentOpenUuid = DeviceData.currentOpenUuid.ToText();
                    var currentCalibrationUuid = DeviceData.currentCalibrationUuid.ToText();

                    // The alert appears only when some device is open and its uuid does not equal
                    // the calibration uuid. An empty open uuid skips the check.
                    if (!string.IsNullOrEmpty(currentOpenUuid) && !currentOpenUuid.Equals(currentCalibrationUuid))
                    {
                        var content = LanguageModel.GetCurLanguageValue(47);

                        // Confirming the alert runs SelectCalibrationFile. The second action is
                        // passed as a typed null so the dispatcher call keeps its parameter types.
                        EventDispatcher.TriggerEvent(SuperSensorEvent.OnShowAlertChange, 
                            content, 
                            new System.Action(SelectCalibrationFile),
                            (System.Action)null);
                    }
                });
            });
        }

        private void SelectCalibrationFile()
        {
            ExtensionFilter[] extensions = new[] {
                new ExtensionFilter("calibration Files", "yaml"),
            };

            // Single-file picker that starts in the last used directory. The callback rejects an
            // empty selection or a path that does not exist before anything is changed.
            StandaloneFileBrowser.OpenFilePanelAsync("Open File", _data.defaultCalibrationDirectory, extensions, false, 
                (string[] paths) =>
            {
                try
                {
                    if (paths == null || paths.Length == 0)
                    {
                        Debug.Log("No folder selected");
                        
                        return;
                    }

                    var filePath = paths[0];
                    if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
                    {
                        Debug.Log("filePath invalid");
                        
                        return;
                    }

                    // The folder is remembered so the next picker opens there.
                    _data.defaultCalibrationDirectory = Path.GetDirectoryName(filePath);

                    CopyCalibrationFile(filePath);
                }
                catch (System.Exception exception)
                {
                    Debug.Log($"DeviceMangerPanel SelectCalibrationFile Exception:{exception.Message}");
                }
            });
        }

        private async void CopyCalibrationFile(string path)
        {
            // Waits 200 ms before handing the path to DeviceData. The completion callback runs the
            // platform restart script and then quits the application.
            await Task.Delay(200);
            
            _data.CopyCalibrationFile(path, () =>
            {
                Debug.Log($"标定文件更新成功");

                PlatformScriptUtil.ExecuteRestartScript();
                
                Application.Quit();
            });
        }

        public void Select(string name)
        {
            _sbLog.Clear();

            _sbLog.Append(">>>>>>Select device OperatorDevice :");

            foreach (var item in _deviceItemDictionary)
            {
                if (item.Key.Equals(name))
                {
                    // Toggles the chosen device: an open device gets request 0, and a closed one
                    // gets request 1.
                    var openRequest = item.Value.sdkDeviceEvent.isOpen ? 0 : 1;

                    _data.OperatorDevice(item.Key, (byte)openRequest, () =>
                    {
                        // Local state and the selection mark change only inside the callback
                        // passed to OperatorDevice, not when the request is sent.
                        item.Value.sdkDeviceEvent.isOpen = (openRequest == 1);

                        item.Value.SetOpenStatus(item.Value.sdkDeviceEvent.isOpen);
                    });
                }
                else
                {
                    // Every other device that is marked open is sent a close request, so choosing
                    // one device closes the rest.
                    if (item.Value.sdkDeviceEvent.isOpen)
                    {
                        _data.OperatorDevice(item.Key, 0, () =>
                        {
                            item.Value.sdkDeviceEvent.isOpen = false;

                            item.Value.SetOpenStatus(item.Value.sdkDeviceEvent.isOpen);
                        });
                    }
                }
            }

            Debug.Log(_sbLog.ToString());
        }

        private void Clear()
        {
            // Destroys every row's GameObject before emptying the dictionary, so no row is left on
            // screen.
            foreach (var item in _deviceItemDictionary.Values)
            {
                item.Destroy();
            }
            _deviceItemDictionary.Clear();
        }
    }
}
