namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Format of the record set returned by specific Methods
    /// </summary>
    public enum DataBreakout
    {
        /// <summary>
        /// All employees paid during the calendar year group by state id.
        /// </summary>
        Annual = 0,
        /// <summary>
        /// All employees paid during the calendar quarter group by state id.
        /// </summary>
        Quarterly = 1,
        /// <summary>
        /// All employees paid during the calendar month group by state id.
        /// </summary>
        Monthly = 2,
        /// <summary>
        /// All employees paid during the day group by state id.
        /// </summary>
        Daily = 3
    };

    /// <summary>
    /// These are the form categories. The numbers are explicit, and the gap before HR (91) and the
    /// values 98 and 99 must be kept as they are, because a value's meaning is tied to its number.
    /// </summary>
    public enum FormType
    {
        /// <summary>
        /// Federal 
        /// </summary>
        Federal = 0,
        /// <summary>
        /// State
        /// </summary>
        State = 1,
        /// <summary>
        /// Local
        /// </summary>
        Local = 2,
        /// <summary>
        /// FUTA
        /// </summary>
        FUTA = 3,
        /// <summary>
        /// State with no employee jurisdiction detail.
        /// </summary>
        SUTA = 4,
        /// <summary>
        /// No summary is given for this value. The number is fixed explicitly.
        /// </summary>
        NewHire = 5,
        SalesTax = 6,
        DirectDeposit = 7,
        /// <summary>
        /// Annual wage report for all employees sorted by state id.
        /// </summary>
        W2 = 8,
        /// <summary>
        /// State with employee jurisdiction detail.
        /// </summary>
        State_SUTA = 9,
        /// <summary>
        /// Written with a lowercase letter l rather than the digit one, because an identifier
        /// cannot start with a digit.
        /// </summary>
        l099 = 10,
        /// <summary>
        /// No summary is given for this value. The number is fixed explicitly.
        /// </summary>
        W2_1099 = 11,
        /// <summary>
        /// Certified payroll data uses the eCJI job records and the eEJW weekly records.
        /// </summary>
        CertifiedPayroll = 12,
        /// <summary>
        /// ACA Recipient and Transmit Filing 
        /// </summary>
        ACA = 13,
        /// <summary>
        /// Paid Family Leave payroll form.
        /// </summary>
        PaidFamilyLeave = 14,
        /// <summary>
        /// These values sit outside the 0 to 14 sequence, so they stay stable if more form types
        /// are added there.
        /// </summary>
        HR = 91,
        UNKNOWN = 98,
        BlankForm = 99
    };

    /// <summary>
    /// Report Periods
    /// </summary>
    public enum ReportPeriod
    {
        /// <summary>
        /// Any Period
        /// </summary>
        Any = 0,
        /// <summary>
        /// Annual Period
        /// </summary>
        Annual = 1,
        /// <summary>
        /// Quarterly Period
        /// </summary>
        Quarterly = 2,
        /// <summary>
        /// Monthly Period
        /// </summary>
        Monthly = 3,
        /// <summary>
        /// Daily Period
        /// </summary>
        Daily = 4,
        /// <summary>
        /// Weekly Job Period
        /// </summary>
        WeeklyJob = 91,
        /// <summary>
        /// No Period
        /// </summary>
        None = 99
    };
}
