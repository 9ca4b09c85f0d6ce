using System;
using System.Collections.Generic;
using System.Linq;
using NorveTor.SQL;
using ZalriRix.StringUtilities;
using ZalriRix.NumberUtilities;
using ZalriRix.DataAccess;
using NorveTor.DB.Constants.GL.Enums;
using ZalriRix.BusinessObjects;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.BusinessObjects.AR;
using ZalriRix.BusinessObjects.AP;

namespace ZalriRix.BusinessLogic
{
    /// <summary>
    /// Class that provides all the required tools to work with ledger transactions.
    /// </summary>
    public static partial class Ledger
    {
        private static Dictionary<string, string> GetSubaccountCriteria(decimal subAccountRecord, decimal controllingAccount)
        {
            // Keys are column names of lgrsub: the subaccount's own record number and the GL
            // account it sits under. Both are needed, since a subaccount row belongs to one
            // controlling account.
            Dictionary<string, string> criteria = new Dictionary<string, string>();

            criteria.Add("recnum", subAccountRecord.ToString());
            criteria.Add("ctract", controllingAccount.ToString());

            return criteria;
        }

        /// <summary>
        /// Gets the record number in lgrbal table for the given Gl account for the given period.
        /// If the account, year and period combination does not exist in the lgrbal table,
        /// 0 will be returned.
        /// </summary>
        /// <param name="transaction">The transaction to use.</param>
        /// <param name="glAccount">The gl account record number.</param>
        /// <param name="year">The year of the period.</param>
        /// <param name="period">The period to retrieve balance for.</param>
        /// <returns>The record number of the entry in the lgrbal table. 0 if
        /// no record is found.</returns>
        public static decimal GetLedgerAccountPeriodBalanceRecord(Transaction transaction, decimal glAccount, int year, int period)
        {
            decimal recordNumber = 0.0M;
            string sqlString = string.Empty;
            string fields = string.Empty;

            fields = "recnum";
            sqlString = "Select " + fields + " from lgrbal Where lgract = " + glAccount.ToString() +
                        " And postyr = " + year.ToString() + " And actprd = " + period.ToString();

            // ConvertToStringArray fills fields from index 1, so the array is one longer than the
            // field list. Index 0 is not read.
            string[] record = new string[2];
            RowData rows = MiddleMan.ReadData(transaction, sqlString);
            List<string> resultRows = rows.GetFieldData();
            if (resultRows.Count > 0)
            {
                record = resultRows[0].ConvertToStringArray();
                // A row found with an unreadable number still yields 0, the same value as "no
                // row". Callers treat 0 as "insert a new row".
                recordNumber = record[1].Str_Num_Val();
            }
            else
            {
                recordNumber = 0M;
            }

            return recordNumber;
        }

        /// <summary>
        /// Gets the record number in subbal table for the given ledger, subaccount and
        /// period. If the ledger, subaccount, year, period combination is not found
        /// in the subbal table, 0 is returned.
        /// </summary>
        /// <param name="transaction">The transaction to use.</param>
        /// <param name="glAccount">The gl account record number.</param>
        /// <param name="subaccount">The subaccount record number.</param>
        /// <param name="year">The year of the period.</param>
        /// <param name="period">The period to retriev for.</param>
        /// <returns>The record number of the entry in subbal table; 0 if
        /// no record is found.</returns>
        public static decimal GetLedgerSubaccountPeriodBalanceRecord(Transaction transaction, decimal glAccount, decimal subaccount, int year, int period)
        {
            decimal recordNumber = 0.0M;
            string sqlString = string.Empty;
            string fields = string.Empty;

            fields = "recnum";
            // Subaccount balances are keyed by the controlling account as well as the subaccount.
            // Both must match the keys used when the row was inserted in
            // SetPeriodBalanceForSubaccount.
            sqlString = "Select " + fields + " from subbal Where subact = " + subaccount.ToString() +
            " And ctract = " + glAccount.ToString() + " And postyr = " + year.ToString() +
            " And actprd = " + period.ToString();

            string[] record = new string[2];
            RowData rows = MiddleMan.ReadData(transaction, sqlString);
            List<string> resultRows = rows.GetFieldData();
            if (resultRows.Count > 0)
            {
                record = resultRows[0].ConvertToStringArray();
                recordNumber = record[1].Str_Num_Val();
            }
            else
            {
                recordNumber = 0M;
            }

            return recordNumber;
        }

        /// <summary>
        /// Gets the gl account balance for the period.
        /// </summary>
        /// <param name="transaction">The transaction to use.</param>
        /// <param name="glAccount">The gl account record number to look for.</param>
        /// <param name="year">The year of the period.</param>
        /// <param name="period">The period to retrieve balance for.</param>
        /// <returns>The balance in the ledger account for the period. 0 for no result.</returns>
        public static decimal GetAccountPeriodBalance(Transaction transaction, decimal glAccount, int year, int period)
        {
            decimal balance = 0.0M;
            string sqlString = string.Empty;
            string fields = string.Empty;

            fields = "balnce";
            sqlString = "Select " + fields + " from lgrbal Where lgract = " + glAccount.ToString() +
                        " And postyr = " + year.ToString() + " And actprd = " + period.ToString();

            string[] record = new string[2];
            RowData rows = MiddleMan.ReadData(transaction, sqlString);
            List<string> resultRows = rows.GetFieldData();
            // Only the first matching row is read. If duplicates exist for one account, year and
            // period, the rest are ignored.
            if (resultRows.Count > 0)
            {
                record = resultRows[0].ConvertToStringArray();
                balance = record[1].Str_Num_Val();
            }
            else
            {
                balance = 0M;
            }

            return balance;
        }

