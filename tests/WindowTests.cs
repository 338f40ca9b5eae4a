using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.Serialization;
using BatchComms;
using BatchSync.Session_Framework;
using QBFC16Lib;
using Xunit;

namespace BatchSync.Tests
{
    public class WindowTests
    {
        public WindowTests()
        {
            StandIns.Fresh();
        }

        static T Find<T>(Form form, string name) where T : Control
        {
            // Searches nested controls too; a missing name throws IndexOutOfRangeException and a
            // control of another type throws InvalidCastException.
            return (T)form.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// The window, logged in to the portal stand-in with its service chosen.
        /// </summary>
        static Form1 LoggedIn()
        {
            var form = new Form1();
            // Show raises the form's Load event before the fields are filled in.
            form.Show();
            Find<TextBox>(form, "txtEmail").Text = StandIns.Email;
            Find<TextBox>(form, "txtPassword").Text = StandIns.Password;
            Find<Button>(form, "btnLogin").PerformClick();
            // Picks the first service that the login listed.
            Find<ComboBox>(form, "cmbServices").SelectedIndex = 0;
            return form;
        }

        /// <summary>
        /// Also connected to the QuickBooks stand-in, with the suppliers mapped to the vendors given.
        /// </summary>
        static Form1 Connected(string penguinVendor)
        {
            // Saved before the form exists: SupplierMappingIsKept shows that a new SupplierMapping
            // reads what an earlier one added, which is how the form sees these.
            var suppliers = new SupplierMapping();
            suppliers.AddSupplier("PENGUIN RANDOM HOUSE", penguinVendor);
            suppliers.AddSupplier("HARPERCOLLINS", "HarperCollins");
            Form1 form = LoggedIn();
            Find<Button>(form, "btnConnect").PerformClick();
            Find<ComboBox>(form, "cmbExpenseAccount").SelectedItem = "Purchases";
            Find<ComboBox>(form, "cmbBankAccount").SelectedItem = "Current Account";
            return form;
        }

        static XElement Bill(string refNumber)
        {
            return XElement.Load(QBCompany.FileName).Elements("BillRet").SingleOrDefault(b => (string)b.Element("RefNumber") == refNumber);
        }

        [Fact]
        public void WindowShowsTheStandInsSitesAndStatement()
        {
            Form1 form = LoggedIn();
            // The items show each site's name, so BATCH appears as Batch.
            Assert.Equal(new[] { "Batch", "LOCAL", "TEST2", "TEST3" }, Find<ComboBox>(form, "cmbSites").Items.Cast<BatchSite>().Select(s => s.name));
            Find<CheckBox>(form, "chkOpenOnly").Checked = true;
            Find<Button>(form, "btnStatement").PerformClick();
            Assert.Equal("INV2002", Find<CheckedListBox>(form, "clbItems").Items.Cast<BatchStatement>().Single().InvoiceNo);
            form.Close();
            // A new window after closing shows the email typed before, so the email is kept
            // between windows.
            Assert.Equal(StandIns.Email, Find<TextBox>(new Form1(), "txtEmail").Text);
        }

        [Fact]
        public void SupplierMappingIsKept()
        {
            new SupplierMapping().AddSupplier("HARPERCOLLINS", "HarperCollins");
            var mapping = new SupplierMapping();
            Assert.Equal("HarperCollins", mapping.Lookup("HARPERCOLLINS"));
            // Lookup keys match case exactly.
            Assert.False(mapping.HasMapping("harpercollins"));
            // Assert.Throws wants exactly Exception, so a derived exception type would fail these
            // checks.
            Assert.Throws<Exception>(() => mapping.AddSupplier("HARPERCOLLINS", "Other"));
            Assert.Throws<Exception>(() => mapping.Lookup("UNKNOWN"));
        }

        [Fact]
        public void LogOutWritesTheDaysFile()
        {
            Logging.LogOut("a line to find");
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "BatchSync", DateTime.Now.ToString("yyyy-MM-dd") + "_debug.txt");
            // The text is written after a colon and a space and ends with CRLF.
            Assert.EndsWith(": a line to find\r\n", File.ReadAllText(file));
        }

        [Fact]
        public void SessionManagerUsesTheHighestVersionAndLogs()
        {
            // The constructor opens the connection itself.
            var session = new SessionManager("BatchSync", ENEdition.edUK);
            Assert.True(session.IsConnectionOpen);
            IMsgSetRequest request = session.getMsgSetRequest();
            request.AppendHostQueryRq();
            Assert.Equal(0, session.doRequest(request).ResponseList.GetAt(0).StatusCode);
            // The last two log entries are the request just sent and its response.
            string logged = Logger.QBLog.ElementAt(Logger.QBLog.Count - 2);
            Assert.Contains("<?qbxml version=\"16.0\"?>", logged);
            Assert.Contains("onError=\"continueOnError\"", logged);
            // The HostQuery response lists 16.0 among the supported versions.
            Assert.Contains("<SupportedQBXMLVersion>16.0</SupportedQBXMLVersion>", Logger.QBLog.Last());

            session.closeConnection();
            Assert.False(session.IsConnectionOpen);
            Assert.Throws<COMException>(() => session.doRequest(session.getMsgSetRequest()));
        }

