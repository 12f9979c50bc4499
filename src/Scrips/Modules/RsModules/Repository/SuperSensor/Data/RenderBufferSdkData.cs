/*
 * Configures and starts a native sensor SDK and receives its per-frame output. A static callback
 * copies each native buffer into a pooled SdkFrameData and pushes it into a switch queue, and
 * GetFrameData hands the render side the latest frame. Init must finish before frames arrive: it
 * sets the root path, run mode and display flags, initializes the SDK, registers the callback,
 * waits one second, then calls OnStart. In test mode the callback ignores native data, and a
 * background thread pushes a frame loaded from JSON every 100 ms. SLAM status is kept apart from
 * frames, behind a lock. All shared state is static, so it belongs to the process, not to an
 * instance.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Assets.Libs.Common;
using Assets.Libs.Core;
using Assets.Plugins.SensorSdk.Scripts;
using Assets.Scrips.Modules.RsConfig;
using Assets.Scrips.Modules.RsNet.Hmi.Data;
using Assets.Scrips.RsUtils;
using Newtonsoft.Json;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data
{
    public class RenderBufferSdkData
    {
        private SdkFrameJsonData _frameData = new SdkFrameJsonData();

        private readonly SdkFrameData _sdkFrameDataTest = new SdkFrameData();

        //数据池
        private static SwitchQueue<SdkFrameData> _sdkFrameData;

        // 存储数据接受方法
        private static ActionReceiveData _actionReceiveData;

        // 数据接收方法指针
        private static IntPtr _receiveDataHandler;

        /// <summary>
        /// Unmanaged byte sizes of SdkPoint and SdkTriangle, used as strides when walking native
        /// arrays.
        /// </summary>
        private static int _sdkPointSize;
        private static int _sdkTriangleSize;

        private static string _directory;
        /// <summary>
        /// Loop flag for the test thread; it is cleared by StopThreadAction.
        /// </summary>
        private bool _isWorking;
        private Thread _thread;
        private ConfigGlobal _config;
        /// <summary>
        /// Static because the static callback reads it to decide whether to ignore native frames.
        /// </summary>
        private static bool testDataEnable;

        /// <summary>
        /// Callers cannot await this method. SetSdkInitialized(true) is reached only after the
        /// delay and OnStart, so that flag is the signal that setup has finished.
        /// </summary>
        public async void Init()
        {
            // 测试
            _recordTime = Environment.TickCount;
            _config = Singleton<ConfigGlobal>.Instance;
            testDataEnable = _config.testDataEnable;
            _sdkFrameData = new SwitchQueue<SdkFrameData>(1);
            // The delegate is kept in a static field so it stays reachable while native code holds
            // its pointer.
            _actionReceiveData = ReceiveData;
            _receiveDataHandler = Marshal.GetFunctionPointerForDelegate(_actionReceiveData);
            _sdkPointSize = Marshal.SizeOf(typeof(SdkPoint));
            _sdkTriangleSize = Marshal.SizeOf(typeof(SdkTriangle));
            PathManager pathManager = Singleton<PathManager>.Instance;
            string appRootPath = StringUtil.ToText(pathManager.GetAppRootPath());
            if (string.IsNullOrEmpty(appRootPath))
            {
                // An empty root path from PathManager falls back to Unity's persistent data path.
                appRootPath = Application.persistentDataPath;
            }
            // GetFullPath turns a relative root into an absolute one before it is handed to native
            // code.
            string fullPath = Path.GetFullPath(appRootPath);
            Debug.Log("appRootPath :" + fullPath);
            Debug.Log($"call SetAppRootPath start");
            SensorSdkApi.SetAppRootPath(fullPath);
            Debug.Log($"call SetAppRootPath finished");
            // No separator is inserted, so the write path returned must already end in one for the
            // file to resolve inside it.
            string usrConfigPath = pathManager.GetStreamingAssetsWritePath() + "Config/usr_config.yaml";
            Debug.Log("usr_config  path : " + usrConfigPath);
            Debug.Log($"call SetRunMode start");
            Debug.Log($"runMode :{_config.appConfig.runMode}");
            SensorSdkApi.SetRunMode(_config.appConfig.runMode);
            Debug.Log($"call SetRunMode finished");
            Debug.Log($"call SetShowConfig start");
            SensorSdkApi.SetShowConfig(_config.enablePos, _config.enableFramePointCloud,
                _config.enableSlamPointCloud, _config.enableTriangle, _config.enableSensorRgbCamera,
                _config.enableSensorDepthCamera);
            Debug.Log($"call SetShowConfig finished");
            Debug.Log($"call OnInitialize start");
            SensorSdkApi.OnInitialize(usrConfigPath);
            Debug.Log($"call OnInitialize finished");
            Debug.Log($"call SetReceiveDataHandler start");
            // The handler is registered before OnStart, so the callback pointer is in place before
            // the start call.
            SensorSdkApi.SetReceiveDataHandler(_receiveDataHandler);
            Debug.Log($"SetReceiveDataHandler finished");

            // Init returns to its caller here; the remaining steps run one second later.
            await Task.Delay(1000);
            Debug.Log($"call OnStart start");
            SensorSdkApi.OnStart();
            Debug.Log($"OnStart finished");


            _directory = Application.dataPath + "/TestData/";
            // The TestData directory is created whether or not test mode is on.
            if (!Directory.Exists(_directory))
            {
                Directory.CreateDirectory(_directory);
            }
            // 测试代码
            if (testDataEnable)
            {
                // Test mode reads a fixed FrameData/7.json once and converts it into
                // _sdkFrameDataTest, which the test thread copies on every tick.
                string json = File.ReadAllText(_directory + "FrameData/" + "7.json", Encoding.UTF8);
                _frameData = JsonConvert.DeserializeObject<SdkFrameJsonData>(json);
                _frameData.ToFrameData(_sdkFrameDataTest);
                _isWorking = true;
                _thread = new Thread(ThreadAction);
                _thread.Start();
            }

            Singleton<ConfigGlobal>.Instance.SetSdkInitialized(true);
        }

        public void Dispose()
        {
            // Destroy returns at its first await, so the test thread is stopped without waiting
            // for OnDestroy to finish.
            Destroy();
            StopThreadAction();
        }

        public async void Destroy()
        {
            // OnDestroy runs on a thread-pool thread, not on the caller's thread.
            await Task.Run(() =>
            {
                Debug.Log($"call OnDestroy start");
                SensorSdkApi.OnDestroy();
                Debug.Log($"call OnDestroy finished");
            });
        }


        // 获取最新可渲染数据
        public SdkFrameData GetFrameData()
        {
            // Returns null when no frame is available after Switch, so callers must handle ticks
            // with no frame.
            _sdkFrameData.Switch();
            // 加判空逻辑进行优化
            return _sdkFrameData.Empty() ? null : _sdkFrameData.Pop();
        }



        private static int _index = 0;

        /// <summary>
        /// Tick count of the previous callback, seeded by Init. If the last frame was at 1000 ms
        /// and this one is at 1100 ms, the logged interval is 100.
        /// </summary>
        private static int _recordTime;
        /// <summary>
        /// Both are static and reused by every callback, so they are cleared or restarted at the
        /// start of each call.
        /// </summary>
        private static readonly StringBuilder Log = new StringBuilder();
        private static readonly Stopwatch Stopwatch = new Stopwatch();

        /// <summary>
        /// Each of the seven pointers may be invalid and is checked on its own. Each part that is
        /// read sets its own valid flag on a pooled frame, reset first so flags from earlier use
        /// are cleared. Exceptions are caught and logged so none propagate back into the native
        /// caller.
        /// </summary>
        [MonoPInvokeCallback]
        public static void ReceiveData(IntPtr sensorPositionDataIn, IntPtr pointCloudDataIn,
            IntPtr pointCloudSlamDataIn, IntPtr faceTriangleDataIn, IntPtr rgbImageDataIn,
            IntPtr depthImageDataIn,IntPtr slamStatusIn)
        {
            if (testDataEnable)
            {
                return;
            }
            try
            {
                Stopwatch.Restart();
                Log.Clear();
                Log.Append("ReceiveData>>> ");
                int nowTime = Environment.TickCount;
                Log.Append($"FrameIntervalMilliseconds:{nowTime - _recordTime}    ");
                _recordTime = nowTime;

                SdkFrameData sdkFrameData = Singleton<SdkFrameDataPool>.Instance.Get();
                sdkFrameData.Reset();
                if (CPlusPlusUtil.IsValidPointer(sensorPositionDataIn))
                {
                    SdkPosition sdkPosition = Marshal.PtrToStructure<SdkPosition>(sensorPositionDataIn);
                    Log.Append("sensorPositionData " + sdkPosition + "    ");
                    sdkFrameData.position = new Vector3(sdkPosition.x, sdkPosition.y, sdkPosition.z);
                    sdkFrameData.positionTimestamp = sdkPosition.timeStamp;
                    sdkFrameData.positionValid = true;
                }

                if (CPlusPlusUtil.IsValidPointer(pointCloudDataIn))
                {
                    SdkPointCloud sdkPointCloud = Marshal.PtrToStructure<SdkPointCloud>(pointCloudDataIn);
                    if (sdkPointCloud.size > 0)
                    {
                        Log.Append("pointCloudData " + sdkPointCloud + "    ");
                        // The buffer is resized before the data pointer is checked;
                        // pointCloudValid is set only if the points were actually copied.
                        sdkFrameData.ResizePointCloud(sdkPointCloud.size);
                        if (CPlusPlusUtil.IsValidPointer(sdkPointCloud.data))
                        {
                            for (int i = 0; i < sdkPointCloud.size; i++)
                            {
                                // Point i is read at data + i × _sdkPointSize; with 16-byte
                                // points, point 3 starts at byte 48.
                                IntPtr ptr = IntPtr.Add(sdkPointCloud.data, _sdkPointSize * i);
                                sdkFrameData.points[i] = Marshal.PtrToStructure<SdkPoint>(ptr);
                            }

                            sdkFrameData.pointCloudValid = true;
                        }
                    }
                }

                if (CPlusPlusUtil.IsValidPointer(pointCloudSlamDataIn))
                {
                    SdkPointCloud sdkPointCloudSlam = Marshal.PtrToStructure<SdkPointCloud>(pointCloudSlamDataIn);
                    if (sdkPointCloudSlam.size > 0)
                    {
                        Log.Append("slamPointCloudData " + sdkPointCloudSlam + "    ");
                        sdkFrameData.ResizeSlamPointCloud(sdkPointCloudSlam.size);
                        if (CPlusPlusUtil.IsValidPointer(sdkPointCloudSlam.data))
                        {
                            for (int i = 0; i < sdkPointCloudSlam.size; i++)
                            {
                                IntPtr ptr = IntPtr.Add(sdkPointCloudSlam.data, _sdkPointSize * i);
                                sdkFrameData.slamPoints[i] = Marshal.PtrToStructure<SdkPoint>(ptr);
                                // The alpha of every SLAM point is set to 255, whatever the native
                                // value.
                                sdkFrameData.slamPoints[i].a = 255;
                            }

                            sdkFrameData.slamPointCloudValid = true;
                        }
                        else
                        {
                            Debug.Log($"pointCloudSlamData data ptr is InvalidPointer");
                        }
                    }
                }

                if (CPlusPlusUtil.IsValidPointer(faceTriangleDataIn))
                {
                    SdkTriangleFacet faceTriangleData = Marshal.PtrToStructure<SdkTriangleFacet>(faceTriangleDataIn);
                    Log.Append("faceTriangleData " + faceTriangleData + "    ");
                    // Three indices per facet: facet i fills slots 3i, 3i+1 and 3i+2, so facet 2
                    // writes slots 6, 7 and 8.
                    sdkFrameData.ResizeTriangle(faceTriangleData.size * 3);
                    if (CPlusPlusUtil.IsValidPointer(faceTriangleData.data))
                    {
                        for (int i = 0; i < faceTriangleData.size; i++)
                        {
                            IntPtr ptr = IntPtr.Add(faceTriangleData.data, _sdkTriangleSize * i);
                            SdkTriangle triangle = Marshal.PtrToStructure<SdkTriangle>(ptr);
                            int index = i * 3;
                            sdkFrameData.triangles[index] = (int)triangle.index0;
                            sdkFrameData.triangles[index + 1] = (int)triangle.index1;
                            sdkFrameData.triangles[index + 2] = (int)triangle.index2;
                            // The flag is set inside the loop, so a facet count of zero leaves
                            // trianglesValid false.
                            sdkFrameData.trianglesValid = true;
                        }
                    }
                }

                if (CPlusPlusUtil.IsValidPointer(rgbImageDataIn))
                {
                    SdkRgbImage rgbImageData = Marshal.PtrToStructure<SdkRgbImage>(rgbImageDataIn);
                    if (rgbImageData.width > 0 && rgbImageData.height > 0)
                    {
                        Log.Append("rgbImageData  " + rgbImageData + "    ");
                        sdkFrameData.ResizeRgbImage(rgbImageData.width, rgbImageData.height);
                        if (CPlusPlusUtil.IsValidPointer(rgbImageData.data))
                        {
                            // Three bytes per pixel; a 640 × 480 image copies 921600 bytes.
                            uint size = rgbImageData.width * rgbImageData.height * 3;
                            Marshal.Copy(rgbImageData.data, sdkFrameData.rgbData, 0, (int)size);
                            sdkFrameData.rgbValid = true;
                        }
                    }
                }


                if (CPlusPlusUtil.IsValidPointer(depthImageDataIn))
                {
                    SdkDepthImage depthImageData = Marshal.PtrToStructure<SdkDepthImage>(depthImageDataIn);
                    sdkFrameData.ResizeDepthImage(depthImageData.width,depthImageData.height);
                    if (CPlusPlusUtil.IsValidPointer(depthImageData.data))
                    {
                        Log.Append("depthImageData  " + depthImageData + "    ");
                        // Marshal.Copy counts elements of depthData's type, so width × height
                        // copies one element per pixel.
                        uint size = depthImageData.width * depthImageData.height;
                        Marshal.Copy(depthImageData.data, sdkFrameData.depthData, 0, (int)size);
                        sdkFrameData.depthValid = true;
                    }
                }
                if (CPlusPlusUtil.IsValidPointer(slamStatusIn))
                {
                    SlamStatus sdkSlamStatus = Marshal.PtrToStructure<SlamStatus>(slamStatusIn);
                    Log.Append($"samStatus  {sdkSlamStatus.ToString()} size:{Marshal.SizeOf(typeof(SlamStatus))}    ");
                    // The SLAM status is not part of the frame. Only statuses flagged valid
                    // replace the stored one, under the lock that GetSlamStatus also takes.
                    if (sdkSlamStatus.isValid)
                    {
                        lock (SlamStatusObject)
                        {
                            slamStatus = sdkSlamStatus;
                        }
                    }
                }
                // A frame with no valid part goes straight back to the pool instead of entering
                // the queue.
                if (sdkFrameData.positionValid == false && sdkFrameData.pointCloudValid == false &&
                    sdkFrameData.slamPointCloudValid == false && sdkFrameData.trianglesValid == false &&
                    sdkFrameData.rgbValid == false && sdkFrameData.depthValid == false)
                {
                    Singleton<SdkFrameDataPool>.Instance.Recycle(sdkFrameData);
                }
                else
                {
                    // The lambda returns a frame to the pool whenever the queue invokes it with
                    // one.
                    _sdkFrameData.PushKeepOneCount(sdkFrameData, sdkFrameDataRecycle =>
                    {
                        Singleton<SdkFrameDataPool>.Instance.Recycle(sdkFrameDataRecycle);
                    }); 
                }


                Stopwatch.Stop();
                Log.Append($"ElapsedNs:{Stopwatch.ElapsedTicks * 100}");
                Debug.Log(Log.ToString());
            }
            catch (Exception e)
            {
                Debug.LogError("ReceiveDataStatic : Exception " + e.Message + " StackTrace " + e.StackTrace);
            }
        }

        // 测试代码
        private void ThreadAction()
        {
            while (_isWorking)
            {
                Stopwatch stopwatch = new Stopwatch();
                stopwatch.Start();
                SdkFrameData sdkFrameData = Singleton<SdkFrameDataPool>.Instance.Get();
                sdkFrameData.Reset();
                _sdkFrameDataTest.Copy(sdkFrameData);

                _sdkFrameData.PushKeepOneCount(sdkFrameData, sdkFrameDataRecycle =>
                {
                    Singleton<SdkFrameDataPool>.Instance.Recycle(sdkFrameDataRecycle);
                });
                stopwatch.Stop();
                _test = stopwatch.ElapsedMilliseconds;
                // 测试频率10HZ
                Thread.Sleep(100);
            }
        }

        private float _test;

        private void StopThreadAction()
        {
            // The flag is cleared first so the loop ends at its next check. Interrupt wakes a
            // thread blocked in Sleep.
            _isWorking = false;
            try
            {
                if (_thread != null)
                {
                    _thread.Interrupt();
                    _thread.Abort();
                    _thread = null;
                }
            }
            catch (Exception e)
            {
                // Exceptions from stopping the thread are logged only in the editor; elsewhere
                // they are dropped.
                if (CurrentPlatform.Editor)
                {
                    Debug.Log("StopThreadAction Close " + e.Message);
                }
            }
        }

        /// <summary>
        /// The lock is shared by the callback thread, which writes slamStatus, and GetSlamStatus,
        /// which reads it from the caller's thread.
        /// </summary>
        private static readonly object SlamStatusObject = new object();
        private static SlamStatus slamStatus = new SlamStatus();
        public SlamStatus GetSlamStatus()
        {
            lock (SlamStatusObject)
            {
                return slamStatus;
            }
        }
    }
}
