namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Define the fields belong to each Free Form Record.
    /// </summary>
    public enum eFFD : int
    {
        /// <summary>
        /// FFD_ID is last here, but it is first in eEFF.
        /// </summary>
        FormName = 0,
        FieldName = 1,
        ItemNumber = 2,
        FieldValue = 3,
        State = 4,
        FFD_ID = 5
    }
}
