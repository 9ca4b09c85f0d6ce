/*
 * Shows the confirmation dialogs for voiding a posted record, or for posting a reversing entry
 * instead, and reverses job and equipment cost rows by copying them under a new ledger reference.
 * It also reads and writes per-period balances and budgets in lgrbal and subbal, gathers Canadian
 * tax-paid accounts, checks for duplicate link numbers and runs two save-time validations. All
 * methods are static and share no state; data moves through the caller's Connection or Transaction
 * and through SQL strings built by concatenation. Rows come back as delimited strings that
 * ConvertToStringArray splits, and the code reads the first selected column at index 1, so each
 * array is sized to the field count plus one. SetPeriodBalanceForAccount and
 * SetPeriodBalanceForSubaccount first call the matching record lookup, and its zero result decides
 * whether they insert a row or update one.
 */
using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.Text;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using static ZalriRix.BusinessLogic.LedgerProps;

namespace ZalriRix.MasterBuilder.Posting
{
    internal partial class LedgerProcessor
    {
        #region Void / Reversing Entries

        /// <summary>
        /// Ask the user to confirm if the record should be voided.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="transactionPeriod">Period in which the record was posted. </param>
        /// <param name="transactionYear">Fiscal year in which the recod was posted.</param>
        /// <param name="postingPeriod">Current period.</param>
        /// <param name="postingYear">Current fiscal year.</param>
        /// <returns>True if user wants to continue with voiding. </returns>
        public static bool VerifyVoid(Connection connection, int transactionPeriod, int transactionYear, int postingPeriod, int postingYear)
        {
            // The method returns true only when the user answers Yes in one of the dialogs; every
            // branch assigns this value.
            bool ok = false;
            // If the record's period or fiscal year differs from the current one, voiding changes
            // the balances of that other period, so the warning names it. A match on both values
            // takes the plain prompt at the end instead.
            if (transactionPeriod != postingPeriod || transactionYear != postingYear)
            {
                // The year text is added only when the years differ. For example, transaction
                // period 4 of year 6 against current period 4 of year 7 gives "period 4 of fiscal
                // year 6", while the same year gives just "period 4".
                string yearMessage = string.Empty;
                if (transactionYear != postingYear)
                    yearMessage = " of fiscal year " + transactionYear.ToString();
                // Voiding into a locked period is allowed only for a supervisor; other users are
                // refused without being asked.
                if (BusinessLogic.PeriodHelper.Is_Period_Locked( connection, transactionPeriod, transactionYear ))
                {
                    if (BusinessLogic.Security.IsCurrentUserSupervisor)
                    {
                        // mbDefaultButton2 makes No the default button, so pressing Enter does not
                        // void a record from another period.
                        ok = Messaging.MBMessageBox.mbMsgBox(
                            "You are about to void this record which was posted to period " + transactionPeriod.ToString() + yearMessage + ". " +
                            "Voiding this record will affect the accounting balances for the period in which it was posted. " +
                            "NOTE: This is a locked period, but because you're logged in with company administrator rights you can void this entry." +
                            GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                            "Do you want to continue?", Messaging.MBMessageBox.mbYesNo + Messaging.MBMessageBox.mbDefaultButton2) == Messaging.MBMessageBox.mbYes;
                    }
                    else
                    {
                        // This is an informational message only; its return value is ignored and
                        // the method reports false.
                        Messaging.MBMessageBox.mbMsgBox("Unable to void this record. " +
                            "Company administrator rights are required to void a transaction that's posted to a period which is locked.");
                        ok = false;
                    }
                }
                else
                {
                    ok = Messaging.MBMessageBox.mbMsgBox(
                    "You are about to void this record which was posted to period " + transactionPeriod.ToString() + yearMessage + ". " +
                    "Voiding this record will affect the accounting balances for the period in which it was posted." +
                    GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                    "Do you want to continue?",
                    Messaging.MBMessageBox.mbYesNo + Messaging.MBMessageBox.mbDefaultButton2) == Messaging.MBMessageBox.mbYes;
                }
            }
            else
            {
                // When the period and year match, no balances of an earlier period are affected,
                // so only a short Yes/No prompt is shown, with no default-button flag.
                ok = Messaging.MBMessageBox.mbMsgBox("You are about to void this record.\n\n" +
                    "Do you want to continue?",
                    Messaging.MBMessageBox.mbYesNo) == Messaging.MBMessageBox.mbYes;
            }

           return ok;
        }
        /// <summary>
        /// Ask the user to confirm whether to void or reverse the record.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="transactionPeriod">Period in which the record was posted. </param>
        /// <param name="transactionYear">Fiscal year in which the recod was posted.</param>
        /// <param name="postingPeriod">Current period.</param>
        /// <param name="postingYear">Current fiscal year.</param>
        /// <returns>MBYes if user wants to void the record, MBNo if the user wants to post a reversing entry instead, MBCancel otherwise.</returns>
        public static int VerifyVoidOrReverse(Connection connection, int transactionPeriod, int transactionYear, int postingPeriod, int postingYear)
        {
            // mbCancel is the fallback result. The switches below have no default case, so any
            // answer other than Yes or No (such as Cancel or closing the dialog) leaves it
            // unchanged.
            int result = Messaging.MBMessageBox.mbCancel;
            // The same period and year test as VerifyVoid decides whether the user is offered a
            // choice between voiding and reversing.
            if (transactionPeriod != postingPeriod || transactionYear != postingYear)
            {
                string yearMessage = string.Empty;
                if (transactionYear != postingYear)
                    yearMessage = " of fiscal year " + transactionYear.ToString();

                // This sentence explains that Yes voids the record back in its original period.
                string message = "Click Yes to void the record in period " + transactionPeriod.ToString() + yearMessage + ".";
                // This sentence explains that No posts a reversing entry in the current period.
                // The same wording is reused by the unlocked branch; the non-supervisor branch
                // replaces it.
                string messageConfirmLockedPeriod = "Click No if you want to post a reversing transaction in the current period.";

                // A locked original period lets only a supervisor void. Other users can only
                // reverse.
                if (BusinessLogic.PeriodHelper.Is_Period_Locked( connection, transactionPeriod, transactionYear ))
                {
                    if (BusinessLogic.Security.IsCurrentUserSupervisor)
                    {
                        // The supervisor gets a Yes/No/Cancel choice, and mbDefaultButton3 makes
                        // Cancel the default, so Enter neither voids nor reverses.
                        switch (Messaging.MBMessageBox.mbMsgBox(
                            "The record you are about to void was posted to period " + transactionPeriod.ToString() + yearMessage +
                            ". Voiding it will affect the accounting balances for that period. " +
                            "NOTE: This is a locked period, but you can void this entry because you're logged in with company administrator rights." +
                            GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                            message + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                            messageConfirmLockedPeriod,
                            Messaging.MBMessageBox.mbYesNoCancel + Messaging.MBMessageBox.mbDefaultButton3))
                        {
                            // Yes and No are passed through unchanged as the caller's codes for
                            // void and reverse.
                            case Messaging.MBMessageBox.mbYes:
                                result = Messaging.MBMessageBox.mbYes;
                                break;
                            case Messaging.MBMessageBox.mbNo:
                                result = Messaging.MBMessageBox.mbNo;
                                break;
                        }
                    }
                    else
                    {
                        // A non-supervisor cannot void, so the prompt is reworded so that Yes
                        // means "reverse". At the next step a Yes is translated to mbNo, the code
                        // the caller reads as "post a reversing entry". A No answer leaves
                        // mbCancel.
                        messageConfirmLockedPeriod = "Click Yes if you want to post a reversing transaction in the current period.";
                        int option = Messaging.MBMessageBox.mbMsgBox("You cannot void this record because it was posted to a locked period. " +
                            "You need company administrator rights to void a transaction that was posted to a locked period." +
                            GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                            messageConfirmLockedPeriod,
                            Messaging.MBMessageBox.mbYesNo);
                        if (option == Messaging.MBMessageBox.mbYes)
                            result = Messaging.MBMessageBox.mbNo;
                    }
                }
                else
                {
                    // In an unlocked period every user gets the same three-way choice as a
                    // supervisor, without the administrator note.
                    switch (Messaging.MBMessageBox.mbMsgBox(
                        "The record you are about to void was posted to period " + transactionPeriod.ToString() + yearMessage +
                        ". Voiding it will affect the accounting balances for that period." +
                        GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                        message + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
                        messageConfirmLockedPeriod,
                        Messaging.MBMessageBox.mbYesNoCancel + Messaging.MBMessageBox.mbDefaultButton3))
                    {
                        case Messaging.MBMessageBox.mbYes:
                            result = Messaging.MBMessageBox.mbYes;
                            break;
                        case Messaging.MBMessageBox.mbNo:
                            result = Messaging.MBMessageBox.mbNo;
                            break;
                    }
                }
            }
            else
            {
                // In the current period no reversing option is offered, so this branch can return
                // only mbYes or mbCancel.
                if (Messaging.MBMessageBox.mbMsgBox("You are about to void this record.\n\n" +
                    "Do you want to continue?",
                    Messaging.MBMessageBox.mbYesNo) == Messaging.MBMessageBox.mbYes)
                    result = Messaging.MBMessageBox.mbYes;
            }

            // The caller receives mbYes to void, mbNo to post a reversing entry, or mbCancel to do
            // nothing.
            return result;
        }
        #endregion

