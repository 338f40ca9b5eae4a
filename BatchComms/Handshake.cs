/*
 * Signs login requests, logs in to get a list of services, and provides a per-service client that
 * downloads statements, remittances and invoice data as CSV. ProcessUrl fills the tokens in a URL
 * with the email, an expiry timestamp, an HMAC-SHA512 signature and the password. Login posts the
 * query part of that URL and keeps the session cookie in a static field. GetService requests the
 * service URL and builds a Comms from the cookies in its response. Comms takes the host from the
 * service URL and sends those cookies with each call. Services named LOCAL skip the network and
 * use batch_*.csv files in the working directory.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.Net;
using System.IO;
using CsvHelper;
using Newtonsoft.Json;


namespace BatchComms
{
    public class Handshake
    {

        /// <summary>
        /// Set by Login from the response cookie and added to the Cookie header by
        /// GetRemittanceDates and GetRemittance; because it is static, one value is shared across
        /// the process and a later login replaces it.
        /// </summary>
        public static string Laravel_Session;

        /// <summary>
        /// Milliseconds since the Unix epoch in UTC, rounded to the nearest whole value by adding
        /// 0.5 before the cast truncates.
        /// </summary>
        private static long GetTime()
        {
            var epoch = new DateTime(1970, 1, 1);
            var timespan = DateTime.Now.ToUniversalTime() - epoch;
            return (long)(timespan.TotalMilliseconds + 0.5);
        }

        /// <summary>
        /// Returns the raw 64-byte HMAC of the UTF-8 target text, keyed with the UTF-8 bytes of the
        /// secret.
        /// </summary>
        public static byte[] CreateSHA512Signature(string secret, string targetText)
        {
            // Convert the secret string into a
            // sequence of bytes using UTF-8 text encoding.
            byte[] secretBytes = Encoding.UTF8.GetBytes(secret);
            // Initialize the keyed hash object using the secret key as the key.
            using (HMACSHA512 hmac = new HMACSHA512(secretBytes))
            {
                // Compute the hash for the target string.
                byte[] hashBytes = hmac.ComputeHash(Encoding.UTF8.GetBytes(targetText));
                Console.WriteLine(hashBytes.Length);
                return hashBytes;
            }
        }

        /// <summary>
        /// Key that ProcessUrl uses to sign every request.
        /// </summary>
        public static string ApiKey = "API_KEY_PLACEHOLDER";

        /// <summary>
        /// Returns the template URL with its tokens replaced; the output depends on the current
        /// time, so each call gives a fresh signature.
        /// </summary>
        public static string ProcessUrl(string email, string password, string url)
        {
            // Whole seconds since the epoch, then moved 30 seconds ahead, so the signed and sent
            // timestamp is an expiry time: a current time of 1700000000 s gives 1700000030.
            int time = (int)Math.Floor(GetTime() / 1000.0);
            int timeoutSeconds = 30; // default signature timeout of 30 seconds
            int timestamp = time + timeoutSeconds;

            // The signed text is email, password and timestamp joined by hyphens in that order,
            // for example user-pw-1700000030; the same timestamp goes into the URL.
            string targetText = email + "-" + password + "-" + timestamp;
            byte[] sig = CreateSHA512Signature(Handshake.ApiKey, targetText);
            string sigB64 = Convert.ToBase64String(sig);
            Console.WriteLine(sigB64.Length);
            // Values are URL-escaped so characters such as @, + and / in emails, passwords and
            // base64 text survive in the query string; the timestamp is only digits and is
            // inserted as is.
            url = url.Replace("EMAIL", Uri.EscapeDataString(email));
            url = url.Replace("TS", timestamp.ToString());
            url = url.Replace("SIGNATURE", Uri.EscapeDataString(sigB64));
            url = url.Replace("PASSWORD", Uri.EscapeDataString(password));
            // APPLICATION is replaced only if the template contains it; the site URLs built in
            // BatchSites already carry app=BM.
            url = url.Replace("APPLICATION", "BM");
            return url;
        }

        /// <summary>
        /// For LOCAL sites, returns one service per batch_*.csv file in the working directory,
        /// using the file name as both display name and URL. For other sites, posts the signed
        /// credentials and deserializes the JSON reply into services.
        /// </summary>
        public static List<BatchService> Login(string email, string password, BatchSite site)
        {
            if (site.id == "LOCAL")
            {
                List<BatchService> lstLOCAL = new List<BatchService>();
                string[] files = Directory.GetFiles("./", "batch_*.csv");
                foreach (var file in files)
                {
                    var bs = new BatchService();
                    bs.gln = "0";
                    bs.service = "LOCAL";
                    bs.site_name = System.IO.Path.GetFileName(file);
                    bs.url = System.IO.Path.GetFileName(file);
                    lstLOCAL.Add(bs);
                }
                return lstLOCAL;
            }
            else
            {
                string urlLogin = ProcessUrl(email, password, site.sitesurl);

                // The signed URL is split at '?': the path is the POST target and the query string
                // becomes the form body, which puts the credentials in the body. With no '?',
                // urlParts has one element and indexing [1] throws.
                var urlParts = urlLogin.Split('?');
                var request = (HttpWebRequest)WebRequest.Create(urlParts[0]);
                request.Method = "POST";
                // A CookieContainer must be set for the response's Cookies collection to be
                // filled, and the session cookie below is read from that collection.
                request.CookieContainer = new CookieContainer();
                request.ContentType = "application/x-www-form-urlencoded";

                // The escaped query text is plain ASCII, so ASCII encoding keeps it byte for byte
                // and ContentLength matches the bytes written.
                var buffer = Encoding.ASCII.GetBytes(urlParts[1]);

                request.ContentLength = buffer.Length;
                using (var requestStream = request.GetRequestStream())
                {
                    requestStream.Write(buffer, 0, buffer.Length);
                }

                WebResponse response = request.GetResponse();
                HttpWebResponse httpWebResponse = (HttpWebResponse)response;
                StreamReader reader = new StreamReader(response.GetResponseStream());
                string body = reader.ReadToEnd();
                reader.Close();

                // Cookie names are matched without regard to case. If several match, the last one
                // wins; if none match, the earlier value of Laravel_Session is kept.
                foreach (Cookie item in httpWebResponse.Cookies)
                {
                    if (item.Name.ToUpper() == "LARAVEL_SESSION")
                    {
                        Laravel_Session = item.Value;
                    }
                }

                // The body must be a JSON array of objects whose keys match the BatchService field
                // names: service, site_name, gln and url.
                return Newtonsoft.Json.JsonConvert.DeserializeObject<List<BatchService>>(body);
            }
        }

        /// <summary>
        /// LOCAL services get a Comms with no cookies. For other services, the signed service URL
        /// is fetched with GET only to collect its Set-Cookie header; the body is read and then
        /// ignored.
        /// </summary>
        public static Comms GetService(string email, string password, BatchService service)
        {
            if (service.service == "LOCAL")
            {                
                return new Comms("", service);
            }
            else
            {
                string url = ProcessUrl(email, password, service.url);

                WebRequest request = HttpWebRequest.Create(url);
                request.Method = "GET";
                WebResponse response = request.GetResponse();

                StreamReader reader = new StreamReader(response.GetResponseStream());
                string body = reader.ReadToEnd();
                reader.Close();

                // The raw Set-Cookie header is stored and later sent unchanged as the Cookie
                // header; the indexer returns null when the response set no cookie.
                return new Comms(response.Headers["Set-Cookie"], service);
            }
        }
    }
    /// <summary>
    /// Per-service client. Remote calls go over https to port 443 of the host taken from the
    /// service URL; LOCAL services read the file named by the service URL instead.
    /// </summary>
    public class Comms
    {
        /// <summary>
        /// When not empty, names a file to which request URLs and response bodies are appended.
        /// </summary>
        public string DebugFile = "";

        private string _cookies = null;
        private BatchService _service = null;
        string rootUrl;

        public Comms(string cookies, BatchService service)
        {
            _cookies = cookies;
            _service = service;
            var fromIdx = service.url.IndexOf("//") + 2;
            if (service.service != "LOCAL")
            {
                rootUrl = service.url.Substring(fromIdx, service.url.IndexOf("/", fromIdx) - fromIdx);
            }
        }

        /// <summary>
        /// Enum.TryParse accepts a member name or a number, so a body of "2" gives BOOKSELLER; text
        /// it cannot parse leaves NOT_SET.
        /// </summary>
        public Comms.UserPrivilege GetUserPrivilege()
        {

            string url = "https://" + rootUrl + ":443/batch/bchmobile.GetUserPrivilege";

            WebRequest request = HttpWebRequest.Create(url);
            request.Method = "GET";
            request.Headers.Add("Cookie", _cookies);

            WebResponse response = request.GetResponse();

            StreamReader reader = new StreamReader(response.GetResponseStream());
            string body = reader.ReadToEnd();
            reader.Close();

            Comms.UserPrivilege up = Comms.UserPrivilege.NOT_SET;
            Enum.TryParse(body, out up);
            return up;
        }

        /// <summary>
        /// Loads statement rows from the local file or the remote CSV, skips the first line, and
        /// keeps every row except those whose BooksellerSAN is FOOTER.
        /// </summary>
        public List<BatchStatement> GetStatement(int days_lookback, bool openOnly)
        {
            string text = "";

            if (_service.service == "LOCAL")
            {
                text = System.IO.File.ReadAllText(_service.url);
            }
            else
            {
                string url = "https://" + rootUrl + ":443/batch/bchstatement_all.csv";
                // days_lookback is sent unchanged; openOnly adds p_open_status=O to the query.
                url += "?p_days_lookback=" + days_lookback;
                if (openOnly)
                    url += "&p_open_status=O";

                WebRequest request = HttpWebRequest.Create(url);
                request.Method = "GET";
                request.Headers.Add("Cookie", _cookies);

                WebResponse response = request.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream());
                text = reader.ReadToEnd();
                reader.Close();

                Console.WriteLine("Response from GetStatement:");
                Console.WriteLine(text);
                if (DebugFile != "")
                {
                    System.IO.File.AppendAllText(DebugFile, "==============================\r\n");
                    System.IO.File.AppendAllText(DebugFile, DateTime.Now.ToString("HH:mm:ss: ") + url);
                    System.IO.File.AppendAllText(DebugFile, "==============================\r\n");
                    System.IO.File.AppendAllText(DebugFile, text);
                    System.IO.File.AppendAllText(DebugFile, "\r\n");
                }
            }

            // Removes everything up to and including the first newline, or keeps the whole text
            // when there is none (IndexOf gives -1, so Substring starts at 0). The next line is
            // then read as the CSV header, since CsvHelper expects a header row by default.
            text = text.Substring(text.IndexOf("\n") + 1); // skip 1st line

            CsvReader csv = new CsvReader(new System.IO.StringReader(text));

            csv.Configuration.RegisterClassMap<BatchStatementMap>();
            // IgnoreQuotes makes quote characters ordinary data, so quoted fields keep their
            // quotes and commas inside quotes still split fields. Setting MissingFieldFound and
            // HeaderValidated to null stops CsvHelper from throwing on short rows or on headers
            // that do not match.
            csv.Configuration.IgnoreQuotes = true;
            csv.Configuration.MissingFieldFound = null;
            csv.Configuration.HeaderValidated = null;
            // GetRecords is lazy: rows are parsed, and any parse errors are raised, only as the
            // loop below reads them.
            IEnumerable<BatchStatement> records = csv.GetRecords<BatchStatement>();

            List<BatchStatement> lstStatements = new List<BatchStatement>();

            foreach (var inv in records)
            {
                // Marks these as statement rows; GetRemittance sets the same flag to true for its
                // rows.
                inv.isRemittance = false;
                if (inv.BooksellerSAN != "FOOTER")
                {
                    lstStatements.Add(inv);
                }
            }

            return lstStatements;
        }
        /// <summary>
        /// Asks for remittance dates for this service's GLN with count=5 and returns the non-empty
        /// lines of the reply. Any WebException gives an empty list, after the exception and any
        /// error body are logged when DebugFile is set.
        /// </summary>
        public List<string> GetRemittanceDates()
        {
            string url = "https://" + rootUrl + ":443/batchone/bsync_get_remit_dates?gln=" + _service.gln + "&count=5";

            WebRequest request = HttpWebRequest.Create(url);
            request.Method = "GET";
            // Sends both the service cookies and the session from Login, so Login must run first
            // in this process; otherwise null is appended as an empty value.
            request.Headers.Add("Cookie", _cookies + ";laravel_session=" + Handshake.Laravel_Session);
            try
            {
                WebResponse response = request.GetResponse();

                StreamReader reader = new StreamReader(response.GetResponseStream());
                string text = reader.ReadToEnd();
                reader.Close();

                // Splitting only on \n keeps any \r at the end of a line; RemoveEmptyEntries drops
                // blank lines such as the one after a trailing newline.
                return new List<string>(text.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (WebException ex)
            {
                if (DebugFile != "")
                {
                    string body = "";
                    if (ex.Response != null)
                    {
                        StreamReader bodyReader = new StreamReader(ex.Response.GetResponseStream());
                        body = bodyReader.ReadToEnd();

                    }

                    System.IO.File.AppendAllText(DebugFile, "==============================\r\n");

                    System.IO.File.AppendAllText(DebugFile, DateTime.Now.ToString("HH:mm:ss: ") + url + " ERROR!");

                    System.IO.File.AppendAllText(DebugFile, "==============================\r\n");
                    System.IO.File.AppendAllText(DebugFile, ex.ToString() + "\r\n\r\nResponse:");
                    System.IO.File.AppendAllText(DebugFile, body);
                    System.IO.File.AppendAllText(DebugFile, "\r\n");

                    System.IO.File.AppendAllText(DebugFile, "==============================\r\n");
                }

                return new List<string>();
            }

        }
        /// <summary>
        /// Without withDate, downloads bchremittance.csv2 and parses it with the statement map.
        /// With withDate, fetches the pay run for that date and GLN and parses it with the
        /// remittance map. Every row is marked as a remittance, and FOOTER rows are dropped.
        /// </summary>
        public List<BatchStatement> GetRemittance(string withDate = null)
        {
            string text = "";

            if (_service.service == "LOCAL")
            {
                text = System.IO.File.ReadAllText(_service.url);
            }
            else
            {
                string url;
                if (withDate == null)
                    url = "https://" + rootUrl + ":443/batch/bchremittance.csv2";
                else
                    url = "https://" + rootUrl + ":443/batchone/bsync_get_remit?gln=" + _service.gln + "&pub_pay_run=" + withDate;
                WebRequest request = HttpWebRequest.Create(url);
                request.Method = "GET";
                request.Headers.Add("Cookie", _cookies + ";laravel_session=" + Handshake.Laravel_Session);

                WebResponse response = request.GetResponse();
                StreamReader reader = new StreamReader(response.GetResponseStream());
                text = reader.ReadToEnd();
                reader.Close();

                Console.WriteLine("Response from GetRemittance:");
                Console.WriteLine(text);
                if (DebugFile != "")
                {
                    System.IO.File.AppendAllText(DebugFile, "==============================\r\n");
                    if (withDate == null)
                        System.IO.File.AppendAllText(DebugFile, "GetRemittance\r\n");
                    else
                        System.IO.File.AppendAllText(DebugFile, "GetRemittance withDate = " + withDate + "\r\n");
                    System.IO.File.AppendAllText(DebugFile, DateTime.Now.ToString("HH:mm:ss: ") + url);
                    System.IO.File.AppendAllText(DebugFile, "==============================\r\n");
                    System.IO.File.AppendAllText(DebugFile, text);
                    System.IO.File.AppendAllText(DebugFile, "\r\n");
                }
            }

            // check for a header
            string paymentDateForMissingLines = "";
            // A text starting with HEADER carries the payment date in its fourth comma-separated
            // cell, so HEADER,x,y,D gives D. The header line is then removed; if the text has no
            // newline, Substring(0, -1) throws.
            if (text.StartsWith("HEADER"))
            {
                string header_line = text.Substring(0, text.IndexOf("\n"));
                var headerCells = header_line.Split(',');
                if (headerCells.Length > 3)
                {
                    paymentDateForMissingLines = headerCells[3];
                }

                text = text.Substring(text.IndexOf("\n") + 1); // skip 1st header line
            }

            CsvReader csv = new CsvReader(new System.IO.StringReader(text));
            // The two branches differ only in the class map; quotes stay in the data in both,
            // which is why fields are trimmed of quotes below.
            if (withDate == null)
            {
                csv.Configuration.RegisterClassMap<BatchStatementMap>();
                csv.Configuration.IgnoreQuotes = true;
            }
            else
            {
                csv.Configuration.RegisterClassMap<BatchRemittanceMap>();
                csv.Configuration.IgnoreQuotes = true;
            }
            csv.Configuration.MissingFieldFound = null;
            csv.Configuration.HeaderValidated = null;
            IEnumerable<BatchStatement> records = csv.GetRecords<BatchStatement>();

            List<BatchStatement> lstStatements = new List<BatchStatement>();

            foreach (var inv in records)
            {
                // Removes spaces and single quotes from both ends of each field, so " '9781234' "
                // becomes 9781234. A field that the map leaves null makes Trim throw.
                if (withDate != null)
                {
                    inv.TransType = inv.TransType.Trim(new char[] { ' ', '\'' });
                    inv.TransactionDate = inv.TransactionDate.Trim(new char[] { ' ', '\'' });
                    inv.PubSAN = inv.PubSAN.Trim(new char[] { ' ', '\'' });
                    inv.PubEAN = inv.PubEAN.Trim(new char[] { ' ', '\'' });
                    inv.BooksellerSAN = inv.BooksellerSAN.Trim(new char[] { ' ', '\'' });
                    inv.BooksellerEAN = inv.BooksellerEAN.Trim(new char[] { ' ', '\'' });
                    inv.BooksellerName = inv.BooksellerName.Trim(new char[] { ' ', '\'' });
                    inv.PubName = inv.PubName.Trim(new char[] { ' ', '\'' });
                    inv.Currency = inv.Currency.Trim(new char[] { ' ', '\'' });
                    inv.paymentDate = inv.paymentDate.Trim(new char[] { ' ', '\'' });
                    inv.DeliverySAN = inv.DeliverySAN.Trim(new char[] { ' ', '\'' });
                }
                inv.isRemittance = true;
                // A payment date from the header is applied first and a non-empty withDate then
                // replaces it, so withDate wins when both are present.
                if (!String.IsNullOrEmpty(paymentDateForMissingLines))
                {
                    // old files have a header with the payment date
                    inv.paymentDate = paymentDateForMissingLines;
                }
                if (!String.IsNullOrEmpty(withDate))
                {
                    // new files have the date in the URL
                    inv.paymentDate = withDate;
                }
                if (inv.BooksellerSAN != "FOOTER")
                {
                    lstStatements.Add(inv);
                }
            }

            return lstStatements;
        }

        /// <summary>
        /// For LOCAL services, builds an invoice from the statement row alone. For other services,
        /// searches invoices by reference and returns the row whose InvoiceNo equals that
        /// reference, or null if none matches.
        /// </summary>
        public BatchInvoice GetInvoice(string invoiceNum, BatchStatement statement)
        {
            // strip single quotes from ref number
            invoiceNum = invoiceNum.Replace("'", "");

            if (_service.service == "LOCAL")
            {
                // I think only used for debugging
                var invoice = new BatchInvoice
                {
                    BarcodeRef = "",
                    Currency = statement.Currency,
                    CustomerRef = "",
                    DeliveredTo = statement.DeliverySAN,
                    DeliveryNoteNo = "",
                    DueDate = statement.DueDate,
                    InvoiceDate = statement.TransactionDate,
                    InvoiceLinesRawCSV = "",
                    InvoiceNo = statement.InvoiceNo,
                    OrderNo = "",
                    OriginalVal = statement.OriginalValue,
                    OutstandingVal = statement.ValueOS,
                    Supplier = statement.PubName,
                    TransNo = statement.TransactionNo,
                };

                return invoice;
            }

            string url = "https://" + rootUrl + ":443/batch/bchtrans2.process_invoice_search?dvalue=60042";
            // The reference is escaped so characters such as & or / cannot break the query string.
            url += "&p_del_note_order_ref=" + Uri.EscapeDataString(invoiceNum);
            url += "&p_output_format=INVOICE_FINDER_CSV";

            WebRequest request = HttpWebRequest.Create(url);
            request.Method = "GET";
            request.Headers.Add("Cookie", _cookies);

            WebResponse response = request.GetResponse();
            StreamReader reader = new StreamReader(response.GetResponseStream());
            string text = reader.ReadToEnd();
            reader.Close();

            if (DebugFile != "")
            {
                System.IO.File.AppendAllText(DebugFile, "==============================\r\n");
                System.IO.File.AppendAllText(DebugFile, DateTime.Now.ToString("HH:mm:ss: ") + url);
                System.IO.File.AppendAllText(DebugFile, "==============================\r\n");
                System.IO.File.AppendAllText(DebugFile, text);
                System.IO.File.AppendAllText(DebugFile, "\r\n");
            }

            CsvReader csv = new CsvReader(new System.IO.StringReader(text));
            csv.Configuration.RegisterClassMap<BatchInvoiceMap>();
            // Here quotes are respected, so a quoted field may contain commas, unlike in the
            // statement and remittance parsing.
            csv.Configuration.IgnoreQuotes = false;
            csv.Configuration.MissingFieldFound = null;
            csv.Configuration.HeaderValidated = null;
            IEnumerable<BatchInvoice> records = csv.GetRecords<BatchInvoice>();

            List<BatchInvoice> lstInvoices = new List<BatchInvoice>();

            foreach (var inv in records)
            {
                lstInvoices.Add(inv);
            }

            // there's a risk that it will not return exactly the right invoice, so we check one of the records
            foreach (var inv in lstInvoices)
            {
                // The comparison is exact and case-sensitive against the reference after its
                // quotes are removed.
                if (inv.InvoiceNo == invoiceNum)
                    return inv;
            }
            return null;
        }

        /// <summary>
        /// For LOCAL services, returns one line built from the statement with a quantity of 1 and
        /// every price set to the original value, so LineValueAfterDiscount equals that value when
        /// it parses. For other services, downloads the lines for the transaction number and also
        /// returns the raw CSV text through rawCSV.
        /// </summary>
        public List<BatchInvoiceLine> GetInvoiceLines(string invoiceNum, out string rawCSV, BatchStatement statement)
        {
            // strip single quotes from ref number - I've not seen these in invoices, but do it anyway
            invoiceNum = invoiceNum.Replace("'", "");

            if (_service.service == "LOCAL")
            {
                // I think only used for debugging
                var lines = new List<BatchInvoiceLine>();

                var line = new BatchInvoiceLine();
                line.Date = statement.TransactionDate;
                line.Discount = "0";
                line.InvoiceNo = statement.InvoiceNo;
                line.ISBN = "";
                line.LineValue = statement.OriginalValue;
                line.OrderNo = statement.TransactionNo;
                line.PublisherPrice = statement.OriginalValue;
                line.SuppliedQty = "1";
                line.SupplierGLN = "";
                line.Title = "Dummy Data";
                line.TotalInvoiceValue = statement.OriginalValue;
                line.UnitPrice = statement.OriginalValue;
                line.UnitPriceAfterDiscount = statement.OriginalValue;
                line.VATCode = "";

                lines.Add(line);

                rawCSV = "";

                return lines;
            }

            string url = "https://" + rootUrl + ":443/batch/bchtrans2.show_invoice_lines?p_trans_no=" + Uri.EscapeDataString(invoiceNum);

            WebRequest request = HttpWebRequest.Create(url);
            request.Method = "GET";
            request.Headers.Add("Cookie", _cookies);

            WebResponse response = request.GetResponse();
            StreamReader reader = new StreamReader(response.GetResponseStream());
            string text = reader.ReadToEnd();
            reader.Close();

            Console.WriteLine("Response from GetInvoiceLines:");
            Console.WriteLine(text);
            if (DebugFile != "")
            {
                System.IO.File.AppendAllText(DebugFile, "==============================\r\n");
                System.IO.File.AppendAllText(DebugFile, DateTime.Now.ToString("HH:mm:ss: ") + url);
                System.IO.File.AppendAllText(DebugFile, "==============================\r\n");
                System.IO.File.AppendAllText(DebugFile, text);
                System.IO.File.AppendAllText(DebugFile, "\r\n");
            }

            // The raw text is passed out before parsing, so callers get it even if the rows below
            // fail to map.
            rawCSV = text;

            CsvParser parser = new CsvParser(new System.IO.StringReader(text));
            string[] lineRead = parser.Read();


            while (lineRead != null)
            {
                lineRead = parser.Read();
            }


            // Parsing starts again from the beginning of the text with quotes respected, and the
            // first row is read as the header.
            CsvReader csv = new CsvReader(new System.IO.StringReader(text));

            csv.Configuration.RegisterClassMap<BatchInvoiceLineMap>();
            csv.Configuration.IgnoreQuotes = false;
            csv.Configuration.MissingFieldFound = null;
            csv.Configuration.HeaderValidated = null;
            IEnumerable<BatchInvoiceLine> records = csv.GetRecords<BatchInvoiceLine>();

            List<BatchInvoiceLine> lstInvoiceLines = new List<BatchInvoiceLine>();

            foreach (var line in records)
            {
                lstInvoiceLines.Add(line);
            }



            return lstInvoiceLines;
        }

        /// <summary>
        /// The numeric values let GetUserPrivilege parse either a name or its number, so "4" gives
        /// PUBLISHER.
        /// </summary>
        public enum UserPrivilege : int
        {
            NOT_SET = 0,
            BATCH_USER = 1,
            BOOKSELLER = 2,
            BOOKSELLER_BRANCH = 3,
            PUBLISHER = 4,
            SUPER_BOOKSELLER = 5
        }
    }
}
