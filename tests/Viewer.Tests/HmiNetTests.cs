using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Assets.Libs.Core;
using Assets.Libs.Util.Event;
using Assets.Scrips.Manager;
using Assets.Scrips.Modules.RsConfig;
using Assets.Scrips.Modules.RsNet.Hmi;
using Assets.Scrips.Modules.RsNet.Hmi.Data;
using Assets.Scrips.RsUtils;
using Cytetra.AcviewerMsgs;
using HmiServer;
using Xunit;

namespace Viewer.Tests
{
    public class HmiNetTests : IDisposable
    {
        private readonly string _pointsFile = Path.GetTempFileName();
        private readonly HmiInterface _hmi = Singleton<HmiInterface>.Instance;
        private HmiServerStandIn _server;

        public HmiNetTests()
        {
            // The test pumps Update itself, so awaits resume on the thread pool, not on the frame loop.
            SynchronizationContext.SetSynchronizationContext(null);
            // The second point, -1.5 0.5 4 with colour 0 128 255, is the one the tests read back
            // as x = -1.5 and g = 128.
            File.WriteAllText(_pointsFile, "1 2 3 255 0 0\n-1.5 0.5 4 0 128 255\n");
            (ConfigGlobal.Instance.appConfig ??= new AppConfig()).hmiServerIp = "127.0.0.1";
            // A new RenderSwitch per test keeps the UDP mode set by one test from carrying into
            // the others.
            ConfigGlobal.Instance.renderSwitch = new RenderSwitch();
        }

        public void Dispose()
        {
            _hmi.Destroy();
            _server?.Stop();
            File.Delete(_pointsFile);
        }

        /// <summary>
        /// done is checked once more after the loop, so a condition that turns true during the last
        /// sleep still counts.
        /// </summary>
        private bool RunUntil(Func<bool> done, int timeoutMs = 10000)
        {
            var watch = Stopwatch.StartNew();
            while (!done() && watch.ElapsedMilliseconds < timeoutMs)
            {
                _hmi.Update();
                Thread.Sleep(20);
            }

            return done();
        }

        private void StartServer(uint responseCode)
        {
            // ResponseCode sets what the server answers. 0 is expected to succeed, and any other
            // value to run the failure callback.
            _server = new HmiServerStandIn(29095, 29097, _pointsFile) { ResponseCode = responseCode, ResponseInfo = "refused" };
            _server.Start();
        }

        [Fact]
        public void ConnectsAnswersTheHeartbeatAndRendersTheServersPoints()
        {
            StartServer(0);
            _hmi.Init();
            // The tick count is read right after Init, so any later change shows that a heartbeat
            // response came back.
            int initTick = _hmi.HmiSocketItem.ReceiveTickCount;
            SdkFrameData frame = null;

            // The first heartbeat goes out 5 s after Init; its response callback stamps ReceiveTickCount.
            Assert.True(RunUntil(() => (frame ??= _hmi.GetFrameData()) != null &&
                                       _hmi.HmiSocketItem.ReceiveTickCount != initTick));
            Assert.Equal(HmiNetStatus.Connected, _hmi.GetNetStatus());
            // The file holds two lines, so two points are expected.
            Assert.Equal(2u, frame.pointCloudLength);
            Assert.Equal(-1.5f, frame.points[1].x);
            Assert.Equal(128, frame.points[1].g);

            // A request with only default fields is still sent and answered.
            bool answered = false;
            // The last argument is false here, while in the cancelled-request check below it is
            // true and the loading listener then sees true. Only the success callback is given.
            _hmi.Request(new RSRequest(), response => answered = true, null, false);
            Assert.True(RunUntil(() => answered));
        }

