using System.Collections.Generic;
using Assets.Plugins.SensorSdk.Scripts;
using Assets.Scrips.Modules.RsNet.Hmi.Data;
using UnityEngine;

namespace Assets.Scrips.Modules.RsModules.LevelModules.HmiDebug.Presenters.HmiDebug.SensorSdk
{
    /// <summary>
    /// One frame of SLAM points kept as vertices and colours, for the parent to merge into its mesh.
    /// </summary>
    public class SlamPointCloudDataItem
    {
        public readonly List<Vector3> vertices = new List<Vector3>();
        public readonly List<Color32> colorsRgba = new List<Color32>();

        public void Init()
        {
            ClearData();
        }

        public void RenderFrame(ref SdkFrameData dataIn)
        {
            var slamPoints = dataIn.slamPoints;
            var count = dataIn.slamPointCloudLength;

            ClearData();

            for (uint i = 0; i < count; i++)
            {
                SdkPoint point = slamPoints[i];
                if (!point.Valid())
                {
                    continue;
                }

                // Y is negated as in SlamPointCloudItem.
                vertices.Add(new Vector3(point.x, -point.y, point.z));
                colorsRgba.Add(new Color32(point.r, point.g, point.b, 255));
            }
        }

        public void ClearData()
        {
            vertices.Clear();
            colorsRgba.Clear();
        }
    }
}
