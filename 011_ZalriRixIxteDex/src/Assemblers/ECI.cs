namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an ECI record.  
    /// If any keys in the existing data map match a value in eECI, the pertinent value will be overridden.
    /// </summary>
    public class ECIMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public ECIMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eECI fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class ECI
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the ECI tag. Six identity columns follow, then one coverage
            // column for each month from January to December, so a month's coverage is at index 6
            // + month; for example, March is at index 9.
            return new string[]
            {
                "ECI",	
                "SSN",
                "BirthDate",
                "FirstName",
                "MiddleName",
                "LastName",
                "Suffix",
                "JanCoverage",
                "FebCoverage",
                "MarCoverage",
                "AprCoverage",
                "MayCoverage",
                "JunCoverage",
                "JulCoverage",
                "AugCoverage",
                "SepCoverage",
                "OctCoverage",
                "NovCoverage",
                "DecCoverage"
            };
        }
        #endregion
    }
}
