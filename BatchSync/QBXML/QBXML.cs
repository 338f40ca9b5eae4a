/*
 * Root of the XML serialization model: the QBXML element, whose QBXMLMsgsRs child holds the
 * response messages.
 */
using System.Xml.Serialization;

namespace BatchSync.QBXML
{
    [XmlRoot(ElementName = "QBXML")]
    public class QBXML
    {
        [XmlElement(ElementName = "QBXMLMsgsRs")]
        public QBXMLMsgsRs QBXMLMsgsRs { get; set; }
    }
}
