/*
 * Numbers the 1099 payer record's fields. The first member carries the record tag at 0, so the
 * fields themselves run from 1 to 24.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Data fields available for 1099 payer data storage.
    /// </summary>
    public enum ePYR : int
    {
        PYR = 0,
        PayerTIN = 1,
        CompanyName = 2,
        FirstName = 3,
        MiddleName = 4,
        LastName = 5,
        Name = 6,
        TranserAgent = 7,
        AddressLine1 = 8,
        AddressLine2 = 9,
        City = 10,
        State = 11,
        ZIPCode = 12,
        PhoneNumber = 13,
        PayersRTN = 14,
        Title = 15,
        ContactName = 16,
        EmailAddress = 17,
        FaxNumber = 18,
        ForeignStateOrProvince = 19,
        ForeignPostalCode = 20,
        CountryCode = 21,
        NationalIDNumber = 22,
        PayerTinType = 23,
        /// <summary>
        /// Suffix comes last at 24, away from the name members at 3 to 6, so values follow position
        /// rather than grouping.
        /// </summary>
        Suffix = 24
    }
}
