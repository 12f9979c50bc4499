/*
 * Holds the recording and picture settings of a concrete writer subclass. The topic and format
 * choices live in static lists that every instance shares. WriteSwitch raises its change event on
 * every set, and Init fills the directories from the default data directory.
 */
using System;
using System.Collections.Generic;
using Assets.Libs.Common;
using Assets.Libs.Core;
using Assets.Libs.Util.Event;

namespace Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data
{
    /// <summary>
    /// Recording and picture settings. The topic and format lists are filled by the SDK callbacks.
    /// </summary>
    public abstract class SaveRecordData
    {
        /// <summary>
        /// Both lists are static and returned by reference. Init does not clear them.
        /// </summary>
        public static readonly List<TopicConfigData> TopicConfigList = new List<TopicConfigData>();
        public static readonly List<string> FileFormatList = new List<string>();

        private bool _writeSwitch;

        public string SaveDirectory { get; set; }
        public string FileFormat { get; set; }
        public string PictureSaveDirectory { get; set; }
        public DateTime RecordStartTime { get; set; }
        public DateTime RecordEndTime { get; set; }

        public bool WriteSwitch
        {
            get => _writeSwitch;
            set
            {
                _writeSwitch = value;
                // Fires on every assignment, including an unchanged value.
                EventDispatcher.TriggerEvent("OnWriteSwitchChange");
            }
        }

        public virtual void Init()
        {
            SaveDirectory = Singleton<PathManager>.Instance.DefaultDataDirectory();
            // Copies the value once. Changing SaveDirectory later does not move
            // PictureSaveDirectory.
            PictureSaveDirectory = SaveDirectory;
            FileFormat = string.Empty;
        }

        public abstract void GetWriterConfig(Action onSuccessful = null, Action onFailed = null);
        public abstract void StartWriter(List<TopicSettingData> settings, Action onSuccessful = null);
        public abstract void StopWriter();
        public abstract void SavePicture(int saveType, Action onSuccessful = null);

        public List<TopicConfigData> GetTopicConfigDataList()
        {
            return TopicConfigList;
        }

        public List<string> GetFileFormatList()
        {
            return FileFormatList;
        }
    }
}
