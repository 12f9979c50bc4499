// Stand-in for the engine's plugins: SFB file dialogs (answered by the player's pick command) and Michsky's range slider.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SFB
{
    public struct ExtensionFilter
    {
        public string Name;
        public string[] Extensions;

        public ExtensionFilter(string filterName, params string[] filterExtensions)
        {
            Name = filterName;
            Extensions = filterExtensions;
        }
    }

    public static class StandaloneFileBrowser
    {
        public static void OpenFilePanelAsync(string title, string directory, ExtensionFilter[] extensions, bool multiselect,
            Action<string[]> cb) => cb(Host.Pick());

        public static void OpenFolderPanelAsync(string title, string directory, bool multiselect, Action<string[]> cb) =>
            cb(Host.Pick());
    }
}

namespace Michsky.MUIP
{
    public class RangeSlider : MonoBehaviour
    {
        RangeMinSlider _min;
        RangeMaxSlider _max;
        public RangeMinSlider minSlider => _min != null ? _min : _min = transform.Find("MinSlider").GetComponent<RangeMinSlider>();
        public RangeMaxSlider maxSlider => _max != null ? _max : _max = transform.Find("MaxSlider").GetComponent<RangeMaxSlider>();
        public float CurrentLowerValue => minSlider.value;
        public float CurrentUpperValue => maxSlider.maxValue - maxSlider.value + maxSlider.minValue;
    }

    public class RangeMinSlider : Slider { }

    // Its value runs reversed, as in the pack: 0 puts the upper end at maxValue.
    public class RangeMaxSlider : Slider
    {
        public void Refresh(float value) => this.value = value;
    }
}
