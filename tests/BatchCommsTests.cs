using System.Linq;
using System.Net;
using BatchComms;
using Xunit;

namespace BatchSync.Tests
{
    public class BatchCommsTests
    {
        public BatchCommsTests()
        {
            // xUnit builds a new instance for each test, so the kept folders are cleared before
            // every test.
            StandIns.Fresh();
        }

        [Fact]
        public void LocalServiceReadsTheBatchFile()
        {
            // LOCAL needs no credentials, and the test expects one of its services to be named
            // after the file.
            BatchService service = Handshake.Login("", "", new BatchSite { id = "LOCAL" }).Single(s => s.site_name == "batch_test.csv");
            Comms comms = Handshake.GetService("", "", service);

            BatchStatement row = comms.GetStatement(30, false).Single();
            // The file's fields wrapped in apostrophes come back without them.
            Assert.Equal("INV1001", row.InvoiceNo);
            Assert.Equal("5010000000011", row.PubEAN);
            Assert.Equal(25.0, row.ValueOutstanding);
            BatchStatement paid = comms.GetRemittance().Single();
            // The remittance takes its date from the file's HEADER line.
            Assert.Equal("2026-11-30", paid.paymentDate);
            Assert.True(paid.isRemittance);

            // An invoice number still wrapped in apostrophes finds the same invoice.
            Assert.Equal("T1001", comms.GetInvoice("'INV1001'", row).TransNo);
            string rawCSV;
            Assert.Equal(25.00m, comms.GetInvoiceLines("INV1001", out rawCSV, row).Single().LineValueAfterDiscount);
        }

        [Fact]
        public void SitesListThePortalsLocalAndTestSites()
        {
            Assert.Equal(new[] { "BATCH", "LOCAL", "TEST2", "TEST3" }, BatchSites.GetSites().sites.Select(s => s.id));
        }

        [Fact]
        public void LoginListsServicesAndRefusesAWrongPassword()
        {
            BatchSite site = BatchSites.GetSites().sites.Single(s => s.id == "TEST2");
            // Cleared first, so the check below shows that this login set the session.
            Handshake.Laravel_Session = null;
            BatchService service = Handshake.Login(StandIns.Email, StandIns.Password, site).Single();
            Assert.Equal("5012345000017", service.gln);
            Assert.StartsWith("https://testwww2.tradeportal.example/", service.url);
            Assert.NotNull(Handshake.Laravel_Session);

            var refused = Assert.Throws<WebException>(() => Handshake.Login(StandIns.Email, "wrong", site));
            // A wrong password surfaces as a WebException whose response carries status 401.
            Assert.Equal(HttpStatusCode.Unauthorized, ((HttpWebResponse)refused.Response).StatusCode);
        }

        [Fact]
        public void ServiceGivesThePrivilegeAndFilteredStatements()
        {
            Comms comms = StandIns.Service();
            Assert.Equal(Comms.UserPrivilege.BOOKSELLER, comms.GetUserPrivilege());
            Assert.Equal(new[] { "T1001", "T1002", "CN1003", "T2002" }, comms.GetStatement(30, false).Select(s => s.TransactionNo));
            // With 10 days instead of 30, T1002 drops out while the credit note stays.
            Assert.Equal(new[] { "T1001", "CN1003", "T2002" }, comms.GetStatement(10, false).Select(s => s.TransactionNo));
            // Open-only with 60 days leaves the one row still owing money.
            BatchStatement open = comms.GetStatement(60, true).Single();
            Assert.Equal("INV2002", open.InvoiceNo);
            Assert.Equal(8.0, open.ValueOutstanding);
        }

        [Fact]
        public void RemittanceOfAPayRunIsTrimmedAndDated()
        {
            Comms comms = StandIns.Service();
            Assert.Equal(new[] { StandIns.Day(2), StandIns.Day(20) }, comms.GetRemittanceDates());

            var paid = comms.GetRemittance(StandIns.Day(2));
            // INV1002 appears twice, once for the invoice and once for the credit against it.
            Assert.Equal(new[] { "INV1001", "INV1002", "INV1002" }, paid.Select(s => s.InvoiceNo));
            BatchStatement credit = paid[2];
            Assert.True(credit.IsCredit);
            Assert.Equal("PENGUIN RANDOM HOUSE", credit.PubName);
            Assert.Equal("5012345000017", credit.BooksellerEAN);
            Assert.Equal(StandIns.Day(2), credit.paymentDate);
            // The credit's original value comes back negative.
            Assert.Equal(-5.0, credit.OriginalValueDouble);
        }

        [Fact]
        public void LegacyRemittanceTakesTheHeadersDate()
        {
            var paid = StandIns.Service().GetRemittance();
            Assert.Equal(new[] { "T1001", "T1002", "CN1003" }, paid.Select(s => s.TransactionNo));
            Assert.All(paid, s => Assert.Equal(StandIns.Day(2), s.paymentDate));
        }

        [Fact]
        public void InvoiceAndItsLines()
        {
            Comms comms = StandIns.Service();
            BatchStatement row = comms.GetStatement(30, false)[0];
            BatchInvoice invoice = comms.GetInvoice(row.InvoiceNo, row);
            Assert.Equal("T1001", invoice.TransNo);
            Assert.Equal("25.00", invoice.OriginalVal);
            // An invoice number the service does not know gives null, not an exception.
            Assert.Null(comms.GetInvoice("INV9999", row));

            string rawCSV;
            var lines = comms.GetInvoiceLines(invoice.TransNo, out rawCSV, row);
            // A title holding a comma stays one value.
            Assert.Equal(new[] { "The Long Walk, Home", "Winter Tales" }, lines.Select(l => l.Title));
            Assert.Equal(new[] { 13.00m, 12.00m }, lines.Select(l => l.LineValueAfterDiscount));
        }
    }
}
