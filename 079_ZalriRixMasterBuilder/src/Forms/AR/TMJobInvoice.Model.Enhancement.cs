/*
 * Plain data holder for a job invoice: job text and number, invoice date as text, period, year and
 * three period-status flags, with no logic.
 */
namespace ZalriRix.MasterBuilder.Forms.AR
{
    public class TMJobInvoice
    {
        public string Job { get; set; }

        public decimal JobNumber { get; set; }

        /// <summary>
        /// Nothing here parses or validates this text.
        /// </summary>
        public string InvoiceDate { get; set; }

        public int Period { get; set; }

        public int Year { get; set; }

        public bool CantSetPeriodFromDate { get; set; }

        public bool IsLockedPeriod { get; set; }

        public bool PeriodNotInBooks { get; set; }
    }
}
