/*
 * Numbers the Company record's fields with explicit, contiguous values from Name at 0 to
 * ClergyMember at 38, with no member for the record tag.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Data fields available for Company data storage.
    /// </summary>
    public enum eCMP : int
    {
        /// <summary>
        /// CMP.Definition puts its tag "CMP" at index 0, so a value here lines up with index value
        /// + 1 there; TradeName, for example, is 1 here and at index 2 there.
        /// </summary>
        Name = 0,
        TradeName = 1,
        Address1 = 2,
        Address2 = 3,
        City = 4,
        State = 5,
        County = 6,
        CountyCode = 7,
        ZIPCode = 8,
        Country = 9,
        CountryCode = 10,
        ForeignPostalCode = 11,
        DoingBusinessAsName = 12,
        Branch = 13,
        TaxArea = 14,
        PhoneNumber = 15,
        PhoneExt = 16,
        FaxNumber = 17,
        IndustryCode = 18,
        EIN = 19,
        StateID = 20,
        StateUnemploymentID = 21,
        ContactTitle = 22,
        ContactName = 23,
        ContactPhone = 24,
        ContactPhoneExt = 25,
        ContactAddress = 26,
        NumberOfEmployees = 27,
        WageBase = 28,
        EmailAddress = 29,
        DesigneeName = 30,
        DesigneePhone = 31,
        DesigneePIN = 32,
        TerminationDate = 33,
        ForeignStateOrProvince = 34,
        EmploymentCode = 35,
        NationalIDNumber = 36,
        KindOfEmployer = 37,
        ClergyMember = 38
    };
}
