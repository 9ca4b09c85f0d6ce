/*
 * Edits and posts one check or bank charge entry. Header fields live in the Text1 box array,
 * distribution lines live in Grid1 with the Text2 box floated over the cell being edited, and the
 * status lives in Combo1. Toolbar buttons and menu items lead to Mnu_Save_Click, which runs
 * security, period and duplicate check number tests before Save1_1 builds the grid, may hand off
 * to the ChkCst or ChkEqp cost forms, and writes header, lines, costs, next check number,
 * attachments and alerts in one transaction. Changes is the shared dirty flag: helpers take it by
 * reference, and a nonzero value after a save call means the save did not finish. A finished save
 * or void ends through Mnu_New_Click, which routes to New_Rcd to clear the form.
 */
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using NorveTor.SQL.Exceptions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VB = System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.GL
{
    /// <summary>
    /// The Text1, Btn_Wnd, Btn_Gtx, Btn_Sht and Mnu_Pop arrays are filled from the designer fields
    /// after InitializeComponent. Each index matches the field's numeric suffix, so Text1[10] is
    /// _Text1_10. Slots with no designer field stay null.
    /// </summary>
    internal class Frm1_1 : VbxForm
    {
        #region Fields
        /// <summary>
        /// Design sizes are multiplied by GlobalConstants.dpiFactor and truncated to int.
        /// CompressTheForm measures the current width against these. At a factor of 1.25, 890
        /// becomes 1112 and 200 becomes 250.
        /// </summary>
        private int formDesignWidth = (int)(890d * GlobalConstants.dpiFactor);
        private int textBoxDesignWidth = (int)(200d * GlobalConstants.dpiFactor);
        private int zipCodeTextBoxDesignWidth = (int)(90d * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnTwo = (int)(125d * GlobalConstants.dpiFactor);
        private int spaceBeforeColumnThree = (int)(110d * GlobalConstants.dpiFactor);
        private int zipCodeTextBoxOffset = (int)(110d * GlobalConstants.dpiFactor);

        /// <summary>
        /// Table name handed to Frm_Frm_Lod during Load.
        /// </summary>
        private string ThsFle = string.Empty;

        /// <summary>
        /// Set to -1 while the pointer is over a toolbar, lookup or view button and back to 0 on
        /// leave or key entry. Text1_Leave skips its lookups and resets the flag when it finds -1,
        /// so clicking a button does not trigger account or vendor queries first.
        /// </summary>
        private int LstFcs = 0;
        /// <summary>
        /// Dirty flag for the entry: 0 means nothing unsaved, and edits set it nonzero (usually
        /// -1). Save1_1 and Mnu_Void_Click reset it to 0 only after a commit, so callers test it
        /// after calling save to learn whether to go on.
        /// </summary>
        private int Changes = 0;
        /// <summary>
        /// Set to -1 once the "post job costs?" question has been asked, so it is asked only once
        /// per entry. It is also passed by reference to Lgr_Vfy_Cst and reset after a committed
        /// save.
        /// </summary>
        private int CstMsg = 0;
        /// <summary>
        /// Same one-time question flag for equipment costs; Save1_1 asks only while it is 0.
        /// </summary>
        private int EqpMsg = 0;
        /// <summary>
        /// Net amount read back from the total box in Save1_1. It is written as chkamt and handed
        /// to Dbs_Upd_199 when a vendor is set.
        /// </summary>
        private decimal NetChk = 0M;
        /// <summary>
        /// FrmChk, FrmSave and FrmPrd copy the global permission values at Load. FrmSave is written
        /// back to PmSave before the cost dialogs and checked by Sec_Msg. FrmChk gates printing.
        /// FrmPrd is written back to PmPrd before the period dialog.
        /// </summary>
        private int FrmChk = 0;
        private int FrmSave = 0;
        private int FrmPrd = 0;

        /// <summary>
        /// Child cost forms created with this form and loaded in the background at Load. They are
        /// shown on demand, cleared by New_Rcd and closed in Frm1_1_Closed. Their Tag carries the
        /// description, and for job costs also the vendor's cost code and type.
        /// </summary>
        private readonly ZalriRix.MasterBuilder.Forms.Common.JobCosts ChkCst = new JobCosts();
        private readonly ZalriRix.MasterBuilder.Forms.Common.EquipmentCosts ChkEqp = new EquipmentCosts();

        /// <summary>
        /// Cleared by New_Rcd. Save1_1 runs the attachment save and alert block only when this is
        /// empty.
        /// </summary>
        private string TmpPthDta = string.Empty;
        /// <summary>
        /// Passed by reference to the grid and overlay mouse-down helpers and read by Grd_Pop_Fcs
        /// after a pop-up command.
        /// </summary>
        private bool TextPop = false;
        /// <summary>
        /// Grid cell text captured on entering a cell. Grid1_LeaveCell compares it with the text on
        /// leaving to decide whether the total needs recomputing.
        /// </summary>
        private string EntDta = string.Empty;
        /// <summary>
        /// Account number last accepted in Text1[10]. The check number is refilled only when a
        /// different account is entered.
        /// </summary>
        private decimal LastAct;
        /// <summary>
        /// Public cash account number. When it is above 0 at Shown, the account box is prefilled
        /// with the number and its lngnme description.
        /// </summary>
        public decimal _AddTranCashAccount = 0;

        /// <summary>
        /// VndCde and VndTyp hold "number - name" strings built from the vendor's cdedft and typdft
        /// defaults when the vendor box is left. They are appended to ChkCst.Tag in Save1_1 and
        /// Mnu_JobCost_Click.
        /// </summary>
        private string VndCde = string.Empty;
        private string VndTyp = string.Empty;

        /// <summary>
        /// Context menu passed by reference to Grd_Mse_Dwn for the grid's right-click menu;
        /// disposed in Frm1_1_Closed.
        /// </summary>
        private ContextMenuStrip popup = new ContextMenuStrip();
        /// <summary>
        /// Attachment manager. Shown populates it, drag-drop and the Attachments dialog add files,
        /// Save1_1 saves it inside the posting transaction, and Frm1_1_Closed disposes it.
        /// </summary>
        private UIManagement.DropManager _dropMan = new UIManagement.DropManager();

        /// <summary>
        /// Caption captured at the start of Load. Resize and Shown rebuild the title from it for
        /// the current width.
        /// </summary>
        private string formBasicCaption = string.Empty;
        
        /// <summary>
        /// Set in ProcessCmdKey to whether ImportantNotes held focus. ImportantNotes_VisibleChanged
        /// uses it to move focus on when the panel hides.
        /// </summary>
        private bool focusOnImportantNotes = false;

        /// <summary>
        /// True only while InitializeComponent runs. Designer code can raise Resize before the
        /// Text1 array exists, and CompressTheForm would then index null entries.
        /// </summary>
        private bool isInitializingComponent;
        #endregion

        #region Form(Class) Factory

        //Added to support default instance behavior in C#
        private static Frm1_1 m_vb6FormDefInstance;
        /// <summary>
        /// True only while the DefInstance getter constructs the form. It tells the constructor to
        /// register itself as the shared instance.
        /// </summary>
        private static bool m_InitializingDefInstance;
        /// <summary>
        /// Shared instance of the form. It is created on first access and again after the previous
        /// one is disposed, so reopening after close gives a fresh form.
        /// </summary>
        public static Frm1_1 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm1_1();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }

                return m_vb6FormDefInstance;
            }
            set
            {
                // Assigning null lets the next get construct a new instance.
                m_vb6FormDefInstance = value;
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// Writes the value GridManager.Grd_Ttl returns for Grid1 and column index 4 into the total
        /// box with two decimals and thousands separators, e.g. 1234.5 becomes "1,234.50". Save1_1
        /// reads NetChk back from this box, so it must run first there.
        /// </summary>
        public void Dsp_Ttl()
        {
            Text1[32].Text = GridManager.Grd_Ttl(Grid1, 4).ToString("###,###,##0.00");
        }

        /// <summary>
        /// Starts a blank entry. Frm_Ext_Msg decides what happens to unsaved work: Cancel stops,
        /// Yes saves first and stops if that save left Changes set, and any other answer discards
        /// the work. The form, grid, cost child forms, attachments, period button and per-entry
        /// fields are then reset.
        /// </summary>
        private void New_Rcd()
        {
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case (int)VB.DialogResult.Cancel:
                    return;

                case (int)VB.DialogResult.Yes:
                    // A save that succeeds already ends with Mnu_New_Click, which reenters this
                    // method with Changes at 0. The clearing below then runs again on an empty
                    // form.
                    Mnu_Save_Click(Mnu_Save, new EventArgs());

                    if (Changes != 0)
                        return;

                    break;
            }

            // Grid painting is suspended while the grid is cleared and restored after Grd_Clr_New.
            Grid1.Redraw = false;

            FormManager.Frm_Clr_Frm(this, ref Changes);

            ImportantNotes.Visible = false;

            _dropMan.ClearAll();

            GridManager.Grd_Clr_New(this.Btn_Gtx[1], Grid1);

            Grid1.Redraw = true;

            // Each cost form has its Tag and fields cleared, is hidden, and has
            // hasRetrievedDefaults reset, so the next entry starts with empty job and equipment
            // distributions.
            if (this.ChkCst != null)
            {
                ChkCst.Tag = "";
                FormManager.Frm_Clr_Frm(ChkCst, ref Changes);
                ChkCst.Visible = false;
                ChkCst.hasRetrievedDefaults = false;
            }

            if (this.ChkEqp != null)
            {
                ChkEqp.Tag = "";
                FormManager.Frm_Clr_Frm(ChkEqp, ref Changes);
                ChkEqp.Visible = false;
                ChkEqp.hasRetrievedDefaults = false;
            }

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // If a check date remains in Text1[2], the period is taken from it; otherwise
                // SetPeriodToCompanyDefault runs, which changes the button only when
                // UsePeriodSetFromDate is set.
                if (Text1[2].Text.Length > 0)
                {
                    SetPeriodFromDate(connection);
                }
                else
                {
                    SetPeriodToCompanyDefault(connection);
                }
            }

            // The hidden source box is set back to "1", the value Load also puts there.
            Text1[9].Text = "1";
            TmpPthDta = "";
            VndCde = "";
            VndTyp = "";
            NetChk = 0.0M;
            Changes = 0;
            CstMsg = 0;
            EntDta = "";
            // Focus goes to the check number box, whose Enter handler fills in the next check
            // number for the account when the box is empty.
            FormManager.Frm_Set_Fcs(Text1[1]);
        }

        /// <summary>
        /// Advances the account's nxtchk to the entered check number, inside the caller's
        /// transaction, so it commits or fails with the save or void. Text1[10] gives the lgract
        /// recnum. The write happens only when the number is above the stored value, passes the
        /// Str_Not_Ins test against the digit set, and stays below long.MaxValue. With nxtchk 1005,
        /// a check number of 1010 is stored but 1003 leaves it unchanged.
        /// </summary>
        private void Upd_Lst_Chk(NorveTor.SQL.Transaction transaction)
        {
            decimal Dbl_St = 0;

            Dbl_St = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "nxtchk", MBString.Str_Num_Val(Text1[10].Text).ToString(), "recnum"));

            if (MBString.Str_Num_Val(Text1[1].Text) > Dbl_St && !MBString.Str_Not_Ins(0, System.Convert.ToString(Text1[1].Text).Trim(), "1234567890") && MBString.Str_Num_Val(Text1[1].Text) < long.MaxValue)
            {
                MiddleMan.IsUpdatedField(transaction, "lgract", "nxtchk", Text1[1].Text, MBString.Str_Num_Val(Text1[10].Text).ToString(), "recnum", false);
            }
        }

        /// <summary>
        /// Strips the cut, copy, paste, recall and find commands and adds the attachment button
        /// before the period button. It wires this form's click and hover handlers to every command
        /// button and sets the period button to the ledger default period in the current fiscal
        /// year. Load later calls SetPeriodFromDate, which may replace that period.
        /// </summary>
        private void ConfigureToolBar()
        {
            mbToolBar1.RemoveButtonSet_CutCopyPaste();
            mbToolBar1.RemoveCommandButton("btnRecall");
            mbToolBar1.RemoveCommandButton("btnFind");

            // Attachment button
            mbToolBar1.AddCommandButton(MBToolBar.CommandButton.Period, "btnAttachments", MBToolBar.InsertRelation.InsertBefore, addSeparatorAfter: true);

            // Only ToolStripButton items get the handlers; the hover handlers maintain LstFcs for
            // Text1_Leave.
            foreach (ToolStripItem item in mbToolBar1.toolStrip_CommandButtons.Items)
            {
                if (item is ToolStripButton)
                {
                    // set events that aren't set automatically
                    item.Click += new EventHandler(this.Btn_Cmd_Click);
                    item.MouseEnter += new EventHandler(this.Btn_Cmd_MouseEnter);
                    item.MouseLeave += new EventHandler(this.Btn_Cmd_MouseLeave);
                }
            }

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The current fiscal year is read through a connection opened just for this call
                // and disposed right after.
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }

        private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
        {
            // For some bizarre reason, the hidden control method is treated as the current active control
            // Make sure that the original control is still the active control
            FormManager.Frm_Nxt_Tab(this);

            // Dispatch is by the button's Name, and names not listed do nothing. The cast requires
            // a ToolStripButton; Mnu_New_Click passes the btnNew item for that reason.
            switch (((ToolStripButton)eventSender).Name)
            {
                case "btnSave":
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    break;
                
                case "btnNew":
                    New_Rcd();
                    break;

                case "btnAttachments":
                    Mnu_Attachments_Click(Mnu_Attachments, eventArgs);
                    break;

                case "btnPeriod":
                    Mnu_Period_Click(Mnu_Period, eventArgs);
                    break;

                case "btnNotes":
                    Mnu_Notes_Click(Mnu_Notes, eventArgs);
                    break;

                case "btnPrint":
                    // The total box is refreshed before printing so the report path sees the
                    // current grid amount.
                    Dsp_Ttl();
                    Mnu_Print_Click(Mnu_Print, eventArgs);
                    break;
            }
        }

        /// <summary>
        /// The MouseEnter and MouseLeave handlers for the toolbar, Btn_Sht and Btn_Wnd all set
        /// LstFcs to -1 on enter and 0 on leave.
        /// </summary>
        private void Btn_Cmd_MouseEnter(object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Cmd_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Btn_Gtx_Click(object eventSender, EventArgs eventArgs)
        {
            // Opens the grid lookup for the current cell; Changes is passed so a selection marks
            // the entry dirty.
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
        }

        private void Btn_Sht_Click(object eventSender, EventArgs eventArgs)
        {
            // The sender's position in Btn_Sht selects the Text1 element with the same index.
            FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
        }

        private void Btn_Sht_MouseEnter(object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Btn_Wnd_Click(object eventSender, EventArgs eventArgs)
        {
            // The sender's position in Btn_Wnd selects the Text1 element with the same index for
            // the lookup window.
            FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
        }

        private void Btn_Wnd_MouseEnter(object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Wnd_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void combo1_Click(object eventSender, EventArgs eventArgs)
        {
            // Any selection change marks the entry dirty, including changes made by code, because
            // SelectedIndexChanged forwards here.
            Changes = -1;
        }

        private void combo1_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            this.combo1_Click(eventSender, eventArgs);
        }

        private void Combo1_Enter(object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(Combo1);
        }

        /// <summary>
        /// While security indicators are shown, every key except F7 is swallowed. Otherwise
        /// Frm_Cmb_Dwn handles it and the indicator is refreshed for the combo.
        /// </summary>
        private void Combo1_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            int keyCode = (int)eventArgs.KeyCode;

            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            FormManager.Frm_Cmb_Dwn(Combo1, ref keyCode);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Combo1);
            }
        }

        /// <summary>
        /// Frm_Cmb_Prs may rewrite the key code; a result of 0 marks the press handled, and KeyChar
        /// then becomes character 0.
        /// </summary>
        private void Combo1_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            int keyAscii = eventArgs.KeyChar;
            FormManager.Frm_Cmb_Prs(ref keyAscii);           
            
            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(keyAscii);
        }

        private void Frm1_1_Activated(object eventSender, EventArgs eventArgs)
        {
            // A SkipActivate value of -1 is consumed by resetting it to 0; activation does nothing
            // else.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;

                return;
            }
        }

        /// <summary>
        /// Sets up the form in order: status items, table name, toolbar, base form load, captured
        /// permissions, background load of the cost forms, edition wording, menu security, grid
        /// view, drop-down key handlers and the posting period. Changes is then cleared so setup
        /// does not count as an edit.
        /// </summary>
        private void Frm1_1_Load(object eventSender, EventArgs eventArgs)
        {
            Grid1.Redraw = false;

            // Save1_1 turns the selected text into the status number with Str_Num_Val and treats 3
            // as void.
            Combo1.Items.Add("1 - Open");
            Combo1.Items.Add("2 - Cleared");
            Combo1.Items.Add("3 - Void");

            ThsFle = "lgrtrn";

            formBasicCaption = this.Text;

            ConfigureToolBar();

            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

            ImportantNotes.SetFonts();

            // The permission values are copied here so later checks use the values in effect when
            // this form loaded.
            FrmSave = GlobalConstants.PmSave;
            FrmChk = GlobalConstants.PmChk;
            FrmPrd = GlobalConstants.PmPrd;

            Text1[9].Text = "1";

            // Each cost form is given this form's window handle and name before BackgroundLoad,
            // then its caption.
            ChkCst.mlngParentHandle = this.Handle.ToInt32();
            ChkCst.mstrParentName = this.Name;
            ChkCst.BackgroundLoad();
            ChkCst.Text = "Checks/Bank Charges Job Costs";

            ChkEqp.mlngParentHandle = this.Handle.ToInt32();
            ChkEqp.mstrParentName = this.Name;
            ChkEqp.BackgroundLoad();
            ChkEqp.Text = "Checks/Bank Charges Equipment Costs";
           
            // The Canada edition swaps "Checks" for "Cheques" in the total label and in this
            // form's and both cost forms' captions.
            if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
            {
                this.label1.Text = "Net Cheque";
                this.Text = this.Text.Replace("Checks", "Cheques");
                this.ChkCst.Text = this.ChkCst.Text.Replace("Checks", "Cheques");
                this.ChkEqp.Text = this.ChkEqp.Text.Replace("Checks", "Cheques");
            }

            // if NOT a supervisor, remove View menu
            if (!Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                // Users who are not supervisors lose the View menu, which holds the security view
                // toggle.
                this.MainMenu1.Items.RemoveByKey("Mnu_View");
            }
            
            // Column 5 gets zero width, and the grid's UserTag1 stores what Grd_View_Upd returns
            // for that column.
            Grid1.set_ColWidth(5, 0);
            this.Grid1.UserTag1 = GridManager.Grd_View_Upd(this.Grid1, "5", "-1");
            Grid1.Redraw = true;

            // Create event handlers for the accelerators in the drop-down menu items.
            foreach (ToolStripMenuItem ddItem in MainMenu1.Items)
            {
                // Hooks DropDownItem_KeyDown onto drop-downs that hold tagged items, so F7 can set
                // option security; Frm1_1_Closed removes the same handlers.
                AddMenuItemHandlers(ddItem);
            }

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                SetPeriodFromDate(connection);
            }

            // Frm_Frm_Lod receives Changes by reference and the steps above fill boxes, so the
            // flag is cleared last to leave a freshly loaded form clean.
            Changes = 0;         

            StatusBar1.Items[1].Text = string.Empty;

            // Set the window state
            this.WindowState = FormManager.GetDefaultWindowState(this);
        }

        /// <summary>
        /// Posts the current entry. It recomputes the total and reads the period (mth) and year
        /// (emp) from the toolbar. Void status goes to Mnu_Void_Click, and zero amounts and period
        /// 0 get warnings. When Changes is nonzero it verifies fields, builds the grid, checks cost
        /// distributions and writes everything in one transaction. Whether or not anything was
        /// written, the form is then cleared with the account kept.
        /// </summary>
        public void Save1_1()
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal Dbl_Nmb = 0;
                int Int_Lts = 0;
                string Str_Cmd = string.Empty;
                decimal Dbl_Ctl = 0;
                string Str_Tst = string.Empty;
                decimal Int_Dir = 0;
                string Str_Nws = string.Empty;
                int Int_Nlc = 0;
                string Str_Cct = string.Empty;
                string Str_Nlc = string.Empty;
                decimal Dbl_Ckt = 0;
                decimal Dbl_Cmt = 0;
                decimal Dbl_Emt = 0;
                decimal Dbl_Cct = 0;
                decimal Dbl_Ect = 0;
                string Str_Tpm = string.Empty;
                string Str_Dta = string.Empty;
                int emp = 0;
                int mth = 0;
                decimal[] Dbl_Cnm = new decimal[10];
                
                Dsp_Ttl();
                // NetChk comes from the formatted total box, so Dsp_Ttl must run before this line.
                NetChk = MBString.Str_Num_Val(Text1[32].Text);

                mbToolBar1.GetPeriodAndYearFromButton(out mth, out emp);

                // The account text is kept so it can be put back after the form is cleared at the
                // end.
                Str_Nlc = Text1[10].Text;

                // mark void check if void was selected
                if (MBString.Str_Num_Val(Combo1.Text) == 3)
                {
                    if (mth != 0)
                    {
                        Mnu_Void_Click(this.Mnu_Void, new EventArgs());
                    }
                    else
                    {
                        MBMessageBox.mbMsgBox("A 'Void' check cannot be posted to prior year.");
                    }

                    return;
                }

                // A zero amount asks for confirmation, and No stops the save with Changes still
                // set.
                if (NetChk == 0.0M)
                {
                    if (MBMessageBox.mbMsgBox("Reminder: This entry has no amount." + "\n\nDo you want to save?", 260) == VB.DialogResult.No)
                    {
                        return;
                    }
                }

                // For period 0 Lgr_Archive_Warning is consulted, and a true result stops the save.
                if (mth == 0)
                {
                    if (LedgerProcessor.Lgr_Archive_Warning())
                    {
                        return;
                    }
                }

                // Only slots 2, 3 and 7 are filled (check number, date and source). The array is
                // handed to the job and equipment cost posting calls.
                string[] Str_Jrf = new string[19];

                try
                {
                    // With no unsaved changes the posting block is skipped entirely, but the form
                    // is still cleared below, so saving a clean form acts like New while keeping
                    // the account.
                    if (Changes != 0)
                    {
                        using (new WaitCursor())
                        {
                            // A failed field check returns with Changes unchanged, which callers
                            // such as New_Rcd and FormClosing read as a save that did not happen.
                            if (FormManager.Frm_Vfy_Txt(this, 0.0M) == 0)
                                return;

                            // The job cost Tag is the description, three tabs, the vendor cost
                            // code string, a tab and the cost type string. The equipment Tag
                            // carries only the description.
                            ChkCst.Tag = Text1[7].Text + "\t\t\t" + VndCde + "\t" + VndTyp;
                            ChkEqp.Tag = Text1[7].Text;
                            Str_Jrf[2] = Text1[1].Text;
                            Str_Jrf[3] = Text1[2].Text;
                            Str_Jrf[7] = Text1[9].Text;

                            // Lgr_Mak_Grd fills the totals, Str_Cct and Dbl_Cnm by reference, and
                            // any nonzero result stops the save. The cost menu handlers pass
                            // differently named locals in these reference positions, so match
                            // values across callers by position, not by name.
                            if (LedgerProcessor.Lgr_Mak_Grd(0, 1, 0, ref Dbl_Ctl, ref Dbl_Ect, ref Dbl_Cct, ref Dbl_Emt, ref Dbl_Cmt, ref Str_Cct, this.Grid1, ref Str_Tst, Int_Lts, ref Dbl_Cnm) != 0)
                                return;

                            if (Int_Lts == 0)
                            {
                                // Both verification calls use the same connection and stop the
                                // save on a nonzero result; CstMsg and EqpMsg are passed so they
                                // can record that a message was shown.
                                if (LedgerProcessor.Lgr_Vfy_Cst(connection, Dbl_Ctl, Dbl_Cct, Dbl_Cmt, this.ChkCst, Int_Nlc, ref CstMsg, Dbl_Cnm) != 0)
                                    return;

                                if (LedgerProcessor.Lgr_Vfy_Eqc(connection, Dbl_Ect, Dbl_Emt, this.ChkEqp, ref EqpMsg) != 0)
                                    return;

                                // ~CstMsg is nonzero unless CstMsg is -1, so the question is asked
                                // only while it has not been asked yet: CstMsg 0 gives ~0 = -1 and
                                // asks, CstMsg -1 gives 0 and skips. Choosing Yes shows ChkCst and
                                // returns with Changes still set, so the user saves again after
                                // distributing.
                                if (Dbl_Ctl == 0 && Dbl_Cct > 0 && ~CstMsg != 0)
                                {
                                    CstMsg = -1;

                                    if (MBMessageBox.mbMsgBox("Do you want to post job costs?", 36, "") == VB.DialogResult.Yes)
                                    {
                                        ChkCst.Tag = Text1[7].Text;
                                        FormManager.Frm_Shw_Frm(ChkCst);
                                        return;
                                    }
                                }

                                // Equipment counterpart of the job cost question. It is asked
                                // while EqpMsg is 0 and skipped when ChkEqp is already on screen;
                                // Yes shows ChkEqp and returns unsaved.
                                if (Dbl_Ect == 0 && Dbl_Emt > 0 && EqpMsg == 0)
                                {
                                    EqpMsg = -1;

                                    if (!(ChkEqp.Visible) && MBMessageBox.mbMsgBox("Do you want to post equipment costs?", 36, "") == VB.DialogResult.Yes)
                                    {
                                        ChkEqp.Tag = Text1[7].Text;
                                        FormManager.Frm_Shw_Frm(ChkEqp);
                                        return;
                                    }
                                }
                            }

                            // The record is sent as alternating name and value pairs, each
                            // followed by a tab, e.g. "trnnum\t1001\ttrndte\t...". Status is the
                            // combo's number, srcnum is fixed at 1, and actprd and postyr come
                            // from the toolbar.
                            Str_Dta = "trnnum\t" + Text1[1].Text + "\t";
                            Str_Dta = Str_Dta + "trndte\t" + Text1[2].Text + "\t";
                            Str_Dta = Str_Dta + "dscrpt\t" + Text1[7].Text + "\t";
                            Str_Dta = Str_Dta + "status\t" + MBString.Str_Num_Val(Combo1.Text).ToString() + "\t";
                            Str_Dta = Str_Dta + "srcnum\t1\t";
                            Str_Dta = Str_Dta + "actprd\t" + mth.ToString() + "\t";
                            Str_Dta = Str_Dta + "postyr\t" + emp.ToString() + "\t";
                            Str_Dta = Str_Dta + "entdte\t" + MBDate.CurDte() + "\t";
                            Str_Dta = Str_Dta + "ntetxt\t" + Text1[33].Text + "\t";
                            Str_Dta = Str_Dta + "usrdf1\t" + Text1[17].Text + "\t";
                            Str_Dta = Str_Dta + "usrdf2\t" + Text1[18].Text + "\t";
                            Str_Dta = Str_Dta + "pchord\t" + Text1[14].Text + "\t";
                            Str_Dta = Str_Dta + "payee1\t" + Text1[3].Text + "\t";
                            Str_Dta = Str_Dta + "payee2\t" + Text1[20].Text + "\t";
                            Str_Dta = Str_Dta + "addrs1\t" + Text1[5].Text + "\t";
                            Str_Dta = Str_Dta + "addrs2\t" + Text1[6].Text + "\t";
                            Str_Dta = Str_Dta + "ctynme\t" + Text1[11].Text + "\t";
                            Str_Dta = Str_Dta + "state_\t" + Text1[12].Text + "\t";
                            Str_Dta = Str_Dta + "zipcde\t" + Text1[4].Text + "\t";
                            Str_Dta = Str_Dta + "usrnme\t" + GlobalConstants.CurUsr + "\t";
                            Str_Dta = Str_Dta + "chkamt\t" + NetChk.ToString() + "\t";
                            // Dbl_Nmb is what Str_Num_Val gives for the vendor box; besides vndnum
                            // it decides below whether Dbs_Upd_199 runs.
                            Dbl_Nmb = MBString.Str_Num_Val(Text1[8].Text);
                            Str_Dta = Str_Dta + "vndnum\t" + Dbl_Nmb.ToString() + "\t";
                            if (Int_Lts == -1)
                            {
                                Str_Dta = Str_Dta + "arcrec\t" + Str_Nws + "\t";
                            }

                            // Every write below shares one transaction committed at the end. An
                            // SQLException shows the error and returns before clearing, so the
                            // entry stays on screen with Changes set for another try.
                            try
                            {
                                using (var transaction = connection.BeginTransaction())
                                {
                                    string newParentUniqueId = string.Empty;
                                    // Dbs_Lgr_Rcd's return value goes into Int_Dir, and it also
                                    // fills Dbl_Ckt and newParentUniqueId. The later calls key the
                                    // lines, vendor update and cost postings on these values, so
                                    // this call must come first.
                                    Int_Dir = ZalriRix.BusinessLogic.GL.Dbs_Lgr_Rcd(transaction, Str_Dta, ref Dbl_Ckt, out newParentUniqueId);
                                    ZalriRix.BusinessLogic.GL.Dbs_Lgr_Grd(transaction, newParentUniqueId, Str_Cct, Int_Dir, mth, emp, LedgerProps.LgrDed);
                                    if (Dbl_Nmb > 0) { DBFunctions.Dbs_Upd_199(transaction, Dbl_Ckt, NetChk); }
                                    // Both cost grids are read from the child forms with
                                    // FormManager.GetMBGridFromForm and posted with source 1 and
                                    // the same period, year, record number and vendor.
                                    LedgerProcessor.Lgr_Job_Cst(transaction, 1, Dbl_Ckt, Dbl_Nmb, Str_Jrf, FormManager.GetMBGridFromForm(ChkCst), mth, emp);
                                    LedgerProcessor.Lgr_Eqp_Cst(transaction, 1, Dbl_Ckt, Dbl_Nmb, Str_Jrf, FormManager.GetMBGridFromForm(ChkEqp), mth, emp);
                                    // The account's next check number is raised in the same
                                    // transaction as the posting.
                                    Upd_Lst_Chk(transaction);

                                    if (TmpPthDta.Length == 0 || Int_Lts == -1)
                                    {
                                        // Attachments are re-keyed to the new record number and
                                        // saved before the alert checks.
                                        this._dropMan.UpdateAttachments(Int_Dir, Int_Dir);
                                        this._dropMan.Save(transaction);

                                        //post date alert
                                        bool bPostDateAlert = DateFunctions.AlertPostDateMismatch(transaction, mth, emp, Text1[2].Text);

                                        //JobCost alert
                                        Dictionary<int, string> OverBudget = new Dictionary<int, string>();
                                        Dictionary<int, string> NoBudget = new Dictionary<int, string>();

                                        // The budget check runs only when ProgramAlertManager
                                        // reports subscribers. It fills OverBudget and NoBudget by
                                        // reference.
                                        if (ProgramAlertManager.JobCostVerificationSubscribersExist(transaction))
                                        {
                                            ChkCst.JobCostBudgetVerification(transaction, Dbl_Ckt, ref OverBudget, ref NoBudget);
                                        }

                                        // At most one alert is sent, and only when the post date
                                        // does not match the period or a dictionary has entries.
                                        // It carries the record number, lgrtrn as drill table, the
                                        // checks source, user, period, year and date.
                                        if (bPostDateAlert || OverBudget.Count > 0 || NoBudget.Count > 0)
                                        {
                                            var programAlert = ProgramAlertManager.InitializeAlert();
                                            programAlert.RecordNumber = Int_Dir;
                                            programAlert.DrillTable = "lgrtrn";
                                            programAlert.TransactionSource = (int)LedgerProps.TransactionSource.Checks;
                                            programAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
                                            programAlert.PostDateMismatch = bPostDateAlert;
                                            programAlert.JobCostOverBudget = OverBudget.Count > 0;
                                            programAlert.JobCostNoBudget = NoBudget.Count > 0;
                                            programAlert.JobCostNoBudgetList = NoBudget;
                                            programAlert.JobCostOverBudgetList = OverBudget;
                                            programAlert.PostingYear = emp;
                                            programAlert.Period = mth;
                                            programAlert.TransactionDate = Text1[2].Text;

                                            ProgramAlertManager.SendProgamAlerts(transaction, programAlert);
                                        }
                                    }

                                    transaction.Commit();

                                    // Messages collected on the transaction are shown after the
                                    // commit in one scrollable dialog.
                                    if (transaction.HasMessages())
                                    {
                                        using (var message = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                        {
                                            message.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Info, ScrollableMessage.MsgBoxButtons.Ok, ScrollableMessage.MsgBoxDefaultButton.Button1);
                                        }
                                    }
                                }
                            }
                            catch (SQLException exc)
                            {
                                MessageStrings.ShowSQLErrorMessage(exc.Message);
                                return;
                            }

                            // SelectedIndex is reset before Changes because setting it fires
                            // combo1_Click, which marks the form dirty; clearing Changes
                            // afterwards leaves the form clean.
                            Combo1.SelectedIndex = 0;
                            Changes = 0;
                            CstMsg = 0;
                            EqpMsg = 0;
                        }
                    }

                    // Mnu_New_Click reaches New_Rcd through the toolbar path; with Changes at 0 no
                    // prompt appears. The account is then restored and its endbal shown in
                    // Text1[25].
                    Mnu_New_Click(this.Mnu_New, new EventArgs());
                    Text1[10].Text = Str_Nlc;
                    Text1[25].Text = MiddleMan.GetField(connection, "lgract", "endbal", Str_Nlc, "Recnum");
                }
                finally
                {
                    // Runs on every exit from the try, including the early returns, so the pointer
                    // never stays busy after a failed check.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Only user, Windows shutdown and Task Manager closes prompt about unsaved work. Cancel,
        /// or a save that leaves Changes set, cancels the close; other close reasons proceed
        /// without a prompt.
        /// </summary>
        private void Frm1_1_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
        {
            if (eventArgs.CloseReason == CloseReason.WindowsShutDown || eventArgs.CloseReason == CloseReason.UserClosing || eventArgs.CloseReason == CloseReason.TaskManagerClosing)
            {
                switch (FormManager.Frm_Ext_Msg(Changes))
                {
                    case (int)VB.DialogResult.Cancel:
                        eventArgs.Cancel = true;
                        return;

                    case (int)VB.DialogResult.Yes:
                        Mnu_Save_Click(this.Mnu_Save, eventArgs);

                        if (Changes != 0)
                        {
                            eventArgs.Cancel = true;
                            return;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Teardown in order: drop-down key handlers come off, the context menu and attachment
        /// manager are disposed, Frm_Unl_Glb runs, and both cost forms are closed since this form
        /// created them.
        /// </summary>
        private void Frm1_1_Closed(object eventSender, EventArgs eventArgs)
        {
            // Remove event handlers for the accelerators in the drop-down menu items.
            foreach (ToolStripMenuItem ddItem in MainMenu1.Items)
            {
                RemoveMenuItemHandlers(ddItem);
            }

            popup.Dispose();
            this._dropMan.Dispose();
            FormManager.Frm_Unl_Glb(this);
            ChkCst.Close();
            ChkEqp.Close();
        }

        private void Grid1_ColResize(object eventSender, EventArgs eventArgs)
        {
            // Realigns the lookup button and overlay box after a column width change.
            GridManager.Grd_Col_Sze(this.Btn_Gtx[1], this.Grid1, this.Text2);
        }

        private void Grid1_ColumnHeaderDblClick(object eventSender, EventArgs eventArgs)
        {
            bool bRedraw = false;
            // Sorts on the double-clicked column header, then clears any multi-cell selection and
            // repaints so stale highlights do not remain.
            GridManager.Grd_Srt(Grid1, false, ref bRedraw);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(this.Grid1, this.Text2);
        }

        private void Grid1_EnterCell(object eventSender, EventArgs eventArgs)
        {
            // Records the text of the newly entered cell for the change test in Grid1_LeaveCell.
            EntDta = this.Grid1.CtlText;
        }

        private void Grid1_Enter(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Gfc(this.Grid1);
        }

        private void Grid1_KeyDownEvent(object eventSender, KeyEventArgs eventArgs)
        {
            int Int_Tmp = 0;
            // Grd_Dwn_Spc runs before Grd_Dwn. Delete and Ctrl+X clear cell contents, so the total
            // is recomputed for them.
            GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
            GridManager.Grd_Dwn(ref Int_Tmp, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, this.Btn_Gtx[1]);
            if (eventArgs.KeyCode == Keys.Delete || (eventArgs.Modifiers == Keys.Control && eventArgs.KeyCode == Keys.X))
            {
                Dsp_Ttl();
            }

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(this.Grid1);
            }
        }

        private void Grid1_KeyPressEvent(object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Typing on the grid is passed to Grd_Prs with the overlay box and the dirty flag.
            GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, this.Btn_Gtx[1]);
        }

        private void Grid1_LeaveCell(object eventSender, EventArgs eventArgs)
        {
            // The total is recomputed only when the cell text changed while the cell was current,
            // e.g. "100.00" edited to "150.00"; EntDta then takes the new text.
            GridManager.Grd_Lvc(Grid1);

            if (EntDta != Convert.ToString(Grid1.CtlText))
            {
                Dsp_Ttl();
            }
            EntDta = Grid1.CtlText;
        }

        private void Grid1_Leave(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, this.Btn_Gtx[1]);
        }

        private void Grid1_MouseDownEvent(object eventSender, MouseEventArgs eventArgs)
        {
            // The helper decides between a lookup and the pop-up menu from the button. popup and
            // TextPop are passed by reference so it can replace the menu and record the pop-up
            // state.
            GridManager.Grd_Mse_Dwn(eventArgs.Button, ref this.Mnu_PopUp, this.Btn_Gtx[1], this.Grid1, this.Text2, this, string.Empty, ref TextPop, new Point(eventArgs.X, eventArgs.Y), ref popup);
        }

        private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
        {
            // Shows the sum of the selected cells in the status bar.
            StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        /// <summary>
        /// Each row or column change opens a connection. When the grid is painting, column 1 gets
        /// the header description as its default, and column 2 gets the vendor's lgrdft when a
        /// vendor number above 0 is entered; both go to Grd_Dft with 3.
        /// </summary>
        private void Grid1_RowColChange(object eventSender, EventArgs eventArgs)
        {
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string Str_Cmd;
                string Lgr_Dft;

                GridManager.Grd_Chg(this.Btn_Gtx[1], this.Text2, this.Grid1, true);

                // Bulk updates run with Redraw false, so defaults and the status sum are not
                // recomputed during them.
                if (Grid1.Redraw)
                {
                    StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);

                    switch (Grid1.Col)
                    {
                        case 1:
                            Lgr_Dft = Text1[7].Text;
                            GridManager.Grd_Dft(3, Text2, Grid1, Lgr_Dft);
                            break;

                        case 2:
                            if (MBString.Str_Num_Val(Text1[8].Text) > 0)
                            {
                                Str_Cmd = MBString.Str_Num_Val(Text1[8].Text).ToString();
                                Lgr_Dft = MiddleMan.GetField(connection, "actpay", "lgrdft", Str_Cmd, "recnum");
                                GridManager.Grd_Dft(3, Text2, Grid1, Lgr_Dft);
                            }
                            break;
                    }
                }
            }
        }

        private void Grid1_Scroll(object eventSender, ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(this.Grid1, this.Btn_Gtx[1], this.Text2);
        }

        /// <summary>
        /// Opens help at HelpContextID for the current product edition.
        /// </summary>
        public void Mnu_Context_Click(object eventSender, EventArgs eventArgs)
        {
            using (var showThis = new HelpViewer.HelpManager(null, GateKeeper.GetProductEdition()))
            {
                showThis.ShowHelp(HelpContextID);
            }
        }

        /// <summary>
        /// Opens the equipment cost form after the same field check and grid build as a save;
        /// PmSave is restored first. ~result is nonzero unless the result is -1, so the form opens
        /// for 0 or any other code except -1.
        /// </summary>
        public void Mnu_Equipment_Click(object eventSender, EventArgs eventArgs)
        {
            int Int_Lts = 0;
            string Str_Cmd = string.Empty;
            string Str_Cct = string.Empty;
            decimal Dbl_Ctl = 0;
            decimal Dbl_Ckt = 0;
            decimal Dbl_Cmt = 0;
            decimal Dbl_Ect = 0;
            decimal Dbl_Emt = 0;
            decimal[] Dbl_Cnm = new decimal[10];

            GlobalConstants.PmSave = FrmSave;

            if (FormManager.Frm_Vfy_Txt(this, 0.0M) == 0)
                return;

            if (~LedgerProcessor.Lgr_Mak_Grd(0, 1, 0, ref Dbl_Ect, ref Dbl_Emt, ref Dbl_Cmt, ref Dbl_Ckt, ref Dbl_Ctl, ref Str_Cct, this.Grid1, ref Str_Cmd, Int_Lts, ref Dbl_Cnm) != 0)
            {
                ChkEqp.Tag = Text1[7].Text;

                // Totals below half a cent are treated as zero and leave the label unchanged:
                // 0.003 is skipped, 0.01 shows "0.01".
                if (System.Math.Abs(Dbl_Emt) > 0.004M)
                {
                    ChkEqp.lbl_LgrTotal.Text = Dbl_Emt.ToString("###,###,##0.00");
                }

                FormManager.Frm_Shw_Frm(this.ChkEqp);
            }
        }

        public void Mnu_Exit_Click(object eventSender, EventArgs eventArgs)
        {
            // Same unsaved-work prompt as New_Rcd; Cancel or a failed save keeps the form open.
            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case (int)VB.DialogResult.Cancel:
                    return;

                case (int)VB.DialogResult.Yes:
                    Mnu_Save_Click(this.Mnu_Save, eventArgs);

                    if (Changes != 0)
                        return;

                    break;
            }

            this.Close();
        }

        public void mnu_Help_Click(object eventSender, EventArgs eventArgs)
        {
        }

        /// <summary>
        /// Job cost version of Mnu_Equipment_Click. The Tag also carries the vendor code and type,
        /// and the label shows Dbl_Cmt, which here receives the first totals position of
        /// Lgr_Mak_Grd.
        /// </summary>
        public void Mnu_JobCost_Click(object eventSender, EventArgs eventArgs)
        {
            int Int_Lts = 0;
            string Str_Cmd = string.Empty;
            string Str_Cct = string.Empty;
            decimal Dbl_Ctl = 0;
            decimal Dbl_Ckt = 0;
            decimal Dbl_Cmt = 0;
            decimal Dbl_Ect = 0;
            decimal Dbl_Emt = 0;
            decimal[] Dbl_Cnm = new decimal[10];

            GlobalConstants.PmSave = FrmSave;

            if (FormManager.Frm_Vfy_Txt(this, 0.0M) == 0)
                return;

            if (~LedgerProcessor.Lgr_Mak_Grd(0, 1, 0, ref Dbl_Cmt, ref Dbl_Ect, ref Dbl_Ckt, ref Dbl_Emt, ref Dbl_Ctl, ref Str_Cct, this.Grid1, ref Str_Cmd, Int_Lts, ref Dbl_Cnm) != 0)
            {
                ChkCst.Tag = Text1[7].Text + "\t\t\t" + VndCde + "\t" + VndTyp;
                if (System.Math.Abs(Dbl_Cmt) > 0.004M)
                {
                    ChkCst.lbl_LgrTotal.Text = Dbl_Cmt.ToString("###,###,##0.00");
                }
                FormManager.Frm_Shw_Frm(this.ChkCst);
            }
        }

        /// <summary>
        /// Focuses the btnNew item and runs the toolbar handler, so menu and toolbar New share the
        /// Frm_Nxt_Tab step and New_Rcd.
        /// </summary>
        public void Mnu_New_Click(object eventSender, EventArgs eventArgs)
        {
            FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }

        public void Mnu_Notes_Click(object eventSender, EventArgs eventArgs)
        {
            // The notes are captured before editing so DisplayImportantNote can compare old and
            // new text.
            var existingNotes = Text1[33].Text;

            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);

            // The important notes panel is refreshed after editing unless
            // HideImportantNotesPopUpOnSave is set, in which case it is hidden.
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(existingNotes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        public void Mnu_Period_Click(object eventSender, EventArgs eventArgs)
        {
            string str_Ttl = string.Empty;

            // PmPrd is restored to this form's value before the period dialog runs.
            GlobalConstants.PmPrd = FrmPrd;
            FormManager.Frm_Act_Prd(this);
        }

        public void Mnu_Pop_Click(object eventSender, EventArgs eventArgs)
        {
            /*
            *This controls the actions triggered when one of
            *the items in the menu strip are selected.
            */
            Grid1.Refresh();
            // The sender's position in Mnu_Pop picks the action, and a sender not in the array
            // gives -1 and the default branch. Index 0 opens the lookup; 4, 6, 9 and 10 also
            // recompute the total after Grd_Btn.
            int Index = Array.IndexOf(this.Mnu_Pop, eventSender);
            switch (Index)
            {
                case 0:
                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;

                case 4:
                case 6:
                case 9:
                case 10:
                    GridManager.Grd_Btn(Grid1, Array.IndexOf(this.Mnu_Pop, eventSender), ref Changes, Text2, this.Btn_Gtx[1]);
                    EntDta = this.Grid1.CtlText;
                    Dsp_Ttl();
                    break;

                default:
                    GridManager.Grd_Btn(Grid1, Array.IndexOf(this.Mnu_Pop, eventSender), ref Changes, Text2, this.Btn_Gtx[1]);
                    EntDta = this.Grid1.CtlText;
                    break;
            }

            // Focus is returned to the grid or overlay afterwards according to TextPop.
            GridManager.Grd_Pop_Fcs(TextPop, Text2, this.Grid1);
        }

        private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F7 is acted on; it sets option security for the drop-down and refreshes the
            // menu indicators when security view is on.
            if (e.KeyCode != Keys.F7)
            {
                return;
            }

            var menu = (ToolStripDropDownMenu)sender;

            FormManager.SetOptionSecurity(menu);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, menu);
            }
        }

        /// <summary>
        /// Printing stops on an expired subscription (standard message 35) and for users who are
        /// not supervisors without the check permission. Unsaved work must be resolved first. The
        /// report globals are then set and ReportPrinting is shown, modal when this form is modal.
        /// </summary>
        public void Mnu_Print_Click(object eventSender, EventArgs eventArgs)
        {
            if (GlobalConstants.IsExpiredSubscription)
            {
                int nMsg = 0;
                MessageStrings.Std_Msg(35, ref nMsg);
                return;
            }

            if (!Security.IsCurrentUserSupervisor && FrmChk == 0)
            {
                string obj = "checks";

                if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
                {
                    obj = "cheques";
                }

                // The refusal names checks or cheques according to the edition.
                MBMessageBox.mbMsgBox("You have not been granted rights to print " + obj + " in this company!");
                return;
            }

            switch (FormManager.Frm_Ext_Msg(Changes))
            {
                case (int)VB.DialogResult.Cancel:
                    return;

                case (int)VB.DialogResult.Yes:
                    Mnu_Save_Click(this.Mnu_Save, eventArgs);

                    if (Changes != 0)
                        return;

                    break;
            }

            GlobalConstants.RptMn1 = 1;
            GlobalConstants.RptMn2 = 1;
            GlobalConstants.RptMn3 = 0;
            GlobalConstants.NoVarVal = -1;

            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, System.Convert.ToInt32(Modal));
        }

        public void Mnu_Save_Click(object eventSender, EventArgs eventArgs)
        {
            string Str_Cmd = "";

            // Sec_Msg returning true blocks the save for the current user and permission.
            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
            {
                return;
            }

            Control ctlTemp = Text1[2];

            // Pst_Msg validates the toolbar's period and year; -1 blocks the save.
            if (MessageStrings.Pst_Msg(mbToolBar1.GetPeriodNumberFromButton(), mbToolBar1.GetPostingYearNumberFromButton(), ref ctlTemp) == -1)
            {
                return;
            }

            // The duplicate test runs only when an account and a check number are entered and the
            // number is not "0000".
            if (Text1[10].Text.Length > 0 && Text1[1].Text.Length > 0 && Text1[1].Text != "0000")
            {
                // Looks for an entry with the same padded check number on this account with status
                // below 3, so voided entries do not count. Single quotes are doubled for the SQL
                // literal, e.g. O'Neil becomes O''Neil. The account passes through Str_Num_Val, so
                // only its numeric value reaches the query.
                Str_Cmd = "Select lgtnln.recnum from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + MBString.Str_Num_Val(Text1[10].Text).ToString() + " and lgrtrn.status < 3 and Ucase$(lgrtrn.trnnum) = '" + MBString.Str_Pad_Wrd(Text1[1].Text, 20, false).Replace("'", "''") + " ' ";

                string[] Arr_Str = new string[2];

                var qry = DatabaseConnection.singleton.Database.ReadData(Str_Cmd);

                var list = qry.GetFieldData();

                if (list.Count > 0)
                {
                    Arr_Str = MBString.ConvertToStringArray(list[0]);
                    
                    string type = "Check#";
                    if (GateKeeper.GetProductEdition() == BusinessLogic.ProductEdition.Canada)
                    {
                        type = "Cheque#";
                    }
                
                    // The second field of the first match is reported as the existing record
                    // number. Any answer but Yes cancels the save.
                    if (MBMessageBox.mbMsgBox("Warning: " + type + " " + Text1[1].Text + " already exists as record# " + Arr_Str[1] + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to save anyway?", 292, "") != VB.DialogResult.Yes)
                    {
                        return;
                    }
                }
            }

            // All gates passed; the actual posting happens in Save1_1.
            Save1_1();
        }

        public void Mnu_Undo_Click(object eventSender, EventArgs eventArgs)
        {
            // Inside the grid overlay, undo goes through Grd_Ctl; elsewhere Ctrl+Z is sent to the
            // focused control.
            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                GridManager.Grd_Ctl(this.Grid1, this.Text2, (int)Keys.Z, 2);
            }
            else
            {
                SendKeys.Send("^Z");
            }
        }

        /// <summary>
        /// Writes a void entry instead of a normal posting. The header has status 3 and the next
        /// ledger reference, there is one "Void" line on the account with zero debit and credit,
        /// and nxtchk is advanced. The grid and cost forms are not posted. On success Changes is
        /// cleared and a new entry is started.
        /// </summary>
        public void Mnu_Void_Click(object eventSender, EventArgs eventArgs)
        {
            decimal Dbl_Ckt = 0;
            decimal Dbl_Nws = 0;

            if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
                return;

            if (FormManager.Frm_Vfy_Txt(this, 0.0M) == 0)
                return;

            int mth = 0;
            int emp = 0;
            mbToolBar1.GetPeriodAndYearFromButton(out mth, out emp);

            string[] Str_Grd = new string[33];

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                using (var transaction = connection.BeginNoopTransaction(""))
                {
                    // The ledger reference is obtained before and outside the transaction that
                    // writes the records.
                    Dbl_Nws = NorveTor.Database.Database_Extensions.GetNextLedgerRef(transaction);
                }

                List<RecordDataInfo> recordDataCollection = new List<RecordDataInfo>();
                recordDataCollection.Add(new RecordDataInfo("trnnum", Text1[1].Text));
                recordDataCollection.Add(new RecordDataInfo("trndte", Text1[2].Text));
                recordDataCollection.Add(new RecordDataInfo("pchord", Text1[14].Text));
                recordDataCollection.Add(new RecordDataInfo("dscrpt", Text1[7].Text));
                recordDataCollection.Add(new RecordDataInfo("status", "3"));
                recordDataCollection.Add(new RecordDataInfo("srcnum", "1"));
                recordDataCollection.Add(new RecordDataInfo("actprd", mth.ToString()));
                recordDataCollection.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
                recordDataCollection.Add(new RecordDataInfo("vndnum", MBString.Str_Num_Val(Text1[8].Text).ToString()));
                recordDataCollection.Add(new RecordDataInfo("payee1", Text1[3].Text));
                recordDataCollection.Add(new RecordDataInfo("payee2", Text1[20].Text));
                recordDataCollection.Add(new RecordDataInfo("addrs1", Text1[5].Text));
                recordDataCollection.Add(new RecordDataInfo("addrs2", Text1[6].Text));
                recordDataCollection.Add(new RecordDataInfo("ctynme", Text1[11].Text));
                recordDataCollection.Add(new RecordDataInfo("state_", Text1[12].Text));
                recordDataCollection.Add(new RecordDataInfo("usrdf1", Text1[17].Text));
                recordDataCollection.Add(new RecordDataInfo("usrdf2", Text1[18].Text));
                recordDataCollection.Add(new RecordDataInfo("lgrrec", Dbl_Nws.ToString()));
                recordDataCollection.Add(new RecordDataInfo("ntetxt", Text1[33].Text));
                recordDataCollection.Add(new RecordDataInfo("zipcde", Text1[4].Text));
                recordDataCollection.Add(new RecordDataInfo("postyr", emp.ToString()));

                // The wait cursor is set by hand here, so each exit path below restores the
                // default cursor itself.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                try
                {
                    using (var transaction = connection.BeginTransaction())
                    {
                        string newParentUniqueId = string.Empty;
                        // The returned record number and the unique id tie the single line row to
                        // this header.
                        Dbl_Ckt = MiddleMan.AddNewParentRecord(transaction, "lgrtrn", recordDataCollection, out newParentUniqueId);

                        List<RecordDataInfo> recordDataCollection2 = new List<RecordDataInfo>();
                        recordDataCollection2.Add(new RecordDataInfo("_idref", newParentUniqueId));
                        recordDataCollection2.Add(new RecordDataInfo("recnum", Dbl_Ckt.ToString()));
                        recordDataCollection2.Add(new RecordDataInfo("linnum", "1"));
                        recordDataCollection2.Add(new RecordDataInfo("dscrpt", "Void"));
                        recordDataCollection2.Add(new RecordDataInfo("lgract", MBString.Str_Num_Val(Text1[10].Text).ToString()));
                        recordDataCollection2.Add(new RecordDataInfo("subact", "0"));
                        recordDataCollection2.Add(new RecordDataInfo("dbtamt", "0"));
                        recordDataCollection2.Add(new RecordDataInfo("crdamt", "0"));
                        MiddleMan.AddNewChildRecord(transaction, "lgtnln", recordDataCollection2);
                        Upd_Lst_Chk(transaction);
                        transaction.Commit();
                    }
                }
                catch (SQLException exc)
                {
                    MessageStrings.ShowSQLErrorMessage(exc.Message);
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                    return;
                }
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

            Changes = 0;

            Mnu_New_Click(this.Mnu_New, eventArgs);
        }

        private void Text1_Enter(object eventSender, EventArgs eventArgs)
        {
            // On entry to a box, Frm_Txt_Gfc runs first. When the check number box is empty and
            // shown with the normal window color, it is filled with the account's nxtchk plus one
            // and selected, e.g. nxtchk 1005 gives "1006". An account value of 0 or less skips the
            // lookup.
            decimal Lng_Lsc = 0;
            decimal Lng_Nxt = 0;

            FormManager.Frm_Txt_Gfc(ref Changes, Text1[System.Array.IndexOf(Text1, eventSender)]);

            if (Text1[System.Array.IndexOf(Text1, eventSender)].BackColor.Equals(SystemColors.Window))
            {
                if (System.Array.IndexOf(Text1, eventSender) == 1 && this.Text1[1].Text == "")
                {
                    Lng_Lsc = MBString.Str_Num_Val(this.Text1[10].Text);

                    if (Lng_Lsc > 0)
                    {
                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Lng_Nxt = MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "nxtchk", Lng_Lsc.ToString(), "Recnum")) + 1;
                            Text1[1].Text = Lng_Nxt.ToString();
                            Text1[1].SelectionLength = Text1[1].Text.Length;
                        }
                    }
                }
            }

            LstFcs = 0;
        }

        private void Text1_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            int keyCode = (int)eventArgs.KeyCode;
            // Dividing KeyData by 65536 leaves the modifier bits: Shift gives 1, Control 2, Alt 4,
            // so Shift+Tab (0x10009) gives 1.
            int shift = (int)eventArgs.KeyData / 65536;

            // While security view is on, every key except F7 is swallowed.
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            LstFcs = 0;
            FormManager.Frm_Key_Dwn(Text1[System.Array.IndexOf(Text1, eventSender)], keyCode, shift, ref Changes);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[System.Array.IndexOf(Text1, eventSender)]);
            }
        }

        private void Text1_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            // Frm_Txt_Lng may rewrite or cancel the key; 0 marks the press handled.
            int keyAscii = eventArgs.KeyChar;
            FormManager.Frm_Txt_Lng(ref Changes, ref keyAscii, Text1[System.Array.IndexOf(Text1, eventSender)]);
            if (keyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(keyAscii);
        }

        private void Text1_Leave(object eventSender, EventArgs eventArgs)
        {
            string Str_Tty = "";
            int Int_Typ = 0;
            decimal Dbl_Nmb = 0;
            decimal Lng_Nmb = 0;
            string Str_Tpm = string.Empty;
            string Str_Cmd = string.Empty;
            decimal Dbl_Atk = 0;
            string Str_Day = string.Empty;
            string Str_Dte = string.Empty;
            string Str_Crd = string.Empty;
            int Int_Glb = 0;


            // Leaving toward a button (LstFcs -1) skips all lookups and resets the flag.
            if (LstFcs == -1)
            {
                this.LstFcs = 0;
                return;
            }

            if (LstFcs == 0)
            {
                Int_Glb = FormManager.Frm_Txt_Lfc(Text1[System.Array.IndexOf(Text1, eventSender)]);

                if (Form.ActiveForm != null)
                {
                    // Lookups run only when the box's form has the same caption as the active
                    // form, so losing focus to another window does not trigger them.
                    if (Text1[System.Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
                    {
                        int eventSenderIndex = Array.IndexOf(Text1, eventSender);
                        using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            
                            switch (eventSenderIndex) 
                            {
                                case (2):
                                    // A new check date sets the posting period from it.
                                    SetPeriodFromDate(connection);
                                    break;

                                case (10):
                                    if (Text1[10].Text.Length > 0)
                                    {
                                        Dbl_Nmb = MBString.Str_Num_Val(Text1[10].Text);
                                        Str_Cmd = Dbl_Nmb.ToString();
                                        // GetField returns acttyp and endbal separated by a tab,
                                        // e.g. "1\t5230.00"; successive Str_Nxt_Str calls on
                                        // Str_Tty take the fields in order.
                                        Str_Tty = MiddleMan.GetField(connection, "lgract", "acttyp,endbal", Str_Cmd, "Recnum");
                                        Lng_Nmb = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Str_Tty, "\t"));
                                        Str_Tpm = MBString.Str_Nxt_Str(1, ref Str_Tty, "\t");

                                        // Only accounts with acttyp 1 are accepted. Otherwise a
                                        // message is shown, focus returns to the account box when
                                        // DefInstance is visible and enabled, and LastAct is left
                                        // unchanged.
                                        if (Lng_Nmb != 1)
                                        {
                                            MBMessageBox.mbMsgBox("The Account you entered is not valid. The account needs to be in the cash range.", 64, "");

                                            if (DefInstance.Visible && DefInstance.Enabled)
                                            {
                                                FormManager.Frm_Set_Fcs(Text1[10]);
                                            }
                                            return;
                                        }
                                        Text1[25].Text = Str_Tpm;

                                        // The check number is refilled only for a different
                                        // nonzero account, and only when the check number field
                                        // has no configured default.
                                        if (Dbl_Nmb != LastAct)
                                        {
                                            Str_Cmd = Dbl_Nmb.ToString();
                                            if (Str_Cmd != "0")
                                            {
                                                if (MiddleMan.Dbs_Get_Prp_New(Text1[1].DataField).Defalt == "")
                                                {
                                                    Lng_Nmb = MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "nxtchk", Str_Cmd, "Recnum")) + 1;
                                                    Text1[1].Text = Lng_Nmb.ToString();
                                                    Text1[1].SelectionLength = Text1[1].Text.Length;
                                                }
                                            }
                                        }
                                        LastAct = Dbl_Nmb;
                                    }

                                    break;

                                case (8):
                                    if (Text1[8].Text.Length > 0)
                                    {
                                        Dbl_Atk = MBString.Str_Num_Val(Text1[8].Text);
                                        Str_Cmd = Dbl_Atk.ToString();
                                        // Vendor lookup returns name, two address lines, city,
                                        // state, zip, cdedft and typdft tab-separated. The payee
                                        // and address boxes are filled in that order, and the
                                        // vendor box becomes "number - name", e.g. "12 - Name".
                                        Str_Day = MiddleMan.GetField(connection, "actpay", "vndnme,addrs1,addrs2,ctynme,state_,zipcde,cdedft,typdft", Str_Cmd, "Recnum");
                                        if (Str_Day.Length > 0)
                                        {
                                            Text1[3].Text = MBString.Str_Nxt_Str(1, ref Str_Day, "\t");
                                            Text1[5].Text = MBString.Str_Nxt_Str(1, ref Str_Day, "\t");
                                            Text1[6].Text = MBString.Str_Nxt_Str(1, ref Str_Day, "\t");
                                            Text1[11].Text = MBString.Str_Nxt_Str(1, ref Str_Day, "\t");
                                            Text1[12].Text = MBString.Str_Nxt_Str(1, ref Str_Day, "\t");
                                            Text1[4].Text = MBString.Str_Nxt_Str(1, ref Str_Day, "\t");
                                            Text1[8].Text = Str_Cmd.Trim() + " - " + Text1[3].Text;
                                            Dbl_Nmb = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Str_Day, "\t"));
                                            Int_Typ = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Str_Day, "\t"));
                                        }
                                        // A default cost code or type above 0 is resolved to its
                                        // name and stored as "number - name" for the job cost
                                        // form.
                                        if (Dbl_Nmb > 0)
                                        {
                                            Str_Dte = MiddleMan.GetField(connection, "cstcde", "cdenme", Dbl_Nmb.ToString(), "recnum");
                                            VndCde = Dbl_Nmb.ToString().Trim() + " - " + Str_Dte;
                                        }
                                        if (Int_Typ > 0)
                                        {
                                            Str_Crd = MiddleMan.GetField(connection, "csttyp", "typnme", Int_Typ.ToString(), "recnum");
                                            VndTyp = Int_Typ.ToString().Trim() + " - " + Str_Crd;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }

        }

        private void Text2_TextChanged(object eventSender, EventArgs eventArgs)
        {
            // If the grid selection spans more than the current column, the old highlight is
            // cleared and the selection is collapsed to the current cell before it is colored as
            // selected.
            if (Grid1.ColSel != Grid1.Col)
            {
                Grid1.CellBackColor = Grid1.CtlBackColor;
                Grid1.CellForeColor = Grid1.CtlForeColor;
                Grid1.ColSel = Grid1.Col;
                Grid1.CellBackColor = Grid1.BackColorSel;
                Grid1.CellForeColor = Grid1.ForeColorSel;
            }
            // The overlay's text is copied into the current cell on every change, so the grid
            // holds the edit as it is typed.
            Grid1.CtlText = Text2.Text;
        }

        private void Text2_Enter(object eventSender, EventArgs eventArgs)
        {
            // Entering the overlay positions it through Grd_Fcs.
            GridManager.Grd_Fcs(this.Grid1, this.Text2);
        }

        private void Text2_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            int keyCode = (int)eventArgs.KeyCode;
            // Keys in the overlay are passed to Grt_Dwn with the dirty flag.
            GridManager.Grt_Dwn(this.Grid1, this.Text2, keyCode, ref this.Changes);

        }

        private void Text2_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            // Grd_Prt receives an open connection for each key press in the overlay; a 0 result
            // marks the press handled.
            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int keyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(connection, this.Grid1, this.Text2, ref this.Changes, ref keyAscii);
                if (keyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(keyAscii);
            }
        }

        private void Text2_Leave(object eventSender, EventArgs eventArgs)
        {
            // When this form is the active one, leaving the overlay runs the cell-leave logic
            // first, so the total is updated before the overlay is hidden.
            if (Form.ActiveForm != null)
            {
                if (this.Text == Form.ActiveForm.Text)
                {
                    Grid1_LeaveCell(Grid1, eventArgs);
                }
            }

            GridManager.Grt_Lfc(this.Text2, this.Grid1, this.Btn_Gtx[1]);
            this.Text2.Visible = false;
        }

        private void Text2_MouseDown(object eventSender, MouseEventArgs eventArgs)
        {
            // Dividing the MouseButtons value by 0x100000 gives Left 1, Right 2, Middle 4, the
            // button numbers passed to Grt_Mse_Dwn.
            int button = (int)eventArgs.Button / 0x100000;
            GridManager.Grt_Mse_Dwn(button, this.Mnu_PopUp, this.Text2, this.Grid1, this, string.Empty, ref this.TextPop);
        }
        #endregion

        /// <summary>
        /// While no shared instance exists, a form built by the DefInstance getter registers
        /// itself. Otherwise a form whose type declares the assembly's entry point registers
        /// itself, and a failure reading the entry point leaves no shared instance.
        /// </summary>
        public Frm1_1() : base()
        {
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        // For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch
                    {
                        //The code support class has reset the entry assembly, just assume no default instance
                    }
                }
            }

            //This call is required by the Windows Form Designer.
            isInitializingComponent = true;
            // isInitializingComponent brackets the designer call so Resize returns early while it
            // runs.
            InitializeComponent();
            isInitializingComponent = false;
            //Arrays containing form object(s) are initialized here because
            //the number of form object(s) may be modified within InitializeComponent.
            //Load directly from a form, known number of control instances.
            this.InitializeBtn_Wnd();
            // The arrays are filled only after InitializeComponent because the designer fields
            // they copy are created there.
            this.InitializeText1();
            this.InitializeBtn_Gtx();
            this.InitializeMnu_Pop();
            this.InitializeBtn_Sht();
        }

        #region Windows Form Designer generated code 
        /// <summary>
        /// Disposes the designer component container with the form.
        /// </summary>
        [DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_New;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Void;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep2;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_JobCost;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Equipment;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Costs;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
        public System.Windows.Forms.MenuStrip MainMenu1;
        private System.Windows.Forms.Button _Btn_Gtx_1;
        /// <summary>
        /// Text box floated over the current grid cell while editing; hidden when focus leaves it.
        /// </summary>
        public MasterBuilder.CodePort.Controls.VbxTextBox Text2;
        /// <summary>
        /// Distribution line grid bound by Tag to lgtnln; Dsp_Ttl totals it, and Save1_1 passes it
        /// to Lgr_Mak_Grd.
        /// </summary>
        public UIManagement.MBGrid Grid1;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_12;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_4;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_20;
        public MasterBuilder.CodePort.Controls.VbxComboBox Combo1;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_10;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_9;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_11;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_8;
        public MasterBuilder.CodePort.Controls.VbxPanel Frame_Total;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_33;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_14;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_6;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_5;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_18;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_17;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_7;
        private System.Windows.Forms.Button _Btn_Sht_0;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripMenuItem Mnu_Attachments;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public MasterBuilder.CodePort.Controls.MBToolBar mbToolBar1;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_25;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_16;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_13;
        private MasterBuilder.CodePort.Controls.VbxTextBox _Text1_32;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private System.Windows.Forms.ToolStripMenuItem Mnu_Options;
        private System.Windows.Forms.ToolStripMenuItem Mnu_TransferFunds;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
        public MasterBuilder.CodePort.Controls.AlertNotes ImportantNotes;
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.
        //Do not modify it using the code editor.
        [DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm1_1));
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Void = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_TransferFunds = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Costs = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_JobCost = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Equipment = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.Text2 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid1 = new MasterBuilder.UIManagement.MBGrid();
            this._Text1_12 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_4 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_20 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Combo1 = new MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Text1_10 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_9 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_11 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_8 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Frame_Total = new MasterBuilder.CodePort.Controls.VbxPanel();
            this.label1 = new System.Windows.Forms.Label();
            this._Text1_25 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_16 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_13 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_32 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_33 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_14 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_6 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_5 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_18 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_17 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_7 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_3 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_2 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new MasterBuilder.CodePort.Controls.VbxTextBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
            this.mbToolBar1 = new MasterBuilder.CodePort.Controls.MBToolBar();
            this.ImportantNotes = new MasterBuilder.CodePort.Controls.AlertNotes();
            this.MainMenu1.SuspendLayout();
            this.Frame_Total.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_Gtx_1
            // 
            this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Gtx_1.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Gtx_1.Location = new System.Drawing.Point(345, 301);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 37;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
            // 
            // _Btn_Sht_0
            // 
            this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
            this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Sht_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Sht_0.Image")));
            this._Btn_Sht_0.Location = new System.Drawing.Point(28, 59);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 26;
            this._Btn_Sht_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
            this._Btn_Sht_0.UseVisualStyleBackColor = false;
            this._Btn_Sht_0.Visible = false;
            this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
            this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
            this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
            // 
            // _Btn_Wnd_0
            // 
            this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Wnd_0.Location = new System.Drawing.Point(2, 59);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 25;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_Costs,
            this.Mnu_Help,
            this.Mnu_PopUp});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(864, 24);
            this.MainMenu1.TabIndex = 38;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_FileSep,
            this.Mnu_Print,
            this.toolStripSeparator1,
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_New
            // 
            this.Mnu_New.Name = "Mnu_New";
            this.Mnu_New.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
            this.Mnu_New.Size = new System.Drawing.Size(141, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
            this.Mnu_Save.Size = new System.Drawing.Size(141, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // Mnu_FileSep
            // 
            this.Mnu_FileSep.Name = "Mnu_FileSep";
            this.Mnu_FileSep.Size = new System.Drawing.Size(138, 6);
            // 
            // Mnu_Print
            // 
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P);
            this.Mnu_Print.Size = new System.Drawing.Size(141, 22);
            this.Mnu_Print.Text = "&Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(138, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(141, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Void,
            this.Mnu_EditSep2,
            this.Mnu_Notes,
            this.Mnu_Attachments,
            this.Mnu_EditSep,
            this.Mnu_Period,
            this.Mnu_Undo});
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Void
            // 
            this.Mnu_Void.Name = "Mnu_Void";
            this.Mnu_Void.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Void.Text = "&Void Check";
            this.Mnu_Void.Click += new System.EventHandler(this.Mnu_Void_Click);
            // 
            // Mnu_EditSep2
            // 
            this.Mnu_EditSep2.Name = "Mnu_EditSep2";
            this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Notes.Text = "Check &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_Attachments
            // 
            this.Mnu_Attachments.Name = "Mnu_Attachments";
            this.Mnu_Attachments.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Attachments.Text = "&Attachments";
            this.Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
            // 
            // Mnu_EditSep
            // 
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
            // 
            // Mnu_Period
            // 
            this.Mnu_Period.Name = "Mnu_Period";
            this.Mnu_Period.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M);
            this.Mnu_Period.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Period.Text = "P&eriod";
            this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z);
            this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Undo.Text = "&Undo Typing";
            this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
            // 
            // Mnu_View
            // 
            this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ViewSecurity});
            this.Mnu_View.Name = "Mnu_View";
            this.Mnu_View.Size = new System.Drawing.Size(44, 20);
            this.Mnu_View.Text = "&View";
            // 
            // Mnu_ViewSecurity
            // 
            this.Mnu_ViewSecurity.CheckOnClick = true;
            this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
            this.Mnu_ViewSecurity.Size = new System.Drawing.Size(116, 22);
            this.Mnu_ViewSecurity.Text = "&Security";
            this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
            // 
            // Mnu_Options
            // 
            this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_TransferFunds});
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_TransferFunds
            // 
            this.Mnu_TransferFunds.Name = "Mnu_TransferFunds";
            this.Mnu_TransferFunds.Size = new System.Drawing.Size(223, 22);
            this.Mnu_TransferFunds.Tag = "mscfld.11000a";
            this.Mnu_TransferFunds.Text = "&Transfer to Another Account";
            this.Mnu_TransferFunds.Click += new System.EventHandler(this.Mnu_TransferFunds_Click);
            // 
            // Mnu_Costs
            // 
            this.Mnu_Costs.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Costs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_JobCost,
            this.Mnu_Equipment});
            this.Mnu_Costs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Costs.Name = "Mnu_Costs";
            this.Mnu_Costs.Size = new System.Drawing.Size(48, 20);
            this.Mnu_Costs.Text = "&Costs";
            // 
            // Mnu_JobCost
            // 
            this.Mnu_JobCost.Name = "Mnu_JobCost";
            this.Mnu_JobCost.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.J);
            this.Mnu_JobCost.Size = new System.Drawing.Size(204, 22);
            this.Mnu_JobCost.Text = "&Job Costs";
            this.Mnu_JobCost.Click += new System.EventHandler(this.Mnu_JobCost_Click);
            // 
            // Mnu_Equipment
            // 
            this.Mnu_Equipment.Name = "Mnu_Equipment";
            this.Mnu_Equipment.ShortcutKeys = (System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E);
            this.Mnu_Equipment.Size = new System.Drawing.Size(204, 22);
            this.Mnu_Equipment.Text = "E&quipment Costs";
            this.Mnu_Equipment.Click += new System.EventHandler(this.Mnu_Equipment_Click);
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
            this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
            this.Mnu_Help.Text = "&Help";
            this.Mnu_Help.Click += new System.EventHandler(this.mnu_Help_Click);
            // 
            // Mnu_Context
            // 
            this.Mnu_Context.Name = "Mnu_Context";
            this.Mnu_Context.ShortcutKeys = (System.Windows.Forms.Keys.F1);
            this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            this.Mnu_Context.Click += new System.EventHandler(this.Mnu_Context_Click);
            // 
            // Mnu_PopUp
            // 
            this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Mnu_Pop_0});
            this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_PopUp.Name = "Mnu_PopUp";
            this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
            this.Mnu_PopUp.Text = "Mnu_PopUp";
            this.Mnu_PopUp.Visible = false;
            // 
            // _Mnu_Pop_0
            // 
            this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
            this._Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
            this._Mnu_Pop_0.Text = "Display Lookup Window";
            this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
            // 
            // Text2
            // 
            this.Text2.AcceptsReturn = true;
            this.Text2.BackColor = System.Drawing.SystemColors.Window;
            this.Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text2.DataChanged = true;
            this.Text2.DataField = "";
            this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text2.HasChangeHistory = false;
            this.Text2.HasSecurity = false;
            this.Text2.HideCaret = false;
            this.Text2.IsGridTextBox = true;
            this.Text2.KillF7Default = false;
            this.Text2.Location = new System.Drawing.Point(129, 301);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(216, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 36;
            this.Text2.Text = "Text2";
            this.Text2.UnderlineColor = System.Drawing.Color.Red;
            this.Text2.Visible = false;
            this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
            this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
            this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
            this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
            this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
            this.Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text2_MouseDown);
            // 
            // Grid1
            // 
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.Grid1.BackColor = System.Drawing.SystemColors.Window;
            this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(((byte)(51)), ((byte)(153)), ((byte)(255)));
            this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Grid1.Calendar = false;
            this.Grid1.CellAlignment = 0;
            this.Grid1.CellBackColor = System.Drawing.Color.White;
            this.Grid1.CellFontBold = false;
            this.Grid1.CellFontItalic = false;
            this.Grid1.CellFontName = "Segoe UI";
            this.Grid1.CellFontSize = 9F;
            this.Grid1.CellFontStrikeThrough = false;
            this.Grid1.CellFontUnderline = false;
            this.Grid1.CellFontWidth = 9F;
            this.Grid1.CellForeColor = System.Drawing.Color.Black;
            this.Grid1.CellHeaderPicture = null;
            this.Grid1.CellPicture = null;
            this.Grid1.CellPictureAlignment = 0;
            this.Grid1.Clip = "";
            this.Grid1.Col = 1;
            this.Grid1.Cols = 28;
            this.Grid1.ColSel = 1;
            this.Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
            this.Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.Grid1.ColumnHeadersVisible = true;
            this.Grid1.ColumnHeaderText = "";
            this.Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.CtlEnabled = true;
            this.Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid1.CtlText = "";
            this.Grid1.CurrentCellEnabled = true;
            this.Grid1.CurrentCellHasChangeHistory = false;
            this.Grid1.CurrentCellOverridden = false;
            this.Grid1.CursorDirection = 0;
            this.Grid1.FillRepeat = false;
            this.Grid1.FixedCols = 1;
            this.Grid1.FixedRows = 1;
            this.Grid1.FocusRect = true;
            this.Grid1.FontWidth = 9F;
            this.Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
            this.Grid1.ForeColorSel = System.Drawing.Color.White;
            this.Grid1.FormatString = "";
            this.Grid1.GridColor = System.Drawing.Color.Silver;
            this.Grid1.GridColorFixed = System.Drawing.Color.Black;
            this.Grid1.GridLinesVisible = true;
            this.Grid1.GridLineWidth = 1;
            this.Grid1.HorisontalGridLinesVisibleOnly = true;
            this.Grid1.IsGridWorkingControl = false;
            this.Grid1.IsShowingChangeHistory = false;
            this.Grid1.KeepLineGuidsWithRowContent = false;
            this.Grid1.KillHighlight = false;
            this.Grid1.LeftCol = 1;
            this.Grid1.Location = new System.Drawing.Point(0, 253);
            this.Grid1.Lookup = false;
            this.Grid1.MaxRows = 5000;
            this.Grid1.MouseIcon = null;
            this.Grid1.Name = "Grid1";
            this.Grid1.NoEditFlag = false;
            this.Grid1.Outlook = false;
            this.Grid1.Picklist = false;
            this.Grid1.PictureBackColor = System.Drawing.SystemColors.Window;
            this.Grid1.PictureType = 0;
            this.Grid1.Quicklist = false;
            this.Grid1.Redraw = true;
            this.Grid1.Row = 1;
            this.Grid1.RowHeadersVisible = true;
            this.Grid1.RowHeightMin = 0;
            this.Grid1.Rows = 21;
            this.Grid1.RowSel = 1;
            this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Grid1.ScrollTrack = false;
            this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Grid1.Shortcut = false;
            this.Grid1.Size = new System.Drawing.Size(864, 197);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 17;
            this.Grid1.Tag = "lgtnln";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
            this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
            this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
            this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
            this.Grid1.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
            this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
            this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
            this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
            this.Grid1.EnterCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.EnterCellHandler(this.Grid1_EnterCell);
            this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
            this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
            // 
            // _Text1_12
            // 
            this._Text1_12.AcceptsReturn = true;
            this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_12.DataChanged = true;
            this._Text1_12.DataField = "lgrtrn.state_";
            this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_12.HasChangeHistory = false;
            this._Text1_12.HasSecurity = false;
            this._Text1_12.HideCaret = false;
            this._Text1_12.IsGridTextBox = false;
            this._Text1_12.KillF7Default = false;
            this._Text1_12.Location = new System.Drawing.Point(440, 222);
            this._Text1_12.MaxLength = 0;
            this._Text1_12.Name = "_Text1_12";
            this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_12.SelectTextOnEnter = true;
            this._Text1_12.Size = new System.Drawing.Size(40, 23);
            this._Text1_12.SuppressMessages = false;
            this._Text1_12.SuppressSelectOnFocus = false;
            this._Text1_12.TabIndex = 14;
            this._Text1_12.Tag = " ";
            this._Text1_12.Text = "Ste";
            this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = true;
            this._Text1_4.DataField = "lgrtrn.zipcde";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HasSecurity = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(550, 222);
            this._Text1_4.MaximumSize = new System.Drawing.Size(140, 23);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.MinimumSize = new System.Drawing.Size(40, 23);
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(90, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 15;
            this._Text1_4.Tag = " ";
            this._Text1_4.Text = "Zip";
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_20
            // 
            this._Text1_20.AcceptsReturn = true;
            this._Text1_20.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_20.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_20.DataChanged = true;
            this._Text1_20.DataField = "lgrtrn.payee2";
            this._Text1_20.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_20.HasChangeHistory = false;
            this._Text1_20.HasSecurity = false;
            this._Text1_20.HideCaret = false;
            this._Text1_20.IsGridTextBox = false;
            this._Text1_20.KillF7Default = false;
            this._Text1_20.Location = new System.Drawing.Point(440, 114);
            this._Text1_20.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_20.MaxLength = 0;
            this._Text1_20.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_20.Name = "_Text1_20";
            this._Text1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_20.SelectTextOnEnter = true;
            this._Text1_20.Size = new System.Drawing.Size(200, 23);
            this._Text1_20.SuppressMessages = false;
            this._Text1_20.SuppressSelectOnFocus = false;
            this._Text1_20.TabIndex = 10;
            this._Text1_20.Tag = " ";
            this._Text1_20.Text = "Payee2";
            this._Text1_20.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_20.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_20.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_20.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Combo1
            // 
            this.Combo1.BackColor = System.Drawing.SystemColors.Window;
            this.Combo1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Combo1.DataChanged = false;
            this.Combo1.DataField = "lgrtrn.status";
            this.Combo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Combo1.DropDownStyleIsDropDown = false;
            this.Combo1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Combo1.HasChangeHistory = false;
            this.Combo1.HasSecurity = false;
            this.Combo1.Location = new System.Drawing.Point(750, 60);
            this.Combo1.Name = "Combo1";
            this.Combo1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Combo1.Size = new System.Drawing.Size(100, 23);
            this.Combo1.TabIndex = 16;
            this.Combo1.Tag = "";
            this.Combo1.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
            this.Combo1.Click += new System.EventHandler(this.combo1_Click);
            this.Combo1.Enter += new System.EventHandler(this.Combo1_Enter);
            this.Combo1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo1_KeyDown);
            this.Combo1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
            // 
            // _Text1_10
            // 
            this._Text1_10.AcceptsReturn = true;
            this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_10.DataChanged = true;
            this._Text1_10.DataField = "mscfld.lgr1_1";
            this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_10.HasChangeHistory = false;
            this._Text1_10.HasSecurity = false;
            this._Text1_10.HideCaret = false;
            this._Text1_10.IsGridTextBox = false;
            this._Text1_10.KillF7Default = false;
            this._Text1_10.Location = new System.Drawing.Point(115, 60);
            this._Text1_10.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_10.MaxLength = 0;
            this._Text1_10.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_10.Name = "_Text1_10";
            this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_10.SelectTextOnEnter = true;
            this._Text1_10.Size = new System.Drawing.Size(200, 23);
            this._Text1_10.SuppressMessages = false;
            this._Text1_10.SuppressSelectOnFocus = false;
            this._Text1_10.TabIndex = 1;
            this._Text1_10.Tag = " ";
            this._Text1_10.Text = "Account#";
            this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_9
            // 
            this._Text1_9.AcceptsReturn = true;
            this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_9.DataChanged = true;
            this._Text1_9.DataField = "lgrtrn.srcnum";
            this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_9.HasChangeHistory = false;
            this._Text1_9.HasSecurity = false;
            this._Text1_9.HideCaret = false;
            this._Text1_9.IsGridTextBox = false;
            this._Text1_9.KillF7Default = false;
            this._Text1_9.Location = new System.Drawing.Point(129, 2);
            this._Text1_9.MaxLength = 0;
            this._Text1_9.Name = "_Text1_9";
            this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_9.SelectTextOnEnter = true;
            this._Text1_9.Size = new System.Drawing.Size(41, 23);
            this._Text1_9.SuppressMessages = false;
            this._Text1_9.SuppressSelectOnFocus = false;
            this._Text1_9.TabIndex = 18;
            this._Text1_9.Tag = " ND";
            this._Text1_9.Text = "Source";
            this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_9.Visible = false;
            this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_11
            // 
            this._Text1_11.AcceptsReturn = true;
            this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_11.DataChanged = true;
            this._Text1_11.DataField = "lgrtrn.ctynme";
            this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_11.HasChangeHistory = false;
            this._Text1_11.HasSecurity = false;
            this._Text1_11.HideCaret = false;
            this._Text1_11.IsGridTextBox = false;
            this._Text1_11.KillF7Default = false;
            this._Text1_11.Location = new System.Drawing.Point(440, 195);
            this._Text1_11.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_11.MaxLength = 0;
            this._Text1_11.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_11.Name = "_Text1_11";
            this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_11.SelectTextOnEnter = true;
            this._Text1_11.Size = new System.Drawing.Size(200, 23);
            this._Text1_11.SuppressMessages = false;
            this._Text1_11.SuppressSelectOnFocus = false;
            this._Text1_11.TabIndex = 13;
            this._Text1_11.Tag = " ";
            this._Text1_11.Text = "City";
            this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_8
            // 
            this._Text1_8.AcceptsReturn = true;
            this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_8.DataChanged = true;
            this._Text1_8.DataField = "lgrtrn.vndnum";
            this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HasSecurity = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new System.Drawing.Point(440, 60);
            this._Text1_8.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new System.Drawing.Size(200, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 8;
            this._Text1_8.Tag = " ";
            this._Text1_8.Text = "Vendor#";
            this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Frame_Total
            // 
            this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
            this.Frame_Total.Controls.Add(this.label1);
            this.Frame_Total.Controls.Add(this._Text1_25);
            this.Frame_Total.Controls.Add(this._Text1_16);
            this.Frame_Total.Controls.Add(this._Text1_13);
            this.Frame_Total.Controls.Add(this._Text1_32);
            this.Frame_Total.Controls.Add(this._Text1_9);
            this.Frame_Total.CurrentX = 0;
            this.Frame_Total.CurrentY = 0;
            this.Frame_Total.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame_Total.DataField = "";
            this.Frame_Total.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Frame_Total.DrawMode = 0;
            this.Frame_Total.DrawStyle = 0;
            this.Frame_Total.DrawWidth = 1;
            this.Frame_Total.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame_Total.FillStyle = 0;
            this.Frame_Total.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame_Total.Location = new System.Drawing.Point(0, 453);
            this.Frame_Total.MouseIcon = null;
            this.Frame_Total.Name = "Frame_Total";
            this.Frame_Total.PaintBackground = true;
            this.Frame_Total.Redraw = true;
            this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame_Total.Size = new System.Drawing.Size(864, 27);
            this.Frame_Total.TabIndex = 28;
            this.Frame_Total.Text = "Frame2";
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
            | System.Drawing.StringFormatFlags.NoClip);
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this.Frame_Total.TextWidthStringFormat = stringFormat1;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Location = new System.Drawing.Point(433, 3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 18);
            this.label1.TabIndex = 35;
            this.label1.Text = "Net Check";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_25
            // 
            this._Text1_25.AcceptsReturn = true;
            this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_25.DataChanged = true;
            this._Text1_25.DataField = "mscfld.bal1_1";
            this._Text1_25.Enabled = false;
            this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_25.HasChangeHistory = false;
            this._Text1_25.HasSecurity = false;
            this._Text1_25.HideCaret = false;
            this._Text1_25.IsGridTextBox = false;
            this._Text1_25.KillF7Default = false;
            this._Text1_25.Location = new System.Drawing.Point(215, 0);
            this._Text1_25.MaxLength = 0;
            this._Text1_25.Name = "_Text1_25";
            this._Text1_25.ReadOnly = true;
            this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_25.SelectTextOnEnter = true;
            this._Text1_25.Size = new System.Drawing.Size(100, 23);
            this._Text1_25.SuppressMessages = false;
            this._Text1_25.SuppressSelectOnFocus = false;
            this._Text1_25.TabIndex = 34;
            this._Text1_25.Tag = "";
            this._Text1_25.Text = "Acct Balance";
            this._Text1_25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_25.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_25.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_16
            // 
            this._Text1_16.AcceptsReturn = true;
            this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_16.DataChanged = true;
            this._Text1_16.DataField = "lgrtrn.usrnme";
            this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_16.HasChangeHistory = false;
            this._Text1_16.HasSecurity = false;
            this._Text1_16.HideCaret = false;
            this._Text1_16.IsGridTextBox = false;
            this._Text1_16.KillF7Default = false;
            this._Text1_16.Location = new System.Drawing.Point(92, 2);
            this._Text1_16.MaxLength = 0;
            this._Text1_16.Name = "_Text1_16";
            this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_16.SelectTextOnEnter = true;
            this._Text1_16.Size = new System.Drawing.Size(31, 23);
            this._Text1_16.SuppressMessages = false;
            this._Text1_16.SuppressSelectOnFocus = false;
            this._Text1_16.TabIndex = 33;
            this._Text1_16.Tag = " ND";
            this._Text1_16.Text = "User";
            this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_16.Visible = false;
            this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_13
            // 
            this._Text1_13.AcceptsReturn = true;
            this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_13.DataChanged = true;
            this._Text1_13.DataField = "lgrtrn.entdte";
            this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_13.HasChangeHistory = false;
            this._Text1_13.HasSecurity = false;
            this._Text1_13.HideCaret = false;
            this._Text1_13.IsGridTextBox = false;
            this._Text1_13.KillF7Default = false;
            this._Text1_13.Location = new System.Drawing.Point(3, 2);
            this._Text1_13.MaxLength = 0;
            this._Text1_13.Name = "_Text1_13";
            this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_13.SelectTextOnEnter = true;
            this._Text1_13.Size = new System.Drawing.Size(45, 23);
            this._Text1_13.SuppressMessages = false;
            this._Text1_13.SuppressSelectOnFocus = false;
            this._Text1_13.TabIndex = 31;
            this._Text1_13.Tag = " ND";
            this._Text1_13.Text = "Entered";
            this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_13.Visible = false;
            this._Text1_13.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_13.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_32
            // 
            this._Text1_32.AcceptsReturn = true;
            this._Text1_32.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_32.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_32.DataChanged = true;
            this._Text1_32.DataField = "lgrtrn.chkamt";
            this._Text1_32.Enabled = false;
            this._Text1_32.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_32.HasChangeHistory = false;
            this._Text1_32.HasSecurity = false;
            this._Text1_32.HideCaret = false;
            this._Text1_32.IsGridTextBox = false;
            this._Text1_32.KillF7Default = false;
            this._Text1_32.Location = new System.Drawing.Point(540, 0);
            this._Text1_32.MaxLength = 0;
            this._Text1_32.Name = "_Text1_32";
            this._Text1_32.ReadOnly = true;
            this._Text1_32.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_32.SelectTextOnEnter = true;
            this._Text1_32.Size = new System.Drawing.Size(100, 23);
            this._Text1_32.SuppressMessages = false;
            this._Text1_32.SuppressSelectOnFocus = false;
            this._Text1_32.TabIndex = 29;
            this._Text1_32.Tag = "N";
            this._Text1_32.Text = "Net Check";
            this._Text1_32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_32.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_32.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_32.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_32.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_32.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_33
            // 
            this._Text1_33.AcceptsReturn = true;
            this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_33.DataChanged = true;
            this._Text1_33.DataField = "lgrtrn.ntetxt";
            this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_33.HasChangeHistory = false;
            this._Text1_33.HasSecurity = false;
            this._Text1_33.HideCaret = false;
            this._Text1_33.IsGridTextBox = false;
            this._Text1_33.KillF7Default = false;
            this._Text1_33.Location = new System.Drawing.Point(748, 141);
            this._Text1_33.MaxLength = 0;
            this._Text1_33.Multiline = true;
            this._Text1_33.Name = "_Text1_33";
            this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_33.SelectTextOnEnter = true;
            this._Text1_33.Size = new System.Drawing.Size(101, 17);
            this._Text1_33.SuppressMessages = false;
            this._Text1_33.SuppressSelectOnFocus = false;
            this._Text1_33.TabIndex = 17;
            this._Text1_33.Tag = "ND";
            this._Text1_33.Text = "Notes (Not visible)\r\n";
            this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_33.Visible = false;
            this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_14
            // 
            this._Text1_14.AcceptsReturn = true;
            this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_14.DataChanged = true;
            this._Text1_14.DataField = "lgrtrn.pchord";
            this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_14.HasChangeHistory = false;
            this._Text1_14.HasSecurity = false;
            this._Text1_14.HideCaret = false;
            this._Text1_14.IsGridTextBox = false;
            this._Text1_14.KillF7Default = false;
            this._Text1_14.Location = new System.Drawing.Point(115, 222);
            this._Text1_14.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_14.MaxLength = 0;
            this._Text1_14.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_14.Name = "_Text1_14";
            this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_14.SelectTextOnEnter = true;
            this._Text1_14.Size = new System.Drawing.Size(200, 23);
            this._Text1_14.SuppressMessages = false;
            this._Text1_14.SuppressSelectOnFocus = false;
            this._Text1_14.TabIndex = 7;
            this._Text1_14.Tag = " ";
            this._Text1_14.Text = "Reference#";
            this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "lgrtrn.addrs2";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HasSecurity = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(440, 168);
            this._Text1_6.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(200, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 12;
            this._Text1_6.Tag = " ";
            this._Text1_6.Text = "Address2";
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = true;
            this._Text1_5.DataField = "lgrtrn.addrs1";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(440, 141);
            this._Text1_5.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(200, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 11;
            this._Text1_5.Tag = " ";
            this._Text1_5.Text = "Address1";
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_18
            // 
            this._Text1_18.AcceptsReturn = true;
            this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_18.DataChanged = true;
            this._Text1_18.DataField = "lgrtrn.usrdf2";
            this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_18.HasChangeHistory = false;
            this._Text1_18.HasSecurity = false;
            this._Text1_18.HideCaret = false;
            this._Text1_18.IsGridTextBox = false;
            this._Text1_18.KillF7Default = false;
            this._Text1_18.Location = new System.Drawing.Point(115, 195);
            this._Text1_18.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_18.MaxLength = 0;
            this._Text1_18.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_18.Name = "_Text1_18";
            this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_18.SelectTextOnEnter = true;
            this._Text1_18.Size = new System.Drawing.Size(200, 23);
            this._Text1_18.SuppressMessages = false;
            this._Text1_18.SuppressSelectOnFocus = false;
            this._Text1_18.TabIndex = 6;
            this._Text1_18.Tag = " ";
            this._Text1_18.Text = "User Defined #2";
            this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_18.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_18.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_17
            // 
            this._Text1_17.AcceptsReturn = true;
            this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_17.DataChanged = true;
            this._Text1_17.DataField = "lgrtrn.usrdf1";
            this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_17.HasChangeHistory = false;
            this._Text1_17.HasSecurity = false;
            this._Text1_17.HideCaret = false;
            this._Text1_17.IsGridTextBox = false;
            this._Text1_17.KillF7Default = false;
            this._Text1_17.Location = new System.Drawing.Point(115, 168);
            this._Text1_17.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_17.MaxLength = 0;
            this._Text1_17.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_17.Name = "_Text1_17";
            this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_17.SelectTextOnEnter = true;
            this._Text1_17.Size = new System.Drawing.Size(200, 23);
            this._Text1_17.SuppressMessages = false;
            this._Text1_17.SuppressSelectOnFocus = false;
            this._Text1_17.TabIndex = 5;
            this._Text1_17.Tag = " ";
            this._Text1_17.Text = "User Defined #1";
            this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "lgrtrn.dscrpt";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(115, 141);
            this._Text1_7.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(200, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 4;
            this._Text1_7.Tag = " ";
            this._Text1_7.Text = "Description";
            this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "lgrtrn.payee1";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(440, 87);
            this._Text1_3.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(200, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 9;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "Payee1";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "lgrtrn.trndte";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(115, 114);
            this._Text1_2.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(200, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 3;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "Check Date";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "mscfld.chk1_1";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(115, 87);
            this._Text1_1.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(200, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 2;
            this._Text1_1.Tag = " ";
            this._Text1_1.Text = "Check#";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.Control;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new System.Drawing.Point(0, 480);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(864, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 27;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(793, 17);
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel_GridSum
            // 
            this.toolStripStatusLabel_GridSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_GridSum.ForeColor = System.Drawing.SystemColors.GrayText;
            this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
            this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
            this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(864, 27);
            this.mbToolBar1.TabIndex = 39;
            this.mbToolBar1.TabStop = false;
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(608, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 188;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // Frm1_1
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(864, 502);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this.Frame_Total);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this.Grid1);
            this.Controls.Add(this.Combo1);
            this.Controls.Add(this._Text1_33);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this._Text1_14);
            this.Controls.Add(this._Text1_18);
            this.Controls.Add(this._Text1_17);
            this.Controls.Add(this._Text1_7);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Text1_10);
            this.Controls.Add(this._Text1_4);
            this.Controls.Add(this._Text1_12);
            this.Controls.Add(this._Text1_11);
            this.Controls.Add(this._Text1_6);
            this.Controls.Add(this._Text1_5);
            this.Controls.Add(this._Text1_20);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this._Text1_8);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.HelpContextID = 4501;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(26, 93);
            this.MinimumSize = new System.Drawing.Size(780, 430);
            this.Name = "Frm1_1";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm1_1";
            this.Text = "1-1 Checks and Bank Charges";
            this.Activated += new System.EventHandler(this.Frm1_1_Activated);
            this.Closed += new System.EventHandler(this.Frm1_1_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm1_1_FormClosing);
            this.Load += new System.EventHandler(this.Frm1_1_Load);
            this.Shown += new System.EventHandler(this.Frm1_1_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(Frm1_1_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(Frm1_1_DragEnter);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm1_1_KeyPress);
            this.Resize += new System.EventHandler(this.Frm1_1_Resize);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame_Total.ResumeLayout(false);
            this.Frame_Total.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Array sizes follow the highest index used: Text1 has 34 slots, and the designer fills
        /// 1–14, 16–18, 20, 25, 32 and 33. Text1[1] is the check number, [2] the date, [8] the
        /// vendor, [10] the account, [25] the balance, [32] the total and [33] the hidden notes.
        /// </summary>
        public System.Windows.Forms.Button[] Btn_Wnd = new System.Windows.Forms.Button[1];
        public System.Windows.Forms.Button[] Btn_Gtx = new System.Windows.Forms.Button[2];
        public System.Windows.Forms.Button[] Btn_Sht = new System.Windows.Forms.Button[1];
        public MasterBuilder.CodePort.Controls.VbxTextBox[] Text1 = new MasterBuilder.CodePort.Controls.VbxTextBox[34];
        public System.Windows.Forms.ToolStripItem[] Mnu_Pop = new System.Windows.Forms.ToolStripItem[1];
        private void InitializeBtn_Wnd()
        {
            this.Btn_Wnd[0] = _Btn_Wnd_0;
        }
        private void InitializeText1()
        {
            this.Text1[12] = _Text1_12;
            this.Text1[4] = _Text1_4;
            this.Text1[20] = _Text1_20;
            this.Text1[10] = _Text1_10;
            this.Text1[9] = _Text1_9;
            this.Text1[11] = _Text1_11;
            this.Text1[8] = _Text1_8;
            this.Text1[25] = _Text1_25;
            this.Text1[16] = _Text1_16;
            this.Text1[13] = _Text1_13;
            this.Text1[32] = _Text1_32;
            this.Text1[33] = _Text1_33;
            this.Text1[14] = _Text1_14;
            this.Text1[6] = _Text1_6;
            this.Text1[5] = _Text1_5;
            this.Text1[18] = _Text1_18;
            this.Text1[17] = _Text1_17;
            this.Text1[7] = _Text1_7;
            this.Text1[3] = _Text1_3;
            this.Text1[2] = _Text1_2;
            this.Text1[1] = _Text1_1;
        }
        private void InitializeBtn_Gtx()
        {
            this.Btn_Gtx[1] = _Btn_Gtx_1;
        }
        private void InitializeMnu_Pop()
        {
            this.Mnu_Pop[0] = _Mnu_Pop_0;
        }
        private void InitializeBtn_Sht()
        {
            this.Btn_Sht[0] = _Btn_Sht_0;
        }
        #endregion

        /// <summary>
        /// Resize is ignored during InitializeComponent. Otherwise the overlay is realigned with
        /// painting off, the text boxes are resized and moved, and the title is rebuilt for the new
        /// width.
        /// </summary>
        private void Frm1_1_Resize(object sender, EventArgs e)
        {
            if (isInitializingComponent)
                return;

            // stop it from drawing while we work
            this.Grid1.Redraw = false;
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            this.Grid1.Redraw = true;

            CompressTheForm();

            // update form title
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
        }

        /// <summary>
        /// Every text box shrinks or grows by half the gap between the design width and the current
        /// width, with integer division. At factor 1, a width of 800 gives a gap of 90 and boxes of
        /// 155, and a width of 990 gives a gap of -100 and boxes of 250. Boxes with a MinimumSize
        /// or MaximumSize of 150 and 250 stay in that range.
        /// </summary>
        private void CompressTheForm()
        {
            // determine how much smaller this is compared to the orginal design size
            int iWidthDelta = formDesignWidth - this.Width;

            Text1[10].Width = textBoxDesignWidth - (iWidthDelta / 2);    // account

            // compress the left edit controls
            Text1[1].Width = textBoxDesignWidth - (iWidthDelta / 2);     // cheque#
            Text1[2].Width = textBoxDesignWidth - (iWidthDelta / 2);     // Cheqe date
            Text1[7].Width = textBoxDesignWidth - (iWidthDelta / 2);     // Description
            Text1[17].Width = textBoxDesignWidth - (iWidthDelta / 2);     // User Defined # 1
            Text1[18].Width = textBoxDesignWidth - (iWidthDelta / 2);     // User Defined# 2
            Text1[14].Width = textBoxDesignWidth - (iWidthDelta / 2);     // Reference

            //compress the right edit controls
            Text1[8].Width = textBoxDesignWidth - (iWidthDelta / 2);     // vendor #
            Text1[3].Width = textBoxDesignWidth - (iWidthDelta / 2);     // Payee 1
            Text1[20].Width = textBoxDesignWidth - (iWidthDelta / 2);     // payee 2
            Text1[5].Width = textBoxDesignWidth - (iWidthDelta / 2);     // Address1
            Text1[6].Width = textBoxDesignWidth - (iWidthDelta / 2);     // Address2
            Text1[11].Width = textBoxDesignWidth - (iWidthDelta / 2);     // city
            Text1[4].Width = zipCodeTextBoxDesignWidth - (iWidthDelta / 2);     // Zip code

            // The second column starts 125 design pixels right of the check number box; state, and
            // zip 110 after it, take the same left edge logic.
            int iNewLeft = Text1[1].Left + Text1[1].Width + spaceBeforeColumnTwo;
            Text1[8].Left = iNewLeft;    // vendor 8
            Text1[3].Left = iNewLeft;     // Payee 1 (3)
            Text1[20].Left = iNewLeft;    // Payee 2 (20)
            Text1[5].Left = iNewLeft;    // Address1 (5)
            Text1[6].Left = iNewLeft;     // Address2 (6)
            Text1[11].Left = iNewLeft;    // City (11)
            Text1[12].Left = iNewLeft;    // state (12)
            // Zip code (4), is the wrong text box width but we can reset the left a little to make it fit properly
            Text1[4].Left = Text1[12].Left + zipCodeTextBoxOffset;   // zipcode (4)

            // The status combo follows the vendor box, 110 design pixels to its right.
            int iCombo1Left = Text1[8].Left + Text1[8].Width + spaceBeforeColumnThree;
            Combo1.Left = iCombo1Left;
        }

        /// <summary>
        /// On first showing, the layout and title are fitted to the actual size. The attachment
        /// manager is populated for lgrtrn under the check number text, and the preset cash account
        /// is filled in with Changes cleared so the prefill is not an unsaved edit.
        /// </summary>
        private void Frm1_1_Shown(object sender, EventArgs e)
        {
            CompressTheForm();

            // update form title
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);

            using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                _dropMan.Populate("lgrtrn", 0, "lgrtrn", 0, Text1[1].Text.Trim(), "");
                if (_AddTranCashAccount > 0)
                {
                    string sCashAccountDescription = MiddleMan.GetField(connection, "lgract", "lngnme", _AddTranCashAccount.ToString(), "recnum");

                    Text1[10].Text = _AddTranCashAccount.ToString() + " - " + sCashAccountDescription;
                    Changes = 0;

                }
            }
        }

        private void Frm1_1_DragEnter(object sender, DragEventArgs e)
        {
            // The attachment manager decides the drag effect shown over the form.
            _dropMan.SetEffect(ref e);
        }

        private void Frm1_1_DragDrop(object sender, DragEventArgs e)
        {
            // Stored files bold the attachment button and mark the entry dirty; attachments are
            // written only with the next save.
            if (_dropMan.StoreFiles(e))
            {
                FormManager.Frm_Load_Attachment_Button(true, this);
                Changes = -1;
            }
        }

        private void Mnu_TransferFunds_Click(object sender, EventArgs e)
        {
            // A menu Tag is a security key; when FormActionRestrictedSecurity reports a
            // restriction the transfer dialog is not opened.
            if (((ToolStripMenuItem)sender).Tag != null &&
                FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)sender).Tag.ToString()))
            {
                return;
            }

            using (var ft = new TransferFunds())
            {
                // The transfer dialog posts by itself; this form only confirms an OK result and
                // its own entry is untouched.
                ft.ShowDialog();
                if (ft.DialogResult == DialogResult.OK)
                {
                    MBMessageBox.mbMsgBox("Transfer posted");
                }
            }
        }

        private void Mnu_Attachments_Click(object sender, EventArgs e)
        {
            bool bNeedsBoldFont = false;

            // The attachment manager is keyed to the current check number before the dialog opens.
            _dropMan.UpdateParentOwner(0, 0, Text1[1].Text.Trim());
            Attachments.DefInstance.SetDropManager(_dropMan);
            FormManager.Frm_Shw_Frm(Attachments.DefInstance, 1);

            // Changes made in the dialog mark the entry dirty, and the button is bold only while
            // undeleted attachments remain.
            if (_dropMan.Changes)
            {
                this.Changes = -1;
            }

            if (this._dropMan.HasUndeletedItems())
            {
                bNeedsBoldFont = true;
            }

            FormManager.Frm_Load_Attachment_Button(bNeedsBoldFont, this);
        }

        /// <summary>
        /// Connect event handlers to the menu items so the security key event can be captured. 
        /// This has to be done manually because they are in a drop-down and do
        /// not have their own key event handler.
        /// </summary>
        /// <param name="menuItem"></param>
        private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Walks the menu tree recursively. A drop-down gets DropDownItem_KeyDown when it holds
            // a tagged leaf item; removing before adding keeps one subscription per drop-down
            // however many tagged items it has.
            for (var index = 0; index < menuItem.DropDownItems.Count; index++)
            {
                if (!(menuItem.DropDownItems[index] is ToolStripSeparator) &&
                    menuItem.DropDownItems[index] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[index]).DropDownItems.Count > 0)
                    {
                        // Recurse for sub-drop downs.
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[index]);
                    }
                    else if (menuItem.DropDownItems[index].Tag != null)
                    {
                        // Assign once to the drop-down and it will be called by all the menu items in that drop-down.
                        menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                        menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of AddMenuItemHandlers that detaches the same handlers on close.
        /// </summary>
        private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (var index = 0; index < menuItem.DropDownItems.Count; index++)
            {
                if (!(menuItem.DropDownItems[index] is ToolStripSeparator) &&
                    menuItem.DropDownItems[index] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[index]).DropDownItems.Count > 0)
                    {
                        // Recurse for sub-drop downs.
                        RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[index]);
                    }
                    else if (menuItem.DropDownItems[index].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }

        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            // CheckOnClick has already toggled the item, so Checked is the new state. Turning the
            // view on with unsaved work asks Yes, No or Cancel: Yes saves and backs out if Changes
            // stays set, No clears Changes and starts a new entry (clearing first means New_Rcd
            // does not prompt), and Cancel unchecks the item.
            if (this.Mnu_ViewSecurity.Checked)
            {
                if (Changes != 0)
                {
                    string bullet = Convert.ToChar(8226).ToString();
                    string message = "This record contains unsaved changes. Do you want to save these changes before viewing security?" + "\n\n" +
                                     "   " + bullet + " Click Yes to save your changes." + "\n" +
                                     "   " + bullet + " Click No to discard your changes." + "\n" +
                                     "   " + bullet + " Click Cancel to return to the record without viewing security.";
                    var result = (DialogResult)MBMessageBox.mbMsgBox(message, MBMessageBox.YES_NO_CANCEL);
                    if (result == DialogResult.Yes)
                    {
                        Mnu_Save.PerformClick();
                        if (Changes != 0)
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        Changes = 0;
                        New_Rcd();
                    }
                    else
                    {
                        // When X is pressed, just cancel the action
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }

                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, MainMenu1);
            }
            else
            {
                // Leaving the view clears the indicators and starts a new entry.
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
                Mnu_New_Click(Mnu_New, eventArgs);
            }
        }

        private void Frm1_1_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            // Any key press the form receives is checked while security view is on; blocked keys
            // are marked handled and a reminder is offered.
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage = false)
        {
            // Entry is blocked while security view is on unless Text1[0] is the active control or
            // the key is 'v' (code 118). Answering Yes clicks the security item again, which turns
            // the view off.
            if (IsShowingSecurity && (this.ActiveControl != Text1[0]) && (KeyAscii != Convert.ToChar("v")))
            {
                if (showMessage &&
                    ((DialogResult)MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security." + "\n\n" +
                                                         "Do you want to exit this mode and return to normal entry mode?", 
                                                         MBMessageBox.YES_NO)) == DialogResult.Yes)
                {
                    Mnu_ViewSecurity.PerformClick();
                }

                return true;
            }

            return false;
        }

        private void SetPeriodFromDate(NorveTor.SQL.Connection connection)
        {
            // The posting period on the toolbar is set from the check date text.
            FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text);
        }

        private void SetPeriodToCompanyDefault(NorveTor.SQL.Connection connection)
        {
            // The toolbar changes to the default period and current fiscal year only when
            // UsePeriodSetFromDate is set.
            if (GlobalConstants.UsePeriodSetFromDate)
            {
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }

        /// <summary>
        /// ImportantNotes's VisibleChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // When the panel hides while it held focus, focus moves to the next tab stop instead
            // of being lost.
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        private void DisplayImportantNote(string existingNotes = "")
        {
            // Empty notes hide the panel. Otherwise GetImportantNotes compares the new notes with
            // the earlier text, and only a non-empty result is placed in the panel.
            if (string.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            var importantNotes = MBString.GetImportantNotes(Text1[33].Text, existingNotes);
            if (!string.IsNullOrEmpty(importantNotes))
            {
                ImportantNotes.SetText(importantNotes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        /// <summary>
        /// Allow user to exit Important Notes dialog with Enter or ESC
        /// </summary>
        /// <param name="msg"></param>
        /// <param name="keyData"></param>
        /// <returns></returns>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Focus is recorded before the panel may be hidden, because setting Visible false
            // raises VisibleChanged, which reads this flag. While the panel is visible, Enter and
            // Escape hide it and are consumed.
            this.focusOnImportantNotes = this.ActiveControl == ImportantNotes;
            if (this.ImportantNotes.Visible)
            {
                if (keyData == Keys.Enter || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