        [Fact]
        public void NonZeroResponseCodeRunsTheFailureCallback()
        {
            StartServer(3);
            _hmi.Init();
            var watch = Stopwatch.StartNew();
            // HmiSocket finishes starting 1 s after Init.
            Assert.True(RunUntil(() => _hmi.IsWebSocketOpen && watch.ElapsedMilliseconds > 1200));
            bool failed = false, succeeded = false;

            // The current nanosecond stamp serves as the request id.
            _hmi.Request(new RSRequest { CmdType = RS_CMD_TYPE.RsGetDeviceInfo, RequestId = TimeUtil.GetLinuxTimeStampUlongFromDateTimeNow() },
                response => succeeded = true, () => failed = true, false);

            Assert.True(RunUntil(() => failed));
            Assert.False(succeeded);

            // A request cancelled by Destroy hides the loading it showed.
            bool? loading = null;
            // The listener keeps only the latest loading flag: null means never shown, true shown,
            // false hidden.
            Action<bool> onLoading = shown => loading = shown;
            EventDispatcher.AddEventListener("OnShowLoading", onLoading);
            _hmi.Request(new RSRequest { CmdType = RS_CMD_TYPE.RsGetDeviceInfo, RequestId = TimeUtil.GetLinuxTimeStampUlongFromDateTimeNow() },
                null, null, true);
            Assert.True(loading);
            _hmi.Destroy();
            // After Destroy the interface is no longer pumped, so SpinWait polls the flag for up
            // to 2 s instead of calling RunUntil.
            Assert.True(SpinWait.SpinUntil(() => loading == false, 2000));
            EventDispatcher.RemoveEventListener("OnShowLoading", onLoading);
        }

        [Fact]
        public void UdpOpensOnceItsPortIsFreeFragmentsReassembleAndAStalePartialFrameIsDropped()
        {
            ConfigGlobal.Instance.renderSwitch.RenderCommType = RS_RENDER_COMMUNICATION_TYPE.RsRenderCommUdpP2P;
            // While another socket holds the port the open fails; it is tried again every 12 s.
            var holder = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // With ReuseAddress off, the bind holds the port alone, so the program's first attempt
            // to open 29098 must fail.
            holder.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, false);
            holder.Bind(new IPEndPoint(IPAddress.Any, 29098));
            _hmi.Init();
            // The port stays held for 1.5 s and is then released. The next open attempt may come
            // up to 12 s later, hence the 16 s wait below.
            RunUntil(() => false, 1500);
            holder.Dispose();
            byte[] message = HmiServerStandIn.RenderMessage(_pointsFile);
            using var udp = new UdpClient();
            // Send splits the message at half its length and puts a 16-byte header in front of
            // each part. The header holds four uints in the machine's byte order: frame id, total
            // length, offset and part length. For a 101-byte message, part 0 is offset 0 and
            // length 50, and part 1 is offset 50 and length 51.
            void Send(uint frameId, int part)
            {
                int half = message.Length / 2;
                int offset = part * half;
                int length = part == 0 ? half : message.Length - half;
                var datagram = new byte[16 + length];
                Buffer.BlockCopy(new[] { frameId, (uint)message.Length, (uint)offset, (uint)length }, 0, datagram, 0, 16);
                Buffer.BlockCopy(message, offset, datagram, 16, length);
                udp.Send(datagram, datagram.Length, "127.0.0.1", 29098);
            }

            uint id = 1;
            SdkFrameData frame = null;
            Assert.True(RunUntil(() =>
            {
                // Each attempt sends the second half first and then the first half under a fresh
                // id, so reassembly must cope with parts out of order.
                Send(id, 1);
                Send(id++, 0);
                return (frame ??= _hmi.GetFrameData()) != null;
            }, 16000));
            Assert.Equal(2u, frame.pointCloudLength);
            Assert.Equal(-1.5f, frame.points[1].x);

            // Several attempts may have completed frames, so these are drained first. That way the
            // final null can only come from frame 100.
            RunUntil(() => false, 300);
            while (_hmi.GetFrameData() != null)
            {
            }

            // Frame 100 gets only its first half, and the 2.2 s pause lets that part grow old
            // before the next datagram arrives.
            Send(100, 0);
            Thread.Sleep(2200);
            // Any datagram runs the sweep, which drops frame 100; its second half alone is then incomplete.
            Send(101, 0);
            Send(100, 1);
            RunUntil(() => false, 300);
            // Frame 101 has only its first half as well, so no complete frame is left to return.
            Assert.Null(_hmi.GetFrameData());
        }
    }
}
