/*
 * Holds one statement or remittance row as text fields filled by CSV mapping, plus views that
 * parse those fields on demand. The setters for the EAN, transaction-number and invoice-number
 * properties remove every single quote, so '12345 is stored as 12345. The number and date getters
 * fall back to a default instead of throwing.
 */
using System;
using CsvHelper.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace BatchComms
{
    public class BatchStatement
    {
        public string BooksellerSAN;
        private string _booksellerEAN;
        public string BooksellerName;
        public string PubSAN;
        private string _pubEAN;
        public string PubName;
        public string DeliverySAN;
        private string _deliveryEAN;
        public string TransactionDate;
        private string _transactionNo;
        public string TransType;
        public string DueDate;
        public string Currency;
        public string OriginalValue;
        public string VatElement;
        public string ValueOS;
        public string VatElement2;
        public string CurrentStatus;
        public string NewStatus;
        private string _invoiceNo;

        public bool isRemittance;
        public string paymentDate;

        public string BooksellerEAN
        {
            get { return _booksellerEAN; }
            // Replace is called on the incoming value, so assigning null throws here and in the
            // other setters that strip quotes.
            set { _booksellerEAN = value.Replace("'", ""); }
        }
        public string PubEAN
        {
            get { return _pubEAN; }
            set { _pubEAN = value.Replace("'", ""); }
        }
        public string DeliveryEAN
        {
            get { return _deliveryEAN; }
            set { _deliveryEAN = value.Replace("'", ""); }
        }

        /// <summary>
        /// Returns null for a blank or unparseable date; parsing uses the current culture's date
        /// formats.
        /// </summary>
        public DateTime? TransactionDateParsed
        {
            get
            {
                if (!String.IsNullOrEmpty(TransactionDate))
                {
                    DateTime tempDate;
                    if (DateTime.TryParse(TransactionDate, out tempDate))
                    {
                        return tempDate;
                    }
                }
                return null;
            }
        }

        public string TransactionNo
        {
            get { return _transactionNo; }
            set { _transactionNo = value.Replace("'", ""); }
        }

        public string InvoiceNo
        {
            get { return _invoiceNo; }
            set { _invoiceNo = value.Replace("'", ""); }
        }

        /// <summary>
        /// Yields 0 when OriginalValue is missing or not numeric, because TryParse sets its out
        /// value to 0 when it fails.
        /// </summary>
        public double OriginalValueDouble
        {
            get
            {
                double localVal = 0;
                double.TryParse(OriginalValue, out localVal);
                return localVal;
            }
        }

        /// <summary>
        /// Falls back to the original value when ValueOS does not parse, so an empty ValueOS with
        /// an OriginalValue of "120.50" gives 120.50.
        /// </summary>
        public double ValueOutstanding
        {
            get
            {
                double localVal;
                if (!double.TryParse(ValueOS, out localVal))
                    localVal = this.OriginalValueDouble;
                return localVal;
            }
        }

        /// <summary>
        /// Credits show the transaction number in brackets; every other type shows the invoice
        /// number.
        /// </summary>
        public override string ToString()
        {
                    if (TransType == "CREDIT")
                        return TransactionDate + " [" + TransactionNo + "] " + PubName + " " + TransType + " [" + OriginalValue + " " + Currency + "]";
                    else 
            return TransactionDate + " [" + InvoiceNo + "] " + PubName + " " + TransType + " [" + OriginalValue + " " + Currency + "]";
        }

        /// <summary>
        /// Case-insensitive, unlike the exact "CREDIT" match in ToString; throws if TransType is
        /// null.
        /// </summary>
        public bool IsCredit
        {
            get { return TransType.ToUpper() == "CREDIT"; }
        }
    }
}
