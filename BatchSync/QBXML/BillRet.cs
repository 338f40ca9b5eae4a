/*
 * Holds only the found bill's TxnID, which payments apply to.
 */
using System.Xml.Serialization;

namespace BatchSync.QBXML
{
    [XmlRoot(ElementName = "BillRet")]
    public class BillRet
    {
        [XmlElement(ElementName = "TxnID")]
        public string TxnID { get; set; }
    }
}
