/*
 * Numbers the CJI record's 37 fields with explicit, contiguous values from JobId at 0 to
 * ProgressPaymentAmount at 36.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// CJI Fields
    /// </summary>
    public enum eCJI : int
    {
        JobId = 0,
        /// <summary>
        /// Unused holds position 1 so ProjectName and every later member keep their values.
        /// </summary>
        Unused = 1,
        ProjectName = 2,
        ProjectNumber = 3,
        ProjectAddress = 4,
        ContractorType = 5,
        AwardingContractor = 6,
        AC_Address = 7,
        AC_City = 8,
        AC_State = 9,
        AC_ZipCode = 10,
        AC_PhoneNumber = 11,
        AwardDate = 12,
        FederalProjectNumber = 13,
        StateProjectNumber = 14,
        LicenseNumber = 15,
        ContractAmount = 16,
        County = 17,
        EstimatedCompletionDate = 18,
        EstimatedPercentComplete = 19,
        TypeOfWork = 20,
        PrimeContractor = 21,
        PC_Address = 22,
        PC_City = 23,
        PC_State = 24,
        PC_ZipCode = 25,
        PC_PhoneNumber = 26,
        PC_EmailAddress = 27,
        ProjectCity = 28,
        ProjectState = 29,
        ProjectZipCode = 30,
        PayrollNumber = 31,
        /// <summary>
        /// Values follow position only. AC_Email and the two AC_ name fields sit at 32 to 34, apart
        /// from the other AC_ members at 7 to 11.
        /// </summary>
        AC_Email = 32,
        AC_FirstName = 33,
        AC_LastName = 34,
        ProjectStartDate = 35,
        ProgressPaymentAmount = 36
    };
}
