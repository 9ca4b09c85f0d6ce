/*
 * Rolls a company's books forward past an archived fiscal year, in two directions.
 * RemoveFutureYearsFromArchive trims a copied archive data set down to the archived year.
 * RemoveArchiveYearFromBooks strips that year out of the live data at GlobalConstants.DtaPth and
 * carries its totals into opening balances. Both call the same helpers with an isArchiveCompany
 * flag: customer, vendor, client, equipment, ledger account and subaccount balances are recomputed
 * first, and only then are ledger transactions, inventory history and period records deleted,
 * because the balance steps read the rows the later steps remove. Queries fill 1-based string
 * arrays one row at a time, and many loops sum sorted rows until their key changes.
 */
using System;
using PeriodHelper = ZalriRix.BusinessLogic.PeriodHelper;
using ProductEdition = ZalriRix.BusinessLogic.ProductEdition;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.StringUtilities;
using ProgressIndicator = ZalriRix.BusinessLogic.ProgressIndicator;

namespace ZalriRix.MasterBuilder.Data
{
    /// <summary>
    /// Has only static members and keeps no state between calls. Each routine works on the data set
    /// given by its dataPath argument or, for the live-books routines, on GlobalConstants.DtaPth,
    /// so callers must run them in the order the two driver methods use.
    /// </summary>
    internal class ArchiveProcessor
    {
        /// <summary>
        /// Number of periods assumed for one fiscal year. Income activity is summed over periods 1
        /// through 12, carried balances are read at period 12, and the archive's current period is
        /// set to this value at the end.
        /// </summary>
        private const int fiscalYearNumberOfPeriods = 12;
        /// <summary>
        /// Account types below this value are treated as carrying a running balance, so their
        /// period-12 balance becomes the next opening figure. This type and every higher type
        /// instead have the year's activity folded into the retained-earnings total.
        /// </summary>
        private const int firstIncomeStatementAccountType = 11;
        /// <summary>
        /// Among the folded types, those up to and including this value are added to the
        /// retained-earnings total and those above it are subtracted. For example, a type 11
        /// account with 5000 of activity and a type 13 account with 3000 give a net of 2000.
        /// </summary>
        private const int lastIncomeAccountType = 12;
        /// <summary>
        /// Value LedgerProcessor.Lgr_Inv_Method must return for the archive's part records to get
        /// the archived year's average cost from hiscst written back together with the quantity.
        /// </summary>
        private const int averageCostValuationMethod = 1;

        /// <summary>
        /// Positions in GlobalConstants.LgrDed. The value at each position is the ledger account
        /// number used to filter ledger lines (lgtnln.lgract) when a table's balances are
        /// recomputed, here for actrec.
        /// </summary>
        private const int receivablesLedgerIndex = 1;
        /// <summary>
        /// LgrDed position whose ledger account filters the lines used for reccln balances.
        /// </summary>
        private const int serviceReceivablesLedgerIndex = 2;
        /// <summary>
        /// LgrDed position whose ledger account supplies the debits and credits that move an eqpmnt
        /// record's capital figure (begcap / capend).
        /// </summary>
        private const int equipmentCostLedgerIndex = 4;
        /// <summary>
        /// LgrDed position whose ledger account supplies the movement of an eqpmnt record's
        /// depreciation figure (begdep / depend).
        /// </summary>
        private const int accumulatedDepreciationLedgerIndex = 5;
        /// <summary>
        /// LgrDed position whose ledger account filters the lines used for actpay balances.
        /// </summary>
        private const int payablesLedgerIndex = 6;
        /// <summary>
        /// LgrDed position whose ledger account supplies the movement of an eqpmnt record's loan
        /// figure (beglon / lonend).
        /// </summary>
        private const int longTermDebtLedgerIndex = 7;
        /// <summary>
        /// LgrDed position whose value is both the lgract record number of the retained-earnings
        /// account and the key used to create it when it is missing.
        /// </summary>
        private const int retainedEarningsLedgerIndex = 9;

        /// <summary>
        /// Recomputes each actrec, reccln or actpay record's balance from the archived year's
        /// ledger lines on the table's ledger account, grouped by the line's subaccount, which is
        /// matched against the table's recnum. The archive copy gets the result in endbal. The live
        /// books get it in begbal, so the year's activity becomes part of the opening figure. Any
        /// other table name returns before anything is opened or changed.
        /// </summary>
        public static void UpdateJobVendorOrClientBalances(string dataPath, string tableName, int fiscalYearToArchive, bool isArchiveCompany)
        {
            CBFunctions.Dbs_Cls_All();

            // Subaccounts that received a computed balance. The archive-only second pass uses this
            // list to skip them. Contains is a linear scan, so each lookup costs time in
            // proportion to the list length.
            List<decimal> completedRecords = new List<decimal>();
            int recordsProcessed = 0;
            int outputCount = 0;
            var currentJbcVndClc = new decimal(0);
            string qualifier = string.Empty;
            switch (tableName.ToLower())
            {
                case "actrec":
                    qualifier = " and lgtnln.lgract = " + GlobalConstants.LgrDed[receivablesLedgerIndex];
                    break;
                case "reccln":
                    qualifier = " and lgtnln.lgract = " + GlobalConstants.LgrDed[serviceReceivablesLedgerIndex];
                    break;
                case "actpay":
                    qualifier = " and lgtnln.lgract = " + GlobalConstants.LgrDed[payablesLedgerIndex];
                    break;
                default:
                    return;
            }
            // fill string arrays and integer arrays w what the Dbs_Opn_Qry
            // function will need to do its job
            string[] query = new string[4];
            // The arrays are filled by the query calls. Values are read from query index 1 onward
            // in the order of the fields string, so query[1] is subact, query[2] the debit and
            // query[3] the credit.
            int[] lens = new int[3];
            string[] typ = new string[3];
            string fields = "lgtnln.subact,lgtnln.dbtamt,lgtnln.crdamt";
            // Only lines whose transaction has status below 3 and postyr equal to the archived
            // year are read. Ordering by subact is what lets the loop below treat each run of
            // equal subact values as one record's activity.
            string queryText = "Select " + fields + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.status < 3 and lgrtrn.postyr = " + fiscalYearToArchive + qualifier + " order by lgtnln.subact";

            // Using the above fields and query text, retrieve all
            // the transactions flagged as ones to be archived
            int ret = CBFunctions.Dbs_Opn_Qry(0, dataPath, queryText, query, ref fields, ref outputCount, ref lens, ref typ, ref recordsProcessed);
            // Each pass of the outer loop handles one subaccount. The inner loop consumes all of
            // that subaccount's rows, so when it stops, query already holds the first row of the
            // next subaccount, or ret is 0 because the rows have run out.
            while (ret != 0)
            {
                decimal totalDebit = new decimal(0);
                decimal totalCredit = new decimal(0);
                decimal balance = new decimal(0);
                var currentVendorOrCustomer = MBString.Str_Num_Val(query[1]);
                currentJbcVndClc = currentVendorOrCustomer;
                // Sums debits and credits while the subaccount stays the same. Because rows are
                // sorted, one subaccount never appears in two separate runs.
                while (currentJbcVndClc == currentVendorOrCustomer)
                {
                    totalDebit += MBString.Str_Num_Val(query[2]);
                    totalCredit += MBString.Str_Num_Val(query[3]);
                    ret = CBFunctions.Dbs_Nxt_Qry(0, query, fields, outputCount, lens, typ);
                    if (ret == 0)
                    {
                        // A key of -1 ends the inner loop once rows run out. The outer loop then
                        // stops because ret is 0.
                        currentJbcVndClc = -1;
                    }
                    else
                    {
                        currentJbcVndClc = MBString.Str_Num_Val(query[1]);
                    }
                }
                // The starting point is the stored begbal in both modes. For the archive copy,
                // endbal therefore equals the opening balance plus the archived year's activity
                // only.
                var jbcVndClcBalSv = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(dataPath, tableName, "begbal", currentVendorOrCustomer.ToString(), "recnum"));
                // Payables grow with credits, the other two tables with debits. For example,
                // begbal 500 with 100 of debits and 40 of credits gives 440 for actpay and 560 for
                // actrec or reccln.
                if (tableName.ToLower() == "actpay")
                {
                    balance = jbcVndClcBalSv + totalCredit - totalDebit;
                }
                else
                {
                    balance = jbcVndClcBalSv + totalDebit - totalCredit;
                }
                // The archive copy keeps begbal and records the year's outcome in endbal. The live
                // books overwrite begbal, which rolls the archived year into the opening balance.
                if (isArchiveCompany)
                {
                    DBFunctions.Dbs_Upd_Fld(dataPath, tableName, "endbal", balance.ToString(), currentVendorOrCustomer.ToString(), "recnum");
                }
                else
                {
                    DBFunctions.Dbs_Upd_Fld(dataPath, tableName, "begbal", balance.ToString(), currentVendorOrCustomer.ToString(), "recnum");
                }
                // Adds each subaccount to the list once, even if its rows were somehow split into
                // separate runs.
                if (!completedRecords.Contains(currentVendorOrCustomer))
                {
                    completedRecords.Add(currentVendorOrCustomer);
                }
                Application.DoEvents();
            }
            // The query is closed before the second pass opens a new one with different array
            // sizes.
            ret = CBFunctions.Dbs_Cls_Qry(ref outputCount, typ);
            // Archive-only second pass. Every record that had no lines in the archived year gets
            // endbal set to its begbal, so all records end up with an ending balance.
            if (isArchiveCompany)
            {
                query = new string[3];
                lens = new int[2];
                typ = new string[2];
                // Table-qualified recnum and begbal. The begbal text in query[2] is written to
                // endbal as it was read, without numeric conversion.
                fields = tableName.ToLower() + ".recnum," + tableName.ToLower() + ".begbal";
                queryText = "Select " + fields + " from " + tableName.ToLower();
                ret = CBFunctions.Dbs_Opn_Qry(0, dataPath, queryText, query, ref fields, ref outputCount, ref lens, ref typ, ref recordsProcessed);
                while (ret != 0)
                {
                    var currentVendorOrCustomer = MBString.Str_Num_Val(query[1]);
                    if (!completedRecords.Contains(currentVendorOrCustomer))
                    {
                        DBFunctions.Dbs_Upd_Fld(dataPath, tableName, "endbal", query[2], currentVendorOrCustomer.ToString(), "recnum");
                        Application.DoEvents();
                    }
                    ret = CBFunctions.Dbs_Nxt_Qry(0, query, fields, outputCount, lens, typ);
                }
                ret = CBFunctions.Dbs_Cls_Qry(ref outputCount, typ);
            }
        }

