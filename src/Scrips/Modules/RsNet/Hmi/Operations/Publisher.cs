/*
 * Sends protobuf messages on a fixed topic through HmiSocket. Each Publisher<T> is bound to one
 * topic and one message type name when it is built. Publish serializes the message, wraps it with
 * those names in a SelfDescribingMessage, and hands the outer bytes to the socket. The non-generic
 * base lets publishers of different message types share a common Topic and MessageType.
 */
using Assets.GoogleProtoBuf.Utils;
using Google.Protobuf;
using Cytetra;
using UnityEngine;
using HmiMsgs = Cytetra.HmiMsgs;

namespace Assets.Scrips.Modules.RsNet.Hmi.Operations
{
    public abstract class Publisher
    {
        public abstract string Topic { get; set; }
        public abstract string MessageType { get; set; }
    }

    public class Publisher<T> : Publisher where T : IMessage<T>
    {
        public sealed override string Topic { get; set; }

        public sealed override string MessageType { get; set; }

        private readonly HmiSocket _hmiSocket;

        public Publisher(HmiSocket hmiSocketIn, string topic, string messageType, bool reconnection = true)
        {
            _hmiSocket = hmiSocketIn;
            MessageType = messageType;
            Topic = topic;
        }

        /// <summary>
        /// Wraps msg in a SelfDescribingMessage carrying this topic and type name, then sends the
        /// outer bytes. Any failure drops the message without notice; a message with only default
        /// fields is still sent, with empty data.
        /// </summary>
        public void Publish(T msg, bool isHeartBeat = false)
        {
            // While the socket is down, the message is dropped after a warning. Nothing is queued
            // for a later connection.
            if (!_hmiSocket.IsWebSocketOpen())
            {
                Debug.LogWarning("Net is disconnect...");
                return;
            }

            try
            {
                //待发送数据
                if (!ProtoUtils.Serialize(msg, out byte[] data))
                {
                    return;
                }

                if (data == null)
                {
                    return;
                }

                //发送数据结构体
                var sendData = new HmiMsgs.SelfDescribingMessage
                {
                    MessageTopic = Topic,
                    MessageType = MessageType,
                    MessageData = Google.Protobuf.ByteString.CopyFrom(data)
                };

                //发送数据的byte
                if (!ProtoUtils.Serialize(sendData, out byte[] bytes))
                {
                    return;
                }

                if (bytes == null || bytes.Length == 0)
                {
                    return;
                }

                // No completion callback is passed, so the caller learns nothing about delivery.
                // isHeartBeat is forwarded unchanged.
                _hmiSocket.SendAsyncBytes(bytes, null, isHeartBeat);
            }
            catch (System.Exception)
            {
            }
        }
    }
}
