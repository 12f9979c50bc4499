using Assets.Libs.Core;
using UnityEngine;

namespace Assets.Libs.Common
{
    /// <summary>
    /// Folders the program reads and writes. The methods that callers join with a file name by
    /// plain concatenation end with a separator.
    /// </summary>
    public class PathManager : Singleton<PathManager>
    {
        public string GetStreamingAssetsPath()
        {
            return Application.streamingAssetsPath;
        }

        /// <summary>
        /// The same folder as GetStreamingAssetsPath, so saved settings are read back.
        /// </summary>
        public string GetStreamingAssetsWritePath()
        {
            return Application.streamingAssetsPath + "/";
        }

        public string GetLogPath()
        {
            return Application.persistentDataPath + "/Logs";
        }

        public string GetRos2Path()
        {
            return Application.dataPath + "/Plugins/Ros2";
        }

        public string GetSdkVersionPath()
        {
            return Application.dataPath + "/Plugins/";
        }

        public string GetAppRootPath()
        {
            return Application.dataPath + "/";
        }

        public string DefaultDataDirectory()
        {
            return Application.persistentDataPath + "/Data";
        }
    }
}
