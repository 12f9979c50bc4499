/*
 * Thin wrappers over SensorSdkApi setters for display options, run mode and relocalization. Each
 * logs the raw SDK result through Debug.Log, and callers hear of success only through the optional
 * callback, which may be null.
 */
using System;
using Assets.Plugins.SensorSdk.Scripts;
using UnityEngine;

namespace Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data
{
    /// <summary>
    /// Device settings that the panels change while it runs; each callback runs only on a 0 result.
    /// </summary>
    public class CommonOperationData
    {
        public void SetShowConfig(bool pos, bool framePointCloud, bool slamPointCloud, bool triangle, bool rgb,
            bool depth, Action onSuccessful)
        {
            var res = SensorSdkApi.SetShowConfig(pos, framePointCloud, slamPointCloud, triangle, rgb, depth);
            Debug.Log($"call SetShowConfig res:{res}");
            if (res == 0)
            {
                onSuccessful?.Invoke();
            }
        }

        public void SetRunMode(int runMode, Action onSuccessful)
        {
            var res = SensorSdkApi.SetRunMode(runMode);
            Debug.Log($"call SetRunMode runMode:{runMode} res:{res}");
            if (res == 0)
            {
                onSuccessful?.Invoke();
            }
        }

        /// <summary>
        /// There is no callback here: the result is only logged.
        /// </summary>
        public void SetEnableReLocalization(bool enable)
        {
            var res = SensorSdkApi.SetEnableReLocalization(enable);
            Debug.Log($"call SetEnableReLocalization enable:{enable} res:{res}");
        }
    }
}
