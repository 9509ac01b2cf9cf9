/*
 * Forwards info and error messages to a single NLog logger named "WelveRa", and NLog's
 * configuration decides where they are written.
 */
using NLog;

namespace WelveRa.Utils
{
    /// <summary>
    /// 日志，写入程序目录下的日志文件（见NLog.config）
    /// </summary>
    public static class NLogHelper
    {
        private static readonly Logger Logger = LogManager.GetLogger("WelveRa");

        public static void Info(string message)
        {
            Logger.Info(message);
        }

        public static void Error(string message)
        {
            Logger.Error(message);
        }
    }
}