        [Fact]
        public void ErrorReportReachesTheCollectionService()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "errors");
            // Counted first because earlier runs may have left reports in the folder.
            int before = Directory.Exists(folder) ? Directory.GetFiles(folder).Length : 0;
            // dataCollection is private and static on Program, so it is reached by reflection and
            // given an exception text and a stack.
            typeof(Form1).Assembly.GetType("BatchSync.Program").GetMethod("dataCollection", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { "an error", "a stack" });
            // The report read is the file whose name sorts last.
            string report = File.ReadAllText(Directory.GetFiles(folder).OrderBy(f => f).Last());
            Assert.Equal(before + 1, Directory.GetFiles(folder).Length);
            Assert.Contains("\"exception\":\"an error\"", report);
            Assert.Contains("\"qblog\":", report);
        }

        [Fact]
        public void ResponseReadsIntoQBXML()
        {
            string xml = "<?xml version=\"1.0\"?><QBXML><QBXMLMsgsRs><BillQueryRs statusCode=\"0\"><BillRet><TxnID>12-34</TxnID></BillRet></BillQueryRs></QBXMLMsgsRs></QBXML>";
            var read = (QBXML.QBXML)new XmlSerializer(typeof(QBXML.QBXML)).Deserialize(new StringReader(xml));
            Assert.Equal("12-34", read.QBXMLMsgsRs.BillQueryRs.BillRet.TxnID);
            // A response kind absent from the XML stays null.
            Assert.Null(read.QBXMLMsgsRs.VendorCreditQueryRs);
        }

        [Fact]
        public void StatementBecomesBillsOnce()
        {
            Form1 form = Connected("Penguin Random House");
            Find<Button>(form, "btnStatement").PerformClick();
            Find<Button>(form, "btnSend").PerformClick();
            XElement bill = Bill("INV1001");
            Assert.Equal("25.00", (string)bill.Element("AmountDue"));
            // Each expense line's memo is a book title from the invoice's lines.
            Assert.Equal(new[] { "The Long Walk, Home", "Winter Tales" }, bill.Elements("ExpenseLineRet").Select(l => (string)l.Element("Memo")));
            // The account is the one chosen in cmbExpenseAccount.
            Assert.Equal("Purchases", (string)bill.Element("ExpenseLineRet").Element("AccountRef").Element("FullName"));
            Assert.Equal("Z", (string)bill.Element("ExpenseLineRet").Element("SalesTaxCodeRef").Element("FullName"));
            Assert.Equal(StandIns.Day(5), (string)bill.Element("TxnDate"));
            Assert.NotNull(Bill("INV2002"));
            // The credit note CN1003 becomes no bill.
            Assert.Null(Bill("CN1003"));

            Find<Button>(form, "btnSend").PerformClick();
            // A second Send adds nothing: the count stays at the three bills that the first Send
            // made.
            Assert.Equal(3, XElement.Load(QBCompany.FileName).Elements("BillRet").Count());
            form.Close();
        }

        [Fact]
        public void RemittancePaysTheBillsAndAppliesTheCredit()
        {
            Form1 form = Connected("Penguin Random House");
            Find<Button>(form, "btnStatement").PerformClick();
            Find<Button>(form, "btnSend").PerformClick();
            Find<Button>(form, "btnRemittance").PerformClick();
            Find<Button>(form, "btnSend").PerformClick();
            Assert.Equal("0.00", (string)Bill("INV1001").Element("AmountDue"));
            Assert.Equal("0.00", (string)Bill("INV1002").Element("AmountDue"));
            // INV2002 is left with 8.00 due, the amount the open statement shows.
            Assert.Equal("8.00", (string)Bill("INV2002").Element("AmountDue"));
            // The vendor credit is used up by the payment.
            Assert.Equal("0.00", (string)XElement.Load(QBCompany.FileName).Element("VendorCreditRet").Element("CreditRemaining"));
            form.Close();
        }

        [Fact]
        public void VendorThatQuickBooksLacksAddsNothing()
        {
            Form1 form = Connected("Penguin Books Ltd");
            Find<Button>(form, "btnStatement").PerformClick();
            Find<Button>(form, "btnSend").PerformClick();
            Assert.Contains(Logging.RunLog, l => l.EndsWith("Bill INV1001 for Penguin Books Ltd: There is an invalid reference to QuickBooks Vendor \"Penguin Books Ltd\"."));
            Assert.Null(Bill("INV1001"));
            // The other supplier's INV2002 is still added, so one rejected bill does not stop the
            // rest of the Send.
            Assert.NotNull(Bill("INV2002"));
            form.Close();
        }
    }
}
