namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an RCP record.  
    /// If any keys in the existing data map match a value in eRCP, the pertinent value will be overridden.
    /// </summary>
    public class RCPMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public RCPMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eRCP fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class RCP
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the RCP tag and the rest give the column order. "RecepientTIN" is
            // a key in its own right: the map sets values by the enum name, so the spelling here
            // must match that enum member exactly, or the value is never placed.
            return new string[]
            {
                "RCP",	
                "RecepientTIN",
                "TINType",
                "CompanyName",
                "FirstName",
                "MiddleName",
                "LastName",
                "Name",
                "AdditionalNames",
                "AddressLine1",
                "AddressLine2",
                "City",
                "State",
                "ZIPCode",
                "AccountNumber",
                "SecondTINNotice",
                "Changed",
                "ForeignStateOrProvince",
                "ForeignPostalCode",
                "CountryCode",
                "RecipientTypeCode",
                "NationalIDNumber",
                "InternalID",
				"NationalEIN",
				"Electronic1099",
				"EmailAddress",
				"FATCA",
				"SortText",
				"PayerEntityType",
				"ReportedTransactionType",
				"MerchantCategoryCode",
				"PaymentSettlementEntityName",
				"PaymentSettlementEntityContactPhoneNumber",
				"Suffix"
			};
        }
        #endregion
    }
}
