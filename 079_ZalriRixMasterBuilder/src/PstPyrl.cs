namespace ZalriRix.MasterBuilder
{
    /// <summary>
    /// PST, DataBase API, Structure
    /// </summary>
    public struct PstPyrl
    {
        /// <summary>
        /// One posting line links a record and posting number to a department, debit account and
        /// amount.
        /// </summary>
        public int  RecNum;
        public int PstNum;
        public decimal dptmnt;
        public decimal DbtAct;
        public decimal Amount;
    }
}
