namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an CLI record.  
    /// If any keys in the existing data map match a value in eCLI, the pertinent value will be overridden.
    /// </summary>
    public class CLIMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public CLIMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eCLI fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class CLI
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the CLI tag. PIM_ID ties the row to a PIM record, whose
            // constructor writes that ID as integer text, so the two values must match as strings.
            return new string[]
            {
                "CLI",	
                "State",
                "CheckDate",
                "PIM_ID",
                "AccountNumber",
                "TotalWagesAndTips",
                "TaxableWagesAndTips",
                "Tips",
                "Amount",
                "Rate",
                "Hours",
                "Days",
                "Weeks",
                "PayPeriodStart",
                "PayPeriodEnd"
            };
        }
        #endregion
    }
}
