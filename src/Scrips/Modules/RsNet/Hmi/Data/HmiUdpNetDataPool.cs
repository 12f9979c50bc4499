using Assets.Libs.Core;

namespace Assets.Scrips.Modules.RsNet.Hmi.Data
{
    /// <summary>
    /// Datagram buffers shared by the receive and work threads.
    /// </summary>
    public class HmiUdpNetDataPool : Pool<NetData>
    {
    }
}
