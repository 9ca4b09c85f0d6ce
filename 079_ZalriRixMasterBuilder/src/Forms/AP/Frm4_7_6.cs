/*
 * Lets a user pay a credit card issuer from a cash ledger account and post the payment as one
 * ledger transaction. Choosing an issuer fills the remit-to boxes from the crcard table and loads
 * a grid with one row per subaccount: its ending balance and an amount worked out from uncleared
 * current-year and prior-year activity. The user types amounts into the To Pay column (column 6),
 * and that column's total is shown in Text1[32]. Mnu_Save_Click first checks permission, a nonzero
 * To Pay amount, the posting period and whether the check number was used before, then calls
 * Save4_7_6. Save4_7_6 writes the header, the grid lines and the account's next check number in
 * one transaction and then resets the form through New. The shared Changes field marks unsaved
 * edits, and New, Exit, Print, Security view and closing all prompt on it and reuse the save path.
 */
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.HelpViewer;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	using GL = ZalriRix.BusinessLogic.GL;
    /// <summary>
    /// Form class built on VbxForm; the Text1, Label1 and button arrays stand in for control arrays
    /// and are filled after InitializeComponent creates the individual controls.
    /// </summary>
    internal class Frm4_7_6
        : VbxForm
    {
        #region Properties

        /// <summary>
        /// Shared instance returned by DefInstance; the getter replaces it when it is null or
        /// disposed.
        /// </summary>
        static Frm4_7_6 m_vb6FormDefInstance;
        /// <summary>
        /// True only while the DefInstance getter is running the constructor, so that the
        /// constructor adopts the new object as the default instance.
        /// </summary>
        static bool m_InitializingDefInstance;

        /// <summary>
        /// Design widths scaled by dpiFactor. CompressTheForm subtracts half of how far the form is
        /// narrower than formDesignWidth from each control width.
        /// </summary>
        int formDesignWidth = (int)(740 * GlobalConstants.dpiFactor);
        int textBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
        int zipCodeTextBoxDesignWidth = (int)(90 * GlobalConstants.dpiFactor);
        int comboBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
        int spaceBeforeColumnTwo = (int)(130 * GlobalConstants.dpiFactor);
        int zipCodeTextBoxOffset = (int)(110 * GlobalConstants.dpiFactor);

        /// <summary>
        /// Table name handed to Frm_Frm_Lod; Load sets it to "lgrtrn".
        /// </summary>
        private string ThsFle = string.Empty;

        /// <summary>
        /// Save4_7_6 sends the post-date-mismatch alert only while this string is empty.
        /// </summary>
        private string TmpPthDta = string.Empty;

        /// <summary>
        /// Grid cell text captured on entering a cell; leaving the cell recomputes the To Pay total
        /// only when the text now differs.
        /// </summary>
        private string EntDta = string.Empty;

        /// <summary>
        /// Set to -1 while the pointer is over a toolbar, shortcut or lookup button, so Text1_Leave
        /// skips its validation when focus leaves for that button; 0 otherwise.
        /// </summary>
        private int LstFcs;
        /// <summary>
        /// Nonzero means unsaved edits. Helpers update it through ref parameters, an issuer click
        /// sets it to -1, and it goes back to 0 only after a commit, a New or a discard.
        /// </summary>
        private int Changes;
        /// <summary>
        /// Check amount written as chkamt, parsed back from the formatted total in Text1[32] at
        /// save time.
        /// </summary>
        private decimal NetChk;
        /// <summary>
        /// Permission value copied from GlobalConstants.PmChk at load; 0 stops non-supervisors from
        /// printing.
        /// </summary>
        private int FrmChk;
        /// <summary>
        /// Permission value passed to Sec_Msg before each save.
        /// </summary>
        private int FrmSave;
        /// <summary>
        /// Copied at load and written back to GlobalConstants.PmPrd just before the period dialog
        /// opens.
        /// </summary>
        private int FrmPrd;
        /// <summary>
        /// Passed by ref to the grid popup helpers and to Grd_Pop_Fcs, which use it to decide where
        /// focus returns after a popup item runs.
        /// </summary>
        private bool TextPop;
        /// <summary>
        /// Cash account accepted at the last Text1_Leave. The check number is refilled only when
        /// the account differs from this value.
        /// </summary>
        private decimal LastAct;
        /// <summary>
        /// True while InitializeComponent runs, so the Resize handler returns before
        /// CompressTheForm reads Text1 slots that are not filled yet.
        /// </summary>
        private bool isInitializingComponent;

        /// <summary>
        /// Context menu passed by ref to Grd_Mse_Dwn; disposed when the form closes.
        /// </summary>
        private ContextMenuStrip popup = new ContextMenuStrip();
        /// <summary>
        /// Title captured at load; GetDynamicWindowTitle builds the displayed caption from it
        /// whenever the width changes.
        /// </summary>
        private string formBasicCaption = string.Empty;
        /// <summary>
        /// When positive at Shown time, the issuer combo is preselected to this record number.
        /// </summary>
        public decimal _AddTranIssuerAccount;

        /// <summary>
        /// Each array slot number matches the suffix of the designer control placed in it, so
        /// Array.IndexOf(array, sender) yields that number. Slots with no control stay null.
        /// </summary>
        public Button[] Btn_Gtx = new Button[2];
        public Button[] Btn_Sht = new Button[1];
        public Button[] Btn_Wnd = new Button[1];
        public Label[] Label1 = new Label[11];
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        /// <summary>
        /// 34 slots, of which InitializeText1 fills 18; handlers switch on the slot number, for
        /// example 2 for check date and 10 for cash account.
        /// </summary>
        public VbxTextBox[] Text1 = new VbxTextBox[34];
        #endregion Properties
        #region Construction

        /// <summary>
        /// The default-instance setup must run before InitializeComponent, and the Initialize*
        /// calls must follow it because they read the fields it creates.
        /// </summary>
        public Frm4_7_6()
        {
            // Only the first instance can become the default. It qualifies when DefInstance is
            // building it, or when this type declares the assembly entry point.
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    // Assembly.EntryPoint is null when the assembly has no entry point; the
                    // resulting exception is logged and the form stays non-default.
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (System.Exception exc)
                    {
                        #region !!!LogMessage
                        Sage.Diagnostics.Log.Exception(exc);
                        #endregion
                    }
                }
            }

            // The flag is raised around InitializeComponent because designer size changes can
            // raise Resize before the Text1 array is populated.
            this.isInitializingComponent = true;
            InitializeComponent();
            this.isInitializingComponent = false;
            InitializeLabel1();
            InitializeBtn_Wnd();
            InitializeText1();
            InitializeBtn_Gtx();
            InitializeMnu_Pop();
            InitializeBtn_Sht();
        }

        #endregion Construction
        #region XP Theme Fixes
        private bool focusOnImportantNotes;

        /// <summary>
        /// Runs before the focused control sees a key. It records whether the notes popup owns
        /// focus so that ImportantNotes_VisibleChanged can move focus on after the popup hides.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            focusOnImportantNotes = (ActiveControl == ImportantNotes);

            if (ImportantNotes.Visible)
            {
                // Return or Escape only dismiss a visible notes popup; returning true consumes the
                // key, so it reaches neither the focused control nor Mnu_Exit.
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;    // indicate that you handled this keystroke
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion
        #region Methods

        /// <summary>
        /// Lazily creates the form. The flag makes the constructor adopt the object, and
        /// mHasDefInstance is set only after construction completes. Setting null forces a fresh
        /// form on the next get.
        /// </summary>
        public static Frm4_7_6 DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new Frm4_7_6();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        /// <summary>
        /// Display the total of the To Pay column in the totals box
        /// </summary>
        public void Dsp_Ttl()
        {
            // Grd_Ttl sums grid column 6; the format adds group separators and two decimals, so
            // 1234.5 shows as 1,234.50.
            Text1[32].Text = GridManager.Grd_Ttl(Grid1, 6).ToString("###,###,##0.00");
        }

        /// <summary>
        /// Run the add function
        /// </summary>
        private void New_Rcd()
        {
            // Frm_Ext_Msg asks about pending Changes. A result of 2 returns and keeps the record;
            // 6 saves first and returns if the save left Changes nonzero; any other result goes on
            // and discards.
            int MsgRsl = FormManager.Frm_Ext_Msg(Changes);

            switch (MsgRsl)
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, new System.EventArgs());
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            // Redraw stays off while the form is cleared and the grid reset, and is turned back on
            // before the period is set.
            Grid1.Redraw = false;

            FormManager.Frm_Clr_Frm(this, ref Changes);

            ImportantNotes.Visible = false;

            // A lone issuer is selected automatically; the selection change reloads the remit-to
            // boxes and the grid.
            if (cmbCardIssuer.Items.Count == 1)
            {
                cmbCardIssuer.SelectedIndex = 0;
            }
            else
            {
                cmbCardIssuer.SelectedIndex = -1;
            }

            GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);

            Grid1.Redraw = true;
            // A date left in Text1[2] after clearing drives the posting period; otherwise the
            // company default is applied.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (Text1[2].Text.Length > 0)
                {
                    SetPeriodFromDate(connection);
                }
                else
                {
                    SetPeriodToCompanyDefault(connection);
                }
            }
            Text1[9].Text = "1";
            NetChk = 0;
            // Zeroed after the clearing and combo selection above, which can both mark the form as
            // changed.
            Changes = 0;
            EntDta = string.Empty;
            FormManager.Frm_Set_Fcs(cmbCardIssuer);
        }

        /// <summary>
        /// Update the checking account
        /// </summary>
        /// <param name="transaction"></param>
        private void Upd_Lst_Chk(Transaction transaction)
        {
            // Reads the cash account's nxtchk inside the save transaction. It is raised to the
            // entered check number only when that number is numerically larger and passes the
            // Str_Not_Ins test against the digits. With nxtchk 1005, check 1010 stores 1010 and
            // check 1003 leaves 1005.
            decimal LstChk = 0;

            LstChk = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgract", "nxtchk", MBString.Str_Num_Val(Text1[10].Text).ToString(), "recnum"));
            //Checking number is greater than last check number
            if (MBString.Str_Num_Val(Text1[1].Text) > LstChk)
            {
                //Checking number is not a string
                //and checking number is less than max bigint(9223372036854775807)
                if (!MBString.Str_Not_Ins(0, Text1[1].Text.Trim(), "1234567890") && MBString.Str_Num_Val(Text1[1].Text) < long.MaxValue)
                {
                    MiddleMan.IsUpdatedField(transaction, "lgract", "nxtchk", Text1[1].Text, MBString.Str_Num_Val(Text1[10].Text).ToString(), "recnum", false);
                }
            }
        }

        /// <summary>
        /// Build buttons and handlers on toolbar
        /// </summary>
        private void ConfigureToolBar()
        {
            // Keeps Save, New, Notes and Print with their separators, then inserts a Period button
            // before Notes; Btn_Cmd_Click dispatches on these button names.
            mbToolBar1.RemoveAllCommandButtonsExcept(new string[] {
                "btnSave", "btnSaveSeparator",
                "btnNew", "btnFindSeparator",
                "btnNotes", "btnNotesSeparator",
                "btnPrint" });

            this.mbToolBar1.AddCommandButton(
                MBToolBar.CommandButton.Period, "btnNotes",
                MBToolBar.InsertRelation.InsertBefore, true);

            // Separators are items in the same collection, which is why each item is type-tested
            // before handlers are attached.
            foreach (System.Windows.Forms.ToolStripItem toolStripItem in this.mbToolBar1.toolStrip_CommandButtons.Items)
            {
                // All toolstrip items (buttons and separators) are added to the form, but only the buttons should have a click event handler attached
                if (toolStripItem is ToolStripButton)
                {
                    toolStripItem.Click += new System.EventHandler(this.Btn_Cmd_Click);
                    // The hover handlers set LstFcs so that leaving a text box to click a toolbar
                    // button does not run that box's validation.
                    toolStripItem.MouseEnter += new System.EventHandler(this.Btn_Cmd_MouseEnter);
                    toolStripItem.MouseLeave += new System.EventHandler(this.Btn_Cmd_MouseLeave);
                }
            }

            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                // The period button starts at the ledger default period in the current fiscal
                // year; SetPeriodFromDate in Load can replace it afterwards.
                this.mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }


        /// <summary>
        /// Figure out which command button we are on
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void Btn_Cmd_Click(object eventSender, EventArgs eventArgs)
        {
            // Menu items route here too, so toolbar and menu share one path. Frm_Nxt_Tab runs
            // before every command.
            string command = ((ToolStripButton)eventSender).Name;
            FormManager.Frm_Nxt_Tab(this);

            switch (command)
            {
                case "btnSave":
                    {
                        Mnu_Save_Click(Mnu_Save, eventArgs);
                        break;
                    }
                case "btnNew":
                    {
                        New_Rcd();
                        break;
                    }
                case "btnPeriod":
                    {
                        Mnu_Period_Click(Mnu_Period, eventArgs);
                        break;
                    }
                case "btnNotes":
                    {
                        Mnu_Notes_Click(Mnu_Notes, eventArgs);
                        break;
                    }
                case "btnPrint":
                    {
                        // Print recomputes the total first so Text1[32] matches the grid.
                        Dsp_Ttl();
                        //Print function 
                        Mnu_Print_Click(Mnu_Print, eventArgs);
                        break;
                    }
            }
        }

        /// <summary>
        /// Change the focus reference for lstFcs
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void Btn_Cmd_MouseEnter(object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        /// <summary>
        /// Change the focus reference for lstFcs
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void Btn_Cmd_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }

        private void Btn_Gtx_Click(object eventSender, EventArgs eventArgs)
        {

            // Opens the lookup for the current grid cell through the grid helper.
            GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
        }
        private void Btn_Sht_Click(object eventSender, EventArgs eventArgs)
        {

            // The button's slot number picks the same-numbered Text1 box for Frm_Sht_Clk.
            int index = Array.IndexOf(Btn_Sht, eventSender);
            FormManager.Frm_Sht_Clk(Text1[index], ref Changes);
        }

        private void Btn_Sht_MouseEnter(object eventSender, EventArgs eventArgs)
        {
            LstFcs = -1;
        }

        private void Btn_Sht_MouseLeave(object eventSender, EventArgs eventArgs)
        {
            LstFcs = 0;
        }


        /// <summary>
        /// Displays correct WindowStatic and/or Lookup Button
        /// </summary>
        /// <param name="eventSender"></param>
        /// <param name="eventArgs"></param>
        private void Btn_Wnd_Click(object eventSender, EventArgs eventArgs)
        {
            // GlobalConstants.WndSql is a shared filter for the lookup window. Slot 10 limits it
            // to accounts with acttyp 1; any other slot clears it so no earlier filter carries
            // over.
            int index = Array.IndexOf(Btn_Wnd, eventSender);
            if (index == 10)
            {
                GlobalConstants.WndSql = "lgract.acttyp = 1";
            }
            else
            {
                GlobalConstants.WndSql = string.Empty;
            }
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

        private void cmbCardIssuer_Click(object sender, EventArgs eventArgs)
        {
            // Any click on the combo marks the form as changed; SelectedIndexChanged calls this
            // too.
            Changes = -1;
        }

        private void cmbCardIssuer_Enter(object sender, EventArgs eventArgs)
        {
            FormManager.Frm_Cmb_Gfc(cmbCardIssuer);
            toolStripStatusLabel1.Text = "Select the Card Issuer Account you want to pay  |  * Selection is required";
        }

        private void cmbCardIssuer_KeyDown(object sender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // While security is shown, every key except F7 is swallowed before the combo helper
            // sees it.
            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }
            FormManager.Frm_Cmb_Dwn(cmbCardIssuer, ref KeyCode);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(cmbCardIssuer);
            }

            // When the combo has no text after a key, the form resets through the New menu.
            if (cmbCardIssuer.Text == string.Empty)
            {
                Mnu_New.PerformClick();
            }
        }

        private void cmbCardIssuer_KeyPress(object sender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Escape runs Exit, which prompts for unsaved changes before closing.
            if (KeyAscii == 27) // ESC
            {
                this.Mnu_Exit.PerformClick();
                return;
            }
            // The helper sets KeyAscii to 0 to reject a key; Handled then stops the combo from
            // using it.
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Refreshes the remit-to boxes, marks the form as changed, then reloads the grid, all on
        /// one connection.
        /// </summary>
        private void cmbCardIssuer_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                DisplayRemitTo(connection);
                // Allow the grid to display only when they click
                cmbCardIssuer_Click(eventSender, eventArgs);

                // Zero controlling account number returns no rows in grid
                DisplayGrid(connection);
            }
        }

        /// <summary>
        /// Runs only when the issuer text parses to a positive number. Rows are lgrsub subaccounts
        /// whose controlling account is that issuer, in recnum order.
        /// </summary>
        private void DisplayGrid(Connection connection)
        {
            decimal recnum = 0;
            string sql = string.Empty;
            recnum = MBString.Str_Num_Val(cmbCardIssuer.Text);
            if (recnum > 0)
            {
                string Rd_Fld = "lgrsub.recnum,lgrsub.shtnme,lgrsub.endbal";
                sql = "Select " + Rd_Fld + " from lgrsub where lgrsub.ctract = " + recnum.ToString() + " Order By lgrsub.recnum";

                RowData data = connection.ReadData(sql);
                string[] accountBalanceRow = new string[4];

                // Converting the RowData "Result set" to one column table one record string Delimited by ASCII 30 and 31
                // adding column for date and amounts in format we need to populate the grid. and updating the grid
                List<string> retrivedRows = data.GetFieldData();
                string lGridText = string.Empty;
                foreach (string retrivedRow in retrivedRows)
                {
                    // Field positions start at 1: [1] recnum, [2] shtnme, [3] endbal.
                    accountBalanceRow = MBString.ConvertToStringArray(retrivedRow);

                    // Despite the names, subaccount holds the ending balance and subaccountName
                    // holds the subaccount record number.
                    decimal subaccount = MBString.Str_Num_Val(accountBalanceRow[3]);
                    decimal subaccountName = MBString.Str_Num_Val(accountBalanceRow[1]);

                    // Ending balance less both uncleared totals. For example, 500 minus 120
                    // uncleared this year minus 30 from prior years gives 350.
                    decimal amountToPay = subaccount - UnclearedTotalForSubaccountCurrentYear(connection, recnum, subaccountName) - UnclearedTotalForSubaccountPriorYear(connection, recnum, subaccountName);

                    // A row is shown only when the balance or the computed amount is nonzero.
                    if (subaccount != 0 || amountToPay != 0)
                    {
                        // Each row is tab-separated and ends with \r. Its cells follow the
                        // Grid1.Tag field list set in Load: empty description, issuer, "subaccount
                        // - short name", balance, computed amount, then empty To Pay and user
                        // field.
                        lGridText = lGridText + "\t" + recnum.ToString() + "\t" + subaccountName.ToString() + " - " + accountBalanceRow[2] + "\t" + MBString.Str_Fmt_Num(subaccount) + "\t" + MBString.Str_Fmt_Num(amountToPay) + "\t\t" + "\r";
                    }
                }
                Grid1.Redraw = false;
                GridManager.Grd_Put(Grid1, 1, 0, 1, 0, lGridText);
                // Leaves row 1, column 6 (To Pay) as the current cell, painted with the selection
                // colors.
                Grid1.Col = 6;
                Grid1.Row = 1;
                Grid1.Redraw = true;
                Grid1.CellBackColor = Grid1.BackColorSel;
                Grid1.CellForeColor = Grid1.ForeColorSel;
            }
        }
        /// <summary>
        /// Sums ledger lines for this issuer and subaccount whose transaction is not status 3 and
        /// has zero ccrclr and ccract. Each line adds credit minus debit.
        /// </summary>
        private decimal UnclearedTotalForSubaccountCurrentYear(Connection connection, decimal ctrlAccount, decimal subAccount)
        {
            decimal totalOfUncleared = 0;
            string sql = string.Empty;

            string current_year_fields = "lgrtrn.recnum,lgtnln.dbtamt,lgtnln.crdamt";

            // lgtnln and lgrtrn appear both in the table list and in the inner join.
            sql = "Select " + current_year_fields + " from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + ctrlAccount.ToString() + " and lgtnln.subact = " + subAccount.ToString() + " and lgrtrn.status <> 3 and lgrtrn.ccrclr = 0 and lgrtrn.ccract = 0";
            string[] accountBalanceRow = new string[4];

            RowData data = connection.ReadData(sql);
            List<string> retrivedRows = data.GetFieldData();

            int index = 0;
            while (index < retrivedRows.Count)
            {
                // Fields are [1] transaction recnum, [2] debit, [3] credit. Adjacent rows with the
                // same recnum are added together as one group.
                accountBalanceRow = MBString.ConvertToStringArray(retrivedRows[index]);

                decimal CheckNumber = MBString.Str_Num_Val(accountBalanceRow[1]);
                decimal Next_CheckNumber = MBString.Str_Num_Val(accountBalanceRow[1]);

                decimal debit = 0; decimal credit = 0;
                // For example, rows (7, 10, 0), (7, 0, 50), (9, 0, 20) give 50-10=40 for group 7
                // and 20 for group 9, a total of 60.
                while (CheckNumber == Next_CheckNumber)
                {
                    debit += MBString.Str_Num_Val(accountBalanceRow[2]);
                    credit += MBString.Str_Num_Val(accountBalanceRow[3]);

                    index = index + 1;

                    if (index < retrivedRows.Count)
                    {
                        accountBalanceRow = MBString.ConvertToStringArray(retrivedRows[index]);
                        CheckNumber = MBString.Str_Num_Val(accountBalanceRow[1]);
                    }
                    else
                    {
                        // -1 ends the inner loop once no rows remain, and the outer loop then
                        // stops as well.
                        CheckNumber = -1;
                    }
                }
                totalOfUncleared = totalOfUncleared + credit - debit;
            }
            return totalOfUncleared;
        }
        /// <summary>
        /// Sums prior-year rows from pricrd for this issuer and subaccount with status not 3 and
        /// zero ccrclr and active.
        /// </summary>
        private decimal UnclearedTotalForSubaccountPriorYear(Connection connection, decimal ctrlAccount, decimal subAccount)
        {
            decimal totalOfUncleared = 0;
            string sql = string.Empty;

            string prior_year_fields = "dbtamt,crdamt";

            sql = "Select " + prior_year_fields + " From pricrd where issuer = " + ctrlAccount.ToString() + " and subact = " + subAccount.ToString() + " and status <> 3 and ccrclr = 0 and active = 0";

            string[] accountBalanceRow = new string[3];
            RowData data = connection.ReadData(sql);
            List<string> retrivedRows = data.GetFieldData();

            foreach (string retrivedRow in retrivedRows)
            {
                accountBalanceRow = MBString.ConvertToStringArray(retrivedRow);

                // [1] is dbtamt and [2] is crdamt. Each row adds the absolute credit less the
                // debit, so dbtamt 5 and crdamt -40 add 35.
                totalOfUncleared = totalOfUncleared + (decimal)Math.Abs((double)MBString.Str_Num_Val(accountBalanceRow[2])) - MBString.Str_Num_Val(accountBalanceRow[1]);
            }
            return totalOfUncleared;
        }
        /// <summary>
        /// GetField returns the six crcard fields tab-separated in the listed order. Each
        /// Str_Nxt_Stx call consumes the next one, so the assignments must stay in that order:
        /// payee, two address lines, city, state, zip.
        /// </summary>
        private void DisplayRemitTo(Connection connection)
        {
            decimal recnum = 0;
            recnum = MBString.Str_Num_Val(cmbCardIssuer.Text);
            if (recnum > 0)
            {
                string retrivedRow = MiddleMan.GetField(connection, "crcard", "payee1,addrs1,addrs2,ctynme,state_,zipcde", recnum.ToString(), "recnum");
                Text1[3].Text = MBString.Str_Nxt_Stx(ref retrivedRow, "\t");
                Text1[5].Text = MBString.Str_Nxt_Stx(ref retrivedRow, "\t");
                Text1[6].Text = MBString.Str_Nxt_Stx(ref retrivedRow, "\t");
                Text1[11].Text = MBString.Str_Nxt_Stx(ref retrivedRow, "\t");
                Text1[12].Text = MBString.Str_Nxt_Stx(ref retrivedRow, "\t");
                Text1[4].Text = MBString.Str_Nxt_Stx(ref retrivedRow, "\t");
            }
            else
            {
                Text1[3].Text = string.Empty;
                Text1[5].Text = string.Empty;
                Text1[6].Text = string.Empty;
                Text1[11].Text = string.Empty;
                Text1[12].Text = string.Empty;
                Text1[4].Text = string.Empty;
            }
        }

        private void Frm4_7_6_Activated(object eventSender, EventArgs eventArgs)
        {
            // SkipActivate of -1 is a one-shot flag, consumed and reset here.
            if (GlobalConstants.SkipActivate == -1)
            {
                GlobalConstants.SkipActivate = 0;
                return;
            }
        }

        /// <summary>
        /// Sets up the grid, toolbar, permissions, issuer list and posting period, then zeroes
        /// Changes because several of these steps mark the form as changed.
        /// </summary>
        private void Frm4_7_6_Load(object eventSender, EventArgs eventArgs)
        {
            Grid1.Redraw = false;
            ThsFle = "lgrtrn";

            Grid1.Redraw = false;
            //Jump List tag and string is not used in this form.
            //Remark Should not Use Single Qoutes with ENUF Tag, Will GIVE ERRORS
            Grid1.Tag = "lgtnln.dscrpt,lgtnln.lgract,lgtnln.subact,mscfld.476bal,mscfld.476rcl,lgtnln.dbtamt,lgtnln.usrdf1";

            // The title has to be captured before ConfigureToolBar and the resize logic start
            // using it.
            formBasicCaption = this.Text;
            ConfigureToolBar();

            FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);

            ImportantNotes.SetFonts();

            Grid1.Redraw = false;
            Grid1.Col = 3;
            Grid1.ColumnHeaderText = "Credit Card";
            Grid1.Col = 6;
            Grid1.ColumnHeaderText = "To Pay";

            // Width 0 hides the issuer column (2) and description column (1); each change is
            // recorded in UserTag1 through Grd_View_Upd.
            Grid1.set_ColWidth(2, 0);
            Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "2", "-1");
            Grid1.set_ColWidth(1, 0);
            Grid1.UserTag1 = GridManager.Grd_View_Upd(Grid1, "1", "-1");

            // Non-supervisors lose the View menu and with it the security view.
            if (!Security.IsUserSupervisor(GlobalConstants.CurUsr))
            {
                this.MainMenu1.Items.RemoveByKey("Mnu_View");
            }

            FrmSave = GlobalConstants.PmSave;
            FrmChk = GlobalConstants.PmChk;
            FrmPrd = GlobalConstants.PmPrd;

            // The hidden source box holds 28, the same source number Save4_7_6 writes as srcnum.
            Text1[9].Text = "28";

            Grid1.Redraw = true;
            Grid1.Col = 6;
            FormManager.PopulateCardIssuerCombo(cmbCardIssuer);

            // With one issuer, selecting it fills the remit-to boxes and the grid at once.
            if (cmbCardIssuer.Items.Count == 1)
            {
                cmbCardIssuer.SelectedIndex = 0;
            }
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                SetPeriodFromDate(connection);
            }

            Changes = 0;

            this.StatusBar1.Items[1].Text = string.Empty;

            this.WindowState = FormManager.GetDefaultWindowState(this);
        }
        /// <summary>
        /// Called only from Mnu_Save_Click after its checks pass. When Changes is 0 it posts
        /// nothing but still resets the form and restores the cash account.
        /// </summary>
        public void Save4_7_6()
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                decimal NxtRcd = 0;
                decimal Tmp = 0;

                string Wrd = string.Empty;
                string TmpDta = string.Empty;
                string Af_Stm = string.Empty;
                string SveAct = string.Empty;
                int I = 0;
                decimal tmpPrd = 0;
                decimal DteWrk = 0;
                decimal DayNum = 0;
                decimal PrdWrk = 0;
                decimal PrdYrWrk = 0;
                int PstPrd = 0;
                int PstPrdYr = 0;
                decimal[] subAcctBal = new decimal[10];

                //s4p-9775 - Update total value before checking the value. This avoid potential error when Amount is only modified, but not leave the cell
                Dsp_Ttl();
                // Reads back the formatted total; Str_Num_Val turns "1,234.50" into 1234.50.
                NetChk = MBString.Str_Num_Val(Text1[32].Text);

                mbToolBar1.GetPeriodAndYearFromButton(out PstPrd, out PstPrdYr);
                // New clears Text1[10], so the cash account is kept here and put back after the
                // reset; consecutive payments then use the same account.
                SveAct = Text1[10].Text;

                // Copies the header description into column 1 of every used row, giving each
                // ledger line the same dscrpt.
                for (I = 1; I <= GridManager.Fnd_Lst(Grid1); I++)
                {
                    Grid1.set_TextMatrix(I, 1, Text1[7].Text);
                }

                if (Changes != 0)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Frm_Vfy_Txt returning 0 stops the save before any ledger work.
                    if (FormManager.Frm_Vfy_Txt(this, 0) == 0)
                    {
                        Cursor.Current = Cursors.Default;
                        return;
                    }

                    // Lgr_Mak_Grd turns the grid into TmpDta for source 28; any nonzero result
                    // aborts before anything is written.
                    if (LedgerProcessor.Lgr_Mak_Grd(0, 28, 0, ref DteWrk, ref DayNum, ref tmpPrd, ref PrdWrk, ref PrdYrWrk,
                                            ref TmpDta, Grid1, ref Af_Stm, 0, ref subAcctBal) != 0)
                    {
                        Cursor.Current = Cursors.Default;
                        return;
                    }


                    // Posting period 0 raises the archive warning; true cancels the save.
                    if (PstPrd == 0)
                    {
                        if (LedgerProcessor.Lgr_Archive_Warning())
                        {
                            Cursor.Current = Cursors.Default;
                            return;
                        }
                    }
                    // Wrd alternates field name and value, each followed by a tab. Status 1,
                    // source 28, today's entry date, the current user and NetChk as chkamt go in
                    // with the form fields.
                    Wrd = "trnnum\t" + Text1[1].Text + "\t";
                    Wrd = Wrd + "trndte\t" + Text1[2].Text + "\t";
                    Wrd = Wrd + "dscrpt\t" + Text1[7].Text + "\t";
                    Wrd = Wrd + "status\t" + "1" + "\t";
                    Wrd = Wrd + "srcnum\t" + "28" + "\t";
                    Wrd = Wrd + "actprd\t" + PstPrd.ToString() + "\t";
                    Wrd = Wrd + "postyr\t" + PstPrdYr.ToString() + "\t";
                    Wrd = Wrd + "entdte\t" + MBDate.CurDte() + "\t";
                    Wrd = Wrd + "ntetxt\t" + Text1[33].Text + "\t";
                    Wrd = Wrd + "usrdf1\t" + Text1[17].Text + "\t";
                    Wrd = Wrd + "usrdf2\t" + Text1[18].Text + "\t";
                    Wrd = Wrd + "payee1\t" + Text1[3].Text + "\t";
                    Wrd = Wrd + "addrs1\t" + Text1[5].Text + "\t";
                    Wrd = Wrd + "addrs2\t" + Text1[6].Text + "\t";
                    Wrd = Wrd + "ctynme\t" + Text1[11].Text + "\t";
                    Wrd = Wrd + "state_\t" + Text1[12].Text + "\t";
                    Wrd = Wrd + "zipcde\t" + Text1[4].Text + "\t";
                    Wrd = Wrd + "usrnme\t" + GlobalConstants.CurUsr + "\t";
                    Wrd = Wrd + "chkamt\t" + NetChk.ToString() + "\t";

                    try
                    {
                        // Header, lines and next check number are written through one transaction,
                        // and Commit runs only after all of them; an exception before it skips the
                        // commit.
                        using (Transaction transaction = connection.BeginTransaction())
                        {
                            string allocationWrd;
                            // Writes the header and returns its record number in Tmp, which the
                            // lines and the alert use; allocationWrd goes straight to Dbs_Lgr_Grd.
                            Tmp = GL.Dbs_Lgr_Rcd(transaction, Wrd, ref NxtRcd, out allocationWrd);

                            GL.Dbs_Lgr_Grd(transaction, allocationWrd, TmpDta, Tmp, PstPrd, PstPrdYr, LedgerProps.LgrDed);

                            Upd_Lst_Chk(transaction);


                            if (TmpPthDta.Length == 0)
                            {
                                // Checks whether the check date falls outside the chosen period
                                // and year; only a mismatch builds and sends an alert.
                                bool postDateMismatch = DateFunctions.AlertPostDateMismatch(transaction, PstPrd, PstPrdYr, Text1[2].Text);
                                if (postDateMismatch)
                                {
                                    ProgramAlertManager.ProgramAlert programAlert = ProgramAlertManager.InitializeAlert();
                                    programAlert.RecordNumber = Tmp;
                                    programAlert.DrillTable = "lgrtrn";
                                    programAlert.TransactionSource = 28;
                                    programAlert.TransactionEnteredBy = GlobalConstants.CurUsr;
                                    programAlert.PostDateMismatch = postDateMismatch;
                                    programAlert.PostingYear = PstPrdYr;
                                    programAlert.Period = PstPrd;
                                    programAlert.TransactionDate = Text1[2].Text;

                                    ProgramAlertManager.SendProgamAlerts(transaction, programAlert);
                                }

                            }

                            transaction.Commit();

                            // Messages gathered during the transaction are shown after the commit;
                            // the button the user picks is not used.
                            if (transaction.HasMessages())
                            {
                                using (ScrollableMessage mt = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
                                {
                                    mt.Show(transaction.CreateConcatenatedMessage(), ScrollableMessage.MsgBoxIcon.Information, ScrollableMessage.MsgBoxButtons.YesNo, ScrollableMessage.MsgBoxDefaultButton.DefaultButton1);
                                }
                            }
                        }
                    }
                    catch (SQLException exception)
                    {
                        #region !!!LogMessage
                        Sage.Diagnostics.Log.Exception(exception);
                        #endregion

                        // After a SQL error the method returns with Changes unchanged, so callers
                        // that saved before New, Exit, Print or Close see unsaved data and stop.
                        MessageStrings.ShowSQLErrorMessage(exception.Message);
                        Cursor.Current = Cursors.Default;
                        return;
                    }

                    // Changing the selection can fire SelectedIndexChanged, which sets Changes to
                    // -1, so Changes is zeroed only after it.
                    cmbCardIssuer.SelectedIndex = 0;

                    Changes = 0;
                }
                // Goes through the New menu with Changes already 0, so no save prompt appears.
                Mnu_New_Click(Mnu_New, new System.EventArgs());

                Text1[10].Text = SveAct;

                // Shows the restored account's current endbal.
                Text1[25].Text = MiddleMan.GetField(connection, "lgract", "endbal", SveAct, "Recnum");
                Cursor.Current = Cursors.Default;
                return;
            }
        }

        private void Frm4_7_6_FormClosing(object eventSender, FormClosingEventArgs eventArgs)
        {
            // Only user, Windows shutdown and Task Manager closes prompt; other close reasons skip
            // the unsaved-changes check.
            CloseReason UnloadMode = eventArgs.CloseReason;

            switch (UnloadMode)
            {
                case CloseReason.WindowsShutDown:
                case CloseReason.UserClosing:
                case CloseReason.TaskManagerClosing:
                    int MsgRsl = FormManager.Frm_Ext_Msg(Changes);
                    switch (MsgRsl)
                    {
                        case 2:
                            // Cancelling the close keeps the form open with its edits.
                            eventArgs.Cancel = true;
                            return;
                        case 6:
                            Mnu_Save_Click(Mnu_Save, eventArgs);
                            if (Changes != 0)
                            {
                                eventArgs.Cancel = true;
                                return;
                            }
                            break;
                    }
                    break;
            }
        }

        private void Frm4_7_6_Closed(object eventSender, EventArgs eventArgs)
        {
            // MONITOR - 03/09/2010 - Cache wipe for memory leak cleanup
            popup.Dispose();

            // Clears the shared lookup filter so it does not carry into other forms.
            GlobalConstants.WndSql = string.Empty;

            FormManager.Frm_Unl_Glb(this);
        }
        private void Grid1_ColResize(object eventSender, EventArgs eventArgs)
        {
            // Repositions the editor box and lookup button after a column width changes.
            GridManager.Grd_Col_Sze(Btn_Gtx[1], Grid1, Text2);
        }

        private void Grid1_ColumnHeaderDblClick(object eventSender, EventArgs eventArgs)
        {
            // DscSrt is a fresh local each time and is passed to Grd_Srt by ref.
            bool DscSrt = false;
            GridManager.Grd_Srt(Grid1, false, ref DscSrt);
            Grid1.ClearMultiSelect();
            Grid1.RepaintCurrentRowAndColumnHeaderCells();
        }

        private void Grid1_DblClick(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Dbc(Grid1, Text2);
        }
        private void Grid1_EnterCell(object eventSender, EventArgs eventArgs)
        {
            EntDta = Grid1.CtlText;
        }
        private void Grid1_Enter(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Gfc(Grid1);
        }
        private void Grid1_KeyDownEvent(object eventSender, KeyEventArgs eventArgs)
        {
            int vbKeyCode = 0;
            int keyCodeConstants = 0;
            int deleteRowProtection = 0;
            // Converts the modifiers to the VB6 mask, where 2 is Ctrl, so the cases below catch
            // Ctrl+V and Ctrl+X.
            int vbShiftMask = EventArgsTranslator.GetVB6ModifierValueFromKey(eventArgs.Modifiers);

            //Display read-only message for Grid Delete, Paste, and Paste+Insert
            if (Grid1.ColSel >= 2 && Grid1.ColSel <= 5)
            {
                switch ((int)eventArgs.KeyCode)
                {
                    case (int)Keys.V:
                        if (vbShiftMask == 2)
                        {
                            keyCodeConstants = -1;
                        }
                        break;
                    case (int)Keys.Delete:
                        deleteRowProtection = -1;
                        break;
                    case (int)Keys.X:
                        if (vbShiftMask == 2)
                        {
                            deleteRowProtection = -1;
                        }
                        break;
                }
                if (deleteRowProtection == -1)
                {
                    MBMessageBox.mbMsgBox("Deleting is not allowed in this grid cell.", 64);
                    return;
                }
                else if (keyCodeConstants == -1)
                {
                    MBMessageBox.mbMsgBox("Insert is not allowed in this grid cell", 64);
                    return;
                }
            }
            // Insert is refused in every column.
            if (eventArgs.KeyCode == Keys.Insert)
            {
                MBMessageBox.mbMsgBox("Inserting is not allowed in this grid!", 64);
                return;
            }

            // Grd_Dwn_Spc runs before Grd_Dwn and may update EntDta, which Grid1_LeaveCell later
            // compares with the cell text.
            GridManager.Grd_Dwn_Spc(ref EntDta, Grid1, eventArgs.KeyCode, eventArgs.Modifiers);
            GridManager.Grd_Dwn(ref vbKeyCode, 0, ref Changes, Grid1, Text2, eventArgs.KeyCode, eventArgs.Modifiers, Btn_Gtx[1]);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Grid1);
            }

            // Delete or Ctrl+X may clear a To Pay cell, so the total is recomputed. Because the
            // modifiers must equal Control exactly, Ctrl+Shift+X is not counted.
            if ((System.Windows.Forms.Keys.Delete == eventArgs.KeyCode) || ((System.Windows.Forms.Keys.Control == eventArgs.Modifiers) && (System.Windows.Forms.Keys.X == eventArgs.KeyCode)))
            {
                Dsp_Ttl();
            }
        }

        private void Grid1_KeyPressEvent(object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            GridManager.Grd_Prs(ref KeyAscii, Grid1, Text2, ref Changes, Btn_Gtx[1]);
        }

        private void Grid1_LeaveCell(object eventSender, EventArgs eventArgs)
        {
            // Recomputes the total only when the cell text changed since the cell was entered,
            // then stores the new text as the baseline.
            GridManager.Grd_Lvc(Grid1);
            if (EntDta != Convert.ToString(Grid1.CtlText))
            {
                Dsp_Ttl();
            }
            EntDta = Grid1.CtlText;
        }

        private void Grid1_Leave(object eventSender, EventArgs eventArgs)
        {
            GridManager.Grd_Lfc(Grid1, Text2, Btn_Gtx[1]);
        }
        private void Grid1_MouseDownEvent(Object Sender, MouseEventArgs e)
        {
            // The same column list is passed to the editor's mouse-down helper in Text2_MouseDown.
            GridManager.Grd_Mse_Dwn(e.Button, ref Mnu_PopUp, Btn_Gtx[1], Grid1, Text2, this, "4,6,8,9,10", ref TextPop, new System.Drawing.Point(e.X, e.Y), ref popup);
        }

        private void Grid1_MultiCellSelectionChanged(object Sender, EventArgs e)
        {
            this.StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
        }

        private void Grid1_RowColChange(object eventSender, EventArgs eventArgs)
        {
            string SvePos = string.Empty;

            // Columns past 3 are handed to Grd_Chg.
            if (Grid1.Col > 3)
            {
                GridManager.Grd_Chg(Btn_Gtx[1], Text2, Grid1, true);
            }

            // While Redraw is off (during loads), the status sum and per-column resets are
            // skipped.
            if (Grid1.Redraw)
            {
                this.StatusBar1.Items[1].Text = Grid1.GetTextForSumOfSelectedCells(true);
                switch (Grid1.Col)
                {
                    case 6:
                        // An empty column 2 means the row was not loaded from an issuer
                        // subaccount, so the editor state is reset.
                        if (Grid1.get_TextMatrix(Grid1.Row, 2).Length == 0)
                        {
                            GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                        }
                        break;
                    case 7:
                        if (Grid1.get_TextMatrix(Grid1.Row, 2).Length == 0)
                        {
                            GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                        }
                        break;
                    case 1:
                        if (Grid1.get_TextMatrix(Grid1.Row, 2).Length == 0)
                        {
                            GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                        }
                        else
                        {
                            // Column 1 on a loaded row gets the header description as its default
                            // value.
                            SvePos = Text1[7].Text;
                            GridManager.Grd_Dft(3, Text2, Grid1, SvePos);
                        }
                        break;
                    case 3:
                        GridManager.Grd_Prop_Reset(Grid1, Text2, Btn_Gtx[1]);
                        break;
                }
            }
        }

        private void Grid1_Scroll(object eventSender, ScrollEventArgs eventArgs)
        {
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
        }
        public void Mnu_Context_Click(object eventSender, EventArgs eventArgs)
        {
            // Opens help for HelpContextID, which the designer sets on this form.
            using (HelpManager helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
            {
                helpManager.ShowHelp(HelpContextID);
            }

        }

        public void Mnu_Exit_Click(object eventSender, EventArgs eventArgs)
        {
            // Same prompt rule as New: 2 stays open, 6 saves and stays open if the save failed,
            // anything else closes.
            int MsgRsl = FormManager.Frm_Ext_Msg(Changes);

            switch (MsgRsl)
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }
            Close();
        }

        public void mnu_Help_Click(object eventSender, EventArgs eventArgs)
        {
        }
        public void Mnu_New_Click(object eventSender, EventArgs eventArgs)
        {
            // Focuses the toolbar New button and goes through Btn_Cmd_Click, so menu and toolbar
            // New share one path.
            FormManager.Frm_Set_Fcs((ToolStripButton)mbToolBar1.toolStrip_CommandButtons.Items["btnNew"]);
            Btn_Cmd_Click(mbToolBar1.toolStrip_CommandButtons.Items["btnNew"], eventArgs);
        }

        public void Mnu_Notes_Click(object eventSender, EventArgs eventArgs)
        {
            // Keeps the notes as they were before editing so that only newly added important notes
            // show in the popup.
            string formerNotes = Text1[33].Text;
            FormManager.Frm_Edt_Nte(Text1[33], ref Changes);
            if (!GlobalConstants.HideImportantNotesPopUpOnSave)
            {
                DisplayImportantNote(formerNotes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        public void Mnu_Period_Click(object eventSender, EventArgs eventArgs)
        {
            // Restores the form's period permission to the global before the period dialog reads
            // it.
            GlobalConstants.PmPrd = FrmPrd;
            FormManager.Frm_Act_Prd(this);
        }

        public void Mnu_Pop_Click(object eventSender, EventArgs eventArgs)
        {
            // Item 0 opens the lookup. Items 4, 6, 9 and 10 also recompute the total; other items
            // only run the grid action and reset EntDta.
            Grid1.Refresh();

            //Check to see which pop menu was clicked and decide what to do basaed on this
            int Index = Array.IndexOf(Mnu_Pop, eventSender);
            switch (Index)
            {
                case 0:
                    GridManager.Grd_Wnd(Grid1, Text2, ref Changes);
                    break;
                case 4:
                case 6:
                case 9:
                case 10:
                    GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);

                    EntDta = Grid1.CtlText;
                    Dsp_Ttl();
                    break;
                default:
                    GridManager.Grd_Btn(Grid1, Array.IndexOf(Mnu_Pop, eventSender), ref Changes, Text2, Btn_Gtx[1]);
                    EntDta = Grid1.CtlText;
                    break;
            }
            // Grd_Pop_Fcs uses TextPop to put focus back after the popup action.
            GridManager.Grd_Pop_Fcs(TextPop, Text2, Grid1);
        }

        public void Mnu_Print_Click(object eventSender, EventArgs eventArgs)
        {
            // MONITOR - 03/09/2010 - Check for expired subscriptions
            if (GlobalConstants.IsExpiredSubscription)
            {
                int MsgRtn = 0;
                MessageStrings.Std_Msg(35, ref MsgRtn, string.Empty);
                return;
            }

            //Only users with print rights or supervisors may print
            if (!Security.IsCurrentUserSupervisor && FrmChk == 0)
            {
                string printPayment = "checks";
                if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                {
                    printPayment = "cheques";
                }

                MBMessageBox.mbMsgBox("You have not been granted rights to print " + printPayment + " in this company!");

                return;
            }

            // Same save prompt as New and Exit, so nothing prints from unsaved data unless the
            // user discards it.
            int MsgRsl = FormManager.Frm_Ext_Msg(Changes);

            switch (MsgRsl)
            {
                case 2:
                    return;
                case 6:
                    Mnu_Save_Click(Mnu_Save, eventArgs);
                    if (Changes != 0)
                    {
                        return;
                    }
                    break;
            }

            // Report globals are set before ReportPrinting opens; Modal becomes 1 or 0 for
            // Frm_Shw_Frm.
            GlobalConstants.RptMn1 = 1;
            GlobalConstants.RptMn2 = 1;
            GlobalConstants.RptMn3 = 0;
            GlobalConstants.NoVarVal = -1;

            FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
        }

        public void Mnu_Save_Click(object eventSender, EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string Sql = string.Empty;

                //Checking user's security settings for permision to Save
                if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
                {
                    return;
                }

                // At least one grid row must have a nonzero To Pay value.
                if (!HasToPayAmount())
                {
                    MBMessageBox.mbMsgBox("Unable to save. You need to enter a To Pay amount in the grid.");
                    return;
                }

                int fiscalPeriod = mbToolBar1.GetPeriodNumberFromButton();
                int fiscalYear = mbToolBar1.GetPostingYearNumberFromButton();
                Control control = Text1[2];
                // Pst_Msg returning -1 stops the save; the date box is passed by ref for the check
                // to use.
                if (MessageStrings.Pst_Msg(fiscalPeriod, fiscalYear, ref control) == -1)
                {
                    return;
                }

                // Ensure the check wasn't previously used.
                if (Text1[10].Text.Length > 0 && Text1[1].Text.Length > 0 && Text1[1].Text != "0000")
                {
                    // The check number is padded to 20 characters and single quotes are doubled to
                    // form the SQL literal; rows with status 3 or above are ignored.
                    Sql = "Select lgtnln.recnum from lgtnln,lgrtrn,lgtnln inner join lgrtrn on lgtnln.recnum = lgrtrn.recnum where lgtnln.lgract = " + MBString.Str_Num_Val(Text1[10].Text).ToString() + " and lgrtrn.status < 3 and Ucase$(lgrtrn.trnnum) = '" + MBString.Str_Pad_Wrd(Text1[1].Text, 20, false).Replace("'", "''") + " ' ";

                    string[] retrivedrecord = new string[2];

                    RowData data = connection.ReadData(Sql);
                    List<string> retrivedrows = data.GetFieldData();
                    if (retrivedrows.Count > 0)
                    {
                        retrivedrecord = MBString.ConvertToStringArray(retrivedrows[0]);
                        // Field [1] of the first match is shown as the existing record; any answer
                        // other than Yes cancels the save.
                        if (MBMessageBox.mbMsgBox("Warning: Check # " + Text1[1].Text + " already exists as record # " + retrivedrecord[1] + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to save anyway?", 292) != (int)DialogResult.Yes)
                        {
                            return;
                        }
                    }
                }
                Save4_7_6();
            }
        }

        public void Mnu_Undo_Click(object eventSender, EventArgs eventArgs)
        {
            // SendKeys is a disaster. We really need to find a way to intercept a shortcut at the form level
            // rather than the control level.
            if (this.ActiveControl.Name.ToUpper() == "TEXT2")
            {
                // When the grid editor is active, undo goes to the grid helper as key Z with mask
                // 2 (Ctrl).
                GridManager.Grd_Ctl(Grid1, Text2, (int)Keys.Z, 2);
            }
            else
            {
                SendKeys.Send("^Z");
            }
        }

        private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            decimal Prd = 0;
            decimal NxtChk = 0;

            // Every entry clears the shared lookup filter; box 10 sets it again below.
            FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
            GlobalConstants.WndSql = string.Empty;

            // Only boxes whose BackColor is SystemColors.Window get the prompts below.
            if (Text1[Array.IndexOf(Text1, eventSender)].BackColor.Equals(SystemColors.Window))
            {
                if (Array.IndexOf(Text1, eventSender) == 10)
                {
                    toolStripStatusLabel1.Text = "Select the ledger account you want to pay from  |  * Entry is required";

                    GlobalConstants.WndSql = "lgract.acttyp = 1";

                    // An empty check number is filled from the account's nxtchk plus 1, for
                    // example 1042 gives 1043.
                    if (Text1[1].Text == "")
                    {
                        Prd = MBString.Str_Num_Val(Text1[10].Text);

                        if (Prd > 0)
                        {
                            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                NxtChk = (MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "nxtchk", Prd.ToString(), "Recnum")) + 1);
                                Text1[1].Text = NxtChk.ToString();
                                Text1[1].SelectionLength = Text1[1].Text.Length;
                            }
                        }
                    }
                }
            }
            LstFcs = 0;
        }

        private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            // Modifier flags sit above the key code in KeyData, so dividing by 0x10000 yields 1
            // for Shift, 2 for Ctrl and 4 for Alt; Ctrl+S gives 2.
            int ShiftMask = ((int)eventArgs.KeyData) / 0x10000;

            if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
            {
                eventArgs.Handled = true;
                return;
            }

            LstFcs = 0;
            FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, ShiftMask, ref Changes);

            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
            }
        }

        private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            // Frm_Txt_Lng can set KeyAscii to 0 to reject the key.
            FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string Wrd = string.Empty;
                string TmpDta = string.Empty;
                decimal prd = 0;
                string Rcd = string.Empty;
                decimal nxtChk = 0;
                decimal ActTyp = 0;
                int Tmp = 0;

                MiddleMan.FldPrp tmpFldPrp = new MiddleMan.FldPrp();

                // Focus went to a button under the pointer, so validation is skipped once and the
                // flag is reset.
                if (LstFcs == -1)
                {
                    LstFcs = 0;
                    return;
                }
                else if (LstFcs == 0)
                {
                    Tmp = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
                    // Field rules run only when this form is still the active window, compared by
                    // title, so switching to another window does not trigger them.
                    if (System.Windows.Forms.Form.ActiveForm != null)
                    {
                        if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == System.Windows.Forms.Form.ActiveForm.Text)
                        {
                            switch (Array.IndexOf(Text1, eventSender))
                            {
                                case 2:
                                    // A changed check date resets the posting period.
                                    SetPeriodFromDate(connection);
                                    break;
                                case 10:
                                    if (Text1[10].Text.Length > 0)
                                    {
                                        nxtChk = MBString.Str_Num_Val(Text1[10].Text);
                                        Rcd = nxtChk.ToString();

                                        Wrd = MiddleMan.GetField(connection, "lgract", "acttyp,endbal", Rcd, "Recnum");
                                        // GetField returns acttyp then endbal tab-separated; each
                                        // Str_Nxt_Str call takes the next one.
                                        ActTyp = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref Wrd, "\t"));
                                        TmpDta = MBString.Str_Nxt_Str(1, ref Wrd, "\t");

                                        // Only acttyp 1 is accepted. Otherwise a message shows,
                                        // focus returns to the box if the default instance is
                                        // visible and enabled, and LastAct is left unchanged.
                                        if (ActTyp != 1)
                                        {
                                            string printPayment = "Checking";
                                            if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
                                            {
                                                printPayment = "Chequing";
                                            }

                                            MBMessageBox.mbMsgBox("This Account is not valid. " + printPayment + " accounts need to be in the Cash range.", 64);
                                            if (DefInstance.Visible && DefInstance.Enabled)
                                            {
                                                FormManager.Frm_Set_Fcs(Text1[10]);
                                            }
                                            return;
                                        }
                                        else
                                        {
                                            Text1[25].Text = TmpDta;
                                            if (nxtChk != LastAct)
                                            {
                                                Rcd = nxtChk.ToString();
                                                MiddleMan.Dbs_Get_Prp_New(Text1[1].DataField, ref tmpFldPrp);
                                                // The check number is refilled only for a nonzero
                                                // account whose check field has no configured
                                                // default.
                                                if (Rcd != "0" && tmpFldPrp.Defalt == string.Empty)
                                                {
                                                    prd = MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "nxtchk", Rcd, "Recnum")) + 1;

                                                    Text1[1].Text = prd.ToString();

                                                    Text1[1].SelectionLength = Text1[1].Text.Length;
                                                }
                                            }
                                            // Remembering the account stops leaving the box again
                                            // from overwriting a check number the user typed.
                                            LastAct = nxtChk;
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
        }

        private void Text2_TextChanged(System.Object eventSender, System.EventArgs eventArgs)
        {
            // When the selection spans several columns, it is repainted and collapsed to the
            // current column before the text is copied.
            if (Grid1.ColSel != Grid1.Col)
            {
                Grid1.CellBackColor = Grid1.CtlBackColor;
                Grid1.CellForeColor = Grid1.CtlForeColor;
                Grid1.ColSel = Grid1.Col;
                Grid1.CellBackColor = Grid1.BackColorSel;
                Grid1.CellForeColor = Grid1.ForeColorSel;
            }
            // Copies each edit straight into the grid cell, so the cell always matches the editor.
            Grid1.CtlText = Text2.Text;
        }


        private void Text2_Enter(System.Object eventSender, System.EventArgs eventArgs)
        {
            GridManager.Grd_Fcs(Grid1, Text2);
        }
        private void Text2_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            GridManager.Grt_Dwn(Grid1, Text2, KeyCode, ref Changes);
        }
        private void Text2_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
        {
            // Grd_Prt gets a connection; a KeyAscii of 0 afterwards means the key was rejected.
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                int KeyAscii = eventArgs.KeyChar;
                GridManager.Grd_Prt(connection, Grid1, Text2, ref Changes, ref KeyAscii);
                if (KeyAscii == 0)
                {
                    eventArgs.Handled = true;
                }
                eventArgs.KeyChar = Convert.ToChar(KeyAscii);
            }
        }
        private void Text2_Leave(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (System.Windows.Forms.Form.ActiveForm != null)
            {
                // When this form is active, the cell-leave logic (total refresh) runs before the
                // editor is committed and hidden.
                if (this.Text == System.Windows.Forms.Form.ActiveForm.Text)
                {
                    Grid1_LeaveCell(Grid1, eventArgs);
                }
            }
            GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }

        private void Text2_MouseDown(System.Object eventSender, System.Windows.Forms.MouseEventArgs eventArgs)
        {
            // MouseButtons values divided by 0x100000 give 1 for Left and 2 for Right.
            int Btn = (int)eventArgs.Button / 0x100000;
            GridManager.Grt_Mse_Dwn(Btn, Mnu_PopUp, Text2, Grid1, this, "4,6,8,9,10", ref TextPop);

        }

        private void Frm4_7_6_Resize(object sender, EventArgs e)
        {
            // Skips layout while InitializeComponent is still running.
            if (this.isInitializingComponent)
            {
                return;
            }
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);

            Grid1.Redraw = false;
            // Repositions the grid editor for the new size with redraw off.
            GridManager.Grd_Scrl(Grid1, Btn_Gtx[1], Text2);
            Grid1.Redraw = true;
            CompressTheForm();
        }

        /// <summary>
        /// With dpiFactor 1 and a form width of 640, offset 100 makes text boxes 150 and zip 40; at
        /// 840 they become 250 and 140, matching the designer minimum and maximum sizes.
        /// </summary>
        private void CompressTheForm()
        {
            int amountforOffset = formDesignWidth - this.Width;

            this.cmbCardIssuer.Width = comboBoxDesignWidth - (amountforOffset / 2);

            this.Text1[10].Width = textBoxDesignWidth - (amountforOffset / 2);
            this.Text1[25].Width = textBoxDesignWidth - (amountforOffset / 2);
            this.Text1[1].Width = textBoxDesignWidth - (amountforOffset / 2);
            this.Text1[2].Width = textBoxDesignWidth - (amountforOffset / 2);
            this.Text1[7].Width = textBoxDesignWidth - (amountforOffset / 2);
            this.Text1[3].Width = textBoxDesignWidth - (amountforOffset / 2);
            this.Text1[5].Width = textBoxDesignWidth - (amountforOffset / 2);
            this.Text1[6].Width = textBoxDesignWidth - (amountforOffset / 2);
            this.Text1[11].Width = textBoxDesignWidth - (amountforOffset / 2);
            this.Text1[4].Width = zipCodeTextBoxDesignWidth - (amountforOffset / 2);
            this.Text1[17].Width = textBoxDesignWidth - (amountforOffset / 2);
            this.Text1[18].Width = textBoxDesignWidth - (amountforOffset / 2);

            // The middle column starts spaceBeforeColumnTwo to the right of the check number box.
            int leftPositionOfMiddleColumn = this.Text1[1].Left + Text1[1].Width + spaceBeforeColumnTwo;

            this.Text1[3].Left = leftPositionOfMiddleColumn;
            this.Text1[5].Left = leftPositionOfMiddleColumn;
            this.Text1[6].Left = leftPositionOfMiddleColumn;
            this.Text1[11].Left = leftPositionOfMiddleColumn;
            this.Text1[12].Left = leftPositionOfMiddleColumn;
            this.Text1[17].Left = leftPositionOfMiddleColumn;
            this.Text1[18].Left = leftPositionOfMiddleColumn;

            this.Text1[4].Left = this.Text1[12].Left + zipCodeTextBoxOffset;
            // The total box is right-aligned to Text1[18], with its label placed just to its left.
            this.Text1[32].Left = this.Text1[18].Left + this.Text1[18].Width - this.Text1[32].Width;
            this.Label1[10].Left = this.Text1[32].Left - this.Label1[10].Width;
        }

        private void Frm4_7_6_Shown(object sender, EventArgs e)
        {
            // The lookup button is hidden once the form is shown.
            this.Btn_Wnd[0].Visible = false;
            // With no issuers the form explains where to add them and closes.
            if (cmbCardIssuer.Items.Count == 0)
            {
                MBMessageBox.mbMsgBox("Card Issuer Accounts could not be found. Enter the information on the 4-7-1 Add/Edit Issuer Accounts window.");
                Close();
            }

            CompressTheForm();

            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, this.Font, ControlBox, MinimizeBox, MaximizeBox);
            if (cmbCardIssuer.Items.Count > 0)
            {
                if (_AddTranIssuerAccount > 0)
                {
                    // Preselects the issuer passed in by the caller; the selection reloads the
                    // remit-to boxes and the grid.
                    ListBoxManager.Lst_Dft_Cmb(Convert.ToInt32(1), cmbCardIssuer, _AddTranIssuerAccount.ToString());
                }
                // Zeroed after preselection, which marks the form as changed.
                Changes = 0;
                return;
            }
        }

        private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
        {
            // CheckOnClick has already toggled Checked, so true means the user is turning security
            // view on.
            if (Mnu_ViewSecurity.Checked == true)
            {
                if (Changes != 0)
                {
                    char bullet = Convert.ToChar(8226);
                    string msgText =
                            "This record contains unsaved changes. Do you want to save these changes "
                            + "before viewing security?\n\n"
                            + "   " + bullet.ToString() + " Click Yes to save your changes.\n"
                            + "   " + bullet.ToString() + " Click No to discard your changes.\n"
                            + "   " + bullet.ToString() + " Click Cancel to return to the record without viewing security.";
                    // Yes saves and aborts if Changes stays nonzero; No discards through New; any
                    // other answer unchecks the item and returns.
                    DialogResult saveUnsavedChanges = (DialogResult)MBMessageBox.mbMsgBox(msgText, 3);
                    if (saveUnsavedChanges == DialogResult.Yes)
                    {
                        this.Mnu_Save.PerformClick();
                        if (Changes != 0)
                        {
                            Mnu_ViewSecurity.Checked = false;
                            return;
                        }
                    }
                    else if (saveUnsavedChanges == DialogResult.No)
                    {
                        Changes = 0;
                        this.Mnu_New.PerformClick();
                    }
                    else
                    {
                        Mnu_ViewSecurity.Checked = false;
                        return;
                    }
                }

                // IsShowingSecurity makes the key handlers swallow input except F7.
                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, MainMenu1);
            }
            else
            {
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
            }
        }

        private void Frm4_7_6_KeyPress(System.Object sender, KeyPressEventArgs eventArgs)
        {
            // Passes Keys.None as KeyAscii, so the 'v' exception never applies to key presses
            // reaching the form.
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            // While security is shown, entry is refused and the user may leave the mode by
            // re-clicking the menu item.
            if (IsShowingSecurity && KeyAscii != 'v')
            {
                if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security." + "\n\nDo you want to exit this mode and return to normal entry mode?", MBMessageBox.Buttons.YesNo) == (int)DialogResult.Yes)
                {
                    this.Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }
            return false;
        }

        private void SetPeriodFromDate(Connection connection)
        {
            // Derives the period button from the check date text.
            FormManager.SetPostingPeriodFromDate(connection, this.mbToolBar1, this.Text1[2].Text);
        }

        private void SetPeriodToCompanyDefault(Connection connection)
        {
            // The toolbar is reset to the company default only when UsePeriodSetFromDate is set;
            // otherwise it keeps its current period.
            if(GlobalConstants.UsePeriodSetFromDate)
            {
                this.mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // focusOnImportantNotes comes from ProcessCmdKey; the popup closing while it held
            // focus moves focus to the next control.
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        private void DisplayImportantNote(string existingNotes = "")
        {
            if (string.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            // GetImportantNotes compares the current notes with the earlier text; an empty result
            // hides the popup.
            var note = MBString.GetImportantNotes(Text1[33].Text, existingNotes);
            if (!string.IsNullOrEmpty(note))
            {
                ImportantNotes.SetText(note);
                return;
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        private bool HasToPayAmount()
        {
            bool result = false;

            // Row 0 is the header, so rows 1 through Rows-1 are checked, stopping at the first
            // nonzero column-6 value.
            for (int row = 1; row <= Grid1.Rows - 1; row++)
            {
                if (MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 6)) != 0)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Container for designer components, disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_New;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Save;
        public System.Windows.Forms.ToolStripSeparator Mnu_FileSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Print;
        public System.Windows.Forms.ToolStripMenuItem Mnu_File;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Notes;
        public System.Windows.Forms.ToolStripSeparator Mnu_EditSep;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Period;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Undo;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Edit;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Context;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Help;
        private System.Windows.Forms.ToolStripMenuItem _Mnu_Pop_0;
        public System.Windows.Forms.ToolStripMenuItem Mnu_PopUp;
        public System.Windows.Forms.MenuStrip MainMenu1;
        private System.Windows.Forms.Button _Btn_Gtx_1;
        /// <summary>
        /// Floating grid editor (IsGridTextBox, hidden by default); its handlers copy text into
        /// Grid1.CtlText.
        /// </summary>
        public VbxTextBox Text2;
        public MBGrid Grid1;
        private VbxTextBox _Text1_12;
        private VbxTextBox _Text1_4;
        private VbxTextBox _Text1_10;
        private VbxTextBox _Text1_9;
        private VbxTextBox _Text1_11;
        private VbxTextBox _Text1_16;
        private VbxTextBox _Text1_13;
        private VbxTextBox _Text1_32;
        private System.Windows.Forms.Label _Label1_10;
        public VbxPanel Frame_Total;
        private VbxTextBox _Text1_33;
        private VbxTextBox _Text1_6;
        private VbxTextBox _Text1_5;
        private VbxTextBox _Text1_18;
        private VbxTextBox _Text1_17;
        private VbxTextBox _Text1_7;
        private System.Windows.Forms.Button _Btn_Sht_0;
        private System.Windows.Forms.Button _Btn_Wnd_0;
        private VbxTextBox _Text1_3;
        private VbxTextBox _Text1_2;
        private VbxTextBox _Text1_1;
        public System.Windows.Forms.StatusStrip StatusBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        /// <summary>
        /// DropDownList style, so the issuer can only be picked from the populated list.
        /// </summary>
        private VbxComboBox cmbCardIssuer;
        private System.Windows.Forms.Label label3;
        private VbxTextBox _Text1_25;
        public System.Windows.Forms.Label Label2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        public System.Windows.Forms.ToolStripMenuItem Mnu_Exit;
        public MBToolBar mbToolBar1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel_GridSum;
        private System.Windows.Forms.ToolStripMenuItem Mnu_View;
        private System.Windows.Forms.ToolStripMenuItem Mnu_ViewSecurity;
        /// <summary>
        /// Notes popup; Return, Escape and VisibleChanged control its hiding and focus.
        /// </summary>
        public AlertNotes ImportantNotes;

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // Disposes designer components only on explicit disposal, then the base form.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        /// <summary>
        /// Creates and lays out the controls. Every Text1 box except 25 shares the same Enter,
        /// KeyDown, KeyPress and Leave handlers, and Text1[32] and Text1[25] are disabled and
        /// read-only.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm4_7_6));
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
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.Text2 = new VbxTextBox();
            this.Grid1 = new MBGrid();
            this._Text1_12 = new VbxTextBox();
            this._Text1_4 = new VbxTextBox();
            this._Text1_10 = new VbxTextBox();
            this._Text1_9 = new VbxTextBox();
            this._Text1_11 = new VbxTextBox();
            this.Frame_Total = new VbxPanel();
            this._Text1_16 = new VbxTextBox();
            this._Text1_13 = new VbxTextBox();
            this._Text1_32 = new VbxTextBox();
            this._Label1_10 = new System.Windows.Forms.Label();
            this._Text1_33 = new VbxTextBox();
            this._Text1_6 = new VbxTextBox();
            this._Text1_5 = new VbxTextBox();
            this._Text1_18 = new VbxTextBox();
            this._Text1_17 = new VbxTextBox();
            this._Text1_7 = new VbxTextBox();
            this._Text1_3 = new VbxTextBox();
            this._Text1_2 = new VbxTextBox();
            this._Text1_1 = new VbxTextBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
            this.cmbCardIssuer = new VbxComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this._Text1_25 = new VbxTextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.mbToolBar1 = new MBToolBar();
            this.ImportantNotes = new AlertNotes();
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
            this._Btn_Gtx_1.Image = (System.Drawing.Image)resources.GetObject("_Btn_Gtx_1.Image");
            this._Btn_Gtx_1.Location = new System.Drawing.Point(360, 277);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 37;
            this._Btn_Gtx_1.TabStop = false;
            this._Btn_Gtx_1.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this._Btn_Gtx_1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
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
            this._Btn_Sht_0.Image = Properties.Resources.Shortcut;
            this._Btn_Sht_0.Location = new System.Drawing.Point(61, 73);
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
            this._Btn_Wnd_0.Image = (System.Drawing.Image)resources.GetObject("_Btn_Wnd_0.Image");
            this._Btn_Wnd_0.Location = new System.Drawing.Point(19, 73);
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
            this.Mnu_Help,
            this.Mnu_PopUp});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(724, 24);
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
            this.Mnu_New.ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control;
            this.Mnu_New.Size = new System.Drawing.Size(141, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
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
            this.Mnu_Print.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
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
            this.Mnu_Notes,
            this.Mnu_EditSep,
            this.Mnu_Period,
            this.Mnu_Undo});
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Notes.Text = "Check &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_EditSep
            // 
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
            // 
            // Mnu_Period
            // 
            this.Mnu_Period.Name = "Mnu_Period";
            this.Mnu_Period.ShortcutKeys = System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control;
            this.Mnu_Period.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Period.Text = "P&eriod";
            this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control;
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
            this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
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
            this.Text2.Location = new System.Drawing.Point(109, 277);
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
            this.Grid1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.Grid1.BackColor = System.Drawing.SystemColors.Window;
            this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(51, 153, 255);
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
            this.Grid1.Cols = 61;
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
            this.Grid1.Location = new System.Drawing.Point(0, 251);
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
            this.Grid1.Size = new System.Drawing.Size(724, 172);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 14;
            this.Grid1.Tag = "mscfld";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.ColResize += new MBGrid.ColResizeHandler(this.Grid1_ColResize);
            this.Grid1.DblClick += new MBGrid.DblClickHandler(this.Grid1_DblClick);
            this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
            this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
            this.Grid1.ColumnHeaderDblClick += new MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
            this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
            this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
            this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
            this.Grid1.EnterCell += new MBGrid.EnterCellHandler(this.Grid1_EnterCell);
            this.Grid1.LeaveCell += new MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
            this.Grid1.MultiCellSelectionChanged += new MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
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
            this._Text1_12.Location = new System.Drawing.Point(475, 168);
            this._Text1_12.MaxLength = 0;
            this._Text1_12.Name = "_Text1_12";
            this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_12.SelectTextOnEnter = true;
            this._Text1_12.Size = new System.Drawing.Size(40, 23);
            this._Text1_12.SuppressMessages = false;
            this._Text1_12.SuppressSelectOnFocus = false;
            this._Text1_12.TabIndex = 10;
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
            this._Text1_4.Location = new System.Drawing.Point(585, 168);
            this._Text1_4.MaximumSize = new System.Drawing.Size(140, 23);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.MinimumSize = new System.Drawing.Size(40, 23);
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(90, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 11;
            this._Text1_4.Tag = " ";
            this._Text1_4.Text = "Zip";
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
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
            this._Text1_10.Location = new System.Drawing.Point(145, 114);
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
            this._Text1_10.Tag = "ND";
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
            this._Text1_11.Location = new System.Drawing.Point(475, 141);
            this._Text1_11.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_11.MaxLength = 0;
            this._Text1_11.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_11.Name = "_Text1_11";
            this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_11.SelectTextOnEnter = true;
            this._Text1_11.Size = new System.Drawing.Size(200, 23);
            this._Text1_11.SuppressMessages = false;
            this._Text1_11.SuppressSelectOnFocus = false;
            this._Text1_11.TabIndex = 9;
            this._Text1_11.Tag = " ";
            this._Text1_11.Text = "City";
            this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Frame_Total
            // 
            this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
            this.Frame_Total.Controls.Add(this._Text1_16);
            this.Frame_Total.Controls.Add(this._Text1_13);
            this.Frame_Total.Controls.Add(this._Text1_32);
            this.Frame_Total.Controls.Add(this._Label1_10);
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
            this.Frame_Total.Location = new System.Drawing.Point(0, 427);
            this.Frame_Total.MouseIcon = null;
            this.Frame_Total.Name = "Frame_Total";
            this.Frame_Total.PaintBackground = true;
            this.Frame_Total.Redraw = true;
            this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame_Total.Size = new System.Drawing.Size(724, 26);
            this.Frame_Total.TabIndex = 28;
            this.Frame_Total.Text = "Frame2";
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this.Frame_Total.TextWidthStringFormat = stringFormat1;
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
            this._Text1_32.Location = new System.Drawing.Point(575, 0);
            this._Text1_32.MaxLength = 0;
            this._Text1_32.Name = "_Text1_32";
            this._Text1_32.ReadOnly = true;
            this._Text1_32.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_32.SelectTextOnEnter = true;
            this._Text1_32.Size = new System.Drawing.Size(100, 23);
            this._Text1_32.SuppressMessages = false;
            this._Text1_32.SuppressSelectOnFocus = false;
            this._Text1_32.TabIndex = 29;
            this._Text1_32.Tag = "";
            this._Text1_32.Text = "Net Check";
            this._Text1_32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_32.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_32.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_32.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_32.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_32.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Label1_10
            // 
            this._Label1_10.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_10.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_10.Location = new System.Drawing.Point(512, 3);
            this._Label1_10.Name = "_Label1_10";
            this._Label1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_10.Size = new System.Drawing.Size(62, 15);
            this._Label1_10.TabIndex = 30;
            this._Label1_10.Text = "Net Check";
            this._Label1_10.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
            this._Text1_33.Location = new System.Drawing.Point(29, 195);
            this._Text1_33.MaxLength = 0;
            this._Text1_33.Multiline = true;
            this._Text1_33.Name = "_Text1_33";
            this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_33.SelectTextOnEnter = true;
            this._Text1_33.Size = new System.Drawing.Size(89, 17);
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
            this._Text1_6.Location = new System.Drawing.Point(475, 114);
            this._Text1_6.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(200, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 8;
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
            this._Text1_5.Location = new System.Drawing.Point(475, 87);
            this._Text1_5.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(200, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 7;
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
            this._Text1_18.Location = new System.Drawing.Point(475, 222);
            this._Text1_18.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_18.MaxLength = 0;
            this._Text1_18.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_18.Name = "_Text1_18";
            this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_18.SelectTextOnEnter = true;
            this._Text1_18.Size = new System.Drawing.Size(200, 23);
            this._Text1_18.SuppressMessages = false;
            this._Text1_18.SuppressSelectOnFocus = false;
            this._Text1_18.TabIndex = 13;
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
            this._Text1_17.Location = new System.Drawing.Point(475, 195);
            this._Text1_17.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_17.MaxLength = 0;
            this._Text1_17.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_17.Name = "_Text1_17";
            this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_17.SelectTextOnEnter = true;
            this._Text1_17.Size = new System.Drawing.Size(200, 23);
            this._Text1_17.SuppressMessages = false;
            this._Text1_17.SuppressSelectOnFocus = false;
            this._Text1_17.TabIndex = 12;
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
            this._Text1_7.Location = new System.Drawing.Point(145, 222);
            this._Text1_7.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(200, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 5;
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
            this._Text1_3.DataField = "mscfld.payee1";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(475, 60);
            this._Text1_3.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(200, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 6;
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
            this._Text1_2.Location = new System.Drawing.Point(145, 195);
            this._Text1_2.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(200, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 4;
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
            this._Text1_1.Location = new System.Drawing.Point(145, 168);
            this._Text1_1.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(200, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 3;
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
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new System.Drawing.Point(0, 453);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(724, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 27;
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(653, 17);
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
            // cmbCardIssuer
            // 
            this.cmbCardIssuer.BackColor = System.Drawing.SystemColors.Window;
            this.cmbCardIssuer.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbCardIssuer.DataChanged = false;
            this.cmbCardIssuer.DataField = "mscfld.issuer";
            this.cmbCardIssuer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCardIssuer.DropDownStyleIsDropDown = false;
            this.cmbCardIssuer.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbCardIssuer.HasChangeHistory = false;
            this.cmbCardIssuer.HasSecurity = false;
            this.cmbCardIssuer.IntegralHeight = false;
            this.cmbCardIssuer.Location = new System.Drawing.Point(145, 60);
            this.cmbCardIssuer.MaximumSize = new System.Drawing.Size(250, 0);
            this.cmbCardIssuer.MinimumSize = new System.Drawing.Size(150, 0);
            this.cmbCardIssuer.Name = "cmbCardIssuer";
            this.cmbCardIssuer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbCardIssuer.Size = new System.Drawing.Size(200, 23);
            this.cmbCardIssuer.TabIndex = 0;
            this.cmbCardIssuer.Tag = "";
            this.cmbCardIssuer.SelectedIndexChanged += new System.EventHandler(this.cmbCardIssuer_SelectedIndexChanged);
            this.cmbCardIssuer.Click += new System.EventHandler(this.cmbCardIssuer_Click);
            this.cmbCardIssuer.Enter += new System.EventHandler(this.cmbCardIssuer_Enter);
            this.cmbCardIssuer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbCardIssuer_KeyDown);
            this.cmbCardIssuer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbCardIssuer_KeyPress);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.SystemColors.Control;
            this.label3.Cursor = System.Windows.Forms.Cursors.Default;
            this.label3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label3.Location = new System.Drawing.Point(23, 117);
            this.label3.Name = "label3";
            this.label3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label3.Size = new System.Drawing.Size(120, 15);
            this.label3.TabIndex = 56;
            this.label3.Text = "* Cash Account#";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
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
            this._Text1_25.Location = new System.Drawing.Point(145, 141);
            this._Text1_25.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_25.MaxLength = 0;
            this._Text1_25.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_25.Name = "_Text1_25";
            this._Text1_25.ReadOnly = true;
            this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_25.SelectTextOnEnter = true;
            this._Text1_25.Size = new System.Drawing.Size(200, 23);
            this._Text1_25.SuppressMessages = false;
            this._Text1_25.SuppressSelectOnFocus = false;
            this._Text1_25.TabIndex = 2;
            this._Text1_25.Tag = "ND";
            this._Text1_25.Text = "Acct Balance";
            this._Text1_25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
            // 
            // Label2
            // 
            this.Label2.BackColor = System.Drawing.SystemColors.Control;
            this.Label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label2.Location = new System.Drawing.Point(23, 144);
            this.Label2.Name = "Label2";
            this.Label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label2.Size = new System.Drawing.Size(120, 15);
            this.Label2.TabIndex = 58;
            this.Label2.Text = "Balance";
            this.Label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(724, 27);
            this.mbToolBar1.TabIndex = 59;
            this.mbToolBar1.TabStop = false;
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(468, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 191;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // Frm4_7_6
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(724, 475);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this._Text1_25);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.cmbCardIssuer);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this.Frame_Total);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this.Grid1);
            this.Controls.Add(this._Text1_33);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.MainMenu1);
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
            this.Controls.Add(this._Text1_3);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.HelpContextID = 18006;
            this.Icon = Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(26, 93);
            this.MinimumSize = new System.Drawing.Size(640, 420);
            this.Name = "Frm4_7_6";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm4_7_6";
            this.Text = "4-7-6 Pay Credit Cards";
            this.Activated += new System.EventHandler(this.Frm4_7_6_Activated);
            this.Closed += new System.EventHandler(this.Frm4_7_6_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm4_7_6_FormClosing);
            this.Load += new System.EventHandler(this.Frm4_7_6_Load);
            this.Shown += new System.EventHandler(this.Frm4_7_6_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm4_7_6_KeyPress);
            this.Resize += new System.EventHandler(this.Frm4_7_6_Resize);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame_Total.ResumeLayout(false);
            this.Frame_Total.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void InitializeLabel1()
        {
            // Only slot 10 of the eleven Label1 slots is filled; CompressTheForm positions it next
            // to the total.
            this.Label1[10] = _Label1_10;
        }

        private void InitializeBtn_Wnd()
        {
            // Btn_Wnd has one slot, holding the hidden lookup button.
            this.Btn_Wnd[0] = _Btn_Wnd_0;
        }

        /// <summary>
        /// Fills 18 of the 34 slots, each with the control whose name suffix matches the slot, so
        /// Array.IndexOf returns the numbers the handlers switch on.
        /// </summary>
        private void InitializeText1()
        {
            this.Text1[12] = _Text1_12;
            this.Text1[4] = _Text1_4;
            this.Text1[10] = _Text1_10;
            this.Text1[9] = _Text1_9;
            this.Text1[11] = _Text1_11;
            this.Text1[25] = _Text1_25;
            this.Text1[16] = _Text1_16;
            this.Text1[13] = _Text1_13;
            this.Text1[32] = _Text1_32;
            this.Text1[33] = _Text1_33;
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
            // Slot 1 holds the grid lookup button that the GridManager calls use; slot 0 stays
            // empty.
            this.Btn_Gtx[1] = _Btn_Gtx_1;
        }

        private void InitializeMnu_Pop()
        {
            // The only popup item, index 0, opens the lookup in Mnu_Pop_Click.
            this.Mnu_Pop[0] = _Mnu_Pop_0;
        }

        private void InitializeBtn_Sht()
        {
            // Slot 0 holds the hidden shortcut button that Btn_Sht_Click looks up.
            this.Btn_Sht[0] = _Btn_Sht_0;
        }

        #endregion
    }
}
