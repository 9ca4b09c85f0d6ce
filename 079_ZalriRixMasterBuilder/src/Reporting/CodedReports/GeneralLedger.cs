/*
 * Prints four general-ledger coded reports: checks, a deposit listing, a bank reconciliation and a
 * deposit slip. Each one walks GlobalValues.RptHdr to get a width total, then passes row values
 * from report SQL, form controls or the static checksToDeposit list to ReportUtilities, and
 * finishes with Rpt_End_Rpt or a final Rpt_New_Pge. The check report reads its rows with
 * GlobalValues.RptSql and asks the user to confirm several times. After printer output and the
 * PostChecks dialog, it writes check numbers and dates back to lgrtrn, acppmt and the account's
 * next check number inside one transaction. Failures are logged and shown in a message box rather
 * than rethrown.
 */
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CommonModules;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Forms.GL;
using ZalriRix.MasterBuilder.Interfaces;
using ZalriRix.MasterBuilder.ODataServices;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.SystemPadRoutines;
using ZalriRix.PrintingUtilities;
using ZalriRix.MasterBuilder.Forms.ExceptionHandling;

using System;
using Diagnostics = Sage.Diagnostics;
using System.Windows.Forms;
using System.Collections.Generic;
using ZalriRix.MasterBuilder.Reporting.CodedReports.ReportInitializers;

namespace ZalriRix.MasterBuilder.Reporting.CodedReports
{
    /// <summary>
    /// Holds only static members, so all state between calls lives in checksToDeposit and in the
    /// shared GlobalValues and GlobalConstants fields.
    /// </summary>
    public class GeneralLedger
    {
        /// <summary>
        /// Read only by Rpt01100021 and must be filled before it runs. Null means the slip shows
        /// cash only. Each entry's CheckNumber is cut to 7 characters and its Amount is added to
        /// the page subtotal.
        /// </summary>
        public static List<CheckToDeposit> checksToDeposit;

        #region  CHECKS
        /// <summary>
        /// Prints one check per ledger transaction returned by GlobalValues.RptSql for the checking
        /// account named in that SQL's "lgract =" condition. A failed check, a cancel or a user
        /// abort sets PrintingStopLight.IsRed and returns before anything is written to the
        /// database.
        /// </summary>
        public static void Rpt01010021()
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal LinkNum = 0;
                int i = 0;
                string Address = string.Empty;
                string TrueSt = string.Empty;
                decimal Value = 0;
                int ChkCop = 0;
                string Value0002 = string.Empty;
                string strValue = string.Empty;
                int ChkC = 0;
                int ChkCkN = 0;
                int ChkAm = 0;
                int ChkAmc = 0;
                int ChkCk = 0;
                string strValuest = string.Empty;
                string UnCk = string.Empty;
                int ChkCx = 0;
                string Tstr = string.Empty;
                string Tstrst = string.Empty;
                string LastString = string.Empty;
                string SelCmd = string.Empty;
                string DuplicateAr = string.Empty;
                string DupDT = string.Empty;
                string UsedCk = string.Empty;
                string Str = string.Empty;
                string w = string.Empty;

