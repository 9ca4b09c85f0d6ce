/*
 * Builds a per-user audit activity report for a chosen date range and lets the user drill from a
 * reported row into its change details or its source record. The user list comes from a stored
 * procedure. Display validates the criteria, converts the date range to UTC and then runs a long
 * series of LoadRecords_* calls, some gated by GateKeeper feature checks. Each call can add a
 * UserActivityTable, with Inserts, Edits and VoidsDeletes grids, to the scrolling panel1 and to
 * UserActivityTables. Grid events fill the SelectedItem* strings, which the View Change and View
 * Record buttons read. New Report and closing the form unload every table and clear that selection
 * state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SQL = NorveTor.SQL;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.Utilities.ReportsUtilitiesFixedAssets;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	partial class Frm7_7 : VbxForm

	{
		int Changes;
		int LstFcs;

		Dictionary<int, string> AccountTypes;
		Dictionary<int, string> DebitCreditTypes;
		Dictionary<int, string> SubsidiaryTypes;
		Dictionary<int, string> JobTypes;
		Dictionary<int, string> BidItemTypes;
		Dictionary<int, string> ClientTypes;
		Dictionary<int, string> ClientStatuses;
		Dictionary<int, string> WageRateDescriptions;
		Dictionary<int, string> EquipmentRateTableDescriptions;
		Dictionary<int, string> VendorTypes;
		Dictionary<int, string> LicenseTypes;
		Dictionary<int, string> TrainingTypes;
		Dictionary<int, string> PayrollTypes;
		Dictionary<int, string> TaxTypes;
		Dictionary<int, string> CalcTypes;
		Dictionary<int, string> CalcMethods;
		Dictionary<int, string> EquipmentStatuses;
		Dictionary<int, string> EquipmentTypes;

		// This is the UTC equivalent of the date range as selected in the search
		DateTime StartDate_UTC;
		/// <summary>
		/// Set in btnDisplay_Click from the end date at 23:59:59 local time, so the range covers
		/// the whole of the last day.
		/// </summary>
		DateTime EndDate_UTC;


		/// <summary>
		/// The three action buttons stay disabled until a report has been displayed, and the user
		/// combo is filled once here.
		/// </summary>
		private void Frm7_7_Load(object eventSender, System.EventArgs eventArgs)
		{
			//+++VB2CS markers\FormLoad_Beg
			formBasicCaption = Text;
			FormManager.Frm_Frm_Lod_Lite(this, false);
			// Places New Report just left of Close with a DPI-scaled gap; for example a dpiFactor
			// of 1.5 gives (int)(4.0 * 1.5) = 6 pixels.
			btnNewReport.Left = btnClose.Left - btnNewReport.Width - (int) (4.0 * GlobalConstants.dpiFactor);
			btnViewChange.Enabled = false;
			btnViewRecord.Enabled = false;
			btnNewReport.Enabled = false;
			PopulateUserList();
			chkShowOnlySectionsWithActivity.Checked = true;
			FormManager.Frm_Set_MinimumFormSize(this);
            FormManager.Frm_Frm_Dft(this);
			//+++VB2CS markers\FormLoad_End
			WindowState = FormManager.GetDefaultWindowState(this);
		} //Frm7_7_Load

        private void Frm7_7_Shown(object sender, EventArgs e)
        {
            // The title is built from the form's Width, Font and caption buttons, so it is
            // computed once the form is shown with its final size.
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);

        } // Frm7_7_Shown

		/// <summary>
		/// The report is unloaded on close so each grid's Enter, RowColChange and DblClick handlers
		/// are detached before its table is disposed; the wait cursor is not reset because the form
		/// is going away.
		/// </summary>
		private void Frm7_7_FormClosed(object sender, FormClosedEventArgs e)
		{
			//+++VB2CS markers\Form_Unload_Beg
			FormManager.Frm_Unl_Glb(this);
			//+++VB2CS markers\Form_Unload_End
			Cursor = Cursors.WaitCursor;
			panel1.AutoScroll = false;
			UnloadCurrentActivityReport();
		} //Frm7_7_FormClosed

		private void btnClose_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Close();
		} //btnClose_Click

		/// <summary>
		/// Returns the form to criteria entry: the current report is removed, the criteria controls
		/// are unlocked and the three action buttons are disabled until the next Display.
		/// </summary>
		private void btnNewReport_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Cursor = Cursors.WaitCursor;
			panel1.AutoScroll = false;

			UnloadCurrentActivityReport();
			SetCriteriaEnablement(true);
			btnViewRecord.Enabled = false;
			btnViewChange.Enabled = false;
			btnNewReport.Enabled = false;

			Cursor = Cursors.Default;
        } // btnNewReport_Click

		/// <summary>
		/// Locks or unlocks every criteria control at once; btnDisplay_Click passes false once a
		/// report is shown, so the criteria cannot change while a report is on screen.
		/// </summary>
		private void SetCriteriaEnablement(bool isEnabling)
		{
			cmbUser.Enabled = isEnabling;
			txtStartDate.Enabled  = isEnabling;
			txtEndDate.Enabled = isEnabling;
			Btn_Wnd1.Enabled = isEnabling;
			Btn_Wnd2.Enabled = isEnabling;
			chkShowOnlySectionsWithActivity.Enabled = isEnabling;
			btnDisplay.Enabled = isEnabling;
		} // SetCriteriaEnablement

		/// <summary>
		/// Tears down the current report. Each table's three grids lose all three handlers and the
		/// table is disposed, then the list is replaced with a new empty one. The selection strings
		/// are cleared even when no tables exist, so View Change and View Record reject a click
		/// until a new row is selected.
		/// </summary>
		private void UnloadCurrentActivityReport()
		{
			if (UserActivityTables.Count > 0)
			{
				foreach(UserActivityTable activityTable in UserActivityTables)
				{
					// Removing with a new delegate instance works because delegates compare equal
					// when target and method match.
					activityTable.Inserts.mbGrid1.Enter -= new EventHandler(this.Grid_Enter);
					activityTable.Edits.mbGrid1.Enter -= new EventHandler(this.Grid_Enter);
					activityTable.VoidsDeletes.mbGrid1.Enter -= new EventHandler(this.Grid_Enter);

					activityTable.Inserts.mbGrid1.RowColChange -= new MBGrid.RowColChangeHandler(this.Grid_RowColChange);
					activityTable.Edits.mbGrid1.RowColChange -= new MBGrid.RowColChangeHandler(this.Grid_RowColChange);
					activityTable.VoidsDeletes.mbGrid1.RowColChange -= new MBGrid.RowColChangeHandler(this.Grid_RowColChange);

					activityTable.Inserts.mbGrid1.DblClick -= new MBGrid.DblClickHandler(this.Grid_DblClick);
					activityTable.Edits.mbGrid1.DblClick -= new MBGrid.DblClickHandler(this.Grid_DblClick);
					activityTable.VoidsDeletes.mbGrid1.DblClick -= new MBGrid.DblClickHandler(this.Grid_DblClick);

					activityTable.Dispose();
				}

				// A fresh list is assigned rather than cleared after the loop, because the foreach
				// is still enumerating the old list when tables are disposed.
				UserActivityTables = new List<UserActivityTable>();
			}

			// Empty strings are the "nothing selected" state that btnViewChange_Click and
			// btnViewRecord_Click check for.
			SelectedItemDataTable = string.Empty;
			SelectedItemDrillTable = string.Empty;
			SelectedItemRecord = string.Empty;
			SelectedItemID = string.Empty;
		} // UnloadCurrentActivityReport

		/// <summary>
		/// Builds the whole report. If validation fails, nothing is unloaded or changed. On success
		/// the previous report is removed, and each section is added in call order, which is also
		/// its top-to-bottom order in panel1.
		/// </summary>
		private void btnDisplay_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			if (! IsInputValid()) {
				return;
			}

			Cursor = Cursors.WaitCursor;
			panel1.AutoScroll = false;

			UnloadCurrentActivityReport();
			btnViewChange.Enabled = false;
			btnViewRecord.Enabled = false;
			btnNewReport.Enabled = false;

			// Stored before any section loads so every LoadRecords_* call sees the same choice.
			OnlyShowActivityTablesWithRecords = chkShowOnlySectionsWithActivity.Checked;

			// Since audit events are captured and stored in UTC, we need to ensure our date range is appropriately converted prior to querying the database
			StartDate_UTC = new DateTime(MBDate.GetYearValue(txtStartDate.Text), MBDate.GetMonthValue(txtStartDate.Text), MBDate.GetDayValue(txtStartDate.Text), 0,0,0).ToUniversalTime();
			// For example, at UTC-5 a start date entered as the 1st becomes 05:00 UTC on the 1st,
			// and an end date of the 1st at 23:59:59 becomes 04:59:59 UTC on the 2nd.
			EndDate_UTC = new DateTime(MBDate.GetYearValue(txtEndDate.Text), MBDate.GetMonthValue(txtEndDate.Text), MBDate.GetDayValue(txtEndDate.Text), 23,59,59).ToUniversalTime();

            //General Ledger
            LoadRecords_GeneralLedgerChecks(ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ProductEdition.Timberline ? "1-1 Cheques/Bank Charges" : "1-1 Checks/Bank Charges");
			// Each section call takes the audited data table, the table opened by View Record, a
			// header, the titles for the three grids and a pipe-separated column format string.
			LoadRecords_GeneralLedgerDeposits("1-2 Deposits/Interest", false);
			LoadRecords_GeneralLedgerTransactions("1-3 Journal Transactions");
			// Recurring entries use "Deleted" as the third section title, while invoice and
			// transaction sections use "Voided".
			LoadRecords_RecurringTransactions("rcctrn", "rcctrn", "1-4 Recurring Journal Transactions", "Entered", "Modified", "Deleted", ">Record#|<Transaction#|<Payee|<Description|>Amount|<Next Date|<Cycle");
			LoadRecords_RecurringTransactions_Posted("1-4 Recurring Journal Transactions : Posted");
			LoadRecords_LedgerAccounts("lgract", "lgract", "1-7 General Ledger Accounts", "Entered", "Modified", "Deleted", ">Account#|<Account Name|<Account Type|<Debit/Credit|<Subsidiary Type");

			// Receivables
			LoadRecords_ReceivableInvoices("acrinv", "acrinv", "3-2 Receivable Invoices/Credits", "Entered", "Modified", "Voided", ">Record#|<Invoice#|>Job#|<Job Name|<Description|<Invoice Date|>Amount|<Period");
			LoadRecords_CashReceipts("3-3 Receipts", true);
			LoadRecords_Jobs("actrec", "actrec", "3-5 Jobs", "Entered", "Modified", "Deleted", ">Job#|<Job Name|>Job Type#|<Job Type Name|<Address 1|<Address 2|<City|<State|>Zip|>Client#|<Client Name");
			// Child tables such as job contacts drill into their parent table "actrec", so View
			// Record opens the job and not the contact row.
			LoadRecords_Jobs_Contacts("jobcnt", "actrec", "3-5 Jobs : Contacts", "Entered", "Modified", "Deleted", ">Job#|<Job Name|<Contact Name|<Job Title|<Phone#|<Email|<Cell Phone#");
			LoadRecords_Jobs_BidItems("biditm", "actrec", "3-5 Jobs : Bid Items", "Entered", "Modified", "Deleted", ">Job#|<Job Name|>Item#|<Description|>Unit|>Quantity|<Item Type|>Overhead|>Profit");
			LoadRecords_Jobs_Phases("jobphs", "actrec", "3-5 Jobs : Phases", "Entered", "Modified", "Deleted", ">Job#|<Job Name|>Phase#|<Description|>Billing Amount|>Retainage|>Unit|>Quantity");
			LoadRecords_Clients("reccln", "reccln", "3-6 Clients", "Entered", "Modified", "Deleted", ">Client#|<Client Name|><Client Type#|<Client Type Name|>Client Status#|<Client Status Name|<Address 1|<Address 2|<City|<State|>Zip");
			LoadRecords_Clients_Contacts("clncnt", "clncnt", "3-6 Clients : Contacts", "Entered", "Modified", "Deleted", ">Client#|<Client Name|<Contact Name|<Job Title|<Phone#|<Email|<Cell Phone#");
			// "&&" shows as a single "&" in WinForms control text, because a lone "&" marks a
			// mnemonic key.
			LoadRecords_TimeAndMaterials_Setup("timmat", "timmat", "3-10-1 T&&M Billing Setup", "Entered", "Modified", "Deleted", ">Job#|<Job Name");
			LoadRecords_TimeAndMaterials_WageRates("tmemln", "timemp", "3-10-5 T&&M Wage Rates", "Entered", "Modified", "Deleted", ">Rate Table#|<Rate Table Description|>Employee#|<Employee Name|>Cost Code#|<Cost Code Description|>Pay Rate1|>Pay Rate2|>Pay Rate3");
			// Equipment rate tables are only reported when the equipment feature is available, as
			// with the 8-x sections further down.
			if(ZalriRix.MasterBuilder.AppInit.GateKeeper.Is_Equipment_Available()) {
				LoadRecords_TimeAndMaterials_EquipmentRates("tmeqln", "timeqp", "3-10-6 T&&M Equipment Rates", "Entered", "Modified", "Deleted", ">Rate Table#|<Rate Table Description|>Equipment Type#|<Equipment Type Name|>Equipment#|<Equipment Description|>Operated|>Standby|>Idle");
			}
			LoadRecords_RecurringReceivables("rccrec", "rccrec", "3-11 Recurring Receivables", "Entered", "Modified", "Deleted", ">Record#|>Job#|<Job Name|<Description|<Next Date|<Cycle|<Due Terms|>Amount");

			// Payables
			LoadRecords_PayableInvoices("acpinv", "acpinv", "4-2 Payable Invoices/Credits", "Entered", "Modified", "Voided", ">Record#|<Invoice#|>Vendor#|<Vendor Name|>Job#|<Job Name|<Description|<Invoice Date|>Amount|<Period");
			LoadRecords_PayablePayments("4-3 Vendor Payments");
			LoadRecords_Vendors("actpay", "actpay", "4-4 Vendors", "Entered", "Modified", "Deleted", ">Vendor#|<Vendor Name|>Vendor Type#|<Vendor Type Name|<Address 1|<Address 2|<City|<State|>Zip");
			LoadRecords_Vendors_Contacts("vndcnt", "actpay", "4-4 Vendors : Contacts", "Entered", "Modified", "Deleted", ">Vendor#|<Vemdor Name|<Contact Name|<Job Title|<Phone#|<Email|<Cell Phone#");
			LoadRecords_Vendors_Certificates("vndcrt", "actpay", "4-4 Vendors : Certificates", "Entered", "Modified", "Deleted", ">Vendor#|<Vemdor Name|<Description|<Received|<Expires|<Warning|<Stop Pay|>Job#|<Job Name");
			LoadRecords_VendorRemit("vndrmt", "actpay", "4-4 Vendors : Vendor Remit", "Entered", "Modified", "Deleted", ">Vendor#|<Vemdor Name|<Payee|<Address 1|<Address 2|<City/State|<Zip");
			LoadRecords_RecurringPayables("rccpay", "rccpay", "4-6 Recurring Payables", "Entered", "Modified", "Deleted", ">Record#|>Vendor#|<Vendor Name|<Description|<Next Date|<Cycle|<Due Terms|>Amount");
			// Credit Cards
			LoadRecords_CreditCard_Receipts("lgrtrn", "lgrtrn", "4-7-3 Credit Card Receipts (no Vendor entered)", "Entered", "Modified", "Voided", ">Record#|<Payee|<Description|<Date|<Transaction#|>Amount|<Period");
			// The posted and unposted recurring card charges are loaded by separate calls and so
			// form separate sections.
			LoadRecords_CreditCard_RecurringCharges("rcccrd", "rcccrd", "4-7-4 Recurring Credit Card Charges", "Entered", "Modified", "Deleted", ">Record#|<Issuer|>Card#|<Card Holder|<Payee|<Description|>Amount|<Next Date|<Cycle");
			LoadRecords_CreditCard_RecurringCharges_Posted("4-7-4 Recurring Credit Card Charges : Posted");
			LoadRecords_CreditCard_Payments("4-7-6 Credit Card Payments");
			// Uses the same "lgrtrn" data and drill table as the 4-7-3 receipts section but under
			// its own header.
			LoadRecords_Import_CreditCard_Receipts("lgrtrn", "lgrtrn", "4-7-7 Import Credit Card Receipts", "Entered", "Modified", "Voided", ">Record#|<Payee|<Description|<Date|<Transaction#|>Amount|<Period");
   
            // Payroll
            LoadRecords_Employees("employ", "employ", "5-2-1 Employees", "Entered", "Modified", "Deleted", ">Employee#|<Employee Name|<Status|<City|<State|>Zip");
			LoadRecords_Employees_Calculations("empqtd", "employ", "5-2-1 Employees : Calculations", "Entered", "Modified", "Deleted", ">Employee#|<Employee Name|>Calculation#|<Calculation Name|>Rate|>Maximum");
			LoadRecords_Employees_Licenses("emplic", "employ", "5-2-1 Employees : Licenses", "Entered", "Modified", "Deleted", ">Employee#|<Employee Name|>License Type#|<License Type Description|<License#|<Exp. Date");
			LoadRecords_Employees_Training("emptrn", "employ", "5-2-1 Employees : Training", "Entered", "Modified", "Deleted", ">Employee#|<Employee Name|>Training Type#|<Training Type Description|<Last Date|<Training Cycle|<Next Date");
			LoadRecords_PayrollRecords("payrec", "payrec", "5-2-2 Payroll Records", "Entered", "Modified", "Voided", ">Record#|>Employee#|<Employee Name|<Check Date|<Check#|<Payroll Type|>Gross Pay");
			LoadRecords_PayrollPosted("5-2-6 Post Payroll to GL");

			LoadRecords_PayrollCalculations("payded", "payded", "5-3-1 Payroll Calculations", "Entered", "Modified", "Deleted", ">Calculation#|<Description|<Tax Type|<Calculation Type|<Calculation Method|>Default Rate|>Default Max");
			LoadRecords_WorkersComp("wkrcmp", "wkrcmp", "5-3-2 Workers' Compensation", "Entered", "Modified", "Deleted", ">Code#|<Description|<State|<Employer %");
			LoadRecords_EmployeePositions("paypst", "paypst", "5-3-3 Employee Positions", "Entered", "Modified", "Deleted", ">Position#|<Description|>Job Wages Account#|<Job Wages Account Name|>Other Wages Account#|<Other Wages Account Name|>Department#|<Department Name");
			LoadRecords_Paygroups("paygrp", "paygrp", "5-3-4 Paygroups", "Entered", "Modified", "Deleted", ">Paygroup#|<Name|>Rate1|>Rate2|>Rate3|>Union#|<Union Name");
			LoadRecords_Paygroups_Benefits("benfit", "paygrp", "5-3-4 Paygroups : Benefits", "Entered", "Modified", "Deleted", ">Paygroup#|<Name|>Calculation#|<Calculation Name|>Rate");
			LoadRecords_PayrollUnions("payuni", "payuni", "5-3-5 Payroll Unions", "Entered", "Modified", "Deleted", ">Union#|<Union Name|<Address 1|<Address 2|<City|<State|>Zip");
			LoadRecords_LocalPayrollTax("loctax", "loctax", "5-3-6 Local Payroll Tax", "Entered", "Modified", "Deleted", ">District#|<District Name|>Resident Rate|>Non-Res Rate|<Tax State");

			// Simple Time uses "Rejected" as its third section, and its table "emptme" gets
			// special handling in both btnViewChange_Click and btnViewRecord_Click.
			LoadRecords_SimpleTime("emptme", "emptme", "5-6 Simple Time", "Entered", "Modified", "Rejected", "<Date|>Employee#|<Employee Name|>Job#|<Job Name|>Cost Code#|<Cost Code Description|>Total Hours|<Submitted By|<Reviewed By|<Approved (Rejected) By");

			// Job Costing
			if(ZalriRix.MasterBuilder.AppInit.GateKeeper.Is_Equipment_Available()) {
				// The 8-4 to 8-6 sections are loaded by calls that take only a header.
				LoadRecords_Equipment("eqpmnt", "eqpmnt", "8-3 Equipment", "Entered", "Modified", "Deleted", ">Equipment#|<Equipment Description|<Serial#|<License#|>Equipment Type#|<Equipment Type Name|<Status");
				LoadRecords_EquipmentAllocation("8-4 Equipment Allocation");
				LoadRecords_EquipmentPayments("8-5 Equipment Payments");
				LoadRecords_EquipmentDepreciation("8-6 Equipment Depreciation");
			}

			// Service
            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.Is_Service_Available())
            {
                // Service invoices are loaded by a single call with no arguments and only when the
                // service feature is available.
                LoadRecords_ServiceInvoices_Special();
            }

			// Inventory
			if(ZalriRix.MasterBuilder.AppInit.GateKeeper.Is_Inventory_Available()) {
				// Inventory sections load only when the inventory feature is available.
				LoadRecords_InventoryAllocation("invalc", "invalc", "12-2 Inventory Allocation", "Entered", "Modified", "Voided", ">Record#|<Ticket#|>Job#|<Job Name|<Date|<Description|<Period");
				LoadRecords_InventoryLocations("invloc", "invloc", "12-3 Inventory Locations", "Entered", "Modified", "Deleted", ">Location#|<Location Name|>Employee#|<Employee Name");
				LoadRecords_InventoryAuditAdjustment("12-5 Inventory Audit");
			}

			// Scrolling is turned back on only after every section has been added to the panel.
			panel1.AutoScroll = true;
			Cursor = Cursors.Default;

			// The count is zero only when no LoadRecords_* call added a table. In that case the
			// criteria stay enabled and the action buttons stay disabled, so the user can change
			// the search and try again.
			if (UserActivityTables.Count == 0)
			{
				MBMessageBox.mbMsgBox("There is no activity to report for the selected user and date range.");
				return;
			}

			// Only a successful report locks the criteria and enables View Change, View Record and
			// New Report.
			SetCriteriaEnablement(false);
			btnViewChange.Enabled = true;
			btnViewRecord.Enabled = true;
			btnNewReport.Enabled = true;
        } // btnDisplay_Click

		/// <summary>
		/// Checks run in order and stop at the first failure, which shows a message and moves focus
		/// to the offending control. A blank end date is filled from the start date, which turns
		/// the search into a single-day range.
		/// </summary>
		private bool IsInputValid()
		{
			if (cmbUser.Text.Length == 0) {
				MBMessageBox.mbMsgBox("You need to first select a user before viewing a report.");
				FormManager.Frm_Set_Fcs(cmbUser);
				return false;
			}
			if (txtStartDate.Text.Length == 0) {
				MBMessageBox.mbMsgBox("You need to first select a date range before viewing a report.");
				FormManager.Frm_Set_Fcs(txtStartDate);
				return false;
			}
			if (!MBDate.MbIsDate(txtStartDate.Text)) {
				MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
				FormManager.Frm_Set_Fcs(txtStartDate);
				return false;
			}
			if (txtEndDate.Text.Length == 0) {
				txtEndDate.Text = txtStartDate.Text;
			}
			if (!MBDate.MbIsDate(txtEndDate.Text)) {
				MBMessageBox.mbMsgBox("The date you entered is not a valid date.");
				FormManager.Frm_Set_Fcs(txtEndDate);
				return false;
			}
			return true;
		} // IsInputValid

		/// <summary>
		/// Entering a grid first clears the drill-down selection, then removes highlights in every
		/// table, so a row chosen earlier in another grid no longer looks selected.
		/// </summary>
		private void Grid_Enter(object sender, EventArgs e)
		{
			ClearSelectionForDrillDown((MBGrid)sender);
			foreach(UserActivityTable activityTable in UserActivityTables)
			{
				activityTable.ClearHighlightInGrids();
			}
		}

		/// <summary>
		/// Moving to a row highlights it and records it as the current drill-down selection read by
		/// the View buttons.
		/// </summary>
		private void Grid_RowColChange(object sender, EventArgs e)
		{
			MBGrid theGrid = (MBGrid)sender;
			theGrid.HighlightRow_Special();
			SetSelectedItemForDrillDown(theGrid);
		}

		/// <summary>
		/// A double-click acts as View Record only when the grid reports a selection on a single
		/// row.
		/// </summary>
		private void Grid_DblClick(object sender, EventArgs e)
		{
			if (((MBGrid)sender).HasMultiSelectOnSingleRow())
			{
				btnViewRecord.PerformClick();
			}
		}

		/// <summary>
		/// Needs a data table, a record key and an audit ID from the current selection. It loads
		/// the record's full audit history and shows the before and after values of the entry whose
		/// AuditID matches.
		/// </summary>
		private void btnViewChange_Click(object sender, EventArgs e)
		{
			string dataTable = SelectedItemDataTable;
			string selectedRecord = SelectedItemRecord;
			string auditID = SelectedItemID;

			if (dataTable.Length == 0 || selectedRecord.Length == 0  || auditID.Length == 0)
			{
				MBMessageBox.mbMsgBox("To view changes you need to first select a record shown above in the activity report.");
				return;
			}

			// Simple Time rows are looked up by a "paydte" key value rather than a numeric record
			// number.
			if (dataTable == "emptme")
			{
				Dictionary<String, String> results = new Dictionary<string, string>();
				// The text before the first comma in the selected record becomes the "paydte"
				// value; only the local copy is passed by ref, so the stored selection is not
				// altered.
				results.Add("paydte", MBString.Str_Nxt_Stx(ref selectedRecord, ","));

				List<AuditRecord> auditRecords = RecordHistory.GetCompleteHistoryForRecord("emptme", results, "paydte");
				// Find returns null when no history entry has the selected audit ID, and in that
				// case nothing is displayed.
				AuditRecord actionRecord = auditRecords.Find(x => x.AuditID == MBString.Str_Num_Val(auditID));
				if (actionRecord != null)
				{
					RecordHistory.DisplayEditDetails(actionRecord.BeforeAction, actionRecord.AfterAction, dataTable, this);
				}
			}
			else
			{
				// Other tables are looked up by the selected record converted to a number.
				List<AuditRecord> auditRecords = RecordHistory.GetCompleteHistoryForRecord(dataTable, MBString.Str_Num_Val(selectedRecord));
				AuditRecord actionRecord = auditRecords.Find(x => x.AuditID == MBString.Str_Num_Val(auditID));
				if (actionRecord != null)
				{
					RecordHistory.DisplayEditDetails(actionRecord.BeforeAction, actionRecord.AfterAction, dataTable, this);
				}
			}
        } // btnViewChange_Click

		/// <summary>
		/// Opens the form for the selected row's drill table, passing the record to open through
		/// GlobalConstants.DlgDrl.
		/// </summary>
		private void btnViewRecord_Click(object sender, EventArgs e)
		{
			string drillTable = SelectedItemDrillTable;
			string selectedRecord = SelectedItemRecord;

			if (drillTable.Length == 0  || selectedRecord.Length == 0)
			{
				MBMessageBox.mbMsgBox("To go to a record you need to first select a record shown above in the activity report.");
				return;
			}

			using (SQL.Connection sql = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (drillTable == "emptme")
				{
					// For Simple Time the drill value is the key expression and the selected
					// record joined by a tab, and no existence check is made.
					string sParentRecord_Expression="emptme.paydte,jobcst.empnum";
					string sParentRecord_Value=SelectedItemRecord;
	                GlobalConstants.DlgDrl = sParentRecord_Expression + "\t" + sParentRecord_Value;
				}
				else
				{
					// Other tables are checked for a row whose "recnum" equals the selection, so a
					// record deleted since it was audited gives a message instead of opening.
					if (!DataAccess.MiddleMan.RecordExists(sql, drillTable, selectedRecord, "recnum"))
					{
						MBMessageBox.mbMsgBox("Unable to go to the record. The selected record no longer exists in the database.");
						return;
					}
					GlobalConstants.DlgDrl = selectedRecord;
				}
			}

			// DlgDrl is assigned on both branches just before this call; the early returns above
			// skip it.
			FormManager.Frm_Shw_Tbl(drillTable);
        }

		/// <summary>
		/// The navigation keys scroll panel1 only while its vertical scrollbar is visible;
		/// otherwise they are ignored here.
		/// </summary>
		private void Frm7_7_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
		{
			//+++VB2CS markers\Form_KeyDown_Beg
			if (panel1.VerticalScroll.Visible) {
				switch (eventArgs.KeyCode) {
					case Keys.Home: 
						//Home
					panel1.VerticalScroll.Value = panel1.VerticalScroll.Minimum;
					panel1.PerformLayout();
					break;
					case Keys.End: 
						//End
					panel1.VerticalScroll.Value = panel1.VerticalScroll.Maximum;
					panel1.PerformLayout();
					break;
					case Keys.Prior: 
						//PageUp
					if (panel1.VerticalScroll.Value - panel1.VerticalScroll.LargeChange > panel1.VerticalScroll.Minimum) {
						panel1.VerticalScroll.Value -= panel1.VerticalScroll.LargeChange;
					} else {
						panel1.VerticalScroll.Value = panel1.VerticalScroll.Minimum;
					}
					panel1.PerformLayout();
					break;
					case Keys.Next: 
						//PageDown
					if (panel1.VerticalScroll.Value + panel1.VerticalScroll.LargeChange < panel1.VerticalScroll.Maximum) {
						panel1.VerticalScroll.Value += panel1.VerticalScroll.LargeChange;
					} else {
						panel1.VerticalScroll.Value = panel1.VerticalScroll.Maximum;
					}
					panel1.PerformLayout();
					break;
				}
			}
			//+++VB2CS markers\Form_KeyDown_End

        } // Frm7_7_KeyDown

		/// <summary>
		/// Adds the first column of each row returned by the stored procedure to the user combo, in
		/// the order the rows are returned; it is called once from Frm7_7_Load, so items are not
		/// added twice.
		/// </summary>
		private void PopulateUserList()
		{
			using(SQL.Connection sql = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				using(SQL.Command sqlCommand = sql.CreateCommand())
				{
					using(SQL.Reader sqlReader = sqlCommand.ExecuteStoredProcedure("[Security].[GetDistictAuditLogins]"))
					{
						if(sqlReader.HasRows)
						{
							while (sqlReader.Read())
							{
								cmbUser.Items.Add(sqlReader.GetString(0));
							}
						} // has rows
					} // sqlReader
				} // sqlCommand
			} // sql
		} // PopulateUserList

		/// <summary>
		/// Passes this form to the new table along with all section settings.
		/// </summary>
		private UserActivityTable InitializeNewActivityTable(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
		{
			return new UserActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase, this);
		}

		/// <summary>
		/// Grids are filled before the table joins UserActivityTables and the panel. Handlers are
		/// attached only after the table is in the list, and UnloadCurrentActivityReport uses that
		/// list to detach them later.
		/// </summary>
		private void CreateActivitySectionControlAndLoadData(UserActivityTable userActivityTable, List<string> gridDataForInserts, List<string> gridDataForEdits, List<string> gridDataForVoidsDeletes)
		{
			LoadRecords(userActivityTable, gridDataForInserts, gridDataForEdits, gridDataForVoidsDeletes);

			UserActivityTables.Add(userActivityTable);

			DisplayNewActivityTable(userActivityTable);
			WireUpEventHandlers(userActivityTable);
			userActivityTable.ClearHighlightInGrids();
		}

        private void LoadRecords(UserActivityTable userActivityTable, List<string> gridDataForInserts, List<string> gridDataForEdits, List<string> gridDataForVoidsDeletes)
        {
            LoadActivityGrid(userActivityTable.Inserts, gridDataForInserts);
            LoadActivityGrid(userActivityTable.Edits, gridDataForEdits);
            LoadActivityGrid(userActivityTable.VoidsDeletes, gridDataForVoidsDeletes);

			// A table with no rows in any of its three grids is collapsed but still added and
			// shown.
			if (gridDataForInserts.Count == 0 && gridDataForEdits.Count == 0 && gridDataForVoidsDeletes.Count == 0)
			{
				userActivityTable.Collapse();
			}
        } // LoadRecords

        /// <summary>
        /// Writes one row per string starting at row 1, with trailing carriage returns removed. It
        /// stops once the DPI-based cap is reached, then sizes the grid.
        /// </summary>
        private void LoadActivityGrid(UserActivityGrid userActivityGrid, List<string> gridData)
        {
			if (gridData.Count > 0)
			{
				int lastActivityRowIndex = 0;
				foreach(string saGrd_Dta in gridData)
				{
					lastActivityRowIndex++;
					GridManager.Grd_Put(userActivityGrid.mbGrid1, lastActivityRowIndex, lastActivityRowIndex, 1, 0, saGrd_Dta.TrimEnd('\r'));

					// The row cap shrinks as DPI rises: dpiFactor 1.0 gives 1000, 1.25 gives 1000
					// - 25 * 2 = 950, and 1.5 gives 900.
					int MAXGRD = 1000 - (((int) (GlobalConstants.dpiFactor * 100d) - 100) * 2);
					if (lastActivityRowIndex >= MAXGRD)
                    {
						// The break comes after the capped row is written, so exactly MAXGRD rows
						// are shown when there is more data.
						break;
					}
				}
				GridManager.Grd_Sze(userActivityGrid.mbGrid1, 1, 0);
				Cursor = Cursors.WaitCursor;
			}

			// Set to the full list count even when rows were capped, so the grid's total can
			// exceed the rows displayed.
			userActivityGrid.TotalNumberOfRecords = gridData.Count;
			userActivityGrid.ConfigureUIAfterLoadingGrid();
        }

		/// <summary>
		/// WinForms docks controls in reverse z-order. Bringing each new top-docked table to the
		/// front therefore places it below the tables added earlier, which keeps sections in load
		/// order.
		/// </summary>
		private void DisplayNewActivityTable(UserActivityTable userActivityTable)
		{
			panel1.Controls.Add(userActivityTable);
			userActivityTable.Dock = DockStyle.Top;
			userActivityTable.BringToFront();
			userActivityTable.Show();
		}

		#region Windows Form Designer generated code
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.Button btnViewChange;
		private System.Windows.Forms.Panel pnlTopMargin;
		private System.Windows.Forms.Panel pnlBottomMargin;
		/// <summary>
		/// The scrolling host for every UserActivityTable. Display, New Report and closing switch
		/// its AutoScroll off before its contents are rebuilt or removed.
		/// </summary>
		private PanelNoScrollOnFocus panel1;
		private System.Windows.Forms.Panel pnlRightMargin;
		private System.Windows.Forms.Button btnViewRecord;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Button btnDisplay;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtEndDate;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox txtStartDate;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox cmbUser;
		private System.Windows.Forms.Button Btn_Wnd1;
		private System.Windows.Forms.Button Btn_Wnd2;
		private System.Windows.Forms.Panel pnlLeftMargin;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox chkShowOnlySectionsWithActivity;
		private System.Windows.Forms.Button btnNewReport;
        private ToolTip toolTip1;
        private Button btnHelp;
        #endregion

    } // Frm7_7
} // ZalriRix.MasterBuilder.Forms.Utilities
