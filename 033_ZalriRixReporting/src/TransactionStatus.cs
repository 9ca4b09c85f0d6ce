namespace ZalriRix.Reporting
{
    /// <summary>
    /// Status codes stored on invoices and service invoices (status) and on ledger transactions.
    /// </summary>
    public static class TransactionStatus
    {
        public enum eTransactionStatus
        {
            tsINVALID = 0,
            tsOPEN = 1,
            tsREVIEW = 2,
            tsDISPUTE = 3,
            tsPAID = 4,
            tsVOID = 5,
            tsQUOTE = 6,
            tsWORKORDER = 7,
            tsCOMPLETED = 8,
            tsROUTE = 9,
            tsCONTRACT = 10
        }

        public enum eLedgerStatusType
        {
            lsINVALID = 0,
            lsOPEN = 1,
            lsCLEARED = 2,
            lsVOID = 3
        }
    }
}
