// Stand-in for the sensor-side HMI server: answers /hmi/request and pushes /hmi/render frames built from a points file.
using System;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using Assets.Plugins.SensorSdk.Scripts;
using Cytetra.AcviewerMsgs;
using Cytetra.HmiMsgs;
using Google.Protobuf;
using WebSocketSharp.Server;

namespace HmiServer
{
    public class HmiServerStandIn
    {
        private readonly WebSocketServer _commandServer;
        private readonly WebSocketServer _renderServer;
        private readonly string _pointsFile;
        private Thread _renderThread;
        private volatile bool _running;
        private long _responseId;

        /// <summary>
        /// Code and text put into every response; a non-zero code makes the client's request fail.
        /// </summary>
        public uint ResponseCode { get; set; }
        public string ResponseInfo { get; set; } = string.Empty;

        public HmiServerStandIn(int commandPort, int renderPort, string pointsFile)
        {
            _commandServer = NewServer(commandPort);
            _renderServer = NewServer(renderPort);
            _pointsFile = pointsFile;
        }

        public void Start()
        {
            byte[] render = RenderMessage(_pointsFile);
            _commandServer.Start();
            _renderServer.Start();
            _running = true;
            _renderThread = new Thread(() =>
            {
                while (_running)
                {
                    _renderServer.WebSocketServices["/"].Sessions.Broadcast(render);
                    Thread.Sleep(100);
                }
            }) { IsBackground = true };
            _renderThread.Start();
        }

        public void Stop()
        {
            _running = false;
            _renderThread?.Join();
            _commandServer.Stop();
            _renderServer.Stop();
        }

        private WebSocketServer NewServer(int port)
        {
            var server = new WebSocketServer(IPAddress.Loopback, port) { ReuseAddress = true };
            server.AddWebSocketService("/", () => new HmiSession(this));
            return server;
        }

        /// <summary>
        /// The /hmi/response envelope for an /hmi/request envelope; null for anything else.
        /// </summary>
        public byte[] Answer(byte[] data)
        {
            var message = SelfDescribingMessage.Parser.ParseFrom(data);
            if (message.MessageTopic != "/hmi/request")
            {
                return null;
            }

            var request = RSRequest.Parser.ParseFrom(message.MessageData);
            var response = new RSResponse
            {
                CmdType = request.CmdType,
                RequestId = request.RequestId,
                ResponseId = (ulong)Interlocked.Increment(ref _responseId),
                ResponseCode = ResponseCode,
                ResponseInfo = ResponseInfo
            };
            return Envelope("/hmi/response", response);
        }

        /// <summary>
        /// An /hmi/render envelope whose point cloud holds the points file's `x y z r g b` lines.
        /// </summary>
        public static unsafe byte[] RenderMessage(string pointsFile)
        {
            SdkPoint[] points = PointsFile.Read(pointsFile);
            var data = new byte[points.Length * sizeof(SdkPoint)];
            fixed (SdkPoint* p = points)
            {
                Marshal.Copy((IntPtr)p, data, 0, data.Length);
            }

            var pointCloud = new RSPointCloud { Data = ByteString.CopyFrom(data), Size = (uint)points.Length };
            return Envelope("/hmi/render", new RSRender { PointCloud = pointCloud });
        }

        private static byte[] Envelope(string topic, IMessage inner)
        {
            return new SelfDescribingMessage
            {
                MessageTopic = topic,
                MessageType = inner.Descriptor.FullName,
                MessageData = inner.ToByteString()
            }.ToByteArray();
        }
    }
}
