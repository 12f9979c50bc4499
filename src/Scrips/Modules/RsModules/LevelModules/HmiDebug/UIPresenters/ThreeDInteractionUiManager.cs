using Assets.Libs.Core.Base.Managers;
using Assets.Scrips.Modules.RsModules.LevelModules.Dispatch.UIPresenters.Setting;
using UnityEngine;

namespace Assets.Scrips.Modules.RsModules.LevelModules.HmiDebug.UIPresenters
{
    /// <summary>
    /// Holds the axis cube panel of the SuperSensor level, shown from the start.
    /// </summary>
    public class ThreeDInteractionUiManager : BasePresenterManager
    {
        protected override void Init()
        {
            base.Init();
            // Added in Init, so FilterUpdate puts the panel in the frame loop.
            AddPresenter<ThreeDInteractionPanel>(nameof(ThreeDInteractionPanel),
                GameObject.Find("UIBase/Canvas/ThreeDInteractionPanel").transform, null);
        }

        protected override void OnInitialized()
        {
            base.OnInitialized();
            AlivePresenter(nameof(ThreeDInteractionPanel), true);
        }
    }
}
