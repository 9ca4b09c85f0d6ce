namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an EFB record.  
    /// If any keys in the existing data map match a value in eEFB, the pertinent value will be overridden.
    /// </summary>
    public class EFBMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public EFBMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eEFB fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class EFB
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the EFB tag. FBId matches the CFB column of the same name and
            // links this row to a company benefit definition.
            return new string[]
            {
                "EFB",	
                "FBId",
				"HourlyRate",
				"PaymentMethod",
                "FBFilter"
            };
        }
        #endregion
    }
}
