namespace Assets.Scrips.Modules.RsNet.Hmi.Data
{
    /// <summary>
    /// One received UDP datagram; the buffer holds the largest datagram.
    /// </summary>
    public class NetData
    {
        public readonly byte[] data = new byte[65536];
        public int length;
    }
}
