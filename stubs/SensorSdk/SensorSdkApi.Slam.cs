// Stand-in for the native sensor SDK: SLAM segments written while enabled and their export to PCD files.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Assets.Plugins.SensorSdk.Scripts
{
    public static partial class SensorSdkApi
    {
        // Size of one point in an ASCII PCD file, used against the exporter's size limit.
        private const int PcdBytesPerPoint = 40;
        private static volatile string _slamDirectory;
        private static int _slamSegment;
        private static Thread _exportThread;
        private static volatile int _exportProgress = -1;
        private static volatile bool _exportFinished, _exportCancel;

        /// <summary>A reset clears the map and, as StopSlamDataWriter does, ends the SLAM data writer.</summary>
        public static int ResetSlam()
        {
            lock (EmitLock)
            {
                _slamFrames = 0;
            }
            return StopSlamDataWriter();
        }

        /// <summary>Each SLAM cloud delivered from now on becomes one segment file in the directory.</summary>
        public static int StartSlamDataWriter(string directory)
        {
            if (_slamDirectory != null || string.IsNullOrEmpty(directory)) return -1;
            Directory.CreateDirectory(directory);
            _slamSegment = 0;
            _slamDirectory = directory;
            return 0;
        }

        public static int StopSlamDataWriter()
        {
            _slamDirectory = null;
            return 0;
        }

        private static void WriteSlamSegment(SdkPoint[] points, ulong ns)
        {
            string directory = _slamDirectory;
            if (directory == null) return;
            using (var writer = new BinaryWriter(File.Create(Path.Combine(directory, $"segment_{++_slamSegment:D6}.slam"))))
            {
                WritePoints(writer, ns, points);
            }
        }

        /// <summary>
        /// Converts the segment files under the input directory into PCD files: one per segment, or
        /// merged ones of at most maxBytes each.
        /// </summary>
        public static int StartSlamDataExporter(string inputDirectory, string outputDirectory, bool merge, long maxBytes)
        {
            if (_exportThread != null && _exportThread.IsAlive) return -1;
            if (!Directory.Exists(inputDirectory) || string.IsNullOrEmpty(outputDirectory)) return -1;
            string[] files = Directory.GetFiles(inputDirectory, "*.slam", SearchOption.AllDirectories).OrderBy(f => f).ToArray();
            if (files.Length == 0) return -1;
            Directory.CreateDirectory(outputDirectory);
            _exportProgress = 0;
            _exportFinished = _exportCancel = false;
            _exportThread = new Thread(() => Export(files, outputDirectory, merge, maxBytes)) { IsBackground = true };
            _exportThread.Start();
            return 0;
        }

        private static void Export(string[] files, string outputDirectory, bool merge, long maxBytes)
        {
            var points = new List<SdkPoint>();
            int part = 0;
            for (int i = 0; i < files.Length && !_exportCancel; i++)
            {
                using (var reader = new BinaryReader(File.OpenRead(files[i])))
                {
                    points.AddRange(ReadPoints(reader, out _));
                }
                if (!merge || i == files.Length - 1 || (long)points.Count * PcdBytesPerPoint >= maxBytes)
                {
                    WritePcd(Path.Combine(outputDirectory, $"slam_{part++:D4}.pcd"), points);
                    points.Clear();
                }
                _exportProgress = (i + 1) * 100 / files.Length;
            }
            _exportFinished = !_exportCancel;
        }

        public static int GetSlamDataExporterProgress(out int progress)
        {
            progress = _exportProgress;
            return progress < 0 || _exportCancel ? -1 : 0;
        }

        public static int CheckSlamDataExporterStatus(out bool finished)
        {
            finished = _exportFinished;
            return _exportProgress < 0 ? -1 : 0;
        }

        public static int StopSlamDataExporter()
        {
            _exportCancel = true;
            return 0;
        }
    }
}
