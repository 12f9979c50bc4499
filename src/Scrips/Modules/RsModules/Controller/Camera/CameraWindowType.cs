/*
 * Camera window types; CloseCamera is the only value, 0.
 */
namespace Assets.Scrips.Modules.RsModules.Controller.Camera
{
    public enum CameraWindowType
    {
        CloseCamera
    }
}
