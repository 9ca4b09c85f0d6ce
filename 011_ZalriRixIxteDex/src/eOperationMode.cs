namespace ZalriRix.IxteDex
{
    /// <summary>
    /// The desired mode of operation at login.
    /// </summary>
    public enum eOperationMode : int
    {
        /// <summary>
        /// These are the explicit values for the login mode.
        /// </summary>
        Normal = 0,
        History = 1,
        Register = 2
    };
}
