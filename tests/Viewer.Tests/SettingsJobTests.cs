/*
 * Helpers and tests for the settings panel, SLAM data saving and PCD export, local software
 * update, and the refusals shown when a folder, an update file or an open device is missing. Ui
 * sends full-path commands and fails on any non-empty reply, reads components by path, advances
 * the program in 0.1 s steps until a condition holds, and creates unique temp folders.
 * RestartGuard replaces the restart script and refuses quitting, so an update install can be
 * watched to its end while the program keeps running. Because all tests share one running program,
 * they put changed files, toggles, directories and listeners back in finally blocks.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Assets.Libs.Core;
using Assets.Libs.Util.Event;
using Assets.Scrips.Modules.RsConfig;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data;
using Assets.Scrips.RsUtils;
using Assets.Scripts.Modules.RsLanguage;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Viewer.Tests
{
    /// <summary>Typed commands on the running program, as a user gives them.</summary>
    internal static class Ui
    {
        public const string Toolbar = "UIBase/Canvas/SuperSensorMainPanel/TopLeft/";
        public const string Settings = "UIBase/Canvas/SettingsPanel/TopLeft/MainPanel/";
        public const string Pcd = "UIBase/Canvas/PcdExportPanel/Center/MainPanel/";
        public const string Ota = "UIBase/Canvas/OtaLocalVersionPanel/Center/MainPanel/";
        public const string Hint = "UIBase/Canvas/HintPanel/Center/Parent/Bg/Text_Info";

        /// <summary>
        /// Runs the commands in order and stops at the first non-empty reply, which becomes the
        /// assertion message.
        /// </summary>
        public static void Do(params string[] commands)
        {
            foreach (string command in commands)
            {
                string result = Host.Execute(command);
                Assert.True(result == "", result);
            }
        }

        /// <summary>
        /// GameObject.Find only sees active objects, so the path must lie on a shown panel. If it
        /// does not, GetComponent is called on null and throws instead of failing an assertion.
        /// </summary>
        public static T Get<T>(string path) where T : Component => GameObject.Find(path).GetComponent<T>();
        public static string Text(string path) => Get<TMP_Text>(path).text;

        /// <summary>
        /// Checks the condition before each of at most 100 steps of 0.1 s, about ten seconds of
        /// program time. The caller's line number goes into the failure message so that the many
        /// waits can be told apart.
        /// </summary>
        public static void RunUntil(Func<bool> condition, [CallerLineNumber] int line = 0)
        {
            for (var i = 0; i < 100 && !condition(); i++)
            {
                Host.Run(0.1f);
            }

            Assert.True(condition(), "not reached, line " + line);
        }

        public static string NewDirectory()
        {
            // A 32-digit GUID in the name keeps every folder unique, so tests never read each
            // other's files.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "viewer-ui-" + Guid.NewGuid().ToString("N"))).FullName;
        }
    }

    /// <summary>While it lives, the restart script only leaves a mark and quitting is refused.</summary>
    internal sealed class RestartGuard : IDisposable
    {
        private readonly string _script = Application.dataPath + "/restart.sh";
        private readonly string _original;
        private readonly string _mark = Path.Combine(Path.GetTempPath(), "viewer-restart-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Saves the script's text, replaces it with a shell script that only touches the mark
        /// file, and hooks wantsToQuit. Dispose undoes all three steps.
        /// </summary>
        public RestartGuard()
        {
            _original = File.ReadAllText(_script);
            File.WriteAllText(_script, $"#!/bin/sh\ntouch '{_mark}'\n");
            Application.wantsToQuit += WantsToQuit;
        }

        public int Quits { get; private set; }
        /// <summary>
        /// Becomes true once the replaced script has run, because that script's only effect is
        /// creating the mark file.
        /// </summary>
        public bool Restarted => File.Exists(_mark);

        /// <summary>
        /// Counts each quit request and returns false, which makes Unity cancel the quit.
        /// </summary>
        private bool WantsToQuit()
        {
            Quits++;
            return false;
        }

        public void Dispose()
        {
            Application.wantsToQuit -= WantsToQuit;
            File.WriteAllText(_script, _original);
            File.Delete(_mark);
        }
    }

    [Collection(ProgramCollection.Name)]
    public class SettingsJobTests
    {
        private const string S = Ui.Settings;
        /// <summary>
        /// The path contains spaces, so it is wrapped in double quotes for the command line.
        /// Trim('"') removes the quotes again before the path is used with Get.
        /// </summary>
        private const string FrameCount = "\"" + S + "SlamRenderFrameCount/InputField (TMP)\"";

        private static SuperSensorRepository Repository => Singleton<SuperSensorRepository>.Instance;

        /// <summary>
        /// Builds an update folder with version 9.9.9 and a changelog. withBin adds update.bin,
        /// which lets one test check the refusal both with and without the binary.
        /// </summary>
        private static string OtaFolder(bool withBin)
        {
            string folder = Ui.NewDirectory();
            File.WriteAllText(Path.Combine(folder, "version.json"), "{\"sys_version\":{\"ota\":\"9.9.9\"}}");
            File.WriteAllText(Path.Combine(folder, "changelog.md"), "# 9.9.9\n- faster frames\n");
            if (withBin)
            {
                File.WriteAllText(Path.Combine(folder, "update.bin"), "bin");
            }

            return folder;
        }

        [Fact]
        public void SettingsAreAppliedSavedForTheNextStartAndRelabelled()
        {
            var config = Singleton<ConfigGlobal>.Instance;
            string appConfigFile = Path.Combine(Application.streamingAssetsPath, "AppConfig.json");
            string deviceCalibration = Application.dataPath + "/SensorDevice/SENSOR-0001/calibration.yaml";
            string savedConfig = File.ReadAllText(appConfigFile), savedCalibration = File.ReadAllText(deviceCalibration);
            string slam = config.appConfig.runMode == SdkRunMode.Slam ? "on" : "off", reLocation = config.reLocation ? "on" : "off";
            uint count = config.appConfig.slamFrameCount;
            PictureSaveType pictureType = config.PictureSaveType;
            string pictureDirectory = Repository.SaveRecordData.PictureSaveDirectory, folder = Ui.NewDirectory();
            GameObject axis = GameObject.Find("AutomaticDrive/SensorSdk/CoordinateAxis");
            // Counts the "[Mesh" lines that show prints for the SLAM point cloud, giving the
            // number of frames it currently renders.
            int SlamRing() => Host.Execute("show AutomaticDrive/SensorSdk/SlamPointCloud").Split('\n').Count(l => l.Contains("[Mesh"));

            Ui.Do("click " + Ui.Toolbar + "ButtonSensorSetting");
            try
            {
                Ui.Do($"set {S}CoordinateAxis/Toggle off");
                Assert.False(axis.activeSelf);
                Ui.Do($"set {S}CoordinateAxis/Toggle on");
                Assert.True(axis.activeSelf);

                // A frame count of 0 is raised to 1: the field then shows "1" and one mesh is
                // rendered.
                Ui.Do($"set {S}RunModeSupportSlam/Toggle off", $"set {S}ReLocation/Toggle on", $"set {FrameCount} 0");
                Assert.Equal(SdkRunMode.Normal, config.appConfig.runMode);
                Assert.True(config.reLocation);
                Assert.Equal("1", Ui.Get<TMP_InputField>(FrameCount.Trim('"')).text);
                Assert.Equal(1, SlamRing());
                Ui.Do($"set {FrameCount} 3");
                Assert.Equal(3, SlamRing());
                // The file the next start reads.
                Assert.Contains("\"runMode\":1,\"slamFrameCount\":3", File.ReadAllText(appConfigFile));

                // The current label is kept so that switching back to Chinese can be checked
                // against it. Switching to English sets the label to language key 36 and hides the
                // toolbar's Cn switch button.
                string cn = Ui.Text(S + "CoordinateAxis/Name");
                Ui.Do($"click {S}Language/Content/En/Btn");
                Assert.Equal(LanguageModel.GetCurLanguageValue(36), Ui.Text(S + "CoordinateAxis/Name"));
                Assert.False(GameObject.Find(Ui.Toolbar + "ButtonLanguageSwitchEn/ButtonLanguageSwitchCn").activeSelf);
                Ui.Do($"click {S}Language/Content/Cn/Btn");
                Assert.Equal(cn, Ui.Text(S + "CoordinateAxis/Name"));

                Ui.Do($"set {S}FrameImageSave/TogglePc on", $"set {S}FrameImageSave/ToggleImage off", $"set {S}FrameImageSave/ToggleImu on",
                    "pick " + folder, $"click {S}FrameImageSave/DirectorySelect/Image/Button");
                // Point cloud on, image off and IMU on must give exactly PointCloud | Imu as the
                // picture save flags.
                Assert.Equal(PictureSaveType.PointCloud | PictureSaveType.Imu, config.PictureSaveType);
                Assert.Equal(folder, Repository.SaveRecordData.PictureSaveDirectory);
                Assert.Equal(folder, Ui.Text(S + "FrameImageSave/DirectorySelect/Image/Text (TMP)"));

                // Export writes the device calibration into the picked folder as
                // SENSOR-0001_calibration.yaml, unchanged, and shows hint 79. Import then shows
                // hint 77.
                Ui.Do("pick " + folder, $"click {S}CalibrationUpdate/Content/Export");
                Assert.Equal(LanguageModel.GetCurLanguageValue(79), Ui.Text(Ui.Hint));
                Assert.Equal(savedCalibration, File.ReadAllText(Path.Combine(folder, "SENSOR-0001_calibration.yaml")));
                Ui.Do($"click {S}CalibrationUpdate/Content/Import");
                Assert.Equal(LanguageModel.GetCurLanguageValue(77), Ui.Text(Ui.Hint));
            }
            finally
            {
                // The toggles and the frame count are reset through the panel so that its handlers
                // apply them. The flags, the directory and both files are then restored directly.
                Ui.Do($"set {S}RunModeSupportSlam/Toggle {slam}", $"set {S}ReLocation/Toggle {reLocation}", $"set {FrameCount} {count}",
                    "click UIBase/Canvas/SettingsPanel/Close");
                config.PictureSaveType = pictureType;
                Repository.SaveRecordData.PictureSaveDirectory = pictureDirectory;
                File.WriteAllText(appConfigFile, savedConfig);
                File.WriteAllText(deviceCalibration, savedCalibration);
            }
        }

        [Fact]
        public void SlamDataIsWrittenInSlamModeAndExportedToPcdOrCancelled()
        {
            SlamSdkData slam = Repository.SlamSdkData;
            string writerDirectory = slam.slamDataWriterDirectory, slamFolder = Ui.NewDirectory(), pcdFolder = Ui.NewDirectory();
            string[] Segments() => Directory.GetFiles(slamFolder, "*.slam", SearchOption.AllDirectories);
            string Progress() => Ui.Text(Ui.Pcd + "Progress/Text (TMP)");

            // Turns on SLAM data saving into a fresh folder before SLAM is started, so every
            // segment lands in that folder.
            Ui.Do("click " + Ui.Toolbar + "ButtonSensorSetting", $"set {S}SlamDataSave/Toggle on", "pick " + slamFolder,
                $"click {S}SlamDataSave/DirectorySelect/Image/Button", "click UIBase/Canvas/SettingsPanel/Close");
            try
            {
                Ui.Do("click " + Ui.Toolbar + "ButtonSlamEnable");
                Ui.RunUntil(() => Segments().Length >= 10);
                string first = Assert.Single(Directory.GetDirectories(slamFolder));
                // The folder name is "slam_data_" plus the current time. Waiting until the clock
                // gives a different name ensures that the reset below creates a second folder and
                // does not reuse the first.
                Ui.RunUntil(() => Path.GetFileName(first) != "slam_data_" + TimeUtil.GetCurrentTimeFormat());
                uint mapped = Repository.Rendering.GetSlamStatus().frameCount;
                Ui.Do("click " + Ui.Toolbar + "ButtonResetSlam");
                Host.Run(0.3f);
                // After the reset the SLAM frame count must have dropped at least 5 below its
                // earlier value, which shows the map was cleared.
                Assert.InRange(Repository.Rendering.GetSlamStatus().frameCount, 0u, mapped - 5);
                Assert.True(Singleton<ConfigGlobal>.Instance.EnableSlamDataWriter);
                // The writer stays enabled, and exactly one new folder appears for the data
                // recorded after the reset.
                string second = Assert.Single(Directory.GetDirectories(slamFolder).Except(new[] { first }));
                Ui.RunUntil(() => Directory.GetFiles(second, "*.slam").Length > 0);

                // Opening the PCD export panel stops segment writing: the count stays the same
                // over the next 0.3 s.
                Ui.Do("click " + Ui.Toolbar + "ButtonFrameEnable");
                Assert.True(ProgramFixture.Panel("PcdExportPanel").activeSelf);
                int written = Segments().Length;
                Host.Run(0.3f);
                Assert.Equal(written, Segments().Length);

                Ui.Do("pick " + slamFolder, $"click {Ui.Pcd}ExportInput/Image/Button", "pick " + pcdFolder,
                    $"click {Ui.Pcd}ExportOutput/Image/Button", $"click {Ui.Pcd}BtnExport");
                Ui.RunUntil(() => Progress().StartsWith("导出"));
                Assert.Equal("导出成功 ! 100%", Progress());
                Assert.Equal(1f, Ui.Get<Slider>(Ui.Pcd + "Progress/Slider").value);
                string pcd = Assert.Single(Directory.GetFiles(pcdFolder, "*.pcd"));
                // The header's POINTS count is the number of segments times the points in each
                // frame, e.g. 12 segments of ProgramFixture.PointCount points each.
                Assert.Contains($"POINTS {written * ProgramFixture.PointCount}\n", File.ReadAllText(pcd));

                // A second export is cancelled as soon as its Cancel button shows. It must end
                // with the failure text at 100% and the Close button visible.
                Ui.Do($"click {Ui.Pcd}BtnExport");
                Ui.RunUntil(() => GameObject.Find(Ui.Pcd + "BtnCancel").activeSelf);
                Ui.Do($"click {Ui.Pcd}BtnCancel");
                Ui.RunUntil(() => Progress() == "导出失败 ! 100%");
                Assert.True(GameObject.Find(Ui.Pcd + "Close").activeSelf);
            }
            finally
            {
                // SLAM saving is switched off through the panel, and both directories are reset,
                // so later tests start with no export input.
                Ui.Do($"click {Ui.Pcd}Close", "click " + Ui.Toolbar + "ButtonSensorSetting", $"set {S}SlamDataSave/Toggle off",
                    "click UIBase/Canvas/SettingsPanel/Close");
                slam.slamDataWriterDirectory = writerDirectory;
                slam.slamDataWriterInputDirectory = string.Empty;
            }
        }

        [Fact]
        public void LocalUpdateShowsTheFolderVersionAndInstallsIt()
        {
            string folder = OtaFolder(true), device = Application.dataPath + "/SensorDevice/SENSOR-0001/";
            string version = File.ReadAllText(device + "version.json");
            var slider = Ui.Get<Slider>("UIBase/Canvas/OtaInstallPanel/Center/MainPanel/Progress/Slider");
            float? progressAtEnd = null;
            int finishes = 0;
            // Stores the slider value at each OtaInstallFinished and counts the events, so the
            // test can check there was one install that ended at full progress.
            Action onFinished = () => (progressAtEnd, finishes) = (slider.value, finishes + 1);
            EventDispatcher.AddEventListener("OtaInstallFinished", onFinished);
            var guard = new RestartGuard();
            try
            {
                // Local update hides the settings panel and opens the update panel in its place.
                Ui.Do("click " + Ui.Toolbar + "ButtonSensorSetting", $"click {S}SoftwareUpdate/Content/LocalUpdate");
                Assert.False(ProgramFixture.Panel("SettingsPanel").activeSelf);
                Ui.Do("pick " + folder, $"click {Ui.Ota}FileSelect/Bg/OpenBrowser");
                Ui.RunUntil(() => Ui.Text(Ui.Ota + "Version") == "9.9.9");
                Assert.Contains("faster frames", Ui.Text(Ui.Ota + "Changelog/Scroll View/Viewport/Log"));

                Ui.Do($"click {Ui.Ota}Install");
                Assert.True(ProgramFixture.Panel("OtaInstallPanel").activeSelf);
                // Closed and opened again while installing, the panel goes on with the one install.
                Ui.Do("click UIBase/Canvas/OtaInstallPanel/Center/MainPanel/Close", $"click {Ui.Ota}Install");
                Ui.RunUntil(() => progressAtEnd != null && guard.Restarted);
                // Two more seconds give a second finish event or quit request time to appear
                // before they are counted.
                Host.Run(2f);
                Assert.Equal(1, finishes);
                Assert.Equal(1f, progressAtEnd);
                Assert.True(Repository.DeviceData.otaInputData.otaSuccess);
                Assert.Equal("9.9.9", DeviceData.currentOpenVersionJson.sys_version.ota);
                Assert.Equal(1, guard.Quits);
                Assert.False(ProgramFixture.Panel("OtaInstallPanel").activeSelf);
            }
            finally
            {
                // The guard is disposed first, so the real restart script and normal quitting are
                // back before the cleanup clicks run.
                guard.Dispose();
                EventDispatcher.RemoveEventListener("OtaInstallFinished", onFinished);
                Ui.Do($"click {Ui.Ota}Close");
                File.WriteAllText(device + "version.json", version);
                // The install may have left an ota folder in the device directory, and it is
                // removed here so the next run starts without one.
                if (Directory.Exists(device + "ota"))
                {
                    Directory.Delete(device + "ota", true);
                }
                // Queries the open device again after its version.json is restored, so the version
                // held in DeviceData is read afresh.
                Repository.DeviceData.QueryDeviceInfo(DeviceData.currentOpenUuid);
            }
        }

        [Fact]
        public void MissingFoldersUpdateFilesOrOpenDeviceAreRefusedWithHints()
        {
            const string Row = "UIBase/Canvas/DeviceMangerPanel/TopLeft/DeviceManger/DeviceParent/ButtonDevice(Clone)";
            var hint = Ui.Get<TMP_Text>(Ui.Hint);
            // Exporting with no input folder must show the first folder hint. With only the input
            // chosen, the second hint follows.
            Ui.Do("click " + Ui.Toolbar + "ButtonSensorSetting", $"click {S}SlamDataSave/ExportPcd", $"click {Ui.Pcd}BtnExport");
            Ui.RunUntil(() => hint.text == "请选择分段序列帧文件目录...");
            Ui.Do("pick " + Ui.NewDirectory(), $"click {Ui.Pcd}ExportInput/Image/Button", $"click {Ui.Pcd}BtnExport");
            Ui.RunUntil(() => hint.text == "请选择Pcd文件导出目录...");
            Ui.Do($"click {Ui.Pcd}Close");
            // The input folder chosen above is cleared so later export tests do not inherit it.
            Repository.SlamSdkData.slamDataWriterInputDirectory = string.Empty;

            // The device row is clicked here and again in the finally block, so the refusals below
            // are checked in the state between those two clicks.
            Ui.Do("click " + Ui.Toolbar + "ButtonDeviceSetting", "click " + Row, "click " + Ui.Toolbar + "ButtonSensorSetting");
            try
            {
                Ui.Do($"click {S}CalibrationUpdate/Content/Import");
                Assert.Equal(LanguageModel.GetCurLanguageValue(76), hint.text);
                // The hint is cleared so the export check cannot pass on the text left over from
                // import.
                hint.text = "";
                Ui.Do($"click {S}CalibrationUpdate/Content/Export");
                Assert.Equal(LanguageModel.GetCurLanguageValue(76), hint.text);

                // Install with no folder chosen is refused with hint 67.
                Ui.Do($"click {S}SoftwareUpdate/Content/LocalUpdate", $"click {Ui.Ota}Install");
                Assert.Equal(LanguageModel.GetCurLanguageValue(67), hint.text);
                // A folder without update.bin gives hint 68. With the binary present, the install
                // is still refused, this time with hint 69.
                foreach (var (withBin, key) in new[] { (false, 68), (true, 69) })
                {
                    Ui.Do("pick " + OtaFolder(withBin), $"click {Ui.Ota}FileSelect/Bg/OpenBrowser");
                    Ui.RunUntil(() => Ui.Text(Ui.Ota + "Version") == "9.9.9");
                    Ui.Do($"click {Ui.Ota}Install");
                    Assert.Equal(LanguageModel.GetCurLanguageValue(key), hint.text);
                    // The update panel is closed and opened again from settings so each round
                    // starts from an empty panel.
                    Ui.Do($"click {Ui.Ota}Close", "click " + Ui.Toolbar + "ButtonSensorSetting", $"click {S}SoftwareUpdate/Content/LocalUpdate");
                }

                // None of the refused attempts may have opened the install panel.
                Assert.False(ProgramFixture.Panel("OtaInstallPanel").activeSelf);
            }
            finally
            {
                Ui.Do($"click {Ui.Ota}Close", "click " + Row, "click UIBase/Canvas/DeviceMangerPanel/TopLeft/DeviceManger/BtnCloseDeviceManger");
            }
        }
    }
}
