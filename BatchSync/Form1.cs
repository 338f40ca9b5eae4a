/*
 * Runs a Windows form that reads statement or remittance items from a chosen Batch service and
 * posts them to QuickBooks Desktop as bills or bill payments. The clicks build on each other:
 * login fills the services list, picking a service sets _comms and the pay runs, Statement or
 * Remittance fills the checked list, Connect opens Program.SessionManager and fills both account
 * lists, and Send needs all of these. Send groups the checked items by mapped vendor; a group
 * whose first item is a remittance becomes one check through PayBills, and any other group becomes
 * one bill per non-credit item through AddBill.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using BatchComms;
using BatchSync.QBXML;
using BatchSync.Session_Framework;
using Microsoft.VisualBasic;
using QBFC16Lib;

namespace BatchSync
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Maps a Batch PubName to a QuickBooks vendor name; Send adds entries when the user
        /// answers the vendor prompt.
        /// </summary>
        SupplierMapping _suppliers = new SupplierMapping();
        /// <summary>
        /// Set when a service is picked; statement, remittance and invoice-line reads all go
        /// through it, so a service must be chosen before those buttons.
        /// </summary>
        Comms _comms;

        public Form1()
        {
            InitializeComponent();
            // Restores the email that the last login saved.
            txtEmail.Text = Properties.Settings.Default.Username;
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            cmbSites.Items.AddRange(BatchSites.GetSites().sites.ToArray());
            // Preselects the first site, so the site list needs at least one entry.
            cmbSites.SelectedIndex = 0;
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            Log("Logging in to " + cmbSites.Text + " as " + txtEmail.Text);
            // The email is saved only after Login returns, so an exception from Login leaves the
            // saved email unchanged.
            List<BatchService> services = Handshake.Login(txtEmail.Text, txtPassword.Text, (BatchSite)cmbSites.SelectedItem);
            Properties.Settings.Default.Username = txtEmail.Text;
            Properties.Settings.Default.Save();
            cmbServices.Items.Clear();
            cmbServices.Items.AddRange(services.ToArray());
            Log(services.Count + " services");
        }

        private void cmbServices_SelectedIndexChanged(object sender, EventArgs e)
        {
            BatchService service = (BatchService)cmbServices.SelectedItem;
            // Each change of service opens a new Comms with the same credentials; the LOCAL
            // service is never asked for dates, so its pay-run list stays empty.
            _comms = Handshake.GetService(txtEmail.Text, txtPassword.Text, service);
            cmbPayRuns.Items.Clear();
            if (service.service != "LOCAL")
            {
                cmbPayRuns.Items.AddRange(_comms.GetRemittanceDates().ToArray());
            }
            // Selecting index 0 on an empty list would throw, hence the check.
            if (cmbPayRuns.Items.Count > 0)
            {
                cmbPayRuns.SelectedIndex = 0;
            }
            Log("Service " + service.site_name + ": " + cmbPayRuns.Items.Count + " pay runs");
        }

        private void btnStatement_Click(object sender, EventArgs e)
        {
            // numDays runs from 0 to 3650 whole days, so the cast to int loses nothing.
            ShowItems(_comms.GetStatement((int)numDays.Value, chkOpenOnly.Checked));
        }

        private void btnRemittance_Click(object sender, EventArgs e)
        {
            // the LOCAL service and older portals give no pay-run dates
            ShowItems(cmbPayRuns.Items.Count == 0 ? _comms.GetRemittance() : _comms.GetRemittance((string)cmbPayRuns.SelectedItem));
        }

        void ShowItems(List<BatchStatement> items)
        {
            clbItems.Items.Clear();
            foreach (BatchStatement item in items)
            {
                // Every item starts checked, so Send takes all of them unless the user unticks
                // some.
                clbItems.Items.Add(item, true);
            }
            Log(items.Count + " items read");
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            CloseSession();
            // The UK edition fixes the country code of every request in this session; any earlier
            // session is closed first so only one is open.
            Program.SessionManager = new SessionManager("BatchSync", ENEdition.edUK);
            IMsgSetRequest request = Program.SessionManager.getMsgSetRequest();
            request.AppendAccountQueryRq().OwnerIDList.Add("0");
            IAccountRetList accounts = (IAccountRetList)Program.SessionManager.doRequest(request).ResponseList.GetAt(0).Detail;
            cmbExpenseAccount.Items.Clear();
            cmbBankAccount.Items.Clear();
            // Every account's full name goes into both lists, whatever its type, so the user must
            // pick a suitable expense and bank account.
            for (int i = 0; i < accounts.Count; i++)
            {
                string name = accounts.GetAt(i).FullName.GetValue();
                cmbExpenseAccount.Items.Add(name);
                cmbBankAccount.Items.Add(name);
            }
            Log("Connected to QuickBooks: " + accounts.Count + " accounts");
        }

        private void btnSend_Click(object sender, EventArgs e)
        {
            List<BatchStatement> items = clbItems.CheckedItems.Cast<BatchStatement>().ToList();
            foreach (BatchStatement item in items)
            {
                // InputBox returns an empty string on Cancel, so that PubName stays unmapped and
                // the Where below drops its items.
                if (!_suppliers.HasMapping(item.PubName))
                {
                    string vendor = Interaction.InputBox("QuickBooks vendor for " + item.PubName, "Supplier mapping", item.PubName);
                    if (vendor != "")
                    {
                        _suppliers.AddSupplier(item.PubName, vendor);
                    }
                }
            }
            // Two PubNames mapped to the same vendor land in one group, and the whole group is
            // paid or billed by its first item's isRemittance alone.
            foreach (var vendor in items.Where(i => _suppliers.HasMapping(i.PubName)).GroupBy(i => _suppliers.Lookup(i.PubName)))
            {
                if (vendor.First().isRemittance)
                {
                    PayBills(vendor.Key, vendor.ToList());
                }
                else
                {
                    // Credits make no bill; they are only used when a remittance is paid.
                    foreach (BatchStatement item in vendor.Where(i => !i.IsCredit))
                    {
                        AddBill(vendor.Key, item);
                    }
                }
            }
            // The count includes checked items that were skipped for having no vendor.
            Log("Sent " + items.Count + " items");
        }

        void AddBill(string vendor, BatchStatement item)
        {
            // Bills are matched on RefNumber, so sending the same invoice again adds no second
            // bill.
            if (FindBill(item.InvoiceNo) != null)
            {
                Log("Bill " + item.InvoiceNo + " is already in QuickBooks");
                return;
            }
            string rawCSV;
            List<BatchInvoiceLine> lines = _comms.GetInvoiceLines(item.TransactionNo, out rawCSV, item);

            IMsgSetRequest request = Program.SessionManager.getMsgSetRequest();
            IBillAdd bill = request.AppendBillAddRq();
            bill.VendorRef.FullName.SetValue(vendor);
            if (item.TransactionDateParsed.HasValue)
            {
                bill.TxnDate.SetValue(item.TransactionDateParsed.Value);
            }
            bill.RefNumber.SetValue(item.InvoiceNo);
            foreach (BatchInvoiceLine line in lines)
            {
                // Each invoice line becomes one expense line in the single chosen expense account;
                // a line with no VAT code leaves its tax code unset.
                IExpenseLineAdd expense = bill.ExpenseLineAddList.Append();
                expense.AccountRef.FullName.SetValue(cmbExpenseAccount.Text);
                expense.Amount.SetValue((double)line.LineValueAfterDiscount);
                expense.Memo.SetValue(line.Title);
                if (!String.IsNullOrEmpty(line.VATCode))
                {
                    expense.SalesTaxCodeRef.FullName.SetValue(line.VATCode);
                }
            }
            // Read turns the response into BillAddRs so its status message can be logged.
            BillAddRs added = Read(Program.SessionManager.doRequest(request)).BillAddRs;
            Log("Bill " + item.InvoiceNo + " for " + vendor + ": " + added.StatusMessage);
        }

        /// <summary>
        /// One check for the vendor's remitted invoices; its credits are set against the first bill,
        /// which is then paid that much less.
        /// </summary>
        void PayBills(string vendor, List<BatchStatement> items)
        {
            IMsgSetRequest request = Program.SessionManager.getMsgSetRequest();
            IBillPaymentCheckAdd payment = request.AppendBillPaymentCheckAddRq();
            payment.PayeeEntityRef.FullName.SetValue(vendor);
            // DateTime.Parse uses the current culture, and the whole check takes the first item's
            // payment date.
            payment.TxnDate.SetValue(DateTime.Parse(items[0].paymentDate));
            payment.BankAccountRef.FullName.SetValue(cmbBankAccount.Text);
            payment.ORCheckPrint.IsToBePrinted.SetValue(false);

            // Example: bills of 100 and 50 and a credit of -30 for one vendor; the first bill gets
            // 100, the second 50, then the credit is set against the first, whose payment drops to
            // 70, so the payments total 120.
            IAppliedToTxnAdd first = null;
            double firstAmount = 0;
            foreach (BatchStatement item in items.Where(i => !i.IsCredit))
            {
                BillRet bill = FindBill(item.InvoiceNo);
                if (bill == null)
                {
                    Log("Bill " + item.InvoiceNo + " is not in QuickBooks, so it is not paid");
                    continue;
                }
                IAppliedToTxnAdd applied = payment.AppliedToTxnAddList.Append();
                applied.TxnID.SetValue(bill.TxnID);
                applied.PaymentAmount.SetValue(item.OriginalValueDouble);
                if (first == null)
                {
                    first = applied;
                    firstAmount = item.OriginalValueDouble;
                }
            }
            foreach (BatchStatement item in items.Where(i => i.IsCredit))
            {
                IMsgSetRequest query = Program.SessionManager.getMsgSetRequest();
                // Credits are looked up by their TransactionNo, while bills are looked up by
                // InvoiceNo.
                query.AppendVendorCreditQueryRq().ORTxnQuery.RefNumberList.Add(item.TransactionNo);
                VendorCreditRet credit = Read(Program.SessionManager.doRequest(query)).VendorCreditQueryRs.VendorCreditRet;
                // With no bill found, first stays null and every credit is skipped.
                if (credit == null || first == null)
                {
                    Log("Credit " + item.TransactionNo + " is not applied: no credit or no bill in QuickBooks");
                    continue;
                }
                ISetCredit setCredit = first.SetCreditList.Append();
                setCredit.CreditTxnID.SetValue(credit.TxnID);
                setCredit.AppliedAmount.SetValue(Math.Abs(item.OriginalValueDouble));
                firstAmount -= Math.Abs(item.OriginalValueDouble);
                first.PaymentAmount.SetValue(firstAmount);
            }
            // The set holds one request, so its first response is the payment's status.
            IResponse response = Program.SessionManager.doRequest(request).ResponseList.GetAt(0);
            Log("Payment to " + vendor + ": " + response.StatusMessage);
        }

        BillRet FindBill(string refNumber)
        {
            IMsgSetRequest request = Program.SessionManager.getMsgSetRequest();
            request.AppendBillQueryRq().ORBillQuery.RefNumberList.Add(refNumber);
            // Gives null when no bill has that RefNumber, which AddBill and PayBills both test
            // for.
            return Read(Program.SessionManager.doRequest(request)).BillQueryRs.BillRet;
        }

        static QBXMLMsgsRs Read(IMsgSetResponse response)
        {
            var serializer = new XmlSerializer(typeof(QBXML.QBXML));
            // Reparses the response's XML into the QBXML classes, so callers read plain
            // properties; an element missing from the response leaves its property null.
            return ((QBXML.QBXML)serializer.Deserialize(new StringReader(response.ToXMLString()))).QBXMLMsgsRs;
        }

        void Log(string text)
        {
            Logging.LogOut(text);
            lblStatus.Text = text;
        }

        void CloseSession()
        {
            // Runs before Connect and on form closing, and does nothing when no session was
            // opened.
            if (Program.SessionManager != null && Program.SessionManager.IsConnectionOpen)
            {
                Program.SessionManager.closeConnection();
            }
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            CloseSession();
        }
    }
}
