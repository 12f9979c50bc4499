// Stand-in for the native sensor SDK: records in its own binary format (.bag / .db3), written and replayed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace Assets.Plugins.SensorSdk.Scripts
{
    /// <summary>
    /// A record file holds a header (magic, topics with their compressed types) and then one entry
    /// per frame: timestamp and points. Every part of a replayed frame is derived from its points.
    /// </summary>
    public static partial class SensorSdkApi
    {
        private const string RecordMagic = "SensorSdkRecord";
        private static readonly string[] FileFormats = { "bag", "db3" };
        // Topic of each frame part (none for triangles), its message type and compressed types.
        private static readonly string[][] Topics =
        {
            new[] { "/pose", "geometry_msgs/PoseStamped", "none" },
            new[] { "/points", "sensor_msgs/PointCloud2", "none", "lz4" },
            new[] { "/slam_points", "sensor_msgs/PointCloud2", "none", "lz4" },
            null,
            new[] { "/rgb", "sensor_msgs/Image", "jpeg", "none" },
            new[] { "/depth", "sensor_msgs/Image", "png", "none" },
        };

        private static readonly object ReadLock = new object();
        private static readonly object WriteLock = new object();
        private static BinaryWriter _writer;
        private static Thread _readerThread;
        private static volatile bool _readerActive;
        private static volatile uint _progress;
        private static List<KeyValuePair<ulong, SdkPoint[]>> _frames = new List<KeyValuePair<ulong, SdkPoint[]>>();
        private static bool[] _replayParts;
        private static int _index;
        private static bool _playing, _showOnce;

        public static int GetTopicConfig(IntPtr getArrayInfo)
        {
            using (var scope = new NativeScope())
            {
                TConfig[] configs = Topics.Where(t => t != null).Select(t =>
                {
                    var config = new TConfig
                    {
                        topic = scope.Text(t[0]), type = scope.Text(t[1]),
                        compressedTypeList = new CString[TConfig.MaxCompressedTypes],
                        compressedTypeListCount = (uint)(t.Length - 2)
                    };
                    for (int i = 2; i < t.Length; i++) config.compressedTypeList[i - 2] = scope.Text(t[i]);
                    return config;
                }).ToArray();
                Callback<GetArrayInfo>(getArrayInfo)(scope.Array(configs), (uint)configs.Length);
            }
            return 0;
        }

        public static int GetFileFormat(IntPtr getArrayInfo)
        {
            using (var scope = new NativeScope())
            {
                Callback<GetArrayInfo>(getArrayInfo)(scope.Array(FileFormats.Select(scope.Text).ToArray()), (uint)FileFormats.Length);
            }
            return 0;
        }

        /// <summary>Writes dir/record_TIME.bag, or dir/record_TIME/record_TIME.db3 as a ROS2 record folder.</summary>
        public static int StartWriter(string directory, string format, IntPtr settings, uint size)
        {
            if (!FileFormats.Contains(format) || string.IsNullOrEmpty(directory)) return -1;
            var topics = new List<string>();
            for (int i = 0; i < size; i++)
            {
                var setting = Marshal.PtrToStructure<TSetting>(IntPtr.Add(settings, Marshal.SizeOf<TSetting>() * i));
                if (Topics.Any(t => t?[0] == setting.topic.ToString()))
                {
                    topics.Add(setting.topic.ToString());
                    topics.Add(setting.compressedType.ToString());
                }
            }
            if (topics.Count == 0) return -1;
            lock (WriteLock)
            {
                if (_writer != null) return -1;
                string name = "record_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff");
                string folder = format == "db3" ? Path.Combine(directory, name) : directory;
                Directory.CreateDirectory(folder);
                _writer = new BinaryWriter(File.Create(Path.Combine(folder, name + "." + format)));
                _writer.Write(RecordMagic);
                _writer.Write(topics.Count / 2);
                topics.ForEach(_writer.Write);
            }
            return 0;
        }

        public static int StopWriter()
        {
            lock (WriteLock)
            {
                if (_writer == null) return -1;
                _writer.Dispose();
                _writer = null;
            }
            return 0;
        }

        private static void WriteFrame(SdkPoint[] points, ulong ns)
        {
            lock (WriteLock)
            {
                if (_writer != null) WritePoints(_writer, ns, points);
            }
        }

        public static int GetFileTopicsRos1(string bagFile, IntPtr getFileTopics) =>
            SendFileTopics(Path.GetExtension(bagFile) == ".bag" ? bagFile : null, getFileTopics);

        public static int GetFileTopicsRos2(string db3Folder, IntPtr getFileTopics) =>
            SendFileTopics(Db3File(db3Folder), getFileTopics);

        private static string Db3File(string folder) =>
            Directory.Exists(folder) ? Directory.GetFiles(folder, "*.db3").OrderBy(f => f).FirstOrDefault() : null;

        private static int SendFileTopics(string file, IntPtr getFileTopics)
        {
            string[] topics;
            List<KeyValuePair<ulong, SdkPoint[]>> frames;
            try
            {
                frames = ReadRecord(file, out topics, null);
            }
            catch (Exception)
            {
                return -1;
            }
            using (var scope = new NativeScope())
            {
                Callback<GetFileTopics>(getFileTopics)(scope.Array(topics.Select(scope.Text).ToArray()), (uint)topics.Length,
                    frames.Count > 0 ? frames[0].Key : 0, frames.Count > 0 ? frames[frames.Count - 1].Key : 0);
            }
            return 0;
        }

        /// <summary>Reads a record's topics and frames; a frame cut off at the end is left out.</summary>
        private static List<KeyValuePair<ulong, SdkPoint[]>> ReadRecord(string file, out string[] topics, Action<uint> progress)
        {
            using (var reader = new BinaryReader(File.OpenRead(file)))
            {
                if (reader.ReadString() != RecordMagic) throw new InvalidDataException(file);
                topics = new string[reader.ReadInt32()];
                for (int i = 0; i < topics.Length; i++)
                {
                    topics[i] = reader.ReadString();
                    reader.ReadString();
                }
                var frames = new List<KeyValuePair<ulong, SdkPoint[]>>();
                Stream stream = reader.BaseStream;
                try
                {
                    while (stream.Position < stream.Length)
                    {
                        SdkPoint[] points = ReadPoints(reader, out ulong ns);
                        frames.Add(new KeyValuePair<ulong, SdkPoint[]>(ns, points));
                        progress?.Invoke((uint)(stream.Position * 99 / stream.Length));
                    }
                }
                catch (EndOfStreamException)
                {
                }
                return frames;
            }
        }

        /// <summary>
        /// Loads a .bag file or the .db3 of a folder on a thread (progress to 100), then plays it
        /// through the frame callback; live frames pause meanwhile. A negative bound means none.
        /// </summary>
        public static int StartReader(string path, string mainSyncTopic, uint preLoadMainSyncCount, IntPtr topics,
            uint topicCount, long startTimestampNs, long endTimestampNs)
        {
            StopReader();
            string file = Directory.Exists(path) ? Db3File(path) : path;
            if (file == null || !File.Exists(file)) return -1;
            var wanted = new List<string>();
            for (int i = 0; i < topicCount; i++)
            {
                wanted.Add(Marshal.PtrToStructure<CString>(IntPtr.Add(topics, Marshal.SizeOf<CString>() * i)).ToString());
            }
            if (!wanted.Contains(mainSyncTopic)) return -1;
            lock (ReadLock)
            {
                _replayParts = Topics.Select(t => t != null && wanted.Contains(t[0])).ToArray();
                _frames = new List<KeyValuePair<ulong, SdkPoint[]>>();
                _index = 0;
                _playing = _showOnce = false;
                _progress = 0;
                _readerActive = true;
                _readerThread = new Thread(() => ReaderLoop(file, startTimestampNs, endTimestampNs))
                    { IsBackground = true, Name = "SensorSdkReader" };
                _readerThread.Start();
            }
            return 0;
        }

        private static void ReaderLoop(string file, long startNs, long endNs)
        {
            List<KeyValuePair<ulong, SdkPoint[]>> frames;
            try
            {
                frames = ReadRecord(file, out string[] fileTopics, p => _progress = p)
                    .Where(f => (startNs < 0 || f.Key >= (ulong)startNs) && (endNs < 0 || f.Key <= (ulong)endNs)).ToList();
                for (int i = 0; i < _replayParts.Length; i++) _replayParts[i] &= fileTopics.Contains(Topics[i]?[0]);
            }
            catch (Exception)
            {
                _readerActive = false;
                return;
            }
            lock (ReadLock)
            {
                _frames = frames;
                _playing = frames.Count > 0;
            }
            _progress = 100;
            while (_readerActive)
            {
                KeyValuePair<ulong, SdkPoint[]> frame = default;
                int wait = 100;
                lock (ReadLock)
                {
                    if ((_playing || _showOnce) && _frames.Count > 0)
                    {
                        frame = _frames[_index];
                        _showOnce = false;
                        if (_index + 1 < _frames.Count)
                        {
                            wait = (int)Math.Max(10, Math.Min(1000, (_frames[_index + 1].Key - frame.Key) / 1000000));
                        }
                    }
                }
                if (frame.Value != null)
                {
                    lock (EmitLock)
                    {
                        Emit(frame.Value, frame.Key, Show.Zip(_replayParts, (a, b) => a && b).ToArray());
                    }
                }
                Thread.Sleep(wait);
                lock (ReadLock)
                {
                    if (!_playing || _showOnce) continue;
                    if (_index + 1 < _frames.Count) _index++;
                    else _playing = false;
                }
            }
        }

        public static uint GetInitiProgress() => _progress;

        public static int StopReader()
        {
            _readerActive = false;
            Thread thread = _readerThread;
            if (thread != null && thread != Thread.CurrentThread) thread.Join(2000);
            lock (ReadLock)
            {
                _readerThread = null;
                _frames = new List<KeyValuePair<ulong, SdkPoint[]>>();
                _playing = false;
                _progress = 0;
            }
            return 0;
        }

        public static int Pause()
        {
            lock (ReadLock)
            {
                if (!_readerActive) return -1;
                _playing = false;
            }
            return 0;
        }

        /// <summary>Plays on from the current frame, or from the first one once the end was reached.</summary>
        public static int Play()
        {
            lock (ReadLock)
            {
                if (!_readerActive || _frames.Count == 0) return -1;
                if (!_playing && _index == _frames.Count - 1) _index = 0;
                _playing = true;
            }
            return 0;
        }

        public static int SkipFrame(int relative)
        {
            lock (ReadLock)
            {
                if (!_readerActive || _frames.Count == 0) return -1;
                _index = Math.Max(0, Math.Min(_frames.Count - 1, _index + relative));
                _showOnce = true;
            }
            return 0;
        }

        public static uint GetTotalFrameCount()
        {
            lock (ReadLock) return (uint)_frames.Count;
        }

        public static int GetCurrentFrameIndex()
        {
            lock (ReadLock) return _frames.Count > 0 ? _index : -1;
        }

        public static ulong GetCurrentTimestamp()
        {
            lock (ReadLock) return _frames.Count > 0 ? _frames[_index].Key : 0;
        }

        public static bool CheckIsPlaying()
        {
            lock (ReadLock) return _playing;
        }
    }
}
