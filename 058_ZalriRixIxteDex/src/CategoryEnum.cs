/*
 * Registration categories, passed to native calls as integers starting at zero for None.
 */
namespace ZalriRix.IxteDex
{
    public enum CategoryEnum
    {
        None,
        Federal,
        State,
        SalesTax,
        IncomeTax,
        HR,
        Cafeteria_Flex,
        Pension,
        W2,
        TenNintyNine
    }
}