        /// <summary>
        /// The method copies every jobcst or eqpcst row linked to the original ledger record into
        /// new rows linked to newLedgerRef. In each copy, signed two-decimal fields are negated and
        /// the period, year, user and date are set to current values, so the costs are reversed in
        /// the posting period. All reads and inserts run in the caller's transaction, and the
        /// original rows are not modified.
        /// </summary>
        public static void ReverseJobOrEquipmentCosts(Transaction transaction, string tableName, int postingPeriod, int postingYear, decimal originalLedgerRef, decimal newLedgerRef)
        {
            // The name is lowercased so that the table check and the switch-free query accept any
            // casing from the caller.
            tableName = tableName.ToLower();
            // Any other table, or a zero original reference, returns without reading or writing
            // anything.
            if ((tableName != "jobcst" && tableName != "eqpcst") || originalLedgerRef == 0)
                return;

            // The comma-separated field list drives both the SELECT and the column-by-column
            // rebuild below. Entry i of fieldList matches value i+1 of each row.
            string fields = SMB.DataAccess.MiddleMan.GetFieldList(tableName, true);

            // The field and value arrays are matched by position at each step of the loop below.
            string[] fieldList = fields.Split(',');
            string field = string.Empty;
 
            // List<> containing the fields that need to be saved in the class, this list will have a collection of String[] with each field value
            List<string[]> jobDetails = new List<string[]>();

            // Query to read jobs in a specific AP invoice
            string queryStatement = "Select " + fields + " From " + tableName + " Where lgrrec = " + originalLedgerRef.ToString() + " Order By recnum";

            // This initial array is replaced by each parsed row, so its size has no effect on the
            // loop.
            string[] recordValues = new string[fieldList.Length + 1];

            // Rows are read in recnum order, so the reversing rows are added in the same order as
            // the originals.
            DataAccess.RowData job = DataAccess.MiddleMan.ReadData(transaction, queryStatement);
            List<string> jobData = job.GetFieldData();
            foreach (string data in jobData)
            {
                // Split the data into a string array
                recordValues = StringUtilities.MBString.ConvertToStringArray(data);

                // A new list is built for each source row, so each row becomes one independent
                // insert.
                List<DataAccess.RecordDataInfo> recordData = new List<SMB.DataAccess.RecordDataInfo>();

                // The loop starts at 1 because value index 0 is not a selected field;
                // fieldList[field_num - 1] is the matching column.
                for (int field_num = 1; field_num < recordValues.Length; field_num++)
                {
                    // Substring(7) drops the first seven characters of the list entry, the length
                    // of a six-letter table name plus a dot, leaving the bare column name that the
                    // switch compares against.
                    field = fieldList[field_num - 1].Substring(7);
                    DataAccess.MiddleMan.FldPrp fldprp = new SMB.DataAccess.MiddleMan.FldPrp();
                    // Dbs_Get_Prp fills fldprp with the column's properties, using the full list
                    // entry; the decimal count and low bound are used next.
                    DataAccess.MiddleMan.Dbs_Get_Prp(fieldList[field_num - 1], ref fldprp);

                    // if type is Number, less than zero then change the sign and pass the value;
                    if (fldprp.FldDec == 2 && fldprp.LowVal < 0)
                    {
                        // Columns with two decimals and a negative lower bound are treated as
                        // signed amounts and their sign is flipped, so 125.50 becomes -125.50 and
                        // -40 becomes 40. The continue skips the switch, so no case below can
                        // overwrite such a column.
                        recordData.Add(new DataAccess.RecordDataInfo(field, (StringUtilities.MBString.Str_Num_Val(recordValues[field_num]) * -1).ToString()));
                        continue;
                    }

                    switch (field)
                    {
                        // recnum is not copied from the original row; it is passed as an empty
                        // value.
                        case "recnum":
                            recordData.Add(new SMB.DataAccess.RecordDataInfo(field, string.Empty));
                            break;
                        // Both status columns are set to "1" on the copy, whatever the original
                        // row held.
                        case "status":
                        case "bllsts":
                            recordData.Add(new DataAccess.RecordDataInfo(field, "1"));
                            break;
                        // The reversal is dated to the current posting period rather than the
                        // original row's period.
                        case "actprd":
                            recordData.Add(new DataAccess.RecordDataInfo(field, postingPeriod.ToString()));
                            break;
                        // The fiscal year is taken from the posting year, matching actprd above.
                        case "postyr":
                            recordData.Add(new DataAccess.RecordDataInfo(field, postingYear.ToString()));
                            break;
                        // The copy is linked to the new ledger record, so a later read by the
                        // original reference finds only the original rows.
                        case "lgrrec":
                            recordData.Add(new DataAccess.RecordDataInfo(field, newLedgerRef.ToString()));
                            break;
                        // The user and entry date record who created the reversal and when, not
                        // the original entry's values.
                        case "usrnme":
                            recordData.Add(new DataAccess.RecordDataInfo(field, GlobalConstants.CurUsr));
                            break;
                        case "entdte":
                            recordData.Add(new DataAccess.RecordDataInfo(field, DateUtilities.MBDate.CurDte()));
                            break;
                        // Every other column keeps the original row's value.
                        default:
                            recordData.Add(new SMB.DataAccess.RecordDataInfo(field, recordValues[field_num]));
                            break;
                    }
                }

                // Update Job/Cost File with same values except for negative value in the amount and labor amount field
                DataAccess.MiddleMan.AddNewChildRecord(transaction, tableName, recordData);
            }
        }

