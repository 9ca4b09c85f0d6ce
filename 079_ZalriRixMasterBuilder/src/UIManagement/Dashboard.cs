using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;

namespace ZalriRix.MasterBuilder.UIManagement
{
	// Summary:
	//     Enumeration of Dashboard Panel Types
	public enum eDashboardPanelType
	{
		// Summary:
		//     Cash Accounts Panel
		CashAccounts = 1000,
		//
		// Summary:
		//     AP Aging Panel
		PayableAging = 1001,
		//
		// Summary:
		//     AR Aging Panel
		ReceivableAging = 1002,
		/// <summary>
		///   GL Cash Position
		/// </summary>
		CashPosition = 1003,
		//
		// Summary:
		//     GL Income Statement
		IncomeFromOperations = 1004,
		/// <summary>
		/// Panel type values start at 1000 and run consecutively; stored layouts refer to them by
		/// number, so existing values must never be renumbered or reused.
		/// </summary>
		OutstandingChangeOrders = 1005,
		UnderBilledJobs = 1006,
		IncomeExpenseGraph = 1007,
		JobCostsByCostType = 1008,
		DeptIncomeExpenseGraph = 1009,
		BudgetActualIncomeGraph = 1010,
		BudgetActualExpenseGraph = 1011,
		IncomeComparison = 1012,
		ExpenseComparison = 1013,
		DeptBudgetActualExpenseGraph = 1014,
		DeptBudgetActualIncomeGraph = 1015,
		JobContractBudgetCostToDate = 1016,
		JobCashFlowToDate = 1017,
		JobCommittedCosts = 1018,
		CreditCardAccounts = 1019,
		ReceivableServiceAging = 1020,
		TopVendors = 1021,
		TopCustomers = 1022,
		TopCustomersByContract = 1023,
		TopServiceCustomers = 1024,
		TopCustomersByMoneyOwed = 1025,
		JobTasksToday = 1026,
		JobTasksTomorrow = 1027,
		DiscountsAvailable = 1028,
		TopExpenses = 1029,
		JobsRetentionFromPayables = 1030,
		JobsRetentionFromReceivables = 1031,
		JobReceivablesAging = 1032,
		MyAlerts = 1033,
		/// <summary>
		/// New panel types take the next free number after 1034.
		/// </summary>
		JobHoursOverBudget = 1034,
		// Panel types the panel defaults classify (department panels, job pick lists) whose
		// panels this program does not add; they take the numbers after 1034.
		AllDepartmentsIncomeExpense = 1035,
		DeptIncomeExpenseTable = 1036,
		AllJobsRetentionFromReceivables = 1037,
		JobsRetentionFromReceivablesAndPayables = 1038,
		JobsWithNewManPowerFcst = 1039,
		JobLocation = 1040,

		/// <summary>
		///   Unknown
		/// </summary>
		Unknown = 0,
	}

	// Summary:
	//     Enumeration of Dashboard Default Selections
	public enum eDashboardPanelDefaultType
	{
		// Summary:
		//     All Jobs
		AllJobs = 1000,
		//
		// Summary:
		//     Current project manager
		JobsForProjectManager = 1001,
		//
		// Summary:
		//     Selected job
		SelectedJobs = 1002,
		//
		// Summary:
		//     List all jobs
		ListAllJobs = 1003,
		//
		// Summary:
		//     List jobs for project manager
		ListJobsForProjectManager = 1004,
		/// <summary>
		/// Job selections use the 1000 range, departments 2000 and credit card accounts 3000, so
		/// the hundreds band shows which kind of item a default selects.
		/// </summary>
		MyJobs = 1005,
		ListMyJobs = 1006,
		// Job list selections the job panels test for, after the ones above.
		ListSelectedJobs = 1007,
		ListJobsWithSpecificCriteria = 1008,
		ListJobsForSuperintendent = 1009,
		ListJobsForForeman = 1010,
		ListJobsForEmployee = 1011,
		//
		// Summary:
		//     All Depts
		AllDepartments = 2000,
		//
		// Summary:
		//     Selected depts
		SelectedDepartments = 2001,
		//
		// Summary:
		//     Selected CC Accounts
		SelectedCreditCardAccounts = 3000,

