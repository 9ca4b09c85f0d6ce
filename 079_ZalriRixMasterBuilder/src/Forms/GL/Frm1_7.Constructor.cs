/*
 * Runs a general-ledger account entry form that has a single shared default instance, a read-only
 * security-viewing mode and a pop-up for important notes. Toggling security view saves, discards
 * or reloads the current record first, then sets or clears the security indicators on the main
 * menu. While that mode is on, BlockKeyEntry swallows keystrokes in every control except the
 * record-number box. ProcessCmdKey and ImportantNotes_VisibleChanged share focusOnImportantNotes,
 * so closing the notes with Enter or Escape moves focus on to the next tab stop. The F7 handlers
 * on menu drop-downs set option security, and refresh its indicator only while security is being
 * shown.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using S100 = NorveTor;   // Sage 100 Contractor
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	internal partial class Frm1_7 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		#region "Upgrade Support "
		public static Frm1_7 DefInstance
		{
			get
			{
				// A disposed form cannot be shown again, so a new one is built. The flag tells the
				// constructor to register itself as the default instance while it is being built.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm1_7();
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
		#region "Windows Form Designer generated code "
		//Form overrides dispose to clean up the component list.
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
		/// ThsFle is the table name that RecordExists checks when unsaved changes are discarded.
		/// </summary>
		string ThsFle = string.Empty, LstRcd = string.Empty;
		string QryFil = string.Empty;
		string PstStr = string.Empty, SubStr = string.Empty, IncLow = string.Empty;

		List<PeriodBudget> periodBudgets = new List<PeriodBudget>();

		/// <summary>
		/// Reservations are keyed on the lgract.recnum column of the shared database;
		/// lastReservation holds the most recent key.
		/// </summary>
		private S100.Database.ReservationHost<string> glAccountRecordReservation = new S100.Database.ReservationHost<string>(DataAccess.DatabaseConnection.singleton.Database, "lgract.recnum");
		string lastReservation = string.Empty;
		public VbxPictureBox[] Btn_Find = new VbxPictureBox[1];
		public Button[] Btn_Sht = new Button[1];
		public Button[] Btn_Wnd = new Button[1];
		public Button[] Cmb_Lst = new Button[3];
		public VbxComboBox[] Combo1 = new VbxComboBox[3];
		public Label[] Label3 = new Label[3];
		public Button[] Qry_Btn = new Button[2];
		/// <summary>
		/// Text1 slots used here: 0 is the record number, 33 holds the notes text and 46 shows the
		/// inactive status.
		/// </summary>
		public VbxTextBox[] Text1 = new VbxTextBox[47];
		string formBasicCaption = string.Empty;

		public Frm1_7()
		{
			// Registers this instance only when no default exists yet, either while DefInstance is
			// building it or when this form's type declares the assembly entry point. Any
			// exception from that check, for example a null EntryPoint, is swallowed.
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
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;
			// The control arrays are filled only after InitializeComponent returns and
			// isInitializingComponent has been cleared.
			InitializeCombo1();
			InitializeBtn_Find();
			InitializeBtn_Sht();
			InitializeQry_Btn();
			InitializeCmb_Lst();
			InitializeBtn_Wnd();
			InitializeLabel3();
			InitializeText1();
		}

		private void cmbFiscalYears_SelectedIndexChanged(System.Object eventSender, System.EventArgs eventArgs)
		{
			int fiscalYear = 0;

			// Str_Num_Val returns a decimal and the cast truncates it, so text parsing to N shows
			// the period balances for year N and labels the column "N Budget".
			fiscalYear = (int)VELNENIX.StringUtilities.MBString.Str_Num_Val(cmbFiscalYears.Text);
			DisplayPeriodBalances(fiscalYear);
			Label3[2].Text = fiscalYear.ToString() + " Budget";
		}

		private void Mnu_Inactive_Click(Object eventSender, System.EventArgs eventArgs)
		{
			int value = 0;

			// The check mark is flipped before the update, so its new state decides whether 1 or 0
			// is written to inactv for the record whose recnum is in Text1[0].
			Mnu_Inactive.Checked = !(Mnu_Inactive.Checked);
			using (S100.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (S100.SQL.Transaction transaction = connection.BeginTransaction())
					{
						value = 0;
						if (Mnu_Inactive.Checked)
						{
							value = 1;
						}
						DataAccess.MiddleMan.IsUpdatedField(transaction, "lgract", "inactv", value.ToString(), Text1[0].Text, "recnum", false);
						transaction.Commit();
						// The status box changes only after the commit succeeds. On a SQL error
						// the message is shown and the box keeps its old text.
						if (Mnu_Inactive.Checked)
						{
							Text1[46].Text = "Inactive";
						}
						else
						{
							Text1[46].Text = string.Empty;
						}
					}
				}
				catch (S100.SQL.Exceptions.SQLException ex)
				{
					VELNENIX.MasterBuilder.UserMessages.MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}

		private void Frm1_7_KeyDown(Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			//If the keystroke is the space bar and the field is not text then treat as enter.
			if (eventArgs.KeyCode == System.Windows.Forms.Keys.Space)
			{
				// With showMessage false, a blocked space key is swallowed silently and never
				// reaches the hot-key processor.
				eventArgs.Handled = BlockKeyEntry(eventSender, (ushort)eventArgs.KeyCode, false);
			}

			if (!(eventArgs.Handled))
			{
				VELNENIX.MasterBuilder.UIManagement.FormManager.DataControlHotKeyProcessor(this, mbToolBar1, eventArgs, ref isDisplayingRecord);
			}
		}

		private void ImportantNotes_VisibleChanged(object sender, System.EventArgs e)
		{
			if (ImportantNotes.Visible == false)
			{
				// focusOnImportantNotes is captured in ProcessCmdKey before the pop-up hides, so
				// focus moves on only when the user closed it from inside.
				if (focusOnImportantNotes)
				{
					VELNENIX.MasterBuilder.UIManagement.FormManager.Frm_Nxt_Tab(this);
				}
			}
		}

		void DisplayImportantNote(string existingNotes = "")
		{
			string alertNote;

			// An empty notes field hides the pop-up without calling GetImportantNotes. The pop-up
			// also stays hidden when that call returns nothing for the given existing notes.
			if (string.IsNullOrEmpty(Text1[33].Text))
			{
				ImportantNotes.Visible = false;
			}
			else
			{
				alertNote = VELNENIX.StringUtilities.MBString.GetImportantNotes(Text1[33].Text, existingNotes);
				if (!string.IsNullOrEmpty(alertNote))
				{
					ImportantNotes.SetText(alertNote);
				}
				else
				{
					ImportantNotes.Visible = false;
				}
			}
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Recorded on every command key before the pop-up may be hidden, because hiding it
			// raises VisibleChanged, which reads this flag.
			focusOnImportantNotes = this.ActiveControl == ImportantNotes;
			if (ImportantNotes.Visible)
			{
				// Enter or Escape only closes the pop-up and returns true, so the key never
				// reaches the form.
				if (keyData == Keys.Enter | keyData == Keys.Escape)
				{
					ImportantNotes.Visible = false;
					return true;
				}
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// The parent drop-down of tagged leaves gets one subscription, however many tagged leaves
		/// it holds, so F7 runs once. RemoveMenuItemHandlers walks the same tree.
		/// </summary>
		void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			int i;

			for (i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (!(menuItem.DropDownItems[i] is ToolStripSeparator))
				{
					if (menuItem.DropDownItems[i] is ToolStripMenuItem)
					{
						if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
						{
							AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
						}
						else if (menuItem.DropDownItems[i].Tag != null)
						{
							// Removing before adding keeps one subscription even when the
							// drop-down has several tagged leaves or the method runs again.
							menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
							menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
						}
					}
				}
			}
		}

		void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			int i;

			for (i = 0; i < menuItem.DropDownItems.Count; i++)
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
							// Removing a handler that is not attached does nothing, so repeated
							// removals for several tagged leaves are harmless.
							menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
						}
					}
				}
			}
		}

		void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			ToolStripDropDownMenu menu;

			if (e.KeyCode != Keys.F7)
			{
				return;
			}

			// The sender is the drop-down that AddMenuItemHandlers subscribed, never the item
			// itself.
			menu = (ToolStripDropDownMenu)sender;

			VELNENIX.MasterBuilder.UIManagement.FormManager.SetOptionSecurity(menu);
			if (IsShowingSecurity)
			{
				VELNENIX.MasterBuilder.UIManagement.FormManager.UpdateSecurityIndicatorForMenuItem(this, menu);
			}
		}

		private void Mnu_ViewSecurity_Click(Object eventSender, System.EventArgs eventArgs)
		{
			if (Mnu_ViewSecurity.Checked)
			{
				if (Changes != 0)
				{
					// The record number is read before saving or discarding, so the same record
					// can be shown again afterwards.
					decimal RecNum = VELNENIX.StringUtilities.MBString.Str_Num_Val(Text1[0].Text);
					char bullet = Convert.ToChar(8226);
					string msg = "This record contains unsaved changes. Do you want to save these changes before viewing security?" + "\n\n" + "   " + bullet + " Click Yes to save your changes." + "\n" + "   " + bullet + " Click No to discard your changes." + "\n" + "   " + bullet + " Click Cancel to return to the record without viewing security.";
					DialogResult result = (DialogResult)VELNENIX.Messaging.MBMessageBox.mbMsgBox(msg, MessageBoxConstants.mbYesNoCancel);
					if (result == DialogResult.Yes)
					{
						Mnu_Save.PerformClick();
						// If Changes is still nonzero after Save, the save did not complete, so
						// the mode switch is undone and the record stays as it is.
						if (Changes != 0)
						{
							Mnu_ViewSecurity.Checked = false;
							return;
						}
						else
						{
							using (S100.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
							{
								Dsp_Rcd(connection, RecNum);
							}
						}
					}
					else if (result == DialogResult.No)
					{
						using (S100.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
						{
							//if the record is still available, redisplay the record - otherwise, go to a new record
							if (DataAccess.MiddleMan.RecordExists(connection, ThsFle, RecNum.ToString(), "recnum"))
							{
								Dsp_Rcd(connection, RecNum);
							}
							else
							{
								// Changes is cleared first so that New does not prompt again about
								// the discarded edits.
								Changes = 0;
								Mnu_New.PerformClick();
							}
						}
					}
					else
					{
						Mnu_ViewSecurity.Checked = false;
						return;
					}
				}

				IsShowingSecurity = true;
				VELNENIX.MasterBuilder.UIManagement.FormManager.SetSecurityIndicators(this, MainMenu1);
			}
			else
			{
				IsShowingSecurity = false;
				VELNENIX.MasterBuilder.UIManagement.FormManager.ClearSecurityIndicators(this, MainMenu1);
				// An enabled record-number box means no saved record is on screen, so a blank
				// record is started; otherwise the shown record is reloaded from the database.
				if (Text1[0].Enabled == true)
				{
					Mnu_New.PerformClick();
				}
				else
				{
					using (S100.SQL.Connection connection = DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
					{
						Dsp_Rcd(connection, VELNENIX.StringUtilities.MBString.Str_Num_Val(Text1[0].Text));
					}
				}
			}
		}

		private void Frm1_7_KeyPress(Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			// KeyPress passes Keys.None with showMessage true, so every typed character outside
			// the record-number box is blocked and asks whether to leave security view.
			eventArgs.Handled = BlockKeyEntry(eventSender, (int)Keys.None, true);
		}

		bool BlockKeyEntry(Object sender, int KeyAscii, bool showMessage)
		{
			if (IsShowingSecurity)
			{
				// The record-number box is exempt so that users can still move between records
				// while viewing security.
				if (ActiveControl != Text1[0])
				{
					if (KeyAscii != 118)
					{
						DialogResult result;
						if (showMessage)
						{
							result = (DialogResult)VELNENIX.Messaging.MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", MessageBoxConstants.mbYesNo);
							if (result == DialogResult.Yes)
							{
								// Clicking the menu item turns security view off and runs the exit
								// path of Mnu_ViewSecurity_Click. The key is still reported as
								// handled.
								Mnu_ViewSecurity.PerformClick();
							}
						}
						return true;
					}
				}
			}
			return false;
		}
	}
}
