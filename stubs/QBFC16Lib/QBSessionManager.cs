// Stand-in for QBFC16's session manager, request set and response objects (no COM or QuickBooks
// here). As QBFC does, a request set is written as qbXML; QBCompany answers it.
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace QBFC16Lib
{
    public class QBSessionManager
    {
        bool _connected;
        QBCompany _company;

        public void OpenConnection2(string appID, string appName, ENConnectionType connType)
        {
            // Only records that a connection is open: appID, appName and connType are ignored and
            // nothing can fail here, whereas QBFC's OpenConnection2 connects to a running
            // QuickBooks and throws a COMException when it cannot.
            _connected = true;
        }

        public void BeginSession(string qbFile, ENOpenMode openMode)
        {
            if (!_connected)
            {
                throw new COMException("A QuickBooks connection has not been opened.");
            }
            // Both arguments are ignored and each call builds a new QBCompany, whereas QBFC opens
            // the named company file in the given mode and fails when it cannot.
            _company = new QBCompany();
        }

        public void EndSession()
        {
            _company = null;
        }

        public void CloseConnection()
        {
            _connected = false;
        }

        public IMsgSetRequest CreateMsgSetRequest(string Country, short qbXMLMajorVersion, short qbXMLMinorVersion)
        {
            // Country is ignored, whereas QBFC builds the request set for that country's edition;
            // here the version pair only becomes the text of the qbxml instruction.
            return new QBMsgSetRequest(qbXMLMajorVersion + "." + qbXMLMinorVersion);
        }

        public IMsgSetResponse DoRequests(IMsgSetRequest request)
        {
            if (_company == null)
            {
                throw new COMException("A QuickBooks session has not begun.");
            }
            return new QBMsgSetResponse(_company.Answer(((QBMsgSetRequest)request).Messages));
        }
    }

    public class QBMsgSetRequest : IMsgSetRequest, IAttributesRqSet
    {
        public readonly XElement Messages = new XElement("QBXMLMsgsRq");
        string _version;

        public QBMsgSetRequest(string version)
        {
            _version = version;
        }

        public ENRqOnError OnError { get; set; }

        public IAttributesRqSet Attributes { get { return this; } }

        /// <summary>
        /// Queries are filled in on the request element itself, adds on the element inside it.
        /// </summary>
        QBNode Append(string request, bool inner)
        {
            var rq = new XElement(request + "Rq", new XAttribute("requestID", Messages.Elements().Count()));
            Messages.Add(rq);
            if (inner)
            {
                rq.Add(new XElement(request));
                return new QBNode(rq.Element(request));
            }
            return new QBNode(rq);
        }

        public IHostQuery AppendHostQueryRq() { return Append("HostQuery", false); }
        public IAccountQuery AppendAccountQueryRq() { return Append("AccountQuery", false); }
        public IBillQuery AppendBillQueryRq() { return Append("BillQuery", false); }
        public IVendorCreditQuery AppendVendorCreditQueryRq() { return Append("VendorCreditQuery", false); }
        public IBillAdd AppendBillAddRq() { return Append("BillAdd", true); }
        public IBillPaymentCheckAdd AppendBillPaymentCheckAddRq() { return Append("BillPaymentCheckAdd", true); }

        public string ToXMLString()
        {
            Messages.SetAttributeValue("onError", new[] { "stopOnError", "continueOnError", "rollbackOnError" }[(int)OnError]);
            return "<?xml version=\"1.0\"?>\n<?qbxml version=\"" + _version + "\"?>\n" + new XElement("QBXML", Messages);
        }
    }

    public class QBMsgSetResponse : IMsgSetResponse, IResponseList
    {
        XElement _messages;

        public QBMsgSetResponse(XElement messages)
        {
            _messages = messages;
        }

        public IResponseList ResponseList { get { return this; } }
        public IResponse GetAt(int index) { return new QBResponse(_messages.Elements().ElementAt(index)); }

        public string ToXMLString()
        {
            return "<?xml version=\"1.0\"?>\n" + new XElement("QBXML", _messages);
        }
    }

    public class QBResponse : IResponse
    {
        XElement _rs;

        public QBResponse(XElement rs)
        {
            _rs = rs;
        }

        public int StatusCode { get { return (int)_rs.Attribute("statusCode"); } }
        public string StatusMessage { get { return (string)_rs.Attribute("statusMessage"); } }

        /// <summary>
        /// A query's list of returned objects (HostQuery's one HostRet), or the one object an add returns.
        /// </summary>
        public object Detail
        {
            get
            {
                string name = _rs.Name.LocalName;
                if (name.EndsWith("QueryRs") && name != "HostQueryRs")
                {
                    return new QBList(_rs, name.Replace("QueryRs", "Ret"));
                }
                XElement ret = _rs.Elements().FirstOrDefault();
                return ret == null ? null : new QBNode(ret);
            }
        }
    }

    /// <summary>
    /// One qbXML element. Each member that a caller reaches is the child element of that name; the
    /// value types set and read the element's text.
    /// </summary>
    public class QBNode : IHostQuery, IAccountQuery, IBillQuery, IORBillQuery, IVendorCreditQuery, IORTxnQuery, IBillAdd,
        IExpenseLineAdd, IBillPaymentCheckAdd, IAppliedToTxnAdd, ISetCredit, IORCheckPrint, IQBBaseRef, IHostRet, IAccountRet,
        IQBStringType, IQBIDType, IQBAmountType, IQBDateType, IQBBoolType
    {
        XElement _element;

        public QBNode(XElement element)
        {
            _element = element;
        }

        QBNode Child(string name)
        {
            if (_element.Element(name) == null)
            {
                _element.Add(new XElement(name));
            }
            return new QBNode(_element.Element(name));
        }

        public IGUIDList OwnerIDList { get { return new QBList(_element, "OwnerID"); } }
        public IBSTRList RefNumberList { get { return new QBList(_element, "RefNumber"); } }
        public IBSTRList SupportedQBXMLVersionList { get { return new QBList(_element, "SupportedQBXMLVersion"); } }
        public IExpenseLineAddList ExpenseLineAddList { get { return new QBList(_element, "ExpenseLineAdd"); } }
        public IAppliedToTxnAddList AppliedToTxnAddList { get { return new QBList(_element, "AppliedToTxnAdd"); } }
        public ISetCreditList SetCreditList { get { return new QBList(_element, "SetCredit"); } }
        public IORBillQuery ORBillQuery { get { return this; } }
        public IORTxnQuery ORTxnQuery { get { return this; } }
        public IORCheckPrint ORCheckPrint { get { return this; } }
        public IQBBaseRef VendorRef { get { return Child("VendorRef"); } }
        public IQBBaseRef PayeeEntityRef { get { return Child("PayeeEntityRef"); } }
        public IQBBaseRef BankAccountRef { get { return Child("BankAccountRef"); } }
        public IQBBaseRef AccountRef { get { return Child("AccountRef"); } }
        public IQBBaseRef SalesTaxCodeRef { get { return Child("SalesTaxCodeRef"); } }
        public IQBStringType Name { get { return Child("Name"); } }
        public IQBStringType FullName { get { return Child("FullName"); } }
        public IQBStringType RefNumber { get { return Child("RefNumber"); } }
        public IQBStringType Memo { get { return Child("Memo"); } }
        public IQBDateType TxnDate { get { return Child("TxnDate"); } }
        public IQBAmountType Amount { get { return Child("Amount"); } }
        public IQBAmountType TaxAmount { get { return Child("TaxAmount"); } }
        public IQBAmountType PaymentAmount { get { return Child("PaymentAmount"); } }
        public IQBAmountType AppliedAmount { get { return Child("AppliedAmount"); } }
        public IQBIDType TxnID { get { return Child("TxnID"); } }
        public IQBIDType CreditTxnID { get { return Child("CreditTxnID"); } }
        public IQBBoolType IsToBePrinted { get { return Child("IsToBePrinted"); } }

        public void SetValue(string val) { _element.Value = val; }
        public void SetValue(double val) { _element.Value = val.ToString("0.00", CultureInfo.InvariantCulture); }
        public void SetValue(DateTime val) { _element.Value = val.ToString("yyyy-MM-dd"); }
        public void SetValue(bool val) { _element.Value = val ? "true" : "false"; }
        public string GetValue() { return _element.Value; }
    }

    /// <summary>
    /// The repeated child elements of one name: qbXML writes a list as its items alone.
    /// </summary>
    public class QBList : IBSTRList, IGUIDList, IAccountRetList, IExpenseLineAddList, IAppliedToTxnAddList, ISetCreditList
    {
        XElement _parent;
        string _item;

        public QBList(XElement parent, string item)
        {
            _parent = parent;
            _item = item;
        }

        public int Count { get { return _parent.Elements(_item).Count(); } }
        public void Add(string addValue) { _parent.Add(new XElement(_item, addValue)); }
        public string GetAt(int index) { return _parent.Elements(_item).ElementAt(index).Value; }
        IAccountRet IAccountRetList.GetAt(int index) { return new QBNode(_parent.Elements(_item).ElementAt(index)); }

        QBNode Append()
        {
            _parent.Add(new XElement(_item));
            return new QBNode(_parent.Elements(_item).Last());
        }

        IExpenseLineAdd IExpenseLineAddList.Append() { return Append(); }
        IAppliedToTxnAdd IAppliedToTxnAddList.Append() { return Append(); }
        ISetCredit ISetCreditList.Append() { return Append(); }
    }
}
