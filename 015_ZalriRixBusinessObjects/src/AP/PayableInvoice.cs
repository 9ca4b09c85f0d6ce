/*
 * Models an accounts-payable invoice: a header of amounts, string dates and integer codes, plus
 * its lines in a list of InvoiceLine structs and a list of warning message strings. Header totals
 * such as InvoiceBalance and InvoiceNet are stored values; nothing in the class works them out
 * from the lines. GetLineByLineNumber searches whatever line list it is given and reads no
 * instance state, so it works on this invoice's lines only when they are passed in.
 */
using System.Collections.Generic;

namespace ZalriRix.BusinessObjects.AP
{
    public class PayableInvoice
    {
        public decimal RecordNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public string PurchaseOrderNumber { get; set; }
        public string ContractNumber { get; set; }
        public decimal Vendor { get; set; }
        public decimal Job { get; set; }
        public decimal Phase { get; set; }
        public string Description { get; set; }
        public string InvoiceDate { get; set; }
        public string DueDate { get; set; }
        public string ReferenceNumber { get; set; }
        public string DiscountDate { get; set; }
        public int InvoiceType { get; set; }
        public int Status { get; set; }
        public string Payee2 { get; set; }
        public string UserDefined1 { get; set; }
        public string UserDefined2 { get; set; }
        public decimal DiscountAvailable { get; set; }
        public decimal Retention { get; set; }
        public decimal SetToPay { get; set; }
        public decimal Paid { get; set; }
        public decimal DiscountTaken { get; set; }
        public decimal InvoiceTotal { get; set; }
        public decimal Variance { get; set; }
        public decimal Freight { get; set; }
        public decimal TotalPaid { get; set; }
        public decimal InvoiceBalance { get; set; }
        public decimal InvoiceNet { get; set; }
        public int Period { get; set; }
        public string EntryDate { get; set; }
        public decimal LedgerReference { get; set; }
        public string UserName { get; set; }
        public int BatchNumber { get; set; }
        public int HotList { get; set; }
        public string ShippingNumber { get; set; }
        public decimal WorkersComp { get; set; }
        public decimal UseTaxRate { get; set; }
        public string Notes { get; set; }
        public decimal VoidedInvoiceRecord { get; set; }
        public decimal PurchaseOrderRecordNumber { get; set; }
        public bool InvoiceHasJobCostsFromTimeAndMaterialsBilling { get; set; }
        public string JobCostGrid { get; set; }
        public int PostingYear { get; set; }

        /// <summary>
        /// Both lists are created with each instance, so a new invoice starts with empty lists
        /// rather than null ones.
        /// </summary>
        public List<InvoiceLine> InvoiceLines = new List<InvoiceLine>();
        public List<string> DisplayedWarningMessages = new List<string>();

        /// <summary>
        /// InvoiceLine is a struct, so reading a line from the list yields a copy; changing a field
        /// means assigning the whole struct back, because writing list[i].Price directly does not
        /// compile.
        /// </summary>
        public struct InvoiceLine
        {
            public decimal RecordNumber;
            public int LineNumber;
            public decimal PartNumber;
            public string PartDescription;
            public string AlphaPartNumber;
            public string Unit;
            public decimal Quantity;
            public decimal Price;
            public decimal ExtendedTotal;
            public decimal HoldbackAmount;
            public decimal InvoiceAmount;
            public decimal GSTAmount;
            public decimal PSTAmount;
            public decimal HSTAmount;
            public decimal Account;
            public decimal Subaccount;
            public int Location;
            public string PartSerialNumber;
            public string UserDefined1;
            public bool GSTisTaxable;
            public bool GSTAmountOverriden;
            public bool PSTisTaxable;
            public bool PSTAmountOverriden;
            public bool HSTisTaxable;
            public bool HSTAmountOverriden;
            public bool HoldbackAmountOverriden;
            public string LineReferenceGUID;
        }

        /// <summary>
        /// Walks the list from the start and returns the first line whose LineNumber matches; with
        /// lines numbered 1, 2, 2, asking for 2 gives the first of the two. An empty list, or a
        /// number that is absent, falls through to the default return below.
        /// </summary>
        public InvoiceLine GetLineByLineNumber(List<InvoiceLine> invoiceLines, int lineNumber)
        {
            foreach (var invoiceLine in invoiceLines)
            {
                if (invoiceLine.LineNumber == lineNumber)
                {
                    return invoiceLine;
                }
            }
            // The not-found result is a default struct: LineNumber 0, all amounts 0, strings null
            // and flags false. A caller cannot tell it apart from a real line numbered 0 with no
            // data, so check LineNumber against the number asked for.
            return new InvoiceLine();
        }
    }
}
