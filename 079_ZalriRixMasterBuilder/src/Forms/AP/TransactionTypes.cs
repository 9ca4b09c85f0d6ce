namespace ZalriRix.MasterBuilder.Forms.AP
{
	/// <summary>
	/// Codes 4-2 Payable Invoices compares while costing an invoice: the source of its purchase
	/// order (pchord.docsrc) and the type of a line's ledger account (lgract.acttyp).
	/// </summary>
	internal enum TransactionTypes
	{
		/// <summary>
		/// pchord.docsrc of an order raised from a service work order; its docnum is that order
		/// (as 4-2's cost entry and 11-2's order search read docsrc 4).
		/// </summary>
		REQUISITION = 4,
		/// <summary>lgract.acttyp 13, Direct Expense: job cost posted straight to expense.</summary>
		DEBIT_JOB_COST = 13,
		/// <summary>lgract.acttyp 3, WIP Assets: job cost posted to work in progress.</summary>
		DEBIT_JOB_COST_WITH_PO = 3
	}
}
