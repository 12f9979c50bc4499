using System.Collections.Generic;

namespace Assets.Scrips.Modules.RsNet.Hmi.Data
{
    /// <summary>
    /// Thread-safe pool of datagram buffers shared by the receive and work threads.
    /// </summary>
    public class HmiUdpNetDataPool
    {
        private readonly Stack<NetData> _pool = new Stack<NetData>();

        public NetData Get()
        {
            lock (_pool)
            {
                return _pool.Count > 0 ? _pool.Pop() : new NetData();
            }
        }

        public void Recycle(NetData netData)
        {
            lock (_pool)
            {
                _pool.Push(netData);
            }
        }
    }
}
