/*
 * Receives HMI messages by topic. Building a Subscriber<T> registers it with HmiSocket; the
 * dispatcher later finds it by topic and calls HandlerFunction, which casts the message to T and
 * runs the typed handler. RenderSubscriber listens on /hmi/render and hands out frames from a
 * switch queue through GetFrameData. ResponseSubscriber matches /hmi/response messages to waiting
 * requests by request id and completes their TaskCompletionSource. It cancels waiters that time
 * out or remain at Destroy, and it locks its dictionary because responses arrive on the dispatcher
 * thread while registrations and timeouts come from other callers.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;
using Assets.GoogleProtoBuf.Utils;
using Assets.Libs.Core;
using Assets.Plugins.SensorSdk.Scripts;
using Assets.Scrips.Modules.RsNet.Hmi.Data;
using Assets.Scrips.RsUtils;
using Google.Protobuf;
using Cytetra;
using UnityEngine;
using AcviewerMsgs = Cytetra.AcviewerMsgs;
using HmiMsgs = Cytetra.HmiMsgs;

namespace Assets.Scrips.Modules.RsNet.Hmi.Operations
{
    /// <summary>
    /// Non-generic base, so the socket can keep subscribers of different message types in one
    /// topic-keyed collection and call them through HandlerFunction.
    /// </summary>
    public abstract class Subscriber
    {
        public abstract string Topic { get; set; }
        public abstract string MessageType { get; set; }
        public abstract void HandlerFunction(IMessage message);
    }

    public class Subscriber<T> : Subscriber where T : IMessage<T>
    {
        // Original protobuf topic name
        public sealed override string Topic { get; set; }

        // Original protobuf schema name
        public sealed override string MessageType { get; set; }

        public SubscribeDelegate<T> Handler { get; set; }

        public Subscriber(HmiSocket hmiSocketIn, string topic, string messageType, SubscribeDelegate<T> handler)
        {
            Topic = topic;
            MessageType = messageType;
            Handler = handler;
            // Registration happens in the constructor, so creating a subscriber is enough to start
            // receiving.
            hmiSocketIn.AddSubscriber(this);
        }

        public override void HandlerFunction(IMessage message)
        {
            // Throws InvalidCastException if the decoded message is not a T. In the dispatcher,
            // that exception is caught and logged.
            Handler((T) message);
        }
    }

    //渲染点云
    public partial class RenderSubscriber
    {
        private Subscriber<AcviewerMsgs.RSRender> _rSRender;

        private readonly SwitchQueue<SdkFrameData> _rsRenderQueue = new SwitchQueue<SdkFrameData>(1);

        private static readonly StringBuilder Log = new StringBuilder();
        private static readonly System.Diagnostics.Stopwatch Stopwatch = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// Unmanaged byte sizes of SdkPoint and SdkTriangle from Marshal.SizeOf, set again on each
        /// construction.
        /// </summary>
        private static int _sdkPointSize;
        private static int _sdkTriangleSize;

        private static int _recordTime;

        public RenderSubscriber(HmiSocket hmiSocketIn)
        {
            _sdkPointSize = Marshal.SizeOf(typeof(SdkPoint));
            _sdkTriangleSize = Marshal.SizeOf(typeof(SdkTriangle));

            _rSRender = new Subscriber<AcviewerMsgs.RSRender>(hmiSocketIn, "/hmi/render",
                "cytetra.acviewer_msgs.RSRender", ProcessData);
        }

        public void Destroy()
        {
            _rsRenderQueue.Clear();
        }

        /// <summary>
        /// Switches the queue first and then returns the next frame, or null when none is waiting.
        /// </summary>
        public SdkFrameData GetFrameData()
        {
            _rsRenderQueue.Switch();
            if (!_rsRenderQueue.Empty())
            {
                return _rsRenderQueue.Pop();
            }

            return null;
        }
    }

    public class ResponseSubscriber
    {
        /// <summary>
        /// Maximum age of a pending request. It is compared with the difference between TimeUtil's
        /// current timestamp and the request id.
        /// </summary>
        private const ulong TimeOut = 15000000000UL;
        private Subscriber<AcviewerMsgs.RSResponse> _rsResponse;
        private int _tickCount;
        private readonly HmiSocket _hmiSocket;

        /// <summary>
        /// Scratch list that gathers keys first, because removing from _tcsDic while enumerating
        /// its Keys would throw InvalidOperationException.
        /// </summary>
        private readonly List<ulong> _timeOutTcs = new List<ulong>();

        private readonly Dictionary<ulong, TaskCompletionSource<AcviewerMsgs.RSResponse>> _tcsDic =
            new Dictionary<ulong, TaskCompletionSource<AcviewerMsgs.RSResponse>>();

        public ResponseSubscriber(HmiSocket hmiSocketIn)
        {
            _hmiSocket = hmiSocketIn;
            _tickCount = Environment.TickCount;
            _rsResponse = new Subscriber<AcviewerMsgs.RSResponse>(_hmiSocket, "/hmi/response",
                "cytetra.acviewer_msgs.RSResponse", (msg) =>
                {
                    if (msg == null)
                    {
                        return;
                    }

                    ulong requestId = msg.RequestId;

                    lock (_tcsDic)
                    {
                        // A response with no waiting entry is ignored, for example one arriving
                        // after a timeout removed its waiter.
                        if (!_tcsDic.ContainsKey(requestId))
                        {
                            return;
                        }

                        // Completing the task resumes the awaiting Request. The entry is then
                        // removed, so a later duplicate response for the same id is ignored.
                        _tcsDic[requestId].SetResult(msg);
                        _tcsDic.Remove(requestId);
                    }
                });
        }

        public void Update()
        {
            UpdateTcs();
        }

        /// <summary>
        /// 定时移除已经过时的tcs，向response对应的TaskCompletionSouce设置取消状态
        /// </summary>
        private void UpdateTcs()
        {
            int tick = Environment.TickCount;
            // Limits the scan to once every 2000 ms of TickCount. The int subtraction still gives
            // the right difference when TickCount wraps.
            if (tick - _tickCount < 2000)
            {
                return;
            }

            _tickCount = tick;

            var nowTimeStamp = TimeUtil.GetLinuxTimeStampUlongFromDateTimeNow();
            _timeOutTcs.Clear();

            lock (_tcsDic)
            {
                //找出过期请求
                foreach (var key in _tcsDic.Keys)
                {
                    // Request ids are read as timestamps on the same clock. With now = id +
                    // 16,000,000,000, the difference exceeds TimeOut and the request is cancelled.
                    // An id larger than now wraps in the unsigned subtraction to a huge value, so
                    // it is cancelled at the next scan.
                    if (nowTimeStamp - key > TimeOut)
                    {
                        _timeOutTcs.Add(key);
                    }
                }

                if (_timeOutTcs.Count == 0)
                {
                    return;
                }

                //移除过期请求,取消执行
                foreach (ulong i in _timeOutTcs)
                {
                    // SetCanceled makes the awaiting Request throw TaskCanceledException, which
                    // Request turns into a failedIn call.
                    _tcsDic[i].SetCanceled();
                    _tcsDic.Remove(i);
                }
            }
        }

        public void Destroy()
        {
            DestroyTcs();
        }

        /// <summary>
        /// 移除所有tcs，向response对应的TaskCompletionSouce设置取消状态
        /// </summary>
        private void DestroyTcs()
        {
            _timeOutTcs.Clear();

            lock (_tcsDic)
            {
                foreach (var key in _tcsDic.Keys)
                {
                    _timeOutTcs.Add(key);
                }

                if (_timeOutTcs.Count == 0)
                {
                    return;
                }

                foreach (ulong i in _timeOutTcs)
                {
                    _tcsDic[i].SetCanceled();
                    _tcsDic.Remove(i);
                }
            }
        }

        /// <summary>
        /// Both branches store value under key. The lock keeps this in step with the response
        /// handler and the timeout scan.
        /// </summary>
        public void AddTcs(ulong key, TaskCompletionSource<AcviewerMsgs.RSResponse> value)
        {
            lock (_tcsDic)
            {
                if (!_tcsDic.ContainsKey(key))
                {
                    _tcsDic.Add(key, value);
                }
                else
                {
                    _tcsDic[key] = value;
                }
            }
        }
    }
}
