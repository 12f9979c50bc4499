using Assets.Libs.Core;
using Cytetra.HmiMsgs;

namespace Assets.Scrips.Modules.RsNet.Hmi.Data
{
    /// <summary>
    /// Envelopes; a recycled envelope is cleared before it is handed out again.
    /// </summary>
    public class HmiNetDataPool : Pool<SelfDescribingMessage>
    {
        public override void Recycle(SelfDescribingMessage message)
        {
            message.ClearMessageTopic();
            message.ClearMessageType();
            message.ClearMessageData();
            base.Recycle(message);
        }
    }
}
