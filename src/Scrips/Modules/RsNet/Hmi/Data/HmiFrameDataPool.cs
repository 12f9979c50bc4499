using System.Collections.Generic;

namespace Assets.Scrips.Modules.RsNet.Hmi.Data
{
    /// <summary>
    /// Thread-safe pool of reassembly buffers; FrameData.Init resets a reused one.
    /// </summary>
    public class HmiFrameDataPool
    {
        private readonly Stack<FrameData> _pool = new Stack<FrameData>();

        public FrameData Get()
        {
            lock (_pool)
            {
                return _pool.Count > 0 ? _pool.Pop() : new FrameData();
            }
        }

        public void Recycle(FrameData frameData)
        {
            lock (_pool)
            {
                _pool.Push(frameData);
            }
        }
    }
}
