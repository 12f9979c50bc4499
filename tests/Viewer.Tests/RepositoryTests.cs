/*
 * Exercises the running program's SuperSensorRepository directly, without panels: live frame data,
 * writing and replaying a record, record path checks, copying frames and opening the device. Where
 * data arrives in real time, the tests wait with Thread.Sleep; where progress needs the program to
 * advance, they use Host.Run or Ui.RunUntil. They share one running program with the other
 * collections' tests, so each test stops readers and writers it started and removes its listeners.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Assets.Libs.Core;
using Assets.Libs.Util.Event;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data;
using Assets.Scrips.Modules.RsNet.Hmi.Data;
using UnityEngine;
using Xunit;

namespace Viewer.Tests
{
    /// <summary>
    /// The repository as the running program made it, on the stand-in device.
    /// </summary>
    [Collection(ProgramCollection.Name)]
    public class RepositoryTests
    {
        private static SuperSensorRepository Repository => Singleton<SuperSensorRepository>.Instance;

        [Fact]
        public void PointsFileYieldsFrameWithItsPoints()
        {
            SdkFrameData frame = null;
            // Polls up to 50 times at 100 ms, about five seconds, until the rendering side hands
            // out its first frame.
            for (var i = 0; i < 50 && frame == null; i++)
            {
                Thread.Sleep(100);
                frame = Repository.Rendering.GetFrameData();
            }

            Assert.NotNull(frame);
            Assert.True(frame.pointCloudValid);
            // Only the first pointCloudLength entries are compared, because the points array can
            // be longer than the valid data.
            Assert.Equal(
                new[] { "0 0 1 255 0 0", "1 0 2 0 255 0", "0 1 3 0 0 255" },
                frame.points.Take((int)frame.pointCloudLength).Select(p => $"{p.x} {p.y} {p.z} {p.r} {p.g} {p.b}"));
            // The frame is handed back to the pool it came from once the test is done with it.
            Singleton<SdkFrameDataPool>.Instance.Recycle(frame);
        }

        [Fact]
        public void RecordIsWrittenListedLoadedAndPlayed()
        {
            var save = Repository.SaveRecordData;
            save.SaveDirectory = Ui.NewDirectory();
            save.FileFormat = "bag";
            // The writer config is fetched before the topic list is read. Every offered topic is
            // then recorded with its first compression type.
            save.GetWriterConfig();
            save.StartWriter(save.GetTopicConfigDataList()
                .Select(t => new TopicSettingData { topic = t.topic, compressedType = t.compressedTypeList[0] }).ToList());
            Assert.True(save.WriteSwitch);
            Thread.Sleep(1000);
            save.StopWriter();
            Assert.False(save.WriteSwitch);

            var load = Repository.LoadRecordData;
            load.LoadFilePath = Directory.GetFiles(save.SaveDirectory, "*.bag").Single();
            load.GetFileTopicDataAction(() => { });
            var topics = load.GetFileTopicData();
            Assert.Equal(new[] { "/pose", "/points", "/slam_points", "/rgb", "/depth" }, topics.fileTopicList);
            // About one second of recording must give a time span between 0.5 s and 1.5 s, given
            // here in nanoseconds.
            Assert.InRange(topics.endTimestampNs - topics.startTimestampNs, 500_000_000L, 1_500_000_000L);

            load.SetStartReaderArgs("/points", topics.fileTopicList, topics.startTimestampNs, topics.endTimestampNs);
            load.StartReader();
            Ui.RunUntil(() => load.ReaderSwitch);
            Assert.Equal(100u, load.LoadingProgress);

            load.Pause();
            load.UpdatePlayerStatus();
            Assert.False(load.IsPlaying);
            // About one second of recording is expected to give between 5 and 15 frames.
            Assert.InRange(load.TotalFrameCount, 5u, 15u);
            load.Play();
            load.UpdatePlayerStatus();
            Assert.True(load.IsPlaying);
            load.Pause();
            // Skipping 100 frames back from near the start is expected to stop at frame 0, so the
            // +2 that follows lands on index 2.
            load.SkipFrame(-100);
            load.SkipFrame(2);
            load.UpdatePlayerStatus();
            Assert.Equal(2, load.CurrentFrameIndex);

            load.StopReader();
            Assert.False(load.ReaderSwitch);
        }

        [Fact]
        public void RecordOfUnknownExtensionIsRefusedAndDb3IsReadFromItsFolder()
        {
            // The cast gives access to GetApiValidFilePath, which the repository's interface type
            // does not offer.
            var load = (LoadRecordSdkData)Repository.LoadRecordData;
            int failures = 0;
            load.LoadFilePath = "/data/record.txt";
            // A .txt extension is refused, and the topic query then calls its failure callback,
            // bringing failures to 1.
            Assert.False(load.GetApiValidFilePath(out _, out _));
            load.GetFileTopicDataAction(() => { }, () => failures++);

            load.LoadFilePath = "/data/record_1/record_1.db3";
            Assert.True(load.GetApiValidFilePath(out string apiPath, out _));
            // For a db3 file the API path is the folder that contains it:
            // "/data/record_1/record_1.db3" gives "/data/record_1".
            Assert.Equal("/data/record_1", apiPath);
            // The folder is missing, so the topic query and the reader start both fail.
            load.GetFileTopicDataAction(() => { }, () => failures++);
            // One failure comes from each of the two topic queries.
            Assert.Equal(2, failures);
            load.SetStartReaderArgs("/points", new List<string> { "/points" }, 0, long.MaxValue);
            load.StartReader();
            Host.Run(1f);
            // After a program second the failed start has left loading switched off.
            Assert.False(load.LoadingSwitch);
        }

        [Fact]
        public void FrameCopyKeepsTheValidLengthsAndACompressedImage()
        {
            var source = new SdkFrameData();
            // The sizes are shrunk after growing, so the valid lengths (2 points, 3 triangles) are
            // smaller than what was allocated. The copy must keep those lengths.
            source.ResizePointCloud(3);
            source.ResizePointCloud(2);
            source.ResizeTriangle(6);
            source.ResizeTriangle(3);
            source.isJpegCompress = true;
            source.rgbWidth = source.rgbHeight = 4;
            source.ResizeResponseRgbImage(5);
            var target = new SdkFrameData();
            source.Copy(target);
            Assert.Equal((2u, 3u), (target.pointCloudLength, target.trianglesLength));
            Assert.True(target.isJpegCompress);
            // The image data stays 5 bytes although 4 × 4 is 16, because a compressed image is
            // copied by its data length.
            Assert.Equal(5, target.rgbData.Length);
        }

        [Fact]
        public void DeviceDataListsTheDeviceAndOpensIt()
        {
            var device = Repository.DeviceData;
            // Assert.Single fails unless exactly one device is listed.
            string uuid = Assert.Single(device.GetDeviceList().Keys);
            // With operation 0 the device must end up closed. The 1.2 s run lets that settle
            // before the open is attempted.
            device.OperatorDevice(uuid, 0, null);
            Assert.False(device.GetDeviceList()[uuid].isOpen);
            Host.Run(1.2f);

            var changes = 0;
            Action onChange = () => changes++;
            EventDispatcher.AddEventListener("OnDeviceStatusChange", onChange);
            var opened = false;
            // With operation 1 the device opens. The wait ends at the first OnDeviceStatusChange,
            // after which the callback must have run and the device must report open.
            device.OperatorDevice(uuid, 1, () => opened = true);
            Ui.RunUntil(() => changes > 0);
            EventDispatcher.RemoveEventListener("OnDeviceStatusChange", onChange);

            Assert.True(opened);
            Assert.True(device.GetDeviceList()[uuid].isOpen);
            Assert.Equal(uuid, DeviceData.currentOpenUuid);
            // The version is read from the opened device's version.json.
            Assert.Equal("1.0.0", DeviceData.currentOpenVersionJson.sys_version.ota);
        }
    }
}
