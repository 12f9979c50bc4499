/*
 * Wraps Google.Protobuf's MergeFrom and ToByteArray in try/catch blocks that catch every
 * exception. Bad bytes, a wrong offset or length, or a null message all surface only as a false
 * result.
 */
using System;
using Google.Protobuf;

namespace Assets.GoogleProtoBuf.Utils
{
    /// <summary>
    /// Parse and serialize helpers that report failure as false instead of throwing.
    /// </summary>
    public static class ProtoUtils
    {
        public static bool MergeFrom(byte[] data, int offset, int length, IMessage message)
        {
            try
            {
                // MergeFrom adds to what message already holds, and repeated fields are appended,
                // so a reused message should be cleared first; a failed parse may leave it partly
                // filled.
                message.MergeFrom(data, offset, length);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool MergeFrom(ByteString data, IMessage message)
        {
            try
            {
                message.MergeFrom(data);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public static bool Serialize(IMessage message, out byte[] data)
        {
            try
            {
                data = message.ToByteArray();
                return true;
            }
            catch (Exception)
            {
                // The out parameter must be assigned on every path, so a failure yields null along
                // with false.
                data = null;
                return false;
            }
        }
    }
}
