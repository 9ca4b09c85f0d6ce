/*
 * Builds sections of a user activity report from audit history, one method per audited table or
 * record family. Most methods follow one path: read the audit records for a table, filtered by the
 * user in cmbUser and the StartDate_UTC to EndDate_UTC range. They then open one database
 * connection and hand each record to a table-specific CreateGridData helper, which appends grid
 * rows to an inserted, modified or voided/deleted list. Finally they create a UserActivityTable
 * and load the three lists into a section control. OnlyShowActivityTablesWithRecords decides
 * whether an empty section is still added, GateKeeper checks skip or relabel some sections, and
 * the service receivables method splits one audit table into five sections by status.
 */
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Forms.Utilities;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessLogic.BankTransaction;
using ZalriRix.BusinessLogic.PayrollTaxTablesUpdate;
using ZalriRix.BusinessLogic.Util.Benefits;
using ZalriRix.BusinessLogic.Util.Payroll;
using ZalriRix.MasterBuilder.AppInit;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    internal partial class Frm7_7 : VbxForm
    {
        #region Printers

        /// <summary>
        /// Builds the section for dataTable with CreateGridData_WorkersComp. Every parameter goes
        /// unchanged to InitializeNewActivityTable except gridFormatStringBase, which may have its
        /// header words replaced for the Canada edition before use.
        /// </summary>
        private void LoadRecords_WorkersComp(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            // The three string lists each collect grid rows for one part of the section; they
            // start empty, so a table with no audit history yields empty lists rather than null
            // ones.
            List<AuditRecord> auditingRecordList = new List<AuditRecord>();
            List<string> insertedRecords = new List<string>();
            List<string> modifiedRecords = new List<string>();
            List<string> voidedOrDeletedRecords = new List<string>();

            // Audit history is read once for dataTable, with the selected user text and the UTC
            // date range passed to the query.
            auditingRecordList.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

            // One connection is created for the whole loop and shared by every CreateGridData
            // call, then disposed when the using block ends. A helper must therefore not hold on
            // to it after returning.
            using (Connection conSQL = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Records are handled in the order the history query returns them, and rows are
                // appended to the lists in that same order.
                foreach (AuditRecord auditingRecord in auditingRecordList)
                {
                    // Action is compared as an exact, case-sensitive string; an action spelled any
                    // other way falls to the final else branch.
                    if (auditingRecord.Action == "Insert")
                    {
                        // The list is passed by ref, which lets the helper append to it or replace
                        // it; either way the local variable holds the result after the call.
                        // Inserts and modifications use AfterAction, the values the record was
                        // left with.
                        CreateGridData_WorkersComp(conSQL, ref insertedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                    else if (auditingRecord.Action == "Modify")
                    {
                        CreateGridData_WorkersComp(conSQL, ref modifiedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                    else
                    {
                        // Every action other than Insert and Modify lands here and uses
                        // BeforeAction, the values the record had before it was voided or deleted,
                        // because those still describe it.
                        CreateGridData_WorkersComp(conSQL, ref voidedOrDeletedRecords, auditingRecord.BeforeAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                }
            }

            // The condition reduces to: show the section when the setting is off, or when at least
            // one list has rows. With the setting on and all three lists empty, nothing is added
            // to the report.
            if ( !OnlyShowActivityTablesWithRecords ||
                 (OnlyShowActivityTablesWithRecords && ( (insertedRecords.Count > 0) || (modifiedRecords.Count > 0) || (voidedOrDeletedRecords.Count > 0) ) ) )
            {
                // The edition check runs only once the section is known to be shown, so it changes
                // only the column headers, never which records are listed.
                if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
                {
                    // String.Replace is case-sensitive and replaces every occurrence, so for
                    // example "<State|>Rate" becomes "<Province|>Rate", while "STATE" is left
                    // unchanged.
                    gridFormatStringBase = gridFormatStringBase.Replace("State", "Province");
                }

                // The table object is built from the section titles and the column format, then
                // filled with the three lists in the order inserted, modified, voided/deleted.
                UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                CreateActivitySectionControlAndLoadData(activityTable, insertedRecords, modifiedRecords, voidedOrDeletedRecords);
            }
        }

        /// <summary>
        /// Same flow as LoadRecords_WorkersComp but with CreateGridData_EmployeePositions and no
        /// edition-specific header change.
        /// </summary>
        private void LoadRecords_EmployeePositions(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            List<AuditRecord> auditingRecordList = new List<AuditRecord>();
            List<string> insertedRecords = new List<string>();
            List<string> modifiedRecords = new List<string>();
            List<string> voidedOrDeletedRecords = new List<string>();

            auditingRecordList.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

            // The connection is opened even when the history is empty; the loop then does nothing
            // and all lists stay empty.
            using (Connection conSQL = DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (AuditRecord auditingRecord in auditingRecordList)
                {
                    if (auditingRecord.Action == "Insert")
                    {
                        CreateGridData_EmployeePositions(conSQL, ref insertedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                    else if (auditingRecord.Action == "Modify")
                    {
                        CreateGridData_EmployeePositions(conSQL, ref modifiedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                    else
                    {
                        CreateGridData_EmployeePositions(conSQL, ref voidedOrDeletedRecords, auditingRecord.BeforeAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                }
            }

            // With the setting on, this section appears only when at least one of the three lists
            // has a row.
            if ( !OnlyShowActivityTablesWithRecords ||
                 (OnlyShowActivityTablesWithRecords && ( (insertedRecords.Count > 0) || (modifiedRecords.Count > 0) || (voidedOrDeletedRecords.Count > 0) ) ) )
            {
                UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                CreateActivitySectionControlAndLoadData(activityTable, insertedRecords, modifiedRecords, voidedOrDeletedRecords);
            }
        }

        /// <summary>
        /// Same flow as LoadRecords_WorkersComp using CreateGridData_Paygroups, with the headers
        /// used exactly as given.
        /// </summary>
        private void LoadRecords_Paygroups(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            List<AuditRecord> auditingRecordList = new List<AuditRecord>();
            List<string> insertedRecords = new List<string>();
            List<string> modifiedRecords = new List<string>();
            List<string> voidedOrDeletedRecords = new List<string>();

            auditingRecordList.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

            using (Connection conSQL = DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (AuditRecord auditingRecord in auditingRecordList)
                {
                    if (auditingRecord.Action == "Insert")
                    {
                        CreateGridData_Paygroups(conSQL, ref insertedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                    else if (auditingRecord.Action == "Modify")
                    {
                        CreateGridData_Paygroups(conSQL, ref modifiedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                    else
                    {
                        // As elsewhere, any action that is not Insert or Modify is shown here with
                        // its before values.
                        CreateGridData_Paygroups(conSQL, ref voidedOrDeletedRecords, auditingRecord.BeforeAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                }
            }

            if ( !OnlyShowActivityTablesWithRecords ||
                 (OnlyShowActivityTablesWithRecords && ( (insertedRecords.Count > 0) || (modifiedRecords.Count > 0) || (voidedOrDeletedRecords.Count > 0) ) ) )
            {
                UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                CreateActivitySectionControlAndLoadData(activityTable, insertedRecords, modifiedRecords, voidedOrDeletedRecords);
            }
        }

        /// <summary>
        /// Same flow using CreateGridData_Paygroups_Benefits; records with an unrecognised Action
        /// are grouped with voids and deletes.
        /// </summary>
        private void LoadRecords_Paygroups_Benefits(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            List<AuditRecord> auditingRecordList = new List<AuditRecord>();
            List<string> insertedRecords = new List<string>();
            List<string> modifiedRecords = new List<string>();
            List<string> voidedOrDeletedRecords = new List<string>();

            auditingRecordList.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

            using (Connection conSQL = DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (AuditRecord auditingRecord in auditingRecordList)
                {
                    if (auditingRecord.Action == "Insert")
                    {
                        CreateGridData_Paygroups_Benefits(conSQL, ref insertedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                    else if (auditingRecord.Action == "Modify")
                    {
                        CreateGridData_Paygroups_Benefits(conSQL, ref modifiedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                    else
                    {
                        CreateGridData_Paygroups_Benefits(conSQL, ref voidedOrDeletedRecords, auditingRecord.BeforeAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                }
            }

            if ( !OnlyShowActivityTablesWithRecords ||
                 (OnlyShowActivityTablesWithRecords && ( (insertedRecords.Count > 0) || (modifiedRecords.Count > 0) || (voidedOrDeletedRecords.Count > 0) ) ) )
            {
                UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                CreateActivitySectionControlAndLoadData(activityTable, insertedRecords, modifiedRecords, voidedOrDeletedRecords);
            }
        }

        /// <summary>
        /// Same flow using CreateGridData_PayrollUnions, except that for the Canada edition two
        /// header words are replaced instead of one.
        /// </summary>
        private void LoadRecords_PayrollUnions(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            List<AuditRecord> auditingRecordList = new List<AuditRecord>();
            List<string> insertedRecords = new List<string>();
            List<string> modifiedRecords = new List<string>();
            List<string> voidedOrDeletedRecords = new List<string>();

            auditingRecordList.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

            using (Connection conSQL = DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (AuditRecord auditingRecord in auditingRecordList)
                {
                    if (auditingRecord.Action == "Insert")
                    {
                        CreateGridData_PayrollUnions(conSQL, ref insertedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                    else if (auditingRecord.Action == "Modify")
                    {
                        CreateGridData_PayrollUnions(conSQL, ref modifiedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                    else
                    {
                        CreateGridData_PayrollUnions(conSQL, ref voidedOrDeletedRecords, auditingRecord.BeforeAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                }
            }

            if ( !OnlyShowActivityTablesWithRecords ||
                 (OnlyShowActivityTablesWithRecords && ( (insertedRecords.Count > 0) || (modifiedRecords.Count > 0) || (voidedOrDeletedRecords.Count > 0) ) ) )
            {
                if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
                {
                    gridFormatStringBase = gridFormatStringBase.Replace("State", "Province");
                    // This runs after the State replacement and is equally case-sensitive, so a
                    // header written "ZIP" is left as it is.
                    gridFormatStringBase = gridFormatStringBase.Replace("Zip", "Postal Code");
                }

                UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                CreateActivitySectionControlAndLoadData(activityTable, insertedRecords, modifiedRecords, voidedOrDeletedRecords);
            }
        }

        /// <summary>
        /// Same flow using CreateGridData_LocalPayrollTax, except that the Canada edition returns
        /// first, so no section is added at all, whatever OnlyShowActivityTablesWithRecords says.
        /// </summary>
        private void LoadRecords_LocalPayrollTax(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
            {
                // Returning before the audit query and the connection means no database work is
                // done for this edition.
                return;
            }

            List<AuditRecord> auditingRecordList = new List<AuditRecord>();
            List<string> insertedRecords = new List<string>();
            List<string> modifiedRecords = new List<string>();
            List<string> voidedOrDeletedRecords = new List<string>();

            auditingRecordList.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

            using (Connection conSQL = DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (AuditRecord auditingRecord in auditingRecordList)
                {
                    if (auditingRecord.Action == "Insert")
                    {
                        CreateGridData_LocalPayrollTax(conSQL, ref insertedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                    else if (auditingRecord.Action == "Modify")
                    {
                        CreateGridData_LocalPayrollTax(conSQL, ref modifiedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                    else
                    {
                        CreateGridData_LocalPayrollTax(conSQL, ref voidedOrDeletedRecords, auditingRecord.BeforeAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                }
            }

            if ( !OnlyShowActivityTablesWithRecords ||
                 (OnlyShowActivityTablesWithRecords && ( (insertedRecords.Count > 0) || (modifiedRecords.Count > 0) || (voidedOrDeletedRecords.Count > 0) ) ) )
            {
                UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                CreateActivitySectionControlAndLoadData(activityTable, insertedRecords, modifiedRecords, voidedOrDeletedRecords);
            }
        }

        /// <summary>
        /// Builds the time record section with CreateGridData_SimpleTime. Unlike the other methods
        /// it drops deletes and records with status 0, and it filters Modify records by their
        /// status transition and by a change to phsnum alone. Its third list is approvedRecords,
        /// used where the others use a voided/deleted list.
        /// </summary>
        private void LoadRecords_SimpleTime(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            // When GateKeeper reports the feature unavailable, the method returns without
            // querying, so no section appears even when empty sections are being shown.
            if ( !GateKeeper.Is_MobileToolsAndApps_Available() )
            {
                return;
            }

            List<AuditRecord> auditingRecordList = new List<AuditRecord>();
            List<string> insertedRecords = new List<string>();
            List<string> modifiedRecords = new List<string>();
            // This list is passed third to CreateActivitySectionControlAndLoadData, so its rows
            // appear under the sectionTitleForVoidsDeletes title.
            List<string> approvedRecords = new List<string>();

            auditingRecordList.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

            using (Connection conSQL = DatabaseConnection.singleton.Database.CreateConnection())
            {
                /* SA00000004906: Do not show Deleted Time Records, this records are not phisically deleted
                 that is why there is a filter in the select statment that bring data to this report from the audit file 
                 wehere the filter for deleted records it is Active = -1, but the Delete says 0 in the boolean value
                 is necessary to filter deleted rows because this report must show only the last step of the action .
                 remove validation but still executing for other or new validation in this Loop .*/



                foreach (AuditRecord auditingRecord in auditingRecordList)
                {
                    // The Action test comes first, so AfterAction["status"] is read only for
                    // records that are not deletes. A record whose status parses to 0 is skipped
                    // whatever its action, an Insert included.
                    if (auditingRecord.Action == "Delete" || MBString.Str_Num_Val(auditingRecord.AfterAction["status"]) == 0)
                    {
                        continue;
                    }
                    else if (auditingRecord.Action == "Insert")
                    {
                        // Inserts that get past the status 0 test are always listed as inserted,
                        // whatever their nonzero status.
                        CreateGridData_SimpleTime(conSQL, ref insertedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                    else if (auditingRecord.Action == "Modify")
                    {
                        //check to make sure the status value is not 4 already (SA00000013490) and status is changing to 4
                        //if it is not 4 already this is a 'Returned for edit operation (SA00000013332)' status goes from 4 to 3

                        int beforeStatus = (int)MBString.Str_Num_Val(auditingRecord.BeforeAction["status"]);
                        // Both statuses are parsed with Str_Num_Val and truncated to int by the
                        // cast.
                        int afterStatus = (int)MBString.Str_Num_Val(auditingRecord.AfterAction["status"]);
                        // This keeps every change out of status 4 and every change that ends in a
                        // status other than 4; only a change from another status into 4 is
                        // dropped. For example, 3 to 4 is dropped, while 4 to 4, 4 to 3 and 2 to 3
                        // are kept.
                        if (beforeStatus == 4 || afterStatus != 4)
                        {

                            // The filter applies only when phsnum is exactly "0" before and
                            // exactly the empty string after; any other pair, such as "0" to " ",
                            // bypasses it and the record is listed.
                            if ( (auditingRecord.BeforeAction["phsnum"] == "0") && (auditingRecord.AfterAction["phsnum"] == "") )
                            {
                                /* SA00000012203: Employee Time Cards report displaying incorrect status
                                 * Adding a new time record to PR Time Card may have extra residual Modify audit records:
                                 * - Insert (complete record with proper snum0 in error code)
                                 * - Modify (timclk record changing other values, but not this one), status from 1 to 0
                                 * - Modify on tarphs (phases) table with before phase number = "0" but after value is " "
                                 * - Insert into instry (materials) table because of the above
                                 * 
                                 * These electrical shocks will cause the report to show an invalid modify operation.
                                 * If the Before Values for phasnum are 0, and the After Values are blank, then
                                 * check all other fields.  If there is any additional Modified values, then show this
                                 * modification.  If no other modifications, then let it go as an equipement shock due
                                 * to the failure of the original insertion to report in the correct error code string.
                                 */

                                bool isModified = false;
                                // Walks every key of BeforeAction and compares the before and
                                // after values as strings; the first difference on any field other
                                // than phsnum counts as a real modification and stops the loop.
                                foreach (string key in auditingRecord.BeforeAction.Keys)
                                {
                                    if ( (auditingRecord.BeforeAction[key] != auditingRecord.AfterAction[key]) && (key != "phsnum") )
                                    {
                                        isModified = true;
                                        break;
                                    }
                                }

                                // When phsnum was the only field that differed, the record is
                                // skipped and appears in no list.
                                if (!isModified)
                                {
                                    continue;
                                }
                            }

                            // A change into status 3 from any other status goes to
                            // approvedRecords, including 4 to 3, because 4 passed the test above.
                            // A record that stays in 3 is listed as modified.
                            if ( (beforeStatus != 3) && (afterStatus == 3) )
                            {
                                CreateGridData_SimpleTime(conSQL, ref approvedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                            }
                            else
                            {
                                // Everything else that passed the filters, such as 4 to 4 or 1 to
                                // 2, is listed as modified.
                                CreateGridData_SimpleTime(conSQL, ref modifiedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                            }
                        }
                    }
                }
            }

            // Same show rule as the other sections, counting approvedRecords in place of voids.
            // Records whose Action is not Insert, Modify or Delete reach no branch in the loop
            // above and are not listed.
            if (!OnlyShowActivityTablesWithRecords || (OnlyShowActivityTablesWithRecords && ((insertedRecords.Count > 0) || (modifiedRecords.Count > 0) || (approvedRecords.Count > 0))))
            {
                UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                CreateActivitySectionControlAndLoadData(activityTable, insertedRecords, modifiedRecords, approvedRecords);
            }

        }

        /// <summary>
        /// Builds the equipment section with CreateGridData_Equipment. Before the audit loop it
        /// rebuilds the EquipmentStatuses and EquipmentTypes fields. It leaves out Modify records
        /// for which IsEquipmentRecordChangeDueToAccountingProcessing returns true.
        /// </summary>
        private void LoadRecords_Equipment(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            List<AuditRecord> auditingRecordList = new List<AuditRecord>();
            List<string> insertedRecords = new List<string>();
            List<string> modifiedRecords = new List<string>();
            List<string> voidedOrDeletedRecords = new List<string>();

            // The field gets a new dictionary on each call, so earlier contents are discarded; it
            // holds fixed labels for status values 1 to 4, filled before any
            // CreateGridData_Equipment call.
            EquipmentStatuses = new Dictionary<int, string>();
            EquipmentStatuses.Add(1, "1 - Available");
            EquipmentStatuses.Add(2, "2 - Under Repair");
            EquipmentStatuses.Add(3, "3 - Out of Service");
            EquipmentStatuses.Add(4, "4 - Sold");

            // Type 0 is given an empty label so that a zero type value has an entry; every other
            // entry comes from the eqptyp rows read below.
            EquipmentTypes = new Dictionary<int, string>();
            EquipmentTypes.Add(0, "");

            auditingRecordList.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

            using (Connection conSQL = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The query has no WHERE clause, so every row of eqptyp is loaded.
                string conditions = "recnum,typnme";
                string selectConditions = "Select " + conditions + " from eqptyp";
                RowData records = MiddleMan.ReadData(conSQL, selectConditions);
                List<string> rows = records.GetFieldData();
                // The initial array is only a placeholder; each loop pass replaces it with the
                // converted row.
                string[] row = new string[3];
                foreach (string rowOfRow in rows)
                {
                    row = MBString.ConvertToStringArray(rowOfRow);
                    // The converted row holds recnum at index 1 and typnme at index 2.
                    // Dictionary.Add throws ArgumentException on a key already present, so each
                    // recnum must be unique and must not be 0, which was added above.
                    EquipmentTypes.Add((int)MBString.Str_Num_Val(row[1]), row[2]);
                }

                foreach (AuditRecord auditingRecord in auditingRecordList)
                {
                    if (auditingRecord.Action == "Insert")
                    {
                        CreateGridData_Equipment(conSQL, ref insertedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                    else if (auditingRecord.Action == "Modify")
                    {
                        // Only modifications go through this filter; inserts and deletes are
                        // always listed.
                        if (!IsEquipmentRecordChangeDueToAccountingProcessing(auditingRecord))
                        {
                            CreateGridData_Equipment(conSQL, ref modifiedRecords, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID);
                        }
                    }
                    else
                    {
                        // Deletions and any other action use BeforeAction, as in the other
                        // sections.
                        CreateGridData_Equipment(conSQL, ref voidedOrDeletedRecords, auditingRecord.BeforeAction, auditingRecord.Modified, auditingRecord.AuditID);
                    }
                }
            }

            if (!OnlyShowActivityTablesWithRecords || (OnlyShowActivityTablesWithRecords && ((insertedRecords.Count > 0) || (modifiedRecords.Count > 0) || (voidedOrDeletedRecords.Count > 0))))
            {
                UserActivityTable activityTable = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                CreateActivitySectionControlAndLoadData(activityTable, insertedRecords, modifiedRecords, voidedOrDeletedRecords);
            }
        }

        /// <summary>
        /// Builds a section from lgrtrn audit history narrowed by an extra condition string on
        /// srcnum that begins with " AND". The records go straight to
        /// CreateActivitySectionForGenericTransactions, with no per-record routing in this method.
        /// </summary>
        private void LoadRecords_EquipmentAllocation(string headerText)
        {
            CreateActivitySectionForGenericTransactions(RecordHistory.GetRecordHistoryForActivityReport("lgrtrn", cmbUser.Text, StartDate_UTC, EndDate_UTC, " AND [srcnum] = 19"), headerText, false);
        }

        /// <summary>
        /// Same as LoadRecords_EquipmentAllocation with srcnum 20 and a final argument of true
        /// instead of false.
        /// </summary>
        private void LoadRecords_EquipmentPayments(string headerText)
        {
            CreateActivitySectionForGenericTransactions(RecordHistory.GetRecordHistoryForActivityReport("lgrtrn", cmbUser.Text, StartDate_UTC, EndDate_UTC, " AND [srcnum] = 20"), headerText, true);
        }

        /// <summary>
        /// Same again with srcnum 21 and a final argument of false. None of these three methods
        /// checks OnlyShowActivityTablesWithRecords itself.
        /// </summary>
        private void LoadRecords_EquipmentDepreciation(string headerText)
        {
            CreateActivitySectionForGenericTransactions(RecordHistory.GetRecordHistoryForActivityReport("lgrtrn", cmbUser.Text, StartDate_UTC, EndDate_UTC, " AND [srcnum] = 21"), headerText, false);
        }

        /// <summary>
        /// Splits the srvinv audit history into five sections by the numeric status field. Inserts
        /// are filed by their new status; modifications are filed by the before and after status,
        /// so a record that moves from one family to another appears as an insert in the target
        /// family. Only Insert and Modify actions are handled, and voids come only from a status
        /// change to 5.
        /// </summary>
        private void LoadRecords_ServiceInvoices_Special()
        {
            string dataTable = "srvinv"; // for audit history

            string drillTable = "srvinv";

            // Fifteen lists, three per family; only the invoice lists are filled with a final
            // CreateGridDataForServiceRecords argument of true.
            List<AuditRecord> auditingRecordList = new List<AuditRecord>();
            List<string> insertedInvoices = new List<string>();
            List<string> modifiedInvoices = new List<string>();
            List<string> voidedOrDeletedInvoices = new List<string>();
            List<string> insertedQuotes = new List<string>();
            List<string> modifiedQuotes = new List<string>();
            List<string> voidedOrDeletedQuotes = new List<string>();
            List<string> insertedWorkOrders = new List<string>();
            List<string> modifiedWorkOrders = new List<string>();
            List<string> voidedOrDeletedWorkOrders = new List<string>();
            List<string> insertedRoutes = new List<string>();
            List<string> modifiedRoutes = new List<string>();
            List<string> voidedOrDeletedRoutes = new List<string>();
            List<string> insertedContracts = new List<string>();
            List<string> modifiedContracts = new List<string>();
            List<string> voidedOrDeletedContracts = new List<string>();

            // One audit query serves all five sections.
            auditingRecordList.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

            using (Connection conSQL = DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (AuditRecord auditingRecord in auditingRecordList)
                {
                    if (auditingRecord.Action == "Insert")
                    {
                        // Status 5 and values outside 1 to 10 have no case, so such inserts are
                        // not listed anywhere.
                        switch ((int)MBString.Str_Num_Val(auditingRecord.AfterAction["status"]))
                        {
                            case 1:
                            case 2:
                            case 3:
                            case 4:
                                CreateGridDataForServiceRecords(conSQL, ref insertedInvoices, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, true);
                                break;

                            case 6:
                                CreateGridDataForServiceRecords(conSQL, ref insertedQuotes, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, false);
                                break;

                            case 7:
                            case 8:
                                CreateGridDataForServiceRecords(conSQL, ref insertedWorkOrders, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, false);
                                break;

                            case 9:
                                CreateGridDataForServiceRecords(conSQL, ref insertedRoutes, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, false);
                                break;

                            case 10:
                                CreateGridDataForServiceRecords(conSQL, ref insertedContracts, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, false);
                                break;
                        }
                    }
                    else if (auditingRecord.Action == "Modify")
                    {
                        //possible modifications:
                        //record will remain as: Invoice, Quote, Work Order, Route, or Contract depending upon Status transition
                        Int32 beforeStatus = (Int32)MBString.Str_Num_Val(auditingRecord.BeforeAction["status"]);
                        // Both statuses are truncated to whole numbers by the cast before
                        // comparison.
                        Int32 afterStatus = (Int32)MBString.Str_Num_Val(auditingRecord.AfterAction["status"]);

                        // Routing example: a record going from 6 to 7 is listed under inserted
                        // work orders, and one going from 9 to 2 under inserted invoices. A before
                        // status of 5 matches no branch, so changes to voided records are not
                        // shown.
                        if (beforeStatus < 4) //Invoices/Credits
                        {
                            if (afterStatus < 4)
                            {
                                // When invnet changed, the record is skipped if invnet was the
                                // only field that differed. For example, invnet going from 100 to
                                // 120 with every other value equal is dropped, while invnet
                                // changing together with the description is kept.
                                if (auditingRecord.BeforeAction["invnet"] != auditingRecord.AfterAction["invnet"])
                                {
                                    //check for handled values
                                    bool isModified = false;
                                    foreach (string key in auditingRecord.BeforeAction.Keys)
                                    {
                                        if ( (auditingRecord.BeforeAction[key] != auditingRecord.AfterAction[key]) && (key != "invnet") )
                                        {
                                            isModified = true;
                                            break;
                                        }
                                    }

                                    if (!isModified)
                                    {
                                        continue;
                                    }
                                }

                                // Even after the invnet check, a modification is listed only when
                                // ttlpad is unchanged; any change to ttlpad keeps the record out
                                // of every list.
                                if (auditingRecord.BeforeAction["ttlpad"] == auditingRecord.AfterAction["ttlpad"])
                                {
                                    CreateGridDataForServiceRecords(conSQL, ref modifiedInvoices, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, true);
                                }
                            }
                            else if (afterStatus == 5) //Voided
                            {
                                // A move from below 4 to status 5 is shown with its AfterAction
                                // values; a move to 4, or to a status above 5, reaches neither
                                // branch and is not listed.
                                CreateGridDataForServiceRecords(conSQL, ref voidedOrDeletedInvoices, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, true);
                            }
                        }
                        else if (beforeStatus == 4)
                        {
                            if (afterStatus >= 4)
                            {
                                // Any move from status 4 to 4 or higher, including 5 and the order
                                // statuses, is listed as a modified invoice; a move back below 4
                                // is not listed.
                                CreateGridDataForServiceRecords(conSQL, ref modifiedInvoices, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, true);
                            }
                        }
                        else if (beforeStatus == 6) //Quotes
                        {
                            // Only after statuses 5, 6, 7 and 8 are handled for quotes; a quote
                            // moved to any other status is not listed.
                            if (afterStatus == 5)
                            {
                                CreateGridDataForServiceRecords(conSQL, ref voidedOrDeletedQuotes, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, false);
                            }
                            else if (afterStatus == 6)
                            {
                                CreateGridDataForServiceRecords(conSQL, ref modifiedQuotes, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, false);
                            }
                            else if ((afterStatus == 7) || (afterStatus == 8))
                            {
                                // A quote that becomes status 7 or 8 is counted as a newly entered
                                // work order, not as a modified quote.
                                CreateGridDataForServiceRecords(conSQL, ref insertedWorkOrders, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, false);
                            }
                        }
                        else if ((beforeStatus == 7) || (beforeStatus == 8)) //Work Orders
                        {
                            // Work orders that move below 4 or to 6 appear as inserts in the
                            // invoice or quote sections; a move to 9, 10 or 4 is not listed.
                            if (afterStatus < 4)
                            {
                                CreateGridDataForServiceRecords(conSQL, ref insertedInvoices, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, true);
                            }
                            else if (afterStatus == 5)
                            {
                                CreateGridDataForServiceRecords(conSQL, ref voidedOrDeletedWorkOrders, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, false);
                            }
                            else if (afterStatus == 6)
                            {
                                CreateGridDataForServiceRecords(conSQL, ref insertedQuotes, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, false);
                            }
                            else if ((afterStatus == 7) || (afterStatus == 8))
                            {
                                // The skip applies only when depost and refnum both changed and
                                // nothing else did. If just one of them changed, the condition is
                                // false and the record is listed, so a change to refnum alone
                                // still shows as a modified work order.
                                if (
                                    (auditingRecord.BeforeAction["depost"] != auditingRecord.AfterAction["depost"]) &&
                                    (auditingRecord.BeforeAction["refnum"] != auditingRecord.AfterAction["refnum"])
                                )
                                {
                                    //check for handled values
                                    bool isModified = false;
                                    foreach (string key in auditingRecord.BeforeAction.Keys)
                                    {
                                        // Fields other than depost and refnum decide the outcome;
                                        // the first difference ends the loop.
                                        if ((auditingRecord.BeforeAction[key] != auditingRecord.AfterAction[key]) && (key != "depost") && (key != "refnum"))
                                        {
                                            isModified = true;
                                            break;
                                        }
                                    }

                                    if (!isModified)
                                    {
                                        continue;
                                    }

                                }

                                CreateGridDataForServiceRecords(conSQL, ref modifiedWorkOrders, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, false);
                            }
                        }
                        else if (beforeStatus == 9) //Routes
                        {
                            // Unlike quotes and work orders, every after status that is not below
                            // 4 and not 5 counts as a modified route, including 4 and the other
                            // order statuses.
                            if (afterStatus < 4)
                            {
                                CreateGridDataForServiceRecords(conSQL, ref insertedInvoices, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, true);
                            }
                            else if (afterStatus == 5)
                            {
                                CreateGridDataForServiceRecords(conSQL, ref voidedOrDeletedRoutes, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, false);
                            }
                            else
                            {
                                CreateGridDataForServiceRecords(conSQL, ref modifiedRoutes, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, false);
                            }
                        }
                        else if (beforeStatus == 10) //Contracts
                        {
                            // Contracts follow the same routing as routes: below 4 becomes an
                            // inserted invoice, 5 a voided contract, and anything else a modified
                            // contract.
                            if (afterStatus < 4)
                            {
                                CreateGridDataForServiceRecords(conSQL, ref insertedInvoices, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, true);
                            }
                            else if (afterStatus == 5)
                            {
                                CreateGridDataForServiceRecords(conSQL, ref voidedOrDeletedContracts, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, false);
                            }
                            else
                            {
                                CreateGridDataForServiceRecords(conSQL, ref modifiedContracts, auditingRecord.AfterAction, auditingRecord.Modified, auditingRecord.AuditID, false);
                            }
                        }

                    }

                }
            }

            //*************************************************************************************
            //BEGIN ADDING SPECIAL TABLES
            //************************************************************************************

            if ( !OnlyShowActivityTablesWithRecords ||
                 (OnlyShowActivityTablesWithRecords && ( (insertedInvoices.Count > 0) || (modifiedInvoices.Count > 0) || (voidedOrDeletedInvoices.Count > 0) ) ) )
            {
                // Each family gets its own show check, so with the setting on only families with
                // rows appear, in the fixed order invoices, quotes, work orders, routes,
                // contracts. The Canada header replacement used in other sections is not applied
                // to these fixed headers.
                UserActivityTable activityTable = InitializeNewActivityTable(
                    dataTable,
                    drillTable,
                    "11-2 Service Receivables : Invoices/Credits",
                    "Entered",
                    "Modified",
                    "Voided",
                    ">Record#|<Invoice#|>Client#|<Client Name|<Description|<Date|>Amount");

                // The lists are loaded in the order entered, modified, voided, matching the three
                // titles given above.
                CreateActivitySectionControlAndLoadData(activityTable, insertedInvoices, modifiedInvoices, voidedOrDeletedInvoices);
            }

            if ( !OnlyShowActivityTablesWithRecords ||
                 (OnlyShowActivityTablesWithRecords && ( (insertedQuotes.Count > 0) || (modifiedQuotes.Count > 0) || (voidedOrDeletedQuotes.Count > 0) ) ) )
            {
                // Quotes and the later sections label the second column Order# instead of
                // Invoice#; all other columns are the same.
                UserActivityTable activityTable = InitializeNewActivityTable(
                    dataTable,
                    drillTable,
                    "11-2 Service Receivables : Quotes",
                    "Entered",
                    "Modified",
                    "Voided",
                    ">Record#|<Order#|>Client#|<Client Name|<Description|<Date|>Amount");

                // Quote rows here include those re-filed from work orders that moved to status 6.
                CreateActivitySectionControlAndLoadData(activityTable, insertedQuotes, modifiedQuotes, voidedOrDeletedQuotes);
            }

            if ( !OnlyShowActivityTablesWithRecords ||
                 (OnlyShowActivityTablesWithRecords && ( (insertedWorkOrders.Count > 0) || (modifiedWorkOrders.Count > 0) || (voidedOrDeletedWorkOrders.Count > 0) ) ) )
            {
                UserActivityTable activityTable = InitializeNewActivityTable(
                    dataTable,
                    drillTable,
                    "11-2 Service Receivables : Work Orders",
                    "Entered",
                    "Modified",
                    "Voided",
                    ">Record#|<Order#|>Client#|<Client Name|<Description|<Date|>Amount");

                // Work order rows include quotes that moved to status 7 or 8, listed as entered.
                CreateActivitySectionControlAndLoadData(activityTable, insertedWorkOrders, modifiedWorkOrders, voidedOrDeletedWorkOrders);
            }

            if ( !OnlyShowActivityTablesWithRecords ||
                 (OnlyShowActivityTablesWithRecords && ( (insertedRoutes.Count > 0) || (modifiedRoutes.Count > 0) || (voidedOrDeletedRoutes.Count > 0) ) ) )
            {
                UserActivityTable activityTable = InitializeNewActivityTable(
                    dataTable,
                    drillTable,
                    "11-2 Service Receivables : Routes",
                    "Entered",
                    "Modified",
                    "Voided",
                    ">Record#|<Order#|>Client#|<Client Name|<Description|<Date|>Amount");

                // Route rows come only from modifications, because the insert branch files status
                // 9 records into insertedRoutes and routes that become invoices are listed in the
                // invoice section.
                CreateActivitySectionControlAndLoadData(activityTable, insertedRoutes, modifiedRoutes, voidedOrDeletedRoutes);
            }

            if ( !OnlyShowActivityTablesWithRecords ||
                 (OnlyShowActivityTablesWithRecords && ( (insertedContracts.Count > 0) || (modifiedContracts.Count > 0) || (voidedOrDeletedContracts.Count > 0) ) ) )
            {
                UserActivityTable activityTable = InitializeNewActivityTable(
                    dataTable,
                    drillTable,
                    "11-2 Service Receivables : Contracts",
                    "Entered",
                    "Modified",
                    "Voided",
                    ">Record#|<Order#|>Client#|<Client Name|<Description|<Date|>Amount");

                // Contracts come last; a contract moved below status 4 appears only in the invoice
                // section above, not here.
                CreateActivitySectionControlAndLoadData(activityTable, insertedContracts, modifiedContracts, voidedOrDeletedContracts);
            }
            //*************************************************************************************
            //END ADDING SPECIAL TABLES
            //************************************************************************************

        }
        #endregion

    }
}
