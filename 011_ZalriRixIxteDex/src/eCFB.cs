/*
 * Numbers the fields of the CFB record with explicit values 0 to 10, starting with FBId.
 */
namespace ZalriRix.IxteDex
{
    /// <summary>
    /// CFB Fields
    /// </summary>
    public enum eCFB : int
    {
        FBId = 0,
        BenefitType = 1,
        BenefitName = 2,
        Address = 3,
        City = 4,
        State = 5,
        ZipCode = 6,
        PhoneNumber = 7,
        AccountNumber = 8,
        ContactPerson = 9,
        PaymentMethod = 10
    };
}
