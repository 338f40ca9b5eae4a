using System;
using System.Collections.Concurrent;

namespace BatchSync.Session_Framework
{
    /// <summary>
    /// The QuickBooks requests and responses of this run, as far as LogLevel asks, for error reports.
    /// </summary>
    public static class Logger
    {
        public static ENLogLevel LogLevel = ENLogLevel.VERBOSE;

        public static ConcurrentQueue<string> QBLog = new ConcurrentQueue<string>();

        public static void Log(ENLogLevel level, string text)
        {
            if (level <= LogLevel)
            {
                QBLog.Enqueue(DateTime.Now.ToString("HH:mm:ss") + ": " + text);
            }
        }
    }
}
