namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an RIG record.  
    /// If any keys in the existing data map match a value in eRIG, the pertinent value will be overridden.
    /// </summary>
    public class RIGMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public RIGMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eRIG fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class RIG
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the RIG tag and the rest give the column order. The two
            // bond-premium variants come last, after BondPremium, so the earlier columns keep
            // their positions.
            return new string[]
            {
                "RIG",	
                "InterestIncome",
                "EarlyWithdrawalPenalty",
                "InterestOnSavingsBonds",
                "FederalTaxWithheld",
                "InvestmentExpenses",
                "TaxExemptInterest",
                "PrivateActivityBondInterest",
                "DestinationState",
                "TaxExemptBondCUSIPNumber",
                "MarketDiscount",
                "BondPremium",
				"BondPremiumOnTaxExemptBond",
				"BondPremiumOnTreasuryObligations"
            };
        }
        #endregion
    }
}
