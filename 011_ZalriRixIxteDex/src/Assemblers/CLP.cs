namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an CLP record.  
    /// If any keys in the existing data map match a value in eCLP, the pertinent value will be overridden.
    /// </summary>
    public class CLPMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public CLPMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eCLP fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class CLP
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the CLP tag. PIM_ID refers to a PIM record the same way CLI does,
            // and Payment and PaymentDate describe one payment for that item on CheckDate.
            return new string[]
            {
                "CLP",	
                "State",
                "CheckDate",
                "PIM_ID",
                "Payment",
                "PaymentDate"
            };
        }
        #endregion
    }
}
