/*
 * Loads recorded sensor data files through a native sensor SDK. It picks the path to pass from the
 * file extension: a .bag file is passed itself, and a .db3 file is passed as its containing
 * directory. It then asks the native side for the file's topics, which a static callback writes
 * into the shared FileTopicData. It also starts, plays, pauses, skips, polls and stops a native
 * reader. Init must run before any topic query or reader start, because it builds the callback
 * pointer and the CString stride those calls use. ReaderSwitch marks an open reader: GetProgress
 * sets it once loading reaches 100, and StopReader clears it.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Assets.Plugins.SensorSdk.Scripts;
using UnityEngine;

namespace Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data
{
    public class LoadRecordSdkData :
        LoadRecordData
    {
        /// <summary>
        /// The delegate is held in a static field so it stays reachable; the garbage collector does
        /// not track the raw function pointer handed to native code.
        /// </summary>
        private static GetFileTopics _getFileTopicsRosHandle;

        private static IntPtr _getFileTopicsRosPtr;

        /// <summary>
        /// Unmanaged byte size of one CString, used as the stride when reading the callback's array
        /// and when building the topic array for StartReader.
        /// </summary>
        private static int _cStringSize;

        public override void Init()
        {
            base.Init();
            _getFileTopicsRosHandle = GetFileTopicsRosHandle;
            // The pointer is taken from the stored delegate, not from a temporary one, so it
            // points at an object that stays alive.
            _getFileTopicsRosPtr = Marshal.GetFunctionPointerForDelegate(_getFileTopicsRosHandle);
            _cStringSize = Marshal.SizeOf(typeof(CString));
        }

        #region GetFileTopicList

        /// <summary>
        /// Runs inside the native topic calls. It first empties FileTopicData, so an invalid array
        /// pointer leaves an empty list rather than stale topics. It then reads size consecutive
        /// CString structs; if a CString were 16 bytes, entry 2 would be read at infoIn + 32.
        /// </summary>
        [MonoPInvokeCallback]
        public static void GetFileTopicsRosHandle(IntPtr infoIn, uint size, UInt64 startTimestampNs,
            UInt64 endTimestampNs)
        {
            FileTopicData.Reset();
            if (!CPlusPlusUtil.IsValidPointer(infoIn))
            {
                return;
            }

            for (int i = 0; i < size; i++)
            {
                IntPtr ptr = IntPtr.Add(infoIn, _cStringSize * i);
                CString cString = Marshal.PtrToStructure<CString>(ptr);
                FileTopicData.fileTopicList.Add(cString.ToString());
            }

            FileTopicData.startTimestampNs = (long)startTimestampNs;
            FileTopicData.endTimestampNs = (long)endTimestampNs;
            Debug.Log(FileTopicData.ToString());
        }

        // 根据 path 路径获取对应的 path 路径
        public bool GetApiValidFilePath(out string apiPath, out string extension)
        {
            apiPath = string.Empty;
            extension = string.Empty;
            if (string.IsNullOrEmpty(LoadFilePath))
            {
                return false;
            }

            // GetExtension keeps the dot and the original case, so "run.BAG" matches neither case
            // and the method returns false.
            extension = System.IO.Path.GetExtension(LoadFilePath);
            switch (extension)
            {
                case ".bag":
                    apiPath = LoadFilePath;
                    return true;
                case ".db3":
                    // For "/data/run.db3" this yields apiPath "/data" and extension ".db3".
                    string directoryStr = System.IO.Path.GetDirectoryName(LoadFilePath);
                    Debug.Log($"db3 directory {directoryStr}");
                    apiPath = directoryStr;
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// 获取数据包中 topic
        /// </summary>
        /// <param name="onSuccessful"></param>
        /// <param name="onFailed"></param>
        public override void GetFileTopicDataAction(Action onSuccessful, Action onFailed = null)
        {
            // An invalid path or extension runs onFailed.
            if (!GetApiValidFilePath(out string apiPath, out string extension))
            {
                onFailed?.Invoke();
                return;
            }

            // Catches a valid extension with no usable directory, for example a bare "run.db3",
            // whose directory name is empty.
            if (string.IsNullOrEmpty(apiPath) || string.IsNullOrEmpty(extension))
            {
                onFailed?.Invoke();
                return;
            }
            Debug.Log("GetFileTopicList GetApiValidFilePath :" + apiPath);
            // There is no default branch: GetApiValidFilePath returns true only for these two
            // extensions, so every case that reaches here is handled.
            switch (extension)
            {
                case ".bag":
                    // onSuccessful runs only when the native call returns 0. The topic list is
                    // filled by the callback, and only if native code calls it before returning.
                    if (GetFileTopicListRos1(apiPath) == 0)
                    {
                        onSuccessful?.Invoke();
                    }
                    else
                    {
                        onFailed?.Invoke();
                    }
                    break;
                case ".db3":
                    // The .db3 case passes the directory to the second native entry, with the same
                    // callback pointer.
                    if (GetFileTopicListRos2(apiPath) == 0)
                    {
                        onSuccessful?.Invoke();
                    }
                    else
                    {
                        onFailed?.Invoke();
                    }
                    break;
            }
        }

        private int GetFileTopicListRos1(string sourceDataFilePath)
        {
            // Clears the topics before the native call, so a call that never invokes the callback
            // does not leave topics from an earlier file.
            FileTopicData.Reset();
            Debug.Log($"call GetFileTopicsRos1 start");
            int res = SensorSdkApi.GetFileTopicsRos1(sourceDataFilePath, _getFileTopicsRosPtr);
            Debug.Log($"call GetFileTopicsRos1 res:{res}");
            return res;
        }

        private int GetFileTopicListRos2(string sourceDataFilePath)
        {
            FileTopicData.Reset();
            Debug.Log($"call GetFileTopicsRos2 start");
            int res = SensorSdkApi.GetFileTopicsRos2(sourceDataFilePath, _getFileTopicsRosPtr);
            Debug.Log($"call GetFileTopicsRos2 res:{res}");
            return res;
        }

        #endregion

        /// <summary>
        /// If a reader is already open, the start is passed to StopReader as its completion, so it
        /// runs only after a stop that returns 0. If the stop fails, nothing starts.
        /// </summary>
        public override void StartReader()
        {
            void Action()
            {
                if (!GetApiValidFilePath(out string apiPath, out string extension))
                {
                    return;
                }

                if (string.IsNullOrEmpty(apiPath) || string.IsNullOrEmpty(extension))
                {
                    return;
                }
                Debug.Log("StartReader GetApiValidFilePath :" + apiPath);
                // The native start runs off the caller's thread. StartLoading flags loading only
                // once it has returned 0.
                var started = Task.Run(() =>
                {
                    try
                    {
                        // topicList, mainSyncTopic, PreLoadMainSyncCnt and the timestamps are read
                        // on the worker thread at the moment the task runs.
                        int topicCount = topicList.Count;
                        CString[] cTopics = new CString[topicCount];
                        for (int i = 0; i < topicCount; i++)
                        {
                            string topic = topicList[i];
                            CString cTopic = new CString
                            {
                                size = 0
                            };
                            cTopic.FromString(topic);
                            cTopics[i] = cTopic;
                            Debug.Log("cTopic:" + topic);
                        }

                        // One unmanaged block of topicCount × _cStringSize bytes; with 3 topics
                        // and a 16-byte CString that is 48 bytes, with topic i written at offset
                        // 16 × i.
                        IntPtr topicArr = Marshal.AllocCoTaskMem(_cStringSize * topicCount);
                        for (int i = 0; i < topicCount; i++)
                        {
                            IntPtr structPtr = IntPtr.Add(topicArr, _cStringSize * i);
                            // false is passed because the block is newly allocated and holds no
                            // earlier structure to release.
                            Marshal.StructureToPtr(cTopics[i], structPtr, false);
                        }

                        Debug.Log($"sourceDataFilePath:{apiPath} mainSyncTopic:{mainSyncTopic} preLoadMainSyncCnt:{PreLoadMainSyncCnt} " +
                                  $"topicCount:{topicCount} startNs:{startTimestampNs} endNs  :{endTimestampNs}");
                        Debug.Log($"call StartReader start");
                        int res = SensorSdkApi.StartReader(apiPath, mainSyncTopic, (uint)PreLoadMainSyncCnt, topicArr,
                            (uint)topicCount, startTimestampNs, endTimestampNs);
                        // The block is freed as soon as StartReader returns, so the topic array is
                        // valid only during that call.
                        Marshal.FreeCoTaskMem(topicArr);
                        Debug.Log($"call StartReader res:{res}");
                        if (res == 0)
                        {
                            // RecordStartTime is set only for a successful start; a failed one
                            // leaves the earlier value.
                            RecordStartTime = DateTime.Now;
                        }
                        return res == 0;
                    }
                    catch (Exception e)
                    {
                        Debug.Log("StartReader Exception:" + e.Message);
                        return false;
                    }
                });
                StartLoading(started);
            }
            if (ReaderSwitch)
            {
                StopReader(Action);
            }
            else
            {
                Action();
            }
        }

        /// <summary>
        /// The task body catches its own exceptions and returns false, so awaiting it here reports
        /// a failure as false rather than throwing.
        /// </summary>
        private async void StartLoading(Task<bool> started)
        {
            // Waits half a second before flagging loading, so progress polling begins only after
            // the native start has had time to run; a failed start flags nothing.
            await Task.Delay(500);
            if (await started)
            {
                LoadingSwitch = true;
            }
        }

        /// <summary>
        /// Meant to be polled while loading. The callback receives the progress value on every
        /// successful poll, including values below 100. If the native call throws, the exception is
        /// logged and the callback is not run.
        /// </summary>
        public override void GetProgress(Action<uint> onCompleteIn)
        {
            try
            {
                Debug.Log($"call GetInitiProgress start");
                LoadingProgress = SensorSdkApi.GetInitiProgress();
                Debug.Log($"call GetInitiProgress end res :{LoadingProgress}");

                // 加载完成
                if (LoadingProgress >= 100)
                {
                    // Once progress reaches 100, the player status is refreshed, loading is
                    // switched off, the control parameters are reset, and the reader is marked
                    // open.
                    UpdatePlayerStatus();
                    LoadingSwitch = false;
                    ResetControlParam();
                    ReaderSwitch = true;
                }
                onCompleteIn?.Invoke(LoadingProgress);
            }
            catch (Exception e)
            {
                Debug.Log("GetInitiProgress Exception:" + e.Message);
            }
        }

        /// <summary>
        /// Does nothing while no reader is open. On a nonzero native result, ReaderSwitch stays
        /// true, the end time is not set, and the completion is not invoked.
        /// </summary>
        public override void StopReader(Action onCompleteIn = null)
        {
            try
            {
                if (!ReaderSwitch)
                {
                    return;
                }
                Debug.Log($"call StopReader start");
                int res = SensorSdkApi.StopReader();
                Debug.Log($"call StopReader res:{res}");
                if (res == 0)
                {
                    RecordEndTime = DateTime.Now;
                    ResetControlParam();
                    ReaderSwitch = false;
                    onCompleteIn?.Invoke();
                }
            }
            catch (Exception e)
            {
                Debug.Log("StopReader Exception:" + e.Message);
            }
        }

        public override void Pause()
        {
            try
            {
                if (!ReaderSwitch)
                {
                    return;
                }
                Debug.Log($"call Pause start");
                // The native result is only logged; callers get no indication of failure from
                // Pause, Play or SkipFrame.
                int res = SensorSdkApi.Pause();
                Debug.Log($"call Pause res:{res}");
            }
            catch (Exception e)
            {
                Debug.Log("Pause Exception:" + e.Message);
            }
        }

        public override void Play()
        {
            try
            {
                if (!ReaderSwitch)
                {
                    return;
                }
                Debug.Log($"call Play start");
                int res = SensorSdkApi.Play();
                Debug.Log($"call Play res:{res}");
            }
            catch (Exception e)
            {
                Debug.Log("Play Exception:" + e.Message);
            }
        }

        public override void SkipFrame(int skip)
        {
            try
            {
                if (!ReaderSwitch)
                {
                    return;
                }
                Debug.Log($"call SkipFrame start");
                // skip is passed through unchanged; the direction and meaning of its sign are left
                // to the native side.
                int res = SensorSdkApi.SkipFrame(skip);
                Debug.Log($"call SkipFrame res:{res}");
            }
            catch (Exception e)
            {
                Debug.Log("SkipFrame Exception:" + e.Message);
            }
        }

        public override void UpdatePlayerStatus(Action onCompleteIn = null)
        {
            try
            {
                Debug.Log($"call GetTotalFrameCount start");
                // The total is read first so that the current index can be range-checked against
                // it.
                TotalFrameCount = SensorSdkApi.GetTotalFrameCount();
                Debug.Log($"call GetTotalFrameCount res:{TotalFrameCount}");
                Debug.Log($"call GetCurrentFrameIndex start");
                int index = SensorSdkApi.GetCurrentFrameIndex();
                // An out-of-range index, such as -1 or 120 when the total is 100, keeps the
                // previous CurrentFrameIndex.
                if (index >= 0 && index < TotalFrameCount)
                {
                    CurrentFrameIndex = index;
                }

                Debug.Log($"call GetCurrentFrameIndex res:{index}");
                Debug.Log($"call GetCurrentTimestamp start");
                CurrentTimestamp = SensorSdkApi.GetCurrentTimestamp();
                Debug.Log($"call GetCurrentTimestamp res:{CurrentTimestamp}");
                Debug.Log($"call CheckIsPlaying start");
                IsPlaying = SensorSdkApi.CheckIsPlaying();
                Debug.Log($"call CheckIsPlaying res:{IsPlaying}");
                // The callback runs only if every native query succeeds; any exception skips it
                // and is logged.
                onCompleteIn?.Invoke();
            }
            catch (Exception e)
            {
                Debug.Log("UpdatePlayerStatus Exception:" + e.Message);
            }
        }
    }
}
