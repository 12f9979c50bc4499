// Stand-in for the sensor-side HMI server: answers /hmi/request and pushes /hmi/render frames built from a points file.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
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
        public static byte[] RenderMessage(string pointsFile)
        {
            string[] lines = File.ReadAllLines(pointsFile).Where(line => line.Trim().Length > 0).ToArray();
            int pointSize = Marshal.SizeOf(typeof(SdkPoint));
            var data = new byte[lines.Length * pointSize];
            IntPtr buffer = Marshal.AllocHGlobal(pointSize);
            try
            {
                for (int i = 0; i < lines.Length; i++)
                {
                    string[] v = lines[i].Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                    var point = new SdkPoint
                    {
                        x = float.Parse(v[0], CultureInfo.InvariantCulture),
                        y = float.Parse(v[1], CultureInfo.InvariantCulture),
                        z = float.Parse(v[2], CultureInfo.InvariantCulture),
                        r = byte.Parse(v[3]),
                        g = byte.Parse(v[4]),
                        b = byte.Parse(v[5]),
                        a = 255
                    };
                    Marshal.StructureToPtr(point, buffer, false);
                    Marshal.Copy(buffer, data, i * pointSize, pointSize);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }

            var pointCloud = new RSPointCloud { Data = ByteString.CopyFrom(data), Size = (uint)lines.Length };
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
