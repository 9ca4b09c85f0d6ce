/*
 * Cuts a company's books at a fiscal year, either in an archive copy that CreateArchive restores
 * from a backup or in the working company itself. RemoveFutureYearsFromArchive trims the copy so
 * it ends at the archived year, and RemoveArchiveYearFromBooks trims the working company so it
 * starts after that year. Both drivers call the same helpers, whose isArchiveCompany flag picks
 * which side of the year is kept and whether year-end results go to ending or to opening fields.
 * Every helper works through MiddleMan inside the one Transaction it is given, and balances are
 * recomputed from the year's ledger lines and payments before the deletions that remove those
 * rows, so call order inside the drivers matters. Progress is shared through an optional
 * ProgressBar or ProgressIndicator: helpers read the current percent, add their allotted points
 * and write it back.
 */
using System;
using System.Collections.Generic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using NorveTor.SQL;
using NorveTor.Database;
using System.IO;
using Sage.Diagnostics;

namespace ZalriRix.BusinessLogic
{
    /// <summary>
    /// provides methods used to process company archives
    /// </summary>
    public static class ArchiveProcessor
    {
        #region Create Archive Methods
        /// <summary>
        /// Creates the archive file from the current company's backup file.
        /// </summary>
        /// <param name="companyBackupFile">The backup file of the company that is having an archive created.</param>
        /// <param name="archiveName">The name of the archive.</param>
        /// <param name="includeAttachments">Include attachments in the archive.</param>
        /// <param name="failureMessage">Outputs the error message if there is a failure.</param>
        /// <returns>True if successful. False if not.</returns>
        public static bool CreateArchive(string companyBackupFile, string archiveName, bool includeAttachments, out string failureMessage)
        {
            // The restore reports problems through this list, and the result is judged only by
            // whether the list is empty after the call.
            List<string> l_RestoreFailures = new List<string>();
            // The server comes from the shared DatabaseConnection, so the restore targets whatever
            // server that connection currently points at.
            Server server = DatabaseConnection.Server;
            // The backup is restored under archiveName. includeAttachments is passed through as
            // given, and the fourth argument is always false here.
            server.RestoreDataAndAttachments(archiveName, companyBackupFile, includeAttachments, false, l_RestoreFailures);

            if (l_RestoreFailures.Count > 0)
            {
                // Only the first collected message is returned. Any further entries in the list
                // are dropped.
                failureMessage = l_RestoreFailures[0];
                return false;
            }
            else
            {
                // An empty list means success, and the out parameter still gets a value because C#
                // requires every out parameter to be assigned on each return path.
                failureMessage = String.Empty;
                return true;
            }
        }
        #endregion

        #region Update AR Customer/AP Vendor/Payroll Company Methods
        /// <summary>
        /// Updates AR Customer Balance / AP Vendor Balance / Payroll Company Tax Account Balance
        /// based on the current balance of the archive company's opening customer balance account, or opening vendor balance account,
        /// or payroll company tax account and any additional debit or credit activity still remaining in that 
        /// account with the archive options.
        /// </summary>
        /// <param name="transaction">The database transaction object.</param>
        /// <param name="tableName">The table to be updated - either actrec for customers, actpay for vendors, or reccln for payroll tax accounts.</param>
        public static void UpdateJobVendorOrClientBalances(Transaction transaction, string tableName, int fiscalYearToArchive, bool isArchiveCompany)
        {
            // Holds the record numbers that already received a recomputed balance. The
            // archive-copy pass at the end uses it to find the records that had no activity in the
            // year.
            List<decimal> recNumbersToBeUpdated = new List<decimal>();
            decimal recordNumber = 0;
            string sql = String.Empty;
            string[] fieldValues = new string[4];
            string accountWhereClause = string.Empty;

            // The table name chooses which ledger account number from LedgerProps.LgrDed the lines
            // must be posted to. Because of ToLower the match ignores case. Any other table name
            // returns at once, before anything is read or written.
            switch (tableName.ToLower())
            {
                case "actrec":
                    accountWhereClause = " and lgtnln.lgract = " + LedgerProps.LgrDed[1];
                    break;
                case "reccln":
                    accountWhereClause = " and lgtnln.lgract = " + LedgerProps.LgrDed[2];
                    break;
                case "actpay":
                    accountWhereClause = " and lgtnln.lgract = " + LedgerProps.LgrDed[6];
                    break;
                default:
                    return;
            }

            // The array is replaced on every row by ConvertToStringArray, so this allocation only
            // gives the variable a starting value.
            fieldValues = new string[4];
            string fieldNames = "lgtnln.subact,lgtnln.dbtamt,lgtnln.crdamt";
            // Selects lines of the archived year (postyr equal to fiscalYearToArchive) on the
            // chosen account whose transaction has status below 3. They are ordered by subact so
            // that all lines of one customer, vendor or client arrive together, and the grouping
            // loop below depends on that order.
            sql = "Select " + fieldNames + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.status < 3 and lgrtrn.postyr = " +
                    fiscalYearToArchive.ToString() + accountWhereClause + " order by lgtnln.subact";
            // ReadData returns every matching line at once. GetFieldData then yields one packed
            // string per row, which ConvertToStringArray unpacks.
            RowData l_RowData = MiddleMan.ReadData(transaction, sql);
            List<string> l_ParentFields = l_RowData.GetFieldData();
            int i = 0;
            while (i < l_ParentFields.Count)
            {
                // Converted rows are read from slot 1 upward in select order: [1] subact, [2]
                // dbtamt, [3] crdamt. Slot 0 is never used.
                fieldValues = MBString.ConvertToStringArray(l_ParentFields[i]);

                decimal newBalance = 0;              // new balance figure (what we're trying to figure out)
                decimal totalDebitAmount = 0;        // total debit amount ledger transactions
                decimal totalCreditAmount = 0;       // total credit amount Ledger transactions
                // subact is the record number in the chosen table, so it serves both as the group
                // key and as the recnum key for the updates below.
                decimal currentAccountNumber = MBString.Str_Num_Val(fieldValues[1]);
                recordNumber = currentAccountNumber; // current job or vendor number

                // Consumes consecutive rows that share the same subact, adding their amounts. i
                // advances inside this loop, so the outer loop resumes at the first row of the
                // next group. Example: rows (7, 100, 0), (7, 0, 40), (9, 50, 0) give group 7
                // debits 100 and credits 40, and then group 9 starts.
                while (recordNumber == currentAccountNumber)
                {
                    totalDebitAmount += MBString.Str_Num_Val(fieldValues[2]);
                    totalCreditAmount += MBString.Str_Num_Val(fieldValues[3]);

                    i++;

                    // At the end of the SQL recordset, use our dummy ending job or vendor record number to exit the LOOP
                    if (i == l_ParentFields.Count)
                    {
                        // With no rows left, -1 ends the group. i now equals the count, so the
                        // outer while also stops and the stale fieldValues is not read again.
                        recordNumber = -1;
                    }
                    else
                    {
                        fieldValues = MBString.ConvertToStringArray(l_ParentFields[i]);
                        recordNumber = MBString.Str_Num_Val(fieldValues[1]);
                    }
                }

                // The record's begbal is read by recnum equal to the group key. The new figure is
                // always begbal plus this year's activity, never the stored endbal.
                decimal currentOpeningBalance = MBString.Str_Num_Val(MiddleMan.GetField(transaction, tableName, "begbal", currentAccountNumber.ToString(), "recnum"));

                // actpay balances grow with credits, while actrec and reccln balances grow with
                // debits. Example: begbal 1000, debits 500 and credits 200 give 1300 for actrec
                // and reccln, and 1000 + 200 - 500 = 700 for actpay.
                if (tableName.ToLower() == "actpay")
                {
                    newBalance = currentOpeningBalance + totalCreditAmount - totalDebitAmount;
                }
                else
                {
                    newBalance = currentOpeningBalance + totalDebitAmount - totalCreditAmount;
                }

                // In the archive copy the year-end result goes to endbal. In the working company
                // it becomes the new begbal, which rolls the opening balance forward past the
                // archived year.
                if (isArchiveCompany)
                {
                    MiddleMan.IsUpdatedField(transaction, tableName, "endbal", newBalance.ToString(), currentAccountNumber.ToString(), "recnum");
                }
                else
                {
                    MiddleMan.IsUpdatedField(transaction, tableName, "begbal", newBalance.ToString(), currentAccountNumber.ToString(), "recnum");
                }

                // Contains keeps each record number in the list once. The list is searched
                // linearly here and again in the pass below.
                if (!recNumbersToBeUpdated.Contains(currentAccountNumber)) recNumbersToBeUpdated.Add(currentAccountNumber);

                // Lets the WinForms message loop run so the progress display repaints during long
                // loops. It also lets other queued UI events run while the transaction is still
                // open.
                System.Windows.Forms.Application.DoEvents();
            }

            // Only the archive copy needs this step. Records with no lines in the archived year
            // get their begbal copied to endbal, so every record ends up with a year-end figure.
            if (isArchiveCompany)
            {
                fieldValues = new string[3];
                // Rows come back as [1] recnum and [2] begbal. The begbal text is written to
                // endbal exactly as read, with no numeric conversion.
                fieldNames = tableName.ToLower() + ".recnum," + tableName.ToLower() + ".begbal";
                sql = "Select " + fieldNames + " from " + tableName.ToLower();
                RowData l_RowdataChild = MiddleMan.ReadData(transaction, sql);
                List<string> l_ChildFields = l_RowdataChild.GetFieldData();
                foreach (var childField in l_ChildFields)
                {
                    fieldValues = MBString.ConvertToStringArray(childField);
                    decimal recnum = MBString.Str_Num_Val(fieldValues[1]);
                    if (!recNumbersToBeUpdated.Contains(recnum))
                    {
                        MiddleMan.IsUpdatedField(transaction, tableName, "endbal", fieldValues[2], recnum.ToString(), "recnum");
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
        }
        #endregion

        #region Update Equipment Balances Method
        /// <summary>
        /// Updates the equipment balances based on the archive options.
        /// </summary>
        /// <param name="transaction">The database transaction object.</param>
        public static void UpdateEquipmentBalances(Transaction transaction, int fiscalYearToArchive, bool isArchiveCompany)
        {

            // Same role as in the customer and vendor method: it marks equipment records already
            // updated, so the closing pass can skip them.
            List<decimal> recNumbersToBeUpdated = new List<decimal>();

            decimal recordNumber = 0;
            string sql = String.Empty;

            // Three ledger accounts feed equipment balances: LgrDed[4], [5] and [7]. Each line's
            // lgract is compared with them below to choose the cap, dep or lon totals.
            string accountWhereClause = " and (lgtnln.lgract = " + LedgerProps.LgrDed[4] + " or lgtnln.lgract = " + LedgerProps.LgrDed[5] + " or lgtnln.lgract = " + LedgerProps.LgrDed[7] + ")";

            string[] fieldValues = new string[5];
            string fieldNames = "lgtnln.lgract,lgtnln.subact,lgtnln.dbtamt,lgtnln.crdamt";
            // Uses the same year, status and subact ordering as the customer and vendor query.
            // lgract is also selected, so that one pass over each subact group can split the
            // amounts across three accounts: [1] lgract, [2] subact, [3] dbtamt, [4] crdamt.
            sql = "Select " + fieldNames + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.status < 3 and lgrtrn.postyr = " +
                    fiscalYearToArchive.ToString() + accountWhereClause + " order by lgtnln.subact";
            RowData l_RowData = MiddleMan.ReadData(transaction, sql);
            List<string> l_ParentFields = l_RowData.GetFieldData();
            int i = 0;

            while (i < l_ParentFields.Count)
            {
                fieldValues = MBString.ConvertToStringArray(l_ParentFields[i]);

                decimal totalCapDebitAmount = 0;        // total cap Debit amount ledger transactions
                decimal totalCapCreditAmount = 0;       // total cap Credit amount Ledger transactions
                decimal totalDepDebitAmount = 0;        // total dep Debit amount ledger transactions
                decimal totalDepCreditAmount = 0;       // total dep Credit amount Ledger transactions
                decimal totalLonDebitAmount = 0;        // total lon Debit amount ledger transactions
                decimal totalLonCreditAmount = 0;       // total lon Credit amount Ledger transactions

                decimal newCapBalance = 0;
                decimal newDepBalance = 0;
                decimal newLonBalance = 0;

                // The group key is the equipment record number held in subact. A row whose lgract
                // matches none of the three accounts still advances i but adds nothing.
                decimal currentAccountNumber = MBString.Str_Num_Val(fieldValues[2]);
                recordNumber = currentAccountNumber;
                while (recordNumber == currentAccountNumber)
                {
                    // Str_Num_Val parses the account once per test, so a single row can be parsed
                    // up to three times. The order of the branches does not matter because the
                    // three account numbers are compared separately.
                    if (MBString.Str_Num_Val(fieldValues[1]) == LedgerProps.LgrDed[4])
                    {
                        totalCapDebitAmount += MBString.Str_Num_Val(fieldValues[3]);
                        totalCapCreditAmount += MBString.Str_Num_Val(fieldValues[4]);
                    }
                    else if (MBString.Str_Num_Val(fieldValues[1]) == LedgerProps.LgrDed[5])
                    {
                        totalDepDebitAmount += MBString.Str_Num_Val(fieldValues[3]);
                        totalDepCreditAmount += MBString.Str_Num_Val(fieldValues[4]);
                    }
                    else if (MBString.Str_Num_Val(fieldValues[1]) == LedgerProps.LgrDed[7])
                    {
                        totalLonDebitAmount += MBString.Str_Num_Val(fieldValues[3]);
                        totalLonCreditAmount += MBString.Str_Num_Val(fieldValues[4]);
                    }

                    i++;

                    // At the end of the SQL recordset, use our dummy ending job or vendor record number to exit the LOOP
                    if (i == l_ParentFields.Count)
                    {
                        recordNumber = -1;
                    }
                    else
                    {
                        fieldValues = MBString.ConvertToStringArray(l_ParentFields[i]);
                        recordNumber = MBString.Str_Num_Val(fieldValues[2]);
                    }
                }

                // GetField is asked for three columns at once. The reply is consumed in request
                // order, with each Str_Nxt_Stx call taking the text up to the next tab: begcap,
                // then begdep, then beglon.
                string equipmentBalances = MiddleMan.GetField(transaction, "eqpmnt", "begcap,begdep,beglon", currentAccountNumber.ToString(), "recnum");

                decimal currentBegCapBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref equipmentBalances, "\t"));
                decimal currentBegDepBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref equipmentBalances, "\t"));
                decimal currentBegLonBalance = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref equipmentBalances, "\t"));

                // Cap grows with debits, while dep and lon grow with credits. Example: begcap 5000
                // with debits 1000 gives 6000, and begdep 2000 with credits 300 and debits 100
                // gives 2200.
                newCapBalance = currentBegCapBalance + totalCapDebitAmount - totalCapCreditAmount;
                newDepBalance = currentBegDepBalance + totalDepCreditAmount - totalDepDebitAmount;
                newLonBalance = currentBegLonBalance + totalLonCreditAmount - totalLonDebitAmount;

                // The archive copy writes the capend, depend and lonend trio, and the working
                // company overwrites the three opening figures. Field names and values are both
                // tab-separated and must stay in the same order.
                if (isArchiveCompany)
                {
                    string fields = "capend\tdepend\tlonend";
                    string values = newCapBalance.ToString() + "\t" + newDepBalance.ToString() + "\t" + newLonBalance.ToString();
                    MiddleMan.IsUpdatedField(transaction, "eqpmnt", fields, values, currentAccountNumber.ToString(), "recnum");
                }
                else
                {
                    string fields = "begcap\tbegdep\tbeglon";
                    string values = newCapBalance.ToString() + "\t" + newDepBalance.ToString() + "\t" + newLonBalance.ToString();
                    MiddleMan.IsUpdatedField(transaction, "eqpmnt", fields, values, currentAccountNumber.ToString(), "recnum");
                }

                if (!recNumbersToBeUpdated.Contains(currentAccountNumber)) recNumbersToBeUpdated.Add(currentAccountNumber);

