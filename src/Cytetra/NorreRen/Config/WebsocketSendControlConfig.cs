/*
 * Defines a protobuf message that carries a message type string and three groups of send-control
 * settings: two loss groups, each with an enable flag, a buffer size and a gap size, and a clear
 * group with an enable flag and a buffer size. The string's presence is tracked by null, and each
 * of the eight scalar fields has its own bit in _hasBits0; a getter returns the field's declared
 * default while its field is unset. InternalWriteTo and CalculateSize both visit only present
 * fields, in field-number order, so the two must stay in step. InternalMergeFrom reads fields by
 * wire tag and keeps unrecognized tags in _unknownFields so they are written back out.
 * MergeFrom(other) copies only the fields that other has set.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Cytetra.NorreRen.Config {

  #region Messages
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute]
  [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
  public sealed class WebsocketSendControlConfig : pb::IMessage<WebsocketSendControlConfig>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Shared parser whose factory builds an empty instance; every parse through Parser starts from
    /// all fields unset and then merges the input into that instance.
    /// </summary>
    private static readonly pb::MessageParser<WebsocketSendControlConfig> _parser = new pb::MessageParser<WebsocketSendControlConfig>(() => new WebsocketSendControlConfig());
    /// <summary>
    /// Stays null until an unrecognized tag is parsed or merged in; Equals, GetHashCode,
    /// InternalWriteTo and CalculateSize all handle the null case.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;
    /// <summary>
    /// Presence bits for the scalar fields: 1 EnableLoss, 2 LossBufferSize, 4 LossGapSize, 8
    /// EnableLoss2, 16 LossBufferSize2, 32 LossGapSize2, 64 EnableClear, 128 ClearBufferSize;
    /// message_type is tracked by null instead.
    /// </summary>
    private int _hasBits0;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pb::MessageParser<WebsocketSendControlConfig> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      // Ties this class to index 5 of the message types in the ConfigReflection file descriptor,
      // which reflection and JSON formatting use for field names and numbers.
      get { return global::Cytetra.NorreRen.Config.ConfigReflection.Descriptor.MessageTypes[5]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public WebsocketSendControlConfig() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public WebsocketSendControlConfig(WebsocketSendControlConfig other) : this() {
      // Copying the presence bits along with the backing values keeps the copy's Has* answers
      // identical to the source, including for fields that read as defaults.
      _hasBits0 = other._hasBits0;
      messageType_ = other.messageType_;
      enableLoss_ = other.enableLoss_;
      lossBufferSize_ = other.lossBufferSize_;
      lossGapSize_ = other.lossGapSize_;
      enableLoss2_ = other.enableLoss2_;
      lossBufferSize2_ = other.lossBufferSize2_;
      lossGapSize2_ = other.lossGapSize2_;
      enableClear_ = other.enableClear_;
      clearBufferSize_ = other.clearBufferSize_;
      // The unknown fields are cloned rather than shared, so later merges into either message
      // leave the other's unknown fields untouched.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public WebsocketSendControlConfig Clone() {
      return new WebsocketSendControlConfig(this);
    }

    /// <summary>Field number for the "message_type" field.</summary>
    public const int MessageTypeFieldNumber = 1;
    /// <summary>
    /// Empty string returned by MessageType while no value is set.
    /// </summary>
    private static readonly string MessageTypeDefaultValue = "";

    private string messageType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public string MessageType {
      // Callers never get null here; use HasMessageType to tell an unset field from one explicitly
      // set to the empty string.
      get { return messageType_ ?? MessageTypeDefaultValue; }
      set {
        // Null is rejected with an ArgumentNullException; unsetting the field is done only through
        // ClearMessageType.
        messageType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>Gets whether the "message_type" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool HasMessageType {
      get { return messageType_ != null; }
    }
    /// <summary>Clears the value of the "message_type" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearMessageType() {
      messageType_ = null;
    }

    /// <summary>Field number for the "enable_loss" field.</summary>
    public const int EnableLossFieldNumber = 2;
    /// <summary>
    /// While unset, EnableLoss reads as true, not as the bool default of false.
    /// </summary>
    private static readonly bool EnableLossDefaultValue = true;

    private bool enableLoss_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool EnableLoss {
      // On a fresh instance _hasBits0 is 0 and 0 & 1 is 0, so this returns true even though
      // enableLoss_ holds false.
      get { if ((_hasBits0 & 1) != 0) { return enableLoss_; } else { return EnableLossDefaultValue; } }
      set {
        // Setting any value, including the default, marks the field present, so it is written when
        // serialized.
        _hasBits0 |= 1;
        enableLoss_ = value;
      }
    }
    /// <summary>Gets whether the "enable_loss" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool HasEnableLoss {
      get { return (_hasBits0 & 1) != 0; }
    }
    /// <summary>Clears the value of the "enable_loss" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearEnableLoss() {
      // Only the presence bit is dropped; enableLoss_ keeps its old value, but the getter ignores
      // it until the next set.
      _hasBits0 &= ~1;
    }

    /// <summary>Field number for the "loss_buffer_size" field.</summary>
    public const int LossBufferSizeFieldNumber = 3;
    /// <summary>
    /// Value read from LossBufferSize while bit 2 is clear.
    /// </summary>
    private static readonly uint LossBufferSizeDefaultValue = 10;

    private uint lossBufferSize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public uint LossBufferSize {
      // Setting LossBufferSize to 0 sets bit 2, after which this returns 0 rather than the default
      // 10.
      get { if ((_hasBits0 & 2) != 0) { return lossBufferSize_; } else { return LossBufferSizeDefaultValue; } }
      set {
        _hasBits0 |= 2;
        lossBufferSize_ = value;
      }
    }
    /// <summary>Gets whether the "loss_buffer_size" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool HasLossBufferSize {
      get { return (_hasBits0 & 2) != 0; }
    }
    /// <summary>Clears the value of the "loss_buffer_size" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearLossBufferSize() {
      _hasBits0 &= ~2;
    }

    /// <summary>Field number for the "loss_gap_size" field.</summary>
    public const int LossGapSizeFieldNumber = 4;
    /// <summary>
    /// Value read from LossGapSize while bit 4 is clear.
    /// </summary>
    private static readonly uint LossGapSizeDefaultValue = 2;

    private uint lossGapSize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public uint LossGapSize {
      get { if ((_hasBits0 & 4) != 0) { return lossGapSize_; } else { return LossGapSizeDefaultValue; } }
      set {
        _hasBits0 |= 4;
        lossGapSize_ = value;
      }
    }
    /// <summary>Gets whether the "loss_gap_size" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool HasLossGapSize {
      get { return (_hasBits0 & 4) != 0; }
    }
    /// <summary>Clears the value of the "loss_gap_size" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearLossGapSize() {
      _hasBits0 &= ~4;
    }

    /// <summary>Field number for the "enable_loss2" field.</summary>
    public const int EnableLoss2FieldNumber = 5;
    /// <summary>
    /// Like EnableLoss, the second loss flag reads as true while unset.
    /// </summary>
    private static readonly bool EnableLoss2DefaultValue = true;

    private bool enableLoss2_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool EnableLoss2 {
      get { if ((_hasBits0 & 8) != 0) { return enableLoss2_; } else { return EnableLoss2DefaultValue; } }
      set {
        _hasBits0 |= 8;
        enableLoss2_ = value;
      }
    }
    /// <summary>Gets whether the "enable_loss2" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool HasEnableLoss2 {
      get { return (_hasBits0 & 8) != 0; }
    }
    /// <summary>Clears the value of the "enable_loss2" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearEnableLoss2() {
      _hasBits0 &= ~8;
    }

    /// <summary>Field number for the "loss_buffer_size2" field.</summary>
    public const int LossBufferSize2FieldNumber = 6;
    /// <summary>
    /// Value read from LossBufferSize2 while bit 16 is clear.
    /// </summary>
    private static readonly uint LossBufferSize2DefaultValue = 15;

    private uint lossBufferSize2_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public uint LossBufferSize2 {
      get { if ((_hasBits0 & 16) != 0) { return lossBufferSize2_; } else { return LossBufferSize2DefaultValue; } }
      set {
        _hasBits0 |= 16;
        lossBufferSize2_ = value;
      }
    }
    /// <summary>Gets whether the "loss_buffer_size2" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool HasLossBufferSize2 {
      get { return (_hasBits0 & 16) != 0; }
    }
    /// <summary>Clears the value of the "loss_buffer_size2" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearLossBufferSize2() {
      _hasBits0 &= ~16;
    }

    /// <summary>Field number for the "loss_gap_size2" field.</summary>
    public const int LossGapSize2FieldNumber = 7;
    /// <summary>
    /// Value read from LossGapSize2 while bit 32 is clear.
    /// </summary>
    private static readonly uint LossGapSize2DefaultValue = 3;

    private uint lossGapSize2_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public uint LossGapSize2 {
      get { if ((_hasBits0 & 32) != 0) { return lossGapSize2_; } else { return LossGapSize2DefaultValue; } }
      set {
        _hasBits0 |= 32;
        lossGapSize2_ = value;
      }
    }
    /// <summary>Gets whether the "loss_gap_size2" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool HasLossGapSize2 {
      get { return (_hasBits0 & 32) != 0; }
    }
    /// <summary>Clears the value of the "loss_gap_size2" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearLossGapSize2() {
      _hasBits0 &= ~32;
    }

    /// <summary>Field number for the "enable_clear" field.</summary>
    public const int EnableClearFieldNumber = 8;
    /// <summary>
    /// The clear flag also reads as true while unset.
    /// </summary>
    private static readonly bool EnableClearDefaultValue = true;

    private bool enableClear_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool EnableClear {
      get { if ((_hasBits0 & 64) != 0) { return enableClear_; } else { return EnableClearDefaultValue; } }
      set {
        _hasBits0 |= 64;
        enableClear_ = value;
      }
    }
    /// <summary>Gets whether the "enable_clear" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool HasEnableClear {
      get { return (_hasBits0 & 64) != 0; }
    }
    /// <summary>Clears the value of the "enable_clear" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearEnableClear() {
      _hasBits0 &= ~64;
    }

    /// <summary>Field number for the "clear_buffer_size" field.</summary>
    public const int ClearBufferSizeFieldNumber = 9;
    /// <summary>
    /// Value read from ClearBufferSize while bit 128 is clear.
    /// </summary>
    private static readonly uint ClearBufferSizeDefaultValue = 20;

    private uint clearBufferSize_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public uint ClearBufferSize {
      // Bit 128 is the highest presence bit in use, so all eight scalar flags fit in the low byte
      // of _hasBits0.
      get { if ((_hasBits0 & 128) != 0) { return clearBufferSize_; } else { return ClearBufferSizeDefaultValue; } }
      set {
        _hasBits0 |= 128;
        clearBufferSize_ = value;
      }
    }
    /// <summary>Gets whether the "clear_buffer_size" field is set</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool HasClearBufferSize {
      get { return (_hasBits0 & 128) != 0; }
    }
    /// <summary>Clears the value of the "clear_buffer_size" field</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void ClearClearBufferSize() {
      _hasBits0 &= ~128;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override bool Equals(object other) {
      // An object of any other type becomes null through the as cast and therefore compares
      // unequal.
      return Equals(other as WebsocketSendControlConfig);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public bool Equals(WebsocketSendControlConfig other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Comparison goes through the getters, so an unset field equals one explicitly set to its
      // default; for example, unset EnableLoss equals EnableLoss = true. Strings compare by value.
      if (MessageType != other.MessageType) return false;
      if (EnableLoss != other.EnableLoss) return false;
      if (LossBufferSize != other.LossBufferSize) return false;
      if (LossGapSize != other.LossGapSize) return false;
      if (EnableLoss2 != other.EnableLoss2) return false;
      if (LossBufferSize2 != other.LossBufferSize2) return false;
      if (LossGapSize2 != other.LossGapSize2) return false;
      if (EnableClear != other.EnableClear) return false;
      if (ClearBufferSize != other.ClearBufferSize) return false;
      // The static object.Equals returns true when both unknown field sets are null and false when
      // only one is.
      return Equals(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override int GetHashCode() {
      // Only fields whose presence is set are mixed into the hash, each by XOR, starting from 1.
      int hash = 1;
      if (HasMessageType) hash ^= MessageType.GetHashCode();
      if (HasEnableLoss) hash ^= EnableLoss.GetHashCode();
      if (HasLossBufferSize) hash ^= LossBufferSize.GetHashCode();
      if (HasLossGapSize) hash ^= LossGapSize.GetHashCode();
      if (HasEnableLoss2) hash ^= EnableLoss2.GetHashCode();
      if (HasLossBufferSize2) hash ^= LossBufferSize2.GetHashCode();
      if (HasLossGapSize2) hash ^= LossGapSize2.GetHashCode();
      if (HasEnableClear) hash ^= EnableClear.GetHashCode();
      if (HasClearBufferSize) hash ^= ClearBufferSize.GetHashCode();
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public override string ToString() {
      // Returns the message formatted as JSON for diagnostic use.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      // Hands the stream to the library, which calls InternalWriteTo below through the
      // IBufferMessage interface.
      output.WriteRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      if (HasMessageType) {
        // Each tag is the field number shifted left by 3 plus the wire type: 10 is field 1 with
        // type 2 (length-delimited), and 16 is field 2 with type 0 (varint).
        output.WriteRawTag(10);
        output.WriteString(MessageType);
      }
      if (HasEnableLoss) {
        // The remaining tags follow the same rule, for example 72 = 9 << 3 | 0 for
        // clear_buffer_size.
        output.WriteRawTag(16);
        output.WriteBool(EnableLoss);
      }
      if (HasLossBufferSize) {
        output.WriteRawTag(24);
        output.WriteUInt32(LossBufferSize);
      }
      if (HasLossGapSize) {
        output.WriteRawTag(32);
        output.WriteUInt32(LossGapSize);
      }
      if (HasEnableLoss2) {
        output.WriteRawTag(40);
        output.WriteBool(EnableLoss2);
      }
      if (HasLossBufferSize2) {
        output.WriteRawTag(48);
        output.WriteUInt32(LossBufferSize2);
      }
      if (HasLossGapSize2) {
        output.WriteRawTag(56);
        output.WriteUInt32(LossGapSize2);
      }
      if (HasEnableClear) {
        output.WriteRawTag(64);
        output.WriteBool(EnableClear);
      }
      if (HasClearBufferSize) {
        output.WriteRawTag(72);
        output.WriteUInt32(ClearBufferSize);
      }
      if (_unknownFields != null) {
        // Unknown fields are written after all known fields, so they survive a parse-and-write
        // round trip.
        _unknownFields.WriteTo(ref output);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public int CalculateSize() {
      int size = 0;
      if (HasMessageType) {
        // Each tag takes 1 byte because field numbers 1 to 9 encode in one varint byte;
        // ComputeStringSize includes the length prefix, so "ab" costs 1 + 1 + 2 = 4 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(MessageType);
      }
      if (HasEnableLoss) {
        // A bool is always a one-byte varint, so a present flag costs a fixed 2 bytes.
        size += 1 + 1;
      }
      if (HasLossBufferSize) {
        // Varint size depends on the value: 10 needs 1 byte (2 in total), while 300 needs 2 bytes
        // (3 in total).
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(LossBufferSize);
      }
      if (HasLossGapSize) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(LossGapSize);
      }
      if (HasEnableLoss2) {
        size += 1 + 1;
      }
      if (HasLossBufferSize2) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(LossBufferSize2);
      }
      if (HasLossGapSize2) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(LossGapSize2);
      }
      if (HasEnableClear) {
        size += 1 + 1;
      }
      if (HasClearBufferSize) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ClearBufferSize);
      }
      if (_unknownFields != null) {
        // The unknown fields report their own encoded size, which matches what WriteTo emits for
        // them.
        size += _unknownFields.CalculateSize();
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(WebsocketSendControlConfig other) {
      // Merging from null leaves this message unchanged.
      if (other == null) {
        return;
      }
      if (other.HasMessageType) {
        // Assigning through the setters sets this message's presence bits, so merged fields become
        // present even when they hold their default values.
        MessageType = other.MessageType;
      }
      if (other.HasEnableLoss) {
        EnableLoss = other.EnableLoss;
      }
      if (other.HasLossBufferSize) {
        LossBufferSize = other.LossBufferSize;
      }
      if (other.HasLossGapSize) {
        LossGapSize = other.LossGapSize;
      }
      if (other.HasEnableLoss2) {
        EnableLoss2 = other.EnableLoss2;
      }
      if (other.HasLossBufferSize2) {
        LossBufferSize2 = other.LossBufferSize2;
      }
      if (other.HasLossGapSize2) {
        LossGapSize2 = other.LossGapSize2;
      }
      if (other.HasEnableClear) {
        EnableClear = other.EnableClear;
      }
      if (other.HasClearBufferSize) {
        ClearBufferSize = other.ClearBufferSize;
      }
      // The other message's unknown fields are added to this message's set, which is created if it
      // is still null.
      _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
      // Hands the stream to the library, which calls InternalMergeFrom below.
      input.ReadRawMessage(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; fields are read until the
      // input runs out.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed below goes into the unknown fields. This includes a known field
            // number arriving with another wire type: for example, tag 26 (field 3 as
            // length-delimited) is stored there instead of being read into LossBufferSize.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          case 10: {
            // A repeated occurrence of a field overwrites the earlier value, so the last one read
            // wins.
            MessageType = input.ReadString();
            break;
          }
          case 16: {
            // ReadBool treats any nonzero varint as true.
            EnableLoss = input.ReadBool();
            break;
          }
          case 24: {
            // Reads a varint into a 32-bit unsigned value, and the setter marks bit 2 present.
            LossBufferSize = input.ReadUInt32();
            break;
          }
          case 32: {
            LossGapSize = input.ReadUInt32();
            break;
          }
          case 40: {
            EnableLoss2 = input.ReadBool();
            break;
          }
          case 48: {
            LossBufferSize2 = input.ReadUInt32();
            break;
          }
          case 56: {
            LossGapSize2 = input.ReadUInt32();
            break;
          }
          case 64: {
            EnableClear = input.ReadBool();
            break;
          }
          case 72: {
            // Reading through the setter sets bit 128, so HasClearBufferSize is true after parsing
            // even if the value read is the default 20.
            ClearBufferSize = input.ReadUInt32();
            break;
          }
        }
      }
    }
  }
  #endregion
}

#endregion
