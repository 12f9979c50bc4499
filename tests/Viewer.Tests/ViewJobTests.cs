/*
 * Drives the running program through Host text commands (click, set, hover, scroll, drag, touch,
 * key, show) and checks the printed scene tree that show returns. It covers the toolbar buttons
 * and sliders, the language switch and tooltips, and the orientation cube's views, zoom and
 * rotation. It also covers mouse and touch input and the alert, loading and hint panels. The tests
 * share one program through the ProgramCollection, so most tests that change the view, a transform
 * or the tooltip anchor put it back before ending, often by clicking BtnReset.
 */
using System;
using System.Diagnostics;
using Assets.Libs.Util.Event;
using UnityEngine;
using Xunit;

namespace Viewer.Tests
{
    /// <summary>
    /// The toolbar's display controls, the 3D view and the common panels, driven as a user does.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class ViewJobTests
    {
        /// <summary>
        /// Path prefixes for the toolbar, the orientation cube panel and the parent of the two
        /// point cloud objects.
        /// </summary>
        private const string Bar = "UIBase/Canvas/SuperSensorMainPanel/TopLeft/";
        private const string Cube = "UIBase/Canvas/ThreeDInteractionPanel/TopRight/";
        private const string Cloud = "AutomaticDrive/SensorSdk/";
        /// <summary>
        /// The front perspective camera line as show prints it; tests compare against it to confirm
        /// that a reset brought back the start view.
        /// </summary>
        private const string FrontCamera = "MainCamera [at (0, 0.63, -3.271)] [Camera perspective 45]";

        /// <summary>
        /// Returns the printed tree of the object and its children, each child on an indented line,
        /// which the asserts containing "\n  " rely on.
        /// </summary>
        private static string Show(string path) => Host.Execute("show " + path);

        private static void Click(string path) => Host.Execute("click " + path);

        /// <summary>
        /// Uses activeInHierarchy, so an object under a hidden parent counts as inactive.
        /// </summary>
        private static bool Active(string path) => GameObject.Find(path).activeInHierarchy;

        [Fact]
        public void SlamAndFrameButtonsSwitchTheShownCloudAndTheDeviceFollowsTheShowConfig()
        {
            // Switching to SLAM hides the frame cloud; the SLAM mesh is checked only after
            // Host.Run(0.5f), so the device has had time to send points.
            Click(Bar + "ButtonSlamEnable");
            Host.Run(0.5f);
            Assert.False(Active(Cloud + "FramePointCloud"));
            // The device sends SLAM points only once the show config asks for them.
            Assert.Contains("[Mesh 3]", Show(Cloud + "SlamPointCloud"));

            Click(Bar + "ButtonFrameEnable");
            Host.Run(0.3f);
            Assert.True(Active(Cloud + "FramePointCloud"));
            // Back in frame mode, the SLAM cloud no longer carries that mesh.
            Assert.DoesNotContain("[Mesh 3]", Show(Cloud + "SlamPointCloud"));
        }

        [Fact]
        public void RgbButtonOpensAndClosesTheRgbWindow()
        {
            const string window = "UIBase/Canvas/ImageTexturePanel/TopRight/WindowParent/RgbItem/RawImageRgb";
            // The same button toggles, so two clicks leave the window closed as it started.
            Click(Bar + "ButtonRgbImageEnable");
            Assert.True(Active(window));
            Click(Bar + "ButtonRgbImageEnable");
            Assert.False(Active(window));
        }

        [Fact]
        public void SlidersChangeTheRenderedCloudAndClickingTheirValueResetsThem()
        {
            // The set values reach both clouds' materials; brightness 0.8 becomes every channel of
            // _Tint, alpha included, and is echoed in the slider's text.
            Host.Execute($"set {Bar}PointSizeSliderParent/Slider 0.4");
            Host.Execute($"set {Bar}BrightnessSliderParent/Slider 0.8");
            Assert.Contains("[Material _PointSize 0.4 _Tint (0.8, 0.8, 0.8, 0.8)]", Show(Cloud + "FramePointCloud"));
            Assert.Contains("_PointSize 0.4", Show(Cloud + "SlamPointCloud"));
            Assert.Contains("Text (TMP) [Text \"0.8\"]", Show(Bar + "BrightnessSliderParent"));

            // Clicking a slider's value text restores its default, here point size 0.005 and
            // brightness 0.5.
            Click(Bar + "PointSizeSliderParent/ButtonTextPointsSize");
            Click(Bar + "BrightnessSliderParent/ButtonTextBrightness");
            Assert.Contains("[Material _PointSize 0.005 _Tint (0.5, 0.5, 0.5, 0.5)]", Show(Cloud + "FramePointCloud"));
            Assert.Contains("Slider [Slider 0.5]", Show(Bar + "BrightnessSliderParent"));
        }

        [Fact]
        public void LanguageButtonsSwitchOpenTextsAndTooltipsFollowTheHoveredButton()
        {
            const string language = "UIBase/Canvas/SettingsPanel/TopLeft/MainPanel/Language/";
            Transform anchor = GameObject.Find(Bar + "ButtonSlamEnable/Tooltip").transform;
            // A fixed anchor position lets the tooltip's printed position be asserted; it is set
            // back to zero at the end.
            anchor.position = new Vector3(300, 20, 0);
            // Opens the settings panel so the language section's texts can be read.
            Click(Bar + "ButtonSensorSetting");

            // Clicking the nested button gives the English texts with the En arrow. Clicking its
            // parent afterwards gives the Chinese text with the Cn arrow.
            Click(Bar + "ButtonLanguageSwitchEn/ButtonLanguageSwitchCn");
            Assert.Contains("Tip [Text \"Language\"]", Show(language));
            Assert.True(Active(language + "Content/En/Arrow"));
            Host.Execute("hover " + Bar + "ButtonSlamEnable");
            // The tooltip takes the hovered button's anchor position and text, and hides again on
            // unhover.
            Assert.Contains("Tooltip [at (300, 20, 0)]", Show("UIBase/Canvas/TooltipPanel"));
            Assert.Contains("[Text \"SLAM point cloud\"]", Show("UIBase/Canvas/TooltipPanel"));
            Host.Execute("unhover " + Bar + "ButtonSlamEnable");
            Assert.False(Active("UIBase/Canvas/TooltipPanel"));

            Click(Bar + "ButtonLanguageSwitchEn");
            Assert.Contains("Tip [Text \"语言\"]", Show(language));
            Assert.True(Active(language + "Content/Cn/Arrow"));
            // Closing the panel and zeroing the anchor undo this test's setup for later tests.
            Click("UIBase/Canvas/SettingsPanel/Close");
            anchor.position = Vector3.zero;
        }

        [Fact]
        public void EachCubeFaceSetsItsOrthographicViewAndResetReturnsToTheFrontView()
        {
            // Each row holds a cube face, the camera rig's expected position and the turn expected
            // on AutomaticDrive. Front has no turn, so its row expects the line break that
            // directly follows a bare name.
            var views = new[]
            {
                new[] { "top", "(-36, -4.35, 0.175)", " [turned (0, 0, 90)]" },
                new[] { "bottom", "(-36, 3.225, 0.425)", " [turned (0, 0, -90)]" },
                new[] { "left", "(-36, -0.25, -5.2)", " [turned (0, -90, 0)]" },
                new[] { "right", "(-36, -0.4, 5)", " [turned (0, 90, 0)]" },
                new[] { "front", "(-36, -0.28, 1.3)", "\n" },
                new[] { "back", "(-36, -0.405, -1.875)", " [turned (0, 180, 0)]" },
            };
            foreach (var view in views)
            {
                Click(Cube + "AxisRoot/AxisParent/Cube/" + view[0]);
                // Every face gives the same orthographic child camera, size 4, at (0, 1.7, -100);
                // only the parent's position differs.
                Assert.Contains($"MainCamera [at {view[1]}]\n  MainCamera [at (0, 1.7, -100)] [Camera orthographic 4]", Show("MainCamera"));
                Assert.StartsWith("AutomaticDrive" + view[2], Show("AutomaticDrive"));
                // The rotate buttons appear in an orthographic view and are hidden again after
                // reset.
                Assert.True(Active(Cube + "BtnRotateLeft"));
            }

            Click(Cube + "BtnReset");
            Assert.StartsWith("MainCamera\n  " + FrontCamera, Show("MainCamera"));
            Assert.StartsWith("AutomaticDrive\n", Show("AutomaticDrive"));
            Assert.False(Active(Cube + "BtnRotateLeft"));
        }

        [Fact]
        public void RotateButtonsTurnTheOrthographicViewByAQuarterTurn()
        {
            Click(Cube + "AxisRoot/AxisParent/Cube/top");
            // Each rotate button turns the camera by 90 degrees about z: right gives 90, then two
            // lefts give 90 − 180 = −90.
            Click(Cube + "BtnRotateRight");
            Assert.Contains("MainCamera [at (0, 1.7, -100)] [turned (0, 0, 90)]", Show("MainCamera"));
            Click(Cube + "BtnRotateLeft");
            Click(Cube + "BtnRotateLeft");
            Assert.Contains("MainCamera [at (0, 1.7, -100)] [turned (0, 0, -90)]", Show("MainCamera"));
            Click(Cube + "BtnReset");
            Assert.Contains(FrontCamera, Show("MainCamera"));
        }

        [Fact]
        public void WheelUpZoomsInInTheFrontViewAndInTheOrthographicViews()
        {
            // In the front view the wheel moves the camera along z: 0.1 takes it from -3.271 to
            // -2.271.
            Host.Execute("scroll 0.1");
            Assert.Contains("MainCamera [at (0, 0.63, -2.271)]", Show("MainCamera"));

            Click(Cube + "AxisRoot/AxisParent/Cube/top");
            Host.Execute("scroll 0.1");
            // In an orthographic view the wheel changes the size instead. The asserted values fit
            // 4 × 0.92 = 3.68 and 3.68 × 1.08 ≈ 3.974, so zooming out by the same amount does not
            // return to 4.
            Assert.Contains("[Camera orthographic 3.68]", Show("MainCamera"));
            Host.Execute("scroll -0.1");
            Assert.Contains("[Camera orthographic 3.974]", Show("MainCamera"));
            Click(Cube + "BtnReset");
            Assert.Contains(FrontCamera, Show("MainCamera"));
        }

        [Fact]
        public void MouseOrbitsAndPansTheFrontViewAndInputControlMovesItsObject()
        {
            Transform controlled = GameObject.Find("InputControl").transform;
            // A left drag of 100 turns AutomaticDrive -100 degrees about y. The right drag pans
            // the camera and also moves InputControl to x 10.
            Host.Execute("drag left 100 0");
            Assert.StartsWith("AutomaticDrive [turned (0, -100, 0)]", Show("AutomaticDrive"));
            Host.Execute("drag right 100 0");
            Assert.Contains("MainCamera [at (-0.92, 0.63, -3.271)]", Show("MainCamera"));
            Assert.Equal("InputControl [at (10, 0, 0)]\n", Show("InputControl"));

            // Of these touches, the three-finger one is what moves InputControl from x 10 to 20.
            Host.Execute("touch 3 30 0");
            Host.Execute("touch 1 30 0");
            // Start switches rotation and scale off: one finger, keys and the wheel leave the object alone.
            Host.Execute("key U 0.2");
            Host.Execute("scroll 0.1");
            Assert.Equal("InputControl [at (20, 0, 0)]\n", Show("InputControl"));

            // The test moved InputControl directly, so its transform is restored by hand before
            // the reset.
            controlled.localPosition = Vector3.zero;
            controlled.localRotation = Quaternion.identity;
            Click(Cube + "BtnReset");
            Assert.Contains(FrontCamera, Show("MainCamera"));
            Assert.StartsWith("AutomaticDrive\n", Show("AutomaticDrive"));
        }

        [Fact]
        public void AlertButtonsCloseItAndRunOnlyTheirOwnAnswer()
        {
            string answers = "";
            // The alert is reopened for each button with the same two answers: yes runs the first,
            // no runs the second and close runs neither, which gives "yes no ".
            foreach (var button in new[] { "BtnYes", "BtnNo", "BtnClose" })
            {
                EventDispatcher.TriggerEvent<string, Action, Action>("OnShowAlertChange", "?",
                    () => answers += "yes ", () => answers += "no ");
                Assert.True(Active("UIBase/Canvas/AlertPanel"));
                Click("UIBase/Canvas/AlertPanel/Center/Parent/" + button);
                Assert.False(Active("UIBase/Canvas/AlertPanel"));
            }

            Assert.Equal("yes no ", answers);
        }

        [Fact]
        public void LoadingShowsUntilAnsweredOrGivesUpAfterThirtySecondsWithAHintShownForTwo()
        {
            const string loading = "UIBase/Canvas/LoadingPanel";
            const string hint = "UIBase/Canvas/HintPanel";
            EventDispatcher.TriggerEvent("OnShowLoading", true);
            Host.Run(0.5f);
            // After Host.Run(0.5f) the loading image carries a rotation.
            Assert.Contains("RawImage [turned", Show(loading));
            EventDispatcher.TriggerEvent("OnShowLoading", false);
            Assert.False(Active(loading));

            EventDispatcher.TriggerEvent("OnShowLoading", true);
            // Timed with a Stopwatch, so the 29.5 to 31 s window in the assert is wall-clock time.
            // The 35 s cap ends the loop if the panel never closes.
            var watch = Stopwatch.StartNew();
            while (Active(loading) && watch.Elapsed.TotalSeconds < 35)
            {
                Host.Run(0.1f);
            }

            Assert.InRange(watch.Elapsed.TotalSeconds, 29.5, 31);
            Assert.Contains("[Text \"加载超时\"]", Show(hint));
            // The hint is still shown at 1.5 and gone by 2.2, which brackets its two-second
            // display.
            Host.Run(1.5f);
            Assert.True(Active(hint));
            Host.Run(0.7f);
            Assert.False(Active(hint));
        }

        [Fact]
        public void GlobalViewIsKeptAcrossTheSceneLoads()
        {
            // GlobalView stays the only child of Global after the scene loads.
            Assert.Equal("Global\n  GlobalView\n", Show("Global"));
        }
    }
}
