// Stand-in for the native sensor SDK: the one device (SENSOR_DEVICE_UUID), its calibration and OTA, kept in files.
using System;
using System.IO;
using System.Linq;

namespace Assets.Plugins.SensorSdk.Scripts
{
    /// <summary>
    /// The device keeps its calibration.yaml, version.json and installed update files in
    /// APP_ROOT/SensorDevice/UUID; the program's calibration is calibration.yaml beside the user
    /// config. A calibration file names its device in a "uuid:" line.
    /// </summary>
    public static partial class SensorSdkApi
    {
        private const string CalibrationFile = "calibration.yaml", VersionFile = "version.json";
        private static string _appRoot = ".";
        private static string _configDirectory = ".";
        private static bool _deviceOpen, _otaEnabled, _otaInstalled;

        private static string DeviceUuid
        {
            get
            {
                string uuid = Environment.GetEnvironmentVariable("SENSOR_DEVICE_UUID");
                return string.IsNullOrEmpty(uuid) ? "SENSOR-0001" : uuid;
            }
        }

        private static string DeviceDirectory
        {
            get
            {
                string directory = Path.Combine(_appRoot, "SensorDevice", DeviceUuid);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                    File.WriteAllText(Path.Combine(directory, CalibrationFile), $"uuid: {DeviceUuid}\n");
                    File.WriteAllText(Path.Combine(directory, VersionFile), "{\"sys_version\":{\"ota\":\"1.0.0\"}}");
                }
                return directory;
            }
        }

        private static string AppCalibrationFile => Path.Combine(_configDirectory, CalibrationFile);

        /// <summary>Calls back with the SdkDeviceInfo array: the device, always online (event type 1), or none for uuid "none".</summary>
        public static int GetDeviceList(IntPtr getArrayInfo)
        {
            using (var scope = new NativeScope())
            {
                var info = new SdkDeviceInfo { uuid = scope.Text(DeviceUuid), eventType = 1, isOpen = _deviceOpen };
                var list = DeviceUuid == "none" ? new SdkDeviceInfo[0] : new[] { info };
                Callback<GetArrayInfo>(getArrayInfo)(scope.Array(list), (uint)list.Length);
            }
            return 0;
        }

        public static int OperatorDevice(string uuid, byte open)
        {
            if (uuid != DeviceUuid) return -1;
            _deviceOpen = open != 0;
            return 0;
        }

        /// <summary>Calls back with a CString: the uuid of the program's calibration file, empty if none.</summary>
        public static int GetCalibrationUuid(IntPtr getInfo)
        {
            SendText(getInfo, CalibrationUuid(AppCalibrationFile) ?? string.Empty);
            return 0;
        }

        public static int SetCalibrationFile(string path)
        {
            if (CalibrationUuid(path) == null) return -1;
            Directory.CreateDirectory(_configDirectory);
            File.Copy(path, AppCalibrationFile, true);
            return 0;
        }

        /// <summary>Stores the program's calibration in the open device it belongs to.</summary>
        public static int ImportCalibrationFile(string uuid)
        {
            if (!_deviceOpen || uuid != DeviceUuid || CalibrationUuid(AppCalibrationFile) != uuid) return -1;
            File.Copy(AppCalibrationFile, Path.Combine(DeviceDirectory, CalibrationFile), true);
            return 0;
        }

        public static int ExportCalibrationFile(string uuid, string directory)
        {
            if (!_deviceOpen || uuid != DeviceUuid || !Directory.Exists(directory)) return -1;
            File.Copy(Path.Combine(DeviceDirectory, CalibrationFile), Path.Combine(directory, uuid + "_" + CalibrationFile), true);
            return 0;
        }

        /// <summary>Calls back with a CString: the device's version.json.</summary>
        public static int QueryDeviceInfo(string uuid, IntPtr getInfo)
        {
            if (uuid != DeviceUuid) return -1;
            SendText(getInfo, File.ReadAllText(Path.Combine(DeviceDirectory, VersionFile)));
            return 0;
        }

        public static int SetOtaEnable(bool enable)
        {
            if (enable && !_deviceOpen) return -1;
            _otaEnabled = enable;
            _otaInstalled = false;
            return 0;
        }

        /// <summary>
        /// Operation 0 installs an update file (and the version.json beside it), 3 reports it
        /// finished, 4 reports the device rebooting, 2 closes the update.
        /// </summary>
        public static int OperatorOtaDevice(int operation, string file, out bool flag)
        {
            flag = false;
            if (!_otaEnabled) return -1;
            switch (operation)
            {
                case 0:
                    if (!File.Exists(file)) return -1;
                    string updates = Directory.CreateDirectory(Path.Combine(DeviceDirectory, "ota")).FullName;
                    File.Copy(file, Path.Combine(updates, Path.GetFileName(file)), true);
                    string version = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(file)), VersionFile);
                    if (File.Exists(version)) File.Copy(version, Path.Combine(DeviceDirectory, VersionFile), true);
                    _otaInstalled = true;
                    return 0;
                case 3:
                case 4:
                    flag = _otaInstalled;
                    return 0;
                case 2:
                    _otaInstalled = false;
                    flag = true;
                    return 0;
                default:
                    return -1;
            }
        }

        private static string CalibrationUuid(string path)
        {
            if (!File.Exists(path)) return null;
            string line = File.ReadLines(path).FirstOrDefault(l => l.TrimStart().StartsWith("uuid:"));
            return line?.Substring(line.IndexOf(':') + 1).Trim();
        }

        private static void SendText(IntPtr getInfo, string text)
        {
            using (var scope = new NativeScope())
            {
                Callback<GetInfo>(getInfo)(scope.Struct(scope.Text(text)));
            }
        }
    }
}
