using System;
using System.Collections.Generic;
using System.IO;
using Assets.Libs.Common;
using Assets.Libs.Core;
using Assets.Libs.Util.Event;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Modules.RsLanguage
{
    /// <summary>
    /// UI texts by id, one per language, read from Language.json in the streaming assets. Setting
    /// CurLanguage raises "SystemLanguageChange" so the panels relabel.
    /// </summary>
    public class LanguageModel : Singleton<LanguageModel>
    {
        private static Dictionary<int, string[]> _texts = new Dictionary<int, string[]>();
        private static Language _curLanguage = Language.Ch;

        public static Language CurLanguage
        {
            get { return _curLanguage; }
            set
            {
                _curLanguage = value;
                EventDispatcher.TriggerEvent("SystemLanguageChange");
            }
        }

        public void Init()
        {
            try
            {
                string filePath = Path.Combine(PathManager.Instance.GetStreamingAssetsPath(), "Language.json");
                _texts = JsonConvert.DeserializeObject<Dictionary<int, string[]>>(File.ReadAllText(filePath));
            }
            catch (Exception e)
            {
                Debug.Log("LanguageModel Init Exception:" + e.Message);
            }
        }

        /// <summary>
        /// An unknown id gives an empty text.
        /// </summary>
        public static string GetCurLanguageValue(int id)
        {
            return _texts.TryGetValue(id, out string[] texts) ? texts[(int)_curLanguage] : string.Empty;
        }

        public static string GetCurLanguageValue(LanguageType type)
        {
            return GetCurLanguageValue((int)type);
        }
    }
}
