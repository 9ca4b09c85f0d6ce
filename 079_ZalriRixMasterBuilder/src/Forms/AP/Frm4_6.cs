/*
 * Handles one vendor invoice record together with its line grid and two companion cost forms,
 * RcApJb for job costs and RcApEq for equipment costs. New_Rcd clears everything for a fresh
 * entry, Dsp_Rcd loads a stored record and its rows from rcapln, rcapjb and rcapeq, and Save4_6sav
 * checks the entry and writes it back. All three share the Changes counter: New_Rcd consults it
 * before discarding edits, the clear and display helpers receive it by reference, and a successful
 * save zeroes it before starting a new entry. Saving stops at the first failed check and otherwise
 * writes the header, all three grids and the attachments in one database transaction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sage.Diagnostics;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Common;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal partial class Frm4_6 : VbxForm
    {
        #region VBConversionsForceTransferToThisFrm
        private int LstFcs;
        /// <summary>
        /// Count of unsaved edits; New_Rcd asks about discarding when it is nonzero, and the form
        /// helpers update it by reference.
        /// </summary>
        private int Changes;
        /// <summary>
        /// Passed by reference to Dbs_Dsp_Rcd when a record is displayed.
        /// </summary>
        private decimal PrvRcd;
        /// <summary>
        /// Batch number written back into Text1[16] each time New_Rcd clears the form, so it
        /// survives the clear.
        /// </summary>
        private decimal BtcNum;
        /// <summary>
        /// Vendor discount rate; when above zero and no discount amount was entered, the save asks
        /// for confirmation.
        /// </summary>
        private decimal DscRte;
        private int DftStat;
        private int DftTyp;
        private decimal DftCde;
        /// <summary>
        /// Passed with the current user to MessageStrings.Sec_Msg; the save continues only when
        /// that call returns false.
        /// </summary>
        private int FrmSave;
        private int FrmPrd;
        private bool TextPop;
        private bool mblnHasFormDeleteRights = false;
        private bool focusOnImportantNotes = true;
        /// <summary>
        /// Tax rates and the compounding flag are reset to zero/false by New_Rcd, so no rates carry
        /// over into a new entry.
        /// </summary>
        private decimal gstRate;
        private decimal pstRate;
        private decimal hstRate;
        private bool isPstCompounded;
        private bool supressRecalcTaxMessage;
        /// <summary>
        /// Tax code of the displayed record, taken from Text1[52] and used to set the Quebec PST
        /// labels; it is 0 for a new record.
        /// </summary>
        private int defaultTaxCode;
        /// <summary>
        /// Reset to false both when a new record starts and when a stored record is displayed.
        /// </summary>
        private bool sortedEditableGridWithLineNum;
        /// <summary>
        /// When true, a displayed record's posting period is always the company default instead of
        /// one derived from its date.
        /// </summary>
        private bool postMultipleToCurrentPeriod;
        private bool isInitializingComponent;
        private bool isDisplayingRecord;
        #endregion

        #region Form Declarations
        /// <summary>
        /// Holds the form's default instance.
        /// </summary>
        private static Frm4_6 m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_New;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Recall;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Find;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Count;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Delete;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Copy;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Paste;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_ThisInv;
        public System.Windows.Forms.ToolStripMenuItem Mnu_OtherInv;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Post;
        public System.Windows.Forms.ToolStripMenuItem Mnu_JobCost;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Equipment;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Costs;
        public System.Windows.Forms.ToolStripMenuItem Mnu_ManfactDetails;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
        public System.Windows.Forms.MenuStrip MainMenu1;
        private System.Windows.Forms.Button _Btn_Gtx_1;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox Text2;
        public ZalriRix.MasterBuilder.UIManagement.MBGrid Grid1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox _Btn_Find_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _PayInvCmb_1;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _PayInvCmb_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_10;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_3;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_33;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_16;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_30;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_28;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_32;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_25;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_21;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_20;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_19;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_Total;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_6;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_5;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_18;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_17;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_12;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_11;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_7;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_8;
        private System.Windows.Forms.Button _Btn_Sht_0;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel StatuBar1;
        private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel Frame_Total_Canada;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_44;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_47;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_41;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_40;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_43;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_50;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_46;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_49;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_48;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_51;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_45;
        public ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_42;
        private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_52;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewRecordHistory;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewFieldHistory;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
        public AlertNotes ImportantNotes;
        #endregion

        /// <summary>
        /// Starts a blank entry: optionally saves or abandons pending edits, then clears this form,
        /// its attachments, the line grid and both cost forms and restores new-record defaults.
        /// </summary>
        private void New_Rcd(NorveTor.SQL.Connection connection)
        {
            // A result of 2 abandons the request and leaves the current entry untouched. A result
            // of 6 runs the save handler and goes on only if Changes dropped to 0, meaning the
            // save succeeded. Any other result discards the edits.
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, new EventArgs());
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }
            // Redraw is turned off while the grid is cleared and turned back on at the end.
            Grid1.Redraw = false;
            FormManager.Frm_Clr_Frm(this, ref Changes);
            _dropMan.ClearAll();
            ImportantNotes.Visible = false;
            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
            Grid1.Redraw = true;
            // The cost forms get their tags, contents and visibility reset, and
            // hasRetrievedDefaults is cleared so their defaults are fetched again for the next
            // entry.
            if (RcApJb != null)
            {
                RcApJb.Tag = "";
                FormManager.Frm_Clr_Frm(RcApJb, ref Changes);
                RcApJb.Visible = false;
                RcApJb.hasRetrievedDefaults = false;
            }
            if (RcApEq != null)
            {
                RcApEq.Tag = "";
                FormManager.Frm_Clr_Frm(RcApEq, ref Changes);
                RcApEq.Visible = false;
                RcApEq.hasRetrievedDefaults = false;
            }
            // If the date field still holds text after clearing, the period follows that date;
            // otherwise it falls back to the company default.
            if (Text1[2].Text.Length > 0) { SetPeriodFromDate(connection); }
            else { SetPeriodToCompanyDefault(connection); }
            // New-record mode: paste is allowed, while cut, delete and this-invoice actions stay
            // off until a stored record is shown.
            mbToolBar1.SetCommandButtonEnablement("btnCut", false);
            mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
            Mnu_Paste.Enabled = true;
            Mnu_Delete.Enabled = false;
            Mnu_ThisInv.Enabled = false;
            // Field histories start empty and history viewing is switched off, because a new
            // record has no history.
            headerHistories = new List<UIManagement.FieldChange>();
            Mnu_ViewFieldHistory.Checked = false;
            Mnu_ViewRecordHistory.Enabled = false;
            Mnu_ViewFieldHistory.Enabled = false;
            sortedEditableGridWithLineNum = false;

            IsShowingFieldHistory = false;

            // In the Canada edition the tax-code box gets its security colour, and the PST labels
            // are set for tax code 0.
            if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
            {
                Text1[52].BackColor = (Text1[52].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : BackColor;
                SetPSTLabelsForQuebec(connection, 0);
            }
            // Changes is zeroed only after all the clearing above, so anything those helpers
            // counted is discarded and the new entry starts clean.
            Changes = 0;
            VndCdeDft = "";
            VndTypDft = "";
            EntDta = "";
            // The batch number is put back after the clear, since Frm_Clr_Frm also cleared this
            // box.
            Text1[16].Text = BtcNum.ToString();
            gstRate = default(decimal);
            pstRate = default(decimal);
            hstRate = default(decimal);
            isPstCompounded = false;
            defaultTaxCode = 0;
        }
        /// <summary>
        /// Loads record RcdNum into the form. A result of -1 from Dbs_Dsp_Rcd means the header was
        /// found, and the grids, totals, menus and posting period are then filled. A result of 0
        /// only resets the histories and the period. Any other result starts a new entry.
        /// </summary>
        private void Dsp_Rcd(NorveTor.SQL.Connection connection, decimal RcdNum)
        {
            int idx = 0;
            string tmpSqlStmnt = string.Empty;
            int Rsp;
            string gridInitText = string.Empty;
            string gridInitHeaders = string.Empty;
            Rsp = DBFunctions.Dbs_Dsp_Rcd(connection, ref PrvRcd, ref LstRcd, ref Changes, -1, ThsFle, RcdNum, this, tmpSqlStmnt, ref idx);
            if (Rsp == -1)
            {
                _dropMan.ClearAll();
                // Attachments are cleared and re-pointed at the loaded record using the values in
                // Text1[5], Text1[0] and Text1[1].
                _dropMan.UpdateParentOwner(Text1[5].Text.Str_Num_Val(), Text1[0].Text.Str_Num_Val(), Text1[1].Text.Trim());

                // Line number is always the first column, followed by the columns listed in
                // Grid1.Tag. The Replace removes a doubled comma: a Tag of ",a,b" gives
                // "rcapln.linnum,a,b".
                gridInitHeaders = ("rcapln.linnum," + Grid1.Tag.ToString()).Replace(",,", ",");
                tmpSqlStmnt = "Select " + gridInitHeaders + " from rcapln where recnum = " + RcdNum.ToString() + " order by rcapln.linnum";
                bool selectAll = true;
                Rsp = DBFunctions.ReadGrid(connection, tmpSqlStmnt, gridInitHeaders, Grid1, Text2, selectAll);

                // Job-cost rows for the same record number go into RcApJb's grid, and its total
                // label sums grid column 8. That is one more than cstamt's position (7) in this
                // select list.
                gridInitHeaders = "rcapjb.recnum,rcapjb.wrkord,rcapjb.jobnum,rcapjb.dscrpt,rcapjb.phsnum,rcapjb.cstcde,rcapjb.csttyp,rcapjb.cstamt,rcapjb.ntetxt,rcapjb._idnum";
                tmpSqlStmnt = "Select " + gridInitHeaders + " from rcapjb where rcapjb.recnum = " + RcdNum.ToString();
                Rsp = DBFunctions.ReadGrid(connection, tmpSqlStmnt, gridInitHeaders, RcApJb.Grid1, RcApJb.Text2, selectAll);
                RcApJb.lbl_CostTotal.Text = GridManager.Grd_Ttl(RcApJb.Grid1, 8).Str_Fmt_Num(0);

                // Equipment-cost rows go into RcApEq's grid in the same way, and column 6 is
                // summed (cstamt is position 5 in the list).
                gridInitHeaders = "rcapeq.recnum,rcapeq.eqpnum,rcapeq.dscrpt,rcapeq.cstcde,rcapeq.csttyp,rcapeq.cstamt,rcapeq.ntetxt,rcapeq._idnum";
                tmpSqlStmnt = "Select " + gridInitHeaders + " from rcapeq where rcapeq.recnum = " + RcdNum.ToString();
                Rsp = DBFunctions.ReadGrid(connection, tmpSqlStmnt, gridInitHeaders, RcApEq.Grid1, RcApEq.Text2);
                RcApEq.lbl_TotalCost.Text = GridManager.Grd_Ttl(RcApEq.Grid1, 6).Str_Fmt_Num(0);
                // Displayed-record mode: cut, delete and this-invoice are enabled and paste is
                // disabled, which is the reverse of New_Rcd.
                mbToolBar1.SetCommandButtonEnablement("btnCut", true);
                mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
                Mnu_Paste.Enabled = false;
                Mnu_Delete.Enabled = true;
                Mnu_ThisInv.Enabled = true;

                // Default the tax code on display
                Text1[52].BackColor = (Text1[52].HasSecurity) ? GlobalConstants.BackColorForControlsWithSecurity : System.Drawing.SystemColors.Window;
                // The stored tax code is read before Ttl_Clc, so the totals and the Quebec labels
                // work from the record's own code.
                defaultTaxCode = (int)Text1[52].Text.Str_Num_Val();

                Ttl_Clc(connection);
                if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
                {
                    SetPSTLabelsForQuebec(connection, defaultTaxCode);
                }

                // The line grid's cell-entry handler is run once so that anything tied to the
                // current cell matches the loaded row.
                Grid1_EnterCell(Grid1, new EventArgs());
                if (IsShowingFieldHistory == true)
                {
                    SetFieldHistoryIndicators();
                }
                Mnu_ViewRecordHistory.Enabled = true;
                Mnu_ViewFieldHistory.Enabled = true;

                sortedEditableGridWithLineNum = false;

                DisplayImportantNote("");
                // The period is only reset here when the period-from-date setting is on. Multiple
                // posting to the current period forces the company default. Otherwise the record
                // date in Text1[2] is tried, and the default is used if no period can be set from
                // it.
                if (GlobalConstants.UsePeriodSetFromDate)
                {
                    if (postMultipleToCurrentPeriod)
                    {
                        SetPeriodToCompanyDefault(connection);
                    }
                    else
                    {
                        int month = -1;
                        int year = -1;
                        bool postOnly = true;
                        if (FormManager.CanSetPostingPeriodFromDate(connection, mbToolBar1,
                                Text1[2].Text, out month, out year, postOnly))
                        {
                            mbToolBar1.SetPostingPeriodOnButton(month, year);
                        }
                        else
                        {
                            SetPeriodToCompanyDefault(connection);
                        }
                    }
                }
            }
            else if (Rsp == 0)
            {
                // A result of 0 clears both history lists and hides the notes but leaves the
                // form's fields alone.
                headerHistories = new List<UIManagement.FieldChange>();
                gridHistories = new List<UIManagement.FieldChange>();
                ImportantNotes.Visible = false;
                SetPeriodToCompanyDefault(connection);
            }
            else
            {
                // Changes is zeroed first so New_Rcd clears without asking about unsaved edits.
                Changes = 0;
                New_Rcd(connection);
            }
            // Pending UI messages are processed before the line grid's edit position is set,
            // whatever branch ran above.
            System.Windows.Forms.Application.DoEvents();
            GridManager.Grt_Mve_Pos(Btn_Gtx[1], Grid1, Text2);
        }

        /// <summary>
        /// Checks and saves the form using its own connection. Each gate must pass in turn:
        /// security, field verification, the job security rule, grid validity, the amount sign and
        /// total rules, two confirmations, the ledger distribution and the job and equipment cost
        /// checks. A gate that fails without returning early falls through to the cursor reset at
        /// the end.
        /// </summary>
        public void Save4_6sav()
        {
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string tmpSqlStmnt = string.Empty;
                decimal NewRcd = default(decimal);
                string RcdKey = string.Empty;
                string PoNum = string.Empty;
                int Rsp;
                decimal Rcd;
                decimal OrgRcd;
                string[] MkeGrdPar = new string[19];
                decimal[] GlbArr = new decimal[10];
                decimal Lc = default(decimal);
                decimal Ng = default(decimal);
                decimal Jg = default(decimal);
                decimal Lg = default(decimal);
                decimal Eg = default(decimal);
                decimal tmpTtlAmt;
                decimal tmpAmtToPay;
                decimal tmpDiscAmt;
                string tmpTrnNum = string.Empty;

                string Tmp;

                Cursor.Current = Cursors.WaitCursor;
                // Everything below runs only when Sec_Msg returns false for the current user and
                // FrmSave.
                if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave) == false)
                {
                    // OrgRcd keeps the record number as it was before saving; 0 marks a new record
                    // and decides where focus goes afterwards.
                    OrgRcd = Text1[0].Text.Str_Num_Val();
                    // The global JobAct is set from the job box before any check, so it holds this
                    // form's job number even if the save is refused.
                    GlobalConstants.JobAct = Text1[6].Text.Str_Num_Val().ToString();
                    if (FormManager.Frm_Vfy_Txt(this, OrgRcd) != 0)
                    {
                        // Users under job-level security cannot save without a job: a job value of
                        // 0, including an empty box, blocks the save and focuses the job box.
                        if (GlobalConstants.UserSubjectToJobLevelSecurity && GlobalConstants.JobAct == "0")
                        {
                            MBMessageBox.mbMsgBox("Unable to save. Missing job entry which is required for users subject to job security.");
                            FormManager.Frm_Set_Fcs(Text1[6]);
                        }
                        else if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) == 0)
                        {
                            Ttl_Clc(connection);

                            // Sign rule: with a positive total (Text1[25]), discount, retain and
                            // to-pay must not be negative. With a negative total they must not be
                            // positive. A zero total skips both checks.
                            if (Text1[25].Text.Str_Num_Val() > 0)
                            {
                                if (Text1[19].Text.Str_Num_Val() < 0 || Text1[20].Text.Str_Num_Val() < 0 || Text1[21].Text.Str_Num_Val() < 0)
                                {
                                    MBMessageBox.mbMsgBox("Unable to save. Discount, Retain, and To Pay need to be positive amounts.", MBMessageBox.mbMsgBoxStyle.MB_Info);
                                    Cursor.Current = Cursors.Default;
                                    return;
                                }
                            }
                            if (Text1[25].Text.Str_Num_Val() < 0)
                            {
                                if (Text1[19].Text.Str_Num_Val() > 0 || Text1[20].Text.Str_Num_Val() > 0 || Text1[21].Text.Str_Num_Val() > 0)
                                {
                                    MBMessageBox.mbMsgBox("Unable to save. Discount, Retain, and To Pay need to be negative amounts.", MBMessageBox.mbMsgBoxStyle.MB_Info);
                                    Cursor.Current = Cursors.Default;
                                    return;
                                }
                            }
                            // The three amounts together may not exceed the total in size. For
                            // example, total 1000 with discount 20, retain 100 and to-pay 900
                            // gives 1020 and is refused; total -500 with -10, 0 and -490 gives 500
                            // and passes.
                            tmpTtlAmt = System.Math.Abs(Text1[19].Text.Str_Num_Val() + Text1[20].Text.Str_Num_Val() + Text1[21].Text.Str_Num_Val());
                            if (tmpTtlAmt > System.Math.Abs(Text1[25].Text.Str_Num_Val()))
                            {
                                MBMessageBox.mbMsgBox("Unable to save. Discount + Retain + To Pay is more than the invoice Total.", MBMessageBox.mbMsgBoxStyle.MB_Info);
                            }
                            else
                            {
                                // Each reminder is a Yes/No prompt; any answer other than Yes
                                // cancels the save and focuses the field concerned.
                                if (DscRte > 0 && Text1[19].Text.Str_Num_Val() == 0)
                                {
                                    if (MBMessageBox.mbMsgBox("Reminder: This vendor record indicates a discount rate but no discount amount was entered.\n\nDo you want to save anyway?", MBMessageBox.mbMsgBoxStyle.MB_YesNo, "") != (int)DialogResult.Yes)
                                    {
                                        FormManager.Frm_Set_Fcs(Text1[19]);
                                        Cursor.Current = Cursors.Default;
                                        return;
                                    }
                                }
                                tmpAmtToPay = Text1[21].Text.Str_Num_Val();
                                tmpDiscAmt = Text1[32].Text.Str_Num_Val();
                                // A to-pay of zero skips this reminder; otherwise it must match
                                // the net pay in Text1[32] or the user must confirm.
                                if (tmpAmtToPay != 0 && tmpAmtToPay != tmpDiscAmt)
                                {
                                    if (MBMessageBox.mbMsgBox("Reminder: This record has a To Pay amount that is not equal to the Net Pay.\n\nDo you want to save anyway?", MBMessageBox.mbMsgBoxStyle.MB_YesNo, "") != (int)DialogResult.Yes)
                                    {
                                        FormManager.Frm_Set_Fcs(Text1[21]);
                                        Cursor.Current = Cursors.Default;
                                        return;
                                    }
                                }

                                MkeGrdPar[2] = Text1[1].Text;
                                MkeGrdPar[3] = Text1[2].Text;
                                MkeGrdPar[7] = "12";
                                // The tags carry header values to the cost forms: the job form
                                // gets Text1[7], Text1[6], Text1[8] and the vendor code and type
                                // defaults, separated by tabs, and the equipment form gets
                                // Text1[7]. They are set before the ledger checks that receive
                                // these forms.
                                RcApJb.Tag = Text1[7].Text + "\t" + Text1[6].Text + "\t" + Text1[8].Text + "\t" + VndCdeDft + "\t" + VndTypDft;
                                RcApEq.Tag = Text1[7].Text;
                                // The ledger distribution is built from Grid1 under type 12. Its
                                // totals and GlbArr feed the job-cost check, and Eg and Jg feed
                                // the equipment-cost check; each call must return 0 to go on.
                                if (LedgerProcessor.Lgr_Mak_Grd(0, 12, 0, ref Lg, ref Eg, ref Ng, ref Jg, ref Lc, ref PoNum, Grid1, ref tmpTrnNum, 0, ref GlbArr) == 0)
                                {
                                    if (LedgerProcessor.Lgr_Vfy_Cst(connection, Lg, Ng, Lc, RcApJb, GlbArr) == 0)
                                    {
                                        if (LedgerProcessor.Lgr_Vfy_Eqc(connection, Eg, Jg, RcApEq) == 0)
                                        {
                                            // The saving user and the current date are stamped
                                            // into the record before it is written.
                                            Text1[30].Text = GlobalConstants.CurUsr;
                                            Text1[28].Text = MBDate.CurDte();
                                            Rcd = Text1[0].Text.Str_Num_Val();
                                            // A new record gets a generated key. The first record
                                            // ever is RP00010001. Otherwise the last record number
                                            // plus one is zero-padded to four digits: 41 becomes
                                            // 42, "0042" and "RP00420001". A number that already
                                            // has four or more digits is used as it is.
                                            if (Rcd == 0)
                                            {
                                                Rsp = DBFunctions.Dbs_Rcd_Cnt(connection, "rccpay");
                                                if (Rsp == 0) { Text1[1].Text = "RP00010001"; }
                                                else
                                                {
                                                    NewRcd = DBFunctions.Dbs_Lst_Rcd(connection, "rccpay") + 1;
                                                    Tmp = NewRcd.ToString();
                                                    if (Tmp.Length < 4)
                                                    {
                                                        do
                                                        {
                                                            Tmp = "0" + Tmp;
                                                        } while (!(Tmp.Length == 4));
                                                    }
                                                    Text1[1].Text = "RP" + Tmp + "0001";
                                                }
                                            }

                                            try
                                            {
                                                // In the transaction-processing test mode the save
                                                // pauses on a message box before the transaction
                                                // opens.
                                                if (GlobalConstants.gblnQATestTransProcessing)
                                                {
                                                    MBMessageBox.mbMsgBox("Create a record referencing a newly added vendor or part. When this message is displayed, use another instance of the program to delete the newly added referenced item and click OK.");
                                                }
                                                // Header, line rows, job and equipment rows and
                                                // attachments are all written in one transaction and
                                                // committed together.
                                                using (var trans = connection.BeginTransaction())
                                                {
                                                    string idRef = string.Empty;
                                                    // Dbs_Sav_Frm returns the saved record number and
                                                    // its _idref. Both go into the equality map, which
                                                    // links each child grid's rows to this header.
                                                    Rcd = DBFunctions.Dbs_Sav_Frm(trans, ref LstRcd, ThsFle, this, RcdKey, out idRef);
                                                    tmpTrnNum = Rcd.ToString();
                                                    var equality = new Dictionary<string, string>();
                                                    equality.Add("_idref", idRef);
                                                    equality.Add("recnum", Rcd.ToString());
                                                    DBFunctions.SaveGrid(trans, "rcapln", Grid1, equality);
                                                    tmpSqlStmnt = "rcapjb.recnum,rcapjb.wrkord,rcapjb.jobnum,rcapjb.dscrpt,rcapjb.phsnum,rcapjb.cstcde,rcapjb.csttyp,rcapjb.cstamt,rcapjb.ntetxt,rcapjb._idnum";
                                                    DBFunctions.SaveGrid(trans, "rcapjb", RcApJb.Grid1, equality, tmpSqlStmnt);
                                                    tmpSqlStmnt = "rcapeq.recnum,rcapeq.eqpnum,rcapeq.dscrpt,rcapeq.cstcde,rcapeq.csttyp,rcapeq.cstamt,rcapeq.ntetxt,rcapeq._idnum";
                                                    DBFunctions.SaveGrid(trans, "rcapeq", RcApEq.Grid1, equality, tmpSqlStmnt);

                                                    // Attachments are re-pointed at the saved record
                                                    // number before they are saved in the same
                                                    // transaction.
                                                    _dropMan.UpdateAttachments(Text1[5].Text.Str_Num_Val(), Rcd);
                                                    _dropMan.Save(trans);

                                                    trans.Commit();
                                                }
                                            }
                                            catch (NorveTor.SQL.Exceptions.SQLException ex)
                                            {
                                                Log.Exception(ex);
                                                MessageStrings.ShowSQLErrorMessage(ex.Message);
                                                Cursor.Current = Cursors.Default;
                                                return;
                                            }
                                            // Changes is zeroed before the new-entry handler runs,
                                            // so the form counts as having no unsaved edits when
                                            // it is reset.
                                            Changes = 0;
                                            Cursor.Current = Cursors.Default;
                                            Mnu_New_Click(Mnu_New, new EventArgs());
                                            // After saving a brand-new record, focus goes to
                                            // Text1[5] for the next entry.
                                            if (OrgRcd == 0)
                                            {
                                                FormManager.Frm_Set_Fcs(Text1[5]);
                                            }
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Reached when a gate fails without returning early, such as the total check or a
                // nonzero ledger or grid result; it restores the normal cursor.
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