		/// <summary>
		///   Unknown
		/// </summary>
		Unknown = 0,
	}

	// Summary:
	//     Enumeration of Dashboard Panel Groups
	public enum eDashboardPanelGroup
	{
		// Summary:
		//     General Ledger Group
		GeneralLedger = 1000,
		//
		// Summary:
		//     Payables Group
		Payables = 2000,
		// Summary:
		//     Receivables Group
		Receivables = 3000,
		// Summary:
		//     Jobs
		Jobs = 4000,
		// Summary:
		//     Alerts
		Alerts = 5000,

		/// <summary>
		///   Unknown
		/// </summary>
		Unknown = 0,
	}

	/// <summary>
	/// Raised by the dashboard select screen when a panel is added.
	/// </summary>
	public delegate void DashboardPanelPreviewAddPanelEventHandler(PanelAddEventArgs e);

	/// <summary>
	/// Raised by the dashboard select screen when every panel is removed.
	/// </summary>
	public delegate void DashboardPanelPreviewRemoveAllPanelEventHandler(PanelRemoveAllEventArgs e);

	public delegate void DashboardPanelPreviewRemovePanelEventHandler(PanelRemoveEventArgs e);

	// Summary:
	//     Result of a tab keypress on a Dashboard Panel.
	public enum eDashboardPanelTabResult
	{
		// Summary:
		//     Ok
		OK,
		//
		// Summary:
		//     Go to next panel
		NextPanel,
		//
		// Summary:
		//     Go to previous panel
		PreviousPanel
	}

	/// <summary>
	/// Contract every dashboard panel implements. The host calls Populate once, then
	/// MakeFirstSelection; CleanForPrinting and ResetForPrinting bracket a print; CleanUp comes
	/// before shutdown. TabPressed returns NextPanel or PreviousPanel when focus should leave the
	/// panel, after which SetToFirstDrillZone or SetToLastDrillZone places focus on return.
	/// </summary>
	internal interface IDashboard
	{
		//
		// Summary:
		//     Panel Type
		eDashboardPanelType DashboardPanelType { get; }
		//
		// Summary:
		//     Panel GUID
		string PanelGUID { get; set; }

		// Summary:
		//     Tells the panel to Set to the First Drill for a returning of focus.
		void SetToFirstDrillZone();

		// Summary:
		//     Tells the panel to Set to the Last Drill for a returning of focus.
		void SetToLastDrillZone();

		// Summary:
		//     Called for first time Panels
		void Populate( Connection connection );
		// Summary:
		//     Called when Panel is populated
		void MakeFirstSelection();
		// Summary:
		//     Called when Company is changed
		void ClearData();
		// Summary:
		//     Called before Panel is shut down
		void CleanUp();
		// Summary:
		//     Called when Return key is pressed by User
		void ReturnKeyPressed();
		// Summary:
		//     Called to indicate that printing is about to happen
		void CleanForPrinting();
		// Summary:
		//     Called to re-populate Panel after printing
		void ResetForPrinting();
		/// <summary>
		///   Stops any query that may be running.
		/// </summary>
		void StopQuery();
		// Summary:
		//     Called when panel recives a tab keypress event
		eDashboardPanelTabResult TabPressed( bool isShiftTab );
	}

	// Summary:
	//     Interface for Dashboard Select screen
	internal interface IDashboardPreview
	{
		//
		// Summary:
		//     Panel Type
		eDashboardPanelType DashboardPreviewPanelType { get; }

		//
		// Summary:
		//     Is there a panel in the dashboard with this type?
		void SetPanelExists( bool panelExists );
	}
}
