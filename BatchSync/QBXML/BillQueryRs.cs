/*
 * Maps the BillQueryRs XML element to a class that exposes its BillRet child element for XML
 * serialization.
 */
using System.Xml.Serialization;

namespace BatchSync.QBXML
{
    [XmlRoot(ElementName = "BillQueryRs")]
    public class BillQueryRs
    {
        [XmlElement(ElementName = "BillRet")]
        public BillRet BillRet { get; set; }
    }
}
