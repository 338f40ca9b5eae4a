/*
 * Binds BatchStatement fields to fixed column positions in a remittance CSV record for CsvHelper,
 * so fields are matched by position rather than by header name.
 */
using CsvHelper.Configuration;

namespace BatchComms
{
  public class BatchRemittanceMap : ClassMap<BatchStatement>
  {
    public BatchRemittanceMap()
    {
      Map(m => m.TransType).Index(0);
      Map(m => m.TransactionDate).Index(1);
      Map(m => m.PubSAN).Index(2);
      Map(m => m.PubEAN).Index(3);
      Map(m => m.BooksellerSAN).Index(4);
      Map(m => m.BooksellerEAN).Index(5);
      Map(m => m.PubName).Index(6);
      Map(m => m.BooksellerName).Index(7);
      Map(m => m.TransactionNo).Index(8);
      Map(m => m.Currency).Index(9);
      Map(m => m.paymentDate).Index(10);
      // Columns 11, 16 to 18 and 21 are skipped; DueDate and both status fields have no column in
      // this layout.
      Map(m => m.OriginalValue).Index(12);
      Map(m => m.VatElement).Index(13);
      Map(m => m.ValueOS).Index(14);
      Map(m => m.VatElement2).Index(15);
      Map(m => m.DeliverySAN).Index(19);
      Map(m => m.DeliveryEAN).Index(20);
      Map(m => m.InvoiceNo).Index(22);
    }
  }
}
