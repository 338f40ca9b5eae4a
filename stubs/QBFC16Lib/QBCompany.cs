// Stand-in for QuickBooks Desktop's company file: a small company kept as qbXML objects, seeded from
// company.xml and saved under the user's local application data, that answers the qbXML requests
// BatchSync sends as QuickBooks would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace QBFC16Lib
{
    public class QBCompany
    {
        public static string FileName
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QBStandIn", "company.xml"); }
        }

        XElement _company;

        public QBCompany()
        {
            _company = XElement.Load(File.Exists(FileName) ? FileName : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "company.xml"));
        }

        class QBError : Exception
        {
            public int Code;

            public QBError(int code, string message) : base(message)
            {
                Code = code;
            }
        }

        /// <summary>
        /// Every request in the set is answered even after one fails, whatever the onError
        /// attribute says; QuickBooks stops at the first failure when onError is stopOnError.
        /// </summary>
        public XElement Answer(XElement requests)
        {
            var answers = new XElement("QBXMLMsgsRs");
            foreach (XElement rq in requests.Elements())
            {
                string name = rq.Name.LocalName.Substring(0, rq.Name.LocalName.Length - 2);
                var rs = new XElement(name + "Rs", rq.Attribute("requestID"));
                try
                {
                    rs.Add(Answer(name, rq));
                    if (!rs.HasElements)
                    {
                        throw new QBError(1, "A query request did not find a matching object in QuickBooks");
                    }
                    rs.Add(new XAttribute("statusCode", 0), new XAttribute("statusSeverity", "Info"), new XAttribute("statusMessage", "Status OK"));
                }
                catch (QBError error)
                {
                    rs.Add(new XAttribute("statusCode", error.Code), new XAttribute("statusSeverity", error.Code == 1 ? "Info" : "Error"),
                        new XAttribute("statusMessage", error.Message));
                }
                answers.Add(rs);
            }
            return answers;
        }

        IEnumerable<XElement> Answer(string name, XElement rq)
        {
            switch (name)
            {
                case "HostQuery":
                    // The supported versions are a fixed list here; QuickBooks reports the
                    // versions of the installed product.
                    return new[] { new XElement("HostRet", new XElement("ProductName", "QuickBooks stand-in"),
                        new[] { "2.0", "13.0", "16.0" }.Select(v => new XElement("SupportedQBXMLVersion", v))) };
                case "AccountQuery":
                    // Every account is returned and the request's elements, such as OwnerID, are
                    // ignored; QuickBooks acts on them.
                    return _company.Elements("AccountRet");
                case "BillQuery":
                case "VendorCreditQuery":
                    var refNumbers = rq.Elements("RefNumber").Select(r => r.Value).ToList();
                    return _company.Elements(name.Replace("Query", "Ret")).Where(r => refNumbers.Contains((string)r.Element("RefNumber")));
                case "BillAdd":
                    return new[] { BillAdd(rq.Element(name)) };
                case "BillPaymentCheckAdd":
                    return new[] { BillPaymentCheckAdd(rq.Element(name)) };
            }
            throw new QBError(3030, "The request " + name + " is not supported.");
        }

        /// <summary>
        /// Only the vendor and expense accounts are checked; a SalesTaxCodeRef is copied without
        /// lookup, whereas QuickBooks rejects an unknown tax code.
        /// </summary>
        XElement BillAdd(XElement add)
        {
            Find("VendorRet", "FullName", add.Element("VendorRef"), "Vendor");
            foreach (XElement line in add.Elements("ExpenseLineAdd"))
            {
                Find("AccountRet", "FullName", line.Element("AccountRef"), "Account");
            }
            var bill = new XElement("BillRet", new XElement("TxnID", NewTxnID()), add.Element("VendorRef"), add.Element("TxnDate"),
                new XElement("AmountDue", Money(add.Elements("ExpenseLineAdd").Sum(l => Amount(l.Element("Amount"))))), add.Element("RefNumber"),
                add.Elements("ExpenseLineAdd").Select(l => new XElement("ExpenseLineRet", l.Elements())));
            _company.Add(bill);
            Save();
            return bill;
        }

        /// <summary>
        /// Checks every reference first, then lowers each bill's AmountDue by its payment and the credits
        /// set against it, and each credit's CreditRemaining by what is applied.
        /// </summary>
        XElement BillPaymentCheckAdd(XElement add)
        {
            Find("VendorRet", "FullName", add.Element("PayeeEntityRef"), "Vendor");
            Find("AccountRet", "FullName", add.Element("BankAccountRef"), "Account");
            var applied = add.Elements("AppliedToTxnAdd").ToList();
            if (applied.Count == 0)
            {
                throw new QBError(3180, "A bill payment must be applied to at least one bill.");
            }
            var bills = applied.Select(a => Find("BillRet", "TxnID", a, "Bill")).ToList();
            var setCredits = applied.SelectMany(a => a.Elements("SetCredit")).ToList();
            var credits = setCredits.Select(c => Find("VendorCreditRet", "TxnID", c.Element("CreditTxnID"), "Vendor Credit")).ToList();
            for (int i = 0; i < applied.Count; i++)
            {
                decimal creditApplied = applied[i].Elements("SetCredit").Sum(c => Amount(c.Element("AppliedAmount")));
                Change(bills[i].Element("AmountDue"), -Amount(applied[i].Element("PaymentAmount")) - creditApplied);
            }
            for (int i = 0; i < setCredits.Count; i++)
            {
                Change(credits[i].Element("CreditRemaining"), -Amount(setCredits[i].Element("AppliedAmount")));
            }
            var payment = new XElement("BillPaymentCheckRet", new XElement("TxnID", NewTxnID()), add.Element("PayeeEntityRef"), add.Element("TxnDate"),
                add.Element("BankAccountRef"), new XElement("Amount", Money(applied.Sum(a => Amount(a.Element("PaymentAmount"))))),
                applied.Select(a => new XElement("AppliedToTxnRet", a.Elements())));
            _company.Add(payment);
            Save();
            return payment;
        }

        /// <summary>
        /// The company's object of that kind whose key element holds the reference's value; else
        /// QuickBooks' invalid reference error.
        /// </summary>
        XElement Find(string kind, string key, XElement reference, string label)
        {
            string value = reference == null ? "" : (reference.Element(key) ?? reference).Value;
            XElement found = _company.Elements(kind).FirstOrDefault(e => (string)e.Element(key) == value);
            if (found == null)
            {
                throw new QBError(3140, "There is an invalid reference to QuickBooks " + label + " \"" + value + "\".");
            }
            return found;
        }

        string NewTxnID()
        {
            return (_company.Elements().Count(e => e.Element("TxnID") != null) + 1) + "-" + DateTime.Now.Ticks;
        }

        void Change(XElement amount, decimal by)
        {
            amount.Value = Money(Amount(amount) + by);
        }

        static decimal Amount(XElement amount)
        {
            return amount == null ? 0 : decimal.Parse(amount.Value, CultureInfo.InvariantCulture);
        }

        static string Money(decimal value)
        {
            return value.ToString("0.00", CultureInfo.InvariantCulture);
        }

        void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FileName));
            _company.Save(FileName);
        }
    }
}
