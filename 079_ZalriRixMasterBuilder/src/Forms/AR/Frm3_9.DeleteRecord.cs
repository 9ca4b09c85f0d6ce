/*
 * Handles grid navigation and menu commands for a form whose records live in the untbll table, and
 * voids a record together with its linked acrinv invoice and ledger transaction. Mnu_Delete_Click
 * reads the record status from Text1[35] and picks a path. Statuses 1 and 2 are marked void
 * directly, while 3 and 4 first pass Vfy_VoidCurr, which loads the invoice by ledger record and
 * returns its recnum, period and year. Status 4 also voids later records of the same job and phase
 * before the current one is voided. Each command opens its own connection and runs every database
 * change in a transaction, and Grid1_RowColChange publishes job context through GlobalConstants
 * and fills tax defaults by product edition.
 */
#pragma warning disable 109
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using Sage.Diagnostics;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    using GL = ZalriRix.BusinessLogic.GL;
    internal partial class Frm3_9 : VbxForm
    {
        /// <summary>
        /// Table name passed to Dbs_Rcd_Cnt by the count command and handed to the find dialog
        /// through GlobalConstants.DlgTxt.
        /// </summary>
        private string ThsFle = string.Empty;
        /// <summary>
        /// Tracks user-defined field edits; its Changes flag is cleared together with the form's
        /// Changes after a successful void, before the form is reset.
        /// </summary>
        private UDFManager _udfMan = new UDFManager();
        public Button[] Btn_Gtx = new Button[2];
        public Button[] Btn_View = new Button[6];
        /// <summary>
        /// Field boxes indexed by position: 0 is used as the untbll recnum, 6 as jobnum, 12 as
        /// phsnum, 38 as the ledger record (lgrrec), 35 as the record status and 4 as the value
        /// tested before a status 1 or 2 void.
        /// </summary>
        public VbxTextBox[] Text1 = new VbxTextBox[69];
        public static Frm3_9 DefInstance
        {
            get
            {
                // A new default instance is created the first time it is requested, and again
                // after the earlier one was disposed.
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    // The initializing flag is raised only for the duration of the constructor
                    // call, and the new form is then marked as holding the shared instance.
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm3_9();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                // The setter replaces the shared reference without disposing the form it held
                // before.
                m_vb6FormDefInstance = value;
            }
        }
        /// <summary>
        /// Grd_Chg runs on every cell move, but everything after it runs only while Grid1.Redraw is
        /// true, so nothing else changes while redrawing is turned off.
        /// </summary>
        private void Grid1_RowColChange(System.Object eventSender, EventArgs eventArgs)
        {
            int jB = 0;
            GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, Text1[0].Enabled);
            string tmp = String.Empty;
            if (Grid1.Redraw)
            {
                // Shows the sum of the selected cells in the second status bar panel.
                StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells();
                jB = Grid1.Row;
                // Outside column 1 the job number is published but the window filter is cleared;
                // an empty job box clears all three globals.
                if ((Grid1.Col != 1) && (Text1[6].Text != ""))
                {
                    GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[6].Text).ToString();
                    GlobalConstants.WndSql = "";
                    GlobalConstants.WndSrc = 0;
                }
                else
                {
                    GlobalConstants.JobAct = "";
                    GlobalConstants.WndSql = "";
                    GlobalConstants.WndSrc = 0;
                }
                switch (Grid1.Col)
                {
                    // US edition only: an empty column 23 gets the default Yes when Text1[14]
                    // holds a value.
                    case 23:
                        if ((GateKeeper.GetProductEdition() == ProductEdition.UnitedStates) && (Grid1.TextMatrix(Grid1.Row, 23) == "") && (Text1[14].Text != ""))
                        {
                            GridManager.Grd_Dft(2, Text2, Grid1, "Yes");
                        }
                        break;
                    case 5:
                        // When column 12 of the current row is filled, Grd_Prop_Reset is called
                        // while column 5 is entered.
                        if (Grid1.TextMatrix(Grid1.Row, 12) != "")
                        {
                            GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                        }
                        break;
                    case 1:
                        // Column 1 also sets a recnum filter from the job box; for example, job
                        // text 1042 gives JobAct "1042", WndSql "recnum = 1042" and WndSrc 1.
                        if (Text1[6].Text != "")
                        {
                            GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[6].Text).ToString();
                            GlobalConstants.WndSql = "recnum = " + MBString.Str_Num_Val(Text1[6].Text).ToString();
                            GlobalConstants.WndSrc = 1;
                        }
                        else
                        {
                            GlobalConstants.JobAct = "";
                            GlobalConstants.WndSql = "";
                            GlobalConstants.WndSrc = 0;
                        }
                        break;
                    case 24:
                        // Canada edition only: an empty column 24 defaults to Yes when gstRate is
                        // above zero and to No otherwise, so a rate of 5 gives Yes and 0 gives No.
                        // Columns 26 and 28 do the same with pstRate and hstRate.
                        if (GateKeeper.GetProductEdition() == ProductEdition.Canada && Grid1.TextMatrix(Grid1.Row, 24).Length == 0)
                        {
                            if (gstRate > 0)
                            {
                                tmp = "Yes";
                            }
                            else
                            {
                                tmp = "No";
                            }
                            GridManager.Grd_Dft(2, Text2, Grid1, tmp);
                        }
                        break;
                    case 26:
                        if (GateKeeper.GetProductEdition() == ProductEdition.Canada && Grid1.TextMatrix(Grid1.Row, 26).Length == 0)
                        {
                            if (pstRate > 0)
                            {
                                tmp = "Yes";
                            }
                            else
                            {
                                tmp = "No";
                            }
                            GridManager.Grd_Dft(2, Text2, Grid1, tmp);
                        }
                        break;
                    case 28:
                        if (GateKeeper.GetProductEdition() == ProductEdition.Canada && Grid1.TextMatrix(Grid1.Row, 28).Length == 0)
                        {
                            if (hstRate > 0)
                            {
                                tmp = "Yes";
                            }
                            else
                            {
                                tmp = "No";
                            }
                            GridManager.Grd_Dft(2, Text2, Grid1, tmp);
                        }
                        break;
                    case 25:
                        break;

                }

                // Overridden amounts get a status bar note, and the hint about Delete is added
                // only when Grd_Edt(Grid1, false) returns true.
                if (IsGridColumnOverridden(Grid1.Col, Grid1.Row))
                {
                    string reset = GridManager.Grd_Edt(Grid1, false) ? "; press Delete to remove the override and resume having the amount calculated" : String.Empty;
                    StatusBar1.Items[0].Text = "Overridden " + Grid1.TextMatrix(0, Grid1.Col) + " amount displayed in red" + reset;
                }
            }
        }
        private void Grid1_Scroll(Object eventSender, ScrollEventArgs eventArgs)
        {
            // Passes each scroll to GridManager together with the second Gtx button and Text2.
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }
        public void Mnu_Calculate_Click(System.Object eventSender, EventArgs eventArgs)
        {
            // The connection is opened for this one calculation and disposed when Clc_Lin returns.
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                Clc_Lin(conn);
            }
        }
    	public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
	    {
            using (ZalriRix.HelpViewer.HelpManager helpManager = new ZalriRix.HelpViewer.HelpManager(ZalriRix.HelpViewer.HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }
    	}
        public void Mnu_Count_Click(System.Object eventSender, EventArgs eventArgs)
        {
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int recordCount;
                // Counts the rows of the ThsFle table and reports the number in a message box.
                recordCount = DBFunctions.Dbs_Rcd_Cnt(conn, ThsFle);
                MBMessageBox.mbMsgBox(recordCount.ToString() + " records found.");
            }
        }
        public void Mnu_Delete_Click(System.Object eventSender, EventArgs eventArgs)
        {
            using (Connection conn = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int Prj_Rcn = 0;
                int Prd_Nbr = 0;
                int Sub_Prd = 0;
                int Sub_Yr = 0;
                decimal discountAmount = 0;

                decimal amount = 0;

                decimal InvRcd;
                InvRcd = default(decimal);
                decimal LgrRcd;
                LgrRcd = default(decimal);
                decimal TstAmt;
                TstAmt = default(decimal);
                string scratchTableData = String.Empty;
                string TmpSql = String.Empty;
                string Det_Arr = String.Empty;
                decimal lineRecordNumber;
                lineRecordNumber = default(decimal);
                string Msg = String.Empty;
                int Sel = 0;
                // Expired subscriptions, and users who are neither supervisors nor allowed by
                // FrmVoid, are turned away before the record status is read.
                if (GlobalConstants.IsExpiredSubscription)
                {
                    int _tempmsgno;
                    _tempmsgno = 0;
                    MessageStrings.Std_Msg(35, ref _tempmsgno, "");
                    return;
                }
                if (!Security.IsCurrentUserSupervisor && FrmVoid == 0)
                {
                    MBMessageBox.mbMsgBox("You have not been granted rights to void records in this company!");
                    return;
                }
                // Text1[35] holds the record status. Statuses 1 and 2 are voided in place, 3 and 4
                // leave the switch and reach the shared ledger void below, 5 is already void, and
                // any other value does nothing.
                Sel = (int)MBString.Str_Num_Val(Text1[35].Text);
                switch (Sel)
                {
                    case 1:
                    case 2:
                        // Statuses 1 and 2 are voided only when Text1[4] reads 1 and no unsaved
                        // edits exist; otherwise a message is shown and nothing is written.
                        if (MBString.Str_Num_Val(Text1[4].Text) == 1)
                        {
                            if (IsRecordChanged() != 0)
                            {
                                int _tempmsgno;
                                _tempmsgno = 0;
                                MessageStrings.Std_Msg(29, ref _tempmsgno, "");
                                return;
                            }
                            Msg = " Warning: This record will be voided." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?";
                            if (MBMessageBox.mbMsgBox(Msg, 36, "") == MBMessageBox.mbYes /*Yes*/ )
                            {
                                try
                                {
                                    using (Transaction transaction = conn.BeginTransaction())
                                    {
                                        // Sets status 5 and clears hotlst on the untbll row whose
                                        // recnum is in Text1[0]; field names and values are
                                        // tab-separated and paired in the same order.
                                        MiddleMan.IsUpdatedField(transaction, "untbll", "status\thotlst", "5\t0", Text1[0].Text.Trim(), "recnum");
                                        transaction.Commit();
                                    }
                                }
                                catch (SQLException Exception)
                                {
                                    Log.Exception(Exception);
                                    MessageStrings.ShowSQLErrorMessage(Exception.Message);
                                    return;
                                }
                                // Both change flags are cleared before Mnu_New_Click resets the
                                // form to a new record.
                                Changes = 0;
                                _udfMan.Changes = false;
                                Mnu_New_Click(Mnu_New, eventArgs);
                            }
                            return;
                        }
                        MBMessageBox.mbMsgBox("Unable to void. Application has not been posted.");
                        return;
                    case 3:
                        // Vfy_VoidCurr fills InvRcd, Prd_Nbr and Prj_Rcn, which the shared ledger
                        // void after the switch needs. A false result means a message was already
                        // shown or the user declined.
                        if (!Vfy_VoidCurr(conn, ref InvRcd, ref Prd_Nbr, ref Prj_Rcn))
                        {
                            return;
                        }
                        break;
                    case 4:
                        if (!Vfy_VoidCurr(conn, ref InvRcd, ref Prd_Nbr, ref Prj_Rcn))
                        {
                            return;
                        }
                        // The ledger record is read again here so that status 4 can stop before
                        // touching later records; zero ends the void with a message.
                        LgrRcd = MBString.Str_Num_Val(Text1[38].Text);
                        if (LgrRcd == 0)
                        {
                            MBMessageBox.mbMsgBox("Unable to void invoice. Ledger transaction not found.\n\nSolution: Create a reversing entry to void this application.");
                            return;
                        }
                        Msg = " Warning: This record will be changed to Submitted and subsequent records for this job/phase will be voided." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?";
                        if (MBMessageBox.mbMsgBox(Msg, 36, "") == MBMessageBox.mbYes /*Yes*/ )
                        {
                            // Selects records of the same job and phase with a higher recnum. This
                            // first pass only checks them, so nothing is voided unless every
                            // checked invoice passes.
                            TmpSql = "Select recnum,lgrrec,status From untbll Where recnum > " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " and jobnum = " + MBString.Str_Num_Val(Text1[6].Text).ToString() + " and phsnum = " + MBString.Str_Num_Val(Text1[12].Text).ToString();
                            string[] Liste = new string[4];


                            RowData data = conn.ReadData(TmpSql);
                            List<string> scratchList = data.GetFieldData();
                            foreach (String str in scratchList)
                            {
                                // Liste[1] to Liste[3] hold recnum, lgrrec and status in select
                                // order, as the later updates use them.
                                Liste = str.ConvertToStringArray();
                                // Only later records with status 3 or 4 are checked against their
                                // invoice.
                                if (Liste[3].Trim() == "3" || Liste[3].Trim() == "4")
                                {
                                    // Reads the invoice linked by lgrrec. Each Str_Nxt_Str call
                                    // takes the next tab-separated value, so the reads follow the
                                    // column list: recnum into TstAmt, then discount, amount paid,
                                    // status into Sel, period and year. Sel is reused because the
                                    // switch has already chosen its case.
                                    scratchTableData = MiddleMan.GetField(conn, "acrinv", "recnum,dsctkn,amtpad,status,actper,postyr", Liste[2], "lgrrec");
                                    TstAmt = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref scratchTableData, "\t"));
                                    discountAmount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref scratchTableData, "\t"));
                                    amount = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref scratchTableData, "\t"));
                                    Sel = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref scratchTableData, "\t"));
                                    Sub_Prd = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref scratchTableData, "\t"));
                                    Sub_Yr = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref scratchTableData, "\t"));
                                    // A zero recnum means no invoice was found, and that row is
                                    // not checked.
                                    if (TstAmt > 0)
                                    {
                                        // Period 0 is refused with the prior-year message.
                                        if (Sub_Prd == 0)
                                        {
                                            MBMessageBox.mbMsgBox("Entries cannot be voided in prior year. Create a reversing entry to void this invoice/credit.", 64, "");
                                            return;
                                        }
                                        if (PeriodHelper.Is_Period_Locked(conn, Sub_Prd, Sub_Yr))
                                        {
                                            MBMessageBox.mbMsgBox("Unable to void application. A subsequent application is posted to period " + Sub_Prd.ToString() + ", which is a locked accounting period.", 64, "");
                                            return;
                                        }
                                        // Any discount taken or amount paid on a later invoice
                                        // blocks the whole void, as does an invoice status above
                                        // 3.
                                        if (Math.Abs(discountAmount) > 0 || Math.Abs(amount) > 0)
                                        {
                                            MBMessageBox.mbMsgBox("Unable to void partially paid invoices!", 64, "");
                                            return;
                                        }
                                        if (Sel > 3)
                                        {
                                            MBMessageBox.mbMsgBox("Can't void paid/void invoices!", 64, "");
                                            return;
                                        }
                                        if (!LedgerProcessor.Lgr_Valid_GL_Status_For_Void(conn, MBString.Str_Num_Val(Liste[2]), false))
                                        {
                                            return;
                                        }
                                        if (LedgerProcessor.HasDuplicateLedgerRef(conn, MBString.Str_Num_Val(Liste[2]), false))
                                        {
                                            return;
                                        }
                                    }
                                }
                            }
                            // Second pass, run only after all checks: the same query is read again
                            // and each row is voided in its own transaction, so rows finished
                            // before an SQL error stay voided when the method returns.
                            TmpSql = "Select recnum,lgrrec,status From untbll Where recnum > " + MBString.Str_Num_Val(Text1[0].Text).ToString() + " and jobnum = " + MBString.Str_Num_Val(Text1[6].Text).ToString() + " and phsnum = " + MBString.Str_Num_Val(Text1[12].Text).ToString();
                            Liste = new string[4];
                            {
                                RowData data1 = conn.ReadData(TmpSql);
                                {
                                    var withBlock = data1;
                                    List<string> scratchList2 = withBlock.GetFieldData();
                                    foreach (String str in scratchList2)
                                    {
                                        Liste = str.ConvertToStringArray();
                                        // Rows with a ledger record and a status below 5 void
                                        // their ledger entry and then set both invoice and row to
                                        // status 5; rows without a ledger record are only marked
                                        // void.
                                        if (Liste[2].Length > 0)
                                        {
                                            if (MBString.Str_Num_Val(Liste[3]) < 5)
                                            {
                                                // Period and year for the ledger void come from
                                                // lgrtrn, read in the order actprd, postyr.
                                                Det_Arr = MiddleMan.GetField(conn, "lgrtrn", "actprd,postyr", Liste[2], "lgrrec");
                                                int Prd_Nbr1 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Det_Arr, "\t"));
                                                int Prj_Rcn1 = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Det_Arr, "\t"));
                                                try
                                                {
                                                    using (Transaction transaction = conn.BeginTransaction())
                                                    {
                                                        // lineRecordNumber keeps its default of zero in this
                                                        // method. A zero result rolls back only this row,
                                                        // shows a warning, and the loop goes on to the next
                                                        // row.
                                                        if (GL.Lgr_Vod_Rcd(transaction, LedgerProps.LgrDed, lineRecordNumber, MBString.Str_Num_Val(Liste[2]), Prd_Nbr1, Prj_Rcn1, GateKeeper.GetProductEdition()) == 0)
                                                        {
                                                            transaction.Rollback();
                                                            MBMessageBox.mbMsgBox("Warning! Unable to void transaction!");
                                                        }
                                                        else
                                                        {
                                                            MiddleMan.IsUpdatedField(transaction, "acrinv", "status\thotlst", "5\t0", Liste[2].Trim(), "lgrrec");
                                                            MiddleMan.IsUpdatedField(transaction, "untbll", "status\thotlst", "5\t0", Liste[1].Trim(), "recnum");
                                                            transaction.Commit();
                                                        }
                                                    }
                                                }
                                                catch (SQLException Exception)
                                                {
                                                    Log.Exception(Exception);
                                                    Cursor.Current = Cursors.Default;
                                                    MessageStrings.ShowSQLErrorMessage(Exception.Message);
                                                    return;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            try
                                            {
                                                using (Transaction transaction = conn.BeginTransaction())
                                                {
                                                    MiddleMan.IsUpdatedField(transaction, "untbll", "status\thotlst", "5\t0", Liste[1].Trim(), "recnum");
                                                    transaction.Commit();
                                                }
                                            }
                                            catch (SQLException Exception)
                                            {
                                                Log.Exception(Exception);
                                                Cursor.Current = Cursors.Default;
                                                MessageStrings.ShowSQLErrorMessage(Exception.Message);
                                                return;
                                            }
                                        }
                                    }
                                    // Leaving the switch once the loop ends sends status 4 on to
                                    // the shared void of the current record; declining the prompt
                                    // returns instead.
                                    break;
                                }
                            }
                        }
                        return;
                    case 5:
                        MBMessageBox.mbMsgBox("Unable to void. This application is already voided.");
                        return;
                    default:
                        return;
                }
                // Shared tail for statuses 3 and 4: in one transaction it voids the ledger
                // transaction with the period and year from Vfy_VoidCurr, calls Lgr_Vod_Jbc, sets
                // the invoice to status 5, and returns this record to status 2 with lgrrec 0.
                LgrRcd = MBString.Str_Num_Val(Text1[38].Text);
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    using (Transaction transaction = conn.BeginTransaction())
                    {
                        // A zero result rolls back the whole transaction, so the invoice and
                        // record stay unchanged.
                        if (GL.Lgr_Vod_Rcd(transaction, LedgerProps.LgrDed, lineRecordNumber, LgrRcd, Prd_Nbr, Prj_Rcn, GateKeeper.GetProductEdition()) == 0)
                        {
                            Cursor.Current = Cursors.Default;
                            transaction.Rollback();
                            MBMessageBox.mbMsgBox("Warning! Unable to void transaction!");
                            return;
                        }
                        GL.Lgr_Vod_Jbc(transaction, 1, LgrRcd);
                        MiddleMan.IsUpdatedField(transaction, "acrinv", "status", (5).ToString(), InvRcd.ToString(), "recnum");
                        MiddleMan.IsUpdatedField(transaction, "untbll", "status\tlgrrec", (2).ToString() + "\t" + (0).ToString(), Text1[0].Text.Trim(), "recnum");
                        transaction.Commit();
                        // Change flags are cleared and the form is reset only after the commit
                        // succeeds.
                        Changes = 0;
                        _udfMan.Changes = false;
                        Cursor.Current = Cursors.Default;
                        Mnu_New_Click(Mnu_New, eventArgs);
                    }
                    return;
                }
                catch (SQLException Exception)
                {
                    Log.Exception(Exception);
                    MessageStrings.ShowSQLErrorMessage(Exception.Message);
                    return;
                }
            }
        }

        /// <summary>
        /// Checks that the current record's invoice can be voided and returns its recnum, period
        /// and year through the ref parameters. Values come from acrinv by the ledger record in
        /// Text1[38], read in column order: recnum, discount taken, amount paid, status, period,
        /// year. When no invoice is found (recnum 0), the checks and the confirmation are skipped
        /// and true is returned.
        /// </summary>
        private bool Vfy_VoidCurr(Connection connection, ref decimal InvRcd, ref int Pst, ref int currentPostingYear)
        {
            int rmdrFlg = 0;
            decimal Inv_Tst = 0;
            decimal Inv_Dsc = 0;
            string Det_Arr = String.Empty;
            decimal LgrRcd = 0;
            LgrRcd = MBString.Str_Num_Val(Text1[38].Text);
            // A zero ledger record or a duplicate ledger reference stops the void before the
            // invoice is read.
            if (LgrRcd == 0)
            {
                MBMessageBox.mbMsgBox("Unable to void invoice. Ledger transaction not found.\n\nSolution: Create a reversing entry to void this application.");
                return false;
            }
            if (LedgerProcessor.HasDuplicateLedgerRef(connection, LgrRcd, false))
            {
                return false;
            }
            Det_Arr = MiddleMan.GetField(connection, "acrinv", "recnum,dsctkn,amtpad,status,actper,postyr", LgrRcd.ToString(), "lgrrec");
            InvRcd = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Det_Arr, "\t"));
            Inv_Dsc = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Det_Arr, "\t"));
            Inv_Tst = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Det_Arr, "\t"));
            rmdrFlg = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Det_Arr, "\t"));
            Pst = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Det_Arr, "\t"));
            currentPostingYear = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Det_Arr, "\t"));
            if (InvRcd > 0)
            {
                // Each test below applies only when an invoice exists. For example, period 0, a
                // locked period, a discount of 12.50 or an invoice status of 4 each return false.
                if (Pst == 0)
                {
                    MBMessageBox.mbMsgBox("Entries cannot be voided in prior year. Create a reversing entry to void this application.", 64, "");
                    return false;
                }
                if (PeriodHelper.Is_Period_Locked(connection, Pst, currentPostingYear))
                {
                    MBMessageBox.mbMsgBox("Unable to void current application. Invoice is posted to a locked accounting period.", 64, "");
                    return false;
                }
                if (Math.Abs(Inv_Dsc) > 0 || Math.Abs(Inv_Tst) > 0)
                {
                    MBMessageBox.mbMsgBox("Unable to void partially paid invoices!", 64, "");
                    return false;
                }
                if (rmdrFlg > 3)
                {
                    MBMessageBox.mbMsgBox("Can't void paid/void invoices!", 64, "");
                    return false;
                }
                // The GL status check and Vfy_Cst_Vod must both pass; any nonzero Vfy_Cst_Vod
                // result stops the void.
                if (!LedgerProcessor.Lgr_Valid_GL_Status_For_Void(connection, LgrRcd, true))
                {
                    return false;
                }
                if (GL.Vfy_Cst_Vod(connection, LgrRcd) != 0)
                {
                    return false;
                }
                // The user confirms only after every check has passed, and No returns false.
                if (MBMessageBox.mbMsgBox("You are about to void this record.\n\nDo you want to continue?", 36) == MBMessageBox.mbNo)
                {
                    return false;
                }
            }
            return true;
        }

        public void Mnu_Exit_Click(System.Object eventSender, EventArgs eventArgs)
        {
            // Frm_Ext_Msg receives the change state. Result 2 cancels the exit, 6 saves first and
            // keeps the form open if the record is still changed, and any other result closes
            // without saving.
            switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
            {
                case 2:
                    return;
                case 6: //yes
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (IsRecordChanged() != 0)
                    {
                        return;
                    }

                    break;
            }
            Close();
        }
        public void Mnu_Find_Click(System.Object eventSender, EventArgs eventArgs)
        {
            // Find flags are set only around the query form: FndQry is put back to 0 after
            // Frm_Shw_Frm returns, while DlgTxt and QGrdDrill keep their values.
            GlobalConstants.FndQry = -1;
            GlobalConstants.DlgTxt = ThsFle;
            GlobalConstants.QGrdDrill = 1;
            FormManager.Frm_Shw_Frm(Common.Queries.DefInstance, 1);
            GlobalConstants.FndQry = 0;
        }
        public void mnu_Help_Click(Object eventSender, EventArgs eventArgs)
        {
        }
        public void Mnu_Invoice_Click(System.Object eventSender, EventArgs eventArgs)
        {
            // Runs the sixth view button's click handler.
            Btn_View_Click(Btn_View[5], eventArgs);
        }
        public void Mnu_New_Click(System.Object eventSender, EventArgs eventArgs)
        {
            // Focus moves to the New button before its command runs through Btn_Cmd_Click.
            FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }
    }
}
