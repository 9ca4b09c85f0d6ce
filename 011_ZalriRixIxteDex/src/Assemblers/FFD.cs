namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an FFD record.  
    /// If any keys in the existing data map match a value in eFFD, the pertinent value will be overridden.
    /// </summary>
    public class FFDMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public FFDMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eFFD fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class FFD
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the FFD tag. FFD_ID is the last column, after State, and it is
            // the key that EFF records use to point back to this field definition.
            return new string[]
            {
                "FFD",	
                "FormName",
                "FieldName",
                "ItemNumber",
                "FieldValue",
                "State",
				"FFD_ID"
            };
        }
        #endregion
    }
}