        /// <summary>
        /// The method returns false outside the Canada edition. Otherwise it reads a tax code from
        /// the form's text boxes, choosing the field by transaction source. For AP invoices it
        /// looks up the vendor's tax code from the vendor number field instead. Any other source
        /// leaves the code at 0.
        /// </summary>
        private static bool CanadaTaxCodeHasQSTPaidAccount( Connection connection, int tranSource, VbxTextBox[] text1 )
        {
            bool taxCodePostsToQST = false;
            if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
            {
                int taxCode = 0;
                switch ((TransactionSource)tranSource)
                {
                    case TransactionSource.Produce_AR_Invoices:
                        taxCode = (int)StringUtilities.MBString.Str_Num_Val(text1[(int)SMB.BusinessLogic.ARInvoice_Extensions.ARInvoiceFields.taxinf].Text);
                        break;
                    case TransactionSource.Produce_AR_Credits:
                        taxCode = (int)StringUtilities.MBString.Str_Num_Val(text1[(int)SMB.BusinessLogic.ARCredit_Extensions.ARCreditFields.taxinf].Text);
                        break;
                    case TransactionSource.Produce_AP_Invoices:
                        taxCode = BusinessLogic.CanadaSalesTax.GetVendorTaxCode(connection,
                            StringUtilities.MBString.Str_Num_Val(text1[(int)BusinessLogic.APInvoice_Extensions.APInvoiceFields.vndact].Text) );
                        break;
                    case TransactionSource.Produce_Payroll_Detail:
                        taxCode = (int)StringUtilities.MBString.Str_Num_Val(text1[(int)BusinessLogic.PRCheck_Extensions.PRCheckFields.taxcde].Text);
                        break;
                }
                // A code of zero or less, including the unmatched-source default, skips the lookup
                // and returns false.
                if (taxCode > 0)
                    taxCodePostsToQST = BusinessLogic.CanadaSalesTax.CanadaTaxCodeHasQSTPaidAccount(connection, taxCode);
            }
            return taxCodePostsToQST;
        }

