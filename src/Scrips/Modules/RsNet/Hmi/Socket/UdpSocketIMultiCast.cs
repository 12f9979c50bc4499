/*
 * Receives UDP datagrams from a multicast group on a caller-chosen port, reassembles them into
 * messages by frame id and hands each completed message to HmiInterface.OnMessage. Open starts a
 * work thread, then binds the socket, joins the group and starts a receive thread. The receive
 * thread fills pooled NetData buffers and pushes them onto _receiveQueue. The work thread switches
 * and drains that queue, parses a 16-byte header from each datagram and feeds the matching
 * FrameData, while also counting gaps in completed frame ids as lost frames and reporting received
 * bytes. GetFrameLose reads the loss counts under the same lock, and Close stops both loops,
 * aborts the threads and closes the socket.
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
    public class UdpSocketIMultiCast
    {
        /// <summary>
        /// Set from the constructor argument and used both for Bind and in every log line.
        /// </summary>
        private readonly int _multiCastPort;
        private readonly IPAddress _multiCastGroupAddress = IPAddress.Parse("239.255.0.2");
        /// <summary>
        /// Multicast time-to-live in hops, applied to the socket in Open.
        /// </summary>
        private const int Ttl = 10;
        private System.Net.Sockets.Socket _socket;
        /// <summary>
        /// Starts as Any:0 and is overwritten by each ReceiveFrom with the sender's address.
        /// </summary>
        private EndPoint _remoteEndPoint;
        /// <summary>
        /// Loop conditions for the two threads: each is set just before its thread starts and
        /// cleared by Close.
        /// </summary>
        private bool _flagRevThread;
        private Thread _revThread;
        private bool _flagWorkThread;
        private Thread _workThread;
        /// <summary>
        /// Scratch buffer for the first 16 bytes of a datagram, reused for every packet and touched
        /// only by the work thread.
        /// </summary>
        private readonly byte[] _headerBytes;
        /// <summary>
        /// Partially assembled frames keyed by header msgFrameId; an entry leaves when its frame
        /// completes or when FilterTimeOutMessage finds it stale, and in both cases it goes back to
        /// HmiFrameDataPool.
        /// </summary>
        public Dictionary<uint, FrameData> frameDataList;
        /// <summary>
        /// Guards frameLose, frameLoseList and allFrameLose, which the work thread writes and
        /// GetFrameLose reads from another thread.
        /// </summary>
        private readonly object _locked = new object();
        /// <summary>
        /// Reusable snapshot of frameDataList keys so stale entries can be removed during the
        /// sweep.
        /// </summary>
        private readonly List<uint> _keys;
        private int _lastFilterTimeOutTickCount;
        /// <summary>
        /// Hand-off between the threads: the receive thread only pushes, the work thread only
        /// switches, pops and checks Empty.
        /// </summary>
        private readonly SwitchQueue<NetData> _receiveQueue;
        public bool isOpen;
        /// <summary>
        /// Lost frames counted since the last one-second sample; moved into frameLoseList and reset
        /// each second.
        /// </summary>
        public uint frameLose;
        /// <summary>
        /// One entry per elapsed second, drained one at a time by GetFrameLose.
        /// </summary>
        public Queue<uint> frameLoseList;
        /// <summary>
        /// Running total of lost frames; nothing in this class resets it.
        /// </summary>
        public uint allFrameLose;
        /// <summary>
        /// msgFrameId of the last completed frame; 0 means there is no baseline yet, so no gap is
        /// counted.
        /// </summary>
        private uint _lastFrameId;
        private int _eventTick;
        private int _eventAddBytesTick;
        /// <summary>
        /// Bytes popped since the last AddReceiveBytes report.
        /// </summary>
        private long _receiveBytes;

        public UdpSocketIMultiCast(int portIn)
        {
            // Any failure here is only logged, so the object may be left partly initialised.
            try
            {
                _multiCastGroupAddress = IPAddress.Parse("239.255.0.1");
                _multiCastPort = portIn;
                _socket = null;
                _remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
                _flagRevThread = false;
                _revThread = null;
                _flagWorkThread = false;
                _workThread = null;
                _headerBytes = new byte[16];
                frameDataList = new Dictionary<uint, FrameData>();
                _keys = new List<uint>();
                // Seeding the tick fields with the current time makes the first sweep, loss sample
                // and byte report wait a full interval.
                _lastFilterTimeOutTickCount = Environment.TickCount;
                _receiveQueue = new SwitchQueue<NetData>(1024);
                isOpen = false;
                frameLose = 0;
                frameLoseList = new Queue<uint>();
                allFrameLose = 0;
                _lastFrameId = 0;
                _eventTick = Environment.TickCount;
                _eventAddBytesTick = Environment.TickCount;
                _receiveBytes = 0;
            }
            catch (Exception ex)
            {
                UnityEngine.Debug.Log(
                    string.Format("New UdpSocketIMultiCast {0} Exception : {1}", _multiCastPort, ex.StackTrace));
            }
        }
        /// <summary>
        /// Pauses rendering and selects the websocket render channel while threads and socket
        /// start, then restores the caller's settings; any failure closes what was started, also
        /// restores and sends them, and leaves isOpen false.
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

                // The paused settings go out before any thread starts, and again once the work
                // thread is running.
                await RendDataEnable();
                _flagWorkThread = true;
                _workThread = new Thread(WorkThread);
                _workThread.IsBackground = true;
                _workThread.Start();
                await RendDataEnable();

                #endregion

                #region 被动开启接收线程

                // IPv4 UDP socket bound to every local address on _multiCastPort; the membership
                // passes IPAddress.Any as the interface, so the system picks which interface joins
                // the group.
                _socket = new System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                _socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.MulticastTimeToLive, Ttl);
                var ipEndPoint = new IPEndPoint(IPAddress.Any, _multiCastPort);
                _socket.Bind(ipEndPoint);
                _socket.SetSocketOption(SocketOptionLevel.IP, SocketOptionName.AddMembership,
                    new MulticastOption(_multiCastGroupAddress, IPAddress.Any));
                // 1 << 22 is 4,194,304 bytes; the success log reads the size back from the socket.
                _socket.ReceiveBufferSize = 1 << 22; //接收缓冲上限
                
                await RendDataEnable();
                _flagRevThread = true;
                _revThread = new Thread(RecThread);
                _revThread.IsBackground = true;
                _revThread.Start();
                #endregion

                // Short pause with both threads running before the caller's render settings are
                // put back and sent.
                await Task.Delay(100);
                renderSwitch.EnableRender = enableRenderOrigin;
                renderSwitch.RenderCommType = renderCommTypeOrigin;
                await RendDataEnable();
                UnityEngine.Debug.Log(
                    $"Open UdpSocketIMultiCast {_multiCastPort} Successful SocketBufferSize={_socket.ReceiveBufferSize}");
                // isOpen becomes true only after every step above has succeeded.
                isOpen = true;
            }
            catch (SocketException ex)
            {
                renderSwitch.EnableRender = enableRenderOrigin;
                renderSwitch.RenderCommType = renderCommTypeOrigin;
                // Close(true) skips the 60 ms wait, stops whichever threads were started and
                // closes the socket if it was created.
                await Close(true);
                await RendDataEnable();
                UnityEngine.Debug.Log(
                    $"Open UdpSocketIMultiCast {_multiCastPort} SocketException : {ex.Message} StackTrace:{ex.StackTrace}");
                isOpen = false;
            }
            catch (Exception ex)
            {
                renderSwitch.EnableRender = enableRenderOrigin;
                renderSwitch.RenderCommType = renderCommTypeOrigin;
                await Close(true);
                await RendDataEnable();
                UnityEngine.Debug.Log(
                    $"Open UdpSocketIMultiCast {_multiCastPort} Exception : {ex.Message} StackTrace:{ex.StackTrace}");
                isOpen = false;
            }
        }

        private void ResetRenderSwitch()
        {
        }

        private void RecThread()
        {
            UnityEngine.Debug.Log(string.Format("RecThread UdpSocketIMultiCast {0} Successful", _multiCastPort));
            bool isError = false;
            // Each pass takes a pooled buffer and blocks in ReceiveFrom until a datagram arrives,
            // then hands the buffer to the work thread by pushing it. Zero-length reads and
            // exceptions return the buffer to the pool here instead.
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
                    var receivedLength = _socket.ReceiveFrom(item.data, ref _remoteEndPoint);
                    if (receivedLength>0)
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

                    // The editor logs every exception; builds log only the first one per thread
                    // run, because isError is never cleared.
                    if (CurrentPlatform.Editor)
                    {
                        UnityEngine.Debug.Log(string.Format("RecThread UdpSocketIMultiCast {0} Exception : {1}",
                            _multiCastPort, ex.StackTrace));
                    }
                    else
                    {
                        if (isError == false)
                        {
                            isError = true;
                            UnityEngine.Debug.Log(string.Format("RecThread UdpSocketIMultiCast {0} Exception : {1}",
                                _multiCastPort, ex.StackTrace));
                        }
                    }
                }
            }
        }

        private void WorkThread()
        {
            UnityEngine.Debug.Log(string.Format("WorkThread UdpSocketIMultiCast {0} Successful", _multiCastPort));
            while (_flagWorkThread)
            {
                try
                {
                    // Switch runs once per pass, before the inner loop pops items until Empty.
                    _receiveQueue.Switch();

                    #region 处理数据

                    while (!_receiveQueue.Empty())
                    {
                        NetData xData = _receiveQueue.Pop();
                        // Counted before parsing, so datagrams that fail to parse still reach the
                        // byte report.
                        _receiveBytes += xData.length;
                        try
                        {
                            int currentTickCount = Environment.TickCount;
                            Array.Copy(xData.data, 0, _headerBytes, 0, 16);
                            var header = (Header) ObjectUtil.BytesToStruct(_headerBytes, typeof(Header));
                            // The first datagram seen for a frame id creates a pooled FrameData
                            // initialised from its header; later datagrams with that id reuse it.
                            if (!frameDataList.ContainsKey(header.msgFrameId))
                            {
                                var frameData = Singleton<HmiFrameDataPool>.Instance.Get();
                                frameData.Init(header);
                                frameDataList.Add(header.msgFrameId, frameData);
                            }

                            FrameData frameData2 = frameDataList[header.msgFrameId];
                            // When SetData reports result true, the frame is delivered, removed
                            // from the dictionary and recycled; otherwise it waits for more
                            // datagrams or the timeout sweep.
                            frameData2.SetData(header, xData.data, out bool result);
                            if (result)
                            {
                                lock (_locked)
                                {
                                    // A smaller id than the last one resets the baseline, e.g.
                                    // last 100 then 5: nothing is counted and 5 becomes the new
                                    // baseline.
                                    if (_lastFrameId > 0 && _lastFrameId > header.msgFrameId)
                                    {
                                        _lastFrameId = 0;
                                    }

                                    if (_lastFrameId > 0)
                                    {
                                        // Example: last 10, now 13 gives an interval of 3, so 2
                                        // lost frames are added to both counters; consecutive ids
                                        // give 1 and add nothing.
                                        uint frameInterval = header.msgFrameId - _lastFrameId;
                                        if (frameInterval > 1)
                                        {
                                            frameLose += (frameInterval - 1);
                                            allFrameLose += (frameInterval - 1);
                                        }
                                    }
                                }

                                _lastFrameId = header.msgFrameId;

                                // The FrameData is returned to the pool right after this call
                                // returns.
                                Singleton<HmiInterface>.Instance.OnMessage(frameData2.data, frameData2.msgTotalLen);

                                frameDataList.Remove(header.msgFrameId);
                                Singleton<HmiFrameDataPool>.Instance.Recycle(frameData2);
                            }

                            // Called after every datagram, but the sweep itself returns early
                            // until 1000 ms have passed since the last one.
                            FilterTimeOutMessage(currentTickCount);
                        }
                        catch (SocketException ex)
                        {
                            if (CurrentPlatform.Editor)
                            {
                                UnityEngine.Debug.Log(string.Format(
                                    "WorkThread UdpSocketIMultiCast {0} SocketException : {1}", _multiCastPort,
                                    ex.StackTrace));
                            }
                        }
                        catch (Exception ex)
                        {
                            if (CurrentPlatform.Editor)
                            {
                                UnityEngine.Debug.Log(string.Format(
                                    "WorkThread UdpSocketIMultiCast {0} Exception : {1}", _multiCastPort,
                                    ex.StackTrace));
                            }
                        }
                        finally
                        {
                            // Every popped datagram goes back to the pool, including when parsing
                            // throws.
                            Singleton<HmiUdpNetDataPool>.Instance.Recycle(xData);
                        }
                    }

                    #endregion

                    #region 统计丢帧率
                    lock (_locked)
                    {
                        int currentTickCounttime = Environment.TickCount;
                        // Once more than 1000 ms have passed, the per-second loss count is queued
                        // and restarted.
                        if (currentTickCounttime - _eventTick > 1000)
                        {
                            _eventTick = currentTickCounttime;
                            frameLoseList.Enqueue(frameLose);
                            frameLose = 0;
                        }

                        // The byte total is checked only after a drain, so reports come at least
                        // 100 ms apart, stretched by the 10 ms sleep and processing time.
                        if (currentTickCounttime - _eventAddBytesTick > 100)
                        {
                            _eventAddBytesTick = currentTickCounttime;
                            Singleton<HmiInterface>.Instance.AddReceiveBytes(_receiveBytes);

                            _receiveBytes = 0;
                        }
                    }

                    #endregion

                    // Sets the polling period; datagrams that arrive meanwhile wait in the queue.
                    Thread.Sleep(10);
                }
                catch (Exception ex)
                {
                    if (CurrentPlatform.Editor)
                    {
                        UnityEngine.Debug.Log(string.Format("WorkThread UdpSocketIMultiCast {0} Exception : {1}",
                            _multiCastPort, ex.StackTrace));
                    }
                }
            }
        }

        public async Task Close(bool quickly=false)
        {
            try
            {
                #region 关闭工作线程
                _flagRevThread = false;
                _flagWorkThread = false;
                // Without quickly, the 60 ms wait gives both loops a chance to see the cleared
                // flags before Abort is called.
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
                    UnityEngine.Debug.Log($"Close UdpSocketIMultiCast{_multiCastPort}");
                    _socket.Close();
                    _socket = null;
                }
            }
            catch (Exception ex)
            {
                if (CurrentPlatform.Editor)
                {
                    UnityEngine.Debug.Log($"Close UdpSocketIMultiCast{_multiCastPort} Exception:{ex.Message}");
                }
            }
            finally
            {
                // In finally, so isOpen ends false even when stopping throws.
                isOpen = false;
            }
        }

        /// <summary>
        /// Runs only on the work thread and at most once per 1000 ms. It drops partial frames whose
        /// tick is more than 2000 ms before currentTickCount: with current 7100, tick 5000 is
        /// removed and tick 5200 is kept.
        /// </summary>
        private void FilterTimeOutMessage(int currentTickCount)
        {
            if (currentTickCount - _lastFilterTimeOutTickCount < 1000)
            {
                return;
            }

            _lastFilterTimeOutTickCount = currentTickCount;
            // The keys are copied first because removing from a Dictionary while enumerating its
            // Keys throws InvalidOperationException.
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
        /// Returns the oldest queued one-second loss count, or 0 when none is queued, and outputs
        /// the running total; each sample is returned only once.
        /// </summary>
        public uint GetFrameLose(out uint allFrameLoseOut)
        {
            lock (_locked)
            {
                allFrameLoseOut = allFrameLose;
                return frameLoseList.Count > 0 ? frameLoseList.Dequeue() : 0;
            }
        }

        /// <summary>
        /// Sends the global render switch three times 30 ms apart, about 90 ms per call. The
        /// settings are read at call time, so Open's calls send the paused state until Open
        /// restores the originals.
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
