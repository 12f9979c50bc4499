/*
 * Evaluates the platform flags once, from Application, in static initializers, so every later read
 * returns the value taken when the class was first used.
 */
using UnityEngine;

namespace Assets.Libs.Common
{
    /// <summary>
    /// The platform the program runs on, read once.
    /// </summary>
    public static class CurrentPlatform
    {
        public static readonly bool Editor = Application.isEditor;
        public static readonly bool AndroidPlayer = Application.platform == RuntimePlatform.Android;
        public static readonly bool WebPlayer = Application.platform == RuntimePlatform.WebGLPlayer;
        public static readonly bool PcPlayer = Application.platform == RuntimePlatform.WindowsPlayer ||
                                               Application.platform == RuntimePlatform.LinuxPlayer ||
                                               Application.platform == RuntimePlatform.OSXPlayer;
        /// <summary>
        /// In the Editor, Application.platform reports an editor value, so PcPlayer is false there
        /// and Editor carries Pc.
        /// </summary>
        public static readonly bool Pc = PcPlayer || Editor;
    }
}
