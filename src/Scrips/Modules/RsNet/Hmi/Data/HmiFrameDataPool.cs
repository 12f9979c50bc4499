using Assets.Libs.Core;

namespace Assets.Scrips.Modules.RsNet.Hmi.Data
{
    /// <summary>
    /// Reassembly buffers; FrameData.Init resets a reused one.
    /// </summary>
    public class HmiFrameDataPool : Pool<FrameData>
    {
    }
}
