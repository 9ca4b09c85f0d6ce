/*
 * Holds one receivable invoice as plain data: header properties plus an InvoiceLines list of
 * InvoiceLine structs. No member computes or checks anything. Totals such as InvoiceTotal, Balance
 * and the CA_ amounts hold whatever the caller assigns and are not kept in step with the lines.
 * Dates are stored as strings.
 */
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.BusinessObjects.AR
{
    public class ReceivableInvoice
    {
        /// <summary>
        /// InvoiceLine is a value type, so an element read from InvoiceLines is a copy. Edits reach
        /// the list only when the copy is stored back by index.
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
            /// <summary>
            /// Taxable sits beside the separate per-tax flags. This class sets none of them, so a
            /// line can carry any combination.
            /// </summary>
            public bool Taxable;

            /// <summary>
            /// HoldbackRate and HoldbackAmount are both stored, and nothing here derives one from
            /// the other.
            /// </summary>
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
        /// These CA_ properties are header-level amounts, held apart from the per-line GST, PST,
        /// HST and holdback fields. No code here sums the lines into them.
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
        /// <summary>
        /// These two time-and-materials flags each default to false and are set independently of
        /// each other.
        /// </summary>
        public bool InvoiceCreatedFromTimeAndMaterialsBilling { get; set; }
        public bool InvoiceHasJobCostsFromTimeAndMaterialsBilling { get; set; }
        public string JobCostGrid { get; set; }

        /// <summary>
        /// This public field starts as an empty list, so a new invoice has zero lines rather than
        /// null. Unlike PayableInvoice, this class offers no lookup by line number.
        /// </summary>
        public List<InvoiceLine> InvoiceLines = new List<InvoiceLine>();
    }
}
