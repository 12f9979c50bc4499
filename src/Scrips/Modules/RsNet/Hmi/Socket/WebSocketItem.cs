/*
 * Keeps a WebSocketSharp client connection to a configurable host and port, and relays its events
 * to callbacks given at construction. Init must run before Update does anything. SetIpPortConnect
 * sets the endpoint, opens the socket and turns on the reconnect check. Update, called
 * periodically by the owner, reopens a missing or closed socket every 8 seconds while that check
 * is on, and once a second forwards a pending open event to onOpen. onOpen therefore runs on the
 * Update caller's thread, while onOpenAsync runs on the socket's event thread; the flag passed
 * between the two is guarded by _lockedMainThreadOpen.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using UnityEngine;
using WebSocketSharp;

namespace Assets.Scrips.Modules.RsNet.Hmi.Socket
{
    public class WebSocketItem
    {
        private bool _isInit;

        //connected
        private string _host = "10.40.55.84";
        private WebSocketSharp.WebSocket _ws;
        private int _port = 9090;
        /// <summary>
        /// Set by SetIpPortConnect. While it is false, Update never reconnects.
        /// </summary>
        public bool enableCheckWebSocketState;
        private int _checkWebSocketStateTickCount;

        //callback
        private readonly Action _onOpen;
        private readonly Action _onOpenAsync;
        private readonly Action _onClose;
        private readonly OnReceiveHandle _onReceiveHandle;
        private readonly Action _onDispose;

        private int _onOpenMainThreadTickCount;
        private bool _onOpenMainThreadEnable;
        private readonly object _lockedMainThreadOpen = new object();

        /// <summary>
        /// True while OpenSocket is closing the old socket and waiting. Overlapping calls during
        /// that window return without doing anything.
        /// </summary>
        private bool _isClosing;

        public WebSocketItem(Action onOpenIn, Action onOpenAsyncIn, Action onCloseIn, OnReceiveHandle onReceiveHandleIn, Action onDisposeIn)
        {
            _onOpen = onOpenIn;
            _onOpenAsync = onOpenAsyncIn;
            _onClose = onCloseIn;
            _onReceiveHandle = onReceiveHandleIn;
            _onDispose = onDisposeIn;
        }

        /// <summary>
        /// Sets _ws to null directly, without calling CloseSocket or onClose, and resets every
        /// timer and flag.
        /// </summary>
        public void Init()
        {
            _ws = null;
            enableCheckWebSocketState = false;
            _checkWebSocketStateTickCount = Environment.TickCount;
            _onOpenMainThreadTickCount = Environment.TickCount;
            _onOpenMainThreadEnable = false;
            _isClosing = false;
            _isInit = true;
        }

        public void Update()
        {
            if (!_isInit)
            {
                return;
            }

            var time = Environment.TickCount;
            if (enableCheckWebSocketState && time - _checkWebSocketStateTickCount > 8000)
            {
                _checkWebSocketStateTickCount = time;
                // A null socket counts as closed, which covers a socket that CloseSocket cleared.
                if (_ws == null || _ws != null && _ws.ReadyState.Equals(WebSocketState.Closed))
                {
                    OpenSocket();
                }
            }

            // Runs every second whether or not the reconnect check is on.
            if (time - _onOpenMainThreadTickCount > 1000)
            {
                _onOpenMainThreadTickCount = time;
                ConnectedMainThread();
            }
        }

        public void Destroy()
        {
            _onDispose?.Invoke();
            CloseSocket();
        }

        /// <summary>
        /// For a null or empty ip, returns false and leaves the endpoint unchanged; the port is not
        /// checked. The connection opens asynchronously, so true only means that opening has
        /// started.
        /// </summary>
        public bool SetIpPortConnect(string ip, int portIn)
        {
            try
            {
                Debug.Log($"Set Ros IpPort : {ip}:{portIn}");
                if (!string.IsNullOrEmpty(ip))
                {
                    _host = ip;
                    _port = portIn;
                    OpenSocket();
                    enableCheckWebSocketState = true;
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Debug.Log("SetIpPort:" + ex.Message);
                return false;
            }
        }

        private void OnMessage(object sender, MessageEventArgs e)
        {
            _onReceiveHandle?.Invoke(sender, e);
        }

        public async void OpenSocket()
        {
            try
            {
                if (_isClosing)
                {
                    return;
                }

                _isClosing = true;
                CloseSocket();
                // During this delay _ws is null, so sends are dropped and the state reads as
                // Closed.
                await Task.Delay(500);
                _isClosing = false;

                var url = string.Format("ws://{0}:{1}/", _host, _port);
                _ws = new WebSocketSharp.WebSocket(url);
                _ws.OnOpen += OnOpen;
                _ws.OnClose += OnClose;
                _ws.OnError += OnError;
                _ws.OnMessage += OnMessage;
                _ws.ConnectAsync();
                if (Libs.Common.CurrentPlatform.Editor)
                {
                    Debug.Log($"{_port} Open socket");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// With no socket, the data is dropped and completed is never called.
        /// </summary>
        public void SendAsync(string data, Action<bool> completed = null)
        {
            _ws?.SendAsync(data, completed);
        }

        public void SendAsyncBytes(byte[] data, Action<bool> completed)
        {
            _ws?.SendAsync(data, completed);
        }

        /// <summary>
        /// Fires onClose before closing. The old socket still has OnClose attached, so onClose can
        /// run again when that socket raises its own close event.
        /// </summary>
        private void CloseSocket()
        {
            try
            {
                _onClose?.Invoke();
                _ws?.CloseAsync();
                _ws = null;
            }
            catch (Exception ec)
            {
                Debug.Log(ec.Message);
            }
        }

        private void ConnectedMainThread()
        {
            lock (_lockedMainThreadOpen)
            {
                // The flag set in OnOpen is consumed here, so onOpen runs at most once per pending
                // open and at most once a second.
                if (!_onOpenMainThreadEnable)
                {
                    return;
                }

                _onOpenMainThreadEnable = false;
                _onOpen?.Invoke();
            }
        }

        private void OnClose(object sender, CloseEventArgs e)
        {
            _onClose?.Invoke();
        }

        private void OnError(object sender, ErrorEventArgs e)
        {
            Debug.Log($"{_port} Web Socket  onError {e.Exception.Message}");
        }

        /// <summary>
        /// Runs on the socket's thread. onOpenAsync fires at once, and onOpen waits for the next
        /// one-second tick in Update.
        /// </summary>
        private void OnOpen(object sender, EventArgs e)
        {
            _onOpenAsync?.Invoke();
            lock (_lockedMainThreadOpen)
            {
                _onOpenMainThreadEnable = true;
            }
        }

        /// <summary>
        /// Returns an empty string when there is no socket or endpoint, or when the endpoint is not
        /// an IPEndPoint.
        /// </summary>
        public string GetLocalIp()
        {
            var localAddress = string.Empty;
            var localEnd = _ws?.GetLocalEndPoint();
            if (localEnd == null)
            {
                return localAddress;
            }

            if (localEnd is IPEndPoint ipAddress)
            {
                localAddress = ipAddress.Address.ToString();
            }
            return localAddress;
        }

        /// <summary>
        /// Same rules as GetLocalIp, applied to the remote end.
        /// </summary>
        public string GetRemoteEndIp()
        {
            var remoteAddress = string.Empty;
            var remoteEnd = _ws?.GetRemoteEndPoint();
            if (remoteEnd == null)
            {
                return remoteAddress;
            }

            if (remoteEnd is IPEndPoint ipAddress)
            {
                remoteAddress = ipAddress.Address.ToString();
            }
            return remoteAddress;
        }

        public long GetReceiveStreamSize()
        {
            return _ws?.GetReceiveStreamSize() ?? 0L;
        }

        public long GetMessageCount()
        {
            return _ws?.GetMessageCount() ?? 0L;
        }

        /// <summary>
        /// A missing socket reads as Closed, the same state the reconnect check in Update reacts
        /// to.
        /// </summary>
        public WebSocketState GetWebSocketState()
        {
            return _ws == null ? WebSocketState.Closed : _ws.ReadyState;
        }
    }
}
