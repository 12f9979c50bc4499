using System.Runtime.InteropServices;

namespace Assets.Scrips.Modules.RsNet.Hmi.Data
{
    /// <summary>
    /// The 16-byte little-endian header in front of every UDP fragment.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Header
    {
        public uint msgFrameId;
        public uint msgTotalLen;
        public uint fragmentOffset;
        public uint fragmentLength;
    }
}
