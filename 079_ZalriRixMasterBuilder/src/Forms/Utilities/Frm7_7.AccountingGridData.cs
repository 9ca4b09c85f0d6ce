/*
 * Turns audit history records into tab-separated text rows for the user activity report grids. The
 * two inventory loaders fetch the audit records for one table, filtered by the user chosen in
 * cmbUser and by the UTC start and end dates. They then open a single connection and pass each
 * record to a row builder, which appends to an inserts, modifications or voids/deletes list. The
 * CreateGridData methods each read fields from one snapshot dictionary and resolve codes and
 * numbers to names through lookup tables or the shared connection. Every row they add ends with
 * the change time and audit ID, and a section control is built only after all rows exist.
 */
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.InventoryManagement;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
    partial class Frm7_7 : VbxForm
    {
        #region Inventory - Form Specific

        /// <summary>
        /// Shows inventory allocation changes in three sections. Insert records go to the inserts
        /// list and Modify records are split by their status field. Records with any other Action
        /// value are skipped, so they never appear in this table's report.
        /// </summary>
        private void LoadRecords_InventoryAllocation(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            // records is filled once from the audit history query and only read afterwards. The
            // three string lists are the per-section row buffers, handed on to
            // CreateActivitySectionControlAndLoadData at the end.
            List<AuditRecord> records = new List<AuditRecord>();
            List<string> gridDataInserts = new List<string>();
            List<string> gridDataMods = new List<string>();
            List<string> gridDataVoidsDeletes = new List<string>();

            // The user filter is the current text of cmbUser, read at call time, together with the
            // form's UTC date range.
            records.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

            // One connection serves every lookup the row builders make for all records. The using
            // block disposes it once the loop ends, before any section is created.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (AuditRecord record in records)
                {
                    // Action is compared as an exact, case-sensitive string, so a value such as
                    // "insert" falls through to the Modify test and is then ignored.
                    if (record.Action == "Insert")
                    {
                        // For inserts the after snapshot holds the new row's values, so that is
                        // what the grid shows.
                        CreateGridData_InventoryAllocation(connection, ref gridDataInserts, record.AfterAction, record.Modified, record.AuditID);
                    }
                    else if (record.Action == "Modify")
                    {
                        // Both snapshots must contain a "status" key, because the Dictionary
                        // indexer throws KeyNotFoundException otherwise. The text is converted by
                        // Str_Num_Val and then cast to int.
                        int statusBeforeAction = (int)MBString.Str_Num_Val(record.BeforeAction["status"]);
                        int statusAfterAction = (int)MBString.Str_Num_Val(record.AfterAction["status"]);

                        // A change counts as a void only when status moves from below 5 to exactly
                        // 5. Example: before 2 and after 5 goes to the voids/deletes list. Before
                        // 5 and after 5, before 2 and after 3, or before 6 and after 5 all go to
                        // the modifications list.
                        if (statusBeforeAction < 5 && statusAfterAction == 5)
                        {
                            // Voided rows are built from the after snapshot, like modifications,
                            // so they carry the values as they stood once the change was saved.
                            CreateGridData_InventoryAllocation(connection, ref gridDataVoidsDeletes, record.AfterAction, record.Modified, record.AuditID);
                        }
                        else
                        {
                            CreateGridData_InventoryAllocation(connection, ref gridDataMods, record.AfterAction, record.Modified, record.AuditID);
                        }
                    }
                }
            }

            // The test reduces to "the filter is off, or at least one list has rows". Example:
            // with OnlyShowActivityTablesWithRecords true and all three counts 0, no section is
            // created for this table. With the flag false, an empty section is still created.
            if (OnlyShowActivityTablesWithRecords == false || (OnlyShowActivityTablesWithRecords == true && ((gridDataInserts.Count > 0) || (gridDataMods.Count > 0) || (gridDataVoidsDeletes.Count > 0))))
            {
                // The table object and its section are created only after the lists are full, so
                // nothing is added to the report for a table the filter suppresses.
                UserActivityTable uac = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                CreateActivitySectionControlAndLoadData(uac, gridDataInserts, gridDataMods, gridDataVoidsDeletes);
            }
        }

        /// <summary>
        /// Shows inventory location changes. Unlike the allocation loader it does not inspect
        /// status. Insert and Modify records go to their own lists, and every other Action value
        /// lands in the voids/deletes list.
        /// </summary>
        private void LoadRecords_InventoryLocations(string dataTable, string drillTable, string headerText, string sectionTitleForInserts, string sectionTitleForMods, string sectionTitleForVoidsDeletes, string gridFormatStringBase)
        {
            List<AuditRecord> records = new List<AuditRecord>();
            List<string> gridDataInserts = new List<string>();
            List<string> gridDataMods = new List<string>();
            List<string> gridDataVoidsDeletes = new List<string>();

            records.AddRange(RecordHistory.GetRecordHistoryForActivityReport(dataTable, cmbUser.Text, StartDate_UTC, EndDate_UTC));

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                foreach (AuditRecord record in records)
                {
                    if (record.Action == "Insert")
                    {
                        CreateGridData_InventoryLocations(connection, ref gridDataInserts, record.AfterAction, record.Modified, record.AuditID);
                    }
                    else if (record.Action == "Modify")
                    {
                        // Every Modify record goes to the modifications list, whatever its status
                        // values are.
                        CreateGridData_InventoryLocations(connection, ref gridDataMods, record.AfterAction, record.Modified, record.AuditID);
                    }
                    else  // here only to make the code a bit clearer
                    {
                        // These rows are built from BeforeAction, so the row shows the location's
                        // values as they were before the action was applied.
                        CreateGridData_InventoryLocations(connection, ref gridDataVoidsDeletes, record.BeforeAction, record.Modified, record.AuditID);
                    }
                }

            }

            // Same rule as in the allocation loader: a section appears unless the filter is on and
            // all three lists are empty.
            if (OnlyShowActivityTablesWithRecords == false || (OnlyShowActivityTablesWithRecords == true && ((gridDataInserts.Count > 0) || (gridDataMods.Count > 0) || (gridDataVoidsDeletes.Count > 0))))
            {
                UserActivityTable uac = InitializeNewActivityTable(dataTable, drillTable, headerText, sectionTitleForInserts, sectionTitleForMods, sectionTitleForVoidsDeletes, gridFormatStringBase);
                CreateActivitySectionControlAndLoadData(uac, gridDataInserts, gridDataMods, gridDataVoidsDeletes);
            }
        }

        /// <summary>
        /// Inventory audit adjustments are read from the lgrtrn history rather than from an
        /// inventory table. The extra SQL fragment limits the history to rows whose srcnum is 24.
        /// Building the section is left to CreateActivitySectionForGenericTransactions.
        /// </summary>
        private void LoadRecords_InventoryAuditAdjustment(string headerText)
        {
            CreateActivitySectionForGenericTransactions(RecordHistory.GetRecordHistoryForActivityReport("lgrtrn", cmbUser.Text, StartDate_UTC, EndDate_UTC, " AND [srcnum] = 24"), headerText, false);
        }

        #endregion

        #region Accounting

        /// <summary>
        /// Builds one ledger transaction row. The amount is not taken from the snapshot:
        /// GetDataForTransaction looks it up by recnum over the shared connection and returns it in
        /// src_amount. includePayeeColumn only decides whether payee1 is the third column, so rows
        /// built with it have nine columns and rows built without it have eight.
        /// </summary>
        private void CreateGridData_GenericTransactions(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID, bool includePayeeColumn)
        {
            decimal src_amount;

            GetDataForTransaction(connection, recordAction["recnum"], out src_amount);

            // Both branches must keep the same column order apart from payee1. The order of
            // concatenation is the only thing that fixes each value's column, so inserting or
            // moving a field shifts every later column.
            if (includePayeeColumn)
            {
                // The period description comes from postyr and actprd, both cast to int before
                // GetAccountingPeriodDescription is called. The decimal amount is turned to text
                // with ToString before FormatDecimalValue formats it.
                gridData.Add(recordAction["recnum"] + "\t" +
                             recordAction["trnnum"] + "\t" +
                             recordAction["payee1"] + "\t" +
                             MBDate.FormatDate(recordAction["trndte"]) + "\t" +
                             recordAction["dscrpt"] + "\t" +
                             FormatDecimalValue(src_amount.ToString(), false, 2) + "\t" +
                             GetAccountingPeriodDescription(connection, (int)MBString.Str_Num_Val(recordAction["postyr"]), (int)MBString.Str_Num_Val(recordAction["actprd"])) + "\t" +
                             recordModified.ToString() + "\t" +
                             recordAuditID.ToString() + "\r");
            }
            else  // without the PAYEE column
            {
                // Same row as above minus payee1, so each later field sits one column further
                // left.
                gridData.Add(recordAction["recnum"] + "\t" +
                             recordAction["trnnum"] + "\t" +
                             MBDate.FormatDate(recordAction["trndte"]) + "\t" +
                             recordAction["dscrpt"] + "\t" +
                             FormatDecimalValue(src_amount.ToString(), false, 2) + "\t" +
                             GetAccountingPeriodDescription(connection, (int)MBString.Str_Num_Val(recordAction["postyr"]), (int)MBString.Str_Num_Val(recordAction["actprd"])) + "\t" +
                             recordModified.ToString() + "\t" +
                             recordAuditID.ToString() + "\r");
            }
        }

        /// <summary>
        /// Builds one payment row. GetDataForCheck supplies three values the snapshot lacks, all
        /// looked up by recnum: a transaction ID, a bank number and the amount as a string.
        /// </summary>
        private void CreateGridData_GenericPayments(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            decimal transactionID;
            string bankNumber;
            string debitsCredits;

            // bankNumber and debitsCredits are strings and enter the row as returned; only
            // debitsCredits goes through FormatDecimalValue, with no decimal conversion here.
            GetDataForCheck(connection, recordAction["recnum"], out transactionID, out bankNumber, out debitsCredits);

            // Column order: recnum, transaction ID, bank number, trnnum, date, payee1,
            // description, amount, period, change time, audit ID. That makes eleven columns.
            gridData.Add(recordAction["recnum"] + "\t" +
                         transactionID.ToString() + "\t" +
                         bankNumber + "\t" +
                         recordAction["trnnum"] + "\t" +
                         MBDate.FormatDate(recordAction["trndte"]) + "\t" +
                         recordAction["payee1"] + "\t" +
                         recordAction["dscrpt"] + "\t" +
                         FormatDecimalValue(debitsCredits, false, 2) + "\t" +
                         GetAccountingPeriodDescription(connection, (int)MBString.Str_Num_Val(recordAction["postyr"]), (int)MBString.Str_Num_Val(recordAction["actprd"])) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Builds a deposit row from GetDataForDeposit in the same way as a payment row, but
        /// without payee1, giving ten columns.
        /// </summary>
        private void CreateGridData_GenericDeposits(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            decimal transactionID;
            string bankNumber;
            string debitsCredits;

            GetDataForDeposit(connection, recordAction["recnum"], out transactionID, out bankNumber, out debitsCredits);

            gridData.Add(recordAction["recnum"] + "\t" +
                         transactionID.ToString() + "\t" +
                         bankNumber + "\t" +
                         recordAction["trnnum"] + "\t" +
                         MBDate.FormatDate(recordAction["trndte"]) + "\t" +
                         recordAction["dscrpt"] + "\t" +
                         FormatDecimalValue(debitsCredits, false, 2) + "\t" +
                         GetAccountingPeriodDescription(connection, (int)MBString.Str_Num_Val(recordAction["postyr"]), (int)MBString.Str_Num_Val(recordAction["actprd"])) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Identical to CreateGridData_GenericDeposits except that payee1 follows the date, so its
        /// eleven columns line up with the payment rows.
        /// </summary>
        private void CreateGridData_GenericDeposits_WithClientName(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            decimal transactionID;
            string bankNumber;
            string debitsCredits;

            GetDataForDeposit(connection, recordAction["recnum"], out transactionID, out bankNumber, out debitsCredits);

            gridData.Add(recordAction["recnum"] + "\t" +
                         transactionID.ToString() + "\t" +
                         bankNumber + "\t" +
                         recordAction["trnnum"] + "\t" +
                         MBDate.FormatDate(recordAction["trndte"]) + "\t" +
                         recordAction["payee1"] + "\t" +
                         recordAction["dscrpt"] + "\t" +
                         FormatDecimalValue(debitsCredits, false, 2) + "\t" +
                         GetAccountingPeriodDescription(connection, (int)MBString.Str_Num_Val(recordAction["postyr"]), (int)MBString.Str_Num_Val(recordAction["actprd"])) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Builds a recurring transaction row. The amount comes from GetDataForRecurringTransaction
        /// by recnum. The date follows the amount instead of preceding it, and prddys is copied as
        /// raw text with no formatting.
        /// </summary>
        private void CreateGridData_RecurringTransactions(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            decimal src_amount;

            GetDataForRecurringTransaction(connection, recordAction["recnum"], out src_amount);

            gridData.Add(recordAction["recnum"] + "\t" +
                         recordAction["trnnum"] + "\t" +
                         recordAction["payee1"] + "\t" +
                         recordAction["dscrpt"] + "\t" +
                         FormatDecimalValue(src_amount.ToString(), false, 2) + "\t" +
                         MBDate.FormatDate(recordAction["trndte"]) + "\t" +
                         recordAction["prddys"] + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Turns three stored codes into text through AccountTypes, DebitCreditTypes and
        /// SubsidiaryTypes. Each is indexed by the code converted with Str_Num_Val and cast to int.
        /// Example: an acttyp of "3" reads entry 3 of AccountTypes. Only the text, not the code,
        /// appears in the row.
        /// </summary>
        private void CreateGridData_LedgerAccounts(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            // These lookups run before gridData.Add, so any failure in them leaves gridData
            // untouched.
            string acttyp = AccountTypes[(int)MBString.Str_Num_Val(recordAction["acttyp"])];
            string dbtcrd = DebitCreditTypes[(int)MBString.Str_Num_Val(recordAction["dbtcrd"])];
            string subact = SubsidiaryTypes[(int)MBString.Str_Num_Val(recordAction["subact"])];

            gridData.Add(recordAction["recnum"] + "\t" +
                         recordAction["lngnme"] + "\t" +
                         acttyp + "\t" +
                         dbtcrd + "\t" +
                         subact + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Builds a receivable invoice row. The job number appears both raw and as the name from
        /// GetJobName, and invttl is formatted from its stored string. The period field read here
        /// is actper, not actprd as in the transaction rows.
        /// </summary>
        private void CreateGridData_ReceivableInvoices(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            gridData.Add(recordAction["recnum"] + "\t" +
                         recordAction["invnum"] + "\t" +
                         recordAction["jobnum"] + "\t" +
                         GetJobName(connection, MBString.Str_Num_Val(recordAction["jobnum"])) + "\t" +
                         recordAction["dscrpt"] + "\t" +
                         MBDate.FormatDate(recordAction["invdte"]) + "\t" +
                         FormatDecimalValue(recordAction["invttl"], false, 2) + "\t" +
                         GetAccountingPeriodDescription(connection, (int)MBString.Str_Num_Val(recordAction["postyr"]), (int)MBString.Str_Num_Val(recordAction["actper"])) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Payable invoice rows add the vendor number and name ahead of the job columns. Each name
        /// is a separate call on the shared connection, so one row makes two name lookups plus the
        /// period lookup.
        /// </summary>
        private void CreateGridData_PayableInvoices(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            gridData.Add(recordAction["recnum"] + "\t" +
                         recordAction["invnum"] + "\t" +
                         recordAction["vndnum"] + "\t" +
                         GetVendorName(connection, MBString.Str_Num_Val(recordAction["vndnum"])) + "\t" +
                         recordAction["jobnum"] + "\t" +
                         GetJobName(connection, MBString.Str_Num_Val(recordAction["jobnum"])) + "\t" +
                         recordAction["dscrpt"] + "\t" +
                         MBDate.FormatDate(recordAction["invdte"]) + "\t" +
                         FormatDecimalValue(recordAction["invttl"], false, 2) + "\t" +
                         GetAccountingPeriodDescription(connection, (int)MBString.Str_Num_Val(recordAction["postyr"]), (int)MBString.Str_Num_Val(recordAction["actper"])) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Builds a credit card receipt row from the same data as a generic transaction row but in
        /// a different order. Payee and description come first, then date, transaction number,
        /// amount and period.
        /// </summary>
        private void CreateGridData_CreditCard_Receipts(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            decimal src_amount;

            GetDataForTransaction(connection, recordAction["recnum"], out src_amount);

            gridData.Add(recordAction["recnum"] + "\t" +
                         recordAction["payee1"] + "\t" +
                         recordAction["dscrpt"] + "\t" +
                         MBDate.FormatDate(recordAction["trndte"]) + "\t" +
                         recordAction["trnnum"] + "\t" +
                         FormatDecimalValue(src_amount.ToString(), false, 2) + "\t" +
                         GetAccountingPeriodDescription(connection, (int)MBString.Str_Num_Val(recordAction["postyr"]), (int)MBString.Str_Num_Val(recordAction["actprd"])) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Builds a recurring credit card charge row. The issuer's short name is read from lgract,
        /// passing the record's issuer value with "recnum" as the key field. The card's short name
        /// comes from lgrsub through a two-part key.
        /// </summary>
        private void CreateGridData_CreditCard_RecurringCharges(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            string issuer = MiddleMan.GetField(connection, "lgract", "shtnme", recordAction["issuer"], "recnum");

            // Both entries go into the key, so the lgrsub lookup matches crdcrd together with the
            // issuer rather than crdcrd alone.
            Dictionary<string, string> subsidiary_key = new Dictionary<string, string>();
            subsidiary_key.Add("recnum", recordAction["crdcrd"]);
            subsidiary_key.Add("ctract", recordAction["issuer"]);
            string subsidiary = MiddleMan.GetField(connection, "lgrsub", "shtnme", subsidiary_key);

            // The amount here comes from the snapshot's amount field, not from a separate query,
            // and nxtdte is the only date column.
            gridData.Add(recordAction["recnum"] + "\t" +
                        issuer + "\t" +
                        recordAction["crdcrd"] + "\t" +
                        subsidiary + "\t" +
                        recordAction["payee1"] + "\t" +
                        recordAction["dscrpt"] + "\t" +
                        FormatDecimalValue(recordAction["amount"], false, 2) + "\t" +
                        MBDate.FormatDate(recordAction["nxtdte"]) + "\t" +
                        recordAction["prddys"] + "\t" +
                        recordModified.ToString() + "\t" +
                        recordAuditID.ToString() + "\r");
        }

        #endregion

        #region Time and Material

        /// <summary>
        /// Builds a job row in which jobtyp appears twice, as the raw code and as its JobTypes
        /// text. The address fields follow, then the client number and the client name from
        /// GetClientName.
        /// </summary>
        private void CreateGridData_Jobs(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            string jobType = JobTypes[(int)MBString.Str_Num_Val(recordAction["jobtyp"])];

            gridData.Add(recordAction["recnum"] + "\t" +
                         recordAction["jobnme"] + "\t" +
                         recordAction["jobtyp"] + "\t" +
                         jobType + "\t" +
                         recordAction["addrs1"] + "\t" +
                         recordAction["addrs2"] + "\t" +
                         recordAction["ctynme"] + "\t" +
                         recordAction["state_"] + "\t" +
                         recordAction["zipcde"] + "\t" +
                         recordAction["clnnum"] + "\t" +
                         GetClientName(connection, MBString.Str_Num_Val(recordAction["clnnum"])) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// In bid item records recnum is the job number, which is why it is passed to GetJobName.
        /// bidqty is formatted with 4 where ovrhed and profit use 2. itmtyp appears only as its
        /// BidItemTypes text.
        /// </summary>
        private void CreateGridData_Jobs_BidItems(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            gridData.Add(recordAction["recnum"] + "\t" +
                         GetJobName(connection, MBString.Str_Num_Val(recordAction["recnum"])) + "\t" +
                         recordAction["itmnum"] + "\t" +
                         recordAction["itmnme"] + "\t" +
                         recordAction["untdsc"] + "\t" +
                         FormatDecimalValue(recordAction["bidqty"], true, 4) + "\t" +
                         BidItemTypes[(int)MBString.Str_Num_Val(recordAction["itmtyp"])] + "\t" +
                         FormatDecimalValue(recordAction["ovrhed"], true, 2) + "\t" +
                         FormatDecimalValue(recordAction["profit"], true, 2) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Phase rows follow the same pattern: recnum names the job, and bllamt, retain and untqty
        /// are all formatted with true and 2.
        /// </summary>
        private void CreateGridData_Jobs_Phases(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            gridData.Add(recordAction["recnum"] + "\t" +
                         GetJobName(connection, MBString.Str_Num_Val(recordAction["recnum"])) + "\t" +
                         recordAction["phsnum"] + "\t" +
                         recordAction["phsnme"] + "\t" +
                         FormatDecimalValue(recordAction["bllamt"], true, 2) + "\t" +
                         FormatDecimalValue(recordAction["retain"], true, 2) + "\t" +
                         recordAction["untdsc"] + "\t" +
                         FormatDecimalValue(recordAction["untqty"], true, 2) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Resolves recnum to an owner name according to ownerType. Job and Client are checked
        /// explicitly, and every other ContactsOwner value is treated as a vendor. A new enum
        /// member would therefore look up a vendor name.
        /// </summary>
        private void CreateGridData_Contacts(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID, ContactsOwner ownerType)
        {
            string owner;

            if (ownerType == ContactsOwner.Job)
            {
                owner = GetJobName(connection, MBString.Str_Num_Val(recordAction["recnum"]));
            }
            else if (ownerType == ContactsOwner.Client)
            {
                owner = GetClientName(connection, MBString.Str_Num_Val(recordAction["recnum"]));
            }
            else
            {
                owner = GetVendorName(connection, MBString.Str_Num_Val(recordAction["recnum"]));
            }

            // The owner name is the only column that depends on ownerType; the contact fields that
            // follow are copied as stored.
            gridData.Add(recordAction["recnum"] + "\t" +
                         owner + "\t" +
                         recordAction["cntnme"] + "\t" +
                         recordAction["jobttl"] + "\t" +
                         recordAction["phnnum"] + "\t" +
                         recordAction["e_mail"] + "\t" +
                         recordAction["cllphn"] + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Builds a client row in which clntyp and status each appear as the raw code followed by
        /// its text from ClientTypes or ClientStatuses. The address fields follow.
        /// </summary>
        private void CreateGridData_Clients(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            string clientType = ClientTypes[(int)MBString.Str_Num_Val(recordAction["clntyp"])];
            string clientStatus = ClientStatuses[(int)MBString.Str_Num_Val(recordAction["status"])];

            gridData.Add(recordAction["recnum"] + "\t" +
                         recordAction["clnnme"] + "\t" +
                         recordAction["clntyp"] + "\t" +
                         clientType + "\t" +
                         recordAction["status"] + "\t" +
                         clientStatus + "\t" +
                         recordAction["addrs1"] + "\t" +
                         recordAction["addrs2"] + "\t" +
                         recordAction["ctynme"] + "\t" +
                         recordAction["state_"] + "\t" +
                         recordAction["zipcde"] + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Setup rows hold only the job number in recnum and its name, plus the two trailing
        /// columns every row has.
        /// </summary>
        private void CreateGridData_TimeAndMaterials_Setup(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            gridData.Add(recordAction["recnum"] + "\t" +
                         GetJobName(connection, MBString.Str_Num_Val(recordAction["recnum"])) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Builds a wage rate row. recnum selects the category text from WageRateDescriptions with
        /// TryGetValue, so an unknown number does not throw. In that case wageRateCategory is left
        /// null and the concatenation writes an empty column. The three rates are each formatted
        /// with true and 2.
        /// </summary>
        private void CreateGridData_TimeAndMaterials_WageRates(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            string wageRateCategory;
            WageRateDescriptions.TryGetValue((int)MBString.Str_Num_Val(recordAction["recnum"]), out wageRateCategory);

            gridData.Add(recordAction["recnum"] + "\t" +
                         wageRateCategory + "\t" +
                         recordAction["empnum"] + "\t" +
                         GetEmployeeName(connection, MBString.Str_Num_Val(recordAction["empnum"])) + "\t" +
                         recordAction["cstcde"] + "\t" +
                         GetCostCodeName(connection, MBString.Str_Num_Val(recordAction["cstcde"])) + "\t" +
                         FormatDecimalValue(recordAction["rate01"], true, 2) + "\t" +
                         FormatDecimalValue(recordAction["rate02"], true, 2) + "\t" +
                         FormatDecimalValue(recordAction["rate03"], true, 2) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Equipment rate rows index EquipmentRateTableDescriptions by recnum and EquipmentTypes by
        /// eqptyp with plain indexer reads, not the TryGetValue used for wage rates. The equipment
        /// name comes from GetEquipmentName by eqpnum.
        /// </summary>
        private void CreateGridData_TimeAndMaterials_EquipmentRates(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            string equipmentRateTable = EquipmentRateTableDescriptions[(int)MBString.Str_Num_Val(recordAction["recnum"])];
            string equipmentType = EquipmentTypes[(int)MBString.Str_Num_Val(recordAction["eqptyp"])];

            gridData.Add(recordAction["recnum"] + "\t" +
                         equipmentRateTable + "\t" +
                         recordAction["eqptyp"] + "\t" +
                         equipmentType + "\t" +
                         recordAction["eqpnum"] + "\t" +
                         GetEquipmentName(connection, MBString.Str_Num_Val(recordAction["eqpnum"])) + "\t" +
                         FormatDecimalValue(recordAction["oprrte"], true, 2) + "\t" +
                         FormatDecimalValue(recordAction["stdrte"], true, 2) + "\t" +
                         FormatDecimalValue(recordAction["idlrte"], true, 2) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        #endregion

        #region Vendors

        /// <summary>
        /// Vendor rows mirror job rows: the name, then vndtyp as the raw code and its VendorTypes
        /// text, then the address fields.
        /// </summary>
        private void CreateGridData_Vendors(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            string vendorType = VendorTypes[(int)MBString.Str_Num_Val(recordAction["vndtyp"])];

            gridData.Add(recordAction["recnum"] + "\t" +
                         recordAction["vndnme"] + "\t" +
                         recordAction["vndtyp"] + "\t" +
                         vendorType + "\t" +
                         recordAction["addrs1"] + "\t" +
                         recordAction["addrs2"] + "\t" +
                         recordAction["ctynme"] + "\t" +
                         recordAction["state_"] + "\t" +
                         recordAction["zipcde"] + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// recnum identifies the vendor here. expdte is run through MBDate.FormatDate, but dtercv,
        /// cntwrn and stppay are copied exactly as stored. The certificate's job is shown both by
        /// number and by name.
        /// </summary>
        private void CreateGridData_Vendors_Certificates(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            gridData.Add(recordAction["recnum"] + "\t" +
                         GetVendorName(connection, MBString.Str_Num_Val(recordAction["recnum"])) + "\t" +
                         recordAction["dscrpt"] + "\t" +
                         recordAction["dtercv"] + "\t" +
                         MBDate.FormatDate(recordAction["expdte"]) + "\t" +
                         recordAction["cntwrn"] + "\t" +
                         recordAction["stppay"] + "\t" +
                         recordAction["jobnum"] + "\t" +
                         GetJobName(connection, MBString.Str_Num_Val(recordAction["jobnum"])) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Remit rows pair the vendor name, looked up from recnum, with the remit name, both
        /// address lines, city and zip, all copied without formatting.
        /// </summary>
        private void CreateGridData_VendorRemit(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            gridData.Add(recordAction["recnum"] + "\t" +
                         GetVendorName(connection, MBString.Str_Num_Val(recordAction["recnum"])) + "\t" +
                         recordAction["rmtnme"] + "\t" +
                         recordAction["rmtad1"] + "\t" +
                         recordAction["rmtad2"] + "\t" +
                         recordAction["rmtcty"] + "\t" +
                         recordAction["rmtzip"] + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        #endregion

        #region Payroll

        /// <summary>
        /// The status text table arrives as the employeeStatuses parameter, so the caller decides
        /// which mapping applies. The status code must be a key in it, because the Dictionary
        /// indexer throws KeyNotFoundException otherwise. Only the text is shown, not the code.
        /// </summary>
        private void CreateGridData_Employees(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID, Dictionary<int, string> employeeStatuses)
        {
            string employeeStatus = employeeStatuses[(int)MBString.Str_Num_Val(recordAction["status"])];

            gridData.Add(recordAction["recnum"] + "\t" +
                         recordAction["fulfst"] + "\t" +
                         employeeStatus + "\t" +
                         recordAction["ctynme"] + "\t" +
                         recordAction["state_"] + "\t" +
                         recordAction["zipcde"] + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");

        }

        /// <summary>
        /// Calculation rows name the employee from recnum and the calculation from clcnum. dedrte
        /// is formatted with 4 and dedmax with 2, both with false.
        /// </summary>
        private void CreateGridData_Employees_Calculations(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            gridData.Add(recordAction["recnum"] + "\t" +
                         GetEmployeeName(connection, MBString.Str_Num_Val(recordAction["recnum"])) + "\t" +
                         recordAction["clcnum"] + "\t" +
                         GetPayrollCalculationName(connection, MBString.Str_Num_Val(recordAction["clcnum"])) + "\t" +
                         FormatDecimalValue(recordAction["dedrte"], false, 4) + "\t" +
                         FormatDecimalValue(recordAction["dedmax"], false, 2) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// License rows start with empnum instead of recnum, so their first column is the employee
        /// number. typnum appears both as the code and as its LicenseTypes text.
        /// </summary>
        private void CreateGridData_Employees_Licenses(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            string licenseType = LicenseTypes[(int)MBString.Str_Num_Val(recordAction["typnum"])];

            gridData.Add(recordAction["empnum"] + "\t" +
                         GetEmployeeName(connection, MBString.Str_Num_Val(recordAction["empnum"])) + "\t" +
                         recordAction["typnum"] + "\t" +
                         licenseType + "\t" +
                         recordAction["licnum"] + "\t" +
                         MBDate.FormatDate(recordAction["expdte"]) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");

        }

        /// <summary>
        /// Recurring payable rows show the vendor number and name and the next date formatted by
        /// MBDate. rectim and duetrm are raw text, and invttl is formatted with false and 2.
        /// </summary>
        private void CreateGridData_RecurringPayables(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            gridData.Add(recordAction["recnum"] + "\t" +
                         recordAction["vndnum"] + "\t" +
                         GetVendorName(connection, MBString.Str_Num_Val(recordAction["vndnum"])) + "\t" +
                         recordAction["dscrpt"] + "\t" +
                         MBDate.FormatDate(recordAction["nxtdte"]) + "\t" +
                         recordAction["rectim"] + "\t" +
                         recordAction["duetrm"] + "\t" +
                         FormatDecimalValue(recordAction["invttl"], false, 2) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        /// <summary>
        /// Same layout as recurring payables, with the job number and the name from GetJobName in
        /// place of the vendor.
        /// </summary>
        private void CreateGridData_RecurringReceivables(Connection connection, ref List<string> gridData, Dictionary<string, string> recordAction, DateTime recordModified, long recordAuditID)
        {
            gridData.Add(recordAction["recnum"] + "\t" +
                         recordAction["jobnum"] + "\t" +
                         GetJobName(connection, MBString.Str_Num_Val(recordAction["jobnum"])) + "\t" +
                         recordAction["dscrpt"] + "\t" + 
                         MBDate.FormatDate(recordAction["nxtdte"]) + "\t" +
                         recordAction["rectim"] + "\t" +
                         recordAction["duetrm"] + "\t" +
                         FormatDecimalValue(recordAction["invttl"], false, 2) + "\t" +
                         recordModified.ToString() + "\t" +
                         recordAuditID.ToString() + "\r");
        }

        #endregion

    }
}
