/*
 * Front end for the HMI request/response and render channels over one HmiSocket. Init creates the
 * two publishers and then the two subscribers, which register themselves with the socket. Request
 * makes a publish awaitable: it registers a TaskCompletionSource under the request id with
 * ResponseSubscriber, publishes, and waits until the response handler completes it or the
 * subscriber cancels it. Cancellation comes from a timeout or from Destroy. Update must be called
 * regularly for timeouts to apply, and GetFrameData polls the render subscriber for the next
 * frame.
 */
using System;
using System.Threading.Tasks;
using Assets.GoogleProtoBuf.Utils;
using Assets.Libs.Core;
using Assets.Libs.Util.Event;
using Assets.Scrips.Modules.RsNet.Hmi.Data;
using Assets.Scrips.RsUtils;
using Cytetra;
using UnityEngine;
using AcviewerMsgs = Cytetra.AcviewerMsgs;
using HmiMsgs = Cytetra.HmiMsgs;

namespace Assets.Scrips.Modules.RsNet.Hmi.Operations
{
    public class HmiOperation
    {
        private HmiSocket _hmiSocket;

        //public
        private Publisher<AcviewerMsgs.RSRequest> _rsRequest;

        //response
        private ResponseSubscriber _responseSubscriber;

        //render
        private Publisher<AcviewerMsgs.RenderSwitch> _rsRenderSwitch;
        private RenderSubscriber _renderSubscriber;

        public void Init(HmiSocket hmiSocketIn)
        {
            _hmiSocket = hmiSocketIn;
            InitPublisher();
            InitSubscriber();
        }

        /// <summary>
        /// Drives request timeouts. Without regular calls, an unanswered request waits until
        /// Destroy.
        /// </summary>
        public void Update()
        {
            _responseSubscriber.Update();
        }

        /// <summary>
        /// Cancels every pending request, so each awaiting Request runs its failure path, and
        /// clears queued render frames.
        /// </summary>
        public void Destroy()
        {
            _responseSubscriber.Destroy();
            _renderSubscriber.Destroy();
        }

        private void InitPublisher()
        {
            //请求响应
            _rsRequest = new Publisher<AcviewerMsgs.RSRequest>(_hmiSocket, "/hmi/request", "cytetra.acviewer_msgs.RSRequest");

            //渲染
            _rsRenderSwitch = new Publisher<AcviewerMsgs.RenderSwitch>(_hmiSocket, "/hmi/renderswitch", "cytetra.acviewer_msgs.RenderSwitch");
        }

        private void InitSubscriber()
        {
            _responseSubscriber = new ResponseSubscriber(_hmiSocket);
            _renderSubscriber = new RenderSubscriber(_hmiSocket);
        }

        /// <summary>
        /// When the socket is not open only the failure callback runs.
        /// </summary>
        public async void Request(AcviewerMsgs.RSRequest requestIn, Action<AcviewerMsgs.RSResponse> responseIn, Action failedIn,
            bool showLoading, bool showHintOnFailed)
        {
            if (!_hmiSocket.IsWebSocketOpen())
            {
                failedIn?.Invoke();
                return;
            }

            AcviewerMsgs.RS_CMD_TYPE cmd = requestIn.CmdType;
            // These four frequent commands are left out of the log. Every other command is logged
            // here and again when its reply comes.
            if (cmd != AcviewerMsgs.RS_CMD_TYPE.RsHeartBeat &&
                cmd != AcviewerMsgs.RS_CMD_TYPE.RsGetDeviceInfo &&
                cmd != AcviewerMsgs.RS_CMD_TYPE.RsLoadingProgress &&
                cmd != AcviewerMsgs.RS_CMD_TYPE.RsGetReaderProgress)
            {
                Debug.Log($"{cmd}->Request:{requestIn.ToString()}");
            }

            if (showLoading)
            {
                EventDispatcher.TriggerEvent("OnShowLoading", true);
            }

            var tcs = new TaskCompletionSource<AcviewerMsgs.RSResponse>();
            // A reused RequestId replaces the earlier waiter, and that earlier waiter is then
            // never completed. The waiter is registered before publishing, so a fast response
            // finds it.
            _responseSubscriber.AddTcs(requestIn.RequestId, tcs);
            _rsRequest.Publish(requestIn, cmd == AcviewerMsgs.RS_CMD_TYPE.RsHeartBeat);

            try
            {
                await tcs.Task;
                // Once a reply arrives, the loading overlay is hidden for every non-heartbeat
                // command, whether or not showLoading was set.
                if (requestIn.CmdType != AcviewerMsgs.RS_CMD_TYPE.RsHeartBeat)
                {
                    EventDispatcher.TriggerEvent("OnShowLoading", false);
                }

                // The task has already completed, so Result returns without blocking.
                var result = tcs.Task?.Result;

                string responseStr = result == null ? string.Empty : result.ToString();

                if (cmd != AcviewerMsgs.RS_CMD_TYPE.RsHeartBeat &&
                    cmd != AcviewerMsgs.RS_CMD_TYPE.RsGetDeviceInfo &&
                    cmd != AcviewerMsgs.RS_CMD_TYPE.RsLoadingProgress &&
                    cmd != AcviewerMsgs.RS_CMD_TYPE.RsGetReaderProgress)
                {
                    Debug.Log($"{cmd}->Response:{responseStr}");
                }

                // A nonzero ResponseCode counts as failure. failedIn runs, the hint is shown only
                // when showHintOnFailed is set, and responseIn is not called.
                if (result != null && result.ResponseCode != 0u)
                {
                    failedIn?.Invoke();
                    string errorInfo = StringUtil.ToText(result.ResponseInfo);
                    if (showHintOnFailed)
                    {
                        EventDispatcher.TriggerEvent("OnShowHintChange", errorInfo);
                    }

                    return;
                }

                responseIn?.Invoke(result);
            }
            catch (TaskCanceledException)
            {
                // Reached when ResponseSubscriber cancels the waiter after its timeout or on
                // Destroy. The overlay is cleared and failedIn runs in place of responseIn.
                if (requestIn.CmdType != AcviewerMsgs.RS_CMD_TYPE.RsHeartBeat)
                {
                    EventDispatcher.TriggerEvent("OnShowLoading", false);
                }

                failedIn?.Invoke();
            }
        }

        public void SendRenderSwitch(AcviewerMsgs.RenderSwitch renderSwitchIn)
        {
            _rsRenderSwitch.Publish(renderSwitchIn);
        }


        /// <summary>
        /// Returns null when no new frame is queued.
        /// </summary>
        public SdkFrameData GetFrameData()
        {
            return _renderSubscriber.GetFrameData();
        }
    }
}