        /// <summary>
        /// Get the subaccount balance for the gven account and period.
        /// </summary>
        /// <param name="transaction">The transaction to use.</param>
        /// <param name="glAccount">The GL account record number.</param>
        /// <param name="subaccount">The subaccount's record number.</param>
        /// <param name="year">The year of the period.</param>
        /// <param name="period">The perioid to find the balance for.</param>
        /// <returns>The balance found. 0 if not found.</returns>
        public static decimal GetSubaccountPeriodBalance(Transaction transaction, decimal glAccount, decimal subaccount, int year, int period)
        {
            decimal balance = 0.0M;
            string sqlString = string.Empty;
            string fields = string.Empty;

            fields = "balnce";
            sqlString = "Select " + fields + " from subbal Where subact = " + subaccount.ToString() +
                        " And ctract = " + glAccount.ToString() + " And postyr = " + year.ToString() +
                        " And actprd = " + period.ToString();

            string[] record = new string[2];
            RowData rows = MiddleMan.ReadData(transaction, sqlString);
            List<string> resultRows = rows.GetFieldData();
            if (resultRows.Count > 0)
            {
                record = resultRows[0].ConvertToStringArray();
                balance = record[1].Str_Num_Val();
            }
            else
            {
                balance = 0M;
            }

            return balance;
        }

        /// <summary>
        /// Gets the current budget amount for the account and period along with the budget amount.
        /// Budget amount is returned as the method value.
        /// </summary>
        /// <param name="transaction">The transaction to use.</param>
        /// <param name="recordNumber">The budget account record number.</param>
        /// <param name="glAccount">The record number of the GL account.</param>
        /// <param name="period">The period to set budget for.</param>
        /// <param name="year">The year of the period.</param>
        /// <returns>The previous budget amount from the table. 0 if not found.</returns>
        public static decimal GetAccountPeriodBudget(Transaction transaction, out decimal recordNumber, decimal glAccount,
            int period, int year)
        {
            string sqlString = string.Empty;
            string fields = string.Empty;
            decimal budget = 0.0M;

            fields = "recnum,budget";
            sqlString = "Select " + fields + " from lgrbal Where lgract = " + glAccount.ToString() + " And postyr = " +
                year.ToString() + " And actprd = " + period.ToString();

            // Two fields are selected, so the array needs three slots: index 1 is recnum and index
            // 2 is budget.
            string[] record = new string[3];
            RowData rows = MiddleMan.ReadData(transaction, sqlString);
            List<string> resultRows = rows.GetFieldData();
            if (resultRows.Count > 0)
            {
                record = resultRows[0].ConvertToStringArray();
                recordNumber = record[1].Str_Num_Val();
                budget = record[2].Str_Num_Val();
            }
            else
            {
                // The budget stays 0 when no row exists. A 0 record number tells the caller there
                // is nothing to update.
                recordNumber = 0M;
            }

            return budget;
        }

        /// <summary>
        /// Gets the current budget amount for the subaccount and period along with the budget amount.
        /// Budget amount is returned as the method value.
        /// </summary>
        /// <param name="transaction">The transaction to use.</param>
        /// <param name="recordNumber">The record number of the budget amount.</param>
        /// <param name="subaccount">The record number of the subaccount.</param>
        /// <param name="period">The period (1-12) to use.</param>
        /// <param name="Year">The year of the period.</param>
        /// <param name="controllingAccount">The record number of the parent GL account.</param>
        /// <returns>The previous budget amount from the table. 0 if not found.</returns>
        public static decimal GetSubaccountPeriodBudget(Transaction transaction, out decimal recordNumber, decimal subaccount,
            decimal controllingAccount, int period, int Year)
        {
            string sqlString = string.Empty;
            string fields = string.Empty;
            decimal budget = 0.0M;

            fields = "recnum,budget";
            sqlString = "Select " + fields + " from subbal Where ctract = " + controllingAccount.ToString() +
                " And subact = " + subaccount.ToString() + " And postyr = " + Year.ToString() + " And actprd = " +
                period.ToString();

            // Slot 1 is recnum and slot 2 is budget, in the order of the field list above.
            string[] record = new string[3];
            RowData rows = MiddleMan.ReadData(transaction, sqlString);
            List<string> resultRows = rows.GetFieldData();
            if (resultRows.Count > 0)
            {
                record = resultRows[0].ConvertToStringArray();
                recordNumber = record[1].Str_Num_Val();
                budget = record[2].Str_Num_Val();
            }
            else
            {
                recordNumber = 0M;
            }

            return budget;
        }

