namespace NorveTor.DB.Constants.GL.Enums
{
    /// <summary>
    /// Ledger account types as stored in lgract.acttyp, grouped for posting: the balance-sheet
    /// types 1 to 10, then income and expense from 11 on (11 and up do not carry their
    /// balance into a new year; the retained earnings account LgrDed[9] takes it).
    /// </summary>
    public enum AcctType
    {
        Asset1 = 1,      // Cash
        Asset2 = 2,      // Current assets
        Asset3 = 3,      // WIP assets (subaccounts are jobs)
        Asset4 = 4,      // Other assets
        Asset5 = 5,      // Fixed assets
        Liability1 = 6,  // Depreciation
        Liability2 = 7,  // Current liabilities
        Liability3 = 8,  // Long-term liabilities
        Liability4 = 9,  // Equity
        Liability5 = 10, // Owner's drawing (debit)
        Equity = 11,     // Operating income: the first type that closes into retained earnings
        Income = 12,     // Other income
        Expense1 = 13,   // Direct expense
        Expense2 = 14,   // Equipment/shop expense
        Expense3 = 15,   // Overhead expense
        Expense4 = 16,   // Administrative expense
        Expense5 = 17    // After-tax income/expense
    }

    /// <summary>
    /// Normal balance of a ledger account (lgract.dbtcrd).
    /// </summary>
    public enum DebitCredit
    {
        Debit = 1,
        Credit = 2
    }

    /// <summary>
    /// Ledger transaction sources (lgrtrn.srcnum). 5 to 9 are receivable entries (3-2), 11 to 13
    /// payable entries (4-2), 16 payroll (5-2-2), 22 service invoices (11-2), 23 inventory
    /// (12-2); 3 is the journal entry of 1-3, 10 and 30 receivable payments, 14 and 15 payable
    /// payments.
    /// </summary>
    public enum LedgerEntries
    {
        ManualJournal = 3,
        AccountsReceivable = 5,
        AcctRecMemo = 6,
        InventoryInvoiced = 7,
        InventoryMemo = 8,
        CanadaSalesTax = 9,
        AccountsReceivablePayment = 10,
        AccountsPayable = 11,
        AcctPayMemo = 12,
        MaterialReceived = 13,
        AccountsPayablePayment = 14,
        AccountsPayablePaymentPending = 15,
        EquipmentBilling = 18,
        EquipmentInvoice = 19,
        SalesTaxMemo = 20,
        GstHstMemo = 21,
        InventoryTransfer = 23,
        InventoryTransferOther = 24,
        ServiceReceivablePayment = 30,
        JobCosting = 31
    }
}
