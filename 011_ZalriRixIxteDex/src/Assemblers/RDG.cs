namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an RDG record.  
    /// If any keys in the existing data map match a value in eRDG, the pertinent value will be overridden.
    /// </summary>
    public class RDGMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public RDGMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eRDG fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class RDG
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The field order is the column order of the RDG record, and the first entry is the
            // record tag. "Unused" appears twice; both entries hold a column in place, so removing
            // either one moves every later field left by one.
            return new string[]
            {
                "RDG",	
                "TotalOrdinaryDividends",
                "TotalCapitalGainDistr",
                "CollectiblesGain",
                "Unused",
                "UnrecapSec1250Gain",
                "Section1202Gain",
                "NondividendDistributions",
                "FederalIncomeTaxWithheld",
                "InvestmentExpenses",
                "CashLiquidationDistr",
                "NoncashLiquidationDistr",
                "QualifiedDividends",
                "Unused",
                "DestinationState",
                "ExemptInterestDividends",
                "SpecifiedPrivateActivityBondInterestDividends",
                "Section199ADividends",
                "Section897OrdinaryDividends",
				"Section897CapitalGain"
            };
        }
        #endregion
    }
}
