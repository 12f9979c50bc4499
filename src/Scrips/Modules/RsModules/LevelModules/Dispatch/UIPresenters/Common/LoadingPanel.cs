/*
 * Shows a spinning loading image while a loading flag sent through the event dispatcher is on, and
 * hides it when the flag is cleared or after 30 seconds. The OnShowLoading handler registered in
 * AddEvent turns the panel on and restarts the timeout. Update then turns the image and counts
 * toward the limit. On timeout it posts a localized hint and disables itself.
 */
using Assets.Libs.Core.Base.Presenters;
using Assets.Libs.Util.Event;
using Assets.Scripts.Modules.RsLanguage;
using Assets.Scrips.Modules.RsModules.Repository.SuperSensor;
using SuperSensorEvent = Assets.Scrips.Modules.RsModules.Event.EventConst;
using UnityEngine;

namespace Assets.Scrips.Modules.RsModules.LevelModules.Dispatch.UIPresenters.Common
{
    public class LoadingPanel : BaseUiFramePresenter
    {
        private RectTransform _rawImage;

        private const float AngleRotate = 300f;
        private const float AngleRotateInterval = 0.05f;
        private const float LoadMaxSeconds = 30;
        /// <summary>
        /// Time since the image last turned. A turn happens only once this passes
        /// AngleRotateInterval.
        /// </summary>
        private float _currentRotateTime;
        /// <summary>
        /// Seconds shown since the last show request, compared against LoadMaxSeconds.
        /// </summary>
        private float _delayTimeRecord;

        private void OnShowLoading(bool active)
        {
            if (active)
            {
                Enable();

                // Restarting the count here gives every show request its own full 30 seconds, even
                // if an earlier request was still counting.
                _delayTimeRecord = 0;
            }
            else
            {
                Disable();
            }
        }

        protected override void InitComponent()
        {
            _rawImage = this.parent.Find("RawImage").GetComponent<RectTransform>();
        }

        protected override void OnInitialized()
        {
            _currentRotateTime = 0;
            _delayTimeRecord = 0;
        }

        public override void Update()
        {
            if (!this.isAlive) return;

            _currentRotateTime += Time.deltaTime;

            if (_currentRotateTime > AngleRotateInterval)
            {
                _currentRotateTime = 0;

                // The step uses only this frame's delta, not the accumulated time. At 60 fps the
                // delta is about 0.0167 s, so the 0.05 s threshold is passed after three or four
                // frames, and each step turns about 300 × 0.0167 ≈ 5 degrees around the local z
                // axis.
                _rawImage.Rotate(Vector3.forward, AngleRotate * Time.deltaTime);
            }

            _delayTimeRecord += Time.deltaTime;

            if (_delayTimeRecord >= LoadMaxSeconds)
            {
                _delayTimeRecord = 0;

                EventDispatcher.TriggerEvent(SuperSensorEvent.OnShowHintChange,
                    LanguageModel.GetCurLanguageValue(27));
                Disable();
            }
        }


        protected override void AddEvent()
        {
            EventDispatcher.AddEventListener<bool>(SuperSensorEvent.OnShowLoading, OnShowLoading);
        }

        protected override void RemoveEvent()
        {
            EventDispatcher.RemoveEventListener<bool>(SuperSensorEvent.OnShowLoading, OnShowLoading);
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
    }
}
