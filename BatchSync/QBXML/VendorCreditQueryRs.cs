/*
 * Maps the VendorCreditQueryRs element for XML serialization and exposes its VendorCreditRet
 * child, which stays null when that element is missing.
 */
using System.Xml.Serialization;

namespace BatchSync.QBXML
{
    [XmlRoot(ElementName = "VendorCreditQueryRs")]
    public class VendorCreditQueryRs
    {
        [XmlElement(ElementName = "VendorCreditRet")]
        public VendorCreditRet VendorCreditRet { get; set; }
    }
}
