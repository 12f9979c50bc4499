/*
 * A callback type that receives one parsed protobuf message of type T.
 */
using Google.Protobuf;

namespace Assets.Scrips.Modules.RsNet.Hmi.Operations
{
    public delegate void SubscribeDelegate<T>(T msg) where T : IMessage<T>;
}
