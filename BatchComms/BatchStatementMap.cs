/*
 * Binds the same BatchStatement type to a statement CSV layout of 20 positional columns, 0 to 19,
 * each one mapped, with the bookseller, publisher and delivery identifiers first.
 */
using CsvHelper.Configuration;

namespace BatchComms
{
  public class BatchStatementMap : ClassMap<BatchStatement>
  {
    public BatchStatementMap()
    {
      Map(m => m.BooksellerSAN).Index(0);
      Map(m => m.BooksellerEAN).Index(1);
      Map(m => m.BooksellerName).Index(2);
      Map(m => m.PubSAN).Index(3);
      Map(m => m.PubEAN).Index(4);
      Map(m => m.PubName).Index(5);
      Map(m => m.DeliverySAN).Index(6);
      Map(m => m.DeliveryEAN).Index(7);
      Map(m => m.TransactionDate).Index(8);
      Map(m => m.TransactionNo).Index(9);
      Map(m => m.TransType).Index(10);
      // Only this layout maps DueDate and the status columns, and it has no paymentDate column.
      Map(m => m.DueDate).Index(11);
      Map(m => m.Currency).Index(12);
      Map(m => m.OriginalValue).Index(13);
      Map(m => m.VatElement).Index(14);
      Map(m => m.ValueOS).Index(15);
      Map(m => m.VatElement2).Index(16);
      Map(m => m.CurrentStatus).Index(17);
      Map(m => m.NewStatus).Index(18);
      Map(m => m.InvoiceNo).Index(19);
    }
  }
}