                try
                {
                    // The eight names in VarLst line up with VarDta slots 1 to 8, which are filled
                    // below. Slot 0 is left unused.
                    ReportManager.GlobalValues.VarDta = new string[9];
                    ReportManager.GlobalValues.VarLst = "ChkNum[*],ChkDte[*],ChkNmc[*],ChkAmc[*],ChkTotAst[*],Check21Amt[*],ChqAmt[*],ChqFmt[*]";
                    // Reset here so the loop below can tell a single-row run (ChkAsg still 0 on
                    // the last row) from a longer one. After the loop it holds the last check
                    // number printed.
                    GlobalConstants.ChkAsg = 0;

                    string checkWord = "check";
                    string CheckWord = "Check";
                    string checksWord = "checks";
                    string checkingWord = "Checking";
                    string checkingWord2 = "checking";

                    // The edition changes only the wording of the messages, not the data or the
                    // printed variables.
                    if (GateKeeper.GetProductEdition() == ProductEdition.Cheque)
                    {
                        checkWord = "cheque";
                        CheckWord = "Cheque";
                        checksWord = "cheques";
                        checkingWord = "Chequing";
                        checkingWord2 = "chequing";
                    }

                    ///////////////////////////////////////////////////////////////////////
                    //                   R E P O R T   B O D Y                           //
                    ///////////////////////////////////////////////////////////////////////
                    // make sure the account number is a valid checking account number
                    int ixSql = GlobalValues.RptSql.IndexOf("lgract =") + 1;
                    string section = GlobalValues.RptSql.Substring(ixSql + 8);
                    decimal ltAcc = MBString.Str_Num_Val(section);
                    // The account's acttyp is read from lgract by recnum. Only type 1 is accepted
                    // as a checking account here.
                    int actyp = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", ltAcc.ToString(), "recnum"));
                    if (actyp != 1)
                    {
                        MBMessageBox.mbMsgBox("A valid " + checkingWord2 + " account needs to be chosen in the Selection Criteria tab.");
                        PrintingStopLight.IsRed = true;
                        return;
                    }
                    // Used only in the confirmation message: the account number, " - ", then its
                    // short name.
                    Address = ltAcc.ToString().Trim() + " - " + MiddleMan.GetField(connection, "lgract", "shtnme", ltAcc.ToString(), "recnum");
                    GlobalConstants.DftChkAct = ltAcc;
                    // The do/while(false) runs the body exactly once. Every early exit uses
                    // return.
                    do
                    {
                        // The dialog's results are read back from GlobalValues.VarDta. Slot 1
                        // holds the starting number or "Cancel", slot 2 must be non-empty, and
                        // slot 8 is used as the date printed and posted.
                        FormManager.Frm_Shw_Frm(CheckPrintingVariables.DefInstance, 1);

                        #region USER PRESSED CANCEL
                        if (GlobalValues.VarDta[1] == "Cancel")
                        {
                            GlobalValues.VarDta[1] = "";
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                        #endregion
                        #region VALIDATE STARTING CK # AND DATE
                        if (GlobalValues.VarDta[1] == "" || GlobalValues.VarDta[2] == "")
                        {
                            MBMessageBox.mbMsgBox("Starting " + checkWord + " number and " + checkWord + "  date are required.");
                            PrintingStopLight.IsRed = true;
                            return;
                        }

                        #endregion

                        // Parsing and then formatting with "#" digits drops leading zeros and any
                        // fraction. For example, "00123" becomes "123". A value of zero formats as
                        // an empty string.
                        Value = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                        GlobalValues.VarDta[1] = Value.ToString("###############");
                        // This assumes RptSql begins with the six-character SELECT keyword. For
                        // "SELECT a, b FROM x", TrueSt is "a, b FROM x", ChkCx is 6 and SelCmd
                        // becomes "a, b".
                        TrueSt = GlobalValues.RptSql.Substring(6).Trim(); //strip the SELECT prefix from the string
                        ChkCx = TrueSt.ToUpper().IndexOf("FROM") + 1; //find the position of the FROM clause
                        SelCmd = TrueSt.Substring(0, Math.Min(TrueSt.Length, ChkCx - 1)).Trim(); //build the selection fields
                        GlobalValues.GlbFld = SelCmd;
                        /////////////////////////////////////
                        string getChecksToPrintQuery = GlobalValues.RptSql;
                        // The out parameter overwrites SelCmd. The column lookups below use the
                        // field list that ReadData returns, not the one built from the SQL text.
                        RowData checksToPrintRowData = connection.ReadData(getChecksToPrintQuery, false, out SelCmd);
                        var transSqlRows = checksToPrintRowData.GetFieldData();
                        /////////////////////////////////////
                        ChkAm = transSqlRows.Count; //number of transactions read
                        Tstrst = GlobalValues.RptHdr;
                        Tstr = GlobalValues.RptHdr;
                        // Each pass consumes part of the header text: a numeric piece found at tab
                        // separators is added to ChkCkN, and then the rest of the line up to
                        // CrtLnf is taken. Tstrst keeps the untouched header for Rpt_New_Pge.
                        while (Tstr.Length > 0)
                        {
                            ChkCkN = (int)(ChkCkN + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Tstr, "\t")));
                            UnCk = MBString.Str_Nxt_Str(2, ref Tstr, GlobalConstants.CrtLnf);
                        }
                        // Field count is the number of commas plus one. The array gets one extra
                        // slot because row values are addressed from index 1.
                        ChkC = MBString.Str_Ins_Cnt(SelCmd, ",") + 1;
                        var transLine0 = new string[ChkC + 1];
                        // Str_Ins_Col returns 0 when the field is not in the list. The non-zero
                        // result is used directly as the index into each row's value array.
                        ChkAmc = MBString.Str_Ins_Col(SelCmd.ToLower(), "lgrtrn.recnum", ",");
                        if (ChkAmc == 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to print " + checksWord + ". Required Field 'lgrtrn.recnum' has been deleted from the locked report.");
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                        ChkCk = MBString.Str_Ins_Col(SelCmd.ToLower(), "lgtnln.crdamt", ",");
                        if (ChkCk == 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to print " + checksWord + ". Required Field 'lgtnln.crdamt' has been deleted from the locked report.");
                            PrintingStopLight.IsRed = true;
                            return;
                        }
                        // This is checked only after both required columns are confirmed, so a
                        // missing field is reported even when no rows match.
                        if (ChkAm == 0)
                        {
                            MBMessageBox.mbMsgBox("No matching records found!");
                            PrintingStopLight.IsRed = true;
                            return;
                        }

                        //printing processing
                        w = "Reminder:" + ChkAm + " " + checkWord + "(s) will be printed." + GlobalConstants.CrtLnf;
                        w += GlobalConstants.CrtLnf +
                            "First " + checkWord + " form: " + GlobalValues.VarDta[1] + GlobalConstants.CrtLnf +
                            checkingWord + " account " + Address + GlobalConstants.CrtLnf +
                            "Date on " + checkWord + "(s): " + GlobalValues.VarDta[8] + GlobalConstants.CrtLnf +
                            GlobalConstants.CrtLnf;
                        // Check numbers are written back only in the IsPrinterOutput branch
                        // further down, so screen output leaves the ledger untouched.
                        if (!GlobalValues.IsPrinterOutput)
                        {
                            w += "Reminder: Printing to screen will not update " + checkWord + " numbers!";
                        }
                        if (MBMessageBox.mbMsgBox(w, (int)MessageBoxButtons.OKCancel + (int)MessageBoxIcon.Information) == (int)DialogResult.Cancel)
                        {
                            PrintingStopLight.IsRed = true;
                            return;
                        }

                        ////////////

                        DuplicateAr = MBString.Str_Pad_Wrd(GlobalValues.VarDta[1], 20);

                        Str = "lgrtrn.trnnum,lgrtrn.recnum";
                        // Looks for ledger transactions on this account with status below 3 whose
                        // uppercased trnnum matches the starting number. Only the first check
                        // number is tested, not the later ones.
                        DupDT = "Select " + Str + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + ltAcc.ToString() + " and lgrtrn.status < 3 And UCase$(lgrtrn.trnnum) = '" + DuplicateAr + " '";
                        var transLine = new string[3];

                        RowData duplicateCheckRowData = connection.ReadData(DupDT);
                        var duplicateCheckData = duplicateCheckRowData.GetFieldData();
                        if (duplicateCheckData.Count > 0) //get records form the querey above-made into datastring
                        {
                            // Values are addressed from index 1 in the order of Str: [1] is trnnum
                            // and [2] is recnum. Only the first match is reported.
                            transLine = MBString.ConvertToStringArray(duplicateCheckData[0]);

                            UsedCk = UsedCk + CheckWord + "# " + transLine[1] + "\t\tLedger Record# " + transLine[2] + GlobalConstants.CrtLnf;
                        }

                        if (UsedCk != "")
                        {
                            w = "Warning: The starting " + checkWord + " number already exists in the General Ledger:" + GlobalConstants.CrtLnf +
                                UsedCk + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?";
                            // Button2 makes No the default, so pressing Enter stops the run.
                            if (MBMessageBox.mbMsgBox(w, (int)MessageBoxButtons.YesNo + (int)MessageBoxDefaultButton.Button2) == (int)DialogResult.No)
                            {
                                PrintingStopLight.IsRed = true;
                                return;
                            }
                        }

                        /////////////
                        var rows = new decimal[ChkAm + 1];
                        string[] Cheques = new string[ChkAm + 1];

                        int printCounter = 0;

                        // Emits one report page per transaction. DoEvents lets the UI flip
                        // PrintingStopLight. Returning at that point skips the database updates
                        // entirely.
                        while (printCounter < transSqlRows.Count)
                        {
                            transLine0 = MBString.ConvertToStringArray(transSqlRows[printCounter]);
                            Application.DoEvents();
                            if (PrintingStopLight.IsRed)
                            {
                                return;
                            }
                            ChkCop++;
                            rows[ChkCop] = MBString.Str_Num_Val(transLine0[ChkAmc]);
                            Cheques[ChkCop] = GlobalValues.VarDta[1];

                            Value0002 = transLine0[ChkCk];

                            strValue = MBString.FormatStringNumber(Value0002, "##########.##");
                            // Numbers shorter than 7 digits are zero-filled to 6 and wrapped in
                            // "C": "123" becomes "C000123C". Longer numbers are wrapped unpadded.
                            if (GlobalValues.VarDta[1].Length < 7)
                            {
                                GlobalValues.VarDta[3] = "C" + new string('0', 6 - GlobalValues.VarDta[1].Length) + GlobalValues.VarDta[1] + "C";
                            }
                            else
                            {
                                GlobalValues.VarDta[3] = "C" + GlobalValues.VarDta[1] + "C";
                            }
                            // The formatted amount is left-filled with zeros to 10 characters and
                            // wrapped in "B". A 6-character amount gets four leading zeros.
                            GlobalValues.VarDta[4] = "B" + new string('0', 10 - strValue.Length) + strValue + "B";
                            Value = MBString.Str_Num_Val(Value0002);
                            strValuest = MBString.Str_Fmt_Cur(Value);
                            // The star count is 12 minus (length − 3), which always makes the
                            // field 16 characters long. If the currency text were "1,234.56" (8
                            // characters), the result is 7 stars, "$", then the amount.
                            GlobalValues.VarDta[5] = new string('*', 12 - (strValuest.Length - 3)) + "$" + strValuest;
                            GlobalValues.VarDta[6] = "*" + strValuest;
                            GlobalValues.VarDta[7] = strValuest;
                            // GlbDta receives the row's fields from index 1 upward for this page.
                            // Slot 0 stays null.
                            GlobalValues.GlbDta = new string[transLine0.GetUpperBound(0) + 1];
                            for (int lp = 1; lp <= transLine0.GetUpperBound(0); lp++)
                            {
                                GlobalValues.GlbDta[lp] = transLine0[lp];
                            }
                            ReportUtilities.Rpt_New_Pge(connection, ref Tstrst, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                            transLine0 = new string[transLine0.GetUpperBound(0) + 1];

                            printCounter++;
                            // The number is advanced only when another row follows. Example with
                            // start 100 and 3 rows: the checks print as 100, 101 and 102, and
                            // ChkAsg ends at 102. With one row, the else branch sets ChkAsg to
                            // 100.
                            if (printCounter < transSqlRows.Count)
                            {
                                GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]) + 1m;
                                GlobalValues.VarDta[1] = (GlobalConstants.ChkAsg).ToString().Trim();
                            }
                            else if (GlobalConstants.ChkAsg == 0)
                            {
                                GlobalConstants.ChkAsg = MBString.Str_Num_Val(GlobalValues.VarDta[1]);
                            }


                        }
                        // GlbDta is cleared so the report end does not carry the last check's
                        // field values.
                        GlobalValues.GlbDta = new string[transLine0.GetUpperBound(0) + 1];
                        ReportUtilities.Rpt_End_Rpt(connection, ref Tstrst);

                        // Database updates happen only for printer output.
                        if (GlobalValues.IsPrinterOutput)
                        {
                            ReportInitializer initializer = new ReportInitializer();
                            initializer.OutputReport(null, null, GlobalValues.RptFnm);
                            // ChkAsg is positive here whenever the starting number was positive.
                            // The PostChecks dialog's outcome is read back through ChkAsg. A value
                            // of 0 updates every printed check. A value between 1 and the last
                            // number updates only checks up to it. Any other value updates
                            // nothing.
                            if (GlobalConstants.ChkAsg > 0)
                            {
                                PostChecks.DefInstance.TypeOfCheck = Forms.Common.PostChecks.CheckType.GLChecks;
                                FormManager.Frm_Shw_Frm(PostChecks.DefInstance, 1);

                                if (GlobalConstants.ChkAsg == 0)
                                {
                                    try
                                    {
                                        using (Transaction trans = connection.BeginTransaction())
                                        {
                                            // For each printed row, trnnum and trndte are written
                                            // together. The field list and the tab-separated
                                            // values are in the same order. The row's lgrrec and
                                            // srcnum are then read back.
                                            for (i = 1; i <= rows.GetUpperBound(0); i++)
                                            {
                                                LastString = rows[i].ToString();
                                                Tstr = Cheques[i] + "\t" + GlobalValues.VarDta[8] + "\t"; //We update the check # first, then the trandate
                                                SelCmd = "trnnum\ttrndte\t";
                                                MiddleMan.IsUpdatedField(trans, "lgrtrn", SelCmd, Tstr, LastString, "recnum");

                                                /////////UpdateAPPaymentHistory is to update the ACPPMT table when the Invoices is being paid by the same transaction/check number
                                                string linkAndSourceTRNInfo = MiddleMan.GetField(trans, "lgrtrn", "lgrrec,srcnum", LastString, "recnum");
                                                LinkNum = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref linkAndSourceTRNInfo, "\t"));
                                                // ixSql is reused here to hold the source number
                                                // (srcnum), which UpdateAPPaymentHistory tests.
                                                ixSql = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref linkAndSourceTRNInfo, "\t"));
                                                /////////

                                                BusinessLogic.GL.Lgr_Upd_Jcst_Trn(trans, LinkNum, Cheques[i]);
                                                BusinessLogic.GL.Lgr_Upd_Ecst_Trn(trans, LinkNum, Cheques[i]);
                                                UpdateAPPaymentHistory(trans, LinkNum, ixSql, Cheques[i]);
                                            }
                                            // Cheques[ChkAm] is the last number printed, because
                                            // the loop fills slots 1 to ChkAm in ascending order.
                                            // That number is stored as the account's nxtchk.
                                            if (MBString.Str_Num_Val(Cheques[ChkAm]) < long.MaxValue)
                                            {
                                                MiddleMan.IsUpdatedField(trans, "lgract", "nxtchk", Cheques[ChkAm], ltAcc.ToString(), "recnum");
                                            }
                                            // If an SQLException is thrown before this line, the
                                            // commit is never reached and the error is shown in
                                            // the catch below.
                                            trans.Commit();
                                        }
                                    }
                                    catch (SQLException exc)
                                    {
                                        Diagnostics.Log.Exception(exc);
                                        MessageStrings.ShowSQLErrorMessage(exc.Message);
                                    }
                                }
                                else if (GlobalConstants.ChkAsg > 0 && GlobalConstants.ChkAsg <= MBString.Str_Num_Val(GlobalValues.VarDta[1]))
                                {
                                    try
                                    {
                                        using (Transaction trans = connection.BeginTransaction())
                                        {
                                            for (i = 1; i <= rows.GetUpperBound(0); i++)
                                            {
                                                if (MBString.Str_Num_Val(Cheques[i]) > GlobalConstants.ChkAsg)
                                                {
                                                    break;
                                                }
                                                LastString = rows[i].ToString();
                                                Tstr = Cheques[i] + "\t" + GlobalValues.VarDta[8] + "\t"; //We update the check # first, then the trandate
                                                SelCmd = "trnnum\ttrndte\t";
                                                MiddleMan.IsUpdatedField(trans, "lgrtrn", SelCmd, Tstr, LastString, "recnum");

                                                /////////UpdateAPPaymentHistory is to update the ACPPMT table when the Invoices is being paid by the same transaction/check number
                                                string linkAndSourceTRNInfo = MiddleMan.GetField(trans, "lgrtrn", "lgrrec,srcnum", LastString, "recnum");
                                                LinkNum = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref linkAndSourceTRNInfo, "\t"));
                                                ixSql = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref linkAndSourceTRNInfo, "\t"));
                                                /////////

