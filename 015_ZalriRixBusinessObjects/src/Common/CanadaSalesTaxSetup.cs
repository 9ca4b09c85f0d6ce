/*
 * Holds one Canadian sales tax setup row: the province, whether it is the primary code, the GST,
 * PST and HST rates, and the ledger accounts that collected and paid taxes post to. Every value
 * comes in through the single constructor.
 */
namespace ZalriRix.BusinessObjects.Common
{
    public class CanadaSalesTaxSetup
    {
        /// <summary>
        /// RecordNumber and RowNumber are int here, while most record numbers in this code are
        /// decimal.
        /// </summary>
        public int RecordNumber { get; set; }
        public int RowNumber { get; set; }
        public string Province { get; set; }
        public bool IsPrimaryCode { get; set; }
        public decimal GSTRate { get; set; }
        public decimal PSTRate { get; set; }
        public decimal HSTRate { get; set; }
        public decimal PSTCollectedAccount { get; set; }
        public decimal GSTHSTCollectedAccount { get; set; }
        public decimal GSTHSTPaidAccount { get; set; }
        public decimal QSTPaidAccount { get; set; }
        public decimal RITCPaidAccount { get; set; }

        /// <summary>
        /// Copies all twelve arguments straight into properties with no range or null checks. Many
        /// neighbouring parameters share a type, so swapping gstRate and pstRate, or two of the
        /// account numbers, compiles without complaint and stores the values in the wrong places.
        /// </summary>
        public CanadaSalesTaxSetup(
            int recordNumber,
            int rowNumber,
            string province,
            bool isPrimaryCode,
            decimal gstRate,
            decimal pstRate,
            decimal hstRate,
            decimal pstCollectedAccount,
            decimal gstHSTCollectedAccount,
            decimal gstHSTPaidAccount,
            decimal qstPaidAccount,
            decimal ritcPaidAccount)
        {
            this.RecordNumber = recordNumber;
            this.RowNumber = rowNumber;
            this.Province = province;
            this.IsPrimaryCode = isPrimaryCode;
            this.GSTRate = gstRate;
            this.PSTRate = pstRate;
            this.HSTRate = hstRate;
            this.PSTCollectedAccount = pstCollectedAccount;
            this.GSTHSTCollectedAccount = gstHSTCollectedAccount;
            this.GSTHSTPaidAccount = gstHSTPaidAccount;
            this.QSTPaidAccount = qstPaidAccount;
            this.RITCPaidAccount = ritcPaidAccount;
        }
    }
}
