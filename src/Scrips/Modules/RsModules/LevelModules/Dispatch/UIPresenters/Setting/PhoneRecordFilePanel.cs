/*
 * Lists the record files supplied by the shared LoadRecordData as selectable rows and, on confirm,
 * broadcasts the chosen path and hides the panel. Each Enable destroys the old rows and rebuilds
 * them inside the GetFileList callback by cloning a hidden template row, with each clone wrapped
 * in a LoadFileItem. LoadFileItem keeps the current pick in one static field. The rows write that
 * field and the panel reads it, so clearing the list must also reset it. Label texts are filled
 * once at initialization and again on every language-change event.
 */
using System.Collections.Generic;
using System.IO;
using Assets.Libs.Core.Base.Presenters;
using Assets.Libs.Util.Event;
using Assets.Scripts.Modules.RsLanguage;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor.Data;
using Assets.Scrips.RsUtils;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scrips.Modules.RsModules.LevelModules.Dispatch.UIPresenters.Setting
{
    public class PhoneRecordFilePanel : BaseUiPresenter
    {
        private Button _close;
        private Button _back;
        private Transform _topicParent;
        private Transform _itemTemplate;
        private Button _confirm;
        private LoadRecordData _data;

        readonly List<LoadFileItem> _loadFileItemList = new List<LoadFileItem>();

        protected override void InitComponent()
        {
            _close = parent.Find("Close").GetComponent<Button>();

            _back = parent.Find("TopLeft/MainPanel/BtnBack").GetComponent<Button>();
            _topicParent = parent.Find("TopLeft/MainPanel/TopicSelect/Scroll View/Viewport/Content");
            _itemTemplate = parent.Find("TopLeft/MainPanel/TopicSelect/Scroll View/Viewport/Content/Item");
            // The template stays inactive so it never shows as a row of its own; only its clones
            // are activated in InitList.
            _itemTemplate.gameObject.SetActive(false);
            _confirm = parent.Find("TopLeft/MainPanel/BtnConfirm").GetComponent<Button>();
        }

        protected override void AddListener()
        {
            _close.onClick.AddListener(OnBtnCloseClick);
            _back.onClick.AddListener(OnBtnCloseClick);
            _confirm.onClick.AddListener(OnBtnStartClick);
        }

        protected override void RemoveListener()
        {
            _close.onClick.RemoveListener(OnBtnCloseClick);
            _back.onClick.RemoveListener(OnBtnCloseClick);
            _confirm.onClick.RemoveListener(OnBtnStartClick);
        }

        protected override void AddEvent()
        {
            EventDispatcher.AddEventListener("SystemLanguageChange", SystemLanguageChange);
        }

        protected override void RemoveEvent()
        {
            EventDispatcher.RemoveEventListener("SystemLanguageChange", SystemLanguageChange);
        }

        protected override void OnInitialized()
        {
            _data = SuperSensorRepository.Instance.LoadRecordData;

            // Called directly so the labels are localized before any language-change event has
            // arrived.
            SystemLanguageChange();
        }

        public override void Enable()
        {
            base.Enable();
            // The list is rebuilt on every show, so the rows reflect whatever file list the data
            // returns at that moment.
            Init();
        }

        protected override void PreDispose()
        {
        }

        void Init()
        {
            InitList();
        }

        /// <summary>
        /// Destroys each row's GameObject and removes its click listener, then resets the shared
        /// selection. Without the reset, confirm could send the path of a row that no longer
        /// exists.
        /// </summary>
        void ClearTopicList()
        {
            foreach (LoadFileItem item in _loadFileItemList)
            {
                item.Destroy();
            }

            _loadFileItemList.Clear();

            LoadFileItem.selectItem = null;
        }

        void InitList()
        {
            ClearTopicList();
            // The rows are built inside the callback passed to GetFileList, after it has supplied
            // the list read by GetAllFileList.
            _data.GetFileList(() =>
            {
                List<string> list = _data.GetAllFileList();
                // A null list leaves the panel with no rows; the old rows were already cleared
                // before the request.
                if (list == null)
                {
                    return;
                }
                foreach (string itemData in list)
                {
                    // A clone of the inactive template starts inactive too, so it must be
                    // activated before it can show.
                    GameObject itemGo = Object.Instantiate(_itemTemplate.gameObject);
                    itemGo.SetActive(true);
                    Transform itemTrans = itemGo.transform;
                    // SetParent keeps the world transform by default, so local rotation and scale
                    // are reset next to fit the content.
                    itemTrans.SetParent(_topicParent);
                    itemTrans.localRotation = Quaternion.identity;
                    itemTrans.localScale = Vector3.one;
                    LoadFileItem item = new LoadFileItem();
                    item.Init(itemTrans, itemData);
                    _loadFileItemList.Add(item);
                }
            });
        }

        void OnBtnStartClick()
        {
            // With nothing picked, the hint shows language text 43, the same text as the
            // topic-select tip, and the panel stays open.
            if (LoadFileItem.selectItem == null)
            {
                EventDispatcher.TriggerEvent("OnShowHintChange", LanguageModel.GetCurLanguageValue(43));
                return;
            }

            string path = LoadFileItem.selectItem.data;

            Debug.Log("Select file path:" + path);
            // Listeners receive the full stored path, not the file name shown on the row.
            EventDispatcher.TriggerEvent("OnSelectPlayRecordPathChange", path);

            Disable();
        }

        void OnBtnCloseClick()
        {
            Disable();
        }

        void SystemLanguageChange()
        {
            // Each label is found by its hierarchy path on every call, so renaming any of these
            // children breaks localization.
            parent.Find("TopLeft/MainPanel/BtnBack/Tip").GetComponent<TMP_Text>().text
                = LanguageModel.GetCurLanguageValue(34);
            parent.Find("TopLeft/MainPanel/Tip").GetComponent<TMP_Text>().text
                = LanguageModel.GetCurLanguageValue(42);
            parent.Find("TopLeft/MainPanel/TopicSelect/Tip").GetComponent<TMP_Text>().text
                = LanguageModel.GetCurLanguageValue(43);
            parent.Find("TopLeft/MainPanel/BtnConfirm/Text (TMP)").GetComponent<TMP_Text>().text
                = LanguageModel.GetCurLanguageValue(44);
        }
    }

    /// <summary>
    /// One clickable row in the file list. The static selectItem holds the single picked row shared
    /// by all rows.
    /// </summary>
    public class LoadFileItem
    {
        public static LoadFileItem selectItem;

        Transform _parent;
        Button _btnItem;
        TMP_Text _topicText;
        Toggle _topicToggle;

        public string data;

        /// <summary>
        /// The row's transform must have children named Btn, Topic and Toggle; dataIn is the file
        /// path this row stands for.
        /// </summary>
        public void Init(Transform parentIn, string dataIn)
        {
            _parent = parentIn;
            data = dataIn;
            _btnItem = _parent.Find("Btn").GetComponent<Button>();
            _topicText = _parent.Find("Topic").GetComponent<TMP_Text>();
            _topicToggle = _parent.Find("Toggle").GetComponent<Toggle>();

            InitValue();
            AddListener();
        }

        void AddListener()
        {
            _btnItem.onClick.AddListener(OnBtnItemClick);
        }

        void RemoveListener()
        {
            _btnItem.onClick.RemoveListener(OnBtnItemClick);
        }

        public void Destroy()
        {
            RemoveListener();
            Object.Destroy(_parent.gameObject);
        }

        void InitValue()
        {
            string fileName = string.Empty;
            // Only the file name is shown, so a path like records/run1.dat displays as run1.dat. A
            // null or empty path shows empty text.
            if (!string.IsNullOrEmpty(data))
            {
                fileName = Path.GetFileName(data);
            }
            _topicText.text = StringUtil.ToText(fileName);
            UnSelect();
        }

        void OnBtnItemClick()
        {
            // Clears the toggle of the previously picked row first, so clicking keeps at most one
            // toggle on.
            selectItem?.UnSelect();

            selectItem = this;
            selectItem.Select();
        }

        public void Select()
        {
            _topicToggle.isOn = true;
        }

        public void UnSelect()
        {
            _topicToggle.isOn = false;
        }
    }
}
