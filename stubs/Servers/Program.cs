// Stand-in for the book-trade clearing portal and the error collection service, which can't be had
// here: an HttpListener over HTTPS on port 443 that answers the routes BatchComms and
// Program.dataCollection call, computed from the request and the files in data/.
// Run setup.sh first (certificate, trust, host names).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using BatchComms;
using CsvHelper;
using Newtonsoft.Json;

namespace Servers
{
    /// <summary>
    /// Loads users from data/users.json and transactions and invoice lines from CSV files in data/,
    /// then serves HTTPS requests one at a time on a background thread. The login routes
    /// /batchone/sites and /batchone/service check the email and password and an HMAC-SHA512
    /// signature, keyed with Handshake.ApiKey, over "email-password-ts", and refuse a ts already
    /// past. On success they set a random-token cookie kept in one of two in-memory dictionaries,
    /// and they are tested before the general /batchone/ prefix, so they need no session. Other
    /// /batchone/ and /batch/ routes find the service by that cookie and build CSV from the
    /// transactions with its GLN, giving dates as days before today. Error posts under /message/
    /// are saved as timestamped files in errors/. An UnauthorizedAccessException gives status 401;
    /// any other failure, an unknown route among them, gives 500.
    /// </summary>
    public class User
    {
        public string email;
        public string password;
        public string privilege;
        public List<Service> services;
    }

    public class Service
    {
        public string service;
        public string site_name;
        public string gln;
        public string san;
    }

    public class Transaction
    {
        public string gln { get; set; }
        public string pub_san { get; set; }
        public string pub_ean { get; set; }
        public string pub_name { get; set; }
        public string trans_no { get; set; }
        public string invoice_no { get; set; }
        public string type { get; set; }
        public int days_ago { get; set; }
        public string status { get; set; }
        public decimal value { get; set; }
        public int? pay_run_days_ago { get; set; }
    }

    public class Line
    {
        public string trans_no { get; set; }
        public string isbn { get; set; }
        public string title { get; set; }
        public int qty { get; set; }
        public decimal unit_price { get; set; }
        public decimal discount { get; set; }
        public string vat_code { get; set; }

        public decimal UnitPriceAfterDiscount
        {
            get { return Math.Round(unit_price * (100 - discount) / 100, 2); }
        }
    }

    public static class Program
    {
        static string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
        static List<User> Users;
        static List<Transaction> Transactions;
        static List<Line> Lines;
        static Dictionary<string, User> LaravelSessions = new Dictionary<string, User>();
        static Dictionary<string, Service> PortalSessions = new Dictionary<string, Service>();

        static void Main()
        {
            Start().Join();
        }