        /// <summary>
        /// Gets a list of Sales/Use Tax paid accounts in ca_tax table
        /// </summary>
        /// <returns></returns>
        public static List<decimal> GetCanadaSalesTaxPaidAccounts()
        {
            // Outside the Canada edition the result is an empty list.
            List<decimal> taxPaidAccounts = new List<decimal>();
            // only valid for Canada
            if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
            {
                // These are the three tax-paid account columns, read below at indexes 1 to 3.
                string fields = "gtpdac,qtpdac,ritcac";
                string queryStatement = "Select " + fields + " From ca_tax";
                // The array is sized for the three selected fields plus the unused index 0.
                string[] caTaxValues = new string[4];

                // This read uses the shared singleton database connection rather than a caller's
                // connection or transaction.
                DataAccess.RowData caTaxRow = DataAccess.MiddleMan_Extensions.ReadData(DataAccess.DatabaseConnection.singleton.Database, queryStatement);
                List<string> caTaxData = caTaxRow.GetFieldData();
                foreach (string data in caTaxData)
                {
                    // Split the data into a string array
                    caTaxValues = StringUtilities.MBString.ConvertToStringArray(data);

                    decimal gstPaidAccount = StringUtilities.MBString.Str_Num_Val(caTaxValues[1]);
                    decimal qstPaidAccount = StringUtilities.MBString.Str_Num_Val(caTaxValues[2]);
                    decimal ritcPaidAccount = StringUtilities.MBString.Str_Num_Val(caTaxValues[3]);

                    // Only positive, distinct account numbers are kept, in first-seen order. For
                    // example, if gtpdac and qtpdac are both 2150 and ritcac is 0, the list is
                    // just [2150].
                    if (gstPaidAccount > 0 && !taxPaidAccounts.Contains(gstPaidAccount))
                        taxPaidAccounts.Add(gstPaidAccount);
                    if (qstPaidAccount > 0 && !taxPaidAccounts.Contains(qstPaidAccount))
                        taxPaidAccounts.Add(qstPaidAccount);
                    if (ritcPaidAccount > 0 && !taxPaidAccounts.Contains(ritcPaidAccount))
                        taxPaidAccounts.Add(ritcPaidAccount);
                }
            }
            return taxPaidAccounts;
        }

        /// <summary>
        /// Check if a transaction numbered with the link number already exists.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="ledgerRef">The transaction number in the lgrtrn file.</param>
        /// <returns></returns>
        public static bool HasDuplicateLedgerRef(Connection connection, decimal ledgerRef)
        {
            // This overload always shows the duplicate message when a duplicate is found.
            return HasDuplicateLedgerRef(connection, ledgerRef, false);
        }

