using Assets.Libs.Core;
using Assets.Libs.Util.Event;
using Assets.Scrips.Modules.RsConfig;

namespace Assets.Scrips.Modules.RsModules.Repository.SuperSensor
{
    public static class SuperSensorRepositoryHelper
    {
        /// <summary>
        /// Sets the rendered point size and tells the renderers when it changed.
        /// </summary>
        public static void SetPointCloudSize(SuperSensorRepository repository, float pointSize)
        {
            var config = Singleton<ConfigGlobal>.Instance;
            if (config.pointSize.Equals(pointSize)) return;
            config.pointSize = pointSize;
            EventDispatcher.TriggerEvent("OnPointSizeChange");
        }
    }
}