        public static Thread Start()
        {
            Users = JsonConvert.DeserializeObject<List<User>>(File.ReadAllText(Path.Combine(DataFolder, "users.json")));
            Transactions = Read<Transaction>("transactions.csv");
            Lines = Read<Line>("lines.csv");

            var listener = new HttpListener();
            listener.Prefixes.Add("https://*:443/");
            listener.Start();
            var thread = new Thread(() =>
            {
                while (true)
                {
                    HttpListenerContext context = listener.GetContext();
                    try
                    {
                        byte[] answer = Encoding.UTF8.GetBytes(Answer(context.Request, context.Response));
                        context.Response.OutputStream.Write(answer, 0, answer.Length);
                    }
                    catch (Exception ex)
                    {
                        context.Response.StatusCode = ex is UnauthorizedAccessException ? 401 : 500;
                        Console.WriteLine(context.Request.Url + ": " + ex.Message);
                    }
                    context.Response.Close();
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }

        static List<T> Read<T>(string file)
        {
            using (var csv = new CsvReader(new StringReader(File.ReadAllText(Path.Combine(DataFolder, file)))))
            {
                return csv.GetRecords<T>().ToList();
            }
        }

        static string Answer(HttpListenerRequest request, HttpListenerResponse response)
        {
            string path = request.Url.AbsolutePath;
            NameValueCollection query = request.QueryString;
            string body = new StreamReader(request.InputStream).ReadToEnd();

            if (path == "/bmsites.json")
            {
                return File.ReadAllText(Path.Combine(DataFolder, "bmsites.json"));
            }
            if (path.StartsWith("/message/") && path.EndsWith("/error"))
            {
                string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errors");
                Directory.CreateDirectory(folder);
                File.WriteAllText(Path.Combine(folder, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + ".json"), body);
                return "{}";
            }
            if (path == "/batchone/sites")
            {
                User user = SignedUser(HttpUtility.ParseQueryString(body));
                string token = Guid.NewGuid().ToString("N");
                LaravelSessions[token] = user;
                response.AppendHeader("Set-Cookie", "laravel_session=" + token + "; path=/");
                return JsonConvert.SerializeObject(user.services.Select(s => new
                {
                    s.service,
                    s.site_name,
                    s.gln,
                    url = "https://" + request.Url.Host + "/batchone/service?email=EMAIL&ts=TS&signature=SIGNATURE&app=BM&password=PASSWORD&gln=" + s.gln
                }));
            }
            if (path == "/batchone/service")
            {
                Service service = SignedUser(query).services.Single(s => s.gln == query["gln"]);
                string token = Guid.NewGuid().ToString("N");
                PortalSessions[token] = service;
                response.AppendHeader("Set-Cookie", "BATCHSESSION=" + token + "; path=/");
                return "OK";
            }
            if (path.StartsWith("/batchone/"))
            {
                Service service = Session(LaravelSessions, request, "laravel_session").services.Single(s => s.gln == query["gln"]);
                List<Transaction> mine = Transactions.Where(t => t.gln == service.gln).ToList();
                if (path == "/batchone/bsync_get_remit_dates")
                {
                    return string.Join("\n", PayRuns(mine).Take(int.Parse(query["count"])));
                }
                if (path == "/batchone/bsync_get_remit")
                {
                    var rows = PaidIn(mine, query["pub_pay_run"]);
                    return "TYPE,DATE,PUB_SAN,PUB_GLN,BSL_SAN,BSL_GLN,PUB_NAME,BSL_NAME,TRANS_NO,CURRENCY,PAY_DATE,PAY_REF,VALUE,VAT,VALUE_OS,VAT_OS,S1,S2,S3,DEL_SAN,DEL_GLN,S4,INVOICE_NO\n"
                        + string.Concat(rows.Select(t => RemittanceRow(service, t)));
                }
            }
            else if (path.StartsWith("/batch/"))
            {
                Service service = Session(PortalSessions, request, "BATCHSESSION");
                List<Transaction> mine = Transactions.Where(t => t.gln == service.gln).ToList();
                switch (path)
                {
                    case "/batch/bchmobile.GetUserPrivilege":
                        return Users.First(u => u.services.Contains(service)).privilege;
                    case "/batch/bchstatement_all.csv":
                        var rows = mine.Where(t => t.days_ago <= int.Parse(query["p_days_lookback"])
                            && (query["p_open_status"] == null || t.status == query["p_open_status"]));
                        return "STATEMENT," + service.gln + "," + Day(0) + "\n" + StatementHeader
                            + string.Concat(rows.Select(t => StatementRow(service, t))) + "FOOTER\n";
                    case "/batch/bchremittance.csv2":
                        string latest = PayRuns(mine).First();
                        var paid = PaidIn(mine, latest);
                        return "HEADER," + service.gln + "," + service.site_name + "," + latest + "\n" + StatementHeader
                            + string.Concat(paid.Select(t => StatementRow(service, t))) + "FOOTER\n";
                    case "/batch/bchtrans2.process_invoice_search":
                        return "DELIVERED_TO,BARCODE,INVOICE_NO,ORDER_NO,CUSTOMER_REF,DEL_NOTE,SUPPLIER,CURRENCY,DATE,ORIGINAL,OUTSTANDING,DUE,TRANS_NO\n"
                            + string.Concat(mine.Where(t => t.invoice_no == query["p_del_note_order_ref"] && t.type == "INVOICE").Select(t => string.Join(",",
                                service.gln, "", t.invoice_no, "PO" + t.trans_no, "", "", t.pub_name, "GBP", Day(t.days_ago),
                                Money(t.value), Money(Outstanding(t)), Day(t.days_ago - 30), t.trans_no) + "\n"));
                    case "/batch/bchtrans2.show_invoice_lines":
                        Transaction invoice = mine.Single(t => t.trans_no == query["p_trans_no"]);
                        List<Line> lines = Lines.Where(l => l.trans_no == invoice.trans_no).ToList();
                        decimal total = lines.Sum(l => l.UnitPriceAfterDiscount * l.qty);
                        return "SUPPLIER_GLN,INVOICE_NO,ORDER_NO,DATE,TOTAL,ISBN,TITLE,QTY,LINE_VALUE,UNIT_PRICE,VAT_CODE,PUB_PRICE,NET_PRICE,DISCOUNT\n"
                            + string.Concat(lines.Select(l => string.Join(",", invoice.pub_ean, invoice.invoice_no, "PO" + invoice.trans_no,
                                Day(invoice.days_ago), Money(total), l.isbn, "\"" + l.title + "\"", l.qty, Money(l.UnitPriceAfterDiscount * l.qty),
                                Money(l.unit_price), l.vat_code, Money(l.unit_price), Money(l.UnitPriceAfterDiscount), l.discount) + "\n"));
                }
            }
            throw new FileNotFoundException("No route for " + path);
        }

        /// <summary>
        /// The user whose password and signature (as Handshake.ProcessUrl makes it) are given, with a
        /// time stamp that is not past; else refused.
        /// </summary>
        static User SignedUser(NameValueCollection form)
        {
            string email = form["email"], password = form["password"], ts = form["ts"];
            User user = Users.FirstOrDefault(u => u.email == email && u.password == password);
            using (var hmac = new HMACSHA512(Encoding.UTF8.GetBytes(Handshake.ApiKey)))
            {
                string signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(email + "-" + password + "-" + ts)));
                if (user == null || form["signature"] != signature || long.Parse(ts) < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
                {
                    throw new UnauthorizedAccessException("Wrong email, password or signature");
                }
            }
            return user;
        }

        static T Session<T>(Dictionary<string, T> sessions, HttpListenerRequest request, string cookie)
        {
            foreach (string part in (request.Headers["Cookie"] ?? "").Split(';'))
            {
                string[] pair = part.Trim().Split('=');
                if (pair[0] == cookie && sessions.ContainsKey(pair[1]))
                {
                    return sessions[pair[1]];
                }
            }
            throw new UnauthorizedAccessException("No session");
        }

        static IEnumerable<string> PayRuns(List<Transaction> transactions)
        {
            return transactions.Where(t => t.pay_run_days_ago.HasValue).OrderBy(t => t.pay_run_days_ago)
                .Select(t => Day(t.pay_run_days_ago.Value)).Distinct();
        }

        static IEnumerable<Transaction> PaidIn(List<Transaction> transactions, string payRun)
        {
            return transactions.Where(t => t.pay_run_days_ago.HasValue && Day(t.pay_run_days_ago.Value) == payRun);
        }

        const string StatementHeader = "BSL_SAN,BSL_GLN,BSL_NAME,PUB_SAN,PUB_GLN,PUB_NAME,DEL_SAN,DEL_GLN,DATE,TRANS_NO,TYPE,DUE,CURRENCY,VALUE,VAT,VALUE_OS,VAT_OS,STATUS,NEW_STATUS,INVOICE_NO\n";

        static string StatementRow(Service s, Transaction t)
        {
            return string.Join(",", s.san, "'" + s.gln + "'", s.site_name, t.pub_san, "'" + t.pub_ean + "'", t.pub_name, s.san,
                "'" + s.gln + "'", Day(t.days_ago), "'" + t.trans_no + "'", t.type, Day(t.days_ago - 30), "GBP", Money(t.value),
                "0.00", Money(Outstanding(t)), "0.00", t.status, "", "'" + t.invoice_no + "'") + "\n";
        }

        static string RemittanceRow(Service s, Transaction t)
        {
            return string.Join(",", Quote(t.type), Quote(Day(t.days_ago)), Quote(t.pub_san), Quote(t.pub_ean), Quote(s.san), Quote(s.gln),
                Quote(t.pub_name), Quote(s.site_name), Quote(t.trans_no), Quote("GBP"), Quote(Day(t.pay_run_days_ago.Value)), Quote("BACS"),
                Money(t.value), "0.00", Money(t.value), "0.00", "", "", "", Quote(s.san), Quote(s.gln), "", Quote(t.invoice_no)) + "\n";
        }

        static decimal Outstanding(Transaction t)
        {
            return t.status == "O" ? t.value : 0;
        }

        static string Quote(string text)
        {
            return "'" + text + "'";
        }

        static string Day(int daysAgo)
        {
            return DateTime.Today.AddDays(-daysAgo).ToString("yyyy-MM-dd");
        }

        static string Money(decimal value)
        {
            return value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
