/*
 * Holds one purchase order as plain data: header properties and PurchaseOrderLines, a list of
 * PurchaseOrderLine structs. No member computes or checks values. SubTotal, SalesTax, Total,
 * Balance and the CA_ amounts hold whatever the caller sets and are not derived from the lines.
 * Dates are kept as strings.
 */
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.BusinessObjects.ProjectManagement
{
    public class PurchaseOrder
    {
        /// <summary>
        /// PurchaseOrderLine is a struct, so an element read from PurchaseOrderLines is a copy.
        /// Changing its Current or Canceled field does not affect the list until the copy is stored
        /// back by index.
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
            public decimal ExtendedTotal;
            /// <summary>
            /// ToDate, Current and Canceled are per-line amounts beside the header's Received,
            /// Current and Canceled. Nothing here keeps the two levels consistent.
            /// </summary>
            public decimal ToDate;
            public decimal Current;
            public decimal Canceled;
            public bool GSTisTaxable;
            public bool PSTisTaxable;
            public bool HSTisTaxable;
            public decimal CostCode;
            public int CostType;
            public int InventoryLocation;
            public decimal Account;
            public decimal Subaccount;

            public string UserDefined1;
            public string Notes;
        }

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
        /// <summary>
        /// BatchNumber is decimal here but int in PayableInvoice, so copying between the two needs
        /// an explicit cast.
        /// </summary>
        public decimal BatchNumber { get; set; }
        public decimal CA_GSTAmount { get; set; }
        public decimal CA_PSTAmount { get; set; }
        public decimal CA_HSTAmount { get; set; }
        public decimal CA_ExpectedCostAmount { get; set; }

        /// <summary>
        /// This public field starts as an empty list, so a new order has zero lines rather than
        /// null.
        /// </summary>
        public List<PurchaseOrderLine> PurchaseOrderLines = new List<PurchaseOrderLine>();
    }
}
