// Stand-in for the Unity engine's TextMeshPro package: text, dropdown and input field.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : Graphic
    {
        const float FontSize = 36;
        public string text { get; set; } = "";
        /// <summary>
        /// Estimated rather than measured as TextMeshPro does: 18 units per character of the
        /// longest tag-free line, so "ab\nabcd" gives 72.
        /// </summary>
        public float preferredWidth => Lines().Max(l => l.Length) * FontSize * 0.5f;
        public float preferredHeight => Lines().Length * FontSize * 1.2f;
        string[] Lines() => Regex.Replace(text ?? "", "<[^>]*>", "").Split('\n');
    }

    public class TMP_Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }

        public class DropdownEvent : UnityEvent<int> { }

        int _value;
        public List<OptionData> options { get; set; } = new List<OptionData>();
        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        public int value
        {
            get => _value;
            set
            {
                if (value == _value || options.Count == 0) return;
                _value = Mathf.Clamp(value, 0, options.Count - 1);
                onValueChanged.Invoke(_value);
            }
        }
    }

    public class TMP_InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }

        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();
        public string text { get; set; } = "";
    }
}