                Application.DoEvents();
            }

            // Equipment with no lines in the archived year copies each opening figure into its
            // matching ending field: slot 2 to capend, slot 3 to depend and slot 4 to lonend.
            if (isArchiveCompany)
            {
                fieldValues = new string[5];
                fieldNames = "recnum,begcap,begdep,beglon";
                sql = "Select " + fieldNames + " from eqpmnt";
                RowData l_RowdataChild = MiddleMan.ReadData(transaction, sql);
                List<string> l_ChildFields = l_RowdataChild.GetFieldData();
                foreach (var childField in l_ChildFields)
                {
                    fieldValues = MBString.ConvertToStringArray(childField);
                    decimal recnum = MBString.Str_Num_Val(fieldValues[1]);
                    if (!recNumbersToBeUpdated.Contains(recnum))
                    {
                        string fields = "capend\tdepend\tlonend";
                        // The values are the raw texts of begcap, begdep and beglon joined with
                        // tabs, matching the order of the three names above.
                        string values = fieldValues[2] + "\t" + fieldValues[3] + "\t" + fieldValues[4];
                        MiddleMan.IsUpdatedField(transaction, "eqpmnt", fields, values, recnum.ToString(), "recnum");
                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
        }
        #endregion

        #region Update Ledger Accounts Method
        /// <summary>
        /// Updates the ledger accounts based on the archive options.
        /// </summary>
        /// <param name="transaction">The database transaction object.</param>
        public static void UpdateLedgerAccounts(Transaction transaction, int fiscalYearToArchive, bool isArchiveCompany)
        {
            // Running total of income-type accounts (acttyp 11 and up) for the archived year. Only
            // the working-company path uses it, when it updates retained earnings.
            decimal netIncome = 0;

            string fieldNames = string.Empty;
            string fieldValues = string.Empty;

            string[] recordFields = new string[4];
            
            // Every account is visited in recnum order, with slots [1] recnum, [2] acttyp and [3]
            // endbal.
            string sql = "Select recnum,acttyp,endbal from lgract order by recnum";
            RowData l_RowData = MiddleMan.ReadData(transaction, sql);
            List<string> l_ParentFields = l_RowData.GetFieldData();
            foreach (var l_ParentField in l_ParentFields)
            {
                recordFields = MBString.ConvertToStringArray(l_ParentField);
                decimal recNum = MBString.Str_Num_Val(recordFields[1]);
                // acttyp is parsed as a decimal and truncated to int. It alone decides which of
                // the two formulas below applies.
                int accountType = (int)MBString.Str_Num_Val(recordFields[2]);
                decimal originalEndingBalance = MBString.Str_Num_Val(recordFields[3]);

                // Types below 11 carry a running balance, so the balance at period 12 of the
                // archived year is the year-end figure. In the archive copy it becomes endbal, and
                // in the working company it becomes both strbal and begbal.
                if (accountType < 11)
                {
                    decimal currentPeriodBalance = Ledger.GetAccountPeriodBalance(transaction, recNum, fiscalYearToArchive, 12);
                    if (isArchiveCompany)
                    {
                        fieldNames = "endbal";
                        fieldValues = currentPeriodBalance.ToString();
                    }
                    else
                    {
                        fieldNames = "strbal\tbegbal";
                        fieldValues = currentPeriodBalance.ToString() + "\t" + currentPeriodBalance.ToString();
                    }
                }
                else
                {
                    decimal totalIncomeOrExpense = 0;
                    // Index 1 of this array is the archived year, so row 1 of the returned matrix
                    // is read for its periods. Columns 1 through 12 are summed, and column 0 is
                    // not read.
                    int[] fiscalYears = new int[] { 0, fiscalYearToArchive };
                    decimal[,] balances = Ledger.GetPeriodBalancesForAccount(transaction, recNum, fiscalYears);  // only get periods 1-12 of the fiscal year we are arhciving to    
                    for (int i = 1; i < 13; i++)
                    {
                        totalIncomeOrExpense += balances[1, i];
                    }
                    // Types above 12 reduce netIncome, while types 11 and 12 add to it. Example: a
                    // type 11 account totalling 5000 and a type 13 account totalling 3000 leave
                    // netIncome at 2000.
                    if (accountType > 12)
                    {
                        netIncome -= totalIncomeOrExpense;
                    }
                    else
                    {
                        netIncome += totalIncomeOrExpense;
                    }
                    // In the archive copy, endbal becomes the year's total. In the working
                    // company, strbal and begbal reset to 0 and endbal keeps only what was posted
                    // after the archived year. Example: endbal 8000 with 5000 posted in the
                    // archived year leaves 3000.
                    if (isArchiveCompany)
                    {
                        fieldNames = "endbal";
                        fieldValues = totalIncomeOrExpense.ToString();
                    }
                    else
                    {
                        fieldNames = "strbal\tbegbal\tendbal";
                        fieldValues = 0.ToString() + "\t" + 0.ToString() + "\t" + (originalEndingBalance - totalIncomeOrExpense).ToString();
                    }
                }

                // Names and values are tab-joined strings whose counts match: one, two or three
                // fields depending on the branch taken. The record is found by recnum.
                MiddleMan.IsUpdatedField(transaction, "lgract", fieldNames, fieldValues, recNum.ToString(), "recnum");
                Application.DoEvents();
            }

            // The archive copy drops lgrbal rows after the archived year. The working company
            // drops rows before it; because the filter is strictly less than, the archived year's
            // own rows stay.
            if (isArchiveCompany)
            {
                sql = "Select recnum from lgrbal where postyr > " + fiscalYearToArchive.ToString();
                MiddleMan.DeleteRecords(transaction, sql);
                Application.DoEvents();
            }
            else
            {
                // This call comes after the loop because netIncome is complete only once every
                // account has been visited.
                UpdateRetainedEarnings(transaction, fiscalYearToArchive, netIncome);
                Application.DoEvents();

                // This runs after the retained-earnings update, which reads period balances of the
                // archived year; that year's rows are not matched by this filter.
                sql = "Select recnum from lgrbal where postyr < " + fiscalYearToArchive.ToString();
                MiddleMan.DeleteRecords(transaction, sql);
                Application.DoEvents();
            }
        }
        #endregion 

        #region Update SubAccounts Method
        /// <summary>
        /// Updates the subaccounts based on the archive options.
        /// </summary>
        /// <param name="transaction">The database transaction object.</param>
        /// <param name="fiscalYearToArchive">The fiscal year to archive.</param>
        /// <param name="progressBar">The progress bar to update.</param>
        /// <param name="percentResponsible">The total percent of the subaccounts for which this routine is responsible.</param>
        public static void UpdateSubAccounts(Transaction transaction, int fiscalYearToArchive, ProgressBar progressBar, ProgressIndicator progressForm, int percentResponsible, bool isArchiveCompany)
        {
            string fieldNames = string.Empty;
            string fieldValues = string.Empty;

            int currentRecordCount = 0;

            int progressPercent = 0;

            // progressPercent starts from what the caller's display already shows, on a 0–100
            // scale. If both displays were given, the form's value would win because it is read
            // last. Example: a bar at 30 of Maximum 120 gives 25.
            if (progressBar != null)
                progressPercent = progressBar.Value * 100 / progressBar.Maximum;
            if (progressForm != null)
                progressPercent = progressForm.GetProgressValue();

            string sql = "Select recnum from lgrsub";
            // The count from Dbs_Qry_Cnt only paces progress. The rows themselves are read again
            // by the ordered select below.
            int totalSubAccountRecords = MiddleMan.Dbs_Qry_Cnt(transaction, sql);
            if (totalSubAccountRecords > 0)
            {
                // One percent point is added per recordCounter rows, which spreads
                // percentResponsible points over the loop. Example: 450 rows and 9 points give a
                // step every 50 rows. With fewer rows than points the quotient is 0, so every row
                // adds a point. percentResponsible must not be 0 when rows exist, or this integer
                // division throws.
                int recordCounter = totalSubAccountRecords / percentResponsible;

                string[] recordFields = new string[4];
                string joinFields = "recnum,ctract,endbal";

                sql = "Select " + joinFields + " from lgrsub order by recnum";
                RowData l_RowData = MiddleMan.ReadData(transaction, sql);
                List<string> l_ParentFields = l_RowData.GetFieldData();
                foreach (var l_ParentField in l_ParentFields)
                {
                    // Slots are [1] recnum (the subaccount), [2] ctract (the parent ledger
                    // account) and [3] endbal.
                    recordFields = MBString.ConvertToStringArray(l_ParentField);
                    decimal recNum = MBString.Str_Num_Val(recordFields[1]);
                    decimal accountNumber = MBString.Str_Num_Val(recordFields[2]);
                    decimal originalEndingBalance = MBString.Str_Num_Val(recordFields[3]);
                    // The parent account's acttyp, read from lgract with ctract as the key,
                    // decides which formula applies. The split at 11 is the same as in
                    // UpdateLedgerAccounts.
                    int accountType = (int)MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "acttyp", accountNumber.ToString(), "recnum"));
                    if (accountType < 11)
                    {
                        // Balance of this subaccount, identified by parent accountNumber and
                        // subaccount recNum, at period 12 of the archived year.
                        decimal currentPeriodBalance = Ledger.GetSubaccountPeriodBalance(transaction, accountNumber, recNum, fiscalYearToArchive, 12);
                        if (isArchiveCompany)
                        {
                            fieldNames = "endbal";
                            fieldValues = currentPeriodBalance.ToString();
                        }
                        else
                        {
                            fieldNames = "strbal\tbegbal";
                            fieldValues = currentPeriodBalance.ToString() + "\t" + currentPeriodBalance.ToString();
                        }
                    }
                    else
                    {
                        // This is the same reversal as for ledger accounts, but no net-income
                        // total is kept, so subaccounts play no part in the retained-earnings
                        // update.
                        decimal totalIncomeOrExpense = 0;
                        int[] fiscalYears = new int[] { 0, fiscalYearToArchive };
                        decimal[,] balances = Ledger.GetPeriodBalancesForSubaccount(transaction, accountNumber, recNum, fiscalYears);  // only get periods 1-12 of the fiscal year we are arhciving to    
                        for (int i = 1; i < 13; i++)
                        {
                            totalIncomeOrExpense += balances[1, i];
                        }
                        if (isArchiveCompany)
                        {
                            fieldNames = "endbal";
                            fieldValues = totalIncomeOrExpense.ToString();
                        }
                        else
                        {
                            fieldNames = "strbal\tbegbal\tendbal";
                            // Example: endbal 1200 with 900 in the archived year leaves 300 as
                            // endbal, and strbal and begbal become 0.
                            fieldValues = 0.ToString() + "\t" + 0.ToString() + "\t" + (originalEndingBalance - totalIncomeOrExpense).ToString();
                        }
                    }

                    // lgrsub rows are keyed by the pair recnum and ctract, so both values go into
                    // the key dictionary passed to IsUpdatedField.
                    Dictionary<string, string> List = new Dictionary<string, string>();
                    List.Add("recnum", recNum.ToString());
                    List.Add("ctract", accountNumber.ToString());

                    MiddleMan.IsUpdatedField(transaction, "lgrsub", fieldNames, fieldValues, List, false);
                    currentRecordCount++;

                    // Every recordCounter rows the percent rises by one, capped at 100. The bar's
                    // value is scaled from that percent back to its own Maximum before it is set.
                    if (currentRecordCount >= recordCounter)
                    {
                        currentRecordCount = 0;
                        if (progressPercent < 100)
                            progressPercent++;
                        if (progressBar != null)
                            progressBar.Value = progressBar.Maximum * progressPercent / 100;
                        if (progressForm != null)
                            progressForm.RefreshProgress(progressPercent, string.Empty);

                    }
                    Application.DoEvents();
                }

                // subbal rows on the side being dropped are removed: later years from the archive
                // copy and earlier years from the working company. As with lgrbal, the working
                // company keeps the archived year's own rows.
                if (isArchiveCompany)
                {
                    sql = "Select recnum from subbal where postyr > " + fiscalYearToArchive.ToString();
                    MiddleMan.DeleteRecords(transaction, sql);
                }
                else
                {
                    sql = "Select recnum from subbal where postyr < " + fiscalYearToArchive.ToString();
                    MiddleMan.DeleteRecords(transaction, sql);
                }
                Application.DoEvents();
            }
            else
            {
                // With no subaccounts the whole share is added in one step, but only when the
                // result stays under 100.
                if (progressPercent < 100 - percentResponsible)
                    progressPercent += percentResponsible;
                if (progressBar != null)
                    progressBar.Value = progressBar.Maximum * progressPercent / 100;
                if (progressForm != null)
                    progressForm.RefreshProgress(progressPercent, string.Empty);
            }
        }
        #endregion

        #region Update Retained Earnings Method
        /// <summary>
        /// Updates the retained earnings based on the net income for the fiscal year to be archived.
        /// </summary>
        /// <param name="transaction">The database transaction object.</param>
        /// <param name="netIncome">The net income amount to add to the retained earnings account.</param>
        public static void UpdateRetainedEarnings(Transaction transaction, int fiscalYearToArchive, decimal netIncome)
        {
            // Update the beginning, ending, and running balances of the current year retained earnings account.
            if (MiddleMan.RecordExists(transaction, "lgract", LedgerProps.LgrDed[9].ToString(), "recnum"))
            {
                // When the account numbered LgrDed[9] exists, its period-12 balance for the
                // archived year plus netIncome becomes strbal, begbal and endbal alike. Example: a
                // balance of 10000 and netIncome 2000 give 12000 in all three.
                decimal currentRetainedEarnings = Ledger.GetAccountPeriodBalance(transaction, LedgerProps.LgrDed[9], fiscalYearToArchive, 12);
                currentRetainedEarnings += netIncome;
                string fieldValues = currentRetainedEarnings.ToString() + "\t" + currentRetainedEarnings.ToString() + "\t" + currentRetainedEarnings.ToString();
                string fieldNames = "strbal\tbegbal\tendbal";
                // The three values are identical, so the order of the names does not change the
                // result here.
                MiddleMan.IsUpdatedField(transaction, "lgract", fieldNames, fieldValues, LedgerProps.LgrDed[9].ToString(), "recnum");
            }
            else
            {
                // new fiscal year & no retained earnings account exists
                List<RecordDataInfo> fieldList = new List<RecordDataInfo>();
                // When no account with that number exists, one is created with netIncome as all
                // three balances, together with the acttyp and dbtcrd codes noted beside them.
                fieldList.Add(new RecordDataInfo("recnum", LedgerProps.LgrDed[9].ToString()));
                fieldList.Add(new RecordDataInfo("shtnme", "Retained Earnings"));
                fieldList.Add(new RecordDataInfo("lngnme", "Retained Earnings"));
                fieldList.Add(new RecordDataInfo("begbal", netIncome.ToString()));
                fieldList.Add(new RecordDataInfo("endbal", netIncome.ToString()));
                fieldList.Add(new RecordDataInfo("strbal", netIncome.ToString()));
                fieldList.Add(new RecordDataInfo("acttyp", "9" /* retained earnings */));
                fieldList.Add(new RecordDataInfo("dbtcrd", "2" /* credit */));
                string lgractRef = string.Empty;
                // The generated reference returned in lgractRef is not read afterwards.
                MiddleMan.AddNewParentRecord(transaction, "lgract", fieldList, out lgractRef);
            }

            // Update the period balances of the current year retained earnings account for all future years
            int[] fiscalYears = PeriodHelper.GetAvailableFiscalYears(transaction, false).ToArray();
            decimal[,] balances = Ledger.GetPeriodBalancesForAccount(transaction, LedgerProps.LgrDed[9], fiscalYears);      // get all fiscal years and periods
            // Starts at index 1, so the first year in the returned list is left unchanged. Each
            // later year gets netIncome added to all twelve period balances of the same account.
            // Example: period 3 at 4000 becomes 6000 when netIncome is 2000.
            for (int y = 1; y < fiscalYears.Length; y++)
            {
                for (int p = 1; p < 13; p++)
                {
                    decimal currentRetainedEarnings = Ledger.GetAccountPeriodBalance(transaction, LedgerProps.LgrDed[9], fiscalYears[y], p);
                    // Each period is read and then written separately, so a year with twelve
                    // periods costs twenty-four calls.
                    Ledger.SetPeriodBalanceForAccount(transaction, LedgerProps.LgrDed[9], fiscalYears[y],  p, currentRetainedEarnings + netIncome);
                }
            }
        }
        #endregion

        #region Remove Future Fiscal Year Methods
        #region Remove Future Payments from Invoices Methods
        /// <summary>
        /// Removes future payments from invoices.
        /// </summary>
        /// <param name="transaction">The database transaction object.</param>
        /// <param name="invoicesTableName">The invoices table name to update.</param>
        /// <param name="fiscalYearToArchive">The fiscal year to archive.</param>
        /// <param name="progressBar">The progress bar to update the value.</param>
        /// <param name="percentResponsible">The total percent of the invoices for which this routine is responsible.</param>
        public static void RemoveFuturePaymentsFromInvoices(Transaction transaction, string invoicesTableName, int fiscalYearToArchive, ProgressBar progressBar, ProgressIndicator progressForm, int percentResponsible)
        {
            string paymentsTableName = string.Empty;

            int progressPercent = 0;
            int currentRecordCount = 0;

            string fieldNames = string.Empty;
            string fieldValues = string.Empty;
            string sql = string.Empty;

            // Each invoice table is paired with the payment table whose rows carry the invoice
            // recnum. An unknown table returns before any progress change.
            switch (invoicesTableName.ToLower())
            {
                case "acrinv":
                    paymentsTableName = "acrpmt";
                    break;
                case "acpinv":
                    paymentsTableName = "acppmt";
                    break;
                case "srvinv":
                    paymentsTableName = "srvpmt";
                    break;
                default:
                    return;
            }

            // The starting percent is read only after the table check, so an unknown table leaves
            // both displays untouched.
            if (progressBar != null)
                progressPercent = progressBar.Value * 100 / progressBar.Maximum;
            if (progressForm != null)
                progressPercent = progressForm.GetProgressValue();

            string[] fields = new string[13];

            // Slots after conversion: [1] recnum, [2] amtpad, [3] invoice dsctkn, [4] ttlpad, [5]
            // invbal, [6] invnet, [7] dscavl, [8] status, [9] payment amount, [10] payment dsctkn,
            // [11] aplcrd, [12] invoice lgrrec.
            string joinFields = invoicesTableName + ".recnum," + invoicesTableName + ".amtpad," + invoicesTableName + ".dsctkn," + invoicesTableName + ".ttlpad," + invoicesTableName + ".invbal," + invoicesTableName + ".invnet," + invoicesTableName + ".dscavl," + invoicesTableName + ".status," + paymentsTableName + ".amount," + paymentsTableName + ".dsctkn," + paymentsTableName + ".aplcrd," + invoicesTableName + ".lgrrec";
            // Selects invoices posted in or before the archived year, joined to their payments
            // posted after it and sorted by invoice, so each invoice's payments are consecutive. A
            // row with no payment has no payment postyr and fails the greater-than test, so only
            // invoices with at least one later payment come back.
            sql = "Select " + joinFields + " from " + invoicesTableName + "," + paymentsTableName + "," + invoicesTableName + " left join " + paymentsTableName + " on " + invoicesTableName + ".recnum = " + paymentsTableName + ".recnum where " + invoicesTableName + ".postyr <= " + fiscalYearToArchive.ToString() + " and " + paymentsTableName + ".postyr > " + fiscalYearToArchive.ToString() + " order by " + invoicesTableName + ".recnum";
            RowData l_RowData = MiddleMan.ReadData(transaction, sql);
            List<string> l_ParentFields = l_RowData.GetFieldData();

            // recordCounter is based on joined rows, while currentRecordCount below rises once per
            // invoice. An invoice with several later payments therefore advances progress by one
            // step, not one per row.
            int totalRecordsToProcessInBatch = l_ParentFields.Count;

            if (totalRecordsToProcessInBatch > 0)
            {
                // As in the other helpers, a row count smaller than the share gives a quotient of
                // 0, and every invoice then adds a point.
                int recordCounter = totalRecordsToProcessInBatch / percentResponsible;

                int i = 0;
                while (i < l_ParentFields.Count)
                {
                    fields = MBString.ConvertToStringArray(l_ParentFields[i]);

                    decimal currentInvoiceRecNum = MBString.Str_Num_Val(fields[1]);               // invoice rec num
                    decimal currentInvoiceAmountPaid = MBString.Str_Num_Val(fields[2]);           // amount paid on invoice
                    decimal currentInvoiceDiscountPaid = MBString.Str_Num_Val(fields[3]);         // discount amount paid on invoice
                    decimal currentInvoiceTotalPaid = MBString.Str_Num_Val(fields[4]);            // total paid on invoice
                    decimal currentInvoiceBalance = MBString.Str_Num_Val(fields[5]);              // invoice balance
                    decimal currentInvoiceNetDue = MBString.Str_Num_Val(fields[6]);               // invoice net due
                    decimal currentInvoiceDiscountBalance = MBString.Str_Num_Val(fields[7]);      // invoice discount balance
                    int currentInvoicePaymentStatus = (int)MBString.Str_Num_Val(fields[8]);       // invoice status
                    // Slot 12 is the invoice's lgrrec. It is used only as the lgrrec key when the
                    // ledger transaction of an on-hold invoice gets its status reset.
                    decimal currentInvoiceAmountRemoved = MBString.Str_Num_Val(fields[12]);   // rec num of the LGRTRN ledger transaction of the invoice

                    decimal paymentAmounts = 0;      // total payment amount
                    decimal discountPayments = 0;    // total discount amount
                    decimal ledgerRetainageAmount = 0;

                    decimal recordNumber = currentInvoiceRecNum;

                    // Sums every later payment of this invoice. This loop leaves by break at the
                    // end of the rows, with i already equal to the count, and that also ends the
                    // outer loop.
                    while (recordNumber == currentInvoiceRecNum)
                    {
                        paymentAmounts += MBString.Str_Num_Val(fields[9]);     // payment amount for this payment
                        discountPayments += MBString.Str_Num_Val(fields[10]);  // discount amount for this payment
                        ledgerRetainageAmount += MBString.Str_Num_Val(fields[11]);

                        i++;

                        if (i >= l_ParentFields.Count)
                        {
                            break;
                        }
                        else
                        {
                            fields = MBString.ConvertToStringArray(l_ParentFields[i]);
                            recordNumber = MBString.Str_Num_Val(fields[1]);               // invoice rec num
                        }
                    }

                    // Everything that later payments took off the invoice: cash, discount taken
                    // and applied credit. A total of zero leaves the invoice untouched, though it
                    // still counts toward progress.
                    decimal totalAmountRetained = ledgerRetainageAmount + paymentAmounts + discountPayments;

                    if (totalAmountRetained != 0)
                    {
                        // update balance
                        decimal updatedInvAmt = currentInvoiceAmountPaid - paymentAmounts;
                        // Applied credit is taken out of dsctkn together with the discount.
                        // Example: amtpad 1000, dsctkn 30, ttlpad 1030 and invbal 0, with a later
                        // payment of 400, discount 20 and credit 10, give a total of 430; amtpad
                        // becomes 600, dsctkn 0, ttlpad 600, invbal 430, and dscavl rises by 20.
                        decimal updatedInvDsc = currentInvoiceDiscountPaid - discountPayments - ledgerRetainageAmount;
                        decimal updatedInvTotalPaid = currentInvoiceTotalPaid - totalAmountRetained;
                        decimal updatedInvBalance = currentInvoiceBalance + totalAmountRetained;
                        // invnet rises by the same total as invbal, so the net due and the balance
                        // move together.
                        decimal updatedInvNet = currentInvoiceNetDue + totalAmountRetained;
                        decimal updatedInvDiscAvail = currentInvoiceDiscountBalance + discountPayments;

                        // The status is recomputed from the new balance. A nonzero balance on an
                        // invoice with status 4 or higher falls back to 1, a zero balance on any
                        // status other than 4 becomes 4, and any other case keeps the status.
                        // Status 5 therefore also becomes 1 when money is put back.
                        int updatedInvPaymentStatus = currentInvoicePaymentStatus;

                        // if the invoice was fully paid (or was ineligible for discounts)
                        if (updatedInvBalance != 0 && (currentInvoicePaymentStatus >= 4))
                        {
                            updatedInvPaymentStatus = 1;          // Not Paid
                        }
                        else if ((updatedInvBalance == 0) && (currentInvoicePaymentStatus != 4)) // fully paid or 0 dollar adj
                        {
                            updatedInvPaymentStatus = 4;          // Paid
                        }


                        fieldNames = "status\tdsctkn\tamtpad\tttlpad\tinvbal\tinvnet\tdscavl";
                        fieldValues = updatedInvPaymentStatus.ToString() + "\t" + updatedInvDsc.ToString() + "\t" + updatedInvAmt.ToString() + "\t" + updatedInvTotalPaid.ToString() + "\t" + updatedInvBalance.ToString() + "\t" + updatedInvNet.ToString() + "\t" + updatedInvDiscAvail.ToString();
                        // All seven invoice fields are written in one call keyed by recnum, and
                        // the name and value lists must stay in the same tab order.
                        MiddleMan.IsUpdatedField(transaction, invoicesTableName, fieldNames, fieldValues, currentInvoiceRecNum.ToString(), "recnum");

                        // This tests the status read before the update, so an invoice that was on
                        // hold still has its ledger transaction, found by lgrrec, set to status 1,
                        // even though the invoice status was just rewritten.
                        if (currentInvoicePaymentStatus == 5) // On Hold
                        {
                            MiddleMan.IsUpdatedField(transaction, "lgrtrn", "status", "1", currentInvoiceAmountRemoved.ToString(), "lgrrec");
                        }

                        System.Windows.Forms.Application.DoEvents();
                    }

                    currentRecordCount++;

                    // Same pacing as the other helpers: every recordCounter invoices the percent
                    // rises by one, capped at 100.
                    if (currentRecordCount >= recordCounter)
                    {
                        currentRecordCount = 0;
                        if (progressPercent < 100)
                            progressPercent++;
                        if (progressBar != null)
                            progressBar.Value = progressBar.Maximum * progressPercent / 100;
                        if (progressForm != null)
                            progressForm.RefreshProgress(progressPercent, string.Empty);

                    }

                    System.Windows.Forms.Application.DoEvents();
                }
            }
            else
            {
                // With no matching invoices the whole share is added in one step, as long as the
                // percent is below 100 beforehand.
                if (progressPercent < 100)
                    progressPercent += percentResponsible;
                if (progressBar != null)
                    progressBar.Value = progressBar.Maximum * progressPercent / 100;
                if (progressForm != null)
                    progressForm.RefreshProgress(progressPercent, string.Empty);
            }
        }
        #endregion

        #region Remove Future Holdback Billings from Invoices Methods
        /// <summary>
        /// Removes future holdback billings from invoices.
        /// </summary>
        /// <param name="transaction">The database transaction object.</param>
        /// <param name="invoicesTableName">The invoices table name to update.</param>
        /// <param name="fiscalYearToArchive">The fiscal year to archive.</param>
        /// <param name="productEdition">The product edition (Canada, US, or UK).</param>
        public static void RemoveFutureHoldbackBillingsFromInvoices(Transaction transaction, string invoicesTableName, int fiscalYearToArchive, ProductEdition productEdition)
        {
            // Holdback billings only occur in Canada

            if (productEdition == ProductEdition.Canada)
            {
                string invoiceLineItemsTableName = string.Empty;

                // Only acrinv and acpinv have holdback line-item tables here. srvinv and any other
                // table return without doing work.
                switch (invoicesTableName.ToLower())
                {
                    case "acrinv":
                        invoiceLineItemsTableName = "arivln";
                        break;
                    case "acpinv":
                        invoiceLineItemsTableName = "apivln";
                        break;
                    default:
                        return;
                }

                string[] fields = new string[3];
                // [1] invrec is used below as the recnum of the invoice whose holdback fields are
                // adjusted, and [2] linprc is the amount taken back off it.
                string joinFields = invoiceLineItemsTableName + ".invrec," + invoiceLineItemsTableName + ".linprc";

                // Selects lines of invoices with invtyp 3 and status below 5 that were posted
                // after the archived year. These later billings are reversed against the earlier
                // invoice they reference.
                string sql = "Select " + joinFields + " from " + invoicesTableName + "," + invoiceLineItemsTableName + "," + invoicesTableName + " left join " + invoiceLineItemsTableName + " on " + invoicesTableName + ".recnum = " + invoiceLineItemsTableName + ".recnum where " + invoicesTableName + ".invtyp = 3 and " + invoicesTableName + ".status < 5 and " + invoicesTableName + ".postyr > " + fiscalYearToArchive.ToString();
                RowData l_RowData = MiddleMan.ReadData(transaction, sql);
                List<string> l_ParentFields = l_RowData.GetFieldData();

                // The count is used only as a guard. This helper reports no progress of its own.
                int totalRecordsToProcessInBatch = l_ParentFields.Count;

                if (totalRecordsToProcessInBatch > 0)
                {
                    foreach (var l_ParentField in l_ParentFields)
                    {
                        fields = MBString.ConvertToStringArray(l_ParentField);

                        decimal currentInvoiceRecNum = MBString.Str_Num_Val(fields[1]);
                        decimal currentLineItemAmount = MBString.Str_Num_Val(fields[2]);

                        // The referenced invoice's postyr, hldamt and hldbll come back
                        // tab-separated and are read in that order.
                        string invoiceHoldbackFields = MiddleMan.GetField(transaction, invoicesTableName, "postyr,hldamt,hldbll", currentInvoiceRecNum.ToString(), "recnum");
                        int invoiceHoldbackFiscalYear = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref invoiceHoldbackFields, "\t"));
                        decimal totalHoldbackAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref invoiceHoldbackFields, "\t"));
                        decimal totalHoldbackAmountBilled = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref invoiceHoldbackFields, "\t"));

                        // Only billings against invoices of exactly the archived year are undone.
                        // Example: hldamt 1000, hldbll 600 and a line of 200 give hldbll 400 and
                        // hldrem 600.
                        if (invoiceHoldbackFiscalYear == fiscalYearToArchive)
                        {
                            decimal newHoldbackBilledAmount = totalHoldbackAmountBilled - currentLineItemAmount;
                            decimal newHoldbackRemainingAmount = totalHoldbackAmount - newHoldbackBilledAmount;

                            string fieldsToUpdate = "hldbll\thldrem";
                            string newFieldValues = newHoldbackBilledAmount.ToString() + "\t" + newHoldbackRemainingAmount.ToString();

                            // hldrem is derived from the new billed amount rather than adjusted by
                            // the line, so it always equals hldamt minus hldbll after the write.
                            MiddleMan.IsUpdatedField(transaction, invoicesTableName, fieldsToUpdate, newFieldValues, currentInvoiceRecNum.ToString(), "recnum");
                        }

                        System.Windows.Forms.Application.DoEvents();
                    }
                }
            }
        }
        #endregion
        #endregion

        #region Remove Archive Year Methods
        #region Remove Ledger Transaction Records Method
        /// <summary>
        /// Removes ledger transaction records based on the archive options.
        /// </summary>
        /// <param name="transaction">The database transaction object.</param>
        /// <param name="fiscalYearToArchive">The fiscal year to archive.</param>
        /// <param name="progressBar">The progress bar to update the value.</param>
        /// <param name="percentResponsible">The total percent of the ledger transactions for which this routine is responsible.</param>
        public static void RemoveLedgerTransactionRecords(Transaction transaction, int fiscalYearToArchive, ProgressBar progressBar, ProgressIndicator progressForm, int percentResponsible, bool isArchiveCompany)
        {
            int currentRecordCount = 0;

            int progressPercent = 0;

            if (progressBar != null)
                progressPercent = progressBar.Value * 100 / progressBar.Maximum;
            if (progressForm != null)
                progressPercent = progressForm.GetProgressValue();

            // Get the total count of ledger transactions
            string sql = string.Empty;
            // The archive copy loses every transaction after the archived year, and the working
            // company every transaction in or before it. The count and the list below use the same
            // filter.
            if (isArchiveCompany)
            {
                sql = "Select recnum from lgrtrn where postyr > " + fiscalYearToArchive.ToString();
            }
            else
            {
                sql = "Select recnum from lgrtrn where postyr <= " + fiscalYearToArchive.ToString();
            }
            int totalLedgerTransactions = MiddleMan.Dbs_Qry_Cnt(transaction, sql);
            if (totalLedgerTransactions > 0)
            {
                // Same pacing rule as the other helpers. A zero share with rows present would
                // throw on this division.
                int recordCounter = totalLedgerTransactions / percentResponsible;

                string[] recordFields = new string[2];
                string joinFields = "recnum";
                
                if (isArchiveCompany)
                {
                    sql = "Select " + joinFields + " from lgrtrn where lgrtrn.postyr > " + fiscalYearToArchive.ToString() + " order by recnum";
                }
                else
                {
                    sql = "Select " + joinFields + " from lgrtrn where lgrtrn.postyr <= " + fiscalYearToArchive.ToString() + " order by recnum";
                }

                RowData l_RowData = MiddleMan.ReadData(transaction, sql);
                List<string> l_ParentFields = l_RowData.GetFieldData();
                // Transactions are removed one at a time rather than with a single query, so
                // attachments can be cleared for each one and progress reported as the loop runs.
                foreach (var l_ParentField in l_ParentFields)
                {
                    recordFields = MBString.ConvertToStringArray(l_ParentField);
                    decimal recNum = MBString.Str_Num_Val(recordFields[1]);

                    // Attachments are removed before the transaction row, both keyed by the same
                    // recnum.
                    AttachmentsManager.DeleteAttachments(transaction, "lgrtrn", recNum);
                    MiddleMan.DeleteRecord(transaction, "lgrtrn", recNum.ToString(), "recnum");

                    Application.DoEvents();

                    currentRecordCount++;

                    if (currentRecordCount >= recordCounter)
                    {
                        currentRecordCount = 0;
                        if (progressPercent < 100)
                            progressPercent++;
                        if (progressBar != null)
                            progressBar.Value = progressBar.Maximum * progressPercent / 100;
                        if (progressForm != null)
                            progressForm.RefreshProgress(progressPercent, string.Empty);

                    }
                    Application.DoEvents();
                }
            }
            else
            {
                // With nothing to remove, the whole share is added only when the result stays
                // under 100.
                if (progressPercent < 100 - percentResponsible)
                    progressPercent += percentResponsible;
                if (progressBar != null)
                    progressBar.Value = progressBar.Maximum * progressPercent / 100;
                if (progressForm != null)
                    progressForm.RefreshProgress(progressPercent, string.Empty);
                Application.DoEvents();
            }
        }
        #endregion

        #region Remove Bank and Credit Card Reconciliation Records Method
        /// <summary>
        /// Removes bank and credit card reconciliation statement records based on the archive options.
        /// </summary>
        /// <param name="transaction">The database transaction object.</param>
        /// <param name="fiscalYearToArchive">The fiscal year to archive.</param>
        public static void RemoveBankAndCreditCardReconciliationRecords(Transaction transaction, int fiscalYearToArchive, bool isArchiveCompany)
        {
            string sql = string.Empty;
            string crdSql = string.Empty;

            // Statements are split by date rather than by postyr: the archived year's end date
            // from PeriodHelper is formatted by MBDate and wrapped in # as a date literal in the
            // SQL.
            string ArchiveTableEndDate = MBDate.FormatDate(PeriodHelper.GetFiscalYearEndDateForYear(transaction, fiscalYearToArchive));

            if (isArchiveCompany)
            {
                // The archive copy keeps statements up to the year end, and the working company
                // keeps only statements dated after it.
                sql = "Select recnum from bnkrec where stmdte > #" + ArchiveTableEndDate + "#";
            }
            else
            {
                sql = "Select recnum from bnkrec where stmdte <= #" + ArchiveTableEndDate + "#";
            }
            // The credit card table gets the same condition by swapping the table name in the
            // text. bnkrec appears in the select only as that table name.
            crdSql = sql.Replace("bnkrec", "crdrec");

            MiddleMan.DeleteRecords(transaction, sql);
            MiddleMan.DeleteRecords(transaction, crdSql);
        }
        #endregion

        #endregion

        #region Remove Future Fiscal Year from Archive Methods
        /// <summary>
        /// Progress-bar entry point. It passes no ProgressIndicator, so every form update is
        /// skipped.
        /// </summary>
        public static void RemoveFutureYearsFromArchive(Transaction transaction, int fiscalYearOfArchive, ProgressBar progressBar,
            bool isArchivingPayroll, ProductEdition productEdition)
        {
            RemoveFutureYearsFromArchive(transaction, fiscalYearOfArchive, progressBar, null, isArchivingPayroll, productEdition);
        }

        /// <summary>
        /// ProgressIndicator entry point. Payroll scaling is switched off, so ratioOfComplete stays
        /// 1.
        /// </summary>
        public static void RemoveFutureYearsFromArchive(Transaction transaction, int fiscalYearOfArchive,
            ProgressIndicator progressForm, ProductEdition productEdition)
        {
            bool isArchivingPayroll = false;
            RemoveFutureYearsFromArchive(transaction, fiscalYearOfArchive, null, progressForm, isArchivingPayroll, productEdition);
        }

        /// <summary>
        /// Trims a restored archive copy so it ends at fiscalYearOfArchive. Balances are recomputed
        /// and later payments backed out of invoices first, and only then are later-year rows
        /// deleted, because the helpers read the very rows those deletions remove. Everything runs
        /// in the one transaction passed in, so an exception anywhere leaves all changes to the
        /// caller.
        /// </summary>
        private static void RemoveFutureYearsFromArchive(Transaction transaction, int fiscalYearOfArchive,
            ProgressBar progressBar, ProgressIndicator progressForm, bool isArchivingPayroll, ProductEdition productEdition)
        {
            string sql = string.Empty;
            int recordsToBeProcessed = 0;

            decimal ratioOfComplete = 1;

            if (isArchivingPayroll)
            {
                // When payroll is archived as well, this pass fills only 65 percent of the
                // progress bar. Bar positions and the shares handed to helpers are scaled by this
                // ratio.
                ratioOfComplete = 0.65M;
            }

            // Customer

            UpdateJobVendorOrClientBalances(transaction, "actrec", fiscalYearOfArchive, true);
            // The bar position is the percent times Maximum over 100 in integer arithmetic, then
            // scaled and truncated. Example: Maximum 250 gives 11*250/100 = 27, and 27 × 0.65 =
            // 17.55 becomes 17. The form instead gets its own fixed percents.
            if (progressBar != null)
                progressBar.Value = (int)((11) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(2, string.Empty);

            Application.DoEvents();

            // Helper function to remove future payments from invoices
            recordsToBeProcessed = (int)(3 * ratioOfComplete);
            // The customer share is 3 points, or (int)(3 × 0.65) = 1 with payroll. This call must
            // run before the acrpmt deletion below because it reads those later payments.
            RemoveFuturePaymentsFromInvoices(transaction, "acrinv", fiscalYearOfArchive, progressBar, progressForm, recordsToBeProcessed);
            Application.DoEvents();

            // Helper function to remove future holdback billings from invoices
            RemoveFutureHoldbackBillingsFromInvoices(transaction, "acrinv", fiscalYearOfArchive, productEdition);

            // The holdback pass above also reads later invoice lines, so it too must come before
            // the acrinv deletion.
            if (progressBar != null)
                progressBar.Value = (int)((15) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(6, string.Empty);

            Application.DoEvents();

            // Later-year invoices and payments are deleted only after balances and earlier
            // invoices have been corrected from them.
            sql = "Select recnum from acrinv where postyr > " + fiscalYearOfArchive.ToString();
            MiddleMan.DeleteRecords(transaction, sql);
            Application.DoEvents();

            // acrpmt rows are matched by their own postyr, so a later payment on an earlier
            // invoice goes as well, after its effect was reversed above.
            sql = "Select recnum from acrpmt where postyr > " + fiscalYearOfArchive.ToString();
            MiddleMan.DeleteRecords(transaction, sql);
            if (progressBar != null)
                progressBar.Value = (int)((16) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(7, string.Empty);

            Application.DoEvents();

            // Vendor
            UpdateJobVendorOrClientBalances(transaction, "actpay", fiscalYearOfArchive, true);
            // The vendor balance pass reads ledger lines, which are still present because ledger
            // removal comes much later.
            if (progressBar != null)
                progressBar.Value = (int)((17) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(8, string.Empty);

            Application.DoEvents();

            // Helper function to remove future payments from invoices
            recordsToBeProcessed = (int)(5 * ratioOfComplete);
            // The vendor share is 5 points, or (int)(5 × 0.65) = 3 with payroll.
            RemoveFuturePaymentsFromInvoices(transaction, "acpinv", fiscalYearOfArchive, progressBar, progressForm, recordsToBeProcessed);
            Application.DoEvents();

            // Helper function to remove future holdback billings from invoices
            RemoveFutureHoldbackBillingsFromInvoices(transaction, "acpinv", fiscalYearOfArchive, productEdition);

            if (progressBar != null)
                progressBar.Value = (int)((23) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(14, string.Empty);

            Application.DoEvents();

            // Vendor invoices and payments after the archived year go only after both reversal
            // passes above have read them.
            sql = "Select recnum from acpinv where postyr > " + fiscalYearOfArchive.ToString();
            MiddleMan.DeleteRecords(transaction, sql);
            Application.DoEvents();

            sql = "Select recnum from acppmt where postyr > " + fiscalYearOfArchive.ToString();
            MiddleMan.DeleteRecords(transaction, sql);
            if (progressBar != null)
                progressBar.Value = (int)((24) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(15, string.Empty);

            Application.DoEvents();

            // Payroll Company Tax Accounts
            UpdateJobVendorOrClientBalances(transaction, "reccln", fiscalYearOfArchive, true);
            // This reuses the customer and vendor helper with the reccln table and its own ledger
            // account.
            if (progressBar != null)
                progressBar.Value = (int)((25) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(16, string.Empty);

            Application.DoEvents();

            // Helper function to remove future payments from invoices
            recordsToBeProcessed = (int)(5 * ratioOfComplete);
            // Service invoices are paired with srvpmt. No holdback pass follows, because that
            // helper handles only acrinv and acpinv.
            RemoveFuturePaymentsFromInvoices(transaction, "srvinv", fiscalYearOfArchive, progressBar, progressForm, recordsToBeProcessed);
            Application.DoEvents();

            sql = "Select recnum from srvinv where postyr > " + fiscalYearOfArchive.ToString();
            MiddleMan.DeleteRecords(transaction, sql);
            Application.DoEvents();

            sql = "Select recnum from srvpmt where postyr > " + fiscalYearOfArchive.ToString();
            MiddleMan.DeleteRecords(transaction, sql);
            if (progressBar != null)
                progressBar.Value = (int)((31) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(22, string.Empty);

            Application.DoEvents();

            // Later-year invalc rows are removed with no recalculation step before them.
            sql = "Select recnum from invalc where postyr > " + fiscalYearOfArchive.ToString();
            MiddleMan.DeleteRecords(transaction, sql);
            Application.DoEvents();

            // Equipment
            UpdateEquipmentBalances(transaction, fiscalYearOfArchive, true);
            // Equipment balances have just been recomputed from ledger lines, so the later-year
            // cost rows that follow can go.
            if (progressBar != null)
                progressBar.Value = (int)((32) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(23, string.Empty);

            Application.DoEvents();

            // jobcst, eqpcst and eqprvw rows of later years are dropped with no balance pass of
            // their own.
            sql = "Select recnum from jobcst where postyr > " + fiscalYearOfArchive.ToString();
            MiddleMan.DeleteRecords(transaction, sql);
            if (progressBar != null)
                progressBar.Value = (int)((33) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(25, string.Empty);

            Application.DoEvents();

            sql = "Select recnum from eqpcst where postyr > " + fiscalYearOfArchive.ToString();
            MiddleMan.DeleteRecords(transaction, sql);
            Application.DoEvents();

            sql = "Select recnum from eqprvw where postyr > " + fiscalYearOfArchive.ToString();
            MiddleMan.DeleteRecords(transaction, sql);
            if (progressBar != null)
                progressBar.Value = (int)((34) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(26, string.Empty);

            Application.DoEvents();

            // General Ledger Accounts
            UpdateLedgerAccounts(transaction, fiscalYearOfArchive, true);
            // The ledger pass has also dropped lgrbal rows after the archived year.
            if (progressBar != null)
                progressBar.Value = (int)((35) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(28, string.Empty);

            Application.DoEvents();

            // Sub Accounts
            recordsToBeProcessed = (int)(9 * ratioOfComplete);
            // Sub accounts get 9 points, or 5 with payroll. This call also drops later subbal
            // rows.
            UpdateSubAccounts(transaction, fiscalYearOfArchive, progressBar, progressForm, recordsToBeProcessed, true);
            Application.DoEvents();

            // quality assurance TEST HOOK
            if (LedgerProps.gblnQATestArchivingFailure)
            {
                // A Yes answer throws, so the caller sees a failure before any ledger transaction
                // is removed. The answer is checked against the MB message-box code for Yes.
                int response = MBMessageBox.mbMsgBox("QA TEST HOOK: Do you want to simulate an archiving failure?", MBMessageBox.MBButtons.mbYesNo);                
                if (response == 6)      // 6 = Yes
                {
                    throw new Exception("YOU PULLED THE PLUG BEFORE I WAS FINISHED!!!");
                }
            }

            // One Can Not Do Anything Destructive Past Here Because I Can't Undo It.*********************************************
            if (progressBar != null)
                recordsToBeProcessed = (int)(51 * ratioOfComplete);
            // The share for ledger removal is 51 points, or 33 with payroll, when driving a bar,
            // and always 61 with the form. If both displays were given the form's value would win,
            // but each overload passes only one.
            if (progressForm != null)
                recordsToBeProcessed = 61;
            // Ledger transactions are removed after every balance, subaccount and invoice pass,
            // because those passes read lines joined to lgrtrn.
            RemoveLedgerTransactionRecords(transaction, fiscalYearOfArchive, progressBar, progressForm, recordsToBeProcessed, true);
            Application.DoEvents();

            // apipay rows after the archived year are dropped with no recalculation.
            sql = "Select recnum from apipay where postyr > " + fiscalYearOfArchive.ToString();
            MiddleMan.DeleteRecords(transaction, sql);

            // Inventory runs after later lgrtrn rows are gone, because its future-usage cleanup
            // treats a ledger reference with no lgrtrn row as removed.
            RemoveInventoryActivity(transaction, fiscalYearOfArchive, true);

            // hiscst is split on fsclyr rather than postyr. The inventory pass just before it
            // reads the archived year's hiscst row, which this filter does not touch.
            sql = "Select recnum from hiscst where fsclyr > " + fiscalYearOfArchive.ToString();
            MiddleMan.DeleteRecords(transaction, sql);
            if (progressBar != null)
                progressBar.Value = (int)((98) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(98, string.Empty);

            Application.DoEvents();

            // Bank and credit card statements dated after the archived year's end are removed.
            RemoveBankAndCreditCardReconciliationRecords(transaction, fiscalYearOfArchive, true);
            Application.DoEvents();

            // Period status rows of later years are removed from the copy.
            UpdatePeriodStatusRecords(transaction, fiscalYearOfArchive, true);
            Application.DoEvents();

            // lgrset's fiscal year end and current period become the archived year's end date and
            // period 12.
            UpdateArchiveFiscalYearEndAndDefaultPeriod(transaction, fiscalYearOfArchive, 12);

            // The final bar value is (int)(100 × ratioOfComplete), which is 100 or 65 regardless
            // of Maximum.
            if (progressBar != null)
                progressBar.Value = (int)(100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(100, string.Empty);

            Application.DoEvents();
        }
        #endregion

        #region Remove Archived Year from Working Company Methods
        public static void RemoveArchiveYearFromBooks(Transaction transaction, int fiscalYearOfArchive, ProgressBar progressBar, bool isArchivingPayroll, out bool simulateRollbackFailure)
        {
            // Progress-bar entry point. No ProgressIndicator is passed, so form updates are
            // skipped.
            RemoveArchiveYearFromBooks(transaction, fiscalYearOfArchive, progressBar, null, isArchivingPayroll, out simulateRollbackFailure);
        }

        public static void RemoveArchiveYearFromBooks(Transaction transaction, int fiscalYearOfArchive, ProgressIndicator progressForm, out bool simulateRollbackFailure)
        {
            bool isArchivingPayroll = false;
            // ProgressIndicator entry point. Payroll scaling is off, so all progress uses the full
            // range.
            RemoveArchiveYearFromBooks(transaction, fiscalYearOfArchive, null, progressForm, isArchivingPayroll, out simulateRollbackFailure);
        }   
      
        /// <summary>
        /// Removes the archived year from the working company. Opening balances are rolled forward
        /// past the year, and rows of the year get actper or actprd set to 0. Prior-year check,
        /// credit card and 1099 records are built from the year's transactions, and only then are
        /// transactions and history in or before the year deleted.
        /// </summary>
        private static void RemoveArchiveYearFromBooks(Transaction transaction, int fiscalYearOfArchive, ProgressBar progressBar, ProgressIndicator progressForm, bool isArchivingPayroll, out bool simulateRollbackFailure)
        {
            // Assigned first so the out parameter holds false unless the test hook sets it.
            simulateRollbackFailure = false;

            int recordsToBeProcessed = 0;

            decimal ratioOfComplete = 1;

            // With payroll included this pass also fills only 65 percent of the bar.
            if (isArchivingPayroll)
            {
                ratioOfComplete = 0.65M;
            }

    // Ledger Reference Number for Last Fiscal Year
            string fieldNames = string.Empty;
            string sql = string.Empty;
            // The highest lgrrec in lgrtrn is read before any transaction is deleted. A result of
            // 0 means there are none, and both writes are skipped.
            int lrf = GetLastLedgerReferenceNumber(transaction);
            if (lrf > 0)
            {
                fieldNames = "LastYrLgrRec";
                // The setting name is passed to Str_Pad_Wrd with width 30 and upper-cased to form
                // the dtanme key of the MscTbl row whose dtalin receives the number.
                fieldNames = MBString.Str_Pad_Wrd(fieldNames, 30, false);
                MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", lrf.ToString(), fieldNames.ToUpper(), "dtanme");

                // lgrset is read with an empty key and key field, and the lowlgr value returned
                // then serves as the key for writing lstlgr.
                // UpdateArchiveFiscalYearEndAndDefaultPeriod follows the same pattern.
                string lowLedgerReferenceNumber = MiddleMan.GetField(transaction, "lgrset", "lowlgr", "", "");
                MiddleMan.IsUpdatedField(transaction, "lgrset", "lstlgr", lrf.ToString(), lowLedgerReferenceNumber, "lowlgr");
            }

            // Example with no payroll and Maximum 100: 1*100/100 = 1, times 1 gives 1.
            if (progressBar != null)
                progressBar.Value = (int)(1 * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(1, string.Empty);

            Application.DoEvents();

    // Customer Balance
            UpdateJobVendorOrClientBalances(transaction, "actrec", fiscalYearOfArchive, false);
            // The customer balance is rolled forward here, while the ledger lines it reads are
            // still present.
            if (progressBar != null)
                progressBar.Value = (int)((2) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(2, string.Empty);
            Application.DoEvents();

    // AR Invoices Statuses
            sql = "Select recnum from acrinv where postyr = " + fiscalYearOfArchive.ToString();
            // Dbs_Upd_Qry is given the select, the field actper and the value 0. These AR invoices
            // of the archived year are not deleted in this method.
            MiddleMan.Dbs_Upd_Qry(transaction, sql, "actper", "0");
            Application.DoEvents();

    // AR Payment Statuses
            sql = "Select recnum from acrpmt where postyr = " + fiscalYearOfArchive.ToString();
            // Payments of the archived year get the same actper reset as their invoices.
            MiddleMan.Dbs_Upd_Qry(transaction, sql, "actper", "0");
            if (progressBar != null)
                progressBar.Value = (int)((3) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(3, string.Empty);

            Application.DoEvents();

            // Vendor Balance
            UpdateJobVendorOrClientBalances(transaction, "actpay", fiscalYearOfArchive, false);
            if (progressBar != null)
                progressBar.Value = (int)((4) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(4, string.Empty);

            Application.DoEvents();

            // AP Invoices Statuses
            sql = "Select recnum from acpinv where postyr = " + fiscalYearOfArchive.ToString();
            // AP invoices and payments of the archived year follow the same actper reset.
            MiddleMan.Dbs_Upd_Qry(transaction, sql, "actper", "0");
            Application.DoEvents();

            // AP Payment Statuses
            sql = "Select recnum from acppmt where postyr = " + fiscalYearOfArchive.ToString();
            MiddleMan.Dbs_Upd_Qry(transaction, sql, "actper", "0");
            if (progressBar != null)
                progressBar.Value = (int)((5) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(5, string.Empty);

            Application.DoEvents();

            // Payroll Company Tax Balance
            UpdateJobVendorOrClientBalances(transaction, "reccln", fiscalYearOfArchive, false);
            if (progressBar != null)
                progressBar.Value = (int)((6) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(6, string.Empty);

            Application.DoEvents();

            // SB Invoices Statuses
            sql = "Select recnum from srvinv where postyr = " + fiscalYearOfArchive.ToString();
            // Service invoices and payments of the archived year follow the same actper reset.
            MiddleMan.Dbs_Upd_Qry(transaction, sql, "actper", "0");
            Application.DoEvents();

            // SB Payment Statuses
            sql = "Select recnum from srvpmt where postyr = " + fiscalYearOfArchive.ToString();
            MiddleMan.Dbs_Upd_Qry(transaction, sql, "actper", "0");
            if (progressBar != null)
                progressBar.Value = (int)((7) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(7, string.Empty);

            Application.DoEvents();

            // Inventory History
            sql = "Select recnum from invalc where postyr = " + fiscalYearOfArchive.ToString();
            // Inventory allocation rows of the archived year follow the same actper reset.
            MiddleMan.Dbs_Upd_Qry(transaction, sql, "actper", "0");
            if (progressBar != null)
                progressBar.Value = (int)((8) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(8, string.Empty);

            Application.DoEvents();

            // Equipment Balance
            UpdateEquipmentBalances(transaction, fiscalYearOfArchive, false);
            // Equipment opening figures are rolled forward here, before ledger lines are removed.
            if (progressBar != null)
                progressBar.Value = (int)((9) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(9, string.Empty);
            Application.DoEvents();

            // Equipment Rental Invoices
            sql = "Select recnum from prmchg where postyr = " + fiscalYearOfArchive.ToString();
            // Equipment rental invoices of the archived year follow the same actper reset.
            MiddleMan.Dbs_Upd_Qry(transaction, sql, "actper", "0");
            if (progressBar != null)
                progressBar.Value = (int)((10) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(10, string.Empty);

            Application.DoEvents();

            // Job Cost Balance
            sql = "Select recnum from jobcst where postyr = " + fiscalYearOfArchive.ToString();
            // Job cost, equipment cost and rental rows use the field actprd rather than actper.
            MiddleMan.Dbs_Upd_Qry(transaction, sql, "actprd", "0");
            if (progressBar != null)
                progressBar.Value = (int)((11) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(11, string.Empty);

            Application.DoEvents();

            // Equipment Cost Balance
            sql = "Select recnum from eqpcst where postyr = " + fiscalYearOfArchive.ToString();
            MiddleMan.Dbs_Upd_Qry(transaction, sql, "actprd", "0");
            Application.DoEvents();
            // Equipment Rental Balance
            sql = "Select recnum from eqprvw where postyr = " + fiscalYearOfArchive.ToString();
            MiddleMan.Dbs_Upd_Qry(transaction, sql, "actprd", "0");
            if (progressBar != null)
                progressBar.Value = (int)((12) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(12, string.Empty);

            Application.DoEvents();

            // General Ledger Accounts
            UpdateLedgerAccounts(transaction, fiscalYearOfArchive, false);
            // This pass has also updated retained earnings and dropped lgrbal rows before the
            // archived year.
            if (progressBar != null)
                progressBar.Value = (int)((13) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(13, string.Empty);

            Application.DoEvents();

            // Sub Accounts
            recordsToBeProcessed = (int)(4 * ratioOfComplete);
            // 4 points, or (int)(4 × 0.65) = 2 with payroll.
            UpdateSubAccounts(transaction, fiscalYearOfArchive, progressBar, progressForm, recordsToBeProcessed, false);
            Application.DoEvents();

            // quality assurance TEST HOOK
            if (LedgerProps.gblnQATestArchivingFailure)
            {
                // A second Yes sets simulateRollbackFailure before the throw. out parameters share
                // the caller's variable, so the caller sees the flag alongside the exception.
                int response = MBMessageBox.mbMsgBox("QA TEST HOOK: Do you want to simulate an archiving failure?", MBMessageBox.MBButtons.mbYesNo);               
                if (response == 6)      // 6 = Yes
                {
                    // Hook to fail after Save Point.
                    response = MBMessageBox.mbMsgBox("QA TEST HOOK: Do you want to simulate a rollback failure?", MBMessageBox.MBButtons.mbYesNo);                   
                    if (response == 6)      // 6 = Yes
                    {
                        simulateRollbackFailure = true;
                    }

                    throw new Exception("YOU PULLED THE PLUG BEFORE I WAS FINISHED!!!");
                }
            }

            // Prior Year Checks
            UpdatePriorYearChecks(transaction, fiscalYearOfArchive);
            // The check pass before this reads lgrtrn rows in or before the archived year, so it
            // must run before ledger removal.
            if (progressBar != null)
                progressBar.Value = (int)((19) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(19, string.Empty);

            Application.DoEvents();

            // Prior Year Credit Cards
            UpdatePriorYearCreditCards(transaction, fiscalYearOfArchive);
            // The credit card pass has the same dependency on lgrtrn rows that are still present.
            if (progressBar != null)
                progressBar.Value = (int)((20) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(20, string.Empty);

            Application.DoEvents();

            // Prior Year Vendors 1099 Receipts
            recordsToBeProcessed = (int)(8 * ratioOfComplete);
            // 1099 rows are also built from lgrtrn in or before the archived year. The share is 8
            // points, or 5 with payroll.
            UpdatePriorYearVendor1099(transaction, fiscalYearOfArchive, progressBar, progressForm, recordsToBeProcessed);
            Application.DoEvents();

            // And The Moment Of Truth
            // One Can Not Do Anything Destructive Past Here Because I Can't Undo It.*********************************************
            recordsToBeProcessed = (int)(68 * ratioOfComplete);
            // 68 points, or 44 with payroll, which is most of the bar.
            RemoveLedgerTransactionRecords(transaction, fiscalYearOfArchive, progressBar, progressForm, recordsToBeProcessed, false);
            Application.DoEvents();

            // apipay rows in or before the archived year are dropped.
            sql = "Select recnum from apipay where postyr <= " + fiscalYearOfArchive.ToString();
            MiddleMan.DeleteRecords(transaction, sql);

            // Inventory runs after ledger removal, because expired invbal rows are kept only while
            // an invout row still points at an existing lgrtrn.
            RemoveInventoryActivity(transaction, fiscalYearOfArchive, false);

            if (progressBar != null)
                progressBar.Value = (int)((98) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(98, string.Empty);

            Application.DoEvents();

            // hiscst rows for the archived year and earlier are dropped after the inventory pass.
            sql = "Select recnum from hiscst where fsclyr <= " + fiscalYearOfArchive.ToString();
            MiddleMan.DeleteRecords(transaction, sql);
            if (progressBar != null)
                progressBar.Value = (int)((99) * progressBar.Maximum / 100 * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(99, string.Empty);
            Application.DoEvents();

            // Statements dated on or before the archived year's end are removed.
            RemoveBankAndCreditCardReconciliationRecords(transaction, fiscalYearOfArchive, false);
            Application.DoEvents();

            UpdatePeriodStatusRecords(transaction, fiscalYearOfArchive, false);
            Application.DoEvents();

            // Direct deposit log text is trimmed to entries dated after the archived year.
            RemoveDirectDepositLogRecords(transaction, fiscalYearOfArchive);
            Application.DoEvents();

            // Deletes audit log files on disk. The database transaction does not cover files, so a
            // later rollback does not bring them back.
            DeleteLedgerAuditLogs();

            // The end value is Maximum × ratio, which fills the bar completely when no payroll
            // scaling applies.
            if (progressBar != null)
                progressBar.Value = (int)(progressBar.Maximum * ratioOfComplete);
            if (progressForm != null)
                progressForm.RefreshProgress(100, string.Empty);

            Application.DoEvents();
        }
        #endregion

        #region Update Period Status Records Method
        public static void UpdatePeriodStatusRecords(Transaction transaction, int fiscalYearToArchive, bool isArchiveCompany)
        {
            string sql;
            if (isArchiveCompany)
            {          
                // The archive copy drops period status rows of later years and changes nothing
                // else.
                sql = "Select recnum from prdsts where postyr > " + fiscalYearToArchive.ToString();
                MiddleMan.DeleteRecords(transaction, sql);
            }
            else
            {
                // The archived year's rows are deleted first, and then the row keyed by actprd 0
                // has postyr set to the archived year. Doing the two in the other order would
                // delete the retagged row as well.
                sql = "Select recnum from prdsts where postyr = " + fiscalYearToArchive.ToString();
                MiddleMan.DeleteRecords(transaction, sql);

                MiddleMan.IsUpdatedField(transaction, "prdsts", "postyr", fiscalYearToArchive.ToString(), "0", "actprd");
            }
        }
        #endregion

        #region Update Prior Year Checks Method
        public static void UpdatePriorYearChecks(Transaction transaction, int fiscalYearToArchive)
        {
            decimal bankBalance = 0;
            decimal totalCreditAmount = 0;
            decimal totalDebitAmount = 0;
            decimal transactionAmount = 0;

            decimal accountNumber = 0;

            string date = string.Empty;
            string description = string.Empty;
            string payee = string.Empty;
            string trnnum = string.Empty;

            string trnsNote = string.Empty;
            string lgrRow = string.Empty;

            string trnsTransactionType = string.Empty;
            decimal trnsRecord = 0;
            string trnsHash = string.Empty;

            // prichk rows with status 2 are removed before new rows are added. Rows with other
            // statuses stay.
            string deleteSql = "Select recnum from prichk where status = 2";
            int atRecords = MiddleMan.DeleteRecords(transaction, deleteSql);

            // Get the list of bank accounts into a string for later lookup
            string fieldNames = "recnum";
            // Accounts with acttyp 1 are collected, and their recnums are joined into one
            // tab-terminated string. Example: accounts 1010 and 1020 give "1010\t1020\t".
            string sql = "Select " + fieldNames + " from lgract where acttyp = 1 order by recnum";
            string[] lgractFields = new string[2];
            RowData l_RowData = MiddleMan.ReadData(transaction, sql);
            List<string> l_ParentFields = l_RowData.GetFieldData();
            foreach (var l_ParentField in l_ParentFields)
            {
                lgractFields = MBString.ConvertToStringArray(l_ParentField);
                // The trailing tab after every number lets the consuming loop treat all entries
                // alike.
                lgrRow = lgrRow + lgractFields[1] + "\t";
            }

            // Now go through the transactions for lgrtrn/lgtnln
            while (lgrRow.Length > 0)
            {
                // Str_Nxt_Str takes the next tab-delimited number off lgrRow, and the loop ends
                // when nothing is left.
                accountNumber = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref lgrRow, "\t"));

                // Get the individual transactions
                fieldNames = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.payee1,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.srcnum,lgrtrn.bnkcat,lgrtrn.trnhsh";
                // Selects lines on this account whose transaction has status 1 and was posted in
                // or before the archived year, ordered by recnum so each transaction's lines are
                // consecutive. Slots: [1] recnum, [2] trnnum, [3] trndte, [4] payee1, [5] dscrpt,
                // [6] lgract, [7] dbtamt, [8] crdamt, [9] srcnum, [10] bnkcat, [11] trnhsh.
                sql = "Select " + fieldNames + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.postyr <= " + fiscalYearToArchive.ToString() + " and lgrtrn.status = 1 And lgtnln.lgract = " + accountNumber.ToString() + " Order By lgrtrn.recnum";

                string[] ledgerFields = new string[12];
                
                RowData a_RowData = MiddleMan.ReadData(transaction, sql);
                List<string> a_ParentFields = a_RowData.GetFieldData();
                int i = 0;

                while (i < a_ParentFields.Count)
                {
                    ledgerFields = MBString.ConvertToStringArray(a_ParentFields[i]);

                    // transactionAmount is read from slot 1, the transaction's recnum, and serves
                    // as the group key. Header fields come from the first line of the group.
                    transactionAmount = MBString.Str_Num_Val(ledgerFields[1]);
                    trnnum = ledgerFields[2];
                    date = ledgerFields[3];
                    payee = ledgerFields[4].Trim();
                    description = ledgerFields[5].Trim();
                    trnsTransactionType = ledgerFields[9].Trim();
                    trnsNote = ledgerFields[10].Trim();
                    trnsHash = ledgerFields[11].Trim();

                    decimal currentRecordNumber = transactionAmount;
                    totalDebitAmount = 0;
                    totalCreditAmount = 0;

                    while (currentRecordNumber == transactionAmount)
                    {
                        trnsRecord = MBString.Str_Num_Val(ledgerFields[6]);
                        // Only lines on the current account add to the totals.
                        if (trnsRecord == accountNumber)
                        {
                            totalDebitAmount = totalDebitAmount + MBString.Str_Num_Val(ledgerFields[7]);
                            totalCreditAmount = totalCreditAmount + MBString.Str_Num_Val(ledgerFields[8]);
                        }

                        i++;

                        // At the end of the SQL recordset, jump out of the LOOP
                        if (i == a_ParentFields.Count)
                        {
                            // As in the other grouping loops, -1 ends the group once no rows
                            // remain.
                            currentRecordNumber = -1;
                        }
                        else
                        {
                            ledgerFields = MBString.ConvertToStringArray(a_ParentFields[i]);
                            currentRecordNumber = MBString.Str_Num_Val(ledgerFields[1]);
                        }
                    }

                    // The net effect on the account is debits less credits. Example: a single line
                    // with debit 0 and credit 250 gives -250, which is stored below as crdamt 250.
                    // A net of 0 writes nothing.
                    bankBalance = totalDebitAmount - totalCreditAmount;
                    // srcnum decides what the record shows as payee. For the first group of types
                    // a nonempty description replaces payee1. For the second group the swap is
                    // skipped when bnkcat is 1.
                    switch ((int)MBString.Str_Num_Val(trnsTransactionType))
                    {
                        case 2: // miscellaneous transfer
                        case 10: // debit memo (ap)
                        case 11: // bank debit (ap)
                        case 12: // debit memo (ar)
                        case 13: // bank debit (ar)
                        case 26: // folio balance (tracker client)
                        case 27: // folio balance (tracker vendor)
                        case 30: // ledger (2x2)
                        case 34: // check deductions ledger (2x2)

                            // Use the transaction description in place of the payee
                            if (description.Length > 0)
                                payee = description;
                            break;

                        case 3: // transmittal payment (sb)
                        case 4: // transmittal payment (srvbdg)
                        case 19: // fuel (tracker)
                        case 21: // misc (tracker)

                            // Use the transaction description in place of the payee
                            // Ignore equipment rental transmittals
                            if (MBString.Str_Num_Val(trnsNote) != 1)
                                if (description.Length > 0)
                                    payee = description;
                            break;
                    }

                    // One prichk row is written per transaction, with status 1. A positive net
                    // goes to dbtamt, and a negative net goes to crdamt as its absolute value,
                    // converted through double.
                    if (bankBalance > 0)
                    {
                        List<RecordDataInfo> fieldList = new List<RecordDataInfo>();
                        fieldList.Add(new RecordDataInfo("trnnum", trnnum));
                        fieldList.Add(new RecordDataInfo("trndte", date));
                        fieldList.Add(new RecordDataInfo("paydsc", payee));
                        fieldList.Add(new RecordDataInfo("status", "1"));
                        fieldList.Add(new RecordDataInfo("lgract", accountNumber.ToString()));
                        fieldList.Add(new RecordDataInfo("dbtamt", bankBalance.ToString()));
                        fieldList.Add(new RecordDataInfo("srcnum", trnsTransactionType));
                        fieldList.Add(new RecordDataInfo("bnkcat", trnsNote));
                        fieldList.Add(new RecordDataInfo("trnhsh", trnsHash));
                        string prichkRef = string.Empty;
                        MiddleMan.AddNewParentRecord(transaction, "prichk", fieldList, out prichkRef);
                    }
                    else if (bankBalance < 0)
                    {
                        List<RecordDataInfo> fieldList = new List<RecordDataInfo>();
                        fieldList.Add(new RecordDataInfo("trnnum", trnnum));
                        fieldList.Add(new RecordDataInfo("trndte", date));
                        fieldList.Add(new RecordDataInfo("paydsc", payee));
                        fieldList.Add(new RecordDataInfo("status", "1"));
                        fieldList.Add(new RecordDataInfo("lgract", accountNumber.ToString()));
                        fieldList.Add(new RecordDataInfo("crdamt", Math.Abs((double)bankBalance).ToString()));
                        fieldList.Add(new RecordDataInfo("srcnum", trnsTransactionType));
                        fieldList.Add(new RecordDataInfo("bnkcat", trnsNote));
                        fieldList.Add(new RecordDataInfo("trnhsh", trnsHash));
                        string prichkRef = string.Empty;
                        MiddleMan.AddNewParentRecord(transaction, "prichk", fieldList, out prichkRef);
                    }
                    Application.DoEvents();
                }
            }
        }
        #endregion

        #region Update Prior Year Credit Cards Method
        public static void UpdatePriorYearCreditCards(Transaction transaction, int fiscalYearToArchive)
        {
            decimal currentRecordNumber = 0;
            decimal creditCardBalance = 0;
            decimal totalCreditAmount = 0;
            decimal totalDebitAmount = 0;
            decimal transactionAmount = 0;

            decimal accountNumber = 0;
            decimal subAccountNumber = 0;

            string date = string.Empty;
            string description = string.Empty;
            string payee = string.Empty;
            string trnnum = string.Empty;
            decimal srcnum = 0;

            string trnsTransactionType = string.Empty;
            string trnsHash = string.Empty;

            // pricrd rows with ccrclr 1 are cleared before rebuilding, and other rows remain.
            string deleteSql = "Select recnum from pricrd where ccrclr = 1";
            int atRecords = MiddleMan.DeleteRecords(transaction, deleteSql);

            decimal trnsRecord = 0;

            // Now go through the transactions and create and adjust the records. No lookup strings for this section because the check lookup is already done
            string fieldNames = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.payee1,lgrtrn.dscrpt,lgtnln.subact,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.lgract,lgrtrn.srcnum,lgrtrn.trnhsh";
            // Selects transactions with status below 3, posted in or before the archived year and
            // with ccrclr 0, whose lines hit an account flagged iscrcd 1. Slots: [1] recnum, [2]
            // trnnum, [3] trndte, [4] payee1, [5] dscrpt, [6] subact, [7] dbtamt, [8] crdamt, [9]
            // lgract, [10] srcnum, [11] trnhsh.
            string sql = "Select " + fieldNames + " From lgrtrn,lgtnln,lgract,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum,lgtnln inner join lgract on lgtnln.lgract = lgract.recnum Where lgrtrn.postyr <= " + fiscalYearToArchive.ToString() + " and lgrtrn.status < 3 And lgract.iscrcd = 1 And lgrtrn.ccrclr = 0 Order By lgrtrn.recnum";

            string[] ledgerFields = new string[12];
            RowData l_RowData = MiddleMan.ReadData(transaction, sql);
            List<string> l_ParentFields = l_RowData.GetFieldData();
            int i = 0;

            while (i < l_ParentFields.Count)
            {
                ledgerFields = MBString.ConvertToStringArray(l_ParentFields[i]);

                transactionAmount = MBString.Str_Num_Val(ledgerFields[1]);
                trnnum = ledgerFields[2];
                date = ledgerFields[3];
                description = ledgerFields[5].Trim();
                payee = ledgerFields[4].Trim();
                // Subaccount, account and srcnum come from the first line of each transaction
                // group and are stored as subact, issuer and srcnum.
                subAccountNumber = MBString.Str_Num_Val(ledgerFields[6]);
                accountNumber = MBString.Str_Num_Val(ledgerFields[9]);
                srcnum = (int)MBString.Str_Num_Val(ledgerFields[10]);
                trnsHash = ledgerFields[11].Trim();
                currentRecordNumber = transactionAmount;
                creditCardBalance = 0;
                totalDebitAmount = 0;
                totalCreditAmount = 0;

                // Unlike the check pass, every returned line of the transaction is summed, with no
                // test against a single account.
                while (currentRecordNumber == transactionAmount)
                {
                    trnsRecord = MBString.Str_Num_Val(ledgerFields[6]);
                    totalDebitAmount = totalDebitAmount + MBString.Str_Num_Val(ledgerFields[7]);
                    totalCreditAmount = totalCreditAmount + MBString.Str_Num_Val(ledgerFields[8]);

                    i++;

                    // At the end of the SQL recordset, jump out of the LOOP
                    if (i == l_ParentFields.Count)
                    {
                        currentRecordNumber = -1;
                    }
                    else
                    {
                        ledgerFields = MBString.ConvertToStringArray(l_ParentFields[i]);
                        currentRecordNumber = MBString.Str_Num_Val(ledgerFields[1]);
                    }
                }

                creditCardBalance = totalDebitAmount - totalCreditAmount;
                // An empty payee1 falls back to the description.
                if (payee.Length == 0) payee = description;
                // A debit net goes to dbtamt, and a credit net goes to crdamt as an absolute
                // value; a zero net is skipped. Example: debit 80 and credit 200 give crdamt 120.
                if (creditCardBalance > 0)
                {
                    List<RecordDataInfo> fieldList = new List<RecordDataInfo>();
                    fieldList.Add(new RecordDataInfo("trnnum", trnnum));
                    fieldList.Add(new RecordDataInfo("trndte", date));
                    fieldList.Add(new RecordDataInfo("paydsc", payee));
                    fieldList.Add(new RecordDataInfo("status", "1"));
                    fieldList.Add(new RecordDataInfo("issuer", accountNumber.ToString()));
                    fieldList.Add(new RecordDataInfo("subact", subAccountNumber.ToString()));
                    fieldList.Add(new RecordDataInfo("dbtamt", creditCardBalance.ToString()));
                    fieldList.Add(new RecordDataInfo("srcnum", srcnum.ToString()));
                    fieldList.Add(new RecordDataInfo("trnhsh", trnsHash));
                    string pricrdRef = string.Empty;
                    MiddleMan.AddNewParentRecord(transaction, "pricrd", fieldList, out pricrdRef);
                }
                else if (creditCardBalance < 0)
                {
                    List<RecordDataInfo> fieldList = new List<RecordDataInfo>();
                    fieldList.Add(new RecordDataInfo("trnnum", trnnum));
                    fieldList.Add(new RecordDataInfo("trndte", date));
                    fieldList.Add(new RecordDataInfo("paydsc", payee));
                    fieldList.Add(new RecordDataInfo("status", "1"));
                    fieldList.Add(new RecordDataInfo("issuer", accountNumber.ToString()));
                    fieldList.Add(new RecordDataInfo("subact", subAccountNumber.ToString()));
                    fieldList.Add(new RecordDataInfo("crdamt", Math.Abs((double)creditCardBalance).ToString()));
                    fieldList.Add(new RecordDataInfo("srcnum", srcnum.ToString()));
                    fieldList.Add(new RecordDataInfo("trnhsh", trnsHash));
                    string pricrdRef = string.Empty;
                    MiddleMan.AddNewParentRecord(transaction, "pricrd", fieldList, out pricrdRef);
                }
                Application.DoEvents();
            }
        }
        #endregion

        #region Update Prior Year Vendor 1099 Method
        /// <summary>
        /// Updates the appropriate prior year vendor 1099 forms.
        /// </summary>
        /// <param name="transaction">The database transaction object.</param>
        /// <param name="fiscalYearToArchive">The fiscal year to archive.</param>
        /// <param name="progressBar">The progress bar to update the value.</param>
        /// <param name="percentResponsible">The total percent of the vendors for which this routine is responsible.</param>
        public static void UpdatePriorYearVendor1099(Transaction transaction, int fiscalYearToArchive, ProgressBar progressBar, ProgressIndicator progressForm, int percentResponsible)
        {
            int currentRecordCount = 0;

            int progressPercent = 0;

            if (progressBar != null)
                progressPercent = progressBar.Value * 100 / progressBar.Maximum;
            if (progressForm != null)
                progressPercent = progressForm.GetProgressValue();

            // Selects transactions with status below 3, a vendor (vndnum above 0) and a nonzero
            // amt199, posted in or before the archived year. The count only paces progress and
            // gates the work.
            string sql = "Select recnum From lgrtrn Where lgrtrn.postyr <= " +
                fiscalYearToArchive.ToString() + " and lgrtrn.status < 3 And lgrtrn.vndnum > 0 And lgrtrn.amt199 <> 0";
            int totalLedgerTransactions = MiddleMan.Dbs_Qry_Cnt(transaction, sql);
            if (totalLedgerTransactions > 0)
            {
                // Same pacing rule as the other helpers.
                int recordCounter = totalLedgerTransactions / percentResponsible;

                string[] recordFields = new string[6];
                string joinFields = "recnum";
                // privnd rows dated before January 1 of the year before the archived year are
                // removed. For archived year Y the cut-off is January 1 of Y-1. This happens only
                // when there are rows to add.
                sql = "Select " + joinFields + " from privnd Where trndte < #01/01/" + (fiscalYearToArchive - 1).ToString()  + "#";
                int atRecords = MiddleMan.DeleteRecords(transaction, sql);

                Application.DoEvents();

                joinFields = "lgrtrn.vndnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgrtrn.amt199";
                // Same filter as the count, now returning [1] vndnum, [2] trnnum, [3] trndte, [4]
                // dscrpt and [5] amt199.
                sql = "Select " + joinFields + " From lgrtrn Where lgrtrn.postyr <= " + 
                    fiscalYearToArchive.ToString() + " and lgrtrn.status < 3 And lgrtrn.vndnum > 0 And lgrtrn.amt199 <> 0";

                RowData l_RowData = MiddleMan.ReadData(transaction, sql);
                List<string> l_ParentFields = l_RowData.GetFieldData();

                foreach (var l_ParentField in l_ParentFields)
                {
                    recordFields = MBString.ConvertToStringArray(l_ParentField);

                    List<RecordDataInfo> fieldList = new List<RecordDataInfo>();
                    // The _idref link comes from the vendor's actpay row, found by recnum equal to
                    // vndnum, and is looked up again for every row.
                    fieldList.Add(new RecordDataInfo("_idref", MiddleMan.GetField(transaction, "actpay", "_idnum", recordFields[1], "recnum")));
                    fieldList.Add(new RecordDataInfo("vndnum", recordFields[1]));
                    fieldList.Add(new RecordDataInfo("trnnum", recordFields[2]));
                    fieldList.Add(new RecordDataInfo("trndte", recordFields[3]));
                    fieldList.Add(new RecordDataInfo("dscrpt", recordFields[4]));
                    // amt199 is parsed by Str_Num_Val and turned back into text, so the stored
                    // value is the parsed number rather than the raw field.
                    fieldList.Add(new RecordDataInfo("amt199", MBString.Str_Num_Val(recordFields[5]).ToString()));                    
                    MiddleMan.AddNewChildRecord(transaction, "privnd", fieldList);

                    currentRecordCount++;

                    if (currentRecordCount >= recordCounter)
                    {
                        currentRecordCount = 0;
                        if (progressPercent < 100)
                            progressPercent++;
                        if (progressBar != null)
                            progressBar.Value = progressBar.Maximum * progressPercent / 100;
                        if (progressForm != null)
                            progressForm.RefreshProgress(progressPercent, string.Empty);
                    }

                    Application.DoEvents();
                }
            }
            else
            {
                // With nothing to add, the whole share is added only when the result stays under
                // 100.
                if (progressPercent < 100 - percentResponsible)
                    progressPercent += percentResponsible;
                if (progressBar != null)
                    progressBar.Value = progressBar.Maximum * progressPercent / 100;
                if (progressForm != null)
                    progressForm.RefreshProgress(progressPercent, string.Empty);
            }
        }
        #endregion

        #region Inventory Methods
        #region Remove Inventory Activity From Archive Books Method
        /// <summary>
        /// Rebuilds stock quantities from the archived year's invhst rows, then deletes invhst rows
        /// on the side being dropped, then cleans invbal and invout for that side. The quantity
        /// pass must come first, because in the working company the deletion below removes those
        /// very rows.
        /// </summary>
        public static void RemoveInventoryActivity(Transaction transaction, int fiscalYearToArchive, bool isArchiveCompany)
        {
            UpdateInventoryQuantities(transaction, fiscalYearToArchive, isArchiveCompany);
            Application.DoEvents();

            // Remove invhst records outside the years being kept.

            string sql = string.Empty;
            if (isArchiveCompany)
            {
                sql = "Select recnum from invhst where postyr > " + fiscalYearToArchive.ToString();
            }
            else
            {
                sql = "Select recnum from invhst where postyr <= " + fiscalYearToArchive.ToString();
            }
            MiddleMan.DeleteRecords(transaction, sql);
            Application.DoEvents();

            // In the archive copy, later ledger references are gone, so future usage is undone. In
            // the working company, only zero-quantity balances with no surviving ledger link are
            // removed.
            if (isArchiveCompany)
            {
                RemoveFutureInventoryUsageRecords(transaction, fiscalYearToArchive);
            }
            else
            {
                RemoveExpiredInventoryBalanceRecords(transaction);
            }
        }        

        /// <summary>
        /// Updates the invqty records based on the current year's invhst records only.
        /// </summary>
        /// <param name="transaction">The database transaction object.</param>
        /// <param name="fiscalYearToArchive">The fiscal year to archive.</param>
        private static void UpdateInventoryQuantities(Transaction transaction, int fiscalYearToArchive, bool isArchiveCompany)
        {
            int locnum = 0;
            int currentLocationNumber = 0;
            // The counter is shared across all parts by ref, so each unknown serial number made
            // during one call of this method gets a distinct suffix.
            int genericSerialNumber = 0;

            string[] parentFieldValues = new string[3];
            string[] childFieldValues = new string[3];
            string[] nestedChildFieldValues = new string[3];

            string parentFieldNames = "recnum,serinv";
            // Stocked parts only (stkitm 1). [1] recnum is the part number, and [2] serinv is read
            // through Convert.ToBoolean of the parsed number, so any nonzero value counts as true.
            string parentSql = "Select " + parentFieldNames + " from tkfprt where stkitm = 1";
            RowData l_ParentRowData = MiddleMan.ReadData(transaction, parentSql);
            List<string> l_ParentFields = l_ParentRowData.GetFieldData();
            int totalParentRecords = l_ParentFields.Count;

            if (totalParentRecords > 0)
            {
                // Going through the tkfprt table, we only need a few fields
                foreach (var l_ParentField in l_ParentFields)
                {
                    parentFieldValues = MBString.ConvertToStringArray(l_ParentField);

                    decimal partNumber = MBString.Str_Num_Val(parentFieldValues[1]);         // recnum
                    bool isSerializedAndTrackedByLocation = Convert.ToBoolean(MBString.Str_Num_Val(parentFieldValues[2]));    // serinv

                    // For the current part number, get the quantities for each location
                    Dictionary<int , decimal> currentYearBeginningBalanceQuantitiesByLocation = new Dictionary<int , decimal>();
                    Dictionary<int , decimal> currentYearUsageByLocation = new Dictionary<int , decimal>();
                    Dictionary<int , decimal> newQuantityByLocation = new Dictionary<int , decimal>();

                    childFieldValues = new string[3];
                    string childFieldNames = "locnum,begqty";
                    // One entry per invqty location of the part. If a location appears twice, the
                    // first row's begqty is kept. Usage and new quantity start at 0 for each
                    // location.
                    string childSql = "Select " + childFieldNames + " from invqty where prtnum = " + partNumber.ToString() + " order by locnum";
                    RowData l_ChildRowData = MiddleMan.ReadData(transaction, childSql);
                    List<string> l_ChildFields = l_ChildRowData.GetFieldData();
                    foreach (var l_ChildField in l_ChildFields)
                    {
                        childFieldValues = MBString.ConvertToStringArray(l_ChildField);

                        int invqtyLocationNumber = (int)MBString.Str_Num_Val(childFieldValues[1]);           // locnum
                        if (!currentYearBeginningBalanceQuantitiesByLocation.ContainsKey(invqtyLocationNumber))  // begqty
                        {
                            currentYearBeginningBalanceQuantitiesByLocation.Add(invqtyLocationNumber, MBString.Str_Num_Val(childFieldValues[2]));
                        }
                        if (!currentYearUsageByLocation.ContainsKey(invqtyLocationNumber))
                        {
                            currentYearUsageByLocation.Add(invqtyLocationNumber, 0);
                        }
                        if (!newQuantityByLocation.ContainsKey(invqtyLocationNumber))
                        {
                            newQuantityByLocation.Add(invqtyLocationNumber, 0);
                        }
                    }

                    Application.DoEvents();

                    // Get the invhst data to subtract from the invqty table
                    nestedChildFieldValues = new string[3];
                    childFieldNames = "locnum,prtqty";
                    // The part's invhst rows of the archived year, ordered by locnum so each
                    // location's rows are consecutive for the grouping loop.
                    childSql = "Select " + childFieldNames + " from invhst where prtnum = " + partNumber.ToString() + " and postyr = " + fiscalYearToArchive.ToString() + " order by locnum";
                    RowData l_NestedChildRowData = MiddleMan.ReadData(transaction, childSql);
                    List<string> l_NestedChildFields = l_NestedChildRowData.GetFieldData();
                    int i_ChildNestedCounter = 0;
                    while (i_ChildNestedCounter < l_NestedChildFields.Count)
                    {
                        nestedChildFieldValues = MBString.ConvertToStringArray(l_NestedChildFields[i_ChildNestedCounter]);

                        // Reset invqty quantities from invhst history table
                        decimal historyQuantityTotal = 0;

                        currentLocationNumber = (int)MBString.Str_Num_Val(nestedChildFieldValues[1]);
                        locnum = currentLocationNumber;
                        // Adds prtqty over consecutive rows of one location. Example: rows (1,
                        // -3), (1, -2), (2, 5) give location 1 a usage of -5, and then location 2
                        // starts.
                        while (currentLocationNumber == locnum)
                        {
                            historyQuantityTotal += MBString.Str_Num_Val(nestedChildFieldValues[2]);             // prtqty

                            i_ChildNestedCounter++;

                            // At the end of the SQL recordset, jump out of the LOOP
                            if (i_ChildNestedCounter == l_NestedChildFields.Count)
                            {
                                locnum = -1;
                            }
                            else
                            {
                                nestedChildFieldValues = MBString.ConvertToStringArray(l_NestedChildFields[i_ChildNestedCounter]);
                                locnum = (int)MBString.Str_Num_Val(nestedChildFieldValues[1]);
                            }
                        }
                        // The indexer adds a key when it is missing, so a location found only in
                        // invhst has its usage recorded, but the write loop below walks only
                        // begqty locations and never writes it.
                        currentYearUsageByLocation[currentLocationNumber] = historyQuantityTotal;
                    }

                    Application.DoEvents();

                    decimal totalNewQuantity = 0;

                    foreach (KeyValuePair<int, decimal> entry in currentYearBeginningBalanceQuantitiesByLocation)
                    {
                        int locationNumber = entry.Key;
                        // The new quantity is begqty plus the year's signed history. Example:
                        // begqty 10 with usage -3 gives 7, and begqty 2 with usage -5 gives -3.
                        newQuantityByLocation[locationNumber] = currentYearBeginningBalanceQuantitiesByLocation[locationNumber] + currentYearUsageByLocation[locationNumber];

                        // if this is the first archive/archived, then we need to prevent the quantities from going negative because they
                        // are currently using expired balance forward quantities as reductions to the current year quantities
                        if (isSerializedAndTrackedByLocation && isArchiveCompany && newQuantityByLocation[locationNumber] < 0)
                        {
                            // Only serialized parts in the archive copy are clamped at 0.
                            // Elsewhere a negative result is written as computed.
                            newQuantityByLocation[locationNumber] = 0;
                        }
                        totalNewQuantity += newQuantityByLocation[locationNumber];

                        // whereClause holds a full select of the part's invqty row at this
                        // location, which Dbs_Upd_Qry uses to find the rows to change.
                        string whereClause = "Select prtnum from invqty where prtnum = " + partNumber.ToString() + " and locnum = " + locationNumber.ToString();
                        if (isArchiveCompany)
                        {
                            // The archive copy sets qtyohn and qtyavl to the same value. This call
                            // takes comma-separated names and values, unlike the tab-separated
                            // lists of IsUpdatedField.
                            MiddleMan.Dbs_Upd_Qry(transaction, whereClause, "qtyohn,qtyavl", newQuantityByLocation[locationNumber].ToString() + "," + newQuantityByLocation[locationNumber].ToString());
                        }
                        else
                        {
                            // The working company instead stores the result as the new opening
                            // quantity.
                            MiddleMan.Dbs_Upd_Qry(transaction, whereClause, "begqty", newQuantityByLocation[locationNumber].ToString());
                        }
                        Application.DoEvents();
                    }

                    // This runs after the quantity writes and uses the clamped values, so no
                    // location is given a negative target.
                    if (isSerializedAndTrackedByLocation && isArchiveCompany)
                    {
                        // For serialized and tracked items, that go into the new year, we need to account for the possibility that the quantity
                        // has been modified after the archive. This means we need to add unknown serial numbers for newly positive quantities and
                        // delete serial numbers for newly reduced quantities.
                        UpdateInventorySerialNumberRecords(transaction, fiscalYearToArchive, partNumber, newQuantityByLocation, ref genericSerialNumber);
                    }

                    // Update tkfprt quantity totals
                    if (isArchiveCompany)
                    {
                        // When GL.Lgr_Inv_Method returns 1, a positive avgcst from the part's
                        // hiscst row for the archived year is written together with the total. A
                        // zero avgcst, or no hiscst row, leaves avgcst alone.
                        if (GL.Lgr_Inv_Method(transaction) == 1)     // InvMthd_Avg
                        {
                            decimal avgcst = 0;
                            string[] hiscstfields = new string[2];
                            string hiscstFieldNames = "avgcst";
                            string hiscstWhereClause = "Select " + hiscstFieldNames + " from hiscst where recnum = " + partNumber.ToString() + " and fsclyr = " + fiscalYearToArchive.ToString();
                            RowData l_hiscstParentRowData = MiddleMan.ReadData(transaction, hiscstWhereClause);
                            List<string> l_hiscstParentFields = l_hiscstParentRowData.GetFieldData();
                            // Only the first returned hiscst row is used.
                            if(l_hiscstParentFields.Count > 0)
                            {
                                hiscstfields = MBString.ConvertToStringArray(l_hiscstParentFields[0]);
                                avgcst = MBString.Str_Num_Val(hiscstfields[1]);
                            }

                            if (avgcst > 0)
                            {
                                MiddleMan.IsUpdatedField(transaction, "tkfprt", "qtyohn\tavgcst", totalNewQuantity.ToString() + "\t" + avgcst.ToString(), partNumber.ToString(), "recnum");
                            }
                            else
                            {
                                MiddleMan.IsUpdatedField(transaction, "tkfprt", "qtyohn", totalNewQuantity.ToString(), partNumber.ToString(), "recnum");
                            }
                        }
                        else
                        {
                            MiddleMan.IsUpdatedField(transaction, "tkfprt", "qtyohn", totalNewQuantity.ToString(), partNumber.ToString(), "recnum");
                        }
                    }

                    Application.DoEvents();
                }
            }
        }

        /// <summary>
        /// Updates the serial numbered inventory parts to add missing unknown serial numbers and remove excess ones based on lot assignments.
        /// </summary>
        /// <param name="transaction">the database transaction object</param>
        /// <param name="fiscalYearToArchive">the year of data that is being removed from the current working company datasource</param>
        /// <param name="partNumber">the part number to update</param>
        /// <param name="newQuantityByLocation">the dictionary containing the part number quantity totals per location after archive</param>
        /// <param name="genericSerialNumber">counter used to generate the unknown serial number</param>
        private static void UpdateInventorySerialNumberRecords(Transaction transaction, int fiscalYearToArchive, decimal partNumber, Dictionary<int, decimal> newQuantityByLocation, ref int genericSerialNumber)
        {
            // get the cut off date to remove the relevant serial numbers
            string dateToDeleteAfter = MBDate.FormatDate(PeriodHelper.GetFiscalYearEndDateForYear(transaction, fiscalYearToArchive));

            // delete the serial numbers for the appropriate part number, for all locations
            string sql = "Select recnum from invser where recnum = " + partNumber.ToString() + " and stkdte > #" + dateToDeleteAfter + "#";
            // Every serial number of the part stocked after the archived year's end is dropped
            // first, across all locations, so the counts below see only stock on hand at year end.
            MiddleMan.DeleteRecords(transaction, sql);

            // now go through each location to add the missing quantities
            foreach (KeyValuePair<int, decimal> kvp in newQuantityByLocation)
            {
                int locationNumber = kvp.Key;
                decimal desiredAmt = kvp.Value;

                // get the count of existing serial numbers for this location
                string selectCountSql = "Select recnum from invser where recnum = " + partNumber.ToString() + " and locnum = " + locationNumber.ToString();
                // The current serial count at this location is compared with the target quantity.
                int recordCount = MiddleMan.Dbs_Qry_Cnt(transaction, selectCountSql);    // number of serial numbers that currently exist in the main array

                // if the quantity is now higher, we need to add generic serial numbers to the main array
                if (recordCount < desiredAmt)
                {
                    // Adds target minus count placeholder rows, each dated at the archived year's
                    // end, a date the deletion filter above does not match. Example: 3 on file and
                    // a target of 5 give two new rows.
                    for (int j = 1; j <= kvp.Value - recordCount; j++)
                    {
                        genericSerialNumber++;

                        // The part's _idnum becomes each new row's _idref, and it is read again
                        // for every row added.
                        string tkfprtIDField = MiddleMan.GetField(transaction, "tkfprt", "_idnum", partNumber.ToString(), "recnum");

                        List<RecordDataInfo> fieldList = new List<RecordDataInfo>();
                        fieldList.Add(new RecordDataInfo("_idref", tkfprtIDField));
                        fieldList.Add(new RecordDataInfo("recnum", partNumber.ToString()));
                        fieldList.Add(new RecordDataInfo("locnum", locationNumber.ToString()));
                        // sernum is UnknownSerialNumber followed by the shared counter, padded
                        // with 0 to six characters.
                        fieldList.Add(new RecordDataInfo("sernum", "UnknownSerialNumber" + MBString.Str_Pad_Str(genericSerialNumber.ToString(), "0", 6)));
                        fieldList.Add(new RecordDataInfo("stkdte", dateToDeleteAfter.ToString()));
                        MiddleMan.AddNewChildRecord(transaction, "invser", fieldList);
                    }
                }

                // if the quantity is now lower, we need to remove the serial numbers read last
                if (recordCount > desiredAmt)
                {
                    int serialNumberCount = 0;
                    // Serial numbers are keyed 1 to n in the order ReadData returns them, and the
                    // highest keys are deleted first.
                    Dictionary<int, string> serialNumbers = new Dictionary<int, string>();
                    string[] childFieldValues = new string[2];
                    string childFieldNames = "sernum";
                    string childSql = "Select " + childFieldNames + " from invser where recnum = " + partNumber.ToString() + " and locnum = " + locationNumber.ToString();
                    RowData l_ChildRowData = MiddleMan.ReadData(transaction, childSql);
                    List<string> l_ChildFields = l_ChildRowData.GetFieldData();
                    foreach (var l_ChildField in l_ChildFields)
                    {
                        childFieldValues = MBString.ConvertToStringArray(l_ChildField);
                            
                        serialNumberCount++;
                        serialNumbers.Add(serialNumberCount, childFieldValues[1]);
                    }

                    // Deletes keys n down to just above the target. Example: 5 on file and a
                    // target of 3 delete keys 5 and 4.
                    for (int k = serialNumbers.Count; k > desiredAmt; k--)
                    {
                        // The serial is padded to 30, upper-cased and has each apostrophe doubled,
                        // so it stays inside the quoted SQL literal. It is then matched against
                        // Ucase$(sernum).
                        string sernum = MBString.Str_Pad_Wrd(serialNumbers[k], 30, false).ToUpper().Replace("'", "''");
                        string deleteSql = "Select recnum from invser where recnum =  " + partNumber.ToString() + " and locnum = " + locationNumber.ToString() + " and Ucase$(sernum) = '" + sernum + " '";
                        MiddleMan.DeleteRecords(transaction, deleteSql);
                    }
                }

                Application.DoEvents();
            }
        }

        /// <summary>
        /// Removes invbal records that have a remaining quantity of zero and have no matching lgrtrn record.
        /// </summary>
        /// <param name="transaction">The database transaction object.</param>
        private static void RemoveExpiredInventoryBalanceRecords(Transaction transaction)
        {
            // Remove all invbal records for which there is no matching lgrtrn record for the first archive/archived year.
            // This is done for the archived year, because invbal records older than that were expired during the year end.

            string invbalFieldNames = "recnum";
            // Candidates are balances with nothing left, that is, qtyrmn equal to 0.
            string invbalSql = "Select " + invbalFieldNames + " from invbal where qtyrmn = 0";
            string[] invbalFields = new string[2];
            RowData l_RowData = MiddleMan.ReadData(transaction, invbalSql);
            List<string> l_ParentFields = l_RowData.GetFieldData();
            int artRecords = l_ParentFields.Count;   // how many invbal records to process
            if (artRecords > 0)
            {
                // get list of invout records for invbal - check each one for a matching lgrtrn.
                // if there are no matching lgrtrn records, we can delete the invbal
                // if there ARE any matching lgrtrn records, we can't.
                
                foreach (var l_ParentField in l_ParentFields)
                {
                    invbalFields = MBString.ConvertToStringArray(l_ParentField);

                    // A candidate with no invout rows at all keeps this true and is deleted.
                    bool canDeleteInvbalRecord = true;     // default to being able to delete the invbal record

                    string[] matchingInvoutFields = new string[2];
                    string matchingInvoutFieldNames = "lgrref";
                    // invout rows for this balance, linked by recnum, that carry a ledger
                    // reference. Each reference is checked against lgrtrn.lgrrec.
                    string matchingInvoutSql = "Select " + matchingInvoutFieldNames + " from invout where lgrref > 0 and recnum = " + invbalFields[1];
                    RowData l_MatchingInvoutRowData = MiddleMan.ReadData(transaction, matchingInvoutSql);
                    List<string> l_MatchingInvoutFields = l_MatchingInvoutRowData.GetFieldData();
                    foreach (var l_MatchingInvoutField in l_MatchingInvoutFields)
                    {
                        matchingInvoutFields = MBString.ConvertToStringArray(l_MatchingInvoutField);

                        // One surviving ledger transaction is enough to keep the balance, so the
                        // scan stops there. This is why the method runs after ledger transactions
                        // are removed.
                        if (MiddleMan.RecordExists(transaction, "lgrtrn", matchingInvoutFields[1], "lgrrec"))
                        {
                            // there is an lgrtrn record still, so we can't delete the invbal
                            canDeleteInvbalRecord = false;
                            break;
                        }
                        Application.DoEvents();
                    }

                    if (canDeleteInvbalRecord)
                    {
                        // need to delete the invbal record - no lgrtrn records exist for this batch of invout records
                        MiddleMan.DeleteRecord(transaction, "invbal", invbalFields[1], "recnum");
                        Application.DoEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Removes invbal/invout records involving future usage that have no matching lgrtrn record.
        /// </summary>
        /// <param name="transaction">The database transaction object.</param>
        /// <param name="fiscalYearToArchive">the year of data that is being archived (from the current working company)</param>
        private static void RemoveFutureInventoryUsageRecords(Transaction transaction, int fiscalYearToArchive)
        {
            List<decimal> arrLgrrefs = new List<decimal>();

            // calculate the ending of the fiscal year being archived, and six months before it
            DateTime endDateOfArchivedFiscalYear = PeriodHelper.GetFiscalYearEndDateForYear(transaction, fiscalYearToArchive);
            // Only rows dated after a point six months before the archived year's end are
            // examined. Older rows are left alone.
            string sixMonthsBeforeEndOfArchivedFiscalYear = MBDate.FormatDate(endDateOfArchivedFiscalYear.AddMonths(-6));

            string invbalFieldNames = "recnum,lgrref";
            // First pass: balances with a ledger reference in that window whose lgrtrn row no
            // longer exists.
            string invbalSql = "Select " + invbalFieldNames + " from invbal where lgrref > 0 and trndte > #" + sixMonthsBeforeEndOfArchivedFiscalYear + "#";
            string[] invbalFields = new string[3];
            RowData l_invbalRowData = MiddleMan.ReadData(transaction, invbalSql);
            List<string> l_invbalFields = l_invbalRowData.GetFieldData();

            // find all invbal records that are affected by the fiscal year to archive
            foreach (var l_invbalField in l_invbalFields)
            {
                invbalFields = MBString.ConvertToStringArray(l_invbalField);

                if (!MiddleMan.RecordExists(transaction, "lgrtrn", invbalFields[2], "lgrrec"))
                {
                    // this lgrref has no matching ledger transaction - the matching invbal/invout checks
                    // must be removed. Only add to the list if it's not already there.
                    decimal lgrref = MBString.Str_Num_Val(invbalFields[2]);             
                    // Each reference is collected once, and then every invbal row carrying it is
                    // deleted in one query.
                    if (!arrLgrrefs.Contains(lgrref))
                    {
                        arrLgrrefs.Add(lgrref);
                    }
                }
                Application.DoEvents();
            }

            // purge the invbal records for the collected ledger references
            foreach (decimal lgrRef in arrLgrrefs)
            {
                string sql = "Select recnum from invbal where lgrref = " + lgrRef.ToString();
                MiddleMan.DeleteRecords(transaction, sql);
                Application.DoEvents();
            }

            // NOW, remove invout records where no further checks exist.
            arrLgrrefs = new List<decimal>();

            // Second pass over invout in the same window. Slots are [1] recnum, [2] trnqty and [3]
            // lgrref.
            invbalFieldNames = "recnum,trnqty,lgrref";
            invbalSql = "Select " + invbalFieldNames + " from invout where lgrref > 0 and trndte > #" + sixMonthsBeforeEndOfArchivedFiscalYear + "#";
            invbalFields = new string[4];
            RowData l_invoutRowData = MiddleMan.ReadData(transaction, invbalSql);
            List<string> l_invoutFields = l_invoutRowData.GetFieldData();

            foreach (var l_invoutField in l_invoutFields)
            {
                invbalFields = MBString.ConvertToStringArray(l_invoutField);

                if (!MiddleMan.RecordExists(transaction, "lgrtrn", invbalFields[3], "lgrrec"))
                {
                    // since there is no matching ledger transaction,
                    // add the transaction quantity back to the qtyrmn of the referenced invbal record
                    decimal lgrref = MBString.Str_Num_Val(invbalFields[3]);

                    // The quantity is returned to the invbal row named by invout.recnum, if that
                    // row survived the first pass. Example: qtyrmn 4 and trnqty 6 give 10.
                    if (MiddleMan.RecordExists(transaction, "invbal", invbalFields[1], "recnum"))
                    {
                        decimal currentRemainingQuantity = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "invbal", "qtyrmn", invbalFields[1], "recnum"));
                        decimal newRemainingQuantity = currentRemainingQuantity + MBString.Str_Num_Val(invbalFields[2]);
                        MiddleMan.IsUpdatedField(transaction, "invbal", "qtyrmn", newRemainingQuantity.ToString(), invbalFields[1], "recnum");                        
                    }

                    // only add this lgrref to the mass deletion list if it hasn't been added already
                    if (!arrLgrrefs.Contains(lgrref))
                    {
                        arrLgrrefs.Add(lgrref);
                    }
                }
                Application.DoEvents();
            }

            // remove invout records for which there no longer exist matching lgrtrn records
            foreach (decimal lgrRef in arrLgrrefs)
            {
                // Runs after every quantity has been returned, so the invout rows are no longer
                // needed for that.
                string sql = "Select recnum from invout where lgrref = " + lgrRef.ToString();
                MiddleMan.DeleteRecords(transaction, sql);
                Application.DoEvents();
            }
        }
        #endregion
        #endregion

        #region Update Archive Company Fiscal Year End and Default Period Method
        /// <summary>
        /// Updates the Archive Company's fiscal year end and default period values in the lgrset table.
        /// </summary>
        /// <param name="transaction">The database transaction object.</param>
        /// <param name="fiscalYear">The fiscalYear being archived.</param>
        /// <param name="period">The period to set for the archive.</param>
        public static void UpdateArchiveFiscalYearEndAndDefaultPeriod(Transaction transaction, int fiscalYear, int period)
        {
            //get end of that fiscal year
            string fyendDate = MBDate.FormatDate(PeriodHelper.GetFiscalYearEndDateForYear(transaction, fiscalYear));
            
            //set the parameters for the update
            string lowLedgerReferenceNumber = MiddleMan.GetField(transaction, "lgrset", "lowlgr", "", "");
            // Both lists end with a trailing tab. fscyrd gets the formatted year-end date and
            // curprd the given period, keyed by the lowlgr value read above.
            string fieldNames = "fscyrd\tcurprd\t";
            string fieldValues = fyendDate + "\t" + period.ToString() + "\t";
            MiddleMan.IsUpdatedField(transaction, "lgrset", fieldNames, fieldValues, lowLedgerReferenceNumber, "lowlgr");                       
        }
        #endregion

        #region Remove Direct Deposit (and Vendor Direct Deposit) Log Entries Method
        /// <summary>
        /// Removes all direct deposit log entries up to the end of the archived fiscal year.
        /// </summary>
        /// <param name="transaction">the database transaction object</param>
        /// <param name="fiscalYearToArchive">the year of data being removed from the current working company datasource</param>
        public static void RemoveDirectDepositLogRecords(Transaction transaction, int fiscalYearToArchive)
        {
            string msctbl_Value = string.Empty;
            // Log entries in the dtalin text are separated by the U+00A5 character.
            string itemSeparator = Convert.ToString('\u00A5');
            DateTime endDateOfFiscalYear = PeriodHelper.GetFiscalYearEndDateForYear(transaction, fiscalYearToArchive);

            // Two passes, one per log: i equal to 1 handles the direct deposit log and i equal to
            // 2 the vendor one.
            for (int i = 1; i < 3; i++)
            {
                string remainingEntries = string.Empty;
                string archivedEntries = string.Empty;

                if (i == 1)
                {
                    msctbl_Value = "DIRECT DEPOSIT LOG";
                }
                else
                {
                    msctbl_Value = "VENDOR DIRECT DEPOSIT LOG";
                }

                // The name is padded to 150 to form the dtanme key. It is used as is for the
                // lookup and upper-cased for the write.
                msctbl_Value = MBString.Str_Pad_Wrd(msctbl_Value, 150, false);

                string logString = MiddleMan.GetField(transaction, "msctbl", "dtalin", msctbl_Value, "dtanme");
                while (logString.IndexOf(itemSeparator) >= 0)
                {
                    // An entry that starts with a 10-character date is kept only if it is dated
                    // after the archived year's end. Entries on or before that date, and entries
                    // without a readable date, are dropped. Each Str_Nxt_Stx call moves logString
                    // past one entry, which advances the loop.
                    if (MBDate.MbIsDate(logString.Substring(0, Math.Min(logString.Length, 10))))
                    {
                        // this is a valid date, check it against the fiscal year that we're removing...
                        DateTime dateOfLogEntry = MBDate.Parse(logString.Substring(0, Math.Min(logString.Length, 10)));
                        if (dateOfLogEntry <= endDateOfFiscalYear)
                        {
                            // this entry belongs to a year we are removing, so it goes away.
                            archivedEntries = MBString.Str_Nxt_Stx(ref logString, itemSeparator);
                        }
                        else
                        {
                            // this entry is newer than the archived year and is preserved.
                            remainingEntries = remainingEntries + MBString.Str_Nxt_Stx(ref logString, itemSeparator) + itemSeparator;
                        }
                    }
                    else    // this entry is NOT in the correct format, just remove it and keep processing
                    {
                        archivedEntries = MBString.Str_Nxt_Stx(ref logString, itemSeparator);
                    }
                }

                // only rewrite the log when an entry was removed
                if (archivedEntries.Length > 0)
                {
                    // The log is written only when an entry was dropped; archivedEntries holds
                    // just the last dropped entry and serves as that flag. Kept entries are
                    // written back, each followed by the separator.
                    MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", remainingEntries, msctbl_Value.ToUpper(), "dtanme");
                }
            }
        }
        #endregion
        #region Delete Ledger Audit Logs

        public static void DeleteLedgerAuditLogs()
        {
            string LedgerAuditHistoryLogFile = "AuditHistoryLog.txt";
            string LedgerAuditLogName = "AuditReport";
            string ext = ".txt";

            // Any exception ends the whole try and is only logged. Files after a failing one stay
            // on disk, and the archive run continues.
            try
            {
                // The file name is appended to CompanyDataFolderUNC directly, with no separator
                // added here.
                String AuditHistoryLog = PathHelper.CompanyDataFolderUNC + LedgerAuditHistoryLogFile;
                MBFile.Delete(AuditHistoryLog);
                // Matches every AuditReport*.txt file in the company data folder.
                string[] FilesToDelete = Directory.GetFiles(PathHelper.CompanyDataFolderUNC, LedgerAuditLogName + "*" + ext);
                foreach (string file in FilesToDelete)
                {
                    MBFile.Delete(file);
                }
            }
            catch (Exception ex)
            {
                // This file is normally locked in the ledger company, so can't be deleted.
                Log.Exception(ex);
            }
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Gets the highest lgrrec in lgrtrn (the last lgrref number)
        /// </summary>
        /// <param name="transaction">the database transaction object</param>
        /// <returns>The last ledger reference number, or 0 if there is none.</returns>
        public static int GetLastLedgerReferenceNumber(Transaction transaction)
        {            
            string sql = "Select lgrrec from lgrtrn Order By lgrrec desc";
            string relationalSQL = string.Empty;
            // The select is sorted by lgrrec descending and ReadData is given " top 1 ", so the
            // first row holds the highest lgrrec.
            RowData l_RowData = MiddleMan.ReadData(transaction, sql, true, out relationalSQL, " top 1 ", false, false);
            string[] fields = new string[2];
            // With no rows the method returns 0, which the caller treats as nothing to record.
            if (l_RowData.Count() > 0)
            {
                List<string> l_ParentFields = l_RowData.GetFieldData();
                fields = MBString.ConvertToStringArray(l_ParentFields[0]);
                // The parsed value is truncated to int before it is returned.
                return (int)MBString.Str_Num_Val(fields[1]);
            }
            return 0;
        }
        #endregion
    }
}
