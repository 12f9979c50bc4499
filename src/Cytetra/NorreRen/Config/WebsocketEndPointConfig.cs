using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using pb = Google.Protobuf;
using pbr = Google.Protobuf.Reflection;

namespace Cytetra.NorreRen.Config
{  /// <summary>Websocket endpoint configuration message.</summary>
   public sealed class WebsocketEndPointConfig :
      pb::IMessage<WebsocketEndPointConfig>,
      IEquatable<WebsocketEndPointConfig>,
      pb::IDeepCloneable<WebsocketEndPointConfig>,
      pb::IBufferMessage
   {  private static readonly pb::MessageParser<WebsocketEndPointConfig>
         _parser = new pb::MessageParser<WebsocketEndPointConfig>(
            () => new WebsocketEndPointConfig());
      private pb::UnknownFieldSet _unknownFields;
      private int _hasBits0;

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public static pb::MessageParser<WebsocketEndPointConfig> Parser
      {  get { return _parser; }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public static pbr::MessageDescriptor Descriptor
      {  get { return ConfigReflection.Descriptor.MessageTypes[0]; }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      pbr::MessageDescriptor pb::IMessage.Descriptor
      {  get { return Descriptor; }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public WebsocketEndPointConfig()
      {
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public WebsocketEndPointConfig(WebsocketEndPointConfig other) : this()
      {  _hasBits0 = other._hasBits0;
         roleType_ = other.roleType_;
         serverIp_ = other.serverIp_;
         serverPort_ = other.serverPort_;
         runThreadCnt_ = other.runThreadCnt_;
         sendThreadCnt_ = other.sendThreadCnt_;
         serverClientTimeoutMs_ = other.serverClientTimeoutMs_;
         serverCheckTimeoutMs_ = other.serverCheckTimeoutMs_;
         compressFormat_ = other.compressFormat_;
         compressLevel_ = other.compressLevel_;
         _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public WebsocketEndPointConfig Clone()
      {  return new WebsocketEndPointConfig(this);
      }

      // Field "role_type".
      public const int RoleTypeFieldNumber = 1;
      private static readonly RS_SOCKET_ROLE_TYPE RoleTypeDefaultValue =
         RS_SOCKET_ROLE_TYPE.RsWebsocketServerRole;
      private RS_SOCKET_ROLE_TYPE roleType_;

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public RS_SOCKET_ROLE_TYPE RoleType
      {  get
         {  if ((_hasBits0 & 1) != 0)
            {  return roleType_;
            }
            return RoleTypeDefaultValue;
         }
         set
         {  _hasBits0 |= 1;
            roleType_ = value;
         }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public bool HasRoleType
      {  get { return (_hasBits0 & 1) != 0; }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public void ClearRoleType()
      {  _hasBits0 &= ~1;
      }

      // Field "server_ip".
      public const int ServerIpFieldNumber = 2;
      private static readonly string ServerIpDefaultValue =
         System.Text.Encoding.UTF8.GetString(
            Convert.FromBase64String("MC4wLjAuMA=="), 0, 7);
      private string serverIp_;

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public string ServerIp
      {  get { return serverIp_ ?? ServerIpDefaultValue; }
         set
         {  serverIp_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
         }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public bool HasServerIp
      {  get { return serverIp_ != null; }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public void ClearServerIp()
      {  serverIp_ = null;
      }

      // Field "server_port".
      public const int ServerPortFieldNumber = 3;
      private static readonly uint ServerPortDefaultValue = 8080;
      private uint serverPort_;

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public uint ServerPort
      {  get
         {  if ((_hasBits0 & 2) != 0)
            {  return serverPort_;
            }
            return ServerPortDefaultValue;
         }
         set
         {  _hasBits0 |= 2;
            serverPort_ = value;
         }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public bool HasServerPort
      {  get { return (_hasBits0 & 2) != 0; }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public void ClearServerPort()
      {  _hasBits0 &= ~2;
      }

      // Field "run_thread_cnt".
      public const int RunThreadCntFieldNumber = 4;
      private static readonly uint RunThreadCntDefaultValue = 4;
      private uint runThreadCnt_;

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public uint RunThreadCnt
      {  get
         {  if ((_hasBits0 & 4) != 0)
            {  return runThreadCnt_;
            }
            return RunThreadCntDefaultValue;
         }
         set
         {  _hasBits0 |= 4;
            runThreadCnt_ = value;
         }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public bool HasRunThreadCnt
      {  get { return (_hasBits0 & 4) != 0; }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public void ClearRunThreadCnt()
      {  _hasBits0 &= ~4;
      }

      // Field "send_thread_cnt".
      public const int SendThreadCntFieldNumber = 5;
      private static readonly uint SendThreadCntDefaultValue = 4;
      private uint sendThreadCnt_;

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public uint SendThreadCnt
      {  get
         {  if ((_hasBits0 & 8) != 0)
            {  return sendThreadCnt_;
            }
            return SendThreadCntDefaultValue;
         }
         set
         {  _hasBits0 |= 8;
            sendThreadCnt_ = value;
         }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public bool HasSendThreadCnt
      {  get { return (_hasBits0 & 8) != 0; }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public void ClearSendThreadCnt()
      {  _hasBits0 &= ~8;
      }

      // Field "server_client_timeout_ms".
      public const int ServerClientTimeoutMsFieldNumber = 6;
      private static readonly uint ServerClientTimeoutMsDefaultValue = 20000;
      private uint serverClientTimeoutMs_;

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public uint ServerClientTimeoutMs
      {  get
         {  if ((_hasBits0 & 16) != 0)
            {  return serverClientTimeoutMs_;
            }
            return ServerClientTimeoutMsDefaultValue;
         }
         set
         {  _hasBits0 |= 16;
            serverClientTimeoutMs_ = value;
         }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public bool HasServerClientTimeoutMs
      {  get { return (_hasBits0 & 16) != 0; }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public void ClearServerClientTimeoutMs()
      {  _hasBits0 &= ~16;
      }

      // Field "server_check_timeout_ms".
      public const int ServerCheckTimeoutMsFieldNumber = 7;
      private static readonly uint ServerCheckTimeoutMsDefaultValue = 3000;
      private uint serverCheckTimeoutMs_;

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public uint ServerCheckTimeoutMs
      {  get
         {  if ((_hasBits0 & 32) != 0)
            {  return serverCheckTimeoutMs_;
            }
            return ServerCheckTimeoutMsDefaultValue;
         }
         set
         {  _hasBits0 |= 32;
            serverCheckTimeoutMs_ = value;
         }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public bool HasServerCheckTimeoutMs
      {  get { return (_hasBits0 & 32) != 0; }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public void ClearServerCheckTimeoutMs()
      {  _hasBits0 &= ~32;
      }

      // Field "compress_format".
      public const int CompressFormatFieldNumber = 8;
      private static readonly
         Cytetra.ProtoCompressMsgs.RS_POST_DATA_COMPRESSION_FORMAT
         CompressFormatDefaultValue =
            Cytetra.ProtoCompressMsgs.RS_POST_DATA_COMPRESSION_FORMAT
               .RsPostDataCompressionNothing;
      private Cytetra.ProtoCompressMsgs.RS_POST_DATA_COMPRESSION_FORMAT
         compressFormat_;

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public Cytetra.ProtoCompressMsgs.RS_POST_DATA_COMPRESSION_FORMAT
         CompressFormat
      {  get
         {  if ((_hasBits0 & 64) != 0)
            {  return compressFormat_;
            }
            return CompressFormatDefaultValue;
         }
         set
         {  _hasBits0 |= 64;
            compressFormat_ = value;
         }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public bool HasCompressFormat
      {  get { return (_hasBits0 & 64) != 0; }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public void ClearCompressFormat()
      {  _hasBits0 &= ~64;
      }

      // Field "compress_level".
      public const int CompressLevelFieldNumber = 9;
      private static readonly uint CompressLevelDefaultValue = 9;
      private uint compressLevel_;

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public uint CompressLevel
      {  get
         {  if ((_hasBits0 & 128) != 0)
            {  return compressLevel_;
            }
            return CompressLevelDefaultValue;
         }
         set
         {  _hasBits0 |= 128;
            compressLevel_ = value;
         }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public bool HasCompressLevel
      {  get { return (_hasBits0 & 128) != 0; }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public void ClearCompressLevel()
      {  _hasBits0 &= ~128;
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public override bool Equals(object other)
      {  return Equals(other as WebsocketEndPointConfig);
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public bool Equals(WebsocketEndPointConfig other)
      {  if (ReferenceEquals(other, null))
         {  return false;
         }
         if (ReferenceEquals(other, this))
         {  return true;
         }
         if (RoleType != other.RoleType) return false;
         if (ServerIp != other.ServerIp) return false;
         if (ServerPort != other.ServerPort) return false;
         if (RunThreadCnt != other.RunThreadCnt) return false;
         if (SendThreadCnt != other.SendThreadCnt) return false;
         if (ServerClientTimeoutMs != other.ServerClientTimeoutMs) return false;
         if (ServerCheckTimeoutMs != other.ServerCheckTimeoutMs) return false;
         if (CompressFormat != other.CompressFormat) return false;
         if (CompressLevel != other.CompressLevel) return false;
         return Equals(_unknownFields, other._unknownFields);
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public override int GetHashCode()
      {  int hash = 1;
         if (HasRoleType) hash ^= RoleType.GetHashCode();
         if (HasServerIp) hash ^= ServerIp.GetHashCode();
         if (HasServerPort) hash ^= ServerPort.GetHashCode();
         if (HasRunThreadCnt) hash ^= RunThreadCnt.GetHashCode();
         if (HasSendThreadCnt) hash ^= SendThreadCnt.GetHashCode();
         if (HasServerClientTimeoutMs)
            hash ^= ServerClientTimeoutMs.GetHashCode();
         if (HasServerCheckTimeoutMs)
            hash ^= ServerCheckTimeoutMs.GetHashCode();
         if (HasCompressFormat) hash ^= CompressFormat.GetHashCode();
         if (HasCompressLevel) hash ^= CompressLevel.GetHashCode();
         if (_unknownFields != null)
         {  hash ^= _unknownFields.GetHashCode();
         }
         return hash;
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public override string ToString()
      {  return pb::JsonFormatter.ToDiagnosticString(this);
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public void WriteTo(pb::CodedOutputStream output)
      {  output.WriteRawMessage(this);
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output)
      {  if (HasRoleType)
         {  output.WriteRawTag(8);
            output.WriteEnum((int)RoleType);
         }
         if (HasServerIp)
         {  output.WriteRawTag(18);
            output.WriteString(ServerIp);
         }
         if (HasServerPort)
         {  output.WriteRawTag(24);
            output.WriteUInt32(ServerPort);
         }
         if (HasRunThreadCnt)
         {  output.WriteRawTag(32);
            output.WriteUInt32(RunThreadCnt);
         }
         if (HasSendThreadCnt)
         {  output.WriteRawTag(40);
            output.WriteUInt32(SendThreadCnt);
         }
         if (HasServerClientTimeoutMs)
         {  output.WriteRawTag(48);
            output.WriteUInt32(ServerClientTimeoutMs);
         }
         if (HasServerCheckTimeoutMs)
         {  output.WriteRawTag(56);
            output.WriteUInt32(ServerCheckTimeoutMs);
         }
         if (HasCompressFormat)
         {  output.WriteRawTag(64);
            output.WriteEnum((int)CompressFormat);
         }
         if (HasCompressLevel)
         {  output.WriteRawTag(72);
            output.WriteUInt32(CompressLevel);
         }
         if (_unknownFields != null)
         {  _unknownFields.WriteTo(ref output);
         }
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public int CalculateSize()
      {  int size = 0;
         if (HasRoleType)
         {  size += 1 + pb::CodedOutputStream.ComputeEnumSize((int)RoleType);
         }
         if (HasServerIp)
         {  size += 1 + pb::CodedOutputStream.ComputeStringSize(ServerIp);
         }
         if (HasServerPort)
         {  size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ServerPort);
         }
         if (HasRunThreadCnt)
         {  size += 1 + pb::CodedOutputStream.ComputeUInt32Size(RunThreadCnt);
         }
         if (HasSendThreadCnt)
         {  size += 1 + pb::CodedOutputStream.ComputeUInt32Size(SendThreadCnt);
         }
         if (HasServerClientTimeoutMs)
         {  size += 1 + pb::CodedOutputStream.ComputeUInt32Size(
               ServerClientTimeoutMs);
         }
         if (HasServerCheckTimeoutMs)
         {  size += 1 + pb::CodedOutputStream.ComputeUInt32Size(
               ServerCheckTimeoutMs);
         }
         if (HasCompressFormat)
         {  size += 1 + pb::CodedOutputStream.ComputeEnumSize(
               (int)CompressFormat);
         }
         if (HasCompressLevel)
         {  size += 1 + pb::CodedOutputStream.ComputeUInt32Size(CompressLevel);
         }
         if (_unknownFields != null)
         {  size += _unknownFields.CalculateSize();
         }
         return size;
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public void MergeFrom(WebsocketEndPointConfig other)
      {  if (other == null)
         {  return;
         }
         if (other.HasRoleType)
         {  RoleType = other.RoleType;
         }
         if (other.HasServerIp)
         {  ServerIp = other.ServerIp;
         }
         if (other.HasServerPort)
         {  ServerPort = other.ServerPort;
         }
         if (other.HasRunThreadCnt)
         {  RunThreadCnt = other.RunThreadCnt;
         }
         if (other.HasSendThreadCnt)
         {  SendThreadCnt = other.SendThreadCnt;
         }
         if (other.HasServerClientTimeoutMs)
         {  ServerClientTimeoutMs = other.ServerClientTimeoutMs;
         }
         if (other.HasServerCheckTimeoutMs)
         {  ServerCheckTimeoutMs = other.ServerCheckTimeoutMs;
         }
         if (other.HasCompressFormat)
         {  CompressFormat = other.CompressFormat;
         }
         if (other.HasCompressLevel)
         {  CompressLevel = other.CompressLevel;
         }
         _unknownFields = pb::UnknownFieldSet.MergeFrom(
            _unknownFields, other._unknownFields);
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      public void MergeFrom(pb::CodedInputStream input)
      {  input.ReadRawMessage(this);
      }

      [DebuggerNonUserCode]
      [GeneratedCode("protoc", null)]
      void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input)
      {  uint tag;
         while ((tag = input.ReadTag()) != 0)
         {  switch (tag)
            {  default:
                  _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(
                     _unknownFields, ref input);
                  break;
               case 8:
                  RoleType = (RS_SOCKET_ROLE_TYPE)input.ReadEnum();
                  break;
               case 18:
                  ServerIp = input.ReadString();
                  break;
               case 24:
                  ServerPort = input.ReadUInt32();
                  break;
               case 32:
                  RunThreadCnt = input.ReadUInt32();
                  break;
               case 40:
                  SendThreadCnt = input.ReadUInt32();
                  break;
               case 48:
                  ServerClientTimeoutMs = input.ReadUInt32();
                  break;
               case 56:
                  ServerCheckTimeoutMs = input.ReadUInt32();
                  break;
               case 64:
                  CompressFormat =
                     (Cytetra.ProtoCompressMsgs
                        .RS_POST_DATA_COMPRESSION_FORMAT)input.ReadEnum();
                  break;
               case 72:
                  CompressLevel = input.ReadUInt32();
                  break;
            }
         }
      }
   }
}
