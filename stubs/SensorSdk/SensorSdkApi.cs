// Stand-in for the native sensor SDK: a device that streams the points of a text file (SENSOR_POINTS_FILE).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;

namespace Assets.Plugins.SensorSdk.Scripts
{
    /// <summary>
    /// Static entry points of the SDK. Calls return 0 on success; callbacks run before the call
    /// returns. Frame parts, in the order of SetShowConfig: pose, frame cloud, SLAM cloud,
    /// triangles, RGB, depth.
    /// </summary>
    public static partial class SensorSdkApi
    {
        private const int ImageWidth = 64, ImageHeight = 48;
        private static readonly object EmitLock = new object();
        private static readonly bool[] Show = new bool[6];
        private static IntPtr _handler;
        private static int _runMode;
        private static uint _slamFrames;
        private static Thread _liveThread;
        private static volatile bool _running;
        private static SdkPoint[] _currentPoints;
        private static ulong _currentNs;
        private static string _pointsPath;
        private static DateTime _pointsTime;
        private static SdkPoint[] _points;

        public static int SetAppRootPath(string path)
        {
            _appRoot = path;
            return 0;
        }

        public static int SetRunMode(int runMode)
        {
            _runMode = runMode;
            return 0;
        }

        public static int SetShowConfig(bool pos, bool framePointCloud, bool slamPointCloud, bool triangle, bool rgb,
            bool depth)
        {
            lock (EmitLock)
            {
                new[] { pos, framePointCloud, slamPointCloud, triangle, rgb, depth }.CopyTo(Show, 0);
            }
            return 0;
        }

        public static int SetEnableReLocalization(bool enable) => 0;

        public static int OnInitialize(string usrConfigPath)
        {
            _configDirectory = Path.GetDirectoryName(Path.GetFullPath(usrConfigPath));
            return 0;
        }

        public static int SetReceiveDataHandler(IntPtr handler)
        {
            _handler = handler;
            return 0;
        }

        public static int OnStart()
        {
            if (_running) return 0;
            _running = true;
            _liveThread = new Thread(LiveLoop) { IsBackground = true, Name = "SensorSdkLive" };
            _liveThread.Start();
            return 0;
        }

        public static int OnDestroy()
        {
            _running = false;
            _liveThread?.Join(1000);
            StopReader();
            StopWriter();
            StopSlamDataWriter();
            return 0;
        }

        public static int GetVersionInfo(IntPtr getInfo)
        {
            using (var scope = new NativeScope())
            {
                Callback<GetInfo>(getInfo)(scope.Struct(new TVersion { version = scope.Text("1.0.0") }));
            }
            return 0;
        }

        /// <summary>Flags: 1 image (.ppm), 2 point cloud (.pcd), 4 IMU (pose as text).</summary>
        public static int SaveACDataToFile(string directory, int saveType)
        {
            SdkPoint[] points;
            ulong ns;
            lock (EmitLock)
            {
                points = _currentPoints;
                ns = _currentNs;
            }
            if (points == null || (saveType & 7) == 0 || string.IsNullOrEmpty(directory)) return -1;
            Directory.CreateDirectory(directory);
            string name = Path.Combine(directory, DateTime.Now.ToString("yyyyMMdd_HHmmss_fff"));
            if ((saveType & 1) != 0)
            {
                Project(points, out byte[] rgb, out _);
                using (var stream = File.Create(name + "_image.ppm"))
                {
                    byte[] header = System.Text.Encoding.ASCII.GetBytes($"P6\n{ImageWidth} {ImageHeight}\n255\n");
                    stream.Write(header, 0, header.Length);
                    stream.Write(rgb, 0, rgb.Length);
                }
            }
            if ((saveType & 2) != 0) WritePcd(name + "_points.pcd", points);
            if ((saveType & 4) != 0)
            {
                SdkPosition pose = Pose(points, ns);
                File.WriteAllText(name + "_imu.txt", Invariant($"timestamp_ns x y z\n{pose.timeStamp} {pose.x} {pose.y} {pose.z}\n"));
            }
            return 0;
        }

        private static void LiveLoop()
        {
            while (_running)
            {
                Thread.Sleep(100);
                SdkPoint[] points = LoadPointsFile();
                if (points == null || _readerActive) continue;
                lock (EmitLock)
                {
                    Emit(points, NowNs(), (bool[])Show.Clone());
                }
            }
        }

        private static SdkPoint[] LoadPointsFile()
        {
            string path = Environment.GetEnvironmentVariable("SENSOR_POINTS_FILE");
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return null;
            DateTime time = File.GetLastWriteTimeUtc(path);
            if (path == _pointsPath && time == _pointsTime) return _points;
            _pointsPath = path;
            _pointsTime = time;
            return _points = PointsFile.Read(path);
        }

