/*
 * Walks the device manager panel of the running program. It opens the panel from the toolbar,
 * checks the one device row, and makes the device vanish and return through the SENSOR_DEVICE_UUID
 * variable. It then closes and reopens the device, and answers the calibration alert by picking a
 * saved copy of the calibration file. The shipped calibration text is kept first and written back
 * in finally, together with clearing the variable and closing the panel, so later tests see the
 * program as it was.
 */
using System;
using System.IO;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data;
using Assets.Scripts.Modules.RsLanguage;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Viewer.Tests
{
    [Collection(ProgramCollection.Name)]
    public class DeviceJobTests
    {
        private const string Panel = "UIBase/Canvas/DeviceMangerPanel/TopLeft/DeviceManger/";
        private const string Row = Panel + "DeviceParent/ButtonDevice(Clone)";

        [Fact]
        public void DevicePanelListsTogglesTheDeviceAndAsksForItsCalibration()
        {
            string calibration = Application.streamingAssetsPath + "/Config/calibration.yaml";
            // The shipped calibration is copied to a new directory as the file to pick later.
            // After the alert is answered, the live file must again equal this text.
            string own = File.ReadAllText(calibration), picked = Path.Combine(Ui.NewDirectory(), "calibration.yaml");
            File.WriteAllText(picked, own);
            GameObject noDevice = GameObject.Find(Panel + "DeviceParent/NoDevice");

            Ui.Do("click " + Ui.Toolbar + "ButtonDeviceSetting");
            try
            {
                Assert.Equal("SENSOR-0001", Ui.Text(Row + "/Text (TMP)"));
                Assert.True(Ui.Get<Image>(Row + "/Online").enabled);
                // Opened on its own at start.
                Assert.True(Ui.Get<Image>(Row + "/Select").enabled);
                Assert.False(noDevice.activeSelf);

                // With the variable set to "none", the NoDevice entry must appear. Clearing it
                // must hide the entry again.
                Environment.SetEnvironmentVariable("SENSOR_DEVICE_UUID", "none");
                Ui.RunUntil(() => noDevice.activeSelf);
                Environment.SetEnvironmentVariable("SENSOR_DEVICE_UUID", null);
                Ui.RunUntil(() => !noDevice.activeSelf);

                // Clicking the open row closes the device: its Select image hides and
                // DeviceData.currentOpenUuid becomes empty.
                Ui.Do("click " + Row);
                Assert.False(Ui.Get<Image>(Row + "/Select").enabled);
                Assert.Equal("", DeviceData.currentOpenUuid);
                Host.Run(1.2f);

                // The live calibration now names SENSOR-0002. Reopening SENSOR-0001 must then
                // raise the alert whose text is language entry 47.
                File.WriteAllText(calibration, "uuid: SENSOR-0002\n");
                Ui.Do("click " + Row);
                Assert.True(Ui.Get<Image>(Row + "/Select").enabled);
                Assert.Equal("SENSOR-0001", DeviceData.currentOpenUuid);
                Ui.RunUntil(() => ProgramFixture.Panel("AlertPanel").activeSelf);
                Assert.Equal(LanguageModel.GetCurLanguageValue(47), Ui.Text("UIBase/Canvas/AlertPanel/Center/Parent/Info"));

                using (var guard = new RestartGuard())
                {
                    // Picking the saved copy and pressing Yes must put the original calibration
                    // back and lead to exactly one quit.
                    Ui.Do("pick " + picked, "click UIBase/Canvas/AlertPanel/Center/Parent/BtnYes");
                    Ui.RunUntil(() => guard.Restarted);
                    Assert.Equal(own, File.ReadAllText(calibration));
                    Assert.Equal(1, guard.Quits);
                }
            }
            finally
            {
                // These steps run even when an assertion fails, because the program and its files
                // are shared with the other tests in the collection.
                Environment.SetEnvironmentVariable("SENSOR_DEVICE_UUID", null);
                File.WriteAllText(calibration, own);
                Ui.Do("click " + Panel + "BtnCloseDeviceManger");
            }
        }
    }
}
