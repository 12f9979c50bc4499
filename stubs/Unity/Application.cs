// Stand-in for the Unity engine: Time, Application, Screen, QualitySettings, PlayerPrefs and Debug.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        static readonly Stopwatch _clock = Stopwatch.StartNew();
        static double _last = -1;
        internal static double Now => _clock.Elapsed.TotalSeconds;
        internal static float time { get; private set; }
        internal static int frameCount { get; private set; }
        public static float deltaTime { get; private set; }
        public static float realtimeSinceStartup => (float)Now;

        internal static void Advance()
        {
            double now = Now;
            deltaTime = _last < 0 ? 0.02f : (float)Math.Min(now - _last, 1 / 3.0);
            _last = now;
            time += deltaTime;
            frameCount++;
        }
    }

    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, Android = 11, LinuxPlayer = 13, WebGLPlayer = 17 }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;
        public static bool runInBackground { get; set; }
        /// <summary>
        /// Always false in this stub, unlike Unity, which gives true when running inside the
        /// editor.
        /// </summary>
        public static bool isEditor => false;
        public static string dataPath => AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath => dataPath + "/StreamingAssets";

        public static string persistentDataPath
        {
            get
            {
                var env = Environment.GetEnvironmentVariable("VIEWER_DATA_DIR");
                var p = string.IsNullOrEmpty(env) ? dataPath + "/PersistentData" : env;
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static string version => (Assembly.GetEntryAssembly() ?? typeof(Application).Assembly).GetName().Version.ToString(3);

        public static RuntimePlatform platform => Path.DirectorySeparatorChar == '\\' ? RuntimePlatform.WindowsPlayer
            : Directory.Exists("/System/Library") ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static event Func<bool> wantsToQuit;

        public static void Quit()
        {
            if (wantsToQuit == null || wantsToQuit.GetInvocationList().All(f => ((Func<bool>)f)())) Host.QuitRequested = true;
        }

        /// <summary>
        /// Only prints the address to standard output, unlike Unity, which opens it in the default
        /// browser.
        /// </summary>
        public static void OpenURL(string url) => Console.Out.WriteLine("open " + url);
    }

    public struct Resolution
    {
        public int width, height;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Screen
    {
        static int _w = 1600, _h = 900, _nw = 1600, _nh = 900;
        static bool _full, _nfull;
        public static int width => _w;
        public static int height => _h;
        public static bool fullScreen { get => _full; set => _nfull = value; }
        public static int sleepTimeout { get; set; }
        /// <summary>
        /// A fixed 1920x1080 here, unlike Unity, which reports the display's current mode.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };

        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 1280, height = 720 }, new Resolution { width = 1600, height = 900 }, currentResolution
        };

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            _nw = width;
            _nh = height;
            _nfull = fullscreen;
        }

        internal static void Apply()
        {
            _w = _nw;
            _h = _nh;
            _full = _nfull;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
        /// <summary>
        /// The body is empty in this stub, so the quality level never changes, unlike Unity, which
        /// switches to the given level.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { }
    }

    public static class PlayerPrefs
    {
        static string _file;
        static Dictionary<string, int> _ints;

        static Dictionary<string, int> Ints()
        {
            var file = Application.persistentDataPath + "/PlayerPrefs.txt";
            if (file == _file) return _ints;
            _file = file;
            _ints = File.Exists(file)
                ? File.ReadAllLines(file).Select(l => l.Split('=')).Where(p => p.Length == 2)
                    .ToDictionary(p => p[0], p => int.Parse(p[1], CultureInfo.InvariantCulture))
                : new Dictionary<string, int>();
            return _ints;
        }

        public static int GetInt(string key, int defaultValue = 0) => Ints().TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Ints()[key] = value;
            // Rewrites the file on every SetInt, unlike Unity, which keeps changes in memory until
            // PlayerPrefs.Save or quit.
            File.WriteAllLines(_file, _ints.Select(p => p.Key + "=" + p.Value.ToString(CultureInfo.InvariantCulture)));
        }
    }

    public class Logger
    {
        public bool logEnabled { get; set; } = true;
    }

    public static class Debug
    {
        public static Logger unityLogger { get; } = new Logger();
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);

        static void Write(string kind, object message)
        {
            if (unityLogger.logEnabled) Console.Error.WriteLine(kind + message);
        }
    }
}
