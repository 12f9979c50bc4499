/*
 * Turns one render message into a pooled SdkFrameData. Each part (position, point cloud, SLAM
 * cloud, triangles, RGB, depth) is copied only when its payload is long enough for its declared
 * size, and the matching valid flag is then set. A frame with no valid part goes straight back to
 * the pool. Any other frame is pushed to _rsRenderQueue, and the frames the queue drops go back to
 * the pool through its callback. Every call builds one timing log line.
 */
using System;
using System.Runtime.InteropServices;
using Assets.Libs.Core;
using Assets.Plugins.SensorSdk.Scripts;
using Assets.Scrips.Modules.RsNet.Hmi.Data;
using UnityEngine;
using AcviewerMsgs = Cytetra.AcviewerMsgs;

namespace Assets.Scrips.Modules.RsNet.Hmi.Operations
{
    public partial class RenderSubscriber
    {
        /// <summary>
        /// Runs on the dispatcher thread. Fills a pooled frame from the parts present, as
        /// RenderBufferSdkData.ReceiveData does for the SDK callback, and keeps only the newest one.
        /// </summary>
        private void ProcessData(AcviewerMsgs.RSRender msg)
        {
            try
            {
                Stopwatch.Restart();
                Log.Clear();
                Log.Append("ProcessData>>> ");
                // TickCount is in milliseconds, so the logged interval is the time since the
                // previous message.
                int nowTime = Environment.TickCount;
                Log.Append($"FrameIntervalMilliseconds:{nowTime - _recordTime}    ");
                _recordTime = nowTime;

                SdkFrameData sdkFrameData = Singleton<SdkFrameDataPool>.Instance.Get();
                // A pooled object can still carry the previous frame's data and flags, so it is
                // reset before any part is filled.
                sdkFrameData.Reset();
                if (msg.Position != null)
                {
                    sdkFrameData.position = new Vector3(msg.Position.X, msg.Position.Y, msg.Position.Z);
                    sdkFrameData.positionTimestamp = msg.Position.Timestamp;
                    sdkFrameData.positionValid = true;
                }

                var pointCloud = msg.PointCloud;
                // The point count must be above zero and the payload must hold at least Size ×
                // _sdkPointSize bytes. A shorter payload skips the whole cloud rather than reading
                // past its end.
                if (pointCloud != null && pointCloud.Size > 0 && pointCloud.Data.Length >= pointCloud.Size * _sdkPointSize)
                {
                    Log.Append($"pointCloudData {pointCloud.Size}    ");
                    // Resizing first lets ReadPoints write points[0] to points[Size-1].
                    sdkFrameData.ResizePointCloud(pointCloud.Size);
                    ReadPoints(pointCloud, sdkFrameData.points, false);
                    sdkFrameData.pointCloudValid = true;
                }

                var pointCloudSlam = msg.PointCloudSlam;
                if (pointCloudSlam != null && pointCloudSlam.Size > 0 && pointCloudSlam.Data.Length >= pointCloudSlam.Size * _sdkPointSize)
                {
                    Log.Append($"slamPointCloudData {pointCloudSlam.Size}    ");
                    sdkFrameData.ResizeSlamPointCloud(pointCloudSlam.Size);
                    ReadPoints(pointCloudSlam, sdkFrameData.slamPoints, true);
                    sdkFrameData.slamPointCloudValid = true;
                }

                var triangleList = msg.TriangleList;
                if (triangleList != null && triangleList.Size > 0 && triangleList.Data.Length >= triangleList.Size * _sdkTriangleSize)
                {
                    Log.Append($"faceTriangleData {triangleList.Size}    ");
                    // Three ints per triangle. With Size 2, the buffer holds 6 ints and triangle 1
                    // fills indices 3, 4 and 5.
                    sdkFrameData.ResizeTriangle(triangleList.Size * 3);
                    unsafe
                    {
                        // Pins the payload so the pointer arithmetic below stays valid.
                        fixed (byte* data = triangleList.Data.Span)
                        {
                            for (int i = 0; i < triangleList.Size; i++)
                            {
                                // Reads the struct at byte offset _sdkTriangleSize × i.
                                SdkTriangle triangle = Marshal.PtrToStructure<SdkTriangle>((IntPtr)(data + _sdkTriangleSize * i));
                                int index = i * 3;
                                sdkFrameData.triangles[index] = (int)triangle.index0;
                                sdkFrameData.triangles[index + 1] = (int)triangle.index1;
                                sdkFrameData.triangles[index + 2] = (int)triangle.index2;
                            }
                        }
                    }

                    sdkFrameData.trianglesValid = true;
                }

                var rgb = msg.RgbJpeg;
                if (rgb != null && rgb.Data.Length > 0)
                {
                    Log.Append($"rgbImageData {rgb.Width}x{rgb.Height} jpeg:{rgb.IsJpegCompress}    ");
                    sdkFrameData.isJpegCompress = rgb.IsJpegCompress;
                    sdkFrameData.rgbTimestamp = rgb.Timestamp;
                    if (rgb.IsJpegCompress)
                    {
                        // The JPEG is decoded by the image panel, so the buffer takes its byte size.
                        sdkFrameData.ResizeResponseRgbImage((uint)rgb.Data.Length);
                        // Copies the whole JPEG, which the resize just above made room for.
                        rgb.Data.CopyTo(sdkFrameData.rgbData, 0);
                        sdkFrameData.rgbValid = true;
                    }
                    else if (rgb.Data.Length >= rgb.Width * rgb.Height * 3)
                    {
                        sdkFrameData.ResizeRgbImage(rgb.Width, rgb.Height);
                        rgb.Data.Span.Slice(0, (int)(rgb.Width * rgb.Height * 3)).CopyTo(sdkFrameData.rgbData);
                        sdkFrameData.rgbValid = true;
                    }
                }

                var depth = msg.DepthImage;
                // Depth is 4-byte floats. 640×480 needs at least 1228800 bytes.
                if (depth != null && depth.Width > 0 && depth.Data.Length >= depth.Width * depth.Height * 4)
                {
                    Log.Append($"depthImageData {depth.Width}x{depth.Height}    ");
                    sdkFrameData.ResizeDepthImage(depth.Width, depth.Height);
                    sdkFrameData.depthTimestamp = depth.Timestamp;
                    // Reinterprets the bytes as floats in the machine's byte order, then copies
                    // exactly Width × Height of them.
                    MemoryMarshal.Cast<byte, float>(depth.Data.Span).Slice(0, (int)(depth.Width * depth.Height))
                        .CopyTo(sdkFrameData.depthData);
                    sdkFrameData.depthValid = true;
                }

                if (sdkFrameData.positionValid == false && sdkFrameData.pointCloudValid == false &&
                    sdkFrameData.slamPointCloudValid == false && sdkFrameData.trianglesValid == false &&
                    sdkFrameData.rgbValid == false && sdkFrameData.depthValid == false)
                {
                    // Nothing usable arrived, so the frame is returned at once instead of being
                    // queued.
                    Singleton<SdkFrameDataPool>.Instance.Recycle(sdkFrameData);
                }
                else
                {
                    // The callback returns to the pool each frame the queue drops, so dropped
                    // frames are reused.
                    _rsRenderQueue.PushKeepOneCount(sdkFrameData, sdkFrameDataRecycle =>
                    {
                        Singleton<SdkFrameDataPool>.Instance.Recycle(sdkFrameDataRecycle);
                    });
                }

                Stopwatch.Stop();
                Log.Append($"ElapsedMs:{Stopwatch.ElapsedMilliseconds}");
                Debug.Log(Log.ToString());
            }
            catch (Exception e)
            {
                // The exception is logged and not rethrown.
                Debug.LogError("RenderSubscriber ProcessData : Exception " + e.Message + " StackTrace " + e.StackTrace);
            }
        }

        /// <summary>
        /// Callers check that the payload holds Size points and resize points to at least Size.
        /// </summary>
        private static unsafe void ReadPoints(AcviewerMsgs.RSPointCloud pointCloud, SdkPoint[] points, bool isSlam)
        {
            fixed (byte* data = pointCloud.Data.Span)
            {
                for (int i = 0; i < pointCloud.Size; i++)
                {
                    // Reads the struct at byte offset _sdkPointSize × i.
                    points[i] = Marshal.PtrToStructure<SdkPoint>((IntPtr)(data + _sdkPointSize * i));
                    if (isSlam)
                    {
                        // As on the SDK path, SLAM points always get alpha 255.
                        points[i].a = 255;
                    }
                }
            }
        }
    }
}
