/*
 * Defines three project cost records as plain settable data: JobCost for one cost transaction with
 * its billing figures, PurchaseOrder with its lines, and Subcontract with its lines. Each header
 * keeps its lines in a public List field created empty with the instance, so a new object never
 * starts with a null list, though the field can be reassigned. Lines are structs, so reading one
 * from a list gives a copy; to change a line, copy it out, edit the copy and write it back to the
 * same index. No member computes totals from lines or checks any value.
 */
using System;
using System.Collections.Generic;

namespace ZalriRix.BusinessObjects.ProjectManagement
{
    /// <summary>
    /// One cost transaction tied to a job, phase and cost code, carrying both what it cost
    /// (CostAmount, CostHours, GrossWage) and what is billed (BillingQuantity, BillingAmount,
    /// BillingTotal).
    /// </summary>
    public class JobCost
    {
        public decimal RecordNumber { get; set; }
        public string WorkOrderNumber { get; set; }
        public decimal Job { get; set; }
        public string TransactionNumber { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Dates here are strings, so no parsing or range check happens on this type.
        /// </summary>
        public string TransactionDate { get; set; }
        public int Period { get; set; }
        public int PostingYear { get; set; }
        public int Source { get; set; }
        public int Status { get; set; }
        public decimal Phase { get; set; }
        public decimal CostCode { get; set; }
        public int CostType { get; set; }
        public decimal Vendor { get; set; }
        public decimal Equipment { get; set; }
        public int EquipmentType { get; set; }
        public int EquipmentUnit { get; set; }
        public decimal EquipmentQuantity { get; set; }
        public decimal CostAmount { get; set; }
        public decimal LedgerReference { get; set; }
        public decimal Employee { get; set; }
        public decimal PayrollRecord { get; set; }
        public int PayType { get; set; }
        public decimal CostHours { get; set; }
        public decimal Pieces { get; set; }
        public decimal GrossWage { get; set; }
        public decimal BillingQuantity { get; set; }
        public decimal BillingAmount { get; set; }
        public int BillingStatus { get; set; }
        public int BillingUnit { get; set; }
        /// <summary>
        /// BillingOverride and BillingIsActive are plain flags; nothing in this class reacts to
        /// them or recomputes BillingTotal.
        /// </summary>
        public bool BillingOverride { get; set; }
        public decimal BillingTotal { get; set; }
        public bool BillingIsActive { get; set; }
        public decimal ReceivableInvoiceRecord { get; set; }
        /// <summary>
        /// ShownMarkup, Overhead and Profit are stored independently; no member derives
        /// BillingTotal or any other amount from them.
        /// </summary>
        public decimal ShownMarkup { get; set; }
        public decimal Overhead { get; set; }
        public decimal Profit { get; set; }
        public bool Taxable { get; set; }
        public string UserName { get; set; }
        public string Notes { get; set; }

    }

    /// <summary>
    /// A purchase order header for a vendor, charged to a job, phase and equipment, with a delivery
    /// address, received, current and canceled amounts, and its own SubTotal, SalesTax, Total and
    /// Balance.
    /// </summary>
    public class PurchaseOrder
    {
        public decimal RecordNumber { get; set; }
        public string OrderNumber { get; set; }
        public string OrderDate { get; set; }
        public decimal Vendor { get; set; }
        public string Attention { get; set; }
        public string OrderBy { get; set; }
        public decimal Job { get; set; }
        public decimal Phase { get; set; }
        public decimal Equipment { get; set; }
        public string Description { get; set; }
        public string DocumentNumber { get; set; }
        public int Source { get; set; }
        public int TaxDistrict { get; set; }
        public string ApprovedDate { get; set; }
        public string ScheduledDate { get; set; }
        public string DeliveryDate { get; set; }
        public string DeliveryVia { get; set; }
        public string Terms { get; set; }
        public int POType { get; set; }
        public int Status { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string Zip { get; set; }
        public string UserDefined1 { get; set; }
        public string UserDefined2 { get; set; }
        public decimal Received { get; set; }
        public decimal Current { get; set; }
        public decimal Canceled { get; set; }
        /// <summary>
        /// These totals are assigned, not derived from PurchaseOrderLines, so after lines are
        /// edited they keep their old values until set again.
        /// </summary>
        public decimal SubTotal { get; set; }
        public decimal SalesTax { get; set; }
        public decimal Total { get; set; }
        public decimal Balance { get; set; }
        public string EnteredDate { get; set; }
        public string UserName { get; set; }
        public int HotList { get; set; }
        public int LockEdit { get; set; }
        public string Notes { get; set; }
        public decimal Task { get; set; }
        public string IssuedDate { get; set; }
        public decimal BatchNumber { get; set; }

        /// <summary>
        /// The CA_ amounts are stored apart from SalesTax; nothing here adds them into Total.
        /// </summary>
        public decimal CA_GSTAmount { get; set; }
        public decimal CA_PSTAmount { get; set; }
        public decimal CA_HSTAmount { get; set; }
        public decimal CA_ExpectedCostAmount { get; set; }

        /// <summary>
        /// A public field rather than a property, created empty with each order; nothing sorts the
        /// lines or checks LineNumber for duplicates.
        /// </summary>
        public List<PurchaseOrderLine> PurchaseOrderLines = new List<PurchaseOrderLine>();
        /// <summary>
        /// A value type: order.PurchaseOrderLines[0].Quantity = 5 does not compile because the
        /// indexer returns a copy, so copy the line out, change it and assign it back to index 0.
        /// </summary>
        public struct PurchaseOrderLine
        {
            public decimal RecordNumber;
            public int LineNumber;
            public decimal PartNumber;
            public string PartDescription;
            public string AlphaPartNumber;
            public string Unit;
            public decimal Quantity;
            public decimal Price;
            /// <summary>
            /// ExtendedTotal is stored, not computed from Quantity and Price. A default line has
            /// every number zero, every flag false and every string null.
            /// </summary>
            public decimal ExtendedTotal;
            public decimal ToDate;
            public decimal Current;
            public decimal Canceled;
            /// <summary>
            /// The GST, PST and HST flags sit beside the single Taxable flag, and each is set on
            /// its own.
            /// </summary>
            public bool GSTisTaxable;
            public bool PSTisTaxable;
            public bool HSTisTaxable;
            public decimal CostCode;
            public int CostType;
            public bool Taxable;
            public int InventoryLocation;
            public decimal Account;
            public decimal Subaccount;
            public string UserDefined1;
            public string Notes;
        }
    }

