/*
 * Drives the viewer's record save, record load with playback, and picture save through typed
 * player commands, then checks both the screen and the repository state behind it. Each panel
 * action goes through Do, which puts the canvas root in front of the path and fails the test on
 * any non-empty reply from Host.Execute. At and Text read the same canvas tree back.
 * RecordPoseAndPoints writes a short bag straight through the repository, so the load and playback
 * tests have a real file to open, and ChooseRecord hands that file to the load panel. All tests
 * share one running program through the collection, which is why listeners are removed in finally
 * blocks and toggled windows are switched back off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Libs.Core;
using Assets.Libs.Util.Event;
using Assets.Scrips.Modules.RsConfig;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data;
using Assets.Scrips.Modules.RsNet.Hmi.Data;
using Assets.Scripts.Modules.RsLanguage;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Viewer.Tests
{
    /// <summary>
    /// Record save, record load and playback, and picture save, driven through the panels by player commands.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class RecordJobTests
    {
        private const string Canvas = "UIBase/Canvas/";
        private const string SaveMain = "SaveDataPanel/TopLeft/MainPanel/";
        /// <summary>
        /// The topic rows are cloned items with the same name, so the number after # chooses one of
        /// them; the tests address them as #1 to #5.
        /// </summary>
        private const string SaveRows = SaveMain + "TopicSelect/Scroll View/Viewport/Content/Item(Clone)#";
        private const string SaveStop = "SuperSensorMainPanel/TopLeft/ButtonSaveStart/ButtonSaveStop";
        private const string LoadMain = "LoadDataPanel/TopLeft/MainPanel/";
        private const string Player = "PlayerPanel/BottomCenter/MainPanel/";
        private const string RgbItem = "ImageTexturePanel/TopRight/WindowParent/RgbItem/";
        private const string FrameImageSave = "SettingsPanel/TopLeft/MainPanel/FrameImageSave/";

        private static SuperSensorRepository Repository => Singleton<SuperSensorRepository>.Instance;

        /// <summary>
        /// Builds "command path [value]" under the canvas root. Any non-empty reply counts as a
        /// failure, so a wrong path or a refused command stops the test here and not at some later
        /// assertion.
        /// </summary>
        private static void Do(string command, string path, string value = null)
        {
            Assert.Equal("", Host.Execute($"{command} {Canvas}{path}" + (value == null ? "" : " " + value)));
        }

        /// <summary>
        /// Transform.Find also reaches inactive children, unlike GameObject.Find, so At can still
        /// check a panel or button after it has been hidden, as the stop-button check below does.
        /// </summary>
        private static Transform At(string path) => GameObject.Find("UIBase/Canvas").transform.Find(path);

        private static string Text(string path) => At(path).GetComponent<TMP_Text>().text;

        private static string Hint() => Text("HintPanel/Center/Parent/Bg/Text_Info");

        /// <summary>
        /// Records only /pose and /points, uncompressed, into a fresh directory for the given
        /// program seconds. Single throws unless the writer left exactly one bag.
        /// </summary>
        private static string RecordPoseAndPoints(float seconds)
        {
            var save = Repository.SaveRecordData;
            save.SaveDirectory = Ui.NewDirectory();
            save.FileFormat = "bag";
            save.StartWriter(new[] { "/pose", "/points" }.Select(t => new TopicSettingData { topic = t, compressedType = "none" }).ToList());
            Host.Run(seconds);
            save.StopWriter();
            return Directory.GetFiles(save.SaveDirectory, "*.bag").Single();
        }

        /// <summary>
        /// Opens the load panel, queues the file with pick and then clicks the directory button
        /// that takes it. Every folder or file choice in these tests uses this pick-then-click
        /// order.
        /// </summary>
        private static void ChooseRecord(string file)
        {
            Do("click", "SuperSensorMainPanel/TopLeft/ButtonLoadStart");
            Host.Execute("pick " + file);
            Do("click", LoadMain + "DirectorySelect/Image/Button");
        }

        /// <summary>
        /// FrameCount shows "current/total", and only the part before the slash is parsed, e.g.
        /// "7/12" gives 7.
        /// </summary>
        private static int FrameNumber() => int.Parse(Text(Player + "FrameCount").Split('/')[0]);

        [Fact]
        public void SaveWithNoTopicHintsAndOtherwiseRecordsTheCheckedTopicsUntilStop()
        {
            string dir = Ui.NewDirectory();
            Do("click", "SuperSensorMainPanel/TopLeft/ButtonSaveStart");
            // Clicking all five rows unchecks them, so the start that follows has no topic. It
            // must show hint 23 and leave the writer off.
            for (var i = 1; i <= 5; i++)
            {
                Do("click", SaveRows + i + "/Btn");
            }

            Do("click", SaveMain + "StartSave");
            Assert.Equal(LanguageModel.GetCurLanguageValue(23), Hint());
            Assert.False(Repository.SaveRecordData.WriteSwitch);

            // Checking rows 2 and 4 again selects exactly the two topics the final assertion
            // expects in the file, /points and /rgb.
            Do("click", SaveRows + "2/Btn");
            Do("click", SaveRows + "4/Btn");
            Do("set", SaveMain + "FileFormat/Dropdown", "db3");
            Host.Execute("pick " + dir);
            Do("click", SaveMain + "DirectorySelect/Image/Button");
            Do("click", SaveMain + "StartSave");
            Assert.False(ProgramFixture.Panel("SaveDataPanel").activeSelf);
            // The stop button's image keeps switching while recording is on. Ten samples 0.1 s
            // apart must catch it both enabled and disabled, so the set ends with two entries.
            var blink = new HashSet<bool>();
            for (var i = 0; i < 10; i++)
            {
                Host.Run(0.1f);
                blink.Add(At(SaveStop + "/Image").GetComponent<Image>().enabled);
            }

            Do("click", SaveStop);
            Assert.Equal(2, blink.Count);
            Assert.False(At(SaveStop).gameObject.activeSelf);

            var load = Repository.LoadRecordData;
            // A db3 record is written inside a folder of its own, so the search has to go down
            // into subdirectories.
            load.LoadFilePath = Directory.GetFiles(dir, "*.db3", SearchOption.AllDirectories).Single();
            // The topic list is read on the very next line, which relies on the query having
            // finished by the time this call returns.
            load.GetFileTopicDataAction(() => { });
            Assert.Equal(new[] { "/points", "/rgb" }, load.GetFileTopicData().fileTopicList);
        }

        [Fact]
        public void LoadStartHintsWithoutFileOrMainTopic()
        {
            string file = RecordPoseAndPoints(0.5f);
            // A real record exists, but the path is cleared so the first start sees no file and
            // shows hint 24.
            Repository.LoadRecordData.LoadFilePath = string.Empty;
            Do("click", "SuperSensorMainPanel/TopLeft/ButtonLoadStart");
            Do("click", LoadMain + "StartLoad");
            Assert.Equal(LanguageModel.GetCurLanguageValue(24), Hint());

            ChooseRecord(file);
            // A file is now chosen, but the main-topic dropdown still has its first entry, "none",
            // so the start is refused with hint 25.
            Do("click", LoadMain + "StartLoad");
            Assert.Equal(LanguageModel.GetCurLanguageValue(25), Hint());
            Do("click", LoadMain + "BtnBack");
            Assert.False(ProgramFixture.Panel("LoadDataPanel").activeSelf);
            Assert.False(Repository.LoadRecordData.ReaderSwitch);
        }

        [Fact]
        public void LoadedRecordPlaysBackAndRefusesDeviceSwitching()
        {
            var load = Repository.LoadRecordData;
            string file = RecordPoseAndPoints(2f);
            ChooseRecord(file);
            var topics = load.GetFileTopicData();
            // The dropdown lists "none" first, followed by the file's topics in the order they
            // were recorded.
            Assert.Equal(new[] { "none", "/pose", "/points" },
                At(LoadMain + "TopicMainSelect/Dropdown").GetComponent<TMP_Dropdown>().options.Select(o => o.text));
            var loadingTexts = new List<string>();
            // Each OnLoadSwitchChange captures the loading panel's text, so the last capture must
            // end with " 100%" once loading is done.
            Action onLoading = () => loadingTexts.Add(Text("LoadingDataPanel/BottomCenter/Text (TMP)"));
            var replayed = new List<ulong>();
            // A null frame is recorded as 0 so that the list still gets one entry for each event.
            Action<SdkFrameData, bool> onFrame = (frame, timeout) => replayed.Add(frame?.positionTimestamp ?? 0);
            EventDispatcher.AddEventListener("OnLoadSwitchChange", onLoading);
            EventDispatcher.AddEventListener("UpdateSdkFrameData", onFrame);
            try
            {
                Do("set", LoadMain + "TopicMainSelect/Dropdown", "/points");
                Do("click", LoadMain + "StartLoad");
                Ui.RunUntil(() => ProgramFixture.Panel("PlayerPanel").activeSelf);
                Assert.EndsWith(" 100%", loadingTexts.Last());

                Do("click", Player + "Pause");
                Host.Run(0.4f);
                int paused = FrameNumber();
                string pausedTime = Text(Player + "TimeStamp");
                // The list is cleared after the paused interval, so only frames delivered after
                // Play are counted below.
                replayed.Clear();
                Do("click", Player + "Play");
                Host.Run(0.6f);
                Assert.True(FrameNumber() > paused);
                Assert.NotEqual(pausedTime, Text(Player + "TimeStamp"));
                // At least one replayed frame's position timestamp must lie within the record's
                // start and end, which shows the frames come from the file.
                Assert.Contains(replayed, ns => ns >= (ulong)topics.startTimestampNs && ns <= (ulong)topics.endTimestampNs);

                // During playback, picking a device in the device manager is refused with hint 29.
                Do("click", "SuperSensorMainPanel/TopLeft/ButtonDeviceSetting");
                Do("click", "DeviceMangerPanel/TopLeft/DeviceManger/DeviceParent/ButtonDevice(Clone)");
                Assert.Equal(LanguageModel.GetCurLanguageValue(29), Hint());
                Do("click", "DeviceMangerPanel/TopLeft/DeviceManger/BtnCloseDeviceManger");

                Do("click", Player + "ReStart");
                Ui.RunUntil(() => load.ReaderSwitch && ProgramFixture.Panel("PlayerPanel").activeSelf);
            }
            finally
            {
                EventDispatcher.RemoveEventListener("OnLoadSwitchChange", onLoading);
                EventDispatcher.RemoveEventListener("UpdateSdkFrameData", onFrame);
                // Exit is sent through Host.Execute and not Do, so no assertion runs inside
                // finally that could replace an exception thrown in the try block.
                Host.Execute($"click {Canvas}{Player}Exit");
            }

            Assert.False(load.ReaderSwitch);
            Assert.False(ProgramFixture.Panel("PlayerPanel").activeSelf);
        }

        [Fact]
        public void PictureSaveWritesTheKindsChosenInSettingsAndRgbWindowSwitchesView()
        {
            string dir = Ui.NewDirectory();
            Do("click", "SuperSensorMainPanel/TopLeft/ButtonSensorSetting");
            // Only the image and IMU kinds are chosen, so one save must produce exactly a .ppm and
            // a .txt file in the picked folder.
            Do("set", FrameImageSave + "ToggleImage", "on");
            Do("set", FrameImageSave + "TogglePc", "off");
            Do("set", FrameImageSave + "ToggleImu", "on");
            Host.Execute("pick " + dir);
            Do("click", FrameImageSave + "DirectorySelect/Image/Button");
            Do("click", "SettingsPanel/Close");
            Do("click", "SuperSensorMainPanel/TopLeft/ButtonRgbImageEnable");
            Host.Run(0.3f);

            Do("click", RgbItem + "SaveImage");
            Assert.Equal("图像保存成功", Hint());
            Assert.Equal(new[] { ".ppm", ".txt" }, Directory.GetFiles(dir).Select(Path.GetExtension).OrderBy(e => e));

            Transform fullView = At("ImageTexturePanel/Center/RawImage");
            // The first click on the RGB image shows the full view and sets the full-screen type
            // to Rgb. The second click hides the view again.
            Do("click", RgbItem + "RawImageRgb");
            Assert.True(fullView.gameObject.activeSelf);
            Assert.Equal(WindowCameraFullScreenType.Rgb, ConfigGlobal.Instance.windowCameraFullScreenType);
            Do("click", RgbItem + "RawImageRgb");
            Assert.False(fullView.gameObject.activeSelf);
            // The RGB window is switched back off, so tests that follow start with it disabled.
            Do("click", "SuperSensorMainPanel/TopLeft/ButtonRgbImageEnable");
        }
    }
}
