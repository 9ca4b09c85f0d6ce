/*
 * Builds the vendor, payable, recurring-invoice and Time & Materials sections of the user activity
 * report from audit history. Each loader fetches the audit records for one table, limited to the
 * user picked in cmbUser and the StartDate_UTC to EndDate_UTC window, then sorts each record into
 * insert, update and void/delete row lists through a table-specific CreateGridData_* call. The
 * insert and update lists show the record's AfterAction values and the void/delete list shows
 * BeforeAction; payable invoices differ, building voids from a status change and showing
 * AfterAction. Some loaders first refill a form-level lookup dictionary from a code table over the
 * same connection the change loop then uses. Others drop modifications whose only differences are
 * in a few named fields. The three-list loaders then build a section through
 * InitializeNewActivityTable and CreateActivitySectionControlAndLoadData, unless
 * OnlyShowActivityTablesWithRecords is set and all three lists are empty.
 */
namespace ZalriRix.MasterBuilder.Forms.Utilities {
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using SageObjectModelVB;
	using NorveTor.SQL;
	using ZalriRix.DataAccess;
	using ZalriRix.BusinessLogic;
	using ZalriRix.MasterBuilder.Codeport.Migrated;
	using ZalriRix.MasterBuilder.CodePort.Controls;
	using ZalriRix.MasterBuilder.UIManagement;
	using ZalriRix.MasterBuilder.AppInit;
	using ZalriRix.MasterBuilder.FormUtilities;
	using ZalriRix.MasterBuilder.Forms.ContractorManagement;
	using ZalriRix.StringUtilities;
	using ZalriRix.MasterBuilder.LicensingHelpers;
	using ZalriRix.MasterBuilder.Forms.TableFormGeneric;


	partial class Frm7_7 : VbxForm {

		/// <summary>
		/// Self-serve versions of this report for Time & Materials: timecd, timcat, timmir, timerh, timesh, timwag, timeqp.
		/// Very similar to T&M WageRates and LoadRecords_TimeAndMaterials_Setup, so they are all kept in sync.
		/// </summary>
		void LoadRecords_TimeAndMaterials_Setup(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase) {

			List<AuditRecord> changesForThisTable = new List<AuditRecord>();

			// There is one row list per grid section. The routing below decides which list each
			// change's CreateGridData_* call receives by ref.
			List<string> gridDataInsert = new List<string>();
			List<string> gridDataUpdate = new List<string>();
			List<string> gridDataVoidDelete = new List<string>();
			// The history is read before any connection is opened, because this call takes no
			// connection. Each AuditRecord supplies Action, BeforeAction, AfterAction, Modified
			// and AuditID to the loop.
			changesForThisTable.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			// A single connection serves every CreateGridData_* call in the loop. It is disposed
			// before the section control is built, so the UI step runs without it.
			using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection()) {
				foreach (AuditRecord change in changesForThisTable) {
					// Action is compared as an exact string. Any value other than "Insert" or
					// "Modify", including an unexpected one, falls into the void/delete branch.
					if (change.Action == "Insert") {
						CreateGridData_TimeAndMaterials_Setup(dbConn, ref gridDataInsert, change.AfterAction, change.Modified, change.AuditID);
					} else if (change.Action == "Modify") {
						CreateGridData_TimeAndMaterials_Setup(dbConn, ref gridDataUpdate, change.AfterAction, change.Modified, change.AuditID);
					} else {
						// VOIDS and DELETES (we only keep the before action to show the item details)
						CreateGridData_TimeAndMaterials_Setup(dbConn, ref gridDataVoidDelete, change.BeforeAction, change.Modified, change.AuditID);
					}
				}
			}

			// This is equivalent to !OnlyShowActivityTablesWithRecords || any list non-empty. With
			// the option off, a section is built even with no rows. With it on, counts of 0
			// inserts, 2 updates and 0 voids still build it, while 0/0/0 builds nothing.
			if (!OnlyShowActivityTablesWithRecords || (OnlyShowActivityTablesWithRecords && (gridDataInsert.Count > 0 || gridDataUpdate.Count > 0 || gridDataVoidDelete.Count > 0))) {
				// The section is created only after every row is gathered. It then receives the
				// three lists in insert, update, void/delete argument order.
				UserActivityTable recordsChanged = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(recordsChanged, gridDataInsert, gridDataUpdate, gridDataVoidDelete);
			}
		}


