namespace ZalriRix.BusinessLogic
{
    /// <summary>
    /// Ledger account types (lgract.acttyp), numbered as the 1-7 General Ledger Accounts screen
    /// names its ranges.
    /// </summary>
    public enum AccountType
    {
        Cash = 1,
        CurrentAssets = 2,
        WIPAssets = 3,
        OtherAssets = 4,
        FixedAssets = 5,
        Depreciation = 6,
        CurrentLiabilities = 7,
        LongTermLiabilities = 8,
        Equity = 9,
        OwnersDrawing = 10,
        OperatingIncome = 11,
        OtherIncome = 12,
        DirectExpense = 13,
        EquipShopExpense = 14,
        OverheadExpense = 15,
        AdministrativeExpense = 16,
        AfterTaxIncomeExpense = 17,
        // Names the credit card entry (4-7-7) uses. Its job cost check covers the ranges that
        // 4-7-4 lists as job costed: Direct Expense and WIP; equipment costs go to Equip/Shop.
        Expense = DirectExpense,
        CrdCard = WIPAssets,
        Equipment = EquipShopExpense
    }
}
