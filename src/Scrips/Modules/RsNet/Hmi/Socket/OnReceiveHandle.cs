/*
 * Callback signature for a message received on a WebSocketSharp socket.
 */
using WebSocketSharp;

namespace Assets.Scrips.Modules.RsNet.Hmi.Socket
{
    public delegate void OnReceiveHandle(object sender, MessageEventArgs e);
}