        /// <summary>
        /// Gets the balances for each of the 13 periods for the given GL Account
        /// for each year in the fiscalYears array
        /// </summary>
        /// <param name="transaction">Transaction with which to query the database</param>
        /// <param name="ledgerAccount">The Ledger Account in which to obtain the balances</param>
        /// <param name="fiscalYears">The fiscal years for which to consider</param>
        /// <returns>An array of balances, either 0 or non-0, for years and periods specified.  Array dimention
        /// will match fiscalYears and 13 periods of a year of data.</returns>
        internal static decimal[,] GetPeriodBalancesForAccount(Transaction transaction, decimal ledgerAccount,
            int[] fiscalYears)
        {
            // Rows are fiscal years, in the order of the fiscalYears argument. Columns are periods
            // 0 to 12, used directly as indexes. A period value above 12 in lgrbal would fall
            // outside the array.
            decimal[,] balance = new decimal[fiscalYears.Length, 13];

            // The first available fiscal year sets the lower bound of the query. If there are no
            // fiscal years, an all-zero array is returned without reading lgrbal.
            List<int> integerFiscalYears = PeriodHelper.GetAvailableFiscalYears(transaction, false);
            
            if (integerFiscalYears.Count == 0)
                return balance;
            int firstFiscalYear = integerFiscalYears[0];
            
            // Getting all the balances will be much faster than getting a record for each period.
            // Even for companies with many years of data.
            string fields = "actprd,postyr,balnce";
            // Zero balances are filtered out in SQL. Any year and period without a row keeps the
            // array's default of 0, so the result is the same as reading every row.
            string sql = "Select " + fields + " From lgrbal Where lgract = " + ledgerAccount.ToString() + 
                " and postyr >= " + firstFiscalYear.ToString() + " and balnce <> 0";

            string[] record = new string[4];
            RowData rows = MiddleMan.ReadData(transaction, sql);
            List<string> resultRows = rows.GetFieldData();
            foreach (string s in resultRows)
            {
                record = s.ConvertToStringArray();
                int period = (int)record[1].Str_Num_Val();
                int year = (int)record[2].Str_Num_Val();
                int arrayItem = 0;
                // Find index in ledgerFiscalYears.  Skip zero element
                for (int i = 1; i < fiscalYears.Length; i++)
                {
                    if (fiscalYears[i] == year)
                    {
                        arrayItem = i;
                        break;
                    }
                }
                if (arrayItem > 0)
                {
                    // If postyr and actprd are ever duplicated, a later row for the same year and
                    // period overwrites an earlier one.
                    balance[arrayItem, period] = record[3].Str_Num_Val();
                }
            }
            return balance;
        }
        /// <summary>
        /// Gets the balances for each of the 13 periods for the given Subaccount
        /// for each year in the fiscalYears array
        /// </summary>
        /// <param name="transaction">Transaction with which to query the database</param>
        /// <param name="controllingAccount">The controlling Ledger Account</param>
        /// <param name="subAccount">The subaccount in which to obtain the balances</param>
        /// <param name="fiscalYears">The fiscal years for which to consider</param>
        /// <returns>An array of balances, either 0 or non-0, for years and periods specified.  Array dimention
        /// will match fiscalYears and 13 periods of a year of data.</returns>
        internal static decimal[,] GetPeriodBalancesForSubaccount(Transaction transaction, decimal controllingAccount,
            decimal subAccount, int[] fiscalYears)
        {
            decimal[,] balance = new decimal[fiscalYears.Length, 13];
            List<int> availableFiscalYears = PeriodHelper.GetAvailableFiscalYears(transaction, false);

            if (availableFiscalYears.Count == 0)
                return balance;

            int firstFiscalYear = availableFiscalYears[0];
            
            // Getting all the balances will be much faster than getting a record for each period.
            // Even for companies with many years of data.
            string fields = "actprd,postyr,balnce";

            // Same layout as the ledger version: one query for all non-zero subaccount rows from
            // the first fiscal year on. The rows are then mapped into the year by period array.
            string sql = "Select " + fields + " From subbal Where ctract = " + controllingAccount.ToString()
                    + " and subact = " + subAccount.ToString() + " and postyr >= " + firstFiscalYear.ToString() 
                    + " and balnce <> 0";

            string[] record = new string[4];
            RowData rows = MiddleMan.ReadData(transaction, sql);
            List<string> resultRows = rows.GetFieldData();
            foreach (string s in resultRows)
            {
                record = s.ConvertToStringArray();
                int period = (int)record[1].Str_Num_Val();
                int year = (int)record[2].Str_Num_Val();
                int arrayItem = 0;
                // Find index in ledgerFiscalYears.  Skip zero element
                for (int i = 1; i < fiscalYears.Length; i++)
                {
                    if (fiscalYears[i] == year)
                    {
                        arrayItem = i;
                        break;
                    }
                }
                if (arrayItem > 0)
                {
                    balance[arrayItem, period] = record[3].Str_Num_Val();
                }
            }
            return balance;
        }


        /// <summary>
        /// Sets the balance for a particular account and period
        /// </summary>
        /// <param name="transaction">The transaction to use.</param>
        /// <param name="ledgerAccount">The ledger account</param>
        /// <param name="fiscalYear">The fiscal year of period</param>
        /// <param name="period">The period to update balance for</param>
        /// <param name="balance">The balance to set</param>
        public static void SetPeriodBalanceForAccount(Transaction transaction, decimal ledgerAccount, int fiscalYear,
            int period, decimal balance)
        {
            // Update-or-insert. An existing row only has balnce overwritten. Otherwise a new child
            // row is created, so exactly one row per account, year and period is kept.
            decimal recordNumber = GetLedgerAccountPeriodBalanceRecord(transaction, ledgerAccount, fiscalYear, period);

            if (recordNumber > 0M)
                MiddleMan.IsUpdatedField(transaction, "lgrbal", "balnce", balance.ToString(), recordNumber.ToString(),
                    "recnum", false);
            else
            {
                List<RecordDataInfo> fieldsAndData = new List<RecordDataInfo>();
                // The new lgrbal row is tied to its parent through _idref, set to the parent
                // lgract row's _idnum.
                RecordDataInfo refInfo = new RecordDataInfo("_idref", 
                    MiddleMan.GetField(transaction, "lgract", "_idnum", ledgerAccount.ToString(), "recnum"));
                fieldsAndData.Add(refInfo);
                fieldsAndData.Add(new RecordDataInfo("lgract", ledgerAccount.ToString()));
                fieldsAndData.Add(new RecordDataInfo("postyr", fiscalYear.ToString()));
                fieldsAndData.Add(new RecordDataInfo("actprd", period.ToString()));
                fieldsAndData.Add(new RecordDataInfo("balnce", balance.ToString()));
                MiddleMan.AddNewChildRecord(transaction, "lgrbal", fieldsAndData);
            }
        }

