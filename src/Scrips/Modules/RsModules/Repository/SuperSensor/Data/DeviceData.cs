/*
 * Connects the device calls of SensorSdkApi to the panels. Native results come back through two
 * callbacks: GetDeviceListHandle fills the static DeviceList, and GetTextHandle stores a string in
 * _text. The calling methods read those statics right after their SDK call returns. Init must run
 * first, because it makes the function pointers passed to the SDK and resets the current uuids.
 * The static currentOpenUuid and currentOpenVersionJson are shared by every instance and kept in
 * step by OperatorDevice, GetDeviceList and QueryDeviceInfo. LoadLocalOtaFiles reads the update
 * folder from disk into otaInputData.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Assets.Libs.Common;
using Assets.Libs.Core;
using Assets.Libs.Util.Event;
using Assets.Plugins.SensorSdk.Scripts;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data
{
    /// <summary>
    /// Devices, their calibration and OTA updates through the SDK. Update polls the device list
    /// once a second and raises OnDeviceStatusChange when it changed.
    /// </summary>
    public class DeviceData
    {
        private const string OtaVersionFile = "version.json";
        private const string OtaChangelogFile = "changelog.md";
        private const int PollIntervalMs = 1000;

        /// <summary>
        /// Empty when no device is open; LoadLocalOtaFiles copies it into otaInputData.
        /// </summary>
        public static string currentOpenUuid;
        public static string currentCalibrationUuid;
        public static DeviceVersionJson currentOpenVersionJson;

        /// <summary>
        /// Held in static fields because a pointer from GetFunctionPointerForDelegate stays
        /// callable only while its delegate is reachable.
        /// </summary>
        private static GetArrayInfo _getDeviceListHandle;
        private static IntPtr _getDeviceListPtr;
        private static GetInfo _getTextHandle;
        private static IntPtr _getTextPtr;
        /// <summary>
        /// Filled only by GetDeviceListHandle; keyed by uuid, so a repeated uuid keeps its last
        /// entry.
        /// </summary>
        private static readonly Dictionary<string, DeviceEvent> DeviceList = new Dictionary<string, DeviceEvent>();
        /// <summary>
        /// Shared by GetCalibrationUuid and QueryDeviceInfo, and meaningful only right after the
        /// call that filled it.
        /// </summary>
        private static string _text;

        public string defaultCalibrationDirectory;
        public string defaultOtaDirectory;
        public OtaInputData otaInputData = new OtaInputData();

        /// <summary>
        /// Starts empty, so on the first poll an empty device list raises no event, while any
        /// device does.
        /// </summary>
        private string _deviceListState = string.Empty;
        private int _tickCount;
        private bool _autoOpened;

        public void Init()
        {
            _getDeviceListHandle = GetDeviceListHandle;
            _getDeviceListPtr = Marshal.GetFunctionPointerForDelegate(_getDeviceListHandle);
            _getTextHandle = GetTextHandle;
            _getTextPtr = Marshal.GetFunctionPointerForDelegate(_getTextHandle);
            defaultCalibrationDirectory = Singleton<PathManager>.Instance.DefaultDataDirectory();
            // Update files and calibration files share the one data folder.
            defaultOtaDirectory = defaultCalibrationDirectory;
            currentOpenUuid = string.Empty;
            currentCalibrationUuid = string.Empty;
            // The first poll waits a full interval after Init.
            _tickCount = Environment.TickCount;
        }

        public void Update()
        {
            if (Environment.TickCount - _tickCount < PollIntervalMs)
            {
                return;
            }

            _tickCount = Environment.TickCount;
            // Example: devices A and B give "A,1,True;B,1,False". When B opens, the string changes
            // and OnDeviceStatusChange fires once; unchanged polls fire nothing.
            var state = string.Join(";", GetDeviceList().Values.Select(d => $"{d.uuid},{d.eventType},{d.isOpen}"));
            if (state == _deviceListState)
            {
                return;
            }

            _deviceListState = state;
            EventDispatcher.TriggerEvent("OnDeviceStatusChange");
        }

        [MonoPInvokeCallback]
        public static void GetDeviceListHandle(IntPtr dataPtr, uint size)
        {
            // Cleared first, so devices the SDK no longer lists disappear; an invalid pointer
            // leaves the list empty.
            DeviceList.Clear();
            if (!CPlusPlusUtil.IsValidPointer(dataPtr))
            {
                return;
            }

            var infoSize = Marshal.SizeOf(typeof(SdkDeviceInfo));
            // Entries sit back to back: with size 2 they are read at dataPtr and at dataPtr +
            // infoSize.
            for (var i = 0; i < size; i++)
            {
                var info = Marshal.PtrToStructure<SdkDeviceInfo>(dataPtr + infoSize * i);
                var uuid = info.uuid.ToString();
                DeviceList[uuid] = new DeviceEvent { uuid = uuid, eventType = info.eventType, isOpen = info.isOpen };
            }
        }

        [MonoPInvokeCallback]
        public static void GetTextHandle(IntPtr infoIn)
        {
            // An invalid pointer yields an empty string rather than the previous text.
            _text = CPlusPlusUtil.IsValidPointer(infoIn) ? Marshal.PtrToStructure<CString>(infoIn).ToString() : string.Empty;
        }

        /// <summary>
        /// The devices as the SDK lists them now, by uuid; it also keeps currentOpenUuid in step.
        /// </summary>
        public Dictionary<string, DeviceEvent> GetDeviceList()
        {
            var res = SensorSdkApi.GetDeviceList(_getDeviceListPtr);
            // A non-zero result is only logged; the list is still built from whatever DeviceList
            // holds.
            if (res != 0)
            {
                Debug.Log($"call GetDeviceList res:{res}");
            }

            // The first open device listed becomes current; with none open it becomes empty.
            currentOpenUuid = DeviceList.Values.FirstOrDefault(d => d.isOpen)?.uuid ?? string.Empty;
            // A copy, so the next callback's Clear does not empty what the caller holds; the
            // DeviceEvent objects themselves are shared.
            return new Dictionary<string, DeviceEvent>(DeviceList);
        }

        /// <summary>
        /// open 1 opens the device, 0 closes it. An opened device is asked for its version.
        /// </summary>
        public void OperatorDevice(string uuid, byte open, Action onSuccessful)
        {
            var res = SensorSdkApi.OperatorDevice(uuid, open);
            Debug.Log($"call OperatorDevice uuid:{uuid} open:{open} res:{res}");
            // On failure currentOpenUuid is untouched and onSuccessful does not run.
            if (res != 0)
            {
                return;
            }

            // Any open value other than 1 counts as closing; closing a device that is not current
            // leaves currentOpenUuid as it is.
            if (open == 1)
            {
                // Set before QueryDeviceInfo, which stores the version only for the current uuid.
                currentOpenUuid = uuid;
                QueryDeviceInfo(uuid);
            }
            else if (uuid == currentOpenUuid)
            {
                currentOpenUuid = string.Empty;
            }

            onSuccessful?.Invoke();
        }

        /// <summary>
        /// Opens the first online device once, when no device is open yet.
        /// </summary>
        public void AutoOpen(Action onCompleteIn)
        {
            // Acts only while nothing is open and no auto-open has been started.
            if (!_autoOpened && string.IsNullOrEmpty(currentOpenUuid))
            {
                var device = GetDeviceList().Values.FirstOrDefault(d => d.eventType == 1);
                if (device != null)
                {
                    // Set only when a device was found, so later calls retry while none has
                    // eventType 1. It is set before the call, so a failed open is not retried.
                    _autoOpened = true;
                    OperatorDevice(device.uuid, 1, null);
                }
            }

            // onCompleteIn runs in every case, whether or not a device was opened.
            onCompleteIn?.Invoke();
        }

        public void GetCalibrationUuid(Action onSuccessful)
        {
            var res = SensorSdkApi.GetCalibrationUuid(_getTextPtr);
            Debug.Log($"call GetCalibrationUuid res:{res} uuid:{_text}");
            if (res == 0)
            {
                // _text holds the uuid GetTextHandle just received.
                currentCalibrationUuid = _text;
                onSuccessful?.Invoke();
            }
        }

        /// <summary>
        /// Makes the file the program's calibration; it takes effect after a restart.
        /// </summary>
        public void CopyCalibrationFile(string path, Action onSuccessful)
        {
            var res = SensorSdkApi.SetCalibrationFile(path);
            Debug.Log($"call SetCalibrationFile path:{path} res:{res}");
            if (res == 0)
            {
                onSuccessful?.Invoke();
            }
        }

        public void ImportCalibrationFileToAc(string uuid, Action onSuccessful, Action onFailed)
        {
            // onSuccessful runs on 0 and onFailed on any other result; a null choice is skipped.
            var res = SensorSdkApi.ImportCalibrationFile(uuid);
            Debug.Log($"call ImportCalibrationFile uuid:{uuid} res:{res}");
            (res == 0 ? onSuccessful : onFailed)?.Invoke();
        }

        public void ExportCalibrationFileToAc(string uuid, string directory, Action onSuccessful, Action onFailed)
        {
            var res = SensorSdkApi.ExportCalibrationFile(uuid, directory);
            Debug.Log($"call ExportCalibrationFile uuid:{uuid} directory:{directory} res:{res}");
            (res == 0 ? onSuccessful : onFailed)?.Invoke();
        }

        public bool SetOtaEnable(bool enable)
        {
            var res = SensorSdkApi.SetOtaEnable(enable);
            Debug.Log($"call SetOtaEnable enable:{enable} res:{res}");
            // Only 0 counts as success.
            return res == 0;
        }

        /// <summary>
        /// Operation 0 installs the file, 3 reports it finished, 4 reports the device rebooting, 2
        /// closes the update.
        /// </summary>
        public int OperatorOtaDevice(int operation, string file, out bool flag)
        {
            // Returns the raw SDK result; flag is whatever the SDK writes.
            var res = SensorSdkApi.OperatorOtaDevice(operation, file, out flag);
            Debug.Log($"call OperatorOtaDevice operation:{operation} file:{file} res:{res} flag:{flag}");
            return res;
        }

        public void QueryDeviceInfo(string uuid)
        {
            var res = SensorSdkApi.QueryDeviceInfo(uuid, _getTextPtr);
            Debug.Log($"call QueryDeviceInfo uuid:{uuid} res:{res} info:{_text}");
            // A reply for a device that is no longer current is dropped.
            if (res == 0 && uuid == currentOpenUuid)
            {
                currentOpenVersionJson = JsonConvert.DeserializeObject<DeviceVersionJson>(_text);
            }
        }

        public void ResetLocalOtaFiles()
        {
            otaInputData = new OtaInputData();
        }

        /// <summary>
        /// Reads the update folder defaultOtaDirectory: version.json, changelog.md and the .bin files.
        /// </summary>
        public void LoadLocalOtaFiles()
        {
            var directory = defaultOtaDirectory;
            // A new instance for each load, so bin files from an earlier load do not pile up; it
            // records the folder and the current device.
            otaInputData = new OtaInputData { otaDirectory = directory, uuid = currentOpenUuid };
            var versionFile = Path.Combine(directory, OtaVersionFile);
            // A missing version or changelog file leaves that field at its default.
            if (File.Exists(versionFile))
            {
                otaInputData.version = JsonConvert.DeserializeObject<DeviceVersionJson>(File.ReadAllText(versionFile));
            }

            var changelogFile = Path.Combine(directory, OtaChangelogFile);
            if (File.Exists(changelogFile))
            {
                otaInputData.changelog = File.ReadAllText(changelogFile);
            }

            // Sorted by full path, so update1.bin comes before update2.bin; Directory.GetFiles
            // throws if the folder does not exist.
            otaInputData.updateBinFile.AddRange(Directory.GetFiles(directory, "*.bin").OrderBy(f => f));
        }
    }
}