        public static bool HasDuplicateLedgerRef(Connection connection, decimal ledgerRef, bool skipMessage)
        {
            string queryStatement = "select recnum from lgrtrn where lgrrec = " + ledgerRef.ToString();
            // A count above 1 counts as a duplicate. One matching lgrtrn row is the normal case,
            // and zero rows also return false.
            bool exists = SMB.DataAccess.MiddleMan.Dbs_Qry_Cnt(connection, queryStatement) > 1;
            if (exists && !skipMessage)
            {
                // The message is shown only when the caller has not asked to suppress it; the
                // return value is the same either way.
                Messaging.MBMessageBox.mbMsgBox("Unable to void. The record's Link# " + ledgerRef.ToString() +
                    " is duplicated in the database.\n\nContact Technical Support to fix this error.");
            }
            return exists;
        }

        /// <summary>
        /// Validates the cost code assigned to an direct Expense account.
        /// This method validates the validates the WIP Post Method Properties flag and checks if any ledger account with direct cost flag is present in the transaction.
        /// Shows message if cost code is not assigned to accounts in transaction.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="ledgerCostByType">Contains posting amounts by cost types.</param>
        /// <param name="directExpenseAccountsWithoutCostType">The ledger accounts with Direct Expense flag selected that have no cost type.</param>
        /// <returns>Blocked if the Expense accounts in transaction has cost code not assigned when the Co. mgt. flag is set.</returns>
        public static bool BlockedAccountUnassignedCostType(Connection connection, decimal[] ledgerCostByType, List<decimal> directExpenseAccountsWithoutCostType)
        {
            // The save is blocked only when RequireCostTypeOnExpenseAccount equals 1 and the
            // direct-cost slot of ledgerCostByType is nonzero. The account list is used only to
            // build the message text.
            if (BusinessLogic.LedgerProps.RequireCostTypeOnExpenseAccount == 1 && Math.Abs(ledgerCostByType[ (int) LedgerCostAccounts.cmDirectCost]) != 0)
            {
                StringBuilder message = new StringBuilder();
                message.Append("Unable to save. The following expense account(s) in the transaction are missing the " +
                    "required Cost Type assignment in 1-7 General Ledger Accounts:");
                message.Append(GlobalConstants.CrtLnf + GlobalConstants.CrtLnf);

                foreach (decimal glAccount in directExpenseAccountsWithoutCostType)
                {
                    // Each account's short name is read from lgract by recnum so the message lists
                    // "number - name" per line.
                    string accountName = SMB.DataAccess.MiddleMan.GetField(connection, "lgract", "shtnme", glAccount.ToString(), "recnum");
                    message.Append(glAccount.ToString() + " - " + accountName + GlobalConstants.CrtLnf);
                }

                // The using block disposes the scrollable dialog once Show returns.
                using (SMB.Messaging.ScrollableMessage scrMessage = new SMB.Messaging.ScrollableMessage(GateKeeper.FullProdName,
                    SMB.DataAccess.DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                {
                    scrMessage.Show(message.ToString(), Messaging.ScrollableMessage.MsgBoxIcon.Exclamation, false);
                }
                // True tells the caller to stop the save after the message has been shown.
                return true;
            }

            return false;
        }

        /// <summary>
        /// The method returns the recnum of the lgrbal row for this account, year and period, or 0
        /// when there is none. If several rows match, only the first one read is used.
        /// SetPeriodBalanceForAccount treats 0 as "insert a new row".
        /// </summary>
        public static decimal GetLedgerAccountPeriodBalanceRecord(Transaction transaction, decimal glAccount, int year, int period)
        {
            decimal recordNumber;
            string queryStatement = string.Empty;
            string fields = string.Empty;

            fields = "recnum";
            queryStatement = "Select " + fields + " from lgrbal Where lgract = " + glAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = " + period.ToString();

            string[] balanceValues = new string[fields.Split(',').Length + 1];

            DataAccess.RowData balance = DataAccess.MiddleMan.ReadData(transaction, queryStatement);
            List<string> balanceData = balance.GetFieldData();

            if( balanceData.Count > 0 ) {
                balanceValues = StringUtilities.MBString.ConvertToStringArray(balanceData[0]);
                // Index 1 holds the single selected column, recnum.
                recordNumber = StringUtilities.MBString.Str_Num_Val(balanceValues[1]);
            }
           else
            {
                recordNumber = 0;
            }
            return recordNumber;
        }

        /// <summary>
        /// This is the subaccount form of the lookup above, matching subbal on both subact and the
        /// controlling account ctract; 0 means no row.
        /// </summary>
        public static decimal GetLedgerSubaccountPeriodBalanceRecord(Transaction transaction, decimal glAccount, decimal subaccount, int year, int period)
        {
            decimal recordNumber;
            string queryStatement = string.Empty;
            string fields = string.Empty;

            fields = "recnum";
            queryStatement = "Select " + fields + " from subbal Where subact = " + subaccount.ToString() + " And ctract = " + glAccount.ToString()
                + " And postyr = " + year.ToString() + " And actprd = " + period.ToString();

            string[] balanceValues = new string[fields.Split(',').Length + 1];

            DataAccess.RowData balance = DataAccess.MiddleMan.ReadData(transaction, queryStatement);
            List<string> balanceData = balance.GetFieldData();

            if( balanceData.Count > 0 ) {
                balanceValues = StringUtilities.MBString.ConvertToStringArray(balanceData[0]);
                recordNumber = StringUtilities.MBString.Str_Num_Val(balanceValues[1]);
            }
           else
            {
                recordNumber = 0;
            }
            return recordNumber;
        }

        /// <summary>
        /// The method returns the stored balance for the account, year and period. A missing row
        /// also returns 0, so the caller cannot tell it from a stored zero.
        /// </summary>
        public static decimal GetAccountPeriodBalance(Transaction transaction, decimal glAccount, int year, int period)
        {
            decimal balanceAmount;
            string queryStatement = string.Empty;
            string fields = string.Empty;

            fields = "balnce";
            queryStatement = "Select " + fields + " from lgrbal Where lgract = " + glAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = " + period.ToString();

            string[] balanceValues = new string[fields.Split(',').Length + 1];

            DataAccess.RowData balance = DataAccess.MiddleMan.ReadData(transaction, queryStatement);
            List<string> balanceData = balance.GetFieldData();

            if( balanceData.Count > 0 ) {
                balanceValues = StringUtilities.MBString.ConvertToStringArray(balanceData[0]);
                balanceAmount = StringUtilities.MBString.Str_Num_Val(balanceValues[1]);
            }
           else
            {
                balanceAmount = 0;
            }
            return balanceAmount;
        }

        /// <summary>
        /// This reads the subbal balance for one subaccount under its controlling account,
        /// returning 0 when no row matches.
        /// </summary>
        public static decimal GetSubaccountPeriodBalance(Transaction transaction, decimal glAccount, decimal subaccount, int year, int period)
        {
            decimal balanceAmount;
            string queryStatement = string.Empty;
            string fields = string.Empty;

            fields = "balnce";
            queryStatement = "Select " + fields + " from subbal Where subact = " + subaccount.ToString() + " And ctract = " + glAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = " + period.ToString();

            string[] balanceValues = new string[fields.Split(',').Length + 1];

            DataAccess.RowData balance = DataAccess.MiddleMan.ReadData(transaction, queryStatement);
            List<string> balanceData = balance.GetFieldData();

            if( balanceData.Count > 0 ) {
                balanceValues = StringUtilities.MBString.ConvertToStringArray(balanceData[0]);
                balanceAmount = StringUtilities.MBString.Str_Num_Val(balanceValues[1]);
            }
           else
            {
                balanceAmount = 0;
            }
            return balanceAmount;
        }

        /// <summary>
        /// This method takes period before year, unlike the balance lookups above. It returns the
        /// budget from index 2 and puts the recnum from index 1 in the out parameter; both are 0
        /// when no row exists.
        /// </summary>
        public static decimal GetAccountPeriodBudget(Transaction transaction, out decimal recordNumber,
            decimal glAccount, int period, int year)
        {
            string queryStatement = string.Empty;
            string fields = string.Empty;
            decimal periodBudget = 0;

            fields = "recnum,budget";
            queryStatement = "Select " + fields + " from lgrbal Where lgract = " + glAccount.ToString() + " And postyr = " + year.ToString() + " And actprd = " + period.ToString();

            string[] periodValues = new string[fields.Split(',').Length + 1];

            DataAccess.RowData budget = DataAccess.MiddleMan.ReadData(transaction, queryStatement);
            List<string> budgetData = budget.GetFieldData();

            if( budgetData.Count > 0 ) {
                periodValues = StringUtilities.MBString.ConvertToStringArray(budgetData[0]);
                recordNumber = StringUtilities.MBString.Str_Num_Val(periodValues[1]);
                periodBudget = StringUtilities.MBString.Str_Num_Val(periodValues[2]);
            }
           else
            {
                recordNumber = 0;
            }
            return periodBudget;
        }

        /// <summary>
        /// In this signature the subaccount comes before the controlling account, and the period
        /// before the year. Budget and recnum are returned as in the account version.
        /// </summary>
        public static decimal GetSubaccountPeriodBudget(Transaction transaction, out decimal recordNumber,
            decimal subaccount, decimal controllingAccount, int period, int Year)
        {
            string queryStatement = string.Empty;
            string fields = string.Empty;
            decimal periodBudget = 0;

            fields = "recnum,budget";
            queryStatement = "Select " + fields + " from subbal Where ctract = " + controllingAccount.ToString() + " And subact = " + subaccount.ToString() + " And postyr = " + Year.ToString() + " And actprd = " + period.ToString();

            string[] periodValues = new string[fields.Split(',').Length + 1];

            DataAccess.RowData budget = DataAccess.MiddleMan.ReadData(transaction, queryStatement);
            List<string> budgetData = budget.GetFieldData();

            if( budgetData.Count > 0 ) {
                periodValues = StringUtilities.MBString.ConvertToStringArray(budgetData[0]);
                recordNumber = StringUtilities.MBString.Str_Num_Val(periodValues[1]);
                periodBudget = StringUtilities.MBString.Str_Num_Val(periodValues[2]);
            }
           else
            {
                recordNumber = 0;
            }
            return periodBudget;
        }

        /// <summary>
        /// The result has one row per entry of fiscalYears and 13 columns indexed directly by
        /// period number, 0 to 12. Row 0 is never filled, because the year search starts at index 1
        /// and uses 0 to mean "not found". For example, with fiscalYears {0, 7, 8}, a row for year
        /// 8, period 4 with balance 300 sets balances[2,4] = 300, and a row for year 6 is dropped.
        /// </summary>
        internal static decimal[,] GetPeriodBalancesForAccount(Transaction transaction, decimal ledgerAccount, int[] fiscalYears)
        {
            decimal[,] balances = new decimal[fiscalYears.Length,13];

            // With no available fiscal years the all-zero array is returned without a query.
            List<int> availableYears = BusinessLogic.PeriodHelper.GetAvailableFiscalYears(transaction, false);
            if (availableYears.Count == 0)
                return balances;
            // The first entry of the available-year list becomes the lower bound on postyr.
            int firstFiscalYear = availableYears[0];

            string fields = "actprd,postyr,balnce";
            // Zero balances are excluded from the query; their cells keep the default 0.
            string queryStatement = "Select " + fields + " From lgrbal Where lgract = " + ledgerAccount.ToString()
                + " and postyr >= " + firstFiscalYear.ToString() + " and balnce <> 0";
            string[] balanceValues = new string[fields.Split(',').Length + 1];

            SMB.DataAccess.RowData queryData = SMB.DataAccess.MiddleMan.ReadData(transaction, queryStatement);

            List<string> data = queryData.GetFieldData();
            foreach (string period in data)
            {
                balanceValues = StringUtilities.MBString.ConvertToStringArray(period);
                int actualPeriod = (int)StringUtilities.MBString.Str_Num_Val(balanceValues[1]);
                int actualFiscalYear = (int)StringUtilities.MBString.Str_Num_Val(balanceValues[2]);
                int arrayIndex = 0;
                for (int ctr = 1; ctr < fiscalYears.Length; ctr++)
                {
                    if (fiscalYears[ctr] == actualFiscalYear)
                    {
                        arrayIndex = ctr;
                        break;
                    }
                }
                // A stored period above 12 would fall outside the 13 columns and throw.
                if (arrayIndex > 0)
                    balances[arrayIndex, actualPeriod] = StringUtilities.MBString.Str_Num_Val(balanceValues[3]);
            }

            return balances;
        }

        /// <summary>
        /// This works the same way as GetPeriodBalancesForAccount but reads subbal for one
        /// subaccount under its controlling account.
        /// </summary>
        internal static decimal[,] GetPeriodBalancesForSubaccount(Transaction transaction, decimal controllingAccount, decimal subAccount, int[] fiscalYears)
        {
            decimal[,] balances = new decimal[fiscalYears.Length, 13];

            List<int> availableYears = BusinessLogic.PeriodHelper.GetAvailableFiscalYears(transaction, false);
            if (availableYears.Count == 0)
                return balances;
            int firstFiscalYear = availableYears[0];

            string fields = "actprd,postyr,balnce";
            string queryStatement = "Select " + fields + " From subbal Where ctract = " + controllingAccount.ToString()
                + " and subact = " + subAccount.ToString() + " and postyr >= " + firstFiscalYear.ToString() + " and balnce <> 0";
            string[] balanceValues = new string[fields.Split(',').Length + 1];

            SMB.DataAccess.RowData queryData = SMB.DataAccess.MiddleMan.ReadData(transaction, queryStatement);

            List<string> data = queryData.GetFieldData();
            foreach (string period in data)
            {
                balanceValues = StringUtilities.MBString.ConvertToStringArray(period);
                int actualPeriod = (int)StringUtilities.MBString.Str_Num_Val(balanceValues[1]);
                int actualFiscalYear = (int)StringUtilities.MBString.Str_Num_Val(balanceValues[2]);
                int arrayIndex = 0;
                for (int ctr = 1; ctr < fiscalYears.Length; ctr++)
                {
                    if (fiscalYears[ctr] == actualFiscalYear)
                    {
                        arrayIndex = ctr;
                        break;
                    }
                }
                if (arrayIndex > 0)
                    balances[arrayIndex, actualPeriod] = StringUtilities.MBString.Str_Num_Val(balanceValues[3]);
            }

            return balances;
        }

        /// <summary>
        /// The method writes the given balance as an absolute value rather than adding to it. It
        /// updates the existing lgrbal row when the lookup finds one, otherwise it inserts a new
        /// row.
        /// </summary>
        public static void SetPeriodBalanceForAccount(Transaction transaction, decimal ledgerAccount, int fiscalYear, int period, decimal balance)
        {
            decimal recordNumber = GetLedgerAccountPeriodBalanceRecord(transaction, ledgerAccount, fiscalYear, period);
            if( recordNumber > 0 ) {
                // Only the balnce column of the found row is changed; the return value of
                // IsUpdatedField is not used.
                ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "lgrbal", "balnce", balance.ToString(), recordNumber.ToString(), "recnum", false);
            }
            else
            {
                List<ZalriRix.DataAccess.RecordDataInfo> recordData = new List<ZalriRix.DataAccess.RecordDataInfo>();
                // _idref is copied from the account's _idnum in lgract, linking the new balance
                // row to its account record.
                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", ZalriRix.DataAccess.MiddleMan.GetField(transaction, "lgract", "_idnum", ledgerAccount.ToString(), "recnum")));
                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("lgract", ledgerAccount.ToString()));
                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("postyr", fiscalYear.ToString()));
                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("actprd", period.ToString()));
                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("balnce", balance.ToString()));
                ZalriRix.DataAccess.MiddleMan.AddNewChildRecord(transaction, "lgrbal", recordData);
            }
        }

        /// <summary>
        /// This is the subaccount form of the update-or-insert above, working on subbal.
        /// </summary>
        public static void SetPeriodBalanceForSubaccount(Transaction transaction, decimal ledgerAccount, decimal subAccount, int fiscalYear, int period, decimal balance)
        {
            decimal recordNumber = GetLedgerSubaccountPeriodBalanceRecord(transaction, ledgerAccount, subAccount, fiscalYear, period);
            if( recordNumber > 0 ) {
                ZalriRix.DataAccess.MiddleMan.IsUpdatedField(transaction, "subbal", "balnce", balance.ToString(), recordNumber.ToString(), "recnum", false);
            }
            else
            {
                // The lgrsub row is found by controlling account and recnum equal to the
                // subaccount number, and its _idnum becomes the new row's _idref.
                Dictionary<string, string> columnValues = new Dictionary<string, string>();
                columnValues.Add("ctract", ledgerAccount.ToString());
                columnValues.Add("recnum", subAccount.ToString());
                List<ZalriRix.DataAccess.RecordDataInfo> recordData = new List<ZalriRix.DataAccess.RecordDataInfo>();
                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("_idref", ZalriRix.DataAccess.MiddleMan.GetField(transaction, "lgrsub", "_idnum", columnValues)));
                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("ctract", ledgerAccount.ToString()));
                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("subact", subAccount.ToString()));
                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("postyr", fiscalYear.ToString()));
                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("actprd", period.ToString()));
                recordData.Add(new ZalriRix.DataAccess.RecordDataInfo("balnce", balance.ToString()));
                ZalriRix.DataAccess.MiddleMan.AddNewChildRecord(transaction, "subbal", recordData);
            }
        }

        #region Validations

        /// <summary>
        /// Validates the invoice/payment period when option Payment Close Period is disabled.
        /// Returns true when the payment period is before the invoice period, in that case, 
        /// populates output parameters with the original invoice period and the selected payment period.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="invoiceRecordNumber"></param>
        /// <param name="invoicePeriod"></param>
        /// <param name="selectedPeriod"></param>
        /// <returns>True when the payment period is before the invoice period, otherwise false.</returns>
        public static bool IsPaymentPeriodBeforeInvoicePeriod(Connection connection, decimal invoiceRecordNumber, string invoiceTableName, int paymentPeriod, int paymentYear,
            out string invoicePeriod, out string selectedPeriod)
        {
            bool periodBefore = false;
            invoicePeriod = string.Empty;
            selectedPeriod = string.Empty;

            // The two columns come back as one tab-separated string. Str_Nxt_Stx takes the next
            // value by ref, so period is read first and year second, in the same order as the
            // column list.
            string queryStatement = DataAccess.MiddleMan.GetField(connection, invoiceTableName, "actper,postyr", invoiceRecordNumber.ToString(), "recnum");
            int period = (int)StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Stx(ref queryStatement, "\t"));
            int year = (int)StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Stx(ref queryStatement, "\t"));

            // The year is compared first and the period only within the same year. For an invoice
            // in period 11 of year 5, a payment in period 10 of year 5 is before it, but period 2
            // of year 6 is not.
            if (paymentYear < year)
                periodBefore = true;
            else if (paymentYear == year && paymentPeriod < period)
                periodBefore = true;

            // The outputs are filled with readable month and year text only when the payment is
            // earlier; otherwise they stay empty.
            if (periodBefore)
            {
                // Set the output parameters
                invoicePeriod = BusinessLogic.PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, year, period, false);
                selectedPeriod = BusinessLogic.PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, paymentYear, paymentPeriod, false);
            }
            return periodBefore;
        }
        #endregion
    }
}