        /// <summary>
        /// Sets the balance for a particular subaccount and period
        /// </summary>
        /// <param name="transaction">The transaction to use.</param>
        /// <param name="ledgerAccount">The ledger account</param>
        /// <param name="subAccount">The subaccount to use</param>
        /// <param name="fiscalYear">The fiscal year of period</param>
        /// <param name="period">The period to update balance for</param>
        /// <param name="balance">The balance to set</param>
        public static void SetPeriodBalanceForSubaccount(Transaction transaction, decimal ledgerAccount, decimal subAccount,
                    int fiscalYear, int period, decimal balance)
        {
            // Same update-or-insert rule as for accounts, keyed by controlling account,
            // subaccount, year and period.
            decimal recordNumber = GetLedgerSubaccountPeriodBalanceRecord(transaction, ledgerAccount, subAccount, fiscalYear, period);
            if (recordNumber > 0M)
                MiddleMan.IsUpdatedField(transaction, "subbal", "balnce", balance.ToString(), recordNumber.ToString(),
                    "recnum", false);
            else
            {
                // The parent lgrsub row is found by both its own recnum and its controlling
                // account. Its _idnum becomes the new row's _idref.
                Dictionary<string, string> criteria = new Dictionary<string, string>();
                criteria.Add("ctract", ledgerAccount.ToString());
                criteria.Add("recnum", subAccount.ToString());
                List<RecordDataInfo> fieldsAndData = new List<RecordDataInfo>();
                RecordDataInfo refInfo = new RecordDataInfo("_idref", 
                    MiddleMan.GetField(transaction, "lgrsub", "_idnum", criteria));
                fieldsAndData.Add(refInfo);
                fieldsAndData.Add(new RecordDataInfo("ctract", ledgerAccount.ToString()));
                fieldsAndData.Add(new RecordDataInfo("subact", subAccount.ToString()));
                fieldsAndData.Add(new RecordDataInfo("postyr", fiscalYear.ToString()));
                fieldsAndData.Add(new RecordDataInfo("actprd", period.ToString()));
                fieldsAndData.Add(new RecordDataInfo("balnce", balance.ToString()));
                MiddleMan.AddNewChildRecord(transaction, "subbal", fieldsAndData);
            }
        }

        /// <summary>
        /// Setup the period and balance records for a new fiscal year
        /// </summary>
        /// <param name="transaction">The transaction to use</param>
        /// <param name="newFiscalYear">The fiscal year to create data for</param>
        public static void SetupPeriodsAndBalanceRecordsForNewFiscalYear(Transaction transaction, int newFiscalYear)
        {
            // only delete records for the current year; all other years should not have data;
            // if data exists and we are here, it will be wrong in most cases.
            string sqlString = "Select * from prdsts where postyr = " + newFiscalYear.ToString();
            // Period rows for the new year are removed before they are created. Running the setup
            // twice therefore does not leave two sets of periods.
            MiddleMan.DeleteRecords(transaction, sqlString);
            PeriodHelper.CreatePeriodsForNextYear(transaction, newFiscalYear);

            string fields = "recnum,subact";
            // Only account types below 11 are carried forward. Other types start the new year with
            // no balance rows.
            sqlString = "Select " + fields + " from lgract where acttyp < 11 order by recnum";

            // Slot 1 is recnum and slot 2 is subact.
            string[] record = new string[3];
            RowData rows = MiddleMan.ReadData(transaction, sqlString);
            List<string> resultRows = rows.GetFieldData();
            foreach (string s in resultRows)
            {
                record = s.ConvertToStringArray();
                decimal rec = record[1].Str_Num_Val();
                // The closing balance is taken from period 12 of the prior year. It is copied into
                // periods 1 through 12 of the new year, so each period starts at that balance
                // until postings change it.
                decimal balance = GetAccountPeriodBalance(transaction, rec, newFiscalYear - 1, 12);
                // A zero closing balance writes nothing. Later reads return 0 for a missing row
                // anyway.
                if (balance != 0M)
                {
                    for (int i = 1; i < 13; i++)
                    {
                        SetPeriodBalanceForAccount(transaction, rec, newFiscalYear, i, balance);
                    }
                }
                // A subact value of 1 marks an account that has subaccounts. Only then is lgrsub
                // read for that account.
                if (record[2].Str_Num_Val() == 1M)
                {
                    fields = "recnum";
                    sqlString = "Select " + fields + " from lgrsub where ctract = " + rec.ToString()
                        + " order by recnum";

                    string[] rec1 = new string[2];
                    RowData rows1 = MiddleMan.ReadData(transaction, sqlString);
                    List<string> resultRows1 = rows1.GetFieldData();
                    foreach (string s1 in resultRows1)
                    {
                        rec1 = s1.ConvertToStringArray();
                        decimal subAccount = rec1[1].Str_Num_Val();
                        // Subaccount balances are carried forward under the same account, using
                        // the same period-12-to-periods-1..12 rule as the parent account.
                        decimal balance1 = 
                            GetSubaccountPeriodBalance(transaction, rec, subAccount, newFiscalYear - 1, 12);
                        if (balance1 != 0M)
                        {
                            for (int i = 1; i < 13; i++)
                            {
                                SetPeriodBalanceForSubaccount(transaction, rec, subAccount, newFiscalYear, i, balance1);
                            }
                        }
                    }
                }
            }
        }

