/*
 * Holds one row of a combined receivables aging: job and client identity, one invoice, and its
 * amounts split into current, thirty, sixty, ninety and over-ninety buckets, plus a total. The
 * constructor only copies each argument into the matching property. Nothing is derived or checked,
 * so TotalDue is whatever the caller passes and is not computed from the buckets.
 */
using NorveTor.SQL;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.FileUtilities;
using ZalriRix.ReportManager;
using ZalriRix.NumberUtilities;
using System.Windows.Forms;

namespace ZalriRix.Reporting
{
    public class CombinedAging
    {
        public bool IsServiceRecord { get; set; }
        public string JobRecordName { get; set; }
        public string JobName { get; set; }
        public string ClientRecordName { get; set; }
        public string ClientName { get; set; }
        public decimal JobNumber { get; set; }
        public decimal ClientNumber { get; set; }
        public decimal InvoiceRecordNumber { get; set; }
        public string InvoiceNumber { get; set; }
        /// <summary>
        /// A plain string rather than a date; its content and format are whatever the caller
        /// builds.
        /// </summary>
        public string InvoiceDateDueDate { get; set; }
        public decimal InvoiceBalance { get; set; }
        public decimal InvoiceRetention { get; set; }
        public decimal InvoiceCurrent { get; set; }
        public decimal ThirtyDays { get; set; }
        public decimal SixtyDays { get; set; }
        public decimal NinetyDays { get; set; }
        public decimal OverNinetyDays { get; set; }
        public decimal TotalDue { get; set; }

        /// <summary>
        /// The parameter order differs from the property declarations: both record names and both
        /// numbers come before the job and client names. Positional callers must follow this
        /// signature, not the property list.
        /// </summary>
        public CombinedAging(bool isServiceRecord, string jobRecordName, string clientRecordName, decimal jobNumber, decimal clientNumber,
            string jobName, string clientName, decimal invoiceRecordNumber, string invoiceNumber, string invoiceDateDueDate, decimal invoiceBalance, decimal invoiceRetention,
            decimal invoiceCurrent, decimal thirtyDays, decimal sixtyDays, decimal ninetyDays, decimal overNinetyDays, decimal totalDue)
        {
            IsServiceRecord = isServiceRecord;
            JobRecordName = jobRecordName;
            ClientRecordName = clientRecordName;
            JobNumber = jobNumber;
            ClientNumber = clientNumber;
            JobName = jobName;
            ClientName = clientName;
            InvoiceRecordNumber = invoiceRecordNumber;
            InvoiceNumber = invoiceNumber;
            InvoiceDateDueDate = invoiceDateDueDate;
            InvoiceBalance = invoiceBalance;
            InvoiceRetention = invoiceRetention;
            InvoiceCurrent = invoiceCurrent;
            ThirtyDays = thirtyDays;
            SixtyDays = sixtyDays;
            NinetyDays = ninetyDays;
            OverNinetyDays = overNinetyDays;
            TotalDue = totalDue;
        }
    }
}
