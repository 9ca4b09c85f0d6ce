namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an RMG record.  
    /// If any keys in the existing data map match a value in eRMG, the pertinent value will be overridden.
    /// </summary>
    public class RMGMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public RMGMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eRMG fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class RMG
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the RMG tag. The "Unused" entry between ProceedsPaidToAttorney
            // and Section409ADeferrals keeps a column in place; removing it moves
            // Section409ADeferrals and every field after it left by one.
            return new string[]
            {
                "RMG",	
                "Rents",
                "Royalties",
                "OtherIncome",
                "FederalTaxWithheld",
                "FishingBoatProceeds",
                "MedicalPayments",
                "NonemployeeCompensation",
                "SubstitutePayments",
                "PayerMadeDirectSales",
                "CropInsuranceProceeds",
                "ExcessGoldenParachute",
                "ProceedsPaidToAttorney",
				"Unused",
                "Section409ADeferrals",
                "Section409AIncome",
                "DestinationState",
				"NonqualifiedDeferredCompensation",
				"FishPurchasedforResale"
            };
        }
        #endregion

    }
}
