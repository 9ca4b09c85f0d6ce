namespace ZalriRix.IxteDex
{
    /// <summary>
    /// EFB Fields
    /// </summary>
    public enum eEFB : int
    {
        /// <summary>
        /// FBId links this employee record to the eCFB benefit with the same FBId.
        /// </summary>
        FBId = 0,
        HourlyRate = 1,
        PaymentMethod = 2,
        FBFilter = 3
    };
}