        /// <summary>Hands one frame to the program; runs under EmitLock.</summary>
        private static void Emit(SdkPoint[] points, ulong ns, bool[] parts)
        {
            parts[2] &= _runMode == 2;
            _currentPoints = points;
            _currentNs = ns;
            WriteFrame(points, ns);
            if (parts[2]) WriteSlamSegment(points, ns);
            if (_handler == IntPtr.Zero) return;
            using (var scope = new NativeScope())
            {
                Project(points, out byte[] rgb, out float[] depth);
                var triangles = new SdkTriangle[points.Length / 3];
                for (uint i = 0; i < triangles.Length; i++)
                {
                    triangles[i] = new SdkTriangle { index0 = 3 * i, index1 = 3 * i + 1, index2 = 3 * i + 2 };
                }
                var cloud = new SdkPointCloud { data = scope.Blittable(points), size = (uint)points.Length };
                if (parts[2]) _slamFrames++;
                Callback<ActionReceiveData>(_handler)(
                    parts[0] ? scope.Struct(Pose(points, ns)) : IntPtr.Zero,
                    parts[1] ? scope.Struct(cloud) : IntPtr.Zero,
                    parts[2] ? scope.Struct(cloud) : IntPtr.Zero,
                    parts[3] ? scope.Struct(new SdkTriangleFacet { data = scope.Blittable(triangles), size = (uint)triangles.Length }) : IntPtr.Zero,
                    parts[4] ? scope.Struct(new SdkRgbImage { width = ImageWidth, height = ImageHeight, data = scope.Blittable(rgb) }) : IntPtr.Zero,
                    parts[5] ? scope.Struct(new SdkDepthImage { width = ImageWidth, height = ImageHeight, data = scope.Blittable(depth) }) : IntPtr.Zero,
                    parts[2] ? scope.Struct(new SlamStatus { isValid = points.Length > 0, frameCount = _slamFrames }) : IntPtr.Zero);
            }
        }

        /// <summary>The pose is the centre of the points.</summary>
        private static SdkPosition Pose(SdkPoint[] points, ulong ns)
        {
            var pose = new SdkPosition { timeStamp = ns };
            foreach (SdkPoint p in points)
            {
                pose.x += p.x / points.Length;
                pose.y += p.y / points.Length;
                pose.z += p.z / points.Length;
            }
            return pose;
        }

        /// <summary>Front view of the points (x right, y up): colour and nearest z per pixel.</summary>
        private static void Project(SdkPoint[] points, out byte[] rgb, out float[] depth)
        {
            rgb = new byte[ImageWidth * ImageHeight * 3];
            depth = new float[ImageWidth * ImageHeight];
            float minX = float.MaxValue, maxX = float.MinValue, minY = float.MaxValue, maxY = float.MinValue;
            foreach (SdkPoint p in points)
            {
                minX = Math.Min(minX, p.x);
                maxX = Math.Max(maxX, p.x);
                minY = Math.Min(minY, p.y);
                maxY = Math.Max(maxY, p.y);
            }
            foreach (SdkPoint p in points)
            {
                int u = (int)((p.x - minX) / Math.Max(maxX - minX, 1e-6f) * (ImageWidth - 1));
                int v = (int)((maxY - p.y) / Math.Max(maxY - minY, 1e-6f) * (ImageHeight - 1));
                int pixel = v * ImageWidth + u;
                if (depth[pixel] != 0 && depth[pixel] <= p.z) continue;
                depth[pixel] = p.z;
                rgb[pixel * 3] = p.r;
                rgb[pixel * 3 + 1] = p.g;
                rgb[pixel * 3 + 2] = p.b;
            }
        }

        private static void WritePcd(string path, IList<SdkPoint> points)
        {
            using (var writer = new StreamWriter(path))
            {
                writer.Write($"VERSION 0.7\nFIELDS x y z rgb\nSIZE 4 4 4 4\nTYPE F F F U\nCOUNT 1 1 1 1\n" +
                             $"WIDTH {points.Count}\nHEIGHT 1\nVIEWPOINT 0 0 0 1 0 0 0\nPOINTS {points.Count}\nDATA ascii\n");
                foreach (SdkPoint p in points)
                {
                    writer.Write(Invariant($"{p.x} {p.y} {p.z} {(p.r << 16) | (p.g << 8) | p.b}\n"));
                }
            }
        }

        private static void WritePoints(BinaryWriter writer, ulong ns, SdkPoint[] points)
        {
            writer.Write(ns);
            writer.Write(points.Length);
            foreach (SdkPoint p in points)
            {
                writer.Write(p.x);
                writer.Write(p.y);
                writer.Write(p.z);
                writer.Write(new[] { p.r, p.g, p.b });
            }
        }

        private static SdkPoint[] ReadPoints(BinaryReader reader, out ulong ns)
        {
            ns = reader.ReadUInt64();
            var points = new SdkPoint[reader.ReadInt32()];
            for (int i = 0; i < points.Length; i++)
            {
                points[i] = new SdkPoint
                {
                    x = reader.ReadSingle(), y = reader.ReadSingle(), z = reader.ReadSingle(),
                    r = reader.ReadByte(), g = reader.ReadByte(), b = reader.ReadByte(), a = 255
                };
            }
            return points;
        }

        private static T Callback<T>(IntPtr pointer) => Marshal.GetDelegateForFunctionPointer<T>(pointer);

        private static ulong NowNs() => (ulong)(DateTime.UtcNow - new DateTime(1970, 1, 1)).Ticks * 100;

        private static string Invariant(FormattableString text) => text.ToString(CultureInfo.InvariantCulture);
    }
}
