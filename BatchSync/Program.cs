/*
 * Starts the Windows Forms application and installs handlers for exceptions that escape the UI
 * thread and the rest of the process. Each handler writes the exception to a dated file and asks
 * the user whether to send a report. If the user agrees, it posts the exception, stack trace and
 * both logs as JSON. It then closes any open session connection held in the static SessionManager
 * field.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BatchSync.Session_Framework;
using System.Threading;
using System.IO;
using Newtonsoft.Json;
using System.Net;

namespace BatchSync
{
    static class Program
    {
        /// <summary>
        /// These three ids fill the path segments of the report URL built in dataCollection.
        /// </summary>
        private static Guid accountId = Guid.Empty;
        private static Guid projectId = Guid.Empty;
        private static Guid appId = Guid.Empty;

        //Used for gracefully closing the connection on unhandled exceptions
        public static SessionManager SessionManager = null;

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Handlers are attached before Application.Run so exceptions thrown while the form is
            // created or running reach them. SetUnhandledExceptionMode must run before any control
            // exists, and CatchException sends UI-thread exceptions to ThreadException.
            Application.ThreadException += Application_ThreadException;
            Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form1());
        }

        private static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            try
            {
                // A failure while writing the file is swallowed so the prompt and connection
                // cleanup still run.
                storeException(((Exception)e.ExceptionObject).ToString(), ((Exception)e.ExceptionObject).StackTrace);
            }
            catch (Exception) { }
            DialogResult result = MessageBox.Show("An error has occurred that requires further investigation. Do you wish to send the error log to Fernhill for analysis?", "Unhandled Exception", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (result == DialogResult.Yes)
            {
                dataCollection(((Exception)e.ExceptionObject).ToString(), ((Exception)e.ExceptionObject).StackTrace);
            }
            // Closing runs whether or not the report was sent, and the null check covers a crash
            // before a session was assigned.
            if (SessionManager != null && SessionManager.IsConnectionOpen)
            {
                SessionManager.closeConnection();
            }
        }
        /// <summary>
        /// Same steps as the domain handler, but for exceptions raised on the Windows Forms UI
        /// thread.
        /// </summary>
        private static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e)
        {
            try
            {
                storeException(e.Exception.ToString(), e.Exception.StackTrace);
            }
            catch (Exception) { }
            DialogResult result = MessageBox.Show("An error has occurred that requires further investigation. Do you wish to send the error log to Fernhill for analysis?", "Thread Exception", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
            if (result == DialogResult.Yes)
            {
                dataCollection(e.Exception.ToString(), e.Exception.StackTrace);
            }
            if (SessionManager != null && SessionManager.IsConnectionOpen)
            {
                SessionManager.closeConnection();
            }
        }

        static void storeException(string message, string stackTrace)
        {
            string appDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BatchSync");
            if (!Directory.Exists(appDataFolder))
            {
                Directory.CreateDirectory(appDataFolder);
            }
            string filename = Path.Combine(appDataFolder, DateTime.Now.ToString("yyyy-MM-dd") + "_exception.txt");
            // WriteAllText replaces the file, so only the latest exception of a given day is kept.
            File.WriteAllText(filename, message + "\r\n" + stackTrace);
        }
        static void dataCollection(string message, string stackTrace)
        {
            // Sends the error, the full run log and QBLog as one JSON body; a network error is
            // caught here, so it does not escape the handler.
            Uri baseUri = new Uri(string.Format("https://api.errors.example/message/{0}/{1}/{2}/error", accountId, projectId, appId));
            WebClient client = new WebClient();
            // The run log queue and QBLog are each serialized to a JSON string first, so they
            // travel as string values nested inside the outer JSON object.
            Dictionary<string, string> Columns = new Dictionary<string, string>()
            {
                { "key", "YOUR_API_KEY" },
                { "username", Properties.Settings.Default.Username },
                { "exception", message },
                { "stacktrace", stackTrace },
                { "runlog", JsonConvert.SerializeObject(Logging.RunLog) },
                { "qblog", JsonConvert.SerializeObject(Session_Framework.Logger.QBLog) }
            };
            client.Headers.Add("Content-Type", "application/json");
            try
            {
                client.UploadString(baseUri, "POST", JsonConvert.SerializeObject(Columns));
            }
            catch (WebException) { }
        }
    }
}
