// Stand-in for the patched websocket-sharp: the four WebSocket members the package lacks, read from its private fields.
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;

namespace WebSocketSharp
{
    public static class WebSocketPatch
    {
        private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;
        private static readonly FieldInfo TcpClientField = typeof(WebSocket).GetField("_tcpClient", Flags);
        private static readonly FieldInfo QueueField = typeof(WebSocket).GetField("_messageEventQueue", Flags);
        private static readonly FieldInfo QueueLockField = typeof(WebSocket).GetField("_forMessageEventQueue", Flags);

        public static EndPoint GetLocalEndPoint(this WebSocket ws)
        {
            return ToIPv4(((TcpClient)TcpClientField.GetValue(ws))?.Client?.LocalEndPoint);
        }

        public static EndPoint GetRemoteEndPoint(this WebSocket ws)
        {
            return ToIPv4(((TcpClient)TcpClientField.GetValue(ws))?.Client?.RemoteEndPoint);
        }

        /// <summary>
        /// Bytes received by the socket and not yet read.
        /// </summary>
        public static long GetReceiveStreamSize(this WebSocket ws)
        {
            return ((TcpClient)TcpClientField.GetValue(ws))?.Available ?? 0L;
        }

        /// <summary>
        /// Messages received and not yet passed to OnMessage.
        /// </summary>
        public static long GetMessageCount(this WebSocket ws)
        {
            lock (QueueLockField.GetValue(ws))
            {
                return ((Queue<MessageEventArgs>)QueueField.GetValue(ws)).Count;
            }
        }

        private static EndPoint ToIPv4(EndPoint endPoint)
        {
            return endPoint is IPEndPoint ip && ip.Address.IsIPv4MappedToIPv6
                ? new IPEndPoint(ip.Address.MapToIPv4(), ip.Port)
                : endPoint;
        }
    }
}
