/*
 * Runs the auditing, security and entry behaviour of a cost-to-complete form. It shows record and
 * field history for the header table "cstcmp" and the child table "cscpln", shows or hides
 * security indicators on menus and controls, and turns the grid's Over/(Under) amounts into a new
 * change order on Frm6_4_1. The field-history and security views are kept apart: turning one on
 * clicks the other off, and BlockKeyEntry refuses data entry while either is on. Child-table
 * history lookups are keyed by criteria built from the record number in Text1[0] and the phase in
 * CmpCombo. One default instance is kept in m_vb6FormDefInstance and rebuilt whenever it is
 * missing or disposed.
 */
using Microsoft.VisualBasic;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.Data;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_8_1 : VbxForm
	{
		/// <summary>
		/// The getter builds a new form when none exists or the stored one is disposed. The setter
		/// replaces the stored instance without disposing the old one.
		/// </summary>
		public static Frm6_8_1 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// While this flag is set, the constructor stores the new form as the default
					// instance itself, so the assignment just below stores the same object again.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm6_8_1();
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

        // We can't use the standard fixed reference sizing because that doesn't work with DPI scaling.
        // Instead, capture the size that the form was designed for and use that as a proportional reference.
        private int formDesignWidth = (int)(904 * GlobalConstants.dpiFactor);
        /// <summary>
        /// Both widths are scaled by the same dpiFactor, so the text box keeps its 92:904 ratio to
        /// the form at any DPI.
        /// </summary>
        private int textBoxDesignWidth = (int)(92 * GlobalConstants.dpiFactor);

        private string ThsFle = string.Empty;
		private string LstRcd = string.Empty;
		private string QryFil = string.Empty;
		private string ChangePhs = string.Empty;
		private string GrdCmp = string.Empty;

		ContextMenuStrip popup = new ContextMenuStrip();

        // Add storage for history list
        List<FieldChange> headerHistories = new List<FieldChange>();
        /// <summary>
        /// When history view is turned off, gridHistories is reset to an empty list but
        /// headerHistories keeps its last contents. Check1_KeyDown reads headerHistories only while
        /// the view is on.
        /// </summary>
        List<FieldChange> gridHistories = new List<FieldChange>();

        // Storage for the original text of the form
        string formBasicCaption = string.Empty;

        /// <summary>
        /// When no default instance exists yet, this form becomes it in two cases: when DefInstance
        /// is building it, or when its type is the one that declares the assembly's entry point.
        /// The control-array initialisers then run after the designer code.
        /// </summary>
        public Frm6_8_1()
            : base()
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
                        // EntryPoint is null when the assembly has no entry point, and reading
                        // DeclaringType then throws. The catch logs that case, and the form is
                        // simply not made the default.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch (Exception Ex)
                    {
                        Sage.Diagnostics.Log.Exception(Ex, "", "");
                    }
                }
            }

            InitializeComponent();
            InitializeLabel1();
            InitializeMnu_Pop();
            InitializeBtn_Find();
            InitializeBtn_Gtx();
            InitializeBtn_Wnd();
            InitializeText1();
            InitializeCheck1();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            // Only the designer's component container is disposed here. Everything else is left to
            // the base form.
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        #region "Control Arrays"
        /// <summary>
        /// Each array's length caps how many indexed controls of that kind the form holds; for
        /// example, Text1 has 34 slots. Handlers find a control's slot with Array.IndexOf. A
        /// control not stored in its array gives -1 and an IndexOutOfRangeException.
        /// </summary>
        public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
        public Button[] Btn_Gtx = new Button[2];
        public Button[] Btn_Wnd = new Button[1];
        public Label[] Label1 = new Label[12];
        public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
        public VbxTextBox[] Text1 = new VbxTextBox[34];
        public VbxCheckBox[] Check1 = new VbxCheckBox[4];
        #endregion

        #region Auditing
        /// <summary>
        /// Header history is fetched by the numeric record id. Each child table of "cstcmp" is then
        /// queried with the recnum/phsnum criteria, and all results go into one sortable list. For
        /// record 125, phase 2, the title reads "History for Cost to Complete 125, Phase 2".
        /// </summary>
        private void Mnu_ViewRecordHistory_Click(Object sender, System.EventArgs e)
        {
            decimal recordId = Text1[0].Text.Str_Num_Val();
            Dictionary<string, string> criteria = this.GetCriteria();

            List<AuditRecord> records = RecordHistory.GetCompleteHistoryForRecord("cstcmp", recordId);
            foreach (var tableName in DataDefs.GetChildTables("cstcmp"))
            {
                records.AddRange(RecordHistory.GetCompleteHistoryForRecord(tableName, criteria));
            }                

            RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(records), "History for " + ("Cost to Complete") + " " + Text1[0].Text + ", Phase " + CmpCombo.Text, this);
        }

        /// <summary>
        /// If the item ends up checked while security is showing, clicking the security item first
        /// turns that view off, so the two indicator sets never overlap.
        /// </summary>
        private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
        {
            // Turn off Security view
            if (Mnu_ViewFieldHistory.Checked && IsShowingSecurity)
            {
                Mnu_ViewSecurity.PerformClick();
            }

            // Turn on Field History
            IsShowingFieldHistory = Mnu_ViewFieldHistory.Checked;
            SetFieldHistoryIndicators();
        }

        /// <summary>
        /// Header changes are looked up by record number and also return lastChangeDate. That date
        /// plus one minute is passed to the grid query, whose rows are matched through the "cstcde"
        /// key and the "cscpln.cstcde" grid column.
        /// </summary>
        private void SetFieldHistoryIndicators()
        {
            // This control is used when adding rows to the grid and to prevent a flicker we will suspend drawing of the grid.
            Grid1.Redraw = false;

            if (IsShowingFieldHistory)
            {
                Dictionary<string, string> criteria = GetCriteria();

                // Get all the changes for the header and any grid records, then apply indicators where appropriate
                DateTime lastChangeDate;
                this.headerHistories = RecordHistory.GetFieldChangesForRecord("cstcmp", Text1[0].Text.Str_Num_Val(), out lastChangeDate);
              
                const string keyForKeyValuesInGroupText = "cstcde";
                this.gridHistories = RecordHistory.GetGridChangesForChildRecordsByKey("cscpln", criteria, keyForKeyValuesInGroupText, lastChangeDate.AddMinutes(1));
                FormManager.SetHistoryFlagForControls(this, this.headerHistories, this.Grid1, this.gridHistories, "cscpln.cstcde");
            }
            else
            {
                // Redraw is turned back on only in this branch. The showing branch leaves it as
                // set above.
                this.gridHistories = new List<FieldChange>();
                FormManager.ClearHistoryIndicatorsForControls(this);

                // Always reenable the grid on hide.
                Grid1.Redraw = true;
            }
        }
        #endregion
        /// <summary>
        /// Keys.None is passed as the key code, which is 0. It matches neither the '{' nor the 'v'
        /// exemption, so any key typed in a view mode is blocked and the reminder is offered.
        /// </summary>
        private void Frm6_8_1_KeyPress(Object sender, KeyPressEventArgs eventArgs)
		{
            eventArgs.Handled = this.BlockKeyEntry(sender, (int)Keys.None, true);
		}

        /// <summary>
        /// Returns true when entry must be refused. That happens in history or security mode unless
        /// focus is on the record number box, or the code equals '{' (123, the value of Keys.F12)
        /// in history mode or 'v' (118, the value of Keys.F7) in security mode. Saying Yes to the
        /// reminder clicks the mode's menu item to leave it.
        /// </summary>
        bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
        {
            if (IsShowingFieldHistory && ActiveControl != Text1[0] && KeyAscii != '{')
            {
                if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, (int)MsgBoxStyle.YesNo) == (int)DialogResult.Yes)
                {
                    // Turn off History View
                    Mnu_ViewFieldHistory.PerformClick();
                }
                return true;
            }
            else if (IsShowingSecurity && ActiveControl != Text1[0] && KeyAscii != 'v') // Security applied to form and user is not trying to tab to record number in order to start security check
            {
                if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", (int)MsgBoxStyle.YesNo) == (int)DialogResult.Yes)
                {
                    // Turn off Security View
                    Mnu_ViewSecurity.PerformClick();
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Both values go through Str_Num_Val before being turned back into text, so record text
        /// "12" and phase "3" give recnum "12" and phsnum "3". The same pair keys record history,
        /// field history and grid history.
        /// </summary>
        Dictionary<string,string> GetCriteria()
        {
            decimal recordId = Text1[0].Text.Str_Num_Val();
            decimal phaseNumber = CmpCombo.Text.Str_Num_Val();
            
            Dictionary<string, string> criteria = new Dictionary<string, string>();
            criteria.Add("recnum", recordId.ToString());
            criteria.Add("phsnum", phaseNumber.ToString());

            return criteria;
        }

        #region Security
        // This procedure is recursive. It sets the the nav key receiver for all drop menus
        void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Separators and non-menu items are skipped. Recursion depth equals the menu's nesting
            // depth.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        // Submenus are handled by recursion. Only leaf items with a Tag attach the
                        // handler, and it goes on the parent dropdown once, however many tagged
                        // leaves it holds.
                        if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            this.AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else if (menuItem.DropDownItems[i].Tag != null)
                        {
                            // Removing first keeps one subscription however many tagged leaves share it.
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                            menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        // This procedure is recursive. It removes the handlers for all drop menus
        void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            // Mirrors AddMenuItemHandlers over the same tree. Removing a handler that was never
            // added does nothing, so calling this twice is harmless.
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
                {
                    if (menuItem.DropDownItems[i] is ToolStripMenuItem)
                    {
                        if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            this.RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                        }
                        else if (menuItem.DropDownItems[i].Tag != null)
                        {
                            menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
                        }
                    }
                }
            }
        }

        // This is the event handler for the key press event on the drop menu
        void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            // Only F7 acts. The sender is the dropdown itself, because the handler is attached to
            // DropDown.KeyDown, so the cast below holds.
            if (e.KeyCode != Keys.F7)
                return;

            ToolStripDropDownMenu menu = (ToolStripDropDownMenu)sender;
            

            // The option's security is set first. The menu indicator is then refreshed only when
            // security view is showing.
            FormManager.SetOptionSecurity(menu);

            ////If showing user drop the indicators
            if (IsShowingSecurity)
            {
                FormManager.UpdateSecurityIndicatorForMenuItem(this, menu);
            }

        }

        // This shows or hides the security indicatiors.
        void Mnu_ViewSecurity_Click(System.Object eventSender, EventArgs eventArgs)
        {
            // Turn off History view
            if (Mnu_ViewSecurity.Checked)
            {
                // History view is clicked off before the flag is raised, so its indicators are
                // cleared before the security indicators are drawn.
                if (IsShowingFieldHistory)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }

                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, MainMenu1);
            }
            else
            {
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
            }
        }
        #endregion

        /// <summary>
        /// Marks the clicked box as changed and sets Changes to -1. Any nonzero Changes makes
        /// btn_CreateChangeOrder demand a save first.
        /// </summary>
        void Check1_Click(System.Object eventSender, EventArgs eventArgs)
        {
            VbxCheckBox[] tempArray = Check1;
            tempArray[Array.IndexOf(tempArray, eventSender)].DataChanged = true;

            Changes = -1;
        }

        /// <summary>
        /// A state change set from code or the keyboard also marks the record dirty, by reusing the
        /// click logic.
        /// </summary>
        void Check1_CheckStateChanged(System.Object eventSender, EventArgs eventArgs)
        {
            Check1_Click(eventSender, eventArgs);
        }

        void Check1_Enter(System.Object eventSender, EventArgs eventArgs)
        {
            VbxCheckBox[] tempArray = Check1;
            FormManager.Frm_Cmb_Gfc(tempArray[Array.IndexOf(tempArray, eventSender)]);
        }

        /// <summary>
        /// In history mode every key is swallowed. F12 on a box that has change history opens that
        /// field's history from headerHistories, found by the box's DataField. Outside history mode
        /// the key goes to the shared check-box handler, and the security indicator is refreshed
        /// when that view is on.
        /// </summary>
        void Check1_KeyDown(System.Object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            if (IsShowingFieldHistory)
            {
                if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
                {
                    VbxCheckBox checkBox = (VbxCheckBox)eventSender;
                    RecordHistory.ShowFieldHistory(headerHistories, checkBox.DataField, "Cost to Complete", Text1[0].Text, this);
                }

                eventArgs.Handled = true;
            }
            else
            {		

                VbxCheckBox[] tempArray = Check1;
                FormManager.Frm_Chk_Dwn(tempArray[Array.IndexOf(tempArray, eventSender)], KeyCode);

                //If showing user drop the indicators
                if (IsShowingSecurity)
                {
                    VbxCheckBox[] tempArray2 = Check1;
                    FormManager.UpdateSecurityIndicator(tempArray2[Array.IndexOf(tempArray2, eventSender)]);
                }        
            }
        }

        /// <summary>
        /// Frm_Cmb_Prs may rewrite the key code, and 0 means the key is dropped. The value is
        /// written back as a char, so 0 becomes '\0'.
        /// </summary>
        void Check1_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
		{
			int KeyAscii = System.Convert.ToInt32(eventArgs.KeyChar);
            FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = System.Convert.ToChar(KeyAscii);
		}

        void cmd_Update_Click(System.Object sender, EventArgs e)
        {
            this.Mnu_Update.PerformClick();
        }

        /// <summary>
        /// The title is rebuilt from formBasicCaption to fit the current width and window buttons.
        /// A positive DlgDrl value loads that record on a short-lived connection and is then
        /// cleared, so the drill-down happens once. The form is compressed again after the record
        /// loads.
        /// </summary>
        void Frm6_8_1_Shown(System.Object sender, EventArgs e)
        {
            this.CompressTheForm();
            this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, Width, Font, ControlBox, MinimizeBox, MaximizeBox);

            if (GlobalConstants.DlgDrl.Str_Num_Val() > 0)
            {
                Connection dbc = null;
                try
                {
                    dbc = DatabaseConnection.singleton.Database.CreateConnection();
                    Dsp_Rcd(dbc, GlobalConstants.DlgDrl.Str_Num_Val());
                    GlobalConstants.DlgDrl = "";
                }
                finally
                {
                    if (null != dbc && !dbc.Disposed)
                        dbc.Dispose();
                }
            }

            CompressTheForm();
        }

        /// <summary>
        /// Only Space is checked against BlockKeyEntry, with no message shown. Any key left
        /// unhandled goes to the shared hot-key processor, which can update isDisplayingRecord
        /// through the ref.
        /// </summary>
        void Frm6_8_1_KeyDown(System.Object sender, KeyEventArgs eventArgs)
        {
            if (eventArgs.KeyCode == Keys.Space)
            {
                eventArgs.Handled = this.BlockKeyEntry(sender, (ushort)eventArgs.KeyCode, false);
            }

            if (!eventArgs.Handled)
            {
                FormManager.DataControlHotKeyProcessor(this, this.mbToolBar1, eventArgs, ref isDisplayingRecord);
            }
        }

        /// <summary>
        /// LeaveCell is run only when the active form's title matches this form's. The grid editor
        /// is then passed to Grt_Lfc and hidden.
        /// </summary>
        void Text2_Leave(System.Object eventSender, EventArgs eventArgs)
        {
            if (Form.ActiveForm != null && Text == Form.ActiveForm.Text)
            {
                Grid1_LeaveCell(Grid1, eventArgs);
            }

            GridManager.Grt_Lfc(Text2, Grid1, Btn_Gtx[1]);
            Text2.Visible = false;
        }

        void Text2_MouseDown(System.Object eventSender, MouseEventArgs eventArgs)
        {
            // The MouseButtons flags are divided by 0x100000 with integer division: Left
            // (0x100000) gives 1, Right (0x200000) gives 2 and Middle (0x400000) gives 4.
            int mouseButton = ((int)eventArgs.Button / 0x100000);
            GridManager.Grt_Mse_Dwn(mouseButton, Mnu_PopUp, Text2, Grid1, this, string.Empty, ref TextPop);
        }

        /// <summary>
        /// focusOnImportantNotes is captured in ProcessCmdKey before the notes are hidden. This
        /// keeps focus moving on only when the notes panel itself had it.
        /// </summary>
        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            if (!ImportantNotes.Visible && focusOnImportantNotes)
            {
                FormManager.Frm_Nxt_Tab(this);
            }
        }

        /// <summary>
        /// An empty cost note hides the panel at once. Otherwise the panel takes the text from
        /// GetImportantNotes, or is hidden when that text is empty. This method never sets the
        /// panel visible.
        /// </summary>
        private void DisplayImportantNote(string existingNotes = "")
{
            if (string.IsNullOrEmpty(Text1[(int)Frm6_8_1_TextBoxControlArray.TextCstNot].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }

            // Set the important notes if they are not empty.
            string notes = MBString.GetImportantNotes(Text1[(int)Frm6_8_1_TextBoxControlArray.TextCstNot].Text, existingNotes);
            if (!string.IsNullOrEmpty(notes))
            {
                ImportantNotes.SetText(notes);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        /// <summary>
        /// Records whether the notes panel has focus before any hiding happens. While the panel is
        /// visible, Enter or Escape only closes it and never reaches the form.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            focusOnImportantNotes = this.ActiveControl == this.ImportantNotes;
            if(this.ImportantNotes.Visible)
            {
                if (keyData == Keys.Enter || keyData == Keys.Escape)
                {
                    this.ImportantNotes.Visible = false;
                    return true; // Handled so further processing will stop.
                }
            }

            // Pass the key press to the actual form.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void Mnu_CreateChangeOrder_Click(object eventSender, EventArgs e)
        {
            btn_CreateChangeOrder.PerformClick();
        }

        /// <summary>
        /// Stops if the button's Tag names a restricted action or if there are unsaved changes. It
        /// then takes the last used grid row and continues only when Dbs_Vfy_Grp(dbc, 6, 4, 1) is
        /// nonzero.
        /// </summary>
        private void btn_CreateChangeOrder_Click(object eventSender, EventArgs e)
        {
            // Check Security.
            if (((Control)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((Control)eventSender).Tag.ToString()))
            {
                return;
            }

            if (Changes != 0)
            {
                MBMessageBox.mbMsgBox("Reminder: You need to save your changes before you can create a change order.");
                return;
            }

            int IntIdx = GridManager.Fnd_Lst(Grid1);

            using (Connection dbc = DatabaseConnection.singleton.Database.CreateConnection())
            {
                if (DBFunctions.Dbs_Vfy_Grp(dbc, 6, 4, 1) != 0)
                {
                    using (Frm6_4_1 PMD = new Frm6_4_1())
                    {
                        // The change-order form is loaded in the background and takes the next
                        // number from "prmchg.chgnum". Its type combo is set to index 0. The
                        // record and phase are copied into its text boxes, and their back colour
                        // is set to the form's colour.
                        PMD.BackgroundLoad();
                        GlobalConstants.SetChg = -1;
                        Cursor.Current = Cursors.WaitCursor;
                        string nextChgOrderNumber = MiddleMan.GetNextField(dbc, "prmchg.chgnum");
                        PMD.Text1[(int)Frm6_4_1.TextBoxControlArray.TextChangeOrderNumber].Text = nextChgOrderNumber;
                        PMD.ChgComb[(int)Frm6_4_1.ChangeOrderTypeTextToValueComboBoxArray.CstCmpTyp].SelectedIndex = 0;
                        PMD.Text1[(int)Frm6_4_1.TextBoxControlArray.TextCost2CompleteNumber].Text = Text1[0].Text;
                        PMD.Text1[(int)Frm6_4_1.TextBoxControlArray.TextCost2CompleteNumber].BackColor = PMD.BackColor;
                        PMD.Text1[(int)Frm6_4_1.TextBoxControlArray.TextPhaseNumber].Text = CmpCombo.Text;
                        PMD.Text1[(int)Frm6_4_1.TextBoxControlArray.TextPhaseNumber].BackColor = PMD.BackColor;
                        bool found = false;
                        int prmchgDetailIndex = 0;
                        // Only rows with a nonzero Over/(Under) amount are copied, packed into
                        // consecutive detail rows. For example, grid rows 1, 2 and 3 with amounts
                        // 0, 50 and -20 fill detail rows 1 and 2. Grid2 gains a row whenever its
                        // row count does not exceed the next index.
                        for (int jdx = 1; jdx <= IntIdx; jdx++)
                        {
                            decimal overUnderAmount = Grid1.get_TextMatrix(jdx, (int)GridColumn.OverUnder).Str_Num_Val();
                            if (overUnderAmount != 0)
                            {
                                prmchgDetailIndex++;

                                if (PMD.Grid2.Rows <= prmchgDetailIndex)
                                {
                                    PMD.Grid2.AddItem(string.Empty);
                                }

                                PMD.Grid2.set_TextMatrix(prmchgDetailIndex, (int)Frm6_4_1.Grid2Column.BudgetAmount, Grid1.get_TextMatrix(jdx, (int)GridColumn.OverUnder));
                                PMD.Grid2.set_TextMatrix(prmchgDetailIndex, (int)Frm6_4_1.Grid2Column.CostCode, Grid1.get_TextMatrix(jdx, (int)GridColumn.CostCode));
                                found = true;
                            }
                        }
                        // The dialog opens only when at least one amount was copied. OK followed
                        // by Yes flags isUpdatingFromCreateChangeOrder and runs the form's update.
                        if (found)
                        {
                            PMD.IsCostToCompleteImport = true;
                            GridManager.Grd_Ren(PMD.Grid2, 1);
                            PMD.ShowDialog();

                            if (PMD.DialogResult == DialogResult.OK)
                            {
                                if (MBMessageBox.mbMsgBox("Do you want to update the cost to complete record? " + Application.ProductName + " will recalculate the budget, the % Completed, and the Over\\(Under) amounts.", (int)MsgBoxStyle.YesNo + (int)MsgBoxStyle.Question) == (int)MsgBoxResult.Yes)
                                {
                                    this.isUpdatingFromCreateChangeOrder = true;
                                    this.Mnu_Update.PerformClick();
                                }
                            }

                            return;
                        }
                        // Reached only when the user has group access but no grid row had a
                        // nonzero Over/(Under) amount.
                        MBMessageBox.mbMsgBox("There are no Over/(Under) amounts from which to create a change order from.");
                    }
                }
            }
        }
    }
}
