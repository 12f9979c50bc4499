/*
 * Serializable mirror of SdkFrameData, built by its ToJson. Position is split into three floats,
 * and the triangle, RGB and depth arrays travel as comma-separated strings. ToFrameData writes
 * part of the data back into an existing frame.
 */
using System;
using Assets.Libs.Core;
using Assets.Plugins.SensorSdk.Scripts;
using Cytetra;
using UnityEngine;

namespace Assets.Scrips.Modules.RsNet.Hmi.Data
{
    /// <summary>
    /// SDK固定帧数据结构
    /// </summary>
    [Serializable]
    public class SdkFrameJsonData
    {
        //位置
        public float positionX;
        public float positionY;
        public float positionZ;
        public ulong positionTimestamp;
        public bool positionValid;

        //点云
        public SdkPoint[] points;
        public uint pointCloudLength;
        public bool pointCloudValid;

        //点云
        public SdkPoint[] slamPoints;
        public uint slamPointCloudLength;
        public bool slamPointCloudValid;

        //三角表
        public string trianglesString;
        public uint trianglesLength;
        public bool trianglesValid;

        //rgb图像
        public uint rgbWidth;
        public uint rgbHeight;
        public ulong rgbTimestamp;
        public string rgbDataString;
        public bool rgbValid;

        public uint depthWidth;
        public uint depthHeight;
        public ulong depthTimestamp;
        public string depthDataString;
        public bool depthValid;

        /// <summary>
        /// Restores position, both point arrays (by reference), the point-cloud length and flag,
        /// and the RGB fields. slamPointCloudLength, slamPointCloudValid, triangles, depth and
        /// isJpegCompress in data keep their previous values.
        /// </summary>
        public void ToFrameData(SdkFrameData data)
        {
            data.position.x = positionX;
            data.position.y = positionY;
            data.position.z = positionZ;
            data.positionTimestamp = positionTimestamp;
            data.positionValid = positionValid;

            data.points = points;
            data.slamPoints = slamPoints;
            data.pointCloudLength = pointCloudLength;
            data.pointCloudValid = pointCloudValid;

            data.rgbWidth = rgbWidth;
            data.rgbHeight = rgbHeight;
            data.rgbTimestamp = rgbTimestamp;
            // rgbDataString must not be null. An empty string gives an empty rgbData. Each entry
            // must parse as a byte from 0 to 255, or byte.Parse throws. Example: 12,0,255 gives
            // three bytes.
            string[] rgbDataStr = rgbDataString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            data.rgbData = new byte[rgbDataStr.Length];
            for (int i = 0; i < rgbDataStr.Length; i++)
            {
                data.rgbData[i] = byte.Parse(rgbDataStr[i]);
            }
            data.rgbValid = rgbValid;
        }
    }
}
