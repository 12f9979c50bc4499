using System.IO;
using global::NLog.Config;
using global::NLog.Targets;
using LogLevel = global::NLog.LogLevel;

namespace Assets.Libs.NLog
{
    public static class NLogManager
    {
        /// <summary>
        /// Logs to one file a day in logDir, and to the console only if enableConsole is set.
        /// </summary>
        public static void SetupNLog(string logDir, bool enableConsole)
        {
            var config = new LoggingConfiguration();
            config.AddRule(LogLevel.Debug, LogLevel.Fatal, new FileTarget("file")
            {
                FileName = Path.Combine(logDir, "${shortdate}.log"),
                Layout = "${longdate} ${level:uppercase=true} ${message} ${exception:format=tostring}"
            });
            if (enableConsole)
            {
                config.AddRule(LogLevel.Debug, LogLevel.Fatal, new ConsoleTarget("console"));
            }

            global::NLog.LogManager.Configuration = config;
        }
    }
}
