using System;
using System.IO;
using System.Net.Sockets;
using BatchComms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BatchSync.Tests
{
    /// <summary>
    /// Starts the portal stand-in (one that already runs on 443 serves the same data), keeps the
    /// program's files in a folder of the tests' own and writes the LOCAL service's file.
    /// </summary>
    public static class StandIns
    {
        public const string Email = "shop@riversidebooks.example";
        public const string Password = "books123";
        public const string Header = "BSL_SAN,BSL_GLN,BSL_NAME,PUB_SAN,PUB_GLN,PUB_NAME,DEL_SAN,DEL_GLN,DATE,TRANS_NO,TYPE,DUE,CURRENCY,VALUE,VAT,VALUE_OS,VAT_OS,STATUS,NEW_STATUS,INVOICE_NO";

        static StandIns()
        {
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Path.GetTempPath(), "batchsync-tests"));
            File.WriteAllText("batch_test.csv", "HEADER,5012345000017,Riverside Books,2026-11-30\n" + Header + "\n"
                + "1234567,'5012345000017',Riverside Books,0011112,'5010000000011',PENGUIN RANDOM HOUSE,1234567,'5012345000017',2026-11-20,'T1001',INVOICE,2026-12-20,GBP,25.00,0.00,,0.00,O,,'INV1001'\n"
                + "FOOTER\n");
            try
            {
                Servers.Program.Start();
            }
            catch (SocketException) { }
        }

        public static string Day(int daysAgo)
        {
            return DateTime.Today.AddDays(-daysAgo).ToString("yyyy-MM-dd");
        }

        public static Comms Service()
        {
            BatchService service = Handshake.Login(Email, Password, BatchSites.GetSites().sites[0])[0];
            return Handshake.GetService(Email, Password, service);
        }

        /// <summary>
        /// Removes what the program and the QuickBooks stand-in keep between runs.
        /// </summary>
        public static void Fresh()
        {
            string folder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            foreach (string kept in new[] { "BatchSync", "QBStandIn" })
            {
                if (Directory.Exists(Path.Combine(folder, kept)))
                {
                    Directory.Delete(Path.Combine(folder, kept), true);
                }
            }
        }
    }
}
