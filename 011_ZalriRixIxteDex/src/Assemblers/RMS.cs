namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an RMS record.  
    /// If any keys in the existing data map match a value in eRMS, the pertinent value will be overridden.
    /// </summary>
    public class RMSMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public RMSMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eRMS fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class RMS
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // Columns after the RMS tag are State, payer state number, taxable amount and withheld
            // tax, in that order. Reordering them changes what each output column means.
            return new string[]
            {
                "RMS",	
                "State",
                "PayersStateNumber",
                "TaxableAmount",
                "TaxWithheld"
            };
        }
        #endregion
    }
}
