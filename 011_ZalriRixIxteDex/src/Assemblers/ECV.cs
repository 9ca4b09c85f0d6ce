namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an ECV record.  
    /// If any keys in the existing data map match a value in eECV, the pertinent value will be overridden.
    /// </summary>
    public class ECVMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public ECVMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eECV fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class ECV
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the ECV tag. ElectronicOnly is at index 1, then twelve month
            // triples: offer code, employee share and safe-harbor code. The offer code for a month
            // is at index 2 + 3*(month-1); for example, December is at index 35. The fields added
            // later, including the twelve monthly ZIP codes, come after the triples, so the triple
            // positions never move.
            return new string[]
            {
                "ECV",	
                "ElectronicOnly",
                "JanOfferOfCoverageCode",
                "JanEmployeeShare",
                "JanSafeHarborCode",
                "FebOfferOfCoverageCode",
                "FebEmployeeShare",
                "FebSafeHarborCode",
                "MarOfferOfCoverageCode",
                "MarEmployeeShare",
                "MarSafeHarborCode",
                "AprOfferOfCoverageCode",
                "AprEmployeeShare",
                "AprSafeHarborCode",
                "MayOfferOfCoverageCode",
                "MayEmployeeShare",
                "MaySafeHarborCode",
                "JunOfferOfCoverageCode",
                "JunEmployeeShare",
                "JunSafeHarborCode",
                "JulOfferOfCoverageCode",
                "JulEmployeeShare",
                "JulSafeHarborCode",
                "AugOfferOfCoverageCode",
                "AugEmployeeShare",
                "AugSafeHarborCode",
                "SepOfferOfCoverageCode",
                "SepEmployeeShare",
                "SepSafeHarborCode",
                "OctOfferOfCoverageCode",
                "OctEmployeeShare",
                "OctSafeHarborCode",
                "NovOfferOfCoverageCode",
                "NovEmployeeShare",
                "NovSafeHarborCode",
                "DecOfferOfCoverageCode",
                "DecEmployeeShare",
                "DecSafeHarborCode",
				"PolicyOriginCode",
				"SelfInsuredEmployeeIndicator",
				"PlanStartMonth",
				"FilingState",
				"JanZipCode",
				"FebZipCode",
				"MarZipCode",
				"AprZipCode",
				"MayZipCode",
				"JunZipCode",
				"JulZipCode",
				"AugZipCode",
				"SepZipCode",
				"OctZipCode",
				"NovZipCode",
				"DecZipCode"
            };
        }
        #endregion
    }
}
