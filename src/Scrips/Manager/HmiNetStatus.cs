/*
 * Connection states for the Hmi network status, numbered 0 to 2.
 */
namespace Assets.Scrips.Manager
{
    public enum HmiNetStatus
    {
        NotConnected,
        DisConnect,
        Connected
    }
}
