using System.Collections.Generic;
using Cytetra.HmiMsgs;

namespace Assets.Scrips.Modules.RsNet.Hmi.Data
{
    /// <summary>
    /// Thread-safe pool of envelopes; a recycled envelope is cleared before it is handed out again.
    /// </summary>
    public class HmiNetDataPool
    {
        private readonly Stack<SelfDescribingMessage> _pool = new Stack<SelfDescribingMessage>();

        public SelfDescribingMessage Get()
        {
            lock (_pool)
            {
                return _pool.Count > 0 ? _pool.Pop() : new SelfDescribingMessage();
            }
        }

        public void Recycle(SelfDescribingMessage message)
        {
            message.ClearMessageTopic();
            message.ClearMessageType();
            message.ClearMessageData();
            lock (_pool)
            {
                _pool.Push(message);
            }
        }
    }
}
