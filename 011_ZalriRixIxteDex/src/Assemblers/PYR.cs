namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an PYR record.  
    /// If any keys in the existing data map match a value in ePYR, the pertinent value will be overridden.
    /// </summary>
    public class PYRMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public PYRMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(ePYR fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class PYR
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the PYR tag and the rest give the column order. "TranserAgent" is
            // matched by name, so it must keep the same spelling as the enum member that fills it;
            // correcting the spelling in only one place would leave that column empty.
            return new string[]
            {
                "PYR",	
                "PayerTIN",
                "CompanyName",
                "FirstName",
                "MiddleName",
                "LastName",
                "Name",
                "TranserAgent",
                "AddressLine1",
                "AddressLine2",
                "City",
                "State",
                "ZIPCode",
                "PhoneNumber",
                "PayersRTN",
                "Title",
                "ContactName",
                "EmailAddress",
                "FaxNumber",
                "ForeignStateOrProvince",
                "ForeignPostalCode",
                "CountryCode",
                "NationalIDNumber",
				"PayerTinType",
				"Suffix"
            };
        }
        #endregion
    }
}
