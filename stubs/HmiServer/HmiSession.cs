// Stand-in for the HMI server: one client connection, answering its requests on the same socket.
using WebSocketSharp;
using WebSocketSharp.Server;

namespace HmiServer
{
    public class HmiSession : WebSocketBehavior
    {
        private readonly HmiServerStandIn _server;

        public HmiSession(HmiServerStandIn server)
        {
            _server = server;
        }

        protected override void OnOpen()
        {
            System.Console.WriteLine($"client connected on port {Context.RequestUri.Port}");
        }

        protected override void OnClose(CloseEventArgs e)
        {
            System.Console.WriteLine($"client left port {Context.RequestUri.Port}");
        }

        protected override void OnMessage(MessageEventArgs e)
        {
            byte[] answer = _server.Answer(e.RawData);
            if (answer != null)
            {
                Send(answer);
            }
        }
    }
}
