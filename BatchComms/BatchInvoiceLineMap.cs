/*
 * Maps fourteen columns of an invoice line row onto BatchInvoiceLine members by zero-based
 * position, one Map call per column.
 */
using CsvHelper.Configuration;
using System;
using System.Linq;
using CsvHelper;
using CsvHelper.Configuration.Attributes;

namespace BatchComms
{
    public class BatchInvoiceLineMap : ClassMap<BatchInvoiceLine>
    {
        public BatchInvoiceLineMap()
        {
            Map(m => m.SupplierGLN).Index(0);
            Map(m => m.InvoiceNo).Index(1);
            Map(m => m.OrderNo).Index(2);
            Map(m => m.Date).Index(3);
            Map(m => m.TotalInvoiceValue).Index(4);
            Map(m => m.ISBN).Index(5);
            Map(m => m.Title).Index(6);
            Map(m => m.SuppliedQty).Index(7);
            Map(m => m.LineValue).Index(8);
            Map(m => m.UnitPrice).Index(9);
            Map(m => m.VATCode).Index(10);
            Map(m => m.PublisherPrice).Index(11);
            Map(m => m.UnitPriceAfterDiscount).Index(12);
            // Index 13 is the fourteenth and last column this map reads, so it ignores any later
            // columns in a row.
            Map(m => m.Discount).Index(13);
        }
    }
}
