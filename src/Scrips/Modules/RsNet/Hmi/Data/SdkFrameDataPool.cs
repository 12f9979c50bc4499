using System.Collections.Generic;

namespace Assets.Scrips.Modules.RsNet.Hmi.Data
{
    /// <summary>
    /// Reused frame objects. Get and Recycle are called from the SDK thread and the main thread.
    /// </summary>
    public class SdkFrameDataPool
    {
        private readonly Stack<SdkFrameData> _pool = new Stack<SdkFrameData>();

        public SdkFrameData Get()
        {
            lock (_pool)
            {
                return _pool.Count > 0 ? _pool.Pop() : new SdkFrameData();
            }
        }

        public void Recycle(SdkFrameData data)
        {
            lock (_pool)
            {
                _pool.Push(data);
            }
        }
    }
}
