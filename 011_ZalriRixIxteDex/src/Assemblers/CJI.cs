namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an CJI record.  
    /// If any keys in the existing data map match a value in eCJI, the pertinent value will be overridden.
    /// </summary>
    public class CJIMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public CJIMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eCJI fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class CJI
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the CJI tag. The "Unused" column after JobId keeps ProjectName
            // and the later fields in place. AC_ fields belong to the awarding contractor and PC_
            // fields to the prime contractor. The fields added later, from PC_EmailAddress onward,
            // come at the end and are not placed next to their groups, so the earlier positions
            // stay the same.
            return new string[]
            {
                "CJI",	
                "JobId",
                "Unused",
                "ProjectName",
                "ProjectNumber",
                "ProjectAddress",
                "ContractorType",
                "AwardingContractor",
                "AC_Address",
                "AC_City",
                "AC_State",
                "AC_ZipCode",
                "AC_PhoneNumber",
                "AwardDate",
                "FederalProjectNumber",
                "StateProjectNumber",
                "LicenseNumber",
                "ContractAmount",
                "County",
                "EstimatedCompletionDate",
                "EstimatedPercentComplete",
                "TypeOfWork",
                "PrimeContractor",
                "PC_Address",
                "PC_City",
                "PC_State",
                "PC_ZipCode",
                "PC_PhoneNumber",
				"PC_EmailAddress",
				"ProjectCity",
				"ProjectState",
				"ProjectZipCode",
				"PayrollNumber",
				"AC_Email",
				"AC_FirstName",
				"AC_LastName",
				"ProjectStartDate",
				"ProgressPaymentAmount"
            };
        }
        #endregion
    }
}
