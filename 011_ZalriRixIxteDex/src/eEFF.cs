namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Define the fields belong to each Free Form Record.
    /// </summary>
    public enum eEFF : int
    {
        /// <summary>
        /// FFD_ID links this value to the eFFD definition that has the same FFD_ID.
        /// </summary>
        FFD_ID = 0,
        FieldValue = 1
    }
}
