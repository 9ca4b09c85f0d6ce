/*
 * Numbers the EJW record's fields with explicit, contiguous values from JobId at 0 to
 * WorkClassGroupNumber at 64. Five sets of seven numbered hour fields are spread among rate, tax
 * and total fields. In each set, the member ending in d has the value base + d − 1.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// EJW Fields
    /// </summary>
    public enum eEJW : int
    {
        JobId = 0,
        WeekEndDate = 1,
        WorkClassification = 2,
        JobGross = 3,
        TotalGross = 4,
        FICA = 5,
        FWH = 6,
        SWH = 7,
        SUI = 8,
        SDI = 9,
        Other = 10,
        Net = 11,
        RegularHourlyRate = 12,
        CashFringeHourlyRate = 13,
        /// <summary>
        /// Base 14: RegularHours1 is 14 and RegularHours7 is 20, with OvertimeHourlyRate at 21
        /// between this set and the next.
        /// </summary>
        RegularHours1 = 14,
        RegularHours2 = 15,
        RegularHours3 = 16,
        RegularHours4 = 17,
        RegularHours5 = 18,
        RegularHours6 = 19,
        RegularHours7 = 20,
        OvertimeHourlyRate = 21,
        /// <summary>
        /// Base 22, ending at 28; the DoubleTimeHours set starts at 30, after its rate at 29.
        /// </summary>
        OvertimeHours1 = 22,
        OvertimeHours2 = 23,
        OvertimeHours3 = 24,
        OvertimeHours4 = 25,
        OvertimeHours5 = 26,
        OvertimeHours6 = 27,
        OvertimeHours7 = 28,
        DoubleTimeHourlyRate = 29,
        DoubleTimeHours1 = 30,
        DoubleTimeHours2 = 31,
        DoubleTimeHours3 = 32,
        DoubleTimeHours4 = 33,
        DoubleTimeHours5 = 34,
        DoubleTimeHours6 = 35,
        DoubleTimeHours7 = 36,
        SS = 37,
        Medicare = 38,
        ClassLevel = 39,
        ClassPercent = 40,
        CashFringeOvertimeHourlyRate = 41,
        CashFringeDoubleTimeHourlyRate = 42,
        /// <summary>
        /// Base 43, ending at 49, after the two cash fringe rates at 41 and 42.
        /// </summary>
        FringeBenefitHours1 = 43,
        FringeBenefitHours2 = 44,
        FringeBenefitHours3 = 45,
        FringeBenefitHours4 = 46,
        FringeBenefitHours5 = 47,
        FringeBenefitHours6 = 48,
        FringeBenefitHours7 = 49,
        CheckNumber = 50,
        WorkClassificationCode = 51,
        TotalHours = 52,
        NonPrevailing = 53,
        CheckDate = 54,
        /// <summary>
        /// Base 55, so TotalHours4 is 55 + 4 − 1 = 58. TotalHours at 52 is a separate member.
        /// </summary>
        TotalHours1 = 55,
        TotalHours2 = 56,
        TotalHours3 = 57,
        TotalHours4 = 58,
        TotalHours5 = 59,
        TotalHours6 = 60,
        TotalHours7 = 61,
        UnionDues = 62,
        AdditionalPrevailingWage = 63,
        WorkClassGroupNumber = 64
    };
}
