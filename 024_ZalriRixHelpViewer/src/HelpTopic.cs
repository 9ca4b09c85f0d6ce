namespace ZalriRix.HelpViewer
{
	/// <summary>Help topics that screens open by name rather than by their HelpContextID.</summary>
	/// <remarks>
	/// The help file and its map of context numbers are not in the sources, so these members carry
	/// no numbers of their own; each must be given its topic's context number from the help map.
	/// </remarks>
	public enum HelpTopic
	{
		CreditCardAccountsHelp,
		dshTopCustomAR,
		HP_BUDGET_VS_ACTUAL_EXPENSE,
		HP_BUDGET_VS_ACTUAL_INCOME,
		hlpDshFinTopExpenses,
		IncomeExpenseGraphDashboardPanel,
		Details_of_the_Dashboard_Job_Hours_Over_Budget_Panel,
		Transaction_Retention_from_Payables_By_Jobs,
		FirmwideDashboardArea,
		BankFeedAuthTokenPopUpWindow,
		HR_DashboardGraphWarning,
		HR_NoRecentBackupsWarning
	}
}
