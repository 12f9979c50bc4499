/*
 * Sends error messages to the NLog logger named App, whose output follows NLogManager.SetupNLog's
 * configuration.
 */
namespace Assets.Libs.NLog
{
    public static class Log
    {
        private static readonly global::NLog.Logger Logger = global::NLog.LogManager.GetLogger("App");

        public static void Error(string message)
        {
            Logger.Error(message);
        }
    }
}
