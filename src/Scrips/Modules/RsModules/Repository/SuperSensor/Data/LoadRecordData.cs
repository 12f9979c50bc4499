/*
 * Holds the record playback state that a concrete reader subclass works on: where to load from,
 * the topics and time range handed to the reader, and the player status it reports.
 * SetStartReaderArgs stores the reader arguments and GetFileList collects the candidate files.
 * Both switches raise a named EventDispatcher event on every assignment. The topic data object is
 * static, so every instance shares it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Libs.Common;
using Assets.Libs.Core;
using Assets.Libs.Util.Event;

namespace Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data
{
    /// <summary>
    /// Record playback state: the file to load, the reader arguments and the player status. The
    /// switches announce their changes to the panels.
    /// </summary>
    public abstract class LoadRecordData
    {
        /// <summary>
        /// Static, so it is shared by every LoadRecordData instance. GetFileTopicData returns this
        /// same object, so a Reset through any holder clears it for all of them.
        /// </summary>
        public static readonly FileTopicData FileTopicData = new FileTopicData();

        public List<string> topicList = new List<string>();
        public string mainSyncTopic;
        /// <summary>
        /// Both timestamps stay at -1 until SetStartReaderArgs sets them. Init does not touch them.
        /// </summary>
        public long startTimestampNs = -1;
        public long endTimestampNs = -1;

        private bool _readerSwitch;
        private bool _loadingSwitch;
        private readonly List<string> _fileList = new List<string>();

        /// <summary>
        /// Main-topic messages the reader loads before playing.
        /// </summary>
        public int PreLoadMainSyncCnt { get; set; } = 1;

        public string LoadFilePath { get; set; }
        /// <summary>
        /// The setter is private, so only Init assigns this, and GetFileList searches the default
        /// data directory.
        /// </summary>
        public string LoadDirectory { get; private set; }

        public uint LoadingProgress { get; set; }
        public uint TotalFrameCount { get; set; }
        public int CurrentFrameIndex { get; set; }
        public ulong CurrentTimestamp { get; set; }
        public bool IsPlaying { get; set; }
        public DateTime RecordStartTime { get; set; }
        public DateTime RecordEndTime { get; set; }

        public bool ReaderSwitch
        {
            get => _readerSwitch;
            // Raises the event on every set, even when the value does not change, so listeners
            // should read the getter rather than assume a flip.
            set
            {
                _readerSwitch = value;
                EventDispatcher.TriggerEvent("OnReaderSwitchChange");
            }
        }

        public bool LoadingSwitch
        {
            get => _loadingSwitch;
            set
            {
                _loadingSwitch = value;
                EventDispatcher.TriggerEvent("OnLoadSwitchChange");
            }
        }

        /// <summary>
        /// Must run before GetFileList, or LoadDirectory is null and Directory.Exists returns
        /// false, which leaves an empty list.
        /// </summary>
        public virtual void Init()
        {
            LoadDirectory = Singleton<PathManager>.Instance.DefaultDataDirectory();
            LoadFilePath = string.Empty;
        }

        public abstract void GetFileTopicDataAction(Action onSuccessful, Action onFailed = null);
        public abstract void StartReader();
        public abstract void GetProgress(Action<uint> onCompleteIn);
        public abstract void StopReader(Action onCompleteIn = null);
        public abstract void Pause();
        public abstract void Play();
        public abstract void SkipFrame(int skip);
        public abstract void UpdatePlayerStatus(Action onCompleteIn = null);

        public FileTopicData GetFileTopicData()
        {
            return FileTopicData;
        }

        /// <summary>
        /// Stores the caller's list itself, not a copy, so later changes the caller makes to it
        /// show up in topicList.
        /// </summary>
        public void SetStartReaderArgs(string mainTopic, List<string> topics, long startNs, long endNs)
        {
            mainSyncTopic = mainTopic;
            topicList = topics;
            startTimestampNs = startNs;
            endTimestampNs = endNs;
        }

        /// <summary>
        /// Lists the record files (.bag, and .db3 in their record folders) under LoadDirectory.
        /// </summary>
        public void GetFileList(Action onCompleteIn)
        {
            // Clearing first means a missing directory leaves an empty list, not the previous
            // scan.
            _fileList.Clear();
            if (Directory.Exists(LoadDirectory))
            {
                // Subfolders are searched too. EndsWith is case-sensitive here, so "x.BAG" is
                // skipped. Sorting by full path groups files by folder, so "a/2.db3" comes before
                // "b/1.bag".
                _fileList.AddRange(Directory.GetFiles(LoadDirectory, "*.*", SearchOption.AllDirectories)
                    .Where(f => f.EndsWith(".bag") || f.EndsWith(".db3")).OrderBy(f => f));
            }
            // The callback runs synchronously before the method returns, also when the directory
            // is missing.
            onCompleteIn?.Invoke();
        }

        public List<string> GetAllFileList()
        {
            // Returns the internal list, so the next GetFileList clears what a caller still holds.
            return _fileList;
        }

        /// <summary>
        /// Clears the player status of the previous reader.
        /// </summary>
        public void ResetControlParam()
        {
            // Only the player status is cleared. LoadingProgress and the record times keep their
            // values.
            TotalFrameCount = 0;
            CurrentFrameIndex = 0;
            CurrentTimestamp = 0;
            IsPlaying = false;
        }
    }
}