        #region Fiscal Year Override

        /// <summary>
        /// Determine if the payment posting period is before the invoice posting
        /// period. If it is, return string formatted values that represent those
        /// periods and show that it is before
        /// </summary>
        /// <param name="connection">Connection with which to query the database.</param>
        /// <param name="invoiceRecordNumber">Record number of the invoice.</param>
        /// <param name="invoiceTableName">table where invoice is stored.</param>
        /// <param name="paymentPeriod">The period the payment is going to be posted in.</param>
        /// <param name="paymentYear">The year the payment is going to be posted in.</param>
        /// <param name="invoicePeriod">The returned to use as the invoice period.</param>
        /// <param name="selectedPeriod">The returned period to use as the selected period.</param>
        /// <returns>True if the payment period comes before the invoice period; false otherwise.</returns>
        public static bool IsPaymentPeriodBeforeInvoicePeriod(Connection connection,
            decimal invoiceRecordNumber, string invoiceTableName, int paymentPeriod, int paymentYear, 
            out string invoicePeriod, out string selectedPeriod)
        {
            bool beforeInvoicePeriod = false;

            invoicePeriod = string.Empty;
            selectedPeriod = string.Empty;

            // GetField returns the two values tab-separated in field order. The period must be
            // taken off first, then the year.
            string fields = MiddleMan.GetField(connection, invoiceTableName, "actper,postyr", invoiceRecordNumber.ToString(), "recnum");
            int invoicePostingPeriod = (int)MBString.Str_Nxt_Stx(ref fields, "\t").Str_Num_Val();
            int invoicePostingYear = (int)MBString.Str_Nxt_Stx(ref fields, "\t").Str_Num_Val();
            // The year is compared first and the period only breaks a tie. For example, payment
            // period 1 of year 6 against invoice period 11 of year 5 is not before. Payment period
            // 3 against invoice period 5 in the same year is before.
            if (paymentYear < invoicePostingYear)
            {
                beforeInvoicePeriod = true;
            }
            else if (paymentYear == invoicePostingYear)
            {
                if (paymentPeriod < invoicePostingPeriod)
                {
                    beforeInvoicePeriod = true;
                }
            }
            // Display strings are filled only when the payment is early. Otherwise both out values
            // stay empty.
            if (beforeInvoicePeriod)
            {
                invoicePeriod = ZalriRix.BusinessLogic.PeriodHelper.GetCalendarMonthAndYearForPeriod(
                    connection, invoicePostingYear, invoicePostingPeriod, false);
                selectedPeriod = ZalriRix.BusinessLogic.PeriodHelper.GetCalendarMonthAndYearForPeriod(
                    connection, paymentYear, paymentPeriod, false);
            }

            return beforeInvoicePeriod;
        }
        #endregion

