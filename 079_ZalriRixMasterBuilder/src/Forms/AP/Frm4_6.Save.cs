/*
 * Posts one invoice entered on the form and keeps the form's totals current. Save4_6pst runs a
 * chain of checks on the entry. Each failing check asks whether to skip the transaction, returning
 * 0 for skip and 2 for stop, while a successful post returns -1. The post itself runs in one
 * transaction on a local connection: ledger record and distribution, job and equipment cost lines,
 * the acpinv header, apivln detail rows, vendor account and rccpay updates, and optional program
 * alerts. Ttl_Clc recomputes grid line amounts and the total text boxes, adding per-row tax
 * figures in the Premium edition, and the closing handler ties unsaved Changes to a save attempt.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.NumberUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal partial class Frm4_6 : VbxForm
    {
        /// <summary>
        /// Returns 0 when the entry is skipped or Text1[0] holds no positive number, 2 when the
        /// user stops posting or the database raises SQLException, and -1 after a committed post
        /// and form reset. Once Vnd_Num is positive the cursor is set to WaitCursor, and every
        /// early return puts it back to Default first.
        /// </summary>
        public int Save4_6pst()
        {
            // The outer connection serves Lgr_Vfy_Cst, Lgr_Vfy_Eqc and ValidTaxCode. The date
            // check, the budget check and the posting transaction use locConnection, opened below.
            // Both connections are disposed when their using blocks end, including on every early
            // return.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int rtn_Val = 0;
                string LstInvNum = string.Empty;
                int iInvNum = 0;
                string StrIn = string.Empty;
                string StrInVln = string.Empty;
                string DsdpHelp = string.Empty;
                decimal PgmPrm = 0;
                decimal Arg_Num = 0;
                decimal LgrRcd = 0;
                decimal MetVlu = 0;
                decimal TtlPrm = 0;
                decimal TtlJrn = 0;
                decimal TtlPhs = 0;
                decimal HldVlu = 0;
                decimal Vnd_Num = 0;
                int Yer_Nbr = 0;
                int AccMth = 0;
                // Only elements 2, 3 and 7 are filled (Text1[1], Text1[2] and the source code
                // "12"). The rest are still null when argvalue reaches Lgr_Job_Cst and
                // Lgr_Eqp_Cst.
                string[] argvalue = new string[19];
                // Filled by Lgr_Mak_Grd through ref and then read by Lgr_Vfy_Cst.
                decimal[] Gain_Ldd = new decimal[10];

                // AccMth and Yer_Nbr come from the toolbar, not from Text1[2]. They go into the
                // ledger string, the header row, cost posting and alerts, and
                // AlertPostDateMismatch receives them together with Text1[2].
                mbToolBar1.GetPeriodAndYearFromButton(out AccMth, out Yer_Nbr);

                // When Text1[0] parses to zero or less, nothing in the branch runs, and the method
                // returns 0 with nothing posted and no prompt shown.
                Vnd_Num = MBString.Str_Num_Val(Text1[0].Text);
                if (Vnd_Num > 0)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // A zero result from Frm_Vfy_Txt counts as failure. Like each check below, a
                    // failure offers to skip: Yes returns 0, matching the prompt's
                    // skip-and-continue wording, and No returns 2.
                    if (FormManager.Frm_Vfy_Txt(this, Vnd_Num) == 0)
                    {
                        if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", MBMessageBox.MbBtnYesNo) == MBMessageBox.MbResYes)
                        {
                            rtn_Val = 0;
                            Cursor.Current = Cursors.Default;
                            return rtn_Val;
                        }
                        else
                        {
                            rtn_Val = 2;
                            Cursor.Current = Cursors.Default;
                            return rtn_Val;
                        }
                    }

                    // Dbs_Grd_Vld signals a grid problem by any nonzero return.
                    if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Grd_Vld(Grid1, 0, true) != 0)
                    {
                        if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", MBMessageBox.MbBtnYesNo) == MBMessageBox.MbResYes)
                        {
                            rtn_Val = 0;
                            Cursor.Current = Cursors.Default;
                            return rtn_Val;
                        }
                        else
                        {
                            rtn_Val = 2;
                            Cursor.Current = Cursors.Default;
                            return rtn_Val;
                        }
                    }

                    using (Connection locConnection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // Here the prompt asks the reverse question. Answering No returns 2, while
                        // Yes returns 0 and moves focus to Text1[2], the text that was checked.
                        if (ZalriRix.MasterBuilder.Utilities.DateFunctions.Dte_Vfy_Pst(locConnection, AccMth, Yer_Nbr, Text1[2].Text) == VerifyPost.DoNotPost)
                        {
                            if (MessageBox.Show("Do you want to continue posting other transactions?", Application.ProductName, MessageBoxButtons.YesNo) == System.Windows.Forms.DialogResult.No)
                            {
                                rtn_Val = 2;
                                Cursor.Current = Cursors.Default;
                                return rtn_Val;
                            }
                            rtn_Val = 0;
                            Cursor.Current = Cursors.Default;
                            FormManager.Frm_Set_Fcs(Text1[2]);
                            return rtn_Val;
                        }
                        // Lgr_Mak_Grd builds the distribution from Grid1 with source 12 and fills
                        // TtlPhs, TtlPrm, TtlJrn, MetVlu, HldVlu, DsdpHelp and Gain_Ldd by ref.
                        // The two cost checks that follow read these values: Lgr_Vfy_Cst takes
                        // TtlPhs, TtlJrn, HldVlu and Gain_Ldd with RcApJb, and Lgr_Vfy_Eqc takes
                        // TtlPrm and MetVlu with RcApEq. Dbs_Lgr_Grd later posts the DsdpHelp set
                        // here, before DsdpHelp is reused for the detail column list.
                        if (ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Mak_Grd(0, 12, 0, ref TtlPhs, ref TtlPrm, ref TtlJrn, ref MetVlu, ref HldVlu, ref DsdpHelp, Grid1, ref LstInvNum, iInvNum, ref Gain_Ldd) != 0)
                        {
                            if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", MBMessageBox.MbBtnYesNo) == MBMessageBox.MbResYes)
                            {
                                rtn_Val = 0;
                                Cursor.Current = Cursors.Default;
                                return rtn_Val;
                            }
                            else
                            {
                                rtn_Val = 2;
                                Cursor.Current = Cursors.Default;
                                return rtn_Val;
                            }
                        }

                        //Cost Check on Jobs
                        if (ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Vfy_Cst(connection, TtlPhs, TtlJrn, HldVlu, RcApJb, Gain_Ldd) != 0)
                        {
                            if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", MBMessageBox.MbBtnYesNo) == MBMessageBox.MbResYes)
                            {
                                rtn_Val = 0;
                                Cursor.Current = Cursors.Default;
                                return rtn_Val;
                            }
                            else
                            {
                                rtn_Val = 2;
                                Cursor.Current = Cursors.Default;
                                return rtn_Val;
                            }
                        }

                        //Cost Check on Equipment
                        if (ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Vfy_Eqc(connection, TtlPrm, MetVlu, RcApEq) != 0)
                        {
                            if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", MBMessageBox.MbBtnYesNo) == MBMessageBox.MbResYes)
                            {
                                rtn_Val = 0;
                                Cursor.Current = Cursors.Default;
                                return rtn_Val;
                            }
                            else
                            {
                                rtn_Val = 2;
                                Cursor.Current = Cursors.Default;
                                return rtn_Val;
                            }
                        }

                        // BudgetIsVerified on the RcApJb sub-form must return true. A false result
                        // goes through the same skip-or-stop prompt.
                        if (!RcApJb.BudgetIsVerified(locConnection, true))
                        {
                            if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", MBMessageBox.MbBtnYesNo) == MBMessageBox.MbResYes)
                            {
                                rtn_Val = 0;
                                Cursor.Current = Cursors.Default;
                                return rtn_Val;
                            }
                            else
                            {
                                rtn_Val = 2;
                                Cursor.Current = Cursors.Default;
                                return rtn_Val;
                            }
                        }

                        // Text1[52] is read as a number here. The same value is cast to int again
                        // later as TxcCde and stored on the header and detail rows.
                        if (!ValidTaxCode(connection, (int)MBString.Str_Num_Val(Text1[52].Text), false))
                        {
                            if (MBMessageBox.mbMsgBox("Do you want to skip this transaction and continue posting?", MBMessageBox.MbBtnYesNo) == MBMessageBox.MbResYes)
                            {
                                rtn_Val = 0;
                                Cursor.Current = Cursors.Default;
                                return rtn_Val;
                            }
                            else
                            {
                                rtn_Val = 2;
                                Cursor.Current = Cursors.Default;
                                return rtn_Val;
                            }
                        }

                        PgmPrm = MBString.Str_Num_Val(Text1[25].Text) - MBString.Str_Num_Val(Text1[20].Text);

                        argvalue[2] = Text1[1].Text;
                        argvalue[3] = Text1[2].Text;
                        argvalue[7] = "12"; //Accounts Payable Module
                        // StrIn is a run of alternating field names and values, each followed by a
                        // tab: trnnum, tab, Text1[1], tab, trndte, tab, Text1[2], tab, and so on.
                        // Status 1 and srcnum 12 are fixed values, and Dbs_Lgr_Rcd receives the
                        // whole string.
                        StrIn = "trnnum\t" + Text1[1].Text + "\t";
                        StrIn = StrIn + "trndte\t" + Text1[2].Text + "\t";
                        StrIn = StrIn + "dscrpt\t" + Text1[7].Text + "\t";
                        StrIn += "status\t1\t";
                        StrIn += "srcnum\t12\t";
                        StrIn = StrIn + "actprd\t" + AccMth.ToString() + "\t";
                        StrIn = StrIn + "postyr\t" + Yer_Nbr.ToString() + "\t";
                        StrIn = StrIn + "entdte\t" + MBDate.CurDte() + "\t";
                        StrIn = StrIn + "ntetxt\t" + Text1[33].Text + "\t";
                        StrIn = StrIn + "usrnme\t" + GlobalConstants.CurUsr + "\t";

                        // Set only after Commit returns, so the form reset below runs only for a
                        // committed post. An SQLException leaves it false.
                        bool fPosted = false;

                        try
                        {
                            // Every write from the ledger record to the alerts shares Trx, so they
                            // are committed together by Commit at the end. An SQLException thrown
                            // earlier leaves the block without reaching Commit.
                            using (var Trx = locConnection.BeginTransaction())
                            {
                                string _idLinking7;

                                // Dbs_Lgr_Rcd returns Arg_Num and hands back LgrRcd and
                                // _idLinking7, and both _idLinking7 and Arg_Num go to Dbs_Lgr_Grd.
                                // LgrRcd is reused below for job and equipment cost, the header's
                                // lgrrec and budget verification.
                                Arg_Num = ZalriRix.BusinessLogic.GL.Dbs_Lgr_Rcd(Trx, StrIn, ref LgrRcd, out _idLinking7);

                                ZalriRix.BusinessLogic.GL.Dbs_Lgr_Grd(Trx, _idLinking7, DsdpHelp, Arg_Num, AccMth, Yer_Nbr, LedgerProps.LgrDed);


                                // MetVlu is reassigned from Text1[5] here. Lgr_Vfy_Eqc above saw
                                // the value Lgr_Mak_Grd returned, while the job and equipment cost
                                // postings get this one.
                                MetVlu = MBString.Str_Num_Val(Text1[5].Text);

                                // Ledger Job Posting
                                MBGrid RcApJbMbsGrd = FormManager.GetMBGridFromForm(RcApJb);
                                // Job and equipment lines are read from the grids of the RcApJb
                                // and RcApEq sub-forms. They are posted against LgrRcd with the
                                // same period and year.
                                ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Job_Cst(Trx, 1, LgrRcd, MetVlu, argvalue, RcApJbMbsGrd, AccMth, Yer_Nbr);

                                //Ledger Equipment Posting
                                MBGrid RcApEqMbsGrd = FormManager.GetMBGridFromForm(RcApEq);
                                ZalriRix.MasterBuilder.Posting.LedgerProcessor.Lgr_Eqp_Cst(Trx, 1, LgrRcd, MetVlu, argvalue, RcApEqMbsGrd, AccMth, Yer_Nbr);

                                // Tax Code Work
                                int TxcCde = (int)MBString.Str_Num_Val(Text1[52].Text);
                                bool bHasPstPaidActNum = false;
                                // A tax code of zero or less skips the lookup and leaves
                                // bHasPstPaidActNum false, so Text1[44] is stored as pstamt rather
                                // than qstamt.
                                if (TxcCde > 0)
                                    bHasPstPaidActNum = ZalriRix.BusinessLogic.CanadaSalesTax.CanadaTaxCodeHasQSTPaidAccount(Trx, TxcCde);

                                // Holds field-name and value pairs for the acpinv header row. All
                                // values are strings; numeric fields are parsed with Str_Num_Val
                                // and turned back with ToString.
                                List<RecordDataInfo> invLineValues = new List<RecordDataInfo>();

                                invLineValues.Add(new RecordDataInfo("invnum", Text1[1].Text));
                                invLineValues.Add(new RecordDataInfo("vndnum", MBString.Str_Num_Val(Text1[5].Text).ToString()));
                                invLineValues.Add(new RecordDataInfo("jobnum", MBString.Str_Num_Val(Text1[6].Text).ToString()));
                                invLineValues.Add(new RecordDataInfo("phsnum", MBString.Str_Num_Val(Text1[8].Text).ToString()));
                                invLineValues.Add(new RecordDataInfo("dscrpt", Text1[7].Text));
                                invLineValues.Add(new RecordDataInfo("invdte", Text1[2].Text));
                                // With Text1[11] empty, duedte equals Text1[2]. Otherwise
                                // Dte_New_Trm derives it from Text1[2] and Text1[11]. dscdte
                                // follows the same rule with Text1[12].
                                if (Text1[11].Text != "")
                                {
                                    invLineValues.Add(new RecordDataInfo("duedte", MBDate.Dte_New_Trm(Text1[2].Text, Text1[11].Text)));
                                }
                                else
                                {
                                    invLineValues.Add(new RecordDataInfo("duedte", Text1[2].Text));
                                }

                                if (Text1[12].Text != "")
                                {
                                    invLineValues.Add(new RecordDataInfo("dscdte", MBDate.Dte_New_Trm(Text1[2].Text, Text1[12].Text)));
                                }
                                else
                                {
                                    invLineValues.Add(new RecordDataInfo("dscdte", Text1[2].Text));
                                }

                                invLineValues.Add(new RecordDataInfo("invtyp", MBString.Str_Num_Val(PayInvCmb[0].Text).ToString()));
                                invLineValues.Add(new RecordDataInfo("status", MBString.Str_Num_Val(PayInvCmb[1].Text).ToString()));
                                invLineValues.Add(new RecordDataInfo("usrdf1", Text1[17].Text));
                                invLineValues.Add(new RecordDataInfo("usrdf2", Text1[18].Text));
                                invLineValues.Add(new RecordDataInfo("dscavl", Text1[19].Text));
                                invLineValues.Add(new RecordDataInfo("retain", Text1[20].Text));
                                invLineValues.Add(new RecordDataInfo("setpay", Text1[21].Text));
                                // Text1[25] is written to both invttl and invbal, and Text1[43]
                                // below goes to both hldamt and hldrem.
                                invLineValues.Add(new RecordDataInfo("invttl", Text1[25].Text));
                                invLineValues.Add(new RecordDataInfo("invbal", Text1[25].Text));
                                invLineValues.Add(new RecordDataInfo("invnet", Text1[32].Text));
                                invLineValues.Add(new RecordDataInfo("actper", AccMth.ToString()));
                                invLineValues.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
                                invLineValues.Add(new RecordDataInfo("lgrrec", LgrRcd.ToString()));
                                invLineValues.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
                                invLineValues.Add(new RecordDataInfo("btcnum", MBString.Str_Num_Val(Text1[16].Text).ToString()));
                                // Convert.ToInt32 on CheckState gives 0 for Unchecked, 1 for
                                // Checked and 2 for Indeterminate.
                                invLineValues.Add(new RecordDataInfo("hotlst", Convert.ToInt32(Check1[3].CheckState).ToString()));
                                invLineValues.Add(new RecordDataInfo("ntetxt", Text1[33].Text));
                                invLineValues.Add(new RecordDataInfo("subttl", Text1[40].Text));
                                invLineValues.Add(new RecordDataInfo("hldamt", Text1[43].Text));
                                invLineValues.Add(new RecordDataInfo("hldrem", Text1[43].Text));
                                // invamt is computed from three boxes. Without a QST-paid account,
                                // Text1[44] goes to pstamt and invamt is Text1[40] − Text1[43] +
                                // Text1[44], e.g. 1000.00 − 100.00 + 99.75 = 999.75. With one,
                                // Text1[44] goes to qstamt and invamt is 1000.00 − 100.00 =
                                // 900.00.
                                if (!bHasPstPaidActNum)
                                {
                                    invLineValues.Add(new RecordDataInfo("pstamt", Text1[44].Text));
                                    invLineValues.Add(new RecordDataInfo("invamt", (MBString.Str_Num_Val(Text1[40].Text) - MBString.Str_Num_Val(Text1[43].Text) + MBString.Str_Num_Val(Text1[44].Text)).ToString()));
                                }
                                else
                                {
                                    invLineValues.Add(new RecordDataInfo("qstamt", Text1[44].Text));
                                    invLineValues.Add(new RecordDataInfo("invamt", (MBString.Str_Num_Val(Text1[40].Text) - MBString.Str_Num_Val(Text1[43].Text)).ToString()));
                                }
                                invLineValues.Add(new RecordDataInfo("gstamt", Text1[41].Text));
                                invLineValues.Add(new RecordDataInfo("hstamt", Text1[47].Text));
                                invLineValues.Add(new RecordDataInfo("slstax", Text1[50].Text));
                                invLineValues.Add(new RecordDataInfo("postyr", Yer_Nbr.ToString()));
                                invLineValues.Add(new RecordDataInfo("taxcde", TxcCde.ToString()));

                                string _idLinking;
                                // Post the Invoice Header line
                                PgmPrm = MiddleMan.AddNewParentRecord(Trx, "acpinv", invLineValues, out _idLinking);

                                // Now prepare to post the detail lines for table apivln

                                StrInVln = PgmPrm.ToString();
                                // AddNewParentRecord returns the new acpinv record number into
                                // PgmPrm and its link id into _idLinking. Both are passed to
                                // SaveNewGrid as the extra values _idref and recnum, and StrInVln
                                // keeps the same number for the taxcde update.
                                Dictionary<string, string> extraValues = new Dictionary<string, string>();
                                extraValues.Add("_idref", _idLinking);
                                extraValues.Add("recnum", PgmPrm.ToString());

                                // DsdpHelp now holds the comma-separated column list passed with
                                // Grid1 to SaveNewGrid for apivln. The value Lgr_Mak_Grd returned
                                // was already consumed by Dbs_Lgr_Grd.
                                DsdpHelp = "apivln.prtnum,apivln.prtdsc,apivln.alpnum,apivln.untdsc,apivln.linqty,apivln.linprc,apivln.extttl,rcapln.hldamt,apivln.invamt,apivln.gstamt,apivln.pstamt,apivln.hstamt,apivln.actnum,apivln.subact,apivln.usrdf1,apivln._idnum";
                                DBFunctions.SaveNewGrid(Trx, "apivln", Grid1, DsdpHelp, extraValues);

                                // Upd_Vnd_Act receives Text1[5] as a number, Text1[25] as a number
                                // and the posting year.
                                ZalriRix.BusinessLogic.GL.Upd_Vnd_Act(Trx, MBString.Str_Num_Val(Text1[5].Text), MBString.Str_Num_Val(Text1[25].Text), Yer_Nbr);

                                string selectStatement = "Select recnum from apivln Where recnum = " + StrInVln;
                                // Sets taxcde to TxcCde on the apivln rows whose recnum equals the
                                // new header number, which is the recnum just given to
                                // SaveNewGrid.
                                MiddleMan.Dbs_Upd_Qry(Trx, selectStatement, "taxcde", TxcCde.ToString());

                                string Dte_Lgr = MBDate.Dte_New_Trm(Text1[2].Text, Text1[10].Text);
                                // The rccpay row keyed by recnum = Vnd_Num gets nxtdte, computed
                                // by Dte_New_Trm from Text1[2] and Text1[10].
                                MiddleMan.IsUpdatedField(Trx, "rccpay", "nxtdte", Dte_Lgr, Vnd_Num.ToString(), "recnum", false);

                                //TO CHANGE THE EXISTING 4-CHARACTER INVOICE NUMBER TO NEXT SEQUENTIAL NUMBER
                                iInvNum = (int)(MBString.Str_Num_Val(Text1[1].Text.Substring(Text1[1].Text.Length - Math.Min(Text1[1].Text.Length, 4))) + 1);
                                // iInvNum is the number in the last four characters of Text1[1]
                                // plus one, padded here back to four digits. E.g. "ABCDEF0042"
                                // gives "0042", then 43, then "0043". The first six characters
                                // "ABCDEF" are joined to it below, giving "ABCDEF0043". A result
                                // of 10000 or more is neither padded nor cut.
                                LstInvNum = iInvNum.ToString();

                                while (LstInvNum.Length < 4)
                                {
                                    LstInvNum = "0" + LstInvNum;
                                }



                                Text1[1].Text = Text1[1].Text.Substring(0, Math.Min(Text1[1].Text.Length, 6)) + LstInvNum;
                                string colvalue = Text1[1].Text + "\t" + Text1[25].Text + "\t" + Text1[32].Text;
                                // The field list and colvalue are tab-separated in the same order.
                                // This writes the new Text1[1], Text1[25] and Text1[32] to invnum,
                                // invttl and invnet on the rccpay row keyed by Vnd_Num.
                                MiddleMan.IsUpdatedField(Trx, "rccpay", "invnum\tinvttl\tinvnet", colvalue, Vnd_Num.ToString(), "recnum", false);

                                // The result only feeds the alert below; a mismatch does not stop
                                // the post.
                                bool postingDateMisMatch = DateFunctions.AlertPostDateMismatch(Trx, AccMth, Yer_Nbr, Text1[2].Text);

                                Dictionary<int, string> overBudgetList = new Dictionary<int, string>();
                                Dictionary<int, string> noBudgetList = new Dictionary<int, string>();

                                // The budget lists are filled only when
                                // JobCostVerificationSubscribersExist reports subscribers.
                                // Otherwise both stay empty, and only a date mismatch can raise an
                                // alert.
                                if (ProgramAlertManager.JobCostVerificationSubscribersExist(Trx))
                                {
                                    RcApJb.JobCostBudgetVerification(Trx, LgrRcd, ref overBudgetList, ref noBudgetList);
                                }

                                if (postingDateMisMatch || overBudgetList.Count > 0 || noBudgetList.Count > 0)
                                {
                                    // The alert points to the new acpinv record through PgmPrm and
                                    // DrillTable, with source 12 as in the ledger string.
                                    ProgramAlertManager.ProgramAlert alert = ProgramAlertManager.InitializeAlert();
                                    alert.RecordNumber = PgmPrm;
                                    alert.DrillTable = "acpinv";
                                    alert.TransactionSource = 12;
                                    alert.TransactionEnteredBy = GlobalConstants.CurUsr;
                                    alert.PostDateMismatch = postingDateMisMatch;
                                    alert.JobCostOverBudget = overBudgetList.Count > 0;
                                    alert.JobCostNoBudget = noBudgetList.Count > 0;
                                    alert.JobCostNoBudgetList = noBudgetList;
                                    alert.JobCostOverBudgetList = overBudgetList;
                                    alert.PostingYear = Yer_Nbr;
                                    alert.Period = AccMth;
                                    alert.TransactionDate = Text1[2].Text;

                                    ProgramAlertManager.SendProgamAlerts(Trx, alert);
                                }

                                Cursor.Current = Cursors.Default;

                                Trx.Commit();

                                // Messages collected on Trx during the post are shown after Commit
                                // in one scrollable box. The box's button result is not used.
                                if (Trx.HasMessages())
                                {
                                    using (ScrollableMessage scrollableMessage = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                    {
                                        scrollableMessage.Show(Trx.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.DefaultButton1);
                                    }
                                }

                                fPosted = true;

                            }
                        }
                        catch (SQLException ex)
                        {
                            // On SQLException the error is logged and shown, and rtn_Val becomes
                            // 2. fPosted stays false, so Mnu_New_Click is not called.
                            Sage.Diagnostics.Log.Exception(ex, "", "");
                            Cursor.Current = Cursors.Default;
                            MessageStrings.ShowSQLErrorMessage(ex.Message);

                            rtn_Val = 2;
                        }

                        // After a successful post, Changes is zeroed before Mnu_New_Click resets
                        // the form. FormClosing reads the same counter. The -1 result marks the
                        // invoice as posted.
                        if (fPosted)
                        {
                            Changes = 0;

                            Mnu_New_Click(Mnu_New, new System.EventArgs());

                            rtn_Val = -1;
                        }
                    }
                }
                // Reached with 0 when Text1[0] is not positive, 2 after an SQLException, or -1
                // after a post.
                return rtn_Val;
            }
        }

        /// <summary>
        /// Overload that passes an empty list. Tax columns are then summed as they stand, and tax
        /// rates are not reloaded.
        /// </summary>
        private void Ttl_Clc(Connection connection)
        {
            Ttl_Clc(connection, new List<int>());
        }

        /// <summary>
        /// Recomputes each grid row's amount into column 7, then the form totals. Columns 5 and 6
        /// multiply into 7, column 8 is subtracted to give 9, and columns 10, 11 and 12 hold three
        /// tax amounts. Standard only totals column 7, while Premium also fills columns 9 to 12 and
        /// the tax boxes. Rows in recalcRows get their tax recomputed; other rows keep the tax
        /// already in the grid.
        /// </summary>
        private void Ttl_Clc(Connection connection, List<int> recalcRows)
        {
            decimal Tmp_Tot = 0;
            Decimal newValue = 0;
            Decimal Grd_Cst = 0;
            decimal Ttl_For = 0;
            decimal Ttl_Orc = 0;
            decimal Ttl_Gst = 0;
            decimal Ttl_Pst = 0;
            decimal Ttl_Hst = 0;

            // Rates are reloaded only for Premium with rows to recalc and a positive Text1[0].
            // Otherwise gstRate, pstRate, hstRate and isPstCompounded keep their current values.
            if ((GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Premium) && recalcRows.Count > 0 && MBString.Str_Num_Val(this.Text1[0].Text) > 0)
            {
                GetTaxRatesForExistingModifiedRecord(connection);
            }

            // Rows run from 1 to Fnd_Lst(Grid1) inclusive, so row 0 is never read.
            for (int cntRow = 1; cntRow <= ZalriRix.MasterBuilder.UIManagement.GridManager.Fnd_Lst(Grid1); cntRow++)
            {
                // E.g. 3 in column 5 and 12.50 in column 6 give 37.50. Grd_Cst is rounded to two
                // places, so the 0.004 test blanks column 7 and skips Tmp_Tot only when the amount
                // is zero.
                Grd_Cst = MBNumber.Rnd_Num(MBString.Str_Num_Val(Grid1.get_TextMatrix(cntRow, 5)) * MBString.Str_Num_Val(this.Grid1.get_TextMatrix(cntRow, 6)), 2);
                if (Math.Abs(Grd_Cst) > 0.004m)
                {
                    Grid1.set_TextMatrix(cntRow, 7, MBString.Str_Fmt_Cur(Grd_Cst));
                    Tmp_Tot = Tmp_Tot + Grd_Cst;
                }
                else
                {
                    Grid1.set_TextMatrix(cntRow, 7, "");
                }

                if (GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Premium)
                {
                    decimal Gnn_Grd = 0;
                    decimal Pln_Grd = 0;
                    decimal Gst_Tmp = 0;
                    decimal Hst_Tmp = 0;

                    Gnn_Grd = MBString.Str_Num_Val(Grid1.get_TextMatrix(cntRow, 8));
                    // netVal is the row amount less column 8, e.g. 37.50 − 7.50 = 30.00 in column
                    // 9. A zero result leaves column 9 blank.
                    decimal netVal = Grd_Cst - Gnn_Grd;
                    if (netVal != 0.00m)
                        Grid1.set_TextMatrix(cntRow, 9, MBString.Str_Fmt_Cur(netVal));
                    else
                        Grid1.set_TextMatrix(cntRow, 9, string.Empty);

                    if (recalcRows.Contains(cntRow))
                    {
                        // Each tax rounds to cents away from zero. With netVal 100.00 and gstRate
                        // 5, column 10 gets 5.00. When isPstCompounded is set, column 11 is taxed
                        // on 105.00: at pstRate 9.975 that is 10.47375, stored as 10.47. When it
                        // is not set, 9.975 rounds up to 9.98. Column 12 applies hstRate to netVal
                        // alone.
                        decimal taxVal = Math.Round((netVal) * gstRate / 100m, 2, MidpointRounding.AwayFromZero);

                        if (taxVal != 0)
                            Grid1.set_TextMatrix(cntRow, 10, MBString.Str_Fmt_Cur(taxVal));
                        else
                            Grid1.set_TextMatrix(cntRow, 10, string.Empty);

                        decimal basePstValue = 0;
                        if (isPstCompounded)
                            basePstValue = netVal + taxVal;
                        else
                            basePstValue = netVal;
                        decimal taxVal1 = Math.Round((basePstValue) * pstRate / 100m, 2, MidpointRounding.AwayFromZero);

                        if (taxVal1 != 0)
                            Grid1.set_TextMatrix(cntRow, 11, MBString.Str_Fmt_Cur(taxVal1));
                        else
                            Grid1.set_TextMatrix(cntRow, 11, string.Empty);

                        decimal taxVal2 = Math.Round((netVal) * hstRate / 100m, 2, MidpointRounding.AwayFromZero);

                        if (taxVal2 != 0)
                            Grid1.set_TextMatrix(cntRow, 12, MBString.Str_Fmt_Cur(taxVal2));
                        else
                            Grid1.set_TextMatrix(cntRow, 12, string.Empty);
                    }

                    // Columns 10, 11 and 12 are read back from the grid, so rows outside
                    // recalcRows still add their stored tax. They feed Ttl_Gst, Ttl_Pst and
                    // Ttl_Hst in that order.
                    Pln_Grd = MBString.Str_Num_Val(Grid1.get_TextMatrix(cntRow, 10));
                    Gst_Tmp = MBString.Str_Num_Val(Grid1.get_TextMatrix(cntRow, 11));
                    Hst_Tmp = MBString.Str_Num_Val(Grid1.get_TextMatrix(cntRow, 12));

                    Ttl_For = Ttl_For + Grd_Cst;
                    Ttl_Orc = Ttl_Orc + Gnn_Grd;
                    Ttl_Gst = Ttl_Gst + Pln_Grd;
                    Ttl_Pst = Ttl_Pst + Gst_Tmp;
                    Ttl_Hst = Ttl_Hst + Hst_Tmp;
                }
            }

            // Text1[25] and Text1[51] get the sum of column 7, and Text1[32] is that sum less
            // Text1[20], e.g. 1000.00 − 100.00 = 900.00. Columns 9 to 12 and the tax boxes are
            // left untouched.
            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Standard)
            {
                Text1[25].Text = MBString.Str_Fmt_Cur(Tmp_Tot);
                Text1[51].Text = Text1[25].Text;
                newValue = MBString.Str_Num_Val(Text1[25].Text) - MBString.Str_Num_Val(Text1[20].Text);
                Text1[32].Text = MBString.Str_Fmt_Cur(newValue);
            }
            else if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Premium)
            {
                // Ttl_Net is the column 7 total less the column 8 total plus the three tax totals,
                // e.g. 1000.00 − 100.00 + 45.00 + 89.78 + 0 = 1034.78. It fills Text1[25],
                // Text1[32] and Text1[51] alike, so Text1[20] is not subtracted in this edition.
                decimal Ttl_Net = Ttl_For - Ttl_Orc;

                Ttl_Net = Ttl_Net + Ttl_Gst + Ttl_Pst + Ttl_Hst;

                // The tax code lookup uses the passed connection. With a code of zero or less it
                // is skipped, and hasQstActNum stays false.
                int taxCode = (int)MBString.Str_Num_Val(Text1[52].Text);
                bool hasQstActNum = false;
                if (taxCode > 0)
                    hasQstActNum = ZalriRix.BusinessLogic.CanadaSalesTax.CanadaTaxCodeHasQSTPaidAccount(connection, taxCode);

                Text1[40].Text = MBString.Str_Fmt_Cur(Ttl_For);
                // Zero totals leave their boxes empty rather than showing a formatted zero.
                // Text1[40], Text1[50] and the Ttl_Net boxes are always formatted.
                if (Ttl_Orc != 0)
                    Text1[43].Text = MBString.Str_Fmt_Cur(Ttl_Orc);
                else
                    Text1[43].Text = string.Empty;
                if (Ttl_Gst != 0)
                    Text1[41].Text = MBString.Str_Fmt_Cur(Ttl_Gst);
                else
                    Text1[41].Text = string.Empty;
                if (Ttl_Pst != 0)
                    Text1[44].Text = MBString.Str_Fmt_Cur(Ttl_Pst);
                else
                    Text1[44].Text = string.Empty;
                if (Ttl_Hst != 0)
                    Text1[47].Text = MBString.Str_Fmt_Cur(Ttl_Hst);
                else
                    Text1[47].Text = string.Empty;
                // Text1[50] adds the column 11 total to Ttl_Gst + Ttl_Hst only when the tax code
                // has a QST-paid account. This matches Save4_6pst, which then stores Text1[44] as
                // qstamt and leaves it out of invamt.
                if (!hasQstActNum)
                    Text1[50].Text = MBString.Str_Fmt_Cur(Ttl_Gst + Ttl_Hst);
                else
                    Text1[50].Text = MBString.Str_Fmt_Cur(Ttl_Gst + Ttl_Hst + Ttl_Pst);
                Text1[51].Text = MBString.Str_Fmt_Cur(Ttl_Net);
                Text1[25].Text = MBString.Str_Fmt_Cur(Ttl_Net);
                Text1[32].Text = MBString.Str_Fmt_Cur(Ttl_Net);
            }
        }

        /// <summary>
        /// Prompts only when Windows shuts down, the user closes the form, or Task Manager closes
        /// it. Other close reasons pass through with Cancel as the event delivered it.
        /// </summary>
        private void Frm4_6_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
        {
            var Cancel = eventArgs.Cancel;
            var UnloadMode = eventArgs.CloseReason;
            if (UnloadMode == System.Windows.Forms.CloseReason.WindowsShutDown || UnloadMode == System.Windows.Forms.CloseReason.UserClosing || UnloadMode == System.Windows.Forms.CloseReason.TaskManagerClosing)
            {
                // Frm_Ext_Msg gets the Changes count, and its result is compared with DialogResult
                // values. Cancel keeps the form open, Yes saves first, and any other result lets
                // the close proceed.
                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case (int)System.Windows.Forms.DialogResult.Cancel:
                        Cancel = true;
                        break;
                    case (int)System.Windows.Forms.DialogResult.Yes:
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        // If Changes is still nonzero after the save attempt, the close is
                        // cancelled and the form stays open.
                        if (Changes != 0)
                        {
                            Cancel = true;
                        }
                        break;
                    default:
                        break;
                }
            }
            // Cancel is a local copy, so it must be written back to eventArgs for either choice to
            // take effect.
            eventArgs.Cancel = Cancel;
        }

        private void Frm4_6_Resize(System.Object eventSender, System.EventArgs eventArgs)
        {
            // Resize events raised while components are still being initialised return here,
            // before Grid1 or the title helper are touched.
            if (isInitializingComponent)
            {
                return;
            }
            Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);

            // Redraw is off while Grd_Scrl adjusts Grid1 with Btn_Gtx[1] and Text2, then turned
            // back on. CompressTheForm runs last.
            Grid1.Redraw = false;
            ZalriRix.MasterBuilder.UIManagement.GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            Grid1.Redraw = true;

            CompressTheForm();
        }
    }
}
