/*
 * Receives point-to-point UDP datagrams on a fixed port, reassembles them into messages by frame
 * id and passes each completed message to HmiInterface.OnMessage. Open starts a work thread, binds
 * the socket to all local addresses and starts a receive thread. The receive thread pushes pooled
 * NetData buffers onto _receiveQueue, and the work thread switches and drains that queue, reads a
 * 16-byte header from each datagram and feeds the FrameData for its msgFrameId. Incomplete frames
 * are swept after 2000 ms, and Close stops the loops, aborts both threads and closes the socket;
 * unlike the multicast receiver, it joins no group and keeps no loss or byte counts.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Assets.Libs.Common;
using Assets.Libs.Core;
using Assets.Scrips.Modules.RsConfig;
using Assets.Scrips.Modules.RsNet.Hmi.Data;
using Assets.Scrips.RsUtils;
using Cytetra.AcviewerMsgs;
using UnityEngine;

namespace Assets.Scrips.Modules.RsNet.Hmi.Socket
{
    public class UdpSocketPTop
    {
        /// <summary>
        /// Fixed local port for Bind and log lines; every instance binds the same port.
        /// </summary>
        private const int PToPPort = 29098;

        private System.Net.Sockets.Socket _socket;
        private EndPoint _remoteEndPoint;
        /// <summary>
        /// Loop conditions for the two threads, set before each starts and cleared by Close.
        /// </summary>
        private bool _flagRevThread;
        private Thread _revThread;
        private bool _flagWorkThread;
        private Thread _workThread;
        /// <summary>
        /// Header scratch buffer reused for every datagram, used only on the work thread.
        /// </summary>
        private readonly byte[] _headerBytes = new byte[16];
        /// <summary>
        /// Frames still being assembled, keyed by msgFrameId; each leaves on completion or through
        /// the timeout sweep and is returned to HmiFrameDataPool.
        /// </summary>
        public Dictionary<uint, FrameData> frameDataList = new Dictionary<uint, FrameData>();
        /// <summary>
        /// Snapshot of frameDataList keys reused by each sweep.
        /// </summary>
        private readonly List<uint> _keys = new List<uint>();
        /// <summary>
        /// Starts at 0, so the first sweep runs as soon as the difference from
        /// Environment.TickCount reaches 1000.
        /// </summary>
        private int _lastFilterTimeOutTickCount;
        public bool isOpen;
        /// <summary>
        /// Only the receive thread pushes; only the work thread switches, pops and checks Empty.
        /// </summary>
        private readonly SwitchQueue<NetData> _receiveQueue = new SwitchQueue<NetData>(1024);

        /// <summary>
        /// Same sequence as the multicast Open: rendering is paused, threads and socket start, and
        /// the saved render settings are restored and sent on success or failure.
        /// </summary>
        public async Task Open()
        {
            RenderSwitch renderSwitch = Singleton<ConfigGlobal>.Instance.renderSwitch;
            bool enableRenderOrigin = renderSwitch.EnableRender;
            var renderCommTypeOrigin = renderSwitch.RenderCommType;
            renderSwitch.EnableRender = false;
            renderSwitch.RenderCommType = RS_RENDER_COMMUNICATION_TYPE.RsRenderCommWebsocket;
            try
            {
                #region 开启工作线程

                // The paused render settings are sent before and after the work thread starts.
                await RendDataEnable();
                _flagWorkThread = true;
                _workThread = new Thread(WorkThread);
                _workThread.IsBackground = true;
                _workThread.Start();
                await RendDataEnable();

                #endregion

                #region 被动开启接收线程

                _socket = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                // The receive buffer size is requested before binding; 1 << 22 is 4,194,304 bytes,
                // and the success log reads the size back.
                _socket.ReceiveBufferSize = 1 << 22; //接收缓冲上限
                // A failed bind is logged and fails the open, so isOpen stays false and the open is
                // retried.
                try
                {
                    var ipEndPoint = new IPEndPoint(IPAddress.Any, PToPPort);
                    _socket.Bind(ipEndPoint);
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.Log(e.Message);
                    throw;
                }

                // ReceiveFrom overwrites this with each sender's address.
                _remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
                await RendDataEnable();
                _flagRevThread = true;
                _revThread = new Thread(RecThread);
                _revThread.IsBackground = true;
                _revThread.Start();
                #endregion

                // Gives both threads 100 ms before the original render settings are restored and
                // sent.
                await Task.Delay(100);
                renderSwitch.EnableRender = enableRenderOrigin;
                renderSwitch.RenderCommType = renderCommTypeOrigin;
                await RendDataEnable();
                UnityEngine.Debug.Log(
                    $"Open UdpSocketPTop {PToPPort} Successful SocketBufferSize={_socket.ReceiveBufferSize}");
                // Reached only when every step succeeded; the catch blocks leave isOpen false.
                isOpen = true;
            }
            catch (SocketException ex)
            {
                renderSwitch.EnableRender = enableRenderOrigin;
                renderSwitch.RenderCommType = renderCommTypeOrigin;
                // Close(true) skips the 60 ms wait and tears down whatever was created before the
                // failure.
                await Close(true);
                await RendDataEnable();
                UnityEngine.Debug.Log(
                    $"Open UdpSocketPTop {PToPPort} SocketException : {ex.Message} StackTrace:{ex.StackTrace}");
                isOpen = false;
            }
            catch (Exception ex)
            {
                renderSwitch.EnableRender = enableRenderOrigin;
                renderSwitch.RenderCommType = renderCommTypeOrigin;
                await Close(true);
                await RendDataEnable();
                UnityEngine.Debug.Log(
                    $"Open UdpSocketPTop {PToPPort} Exception : {ex.Message} StackTrace:{ex.StackTrace}");
                isOpen = false;
            }
        }

        private void RecThread()
        {
            UnityEngine.Debug.Log(string.Format("RecThread UdpSocketPTop {0} Successful", PToPPort));
            bool isError = false;
            // Each pass takes a pooled buffer, blocks in ReceiveFrom and pushes the filled buffer,
            // handing it to the work thread. Empty reads and exceptions return it to the pool
            // here.
            while (_flagRevThread)
            {
                NetData item = null;
                try
                {
                    if (_socket == null)
                    {
                        continue;
                    }

                    item = Singleton<HmiUdpNetDataPool>.Instance.Get();
                    // Passes the buffer's full length explicitly, so a datagram can fill the whole
                    // pooled array.
                    var receivedLength = _socket.ReceiveFrom(item.data,item.data.Length,SocketFlags.None, ref _remoteEndPoint);
                    if (receivedLength > 0)
                    {
                        item.length = receivedLength;
                        _receiveQueue.Push(item);
                    }
                    else
                    {
                        Singleton<HmiUdpNetDataPool>.Instance.Recycle(item);
                    }
                }
                catch (Exception ex)
                {
                    if (item != null)
                    {
                        Singleton<HmiUdpNetDataPool>.Instance.Recycle(item);
                    }

                    // The editor logs every exception; builds log only the first per thread run,
                    // since isError is never reset.
                    if (CurrentPlatform.Editor)
                    {
                        UnityEngine.Debug.Log(string.Format("RecThread UdpSocketPTop {0} Exception : {1}", PToPPort,
                            ex.StackTrace));
                    }
                    else
                    {
                        if (isError == false)
                        {
                            isError = true;
                            UnityEngine.Debug.Log(string.Format("RecThread UdpSocketPTop {0} Exception : {1}",
                                PToPPort, ex.StackTrace));
                        }
                    }
                }
            }
        }

        private void WorkThread()
        {
            UnityEngine.Debug.Log(string.Format("WorkThread UdpSocketPTop {0} Successful", PToPPort));
            while (_flagWorkThread)
            {
                try
                {
                    // Switch once per pass, then pop until Empty.
                    _receiveQueue.Switch();

                    #region 处理数据

                    while (!_receiveQueue.Empty())
                    {
                        NetData xData = _receiveQueue.Pop();
                        try
                        {
                            int currentTickCount = Environment.TickCount;
                            // The first 16 bytes of every datagram are parsed as a Header, whose
                            // msgFrameId selects the frame being assembled.
                            Array.Copy(xData.data, 0, _headerBytes, 0, 16);
                            var header = (Header) ObjectUtil.BytesToStruct(_headerBytes, typeof(Header));
                            // The first datagram for a new id creates and initialises a pooled
                            // FrameData from its header.
                            if (!frameDataList.ContainsKey(header.msgFrameId))
                            {
                                var frameData = Singleton<HmiFrameDataPool>.Instance.Get();
                                frameData.Init(header);
                                frameDataList.Add(header.msgFrameId, frameData);
                            }

                            FrameData frameData2 = frameDataList[header.msgFrameId];
                            // A true result delivers the frame with msgTotalLen and returns its
                            // FrameData to the pool; otherwise the frame waits for more datagrams
                            // or the sweep.
                            frameData2.SetData(header, xData.data, out bool result);
                            if (result)
                            {
                                Singleton<HmiInterface>.Instance.OnMessage(frameData2.data, frameData2.msgTotalLen);
                                frameDataList.Remove(header.msgFrameId);
                                Singleton<HmiFrameDataPool>.Instance.Recycle(frameData2);
                            }

                            // Checked after every datagram, but the sweep returns early until 1000
                            // ms have passed.
                            FilterTimeOutMessage(currentTickCount);
                        }
                        catch (SocketException ex)
                        {
                            if (CurrentPlatform.Editor)
                            {
                                UnityEngine.Debug.Log(string.Format(
                                    "WorkThread UdpSocketPTop {0} SocketException : {1}", PToPPort,
                                    ex.StackTrace));
                            }
                        }
                        catch (Exception ex)
                        {
                            if (CurrentPlatform.Editor)
                            {
                                UnityEngine.Debug.Log(string.Format("WorkThread UdpSocketPTop {0} Exception : {1}",
                                    PToPPort, ex.StackTrace));
                            }
                        }
                        finally
                        {
                            // Every popped datagram is recycled here, including when parsing
                            // throws.
                            Singleton<HmiUdpNetDataPool>.Instance.Recycle(xData);
                        }
                    }

                    #endregion

                    // Sets the polling period; datagrams queue up meanwhile.
                    Thread.Sleep(10);
                }
                catch (Exception ex)
                {
                    if (CurrentPlatform.Editor)
                    {
                        UnityEngine.Debug.Log(string.Format("WorkThread UdpSocketPTop {0} Exception : {1}",
                            PToPPort, ex.StackTrace));
                    }
                }
            }
        }

        public async Task Close(bool quickly = false)
        {
            try
            {
                #region 关闭工作线程

                _flagRevThread = false;
                _flagWorkThread = false;
                // Without quickly, waits 60 ms so both loops can see the cleared flags before
                // Abort.
                if (!quickly)
                {
                    await Task.Delay(60);
                }

                if (_revThread != null)
                {
                    _revThread.Abort();
                    _revThread = null;
                }

                if (_workThread != null)
                {
                    _workThread.Abort();
                    _workThread = null;
                }

                #endregion

                if (_socket != null)
                {
                    UnityEngine.Debug.Log($"Close UdpSocketPTop{PToPPort}");
                    _socket.Close();
                    _socket = null;
                }
            }
            catch (Exception ex)
            {
                if (CurrentPlatform.Editor)
                {
                    UnityEngine.Debug.Log($"Close UdpSocketPTop{PToPPort} Exception:{ex.Message}");
                }
            }
            finally
            {
                // isOpen is cleared even if shutdown throws.
                isOpen = false;
            }
        }

        /// <summary>
        /// At most once per 1000 ms, removes frames whose tick is more than 2000 ms older than
        /// currentTickCount, e.g. with current 9000 a tick of 6900 is dropped and 7100 is kept.
        /// </summary>
        private void FilterTimeOutMessage(int currentTickCount)
        {
            if (currentTickCount - _lastFilterTimeOutTickCount < 1000)
            {
                return;
            }

            _lastFilterTimeOutTickCount = currentTickCount;
            // Keys are copied first because removing from a Dictionary while enumerating its Keys
            // throws.
            _keys.Clear();
            foreach (var key in frameDataList.Keys)
            {
                _keys.Add(key);
            }


            int keySize = _keys.Count;
            for (int i = 0; i < keySize; i++)
            {
                uint key = _keys[i];
                if (frameDataList.ContainsKey(key))
                {
                    FrameData value = frameDataList[key];
                    if (currentTickCount - value.tick > 2000)
                    {
                        frameDataList.Remove(key);
                        Singleton<HmiFrameDataPool>.Instance.Recycle(value);
                    }
                }
            }
        }

        /// <summary>
        /// Sends the current global render switch three times, 30 ms apart (about 90 ms), reading
        /// the settings at call time so the paused or restored state is what goes out.
        /// </summary>
        private async Task RendDataEnable()
        {
            RenderSwitch renderSwitch = Singleton<ConfigGlobal>.Instance.renderSwitch;
            HmiInterface hmiInterface = Singleton<HmiInterface>.Instance;
            for (int i = 0; i < 3; i++)
            {
                hmiInterface.SendRenderSwitch(renderSwitch);
                await Task.Delay(30);
            }
        }
    }
}