		/// <summary>
		/// Self-serve versions of this report for Time & Materials wage rate tables.
		/// Only returns records that match the updater of the record, StartDate and EndDate.
		/// </summary>
		/// <param name="dataTable">The sql table that has the changes to it</param>
		/// <param name="drillTable">What table to drill to</param>
		/// <param name="headerText">The template text. Use '@s' where you want the text to show up. (e.g.: "Price Catalog @s")</param>
		/// <param name="sectionTitleForInserts">The text at the top of the inserts grid. (e.g.: "New Price Items Added")</param>
		/// <param name="sectionTitleForMods">The text at the top of the modifications grid.</param>
		/// <param name="sectionTitleForVoidsDeletes">The text at the top of the voids/deletes grid.</param>
		/// <param name="gridFormatStringBase">All text for the grid for formatting.<para/>(e.g.: "Code:|Category|Description|Taxable")</param>
		void LoadRecords_TimeAndMaterials_WageRates(
			string dataTable,
			string drillTable,
			string headerText,
			string sectionTitleForInserts,
			string sectionTitleForMods,
			string sectionTitleForVoidsDeletes,
			string gridFormatStringBase) {

			List<AuditRecord> changesForThisTable = new List<AuditRecord>();

			List<string> gridDataInsert = new List<string>();
			List<string> gridDataUpdate = new List<string>();
			List<string> gridDataVoidDelete = new List<string>();

			// We need the description for the wage rate type.
			this.WageRateDescriptions = new Dictionary<int, String>();
			// Key 0 is seeded with an empty description before the timemp rows are read.
			// Dictionary.Add throws ArgumentException on a repeated key, so a timemp row whose
			// recnum is 0, or two rows sharing a recnum, stops this load.
			this.WageRateDescriptions.Add(0, "");

			// The audit history is fetched before the lookup query, but the lookup is complete
			// before the first change is processed.
			changesForThisTable.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection()) {

				// The dictionary is rebuilt on every call, so it holds the timemp contents as of
				// this load rather than a cached copy.
				String fields = "recnum,tbldsc";
				String SQLstring = "Select " + fields + " from timemp";
				RowData rd = MiddleMan.ReadData(dbConn, SQLstring);
				List<String> sqlResults = rd.GetFieldData();
				String[] results = new String[3];
				foreach (String x in sqlResults) {
					//to account for reading variables where the variables are within quote marks
					results = MBString.ConvertToStringArray(x);
					// MBString.ConvertToStringArray splits each row string. Index 1 is read as the
					// numeric recnum through Str_Num_Val and cast to int, and index 2 is taken as
					// the description text.
					WageRateDescriptions.Add((int)MBString.Str_Num_Val(results[1]), results[2]);
				}

				// The routing is the same three-way split as the setup loader. No Modify is
				// filtered out, so every wage rate modification is listed.
				foreach (AuditRecord change in changesForThisTable) {
					if (change.Action == "Insert") {
						String s;
						WageRateDescriptions.TryGetValue((int)MBString.Str_Num_Val(change.AfterAction["recnum"]), out s);


						CreateGridData_TimeAndMaterials_WageRates(dbConn, ref gridDataInsert, change.AfterAction, change.Modified, change.AuditID);
					} else if (change.Action == "Modify") {
						CreateGridData_TimeAndMaterials_WageRates(dbConn, ref gridDataUpdate, change.AfterAction, change.Modified, change.AuditID);
					} else {
						// VOIDS and DELETES (we only keep the before action to show the item details)
						CreateGridData_TimeAndMaterials_WageRates(dbConn, ref gridDataVoidDelete, change.BeforeAction, change.Modified, change.AuditID);
					}
				}
			}

