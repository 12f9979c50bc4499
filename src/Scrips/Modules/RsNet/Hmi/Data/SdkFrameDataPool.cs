using Assets.Libs.Core;

namespace Assets.Scrips.Modules.RsNet.Hmi.Data
{
    /// <summary>
    /// Reused frame objects. Get and Recycle are called from the SDK thread and the main thread.
    /// </summary>
    public class SdkFrameDataPool : Pool<SdkFrameData>
    {
    }
}
