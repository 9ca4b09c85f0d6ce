/*
 * Defines a service invoice record: order and invoice numbers, client and site address, call,
 * dispatch, schedule, start and finish times, policy and contract details, payment and tax totals,
 * and a list of InvoiceLine structs. Every member is plain data, so nothing computes totals,
 * applies markup or tax, or acts on the lock flags. Lines are value types held in a public List
 * field, so edits go through a copy written back by index.
 */
using System.Collections.Generic;

namespace ZalriRix.BusinessObjects.Service
{
    public class ServiceInvoice
    {
        public decimal RecordNumber { get; set; }
        public string OrderNumber { get; set; }
        public string InvoiceNumber { get; set; }
        public decimal ClientNumber { get; set; }
        /// <summary>
        /// Dates are strings and each time of day is a separate string (CallDate with CallTime, and
        /// so on); nothing here joins or parses them.
        /// </summary>
        public string OrderDate { get; set; }
        public string Description { get; set; }
        public decimal Location { get; set; }
        public string ContactName { get; set; }
        public string PhoneNumber { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Map { get; set; }
        public string CrossStreet { get; set; }
        public string DueDate { get; set; }
        public string DiscountDate { get; set; }
        public string ClientPurchaseOrderNumber { get; set; }
        public string RefernceInvoiceNumber { get; set; }
        public string UserDefined1 { get; set; }
        public string UserDefined2 { get; set; }
        public string CreditCardNumber { get; set; }
        public string ExpirationDate { get; set; }
        public string CardHolder { get; set; }
        /// <summary>
        /// Deposit, Paid, Payment and TotalPaid are separate stored amounts, and none is derived
        /// from another here.
        /// </summary>
        public decimal Deposit { get; set; }
        public decimal DiscountAvailable { get; set; }
        public decimal SalesTax { get; set; }
        public decimal DiscountCredit { get; set; }
        public string InvoiceDate { get; set; }

        public decimal Paid { get; set; }
        public string CallDate { get; set; }
        public string CallTime { get; set; }
        public string DispatchDate { get; set; }
        public string DispatchTime { get; set; }
        public string ScheduleDate { get; set; }
        public string ScheduleTime { get; set; }
        public string StartDate { get; set; }
        public string StartTime { get; set; }
        public string FinishDate { get; set; }
        public string FinishTime { get; set; }
        public decimal EstimatedHours { get; set; }
        public decimal ActualHours { get; set; }
        public string PolicyNumber { get; set; }
        public string PolicyPhoneNumber { get; set; }
        public string PolicyAddress1 { get; set; }
        public string PolicyAddress2 { get; set; }
        public string PolicyCityStateZip { get; set; }
        public string PolicyType { get; set; }
        public decimal PolicyDeductible { get; set; }
        public int RouteNumber { get; set; }
        public string ContractStartDate { get; set; }
        public string ContractExpirationDate { get; set; }
        public string BillingDate { get; set; }
        public decimal Technician { get; set; }
        public decimal SalesPerson { get; set; }
        public int InvoiceType { get; set; }
        public int Status { get; set; }
        public int Priority { get; set; }
        public int Source { get; set; }
        public int TaxDistrict { get; set; }
        
        public decimal Payment { get; set; }

        /// <summary>
        /// InvoiceTotal, InvoiceBalance and NetDue are assigned, not summed from InvoiceLines, so
        /// they change only when set.
        /// </summary>
        public decimal InvoiceTotal { get; set; }
        public decimal InvoiceBalance { get; set; }
        public decimal NetDue { get; set; }
        public decimal TaxableTotal { get; set; }
        public decimal NonTaxableTotal { get; set; }
        public decimal TotalPaid { get; set; }
        public int Period { get; set; }
        public int BillingCycle { get; set; }
        public int ServiceArea { get; set; }
        public decimal LedgerReference { get; set; }
        public string ShopNotes { get; set; }
        public string Notes { get; set; }
        public string ImageFile { get; set; }
        public decimal Job { get; set; }
        public string ResaleNumber { get; set; }
        public int LockEdit { get; set; }
        public string EntryDate { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// Taxable and non-taxable figures run in parallel pairs: grid total, markup percent, total
        /// markup, extended total and billing amount; no member applies a percent to a total.
        /// </summary>
        public decimal TaxableGridTotal { get; set; }
        public decimal NonTaxableGridTotal { get; set; }
        public decimal TaxableMarkupPercent { get; set; }
        public decimal NonTaxableMarkupPercent { get; set; }
        public decimal TaxableTotalMarkup { get; set; }
        public decimal NonTaxableTotalMarkup { get; set; }

        public decimal TaxableExtendedTotal { get; set; }
        public decimal NonTaxableExtendedTotal { get; set; }

        public decimal TaxableBillingAmount { get; set; }
        public decimal NonTaxableBillingAmount { get; set; }

        /// <summary>
        /// Each lock flag pairs with one billing amount above it, but setting the flag does not
        /// stop that amount from being changed through its setter.
        /// </summary>
        public bool LockTaxableBillingAmount { get; set; }
        public bool LockNonTaxableBillingAmount { get; set; }

        /// <summary>
        /// Holds a record number as a decimal, which is zero on a new invoice.
        /// </summary>
        public decimal VoidedInvoiceRecord { get; set; }

        /// <summary>
        /// The CA_ taxable and amount figures come in PST, GST and HST pairs, kept apart from
        /// SalesTax and the taxable totals.
        /// </summary>
        public decimal CA_PSTTaxable { get; set; }
        public decimal CA_PSTAmount { get; set; }
        public decimal CA_GSTTaxable { get; set; }
        public decimal CA_GSTAmount { get; set; }
        public decimal CA_HSTTaxable { get; set; }
        public decimal CA_HSTAmount { get; set; }
        public decimal CA_InvoiceAmount { get; set; }
        public int PostingYear { get; set; }        

        /// <summary>
        /// Created empty with each invoice, so a new invoice has zero lines rather than a null
        /// list; as a public field it can still be reassigned.
        /// </summary>
        public List<InvoiceLine> InvoiceLines = new List<InvoiceLine>();        

        /// <summary>
        /// A struct, so invoice.InvoiceLines[i] yields a copy, and an edit is lost unless the
        /// changed copy is assigned back to index i.
        /// </summary>
        public struct InvoiceLine
        {
            public decimal RecordNumber;
            public int LineNumber;
            public decimal AssemblyNumber;
            public string AssemblyCheck;
            public decimal PartNumber;
            public string Description;
            public string AlphaPartNumber;
            public string Unit;
            public decimal Quantity;
            public decimal Price;
            /// <summary>
            /// ExtendedQuantity and ExtendedPrice are stored, not computed from Quantity and Price;
            /// BilledToDate and Current are likewise independent.
            /// </summary>
            public decimal ExtendedQuantity;
            public decimal ExtendedPrice;
            public string TicketNumber;
            public decimal BilledToDate;
            public decimal Current;
            public int CostType;
            public bool Taxable;
            /// <summary>
            /// GST, PST and HST each have their own flag and amount on a line, next to the general
            /// Taxable flag; nothing here ties an amount to its flag.
            /// </summary>
            public bool GSTisTaxable;
            public decimal GSTAmount;
            public bool PSTisTaxable;
            public decimal PSTAmount;
            public bool HSTisTaxable;
            public decimal HSTAmount;
            public decimal Account;
            public decimal Subaccount;
            public int InventoryLocation;
            public string SerialNumber;
            public string SiteLocation;
            public decimal Equipment;
            public string UserDefined1;
            /// <summary>
            /// Per-line ShopNotes and OwnerNotes are separate texts from the invoice-level
            /// ShopNotes and Notes.
            /// </summary>
            public string ShopNotes;
            public string OwnerNotes;            
        }
    
    }
}
