/*
 * Numbers the 1099 recipient record's fields with explicit values. RCP takes 0 for the record tag,
 * and the fields run from RecepientTIN at 1 to Suffix at 33.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// Data fields available for 1099 recipient data storage.
    /// </summary>
    public enum eRCP : int
    {
        RCP = 0,
        RecepientTIN = 1,
        TINType = 2,
        CompanyName = 3,
        FirstName = 4,
        MiddleName = 5,
        LastName = 6,
        Name = 7,
        AdditionalNames = 8,
        AddressLine1 = 9,
        AddressLine2 = 10,
        City = 11,
        State = 12,
        ZIPCode = 13,
        AccountNumber = 14,
        SecondTINNotice = 15,
        Changed = 16,
        ForeignStateOrProvince = 17,
        ForeignPostalCode = 18,
        CountryCode = 19,
        RecipientTypeCode = 20,
        NationalIDNumber = 21,
        InternalID = 22,
        NationalEIN = 23,
        Electronic1099 = 24,
        EmailAddress = 25,
        FATCA = 26,
        SortText = 27,
        PayerEntityType = 28,
        ReportedTransactionType = 29,
        MerchantCategoryCode = 30,
        PaymentSettlementEntityName = 31,
        PaymentSettlementEntityContactPhoneNumber = 32,
        /// <summary>
        /// Values follow position only, so Suffix sits at 33, apart from the name members at 4 to
        /// 8.
        /// </summary>
        Suffix = 33
    }
}
