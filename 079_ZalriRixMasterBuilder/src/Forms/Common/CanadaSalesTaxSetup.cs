/*
 * Holds one Canadian sales tax setup row: a province, a primary-code flag, GST, PST and HST rates,
 * and five account values, all set through the constructor and still writable afterwards.
 */
namespace ZalriRix.MasterBuilder.Forms.Common
{
    public class CanadaSalesTaxSetup
    {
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
        /// Copies each argument into the property of the same position and does no checks, so a
        /// null province, a negative rate or two rows sharing a record and row number are all kept
        /// as given.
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
            RecordNumber = recordNumber;
            RowNumber = rowNumber;
            Province = province;
            IsPrimaryCode = isPrimaryCode;
            GSTRate = gstRate;
            PSTRate = pstRate;
            HSTRate = hstRate;
            PSTCollectedAccount = pstCollectedAccount;
            GSTHSTCollectedAccount = gstHSTCollectedAccount;
            GSTHSTPaidAccount = gstHSTPaidAccount;
            QSTPaidAccount = qstPaidAccount;
            RITCPaidAccount = ritcPaidAccount;
        }
    }
}
