using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.CodePort.Controls
{
	#region Delegates

	#region ReturnKeyKeyDownEventHandler

	/// <summary>
	/// Delegate for the ReturnKeyKeyDownEvent event handler. 
	/// </summary>
	public delegate void ReturnKeyKeyDownEventHandler (
		object sender,
		ReturnKeyKeyDownEventArgs e);

	#endregion ReturnKeyKeyDownEventHandler

	#region InsertFieldEventHandler

	/// <summary>
	/// Delegate for the InsertField event handler. 
	/// </summary>
	public delegate void InsertFieldEventHandler (
		object sender, 
		System.EventArgs e);

	#endregion InsertFieldEventHandler

	#region FieldSelectedEventHandler

	/// <summary>
	/// Delegate for the FieldSelected event handler. 
	/// </summary>
	public delegate void FieldSelectedEventHandler (
		object sender, 
		FieldSelectedEventArgs e);

	#endregion FieldSelectedEventHandler

	#region MoveLeftEventHandler

	/// <summary>
	/// Delegate for the MoveLeft event handler. 
	/// </summary>
	public delegate void MoveLeftEventHandler (object sender);

	#endregion MoveLeftEventHandler

	#region MoveRightEventHandler

	/// <summary>
	/// Delegate for the MoveRight event handler. 
	/// </summary>
	public delegate void MoveRightEventHandler (object sender);

	#endregion MoveRightEventHandler

	#region MoveUpEventHandler

	/// <summary>
	/// Delegate for the MoveUp event handler. 
	/// </summary>
	public delegate void MoveUpEventHandler (object sender);

	#endregion MoveUpEventHandler

	#region MoveDownEventHandler

	/// <summary>
	/// Delegate for the MoveDown event handler. 
	/// </summary>
	public delegate void MoveDownEventHandler (object sender);

	#endregion MoveDownEventHandler

	#region BoxClickedEventHandler

	/// <summary>
	/// Delegate for the BoxClicked event handler. 
	/// </summary>
	public delegate void BoxClickedEventHandler (
		object sender,
		System.Windows.Forms.MouseEventArgs e);

	#endregion BoxClickedEventHandler

	#region DashboardPanelHelpClickEventHandler

	/// <summary>
	/// Delegate for the DashboardPanelHelpClickEventHandler event handler. 
	/// </summary>
	public delegate void DashboardPanelHelpClickEventHandler (object sender);

	#endregion DashboardPanelHelpClickEventHandler

	#region DashboardPanelEditClickEventHandler

	/// <summary>
	/// Delegate for the DashboardPanelEditClickEventHandler event handler. 
	/// </summary>
	public delegate void DashboardPanelEditClickEventHandler (object sender);

	#endregion DashboardPanelEditClickEventHandler

	#region DashboardPanelCloseClickEventHandler

	/// <summary>
	/// Delegate for the DashboardPanelCloseClickEventHandler event handler. 
	/// </summary>
	public delegate void DashboardPanelCloseClickEventHandler (object sender);

	#endregion DashboardPanelCloseClickEventHandler

	#region DashboardPanelCopyClickEventHandler

	/// <summary>
	/// Delegate for the DashboardPanelCopyClickEventHandler event handler. 
	/// </summary>
	public delegate void DashboardPanelCopyClickEventHandler (object sender);

	#endregion DashboardPanelCopyClickEventHandler

	#region DashboardPanelTitleMouseDownEventHandler

	/// <summary>
	/// Delegate for the DashboardPanelTitleMouseDownEventHandler event handler. 
	/// </summary>
	public delegate void DashboardPanelTitleMouseDownEventHandler (
		object sender,
		System.Windows.Forms.MouseEventArgs e);

	#endregion DashboardPanelTitleMouseDownEventHandler

	#region DashboardPanelTitleBarMouseDownEventHandler

	/// <summary>
	/// Delegate for the DashboardPanelTitleBarMouseDownEventHandler event handler. 
	/// </summary>
	public delegate void DashboardPanelTitleBarMouseDownEventHandler (
		object sender,
		PanelTitleMouseDownEventArgs e);

	#endregion DashboardPanelTitleBarMouseDownEventHandler

	#region DashboardPanelOtherLinkClickEventHandler

	/// <summary>
	/// Delegate for the DashboardPanelOtherLinkClickEventHandler event handler. 
	/// </summary>
	public delegate void DashboardPanelOtherLinkClickEventHandler (object sender);

	#endregion DashboardPanelOtherLinkClickEventHandler

	#region DashboardPreviewPanelAddClickEventHandler

	/// <summary>
	/// Delegate for the DashboardPreviewPanelAddClickEventHandler event handler. 
	/// </summary>
	public delegate void DashboardPreviewPanelAddClickEventHandler (object sender);

	#endregion DashboardPreviewPanelAddClickEventHandler

	#region DashboardPreviewPanelPreviewClickEventHandler

	/// <summary>
	/// Delegate for the DashboardPreviewPanelPreviewClickEventHandler event handler. 
	/// </summary>
	public delegate void DashboardPreviewPanelPreviewClickEventHandler (object sender);

	#endregion DashboardPreviewPanelPreviewClickEventHandler

	#region DashboardPreviewPanelRemoveClickEventHandler

	/// <summary>
	/// Delegate for the DashboardPreviewPanelRemoveClickEventHandler event handler. 
	/// </summary>
	public delegate void DashboardPreviewPanelRemoveClickEventHandler (object sender);

	#endregion DashboardPreviewPanelRemoveClickEventHandler

	#region DashboardPreviewPanelRemoveAllClickEventHandler

	/// <summary>
	/// Delegate for the DashboardPreviewPanelRemoveAllClickEventHandler event handler. 
	/// </summary>
	public delegate void DashboardPreviewPanelRemoveAllClickEventHandler (object sender);

	#endregion DashboardPreviewPanelRemoveAllClickEventHandler

	#region BoxDeletedEventHandler

	/// <summary>
	/// Delegate for the BoxDeleted event handler. 
	/// </summary>
	public delegate void BoxDeletedEventHandler (
		object sender,
		System.EventArgs e);

	#endregion BoxDeletedEventHandler

	#region AdjustScrollEventHandler

	/// <summary>
	/// Delegate for the AdjustScroll event handler. 
	/// </summary>
	public delegate void AdjustScrollEventHandler (int amount);

	#endregion AdjustScrollEventHandler

	#region MakeColumnVisibleEventHandler

	/// <summary>
	/// Delegate for the MakeColumnVisible event handler. 
	/// </summary>
	public delegate void MakeColumnVisibleEventHandler (int amount);

	#endregion MakeColumnVisibleEventHandler

	#region ScrolledEventHandler

	/// <summary>
	/// Delegate for the Scrolled event handler. 
	/// </summary>
	public delegate void ScrolledEventHandler (MBScrollEventArgs e);

	#endregion ScrolledEventHandler

	#region ShowScrollEventHandler

	/// <summary>
	/// Delegate for the ShowScroll event handler. 
	/// </summary>
	public delegate void ShowScrollEventHandler (
		bool isVisible, 
		int max);

	#endregion ShowScrollEventHandler

	#region BoxSelectedEventHandler

	/// <summary>
	/// Delegate for the BoxSelected event handler. 
	/// </summary>
	public delegate void BoxSelectedEventHandler (
		object sender, 
		System.Drawing.Point offset,
		int group);

	#endregion BoxSelectedEventHandler

	#region SetSortEventHandler

	/// <summary>
	/// Delegate for the SetSort event handler. 
	/// </summary>
	public delegate void SetSortEventHandler (object sender);

	#endregion SetSortEventHandler

	#region MouseWheeledEventHandler

	/// <summary>
	/// Delegate for the MouseWheeled event handler. 
	/// </summary>
	public delegate void MouseWheeledEventHandler (
		object sender,
		System.Windows.Forms.MouseEventArgs e);

	#endregion MouseWheeledEventHandler

	#region DoubleClickListEventHandler

	/// <summary>
	/// Delegate for the DoubleClickList event 
	/// handler. 
	/// </summary>
	public delegate void DoubleClickListEventHandler (object sender, DoubleClickListEventArgs e);

	#endregion DoubleClickListEventHandler

	#region ListAllCheckChangedEventHandler

	/// <summary>
	/// Delegate for the ListAllCheckChanged event 
	/// handler. 
	/// </summary>
	public delegate void ListAllCheckChangedEventHandler(
		object sender,
		ListAllCheckChangedEventArgs e);

	#endregion ListAllCheckChangedEventHandler

	#region TableSelectedEventHandler

	/// <summary>
	/// Delegate for the TableSelected event 
	/// handler. 
	/// </summary>
	public delegate void TableSelectedEventHandler(
		object sender,
		TableSelectedEventArgs e);

	#endregion TableSelectedEventHandler

	#region InvalidTableSelectedEventHandler

	/// <summary>
	/// Delegate for the  InvalidTableSelectedEventHandler
	/// handler. 
	/// </summary>
	public delegate void InvalidTableSelectedEventHandler(
		object sender,
		InvalidTableSelectedEventArgs e);

	#endregion InvalidTableSelectedEventHandler

	#region CalculatedFieldSelectedEventHandler

	/// <summary>
	/// Delegate for the CalculatedFieldSelected event 
	/// handler. 
	/// </summary>

	#endregion CalculatedFieldSelectedEventHandler

	#region FontChangedEventHandler

	/// <summary>
	/// Delegate for the FontChanged event 
	/// handler. 
	/// </summary>
	public delegate void FontChangedEventHandler(FontChangedEventArgs e);

	#endregion FontChangedEventHandler

	#region FontPromptChangedEventHandler

	/// <summary>
	/// Delegate for the FontPromptChanged event 
	/// handler. 
	/// </summary>
	public delegate void FontPromptChangedEventHandler(FontPromptChangedEventArgs e);

	#endregion FontPromptChangedEventHandler

	#endregion Delegates

	#region Enums

	#region ScrollArrowDirection

	/// <summary>
	/// Direction of a scroll arrow.
	/// </summary>
	public enum ScrollArrowDirection : int
	{
		/// <summary>
		/// Right is zero, so an unset direction means right.
		/// </summary>
		Right = 0,
		Left = 1
	}

	#endregion ScrollArrowDirection

	#region BoxArea

	/// <summary>
	/// Enum with the differenet areas a box might
	/// exist within the Option Form's Columns list.
	/// </summary>
	public enum BoxArea : int
	{
		/// <summary>
		/// Columns is zero and is the default area.
		/// </summary>
		Columns = 0,      // The main area of the columns list
		Groups = 1        // The area to the left of the columns in the options
	};

	#endregion BoxArea

	#region ColumnFunction

	/// <summary>
	/// Enum to tell the group box what function is being called.
	/// </summary>
	public enum ColumnFunction : int
	{
		/// <summary>
		/// Values are passed as integers to the group box, so each number must stay fixed.
		/// </summary>
		Deactivate = 0,
		DeleteBox = 1,
		FillInColumnGap = 2,
		FillInGroupGap = 3,
		GetColumnLeft = 4,
		InsertColumn = 5,
		InsertGroup = 6,
		RebuildGroupWidths = 7,
		RestoreOrigin = 8,
		SetOrigin = 9,
		SetSorting = 10,
		ShuffleColumns = 11,
		ShuffleGroups = 12,
		UpdateSorting = 13
	};

	#endregion ColumnFunction

	#region GroupState

	/// <summary>
	/// Enum to give the state to set the group box to.
	/// </summary>
	public enum GroupState : int
	{
		/// <summary>
		/// Hide is zero, so an unset state hides the group box.
		/// </summary>
		Hide = 0,
		Show = 1,
		Maximize = 2
	};  

	#endregion GroupState

	#region PrintAttributeType

	/// <summary>
	/// Enum to help determine what type of print attribute 
	/// 	a combobox contains
	/// </summary>
	public enum PrintAttributeType
	{
		/// <summary>
		/// eNone is zero for comboboxes holding no print attribute.
		/// </summary>
		eNone,
		ePaperSize,
		ePaperTray,
		ePrnitQuality
	} // PrintAttributeType

	#endregion PrintAttributeType

	#region VbxColors

	/// <summary>
	/// Basic drawing colors.
	/// </summary>
	public enum VbxColors : int
	{
		/// <summary>
		/// These are ordinal indexes from zero, not RGB values.
		/// </summary>
		vbRed = 0,
		vbGreen = 1,
		vbBlue = 2,
		vbCyan = 3,
		vbMagenta = 4,
		vbYellow = 5,
		vbBlack = 6,
		vbWhite = 7
	}

	#endregion VbxColors

	#region VbxRectangleFlag

	public enum VbxRectangleFlag : int
	{
		/// <summary>
		/// Values start at one, so zero is neither flag.
		/// </summary>
		B = 1,
		BF = 2
	}

	#endregion VbxRectangleFlag

	#region Enum Dashboard Drill types
	/// <summary>
	/// Dashboard Panels
	/// </summary>
	public enum eDashboardDrillType
	{
		/// <summary>
		/// Members take implicit values from zero; inserting one shifts every later panel number,
		/// so new panels go before Unknown.
		/// </summary>
		CashAccounts,
		OtherCashAccounts,
		PayableAging,
		ReceivableAging,
		CashPosition,
		IncomeFromOperations,
		OutstandingChangeOrders,
		UnderBilledJobs,
		AllUnderBilledJobs,
		IncomeExpenseGraph,
		JobCostsByCostType,
		DepartmentIncomeExpenseGraph,
		BudgetActualIncomeGraph,
		BudgetActualExpenseGraph,
		IncomeComparisonGraph,
		ExpenseComparisonGraph,
		DeptBudgetActualExpenseGraph,
		DeptBudgetActualIncomeGraph,
		JobContractBudgetCostToDate,
		JobCashFlowToDate,
		JobCommittedCosts,
		CreditCardAccounts,
		OtherCreditCardAccounts,
		ReceivableServiceAging,
		TopVendors,
		TopCustomers,
		TopServiceCustomers,
		TopCustomersByMoneyOwed,
		JobTasksToday,
		JobTasksTomorrow,
		DiscountsAvailable,
		TopExpenses,
		AllTopExpenses,
		JobsRetentionFromPayables,
		JobsRetentionFromReceivables,
		TopCustomersByContract,
		JobReceivablesAging,
		MyAlerts,
		JobHoursOverBudget,
		AllJobHoursOverBudget,
		/// <summary>
		/// Unknown is last and serves as the fallback panel type.
		/// </summary>
		Unknown
	}
	#endregion

	#endregion Enums

	#region Structures

	#region SHFILEINFO

	/// <summary>
	/// Contains information about a file object.
	/// </summary>
	public struct SHFILEINFO 
	{
		/// <summary>
		/// Fields are filled on output; the two strings have fixed widths of 260 and 80 characters.
		/// </summary>
		public IntPtr hIcon;                      // out: icon
		public int iIcon;                         // out: icon index
		public uint dwAttributes;               // out: SFGAO_ flags
		/// <summary>
		/// 260 matches the usual Windows path length limit.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=260)] 
		public string szDisplayName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst=80)] 
		public string szTypeName;
	}         // SHFILEINFO

	#endregion SHFILEINFO

	#endregion Structures
}
