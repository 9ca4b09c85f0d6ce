/*
 * Builds sections of a per-user activity report from audit history and records which grid row is
 * picked for drilling down. Each loader reads audit records for one table, or for ledger
 * transactions of chosen source numbers, limited to the user in cmbUser and the StartDate_UTC to
 * EndDate_UTC range. Some loaders hand the records to a generic deposit, payment or transaction
 * section builder. The others sort records into insert, modification and void/delete lists through
 * a CreateGridData_ helper, using one connection per batch, and drop modifications that touch only
 * bookkeeping fields. A section is then created and filled unless
 * OnlyShowActivityTablesWithRecords is on and every list is empty.
 */
namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using BusinessLogic;
    using BusinessObjects;
    using CodePort;
    using CodePort.Controls;
    using DataAccess;
    using MasterBuilder.AppInit;
    using SMB.DateUtilities;
    using SMB.FileUtilities;
    using StringUtilities;
    using UIManagement;

    internal partial class Frm7_7 : VbxForm
    {
        /// <summary>
        /// Gives the Inserts, Edits and VoidsDeletes grids of a new section the same Enter,
        /// RowColChange and DblClick handlers, so those handlers must use their sender to tell
        /// which grid raised the event. Each call adds another subscription, so it should run once
        /// for each new table.
        /// </summary>
        private void WireUpEventHandlers(UserActivityTable userActivityTable)
        {
            // Wire up event handlers for the MBGrids on the newly added UserActivityTable control.
            userActivityTable.Inserts.mbGrid1.Enter += new System.EventHandler(Grid_Enter);
            // Same Enter handler as the Inserts grid, so focus on any of the three grids is
            // handled one way.
            userActivityTable.Edits.mbGrid1.Enter += new System.EventHandler(Grid_Enter);
            userActivityTable.VoidsDeletes.mbGrid1.Enter += new System.EventHandler(Grid_Enter);

            // Row or column moves in any of the three grids go to one shared handler.
            userActivityTable.Inserts.mbGrid1.RowColChange += new MBGrid.RowColChangeHandler(Grid_RowColChange);
            userActivityTable.Edits.mbGrid1.RowColChange += new MBGrid.RowColChangeHandler(Grid_RowColChange);
            userActivityTable.VoidsDeletes.mbGrid1.RowColChange += new MBGrid.RowColChangeHandler(Grid_RowColChange);

            // Double-clicks in all three grids also go to one handler, so drilling down behaves
            // the same whatever kind of activity the row shows.
            userActivityTable.Inserts.mbGrid1.DblClick += new MBGrid.DblClickHandler(Grid_DblClick);
            userActivityTable.Edits.mbGrid1.DblClick += new MBGrid.DblClickHandler(Grid_DblClick);
            userActivityTable.VoidsDeletes.mbGrid1.DblClick += new MBGrid.DblClickHandler(Grid_DblClick);
        }

        /// <summary>
        /// Fills the four SelectedItem fields from the current row of the grid, or clears them when
        /// there is no row to drill into. Later drill-down code can read those fields without
        /// touching the grid.
        /// </summary>
        private void SetSelectedItemForDrillDown(MBGrid grid)
        {
            // Row -1 means no current row. A grid without HasMultiSelect is also treated as having
            // nothing selectable, so the selection is cleared rather than left over from an
            // earlier grid.
            if (grid.Row == -1 || grid.HasMultiSelect == false)
                this.ClearSelectionForDrillDown(grid);
            else
            {
                // The tag contains data in the format:  PersistedDataTypeName\tTableForDataDrilling.
                string tagData = grid.Tag.ToString();
                // The returned text becomes the data table name and whatever remains in tagData
                // becomes the drill table, so the tag must hold both parts split by a tab.
                // Grid.Tag must be set, since calling ToString on a null Tag throws.
                this.SelectedItemDataTable = MBString.Str_Nxt_Stx(ref tagData, "\t");
                this.SelectedItemDrillTable = tagData;

                // Column 1 of the current row is taken as the record value shown to the user.
                this.SelectedItemRecord = grid.get_TextMatrix(grid.Row, 1);
                // The record ID is read from the last column (Cols - 1). For a grid with 8 columns
                // that is column 7, so grid formats must keep the ID in the final column.
                this.SelectedItemID = grid.get_TextMatrix(grid.Row, (grid.Cols - 1));

                // Special logic for Employer Taxes.
                if (this.SelectedItemDrillTable == "emptme")
                    this.SelectedItemRecord = this.SelectedItemRecord + "," + grid.get_TextMatrix(grid.Row, 2);
            }
        }

        private void ClearSelectionForDrillDown(MBGrid grid)
        {
            // All four fields are reset together so that no partial selection from an earlier row
            // or grid survives.
            this.SelectedItemDataTable = string.Empty;
            this.SelectedItemDrillTable = string.Empty;
            this.SelectedItemRecord = string.Empty;
            this.SelectedItemID = string.Empty;
        }

        /// <summary>
        /// Load the activity for General Ledger Checks (cash payments).
        /// </summary>
        private void LoadRecords_GeneralLedgerChecks(string headerText)
        {
            // srcnum 1 selects only ledger transactions with that source number. The fragment is
            // written as an extra AND condition and the table name is fixed to lgrtrn, so no
            // dataTable argument is needed.
            List<AuditRecord> gridData = RecordHistory.GetRecordHistoryForActivityReport("lgrtrn", this.cmbUser.Text, this.StartDate_UTC, this.EndDate_UTC, " AND [srcnum] = 1");
            // The payments builder makes and fills the section itself, so this loader needs no
            // insert, modification or delete lists of its own.
            this.CreateActivitySectionForGenericPayments(gridData, headerText);
        }

        /// <summary>
        /// Load the activity for General Ledger Deposits (cash receipts).
        /// </summary>
        private void LoadRecords_GeneralLedgerDeposits(string headerText, bool isClientReceipt)
        {
            // Same query as the checks loader but with srcnum 2. isClientReceipt is passed through
            // unchanged to the deposit builder.
            List<AuditRecord> gridData = RecordHistory.GetRecordHistoryForActivityReport("lgrtrn", this.cmbUser.Text, this.StartDate_UTC, this.EndDate_UTC, " AND [srcnum] = 2");
            this.CreateActivitySectionForGenericDeposits(gridData, headerText, isClientReceipt);
        }

        /// <summary>
        /// Load the activity for transactions.
        /// </summary>
        private void LoadRecords_GeneralLedgerTransactions(string headerText)
        {
            // srcnum 3 picks out the remaining transaction source. The false passed below
            // separates these from the posted recurring transactions, which use the same builder
            // with true.
            List<AuditRecord> gridData = RecordHistory.GetRecordHistoryForActivityReport("lgrtrn", this.cmbUser.Text, this.StartDate_UTC, this.EndDate_UTC, " AND [srcnum] = 3");
            this.CreateActivitySectionForGenericTransactions(gridData, headerText, false);
        }

        /// <summary>
        /// Load the activity for recurring transactions.
        /// </summary>
        private void LoadRecords_RecurringTransactions(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            // The four lists are local, so every call starts with empty insert, modification and
            // void/delete rows and sections never share rows.
            List<AuditRecord> gridData = new List<AuditRecord>();
            List<string> inserts = new List<string>();
            List<string> mods = new List<string>();
            List<string> voidsDeletes = new List<string>();

            // Audit history for the given table, user and UTC range. This overload adds no srcnum
            // filter, so every record of the table in range is returned.
            gridData.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, this.cmbUser.Text, this.StartDate_UTC, this.EndDate_UTC));

            // One connection serves every CreateGridData_RecurringTransactions call in the loop.
            // The using block disposes of it before the section control is built, even if row
            // building throws.
            using (NorveTor.SQL.Connection activityConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (AuditRecord dataRow in gridData)
                {
                    // Action decides the list. Insert rows are built from the after-image, Modify
                    // rows from the after-image, and any other action from the before-image,
                    // because a deleted record has only its old values.
                    if (dataRow.Action == "Insert")
                        this.CreateGridData_RecurringTransactions(activityConnection, ref inserts, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);
                    else if (dataRow.Action == "Modify")
                    {
                        // When entdte is the same before and after, the change may be only the
                        // roll-forward of the next transaction date. If entdte differs, the record
                        // is always listed as a modification.
                        if (dataRow.BeforeAction["entdte"] == dataRow.AfterAction["entdte"])
                        {
                            // See if something has changed other than the date of the next generated transaction.
                            // If so, we want to consider it as a true modification.  If not, skip the modified row.
                            var changeIsTrulyOtherThanNextTransactionDate = false;
                            // Scans every field of the before-image, skipping trndte. One other
                            // field that differs is enough to count the record as a real edit, and
                            // the loop stops there.
                            foreach (string key in dataRow.BeforeAction.Keys)
                            {
                                // Example: if only trndte moved, for instance from the 1st to the
                                // 1st of the next month, every other key is equal, the flag stays
                                // false, and the record is skipped. A changed description as well
                                // would set the flag.
                                if (dataRow.BeforeAction[key] != dataRow.AfterAction[key] && key != "trndte")
                                {
                                    changeIsTrulyOtherThanNextTransactionDate = true;
                                    break;
                                }
                            }
                            
                            // This also skips a Modify record in which no field differs at all.
                            if (changeIsTrulyOtherThanNextTransactionDate == false)
                                continue;   // this mod was nothing more than a change for the next transaction date
                        }

                        // Reached when entdte changed or when some field other than trndte
                        // changed.
                        this.CreateGridData_RecurringTransactions(activityConnection, ref mods, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);
                    }
                    else
                        this.CreateGridData_RecurringTransactions(activityConnection, ref voidsDeletes, dataRow.BeforeAction, dataRow.Modified, dataRow.AuditID);
                }
            } // using activityConnection

            // This works the same as "show when the option is off, or when any list has rows".
            // With the option on and all three lists empty, no section is added for this table.
            if (this.OnlyShowActivityTablesWithRecords == false || (this.OnlyShowActivityTablesWithRecords == true && (inserts.Count > 0 || mods.Count > 0 || voidsDeletes.Count > 0)))
            {
                // The section is created only after every audit record is sorted, with the titles
                // and grid format passed in by the caller.
                UserActivityTable uat = this.InitializeNewActivityTable(dataTable, drillTable, headerText,
                    sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                this.CreateActivitySectionControlAndLoadData(uat, inserts, mods, voidsDeletes);
            }
        }

        /// <summary>
        /// Load the activity for recurring transactions.
        /// </summary>
        private void LoadRecords_RecurringTransactions_Posted(string headerText)
        {
            // srcnum 4 marks transactions that the recurring process posted. The true passed below
            // is the only difference from the general transactions loader.
            List<AuditRecord> gridData = RecordHistory.GetRecordHistoryForActivityReport("lgrtrn", this.cmbUser.Text, this.StartDate_UTC, this.EndDate_UTC, " AND [srcnum] = 4");
            this.CreateActivitySectionForGenericTransactions(gridData, headerText, true);
        }

        /// <summary>
        /// Load the activity for general ledger accounts.
        /// </summary>
        private void LoadRecords_LedgerAccounts(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            // Same list setup as the other table loaders. Ledger accounts also need the lookup
            // lists loaded next.
            List<AuditRecord> gridData = new List<AuditRecord>();
            List<string> inserts = new List<string>();
            List<string> mods = new List<string>();
            List<string> voidsDeletes = new List<string>();

            // Refreshes the AccountTypes, DebitCreditTypes and SubsidiaryTypes fields through out
            // parameters on every call, before any audit record is turned into a row.
            this.GetLedgerAccountLists(out this.AccountTypes, out this.DebitCreditTypes, out this.SubsidiaryTypes);

            // Unlike the lgrtrn loaders, no srcnum fragment is added, so all audit records of
            // dataTable in range are returned.
            gridData.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, this.cmbUser.Text, this.StartDate_UTC, this.EndDate_UTC));

            // Shared connection for all CreateGridData_LedgerAccounts calls, closed when the loop
            // ends.
            using (NorveTor.SQL.Connection activityConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (AuditRecord dataRow in gridData)
                {
                    // Inserts and deletes are always listed. Only modifications pass through the
                    // field filter below.
                    if (dataRow.Action == "Insert")
                        this.CreateGridData_LedgerAccounts(activityConnection, ref inserts, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);
                    else if (dataRow.Action == "Modify")
                    {
                        // A modification counts only when at least one of shtnme, lngnme, subact,
                        // sumact or csttyp differs. A change to any other field alone, such as a
                        // balance, produces no row.
                        bool checkForChanges = false;
                        // Now check to see if we should create a row for the mod.
                        // Note that this block of changes will be disregarded
                        // when creating either the 'Insert' or the 'VoidDelete' rows.
                        if (dataRow.BeforeAction["shtnme"] != dataRow.AfterAction["shtnme"] ||
                            dataRow.BeforeAction["lngnme"] != dataRow.AfterAction["lngnme"] ||
                            dataRow.BeforeAction["subact"] != dataRow.AfterAction["subact"] ||
                            dataRow.BeforeAction["sumact"] != dataRow.AfterAction["sumact"] ||
                            dataRow.BeforeAction["csttyp"] != dataRow.AfterAction["csttyp"])
                        {
                            checkForChanges = true;
                        }

                        // For example, a Modify record that changes only a field outside those
                        // five leaves the flag false and is not added to mods.
                        if (checkForChanges == true)
                            this.CreateGridData_LedgerAccounts(activityConnection, ref mods, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);
                    }
                    else
                        this.CreateGridData_LedgerAccounts(activityConnection, ref voidsDeletes, dataRow.BeforeAction, dataRow.Modified, dataRow.AuditID);
                }
            } // using activityConnection



            // Same show-or-hide rule as the other loaders, judged on the filtered lists.
            if (this.OnlyShowActivityTablesWithRecords == false || (this.OnlyShowActivityTablesWithRecords == true && (inserts.Count > 0 || mods.Count > 0 || voidsDeletes.Count > 0)))
            {
                UserActivityTable uat = this.InitializeNewActivityTable(dataTable, drillTable, headerText,
                    sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                this.CreateActivitySectionControlAndLoadData(uat, inserts, mods, voidsDeletes);
            }
        }


        /// <summary>
        /// Load the activity for receivable invoices.
        /// </summary>
        private void LoadRecords_ReceivableInvoices(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            // Receivable invoices are handled differently from the other tables: void/delete rows
            // come only from status changes, not from Action.
            List<AuditRecord> gridData = new List<AuditRecord>();
            List<string> inserts = new List<string>();
            List<string> mods = new List<string>();
            List<string> voidsDeletes = new List<string>();

            // Gets every audit record of the invoice table for the user and range. There is no
            // srcnum filter.
            gridData.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, this.cmbUser.Text, this.StartDate_UTC, this.EndDate_UTC));

            using (NorveTor.SQL.Connection activityConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (AuditRecord dataRow in gridData)
                {
                    // An Insert builds an insert row from the after-image. This is a plain if, not
                    // an else-if, but an Insert cannot also match the Modify test.
                    if (dataRow.Action == "Insert")
                        this.CreateGridData_ReceivableInvoices(activityConnection, ref inserts, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);

                    // Only Modify records are looked at after this point. With no else branch, any
                    // other action, such as a delete, adds no row for invoices.
                    if (dataRow.Action == "Modify")
                    {
                        // Both statuses are parsed as numbers and truncated to int, so every rule
                        // below works on whole status values.
                        int beforeStatus = (int)MBString.Str_Num_Val(dataRow.BeforeAction["status"]);
                        int afterStatus = (int)MBString.Str_Num_Val(dataRow.AfterAction["status"]);

                        // Status below 4 before the change. Statuses of 4 and above follow the
                        // other branch.
                        if (beforeStatus < 4)
                        {
                            // Still below 4 afterwards, so this may be an ordinary edit, subject
                            // to the amount and payment checks.
                            if (afterStatus < 4)
                            {
                                // If the invoice amount has changed, see if something else has changed as well.
                                // If not, skip the modified row.
                                if (dataRow.BeforeAction["invnet"] != dataRow.AfterAction["invnet"])
                                {
                                    // Set when any field other than invnet changed. Paired with
                                    // the skip below, an invoice whose only change is invnet is
                                    // dropped.
                                    var changeIsTrulyOtherThanInvoiceAmount = false;
                                    // Scans every field and stops at the first difference outside
                                    // invnet.
                                    foreach (string key in dataRow.BeforeAction.Keys)
                                    {
                                        // Example: invnet changing from 100 to 120 with everything
                                        // else equal leaves the flag false and the record is
                                        // skipped. A change to ttlpad as well sets the flag, but
                                        // the ttlpad test below then keeps the row out of mods.
                                        if (dataRow.BeforeAction[key] != dataRow.AfterAction[key] && key != "invnet")
                                        {
                                            changeIsTrulyOtherThanInvoiceAmount = true;
                                            break;
                                        }
                                    }

                                    // Here the only field that differs is invnet.
                                    if (changeIsTrulyOtherThanInvoiceAmount == false)
                                        continue;   // this mod was nothing more than a change for the invoice amount
                                }

                                // Changes to the amount paid are not considered edits.
                                if (dataRow.BeforeAction["ttlpad"] == dataRow.AfterAction["ttlpad"])
                                    this.CreateGridData_ReceivableInvoices(activityConnection, ref mods, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);
                            }
                            else
                            {
                                // 5 = Historical
                                if (afterStatus == 5)
                                    this.CreateGridData_ReceivableInvoices(activityConnection, ref voidsDeletes, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);
                            }
                        }
                        else
                        {
                            // otherwise, only a status of 4 that stays at 4 or higher counts as an edit
                            if (beforeStatus == 4 && afterStatus >= 4)
                                this.CreateGridData_ReceivableInvoices(activityConnection, ref mods, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);
                        }
                    }
                }
            } // using activityConnection

            // Same show-or-hide rule as the other loaders.
            if (this.OnlyShowActivityTablesWithRecords == false || (this.OnlyShowActivityTablesWithRecords == true && (inserts.Count > 0 || mods.Count > 0 || voidsDeletes.Count > 0)))
            {
                UserActivityTable uat = this.InitializeNewActivityTable(dataTable, drillTable, headerText,
                    sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                this.CreateActivitySectionControlAndLoadData(uat, inserts, mods, voidsDeletes);
            }
        }

        /// <summary>
        /// Load the activity for cash receipts.
        /// </summary>
        private void LoadRecords_CashReceipts(string headerText, bool isClientReceipt)
        {
            // Cash receipts cover two source numbers, 10 and 30, combined with OR inside
            // parentheses so both count as one extra AND condition. The records go to the same
            // deposit builder used for ledger deposits.
            List<AuditRecord> gridData = RecordHistory.GetRecordHistoryForActivityReport("lgrtrn", this.cmbUser.Text, this.StartDate_UTC, this.EndDate_UTC, " AND ([srcnum] = 10 OR [srcnum] = 30)");
            this.CreateActivitySectionForGenericDeposits(gridData, headerText, isClientReceipt);
        }

        /// <summary>
        /// Load the activity for jobs.
        /// </summary>
        private void LoadRecords_Jobs(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            // Lists for the job section. JobTypes is rebuilt next.
            List<AuditRecord> gridData = new List<AuditRecord>();
            List<string> inserts = new List<string>();
            List<string> mods = new List<string>();
            List<string> voidsDeletes = new List<string>();

            // JobTypes is replaced on every call, so the lookup matches the jobtyp table at load
            // time. Key 0 maps to an empty name, so a job with no type can be looked up.
            this.JobTypes = new Dictionary<int, string>();
            this.JobTypes.Add(0, "");   // add a blank option

            // Audit history for dataTable is read before the connection for row building is
            // opened.
            gridData.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, this.cmbUser.Text, this.StartDate_UTC, this.EndDate_UTC));

            // The same connection first loads the job type lookup and then serves every
            // CreateGridData_Jobs call, so the lookup is complete before any row is built.
            using (NorveTor.SQL.Connection activityConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Load the Job Types lookup.
                {
                    // Only two columns are selected: the record number used as the key and the
                    // type name used as the value.
                    var jobTypesLkpCmd = "recnum,typnme";
                    var jobTypesSqlSelect = "Select " + jobTypesLkpCmd + " from jobtyp";
                    RowData jobTypesDataRows = MiddleMan.ReadData(activityConnection, jobTypesSqlSelect);

                    // Each entry of the field data is one record, split below into its field
                    // values.
                    var jobTypesDataRecords = jobTypesDataRows.GetFieldData();
                    string[] jobTypesFields = new string[3];
                    foreach (string jobTypesDataRow in jobTypesDataRecords)
                    {
                        // After splitting, index 1 is taken as the number and index 2 as the name.
                        jobTypesFields = MBString.ConvertToStringArray(jobTypesDataRow);
                        // Dictionary.Add throws on a key it already has, so a jobtyp row whose
                        // recnum parses to 0 (the blank entry) or repeats another row would stop
                        // the load.
                        this.JobTypes.Add((int)MBString.Str_Num_Val(jobTypesFields[1]), jobTypesFields[2]);
                    }
                } // load job type lookup

                // Inserts and deletes always produce rows. Modifications go through the balance
                // check below.
                foreach (AuditRecord dataRow in gridData)
                {
                    if (dataRow.Action == "Insert")
                        this.CreateGridData_Jobs(activityConnection, ref inserts, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);
                    else if (dataRow.Action == "Modify")
                    {
                        // A modification counts only when endbal and begbal are both unchanged. A
                        // record that moves either balance is left out even if other fields
                        // changed with it.
                        bool checkForChanges = false;
                        // Now check to see if we should create a row for the mod.
                        // Note that changes to the balances will be disregarded
                        // when creating the 'Mod' rows.
                        if (dataRow.BeforeAction["endbal"] == dataRow.AfterAction["endbal"] &&
                            dataRow.BeforeAction["begbal"] == dataRow.AfterAction["begbal"])
                        {
                            checkForChanges = true;
                        }

                        // For example, a record that changes the job name and also endbal is
                        // skipped, while one that changes only the name is added to mods.
                        if (checkForChanges == true)
                            this.CreateGridData_Jobs(activityConnection, ref mods, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);
                    }
                    else
                        this.CreateGridData_Jobs(activityConnection, ref voidsDeletes, dataRow.BeforeAction, dataRow.Modified, dataRow.AuditID);
                }
            } // using activityConnection

            // Same show-or-hide rule as the other loaders.
            if (this.OnlyShowActivityTablesWithRecords == false || (this.OnlyShowActivityTablesWithRecords == true && (inserts.Count > 0 || mods.Count > 0 || voidsDeletes.Count > 0)))
            {
                // if Masterbuilder Light, pass in alternate grid format string
                if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.MasterBuilderLight)
                {
                    // For the MasterBuilderLight edition the address headings in the grid format
                    // are reworded. string.Replace is case-sensitive and replaces every match, so
                    // any heading containing "State" or "Zip" changes, for example "Zip" becomes
                    // "Postal Code".
                    gridFormatStringBase = gridFormatStringBase.Replace("State", "Province");
                    gridFormatStringBase = gridFormatStringBase.Replace("Zip", "Postal Code");
                }

                // The format string passed here is the possibly edited copy. The caller's own
                // string is not changed.
                UserActivityTable uat = this.InitializeNewActivityTable(dataTable, drillTable, headerText,
                    sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                this.CreateActivitySectionControlAndLoadData(uat, inserts, mods, voidsDeletes);
            }
        }

        /// <summary>
        /// Load the activity for bid items.
        /// </summary>
        private void LoadRecords_Jobs_BidItems(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            // Bid items keep every audit record. No modification filter applies.
            List<AuditRecord> gridData = new List<AuditRecord>();
            List<string> inserts = new List<string>();
            List<string> mods = new List<string>();
            List<string> voidsDeletes = new List<string>();

            // The four bid item types are fixed here instead of read from the database, and the
            // dictionary is rebuilt on every call.
            this.BidItemTypes = new Dictionary<int, string>();
            this.BidItemTypes.Add(1, "1 - Base Bid");
            this.BidItemTypes.Add(2, "2 - Allowance");
            this.BidItemTypes.Add(3, "3 - Alternate");
            this.BidItemTypes.Add(4, "4 - Change Order");

            // Audit history for the bid item table over the selected user and range.
            gridData.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, this.cmbUser.Text, this.StartDate_UTC, this.EndDate_UTC));

            // Shared connection for the CreateGridData_Jobs_BidItems calls, released before the
            // section is built.
            using (NorveTor.SQL.Connection activityConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (AuditRecord dataRow in gridData)
                {
                    // Every Modify record becomes an edit row, even one that changes only a minor
                    // field.
                    if (dataRow.Action == "Insert")
                        this.CreateGridData_Jobs_BidItems(activityConnection, ref inserts, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);
                    else if (dataRow.Action == "Modify")
                        this.CreateGridData_Jobs_BidItems(activityConnection, ref mods, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);
                    else
                        this.CreateGridData_Jobs_BidItems(activityConnection, ref voidsDeletes, dataRow.BeforeAction, dataRow.Modified, dataRow.AuditID);
                }
            } // using activityConnection

            // Same show-or-hide rule as the other loaders.
            if (this.OnlyShowActivityTablesWithRecords == false || (this.OnlyShowActivityTablesWithRecords == true && (inserts.Count > 0 || mods.Count > 0 || voidsDeletes.Count > 0)))
            {
                UserActivityTable uat = this.InitializeNewActivityTable(dataTable, drillTable, headerText,
                    sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                this.CreateActivitySectionControlAndLoadData(uat, inserts, mods, voidsDeletes);
            }
        }

        /// <summary>
        /// Load the activity for job phases.
        /// </summary>
        private void LoadRecords_Jobs_Phases(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            // Job phases follow the same plain pattern as bid items: no lookups and no
            // modification filter.
            List<AuditRecord> gridData = new List<AuditRecord>();
            List<string> inserts = new List<string>();
            List<string> mods = new List<string>();
            List<string> voidsDeletes = new List<string>();

            // All audit records of the phase table for the user and range.
            gridData.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, this.cmbUser.Text, this.StartDate_UTC, this.EndDate_UTC));

            // Shared connection for the CreateGridData_Jobs_Phases calls.
            using (NorveTor.SQL.Connection activityConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (AuditRecord dataRow in gridData)
                {
                    // Inserts and modifications use the after-image. Everything else uses the
                    // before-image.
                    if (dataRow.Action == "Insert")
                        this.CreateGridData_Jobs_Phases(activityConnection, ref inserts, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);
                    else if (dataRow.Action == "Modify")
                        this.CreateGridData_Jobs_Phases(activityConnection, ref mods, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);
                    else
                        this.CreateGridData_Jobs_Phases(activityConnection, ref voidsDeletes, dataRow.BeforeAction, dataRow.Modified, dataRow.AuditID);
                }
            } // using activityConnection

            // Same show-or-hide rule as the other loaders.
            if (this.OnlyShowActivityTablesWithRecords == false || (this.OnlyShowActivityTablesWithRecords == true && (inserts.Count > 0 || mods.Count > 0 || voidsDeletes.Count > 0)))
            {
                UserActivityTable uat = this.InitializeNewActivityTable(dataTable, drillTable, headerText,
                    sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                this.CreateActivitySectionControlAndLoadData(uat, inserts, mods, voidsDeletes);
            }
        }

        /// <summary>
        /// Load the activity for contacts.
        /// </summary>
        private void LoadRecords_Jobs_Contacts(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            // Job contacts use the same renumbering filter as client contacts and pass
            // ContactsOwner.Job to the row builder.
            List<AuditRecord> gridData = new List<AuditRecord>();
            List<string> inserts = new List<string>();
            List<string> mods = new List<string>();
            List<string> voidsDeletes = new List<string>();

            // All contact audit records of dataTable in range.
            gridData.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, this.cmbUser.Text, this.StartDate_UTC, this.EndDate_UTC));

            // Shared connection for the CreateGridData_Contacts calls.
            using (NorveTor.SQL.Connection activityConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (AuditRecord dataRow in gridData)
                {
                    // ContactsOwner.Job is passed on every call, for inserts, edits and deletes
                    // alike.
                    if (dataRow.Action == "Insert")
                        this.CreateGridData_Contacts(activityConnection, ref inserts, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID, ContactsOwner.Job);
                    else if (dataRow.Action == "Modify")
                    {
                        // Only a record whose linnum changed is checked further. If linnum stayed
                        // the same, the modification is always listed, even when only linref
                        // changed.
                        if (dataRow.BeforeAction["linnum"] != dataRow.AfterAction["linnum"])
                        {
                            // See if something has changed other than the line number.
                            // If so, we want to consider it as a true modification.  If not, skip the modified row.
                            var changeIsTrulyOtherThanLineAndDecoyNumbers = false;
                            // Scans every field, skipping linnum and linref, and stops at the
                            // first other difference.
                            foreach (string key in dataRow.BeforeAction.Keys)
                            {
                                if (dataRow.BeforeAction[key] != dataRow.AfterAction[key] && key != "linnum" && key != "linref")
                                {
                                    changeIsTrulyOtherThanLineAndDecoyNumbers = true;
                                    break;
                                }
                            }

                            // Both line fields were the only changes, so nothing is listed for
                            // this record.
                            if (changeIsTrulyOtherThanLineAndDecoyNumbers == false)
                                continue;   // this mod was nothing more than a change for the line number (after an intervening contact was deleted)
                        }

                        // Reached when linnum was unchanged, or when some other field changed as
                        // well.
                        this.CreateGridData_Contacts(activityConnection, ref mods, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID, ContactsOwner.Job);
                    }
                    else
                        this.CreateGridData_Contacts(activityConnection, ref voidsDeletes, dataRow.BeforeAction, dataRow.Modified, dataRow.AuditID, ContactsOwner.Job);
                }
            } // using activityConnection

            // Same show-or-hide rule as the other loaders.
            if (this.OnlyShowActivityTablesWithRecords == false || (this.OnlyShowActivityTablesWithRecords == true && (inserts.Count > 0 || mods.Count > 0 || voidsDeletes.Count > 0)))
            {
                UserActivityTable uat = this.InitializeNewActivityTable(dataTable, drillTable, headerText,
                    sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                this.CreateActivitySectionControlAndLoadData(uat, inserts, mods, voidsDeletes);
            }
        }

        /// <summary>
        /// Load the activity for clients.
        /// </summary>
        private void LoadRecords_Clients(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            // Client loading matches job loading but fills two lookups, ClientTypes and
            // ClientStatuses.
            List<AuditRecord> gridData = new List<AuditRecord>();
            List<string> inserts = new List<string>();
            List<string> mods = new List<string>();
            List<string> voidsDeletes = new List<string>();

            // Both lookups are replaced on every call and start with key 0 mapped to an empty
            // name, so a client with no type or status can still be looked up.
            this.ClientTypes = new Dictionary<int, string>();
            this.ClientTypes.Add(0, "");   // add a blank option
            this.ClientStatuses = new Dictionary<int, string>();
            this.ClientStatuses.Add(0, "");   // add a blank option

            // Audit history for the client table over the selected user and range.
            gridData.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, this.cmbUser.Text, this.StartDate_UTC, this.EndDate_UTC));

            // One connection loads both lookups and then serves every CreateGridData_Clients call,
            // so both dictionaries are full before rows are built.
            using (NorveTor.SQL.Connection activityConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                // Load the Client Types lookup.
                {
                    // Record number and type name from clntyp, used as key and value.
                    var clnTypesLkpCmd = "recnum,typnme";
                    var clnTypesSqlSelect = "Select " + clnTypesLkpCmd + " from clntyp";
                    RowData clnTypesDataRows = MiddleMan.ReadData(activityConnection, clnTypesSqlSelect);

                    var clnTypesDataRecords = clnTypesDataRows.GetFieldData();
                    string[] clnTypesFields = new string[3];
                    foreach (string clnTypesDataRow in clnTypesDataRecords)
                    {
                        clnTypesFields = MBString.ConvertToStringArray(clnTypesDataRow);
                        // As with job types, Add throws if a recnum parses to 0 or appears twice,
                        // since the blank entry already uses key 0.
                        this.ClientTypes.Add((int)MBString.Str_Num_Val(clnTypesFields[1]), clnTypesFields[2]);
                    }
                } // load client type lookup

                // Load the Client Statuses lookup.
                {
                    // Record number and status name from clnsts, loaded the same way as types.
                    var clnStatusesLkpCmd = "recnum,stsnme";
                    var clnStatusesSqlSelect = "Select " + clnStatusesLkpCmd + " from clnsts";
                    RowData clnStatusesDataRows = MiddleMan.ReadData(activityConnection, clnStatusesSqlSelect);

                    var clnStatusesDataRecords = clnStatusesDataRows.GetFieldData();
                    string[] clnStatusesFields = new string[3];
                    foreach (string clnStatusesDataRow in clnStatusesDataRecords)
                    {
                        clnStatusesFields = MBString.ConvertToStringArray(clnStatusesDataRow);
                        // Index 1 is the status number and index 2 its name. Duplicate keys throw
                        // here too.
                        this.ClientStatuses.Add((int)MBString.Str_Num_Val(clnStatusesFields[1]), clnStatusesFields[2]);
                    }
                } // load client status lookup

                // Inserts and deletes always produce rows. Modifications go through the balance
                // check.
                foreach (AuditRecord dataRow in gridData)
                {
                    if (dataRow.Action == "Insert")
                        this.CreateGridData_Clients(activityConnection, ref inserts, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);
                    else if (dataRow.Action == "Modify")
                    {
                        // As for jobs, a modification counts only when begbal and endbal are both
                        // unchanged, so a record that moves a balance is left out even if it also
                        // edits other fields.
                        bool checkForChanges = false;
                        // Now check to see if we should create a row for the mod.
                        // Note that changes to the balances will be disregarded
                        // when creating the 'Mod' rows.
                        if (dataRow.BeforeAction["endbal"] == dataRow.AfterAction["endbal"] &&
                            dataRow.BeforeAction["begbal"] == dataRow.AfterAction["begbal"])
                        {
                            checkForChanges = true;
                        }

                        // For example, a client record whose only change is its status is added to
                        // mods, while one that also moves endbal is not.
                        if (checkForChanges == true)
                            this.CreateGridData_Clients(activityConnection, ref mods, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID);
                    }
                    else
                        this.CreateGridData_Clients(activityConnection, ref voidsDeletes, dataRow.BeforeAction, dataRow.Modified, dataRow.AuditID);
                }
            } // using activityConnection

            // Same show-or-hide rule as the other loaders.
            if (this.OnlyShowActivityTablesWithRecords == false || (this.OnlyShowActivityTablesWithRecords == true && (inserts.Count > 0 || mods.Count > 0 || voidsDeletes.Count > 0)))
            {
                // if Masterbuilder Light, pass in alternate grid format string
                if (GateKeeper.GetProductEdition() == ProductEdition.MasterBuilderLight)
                {
                    // Same edition-based rewording of the State and Zip headings as in the job
                    // loader, applied to a local copy of the format string.
                    gridFormatStringBase = gridFormatStringBase.Replace("State", "Province");
                    gridFormatStringBase = gridFormatStringBase.Replace("Zip", "Postal Code");
                }

                // The section uses the possibly reworded format string.
                UserActivityTable uat = this.InitializeNewActivityTable(dataTable, drillTable, headerText,
                    sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                this.CreateActivitySectionControlAndLoadData(uat, inserts, mods, voidsDeletes);
            }
        }

        /// <summary>
        /// Load the activity for client contacts.
        /// </summary>
        private void LoadRecords_Clients_Contacts(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            // Client contacts repeat the job contact logic with ContactsOwner.Client.
            List<AuditRecord> gridData = new List<AuditRecord>();
            List<string> inserts = new List<string>();
            List<string> mods = new List<string>();
            List<string> voidsDeletes = new List<string>();

            // All audit records of the client contact table for the user and range.
            gridData.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, this.cmbUser.Text, this.StartDate_UTC, this.EndDate_UTC));

            // Shared connection for the CreateGridData_Contacts calls.
            using (NorveTor.SQL.Connection activityConnection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (AuditRecord dataRow in gridData)
                {
                    // ContactsOwner.Client is passed for inserts, edits and deletes.
                    if (dataRow.Action == "Insert")
                        this.CreateGridData_Contacts(activityConnection, ref inserts, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID, ContactsOwner.Client);
                    else if (dataRow.Action == "Modify")
                    {
                        // Only a record whose linnum changed is checked further. Otherwise any
                        // modification is listed.
                        if (dataRow.BeforeAction["linnum"] != dataRow.AfterAction["linnum"])
                        {
                            // See if something has changed other than the line number.
                            // If so, we want to consider it as a true modification.  If not, skip the modified row.
                            var changeIsTrulyOtherThanLineAndDecoyNumbers = false;
                            // Looks for a difference in any field other than linnum and linref,
                            // stopping at the first one found.
                            foreach (string key in dataRow.BeforeAction.Keys)
                            {
                                if (dataRow.BeforeAction[key] != dataRow.AfterAction[key] && key != "linnum" && key != "linref")
                                {
                                    changeIsTrulyOtherThanLineAndDecoyNumbers = true;
                                    break;
                                }
                            }

                            // Only line fields changed, so the record adds no row.
                            if (changeIsTrulyOtherThanLineAndDecoyNumbers == false)
                                continue;   // this mod was nothing more than a change for the line number (after an intervening contact was deleted)
                        }

                        // Reached when linnum was unchanged or when a field beyond the line fields
                        // changed.
                        this.CreateGridData_Contacts(activityConnection, ref mods, dataRow.AfterAction, dataRow.Modified, dataRow.AuditID, ContactsOwner.Client);
                    }
                    else
                        this.CreateGridData_Contacts(activityConnection, ref voidsDeletes, dataRow.BeforeAction, dataRow.Modified, dataRow.AuditID, ContactsOwner.Client);
                }
            }// using activityConnection

            // Same show-or-hide rule as every other table loader, applied to the client contact
            // lists.
            if (this.OnlyShowActivityTablesWithRecords == false || (this.OnlyShowActivityTablesWithRecords == true && (inserts.Count > 0 || mods.Count > 0 || voidsDeletes.Count > 0)))
            {
                UserActivityTable uat = this.InitializeNewActivityTable(dataTable, drillTable, headerText,
                    sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                this.CreateActivitySectionControlAndLoadData(uat, inserts, mods, voidsDeletes);
            }
        }
    }
}
