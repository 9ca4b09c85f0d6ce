/*
 * Builds the payroll, employee and credit-card sections of a user activity report. Each loader
 * reads audit history for one table, filtered by the user in cmbUser and the UTC date range. It
 * opens one connection and sorts each audit entry into insert, modify or void/delete row lists
 * through a matching CreateGridData_ helper that appends to a list passed by ref. Automatic or
 * redundant changes are dropped along the way. If OnlyShowActivityTablesWithRecords allows, it
 * then creates the activity table and loads the three lists into it. Ledger-based sections pass
 * filtered lgrtrn history to the generic section builders instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using ZalriRix;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort.Core;
using ZalriRix.MasterBuilder.IntuitiveTools;
using ZalriRix.MasterBuilder.Reporting.Bridge;
using ZalriRix.NumberUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MessagingServiceClient.BusinessLogic;
using ZalriRix.MasterBuilder.Forms.Utilities;
using ZalriRix.MasterBuilder.UpdateManagment;
using ZalriRix.SageIntacct;
using ZalriRix.MasterBuilder.Forms.ExportWizard;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.SageConnectClient.Helpers;
using ZalriRix.MasterBuilder.CodePlex.Framework;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	internal partial class Frm7_7 : VbxForm
	{
		/// <summary>
		/// Lists credit card receipt audit entries for srcnum 26 rows whose vndnum is null. Insert
		/// entries go to the insert list and Modify entries are routed by status. Entries with any
		/// other action produce no row, so the voids/deletes list is filled only from status
		/// changes.
		/// </summary>
		private void LoadRecords_CreditCard_Receipts(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
		{
			List<AuditRecord> auditRecords = new List<AuditRecord>();
			List<string> gridDataForInserts = new List<string>();
			List<string> gridDataForModifys = new List<string>();
			// Receives a row only when a Modify moves status from below 3 to 3 or more; the
			// AfterAction values are shown for it.
			List<string> gridDataForDeletes = new List<string>();

			////Get payments made via Customer Maintenance -> History.
			auditRecords.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC, " AND [srcnum] = 26 AND [vndnum] IS NULL"));

			// One connection serves every grid-data call for this section and is disposed before
			// the section control is built.
			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				foreach (var record in auditRecords)
				{
					if (record.Action == "Insert")
					{
						// The new values come from AfterAction; the helper appends one formatted
						// row to the list it is given.
						CreateGridData_CreditCard_Receipts(connection, ref gridDataForInserts, record.AfterAction, record.Modified, record.AuditID);
					}

					if (record.Action == "Modify")
					{
						// Status text is converted to a number so it can be compared by range:
						// below 3 counts as pending or active, 3 and above as posted or later
						// states.
						int beforeStatus = (int)MBString.Str_Num_Val(record.BeforeAction["status"]);
						int afterStatus = (int)MBString.Str_Num_Val(record.AfterAction["status"]);

						// When status starts and stays below 3, the entry is kept only if active,
						// ccract and ccrclr are all unchanged and either amt199 is unchanged or
						// the audit ID just before it is not an Insert in this batch. Example:
						// Insert 500 followed by Modify 501 that changes amt199 is dropped as a
						// repeat log of the same save, and so is any entry that changes active.
						if (beforeStatus < 3)
						{
							//Beginning at line (693) in ArOpen01.vbx,
							//arot02s02_Process is processed for editing ccr status from 'pending' to 'active'.
							//The process will be logged 2 or 3 times unless the old pending record is redefined as a credit.
							//So we will do our best to weed out the redundant records.  Unfortunately, in some cases
							//the db update for changing the ccr status to 'active' will be the only record not created within the AR1264 block.
							if (afterStatus < 3)
							{
								//Pending or Active
								if (((record.BeforeAction["amt199"] == record.AfterAction["amt199"])
									|| auditRecords.Find(x => x.AuditID == record.AuditID - 1 && x.Action == "Insert") == null)
									&& record.BeforeAction["active"] == record.AfterAction["active"]
									&& record.BeforeAction["ccract"] == record.AfterAction["ccract"]
									&& record.BeforeAction["ccrclr"] == record.AfterAction["ccrclr"])
								{
									//This is the duplicate which is processed in AR1264.
									if ((record.BeforeAction["status"] == "1" && record.AfterAction["status"] == "2")
										|| (record.BeforeAction["status"] == "2" && record.AfterAction["status"] == "1"))
									{
										//See if any other relevant fields have been changed in this record.
										bool othersChanged = false;

										// A plain swap of status between 1 and 2 is listed only if
										// some field other than status, setpay, dscavl, retain and
										// invnet also differs. The first such difference ends the
										// scan. Example: status 1 to 2 with only invnet changed
										// yields no row.
										foreach (string key in record.BeforeAction.Keys)
										{
											if (record.BeforeAction[key] != record.AfterAction[key]
												&& key != "status"
												&& key != "setpay"
												&& key != "dscavl"
												&& key != "retain"
												&& key != "invnet")
											{
												othersChanged = true;
												break;
											}
										}

										if (othersChanged)
										{
											CreateGridData_CreditCard_Receipts(connection, ref gridDataForModifys, record.AfterAction, record.Modified, record.AuditID);
										}
									}
									else
									{
										// Any other pending or active edit that passed the filter
										// above is listed as a modification.
										CreateGridData_CreditCard_Receipts(connection, ref gridDataForModifys, record.AfterAction, record.Modified, record.AuditID);
									}
								}
							}
							else
							{
								//Posted, we don't want to show edits to posted records
								CreateGridData_CreditCard_Receipts(connection, ref gridDataForDeletes, record.AfterAction, record.Modified, record.AuditID);
							}
						}
						else
						{
							//Post, V, F
							CreateGridData_CreditCard_Receipts(connection, ref gridDataForModifys, record.AfterAction, record.Modified, record.AuditID);
						}
					}
				}
			}

			// The section is shown when the option is off or when at least one of the three lists
			// has a row; with the option on and all lists empty, no table or control is created.
			if (OnlyShowActivityTablesWithRecords == false || (OnlyShowActivityTablesWithRecords && (gridDataForInserts.Count > 0 || gridDataForModifys.Count > 0 || gridDataForDeletes.Count > 0)))
			{
				// The table is set up from the titles and column format first; the collected rows
				// are loaded into it afterwards.
				UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(activityTable, gridDataForInserts, gridDataForModifys, gridDataForDeletes);
			}
		}

		/// <summary>
		/// Lists recurring charge audit entries. Insert and filtered Modify entries show
		/// AfterAction. Every other action is treated as a delete and shown with BeforeAction, the
		/// last state the row had.
		/// </summary>
		private void LoadRecords_CreditCard_RecurringCharges(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
		{
			List<AuditRecord> auditRecords = new List<AuditRecord>();
			List<string> gridDataForInserts = new List<string>();
			List<string> gridDataForModifys = new List<string>();
			List<string> gridDataForDeletes = new List<string>();

			auditRecords.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				foreach (var record in auditRecords)
				{
					if (record.Action == "Insert")
					{
						CreateGridData_CreditCard_RecurringCharges(connection, ref gridDataForInserts, record.AfterAction, record.Modified, record.AuditID);
					}
					else
					{
						if (record.Action == "Modify")
						{
							// A change to lstpst drops the entry outright, even if other fields
							// changed in the same save.
							if (record.BeforeAction["lstpst"] != record.AfterAction["lstpst"])
							{
								continue;
							}

							// When edtdte is unchanged, the entry is kept only if a field other
							// than lstpst and nxtdte differs; an edtdte change on its own is
							// enough to list it. Example: a save that only advances nxtdte gives
							// no row.
							if (record.BeforeAction["edtdte"] == record.AfterAction["edtdte"])
							{
								bool othersChanged = false;

								foreach (string key in record.BeforeAction.Keys)
								{
									if (record.BeforeAction[key] != record.AfterAction[key]
										&& key != "lstpst"
										&& key != "nxtdte"
										)
									{
										othersChanged = true;
										break;
									}
								}

								if (!othersChanged)
								{
									continue;
								}
							}

							CreateGridData_CreditCard_RecurringCharges(connection, ref gridDataForModifys, record.AfterAction, record.Modified, record.AuditID);
						}
						else
						{
							// Deletes use BeforeAction because the row's values after the action
							// are not shown.
							CreateGridData_CreditCard_RecurringCharges(connection, ref gridDataForDeletes, record.BeforeAction, record.Modified, record.AuditID);
						}
					}
				}
			}

			if (OnlyShowActivityTablesWithRecords == false || (OnlyShowActivityTablesWithRecords && (gridDataForInserts.Count > 0 || gridDataForModifys.Count > 0 || gridDataForDeletes.Count > 0)))
			{
				UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(activityTable, gridDataForInserts, gridDataForModifys, gridDataForDeletes);
			}
		}
		/// <summary>
		/// Posted recurring charges come from lgrtrn history limited to srcnum 27 and go to the
		/// generic transaction section builder with its flag set to true.
		/// </summary>
		private void LoadRecords_CreditCard_RecurringCharges_Posted(string headerText)
		{
			//local_register.srcnum = 27 (Recurring)
			CreateActivitySectionForGenericTransactions(RecordHistory.GetRecordHistoryForActivityReport("lgrtrn", cmbUser.Text, StartDate_UTC, EndDate_UTC, " AND [srcnum] = 27"), headerText, true);
		}
		/// <summary>
		/// Credit card payments use lgrtrn history limited to srcnum 28; the generic payment
		/// builder lays out the section, so no insert/modify split happens here.
		/// </summary>
		private void LoadRecords_CreditCard_Payments(string headerText)
		{
			//local_register.srcnum = 28
			CreateActivitySectionForGenericPayments(RecordHistory.GetRecordHistoryForActivityReport("lgrtrn", cmbUser.Text, StartDate_UTC, EndDate_UTC, " AND [srcnum] = 28"), headerText);
		}

		/// <summary>
		/// Uses the same routing as LoadRecords_CreditCard_Receipts, but for srcnum 34 and without
		/// the vndnum condition, so a change to the filtering in one method must be made in the
		/// other as well.
		/// </summary>
		private void LoadRecords_Import_CreditCard_Receipts(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
		{
			List<AuditRecord> auditRecords = new List<AuditRecord>();
			List<string> gridDataForInserts = new List<string>();
			List<string> gridDataForModifys = new List<string>();
			List<string> gridDataForDeletes = new List<string>();

			////Get payments made via Customer Maintenance -> History.
			auditRecords.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC, " AND [srcnum] = 34"));

			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				foreach (var record in auditRecords)
				{
					if (record.Action == "Insert")
					{
						CreateGridData_CreditCard_Receipts(connection, ref gridDataForInserts, record.AfterAction, record.Modified, record.AuditID);
					}

					if (record.Action == "Modify")
					{
						int beforeStatus = (int)MBString.Str_Num_Val(record.BeforeAction["status"]);
						int afterStatus = (int)MBString.Str_Num_Val(record.AfterAction["status"]);

						// Same status rule as the other receipt loader: an entry that stays below
						// 3 is filtered, one that moves to 3 or above is a void/delete, and one
						// that starts at 3 or above is a modification.
						if (beforeStatus < 3)
						{
							//Beginning at line (693) in ArOpen01.vbx,
							//arot02s02_Process is processed for editing ccr status from 'pending' to 'active'.
							//The process will be logged 2 or 3 times unless the old pending record is redefined as a credit.
							//So we will do our best to weed out the redundant records.  Unfortunately, in some cases
							//the db update for changing the ccr status to 'active' will be the only record not created within the AR1264 block.
							if (afterStatus < 3)
							{
								//Pending or Active
								if (((record.BeforeAction["amt199"] == record.AfterAction["amt199"])
									|| auditRecords.Find(x => x.AuditID == record.AuditID - 1 && x.Action == "Insert") == null)
									&& record.BeforeAction["active"] == record.AfterAction["active"]
									&& record.BeforeAction["ccract"] == record.AfterAction["ccract"]
									&& record.BeforeAction["ccrclr"] == record.AfterAction["ccrclr"])
								{
									//This is the duplicate which is processed in AR1264.
									if ((record.BeforeAction["status"] == "1" && record.AfterAction["status"] == "2")
										|| (record.BeforeAction["status"] == "2" && record.AfterAction["status"] == "1"))
									{
										//See if any other relevant fields have been changed in this record.
										bool othersChanged = false;

										foreach (string key in record.BeforeAction.Keys)
										{
											if (record.BeforeAction[key] != record.AfterAction[key]
												&& key != "status"
												&& key != "setpay"
												&& key != "dscavl"
												&& key != "retain"
												&& key != "invnet")
											{
												othersChanged = true;
												break;	
											}
										}

										if (othersChanged)
										{
											CreateGridData_CreditCard_Receipts(connection, ref gridDataForModifys, record.AfterAction, record.Modified, record.AuditID);
										}
									}
									else
									{
										CreateGridData_CreditCard_Receipts(connection, ref gridDataForModifys, record.AfterAction, record.Modified, record.AuditID);
									}
								}
							}
							else
							{
								//Posted, we don't want to show edits to posted records
								CreateGridData_CreditCard_Receipts(connection, ref gridDataForDeletes, record.AfterAction, record.Modified, record.AuditID);
							}
						}
						else
						{
							//Post, V, F
							CreateGridData_CreditCard_Receipts(connection, ref gridDataForModifys, record.AfterAction, record.Modified, record.AuditID);
						}
					}
				}
			}

			if (OnlyShowActivityTablesWithRecords == false || (OnlyShowActivityTablesWithRecords && (gridDataForInserts.Count > 0 || gridDataForModifys.Count > 0 || gridDataForDeletes.Count > 0)))
			{
				UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(activityTable, gridDataForInserts, gridDataForModifys, gridDataForDeletes);
			}
		}

		/// <summary>
		/// Lists employee audit entries. Modify entries are skipped when
		/// IsEmployeeChangeDueToPayrollCompute reports the change came from a payroll compute, and
		/// any action other than Insert or Modify is shown as a delete using BeforeAction.
		/// </summary>
		private void LoadRecords_Employees(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
		{
			List<AuditRecord> auditRecords = new List<AuditRecord>();
			List<string> gridDataForInserts = new List<string>();
			List<string> gridDataForModifys = new List<string>();
			List<string> gridDataForDeletes = new List<string>();

			// The status lookup is built on each call and passed to every grid-data call; keys 1
			// to 8 map to labels that keep the numeric code in front, for example 3 maps to "3 -
			// Quit".
			Dictionary<int, string> EmployeeStatusTypes = new Dictionary<int, string>();
			EmployeeStatusTypes.Add(1, "1 - Current");
			EmployeeStatusTypes.Add(2, "2 - On leave");
			EmployeeStatusTypes.Add(3, "3 - Quit");
			EmployeeStatusTypes.Add(4, "4 - Laid off");
			EmployeeStatusTypes.Add(5, "5 - Terminated");
			EmployeeStatusTypes.Add(6, "6 - On probation");
			EmployeeStatusTypes.Add(7, "7 - Deceased");
			EmployeeStatusTypes.Add(8, "8 - Retired");

			auditRecords.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				foreach (var record in auditRecords)
				{
					if (record.Action == "Insert")
					{
						CreateGridData_Employees(connection, ref gridDataForInserts, record.AfterAction, record.Modified, record.AuditID, EmployeeStatusTypes);
					}
					else
					{
						if (record.Action == "Modify")
						{
							if (IsEmployeeChangeDueToPayrollCompute(record) == false)
							{
								CreateGridData_Employees(connection, ref gridDataForModifys, record.AfterAction, record.Modified, record.AuditID, EmployeeStatusTypes);
							}
						}
						else
						{
							CreateGridData_Employees(connection, ref gridDataForDeletes, record.BeforeAction, record.Modified, record.AuditID, EmployeeStatusTypes);
						}
					}
				}
			}

			if (OnlyShowActivityTablesWithRecords == false || (OnlyShowActivityTablesWithRecords && (gridDataForInserts.Count > 0 || gridDataForModifys.Count > 0 || gridDataForDeletes.Count > 0)))
			{
				// For the CS edition the column labels are rewritten before
				// InitializeNewActivityTable uses the format string. Replace changes every
				// occurrence, so any title containing "State" or "Zip" is affected.
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.CS)
				{
					gridFormatStringBase = gridFormatStringBase.Replace("State", "Province");
					gridFormatStringBase = gridFormatStringBase.Replace("Zip", "Postal Code");
				}

				UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(activityTable, gridDataForInserts, gridDataForModifys, gridDataForDeletes);
			}
		}

		/// <summary>
		/// Lists employee calculation audit entries. Insert entries and any action other than
		/// Modify always produce a row, while Modify entries are tested against the four quarter
		/// fields fstqtr, scdqtr, thdqtr and fthqtr.
		/// </summary>
		private void LoadRecords_Employees_Calculations(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
		{
			List<AuditRecord> auditRecords = new List<AuditRecord>();
			List<string> gridDataForInserts = new List<string>();
			List<string> gridDataForModifys = new List<string>();
			List<string> gridDataForDeletes = new List<string>();

			auditRecords.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				foreach (var record in auditRecords)
				{
					if (record.Action == "Insert")
					{
						CreateGridData_Employees_Calculations(connection, ref gridDataForInserts, record.AfterAction, record.Modified, record.AuditID);
					}
					else
					{
						if (record.Action == "Modify")
						{
							bool IgnoreRecord = true;

							foreach (string key in record.BeforeAction.Keys)
							{
								if (record.BeforeAction[key] != record.AfterAction[key])
								{
									if (key == "fstqtr" || key == "scdqtr" || key == "thdqtr" || key == "fthqtr")
									{
										IgnoreRecord = false;
									}
								}
							}

							if (IgnoreRecord == true)
							{
								CreateGridData_Employees_Calculations(connection, ref gridDataForModifys, record.AfterAction, record.Modified, record.AuditID);
							}
						}
						else
						{
							// Deletes are shown with BeforeAction, the last state of the removed
							// row.
							CreateGridData_Employees_Calculations(connection, ref gridDataForDeletes, record.BeforeAction, record.Modified, record.AuditID);
						}
					}
				}
			}

			if (OnlyShowActivityTablesWithRecords == false || (OnlyShowActivityTablesWithRecords && (gridDataForInserts.Count > 0 || gridDataForModifys.Count > 0 || gridDataForDeletes.Count > 0)))
			{
				UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(activityTable, gridDataForInserts, gridDataForModifys, gridDataForDeletes);
			}
		}

		/// <summary>
		/// License audit entries are listed without any filtering. Before that, LicenseTypes is
		/// rebuilt from lictyp, so the lookup holds the type names present when this section loads.
		/// </summary>
		private void LoadRecords_Employees_Licenses(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
		{
			List<AuditRecord> auditRecords = new List<AuditRecord>();
			List<string> gridDataForInserts = new List<string>();
			List<string> gridDataForModifys = new List<string>();
			List<string> gridDataForDeletes = new List<string>();

			// Reassigning the field discards entries from any earlier load. Key 0 is seeded with
			// an empty name.
			LicenseTypes = new Dictionary<int, string>();
			LicenseTypes.Add(0, "");

			auditRecords.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string CompleteColumnsList = "recnum,typnme";

				string strSQL = "Select " + CompleteColumnsList + " from lictyp";
				// The lookup query runs on the same connection as the grid rows and finishes
				// before the first audit entry is processed.
				RowData Recs = MiddleMan.ReadData(connection, strSQL);

				List<string> results = Recs.GetFieldData();
				string[] ResultsArray = new string[3];

				foreach (string result in results)
				{
					// Each result row becomes an array read at element 1 for recnum and element 2
					// for typnme, following the column order in the select.
					ResultsArray = MBString.ConvertToStringArray(result);
					// Dictionary.Add throws if two rows convert to the same number, or if a row
					// converts to 0, which is already seeded.
					LicenseTypes.Add((int)MBString.Str_Num_Val(ResultsArray[1]), ResultsArray[2]);
				}

				foreach (var record in auditRecords)
				{
					if (record.Action == "Insert")
					{
						CreateGridData_Employees_Licenses(connection, ref gridDataForInserts, record.AfterAction, record.Modified, record.AuditID);
					}
					else if (record.Action == "Modify")
					{
						CreateGridData_Employees_Licenses(connection, ref gridDataForModifys, record.AfterAction, record.Modified, record.AuditID);
					}
					else
					{
						CreateGridData_Employees_Licenses(connection, ref gridDataForDeletes, record.BeforeAction, record.Modified, record.AuditID);
					}
				}
			}

			if (OnlyShowActivityTablesWithRecords == false || (OnlyShowActivityTablesWithRecords && (gridDataForInserts.Count > 0 || gridDataForModifys.Count > 0 || gridDataForDeletes.Count > 0)))
			{
				UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(activityTable, gridDataForInserts, gridDataForModifys, gridDataForDeletes);
			}
		}

		/// <summary>
		/// Follows the same pattern as the license loader, using trntyp and the TrainingTypes field
		/// in place of lictyp and LicenseTypes.
		/// </summary>
		private void LoadRecords_Employees_Training(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
		{
			List<AuditRecord> auditRecords = new List<AuditRecord>();
			List<string> gridDataForInserts = new List<string>();
			List<string> gridDataForModifys = new List<string>();
			List<string> gridDataForDeletes = new List<string>();

			// Rebuilt on every call; key 0 holds an empty name before the trntyp rows are added.
			TrainingTypes = new Dictionary<int, string>();
			TrainingTypes.Add(0, "");

			auditRecords.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string CompleteColumnsList = "recnum,typnme";

				string strSQL = "Select " + CompleteColumnsList + " from trntyp";
				RowData Recs = MiddleMan.ReadData(connection, strSQL);

				List<string> results = Recs.GetFieldData();
				string[] ResultsArray = new string[3];

				foreach (string result in results)
				{
					ResultsArray = MBString.ConvertToStringArray(result);
					// The same duplicate-key rule applies: a repeated or zero recnum makes
					// Dictionary.Add throw and stops the section load.
					TrainingTypes.Add((int)MBString.Str_Num_Val(ResultsArray[1]), ResultsArray[2]);
				}

				foreach (var record in auditRecords)
				{
					if (record.Action == "Insert")
					{
						CreateGridData_Employees_Training(connection, ref gridDataForInserts, record.AfterAction, record.Modified, record.AuditID);
					}
					else if (record.Action == "Modify")
					{
						CreateGridData_Employees_Training(connection, ref gridDataForModifys, record.AfterAction, record.Modified, record.AuditID);
					}
					else
					{
						CreateGridData_Employees_Training(connection, ref gridDataForDeletes, record.BeforeAction, record.Modified, record.AuditID);
					}
				}
			}

			if (OnlyShowActivityTablesWithRecords == false || (OnlyShowActivityTablesWithRecords && (gridDataForInserts.Count > 0 || gridDataForModifys.Count > 0 || gridDataForDeletes.Count > 0)))
			{
				UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(activityTable, gridDataForInserts, gridDataForModifys, gridDataForDeletes);
			}
		}

		/// <summary>
		/// Lists payroll record audit entries. Inserts show AfterAction, Modify entries go through
		/// a chain of filters, and entries with any other action produce no row.
		/// </summary>
		private void LoadRecords_PayrollRecords(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
		{
			List<AuditRecord> auditRecords = new List<AuditRecord>();
			List<string> gridDataForInserts = new List<string>();
			List<string> gridDataForModifys = new List<string>();
			List<string> gridDataForDeletes = new List<string>();

			// PayrollTypes is replaced on each call; keys 1 to 7 map to labels that keep the
			// numeric code in front.
			PayrollTypes = new Dictionary<int, string>();
			PayrollTypes.Add(1, "1 - Regular");
			PayrollTypes.Add(2, "2 - Bonus");
			PayrollTypes.Add(3, "3 - Hand Computed");
			PayrollTypes.Add(4, "4 - Startup");
			PayrollTypes.Add(5, "5 - Advance");
			PayrollTypes.Add(6, "6 - Third Party");
			PayrollTypes.Add(7, "7 - Retiring Allowance");

			auditRecords.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				foreach (var record in auditRecords)
				{
					if (record.Action == "Insert")
					{
						CreateGridData_PayrollRecords(connection, ref gridDataForInserts, record.AfterAction, record.Modified, record.AuditID);
					}

					if (record.Action == "Modify")
					{
						// Both statuses are parsed before the filter chain because several of its
						// tests compare them by value and by range.
						int beforeStatus = (int)MBString.Str_Num_Val(record.BeforeAction["status"]);
						int afterStatus = (int)MBString.Str_Num_Val(record.AfterAction["status"]);

						// Each nested test drops one kind of change: one caused by a payroll
						// compute, status 1 to 2, chknum leaving "0000", ddpbch leaving "0", and
						// status 2 to 3. Only an entry that passes all five is listed.
						if (IsPayrollRecordChangeDueToPayrollCompute(record) == false)
						{
							if (!(beforeStatus == 1 && afterStatus == 2))
							{
								if (!(record.BeforeAction["chknum"] == "0000" && record.AfterAction["chknum"] != "0000"))
								{
									if (!(record.BeforeAction["ddpbch"] == "0" && record.AfterAction["ddpbch"] != "0"))
									{
										if (!(beforeStatus == 2 && afterStatus == 3))
										{
											// An entry whose status crosses from below 4 to 4 or
											// more is listed as a void/delete. Example: 3 to 5
											// goes to deletes, while 1 to 3 or 4 to 4 goes to
											// modifications.
											if (beforeStatus < 4 && afterStatus >= 4)
											{
												CreateGridData_PayrollRecords(connection, ref gridDataForDeletes, record.AfterAction, record.Modified, record.AuditID);
											}
											else
											{
												CreateGridData_PayrollRecords(connection, ref gridDataForModifys, record.AfterAction, record.Modified, record.AuditID);
											}
										}
									}
								}
							}
						}
					}
				}
			}

			if (OnlyShowActivityTablesWithRecords == false || (OnlyShowActivityTablesWithRecords && (gridDataForInserts.Count > 0 || gridDataForModifys.Count > 0 || gridDataForDeletes.Count > 0)))
			{
				if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.CS)
				{
					// Every "Check" substring in the column format becomes "Cheque", so a title
					// such as "Check Number" reads "Cheque Number".
					gridFormatStringBase = gridFormatStringBase.Replace("Check", "Cheque");
				}

				UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(activityTable, gridDataForInserts, gridDataForModifys, gridDataForDeletes);
			}
		}

		/// <summary>
		/// Posted payroll comes from lgrtrn rows with srcnum 16 or 17. The parentheses keep the OR
		/// grouped when this text is joined to the other conditions with AND, which binds tighter
		/// in SQL. Without them, srcnum 17 rows would escape the user and date limits.
		/// </summary>
		private void LoadRecords_PayrollPosted(string headerText)
		{
			//local_register.srcnum = 16 (Payroll), 17 (Third Party)
			CreateActivitySectionForGenericPayments(RecordHistory.GetRecordHistoryForActivityReport("lgrtrn", cmbUser.Text, StartDate_UTC, EndDate_UTC, " AND ([srcnum] = 16 OR [srcnum] = 17)"), headerText);
		}

		/// <summary>
		/// Payroll calculation audit entries are listed without filtering. TaxTypes, CalcTypes and
		/// CalcMethods are filled first through out parameters, replacing their previous values
		/// before any grid row is built.
		/// </summary>
		private void LoadRecords_PayrollCalculations(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
		{
			List<AuditRecord> auditRecords = new List<AuditRecord>();
			List<string> gridDataForInserts = new List<string>();
			List<string> gridDataForModifys = new List<string>();
			List<string> gridDataForDeletes = new List<string>();

			GetPayrollCalculationLists(out TaxTypes, out CalcTypes, out CalcMethods);

			auditRecords.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

			using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				foreach (var record in auditRecords)
				{
					if (record.Action == "Insert")
					{
						CreateGridData_PayrollCalculations(connection, ref gridDataForInserts, record.AfterAction, record.Modified, record.AuditID);
					}
					else if (record.Action == "Modify")
					{
						CreateGridData_PayrollCalculations(connection, ref gridDataForModifys, record.AfterAction, record.Modified, record.AuditID);
					}
					else
					{
						// Deletes use BeforeAction, the values the calculation held before it was
						// removed.
						CreateGridData_PayrollCalculations(connection, ref gridDataForDeletes, record.BeforeAction, record.Modified, record.AuditID);
					}
				}
			}

			if (OnlyShowActivityTablesWithRecords == false || (OnlyShowActivityTablesWithRecords && (gridDataForInserts.Count > 0 || gridDataForModifys.Count > 0 || gridDataForDeletes.Count > 0)))
			{
				UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
				CreateActivitySectionControlAndLoadData(activityTable, gridDataForInserts, gridDataForModifys, gridDataForDeletes);
			}
		}
	}
}
