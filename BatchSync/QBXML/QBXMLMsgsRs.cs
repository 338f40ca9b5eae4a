/*
 * Holds the children of the response-message container for XML serialization: a bill-add, a
 * bill-query and a vendor-credit-query response. XmlSerializer leaves each one null when its
 * element is absent, so callers check the property for the response they expect.
 */
using System.Xml.Serialization;

namespace BatchSync.QBXML
{
    [XmlRoot(ElementName = "QBXMLMsgsRs")]
    public class QBXMLMsgsRs
    {
        [XmlElement(ElementName = "BillAddRs")]
        public BillAddRs BillAddRs { get; set; }

        [XmlElement(ElementName = "BillQueryRs")]
        public BillQueryRs BillQueryRs { get; set; }

        [XmlElement(ElementName = "VendorCreditQueryRs")]
        public VendorCreditQueryRs VendorCreditQueryRs { get; set; }
    }
}
