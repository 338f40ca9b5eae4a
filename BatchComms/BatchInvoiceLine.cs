/*
 * Holds one invoice line as raw text fields read from CSV, with a line total worked out from the
 * discounted unit price and the supplied quantity.
 */
namespace BatchComms
{
    public class BatchInvoiceLine
    {
        public string SupplierGLN;
        public string InvoiceNo;
        public string OrderNo;
        public string Date;
        public string TotalInvoiceValue;
        public string ISBN;
        public string Title;
        public string SuppliedQty;
        public string LineValue;
        public string UnitPrice;
        public string VATCode;
        public string PublisherPrice;
        public string UnitPriceAfterDiscount;
        public string Discount;

        /// <summary>
        /// Returns zero when either value fails to parse, such as a blank price or a quantity of
        /// "2.5"; a price of "3.50" with a quantity of "4" gives 14.00.
        /// </summary>
        public decimal LineValueAfterDiscount
        {
            get {
                decimal unitPrice;
                if (decimal.TryParse(this.UnitPriceAfterDiscount, out unitPrice))
                {
                    int qty;
                    if (int.TryParse(this.SuppliedQty, out qty))
                    {
                        return unitPrice * qty;
                    }
                }
                return decimal.Zero;
            }
        }

    }
}
