/*
 * Holds one frame of sensor output: position, a point cloud, a SLAM point cloud, a triangle index
 * list, an RGB image and a depth image, each with its own valid flag. Buffers are reused from
 * frame to frame because the Resize methods allocate only when a size changes, so one instance can
 * be kept and refilled. Copy and CopySlamTest write this frame into a target instance through
 * those same Resize methods, so the target's buffers are reused too. ToJson flattens the frame
 * into SdkFrameJsonData and turns the numeric arrays into comma-separated text.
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
    public class SdkFrameData
    {
        //位置
        public Vector3 position;
        public ulong positionTimestamp;
        public bool positionValid;

        //点云
        public SdkPoint[] points;
        /// <summary>
        /// Logical number of points in use. After a shrink, points can be longer than this, so
        /// readers stop at this count and not at points.Length.
        /// </summary>
        public uint pointCloudLength;
        public bool pointCloudValid;

        //Slam点云
        public SdkPoint[] slamPoints;
        public uint slamPointCloudLength;
        public bool slamPointCloudValid;

        //三角表
        public int[] triangles;
        public uint trianglesLength;
        public bool trianglesValid;

        //rgb图像
        public bool isJpegCompress = false;
        public uint rgbWidth;
        public uint rgbHeight;
        public ulong rgbTimestamp;
        public byte[] rgbData;
        public bool rgbValid;

        public uint depthWidth;
        public uint depthHeight;
        public ulong depthTimestamp;
        public float[] depthData;
        public bool depthValid;

        /// <summary>
        /// Lengths start at zero and arrays at null, so the first Resize call with a nonzero size
        /// allocates.
        /// </summary>
        public SdkFrameData()
        {
            Reset();
        }

        /// <summary>
        /// Clears only the valid flags and the JPEG flag. Buffers, lengths and image sizes stay, so
        /// the next frame can reuse them.
        /// </summary>
        public void Reset()
        {
            positionValid = false;
            pointCloudValid = false;
            slamPointCloudValid = false;
            trianglesValid = false;
            isJpegCompress = false;
            rgbValid = false;
            depthValid = false;
        }

        /// <summary>
        /// Allocates only when the new size is above the current logical length, and a new array
        /// does not keep the old points. Example: at length 100, resizing to 40 keeps the 100-slot
        /// array and sets the length to 40. A later resize to 80 compares 80 with 40 and allocates
        /// a fresh 80-slot array.
        /// </summary>
        public void ResizePointCloud(uint dataLengthIn)
        {
            if (pointCloudLength == dataLengthIn)
            {
                return;
            }

            if (dataLengthIn > pointCloudLength)
            {
                points = new SdkPoint[dataLengthIn];
            }

            pointCloudLength = dataLengthIn;
        }

        /// <summary>
        /// Same grow-only rule as ResizePointCloud, applied to slamPoints and slamPointCloudLength.
        /// </summary>
        public void ResizeSlamPointCloud(uint dataLengthIn)
        {
            if (slamPointCloudLength == dataLengthIn)
            {
                return;
            }

            if (dataLengthIn > slamPointCloudLength)
            {
                slamPoints = new SdkPoint[dataLengthIn];
            }

            slamPointCloudLength = dataLengthIn;
        }

        /// <summary>
        /// Same grow-only rule for the triangle array. The length counts ints, not triangles.
        /// </summary>
        public void ResizeTriangle(uint dataLengthIn)
        {
            if (trianglesLength == dataLengthIn)
            {
                return;
            }

            if (dataLengthIn > trianglesLength)
            {
                triangles = new int[dataLengthIn];
            }

            trianglesLength = dataLengthIn;
        }

        /// <summary>
        /// Reallocates on any change of width or height, larger or smaller, at three bytes per
        /// pixel, and old pixels are not kept. For 640×480 that is 921,600 bytes.
        /// </summary>
        public void ResizeRgbImage(uint widthIn, uint heightIn)
        {
            if (rgbWidth == widthIn && rgbHeight == heightIn)
            {
                return;
            }

            rgbWidth = widthIn;
            rgbHeight = heightIn;
            rgbData = new byte[rgbWidth * rgbHeight * 3];
        }

        /// <summary>
        /// Sizes rgbData by a raw byte count, for compressed images whose size does not follow from
        /// width and height. The buffer is reused only when the length matches exactly.
        /// </summary>
        public void ResizeResponseRgbImage(uint size)
        {
            if (rgbData != null && rgbData.Length == size)
            {
                return;
            }

            rgbData = new byte[size];
        }

        /// <summary>
        /// Reallocates on any change of size, with one float per pixel, so 640×480 gives 307,200
        /// floats.
        /// </summary>
        public void ResizeDepthImage(uint widthIn, uint heightIn)
        {
            if (depthWidth == widthIn && depthHeight == heightIn)
            {
                return;
            }

            depthWidth = widthIn;
            depthHeight = heightIn;
            depthData = new float[depthWidth * depthHeight];
        }

        /// <summary>
        /// Point arrays are assigned by reference, so the JSON object and this frame share them.
        /// The other arrays are written out in full as comma-separated decimal text, including any
        /// slots past the logical length. A null array becomes an empty string, and triangles {0,
        /// 1, 2} becomes 0,1,2.
        /// </summary>
        public SdkFrameJsonData ToJson()
        {
            return new SdkFrameJsonData
            {
                positionX = position.x,
                positionY = position.y,
                positionZ = position.z,
                positionTimestamp = positionTimestamp,
                positionValid = positionValid,

                points = points,
                pointCloudLength = pointCloudLength,
                pointCloudValid = pointCloudValid,

                slamPoints = slamPoints,
                slamPointCloudLength = slamPointCloudLength,
                slamPointCloudValid = slamPointCloudValid,

                trianglesString = triangles != null ? string.Join(",", triangles) : string.Empty,
                trianglesLength = trianglesLength,
                trianglesValid = trianglesValid,

                rgbWidth = rgbWidth,
                rgbHeight = rgbHeight,
                rgbTimestamp = rgbTimestamp,
                rgbDataString = rgbData != null ? string.Join(",", rgbData) : string.Empty,
                rgbValid = rgbValid,

                depthWidth = depthWidth,
                depthHeight = depthHeight,
                depthTimestamp = depthTimestamp,
                depthDataString = depthData != null ? string.Join(",", depthData) : string.Empty,
                depthValid = depthValid
            };
        }

        /// <summary>
        /// Copies this frame into dataIn, which is the target. Each buffer is copied only when this
        /// frame has data; otherwise the target keeps its old buffer, but its valid flag is still
        /// overwritten from this frame.
        /// </summary>
        public void Copy(SdkFrameData dataIn)
        {
            dataIn.position = position;
            dataIn.positionTimestamp = positionTimestamp;
            dataIn.positionValid = positionValid;

            if (points != null && pointCloudLength > 0)
            {
                dataIn.ResizePointCloud(pointCloudLength);
                Array.Copy(points, 0, dataIn.points, 0, pointCloudLength);
            }
            dataIn.pointCloudValid = pointCloudValid;

            // The SLAM flag is not copied. It is cleared first and set only when SLAM points were
            // actually copied, so an empty source leaves the target marked invalid.
            dataIn.slamPointCloudValid = false;
            if (slamPoints != null && slamPointCloudLength > 0)
            {
                dataIn.ResizeSlamPointCloud(slamPointCloudLength);
                Array.Copy(slamPoints, 0, dataIn.slamPoints, 0, slamPointCloudLength);
                dataIn.slamPointCloudValid = true;
            }

            if (triangles != null && trianglesLength > 0)
            {
                dataIn.ResizeTriangle(trianglesLength);
                Array.Copy(triangles, 0, dataIn.triangles, 0, trianglesLength);
            }
            dataIn.trianglesValid = trianglesValid;

            CopyRgbImage(dataIn);

            if (depthData != null && depthData.Length > 0)
            {
                dataIn.ResizeDepthImage(depthWidth, depthHeight);
                // Copies depthWidth*depthHeight values, so depthData must hold at least that many.
                // The guard above checks only that the array is non-empty.
                Array.Copy(depthData, 0, dataIn.depthData, 0, depthWidth * depthHeight);
            }
            dataIn.depthValid = depthValid;
        }

        /// <summary>
        /// Like Copy, but fills the target's SLAM cloud with this frame's regular points instead of
        /// its SLAM points, so both clouds in the target hold the same data. When there are no
        /// points, the target's SLAM flag and SLAM data stay as they were.
        /// </summary>
        public void CopySlamTest(SdkFrameData dataIn)
        {
            dataIn.position = position;
            dataIn.positionTimestamp = positionTimestamp;
            dataIn.positionValid = positionValid;

            if (points != null && pointCloudLength > 0)
            {
                dataIn.ResizePointCloud(pointCloudLength);
                Array.Copy(points, 0, dataIn.points, 0, pointCloudLength);
            }

            if (points != null && pointCloudLength > 0)
            {
                dataIn.slamPointCloudValid = true;
                dataIn.ResizeSlamPointCloud(pointCloudLength);
                Array.Copy(points, 0, dataIn.slamPoints, 0, pointCloudLength);
            }

            dataIn.pointCloudValid = pointCloudValid;

            if (triangles != null && trianglesLength > 0)
            {
                dataIn.ResizeTriangle(trianglesLength);
                Array.Copy(triangles, 0, dataIn.triangles, 0, trianglesLength);
            }
            dataIn.trianglesValid = trianglesValid;

            CopyRgbImage(dataIn);

            if (depthData != null && depthData.Length > 0)
            {
                dataIn.ResizeDepthImage(depthWidth, depthHeight);
                Array.Copy(depthData, 0, dataIn.depthData, 0, depthWidth * depthHeight);
            }
            dataIn.depthValid = depthValid;
        }

        /// <summary>
        /// A compressed image keeps its byte size; a raw one is width×height×3 bytes.
        /// </summary>
        private void CopyRgbImage(SdkFrameData dataIn)
        {
            if (rgbData != null && rgbData.Length > 0)
            {
                if (isJpegCompress)
                {
                    dataIn.ResizeResponseRgbImage((uint) rgbData.Length);
                }
                else
                {
                    dataIn.ResizeRgbImage(rgbWidth, rgbHeight);
                }
                // For a raw image, Array.Copy throws if rgbData is shorter than width×height×3.
                // The exception leaves CopyRgbImage and Copy, so the depth image is not copied
                // either.
                Array.Copy(rgbData, 0, dataIn.rgbData, 0, isJpegCompress ? rgbData.Length : rgbWidth * rgbHeight * 3);
            }
            dataIn.isJpegCompress = isJpegCompress;
            dataIn.rgbValid = rgbValid;
        }
    }
}
