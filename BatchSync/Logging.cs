/*
 * Records timestamped messages twice: into an in-memory queue that other code can read whole, and
 * appended to a debug file under the local application data folder.
 */
using System;
using System.Collections.Concurrent;
using System.IO;


namespace BatchSync
{
    public static class Logging
    {
        static string _logFile
        {
            get
            {
                string appDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BatchSync");

                if (!Directory.Exists(appDataFolder))
                {
                    Directory.CreateDirectory(appDataFolder);
                }

                // The name is rebuilt from the current date on each access, so messages start a
                // new file when the day changes.
                return Path.Combine(appDataFolder, DateTime.Now.ToString("yyyy-MM-dd") + "_debug.txt");
            }
        }

        public static ConcurrentQueue<string> RunLog = new ConcurrentQueue<string>();

        public static void LogOut(string textOut)
        {
            RunLog.Enqueue(DateTime.Now.ToString("HH:mm:ss") + ": " + textOut);
            textOut = DateTime.Now.ToString("HH:mm:ss") + ": " + textOut;
            File.AppendAllText(_logFile, textOut + "\r\n");
        }
    }
}
