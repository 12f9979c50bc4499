/*
 * Moves incoming HMI messages off the receiving side onto one background worker. Push adds a
 * wrapped message to a switch queue. The worker started by Init repeatedly switches and drains
 * that queue; for each message it finds the subscriber registered on the socket under the
 * message's topic, decodes the payload into the matching protobuf type, calls the handler and
 * returns the message to the pool. Handlers therefore run on the worker thread, not on the thread
 * that called Push. Destroy cancels the loop and waits for the worker to end.
 */
using System;
using System.Threading;
using Assets.GoogleProtoBuf.Utils;
using Assets.Libs.Core;
using Assets.Scrips.Modules.RsNet.Hmi.Data;
using Cytetra;
using UnityEngine;
using AcviewerMsgs = Cytetra.AcviewerMsgs;
using HmiMsgs = Cytetra.HmiMsgs;

namespace Assets.Scrips.Modules.RsNet.Hmi.Operations
{
    public class HmiDispatcher
    {
        private readonly SwitchQueue<HmiMsgs.SelfDescribingMessage> _hmiQueue = new SwitchQueue<HmiMsgs.SelfDescribingMessage>(1);

        private CancellationTokenSource _processHmiQueueToken;
        private Thread _processHmiQueueThread;
        private HmiSocket _hmiSocket;

        public void Init(HmiSocket hmiSocketIn)
        {
            _hmiSocket = hmiSocketIn;

            _processHmiQueueToken = new CancellationTokenSource();
            // IsBackground lets the process exit even if Destroy is never called.
            _processHmiQueueThread = new Thread(() => { ProcessHmiQueue(_processHmiQueueToken.Token); })
            {
                IsBackground = true
            };
            _processHmiQueueThread.Start();
        }

        public void Push(HmiMsgs.SelfDescribingMessage dataIn)
        {
            _hmiQueue.Push(dataIn);
        }

        private void ProcessHmiQueue(CancellationToken cancellationToken)
        {
            while (!cancellationToken.IsCancellationRequested)
            {
                try
                {
                    _hmiQueue.Switch();
                    while (!_hmiQueue.Empty())
                    {
                        try
                        {
                            var message = _hmiQueue.Pop();
                            var topic = message.MessageTopic;
                            var subscriberDic = _hmiSocket.GetSubscriberDic();
                            // Messages whose topic has no subscriber are skipped but still
                            // recycled.
                            if (subscriberDic.ContainsKey(topic))
                            {
                                var subscriberIn = subscriberDic[topic];
                                ProcessMessageByTopic(message, topic, subscriberIn);
                            }

                            //对象池回收
                            Singleton<HmiNetDataPool>.Instance.Recycle(message);
                        }
                        catch (Exception exception)
                        {
                            // If decoding or a handler throws, the pool recycle above is skipped
                            // for that message, and draining continues with the next one.
                            Debug.Log("RenderingProtoReceiveController ProcessChildThreadMsgProtoListDynamic  : " + exception.Message);
                        }
                    }

                    // The pause keeps an empty queue from spinning a core. A message pushed during
                    // the pause waits until the next pass.
                    Thread.Sleep(10);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Only /hmi/response and /hmi/render are decoded, and other topics fall through. A payload
        /// that fails to merge is dropped without calling the handler. Subscriber&lt;T&gt; casts
        /// the message, so the protobuf type chosen here must match the subscriber's T.
        /// </summary>
        private void ProcessMessageByTopic(HmiMsgs.SelfDescribingMessage hmiMessageIn, string topicIn, Subscriber subscriberIn)
        {
            switch (topicIn)
            {
                case "/hmi/response":
                    var responseData = new AcviewerMsgs.RSResponse();
                    if (!ProtoUtils.MergeFrom(hmiMessageIn.MessageData, responseData))
                    {
                        return;
                    }
                    subscriberIn.HandlerFunction(responseData);
                    break;
                case "/hmi/render":
                    var renderData = new AcviewerMsgs.RSRender();
                    if (!ProtoUtils.MergeFrom(hmiMessageIn.MessageData, renderData))
                    {
                        return;
                    }
                    subscriberIn.HandlerFunction(renderData);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Join blocks until the worker sees the cancellation. That can take up to one sleep plus
        /// the time of any handler already running.
        /// </summary>
        public void Destroy()
        {
            _processHmiQueueToken?.Cancel();
            _processHmiQueueThread?.Join();
            _processHmiQueueToken = null;
            _processHmiQueueThread = null;
        }
    }
}