			if (!OnlyShowActivityTablesWithRecords || (OnlyShowActivityTablesWithRecords && (gridDataInsert.Count > 0 || gridDataUpdate.Count > 0 || gridDataVoidDelete.Count > 0))) {
				UserActivityTable recordsChanged = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(recordsChanged, gridDataInsert, gridDataUpdate, gridDataVoidDelete);
			}
		}


		/// <summary>
		/// Self-serve versions of this report for Time & Materials equipment rate tables.
		/// Only returns records that match the updater of the record, StartDate and EndDate.
		/// </summary>
		/// <param name="dataTable">The sql table that has the changes to it</param>
		/// <param name="drillTable">What table to drill to</param>
		/// <param name="headerText">The template text. Use '@s' where you want the text to show up. (e.g.: "Price Catalog @s")</param>
		/// <param name="sectionTitleForInserts">The text at the top of the inserts grid. (e.g.: "New Price Items Added")</param>
		/// <param name="sectionTitleForMods">The text at the top of the modifications grid.</param>
		/// <param name="sectionTitleForVoidsDeletes">The text at the top of the voids/deletes grid.</param>
		/// <param name="gridFormatStringBase">All text for the grid for formatting.<para/>(e.g.: "Code:|Category|Description|Taxable")</param>
		void LoadRecords_TimeAndMaterials_EquipmentRates(
			string dataTable,
			string drillTable,
			string headerText,
			string sectionTitleForInserts,
			string sectionTitleForMods,
			string sectionTitleForVoidsDeletes,
			string gridFormatStringBase) {

			List<AuditRecord> changesForThisTable = new List<AuditRecord>();

			List<string> gridDataInsert = new List<string>();
			List<string> gridDataUpdate = new List<string>();
			List<string> gridDataVoidDelete = new List<string>();

			// We need the descriptions for the equipment rate tables and the equipment types.
			this.EquipmentRateTableDescriptions = new Dictionary<int, String>();
			// Like the wage rate lookup, both dictionaries start with key 0 mapped to an empty
			// string. A recnum of 0 or a repeated recnum in timeqp or eqptyp therefore makes Add
			// throw.
			this.EquipmentRateTableDescriptions.Add(0, "");

			this.EquipmentTypes = new Dictionary<int, String>();
			this.EquipmentTypes.Add(0, "");

			changesForThisTable.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection()) {

				// The rate table descriptions come from timeqp (recnum, tbldsc) and the equipment
				// type names from eqptyp (recnum, typnme). The locals are reused for the second
				// query, so the order of the two reads does not matter.
				String fields = "recnum,tbldsc";
				String SQLstring = "Select " + fields + " from timeqp";
				RowData rd = MiddleMan.ReadData(dbConn, SQLstring);
				List<String> sqlResults = rd.GetFieldData();
				String[] results = new String[3];
				foreach (String x in sqlResults) {
					//to account for reading variables where the variables are within quote marks
					results = MBString.ConvertToStringArray(x);
					EquipmentRateTableDescriptions.Add((int)MBString.Str_Num_Val(results[1]), results[2]);
				}

				fields = "recnum,typnme";
				SQLstring = "Select " + fields + " from eqptyp";
				rd = MiddleMan.ReadData(dbConn, SQLstring);
				sqlResults = rd.GetFieldData();
				results = new String[3];
				foreach (String x in sqlResults) {
					//to account for reading variables where the variables are within quote marks
					results = MBString.ConvertToStringArray(x);
					// Index 1 and index 2 are read the same way as in the timeqp loop, giving an
					// int key and a type name.
					EquipmentTypes.Add((int)MBString.Str_Num_Val(results[1]), results[2]);
				}

				// Every action is passed through unfiltered, and voids and deletes show
				// BeforeAction as in the other T&M loaders.
				foreach (AuditRecord change in changesForThisTable) {
					if (change.Action == "Insert") {
						CreateGridData_TimeAndMaterials_EquipmentRates(dbConn, ref gridDataInsert, change.AfterAction, change.Modified, change.AuditID);
					} else if (change.Action == "Modify") {
						CreateGridData_TimeAndMaterials_EquipmentRates(dbConn, ref gridDataUpdate, change.AfterAction, change.Modified, change.AuditID);
					} else {
						CreateGridData_TimeAndMaterials_EquipmentRates(dbConn, ref gridDataVoidDelete, change.BeforeAction, change.Modified, change.AuditID);
					}
				}
			}

			if (!OnlyShowActivityTablesWithRecords || (OnlyShowActivityTablesWithRecords && (gridDataInsert.Count > 0 || gridDataUpdate.Count > 0 || gridDataVoidDelete.Count > 0))) {
				UserActivityTable recordsChanged = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(recordsChanged, gridDataInsert, gridDataUpdate, gridDataVoidDelete);
			}
		}

		// Generic function to create the rows of the 'Recurring Receivables' (Recurring Invoices) section of the report
		void LoadRecords_RecurringReceivables(
			string dataTable,
			string drillTable,
			string headerText,
			string sectionTitleForInserts,
			string sectionTitleForMods,
			string sectionTitleForVoidsDeletes,
			string gridFormatStringBase) {

			List<AuditRecord> changesForThisTable = new List<AuditRecord>();

			List<string> gridDataInsert = new List<string>();
			List<string> gridDataUpdate = new List<string>();
			List<string> gridDataVoidDelete = new List<string>();
			// Recurring receivables filter modifications: routine edits are skipped so they do not
			// flood the update grid.
			changesForThisTable.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection()) {
				foreach (AuditRecord change in changesForThisTable) {
					if (change.Action == "Insert") {
						CreateGridData_RecurringReceivables(dbConn, ref gridDataInsert, change.AfterAction, change.Modified, change.AuditID);
					} else if (change.Action == "Modify") {

						// A Modify whose edtdte changed is always listed. When edtdte is
						// unchanged, the change is listed only if some field other than invnum or
						// nxtdte also differs.
						if (change.BeforeAction["edtdte"] == change.AfterAction["edtdte"]) {
							bool isMaterial = false;

							// This walks BeforeAction's keys and stops at the first differing
							// field outside invnum and nxtdte. For example, a before/after pair
							// that differs only in invnum (100 to 101) and nxtdte leaves
							// isMaterial false and the record is skipped; a third differing field
							// sets it true.
							foreach (string fieldname in change.BeforeAction.Keys) {
								if (change.BeforeAction[fieldname] != change.AfterAction[fieldname]) {
									if (fieldname != "invnum" && fieldname != "nxtdte") {
										isMaterial = true;
										break;
									}
								}
							}

							// continue bypasses CreateGridData entirely, so a skipped change
							// appears in no section of the report.
							if (!isMaterial) {
								continue;
							}
						}
						
						// This line is reached when edtdte changed or when the field scan found a
						// difference outside invnum and nxtdte.
						CreateGridData_RecurringReceivables(dbConn, ref gridDataUpdate, change.AfterAction, change.Modified, change.AuditID);

					} else {
						// VOIDS (we only keep the before action to show the item details)
						CreateGridData_RecurringReceivables(dbConn, ref gridDataVoidDelete, change.BeforeAction, change.Modified, change.AuditID);
					}
				}
			}

			if (!OnlyShowActivityTablesWithRecords || (OnlyShowActivityTablesWithRecords && (gridDataInsert.Count > 0 || gridDataUpdate.Count > 0 || gridDataVoidDelete.Count > 0))) {
				UserActivityTable recordsChanged = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(recordsChanged, gridDataInsert, gridDataUpdate, gridDataVoidDelete);
			}
		}

		/// <summary>
		/// Payable invoices have no delete branch. Only Insert and Modify are handled and any other
		/// Action is ignored. The void list is filled from a status change inside Modify and shows
		/// AfterAction rather than BeforeAction.
		/// </summary>
		void LoadRecords_PayableInvoices(
			string dataTable,
			string drillTable,
			string headerText,
			string sectionTitleForInserts,
			string sectionTitleForMods,
			string sectionTitleForVoidsDeletes,
			string gridFormatStringBase) {

			List<AuditRecord> changesForThisTable = new List<AuditRecord>();
			List<string> gridDataInsert = new List<string>();
			List<string> gridDataUpdate = new List<string>();
			List<string> gridDataVoidDelete = new List<string>();
			changesForThisTable.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection()) {
				foreach (AuditRecord change in changesForThisTable) {
					// Inserts are listed unconditionally. The separate if below never matches the
					// same record because Action cannot be both values.
					if (change.Action == "Insert") {
						CreateGridData_PayableInvoices(dbConn, ref gridDataInsert, change.AfterAction, change.Modified, change.AuditID);
					}

					if (change.Action == "Modify") {
						// status is parsed numerically from both snapshots. The nested branches
						// below compare the old and new values against 4 and 5.
						int oldStatus = (int)MBString.Str_Num_Val(change.BeforeAction["status"]);
						int newStatus = (int)MBString.Str_Num_Val(change.AfterAction["status"]);

						// The Modify decision table works like this. If old < 4 and new < 4, the
						// change is an update candidate, subject to the setpay and ttlpad checks.
						// If old < 4 and new is 5, it goes to the void list. If old < 4 and new is
						// 4 or above 5, it is not shown. If old is 4 and new is 4 or more, it is
						// an update. Old 4 with new below 4, and any old status above 4, are not
						// shown. For example, a move from 2 to 5 is a void.
						if (oldStatus < 4) {
							if (newStatus < 4) {
								// When setpay changed, the change is kept only if a field besides
								// setpay, dscavl, retain and invnet also differs. For example, a
								// change to setpay and invnet alone is skipped. When setpay is
								// unchanged, no field scan is done.
								if (change.BeforeAction["setpay"] != change.AfterAction["setpay"]) {
									bool isMaterial = false;

									foreach (string fieldname in change.BeforeAction.Keys) {
										if (change.BeforeAction[fieldname] != change.AfterAction[fieldname]) {
											// The first differing field outside these four ends
											// the scan. Those four changing on their own never
											// make a change material.
											if (fieldname != "setpay" && fieldname != "dscavl" && fieldname != "retain" && fieldname != "invnet") {
												isMaterial = true;
												break;
											}
										}
									}

									if (!isMaterial) {
										continue;
									}
								}

								// Only a change that leaves ttlpad unchanged becomes an update. A
								// Modify that alters ttlpad is dropped here even when other fields
								// changed too.
								if (change.BeforeAction["ttlpad"] == change.AfterAction["ttlpad"]) {
									CreateGridData_PayableInvoices(dbConn, ref gridDataUpdate, change.AfterAction, change.Modified, change.AuditID);
								}
							} else if (newStatus != 4) {
								// Of the statuses above 4 reached from below 4, only 5 is listed.
								if (newStatus == 5) {
									// Voiding
									CreateGridData_PayableInvoices(dbConn, ref gridDataVoidDelete, change.AfterAction, change.Modified, change.AuditID);
								}
							}
						} else if (oldStatus == 4) {
							// From status 4, any new status of 4 or more is an update, with no
							// setpay or ttlpad filtering applied.
							if (newStatus >= 4) {
								CreateGridData_PayableInvoices(dbConn, ref gridDataUpdate, change.AfterAction, change.Modified, change.AuditID);
							}
						}
					}
				}
			}

			if (!OnlyShowActivityTablesWithRecords || (OnlyShowActivityTablesWithRecords && (gridDataInsert.Count > 0 || gridDataUpdate.Count > 0 || gridDataVoidDelete.Count > 0))) {
				UserActivityTable recordsChanged = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(recordsChanged, gridDataInsert, gridDataUpdate, gridDataVoidDelete);
			}
		}

		/// <summary>
		/// Payments take a separate path. There are no table parameters, no three-list split and no
		/// OnlyShowActivityTablesWithRecords check here. The records go straight to
		/// CreateActivitySectionForGenericPayments along with the header text.
		/// </summary>
		void LoadRecords_PayablePayments(string headerText) {
			// This extra filter limits the lgrtrn history to srcnum 14, 15, 25 or 29. It is
			// wrapped in its own parentheses so the OR list stays one condition after the leading
			// AND.
			string gridSQLWhere = " AND ([srcnum] = 14 OR [srcnum] = 15 OR [srcnum] = 25 OR [srcnum] = 29)";
			List<AuditRecord> changesForThisTable = RecordHistory.GetRecordHistoryForActivityReport("lgrtrn", cmbUser.Text, StartDate_UTC, EndDate_UTC, gridSQLWhere);

			CreateActivitySectionForGenericPayments(changesForThisTable, headerText);
		}


		/// <summary>
		/// ONLY used for vendors
		/// </summary>
		void LoadRecords_Vendors(
		string dataTable,
		string drillTable,
		string headerText,
		string sectionTitleForInserts,
		string sectionTitleForMods,
		string sectionTitleForVoidsDeletes,
		string gridFormatStringBase) {

			List<AuditRecord> changesForThisTable = new List<AuditRecord>();

			List<string> gridDataInsert = new List<string>();
			List<string> gridDataUpdate = new List<string>();
			List<string> gridDataVoidDelete = new List<string>();

			// We need the description of the vendor types
			this.VendorTypes = new Dictionary<int, String>();
			// As with the other lookups, key 0 is seeded with an empty string. A vndtyp row whose
			// recnum is 0, or a repeated recnum, makes Add throw.
			this.VendorTypes.Add(0, "");

			changesForThisTable.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection()) {

				String fields = "recnum,typnme";
				String SQLstring = "Select " + fields + " from vndtyp";
				RowData rd = MiddleMan.ReadData(dbConn, SQLstring);
				List<String> sqlResults = rd.GetFieldData();
				String[] results = new String[3];
				foreach (String x in sqlResults) {
					//to account for reading variables where the variables are within quote marks
					results = MBString.ConvertToStringArray(x);
					// Index 1 gives the int key and index 2 the vendor type name, as in the other
					// lookup loops.
					VendorTypes.Add((int)MBString.Str_Num_Val(results[1]), results[2]);
				}

				foreach (AuditRecord change in changesForThisTable) {
					if (change.Action == "Insert") {
						CreateGridData_Vendors(dbConn, ref gridDataInsert, change.AfterAction, change.Modified, change.AuditID);
					} else if (change.Action == "Modify") {
						// A Modify is listed only when neither begbal nor endbal differs. Any
						// change that touches either balance is dropped, even if other fields
						// changed in the same edit.
						if (change.BeforeAction["endbal"] == change.AfterAction["endbal"] && change.BeforeAction["begbal"] == change.AfterAction["begbal"]) { // If they changed something other than the balances
							CreateGridData_Vendors(dbConn, ref gridDataUpdate, change.AfterAction, change.Modified, change.AuditID);
						}
					} else {
						// VOIDS and DELETES (we only keep the before action to show the item details)
						CreateGridData_Vendors(dbConn, ref gridDataVoidDelete, change.BeforeAction, change.Modified, change.AuditID);
					}
				}
			}

			// The edition check runs only when a section will be built, after all row data is
			// gathered. Only the local copy of the column headings passed to
			// InitializeNewActivityTable changes.
			if (!OnlyShowActivityTablesWithRecords || (OnlyShowActivityTablesWithRecords && (gridDataInsert.Count > 0 || gridDataUpdate.Count > 0 || gridDataVoidDelete.Count > 0))) {
				// We need to check the edition for updated field names in the grid
				// Vendors always use country 1
				if (GateKeeper.GetProductEdition() == ProductEdition.Accpac) {
					// string.Replace matches substrings, so any other heading text containing
					// "State" or "Zip" is renamed as well.
					gridFormatStringBase = gridFormatStringBase.Replace("State", "Province");
					gridFormatStringBase = gridFormatStringBase.Replace("Zip", "Postal Code");
				}
				UserActivityTable recordsChanged = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(recordsChanged, gridDataInsert, gridDataUpdate, gridDataVoidDelete);
			}
		}


		/// <summary>
		/// Certificates pass every Insert, Modify and other action through unfiltered. The update
		/// grid shows AfterAction and the void/delete grid shows BeforeAction.
		/// </summary>
		void LoadRecords_Vendors_Certificates(
		string dataTable,
		string drillTable,
		string headerText,
		string sectionTitleForInserts,
		string sectionTitleForMods,
		string sectionTitleForVoidsDeletes,
		string gridFormatStringBase) {

			List<AuditRecord> changesForThisTable = new List<AuditRecord>();

			List<string> gridDataInsert = new List<string>();
			List<string> gridDataUpdate = new List<string>();
			List<string> gridDataVoidDelete = new List<string>();

			changesForThisTable.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection()) {
				foreach (AuditRecord change in changesForThisTable) {
					if (change.Action == "Insert") {
						CreateGridData_Vendors_Certificates(dbConn, ref gridDataInsert, change.AfterAction, change.Modified, change.AuditID);
					} else if (change.Action == "Modify") {
						CreateGridData_Vendors_Certificates(dbConn, ref gridDataUpdate, change.AfterAction, change.Modified, change.AuditID);
					} else {
						CreateGridData_Vendors_Certificates(dbConn, ref gridDataVoidDelete, change.BeforeAction, change.Modified, change.AuditID);
					}
				}
			}

			if (!OnlyShowActivityTablesWithRecords || (OnlyShowActivityTablesWithRecords && (gridDataInsert.Count > 0 || gridDataUpdate.Count > 0 || gridDataVoidDelete.Count > 0))) {
				UserActivityTable recordsChanged = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(recordsChanged, gridDataInsert, gridDataUpdate, gridDataVoidDelete);
			}
		}


		void LoadRecords_Vendors_Contacts(
			string dataTable,
			string drillTable,
			string headerText,
			string sectionTitleForInserts,
			string sectionTitleForMods,
			string sectionTitleForVoidsDeletes,
			string gridFormatStringBase) {

			List<AuditRecord> changesForThisTable = new List<AuditRecord>();

			List<string> gridDataInsert = new List<string>();
			List<string> gridDataUpdate = new List<string>();
			List<string> gridDataVoidDelete = new List<string>();

			changesForThisTable.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection()) {
				foreach (AuditRecord change in changesForThisTable) {
					if (change.Action == "Insert") {
						// ContactsOwner.Vendor is passed on all three branches, so
						// CreateGridData_Contacts receives the same owner type for every row of
						// this section.
						CreateGridData_Contacts(dbConn, ref gridDataInsert, change.AfterAction, change.Modified, change.AuditID, ContactsOwner.Vendor);
					} else if (change.Action == "Modify") {

						// When linnum is unchanged, the Modify is always listed. When it changed,
						// the Modify is listed only if a field other than linnum or linref also
						// differs. For example, linnum moving from 2 to 3 with only linref
						// changing is skipped.
						if (change.BeforeAction["linnum"] != change.AfterAction["linnum"]) {
							bool isMaterial = false;

							foreach (string fieldname in change.BeforeAction.Keys) {
								if (change.BeforeAction[fieldname] != change.AfterAction[fieldname]) {
									if (fieldname != "linnum" && fieldname != "linref") {
										isMaterial = true;
										break;
									}
								}
							}

							// Skipped changes reach no grid, so a contact whose only edits were to
							// linnum and linref does not appear in the report.
							if (!isMaterial) {
								continue;
							}
						}

						CreateGridData_Contacts(dbConn, ref gridDataUpdate, change.AfterAction, change.Modified, change.AuditID, ContactsOwner.Vendor);
					} else {
						CreateGridData_Contacts(dbConn, ref gridDataVoidDelete, change.BeforeAction, change.Modified, change.AuditID, ContactsOwner.Vendor);
					}
				}
			}

			if (!OnlyShowActivityTablesWithRecords || (OnlyShowActivityTablesWithRecords && (gridDataInsert.Count > 0 || gridDataUpdate.Count > 0 || gridDataVoidDelete.Count > 0))) {
				UserActivityTable recordsChanged = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(recordsChanged, gridDataInsert, gridDataUpdate, gridDataVoidDelete);
			}
		}

		/// <summary>
		/// Every Modify to the remit record is listed without field filtering. The heading rename
		/// for the Accpac edition below matches the one in LoadRecords_Vendors.
		/// </summary>
		void LoadRecords_VendorRemit(
			string dataTable,
			string drillTable,
			string headerText,
			string sectionTitleForInserts,
			string sectionTitleForMods,
			string sectionTitleForVoidsDeletes,
			string gridFormatStringBase) {

			List<AuditRecord> changesForThisTable = new List<AuditRecord>();

			List<string> gridDataInsert = new List<string>();
			List<string> gridDataUpdate = new List<string>();
			List<string> gridDataVoidDelete = new List<string>();

			changesForThisTable.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection()) {
				foreach (AuditRecord change in changesForThisTable) {
					if (change.Action == "Insert") {
						CreateGridData_VendorRemit(dbConn, ref gridDataInsert, change.AfterAction, change.Modified, change.AuditID);
					} else if (change.Action == "Modify") {
						CreateGridData_VendorRemit(dbConn, ref gridDataUpdate, change.AfterAction, change.Modified, change.AuditID);
					} else {
						CreateGridData_VendorRemit(dbConn, ref gridDataVoidDelete, change.BeforeAction, change.Modified, change.AuditID);
					}
				}
			}

			if (!OnlyShowActivityTablesWithRecords || (OnlyShowActivityTablesWithRecords && (gridDataInsert.Count > 0 || gridDataUpdate.Count > 0 || gridDataVoidDelete.Count > 0))) {
				// We need to check the edition for updated field names in the grid
				// Vendors always use country 1
				if (GateKeeper.GetProductEdition() == ProductEdition.Accpac) {
					// As in LoadRecords_Vendors, the rename touches only the headings and matches
					// substrings.
					gridFormatStringBase = gridFormatStringBase.Replace("State", "Province");
					gridFormatStringBase = gridFormatStringBase.Replace("Zip", "Postal Code");
				}
				UserActivityTable recordsChanged = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(recordsChanged, gridDataInsert, gridDataUpdate, gridDataVoidDelete);
			}
		}


		// Generic function to create the rows of the 'Recurring Payables' (Recurring Invoices) section of the report
		void LoadRecords_RecurringPayables(
			string dataTable,
			string drillTable,
			string headerText,
			string sectionTitleForInserts,
			string sectionTitleForMods,
			string sectionTitleForVoidsDeletes,
			string gridFormatStringBase) {

			// This mirrors LoadRecords_RecurringReceivables step for step except for the
			// CreateGridData_RecurringPayables calls. A change to the edtdte, invnum and nxtdte
			// rule in one should be matched in the other.
			List<AuditRecord> changesForThisTable = new List<AuditRecord>();

			List<string> gridDataInsert = new List<string>();
			List<string> gridDataUpdate = new List<string>();
			List<string> gridDataVoidDelete = new List<string>();
			changesForThisTable.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (Connection dbConn = DatabaseConnection.singleton.Database.CreateConnection()) {
				foreach (AuditRecord change in changesForThisTable) {
					if (change.Action == "Insert") {
						CreateGridData_RecurringPayables(dbConn, ref gridDataInsert, change.AfterAction, change.Modified, change.AuditID);
					} else if (change.Action == "Modify") {

						// A changed edtdte lists the Modify outright. Otherwise it is listed only
						// when a field outside invnum and nxtdte differs.
						if (change.BeforeAction["edtdte"] == change.AfterAction["edtdte"]) {
							bool isMaterial = false;

							foreach (string fieldname in change.BeforeAction.Keys) {
								if (change.BeforeAction[fieldname] != change.AfterAction[fieldname]) {
									if (fieldname != "invnum" && fieldname != "nxtdte") {
										isMaterial = true;
										break;
									}
								}
							}

							if (!isMaterial) {
								continue;
							}
						}
						
						// This is reached when edtdte changed or when the scan found a difference
						// outside invnum and nxtdte.
						CreateGridData_RecurringPayables(dbConn, ref gridDataUpdate, change.AfterAction, change.Modified, change.AuditID);

					} else {
						// VOIDS (we only keep the before action to show the item details)
						CreateGridData_RecurringPayables(dbConn, ref gridDataVoidDelete, change.BeforeAction, change.Modified, change.AuditID);
					}
				}
			}

			if (!OnlyShowActivityTablesWithRecords || (OnlyShowActivityTablesWithRecords && (gridDataInsert.Count > 0 || gridDataUpdate.Count > 0 || gridDataVoidDelete.Count > 0))) {
				UserActivityTable recordsChanged = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(recordsChanged, gridDataInsert, gridDataUpdate, gridDataVoidDelete);
			}
		}
	}
}
