/*
 * Round-trips generated protobuf messages through their byte form. Each test checks that the
 * parsed copy equals the original, and that proto2 field presence and declared defaults survive.
 */
using Cytetra.AcviewerMsgs;
using Cytetra.NorreRen.Config;
using Google.Protobuf;
using Xunit;

namespace Viewer.Tests
{
    public class ProtoMessageTests
    {
        [Fact]
        public void RequestWithReaderSettingRoundTripsAndKeepsProto2Defaults()
        {
            var request = new RSRequest
            {
                CmdType = RS_CMD_TYPE.RsStartReader,
                RequestId = 42,
                RequestData = new RSRequestData
                {
                    ReaderSetting = new RSReaderSetting { FileName = "a.bag", MainSyncTopic = "/points" }
                }
            };
            // Repeated fields have no setter, so the topic is added after the object initializer.
            request.RequestData.ReaderSetting.ReadTopicNames.Add("/points");

            RSRequest parsed = RSRequest.Parser.ParseFrom(request.ToByteArray());

            // Generated messages compare by field values, so Equal checks the whole round trip.
            Assert.Equal(request, parsed);
            Assert.Equal(RS_CMD_TYPE.RsStartReader, parsed.CmdType);
            // The start stamp was never set: HasReadStartTimestampNs is false, and both stamps
            // read back as the declared default -1, not 0.
            Assert.False(parsed.RequestData.ReaderSetting.HasReadStartTimestampNs);
            Assert.Equal(-1L, parsed.RequestData.ReaderSetting.ReadStartTimestampNs);
            Assert.Equal(-1L, parsed.RequestData.ReaderSetting.ReadEndTimestampNs);
        }

        [Fact]
        public void HeartBeatCommandZeroIsStillSerialised()
        {
            var request = new RSRequest { CmdType = RS_CMD_TYPE.RsHeartBeat, RequestId = 7 };
            RSRequest parsed = RSRequest.Parser.ParseFrom(request.ToByteArray());
            // RsHeartBeat is value zero, and because the field was set it is still written.
            // HasCmdType is therefore true after parsing.
            Assert.True(parsed.HasCmdType);
        }

        [Fact]
        public void RenderSwitchKeepsDeclaredDefaults()
        {
            // An empty RenderSwitch parses back with its declared defaults, EnableRender true and
            // websocket transport, rather than false and the zero enum.
            RenderSwitch parsed = RenderSwitch.Parser.ParseFrom(new RenderSwitch().ToByteArray());
            Assert.True(parsed.EnableRender);
            Assert.Equal(RS_RENDER_COMMUNICATION_TYPE.RsRenderCommWebsocket, parsed.RenderCommType);
            Assert.Equal(Cytetra.AcviewerMsgs.RS_UDP_CONTROL_MODE_TYPE.RsUdpControlTotalControlTime,
                new Cytetra.AcviewerMsgs.UdpControlConfig().UdpControlType);
        }

        [Fact]
        public void ConfigWithEndPointsRoundTripsThroughTheDescriptor()
        {
            var config = new Config
            {
                RenderConfig = new WebsocketRenderTaskConfig
                {
                    UdpP2PRenderConfig = new UdpP2PEndPointConfig { RemoteIp = "127.0.0.1" }
                },
                HmiSocketTaskConfig = new HmiSocketTaskConfig()
            };
            config.HmiSocketTaskConfig.SocketTaskConfigs.Add(new SocketTaskConfig
            {
                WebsocketTask = new WebsocketTaskConfig { WebsocketEndpoint = new WebsocketEndPointConfig { ServerPort = 29095 } }
            });

            Config parsed = Config.Parser.ParseFrom(config.ToByteArray());

            Assert.Equal(config, parsed);
            WebsocketEndPointConfig endPoint = parsed.HmiSocketTaskConfig.SocketTaskConfigs[0].WebsocketTask.WebsocketEndpoint;
            Assert.Equal("0.0.0.0", endPoint.ServerIp);
            Assert.Equal(9097u, parsed.RenderConfig.UdpP2PRenderConfig.RemotePort);
            Assert.Equal(Config.Descriptor.FindFieldByName("render_config").MessageType, WebsocketRenderTaskConfig.Descriptor);
            // The message's text form includes the set RemoteIp.
            Assert.Contains("127.0.0.1", parsed.ToString());
        }
    }
}