                                                BusinessLogic.GL.Lgr_Upd_Jcst_Trn(trans, LinkNum, Cheques[i]);
                                                BusinessLogic.GL.Lgr_Upd_Ecst_Trn(trans, LinkNum, Cheques[i]);
                                                UpdateAPPaymentHistory(trans, LinkNum, ixSql, Cheques[i]);
                                            }
                                            if (GlobalConstants.ChkAsg < long.MaxValue)
                                            {
                                                MiddleMan.IsUpdatedField(trans, "lgract", "nxtchk", GlobalConstants.ChkAsg.ToString(), ltAcc.ToString(), "recnum");
                                            }

                                            trans.Commit();
                                        }
                                    }
                                    catch (SQLException exc)
                                    {
                                        Diagnostics.Log.Exception(exc);
                                        MessageStrings.ShowSQLErrorMessage(exc.Message);
                                    }
                                }
                            }
                            // After printer output, the stop light is set red whichever update
                            // branch ran, including none.
                            PrintingStopLight.IsRed = true;
                        }
                    }
                    while (false);
                }
                catch (Exception exc)
                {
                    Diagnostics.Log.Exception(exc);
                    MBMessageBox.mbMsgBox("Unable to print checks due to the following error: " + exc.Message);
                }
            }
        }

        /// <summary>
        /// Copies the new check number into acppmt.chknum for rows whose lgrrec equals LinkNum.
        /// </summary>
        private static void UpdateAPPaymentHistory(Transaction transaction, decimal LinkNum, int sourceNumber, string NewTrn)
        {
            //LinkNum is from the field lgrrec
            //LinkNum is also Document # in APPMT
            //sourceNumber MUST be 14 to do this, as it means it is from AP
            if (LinkNum > 0 && (sourceNumber == 14))
            {
                MiddleMan.IsUpdatedField(transaction, "acppmt", "chknum", NewTrn, LinkNum.ToString(), "lgrrec");
            }
        }
        #endregion

        #region DEPOSIT
        /// <summary>
        /// Builds the deposit report from the Frm1_2 text boxes and grid. RptLns[1..8] are the line
        /// layouts. Each Rpt_Usg_Str call pairs a "table*field" list with array slots counted from
        /// 1.
        /// </summary>
        public static void Rpt01020021(string[] RptLns)
        {
            string reportBodyString = string.Empty;
            string Temp0003 = string.Empty;
            int ArCk = 0;
            string Temp0004 = string.Empty;
            string TrueST = string.Empty;

            try
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    string[] DepositLine = new string[5];
                    string[] Value = new string[3];
                    // ArCk receives the width total from the header and is then passed by ref to
                    // every line call.
                    TrueST = GlobalValues.RptHdr; //get the number of bytes for width for columns
                    Temp0004 = GlobalValues.RptHdr;
                    while (Temp0004.Length > 0)
                    {
                        ArCk = (int)(ArCk + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Temp0004, "\t")));
                        Temp0003 = MBString.Str_Nxt_Str(2, ref Temp0004, GlobalValues.CrtLnf);
                    }
                    // Two values per line: account and deposit number, then date and description,
                    // matching the field lists.
                    Value[1] = Frm1_2.DefInstance.Text1[10].Text;
                    Value[2] = Frm1_2.DefInstance.Text1[1].Text;
                    ReportUtilities.Rpt_Usg_Str(connection, "lgtnln*lgract,lgtnln*depnum", RptLns[1], Value, ref TrueST, ref ArCk, ref GlobalValues.RptHdr);
                    Value[1] = Frm1_2.DefInstance.Text1[2].Text;
                    Value[2] = Frm1_2.DefInstance.Text1[7].Text;
                    ReportUtilities.Rpt_Usg_Str(connection, "lgtnln*trndte,lgtnln*descrp", RptLns[2], Value, ref TrueST, ref ArCk, ref GlobalValues.RptHdr);
                    // A fresh array leaves the note line blank unless RptCk1 is 1. In that case
                    // line breaks in the note text are replaced by "|".
                    Value = new string[3];
                    if (GlobalValues.RptCk1 == 1)
                    {
                        Value[1] = Frm1_2.DefInstance.Text1[33].Text;
                        Value[1] = Value[1].Replace(GlobalValues.CrtLnf, "|");
                    }
                    ReportUtilities.Rpt_Usg_Str(connection, "lgtnln*ntetxt", RptLns[3], Value, ref TrueST, ref ArCk, ref GlobalValues.RptHdr);

                    ReportUtilities.Rpt_Usg_Str(connection, reportBodyString, RptLns[4], DepositLine, ref TrueST, ref ArCk, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(connection, reportBodyString, RptLns[5], DepositLine, ref TrueST, ref ArCk, ref GlobalValues.RptHdr, ReportManager.PageObject.eRowType.Blank);
                    // Grid rows 1 through the last used row are printed, and row 0 is skipped.
                    // Each row gets a new array so no value carries over. Grid column 4 is
                    // skipped, and the amount comes from column 5.
                    int i = GridManager.Fnd_Lst(Frm1_2.DefInstance.Grid1);
                    for (int MinorObject = 1; MinorObject <= i; MinorObject++)
                    {
                        DepositLine = new string[5];
                        DepositLine[1] = Frm1_2.DefInstance.Grid1.get_TextMatrix(MinorObject, 1);
                        DepositLine[2] = Frm1_2.DefInstance.Grid1.get_TextMatrix(MinorObject, 2);
                        DepositLine[3] = Frm1_2.DefInstance.Grid1.get_TextMatrix(MinorObject, 3);
                        DepositLine[4] = Frm1_2.DefInstance.Grid1.get_TextMatrix(MinorObject, 5);
                        ReportUtilities.Rpt_Usg_Str(connection, "lgtnln*chknum,lgtnln*lgract,lgtnln*subact,lgtnln*amount", RptLns[6], DepositLine, ref TrueST, ref ArCk, ref GlobalValues.RptHdr);
                    }
                    DepositLine = new string[5];
                    ReportUtilities.Rpt_Wid_Orp(connection, "7,8", RptLns, GlobalValues.RptHdr, ref TrueST, ref ArCk);
                    ReportUtilities.Rpt_Usg_Str(connection, reportBodyString, RptLns[7], DepositLine, ref TrueST, ref ArCk, ref GlobalValues.RptHdr);
                    DepositLine[1] = Frm1_2.DefInstance.Text1[32].Text;
                    // The total comes from Text1[32] and is emitted as the End row.
                    ReportUtilities.Rpt_Usg_Str(connection, "lgtnln*ttlamt", RptLns[8], DepositLine, ref TrueST, ref ArCk, ref GlobalValues.RptHdr, ReportManager.PageObject.eRowType.End);

                    ReportUtilities.Rpt_End_Rpt(connection, ref TrueST);

                }
            }
            catch (Exception exc)
            {
                Diagnostics.Log.Exception(exc);
                MBMessageBox.mbMsgBox("Unable to print the Deposit report due to the following error: " + exc.Message);
            }
        }

        #endregion

        #region RECONCILIATION
        /// <summary>
        /// Prints the bank reconciliation from Frm1_5. The subtitle is the first text box plus an
        /// optional statement date, and RptOpt 2 or 3 narrows the listing to cleared or uncleared
        /// rows.
        /// </summary>
        public static void Rpt01050021(string[] RptLns)
        {
            string reportBodyString = string.Empty;
            string Temp0003 = string.Empty;
            int ArCk = 0;
            string Temp0004 = string.Empty;
            string TrueST = string.Empty;

            string[] dataStrings = new string[9];
            string[] Value = new string[3];
            String tempDate;

            try
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    tempDate = Frm1_5.DefInstance.Text1[2].Text;
                    if (tempDate.Length > 0)//If date is empty, then don't add to subtitle
                    {
                        //EXP-16245 - The date has some unneeded trailing spaces.
                        GlobalValues.RepSel = Frm1_5.DefInstance.Text1[1].Text + "  Statement Date: " + tempDate.Trim();
                    }
                    else
                    {
                        GlobalValues.RepSel = Frm1_5.DefInstance.Text1[1].Text;
                    }
                    switch (GlobalValues.RptOpt)
                    {
                        case 2:
                            GlobalValues.RepSel += ", Cleared Transactions Only";
                            break;
                        case 3:
                            GlobalValues.RepSel += ", Uncleared Transactions Only";
                            break;
                    }

                    // Same header walk as the other reports: ArCk starts with the summed widths
                    // and is shared by all line calls.
                    TrueST = GlobalValues.RptHdr;
                    Temp0004 = GlobalValues.RptHdr;
                    while (Temp0004.Length > 0)
                    {
                        ArCk = (int)(ArCk + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Temp0004, "\t")));
                        Temp0003 = MBString.Str_Nxt_Str(2, ref Temp0004, GlobalValues.CrtLnf);
                    }
                    int recordCount = GridManager.Fnd_Lst(Frm1_5.DefInstance.Grid1);
                    for (int MinorObject = 1; MinorObject <= recordCount; MinorObject++)
                    {
                        dataStrings = new string[9];
                        // INCLUDE FOR ALL OPTIONS
                        string transactionType = Frm1_5.DefInstance.Grid1.get_TextMatrix(MinorObject, 1).Trim();
                        // Grid rows whose first column is one of these section names print as
                        // headings on RptLns[1]. Value is reused, and only slot 1 is set.
                        if (transactionType == "Deposits" || transactionType == "Checks" || transactionType == "Cheques" || transactionType == "Adjustments")
                        {
                            Value[1] = Frm1_5.DefInstance.Grid1.get_TextMatrix(MinorObject, 1).Trim();
                            ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*secnme", RptLns[1], Value, ref TrueST, ref ArCk, ref GlobalValues.RptHdr);
                        }
                        else
                        {
                            string trnNumStr = string.Empty;
                            trnNumStr = Frm1_5.DefInstance.Grid1.get_TextMatrix(MinorObject, 2);

                            // True here means the row is left out. With option 2, rows whose
                            // column 2 is neither CLEAR nor MATCH are dropped. With option 3,
                            // CLEAR and MATCH rows are dropped. Other options print every row.
                            bool isClearedTransaction = false;
                            switch (GlobalValues.RptOpt)
                            {
                                case 2:
                                    if (trnNumStr.ToUpper() != "CLEAR" && trnNumStr.ToUpper() != "MATCH")
                                    {
                                        isClearedTransaction = true;
                                    }
                                    break;
                                case 3:
                                    if (trnNumStr.ToUpper() == "CLEAR" || trnNumStr.ToUpper() == "MATCH")
                                    {
                                        isClearedTransaction = true;
                                    }
                                    break;
                            }
                            if (!isClearedTransaction)
                            {
                                dataStrings[1] = Frm1_5.DefInstance.Grid1.get_TextMatrix(MinorObject, 1);
                                dataStrings[2] = Frm1_5.DefInstance.Grid1.get_TextMatrix(MinorObject, 2);
                                dataStrings[3] = Frm1_5.DefInstance.Grid1.get_TextMatrix(MinorObject, 3);
                                dataStrings[4] = Frm1_5.DefInstance.Grid1.get_TextMatrix(MinorObject, 4);
                                dataStrings[5] = Frm1_5.DefInstance.Grid1.get_TextMatrix(MinorObject, 5);
                                dataStrings[6] = Frm1_5.DefInstance.Grid1.get_TextMatrix(MinorObject, 6);
                                ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*recnum,lgrtrn*status,lgrtrn*trnnum,lgrtrn*trndte,lgrtrn*payee1,lgrtrn*amount", RptLns[2], dataStrings, ref TrueST, ref ArCk, ref GlobalValues.RptHdr);
                            }
                        }
                    }

                    dataStrings = new string[9];
                    ReportUtilities.Rpt_Usg_Str(connection, reportBodyString, RptLns[3], dataStrings, ref TrueST, ref ArCk, ref GlobalValues.RptHdr);
                    ReportUtilities.Rpt_Usg_Str(connection, reportBodyString, RptLns[4], dataStrings, ref TrueST, ref ArCk, ref GlobalValues.RptHdr);
                    // Eight summary counts and amounts come from Text2 to Text10, with Text6 not
                    // used.
                    dataStrings[1] = Frm1_5.DefInstance.Text2.Text;
                    dataStrings[2] = Frm1_5.DefInstance.Text3.Text;
                    dataStrings[3] = Frm1_5.DefInstance.Text4.Text;
                    dataStrings[4] = Frm1_5.DefInstance.Text5.Text;
                    dataStrings[5] = Frm1_5.DefInstance.Text7.Text;
                    dataStrings[6] = Frm1_5.DefInstance.Text8.Text;
                    dataStrings[7] = Frm1_5.DefInstance.Text9.Text;
                    dataStrings[8] = Frm1_5.DefInstance.Text10.Text;
                    ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*numdep,lgrtrn*depamt,lgrtrn*depclr,lgrtrn*amtclr,lgrtrn*numchk,lgrtrn*chkamt,lgrtrn*chkclr,lgrtrn*clramt", RptLns[5], dataStrings, ref TrueST, ref ArCk, ref GlobalValues.RptHdr);
                    // A fresh array so slots 3 to 8 of the previous line do not reach the balance
                    // line.
                    dataStrings = new string[9];
                    dataStrings[1] = Frm1_5.DefInstance.Text11.Text;
                    dataStrings[2] = Frm1_5.DefInstance.Text12.Text;
                    ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*begbal,lgrtrn*endbal", RptLns[6], dataStrings, ref TrueST, ref ArCk, ref GlobalValues.RptHdr);

                    ReportUtilities.Rpt_Usg_Str(connection, reportBodyString, RptLns[7], dataStrings, ref TrueST, ref ArCk, ref GlobalValues.RptHdr);

                    Value[1] = Frm1_5.DefInstance.Text1[4].Text;
                    ReportUtilities.Rpt_Usg_Str(connection, "lgrtrn*curbal", RptLns[8], Value, ref TrueST, ref ArCk, ref GlobalValues.RptHdr);

                    ReportUtilities.Rpt_End_Rpt(connection, ref TrueST);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Log.Exception(exc);
                MBMessageBox.mbMsgBox("Unable to print the Bank Reconciliation report due to the following error: " + exc.Message);
            }
        }

        #endregion

        #region DEPOSIT SLIP
        /// <summary>
        /// Fills VarDta with cash, up to 18 check number and amount pairs per page, a subtotal, an
        /// item count and a memo. Each full page is emitted through Rpt_New_Pge.
        /// </summary>
        public static void Rpt01100021(string[] RptLns)
        {
            string Value0001 = string.Empty;
            int ArCk = 0;
            string Temp0003 = string.Empty;
            string Temp0004 = string.Empty;
            string[] Value = new string[3];
            bool isCanadianEdition;

            try
            {
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    decimal CashAmount = MBString.Str_Num_Val(Frm1_10.DefInstance.Text1[4].Text);
                    string memo = Frm1_10.DefInstance.Text1[5].Text;

                    isCanadianEdition = GateKeeper.GetProductEdition() == ProductEdition.Cheque;
                    Temp0004 = GlobalValues.RptHdr;
                    Temp0003 = GlobalValues.RptHdr;
                    while (Temp0003.Length > 0)
                    {
                        ArCk = (int)(ArCk + MBString.Str_Num_Val(MBString.Str_Nxt_Str(3, ref Temp0003, "\t")));
                        Value0001 = MBString.Str_Nxt_Str(2, ref Temp0003, GlobalValues.CrtLnf);
                    }

                    // VarLst names 40 variables in slot order 1 to 40. CshAmt is slot 1, CkIdNN
                    // and CkAmNN are slots 2·NN and 2·NN+1, SubTtl is 38 and NumDep is 39. Slot 40
                    // is filled with the memo.
                    GlobalValues.VarDta = new string[41];
                    GlobalValues.VarLst = "CshAmt[*],CkId01[*],CkAm01[*],CkId02[*],CkAm02[*],CkId03[*],CkAm03[*],CkId04[*],CkAm04[*],CkId05[*],CkAm05[*]";
                    GlobalValues.VarLst += ",CkId06[*],CkAm06[*],CkId07[*],CkAm07[*],CkId08[*],CkAm08[*],CkId09[*],CkAm09[*],CkId10[*],CkAm10[*]";
                    GlobalValues.VarLst += ",CkId11[*],CkAm11[*],CkId12[*],CkAm12[*],CkId13[*],CkAm13[*],CkId14[*],CkAm14[*],CkId15[*],CkAm15[*]";
                    GlobalValues.VarLst += ",CkId16[*],CkAm16[*],CkId17[*],CkAm17[*],CkId18[*],CkAm18[*],SubTtl[*],NumDep[*],DepDte[*]";

                    // The Cheque edition formats amounts with Str_Fmt_Num to 2 decimals. Otherwise
                    // Str_Fmt_NoC is used, for the cash amount, each check and the subtotal alike.
                    if (isCanadianEdition)
                    {
                        GlobalValues.VarDta[1] = MBString.Str_Fmt_Num(CashAmount, 2);
                    }
                    else
                    {
                        GlobalValues.VarDta[1] = MBString.Str_Fmt_NoC(CashAmount);
                    }

                    GlobalValues.VarDta[40] = memo;

                    decimal SubTotal = CashAmount;
                    // dataIndex is incremented before each check, so the k-th check on a page uses
                    // slots 2k and 2k+1. The 18th check lands in 36 and 37.
                    int dataIndex = 1;
                    int checksTransferredToVariableCount = 0;
                    if (checksToDeposit != null)
                    {
                        foreach (CheckToDeposit checkToDeposit in checksToDeposit)
                        {
                            dataIndex++;
                            // The count never exceeds 18, so this is true only when a full page is
                            // waiting as the 19th check arrives. Cash and subtotal are zeroed
                            // after the flush, so cash appears only on the first page. Example:
                            // cash 50 and 20 checks gives page 1 with cash and 18 checks (count
                            // "19"), then page 2 with checks 19 and 20 (count "2").
                            if (checksTransferredToVariableCount / 18 == 1)
                            {
                                if (isCanadianEdition)
                                {
                                    GlobalValues.VarDta[38] = MBString.Str_Fmt_Num(SubTotal, 2);
                                }
                                else
                                {
                                    GlobalValues.VarDta[38] = MBString.Str_Fmt_NoC(SubTotal);
                                }

                                if (CashAmount > 0)
                                {
                                    GlobalValues.VarDta[39] = "19";
                                }
                                else
                                {
                                    GlobalValues.VarDta[39] = "18";
                                }
                                // ArCk is zeroed before each page is emitted.
                                ArCk = 0;
                                ReportUtilities.Rpt_New_Pge(connection, ref Temp0004, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                                // A new VarDta clears every slot for the next page except the
                                // memo, which is put back.
                                GlobalValues.VarDta = new string[41];
                                GlobalValues.VarDta[40] = memo;
                                dataIndex = 2;
                                checksTransferredToVariableCount = 0;
                                CashAmount = default(decimal);
                                SubTotal = default(decimal);

                            }
                            checksTransferredToVariableCount++;
                            SubTotal += checkToDeposit.Amount;
                            // Only the first 7 characters of the check number fit the slot.
                            // Shorter numbers are kept whole.
                            GlobalValues.VarDta[dataIndex] = checkToDeposit.CheckNumber.Substring(0, Math.Min(checkToDeposit.CheckNumber.Length, 7));
                            dataIndex++;
                            if (isCanadianEdition)
                            {
                                GlobalValues.VarDta[dataIndex] = MBString.Str_Fmt_Num(checkToDeposit.Amount, 2);
                            }
                            else
                            {
                                GlobalValues.VarDta[dataIndex] = MBString.Str_Fmt_NoC(checkToDeposit.Amount);
                            }
                        }
                    }


                    if (isCanadianEdition)
                    {
                        GlobalValues.VarDta[38] = MBString.Str_Fmt_Num(SubTotal, 2);
                    }
                    else
                    {
                        GlobalValues.VarDta[38] = MBString.Str_Fmt_NoC(SubTotal);
                    }

                    // Cash counts as one more item only while CashAmount is still set, which means
                    // only on the first page. With no cash and a null list, slot 39 stays unset.
                    if (CashAmount > 0)
                    {
                        checksTransferredToVariableCount++;
                        GlobalValues.VarDta[39] = checksTransferredToVariableCount.ToString();
                    }
                    else if (checksToDeposit != null)
                    {
                        GlobalValues.VarDta[39] = checksTransferredToVariableCount.ToString();
                    }

                    //output the last page of the report
                    ArCk = 0;
                    // The last, possibly partial, page is always emitted, even when no checks were
                    // listed.
                    ReportUtilities.Rpt_New_Pge(connection, ref Temp0004, true, GlobalValues.PagNbr, ref GlobalValues.DspPgn);
                }
            }
            catch (Exception exc)
            {
                Diagnostics.Log.Exception(exc);
                MBMessageBox.mbMsgBox("Unable to print the Deposit Slip report due to the following error: " + exc.Message);
            }
        }
        #endregion
    }
}
