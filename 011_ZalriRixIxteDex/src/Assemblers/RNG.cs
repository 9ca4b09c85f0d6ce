namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an RNG record.  
    /// If any keys in the existing data map match a value in eRNG, the pertinent value will be overridden.
    /// </summary>
    public class RNGMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public RNGMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eRNG fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class RNG
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the RNG record tag and the rest are columns in order. New fields
            // go at the end so the existing column positions stay the same.
            return new string[]
            {
                "RNG",	
                "NonemployeeCompensation",
                "PayerMadeDirectSales",
                "FederalIncomeTaxWithheld",
                "DestinationState"
            };
        }
        #endregion
    }
}
