namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an EFF record.  
    /// If any keys in the existing data map match a value in eEFF, the pertinent value will be overridden.
    /// </summary>
    public class EFFMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public EFFMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eEFF fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class EFF
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the EFF tag. FFD_ID has the same name as the last FFD column,
            // which lets a FieldValue here match an FFD form-field definition.
            return new string[]
            {
                "EFF",	
                "FFD_ID",
				"FieldValue"
            };
        }
        #endregion
    }
}
