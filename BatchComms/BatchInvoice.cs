/*
 * Holds one invoice header row read from delimited text, with every value kept as an unparsed
 * string. BatchInvoiceMap binds the first thirteen columns to these fields by position, not by
 * header name.
 */
using CsvHelper.Configuration;
using System;
using System.Linq;

namespace BatchComms
{
    public class BatchInvoice
    {
        public string DeliveredTo;
        public string BarcodeRef;
        public string InvoiceNo;
        public string OrderNo;
        public string CustomerRef;
        public string DeliveryNoteNo;
        public string Supplier;
        public string Currency;
        public string InvoiceDate;
        public string OriginalVal;
        public string OutstandingVal;
        public string DueDate;
        public string TransNo;
        /// <summary>
        /// BatchInvoiceMap gives this field no column index, so reading rows through that map
        /// leaves it unset.
        /// </summary>
        public string InvoiceLinesRawCSV;
    }
    public class BatchInvoiceMap : ClassMap<BatchInvoice>
    {
        public BatchInvoiceMap()
        {
            // Indexes are zero-based, so a row's first column fills DeliveredTo. Only the numbers
            // set the mapping, so reordering these calls changes nothing.
            Map(m => m.DeliveredTo).Index(0);
            Map(m => m.BarcodeRef).Index(1);
            Map(m => m.InvoiceNo).Index(2);
            Map(m => m.OrderNo).Index(3);
            Map(m => m.CustomerRef).Index(4);
            Map(m => m.DeliveryNoteNo).Index(5);
            Map(m => m.Supplier).Index(6);
            Map(m => m.Currency).Index(7);
            Map(m => m.InvoiceDate).Index(8);
            Map(m => m.OriginalVal).Index(9);
            Map(m => m.OutstandingVal).Index(10);
            Map(m => m.DueDate).Index(11);
            Map(m => m.TransNo).Index(12);
        }
    }
}
