namespace ZalriRix.IxteDex.Assemblers
{
    /// <summary>
    /// Provides data values to be used for building an EJW record.  
    /// If any keys in the existing data map match a value in eEJW, the pertinent value will be overridden.
    /// </summary>
    public class EJWMap : AssemblerMap
    {
        #region "Constructors/Destructors"

        /// <summary>
        /// Constructor
        /// </summary>
        public EJWMap() : base() { }

        #endregion

        #region "Public Methods"

        /// <summary>
        /// Sets the value associated with a specific field name
        /// </summary>
        /// <param name="fieldName">Ardent constants for field names</param>
        /// <param name="value">The data associated with fieldName</param>
        public void SetData(eEJW fieldName, string value)
        {
            // Call the base class method to handle the set
            SetData(fieldName.ToString(), value);
        }
        #endregion
    }
    
    /// <summary>
    /// Interactions between field names and record definitions
    /// </summary>
    internal class EJW
    {
        #region "Public Methods"

        /// <summary>
        /// Specifies the Ardent template definition to be used by the assembler.
        /// </summary>
        internal static string[] Definition()
        {
            // The first entry is the EJW tag. The regular, overtime, double-time, fringe and total
            // hours each have seven columns numbered 1 to 7, one for each day of the week ending
            // WeekEndDate. Regular hours for day d are at index 14 + d. The fringe and total-hours
            // day columns were added after the original layout and come later, so the daily groups
            // are not next to each other.
            return new string[]
            {
                "EJW",	
                "JobId",
                "WeekEndDate",
                "WorkClassification",
                "JobGross",
                "TotalGross",
                "FICA",
                "FWH",
                "SWH",
                "SUI",
                "SDI",
                "Other",
                "Net",
                "RegularHourlyRate",
                "CashFringeHourlyRate",
                "RegularHours1",
                "RegularHours2",
                "RegularHours3",
                "RegularHours4",
                "RegularHours5",
                "RegularHours6",
                "RegularHours7",
                "OvertimeHourlyRate",
                "OvertimeHours1",
                "OvertimeHours2",
                "OvertimeHours3",
                "OvertimeHours4",
                "OvertimeHours5",
                "OvertimeHours6",
                "OvertimeHours7",
                "DoubleTimeHourlyRate",
                "DoubleTimeHours1",
                "DoubleTimeHours2",
                "DoubleTimeHours3",
                "DoubleTimeHours4",
                "DoubleTimeHours5",
                "DoubleTimeHours6",
                "DoubleTimeHours7",
				"SS",
				"Medicare",
				"ClassLevel",
				"ClassPercent",
				"CashFringeOvertimeHourlyRate",
				"CashFringeDoubleTimeHourlyRate",
				"FringeBenefitHours1",
				"FringeBenefitHours2",
				"FringeBenefitHours3",
				"FringeBenefitHours4",
				"FringeBenefitHours5",
				"FringeBenefitHours6",
				"FringeBenefitHours7",
				"CheckNumber",
				"WorkClassificationCode",
				"TotalHours",
				"NonPrevailing",
				"CheckDate",
				"TotalHours1",
				"TotalHours2",
				"TotalHours3",
				"TotalHours4",
				"TotalHours5",
				"TotalHours6",
				"TotalHours7",
				"UnionDues",
				"AdditionalPrevailingWage",
				"WorkClassGroupNumber"
            };
        }
        #endregion
    }
}
