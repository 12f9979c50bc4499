using System;

namespace Assets.Scrips.Modules.RsNet.Hmi.Data
{
    /// <summary>
    /// One message being reassembled from its UDP fragments.
    /// </summary>
    public class FrameData
    {
        public byte[] data = new byte[0];
        public uint msgTotalLen;
        public int tick;
        private uint _receivedLen;

        public void Init(Header header)
        {
            msgTotalLen = header.msgTotalLen;
            if (data.Length < msgTotalLen)
            {
                data = new byte[msgTotalLen];
            }

            _receivedLen = 0;
            tick = Environment.TickCount;
        }

        /// <summary>
        /// Copies the fragment that follows the 16-byte header into place.
        /// </summary>
        public void SetData(Header header, byte[] datagram, out bool complete)
        {
            Array.Copy(datagram, 16, data, header.fragmentOffset, header.fragmentLength);
            _receivedLen += header.fragmentLength;
            complete = _receivedLen >= msgTotalLen;
        }
    }
}
