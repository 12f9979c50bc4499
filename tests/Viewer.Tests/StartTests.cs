/*
 * Checks the program's start-up state and two event paths against the running program that the
 * ProgramCollection tests share. It covers the level and panels after start, a device frame
 * reaching both the UpdateSdkFrameData listeners and the frame cloud mesh, and the panel toggle
 * event.
 */
using System.Collections.Generic;
using Assets.Libs.Core;
using Assets.Libs.Util.Event;
using Assets.Scrips.Modules.RsMain.Levels;
using Assets.Scrips.Modules.RsNet.Hmi.Data;
using UnityEngine;
using Xunit;

namespace Viewer.Tests
{
    [Collection(ProgramCollection.Name)]
    public class StartTests
    {
        [Fact]
        public void ProgramReachesSuperSensorLevelWithToolbarShownAndOtherPanelsHidden()
        {
            Assert.IsType<SuperSensorLevel>(Singleton<LevelEngine>.Instance.level);
            Assert.True(ProgramFixture.Panel("SuperSensorMainPanel").activeSelf);
            Assert.False(ProgramFixture.Panel("SettingsPanel").activeSelf);
        }

        [Fact]
        public void DeviceFrameEndsInFrameCloudMeshAndIsSentToListeners()
        {
            var sentPointCounts = new List<uint>();
            // Timeout frames are skipped so only frames with data count. The loop below stops at
            // the first such frame or after 50 calls of Host.Run(0.1f).
            void OnFrame(SdkFrameData frame, bool isTimeout)
            {
                if (!isTimeout)
                {
                    sentPointCounts.Add(frame.pointCloudLength);
                }
            }

            EventDispatcher.AddEventListener<SdkFrameData, bool>("UpdateSdkFrameData", OnFrame);
            for (var i = 0; i < 50 && sentPointCounts.Count == 0; i++)
            {
                Host.Run(0.1f);
            }

            // Removed before the asserts so a failing assert leaves no listener behind for other
            // tests sharing the program.
            EventDispatcher.RemoveEventListener<SdkFrameData, bool>("UpdateSdkFrameData", OnFrame);

            Assert.Contains((uint)ProgramFixture.PointCount, sentPointCounts);
            Mesh mesh = GameObject.Find("AutomaticDrive/SensorSdk/FramePointCloud").GetComponent<MeshFilter>().mesh;
            Assert.Equal(ProgramFixture.PointCount, mesh.vertexCount);
        }

        [Fact]
        public void ShowRendering4DPanelShowsAndHidesThePanelNamed()
        {
            GameObject panel = ProgramFixture.Panel("SettingsPanel");

            EventDispatcher.TriggerEvent("OnShowRendering4DPanel", "SettingsPanel", true);
            Assert.True(panel.activeSelf);

            // Ending hidden keeps SettingsPanel in the state the start test expects.
            EventDispatcher.TriggerEvent("OnShowRendering4DPanel", "SettingsPanel", false);
            Assert.False(panel.activeSelf);
        }
    }
}
