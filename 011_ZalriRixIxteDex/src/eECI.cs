/*
 * Numbers the ECI record's fields: six identity fields at 0 to 5, then one coverage field per
 * month.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// ECI Fields
    /// </summary>
    public enum eECI : int
    {
        SSN = 0,
        BirthDate = 1,
        FirstName = 2,
        MiddleName = 3,
        LastName = 4,
        Suffix = 5,
        /// <summary>
        /// Month m, with January as 0, is at 6 + m, so JunCoverage is 6 + 5 = 11.
        /// </summary>
        JanCoverage = 6,
        FebCoverage = 7,
        MarCoverage = 8,
        AprCoverage = 9,
        MayCoverage = 10,
        JunCoverage = 11,
        JulCoverage = 12,
        AugCoverage = 13,
        SepCoverage = 14,
        OctCoverage = 15,
        NovCoverage = 16,
        DecCoverage = 17
    }
}
