/*
 * Holds one subcontract as plain data: header properties and SubcontractLines, a list of
 * SubcontractLine structs with original, change, new, invoiced and remaining amounts. No member
 * derives any amount. NewContract is not computed from OriginalContract plus Changes, and the
 * header totals are not sums of the lines. Each holds what a caller assigns.
 */
using System;
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.BusinessObjects.ProjectManagement
{
    public class Subcontract
    {
        /// <summary>
        /// SubcontractLine is a struct, so a line read from SubcontractLines is a copy. Edits reach
        /// the list only when written back by index.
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
            /// <summary>
            /// SubcontractLineReference is a plain string with no default, so it stays null until a
            /// caller sets it.
            /// </summary>
            public string SubcontractLineReference;
        }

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
        /// <summary>
        /// RetentionRate is only stored. No code here applies it to any amount.
        /// </summary>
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
        public int HoldPayment { get; set; }
        public int LockEdit { get; set; }
        public string EnteredDate { get; set; }
        public string UserName { get; set; }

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
        /// Starts as an empty list rather than null, so a new subcontract has zero lines.
        /// </summary>
        public List<SubcontractLine> SubcontractLines = new List<SubcontractLine>();
    }
}
