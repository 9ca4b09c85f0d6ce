/*
 * Edits a recurring payable record kept in "rccpay", with its lines in "rcapln", and gives the
 * form a shared instance that is created on first use. The constructor builds the designer layout
 * and then fills the control arrays through a fixed series of initializer calls. The field history
 * and security menu handlers each switch the other mode off first, offer to save or discard
 * unsaved Changes, and redisplay the record through Dsp_Rcd. They then set the flag that
 * BlockKeyEntry reads to refuse most key entry outside Text1[0]. Helpers for tax rates, important
 * notes and the posting period complete the file.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using NorveTor.SQL;

using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.DataAccess;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.IntrinsicFunctions;
using ZalriRix.StringUtilities;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.SearchForms;
using ZalriRix.MasterBuilder.Forms.ChildForms;
using Sage.DataControl;
using Sage.DataControl.BrowseGrid;
using ZalriRix.MasterBuilder.Forms.Common.ExpenseUtilities;
using Microsoft.VisualBasic;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_6 : VbxForm
	{
		#region Default Instance

		/// <summary>
		/// A new form is built when there is no shared form or the current one has been disposed.
		/// m_InitializingDefInstance is raised only while the constructor runs, so the constructor
		/// stores itself in the shared slot. mHasDefInstance then marks the form as one created
		/// through this property.
		/// </summary>
		public static Frm4_6 DefInstance
		{
			get
			{
				if ((m_vb6FormDefInstance == null) || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm4_6();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
            // Replaces the shared form with no checks; assigning null makes the next get build a
            // fresh form.
            set
            {
                m_vb6FormDefInstance = value;
            }
		}
		#endregion
		/// <summary>
		/// Every design width is scaled once per instance by GlobalConstants.dpiFactor and
		/// truncated by the int cast, e.g. with a factor of 1.5, 925 becomes 1387.5, stored as
		/// 1387.
		/// </summary>
		private int formDesignWidth = (int)(925d * GlobalConstants.dpiFactor), textBoxDesignWidth = (int)(200d * GlobalConstants.dpiFactor),
            smallTextBoxDesignWidth = (int)(100d * GlobalConstants.dpiFactor), comboBoxDesignWidth = (int)(200d * GlobalConstants.dpiFactor), 
            spaceBeforeColumnTwo = (int)(155d * GlobalConstants.dpiFactor), spaceBeforeColumnThree = (int)(105d * GlobalConstants.dpiFactor),
            footerTextBoxDesignWidth = (int)(100d * GlobalConstants.dpiFactor), spaceBeforeFooterColumns = (int)(96d * GlobalConstants.dpiFactor);
		private string ThsFle = string.Empty;
		private string LstRcd = string.Empty;
		private string QryFil = string.Empty;
		private string CpyTxt = string.Empty;
		private JobCosts RcApJb = new JobCosts();
		private EquipmentCosts RcApEq = new EquipmentCosts();


		private string DftAcct = string.Empty;
		private string DueTerm = string.Empty;
		private string DscTerm = string.Empty;
		private string EntDta = string.Empty;

        string formBasicCaption = string.Empty;
        DropManager _dropMan = new DropManager();
        string VndCdeDft = string.Empty, VndTypDft = string.Empty;

        ContextMenuStrip popup = new ContextMenuStrip();

        /// <summary>
        /// Both history lists start empty and are replaced as a whole by SetFieldHistoryIndicators
        /// each time field history mode is entered.
        /// </summary>
        List<ZalriRix.MasterBuilder.UIManagement.FieldChange> headerHistories = new List<ZalriRix.MasterBuilder.UIManagement.FieldChange>();
        List<ZalriRix.MasterBuilder.UIManagement.FieldChange> gridHistories = new List<ZalriRix.MasterBuilder.UIManagement.FieldChange>();

		/// <summary>
		/// Array sizes fix the valid indices, e.g. Text1 holds 53 boxes, indices 0 to 52. Text1[0]
		/// carries the record number used by every history, security and reload call below.
		/// </summary>
		public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
		public Button[] Btn_Gtx = new Button[2];
		public Button[] Btn_Sht = new Button[1];
		public Button[] Btn_Wnd = new Button[1];
		public VbxCheckBox[] Check1 = new VbxCheckBox[4];
		public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
		public VbxComboBox[] PayInvCmb = new VbxComboBox[2];
		public VbxTextBox[] Text1 = new VbxTextBox[53];

		/// <summary>
		/// The form takes the shared slot only while it is empty. During DefInstance creation it
		/// takes it directly; otherwise only when this form's type declares the assembly entry
		/// point.
		/// </summary>
		public Frm4_6()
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
						// for the startup form, the default instance is the form itself
						if (Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception ex)
					{
						// If reading the entry point throws, for example because the assembly has
						// none, the error is logged and construction carries on without claiming
						// the shared slot.
						Sage.Diagnostics.Log.Exception(ex, "", "");
					}
				}
			}
			// isInitializingComponent brackets only InitializeComponent, so the control-array
			// initializers that follow run with it cleared.
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;
			InitializeMnu_Pop();
			InitializeBtn_Find();
			InitializeBtn_Sht();
			InitializePayInvCmb();
			InitializeBtn_Gtx();
			InitializeCheck1();
			InitializeBtn_Wnd();
			InitializeText1();
		}

		[System.Diagnostics.DebuggerNonUserCode]
		protected override void Dispose(bool Disposing)
		{
			// components is null when the designer created no components, so it is disposed only
			// when present; base.Dispose runs in every case.
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}
		
		/// <summary>
		/// Looks up GST, PST and HST rates and the compounding flag only when the code in Text1[52]
		/// is positive and all three rates are still zero. The decimal is truncated by the int
		/// cast, so 4.9 becomes 4. Once any rate is nonzero, the rates already held are kept.
		/// </summary>
		private void GetTaxRatesForExistingModifiedRecord(Connection connection)
		{             
			int ctmpyTax = (int) Text1[52].Text.Str_Num_Val(); //ContractorCode
			if ((ctmpyTax > 0) && (pstRate == decimal.Zero) && (gstRate == decimal.Zero) && (hstRate == decimal.Zero))
			{
				BusinessLogic.CanadaSalesTax.GetCanadaSalesTaxRatesForTaxCode(connection, ctmpyTax, out gstRate, out pstRate, out hstRate, out isPstCompounded);
			}
		}

		/// <summary>
		/// Runs only when a record number is shown in Text1[0]. The "_idnum" column is found by
		/// name in the comma list held in Grid1.Tag, and the connection it opens is disposed when
		/// the lookup ends.
		/// </summary>
		private void GetTaxRatesForAddedLineToExistingRecord()
		{
			int ctmpyTaxCol;

			// if grid is loaded with data then only proceed.
			if (Text1[0].Text.Str_Num_Val() > 0)
			{
				ctmpyTaxCol = Grid1.Tag.ToString().Str_Ins_Col("_idnum", ",");

				if (Grid1.get_TextMatrix(Grid1.Row, ctmpyTaxCol) == "")
				{
					// if identity of cell is empty means it has been added
					// fetching tax rates when a LINE is added to an existing record
					// otherwise the gst,pst and compoundValues would not be set thereby
					// calculating wrong amount due for the first added LINE after an existing record.

					using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
						GetTaxRatesForExistingModifiedRecord(connection); // gst, pst rates
					}
				}
			}
		}
		/// <summary>
		/// Collects the audit entries for the header and for every child table listed for "rccpay",
		/// all keyed by the same record number, and shows them in one sortable list titled with
		/// that number.
		/// </summary>
		void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
		{
			decimal rcApBch = Text1[0].Text.Str_Num_Val();
			List<AuditRecord> histories = RecordHistory.GetCompleteHistoryForRecord("rccpay", rcApBch);
			foreach (string childFileName in DataDefs.GetChildTables("rccpay"))
			{
				histories.AddRange(RecordHistory.GetCompleteHistoryForRecord(childFileName, rcApBch));
			}
			RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(histories), "History for Recurring Payable " + Text1[0].Text, this);
		}

        /// <summary>
        /// Checked is read as the mode being requested. Security mode is turned off before history
        /// mode is entered, because the two modes are kept exclusive.
        /// </summary>
        void Mnu_ViewFieldHistory_Click(object sender, EventArgs eventArgs)
        {
            if (Mnu_ViewFieldHistory.Checked)
            {
                if (IsShowingSecurity)
                {
                    Mnu_ViewSecurity.PerformClick();
                }
                if (Changes != 0)
                {
                    DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, (short)MsgBoxStyle.YesNoCancel);
                    if (result == DialogResult.Yes)
                    {
                        decimal rcApBch = Text1[0].Text.Str_Num_Val();
                        // A nonzero Changes after the save means the save did not complete, so
                        // history mode is abandoned and the edits stay on screen.
                        Mnu_Save.PerformClick();
                        if (Changes != 0)
                        {
                            Mnu_ViewFieldHistory.Checked = false; // just clear the indicator
                            return;
                        }
                        Mnu_ViewFieldHistory.Checked = true; // MenuItem indicator was cleared by save
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, rcApBch);
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        // No discards the edits by reloading the stored record before history mode
                        // starts.
                        decimal rcApBch;
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            rcApBch = Text1[0].Text.Str_Num_Val();
                            Dsp_Rcd(connection, rcApBch);
                        }
                    }
                    else
                    {
                        Mnu_ViewFieldHistory.Checked = false; // just clear the indicator
                        return;
                    }
                }
                // else if the grid is sorted by user, we don't support editing after viewing history
                else if (sortedEditableGridWithLineNum)
                {
                    // Yes reloads the record, which drops the user's sort; No leaves history mode
                    // unentered.
                    DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.GridSortedMessageText, (short)MsgBoxStyle.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        decimal rcApBch = Text1[0].Text.Str_Num_Val();
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, rcApBch);
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        Mnu_ViewFieldHistory.Checked = false;
                        return;
                    }
                }

                // The flag is set before the indicators are computed, so key entry is already
                // blocked while they load.
                IsShowingFieldHistory = true;
                SetFieldHistoryIndicators();
            }
            else
            {
                // Leaving history mode redisplays the record from the database through Dsp_Rcd.
                IsShowingFieldHistory = false;
                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                {
                    Dsp_Rcd(connection, Text1[0].Text.Str_Num_Val()); // display the current record
                }
            }
        }

        /// <summary>
        /// The creation date returned by the header lookup is passed on to the child line lookup.
        /// FormManager then marks the changed header controls and Grid1 cells from both lists.
        /// </summary>
        void SetFieldHistoryIndicators()
        {
            decimal rcApBch = Text1[0].Text.Str_Num_Val();
            DateTime recordCreationDate = default(DateTime);
            headerHistories = RecordHistory.GetFieldChangesForRecord("rccpay", rcApBch, out recordCreationDate);
            gridHistories = RecordHistory.GetFieldChangesForChildRecords("rcapln", rcApBch, recordCreationDate);
            FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories, null);
        }

        private void Frm4_6_KeyPress(Object sender, KeyPressEventArgs eventArgs)
        {
            // Keys.None is passed as the key value, so neither key exemption in BlockKeyEntry
            // applies here; a blocked key is marked handled and never reaches the control.
            eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
        }

        /// <summary>
        /// Returns true to block entry. History mode is checked before security mode, and the
        /// active control Text1[0] is always allowed. A key value of 123 in history mode, or 118 in
        /// security mode, is let through. With showMessage set, answering Yes also leaves the
        /// current mode.
        /// </summary>
        private bool BlockKeyEntry(Object sender, Int32 KeyAscii, bool showMessage)
        {
            if (IsShowingFieldHistory && (ActiveControl != Text1[0]) && (KeyAscii != 123))
            {
                if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, (short)MsgBoxStyle.YesNo) == (short)DialogResult.Yes)
                {
                    Mnu_ViewFieldHistory.PerformClick(); // exit the history mode
                }
                return true;
            }

            if (IsShowingSecurity && (ActiveControl != Text1[0]) && (KeyAscii != 118))
            {
                if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", (short)MsgBoxStyle.YesNo) == (short)DialogResult.Yes)
                {
                    Mnu_ViewSecurity.PerformClick(); // exit the security mode
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks the menu tree depth first: separators and items that are not menu items are
        /// skipped, and submenus are recursed into. Each drop-down holding a tagged leaf gets the
        /// key handler, so nested levels each listen on their own drop-down.
        /// </summary>
        void AddMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        // The handler is attached once, however many tagged leaves the drop-down
                        // holds. RemoveMenuItemHandlers takes it off.
                        menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                        menuItem.DropDown.KeyDown += new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors AddMenuItemHandlers over the same tree; removing a handler that was never
        /// attached does nothing, so calling this twice is harmless.
        /// </summary>
        void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
        {
            for (int i = 0; i < menuItem.DropDownItems.Count; i++)
            {
                if (!(menuItem.DropDownItems[i] is ToolStripSeparator) && menuItem.DropDownItems[i] is ToolStripMenuItem)
                {
                    if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                    {
                        RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
                    }
                    else if (menuItem.DropDownItems[i].Tag != null)
                    {
                        menuItem.DropDown.KeyDown -= new KeyEventHandler(DropDownItem_KeyDown);
                    }
                }
            }
        }

        /// <summary>
        /// Any key other than F7 is ignored. sender is the drop-down the handler was attached to,
        /// and it is passed to FormManager to change option security for its items.
        /// </summary>
        void DropDownItem_KeyDown(object sender, KeyEventArgs e)
        {
            // F7 View Lock/Security shortcut key
            if (e.KeyCode != Keys.F7)
            {
                return;
            }
            ToolStripDropDownMenu dropDown = (ToolStripDropDownMenu)sender;
            FormManager.SetOptionSecurity(dropDown);
            if (IsShowingSecurity)
            {
                // The menu indicator is refreshed only while security mode is on, so it stays in
                // step with the change just made.
                FormManager.UpdateSecurityIndicatorForMenuItem(this, dropDown);
            }
        }

        /// <summary>
        /// Mirrors Mnu_ViewFieldHistory_Click: field history is turned off first, and unsaved
        /// Changes get a Yes, No or Cancel choice before security indicators are drawn on
        /// MainMenu1.
        /// </summary>
        void Mnu_ViewSecurity_Click(Object sender, EventArgs eventArgs)
        {
            if (Mnu_ViewSecurity.Checked)
            {
                if (IsShowingFieldHistory)
                {
                    Mnu_ViewFieldHistory.PerformClick();
                }
                if (Changes != 0)
                {
                    decimal rcApBch = Text1[0].Text.Str_Num_Val();
                    // Unsaved changes. Save first?
                    string message = "This record contains unsaved changes. Do you want to save these changes before viewing security?\n\n   " + '\x2022'.ToString() + " Click Yes to save your changes.\n   " + '\x2022' + " Click No to discard your changes.\n   " + '\x2022' + " Click Cancel to return to the record without viewing security.";
                    DialogResult result = (DialogResult)MBMessageBox.mbMsgBox(message, (short)MsgBoxStyle.YesNoCancel);
                    if (result == DialogResult.Yes)
                    {
                        // A nonzero Changes after the save means it did not complete, so the mode
                        // is abandoned.
                        Mnu_Save.PerformClick();
                        if (Changes != 0)
                        {
                            Mnu_ViewSecurity.Checked = false; // just clear the indicator
                            return;
                        }
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            Dsp_Rcd(connection, rcApBch);
                        }
                    }
                    else if (result == DialogResult.No)
                    {
                        using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                        {
                            // On No, the record is reloaded only if it already exists in ThsFle
                            // under that record number; an unsaved new record cannot be reloaded.
                            if (MiddleMan.RecordExists(connection, ThsFle, rcApBch.ToString(), "recnum"))
                            {
                                Dsp_Rcd(connection, rcApBch);
                            }
                            else
                            {
                                // Changes is cleared before Mnu_New runs, so the discarded edits
                                // are no longer counted as pending.
                                Changes = 0;
                                Mnu_New.PerformClick();
                            }
                        }
                    }
                    else
                    {
                        Mnu_ViewSecurity.Checked = false; // just clear the indicator
                        return;
                    }
                }
                IsShowingSecurity = true;
                FormManager.SetSecurityIndicators(this, MainMenu1);
            }
            else
            {
                IsShowingSecurity = false;
                FormManager.ClearSecurityIndicators(this, MainMenu1);
                // After security mode ends, an enabled Text1[0] leads to a fresh record through
                // Mnu_New; otherwise the record on screen is reloaded.
                if (Text1[0].Enabled)
                {
                    Mnu_New.PerformClick();
                }
                else
                {
                    using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        Dsp_Rcd(connection, Text1[0].Text.Str_Num_Val()); // display the current record 
                    }
                }
            }
        }

        /// <summary>
        /// set the UI accounting period from the date entered in the apical date
        /// </summary>
        /// <param name="connection"></param>
        private void SetPeriodFromDate(Connection connection)
        {
            // Hands the text of Text1[2] to FormManager, which sets the posting period on
            // mbToolBar1.
            FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text);
        }

        /// <summary>
        /// when the payable date is not set or user selects Change to first period of the year we set the posting period
        /// to the company default and select the current fiscal year
        /// </summary>
        /// <param name="connection"></param>
        private void SetPeriodToCompanyDefault(Connection connection)
        {
            // Acts only when GlobalConstants.UsePeriodSetFromDate is on. It then sets the toolbar
            // to LedgerProps.DefaultPeriod in the current fiscal year; otherwise the toolbar is
            // left as it is.
            if (GlobalConstants.UsePeriodSetFromDate)
            {
                mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
            }
        }

        private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
        {
            // Focus moves on only when the notes panel is being hidden and held focus at the last
            // command key. focusOnImportantNotes is recorded in ProcessCmdKey before the panel
            // hides.
            if (!ImportantNotes.Visible)
            {
                // Focus last editable field in form if key press
                if (focusOnImportantNotes)
                {
                    FormManager.Frm_Nxt_Tab(this);
                }
            }
        }

        private void DisplayImportantNote(string existingNotes = "")
        {
            // An empty Text1[33] hides the panel at once. Otherwise MBString builds the note text
            // from it and existingNotes, which is empty by default, and an empty result also hides
            // the panel.
            if (string.IsNullOrEmpty(Text1[33].Text))
            {
                ImportantNotes.Visible = false;
                return;
            }
            string NotesKwd = MBString.GetImportantNotes(Text1[33].Text, existingNotes);
            if (string.IsNullOrEmpty(NotesKwd) == false)
            {
                ImportantNotes.SetText(NotesKwd);
            }
            else
            {
                ImportantNotes.Visible = false;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // The focus state is captured on every command key, before the panel is hidden,
            // because hiding it raises VisibleChanged, which reads this flag.
            focusOnImportantNotes = ActiveControl == ImportantNotes;
            if (ImportantNotes.Visible == true)
            {
                // While the panel is shown, Return or Escape closes it and returns true, so the
                // key is consumed and base processing never sees it; all other keys pass through.
                if (keyData == Keys.Return || keyData == Keys.Escape)
                {
                    ImportantNotes.Visible = false;
                    return true;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
