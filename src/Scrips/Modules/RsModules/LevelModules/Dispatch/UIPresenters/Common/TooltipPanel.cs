/*
 * Places and shows a text tooltip next to a screen position when a show-tooltip event arrives, and
 * hides it when the same event carries false. Placement runs in a coroutine started through
 * CoroutineManager. The coroutine waits for the end of the frame and converts the position into
 * the parent's local space with the scene's UI camera. It then sizes the box to the text and only
 * after that enables the panel.
 */
using Assets.Libs.Common;
using Assets.Libs.Core.Base.Presenters;
using Assets.Libs.Util.Event;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor;
using SuperSensorEvent = Assets.Scrips.Modules.RsModules.Event.EventConst;
using System.Collections;
using TMPro;
using UnityEngine;

namespace Assets.Scrips.Modules.RsModules.LevelModules.Dispatch.UIPresenters.Common
{
    public class TooltipPanel : BaseUiPresenter
    {
        private RectTransform _toolParent;

        private RectTransform _tooltip;
        private TMP_Text _text;

        private Camera _uiCamera;
        /// <summary>
        /// Handle of the pending placement coroutine, kept so a hide request can stop it.
        /// </summary>
        private IEnumerator _calculationLocation;

        protected override void InitComponent()
        {
            _toolParent = this.parent.Find("Parent").GetComponent<RectTransform>();
            _tooltip = this.parent.Find("Parent/Tooltip").GetComponent<RectTransform>();

            _text = this.parent.Find("Parent/Tooltip/Text (TMP)").GetComponent<TMP_Text>();
        }

        protected override void OnInitialized()
        {
            _text.text = string.Empty;

            _uiCamera = SuperSensorRepository.Instance.SceneCamera.uiCamera;
        }

        protected override void AddEvent()
        {
            EventDispatcher.AddEventListener<Vector2, string,bool>(SuperSensorEvent.OnShowTooltipChange, OnShowTooltipChange);
        }

        protected override void RemoveEvent()
        {
            EventDispatcher.RemoveEventListener<Vector2, string, bool>(SuperSensorEvent.OnShowTooltipChange, OnShowTooltipChange);
        }

        protected override void PreDispose()
        {
        }

        protected override void AddListener()
        {
        }

        protected override void RemoveListener()
        {
        }

        private void OnShowTooltipChange(Vector2 mousePosition,string text,bool active)
        {
            if (active)
            {
                // The text is assigned before placement so the width measured in
                // CalculationLocation matches the new content.
                _text.text = text;

                _calculationLocation = CalculationLocation(mousePosition);
                CoroutineManager.StartMonoCoroutine(_calculationLocation);
            }
            else
            {
                // A placement still pending would show the tooltip again after this hide.
                if (_calculationLocation != null)
                {
                    CoroutineManager.StopMonoCoroutine(_calculationLocation);
                }
                Disable();
            }
        }

        private IEnumerator CalculationLocation(Vector2 mousePosition)
        {
            yield return new WaitForEndOfFrame();

            // If the point cannot be mapped into the parent rectangle, nothing is moved or resized
            // and the panel is not enabled.
            if (RectTransformUtility.ScreenPointToLocalPointInRectangle(_toolParent, mousePosition, _uiCamera,out var outValue))
            {
                _tooltip.anchoredPosition3D = outValue;

                // Adds 8 units of padding to the measured text width. The height stays as set on
                // the tooltip.
                var widthValue = _text.preferredWidth + 8;

                _tooltip.sizeDelta = new Vector2(widthValue, _tooltip.sizeDelta.y);

                Enable();
            }
        }
    }
}
