/*
 * Status attributes of a bill-add response, which AddBill logs as the outcome.
 */
using System.Xml.Serialization;

namespace BatchSync.QBXML
{
    [XmlRoot(ElementName = "BillAddRs")]
    public class BillAddRs
    {
        [XmlAttribute(AttributeName = "statusCode")]
        public int StatusCode { get; set; }

        [XmlAttribute(AttributeName = "statusMessage")]
        public string StatusMessage { get; set; }
    }
}