    /// <summary>
    /// A subcontract header for a vendor on a job and phase, with retention rate, bond amounts,
    /// schedule dates as strings, and totals for original, changes, new, invoiced and remaining
    /// amounts.
    /// </summary>
    public class Subcontract
    {
        public decimal RecordNumber { get; set; }
        public string SubcontractNumber { get; set; }
        public decimal Division { get; set; }
        public decimal Vendor { get; set; }
        public decimal Job { get; set; }
        public decimal Phase { get; set; }
        public string Description { get; set; }
        public int TaxDistrict { get; set; }
        public string UserDefined1 { get; set; }
        public string UserDefined2 { get; set; }
        public int Status { get; set; }
        public int Type { get; set; }
        public decimal RetentionRate { get; set; }
        public decimal BidBon { get; set; }
        public decimal PerformanceBond { get; set; }
        public string ApprovedDate { get; set; }
        public string ContractDate { get; set; }
        public string OriginalStart { get; set; }
        public string OriginalFinish { get; set; }
        public string ActualStart { get; set; }
        public string SubstCompleteDate { get; set; }
        public string FinishDate { get; set; }
        public int HotList { get; set; }
        /// <summary>
        /// HotList, HoldPayment and LockEdit are ints rather than bools, so any integer value is
        /// kept as given.
        /// </summary>
        public int HoldPayment { get; set; }
        public int LockEdit { get; set; }
        public string EnteredDate { get; set; }
        public string UserName { get; set; }
        /// <summary>
        /// These totals are stored values; nothing here sums SubcontractLines into them or keeps
        /// NewSubcontractTotal and RemainingTotal in step with the others.
        /// </summary>
        public decimal OriginalSubcontractTotal { get; set; }
        public decimal ChangesTotal { get; set; }

        public decimal NewSubcontractTotal { get; set; }
        public decimal SalesTaxTotal { get; set; }

        public decimal InvoicedTotal { get; set; }
        public decimal RemainingTotal { get; set; }

        public decimal CA_GSTAmount { get; set; }
        public decimal CA_PSTAmount { get; set; }
        public decimal CA_HSTAmount { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// A public field created empty with each subcontract; like PurchaseOrderLines it holds
        /// struct values, so an edit needs a read, change and write-back by index.
        /// </summary>
        public List<SubcontractLine> SubcontractLines = new List<SubcontractLine>();

        /// <summary>
        /// OriginalContract, Changes, NewContract, Invoiced and Remaining are separate fields and
        /// none is derived from the others; SubcontractLineReference is a free string with no link
        /// checked here.
        /// </summary>
        public struct SubcontractLine
        {
            public decimal RecordNumber;
            public int LineNumber;
            public string Description;
            public decimal CostCode;
            public int CostType;
            public decimal OriginalContract;
            public decimal Changes;
            public decimal NewContract;
            public bool GSTisTaxable;
            public bool PSTisTaxable;
            public bool HSTisTaxable;
            public decimal Invoiced;
            public decimal Remaining;
            public string UserDefined1;
            public string Notes;
            public string SubcontractLineReference;

        }

    }


}
