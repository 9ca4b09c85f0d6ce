/*
 * Holds one service invoice as plain data: header fields, policy and contract details, totals,
 * Canadian tax amounts, and a list of line items. The class has no logic, so other code fills and
 * reads every value, and nothing here keeps totals and lines consistent. Dates and times are
 * stored as strings with no format enforced. Line items are value-type structs kept in
 * InvoiceLines, so a line read from the list is a copy. To change a line, write the changed copy
 * back to its index.
 */
using System.Collections.Generic;
using PelraRo.Core;

namespace ZalriRix.MasterBuilder.BusinessObjects.Service
{
    public class ServiceInvoice
    {
        #region Properties

        /// <summary>
        /// Record identifiers and codes such as ClientNumber, Location, Technician and SalesPerson
        /// are typed as decimal rather than int, so they keep whatever precision the caller
        /// assigns.
        /// </summary>
        public decimal RecordNumber { get; set; }


        public string OrderNumber { get; set; }

        //Invoice Number
        public string InvoiceNumber { get; set; }


        public decimal ClientNumber { get; set; }

        /// <summary>
        /// OrderDate and the other date and time properties are strings, so an empty or malformed
        /// value is accepted as is.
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

        /// <summary>
        /// Payment, InvoiceTotal, InvoiceBalance, NetDue and the other totals are set
        /// independently; nothing here adds up the lines or subtracts payments to derive them.
        /// </summary>
        public decimal Payment { get; set; }
        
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
        /// The lock flags are plain bools; setting one does not stop TaxableBillingAmount or
        /// NonTaxableBillingAmount from being assigned.
        /// </summary>
        public bool LockTaxableBillingAmount { get; set; }

        public bool LockNonTaxableBillingAmount { get; set; }

        public decimal VoidedInvoiceRecord { get; set; }

        /// <summary>
        /// Each CA_ tax appears as a taxable base and an amount stored separately; this class does
        /// not compute one from the other.
        /// </summary>
        public decimal CA_PSTTaxable { get; set; }

        public decimal CA_PSTAmount { get; set; }

        public decimal CA_GSTTaxable { get; set; }

        public decimal CA_GSTAmount { get; set; }

        public decimal CA_HSTTaxable { get; set; }

        public decimal CA_HSTAmount { get; set; }

        public decimal CA_InvoiceAmount { get; set; }

        public int PostingYear { get; set; }
        #endregion

        /// <summary>
        /// Starts as an empty list, so callers can Add without a null check. Because it is a public
        /// field, it can still be replaced, including with null.
        /// </summary>
        public List<InvoiceLine> InvoiceLines = new List<InvoiceLine>();

        /// <summary>
        /// As a struct, a line copies on every read. For example, InvoiceLines[0].Quantity = 2 does
        /// not compile, so read the line, change the copy, and assign it back to InvoiceLines[0]. A
        /// default line has zero numbers, false flags and null strings.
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

            public decimal ExtendedQuantity;

            /// <summary>
            /// ExtendedQuantity and ExtendedPrice are stored as given and are not derived here from
            /// Quantity and Price.
            /// </summary>
            public decimal ExtendedPrice;

            public string TicketNumber;

            public decimal BilledToDate;

            public decimal Current;

            public int CostType;

            /// <summary>
            /// Taxable and the GST, PST and HST flags are independent fields, and each tax amount
            /// sits next to its flag without being computed from it.
            /// </summary>
            public bool Taxable;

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

            public string ShopNotes;

            public string OwnerNotes;
        }
    }
}
