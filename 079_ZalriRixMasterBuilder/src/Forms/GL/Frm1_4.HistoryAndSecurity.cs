/*
 * Drives the recurring-transaction form's field-history and security viewing modes, which each
 * lock data entry to the record-number box and can't both be on: turning one on turns the other
 * off. Each mode first settles unsaved edits or a sorted grid, then reloads the record through
 * Dsp_Rcd. It also hands out the lazily created default instance, attaches an F7 handler to menu
 * drop-downs, sets the posting period on the toolbar, and shows the important-notes popup, which
 * Return or Escape dismisses.
 */
#pragma warning disable 0108, 0162, 0219, 0414

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.BusinessLogic;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using NorveTor.SQL;
using vbxMsgBoxStyle = Microsoft.VisualBasic.Constants;

namespace  ZalriRix.MasterBuilder.Forms.GL
{
	internal partial class Frm1_4
		: VbxForm
	{
		#region Default Instance

		/// <summary>
		/// Creates the form on first use, or again after it was disposed. The initializing flag
		/// lets the constructor know this creation comes from here.
		/// </summary>
		public static Frm1_4 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// While this flag is true, the constructor stores itself as the default
					// instance before the property assigns it.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm1_4();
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

		#endregion
		#region Upgrade Support

		/// <summary>
		/// When no default instance exists and this is not a DefInstance creation, the form becomes
		/// the default only if it is the entry point's declaring type. Any exception from that
		/// reflection check is swallowed.
		/// </summary>
		public Frm1_4()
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
						//the start-up form becomes the default instance
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch
					{
					}
				}
			}
			// The flag is true only while InitializeComponent runs. The control-array initializers
			// run afterwards, once the designer controls exist.
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;
			InitializeMnu_Pop();
			InitializeLabel2();
			InitializeBtn_Find();
			InitializeBtn_Sht();
			InitializeBtn_Gtx();
			InitializeBtn_Wnd();
			InitializeText1();
		}

		[System.Diagnostics.DebuggerNonUserCode]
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

		#endregion
		/// <summary>
		/// Design sizes are scaled by the DPI factor and truncated to int. For example, with a
		/// factor of 1.5, 750 becomes 1125.
		/// </summary>
		private int formDesignWidth = (int)(750 * GlobalConstants.dpiFactor);
		private int textBoxDesignWidth = (int)(200 * GlobalConstants.dpiFactor);
		private int zipCodeTextBoxDesignWidth = (int)(90 * GlobalConstants.dpiFactor);
		private int spaceBeforeColumnTwo = (int)(125 * GlobalConstants.dpiFactor);
		private int footerTextBoxDesignWidth = (int)(100 * GlobalConstants.dpiFactor);
		private int spaceBeforeFooterColumns = (int)(88 * GlobalConstants.dpiFactor);

		private string ThsFle = string.Empty;
		private string LstRcd = string.Empty;
		private string QryFil = string.Empty;
		private string CpyTxt = string.Empty;
		private JobCosts RecCst = new JobCosts();
		private EquipmentCosts RecEqp = new EquipmentCosts();
		private string EntDta = string.Empty;

		private string formBasicCaption = string.Empty;
		private DropManager _dropMan = new DropManager();
		private ContextMenuStrip popup = new ContextMenuStrip();

		/// <summary>
		/// Filled by SetFieldHistoryIndicators: header field changes and changes to the grid's
		/// child lines.
		/// </summary>
		private List<FieldChange> headerHistories = new List<FieldChange>();
		private List<FieldChange> gridHistories = new List<FieldChange>();

		public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
		public Button[] Btn_Gtx = new Button[2];
		public Button[] Btn_Sht = new Button[1];
		public Button[] Btn_Wnd = new Button[1];
        public VbxTextBox[] Label2 = new VbxTextBox[2];
		public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
		/// <summary>
		/// Index 0 holds the record number, index 2 the date used for the posting period, and index
		/// 33 the important-notes text.
		/// </summary>
		public VbxTextBox[] Text1 = new VbxTextBox[34];

		/// <summary>
		/// Collects audit records for the header table and every child table listed for it, all
		/// keyed by the same record number, into one sortable list for display.
		/// </summary>
		void Mnu_ViewRecordHistory_Click(Object sender, System.EventArgs e)
		{
			decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);
			List<AuditRecord> auditRecords = RecordHistory.GetCompleteHistoryForRecord("rcctrn", recordNumber);

			List<string> childTables = DataDefs.GetChildTables("rcctrn");
			foreach (string childTable in childTables)
			{
				auditRecords.AddRange(RecordHistory.GetCompleteHistoryForRecord(childTable, recordNumber));
			}

			RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(auditRecords), "History for Recurring Transaction " + Text1[0].Text, this);
		}
		
		/// <summary>
		/// The menu item's Checked state decides the direction: checked enters history mode,
		/// unchecked leaves it by reloading the record.
		/// </summary>
		private void Mnu_ViewFieldHistory_Click(Object sender, System.EventArgs e)
		{
            if (Mnu_ViewFieldHistory.Checked)
                    {
				// Security mode is switched off first, because only one of the two modes may be
				// active.
				if (IsShowingSecurity)
				{
                    Mnu_ViewSecurity.PerformClick();
				}

				if (Changes != 0)
				{
					// Yes saves and then reloads, No reloads and drops the edits, and Cancel
					// unchecks the menu and stays in entry mode.
					DialogResult unsavedChangesResponse = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, (long)vbxMsgBoxStyle.vbYesNoCancel);
					if (unsavedChangesResponse == DialogResult.Yes)
					{
						// The record number is read before the save runs, so the reload uses the
						// number shown before saving.
						decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);
						Mnu_Save.PerformClick();
						// A nonzero Changes count after the save means the save did not finish.
						if (Changes != 0)
						{
							Mnu_ViewFieldHistory.Checked = false;  // save did not complete, so uncheck the field history menu
							return;  //don't load the revision history/audit data
						}
						Mnu_ViewFieldHistory.Checked = true;

						using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, recordNumber);
						}
					}
					else if (unsavedChangesResponse == DialogResult.No)
					{
						using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
						}
					}
					else
					{
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}
				else if (sortedEditableGridWithLineNum)
				{
					// A grid sorted with line numbers is reloaded before history is shown.
					// Answering No leaves history mode off.
					DialogResult sortedGridResponse = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.GridSortedMessageText, (long)vbxMsgBoxStyle.vbYesNo);
					if (sortedGridResponse == DialogResult.Yes)
					{
						decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);
						using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, recordNumber);
						}
					}
					else if (sortedGridResponse == DialogResult.No)
					{
						Mnu_ViewFieldHistory.Checked = false;  // user said No, so uncheck the field history menu
						return;  //don't load the revision history/audit data
					}
				}

				IsShowingFieldHistory = true;
				SetFieldHistoryIndicators();
            }
			else
			{
				IsShowingFieldHistory = false;
				using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
				}
			}
        }

        /// <summary>
        /// Header changes are fetched first, and the creation date they return is passed to the
        /// child-line query. Only the "rctnln" child table is flagged on Grid1.
        /// </summary>
        private void SetFieldHistoryIndicators()
		{
			decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);
			string headerTable = "rcctrn";
			string childTable1 = "rctnln";
			
            DateTime creationDate = DateTime.MinValue;
			headerHistories = RecordHistory.GetFieldChangesForRecord(headerTable, recordNumber, out creationDate);
			gridHistories = RecordHistory.GetFieldChangesForChildRecords(childTable1, recordNumber, creationDate);
			
            FormManager.SetHistoryFlagForControls(this, headerHistories, Grid1, gridHistories, null);
        }
		
		/// <summary>
		/// Returning true from BlockKeyEntry marks the key as handled, so the control never
		/// receives it.
		/// </summary>
		void Frm1_4_KeyPress(Object sender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			eventArgs.Handled = BlockKeyEntry(sender, (int)Keys.None, true);
		}
		
		/// <summary>
		/// Blocks keys while a viewing mode is active and focus is anywhere but the record-number
		/// box. History mode is checked before security mode. Each mode lets through one specific
		/// key code.
		/// </summary>
		bool BlockKeyEntry(Object sender, int KeyAscii, bool showMessage)
		{

			//If showing the view history text fields, block keyboard entry outside the first field.
				if (IsShowingFieldHistory && !(ActiveControl == Text1[0]) && KeyAscii != 123)
				{
					// Answering Yes leaves history mode through its menu click, but the key is
					// still swallowed.
					if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, (long)vbxMsgBoxStyle.vbYesNo) == (long)DialogResult.Yes)
					{
						Mnu_ViewFieldHistory.PerformClick();
					}
					
					return true;
				}
				//If showing the security indicators, block keyboard entry outside the first field.
				else if (IsShowingSecurity && !(ActiveControl == Text1[0]) && KeyAscii != 118)
				{
					if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", (long)vbxMsgBoxStyle.vbYesNo) == (long)DialogResult.Yes)
					{
					 Mnu_ViewSecurity.PerformClick();
					}
					return true;
				}
				return false;
		}
		
		/// <summary>
		/// Only drop-downs whose leaf items carry a Tag get the F7 handler, once however many they
		/// hold. RemoveMenuItemHandlers walks the same tree to detach it.
		/// </summary>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			//only add the handler to the lowest level drop down item
			//those that have no dropdown items themselves but have a tag value assigned
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
				{
					if (menuItem.DropDownItems[i] is ToolStripMenuItem)
					{
						if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
						{
							// Submenus are searched recursively. Separators, non-menu items and
							// untagged leaf items are skipped.
							AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
						}
						else if (menuItem.DropDownItems[i].Tag != null)
						{
							// The handler goes on the parent's drop-down, not on the item.
							// Removing it before adding it keeps a single subscription when
							// several tagged leaves share one drop-down.
							menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
							menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
						}
					}
				}
			}
		}

		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			//only remove the handler from the lowest level drop down item
			//those that have no dropdown items themselves but have a tag value assigned
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
				{
					if (menuItem.DropDownItems[i] is ToolStripMenuItem)
					{
						if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
						{
							RemoveMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
						}
						else if (menuItem.DropDownItems[i].Tag != null)
						{
							// Removing a handler that was never attached has no effect, so this is
							// harmless on drop-downs that never received it.
							menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
						}
					}
				}
			}
		}

		/// <summary>
		/// The sender is the drop-down itself, because that is where AddMenuItemHandlers attached
		/// the handler.
		/// </summary>
		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode != Keys.F7)
				return;

			ToolStripDropDownMenu clickedMenuItem = (ToolStripDropDownMenu)sender;
			FormManager.SetOptionSecurity(clickedMenuItem);
			if (IsShowingSecurity)
			{
				// The on-screen indicator is only refreshed while security is being shown.
				// Otherwise only the stored option changes.
				FormManager.UpdateSecurityIndicatorForMenuItem(this, clickedMenuItem);
			}
		}

		/// <summary>
		/// Mirrors the field-history toggle: checked enters security mode after settling unsaved
		/// edits, and unchecked clears the indicators.
		/// </summary>
		void Mnu_ViewSecurity_Click(Object sender, System.EventArgs eventArgs)
		{
			if (Mnu_ViewSecurity.Checked)
			{
				//if we're in field history, disable that before we show security.
				if (IsShowingFieldHistory)
				{
					Mnu_ViewFieldHistory.PerformClick();
				}
				
				#region Ensure that the record currently in memory is saved or recalled before displaying security

				//If we have unsaved changes, then save them before viewing security.
				if (Changes != 0)
				{
					decimal recordNumber = MBString.Str_Num_Val(Text1[0].Text);
					// Builds the bullet character used in the three-choice prompt below.
					char bullet = Convert.ToChar(8226);
					string unsavedChangesMessage = "This record contains unsaved changes. Do you want to save these changes before viewing security?" + "\n\n   " + bullet.ToString() + " Click Yes to save your changes.\n   " + bullet.ToString() + " Click No to discard your changes.\n   " + bullet.ToString() + " Click Cancel to return to the record without viewing security.";
					DialogResult unsavedChangesResponse = (DialogResult)MBMessageBox.mbMsgBox(unsavedChangesMessage, (long)vbxMsgBoxStyle.vbYesNoCancel);
					if (unsavedChangesResponse == DialogResult.Yes)
					{
						Mnu_Save.PerformClick();
						if (Changes != 0)
						{
							Mnu_ViewSecurity.Checked = false;  // save did not complete, so uncheck the security menu
							return;  //don't load the security data
						}

						using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							Dsp_Rcd(connection, recordNumber);
						}
					}
					else if (unsavedChangesResponse == DialogResult.No)
					{
						using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
						{
							// When changes are discarded, the record is reloaded only if it still
							// exists in the table. Otherwise the form is blanked as a new record.
							if (MiddleMan.RecordExists(connection, ThsFle, recordNumber.ToString(), "recnum"))
							{
								Dsp_Rcd(connection, recordNumber);
							}
							else
							{
								// record no longer exists, blank the form to indicate this is a new record
								Changes = 0;
								// Changes is cleared first, so the discarded edits no longer count
								// as unsaved when the form is blanked.
								Mnu_New.PerformClick();
							}
						}
					}
					else
					{
						Mnu_ViewSecurity.Checked = false;  // user said Cancel, so uncheck the security menu
						return;  //don't load the security data
					}
				}

				#endregion
				IsShowingSecurity = true;
				FormManager.SetSecurityIndicators(this, MainMenu1);

				return;
			}
			else
			{
				IsShowingSecurity = false;
				FormManager.ClearSecurityIndicators(this, MainMenu1);
				// Leaving security mode starts a new record when the record-number box is enabled.
				// Otherwise the current record is reloaded to restore normal display.
				if (Text1[0].Enabled)
				{
                    Mnu_New_Click(Mnu_New, eventArgs);
				}
				else
				{
					using (NorveTor.SQL.Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
					{
                        Dsp_Rcd(connection, MBString.Str_Num_Val(Text1[0].Text));
					}
				}
			}
		}

		private void SetPeriodFromDate(NorveTor.SQL.Connection connection)
		{
			// The posting period is derived from the date text in Text1[2].
			FormManager.SetPostingPeriodFromDate(connection, mbToolBar1, Text1[2].Text);
		}

		private void SetPeriodToCompanyDefault(NorveTor.SQL.Connection connection)
		{
			// Only when the period is set from the date: the button is reset to the ledger's
			// default period in the current fiscal year.
			if (GlobalConstants.UsePeriodSetFromDate)
			{
				mbToolBar1.SetPostingPeriodOnButton(LedgerProps.DefaultPeriod, PeriodHelper.GetCurrentFiscalYear(connection));
			}
		}
		
		private void ImportantNotes_VisibleChanged(object sender, EventArgs e)
		{
			// If the notes popup is hidden while it had focus, which ProcessCmdKey records on each
			// key, focus moves to the next tab stop.
			if(!ImportantNotes.Visible && focusOnImportantNotes)
				FormManager.Frm_Nxt_Tab(this);
		}

		/// <summary>
		/// An empty notes field hides the popup. Otherwise the note is built from that field and
		/// existingNotes, and an empty result also hides it.
		/// </summary>
		private void DisplayImportantNote(string existingNotes = "")
		{
			System.String impInfoStr = Text1[33].Text;
			if (System.String.IsNullOrEmpty(impInfoStr))
			{
				ImportantNotes.Visible = false;
				return;
			}

			string note = MBString.GetImportantNotes(impInfoStr, existingNotes);
			if (!System.String.IsNullOrEmpty(note))
			{
				ImportantNotes.SetText(note);
			}
			else
			{
				ImportantNotes.Visible = false;
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Records whether the notes popup had focus before the key is handled, for
			// ImportantNotes_VisibleChanged.
			focusOnImportantNotes = ActiveControl == ImportantNotes;
			if (ImportantNotes.Visible)
			{
				//this is to exit the popup window and still allow the form shortcuts to work without user firing events to the ImportantNotes control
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
