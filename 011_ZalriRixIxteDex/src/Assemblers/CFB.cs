namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an CFB record.  
    /// If any keys in the existing data map match a value in eCFB, the pertinent value will be overridden.
    /// </summary>
    public class CFBMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public CFBMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eCFB fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class CFB
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the CFB tag. FBId comes first among the columns and has the same
            // name as the EFB column, so matching field names on both records tie an employee
            // benefit to its company benefit.
            return new string[]
            {
                "CFB",	
                "FBId",
                "BenefitType",
                "BenefitName",
                "Address",
                "City",
                "State",
                "ZipCode",
                "PhoneNumber",
                "AccountNumber",
                "ContactPerson",
                "PaymentMethod"
            };
        }
        #endregion
    }
}
