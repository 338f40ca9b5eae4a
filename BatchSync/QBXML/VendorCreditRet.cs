/*
 * Holds only the credit's TxnID, which PayBills sets against the first bill.
 */
using System.Xml.Serialization;

namespace BatchSync.QBXML
{
    [XmlRoot(ElementName = "VendorCreditRet")]
    public class VendorCreditRet
    {
        [XmlElement(ElementName = "TxnID")]
        public string TxnID { get; set; }
    }
}