        /// <summary>
        /// Same roll-forward as the customer and vendor routine, but for eqpmnt, which keeps three
        /// balances per record. Those balances are driven by lines on three ledger accounts, all
        /// grouped by the line's subaccount taken as the eqpmnt recnum. The archive copy gets
        /// capend, depend and lonend, and the live books get begcap, begdep and beglon.
        /// </summary>
        public static void UpdateEquipmentBalances(string dataPath, int fiscalYearToArchive, bool isArchiveCompany)
        {
            CBFunctions.Dbs_Cls_All();

            List<decimal> completedRecords = new List<decimal>();
            int recordsProcessed = 0;
            int outputCount = 0;
            var eqpRecnumSv = new decimal(0);
            // Restricts lines to the capital, depreciation and loan ledger accounts, so each row
            // is sorted into one of three buckets below.
            string qualifier = " and (lgtnln.lgract = " + GlobalConstants.LgrDed[equipmentCostLedgerIndex]
                               + " or lgtnln.lgract = " + GlobalConstants.LgrDed[accumulatedDepreciationLedgerIndex]
                               + " or lgtnln.lgract = " + GlobalConstants.LgrDed[longTermDebtLedgerIndex] + ")";
            //  Define the query that defines which records to process
            // fill string arrays and integer arrays w what the Dbs_Opn_Qry
            // function will need to do its job
            string[] query = new string[5];
            int[] lens = new int[3];
            string[] typ = new string[3];
            string fields = "lgtnln.lgract,lgtnln.subact,lgtnln.dbtamt,lgtnln.crdamt";
            // Rows are ordered only by subact, so one record's capital, depreciation and loan
            // lines may arrive interleaved. Each row is therefore routed by comparing its lgract
            // in query[1], not by position.
            string queryText = "Select " + fields + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.status < 3 and lgrtrn.postyr = " + fiscalYearToArchive + qualifier + " order by lgtnln.subact";

            // Using the above fields and query text, retrieve all
            // the transactions flagged as ones to be archived
            int ret = CBFunctions.Dbs_Opn_Qry(0, dataPath, queryText, query, ref fields, ref outputCount, ref lens, ref typ, ref recordsProcessed);
            while (ret != 0)
            {
                decimal adTotalDebit = new decimal(0);
                decimal adTotalCredit = new decimal(0);
                decimal eqpAdBalance = new decimal(0);
                decimal eqTotalDebit = new decimal(0);
                decimal eqTotalCredit = new decimal(0);
                decimal eqpEqBalance = new decimal(0);
                decimal ltdTotalDebit = new decimal(0);
                decimal ltdTotalCredit = new decimal(0);
                decimal eqpLtdBalance = new decimal(0);
                // Here query[1] is lgract and query[2] is subact, the grouping key. Debits and
                // credits are in query[3] and query[4].
                var currentEqpRecnum = MBString.Str_Num_Val(query[2]);
                eqpRecnumSv = currentEqpRecnum;
                while (eqpRecnumSv == currentEqpRecnum)
                {
                    if (MBString.Str_Num_Val(query[1]) == GlobalConstants.LgrDed[equipmentCostLedgerIndex])
                    {
                        eqTotalDebit += MBString.Str_Num_Val(query[3]);
                        eqTotalCredit += MBString.Str_Num_Val(query[4]);
                    }
                    else if (MBString.Str_Num_Val(query[1]) == GlobalConstants.LgrDed[accumulatedDepreciationLedgerIndex])
                    {
                        adTotalDebit += MBString.Str_Num_Val(query[3]);
                        adTotalCredit += MBString.Str_Num_Val(query[4]);
                    }
                    else if (MBString.Str_Num_Val(query[1]) == GlobalConstants.LgrDed[longTermDebtLedgerIndex])
                    {
                        ltdTotalDebit += MBString.Str_Num_Val(query[3]);
                        ltdTotalCredit += MBString.Str_Num_Val(query[4]);
                    }
                    ret = CBFunctions.Dbs_Nxt_Qry(0, query, fields, outputCount, lens, typ);
                    if (ret == 0)
                    {
                        currentEqpRecnum = -1;
                    }
                    else
                    {
                        currentEqpRecnum = MBString.Str_Num_Val(query[2]);
                    }
                }
                // The three opening figures come back as one string and are taken off in order
                // begcap, begdep, beglon by successive Str_Nxt_Stx calls on the tab.
                var eqBaBalSave = CBFunctions.Dbs_Get_Fld(dataPath, "eqpmnt", "begcap,begdep,beglon", eqpRecnumSv.ToString(), "recnum");
                var eqBaBal = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref eqBaBalSave, "\t"));
                var adBaBal = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref eqBaBalSave, "\t"));
                var ltBaBal = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref eqBaBalSave, "\t"));
                // Capital grows with debits, while depreciation and loan grow with credits. For
                // example, begcap 1000 with 200 of debits gives 1200, begdep 300 with 50 of
                // credits gives 350, and beglon 800 with 100 of debits gives 700.
                eqpAdBalance = adBaBal + adTotalCredit - adTotalDebit;
                eqpEqBalance = eqBaBal + eqTotalDebit - eqTotalCredit;
                eqpLtdBalance = ltBaBal + ltdTotalCredit - ltdTotalDebit;
                if (isArchiveCompany)
                {
                    // Field names and values are parallel tab-separated lists, so their order must
                    // stay the same on both sides.
                    string eqFlds = "capend\tdepend\tlonend";
                    string eqVals = eqpEqBalance + "\t" + eqpAdBalance + "\t" + eqpLtdBalance;
                    DBFunctions.Dbs_Upd_Fld(dataPath, "eqpmnt", eqFlds, eqVals, eqpRecnumSv.ToString(), "recnum");
                }
                else
                {
                    string eqFlds = "begcap\tbegdep\tbeglon";
                    string eqVals = eqpEqBalance + "\t" + eqpAdBalance + "\t" + eqpLtdBalance;
                    DBFunctions.Dbs_Upd_Fld(dataPath, "eqpmnt", eqFlds, eqVals, eqpRecnumSv.ToString(), "recnum");
                }
                if (!completedRecords.Contains(eqpRecnumSv))
                {
                    completedRecords.Add(eqpRecnumSv);
                }
                Application.DoEvents();
            }
            ret = CBFunctions.Dbs_Cls_Qry(ref outputCount, typ);
            // Archive-only second pass. eqpmnt records with no lines in the archived year get
            // their begcap, begdep and beglon copied into capend, depend and lonend.
            if (isArchiveCompany)
            {
                query = new string[5];
                lens = new int[2];
                typ = new string[2];
                fields = "recnum,begcap,begdep,beglon";
                queryText = "Select " + fields + " from eqpmnt";
                ret = CBFunctions.Dbs_Opn_Qry(0, dataPath, queryText, query, ref fields, ref outputCount, ref lens, ref typ, ref recordsProcessed);
                while (ret != 0)
                {
                    var currentEqpRecnum = MBString.Str_Num_Val(query[1]);
                    if (!completedRecords.Contains(currentEqpRecnum))
                    {
                        string eqFlds = "capend\tdepend\tlonend";
                        string eqVals = query[2] + "\t" + query[3] + "\t" + query[4];
                        DBFunctions.Dbs_Upd_Fld(dataPath, "eqpmnt", eqFlds, eqVals, currentEqpRecnum.ToString(), "recnum");
                        Application.DoEvents();
                    }
                    ret = CBFunctions.Dbs_Nxt_Qry(0, query, fields, outputCount, lens, typ);
                }
                ret = CBFunctions.Dbs_Cls_Qry(ref outputCount, typ);
            }
        }

        /// <summary>
        /// Resets every lgract record for the archived year. Accounts whose type is below 11 carry
        /// their period-12 balance forward. Higher types have their 12 periods of activity summed,
        /// and the sums are netted into a retained-earnings total that only the live-books path
        /// posts. The routine then deletes lgrbal rows outside the year the data set should keep.
        /// </summary>
        public static void UpdateLedgerAccounts(string dataPath, int fiscalYearToArchive, bool isArchiveCompany)
        {
            CBFunctions.Dbs_Cls_All();

            // Running net of income-type activity across all accounts: types 11 and 12 add to it,
            // and higher types subtract from it.
            decimal retainedEarnings = new decimal(0);
            string fieldNames = string.Empty;
            string fieldValues = string.Empty;
            int lens = 0;
            int outputCount = 0;
            // fill string arrays and integer arrays w what the Dbs_Opn_Qry
            // function will need to do its job
            string[] query = new string[4];
            int[] lensVariable = new int[2];
            string[] typeVariable = new string[2];
            // query[1] is recnum, query[2] is acttyp and query[3] is endbal. endbal is used only
            // on the live-books path for income-type accounts.
            string fieldsVariable = "recnum,acttyp,endbal";
            string queryTextVariable = "Select" + fieldsVariable + " from lgract order by recnum";

            // Using the above fields and query text, retrieve all
            // the transactions flagged as ones to be archived
            var ret = CBFunctions.Dbs_Opn_Qry(0, dataPath, queryTextVariable, query, ref fieldsVariable, ref outputCount, ref lensVariable, ref typeVariable, ref lens);
            while (ret != 0)
            {   
                var recordNumber = MBString.Str_Num_Val(query[1]);
                var accountType = (int)MBString.Str_Num_Val(query[2]);
                var endingBalance = MBString.Str_Num_Val(query[3]);
                if (accountType < firstIncomeStatementAccountType)
                {
                    // Takes the value LedgerProcessor returns for the archived year at period 12.
                    // The archive stores it as endbal. The live books store it in both strbal and
                    // begbal, so the next year opens at that figure.
                    decimal plugBalance = LedgerProcessor.GetAccountPeriodBalance(dataPath, recordNumber, fiscalYearToArchive, fiscalYearNumberOfPeriods);
                    if (isArchiveCompany)
                    {
                        fieldNames = "endbal";
                        fieldValues = plugBalance.ToString();
                    }
                    else
                    {
                        fieldNames = "strbal\tbegbal";
                        fieldValues = plugBalance.ToString() + "\t" + plugBalance.ToString();
                    }
                }
                else
                {
                    var retainedEarningsIncrement = new decimal(0);
                    // The archived year sits at index 1 of the years array, and the loop reads row
                    // 1 of the returned grid for periods 1 to 12.
                    int[] fiscalYears = new int[2] { 0, fiscalYearToArchive };
                    var balanceByPeriod = LedgerProcessor.GetPeriodBalancesForAccount(dataPath, recordNumber, fiscalYears);
                    for (var i = 1; i < fiscalYearNumberOfPeriods + 1; i++)
                    {
                        retainedEarningsIncrement += balanceByPeriod[1, i];
                    }
                    if (accountType > lastIncomeAccountType)
                    {
                        retainedEarnings -= retainedEarningsIncrement;
                    }
                    else
                    {
                        retainedEarnings += retainedEarningsIncrement;
                    }
                    // The archive copy keeps the year's activity as endbal. The live books zero
                    // strbal and begbal and remove that activity from endbal. For example, endbal
                    // 7000 with 5000 of activity becomes 2000.
                    if (isArchiveCompany)
                    {
                        fieldNames = "endbal";
                        fieldValues = retainedEarningsIncrement.ToString();
                    }
                    else
                    {
                        fieldNames = "strbal\tbegbal\tendbal";
                        fieldValues = "0" + "\t" + "0" + "\t" + (endingBalance - retainedEarningsIncrement);
                    }
                }
                // Writes the field list chosen above to the account, located by recnum.
                DBFunctions.Dbs_Upd_Fld(dataPath, "lgract", fieldNames, fieldValues, recordNumber.ToString(), "recnum");
                Application.DoEvents();
                ret = CBFunctions.Dbs_Nxt_Qry(0, query, fieldsVariable, outputCount, lensVariable, typeVariable);
            }
            ret = CBFunctions.Dbs_Cls_Qry(ref outputCount, typeVariable);

            // The archive copy drops lgrbal rows for years after the archived one. The live books
            // first post the netted income to retained earnings and then drop rows for years
            // before the archived one. The posting must come first because UpdateRetainedEarnings
            // reads and rewrites those period balances.
            if (isArchiveCompany)
            {
                // Remove ledger balance rows for years after the archived year
                var periodSql = "Select recnum from lgrbal where postyr > " + fiscalYearToArchive;
                CBFunctions.Dbs_Qry_Del(dataPath, "lgrbal", periodSql);
                Application.DoEvents();
            }
            else
            {
                // Example: accounts of type 11 and 12 with 8000 of activity and type 13 accounts
                // with 6000 pass 2000 as net income.
                UpdateRetainedEarnings(fiscalYearToArchive, retainedEarnings);
                Application.DoEvents();

                // Remove ledger balance rows for years before the archived year
                var periodSql = "Select recnum from lgrbal where postyr < " + fiscalYearToArchive;
                CBFunctions.Dbs_Qry_Del(dataPath, "lgrbal", periodSql);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Applies the same reset as UpdateLedgerAccounts to every lgrsub record. The account type
        /// comes from each subaccount's parent lgract record. The routine advances the optional
        /// progress targets and finally deletes subbal rows outside the kept year. Unlike the
        /// account routine, it builds no retained-earnings total; income-type subaccounts only have
        /// their own fields reset.
        /// </summary>
        public static void UpdateSubAccounts(string dataPath, int fiscalYearToArchive, ProgressBar progressBar, ProgressIndicator progressForm, int percentResponsible, bool isArchiveCompany)
        {
            string fieldNames = string.Empty;
            string fieldValues = string.Empty;
            int outputCount = 0;
            int progressTracker = 0;
            CBFunctions.Dbs_Cls_All();

            // 'Get the number of subaccounts to process: Advance the progress bar by 1% 
            // 'for each percentResponsible records processed
            string Sql = "Select recnum from lgrsub";
            // The count is used only to pace progress. When there are no subaccounts, the routine
            // skips everything, including the subbal cleanup.
            int subaccountsToUpdate = DBQueryFunctions.Dbs_Qry_Cnt(dataPath, Sql);
            if (subaccountsToUpdate > 0)
            {
                // Example: 900 subaccounts with percentResponsible 9 gives 100, so progress moves
                // one point per 100 records and 9 points in all. With fewer subaccounts than
                // percentResponsible the threshold is 0, and every record moves it, up to 100.
                int recordsThreshold = subaccountsToUpdate / percentResponsible;

                // Progress resumes from where the caller left it: a bar's position converted to a
                // percentage, or the form's own value. When both are given, the form's value wins.
                if (progressBar != null)
                {
                    outputCount = (progressBar.Value * 100) / progressBar.Maximum;
                }

                if (progressForm != null)
                {
                    outputCount = progressForm.GetProgressValue();
                }

                // ' fill string arrays and integer arrays w what the Dbs_Opn_Qry
                // ' function will need to do its job
                int queryRecordCount = 0;
                int subaccountNumber = 0;
                string[] query = new string[4];
                int[] lensVariable = new int[2];
                string[] typeVariable = new string[2];
                // query[1] is recnum, query[2] is the parent account number (ctract) and query[3]
                // is endbal.
                string fieldsVariable = "recnum,ctract,endbal";
                string queryTextVariable = "Select" + fieldsVariable + " from lgrsub order by recnum";

                // ' Using the above fields and query text, retrieve all
                // ' the transactions that fit the criteria defined
                var ret = CBFunctions.Dbs_Opn_Qry(0, dataPath, queryTextVariable, query, ref fieldsVariable, ref subaccountNumber, ref lensVariable, ref typeVariable, ref queryRecordCount);
                while (ret != 0)
                {
                    var recordNumber = MBString.Str_Num_Val(query[1]);
                    var accountNumber = MBString.Str_Num_Val(query[2]);
                    var endingBalance = MBString.Str_Num_Val(query[3]);
                    // The type is looked up on the parent lgract for each row, which costs one
                    // extra read per subaccount.
                    var accountType = (int)MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(dataPath, "lgract", "acttyp", accountNumber.ToString(), "recnum"));
                    if (accountType < firstIncomeStatementAccountType)
                    {
                        // Period-12 balance of this subaccount within its parent account for the
                        // archived year. It becomes endbal in the archive copy, and strbal and
                        // begbal in the live books.
                        var plugBalance = LedgerProcessor.GetSubaccountPeriodBalance(dataPath, accountNumber, recordNumber, fiscalYearToArchive, fiscalYearNumberOfPeriods);
                        if (isArchiveCompany)
                        {
                            fieldNames = "endbal";
                            fieldValues = plugBalance.ToString();
                        }
                        else
                        {
                            fieldNames = "strbal\tbegbal";
                            fieldValues = plugBalance.ToString() + "\t" + plugBalance.ToString();
                        }
                    }
                    else
                    {
                        // 'Retained Earnings account
                        decimal retainedEarningsIncrement = new decimal(0);

                        // 'get total activity by period for prior fiscal years
                        int[] fiscalYears = new int[2] { 0, fiscalYearToArchive };
                        // Same layout as the account routine: the archived year is at index 1, and
                        // row 1 of the grid is summed over periods 1 to 12.
                        var balanceByPeriod = LedgerProcessor.GetPeriodBalancesForSubaccount(dataPath, accountNumber, recordNumber, fiscalYears);
                        for (var i = 1; i < fiscalYearNumberOfPeriods + 1; i++)
                        {
                            retainedEarningsIncrement += balanceByPeriod[1, i];
                        }
                        if (isArchiveCompany)
                        {
                            fieldNames = "endbal";
                            fieldValues = retainedEarningsIncrement.ToString();
                        }
                        else
                        {
                            //The subtraction accounts for the fact that the RE subaccount has already been updated with the increment from prior years. 
                            //If we reset the values to 0, we need to reset it back to what it was prior to removing the archive year
                            fieldNames = "strbal\tbegbal\tendbal";
                            fieldValues = "0" + "\t" + "0" + "\t" + (endingBalance - retainedEarningsIncrement);
                        }
                    }

                    // Subaccounts are located through the actidx key. The key combines the account
                    // and record numbers, each passed through Str_Pad_Str with a space filler and
                    // width 10.
                    string lookupText = MBString.Str_Pad_Str(accountNumber.ToString(), " ", 10) + MBString.Str_Pad_Str(recordNumber.ToString(), " ", 10);
                    DBFunctions.Dbs_Upd_Fld(dataPath, "lgrsub", fieldNames, fieldValues, lookupText, "actidx");
                    progressTracker = progressTracker + 1;
                    // Once enough records have been handled, the percentage goes up by one, capped
                    // at 100. A bar is set to that share of its Maximum, and a form is given the
                    // percentage itself.
                    if (progressTracker >= recordsThreshold)
                    {
                        progressTracker = 0;
                        if (outputCount < 100)
                        {
                            outputCount = outputCount + 1;
                        }

                        if (progressBar != null)
                        {
                            progressBar.Value = (progressBar.Maximum * outputCount) / 100;
                        }

                        if (progressForm != null)
                        {
                            progressForm.RefreshProgress(outputCount, string.Empty);
                        }
                    }
                    Application.DoEvents();
                    ret = CBFunctions.Dbs_Nxt_Qry(0, query, fieldsVariable, subaccountNumber, lensVariable, typeVariable);
                }
                ret = CBFunctions.Dbs_Cls_Qry(ref subaccountNumber, typeVariable);

                // 'Remove future year balances from sub account balances work file
                if (isArchiveCompany)
                {
                    var periodSql = "Select recnum from subbal where postyr > " + fiscalYearToArchive;
                    CBFunctions.Dbs_Qry_Del(dataPath, "subbal", periodSql);
                }
                else
                {
                    var periodSql = "Select recnum from subbal where postyr < " + fiscalYearToArchive;
                    CBFunctions.Dbs_Qry_Del(dataPath, "subbal", periodSql);
                }

                Application.DoEvents();
            }
        }

        /// <summary>
        /// Posts net income into the retained-earnings lgract record on the live data path,
        /// whatever data set the caller is working on. If the record exists, its period-12 balance
        /// plus netIncome goes into strbal, begbal and endbal. If not, a record is created with
        /// netIncome as its figures. In both cases netIncome is then added to every stored period
        /// balance of each available fiscal year after the first.
        /// </summary>
        public static void UpdateRetainedEarnings(int fiscalYearToArchive, decimal netIncome)
        {
            CBFunctions.Dbs_Cls_All();
            decimal endingBalance;
            string fieldNames;
            string fieldValues;
            // Existence check by the recnum held in LgrDed at the retained-earnings position. A
            // non-zero result takes the update branch.
            var qsReRec = CBFunctions.Dbs_Rcd_Ext(GlobalConstants.DtaPth, "lgract", GlobalConstants.LgrDed[retainedEarningsLedgerIndex].ToString(), "recnum");
            if (qsReRec != 0)
            {
                endingBalance = LedgerProcessor.GetAccountPeriodBalance(GlobalConstants.DtaPth, GlobalConstants.LgrDed[retainedEarningsLedgerIndex], fiscalYearToArchive,  fiscalYearNumberOfPeriods);
                endingBalance = endingBalance + netIncome;
                // The same figure goes into all three balance fields. For example, a period-12
                // balance of 1500 plus 2000 of net income gives 3500.
                fieldValues = endingBalance + "\t" + endingBalance + "\t" + endingBalance;
                fieldNames = "strbal\tbegbal\tendbal";
                DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "lgract", fieldNames, fieldValues, GlobalConstants.LgrDed[retainedEarningsLedgerIndex].ToString(), "recnum");
            }
            else
            {
                // The new record is given by field position: the key in slot 1, the name twice,
                // netIncome in slots 7, 8 and 11, and fixed values in slots 12 and 13.
                string[] fields = new string[14];
                fields[1] = GlobalConstants.LgrDed[retainedEarningsLedgerIndex].ToString();
                fields[2] = "Retained Earnings";
                fields[3] = "Retained Earnings";
                fields[7] = netIncome.ToString();
                fields[8] = netIncome.ToString();
                fields[11] = netIncome.ToString();
                fields[12] = "9";
                fields[13] = "2";
                CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "lgract", fields);
            }
            // The loop starts at index 1, so the first year GetAvailableFiscalYears returns is
            // left untouched. In each later year, periods 1 to 12 are raised by netIncome; for
            // example, 1500 becomes 3500 when netIncome is 2000.
            var years = PeriodHelper.GetAvailableFiscalYears(false).ToArray();
            var balanceHistory = LedgerProcessor.GetPeriodBalancesForAccount(GlobalConstants.DtaPth, GlobalConstants.LgrDed[retainedEarningsLedgerIndex], years);
            for (var i = 1; i < years.Length; i++)
            {
                for (var j = 1; j < fiscalYearNumberOfPeriods + 1; j++)
                {
                    var netIncurred = LedgerProcessor.GetAccountPeriodBalance(GlobalConstants.DtaPth, GlobalConstants.LgrDed[retainedEarningsLedgerIndex], years[i], j);
                    LedgerProcessor.SetPeriodBalanceForAccount(GlobalConstants.DtaPth, GlobalConstants.LgrDed[retainedEarningsLedgerIndex], years[i], j, netIncurred + netIncome);
                }
            }
        }

        /// <summary>
        /// For the archive copy, undoes the effect on each invoice of payments posted after the
        /// archived year. This applies to invoices posted in or before that year whose status is
        /// below 5. Each invoice's future payment rows are summed, and the invoice's paid,
        /// discount, open-balance and status fields are then rewritten. Only acrinv, acpinv and
        /// srvinv are handled; any other name returns immediately.
        /// </summary>
        public static void RemoveFuturePaymentsFromInvoices(string archiveDataPath, string invoicesTableName, int fiscalYearToArchive, ProgressBar progressBar, ProgressIndicator progressForm, int percentResponsible)
        {
            string invoicePaymentTableName = string.Empty;
            switch (invoicesTableName.ToLower())
            {
                case "acrinv":
                    invoicePaymentTableName = "acrpmt";
                    break;
                case "acpinv":
                    invoicePaymentTableName = "acppmt";
                    break;
                case "srvinv":
                    invoicePaymentTableName = "srvpmt";
                    break;
                default:
                    return;
            }
            CBFunctions.Dbs_Cls_All();
            int outputCount = 0;
            // Progress resumes from the caller's current position, with the form's value winning
            // when both targets are given.
            if (progressBar != null)
            {
                outputCount = (progressBar.Value * 100) / progressBar.Maximum;
            }

            if (progressForm != null)
            {
                outputCount = progressForm.GetProgressValue();
            }

            string rst03 = string.Empty;
            string rst04 = string.Empty;
            string[] testRePmt = new string[12];
            // Row slots from 1: the invoice's recnum, amtpad, dsctkn, ttlpad, invbal, invnet,
            // dscavl and status, then the payment's amount, dsctkn and aplcrd. The local names
            // below follow slot order, so invBalSv holds amtpad and invBalzSv holds invbal.
            string fieldNames = invoicesTableName + ".recnum," + invoicesTableName + ".amtpad," + invoicesTableName + ".dsctkn," + invoicesTableName + ".ttlpad," + invoicesTableName + ".invbal," + invoicesTableName + ".invnet," + invoicesTableName + ".dscavl," + invoicesTableName + ".status," + invoicePaymentTableName + ".amount," + invoicePaymentTableName + ".dsctkn," + invoicePaymentTableName + ".aplcrd";
            // Joins each qualifying invoice to its payments posted after the archived year.
            // Sorting by invoice recnum keeps one invoice's payments adjacent for the grouping
            // loop.
            string queryText = "Select " + fieldNames + " from " + invoicesTableName + "," + invoicePaymentTableName + "," + invoicesTableName + " left join " + invoicePaymentTableName + " on " + invoicesTableName + ".recnum = " + invoicePaymentTableName + ".recnum where " + invoicesTableName + ".postyr <= " + fiscalYearToArchive + " and " + invoicePaymentTableName + ".postyr > " + fiscalYearToArchive + " and " + invoicesTableName + ".status < 5 order by " + invoicesTableName + ".recnum";
            // Rows are written to a work file named through rst03 and then walked with Dbs_Fst_Fil
            // and Dbs_Nxt_Fil. A positive return is also used as the row count for progress
            // pacing.
            var ret = CBFunctions.Dbs_Qry_Fil("T", 0, archiveDataPath, ref rst04, ref queryText, ref fieldNames, ref rst03);
            if (ret > 0)
            {
                int progResp = ret / percentResponsible;
                int prgCnt = 0;
                int filNum = 0;
                var invRe = DataFunctions.Dbs_Fst_Fil(rst03, out filNum, testRePmt);
                while (invRe != 0)
                {
                    var recno = MBString.Str_Num_Val(testRePmt[1]);
                    var invBalSv = MBString.Str_Num_Val(testRePmt[2]);
                    var dscTknSv = MBString.Str_Num_Val(testRePmt[3]);
                    var ttlPadSv = MBString.Str_Num_Val(testRePmt[4]);
                    var invBalzSv = MBString.Str_Num_Val(testRePmt[5]);
                    var invNetSv = MBString.Str_Num_Val(testRePmt[6]);
                    var dscAvlSv = MBString.Str_Num_Val(testRePmt[7]);
                    var invStaSv = (int)MBString.Str_Num_Val(testRePmt[8]);
                    var totPayment = new decimal(0);
                    var amtPmtRe = new decimal(0);
                    var amtDscRe = new decimal(0);
                    var invReTest = recno;
                    // Sums all future payments of one invoice. The next invoice's first row is
                    // already loaded when recno changes.
                    while (recno == invReTest)
                    {
                        totPayment = totPayment + MBString.Str_Num_Val(testRePmt[9]);
                        amtPmtRe = amtPmtRe + MBString.Str_Num_Val(testRePmt[10]);
                        amtDscRe = amtDscRe + MBString.Str_Num_Val(testRePmt[11]);
                        invRe = DataFunctions.Dbs_Nxt_Fil(rst03, filNum, ref testRePmt);
                        recno = MBString.Str_Num_Val(testRePmt[1]);
                        // When the file is exhausted, the loop breaks after one more read of slot
                        // 1. The outer loop then ends because invRe is 0.
                        if (invRe == 0)
                        {
                            break;
                        }
                    }
                    // The invoice is touched only when the future payments moved something; an
                    // all-zero sum leaves it unchanged.
                    decimal totNet = totPayment + amtPmtRe + amtDscRe;
                    if (totNet != new decimal(0))
                    {
                        // Example: amtpad 800, dsctkn 30, ttlpad 1000, invbal 0, and future
                        // payments of 300 amount, 20 discount and 0 applied credit. These give
                        // totNet 320, amtpad 500, dsctkn 10, ttlpad 680, invbal 320, and dscavl
                        // raised by 20.
                        var amtPadDif = invBalSv - totPayment;
                        var dscTknDif = dscTknSv - amtPmtRe - amtDscRe;
                        var ttlPadDif = ttlPadSv - totNet;
                        var ttlPadSum = invBalzSv + totNet;
                        var invNetSum = invNetSv + totNet;
                        var newDscAvl = dscAvlSv + amtPmtRe;
                        var invStaSum = invStaSv;
                        // Status 4 goes with a zero balance. An invoice reopened to a non-zero
                        // balance drops from 4 to 1, and one left at zero moves to 4.
                        if (ttlPadSum != new decimal(0) && invStaSv == 4)
                        {
                            invStaSum = 1;
                        }
                        else if (ttlPadSum == new decimal(0) && invStaSv != 4)
                        {
                            invStaSum = 4;
                        }
                        string fieldsStrRePmt = "status\tdsctkn\tamtpad\tttlpad\tinvbal\tinvnet\tdscavl";
                        string valuesStrRePmt = invStaSum + "\t" + dscTknDif + "\t" + amtPadDif + "\t" + ttlPadDif + "\t" + ttlPadSum + "\t" + invNetSum + "\t" + newDscAvl;
                        DBFunctions.Dbs_Upd_Fld(archiveDataPath, invoicesTableName, fieldsStrRePmt, valuesStrRePmt, invReTest.ToString(), "recnum");
                        Application.DoEvents();
                    }
                    prgCnt = prgCnt + 1;
                    if (prgCnt >= progResp)
                    {
                        prgCnt = 0;
                        if (outputCount < 100)
                        {
                            outputCount = outputCount + 1;
                        }

                        if (progressBar != null)
                        {
                            progressBar.Value = (progressBar.Maximum * outputCount) / 100;
                        }

                        if (progressForm != null)
                        {
                            progressForm.RefreshProgress(outputCount, string.Empty);
                        }
                    }
                    Application.DoEvents();
                }
            }
        }
        
        /// <summary>
        /// Runs only in the Canada product edition. Reverses, on the archive copy, holdback
        /// billings made after the archived year. Each detail line of a type-3 invoice posted
        /// later, with status below 5, names in invrec the invoice it billed. When that invoice was
        /// posted in the archived year, the line's price is taken back off its hldbll and its
        /// hldrem is recomputed.
        /// </summary>
        public static void RemoveFutureHoldbackBillingsFromInvoices(string archiveDataPath, string invoicesTableName, int fiscalYearToArchive)
        {
            //  Not implemented in US 
            if (AppInit.GateKeeper.GetProductEdition() == ProductEdition.Canada)
            {
                string detailTableName = string.Empty;
                switch (invoicesTableName.ToLower())
                {
                    case "acrinv":
                        detailTableName = "arivln";
                        break;
                    case "acpinv":
                        detailTableName = "apivln";
                        break;
                    default:
                        return;
                }
                CBFunctions.Dbs_Cls_All();
                string qry = string.Empty;
                string chrTmp = string.Empty;
                string[] gtr = new string[3];
                string fldStr = detailTableName + ".invrec," + detailTableName + ".linprc";
                // Left join from later type-3 invoices to their detail lines. gtr[1] is the line's
                // invrec and gtr[2] its linprc.
                string qryStr = "Select " + fldStr + " from " + invoicesTableName + "," + detailTableName + "," + invoicesTableName + " left join " + detailTableName + " on " + invoicesTableName + ".recnum = " + detailTableName + ".recnum where " + invoicesTableName + ".invtyp = 3 and " + invoicesTableName + ".status < 5 and " + invoicesTableName + ".postyr > " + fiscalYearToArchive;
                var ret = CBFunctions.Dbs_Qry_Fil("T", 0, archiveDataPath, ref qry, ref qryStr, ref fldStr, ref chrTmp);
                if (ret > 0)
                {
                    int lngCtr = 0;
                    var pstRs = DataFunctions.Dbs_Fst_Fil(chrTmp, out lngCtr, gtr);
                    while (pstRs != 0)
                    {
                        var lngTmpInvRec = MBString.Str_Num_Val(gtr[1]);
                        var lngTmpLinAmt = MBString.Str_Num_Val(gtr[2]);
                        // The referenced invoice's postyr, hldamt and hldbll are read as one
                        // string and split in that order.
                        string chrTMP = CBFunctions.Dbs_Get_Fld(archiveDataPath, invoicesTableName, "postyr,hldamt,hldbll", lngTmpInvRec.ToString(), "recnum");
                        var tmpYearNo = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref chrTMP, "\t"));
                        var tmpOrgBll = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref chrTMP, "\t"));
                        var tmpSavBll = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref chrTMP, "\t"));
                        if (tmpYearNo == fiscalYearToArchive)
                        {
                            // Example: hldamt 1000, hldbll 600 and a line of 200 give hldbll 400
                            // and hldrem 600.
                            var tmpNewBll = tmpSavBll - lngTmpLinAmt;
                            var tmpNewRem = tmpOrgBll - tmpNewBll;
                            string chrFDS = "hldbll\thldrem";
                            string chrVLS = tmpNewBll + "\t" + tmpNewRem;
                            DBFunctions.Dbs_Upd_Fld(archiveDataPath, invoicesTableName, chrFDS, chrVLS, lngTmpInvRec.ToString(), "recnum");
                        }
                        pstRs = DataFunctions.Dbs_Nxt_Fil(chrTmp, lngCtr, ref gtr);
                        Application.DoEvents();
                    }
                }
            }
        }

        /// <summary>
        /// Deletes ledger transactions, newer than the archived year in the archive copy or up to
        /// and including it in the live books. For each header it first removes the matching lgtnln
        /// lines, the elcrcp rows tied to its lgrrec, and its attachments. All headers are then
        /// deleted in one query, after the loop, because the loop reads the headers to find their
        /// dependents.
        /// </summary>
        public static void RemoveLedgerTransactionRecords(string dataPath, int fiscalYearToArchive, ProgressBar progressBar, ProgressIndicator progressForm, int percentResponsible, bool isArchiveCompany)
        {
            int progressTrackingCounter = 0;
            int outputCount = 0;
            CBFunctions.Dbs_Cls_All();
            DropManager atchMgr = new DropManager();

            // 'Get the number of transaction records to process: Advance the progress bar by 1% 
            // 'for each percentResponsible records processed
            var messageText = string.Empty;
            if (isArchiveCompany)
            {
                messageText = "Select recnum from lgrtrn where postyr > " + fiscalYearToArchive;
            }
            else
            {
                messageText = "Select recnum from lgrtrn where postyr <= " + fiscalYearToArchive;
            }

            // Counts the headers to be removed so progress can move one point per count /
            // percentResponsible rows. With no headers the routine does nothing.
            var transactionCount = DBQueryFunctions.Dbs_Qry_Cnt(dataPath, messageText);
            if (transactionCount > 0)
            {
                var recordsThreshold = transactionCount / percentResponsible;
                if (progressBar != null)
                    outputCount = (progressBar.Value * 100) / progressBar.Maximum;

                if (progressForm != null)
                    outputCount = progressForm.GetProgressValue();  

                // fill string arrays and integer arrays w what the Dbs_Opn_Qry
                // function will need to do its job
                string queryText;
                int queryRecordCount = 0;
                int ledgerRow = 0;
                string fieldsForQuery;
                string reElcrcp;
                string[] query = new string[3];
                int[] lensVariable = new int[2];
                string[] typeVariable = new string[2];
                // query[1] is the header recnum, which keys lgtnln and the attachments, and
                // query[2] is lgrrec, which keys elcrcp.
                fieldsForQuery = "recnum,lgrrec";
                if (isArchiveCompany)
                {
                    queryText = "Select " + fieldsForQuery + " from lgrtrn where lgrtrn.postyr > " + fiscalYearToArchive + " order by recnum";
                }
                else
                {
                    queryText = "Select " + fieldsForQuery + " from lgrtrn where lgrtrn.postyr <= " + fiscalYearToArchive + " order by recnum";
                }

                // Using the above fields and query text, retrieve all
                // the transactions flagged as ones to be archived
                int ret = CBFunctions.Dbs_Opn_Qry(0, dataPath, queryText, query, ref fieldsForQuery, ref ledgerRow, ref lensVariable, ref typeVariable, ref queryRecordCount);
                while (ret != 0)
                {
                    // ' Get values retrieved from the query
                    var ledgerTransactionRecNo = MBString.Str_Num_Val(query[1]);
                    var ledgerRecnum = MBString.Str_Num_Val(query[2]);

                    // ' Remove transaction from ledger transactions detail
                    string ledgerTransactionQuery = "Select recnum from lgtnln where recnum = " + ledgerTransactionRecNo;
                    CBFunctions.Dbs_Qry_Del(dataPath, "lgtnln", ledgerTransactionQuery);
                    Application.DoEvents();

                    // ' Remove any Export Payment Detail associated with the transaction
                    reElcrcp = "Select lgrrec from elcrcp where lgrrec = " + ledgerRecnum;
                    CBFunctions.Dbs_Qry_Del(dataPath, "elcrcp", reElcrcp);
                    Application.DoEvents();

                    //' Remove attachments
                    atchMgr.DeleteAttachments("lgrtrn", ledgerTransactionRecNo, false);
                    Application.DoEvents();

                    //' Update the number-of-records-processed counter
                    progressTrackingCounter = progressTrackingCounter + 1;
                    if (progressTrackingCounter >= recordsThreshold)
                    {
                        progressTrackingCounter = 0;
                        if (outputCount < 100)
                        {
                            outputCount++;
                        }
                        if (progressBar != null)
                        {
                            progressBar.Value = (progressBar.Maximum * outputCount) / 100;
                        }
                        if (progressForm != null)
                        {
                            progressForm.RefreshProgress(outputCount, string.Empty);
                        }
                    }
                    Application.DoEvents();
                    ret = CBFunctions.Dbs_Nxt_Qry(0, query, fieldsForQuery, ledgerRow, lensVariable, typeVariable);
                }
                ret = CBFunctions.Dbs_Cls_Qry(ref ledgerRow, typeVariable);
                // ' Remove the transaction records
                string messageText2 = string.Empty;
                if (isArchiveCompany)
                {
                    messageText2 = "Select recnum from lgrtrn where postyr > " + fiscalYearToArchive;
                }
                else
                {
                    messageText2 = "Select recnum from lgrtrn where postyr <= " + fiscalYearToArchive;
                }
                // Uses the same year condition as the loop, so exactly the headers whose
                // dependents were just removed are deleted.
                CBFunctions.Dbs_Qry_Del(dataPath, "lgrtrn", messageText2);
            }
        }

        public static void RemoveFutureYearsFromArchive(string archiveDataPath, int fiscalYearOfArchive, ProgressBar progressBar)
        {
            // Bar-only entry point; the form argument is null.
            RemoveFutureYearsFromArchive(archiveDataPath, fiscalYearOfArchive, progressBar, null);
        }

        public static void RemoveFutureYearsFromArchive(string archiveDataPath, int fiscalYearOfArchive, ProgressIndicator progressForm)
        {
            // Form-only entry point; the bar argument is null.
            RemoveFutureYearsFromArchive(archiveDataPath, fiscalYearOfArchive, null, progressForm);
        }

        /// <summary>
        /// Trims an archive copy to the archived year. Customer, vendor and client balances and
        /// invoice payments are settled before that data set's later invoices and payments are
        /// deleted. Equipment, ledger accounts and subaccounts are reset before ledger transactions
        /// are removed. Inventory is handled after that, because RemoveFutureInventoryUsageRecords
        /// treats a missing ledger record as purged. Period records are deleted last, and the
        /// fiscal year end and current period are set.
        /// </summary>
        private static void RemoveFutureYearsFromArchive(string archiveDataPath, int fiscalYearOfArchive, ProgressBar progressBar, ProgressIndicator progressForm)
        {
            string qryStr = string.Empty;
            int percentResponsible = 0;
            // Clean up customer invoices and payments

            // Update AR balances for future year activity
            UpdateJobVendorOrClientBalances(archiveDataPath, "actrec", fiscalYearOfArchive, true);
            if (progressBar != null)
            {
                // A bar is set to a share of its Maximum, while a form receives its own, smaller
                // figures. The two scales differ, and each step moves only one of them when just
                // one target is given.
                progressBar.Value = (progressBar.Maximum * 8) / 100;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(2, string.Empty);
            }
            Application.DoEvents();

            // Update invoice payments to remove those that occurred in a future year
            percentResponsible = 3;
            RemoveFuturePaymentsFromInvoices(archiveDataPath, "acrinv", fiscalYearOfArchive, progressBar, progressForm, percentResponsible);
            Application.DoEvents();

            // Update invoice holdback billings to remove those that occurred in a future year
            RemoveFutureHoldbackBillingsFromInvoices(archiveDataPath, "acrinv", fiscalYearOfArchive);
            if (progressBar != null)
            {
                progressBar.Value = (progressBar.Maximum * 12) / 100;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(6, string.Empty);
            }
            Application.DoEvents();

            // Remove transactions in the future year
            qryStr = "Select recnum from acrinv where postyr > " + fiscalYearOfArchive;
            // Later invoices are deleted only after RemoveFuturePaymentsFromInvoices has taken
            // their payments off the earlier invoices.
            CBFunctions.Dbs_Qry_Del(archiveDataPath, "acrinv", qryStr);
            Application.DoEvents();

            // Unlike the other payment tables, acrpmt rows are deleted only when actper is above 0
            // as well as posted after the year.
            qryStr = "Select recnum from acrpmt where actper > 0 and postyr > " + fiscalYearOfArchive;
            CBFunctions.Dbs_Qry_Del(archiveDataPath, "acrpmt", qryStr);
            if (progressBar != null)
            {
                progressBar.Value = (progressBar.Maximum * 13) / 100;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(7, string.Empty);
            }
            Application.DoEvents();

            // Clean up AP invoices and payments 
            UpdateJobVendorOrClientBalances(archiveDataPath, "actpay", fiscalYearOfArchive, true);
            if (progressBar != null)
            {
                progressBar.Value = (progressBar.Maximum * 14) / 100;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(8, string.Empty);
            }
            Application.DoEvents();

            percentResponsible = 5;
            RemoveFuturePaymentsFromInvoices(archiveDataPath, "acpinv", fiscalYearOfArchive, progressBar, progressForm, percentResponsible);
            Application.DoEvents();
            
            RemoveFutureHoldbackBillingsFromInvoices(archiveDataPath, "acpinv", fiscalYearOfArchive);
            if (progressBar != null)
            {
                progressBar.Value = (progressBar.Maximum * 20) / 100;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(14, string.Empty);
            }
            Application.DoEvents();

            qryStr = "Select recnum from acpinv where postyr > " + fiscalYearOfArchive;
            CBFunctions.Dbs_Qry_Del(archiveDataPath, "acpinv", qryStr);
            Application.DoEvents();

            qryStr = "Select recnum from acppmt where postyr > " + fiscalYearOfArchive;
            CBFunctions.Dbs_Qry_Del(archiveDataPath, "acppmt", qryStr);
            if (progressBar != null)
            {
                progressBar.Value = (progressBar.Maximum * 21) / 100;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(15, string.Empty);
            }
            Application.DoEvents();

            // Clean up Service Client invoices and payments
            UpdateJobVendorOrClientBalances(archiveDataPath, "reccln", fiscalYearOfArchive, true);
            if (progressBar != null)
            {
                progressBar.Value = (progressBar.Maximum * 22) / 100;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(16, string.Empty);
            }
            Application.DoEvents();

            percentResponsible = 5;
            RemoveFuturePaymentsFromInvoices(archiveDataPath, "srvinv", fiscalYearOfArchive, progressBar, progressForm, percentResponsible);
            Application.DoEvents();
            
            qryStr = "Select recnum from srvinv where postyr > " + fiscalYearOfArchive;
            CBFunctions.Dbs_Qry_Del(archiveDataPath, "srvinv", qryStr);
            Application.DoEvents();
            qryStr = "Select recnum from srvpmt where postyr > " + fiscalYearOfArchive;
            CBFunctions.Dbs_Qry_Del(archiveDataPath, "srvpmt", qryStr);
            if (progressBar != null)
            {
                progressBar.Value = (progressBar.Maximum * 28) / 100;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(22, string.Empty);
            }
            Application.DoEvents();

            // Remove service activity
            qryStr = "Select recnum from invalc where postyr > " + fiscalYearOfArchive;
            CBFunctions.Dbs_Qry_Del(archiveDataPath, "invalc", qryStr);
            Application.DoEvents();

            // Remove fixed asset transactions and set balances
            UpdateEquipmentBalances(archiveDataPath, fiscalYearOfArchive, true);
            if (progressBar != null)
            {
                progressBar.Value = (progressBar.Maximum * 29) / 100;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(23, string.Empty);
            }
            Application.DoEvents();

            //  ' Remove job cost transactions

            qryStr = "Select recnum from jobcst where postyr > " + fiscalYearOfArchive;
            CBFunctions.Dbs_Qry_Del(archiveDataPath, "jobcst", qryStr);
            if (progressBar != null)
            {
                progressBar.Value = (progressBar.Maximum * 31) / 100;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(25, string.Empty);
            }
            Application.DoEvents();

            // Remove fixed asset cost and revenue transactions
            qryStr = "Select recnum from eqpcst where postyr > " + fiscalYearOfArchive;
            CBFunctions.Dbs_Qry_Del(archiveDataPath, "eqpcst", qryStr);
            Application.DoEvents();
            qryStr = "Select recnum from eqprvw where postyr > " + fiscalYearOfArchive;
            CBFunctions.Dbs_Qry_Del(archiveDataPath, "eqprvw", qryStr);
            if (progressBar != null)
            {
                progressBar.Value = (progressBar.Maximum * 32) / 100;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(26, string.Empty);
            }
            Application.DoEvents();

            // GL Accounts
            UpdateLedgerAccounts(archiveDataPath, fiscalYearOfArchive, true);
            if (progressBar != null)
            {
                progressBar.Value = (progressBar.Maximum * 34) / 100;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(28, string.Empty);
            }
            Application.DoEvents();

            // GL Subaccounts
            percentResponsible = 9;
            UpdateSubAccounts(archiveDataPath, fiscalYearOfArchive, progressBar, progressForm, percentResponsible, true);
            Application.DoEvents();
            // Test hook to stop the job before removing ledger transactions
            if (GlobalConstants.gblnQATestArchivingFailure && MBMessageBox.mbMsgBox("QA TEST HOOK: Do you want to simulate an archiving failure?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
            {
                throw new Exception("YOU PULLED THE PLUG BEFORE I WAS FINISHED!!!");
            }
            // Gives the ledger removal enough points to land at about 96 on each scale. On a bar:
            // 34 + 9 for subaccounts + 53. On a form: 28 + 9 + 59. A form therefore gets 59 when
            // given, even if a bar is also given.
            if (progressBar != null)
            {
                percentResponsible = 53;
            }
            if (progressForm != null)
            {
                percentResponsible = 59;
            }
            RemoveLedgerTransactionRecords(archiveDataPath, fiscalYearOfArchive, progressBar, progressForm, percentResponsible, true);
            Application.DoEvents();
            // Runs after ledger removal so that usage rows whose lgrref no longer matches an
            // lgrtrn record are recognised as belonging to removed activity.
            RemoveInventoryActivity(archiveDataPath, fiscalYearOfArchive, true);
            // ' Remove  historical inventory cost records

            qryStr = "Select recnum from hiscst where fsclyr > " + fiscalYearOfArchive;
            CBFunctions.Dbs_Qry_Del(archiveDataPath, "hiscst", qryStr);
            if (progressBar != null)
            {
                progressBar.Value = (progressBar.Maximum * 98) / 100;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(98, string.Empty);
            }
            Application.DoEvents();
            UpdatePeriodStatusRecords(archiveDataPath, fiscalYearOfArchive, true);
            Application.DoEvents();

            // ' Update the archive company fiscal year end and
            // ' current period to the elapsed period
            //' of the archived year

            UpdateArchiveFiscalYearEndAndDefaultPeriod(archiveDataPath, fiscalYearOfArchive, fiscalYearNumberOfPeriods);
            if (progressBar != null)
            {
                progressBar.Value = 100;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(100, string.Empty);
            }
            Application.DoEvents();
            CBFunctions.Dbs_Cls_All();
        }

        public static void RemoveArchiveYearFromBooks(int fiscalYearOfArchive, ProgressBar progressBar, out bool simulateRollbackFailure)
        {
            // Bar-only entry point; the form argument is null.
            RemoveArchiveYearFromBooks(fiscalYearOfArchive, progressBar, null, out simulateRollbackFailure);
        }

        public static void RemoveArchiveYearFromBooks(int fiscalYearOfArchive, ProgressIndicator progressForm, out bool simulateRollbackFailure)
        {
            // Form-only entry point; the form drives progress.
            RemoveArchiveYearFromBooks(fiscalYearOfArchive, null, progressForm, out simulateRollbackFailure);
        }

        /// <summary>
        /// Removes the archived year from the live books at GlobalConstants.DtaPth. Balances are
        /// rolled into opening figures, and the year's invoices, payments and activity get actper
        /// or actprd set to 0. Ledger accounts and subaccounts are reset, and the prior-year
        /// checks, credit-card and 1099 work files are rebuilt. Only then are ledger transactions,
        /// inventory history and other year records removed. simulateRollbackFailure reports the QA
        /// hook's choice to the caller.
        /// </summary>
        private static void RemoveArchiveYearFromBooks(int fiscalYearOfArchive, ProgressBar progressBar, ProgressIndicator progressForm, out bool simulateRollbackFailure) 
        {
            simulateRollbackFailure = false;
            var percentResponsible = 0;
            int[] count;
            string[] valcmp;
            string chrFDS = string.Empty;
            string qryStr = string.Empty;
            CBFunctions.Dbs_Cls_All();

            // The ledger record number from Dbs_Lst_Lgr is stored only when positive. It is saved
            // in MscTbl under a 30-character padded name and also written to lgrset.lstlgr.
            var lowLdgRec = DBFunctions.Dbs_Lst_Lgr(GlobalConstants.DtaPth);
            if (lowLdgRec > 0)
            {
                count = new int[3];
                valcmp = new string[3];
                chrFDS = "LastYrLgrRec";
                chrFDS = MBString.Str_Pad_Wrd(chrFDS, 30, false);
                valcmp[1] = chrFDS;
                valcmp[2] = lowLdgRec.ToString();
                // MscTbl rows are keyed by the padded name in valcmp[1], with the value in
                // valcmp[2].
                CBFunctions.Dbs_Upd_Rcd(GlobalConstants.DtaPth, "MscTbl", valcmp, count, valcmp[1], "");
                // lgrset is located by its own lowlgr value, read first with an empty key.
                var lowNum = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "lgrset", "lowlgr", "", "");
                DBFunctions.Dbs_Upd_Fld(GlobalConstants.DtaPth, "lgrset", "lstlgr", lowLdgRec.ToString(), lowNum, "lowlgr");
            }
            if (progressBar != null)
            {
                // Here a bar gets raw values 1 to 13, not shares of its Maximum, and a form gets
                // the same numbers.
                progressBar.Value = 1;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(1, string.Empty);
            }
            Application.DoEvents();

            // ' Clean up customer invoices and payments

            // ' Update AR balances for future year activity
            UpdateJobVendorOrClientBalances(GlobalConstants.DtaPth, "actrec", fiscalYearOfArchive, false);
            if (progressBar != null)
            {
                progressBar.Value = 2;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(2, string.Empty);
            }
            Application.DoEvents();

            // ' Update invoice status to Posted
            qryStr = "Select recnum from acrinv where postyr = " + fiscalYearOfArchive;
            // Sets actper to 0 on the archived year's invoices, the change the original comment
            // calls marking them Posted.
            DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, qryStr, "actper", "0");
            Application.DoEvents();

            // ' Update payment status to Posted
            qryStr = "Select recnum from acrpmt where postyr = " + fiscalYearOfArchive;
            DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, qryStr, "actper", "0");
            if (progressBar != null)
            {
                progressBar.Value = 3;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(3, string.Empty);
            }
            Application.DoEvents();

            // ' Clean up AP invoices and payments
            // ' Update AP balances for future year activity
            UpdateJobVendorOrClientBalances(GlobalConstants.DtaPth, "actpay", fiscalYearOfArchive, false);
            if (progressBar != null)
            {
                progressBar.Value = 4;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(4, string.Empty);
            }
            Application.DoEvents();

            // ' Update invoice status to Posted
            qryStr = "Select recnum from acpinv where postyr = " + fiscalYearOfArchive;
            DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, qryStr, "actper", "0");
            Application.DoEvents();

            // ' Update payment status to Posted
            qryStr = "Select recnum from acppmt where postyr = " + fiscalYearOfArchive;
            DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, qryStr, "actper", "0");
            if (progressBar != null)
            {
                progressBar.Value = 5;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(5, string.Empty);
            }
            Application.DoEvents();

            // ' Clean up Service Client invoices and payments

            // ' Update service client balances for future year activity
            UpdateJobVendorOrClientBalances(GlobalConstants.DtaPth, "reccln", fiscalYearOfArchive, false);
            if (progressBar != null)
            {
                progressBar.Value = 6;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(6, string.Empty);
            }
            Application.DoEvents();

            // ' Update service invoice status to Posted
            qryStr = "Select recnum from srvinv where postyr = " + fiscalYearOfArchive;
            DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, qryStr, "actper", "0");
            Application.DoEvents();

            // ' Update service payment status to Posted
            qryStr = "Select recnum from srvpmt where postyr = " + fiscalYearOfArchive;
            DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, qryStr, "actper", "0");
            if (progressBar != null)
            {
                progressBar.Value = 7;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(7, string.Empty);
            }
            Application.DoEvents();

            // ' Update service activity status to Posted
            qryStr = "Select recnum from invalc where postyr = " + fiscalYearOfArchive;
            DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, qryStr, "actper", "0");
            if (progressBar != null)
            {
                progressBar.Value = 8;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(8, string.Empty);
            }
            Application.DoEvents();

            // ' Remove fixed asset transactions and set balances
            UpdateEquipmentBalances(GlobalConstants.DtaPth, fiscalYearOfArchive, false);
            if (progressBar != null)
            {
                progressBar.Value = 9;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(9, string.Empty);
            }
            Application.DoEvents();

            // ' Update payroll activity status to Posted
            qryStr = "Select recnum from prmchg where postyr = " + fiscalYearOfArchive;
            DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, qryStr, "actper", "0");
            if (progressBar != null)
            {
                progressBar.Value = 10;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(10, string.Empty);
            }
            Application.DoEvents();

            // ' Update job cost transactions to Posted
            qryStr = "Select recnum from jobcst where postyr = " + fiscalYearOfArchive;
            // Job cost and equipment cost and revenue rows keep the period in actprd rather than
            // actper.
            DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, qryStr, "actprd", "0");
            if (progressBar != null)
            {
                progressBar.Value = 11;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(11, string.Empty);
            }
            Application.DoEvents();

            // ' Update fixed asset cost transactions to Posted
            qryStr = "Select recnum from eqpcst where postyr = " + fiscalYearOfArchive;
            DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, qryStr, "actprd", "0");
            Application.DoEvents();

            // ' Update fixed asset revenue transactions to Posted
            qryStr = "Select recnum from eqprvw where postyr = " + fiscalYearOfArchive;
            DBFunctions.Dbs_Upd_Qry(GlobalConstants.DtaPth, qryStr, "actprd", "0");
            if (progressBar != null)
            {
                progressBar.Value = 12;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(12, string.Empty);
            }
            Application.DoEvents();

            // ' GL Accounts
            UpdateLedgerAccounts(GlobalConstants.DtaPth, fiscalYearOfArchive, false);
            if (progressBar != null)
            {
                progressBar.Value = 13;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(13, string.Empty);
            }
            Application.DoEvents();

            // ' GL Subaccounts
            percentResponsible = 4;
            UpdateSubAccounts(GlobalConstants.DtaPth, fiscalYearOfArchive, progressBar, progressForm, percentResponsible, false);
            Application.DoEvents();

            // Test hook to stop the job before closing the files
            if (GlobalConstants.gblnQATestArchivingFailure && MBMessageBox.mbMsgBox("QA TEST HOOK: Do you want to simulate an archiving failure?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
            {
                if (MBMessageBox.mbMsgBox("QA TEST HOOK: Do you want to simulate a rollback failure?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
                {
                    simulateRollbackFailure = true;
                }
                throw new Exception("YOU PULLED THE PLUG BEFORE I WAS FINISHED!!!");
            }

            // Update Accounts Payable - Checking Accounts
            UpdatePriorYearChecks(fiscalYearOfArchive);
            if (progressBar != null)
            {
                progressBar.Value = 19;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(19, string.Empty);
            }
            Application.DoEvents();

            // Update Accounts Payable - Payment by Credit Card 
            UpdatePriorYearCreditCards(fiscalYearOfArchive);
            if (progressBar != null)
            {
                progressBar.Value = 20;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(20, string.Empty);
            }
            Application.DoEvents();

            // Update 1099 tracking work file
            percentResponsible = 8;
            UpdatePriorYearVendor1099(fiscalYearOfArchive, progressBar, progressForm, percentResponsible);
            Application.DoEvents();

            // Remove ledger transaction detail records
            percentResponsible = 68;
            RemoveLedgerTransactionRecords(GlobalConstants.DtaPth, fiscalYearOfArchive, progressBar, progressForm, percentResponsible, false);
            Application.DoEvents();
            RemoveInventoryActivity(GlobalConstants.DtaPth, fiscalYearOfArchive, false);
            if (progressBar != null)
            {
                progressBar.Value = 98;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(98, string.Empty);
            }
            Application.DoEvents();

            // Remove  historical inventory cost records
            qryStr = "Select recnum from hiscst where fsclyr <= " + fiscalYearOfArchive;
            CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "hiscst", qryStr);
            if (progressBar != null)
            {
                progressBar.Value = 99;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(99, string.Empty);
            }
            Application.DoEvents();
            UpdatePeriodStatusRecords(GlobalConstants.DtaPth, fiscalYearOfArchive, false);
            Application.DoEvents();
            RemoveDirectDepositLogRecords(fiscalYearOfArchive);
            Application.DoEvents();
            DeleteLedgerAuditLogs();
            if (progressBar != null)
            {
                progressBar.Value = 100;
            }
            if (progressForm != null)
            {
                progressForm.RefreshProgress(100, string.Empty);
            }
            Application.DoEvents();
            CBFunctions.Dbs_Cls_All();
        }

        /// <summary>
        /// Deletes prdsts rows: those after the year in the archive copy, or those of the year
        /// itself in the live books. The live books then stamp the archived year into postyr of the
        /// prdsts row located by actprd "0".
        /// </summary>
        public static void UpdatePeriodStatusRecords(string dataPath, int fiscalYearToArchive, bool isArchiveCompany)
        {
            CBFunctions.Dbs_Cls_All();
            if (isArchiveCompany)
            {
                var periodSql = "Select recnum from prdsts where postyr > " + fiscalYearToArchive;
                CBFunctions.Dbs_Qry_Del(dataPath, "prdsts", periodSql);
            }
            else
            {
                var periodSql = "Select recnum from prdsts where postyr = " + fiscalYearToArchive;
                CBFunctions.Dbs_Qry_Del(dataPath, "prdsts", periodSql);
                DBFunctions.Dbs_Upd_Fld(dataPath, "prdsts", "postyr", fiscalYearToArchive.ToString(), "0", "actprd");
            }
        }

        /// <summary>
        /// Rebuilds the prichk work file with one row per ledger transaction up to the archived
        /// year, with status 1, that nets to non-zero on a type-1 account. The account is found by
        /// scanning every lgract record with acttyp 1. A positive net goes into slot 7 and a
        /// negative net's absolute value into slot 8.
        /// </summary>
        public static void UpdatePriorYearChecks(int fiscalYearToArchive)
        {
            CBFunctions.Dbs_Cls_All();
            decimal ckChkAmt = new decimal(0);
            decimal ckCrdAmt = new decimal(0);
            decimal ckDbtAmt = new decimal(0);
            decimal ckEntAct = new decimal(0);
            decimal ckCrdTot = new decimal(0);
            decimal ckDbtTot = new decimal(0);
            decimal tstLgr = new decimal(0);
            string ckSrcTyp = string.Empty;
            string ckDscrpt = string.Empty;
            string ckPayee = string.Empty;
            string ckTrnDte = string.Empty;
            string ckTrnNum = string.Empty;
            decimal recNum = new decimal(0);
            int tstChk = 0;
            int qsChk = 0;
            string strSQL = string.Empty;
            string checkFields = string.Empty;
            decimal ckBnkAcc = new decimal(0);
            string bankAccounts = string.Empty;
            int tstBnk = 0;
            int qsLgr = 0;
            int qsLen = 0;
            string[] Aryrc = null;

            // Clears the prichk rows with status 2 before new ones are added.
            strSQL = "Select recnum from prichk where status = 2";
            CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "prichk", strSQL);
            string fieldsReLgr = "recnum";
            strSQL = "Select " + fieldsReLgr + " from lgract where acttyp = 1 order by recnum";
            string[] tstRs3 = new string[2];
            int[] lenRs = new int[4];
            string[] rs3TypeStr = new string[4];
            tstBnk = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, strSQL, tstRs3, ref fieldsReLgr, ref qsLen, ref lenRs, ref rs3TypeStr, ref qsLgr);
            while (tstBnk != 0)
            {
                // Collects the accounts as a tab-separated list, so the first query is closed
                // before the per-account queries reuse the query calls.
                bankAccounts = bankAccounts + tstRs3[1] + "\t";
                tstBnk = CBFunctions.Dbs_Nxt_Qry(0, tstRs3, fieldsReLgr, qsLen, lenRs, rs3TypeStr);
            }
            tstBnk = CBFunctions.Dbs_Cls_Qry(ref qsLen, rs3TypeStr);
            while (bankAccounts.Length > 0)
            {
                // Takes the next account number off the front of the list, and the loop ends when
                // the list is empty.
                ckBnkAcc = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref bankAccounts, "\t"));

                // fill string arrays and integer arrays w what the Dbs_Opn_Qry
                // function will need to do its job
                checkFields = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.payee1,lgrtrn.dscrpt,lgtnln.lgract,lgtnln.dbtamt,lgtnln.crdamt,lgrtrn.srcnum";
                // Sorted by header recnum so that all lines of one transaction on this account are
                // adjacent.
                strSQL = "Select " + checkFields + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgrtrn.postyr <= " + fiscalYearToArchive + " and lgrtrn.status = 1 And lgtnln.lgract = " + ckBnkAcc + " Order By lgrtrn.recnum";
                string[] tstRs = new string[10];
                int[] testLen = new int[4];
                string[] testType = new string[4];
                tstChk = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, strSQL, tstRs, ref checkFields, ref qsChk, ref testLen, ref testType, ref qsLgr);
                while (tstChk != 0)
                {
                    // Get values retrieved from the query
                    recNum = MBString.Str_Num_Val(tstRs[1]);
                    ckTrnNum = tstRs[2];
                    ckTrnDte = tstRs[3];
                    ckPayee = tstRs[4].Trim();
                    ckDscrpt = tstRs[5].Trim();
                    ckSrcTyp = tstRs[9].Trim();
                    tstLgr = recNum;
                    ckDbtTot = new decimal(0);
                    ckCrdTot = new decimal(0);
                    // Sums debits and credits per transaction, counting only lines on the current
                    // account.
                    while (tstLgr == recNum)
                    {
                        ckEntAct = MBString.Str_Num_Val(tstRs[6]);
                        ckDbtAmt = MBString.Str_Num_Val(tstRs[7]);
                        ckCrdAmt = MBString.Str_Num_Val(tstRs[8]);
                        if (ckEntAct == ckBnkAcc)
                        {
                            ckDbtTot = ckDbtTot + ckDbtAmt;
                            ckCrdTot = ckCrdTot + ckCrdAmt;
                        }
                        tstChk = CBFunctions.Dbs_Nxt_Qry(0, tstRs, checkFields, qsChk, testLen, testType);
                        if (tstChk == 0)
                        {
                            tstLgr = -1;
                        }
                        else
                        {
                            tstLgr = MBString.Str_Num_Val(tstRs[1]);
                        }
                    }
                    // Debits minus credits. For example, a transaction with one 250 credit on the
                    // account nets to -250 and is written to slot 8 as 250.
                    ckChkAmt = ckDbtTot - ckCrdTot;
                    // For the listed source numbers, a non-empty description replaces the payee.
                    switch ((int)MBString.Str_Num_Val(ckSrcTyp))
                    {
                        case 2:
                        case 3:
                        case 10:
                        case 11:
                        case 12:
                        case 13:
                        case 19:
                        case 21:
                            if (ckDscrpt.Length > 0)
                            {
                                ckPayee = ckDscrpt;
                            }
                            break;
                    }
                    // A zero net adds no row.
                    if (ckChkAmt > new decimal(0))
                    {
                        Aryrc = new string[10];
                        Aryrc[2] = ckTrnNum;
                        Aryrc[3] = ckTrnDte;
                        Aryrc[4] = ckPayee;
                        Aryrc[5] = "1";
                        Aryrc[6] = ckBnkAcc.ToString();
                        Aryrc[7] = ckChkAmt.ToString();
                        Aryrc[9] = ckSrcTyp;
                        CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "prichk", Aryrc);
                    }
                    else if (ckChkAmt < new decimal(0))
                    {
                        Aryrc = new string[10];
                        Aryrc[2] = ckTrnNum;
                        Aryrc[3] = ckTrnDte;
                        Aryrc[4] = ckPayee;
                        Aryrc[5] = "1";
                        Aryrc[6] = ckBnkAcc.ToString();
                        Aryrc[8] = Math.Abs((double)ckChkAmt).ToString();
                        Aryrc[9] = ckSrcTyp;
                        CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "prichk", Aryrc);
                    }
                    Application.DoEvents();
                }
                tstChk = CBFunctions.Dbs_Cls_Qry(ref qsChk, testType);
            }
        }

        /// <summary>
        /// Rebuilds the pricrd work file. Ledger transactions up to the archived year with status
        /// below 3 and ccrclr 0 are joined to accounts with iscrcd 1, and each transaction's lines
        /// are netted. A positive net goes into slot 8 and a negative net's absolute value into
        /// slot 9. The row first clears pricrd rows with ccrclr 1.
        /// </summary>
        public static void UpdatePriorYearCreditCards(int fiscalYearToArchive)
        {
            CBFunctions.Dbs_Cls_All();
            decimal ckChkAmt = new decimal(0);
            decimal ckCrdAmt = new decimal(0);
            decimal ckDbtAmt = new decimal(0);
            decimal ckCrdTot = new decimal(0);
            decimal ckDbtTot = new decimal(0);
            decimal tstLgr = new decimal(0);
            decimal ckSubAct = new decimal(0);
            decimal ckLgrAct = new decimal(0);
            string ckDscrpt = string.Empty;
            string ckPayee = string.Empty;
            string ckTrnDte = string.Empty;
            string ckTrnNum = string.Empty;
            decimal recnum = new decimal(0);
            int tstBnk = 0;
            int qsLgr = 0;
            string strSQL = string.Empty;
            string welcomeMessageDBName = string.Empty;
            int qsEax = 0;
            string[] Aryrc = null;

            strSQL = "Select recnum from pricrd where ccrclr = 1";
            CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "pricrd", strSQL);
            welcomeMessageDBName = "lgrtrn.recnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.payee1,lgrtrn.dscrpt,lgtnln.subact,lgtnln.dbtamt,lgtnln.crdamt,lgtnln.lgract,lgrtrn.srcnum";
            // Sorted by header recnum so one transaction's lines are adjacent for grouping.
            strSQL = "Select " + welcomeMessageDBName + " From lgrtrn,lgtnln,lgract,lgrtrn left join lgtnln on lgrtrn.recnum = lgtnln.recnum,lgtnln inner join lgract on lgtnln.lgract = lgract.recnum Where lgrtrn.postyr <= " + fiscalYearToArchive + " and lgrtrn.status < 3 And lgract.iscrcd = 1 And lgrtrn.ccrclr = 0 Order By lgrtrn.recnum";

            string[] tstRs = new string[11];
            int[] testLen = new int[4];
            string[] testType = new string[4];
            tstBnk = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, strSQL, tstRs, ref welcomeMessageDBName, ref qsLgr, ref testLen, ref testType, ref qsEax);
            while (tstBnk != 0)
            {
                recnum = MBString.Str_Num_Val(tstRs[1]);
                ckTrnNum = tstRs[2];
                ckTrnDte = tstRs[3];
                ckPayee = tstRs[4].Trim();
                ckDscrpt = tstRs[5].Trim();
                // Subaccount and ledger account come from the first row of each transaction. Every
                // returned line of that transaction is summed below, whichever account it is on.
                ckSubAct = MBString.Str_Num_Val(tstRs[6]);
                ckLgrAct = MBString.Str_Num_Val(tstRs[9]);
                int ckSrcTyp = (int)MBString.Str_Num_Val(tstRs[10]);
                tstLgr = recnum;
                ckDbtTot = new decimal(0);
                ckCrdTot = new decimal(0);
                while (tstLgr == recnum)
                {
                    ckDbtAmt = MBString.Str_Num_Val(tstRs[7]);
                    ckCrdAmt = MBString.Str_Num_Val(tstRs[8]);
                    ckDbtTot = ckDbtTot + ckDbtAmt;
                    ckCrdTot = ckCrdTot + ckCrdAmt;
                    tstBnk = CBFunctions.Dbs_Nxt_Qry(0, tstRs, welcomeMessageDBName, qsLgr, testLen, testType);
                    if (tstBnk == 0)
                    {
                        tstLgr = -1;
                    }
                    else
                    {
                        tstLgr = MBString.Str_Num_Val(tstRs[1]);
                    }
                }
                ckChkAmt = ckDbtTot - ckCrdTot;
                // An empty payee falls back to the transaction's description.
                if (ckPayee.Length == 0)
                {
                    ckPayee = ckDscrpt;
                }
                if (ckChkAmt > new decimal(0))
                {
                    Aryrc = new string[13];
                    Aryrc[2] = ckTrnNum;
                    Aryrc[3] = ckTrnDte;
                    Aryrc[4] = ckPayee;
                    Aryrc[5] = "1";
                    Aryrc[6] = ckLgrAct.ToString();
                    Aryrc[7] = ckSubAct.ToString();
                    Aryrc[8] = ckChkAmt.ToString();
                    Aryrc[12] = ckSrcTyp.ToString();
                    CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "pricrd", Aryrc);
                }
                else if (ckChkAmt < new decimal(0))
                {
                    Aryrc = new string[13];
                    Aryrc[2] = ckTrnNum;
                    Aryrc[3] = ckTrnDte;
                    Aryrc[4] = ckPayee;
                    Aryrc[5] = "1";
                    Aryrc[6] = ckLgrAct.ToString();
                    Aryrc[7] = ckSubAct.ToString();
                    Aryrc[9] = Math.Abs((double)ckChkAmt).ToString();
                    Aryrc[12] = ckSrcTyp.ToString();
                    CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "pricrd", Aryrc);
                }
                Application.DoEvents();
            }
            tstBnk = CBFunctions.Dbs_Cls_Qry(ref qsLgr, testType);
        }

        /// <summary>
        /// Copies every ledger transaction up to the archived year that has a vendor, a non-zero
        /// amt199 and status below 3 into privnd. It first deletes privnd rows whose trndte falls
        /// before the first day of the year given by fiscalYearToArchive minus one. Progress moves
        /// one point per count / percentResponsible rows.
        /// </summary>
        public static void UpdatePriorYearVendor1099(int fiscalYearToArchive, ProgressBar progressBar, ProgressIndicator progressForm, int percentResponsible)
        {
            int progressTrackingCounter = 0;
            int outputCount = 0;
            CBFunctions.Dbs_Cls_All();

            // 'Get the number of transaction records to process: Advance the progress bar by 1% 
            // 'for each percentResponsible records processed
            var messageText = "Select recnum " +
                                "From lgrtrn " +
                               "Where lgrtrn.postyr <= " + fiscalYearToArchive +
                                 " and lgrtrn.status < " + 3 + 
                                 " And lgrtrn.vndnum > 0" +
                                 " And lgrtrn.amt199 <> 0";
            // When no transaction qualifies, nothing is deleted or added.
            var transactionCount = DBQueryFunctions.Dbs_Qry_Cnt(GlobalConstants.DtaPth, messageText);
            if (transactionCount > 0)
            {
                var recordsThreshold = transactionCount / percentResponsible;

                if (progressBar != null)
                    outputCount = (progressBar.Value * 100) / progressBar.Maximum;

                if (progressForm != null)
                    outputCount = progressForm.GetProgressValue();

                // fillHeader string arrays and integer arrays w what the Dbs_Opn_Qry
                // function will need to do its job
                int outputCounter = 0;
                int counter = 0;
                int queryRecordCount = 0;
                string fieldsForQuery;
                string[] query = new string[6];
                int[] lensVariable = new int[2];
                string[] typeVariable = new string[2];
                string tstQry = string.Empty;
                string availableFourFieldsText;
                availableFourFieldsText = "recnum";
                // The cutoff date literal is built from fiscalYearToArchive minus one, so
                // archiving year N keeps rows dated on or after January 1 of N-1.
                tstQry = "Select " + availableFourFieldsText + " from privnd Where trndte < #01/01/" + (fiscalYearToArchive - 1) + "#";
                CBFunctions.Dbs_Qry_Del(GlobalConstants.DtaPth, "privnd", tstQry);
                Application.DoEvents();
                // ' Get every transaction we need to process
                fieldsForQuery = "lgrtrn.vndnum,lgrtrn.trnnum,lgrtrn.trndte,lgrtrn.dscrpt,lgrtrn.amt199";
                tstQry = "Select " + fieldsForQuery +
                                           " From lgrtrn" +
                                          " Where lgrtrn.postyr <= " + fiscalYearToArchive +
                                           " and lgrtrn.status < 3" +
                                           " And lgrtrn.vndnum > 0" +
                                           " And lgrtrn.amt199 <> 0";

                counter = CBFunctions.Dbs_Opn_Qry(0, GlobalConstants.DtaPth, tstQry, query, ref fieldsForQuery, ref outputCounter, ref lensVariable, ref typeVariable, ref queryRecordCount);
                while (counter != 0)
                {
                    // Get values retrieved from the query
                    string[] fields = new string[7];
                    // Query slots 1 to 5 (vndnum, trnnum, trndte, dscrpt, amt199) move up one
                    // position into the new record's slots 2 to 6.
                    fields[2] = query[1];
                    fields[3] = query[2];
                    fields[4] = query[3];
                    fields[5] = query[4];
                    fields[6] = query[5];
                    CBFunctions.Dbs_New_Rcd(GlobalConstants.DtaPth, "privnd", fields);
                    progressTrackingCounter = progressTrackingCounter + 1;
                    if (progressTrackingCounter >= recordsThreshold)
                    {
                        progressTrackingCounter = 0;
                        if (outputCount < 100)
                        {
                            outputCount++;
                        }

                        if (progressBar != null)
                        {
                            progressBar.Value = (progressBar.Maximum * outputCount) / 100;
                        }

                        if (progressForm != null)
                        {
                            progressForm.RefreshProgress(outputCount, string.Empty);
                        }
                    }
                    Application.DoEvents();
                    counter = CBFunctions.Dbs_Nxt_Qry(0, query, fieldsForQuery, outputCounter, lensVariable, typeVariable);
                }
                counter = CBFunctions.Dbs_Cls_Qry(ref outputCounter, typeVariable);
            }
        }

        /// <summary>
        /// Inventory quantities are rolled from history before that history is deleted, since
        /// UpdateInventoryQuantities reads invhst. The history deleted is after the year in the
        /// archive copy and up to it in the live books. Last comes usage cleanup in the archive
        /// copy, or removal of used-up balances in the live books.
        /// </summary>
        public static void RemoveInventoryActivity(string dataPath, int fiscalYearToArchive, bool isArchiveCompany)
        {
            UpdateInventoryQuantities(dataPath, fiscalYearToArchive, isArchiveCompany);
            Application.DoEvents();

            string messageText = string.Empty;
            if (isArchiveCompany)
            {
                messageText = "Select recnum from invhst where postyr > " + fiscalYearToArchive;
            }
            else
            {
                messageText = "Select recnum from invhst where postyr <= " + fiscalYearToArchive;
            }
            CBFunctions.Dbs_Qry_Del(dataPath, "invhst", messageText);
            Application.DoEvents();

            if (isArchiveCompany)
            {
                RemoveFutureInventoryUsageRecords(dataPath, fiscalYearToArchive);
            }
            else
            {
                RemoveExpiredInventoryBalanceRecords(dataPath);
            }
        }
        
        /// <summary>
        /// For each stocked part (stkitm 1), adds the archived year's invhst quantities per
        /// location to the invqty begqty. In the archive copy the results go into qtyohn and
        /// qtyavl, and in the live books into begqty. The archive copy also trims or pads serial
        /// numbers and resets the part's total quantity, plus its average cost when the
        /// average-cost method is used.
        /// </summary>
        private static void UpdateInventoryQuantities(string dataPath, int fiscalYearToArchive, bool isArchiveCompany)
        {
            CBFunctions.Dbs_Cls_All();
            string filename = string.Empty;
            string welcomeMessageDBName = string.Empty;
            // fill string arrays and integer arrays w what the Dbs_Opn_Qry
            // function will need to do its job
            string[] query = new string[3];
            int number1 = 0;
            string number2 = string.Empty;
            welcomeMessageDBName = "recnum,serinv";
            string queryText = "Select " + welcomeMessageDBName + " from tkfprt where stkitm = 1";

            // Using the above fields and query text, retrieve a subset of transactions to process
            int ret = CBFunctions.Dbs_Qry_Fil("T", 0, dataPath, ref filename, ref queryText, ref welcomeMessageDBName, ref number2);
            if (ret > 0)
            {
                int filecounter = 0;
                ret = DataFunctions.Dbs_Fst_Fil(number2, out filecounter, query);
                while (ret != 0)
                {   
                    var fldRpr = MBString.Str_Num_Val(query[1]);
                    // A non-zero serinv marks a serialized part.
                    bool serFlg = Convert.ToBoolean(MBString.Str_Num_Val(query[2]));
                    // Per-location maps keyed by locnum: beginning quantity, the year's adjustment
                    // and the new quantity. Only locations present in invqty are written back.
                    var prtBeg = new Dictionary<int, decimal>();
                    var prtAdj = new Dictionary<int, decimal>();
                    var prtNew = new Dictionary<int, decimal>();
                    int outputCounter = 0;
                    int counter = 0;
                    // fill string arrays and integer arrays w what the Dbs_Opn_Qry
                    // function will need to do its job
                    string[] inventoryTransactionQuery = new string[3];
                    int[] inventoryTransactionCharacterCountResult = new int[2];
                    string[] inventoryTransactionQueryTypes = new string[2];
                    string queryTextBeginningInventoryBalances = "locnum,begqty";
                    queryText = "Select " + queryTextBeginningInventoryBalances + " from invqty where prtnum = " + fldRpr + " order by locnum";
                    counter = CBFunctions.Dbs_Opn_Qry(0, dataPath, queryText, inventoryTransactionQuery, ref queryTextBeginningInventoryBalances, ref outputCounter, ref inventoryTransactionCharacterCountResult, ref inventoryTransactionQueryTypes, ref counter);
                    while (counter != 0)
                    {
                        var locNum = (int)MBString.Str_Num_Val(inventoryTransactionQuery[1]);
                        if (!prtBeg.ContainsKey(locNum))
                            prtBeg.Add(locNum, MBString.Str_Num_Val(inventoryTransactionQuery[2]));
                        if (!prtAdj.ContainsKey(locNum))
                            prtAdj.Add(locNum, new decimal(0));
                        if (!prtNew.ContainsKey(locNum))
                            prtNew.Add(locNum, new decimal(0));
                        
                        // Get values retrieved from the inventory transaction query
                        counter = CBFunctions.Dbs_Nxt_Qry(0, inventoryTransactionQuery, queryTextBeginningInventoryBalances, outputCounter, inventoryTransactionCharacterCountResult, inventoryTransactionQueryTypes);
                    }
                    counter = CBFunctions.Dbs_Cls_Qry(ref outputCounter, inventoryTransactionQueryTypes);
                    Application.DoEvents();

                    int inventoryTransactionCounter = 0;
                    int innerCounter2 = 0;
                    // fill string arrays and integer arrays w what the Dbs_Opn_Qry
                    // function will need to do its job
                    inventoryTransactionQuery = new string[3];
                    inventoryTransactionCharacterCountResult = new int[2];
                    inventoryTransactionQueryTypes = new string[2];
                    var queryTextInventoryTransactionHistory = "locnum,prtqty";
                    // Sorted by locnum so one location's history rows are adjacent for summing.
                    queryText = "Select " + queryTextInventoryTransactionHistory + " from invhst where prtnum = " + fldRpr +
                                  " and postyr = " + fiscalYearToArchive +
                                  " order by " + "locnum";
                    innerCounter2 = CBFunctions.Dbs_Opn_Qry(0, dataPath, queryText, inventoryTransactionQuery, ref queryTextInventoryTransactionHistory, ref inventoryTransactionCounter, ref inventoryTransactionCharacterCountResult, ref inventoryTransactionQueryTypes, ref innerCounter2);
                    while (innerCounter2 != 0)
                    {
                        var prtAdjTot = new decimal(0);
                        int invHstLoc = (int)MBString.Str_Num_Val(inventoryTransactionQuery[1]);
                        var invHstLocInner = invHstLoc;
                        while (invHstLoc == invHstLocInner)
                        {
                            // Get values retrieved from the inventory transaction query
                            prtAdjTot = prtAdjTot + MBString.Str_Num_Val(inventoryTransactionQuery[2]);
                            innerCounter2 = CBFunctions.Dbs_Nxt_Qry(0, inventoryTransactionQuery, queryTextInventoryTransactionHistory, inventoryTransactionCounter, inventoryTransactionCharacterCountResult, inventoryTransactionQueryTypes);
                            if (innerCounter2 == 0)
                            {
                                invHstLocInner = -1;
                            }
                            else
                            {
                                invHstLocInner = (int)MBString.Str_Num_Val(inventoryTransactionQuery[1]);
                            }
                        }
                        // The indexer also adds history locations missing from invqty, but the
                        // write loop below walks only prtBeg, so those sums are not written.
                        prtAdj[invHstLoc] = prtAdjTot;
                    }
                    innerCounter2 = CBFunctions.Dbs_Cls_Qry(ref inventoryTransactionCounter, inventoryTransactionQueryTypes);
                    Application.DoEvents();
                    var prtAdjTotY = new decimal(0);
                    // Example: beginning 10 at location 1 and 5 at location 2, with history of -3
                    // and -2 at location 1. This gives 5 and 5, and a part total of 10.
                    foreach (var item in prtBeg)
                    {
                        int locNum = item.Key;
                        prtNew[locNum] = item.Value + prtAdj[locNum];
                        prtAdjTotY = prtAdjTotY + item.Value + prtAdj[locNum];
                        // For serialized parts in the archive copy, a negative location quantity
                        // is written as 0. The part total was already summed with the unclamped
                        // value.
                        if (serFlg)
                        {
                            // prevent negative quantity being migrated to the archive
                            if (isArchiveCompany && prtNew[locNum] < new decimal(0))
                                prtNew[locNum] = new decimal(0);
                        }
                        var qryStrBRe = "Select prtnum from invqty where prtnum = " + fldRpr +
                                          " and locnum = " + locNum;
                        if (isArchiveCompany)
                        {
                            // Dbs_Upd_Qry takes comma-separated field and value lists here, unlike
                            // the tab-separated Dbs_Upd_Fld calls.
                            DBFunctions.Dbs_Upd_Qry(dataPath, qryStrBRe, "qtyohn,qtyavl", prtNew[locNum] + "," + prtNew[locNum]);
                        }
                        else
                        {
                            DBFunctions.Dbs_Upd_Qry(dataPath, qryStrBRe, "begqty", prtNew[locNum].ToString());
                        }
                        Application.DoEvents();
                    }
                    if (serFlg)
                    {
                        if (isArchiveCompany)
                        {
                            // number1 is passed by ref and is not reset per part, so placeholder
                            // serial numbers keep counting up across all parts in one run.
                            UpdateInventorySerialNumberRecords(dataPath, fiscalYearToArchive, fldRpr, prtNew, ref number1);
                        }
                    }
                    if (isArchiveCompany)
                    {
                        // When hiscst has a positive average cost for the part and year, it is
                        // written with the total quantity; otherwise only qtyohn is reset.
                        if (LedgerProcessor.Lgr_Inv_Method() == averageCostValuationMethod)
                        {
                            // ' Find archived current price
                            decimal avgCstTmp = new decimal(0);
                            innerCounter2 = 0;
                            inventoryTransactionCounter = 0;
                            inventoryTransactionQuery = new string[2];
                            inventoryTransactionCharacterCountResult = new int[2];
                            inventoryTransactionQueryTypes = new string[2];
                            welcomeMessageDBName = "avgcst";
                            queryText = "Select " + welcomeMessageDBName + " from hiscst where recnum = " + fldRpr +
                                          " and fsclyr = " + fiscalYearToArchive;
                            innerCounter2 = CBFunctions.Dbs_Opn_Qry(0, dataPath, queryText, inventoryTransactionQuery, ref welcomeMessageDBName, ref inventoryTransactionCounter, ref inventoryTransactionCharacterCountResult, ref inventoryTransactionQueryTypes, ref innerCounter2);
                            if (innerCounter2 != 0)
                            {

                                // Get values retrieved from the query
                                avgCstTmp = MBString.Str_Num_Val(inventoryTransactionQuery[1]);
                                innerCounter2 = CBFunctions.Dbs_Cls_Qry(ref inventoryTransactionCounter, inventoryTransactionQueryTypes);
                            }
                            if (avgCstTmp > new decimal(0))
                            {
                                // Reset average cost and quantity
                                DBFunctions.Dbs_Upd_Fld(dataPath, "tkfprt", "qtyohn" + "\t" + "avgcst", prtAdjTotY + "\t" + avgCstTmp, fldRpr.ToString(), "recnum");
                            }
                            else
                            {
                                // Reset quantity
                                DBFunctions.Dbs_Upd_Fld(dataPath, "tkfprt", "qtyohn", prtAdjTotY.ToString(), fldRpr.ToString(), "recnum");
                            }
                        }
                        else
                        {
                            // Reset quantity
                            DBFunctions.Dbs_Upd_Fld(dataPath, "tkfprt", "qtyohn", prtAdjTotY.ToString(), fldRpr.ToString(), "recnum");
                        }
                    }
                    Application.DoEvents();
                    ret = DataFunctions.Dbs_Nxt_Fil(number2, filecounter, ref query);
                }
            }
        }

        /// <summary>
        /// Makes a serialized part's invser rows in the archive copy agree with the new quantity at
        /// each location. Rows stocked after the fiscal year end are deleted first. Then
        /// placeholder serials are added where a location has too few, and the surplus is removed
        /// where it has too many.
        /// </summary>
        private static void UpdateInventorySerialNumberRecords(string dataPath, int fiscalYearToArchive, decimal partNumber, Dictionary<int, decimal> newQuantityByLocation, ref int genericSerialNumber)
        {
            //  This code enforces that we don't keep inventory history that is a future date
            CBFunctions.Dbs_Cls_All();
            // The fiscal year end, formatted once, serves both as the deletion cutoff and as the
            // stock date of placeholders.
            var lastDayOfArchiveFiscalYear = MBDate.FormatDate(PeriodHelper.GetFiscalYearEndDateForYear(fiscalYearToArchive));
            var inventorySerialNumberMaximumDate = "Select recnum from invser where recnum = " + partNumber + " and stkdte > #" + lastDayOfArchiveFiscalYear + "#";
            CBFunctions.Dbs_Qry_Del(dataPath, "invser", inventorySerialNumberMaximumDate);

            foreach (KeyValuePair<int, decimal> location in newQuantityByLocation)
            {
                var locationId = location.Key;
                var quantityDecimal = location.Value;
                
                // Count the serial numbers at this location
                var sQuery = "Select recnum from invser where recnum = " + partNumber +
                               " and locnum = " + locationId;
                var serialNumbersAtLocationCount = DBQueryFunctions.Dbs_Qry_Cnt(dataPath, sQuery);

                if (serialNumbersAtLocationCount < quantityDecimal)
                {
                    // Not enough serial numbers; add numbered placeholder serial numbers
                    for (int qtyCtr = 1; qtyCtr<=quantityDecimal - serialNumbersAtLocationCount; qtyCtr++) {
                        genericSerialNumber = genericSerialNumber + 1;
                        var fields = new string[5];
                        fields[1] = partNumber.ToString();
                        fields[2] = locationId.ToString();
                        // Placeholder serial numbers are numbered so that no duplicate name is created
                        fields[3] = "UnknownSerialNumber" + MBString.Str_Pad_Str(genericSerialNumber.ToString(), "0", 6);
                        fields[4] = lastDayOfArchiveFiscalYear;
                        CBFunctions.Dbs_New_Rcd(dataPath, "invser", fields);
                    }
                } else if (serialNumbersAtLocationCount > quantityDecimal)
                {
                    // Too many serial numbers; remove activity as required
                    var counter = 0;

                    var allLocationSerialNumbers = new Dictionary<int, string>();
                    int outputCount = 0;
                    int serialNumberQueryCount = 0;
                    var queryText1 = "sernum";
                    sQuery = "Select " + queryText1 +
                               " from invser" +
                              " where recnum = " + partNumber +
                                " and locnum = " + locationId;
                    var innerCounter2 = 0;
                    string[] query = new string[2];
                    int[] lensVariable = new int[2];
                    string[] typeVariable = new string[2];
                    innerCounter2 = CBFunctions.Dbs_Opn_Qry(0, dataPath, sQuery, query, ref queryText1, ref serialNumberQueryCount, ref lensVariable, ref typeVariable, ref outputCount);
                    while (innerCounter2 != 0)
                    {   
                        // Get values retrieved from the serial number query
                        var serialNumberText = query[1];
                        counter = counter + 1;
                        // Keys run 1 to n in the order the query returned the serial numbers.
                        allLocationSerialNumbers.Add(counter, serialNumberText);
                        innerCounter2 = CBFunctions.Dbs_Nxt_Qry(0, query, queryText1, serialNumberQueryCount, lensVariable, typeVariable);
                    }
                    innerCounter2 = CBFunctions.Dbs_Cls_Qry(ref serialNumberQueryCount, typeVariable);

                    // keep only as many serial numbers as the location quantity and remove the rest
                    for (int serNumCtr = allLocationSerialNumbers.Count; serNumCtr > quantityDecimal; serNumCtr--)
                    {
                        // Matches case-insensitively on the value padded to 25 through Str_Pad_Wrd
                        // and followed by a space. Single quotes are doubled so the text stays
                        // inside the SQL string.
                        var serialNumPad = MBString.Str_Pad_Wrd(allLocationSerialNumbers[serNumCtr], 25, false).ToUpper();
                        var serialNumStrDel = "Select recnum from invser where recnum =  " + partNumber +
                                                " and locnum = " + locationId +
                                                " and Ucase$(sernum) = '" + serialNumPad.Replace("'", "''") + " '";
                        CBFunctions.Dbs_Qry_Del(dataPath, "invser", serialNumStrDel);
                    }
                }
                Application.DoEvents();
            }
        }

        /// <summary>
        /// For the live books, deletes every used-up invbal record (qtyrmn 0) together with its
        /// invout rows. A record is skipped if one of its invout rows still has an lgrref found as
        /// an lgrtrn lgrrec, since its value then remains on the books.
        /// </summary>
        private static void RemoveExpiredInventoryBalanceRecords(string dataPath)
        {
            CBFunctions.Dbs_Cls_All();
            var progressTrackingCounter = 0;
            var messageText = string.Empty;
            // ' We are removing the books, so identify remaining inventory balances
            var welcomeMessageDBName = "recnum";
            var strSQL = "Select " + welcomeMessageDBName + " from invbal where qtyrmn = 0";
            string[] newquery = new string[2];
            var counter = DBQueryFunctions.Dbs_Qry_Fil("T", progressTrackingCounter, dataPath, "invbal", strSQL, ref welcomeMessageDBName, ref messageText);
            if (counter > 0)
            {
                int filecounter = 0;
                counter = DBFunctions.Dbs_Fst_Fil(messageText, ref filecounter, newquery);
                while (counter != 0)
                {
                    // Stays true unless some linked ledger record still exists.
                    bool lgrBll = true;

                    // ' Identify balances from historical "out" activity that are still linked to the ledger
                    int queryCounter = 0;
                    int innerCounter = 0;
                    int[] lensVariable = new int[2];
                    string[] typeVariable = new string[2];
                    string[] query = new string[2];
                    string inventoryActivityQueryFields = "lgrref";
                    var inventoryActivityQuery = "Select " + inventoryActivityQueryFields +
                                                   " from invout" +
                                                  " where lgrref > 0" +
                                                    " and recnum = " + newquery[1];
                    queryCounter = CBFunctions.Dbs_Opn_Qry(0, dataPath, inventoryActivityQuery, query, ref inventoryActivityQueryFields, ref innerCounter, ref lensVariable, ref typeVariable, ref queryCounter);
                    while (queryCounter != 0)
                    {
                        // Get values retrieved from the inventory activity query
                        if (CBFunctions.Dbs_Rcd_Ext(dataPath, "lgrtrn", query[1], "lgrrec") != 0)
                        {
                            // ' Still linked to a ledger record
                            lgrBll = false;

                            // ' exit loop
                            break;
                        }
                        Application.DoEvents();
                        queryCounter = CBFunctions.Dbs_Nxt_Qry(0, query, inventoryActivityQueryFields, innerCounter, lensVariable, typeVariable);
                    }
                    queryCounter = CBFunctions.Dbs_Cls_Qry(ref innerCounter, typeVariable);
                    if (lgrBll)
                    {
                        // ' The item records being removed already have their value out of the books

                        // ' Remove linked “out” records
                        var innerQueryText = "Select recnum from invout where recnum = " + newquery[1];
                        CBFunctions.Dbs_Qry_Del(dataPath, "invout", innerQueryText);
                        Application.DoEvents();

                        // ' Remove “balance” record, ignore serial numbers or other lgracts that may have been previously removed
                        DBFunctions.Dbs_Del_Rcd(dataPath, "invbal", newquery[1], "recnum", -1, 0);
                        Application.DoEvents();
                    }

                    // ' Retrieve Next Record
                    counter = DBFunctions.Dbs_Nxt_Fil(messageText, filecounter, ref newquery);
                }
            }
        }

        /// <summary>
        /// For the archive copy, removes inventory usage tied to ledger records that are no longer
        /// there. The cutoff is six months before the archived fiscal year end. invbal rows after
        /// that date whose lgrref is missing from lgrtrn are deleted by lgrref. invout rows after
        /// that date with a missing lgrref give their quantity back to their invbal record and are
        /// then deleted by lgrref.
        /// </summary>
        private static void RemoveFutureInventoryUsageRecords(string dataPath, int fiscalYearToArchive)
        {
            CBFunctions.Dbs_Cls_All();
            var usedInventory = new List<decimal>();
            var endOfArchivedYear = PeriodHelper.GetFiscalYearEndDateForYear(fiscalYearToArchive);
            // Only rows dated after this point are considered, so older usage is never examined.
            var sixMonthsBeforeArchivedFiscalYearEnd = endOfArchivedYear.AddMonths(-6);
            var lastHistoryUsageDate = MBDate.FormatDate(sixMonthsBeforeArchivedFiscalYearEnd);
            // ' Removing the books, so remove usage of inventory since fiscal year end
            int counter = 0;
            int innerCounter = 0;
            // fill string arrays and integer arrays w what the Dbs_Opn_Qry
            // function will need to do its job
            int[] inventoryBalanceCountResult = new int[2];
            string[] typeVariable = new string[2];
            
            string query = "recnum,lgrref";
            string walletQuery = "Select " + query + " from invbal where lgrref > 0 and trndte > #" + lastHistoryUsageDate + "#";
            string[] invbalanceQuery = new string[3];
            int innerInnerCounter = CBFunctions.Dbs_Opn_Qry(0, dataPath, walletQuery, invbalanceQuery, ref query, ref innerCounter, ref inventoryBalanceCountResult, ref typeVariable, ref counter);
            while (innerInnerCounter != 0)
            {
                // A zero result means no lgrtrn record carries this lgrref. The lgrref is
                // collected once, and every invbal row with it is deleted after the scan.
                if (CBFunctions.Dbs_Rcd_Ext(dataPath, "lgrtrn", invbalanceQuery[2], "lgrrec") == 0)
                {
                    // Indicates that this was a header - detail linked transaction (i.e. job bid purchase or ap invoice)
                    decimal itmInvrec = MBString.Str_Num_Val(invbalanceQuery[2]);
                    if(!usedInventory.Contains(itmInvrec)){
                        usedInventory.Add(itmInvrec);
                    }
                }
                Application.DoEvents();
                // Retrieve Next Record
                innerInnerCounter = CBFunctions.Dbs_Nxt_Qry(0, invbalanceQuery, query, innerCounter, inventoryBalanceCountResult, typeVariable);
            }
            innerInnerCounter = CBFunctions.Dbs_Cls_Qry(ref innerCounter, typeVariable);
            foreach (decimal tmpInv in usedInventory)
            {
                // ' Remove these balances as they are for out references that were purged from the books
                string delText = "Select recnum from invbal where lgrref = " + tmpInv;
                CBFunctions.Dbs_Qry_Del(dataPath, "invbal", delText);
                Application.DoEvents();
            }
            usedInventory = new List<decimal>();
            innerCounter = 0;
            counter = 0;
            inventoryBalanceCountResult = new int[2];
            typeVariable = new string[2];
            query = "recnum,trnqty,lgrref";
            // Second scan over invout, run after the invbal deletions. Its existence check then
            // skips quantities whose balance record was just removed.
            walletQuery = "Select " + query + " from invout where lgrref > 0 and trndte > #" + lastHistoryUsageDate + "#";
            invbalanceQuery = new string[4];
            innerInnerCounter = CBFunctions.Dbs_Opn_Qry(0, dataPath, walletQuery, invbalanceQuery, ref query, ref innerCounter, ref inventoryBalanceCountResult, ref typeVariable, ref counter);
            while (innerInnerCounter != 0)
            {
                if (CBFunctions.Dbs_Rcd_Ext(dataPath, "lgrtrn", invbalanceQuery[3], "lgrrec") == 0)
                {
                    // Indicates that this was a header - detail linked transaction (i.e. job bid purchase or ap invoice)
                    // Check to see if the corresponding inventory balance was also adjusted 
                    // In which case we might have run this routine before - thus no need to adjust twice
                    if (CBFunctions.Dbs_Rcd_Ext(dataPath, "invbal", invbalanceQuery[1], "recnum") != 0)
                    {
                        var itmTrnQty = MBString.Str_Num_Val(CBFunctions.Dbs_Get_Fld(dataPath, "invbal", "qtyrmn", invbalanceQuery[1], "recnum"));
                        var itmQtyTmp = itmTrnQty + MBString.Str_Num_Val(invbalanceQuery[2]);
                        DBFunctions.Dbs_Upd_Fld(dataPath, "invbal", "qtyrmn", itmQtyTmp.ToString(), invbalanceQuery[1], "recnum");
                    }
                    decimal itmInvrec = MBString.Str_Num_Val(invbalanceQuery[3]);
                    if(!usedInventory.Contains(itmInvrec)){
                        usedInventory.Add(itmInvrec);
                    }
                }
                Application.DoEvents();
                // Retrieve Next Record
                innerInnerCounter = CBFunctions.Dbs_Nxt_Qry(0, invbalanceQuery, query, innerCounter, inventoryBalanceCountResult, typeVariable);
            }
            innerInnerCounter = CBFunctions.Dbs_Cls_Qry(ref innerCounter, typeVariable);
            foreach (decimal tmpInv in usedInventory)
            {
                // ' Remove these balances as they are for out references that were purged from the books
                string delText = "Select recnum from invout where lgrref = " + tmpInv;
                CBFunctions.Dbs_Qry_Del(dataPath, "invout", delText);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Writes the formatted fiscal year end date for fiscalYear into fscyrd and period into
        /// curprd. The lgrset record is located by its own lowlgr value, read first with an empty
        /// key. Both lists end with a tab.
        /// </summary>
        public static void UpdateArchiveFiscalYearEndAndDefaultPeriod(string dataPath, int fiscalYear, int period)
        {
            var fiscalYearEnd = MBDate.FormatDate(PeriodHelper.GetFiscalYearEndDateForYear(fiscalYear));
            var lowLedger = CBFunctions.Dbs_Get_Fld(dataPath, "lgrset", "lowlgr", "", "");
            var chrFDS = "fscyrd\tcurprd\t";
            var chrVLS = fiscalYearEnd + "\t" + period + "\t";
            DBFunctions.Dbs_Upd_Fld(dataPath, "lgrset", chrFDS, chrVLS, lowLedger, "lowlgr");
        }

        /// <summary>
        /// Prunes two MscTbl logs, DIRECT DEPOSIT LOG and VENDOR DIRECT DEPOSIT LOG, each stored as
        /// one dtalin string of entries ending in the delimiter. Entries whose first 10 characters
        /// form a date after the archived fiscal year end are kept. All other entries are dropped,
        /// including those without a date.
        /// </summary>
        public static void RemoveDirectDepositLogRecords(int fiscalYearToArchive)
        {
            string dialogText = string.Empty;
            string deliminator = System.Convert.ToString('¥');
            DateTime lastDayOfThisYear = PeriodHelper.GetFiscalYearEndDateForYear(fiscalYearToArchive);
            // Passes 1 and 2 handle the two log names in turn.
            for (var i = 1; i < 3; i++)
            {
                string incompleteList = string.Empty; // These aren't ready
                string notNeededList = string.Empty; // These are complete
                if (i == 1)
                {
                    dialogText = "DIRECT DEPOSIT LOG";
                }
                else
                {
                    dialogText = "VENDOR DIRECT DEPOSIT LOG";
                }
                // The name is padded to 30 characters through Str_Pad_Wrd to match the stored
                // dtanme key.
                dialogText = MBString.Str_Pad_Wrd(dialogText, 30, false);
                string directDepositLog = CBFunctions.Dbs_Get_Fld(GlobalConstants.DtaPth, "msctbl", "dtalin", dialogText, "dtanme");
                // Each pass of the loop takes one entry off the front of the log until no
                // delimiter is left.
                while (directDepositLog.IndexOf(deliminator) >= 0)
                {
                    if (MBDate.MbIsDate(directDepositLog.Substring(0, Math.Min(directDepositLog.Length, 10))))
                    {
                        DateTime logDate = MBDate.Parse(directDepositLog.Substring(0, Math.Min(directDepositLog.Length, 10)));
                        if (logDate <= lastDayOfThisYear)
                        {
                            notNeededList = MBString.Str_Nxt_Stx(ref directDepositLog, deliminator);
                        }
                        else
                        {
                            // A kept entry gets its delimiter back, so the rewritten log has the
                            // same entry format.
                            incompleteList = incompleteList + MBString.Str_Nxt_Stx(ref directDepositLog, deliminator) + deliminator;
                        }
                    }
                    else
                    {
                        notNeededList = MBString.Str_Nxt_Stx(ref directDepositLog, deliminator);
                    }
                }
                // The log is rewritten only when a dropped entry left text in notNeededList. The
                // new value is just the kept entries.
                if (notNeededList.Length > 0)
                {
                    int[] count = new int[3];
                    string[] valcmp = new string[3];
                    valcmp[1] = dialogText.ToUpper();
                    valcmp[2] = incompleteList;
                    CBFunctions.Dbs_Upd_Rcd(GlobalConstants.DtaPth, "MscTbl", valcmp, count, valcmp[1], "");
                }
            }
        }
        
        /// <summary>
        /// Deletes the AuditHistoryLog.txt file and every AuditReport*.txt file under
        /// GlobalConstants.DtaPth. The path is joined to the file name without a separator, so it
        /// must already end with one.
        /// </summary>
        public static void DeleteLedgerAuditLogs()
        {
            try
            {
                FileIO.Delete(GlobalConstants.DtaPth + "AuditHistoryLog.txt");
                string[] auditReports = FileIO.GetFiles(GlobalConstants.DtaPth, "AuditReport*.txt");
                foreach (var auditReport in auditReports)
                {
                    FileIO.Delete(auditReport);
                }
            }
            catch
            {
                // do nothing - errors in this method should not halt the archive/removal process
            }
        }
    }
}
