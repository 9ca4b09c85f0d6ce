/*
 * Models an accounts-receivable invoice: header amounts, string dates and integer codes, a second
 * set of CA_ totals for holdback and GST, PST and HST, links to progress and unitary billing
 * records, and its lines as InvoiceLine structs. All totals are stored values; nothing here sums
 * the lines or keeps the CA_ fields in step with the general ones.
 */
using System.Collections.Generic;

namespace ZalriRix.BusinessObjects.AR
{
    public class ReceivableInvoice
    {
        public decimal RecordNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public string InvoiceDate { get; set; }
        public decimal Job { get; set; }
        public decimal Phase { get; set; }
        public string Description { get; set; }
        public int TaxDistrict { get; set; }
        public string ClientPurchaseOrderNumber { get; set; }
        public string DueDate { get; set; }
        public int InvoiceType { get; set; }
        public int Status { get; set; }
        public string UserDefined1 { get; set; }
        public string UserDefined2 { get; set; }
        public decimal DiscountAvailable { get; set; }
        public decimal Retention { get; set; }
        public decimal SalesTax { get; set; }
        public decimal Paid { get; set; }
        public decimal DiscountCredit { get; set; }
        public decimal InvoiceTotal { get; set; }
        public decimal Balance { get; set; }
        public decimal NetDue { get; set; }
        public decimal TaxableTotal { get; set; }
        public int Period { get; set; }
        public decimal LedgerReference { get; set; }
        public decimal NonTaxableTotal { get; set; }
        public string EntryDate { get; set; }
        public decimal TotalPaid { get; set; }
        public string UserName { get; set; }
        public int HotList { get; set; }
        public string Notes { get; set; }
        public string ImageFile { get; set; }
        public decimal VoidedInvoiceRecord { get; set; }
        /// <summary>
        /// The CA_ amounts are independent properties; setting CA_HoldbackBilled, for instance,
        /// does not change CA_HoldbackRemaining.
        /// </summary>
        public decimal CA_Total { get; set; }
        public decimal CA_HoldbackAmount { get; set; }
        public decimal CA_HoldbackBilled { get; set; }
        public decimal CA_HoldbackRemaining { get; set; }
        public decimal CA_PSTTaxable { get; set; }
        public decimal CA_PSTAmount { get; set; }
        public decimal CA_GSTTaxable { get; set; }
        public decimal CA_GSTAmount { get; set; }
        public decimal CA_HSTTaxable { get; set; }
        public decimal CA_HSTAmount { get; set; }
        public decimal CA_InvoiceAmount { get; set; }
        public int PostingYear { get; set; }
        public decimal ProgressBillingRecordNumber { get; set; }
        public decimal UnitaryBillingRecordNumber { get; set; }

        public bool InvoiceCreatedFromTimeAndMaterialsBilling { get; set; }
        public bool InvoiceHasJobCostsFromTimeAndMaterialsBilling { get; set; }
        public string JobCostGrid { get; set; }

        /// <summary>
        /// Created with each instance, so a new invoice has an empty, non-null line list.
        /// </summary>
        public List<InvoiceLine> InvoiceLines = new List<InvoiceLine>();

        /// <summary>
        /// Each line is a struct, so items read from InvoiceLines are copies; to change a field,
        /// copy the line, edit it and assign it back to its index.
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
            public decimal Total;
            public bool Taxable;
            public decimal HoldbackRate;
            public decimal HoldbackAmount;
            public decimal InvoiceAmount;
            public bool GSTisTaxable;
            public decimal GSTAmount;
            public bool PSTisTaxable;
            public decimal PSTAmount;
            public bool HSTisTaxable;
            public decimal HSTAmount;
            public decimal Account;
            public decimal Subaccount;
            public decimal CostCode;
            public string UserDefined1;
        }
    }
}
