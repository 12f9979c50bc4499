using System.Collections;
using UnityEngine;

namespace Assets.Libs.Common
{
    /// <summary>
    /// Runs coroutines for code that is not a MonoBehaviour, on a hidden host object that is made
    /// on first use and survives scene loads.
    /// </summary>
    public static class CoroutineManager
    {
        private class CoroutineHost : MonoBehaviour
        {
        }

        private static CoroutineHost _host;

        private static CoroutineHost GetHost()
        {
            if (_host == null)
            {
                var go = new GameObject("CoroutineManager") { hideFlags = HideFlags.HideInHierarchy };
                Object.DontDestroyOnLoad(go);
                _host = go.AddComponent<CoroutineHost>();
            }

            return _host;
        }

        public static Coroutine StartMonoCoroutine(IEnumerator routine)
        {
            return GetHost().StartCoroutine(routine);
        }

        public static void StopMonoCoroutine(IEnumerator routine)
        {
            GetHost().StopCoroutine(routine);
        }
    }
}