        #region Use Tax Posting
        /// <summary>
        /// Post the use tax related to invoice.
        /// </summary>
        /// <param name="transaction">Transaction to use when executing commands.</param>
        /// <param name="parentRecord">The record number of the invoice transaction, i.e. lgtrec or gjtrec.</param>
        /// <param name="parentLedgerRef">The recno in lgrtrn, gjtrec or lgrglt.</param>
        /// <param name="parentGuid">The _idref used to link to the invoice related ledger transaction.</param>
        /// <param name="postingPeriod">The period number the posts will be recorded to.</param>
        /// <param name="postingYear">The year the posts will be recorded to.</param>
        /// <param name="invoiceTotal">The invoice total not including sales tax, refunds, advances, or use tax</param>
        /// <param name="useTaxAmount">The total use tax value for the invoice.</param>
        /// <param name="useTaxDistrict">The district associated with the use tax.</param>
        /// <param name="errorMessage">Error message describing why the method failed. This will be string.Empty if the method succeeds.</param>
        /// <returns>True if use tax has been successfully posted. False if the routine fails.</returns>
        public static bool PostedUseTax(Transaction transaction, decimal parentRecord, decimal parentLedgerRef,
            string parentGuid, int postingPeriod, int postingYear, decimal invoiceTotal, decimal useTaxAmount, int useTaxDistrict,
            out string errorMessage)
        {
            errorMessage = string.Empty;
            // A zero use tax amount posts nothing and still returns true with an empty error
            // message.
            if (Math.Abs(useTaxAmount) > 0M)
            {
                // Get all the valid transaction lines that should be used to allocate the use tax
                List<LedgerTransaction.TransactionLine> transactionLines = new List<LedgerTransaction.TransactionLine>();
                List<LedgerAccount> ledgerAccounts = new List<LedgerAccount>();
                // Result fields are 1 linnum, 2 dscrpt, 3 lgract, 4 subact, 5 dbtamt, 6 crdamt and
                // 7 acttyp. The indexes below depend on this order.
                string sqlString = "Select lgtnln.linnum,lgtnln.dscrpt,lgtnln.lgract,lgtnln.subact,lgtnln.dbtamt,lgtnln.crdamt,lgract.acttyp" +
                    " From lgtnln,lgract,lgtnln inner join lgract on lgract.recnum = lgtnln.lgract Where lgtnln.recnum = " + parentRecord.ToString() + " Order By lgtnln.linnum";
                string[] record = new string[8];
                string errorMsg = string.Empty;
                RowData rows = MiddleMan.ReadData(transaction, sqlString, true, out errorMsg, string.Empty, true, true);
                List<string> resultRows = rows.GetFieldData();
                int lineNum = 0;
                foreach (string s in resultRows)
                {
                    record = s.ConvertToStringArray();
                    // lineNum is kept from every row, including skipped ones. After the loop it
                    // holds the last existing line number, and new use tax lines are numbered
                    // after it.
                    lineNum = (int)record[1].Str_Num_Val();
                    // Skip configured Use Tax GL Accounts.
                    if (record[3].Str_Num_Val() != LedgerProps.LgrDed[6] && record[2].ToUpper().IndexOf("SALES TAX") == -1)
                    {
                        LedgerTransaction.TransactionLine tranLine = new LedgerTransaction.TransactionLine();
                        tranLine.LineNumber = lineNum;
                        tranLine.Description = record[2];
                        tranLine.Account = record[3].Str_Num_Val();
                        tranLine.Subaccount = record[4].Str_Num_Val();
                        tranLine.DebitAmount = record[5].Str_Num_Val();
                        tranLine.CreditAmount = record[6].Str_Num_Val();
                        transactionLines.Add(tranLine);
                        // One LedgerAccount is kept per account number, so the later join yields
                        // exactly one row per transaction line. SingleOrDefault would throw if a
                        // duplicate were ever added.
                        LedgerAccount ledgerAccount = ledgerAccounts.SingleOrDefault(acct => acct.RecordNumber == tranLine.Account);
                        if (ledgerAccount == null)
                        {
                            LedgerAccount newAccount = new LedgerAccount();
                            newAccount.RecordNumber = tranLine.Account;
                            newAccount.AccountType = (int)record[7].Str_Num_Val();
                            ledgerAccounts.Add(newAccount);
                        }
                    }
                }
                
                decimal totalWipAmount = 0M;
                decimal totalDirectAmount = 0M;
                decimal totalEquipmentAmount = 0M;

                // A setting of 1 posts to the fixed use tax accounts from setup. Any other value
                // spreads the tax over the invoice's own expense lines.
                if (LedgerProps.RequireUseTaxExpensePostingAccounts == 1)
                {
                    // They have opted to use the gl account specified in setup.
                    // Calculate the amounts for the wip, direct and equipment
                    // accounts on the use tax pay worksheet if available, else
                    // use the percentage amounts on the invoice related to the
                    // invoice.
                    decimal useTaxWIP = 0M;
                    decimal useTaxDirect = 0M;
                    decimal useTaxRental = 0M;
                    decimal useTaxOverhead = 0M;
                    // The worksheet or invoice percentages are split into WIP, direct, equipment
                    // and overhead amounts. Only the overhead total is posted here without being
                    // spread to job or equipment cost.
                    GetTransactionExpensePosting(transaction, parentRecord, invoiceTotal,
                        out useTaxWIP, out useTaxDirect, out useTaxRental, out useTaxOverhead);
                    decimal totalOverheadAmount = 0m;
                    SpreadUseTaxExpensePosting(useTaxAmount, useTaxWIP, useTaxDirect, useTaxRental, useTaxOverhead,
                        out totalWipAmount, out totalDirectAmount, out totalOverheadAmount, out totalEquipmentAmount);

                    // Validate use tax posting accounts.
                    bool postingSuccess = false;
                    // A failed check returns before any use tax line is posted. The error message
                    // comes from the check.
                    if (!VerifiedUseTaxPostingAccounts(transaction, totalWipAmount, totalDirectAmount, totalOverheadAmount, totalEquipmentAmount, out postingSuccess, out errorMessage))
                        return false;

                    
                    // Each expense line is posted only when non-zero, always as a debit, with line
                    // numbers following the invoice lines in the order WIP, direct, equipment,
                    // overhead.
                    if (Math.Abs(totalWipAmount) > 0M)
                    {
                        lineNum++;
                        PostUseTaxLine(transaction, parentRecord, parentGuid, postingPeriod, postingYear, totalWipAmount, 0M,
                            LedgerProps.UseTaxWIP, 0M, "WIP", useTaxDistrict, lineNum);
                    }

                    if (Math.Abs(totalDirectAmount) > 0M)
                    {
                        lineNum++;
                        PostUseTaxLine(transaction, parentRecord, parentGuid, postingPeriod, postingYear, totalDirectAmount, 
                            0M, LedgerProps.UseTaxDirectCost, 0M, "Direct", useTaxDistrict, lineNum);
                    }

                    if (Math.Abs(totalEquipmentAmount) > 0M)
                    {
                        lineNum++;
                        PostUseTaxLine(transaction, parentRecord, parentGuid, postingPeriod, postingYear, totalEquipmentAmount,
                            0M, LedgerProps.UseTaxEquipmentCost, 0M, "Equipment", useTaxDistrict, lineNum);
                    }

                    if (Math.Abs(totalOverheadAmount) > 0M)
                    {
                        lineNum++;
                        PostUseTaxLine(transaction, parentRecord, parentGuid, postingPeriod, postingYear, totalOverheadAmount,
                            0m, LedgerProps.UseTaxOverheadCost, 0m, "Overhead", useTaxDistrict, lineNum);
                    }
                }
                else
                {
                    // Use the GL accounts from the invoice to determine how best to
                    // distribute the use tax.
                    bool postingSuccess = false;

                    // Validate use tax posting accounts.
                    if (!VerifiedUseTaxPostingAccounts(transaction, totalWipAmount, totalDirectAmount, 0M, totalEquipmentAmount, out postingSuccess, out errorMessage))
                        return false;

                    // Create a list of objects that allow us to determine allocation amounts based on invoice lines.
                    // The object data is taken from the ledger transaction lines and underlying ledger account,
                    // as we need to allow the posting or distribution of ledger account data and subaccount data
                    // as well as the posting transactions.
                    var useTaxAllocationLines = from tran in transactionLines
                            join acc in ledgerAccounts on tran.Account equals acc.RecordNumber
                            select new
                            {
                                LineNumber = tran.LineNumber,
                                Description = tran.Description,
                                AccountType = acc.AccountType,
                                DebitAmt = tran.DebitAmount,
                                CreditAmt = tran.CreditAmount,
                                Account = tran.Account,
                                Subaccount = tran.Subaccount
                            };
                    
                    List<LedgerTransaction.TransactionLine> useTaxPostItems = new List<LedgerTransaction.TransactionLine>();
                    decimal allocatedUseTaxAmount = 0M;
                    int allocAccountType = 0;
                    int lineNumberFirstLine= 0;

                    foreach (var utAllocItem in useTaxAllocationLines)
                    {
                        // Calculate the use tax amount to allocate to the post item.
                        decimal useTaxLineItemAmount = utAllocItem.DebitAmt - utAllocItem.CreditAmt;
                        // Each line's share is the tax times its net amount over the invoice
                        // total, rounded to cents. For example, tax 10.00 on three 100.00 lines of
                        // a 300.00 total gives 3.33 each, for 9.99 in all.
                        decimal taxPostAmount = ZalriRix.NumberUtilities.MBNumber.Rnd_Num((useTaxAmount * useTaxLineItemAmount / invoiceTotal), 2);
                        allocatedUseTaxAmount += taxPostAmount;

                        // Keep the totals for each expense type so that we can summarize the amounts for allocation on the job and equipment
                        // cost items.
                        switch (utAllocItem.AccountType)
                        {
                            case (int)LedgerAccount.Types.DirectCosts:
                                totalDirectAmount += taxPostAmount;
                                break;
                            case (int)LedgerAccount.Types.EquipmentCosts:
                                totalEquipmentAmount += taxPostAmount;
                                break;
                            case (int)LedgerAccount.Types.WorkInProgress:
                                totalWipAmount += taxPostAmount;
                                break;
                        }

                        // Create a transaction line to post the calculated value.
                        LedgerTransaction.TransactionLine useTaxPostItem = new LedgerTransaction.TransactionLine();
                        lineNum++;
                        useTaxPostItem.LineNumber = lineNum;
                        useTaxPostItem.Description = utAllocItem.Description;
                        // Check for inventory account and re-map to use tax special account.
                        if (utAllocItem.Account == LedgerProps.LgrDed[3])
                        {
                            decimal utAccount = 0M;
                            decimal utSubaccount = 0M;
                            GetUseTaxExpenseAccountForInventory(transaction, out utAccount, out utSubaccount, out errorMessage);
                            if (utAccount == 0M || errorMessage.Length > 0)
                                return false;
                            useTaxPostItem.Account = utAccount;
                            useTaxPostItem.Subaccount = utSubaccount;
                        }
                        else
                        {
                            useTaxPostItem.Account = utAllocItem.Account;
                            useTaxPostItem.Subaccount = utAllocItem.Subaccount;
                        }
                        
                        useTaxPostItem.DebitAmount = taxPostAmount;
                        useTaxPostItem.CreditAmount = 0M;

                        // The first post item is remembered with its account type, so any rounding
                        // remainder can go to it and to the matching cost total.
                        if (useTaxPostItems.Count == 0)
                        {
                            allocAccountType = utAllocItem.AccountType;
                            lineNumberFirstLine = lineNum;
                        }

                        useTaxPostItems.Add(useTaxPostItem);
                    }

                    // With no invoice line to carry it, the use tax cannot be spread, and the
                    // invoice is refused rather than posting the payable credit alone.
                    if (useTaxPostItems.Count == 0)
                    {
                        errorMessage = "The invoice has no expense line to carry the use tax.";
                        return false;
                    }

                    // Round up any shortage amount to the first item.
                    if (allocatedUseTaxAmount != useTaxAmount)
                    {
                        LedgerTransaction.TransactionLine postItem = useTaxPostItems.FirstOrDefault(x => x.LineNumber == lineNumberFirstLine);
                        decimal roundup = useTaxAmount-allocatedUseTaxAmount;
                        postItem.DebitAmount = postItem.DebitAmount + roundup;

                        // The matching total gets the same remainder, so the job and equipment
                        // cost spread below agrees with the ledger debits.
                        switch (allocAccountType)
                        {
                            case (int)LedgerAccount.Types.DirectCosts:
                                totalDirectAmount += roundup;
                                break;
                            case (int)LedgerAccount.Types.EquipmentCosts:
                                totalEquipmentAmount += roundup;
                                break;
                            case (int)LedgerAccount.Types.WorkInProgress:
                                totalWipAmount += roundup;
                                break;
                        }
                    }

                    // Post the individual use tax lines.
                    foreach(LedgerTransaction.TransactionLine line in useTaxPostItems)
                    {
                        PostUseTaxLine(transaction, parentRecord, parentGuid, postingPeriod, postingYear, line.DebitAmount,
                            line.CreditAmount, line.Account, line.Subaccount, line.Description, useTaxDistrict, line.LineNumber);
                    }
                }
                
                // One credit to the use tax payable account for the full amount balances all the
                // debits posted in either branch.
                lineNum++;
                // only need to post the total amounts
                PostUseTaxLine(transaction, parentRecord, parentGuid, postingPeriod, postingYear, 0M, useTaxAmount,
                    LedgerProps.UseTaxPayable, 0M, string.Empty, useTaxDistrict, lineNum);

                // WIP and direct tax are spread together over the job cost rows of the ledger
                // entry.
                decimal totalJobCost = totalWipAmount + totalDirectAmount;
                decimal totalCost;

                // Allocate Job Cost amounts.
                if (Math.Abs(totalJobCost) > 0M)
                {
                    // post for wip and direct costs needs to be allocated to job cost lines
                    sqlString = "Select recnum,cstamt From jobcst Where lgrrec = " + parentLedgerRef.ToString();

                    record = new string[3];
                    rows = MiddleMan.ReadData(transaction, sqlString);
                    resultRows = rows.GetFieldData();
                    Dictionary<decimal, decimal> allocations = new Dictionary<decimal, decimal>();
                    totalCost = 0M;

                    foreach (string s in resultRows)
                    {
                        record = s.ConvertToStringArray();
                        totalCost += record[2].Str_Num_Val();
                        // Keys are jobcst record numbers and values are their current cost. Each
                        // row's share of the tax is proportional to that cost.
                        allocations.Add(record[1].Str_Num_Val(), record[2].Str_Num_Val());
                    }

                    decimal roundedUpAmount = 0M;
                    decimal firstRecordNo = 0m;
                    decimal firstRecordAmount = 0m;

                    foreach (KeyValuePair<decimal, decimal> kp in allocations)
                    {
                        // For example, 10.00 of tax over costs of 100.00 and 200.00 gives 3.33 and
                        // 6.67.
                        decimal taxPostAmount = MBNumber.Rnd_Num(totalJobCost * (kp.Value / totalCost), 2);
                        roundedUpAmount += taxPostAmount;
                        string fieldsNames = "cstamt" + '\t' + "blgamt";
                        decimal totalAmount = kp.Value + taxPostAmount;
                        // Both cost and billing amount are set to the original cost plus the tax
                        // share.
                        string fieldData = totalAmount.ToString() + '\t' + totalAmount.ToString();
                        MiddleMan.IsUpdatedField(transaction, "jobcst", fieldsNames, fieldData, kp.Key.ToString(), "recnum", false);
                        if (firstRecordNo == 0m)
                        {
                            firstRecordNo = kp.Key;
                            firstRecordAmount = kp.Value + taxPostAmount;
                        }
                    }
                    // Make Adjustment for rounding errors.
                    if (roundedUpAmount != totalJobCost)
                    {
                        decimal roundup = totalJobCost - roundedUpAmount;
                        decimal adjustmentFirstRecordAmount = firstRecordAmount + roundup;
                        string fieldsNames = "cstamt" + '\t' + "blgamt";
                        string fieldData = adjustmentFirstRecordAmount.ToString() + '\t' + adjustmentFirstRecordAmount.ToString();
                        MiddleMan.IsUpdatedField(transaction, "jobcst", fieldsNames, fieldData, firstRecordNo.ToString(), "recnum", false);
                    }
                }

                // Allocate Equipment Cost amounts.
                if (Math.Abs(totalEquipmentAmount) > 0M)
                {
                    // post equipment cost to equipment cost lines
                    sqlString = "Select recnum,cstamt From eqpcst Where lgrrec = " + parentLedgerRef.ToString();

                    record = new string[3];
                    rows = MiddleMan.ReadData(transaction, sqlString);
                    resultRows = rows.GetFieldData();

                    Dictionary<decimal, decimal> allocations = new Dictionary<decimal, decimal>();
                    totalCost = 0;

                    foreach (string si in resultRows)
                    {
                        record = si.ConvertToStringArray();
                        totalCost += record[2].Str_Num_Val();
                        // Keys are eqpcst record numbers and values are their current cost. The
                        // equipment tax is spread in proportion to cost, in the same way as job
                        // cost.
                        allocations.Add(record[1].Str_Num_Val(), record[2].Str_Num_Val());
                    }

                    decimal roundedUpAmount = 0M;
                    decimal firstRecordNo = 0m;
                    decimal firstRecordAmount = 0m;

                    foreach (KeyValuePair<decimal, decimal> kp in allocations)
                    {
                        decimal taxPostAmount = MBNumber.Rnd_Num(totalEquipmentAmount * (kp.Value / totalCost), 2);
                        roundedUpAmount += taxPostAmount;
                        string fieldName = "cstamt";
                        // Only cstamt is updated on equipment cost rows. There is no billing
                        // amount here.
                        string fieldData = (kp.Value + taxPostAmount).ToString();
                        MiddleMan.IsUpdatedField(transaction, "eqpcst", fieldName, fieldData, 
                            kp.Key.ToString(), "recnum", false);
                        if (firstRecordNo == 0m)
                        {
                            firstRecordNo = kp.Key;
                            firstRecordAmount = kp.Value + taxPostAmount;
                        }
                    }
                    // Make adjustment for rounding errors.
                    if (roundedUpAmount != totalEquipmentAmount)
                    {
                        decimal roundup = totalEquipmentAmount - roundedUpAmount;
                        decimal adjustmentFirstRecord = firstRecordAmount + roundup;
                        string fieldName = "cstamt";
                        string fieldData = adjustmentFirstRecord.ToString();
                        MiddleMan.IsUpdatedField(transaction, "eqpcst", fieldName, fieldData, 
                            firstRecordNo.ToString(), "recnum", false);
                    }
                }
            }
            return true;
        }

        #endregion
    }
}
