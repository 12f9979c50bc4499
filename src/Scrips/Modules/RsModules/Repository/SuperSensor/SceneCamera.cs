using UnityEngine;

namespace Assets.Scrips.Modules.RsModules.Repository.SuperSensor
{
    /// <summary>
    /// Cameras of the loaded scene, looked up when first asked for.
    /// </summary>
    public class SceneCamera
    {
        private Camera _uiCamera;

        public Camera uiCamera
        {
            get
            {
                if (_uiCamera == null)
                {
                    _uiCamera = GameObject.Find("UIBase/UICamera").GetComponent<Camera>();
                }

                return _uiCamera;
            }
        }
    }
}
