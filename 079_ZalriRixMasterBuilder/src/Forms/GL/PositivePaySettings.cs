/*
 * Edits one positive pay settings record per GL cash account, stored in the pospay table and keyed
 * by the account number typed into Text1[1]. Leaving that box, or opening the form with GLRecNum
 * set, checks the ledger account type and loads any saved record through Dsp_Rcd; saving runs
 * IsValidEntry, writes the form in one transaction and then clears it through Mnu_New. Shared
 * state ties the handlers together: Changes is nonzero while edits are unsaved and drives the save
 * prompts, and LstFcs lets a field skip its leave checks when focus moves to a button.
 * IsShowingFieldHistory and IsShowingSecurity turn the key handlers into read-only viewers. The
 * File Format tab rebuilds its field-order choices and length boxes when output switches between
 * comma-delimited and fixed text.
 */
#pragma warning disable CS1591 // This suppresses warnings about XML code metadata, as well as forcing this type, namepace, everything within this whole file to be standardized
#nullable disable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sage.Diagnostics;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.HelpViewer;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	internal class PositivePaySettings : VbxForm
	{
		/// <summary>
		/// Account text copied into the GL account box by PositivePaySettings_Shown when GLRecNum
		/// is above zero; Dsp_Rcd then reads its numeric value.
		/// </summary>
		public string GLNumberName = "";

		/// <summary>
		/// The title of this window, minus the word "(Modified)" - that gets added when a change is made to the form
		/// </summary>
		private string formBasicCaption = "";

		/// <summary>
		/// Field-level change history for the displayed record, filled by SetHistoryIndicators and
		/// read by the F12 handlers; replaced with an empty list whenever the form is cleared.
		/// </summary>
		private List<FieldChange> headerHistories = new List<FieldChange>();

		/// <summary>
		/// Focus-leave switch: -1 while the mouse is over a toolbar or lookup button, or while
		/// IsValidEntry runs, so Text1_Leave skips its checks once and resets it to 0; 0 lets
		/// Text1_Leave validate.
		/// </summary>
		private int LstFcs;

		/// <summary>
		/// Unsaved-change flag: 0 means clean, and any other value (edits set -1) makes Exit, New
		/// and closing ask to save. Callers read it again after Mnu_Save_Click, since only a
		/// successful save sets it back to 0.
		/// </summary>
		private int Changes;

		/// <summary>
		/// The internal Gl Account number, as passed into this form from the Positive Pay Table Maintenance form
		/// </summary>
		public decimal GLRecNum;
		/// <summary>
		/// Record text captured by Copy, and also by Delete just before removing the record, which
		/// Paste hands to Frm_Pst_Txt.
		/// </summary>
		private string CpyTxt = "";
		/// <summary>
		/// Copied from the global delete right at load and passed to the no-delete-rights check in
		/// Mnu_Delete_Click.
		/// </summary>
		private bool mblnHasFormDeleteRights;

		/// <summary>
		/// Set at load from the product edition; selects the Canadian account and routing boxes
		/// (Text1[4], Text1[5]) over the US ones (Text1[2], Text1[3]) and the "Cheque" wording.
		/// </summary>
		private bool isCanada;
		/// <summary>
		/// True after Paste until the next New; keeps Dsp_Rcd from blanking the pasted values when
		/// the chosen account has no saved record yet.
		/// </summary>
		private bool PastedRecord;
		/// <summary>
		/// Numeric GL account value captured when the account box gains focus. Text1_Leave
		/// redisplays only when the value has changed since then, and New resets it to 0.
		/// </summary>
		private decimal glAccountOnEnter;
		/// <summary>
		/// Shared default instance behind DefInstance; recreated when null or disposed.
		/// </summary>
		private static PositivePaySettings m_vb6FormDefInstance;

		/// <summary>
		/// True only while DefInstance runs the constructor, so the constructor registers that new
		/// object as the default instance.
		/// </summary>
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// Dispatches on the button Name, which must match the names kept by ConfigureToolBar;
		/// Frm_Nxt_Tab runs before any command, and unlisted names do nothing.
		/// </summary>
		private void Btn_Cmd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Nxt_Tab(this);
			switch (((ToolStripButton)eventSender).Name)
			{
				case "btnSave" :
					Mnu_Save_Click(Mnu_Save, eventArgs); 
					break;
				case "btnNew" :
					Mnu_New_Click(Mnu_New, eventArgs); 
					break;
				case "btnCut" :
					Mnu_Delete_Click(Mnu_Delete, eventArgs); 
					break;
				case "btnCopy" :
					Mnu_Copy_Click(Mnu_Copy, eventArgs); 
					break;
				case "btnPaste" :
					Mnu_Paste_Click(Mnu_Paste, eventArgs); 
					break;
			}
		}

		/// <summary>
		/// Strips the shared toolbar down to save, new, delete (btnCut), copy and paste, then wires
		/// each remaining ToolStripButton to the click and hover handlers; the type check skips
		/// separators.
		/// </summary>
		private void ConfigureToolBar()
		{
			mbToolBar1.RemoveAllCommandButtonsExcept(new []{ "btnSave", "btnSaveSeparator", "btnNew", "btnCut", "btnCopy", "btnPaste" });
			
			foreach (var btn in mbToolBar1.toolStrip_CommandButtons.Items)
			{
				if (btn is ToolStripButton)
				{
					((ToolStripButton)btn).Click += Btn_Cmd_Click;
					((ToolStripButton)btn).MouseEnter += Btn_Cmd_MouseEnter;
					((ToolStripButton)btn).MouseLeave += Btn_Cmd_MouseLeave;
				}
			}
		}

		/// <summary>
		/// Hover handlers on every toolbar and lookup button set LstFcs to -1 on enter and 0 on
		/// leave, so a field losing focus to a button click skips its leave validation.
		/// </summary>
		private void Btn_Cmd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = - 1;
		}

		private void Btn_Cmd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Array.IndexOf gives the button's slot, and the same-numbered Text1 box goes to the
		/// lookup helper; with one button that box is Text1[0].
		/// </summary>
		private void Btn_Wnd_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Wnd_Clk(Text1[Array.IndexOf(Btn_Wnd, eventSender)], ref Changes);
		}

		private void Btn_Wnd_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = - 1;
		}

		private void Btn_Wnd_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		/// <summary>
		/// Same pairing as the lookup button: the single shortcut button acts on Text1[0].
		/// </summary>
		private void Btn_Sht_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Sht_Clk(Text1[Array.IndexOf(Btn_Sht, eventSender)], ref Changes);
		}

		private void Btn_Sht_MouseEnter(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = - 1;
		}

		private void Btn_Sht_MouseLeave(System.Object eventSender, System.EventArgs eventArgs)
		{
			LstFcs = 0;
		}

		private void PositivePaySettings_Load(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Captured before anything changes the caption, because PositivePaySettings_Shown
			// rebuilds the title from formBasicCaption.
			this.formBasicCaption = this.Text;
			int _Frm_Frm_LodResult = 0;
			FormManager.Frm_Frm_Lod(ref _Frm_Frm_LodResult, "pospay", this, false);

			this.isCanada = GateKeeper.GetProductEdition() == ProductEdition.Canada;
			this.mblnHasFormDeleteRights = GlobalConstants.gblnHasDeleteRights;

			ConfigureToolBar();

			if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
			{
				// The Canada panel sits inside the US panel at the same spot, so bringing it to
				// the front and showing it covers the US account and routing boxes.
				pnlCanada.BringToFront();
				pnlCanada.Visible = true;
			}

			// Remove View menu if user is not a supervisor, but was able to invoke this form from outside the Positive Pay Table Maintenance form
			if (!Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				MainMenu1.Items.RemoveByKey("Mnu_View");
			}

			// Hooks F7 handling onto each top-level menu's drop-downs; for non-supervisors the
			// View menu is already gone at this point.
			foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
			{
				AddMenuItemHandlers(menuItem);
			}

			// Each of the nine field-order combos gets eleven choices whose list position equals
			// the leading number; IsValidEntry relies on this when it reads Items[n] as the name
			// of choice n.
			for (int i = 0; i < 9; ++i)
			{
				Cmb_Field_Order[i].Items.Add("0 - Unassigned");
				Cmb_Field_Order[i].Items.Add("1 - Bank Account#");
				Cmb_Field_Order[i].Items.Add("2 - Routing#");
				if (this.isCanada)
				{
					Cmb_Field_Order[i].Items.Add("3 - Cheque#");
				}
				else
				{
					Cmb_Field_Order[i].Items.Add("3 - Check#");
				}
				Cmb_Field_Order[i].Items.Add("4 - Amount");

				if (this.isCanada)
				{
					Cmb_Field_Order[i].Items.Add("5 - Cheque Date");
				}
				else
				{
					Cmb_Field_Order[i].Items.Add("5 - Check Date");
				}

				Cmb_Field_Order[i].Items.Add("6 - Payee");
				Cmb_Field_Order[i].Items.Add("7 - Payee 2");

				if (this.isCanada)
				{
					Cmb_Field_Order[i].Items.Add("8 - Cheque Type Indicator");
				}
				else
				{
					Cmb_Field_Order[i].Items.Add("8 - Check Type Indicator");
				}

				Cmb_Field_Order[i].Items.Add("9 - Space Filler");
				Cmb_Field_Order[i].Items.Add("10 - Zero Filler");
				Cmb_Field_Order[i].SelectedIndex = 0;
			}

			Cmb_FileFormat.Items.Add("1 - Comma Delimited");
			Cmb_FileFormat.Items.Add("2 - Fixed Text File");
			// Changing the index from none to 0 fires Cmb_FileFormat_SelectedIndexChanged: as
			// comma-delimited it removes the two filler choices, leaving nine per combo, hides the
			// length boxes and marks Changes.
			Cmb_FileFormat.SelectedIndex = 0;

			// Delete stays off until Dsp_Rcd finds a saved record.
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			Mnu_Delete.Enabled = false;

			// Clears the -1 that the combo selections above set, so a freshly opened form counts
			// as unchanged.
			Changes = 0;
			WindowState = FormManager.GetDefaultWindowState(this);			

		}

		/// <summary>
		/// Only user, Task Manager and Windows shutdown closes prompt to save; other close reasons
		/// close without asking.
		/// </summary>
		private void PositivePaySettings_FormClosing(System.Object eventSender, System.Windows.Forms.FormClosingEventArgs eventArgs)
		{
			var UnloadMode = eventArgs.CloseReason;
			switch (UnloadMode)
			{
				case CloseReason.WindowsShutDown:
				case CloseReason.TaskManagerClosing:
				case CloseReason.UserClosing: 
					// Find out if any changes occured and ask user if they would like to save 
					switch (FormManager.Frm_Ext_Msg(Changes))
					{
						// Frm_Ext_Msg answers 2 (the DialogResult.Cancel value) to keep the window
						// open and 6 (DialogResult.Yes) to save first; any other answer closes
						// without saving.
						case 2 : 
							eventArgs.Cancel = true; 
							// Cancel Out 
							break;
						case 6 : 
							Mnu_Save_Click(Mnu_Save, eventArgs); 
							// A save that fails validation or the database leaves Changes nonzero,
							// so the close is cancelled.
							if (Changes != 0)
							{
								eventArgs.Cancel = true; 
								//Save and check for cancel
							}
							break;
					}
					break;
			}
		}
		/// <summary>
		/// Unhooks the drop-down key handlers added at load before the form's global registration
		/// is released.
		/// </summary>
		private void PositivePaySettings_Closed(System.Object eventSender, System.EventArgs eventArgs)
		{
			foreach (ToolStripMenuItem menuItem in MainMenu1.Items)
			{
				this.RemoveMenuItemHandlers(menuItem);
			}
			FormManager.Frm_Unl_Glb(this);
		}

		/// <summary>
		/// Opens the help topic for this window's HelpContextID and disposes the help manager
		/// afterward.
		/// </summary>
		public void Mnu_AboutHelp_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			using (var hlpSystem = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				hlpSystem.ShowHelp(HelpContextID); // About This Window
			}
		}

		/// <summary>
		/// Same 2 and 6 answers as closing; if the save fails, Changes stays nonzero and the window
		/// stays open.
		/// </summary>
		public void Mnu_Exit_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Find out if any changes occured and ask user if they would like to save 
			switch (FormManager.Frm_Ext_Msg(Changes))
			{
				case 2 : 
					// Cancel Out 
					return; 
				case 6 : 
					Mnu_Save_Click(Mnu_Save, eventArgs); 
					if (Changes != 0)
					{
						return; 
						//Save and check for cancel
					}
					break;
			}
			this.Close();
		}

		/// <summary>
		/// Clears the form for another account after the same save prompt. The GL box becomes
		/// editable again, history and delete are switched off, paste is re-enabled, and both
		/// format combos go back to their first entry.
		/// </summary>
		public void Mnu_New_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			// Find out if any changes occured and ask user if they would like to save 
			switch (FormManager.Frm_Ext_Msg(Changes))
			{
				case 2 : 
					// Cancel Out 
					return; 
				case 6 : 
					Mnu_Save_Click(Mnu_Save, eventArgs); 
					if (Changes != 0)
					{
						return; 
						//Save and check for cancel
					}
					break;
			}

			FormManager.Frm_Clr_Frm(this, ref Changes);
			Text1[1].ReadOnly = false;
			Text1[1].BackColor = SystemColors.Window;
			headerHistories = new List<FieldChange>();
			Mnu_ViewFieldHistory.Checked = false;
			Mnu_ViewRecordHistory.Enabled = false;
			Mnu_ViewFieldHistory.Enabled = false;
			IsShowingFieldHistory = false;
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			Mnu_Delete.Enabled = false;
			mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
			Mnu_Paste.Enabled = true;
			this.PastedRecord = false;
			this.glAccountOnEnter = 0;
			// These resets fire the combos' change handlers when the index actually moves, setting
			// Changes to -1 and, for the file format, removing filler choices and hiding the
			// length boxes.
			this.Cmb_DateFormat.SelectedIndex = 0;
			this.Cmb_FileFormat.SelectedIndex = 0;
			Changes = 0; /// Clear the flag after clearing the form
			FormManager.Frm_Set_Fcs(Text1[1]);
		}

		/// <summary>
		/// Saves only after IsValidEntry passes. Dbs_Sav_Frm returns the saved record number, and 0
		/// means nothing was saved, which rolls back; the date-format text is then passed with that
		/// record number inside the same transaction before commit.
		/// </summary>
		public void Mnu_Save_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string retStr = String.Empty;
			decimal retNum;
			retNum = 0;
			string SQLWhere = String.Empty;
			string sqlString = String.Empty;

			if (!IsValidEntry())
			{
				return;
			}

			using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (var trans = conn.BeginTransaction())
					{
						string headerHistoryCommand = String.Empty;
						retNum = DBFunctions.Dbs_Sav_Frm(trans, ref SQLWhere, "pospay", this, sqlString, out headerHistoryCommand);

						if (retNum == 0)
						{
							trans.Rollback();
							return;
						}

						MiddleMan.IsUpdatedRecord(trans, "pospay", "dtefmt", Cmb_DateFormat.Text, retNum.ToString(), "recnum");

						trans.Commit();
					}

				}

				catch (SQLException SQLError)
				{
					// On a SQL error the transaction is disposed uncommitted and Changes is left
					// as it was, so callers see the save as failed.
					Log.Exception(SQLError, "", "");
					MessageStrings.ShowSQLErrorMessage(SQLError.Message);
					return;
				}

				Changes = 0; /// Clear the flag after saving the form
				// New then finds Changes at 0, skips its prompt and clears the form for the next
				// account.
				Mnu_New.PerformClick();
			} //using
		}

		/// <summary>
		/// Deletion needs the delete right and a confirmation. The key comes from the hidden
		/// Text1[0], which Dsp_Rcd fills with the GL account number, parsed through Str_Num_Val.
		/// </summary>
		public void Mnu_Delete_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			string retStr = String.Empty;
			if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, this.mblnHasFormDeleteRights))
			{
				return;
			}
			// The record text is kept in CpyTxt before deletion, so a Paste afterward applies the
			// deleted settings to another account.
			this.CpyTxt = FormManager.Frm_Cpy_Txt(this);
			retStr = StringUtilities.MBString.Str_Num_Val(Text1[0].Text).ToString();
			if (DBFunctions.Dbs_Cnf_Del())
			{
				using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						using (var trans = conn.BeginTransaction())
						{
							// The form is cleared only when the delete succeeded and was
							// committed; otherwise the transaction is disposed uncommitted.
							if (DBFunctions.Dbs_Del_Rcd(trans, "pospay", retStr, "recnum", 0))
							{
								trans.Commit();
								Mnu_New_Click(Mnu_New, eventArgs);
							}
						}
					}

					catch (SQLException SQLError)
					{
						Log.Exception(SQLError, "", "");
						MessageStrings.ShowSQLErrorMessage(SQLError.Message);
						return;
					}
				} //using
			}
		}

		/// <summary>
		/// Copy keeps the form text in memory only; nothing is written to the database.
		/// </summary>
		public void Mnu_Copy_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			this.CpyTxt = FormManager.Frm_Cpy_Txt(this);
		}

		/// <summary>
		/// After pasting, the GL account is blanked so the user must choose a new account, and
		/// PastedRecord keeps Dsp_Rcd from wiping the pasted settings when that account has no
		/// record yet.
		/// </summary>
		public void Mnu_Paste_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Pst_Txt("pospay", ref Changes, this, this.CpyTxt);
			//clearing the GL account (text1[1])
			Text1[1].Text = String.Empty;
			this.PastedRecord = true;
			// Marks the pasted values as unsaved.
			Changes = - 1;
		}

		/// <summary>
		/// For the GL box this records the account number on entry; for length boxes 12 to 20 it
		/// offers a default length when the box is empty, based on the choice in the matching
		/// field-order combo.
		/// </summary>
		private void Text1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Index;
			Index = Array.IndexOf(Text1, eventSender);
			switch (Index)
			{
				// GL Account number
				case 1 : 
					this.glAccountOnEnter = StringUtilities.MBString.Str_Num_Val(Text1[1].Text);
					break;
				// Field Order
				case int n when n >= 12 && n <= 20 : 
					// Length box n pairs with combo n - 12, e.g. Text1[14] with
					// Cmb_Field_Order[2]. Defaults: routing 5 for Canada or 9 otherwise, date
					// equal to the date-format text length (10 for "mm/dd/yyyy"), type indicator
					// 1.
					if (Text1[Index].Text == "")
					{
						switch ((int)StringUtilities.MBString.Str_Num_Val(Cmb_Field_Order[Index - 12].Text))
						{
							case 2:
								if (this.isCanada)
								{
									FormManager.Frm_Dft_Txt(Text1[Index], "5");
								}
								else
								{
									FormManager.Frm_Dft_Txt(Text1[Index], "9");
								}
								break;
							case 5:
								FormManager.Frm_Dft_Txt(Text1[Index], Cmb_DateFormat.Text.Length.ToString());
								break;
							case 8:
								// Default to a length of 1
								FormManager.Frm_Dft_Txt(Text1[Index], "1");
								break;
						}
					}
					break;
			} //switch

			LstFcs = 0;

			// Keeps the tab in step with focus: boxes 2 to 10 select Settings and Options (tab 0),
			// index 11 and up select File Format (tab 1), and boxes 0 and 1 leave the tab alone.
			if (Array.IndexOf(Text1, eventSender) > 1)
			{
				if (Array.IndexOf(Text1, eventSender) <= 10)
				{
					if (SSTab1.SelectedIndex != 0)
					{
						SSTab1.SelectedIndex = 0;
					}
				}
				else if (SSTab1.SelectedIndex != 1)
				{
					SSTab1.SelectedIndex = 1;
				}
			}
			FormManager.Frm_Txt_Gfc(ref Changes, Text1[Array.IndexOf(Text1, eventSender)]);
		}

		/// <summary>
		/// In field-history mode every key is swallowed, and F12 on a box with recorded changes
		/// opens its history. In security mode only F7 reaches Frm_Key_Dwn.
		/// </summary>
		private void Text1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			// Dividing KeyData by 0x10000 moves the modifier bits down: Shift gives 1, Control 2,
			// Alt 4, so Ctrl+Shift yields 3.
			int Shift = (int)eventArgs.KeyData / 0x10000;
			if (IsShowingFieldHistory)
			{
				if (((VbxTextBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxTextBox txtBox = (VbxTextBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, txtBox.DataField, "Positive Pay File", Text1[0].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			else if (IsShowingSecurity)
			{
				if (eventArgs.KeyCode != Keys.F7)
				{
					eventArgs.Handled = true;
					return;
				}
			}
			LstFcs = 0;
			FormManager.Frm_Key_Dwn(Text1[Array.IndexOf(Text1, eventSender)], KeyCode, Shift, ref Changes);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Text1[Array.IndexOf(Text1, eventSender)]);
			}
		}

		/// <summary>
		/// Frm_Txt_Lng may change the character or set it to 0; 0 marks the key handled, and the
		/// result is written back to KeyChar either way.
		/// </summary>
		private void Text1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Txt_Lng(ref Changes, ref KeyAscii, Text1[Array.IndexOf(Text1, eventSender)]);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Text1_Leave(System.Object eventSender, System.EventArgs eventArgs)
		{
			int retErr;
			// -1 means focus went to a toolbar or lookup button or to IsValidEntry, so validation
			// is skipped once and the flag reset; with 0 the field is checked, and further work
			// happens only when this form is the active one.
			if (LstFcs == - 1)
			{
				LstFcs = 0;
			}
			else if (LstFcs == 0)
			{
				retErr = FormManager.Frm_Txt_Lfc(Text1[Array.IndexOf(Text1, eventSender)]);
				if (Form.ActiveForm != null)
				{
					if (Text1[Array.IndexOf(Text1, eventSender)].FindForm().Text == Form.ActiveForm.Text)
					{
						// Gl account number changed
						if (Array.IndexOf(Text1, eventSender) == 1)
						{
							// A non-cash account has already been cleared and refocused, so no
							// redisplay follows.
							if (IsInvalidLedgerCashAccount())
							{
								return;
							}

							// Checking if the field is different from when user entered the field to better control redisplay request
							// Since this is leave, when the window opens up, the form.activeform is not the calling
							// form, so this code is not automatically executed when the window is first opened
							if (this.glAccountOnEnter != StringUtilities.MBString.Str_Num_Val(Text1[1].Text))
							{
								// Loads the saved settings for the new account, or resets the
								// fields when it has none.
								Dsp_Rcd();
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Moves focus to the first field of the newly selected tab: the edition's account number
		/// box on tab 0, the file format combo on tab 1.
		/// </summary>
		private void SSTab1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (SSTab1.SelectedIndex == 0)
			{
				if (GateKeeper.GetProductEdition() == ProductEdition.Canada)
				{
					FormManager.Frm_Set_Fcs(Text1[4]); //actcan
				}
				else
				{
					FormManager.Frm_Set_Fcs(Text1[2]); // actnum
				}
			}
			else // Tab 2
			{
				FormManager.Frm_Set_Fcs(Cmb_FileFormat);
			}
		}

		/// <summary>
		/// No tab switch here, since all field-order combos are on the File Format tab.
		/// </summary>
		private void Cmb_Field_Order_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(Cmb_Field_Order[Array.IndexOf(Cmb_Field_Order, eventSender)]);
		}

		/// <summary>
		/// Same history and security gating as the text boxes; Frm_Cmb_Dwn receives KeyCode by
		/// reference and may change it.
		/// </summary>
		private void Cmb_Field_Order_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			int Shift = (int)eventArgs.KeyData / 0x10000;

			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxComboBox comboBox = (VbxComboBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, comboBox.DataField, "Positive Pay File", Text1[1].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			else if (IsShowingSecurity)
			{
				if (eventArgs.KeyCode != Keys.F7)
				{
					eventArgs.Handled = true;
					return;
				}
			}

			FormManager.Frm_Cmb_Dwn(Cmb_Field_Order[Array.IndexOf(Cmb_Field_Order, eventSender)], ref KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Cmb_Field_Order[Array.IndexOf(Cmb_Field_Order, eventSender)]);
			}
		}

		/// <summary>
		/// Frm_Cmb_Prs may zero the character, which marks the key handled.
		/// </summary>
		private void Cmb_Field_Order_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// Any click or selection change on a field-order combo marks the form changed, including
		/// changes made by code such as the resets in New and Dsp_Rcd.
		/// </summary>
		private void Cmb_Field_Order_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void Cmb_Field_Order_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			Cmb_Field_Order_Click(eventSender, eventArgs);
		}

		/// <summary>
		/// The date format lives on tab 0, so focusing it from elsewhere switches tabs first.
		/// </summary>
		private void Cmb_DateFormat_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{

			//Move tab if focus was set elsewhere
			if (SSTab1.SelectedIndex != 0)
			{
				SSTab1.SelectedIndex = 0;
			}

			FormManager.Frm_Cmb_Gfc(Cmb_DateFormat); //dtefmt
		}

		private void Cmb_DateFormat_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			int Shift = (int)eventArgs.KeyData / 0x10000;

			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxComboBox comboBox = (VbxComboBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, comboBox.DataField, "Positive Pay File", Text1[1].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			else if (IsShowingSecurity)
			{
				if (eventArgs.KeyCode != Keys.F7)
				{
					eventArgs.Handled = true;
					return;
				}
			}
			FormManager.Frm_Cmb_Dwn(Cmb_DateFormat, ref KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Cmb_DateFormat);
			}
		}

		private void Cmb_DateFormat_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// Date combo changes, by click or by code, mark the form changed.
		/// </summary>
		private void Cmb_DateFormat_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void Cmb_DateFormat_SelectedIndexChanged(object eventSender, EventArgs eventArgs)
		{
			Cmb_DateFormat_Click(eventSender, eventArgs);
		}

		/// <summary>
		/// The file format combo is on tab 1; unlike the date combo, entering it does not switch
		/// tabs.
		/// </summary>
		private void Cmb_FileFormat_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(Cmb_FileFormat); //filfmt			
		}

		private void Cmb_FileFormat_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			int Shift = (int)eventArgs.KeyData / 0x10000;

			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxComboBox comboBox = (VbxComboBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, comboBox.DataField, "Positive Pay File", Text1[1].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}
			else if (IsShowingSecurity)
			{
				if (eventArgs.KeyCode != Keys.F7)
				{
					eventArgs.Handled = true;
					return;
				}
			}
			FormManager.Frm_Cmb_Dwn(Cmb_FileFormat, ref KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Cmb_FileFormat);
			}
		}

		private void Cmb_FileFormat_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Cmb_FileFormat_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = -1;
		}

		/// <summary>
		/// Fixed text (choice 2) restores the two filler choices if the combos hold only nine, then
		/// shows the length boxes and the no-decimal option. Comma-delimited resets any filler
		/// selection to Unassigned, removes both filler choices, hides the lengths and clears the
		/// no-decimal box.
		/// </summary>
		private void Cmb_FileFormat_SelectedIndexChanged(object sender, EventArgs eventArgs)
		{
			bool isFixedTextFile = StringUtilities.MBString.Str_Num_Val(Cmb_FileFormat.Text) == 2;

			if (isFixedTextFile)
			{
				// Combo 0 stands for all nine, since the filler choices are always added and
				// removed together.
				if (Cmb_Field_Order[0].Items.Count == 9) // Do only once
				{
					for (int i = 0; i < 9; ++i)
					{
						Cmb_Field_Order[i].Items.Add("9 - Space Filler");
						Cmb_Field_Order[i].Items.Add("10 - Zero Filler");
					}
				}

				SetFieldLengthsVisible(true);
				Check1[7].Visible = true;
			}
			else
			{
				for (int i = 0; i < 9; ++i)
				{
					int selectedIndex = (int)StringUtilities.MBString.Str_Num_Val(Cmb_Field_Order[i].Text);
					// Reset before removal, e.g. a combo on "10 - Zero Filler" becomes "0 -
					// Unassigned" rather than pointing at a choice about to disappear.
					if (selectedIndex == 9 || selectedIndex == 10)
                    {
						Cmb_Field_Order[i].SelectedIndex = 0;
					}

					Cmb_Field_Order[i].Items.Remove("9 - Space Filler");
					Cmb_Field_Order[i].Items.Remove("10 - Zero Filler");
				}

				SetFieldLengthsVisible(false);
				Check1[7].Visible = false;
				Check1[7].Checked = false;
			}

			// Marks Changes, so even a format change made by code counts as an edit.
			Cmb_FileFormat_Click(sender, eventArgs);
		}


		/// <summary>
		/// Shows or hides the Length caption and all nine length boxes, Text1[12] through
		/// Text1[20].
		/// </summary>
		private void SetFieldLengthsVisible(bool isVisible)
		{
			label4.Visible = isVisible;

			for (int i = 12; i <= 20; ++i)
			{
				Text1[i].Visible = isVisible;
			}
		}

		/// <summary>
		/// Check box clicks and state changes, including those made by code, mark the form changed.
		/// </summary>
		private void Check1_Click(System.Object eventSender, System.EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void Check1_CheckStateChanged(object eventSender, EventArgs eventArgs)
		{
			Check1_Click(eventSender, eventArgs);
		}
		private void Check1_Enter(System.Object eventSender, System.EventArgs eventArgs)
		{
			int Index;
			Index = Array.IndexOf(Check1, eventSender);

			//Move tab if focus was set elsewhere
			if (SSTab1.SelectedIndex != 0 && Index != 7)
			{
				SSTab1.SelectedIndex = 0;
			}

			FormManager.Frm_Cmb_Gfc(Check1[Array.IndexOf(Check1, eventSender)]);
		}

		/// <summary>
		/// History mode swallows every key. In security mode keys still reach Frm_Chk_Dwn, after
		/// which the security indicator is refreshed.
		/// </summary>
		private void Check1_KeyDown(System.Object eventSender, System.Windows.Forms.KeyEventArgs eventArgs)
		{
			int KeyCode = (int)eventArgs.KeyCode;
			int Shift = (int)eventArgs.KeyData / 0x10000;

			if (IsShowingFieldHistory)
			{
				if (((VbxCheckBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					VbxCheckBox checkBox = (VbxCheckBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, checkBox.DataField, "Positive Pay File", Text1[1].Text, this);
				}
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Chk_Dwn(Check1[Array.IndexOf(Check1, eventSender)], KeyCode);
			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Check1[Array.IndexOf(Check1, eventSender)]);
			}
		}

		private void Check1_KeyPress(System.Object eventSender, System.Windows.Forms.KeyPressEventArgs eventArgs)
		{
			int KeyAscii = eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// Validates the whole form and returns false at the first failure, after a message and
		/// usually after moving focus or switching to the File Format tab. Order: GL account, bank
		/// account and routing when used, Payee 2 against combined payees, required Check# and
		/// Amount, unique choices, no gaps, indicators, then fixed-text rules.
		/// </summary>
		private bool IsValidEntry()
		{
			// To avoid returning focus prematurely: 
			// Set the LostFcs so that the form does not return focus on this control when called on to VerifyTextEntry
			LstFcs = - 1;
			// The GL box is disabled only around Frm_Vfy_Txt and re-enabled on both outcomes.
			Text1[1].Enabled = false;

			// Gl account number validation
			if (FormManager.Frm_Vfy_Txt(this, 0) == 0)
			{
				Text1[1].Enabled = true;
				return false;
			}

			Text1[1].Enabled = true;

			// Verify required fields are present
			string docType = "Check";
			if (isCanada)
			{
				docType = "Cheque";
			}

			// Reads the leading number of each combo, e.g. "4 - Amount" gives 4; these numbers
			// index Cmb_Field_Order[0].Items for the messages below.
			int[] fieldOrder = new int[9];
			for (int i = 0; i < 9; ++i)
			{
				fieldOrder[i] = (int)StringUtilities.MBString.Str_Num_Val(Cmb_Field_Order[i].Text);
			}

			// Choice 1 needs the bank account number for the edition.
			if (fieldOrder.Contains(1))
			{
				bool isEmpty = false;
				if (isCanada)
				{
					isEmpty = string.IsNullOrEmpty(Text1[4].Text);
				}
				else
				{
					isEmpty = string.IsNullOrEmpty(Text1[2].Text);
				}

				if (isEmpty)
				{
					MBMessageBox.mbMsgBox("Unable to continue. You need to enter a bank account number. Specify the Bank Account# on the Settings and Options tab.");
					if (isCanada)
					{
						FormManager.Frm_Set_Fcs(Text1[4]); //actcan
					}
					else
					{
						FormManager.Frm_Set_Fcs(Text1[2]); //actnum
					}
					return false;
				}
			}

			// Choice 2 needs the routing number for the edition.
			if (fieldOrder.Contains(2))
			{
				bool isEmpty = false;
				if (isCanada)
				{
					isEmpty = string.IsNullOrEmpty(Text1[5].Text);
				}
				else
				{
					isEmpty = string.IsNullOrEmpty(Text1[3].Text);
				}

				if (isEmpty)
				{
					MBMessageBox.mbMsgBox("Unable to continue. You need to enter a bank routing number. Specify the Routing# on the Settings and Options tab.");
					if (isCanada)
					{
						FormManager.Frm_Set_Fcs(Text1[5]); //rtncan
					}
					else
					{
						FormManager.Frm_Set_Fcs(Text1[3]); //rtnmbr
					}
					return false;
				}
			}

			// Payee 2 (choice 7) cannot be used with the combine-payee box, Check1[6].
			if (fieldOrder.Contains(7) && Check1[6].Checked)
			{
				MBMessageBox.mbMsgBox("Unable to continue. When you include Payee 2 in the file format fields, you cannot combine payee fields.");
				return false;
			}

			// Choices 3 and 4 are required in every format; the message names them from combo 0,
			// e.g. "3 - Cheque#" for Canada.
			for (int i = 3; i < 5; ++i)
            {
				if (!fieldOrder.Contains(i))
				{
					MBMessageBox.mbMsgBox("Unable to continue. The selected fields in the file format must include the " + Cmb_Field_Order[0].Items[i] + ".");
					SSTab1.SelectedIndex = 1;
					return false;
				}
			}


			// Verify that each field is unique, and not repeated
			var groupedDuplicates = fieldOrder
				.GroupBy(s => s)
				.SelectMany(grp => grp.Skip(1));

			// Skip(1) keeps only the second and later copies of each value, so {3,4,4,0,0,...}
			// yields 4, 0, 0..., and the first nonzero value is reported.
			foreach (var ignore in groupedDuplicates)
			{
				if (ignore > 0) // If all 0's, we won't show the error
				{
					MBMessageBox.mbMsgBox("Unable to continue. " + Cmb_Field_Order[0].Items[ignore] + " is used for more than one field. Each field in the file format must be unique.");
					SSTab1.SelectedIndex = 1;
					return false;
				}
			}

			// Verify that all 0's are at the end of the list
			for (int x = 0; x < 9; ++x)
			{
				// Rejects a gap: with {3,0,4,...}, x = 1 sees 0 followed by 4. The x + 1 < 9 test
				// keeps the look-ahead inside the array.
				if ((x + 1 < 9) && (fieldOrder[x] == 0) && (fieldOrder[x + 1] > 0))
				{
					MBMessageBox.mbMsgBox("Unable to continue. Your positive pay file format includes an unassigned field followed by an assigned field. All assigned fields need to be together at the top of the list, with no unassigned fields between them.");
					SSTab1.SelectedIndex = 1;
					return false;
				}
			}

			// Verify that Issued/Voided Indicators are different and do not contain the same value
			if (!string.IsNullOrEmpty(Text1[10].Text) && Text1[10].Text == Text1[9].Text)
			{
				// Text1[10] is the issued indicator and Text1[9] the voided one; two empty boxes
				// pass this check.
				MBMessageBox.mbMsgBox("Unable to continue. The " + "Issued Indicator" + " must be different than the " + "Voided Indicator" + ". Specify the indicator on the Settings and Options tab.");
				FormManager.Frm_Set_Fcs(Text1[10]);
				return false;
			}

			// Choice 8 needs an issued indicator, and a voided one too when voided checks are
			// included (Check1[3]).
			if (fieldOrder.Contains(8)) // Type Indicator
			{
				if (string.IsNullOrEmpty(Text1[10].Text))
				{
					MBMessageBox.mbMsgBox("Unable to continue. You need to specify the Issued Indicator to use for the " + docType + " Type Indicator field. Specify the indicator on the Settings and Options tab.");
					FormManager.Frm_Set_Fcs(Text1[10]);
					return false;
				}

				if (string.IsNullOrEmpty(Text1[9].Text) && Check1[3].Checked)
				{
					MBMessageBox.mbMsgBox("Unable to continue. You need to specify the Voided Indicator to use for the " + docType + " Type Indicator field when including voided " + docType.ToLower() + "s. Specify the indicator on the Settings and Options tab.");
					FormManager.Frm_Set_Fcs(Text1[9]);
					return false;
				}
			}

			// The remaining rules apply only to fixed text files, where every assigned field also
			// needs a length.
			bool isFixedTextFile = StringUtilities.MBString.Str_Num_Val(Cmb_FileFormat.Text) == 2;
			
			if (isFixedTextFile)
			{
				// Can't have both space filler AND zero's that pad the right
				if (fieldOrder.Contains(9) && fieldOrder.Contains(10))
                {
					MBMessageBox.mbMsgBox("Unable to continue. Filler in the file format must be either a space or zero, but not both.");
					SSTab1.SelectedIndex = 1;
					return false;
				}

				// Check to make sure needed lengths are present and correct
				for (int i = 0; i < 9; ++i)
				{
					// Only assigned fields need a length; field i uses box 12 + i, so Field 3
					// reads Text1[14].
					if (fieldOrder[i] > 0)
					{
						// For ALL field Lengths
						int fieldLength = (int)StringUtilities.MBString.Str_Num_Val(Text1[i + 12].Text);

						// Str_Num_Val turns an empty box into 0, which is reported here.
						if (fieldLength == 0)
                        {
							MBMessageBox.mbMsgBox("Unable to continue. You need to specify a field length in the file format for Field " + (i+1) + ".");
							FormManager.Frm_Set_Fcs(Text1[i + 12]);
							return false;
						}
						else
                        {
							switch (fieldOrder[i])
							{
								// Routing lengths are fixed: 9, or 5 for Canada. Answering Yes
								// writes the expected length into the box and validation goes on;
								// No stops on the File Format tab.
								case 2: // Routing#
									{
										string routingNumber = Text1[3].Text;
										int expectedLength = 9;

										if (isCanada)
										{
											routingNumber = Text1[5].Text;
											expectedLength = 5;
										}

										if (fieldLength != expectedLength)
										{
											DialogResult answer = (DialogResult)MBMessageBox.mbMsgBox("Unable to continue. You need to specify " + expectedLength + " as the " + "Routing#" + " length in the file format.\n\nDo you want to automatically set the length to " + expectedLength + "?", (int)MessageBoxButtons.YesNo);

											if (answer == DialogResult.Yes)
											{
												Text1[(12 + i)].Text = expectedLength.ToString();
											}
											else
											{
												SSTab1.SelectedIndex = 1;
												return false;
											}
										}
										break;
									}
								// The date length must equal the date-format text length, e.g. 8
								// for "yyyymmdd" and 10 for "dd-mm-yyyy".
								case 5: // Date
									{
										int length = Cmb_DateFormat.Text.Length;
										if (fieldLength != length)
										{
											DialogResult answer = (DialogResult)MBMessageBox.mbMsgBox("Unable to continue. The " + docType + " Date" + " length in the file format must match the length of the Date Format.\n\nDo you want to set the length to " + length + " automatically?", (int)MessageBoxButtons.YesNo);

											if (answer == DialogResult.Yes)
											{
												Text1[(12 + i)].Text = length.ToString();
											}
											else
											{
												SSTab1.SelectedIndex = 1;
												return false;
											}
										}
										break;
									}
								// Indicator length must be 1 to 3; Yes sets it to 1.
								case 8: // Type Indicator must be between 1-3
									{
										if (fieldLength < 1 || fieldLength > 3)
										{
											DialogResult answer = (DialogResult)MBMessageBox.mbMsgBox("Unable to continue. The " + docType + " Type Indicator" + " length in the file format must be between 1 and 3.\n\nDo you want to set the length to 1 automatically?", (int)MessageBoxButtons.YesNo);

											if (answer == DialogResult.Yes)
											{
												Text1[(12 + i)].Text = "1";
											}
											else
											{
												SSTab1.SelectedIndex = 1;
												return false;
											}
										}

										break;
									}
							}
						}
			
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Returns true, after a message, clearing the box and refocusing it, when the GL account's
		/// ledger type is not the cash type. A blank or zero account returns false without a
		/// lookup.
		/// </summary>
		private bool IsInvalidLedgerCashAccount()
		{
			using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal glAccountNumber = StringUtilities.MBString.Str_Num_Val(Text1[1].Text);

				if (glAccountNumber > 0)
				{
					int accountType = (int)StringUtilities.MBString.Str_Num_Val(MiddleMan.GetField(conn, "lgract", "acttyp", glAccountNumber.ToString(), "recnum"));
					// Asset Account Type's = cash
					if (accountType != (int)LedgerAccountType.Asset)
					{
						// Tell the user and clear the GL textbox
						MBMessageBox.mbMsgBox("The account you entered is not valid. The ledger account needs to be in the Cash account range.");
						Text1[1].Text = string.Empty;
						FormManager.Frm_Set_Fcs(Text1[1]);
						return true;
					}
				}
			}

			return false;
		}


		// Since supporting multiple forms can call this form, need to do this differently than if it was only reachable from 1 form.
		private void PositivePaySettings_Shown(object sender, EventArgs e)
		{
			// When the caller set GLRecNum, the account text goes into the GL box and its record
			// is loaded; loading changes fields, so Changes is reset afterward. Otherwise the form
			// opens empty.
			if ((GLRecNum > 0))
			{
				Text1[1].Text = GLNumberName;

				Dsp_Rcd();
				FormManager.Frm_Nxt_Tab(this);

				// Clear the flag after displaying the form since it gets changed when displaying records
				Changes = 0;
			}

			// Check if the title needs to be updated after the field HistoryLoaded event
			this.Text = FormManager.GetDynamicWindowTitle(this.formBasicCaption, this.Width, this.Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}

	/// <summary>
	/// Loads the saved settings for the account in Text1[1], or resets the fields when it has none;
	/// a blank or zero account changes nothing.
	/// </summary>
	private void Dsp_Rcd()
		{
			decimal retNum;
			retNum = 0;
			string retStr = String.Empty;
			int retVal = 0;
            string SQLSelect = String.Empty;
            int LastKey = 0;

            using (var conn = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// We need 2 variables here because we need to check the file format field after displaying
				// So, filfmt = 0, dtefmt = 1
				decimal glAccountNumber = StringUtilities.MBString.Str_Num_Val(Text1[1].Text);
				if (glAccountNumber > 0)
				{
					// The two columns come back tab-separated and Str_Nxt_Stx takes each in turn,
					// so "2\tyyyymmdd" gives a fixed text file with date format "yyyymmdd".
					string customFields = MiddleMan.GetField(conn, "pospay", "filfmt,dtefmt", glAccountNumber.ToString(), "recnum");

					bool isFixedTextFile = StringUtilities.MBString.Str_Num_Val(StringUtilities.MBString.Str_Nxt_Stx(ref customFields, "\t")) == 2;
					string tempDateFormat = StringUtilities.MBString.Str_Nxt_Stx(ref customFields, "\t");

					// The filler choices are restored before Dbs_Dsp_Rcd fills the combos, so a
					// saved 9 or 10 has an item to select.
					if (isFixedTextFile)
					{
						// If the Positive Pay setting were marked as saved, the user would not have the final 2 options to select in the UI.
						// Since they are applied in the UI based on the Fixed Text File option.
						if (Cmb_Field_Order[0].Items.Count == 9) // Do only once
						{
							for (int i = 0; i < 9; ++i)
							{
								Cmb_Field_Order[i].Items.Add("9 - Space Filler");
								Cmb_Field_Order[i].Items.Add("10 - Zero Filler");
							}
						}
					}

					// The code below treats -1 as a saved record found and 0 as none; other values
					// change nothing further.
					decimal recordStatus = DBFunctions.Dbs_Dsp_Rcd(conn, ref retNum, ref retStr, ref Changes, retVal, "pospay", glAccountNumber, this, SQLSelect, ref LastKey);

					// The hidden Text1[0] gets the account number, which Delete later uses as the
					// record key.
					Text1[0].Text = glAccountNumber.ToString();
					Text1[0].Enabled = false;

					// Text1[11] gets the ledger account's _idnum value.
					string glAccountDescription = MiddleMan.GetField(conn, "lgract", "_idnum", glAccountNumber.ToString(), "recnum");
					Text1[11].Text = glAccountDescription;

					// Existing record: the GL box is locked and painted the form colour, delete is
					// on, paste is off, the saved date format is handed to the date combo, and
					// Changes is cleared.
					if (recordStatus == -1)
					{
						Text1[1].ReadOnly = true;
						Text1[1].BackColor = Text1[1].FindForm().BackColor;

						// Don't allow to change record once it's been added
						mbToolBar1.SetCommandButtonEnablement("btnCut", true);
						Mnu_Delete.Enabled = true;

						//Don't allow to paste record once one has already been added
						mbToolBar1.SetCommandButtonEnablement("btnPaste", false);
						Mnu_Paste.Enabled = false;

						ListBoxManager.Lst_Dft_Cmb(2, Cmb_DateFormat, tempDateFormat);
						Changes = 0;
					}
					else if (recordStatus == 0)
					{
						Text1[1].ReadOnly = false;
						Text1[1].BackColor = SystemColors.Window;
						// No record for this account: unless the values came from Paste, every
						// entry box, check box and combo goes back to blank or its first choice.
						// Text1 slots 6 to 8 hold no control and are skipped.
						if (!this.PastedRecord)
						{
							this.PastedRecord = false;

							// Duplicated for loop with the clear button. Don't want to replace this for loop with the clear button because Lst_Dft_Cmb exit needs to reset the bottom controls to their default.
							for (int i = 2; i < 6; ++i)
							{
								Text1[i].Text = String.Empty;
							}

							Text1[9].Text = String.Empty;
							Text1[10].Text = String.Empty;

							for (int i = 12; i <= 20; ++i)
							{
								Text1[i].Text = String.Empty;
							}

							Check1[3].Checked = false;
							Check1[4].Checked = false;
							Check1[5].Checked = false;
							Check1[6].Checked = false;
							Check1[7].Checked = false;

							Cmb_DateFormat.SelectedIndex = 0;
							Cmb_FileFormat.SelectedIndex = 0;

							for (int i = 0; i < 9; ++i)
							{
								Cmb_Field_Order[i].SelectedIndex = 0;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Walks a menu recursively; any drop-down holding a tagged leaf item gets its KeyDown
		/// wired to DropDownItem_KeyDown, and removing before adding keeps one subscription when
		/// several tagged items share a drop-down.
		/// </summary>
		private void AddMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (menuItem.DropDownItems[i] is ToolStripSeparator) continue;
				if (!(menuItem.DropDownItems[i] is ToolStripMenuItem)) continue;
				if (((ToolStripMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
				{
					this.AddMenuItemHandlers((ToolStripMenuItem)menuItem.DropDownItems[i]);
				}
				else if (menuItem.DropDownItems[i].Tag != null)
				{
					menuItem.DropDown.KeyDown -= DropDownItem_KeyDown;
					menuItem.DropDown.KeyDown += DropDownItem_KeyDown;
				}
			}
		}

		/// <summary>
		/// Mirror of AddMenuItemHandlers, called when the form closes.
		/// </summary>
		private void RemoveMenuItemHandlers(ToolStripMenuItem menuItem)
		{
			for (int i = 0; i < menuItem.DropDownItems.Count; i++)
			{
				if (menuItem.DropDownItems[i] is ToolStripSeparator) continue;
				if (!(menuItem.DropDownItems[i] is ToolStripMenuItem)) continue;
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

		/// <summary>
		/// F7 on a menu drop-down goes to SetOptionSecurity; the indicator is refreshed only in
		/// security view.
		/// </summary>
		private void DropDownItem_KeyDown(object sender, KeyEventArgs e)
		{
			// Only process F7 key presses
			if (e.KeyCode != Keys.F7)
			{
				return;
			}

			var menuItem = (ToolStripDropDownMenu)sender;
			FormManager.SetOptionSecurity(menuItem);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicatorForMenuItem(this, menuItem);
			}
		}

		private void Mnu_ViewSecurity_Click(object sender, EventArgs eventArgs)
		{
			// The item checks itself on click, so Checked already holds the new state here.
			if (Mnu_ViewSecurity.Checked)
			{
				IsShowingSecurity = true;
				FormManager.SetSecurityIndicators(this, MainMenu1);
			}
			else
			{
				IsShowingSecurity = false;
				FormManager.ClearSecurityIndicators(this, MainMenu1);
			}
		}

		/// <summary>
		/// Shows the full audit history of the pospay record for the account in the GL box.
		/// </summary>
		private void Mnu_ViewRecordHistory_Click(object sender, EventArgs e)
		{
			decimal positivePayNumber = StringUtilities.MBString.Str_Num_Val(Text1[1].Text);

			List<AuditRecord> audits = RecordHistory.GetCompleteHistoryForRecord("pospay", positivePayNumber);

			RecordHistory.DisplayRecordHistory(new SortableBindingList<AuditRecord>(audits), "History for Positive Pay File GL Account " + Text1[1].Text, this);
		}

		private void Mnu_ViewFieldHistory_Click(object sender, EventArgs e)
		{
			// Checked already holds the new state. Turning history on leaves security view first
			// and settles unsaved edits: Yes saves, No reloads the record, Cancel unchecks the
			// item. Turning it off reloads the record.
			if (Mnu_ViewFieldHistory.Checked)
			{
				if (IsShowingSecurity)
				{
					Mnu_ViewSecurity.PerformClick();
				}

				// There were unsaved changes before we starting viewing history, so ask to save them
				if (Changes != 0)
				{
					DialogResult saveResult = (DialogResult)MBMessageBox.mbMsgBox(RecordHistory.UnsavedChangesMessageText, (int)MessageBoxButtons.YesNoCancel);
					if (saveResult == DialogResult.Yes)
					{
						decimal positivePayNumber = StringUtilities.MBString.Str_Num_Val(Text1[1].Text);
						string positivePayText = Text1[1].Text;
						// A successful save ends in New, which clears the GL box and unchecks this
						// item, so both are restored and the record reloaded; a failed save leaves
						// Changes nonzero and history stays off.
						Mnu_Save.PerformClick();
						if (Changes != 0)
						{
							Mnu_ViewFieldHistory.Checked = false;
							return;
						}
						Text1[1].Text = positivePayText;
						Mnu_ViewFieldHistory.Checked = true;
						Dsp_Rcd();
					}
					else if (saveResult == DialogResult.No)
					{
						Dsp_Rcd();
					}
					else // Cancel
					{
						Mnu_ViewFieldHistory.Checked = false;
						return;
					}
				}

				IsShowingFieldHistory = true;
				SetHistoryIndicators();
			}
			else
			{
				IsShowingFieldHistory = false;
				Dsp_Rcd();
			}
		}

		/// <summary>
		/// Fetches the record's field changes into headerHistories and flags the controls that have
		/// history, which the F12 handlers then use.
		/// </summary>
		private void SetHistoryIndicators()
		{
			decimal positivePayNumber = StringUtilities.MBString.Str_Num_Val(Text1[1].Text);
			DateTime lastDateTime;

			headerHistories = RecordHistory.GetFieldChangesForRecord("pospay", positivePayNumber, out lastDateTime);

			FormManager.SetHistoryFlagForControls(this, headerHistories);
		}

		private void PostivePaySettings_KeyPress(object sender, KeyPressEventArgs eventArgs)
		{
			// Swallows the key when BlockKeyEntry blocks it, after offering to leave the viewing
			// mode.
			eventArgs.Handled = this.BlockKeyEntry(sender, (int)Keys.None, true);
		}

		/// <summary>
		/// Blocks entry while viewing field history or security unless the GL box is active. From
		/// the form's key press KeyAscii is 0 (Keys.None), so the '{' and 'v' exceptions never
		/// apply on that path.
		/// </summary>
		private bool BlockKeyEntry(object sender, int KeyAscii, bool showMessage)
		{
			if (IsShowingFieldHistory && ActiveControl != Text1[1] && KeyAscii != '{')
			{
				if (showMessage && MBMessageBox.mbMsgBox(RecordHistory.InViewHistoryModeReminderMessageText, (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
				{
					Mnu_ViewFieldHistory.PerformClick();
				}

				return true;
			}
			else if (IsShowingSecurity && ActiveControl != Text1[1] && KeyAscii != 'v')
			{
				if (showMessage && MBMessageBox.mbMsgBox("Reminder: Entry cannot be done while viewing security.\n\nDo you want to exit this mode and return to normal entry mode?", (int)MessageBoxButtons.YesNo) == (int)DialogResult.Yes)
				{
					Mnu_ViewSecurity.PerformClick();
				}

				return true;
			}

			return false;
		}


		/// <summary>
		/// Lazily creates the shared instance when none exists or the last was disposed, with
		/// m_InitializingDefInstance set so the constructor adopts it; the setter replaces it
		/// directly.
		/// </summary>
		public static PositivePaySettings DefInstance
		{
			get
			{
				if ((m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed))
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new PositivePaySettings();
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

		//Arrays
		public Button[] Btn_Wnd = new Button[1];
		public Button[] Btn_Sht = new Button[1];
		/// <summary>
		/// Slots 0-5 and 9-20 are filled, 6-8 stay null: 0 hidden record key, 1 GL account, 2-3 US
		/// account and routing, 4-5 Canadian ones, 9 voided and 10 issued indicator, 11 hidden
		/// description, 12-20 field lengths.
		/// </summary>
		public VbxTextBox[] Text1 = new VbxTextBox[21];
		/// <summary>
		/// Only slots 3 to 7 hold check boxes.
		/// </summary>
		public VbxCheckBox[] Check1 = new VbxCheckBox[8];
		/// <summary>
		/// Slots 0 to 8 hold the nine field-order combos; every loop here stops at 8.
		/// </summary>
		public VbxComboBox[] Cmb_Field_Order = new VbxComboBox[10];
		/// <summary>
		/// With no default instance yet, the constructor adopts itself when DefInstance is building
		/// it or when this form type declares the program entry point; an error in that check is
		/// logged. The arrays are filled only after InitializeComponent creates the controls.
		/// </summary>
		public PositivePaySettings()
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
						//For the start-up form, the first instance created is the default instance.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}

					catch (System.Exception exc)
					{
						Log.Exception(exc, "", "");
					}
				}
			}

			InitializeComponent();
			InitializeText1();
			InitializeCheck1();
			InitializeCmb_Field_Order();
			InitializeBtn_Wnd();
			InitializeBtn_Sht();
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		public ToolTip ToolTip1;

		/// <summary>
		/// Disposes the designer components container along with the form.
		/// </summary>
		[System.Diagnostics.DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Creates the controls, binds each to a pospay column through DataField and wires the
		/// event handlers above.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
			System.Drawing.StringFormat stringFormat2 = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Sht_0 = new System.Windows.Forms.Button();
			this._Btn_Wnd_0 = new System.Windows.Forms.Button();
			this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_AboutHelp = new System.Windows.Forms.ToolStripMenuItem();
			this._Cmb_Field_Order_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Cmb_Field_Order_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Check1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Text1_20 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_19 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this._Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Cmb_FileFormat = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Check1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Cmb_Field_Order_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Cmb_Field_Order_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Cmb_Field_Order_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Cmb_Field_Order_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Cmb_Field_Order_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Cmb_Field_Order_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Cmb_Field_Order_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.Cmb_DateFormat = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Check1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.pnlUSA = new System.Windows.Forms.Panel();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.pnlCanada = new System.Windows.Forms.Panel();
			this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Check1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.SSTab1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBTabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.pnlTabPage_SettingsAndOptions = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._Check1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.pnlTabPage_FileFormat = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.StatusBar1.SuspendLayout();
			this.MainMenu1.SuspendLayout();
			this.pnlUSA.SuspendLayout();
			this.pnlCanada.SuspendLayout();
			this.SSTab1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.pnlTabPage_SettingsAndOptions.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.pnlTabPage_FileFormat.SuspendLayout();
			this.SuspendLayout();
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
			this._Btn_Sht_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
			this._Btn_Sht_0.Location = new System.Drawing.Point(366, 55);
			this._Btn_Sht_0.Name = "_Btn_Sht_0";
			this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Sht_0.TabIndex = 107;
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
			this._Btn_Wnd_0.Location = new System.Drawing.Point(340, 55);
			this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
			this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_0.TabIndex = 136;
			this._Btn_Wnd_0.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
			this._Btn_Wnd_0.UseVisualStyleBackColor = false;
			this._Btn_Wnd_0.Visible = false;
			this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
			this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
			this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(418, 27);
			this.mbToolBar1.TabIndex = 55;
			this.mbToolBar1.TabStop = false;
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.StatuBar1});
			this.StatusBar1.Location = new System.Drawing.Point(0, 536);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(418, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 54;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(403, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_File,
			this.Mnu_Edit,
			this.Mnu_View,
			this.Mnu_Help});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(418, 24);
			this.MainMenu1.TabIndex = 53;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_New,
			this.Mnu_Save,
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
			this.Mnu_Delete,
			this.Mnu_Copy,
			this.Mnu_Paste});
			this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Edit.Name = "Mnu_Edit";
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.Mnu_Edit.Text = "&Edit";
			// 
			// Mnu_Delete
			// 
			this.Mnu_Delete.Name = "Mnu_Delete";
			this.Mnu_Delete.Size = new System.Drawing.Size(147, 22);
			this.Mnu_Delete.Text = "&Delete Record";
			this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
			// 
			// Mnu_Copy
			// 
			this.Mnu_Copy.Name = "Mnu_Copy";
			this.Mnu_Copy.Size = new System.Drawing.Size(147, 22);
			this.Mnu_Copy.Text = "&Copy Record";
			this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
			// 
			// Mnu_Paste
			// 
			this.Mnu_Paste.Name = "Mnu_Paste";
			this.Mnu_Paste.Size = new System.Drawing.Size(147, 22);
			this.Mnu_Paste.Text = "&Paste Record";
			this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
			// 
			// Mnu_View
			// 
			this.Mnu_View.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_ViewRecordHistory,
			this.Mnu_ViewFieldHistory,
			this.toolStripSeparator3,
			this.Mnu_ViewSecurity});
			this.Mnu_View.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_View.Name = "Mnu_View";
			this.Mnu_View.Size = new System.Drawing.Size(44, 20);
			this.Mnu_View.Text = "&View";
			// 
			// Mnu_ViewRecordHistory
			// 
			this.Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
			this.Mnu_ViewRecordHistory.Size = new System.Drawing.Size(152, 22);
			this.Mnu_ViewRecordHistory.Text = "&Record History";
			this.Mnu_ViewRecordHistory.Click += new System.EventHandler(this.Mnu_ViewRecordHistory_Click);
			// 
			// Mnu_ViewFieldHistory
			// 
			this.Mnu_ViewFieldHistory.CheckOnClick = true;
			this.Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
			this.Mnu_ViewFieldHistory.Size = new System.Drawing.Size(152, 22);
			this.Mnu_ViewFieldHistory.Text = "&Field History";
			this.Mnu_ViewFieldHistory.Click += new System.EventHandler(this.Mnu_ViewFieldHistory_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(149, 6);
			// 
			// Mnu_ViewSecurity
			// 
			this.Mnu_ViewSecurity.CheckOnClick = true;
			this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
			this.Mnu_ViewSecurity.Size = new System.Drawing.Size(152, 22);
			this.Mnu_ViewSecurity.Text = "&Security";
			this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
			// 
			// Mnu_Help
			// 
			this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
			this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.Mnu_AboutHelp});
			this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Help.Name = "Mnu_Help";
			this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
			this.Mnu_Help.Text = "&Help";
			// 
			// Mnu_AboutHelp
			// 
			this.Mnu_AboutHelp.Name = "Mnu_AboutHelp";
			this.Mnu_AboutHelp.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.Mnu_AboutHelp.Size = new System.Drawing.Size(200, 22);
			this.Mnu_AboutHelp.Text = "&About This Window ";
			this.Mnu_AboutHelp.Click += new System.EventHandler(this.Mnu_AboutHelp_Click);
			// 
			// _Cmb_Field_Order_8
			// 
			this._Cmb_Field_Order_8.BackColor = System.Drawing.SystemColors.Window;
			this._Cmb_Field_Order_8.Cursor = System.Windows.Forms.Cursors.Default;
			this._Cmb_Field_Order_8.DataChanged = false;
			this._Cmb_Field_Order_8.DataField = "pospay.field9";
			this._Cmb_Field_Order_8.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._Cmb_Field_Order_8.DropDownStyleIsDropDown = false;
			this._Cmb_Field_Order_8.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Cmb_Field_Order_8.HasChangeHistory = false;
			this._Cmb_Field_Order_8.HasSecurity = false;
			this._Cmb_Field_Order_8.Location = new System.Drawing.Point(142, 316);
			this._Cmb_Field_Order_8.Name = "_Cmb_Field_Order_8";
			this._Cmb_Field_Order_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Cmb_Field_Order_8.Size = new System.Drawing.Size(166, 23);
			this._Cmb_Field_Order_8.TabIndex = 38;
			this._Cmb_Field_Order_8.Tag = "";
			this._Cmb_Field_Order_8.SelectedIndexChanged += new System.EventHandler(this.Cmb_Field_Order_SelectedIndexChanged);
			this._Cmb_Field_Order_8.Click += new System.EventHandler(this.Cmb_Field_Order_Click);
			this._Cmb_Field_Order_8.Enter += new System.EventHandler(this.Cmb_Field_Order_Enter);
			this._Cmb_Field_Order_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cmb_Field_Order_KeyDown);
			this._Cmb_Field_Order_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cmb_Field_Order_KeyPress);
			// 
			// _Cmb_Field_Order_7
			// 
			this._Cmb_Field_Order_7.BackColor = System.Drawing.SystemColors.Window;
			this._Cmb_Field_Order_7.Cursor = System.Windows.Forms.Cursors.Default;
			this._Cmb_Field_Order_7.DataChanged = false;
			this._Cmb_Field_Order_7.DataField = "pospay.field8";
			this._Cmb_Field_Order_7.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._Cmb_Field_Order_7.DropDownStyleIsDropDown = false;
			this._Cmb_Field_Order_7.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Cmb_Field_Order_7.HasChangeHistory = false;
			this._Cmb_Field_Order_7.HasSecurity = false;
			this._Cmb_Field_Order_7.Location = new System.Drawing.Point(142, 287);
			this._Cmb_Field_Order_7.Name = "_Cmb_Field_Order_7";
			this._Cmb_Field_Order_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Cmb_Field_Order_7.Size = new System.Drawing.Size(166, 23);
			this._Cmb_Field_Order_7.TabIndex = 36;
			this._Cmb_Field_Order_7.Tag = "";
			this._Cmb_Field_Order_7.SelectedIndexChanged += new System.EventHandler(this.Cmb_Field_Order_SelectedIndexChanged);
			this._Cmb_Field_Order_7.Click += new System.EventHandler(this.Cmb_Field_Order_Click);
			this._Cmb_Field_Order_7.Enter += new System.EventHandler(this.Cmb_Field_Order_Enter);
			this._Cmb_Field_Order_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cmb_Field_Order_KeyDown);
			this._Cmb_Field_Order_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cmb_Field_Order_KeyPress);
			// 
			// _Check1_6
			// 
			this._Check1_6.AutoSize = true;
			this._Check1_6.BackColor = System.Drawing.SystemColors.Control;
			this._Check1_6.Cursor = System.Windows.Forms.Cursors.Default;
			this._Check1_6.DataChanged = false;
			this._Check1_6.DataField = "pospay.cmbpay";
			this._Check1_6.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Check1_6.HasChangeHistory = false;
			this._Check1_6.HasSecurity = false;
			this._Check1_6.Location = new System.Drawing.Point(143, 283);
			this._Check1_6.Name = "_Check1_6";
			this._Check1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Check1_6.Size = new System.Drawing.Size(143, 19);
			this._Check1_6.TabIndex = 11;
			this._Check1_6.Tag = "";
			this._Check1_6.Text = "Combine payee fields ";
			this._Check1_6.UseVisualStyleBackColor = false;
			this._Check1_6.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
			this._Check1_6.Click += new System.EventHandler(this.Check1_Click);
			this._Check1_6.Enter += new System.EventHandler(this.Check1_Enter);
			this._Check1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this._Check1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Text1_20
			// 
			this._Text1_20.AcceptsReturn = true;
			this._Text1_20.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_20.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_20.DataChanged = true;
			this._Text1_20.DataField = "pospay.fld9ln";
			this._Text1_20.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_20.HasChangeHistory = false;
			this._Text1_20.HasSecurity = false;
			this._Text1_20.HideCaret = false;
			this._Text1_20.IsGridTextBox = false;
			this._Text1_20.KillF7Default = false;
			this._Text1_20.Location = new System.Drawing.Point(313, 316);
			this._Text1_20.MaxLength = 0;
			this._Text1_20.Name = "_Text1_20";
			this._Text1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_20.SelectTextOnEnter = true;
			this._Text1_20.Size = new System.Drawing.Size(40, 23);
			this._Text1_20.SuppressMessages = false;
			this._Text1_20.SuppressSelectOnFocus = false;
			this._Text1_20.TabIndex = 39;
			this._Text1_20.Tag = "";
			this._Text1_20.Text = "Field 9 Length";
			this._Text1_20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_20.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_20.Visible = false;
			this._Text1_20.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_20.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_20.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_19
			// 
			this._Text1_19.AcceptsReturn = true;
			this._Text1_19.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_19.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_19.DataChanged = true;
			this._Text1_19.DataField = "pospay.fld8ln";
			this._Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_19.HasChangeHistory = false;
			this._Text1_19.HasSecurity = false;
			this._Text1_19.HideCaret = false;
			this._Text1_19.IsGridTextBox = false;
			this._Text1_19.KillF7Default = false;
			this._Text1_19.Location = new System.Drawing.Point(313, 287);
			this._Text1_19.MaxLength = 0;
			this._Text1_19.Name = "_Text1_19";
			this._Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_19.SelectTextOnEnter = true;
			this._Text1_19.Size = new System.Drawing.Size(40, 23);
			this._Text1_19.SuppressMessages = false;
			this._Text1_19.SuppressSelectOnFocus = false;
			this._Text1_19.TabIndex = 37;
			this._Text1_19.Tag = "";
			this._Text1_19.Text = "Field 8 Length";
			this._Text1_19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_19.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_19.Visible = false;
			this._Text1_19.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_19.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_18
			// 
			this._Text1_18.AcceptsReturn = true;
			this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_18.DataChanged = true;
			this._Text1_18.DataField = "pospay.fld7ln";
			this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_18.HasChangeHistory = false;
			this._Text1_18.HasSecurity = false;
			this._Text1_18.HideCaret = false;
			this._Text1_18.IsGridTextBox = false;
			this._Text1_18.KillF7Default = false;
			this._Text1_18.Location = new System.Drawing.Point(313, 258);
			this._Text1_18.MaxLength = 0;
			this._Text1_18.Name = "_Text1_18";
			this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_18.SelectTextOnEnter = true;
			this._Text1_18.Size = new System.Drawing.Size(40, 23);
			this._Text1_18.SuppressMessages = false;
			this._Text1_18.SuppressSelectOnFocus = false;
			this._Text1_18.TabIndex = 35;
			this._Text1_18.Tag = "";
			this._Text1_18.Text = "Field 7 Length";
			this._Text1_18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_18.Visible = false;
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
			this._Text1_17.DataField = "pospay.fld6ln";
			this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_17.HasChangeHistory = false;
			this._Text1_17.HasSecurity = false;
			this._Text1_17.HideCaret = false;
			this._Text1_17.IsGridTextBox = false;
			this._Text1_17.KillF7Default = false;
			this._Text1_17.Location = new System.Drawing.Point(313, 229);
			this._Text1_17.MaxLength = 0;
			this._Text1_17.Name = "_Text1_17";
			this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_17.SelectTextOnEnter = true;
			this._Text1_17.Size = new System.Drawing.Size(40, 23);
			this._Text1_17.SuppressMessages = false;
			this._Text1_17.SuppressSelectOnFocus = false;
			this._Text1_17.TabIndex = 33;
			this._Text1_17.Tag = "";
			this._Text1_17.Text = "Field 6 Length";
			this._Text1_17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_17.Visible = false;
			this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_16
			// 
			this._Text1_16.AcceptsReturn = true;
			this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_16.DataChanged = true;
			this._Text1_16.DataField = "pospay.fld5ln";
			this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_16.HasChangeHistory = false;
			this._Text1_16.HasSecurity = false;
			this._Text1_16.HideCaret = false;
			this._Text1_16.IsGridTextBox = false;
			this._Text1_16.KillF7Default = false;
			this._Text1_16.Location = new System.Drawing.Point(313, 200);
			this._Text1_16.MaxLength = 0;
			this._Text1_16.Name = "_Text1_16";
			this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_16.SelectTextOnEnter = true;
			this._Text1_16.Size = new System.Drawing.Size(40, 23);
			this._Text1_16.SuppressMessages = false;
			this._Text1_16.SuppressSelectOnFocus = false;
			this._Text1_16.TabIndex = 31;
			this._Text1_16.Tag = "";
			this._Text1_16.Text = "Field 5 Length";
			this._Text1_16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_16.Visible = false;
			this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_15
			// 
			this._Text1_15.AcceptsReturn = true;
			this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_15.DataChanged = true;
			this._Text1_15.DataField = "pospay.fld4ln";
			this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_15.HasChangeHistory = false;
			this._Text1_15.HasSecurity = false;
			this._Text1_15.HideCaret = false;
			this._Text1_15.IsGridTextBox = false;
			this._Text1_15.KillF7Default = false;
			this._Text1_15.Location = new System.Drawing.Point(313, 171);
			this._Text1_15.MaxLength = 0;
			this._Text1_15.Name = "_Text1_15";
			this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_15.SelectTextOnEnter = true;
			this._Text1_15.Size = new System.Drawing.Size(40, 23);
			this._Text1_15.SuppressMessages = false;
			this._Text1_15.SuppressSelectOnFocus = false;
			this._Text1_15.TabIndex = 29;
			this._Text1_15.Tag = "";
			this._Text1_15.Text = "Field 4 Length";
			this._Text1_15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_15.Visible = false;
			this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_14
			// 
			this._Text1_14.AcceptsReturn = true;
			this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_14.DataChanged = true;
			this._Text1_14.DataField = "pospay.fld3ln";
			this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_14.HasChangeHistory = false;
			this._Text1_14.HasSecurity = false;
			this._Text1_14.HideCaret = false;
			this._Text1_14.IsGridTextBox = false;
			this._Text1_14.KillF7Default = false;
			this._Text1_14.Location = new System.Drawing.Point(313, 142);
			this._Text1_14.MaxLength = 0;
			this._Text1_14.Name = "_Text1_14";
			this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_14.SelectTextOnEnter = true;
			this._Text1_14.Size = new System.Drawing.Size(40, 23);
			this._Text1_14.SuppressMessages = false;
			this._Text1_14.SuppressSelectOnFocus = false;
			this._Text1_14.TabIndex = 27;
			this._Text1_14.Tag = "";
			this._Text1_14.Text = "Field 3 Length";
			this._Text1_14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_14.Visible = false;
			this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_13
			// 
			this._Text1_13.AcceptsReturn = true;
			this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_13.DataChanged = true;
			this._Text1_13.DataField = "pospay.fld2ln";
			this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_13.HasChangeHistory = false;
			this._Text1_13.HasSecurity = false;
			this._Text1_13.HideCaret = false;
			this._Text1_13.IsGridTextBox = false;
			this._Text1_13.KillF7Default = false;
			this._Text1_13.Location = new System.Drawing.Point(313, 113);
			this._Text1_13.MaxLength = 0;
			this._Text1_13.Name = "_Text1_13";
			this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_13.SelectTextOnEnter = true;
			this._Text1_13.Size = new System.Drawing.Size(40, 23);
			this._Text1_13.SuppressMessages = false;
			this._Text1_13.SuppressSelectOnFocus = false;
			this._Text1_13.TabIndex = 25;
			this._Text1_13.Tag = "";
			this._Text1_13.Text = "Field 2 Length";
			this._Text1_13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_13.Visible = false;
			this._Text1_13.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_13.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.label4.Location = new System.Drawing.Point(310, 66);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(44, 15);
			this.label4.TabIndex = 86;
			this.label4.Text = "Length";
			this.label4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			this.label4.Visible = false;
			// 
			// _Text1_12
			// 
			this._Text1_12.AcceptsReturn = true;
			this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_12.DataChanged = true;
			this._Text1_12.DataField = "pospay.fld1ln";
			this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_12.HasChangeHistory = false;
			this._Text1_12.HasSecurity = false;
			this._Text1_12.HideCaret = false;
			this._Text1_12.IsGridTextBox = false;
			this._Text1_12.KillF7Default = false;
			this._Text1_12.Location = new System.Drawing.Point(313, 84);
			this._Text1_12.MaxLength = 0;
			this._Text1_12.Name = "_Text1_12";
			this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_12.SelectTextOnEnter = true;
			this._Text1_12.Size = new System.Drawing.Size(40, 23);
			this._Text1_12.SuppressMessages = false;
			this._Text1_12.SuppressSelectOnFocus = false;
			this._Text1_12.TabIndex = 23;
			this._Text1_12.Tag = "";
			this._Text1_12.Text = "Field 1 Length";
			this._Text1_12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_12.Visible = false;
			this._Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Cmb_FileFormat
			// 
			this.Cmb_FileFormat.BackColor = System.Drawing.SystemColors.Window;
			this.Cmb_FileFormat.Cursor = System.Windows.Forms.Cursors.Default;
			this.Cmb_FileFormat.DataChanged = false;
			this.Cmb_FileFormat.DataField = "pospay.filfmt";
			this.Cmb_FileFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Cmb_FileFormat.DropDownStyleIsDropDown = false;
			this.Cmb_FileFormat.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Cmb_FileFormat.HasChangeHistory = false;
			this.Cmb_FileFormat.HasSecurity = false;
			this.Cmb_FileFormat.Location = new System.Drawing.Point(142, 24);
			this.Cmb_FileFormat.Name = "Cmb_FileFormat";
			this.Cmb_FileFormat.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Cmb_FileFormat.Size = new System.Drawing.Size(166, 23);
			this.Cmb_FileFormat.TabIndex = 21;
			this.Cmb_FileFormat.Tag = "";
			this.Cmb_FileFormat.SelectedIndexChanged += new System.EventHandler(this.Cmb_FileFormat_SelectedIndexChanged);
			this.Cmb_FileFormat.Click += new System.EventHandler(this.Cmb_FileFormat_Click);
			this.Cmb_FileFormat.Enter += new System.EventHandler(this.Cmb_FileFormat_Enter);
			this.Cmb_FileFormat.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cmb_FileFormat_KeyDown);
			this.Cmb_FileFormat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cmb_FileFormat_KeyPress);
			// 
			// _Check1_5
			// 
			this._Check1_5.AutoSize = true;
			this._Check1_5.BackColor = System.Drawing.SystemColors.Control;
			this._Check1_5.Cursor = System.Windows.Forms.Cursors.Default;
			this._Check1_5.DataChanged = false;
			this._Check1_5.DataField = "pospay.inchdr";
			this._Check1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Check1_5.HasChangeHistory = false;
			this._Check1_5.HasSecurity = false;
			this._Check1_5.Location = new System.Drawing.Point(143, 308);
			this._Check1_5.Name = "_Check1_5";
			this._Check1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Check1_5.Size = new System.Drawing.Size(158, 19);
			this._Check1_5.TabIndex = 12;
			this._Check1_5.Tag = "";
			this._Check1_5.Text = "Include header line in file";
			this._Check1_5.UseVisualStyleBackColor = false;
			this._Check1_5.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
			this._Check1_5.Click += new System.EventHandler(this.Check1_Click);
			this._Check1_5.Enter += new System.EventHandler(this.Check1_Enter);
			this._Check1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this._Check1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Cmb_Field_Order_6
			// 
			this._Cmb_Field_Order_6.BackColor = System.Drawing.SystemColors.Window;
			this._Cmb_Field_Order_6.Cursor = System.Windows.Forms.Cursors.Default;
			this._Cmb_Field_Order_6.DataChanged = false;
			this._Cmb_Field_Order_6.DataField = "pospay.field7";
			this._Cmb_Field_Order_6.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._Cmb_Field_Order_6.DropDownStyleIsDropDown = false;
			this._Cmb_Field_Order_6.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Cmb_Field_Order_6.HasChangeHistory = false;
			this._Cmb_Field_Order_6.HasSecurity = false;
			this._Cmb_Field_Order_6.Location = new System.Drawing.Point(141, 258);
			this._Cmb_Field_Order_6.Name = "_Cmb_Field_Order_6";
			this._Cmb_Field_Order_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Cmb_Field_Order_6.Size = new System.Drawing.Size(166, 23);
			this._Cmb_Field_Order_6.TabIndex = 34;
			this._Cmb_Field_Order_6.Tag = "";
			this._Cmb_Field_Order_6.SelectedIndexChanged += new System.EventHandler(this.Cmb_Field_Order_SelectedIndexChanged);
			this._Cmb_Field_Order_6.Click += new System.EventHandler(this.Cmb_Field_Order_Click);
			this._Cmb_Field_Order_6.Enter += new System.EventHandler(this.Cmb_Field_Order_Enter);
			this._Cmb_Field_Order_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cmb_Field_Order_KeyDown);
			this._Cmb_Field_Order_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cmb_Field_Order_KeyPress);
			// 
			// _Cmb_Field_Order_5
			// 
			this._Cmb_Field_Order_5.BackColor = System.Drawing.SystemColors.Window;
			this._Cmb_Field_Order_5.Cursor = System.Windows.Forms.Cursors.Default;
			this._Cmb_Field_Order_5.DataChanged = false;
			this._Cmb_Field_Order_5.DataField = "pospay.field6";
			this._Cmb_Field_Order_5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._Cmb_Field_Order_5.DropDownStyleIsDropDown = false;
			this._Cmb_Field_Order_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Cmb_Field_Order_5.HasChangeHistory = false;
			this._Cmb_Field_Order_5.HasSecurity = false;
			this._Cmb_Field_Order_5.Location = new System.Drawing.Point(141, 229);
			this._Cmb_Field_Order_5.Name = "_Cmb_Field_Order_5";
			this._Cmb_Field_Order_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Cmb_Field_Order_5.Size = new System.Drawing.Size(166, 23);
			this._Cmb_Field_Order_5.TabIndex = 32;
			this._Cmb_Field_Order_5.Tag = "";
			this._Cmb_Field_Order_5.SelectedIndexChanged += new System.EventHandler(this.Cmb_Field_Order_SelectedIndexChanged);
			this._Cmb_Field_Order_5.Click += new System.EventHandler(this.Cmb_Field_Order_Click);
			this._Cmb_Field_Order_5.Enter += new System.EventHandler(this.Cmb_Field_Order_Enter);
			this._Cmb_Field_Order_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cmb_Field_Order_KeyDown);
			this._Cmb_Field_Order_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cmb_Field_Order_KeyPress);
			// 
			// _Cmb_Field_Order_4
			// 
			this._Cmb_Field_Order_4.BackColor = System.Drawing.SystemColors.Window;
			this._Cmb_Field_Order_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._Cmb_Field_Order_4.DataChanged = false;
			this._Cmb_Field_Order_4.DataField = "pospay.field5";
			this._Cmb_Field_Order_4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._Cmb_Field_Order_4.DropDownStyleIsDropDown = false;
			this._Cmb_Field_Order_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Cmb_Field_Order_4.HasChangeHistory = false;
			this._Cmb_Field_Order_4.HasSecurity = false;
			this._Cmb_Field_Order_4.Location = new System.Drawing.Point(141, 200);
			this._Cmb_Field_Order_4.Name = "_Cmb_Field_Order_4";
			this._Cmb_Field_Order_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Cmb_Field_Order_4.Size = new System.Drawing.Size(166, 23);
			this._Cmb_Field_Order_4.TabIndex = 30;
			this._Cmb_Field_Order_4.Tag = "";
			this._Cmb_Field_Order_4.SelectedIndexChanged += new System.EventHandler(this.Cmb_Field_Order_SelectedIndexChanged);
			this._Cmb_Field_Order_4.Click += new System.EventHandler(this.Cmb_Field_Order_Click);
			this._Cmb_Field_Order_4.Enter += new System.EventHandler(this.Cmb_Field_Order_Enter);
			this._Cmb_Field_Order_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cmb_Field_Order_KeyDown);
			this._Cmb_Field_Order_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cmb_Field_Order_KeyPress);
			// 
			// _Cmb_Field_Order_3
			// 
			this._Cmb_Field_Order_3.BackColor = System.Drawing.SystemColors.Window;
			this._Cmb_Field_Order_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Cmb_Field_Order_3.DataChanged = false;
			this._Cmb_Field_Order_3.DataField = "pospay.field4";
			this._Cmb_Field_Order_3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._Cmb_Field_Order_3.DropDownStyleIsDropDown = false;
			this._Cmb_Field_Order_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Cmb_Field_Order_3.HasChangeHistory = false;
			this._Cmb_Field_Order_3.HasSecurity = false;
			this._Cmb_Field_Order_3.Location = new System.Drawing.Point(141, 171);
			this._Cmb_Field_Order_3.Name = "_Cmb_Field_Order_3";
			this._Cmb_Field_Order_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Cmb_Field_Order_3.Size = new System.Drawing.Size(166, 23);
			this._Cmb_Field_Order_3.TabIndex = 28;
			this._Cmb_Field_Order_3.Tag = "";
			this._Cmb_Field_Order_3.SelectedIndexChanged += new System.EventHandler(this.Cmb_Field_Order_SelectedIndexChanged);
			this._Cmb_Field_Order_3.Click += new System.EventHandler(this.Cmb_Field_Order_Click);
			this._Cmb_Field_Order_3.Enter += new System.EventHandler(this.Cmb_Field_Order_Enter);
			this._Cmb_Field_Order_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cmb_Field_Order_KeyDown);
			this._Cmb_Field_Order_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cmb_Field_Order_KeyPress);
			// 
			// _Cmb_Field_Order_2
			// 
			this._Cmb_Field_Order_2.BackColor = System.Drawing.SystemColors.Window;
			this._Cmb_Field_Order_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Cmb_Field_Order_2.DataChanged = false;
			this._Cmb_Field_Order_2.DataField = "pospay.field3";
			this._Cmb_Field_Order_2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._Cmb_Field_Order_2.DropDownStyleIsDropDown = false;
			this._Cmb_Field_Order_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Cmb_Field_Order_2.HasChangeHistory = false;
			this._Cmb_Field_Order_2.HasSecurity = false;
			this._Cmb_Field_Order_2.Location = new System.Drawing.Point(141, 142);
			this._Cmb_Field_Order_2.Name = "_Cmb_Field_Order_2";
			this._Cmb_Field_Order_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Cmb_Field_Order_2.Size = new System.Drawing.Size(166, 23);
			this._Cmb_Field_Order_2.TabIndex = 26;
			this._Cmb_Field_Order_2.Tag = "";
			this._Cmb_Field_Order_2.SelectedIndexChanged += new System.EventHandler(this.Cmb_Field_Order_SelectedIndexChanged);
			this._Cmb_Field_Order_2.Click += new System.EventHandler(this.Cmb_Field_Order_Click);
			this._Cmb_Field_Order_2.Enter += new System.EventHandler(this.Cmb_Field_Order_Enter);
			this._Cmb_Field_Order_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cmb_Field_Order_KeyDown);
			this._Cmb_Field_Order_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cmb_Field_Order_KeyPress);
			// 
			// _Cmb_Field_Order_1
			// 
			this._Cmb_Field_Order_1.BackColor = System.Drawing.SystemColors.Window;
			this._Cmb_Field_Order_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Cmb_Field_Order_1.DataChanged = false;
			this._Cmb_Field_Order_1.DataField = "pospay.field2";
			this._Cmb_Field_Order_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._Cmb_Field_Order_1.DropDownStyleIsDropDown = false;
			this._Cmb_Field_Order_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Cmb_Field_Order_1.HasChangeHistory = false;
			this._Cmb_Field_Order_1.HasSecurity = false;
			this._Cmb_Field_Order_1.Location = new System.Drawing.Point(141, 113);
			this._Cmb_Field_Order_1.Name = "_Cmb_Field_Order_1";
			this._Cmb_Field_Order_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Cmb_Field_Order_1.Size = new System.Drawing.Size(166, 23);
			this._Cmb_Field_Order_1.TabIndex = 24;
			this._Cmb_Field_Order_1.Tag = "";
			this._Cmb_Field_Order_1.SelectedIndexChanged += new System.EventHandler(this.Cmb_Field_Order_SelectedIndexChanged);
			this._Cmb_Field_Order_1.Click += new System.EventHandler(this.Cmb_Field_Order_Click);
			this._Cmb_Field_Order_1.Enter += new System.EventHandler(this.Cmb_Field_Order_Enter);
			this._Cmb_Field_Order_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cmb_Field_Order_KeyDown);
			this._Cmb_Field_Order_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cmb_Field_Order_KeyPress);
			// 
			// _Cmb_Field_Order_0
			// 
			this._Cmb_Field_Order_0.BackColor = System.Drawing.SystemColors.Window;
			this._Cmb_Field_Order_0.Cursor = System.Windows.Forms.Cursors.Default;
			this._Cmb_Field_Order_0.DataChanged = false;
			this._Cmb_Field_Order_0.DataField = "pospay.field1";
			this._Cmb_Field_Order_0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._Cmb_Field_Order_0.DropDownStyleIsDropDown = false;
			this._Cmb_Field_Order_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Cmb_Field_Order_0.HasChangeHistory = false;
			this._Cmb_Field_Order_0.HasSecurity = false;
			this._Cmb_Field_Order_0.Location = new System.Drawing.Point(141, 84);
			this._Cmb_Field_Order_0.Name = "_Cmb_Field_Order_0";
			this._Cmb_Field_Order_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Cmb_Field_Order_0.Size = new System.Drawing.Size(166, 23);
			this._Cmb_Field_Order_0.TabIndex = 22;
			this._Cmb_Field_Order_0.Tag = "";
			this._Cmb_Field_Order_0.SelectedIndexChanged += new System.EventHandler(this.Cmb_Field_Order_SelectedIndexChanged);
			this._Cmb_Field_Order_0.Click += new System.EventHandler(this.Cmb_Field_Order_Click);
			this._Cmb_Field_Order_0.Enter += new System.EventHandler(this.Cmb_Field_Order_Enter);
			this._Cmb_Field_Order_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cmb_Field_Order_KeyDown);
			this._Cmb_Field_Order_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cmb_Field_Order_KeyPress);
			// 
			// Cmb_DateFormat
			// 
			this.Cmb_DateFormat.BackColor = System.Drawing.SystemColors.Window;
			this.Cmb_DateFormat.Cursor = System.Windows.Forms.Cursors.Default;
			this.Cmb_DateFormat.DataChanged = false;
			this.Cmb_DateFormat.DataField = "pospay.dtefmt";
			this.Cmb_DateFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Cmb_DateFormat.DropDownStyleIsDropDown = false;
			this.Cmb_DateFormat.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Cmb_DateFormat.HasChangeHistory = false;
			this.Cmb_DateFormat.HasSecurity = false;
			this.Cmb_DateFormat.Items.AddRange(new object[] {
			"mm/dd/yyyy",
			"mm/dd/yy",
			"mm-dd-yyyy",
			"mm-dd-yy",
			"mmddyyyy",
			"mmddyy",
			"dd/mm/yyyy",
			"dd/mm/yy",
			"dd-mm-yyyy",
			"dd-mm-yy",
			"ddmmyyyy",
			"ddmmyy",
			"yyyy/mm/dd",
			"yyyy-mm-dd",
			"yyyymmdd"});
			this.Cmb_DateFormat.Location = new System.Drawing.Point(142, 103);
			this.Cmb_DateFormat.Name = "Cmb_DateFormat";
			this.Cmb_DateFormat.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Cmb_DateFormat.Size = new System.Drawing.Size(167, 23);
			this.Cmb_DateFormat.TabIndex = 6;
			this.Cmb_DateFormat.Tag = "";
			this.Cmb_DateFormat.SelectedIndexChanged += new System.EventHandler(this.Cmb_DateFormat_SelectedIndexChanged);
			this.Cmb_DateFormat.Click += new System.EventHandler(this.Cmb_DateFormat_Click);
			this.Cmb_DateFormat.Enter += new System.EventHandler(this.Cmb_DateFormat_Enter);
			this.Cmb_DateFormat.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Cmb_DateFormat_KeyDown);
			this.Cmb_DateFormat.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Cmb_DateFormat_KeyPress);
			// 
			// _Text1_10
			// 
			this._Text1_10.AcceptsReturn = true;
			this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_10.DataChanged = true;
			this._Text1_10.DataField = "pospay.issind";
			this._Text1_10.Enabled = false;
			this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_10.HasChangeHistory = false;
			this._Text1_10.HasSecurity = false;
			this._Text1_10.HideCaret = false;
			this._Text1_10.IsGridTextBox = false;
			this._Text1_10.KillF7Default = false;
			this._Text1_10.Location = new System.Drawing.Point(142, 156);
			this._Text1_10.MaxLength = 0;
			this._Text1_10.Name = "_Text1_10";
			this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_10.SelectTextOnEnter = true;
			this._Text1_10.Size = new System.Drawing.Size(167, 23);
			this._Text1_10.SuppressMessages = false;
			this._Text1_10.SuppressSelectOnFocus = false;
			this._Text1_10.TabIndex = 7;
			this._Text1_10.Tag = "";
			this._Text1_10.Text = "I";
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
			this._Text1_9.DataField = "pospay.vodind";
			this._Text1_9.Enabled = false;
			this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_9.HasChangeHistory = false;
			this._Text1_9.HasSecurity = false;
			this._Text1_9.HideCaret = false;
			this._Text1_9.IsGridTextBox = false;
			this._Text1_9.KillF7Default = false;
			this._Text1_9.Location = new System.Drawing.Point(142, 183);
			this._Text1_9.MaxLength = 0;
			this._Text1_9.Name = "_Text1_9";
			this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_9.SelectTextOnEnter = true;
			this._Text1_9.Size = new System.Drawing.Size(167, 23);
			this._Text1_9.SuppressMessages = false;
			this._Text1_9.SuppressSelectOnFocus = false;
			this._Text1_9.TabIndex = 8;
			this._Text1_9.Tag = "";
			this._Text1_9.Text = "V";
			this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Check1_3
			// 
			this._Check1_3.AutoSize = true;
			this._Check1_3.BackColor = System.Drawing.SystemColors.Control;
			this._Check1_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Check1_3.DataChanged = false;
			this._Check1_3.DataField = "pospay.incvod";
			this._Check1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Check1_3.HasChangeHistory = false;
			this._Check1_3.HasSecurity = false;
			this._Check1_3.Location = new System.Drawing.Point(143, 233);
			this._Check1_3.Name = "_Check1_3";
			this._Check1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Check1_3.Size = new System.Drawing.Size(143, 19);
			this._Check1_3.TabIndex = 9;
			this._Check1_3.Tag = "";
			this._Check1_3.Text = "Include voided checks";
			this._Check1_3.UseVisualStyleBackColor = false;
			this._Check1_3.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
			this._Check1_3.Click += new System.EventHandler(this.Check1_Click);
			this._Check1_3.Enter += new System.EventHandler(this.Check1_Enter);
			this._Check1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this._Check1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// pnlUSA
			// 
			this.pnlUSA.Controls.Add(this._Text1_2);
			this.pnlUSA.Controls.Add(this._Text1_3);
			this.pnlUSA.Controls.Add(this.pnlCanada);
			this.pnlUSA.Location = new System.Drawing.Point(3, 21);
			this.pnlUSA.Name = "pnlUSA";
			this.pnlUSA.Size = new System.Drawing.Size(351, 64);
			this.pnlUSA.TabIndex = 1;
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = true;
			this._Text1_2.DataField = "pospay.actnum";
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HasSecurity = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(139, 3);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(167, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 2;
			this._Text1_2.Tag = "";
			this._Text1_2.Text = "Account Number";
			this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_3
			// 
			this._Text1_3.AcceptsReturn = true;
			this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_3.DataChanged = true;
			this._Text1_3.DataField = "pospay.rtnmbr";
			this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_3.HasChangeHistory = false;
			this._Text1_3.HasSecurity = false;
			this._Text1_3.HideCaret = false;
			this._Text1_3.IsGridTextBox = false;
			this._Text1_3.KillF7Default = false;
			this._Text1_3.Location = new System.Drawing.Point(139, 29);
			this._Text1_3.MaxLength = 0;
			this._Text1_3.Name = "_Text1_3";
			this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_3.SelectTextOnEnter = true;
			this._Text1_3.Size = new System.Drawing.Size(167, 23);
			this._Text1_3.SuppressMessages = false;
			this._Text1_3.SuppressSelectOnFocus = false;
			this._Text1_3.TabIndex = 3;
			this._Text1_3.Tag = "";
			this._Text1_3.Text = "Routing Nbr";
			this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// pnlCanada
			// 
			this.pnlCanada.Controls.Add(this._Text1_4);
			this.pnlCanada.Controls.Add(this._Text1_5);
			this.pnlCanada.Location = new System.Drawing.Point(0, 0);
			this.pnlCanada.Name = "pnlCanada";
			this.pnlCanada.Size = new System.Drawing.Size(332, 64);
			this.pnlCanada.TabIndex = 1;
			this.pnlCanada.Visible = false;
			// 
			// _Text1_4
			// 
			this._Text1_4.AcceptsReturn = true;
			this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_4.DataChanged = true;
			this._Text1_4.DataField = "pospay.actcan";
			this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_4.HasChangeHistory = false;
			this._Text1_4.HasSecurity = false;
			this._Text1_4.HideCaret = false;
			this._Text1_4.IsGridTextBox = false;
			this._Text1_4.KillF7Default = false;
			this._Text1_4.Location = new System.Drawing.Point(139, 3);
			this._Text1_4.MaxLength = 0;
			this._Text1_4.Name = "_Text1_4";
			this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_4.SelectTextOnEnter = true;
			this._Text1_4.Size = new System.Drawing.Size(167, 23);
			this._Text1_4.SuppressMessages = false;
			this._Text1_4.SuppressSelectOnFocus = false;
			this._Text1_4.TabIndex = 4;
			this._Text1_4.Tag = "";
			this._Text1_4.Text = "Account Number";
			this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_5
			// 
			this._Text1_5.AcceptsReturn = true;
			this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_5.DataChanged = true;
			this._Text1_5.DataField = "pospay.rtncan";
			this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_5.HasChangeHistory = false;
			this._Text1_5.HasSecurity = false;
			this._Text1_5.HideCaret = false;
			this._Text1_5.IsGridTextBox = false;
			this._Text1_5.KillF7Default = false;
			this._Text1_5.Location = new System.Drawing.Point(139, 29);
			this._Text1_5.MaxLength = 0;
			this._Text1_5.Name = "_Text1_5";
			this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_5.SelectTextOnEnter = true;
			this._Text1_5.Size = new System.Drawing.Size(167, 23);
			this._Text1_5.SuppressMessages = false;
			this._Text1_5.SuppressSelectOnFocus = false;
			this._Text1_5.TabIndex = 5;
			this._Text1_5.Tag = "";
			this._Text1_5.Text = "Routing Nbr";
			this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_1
			// 
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = true;
			this._Text1_1.DataField = "pospay.recnum";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(162, 72);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(167, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 0;
			this._Text1_1.Tag = "";
			this._Text1_1.Text = "Account";
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_11
			// 
			this._Text1_11.AcceptsReturn = true;
			this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_11.DataChanged = true;
			this._Text1_11.DataField = "pospay._idref";
			this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_11.HasChangeHistory = false;
			this._Text1_11.HasSecurity = false;
			this._Text1_11.HideCaret = false;
			this._Text1_11.IsGridTextBox = false;
			this._Text1_11.KillF7Default = false;
			this._Text1_11.Location = new System.Drawing.Point(63, 51);
			this._Text1_11.MaxLength = 0;
			this._Text1_11.Name = "_Text1_11";
			this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_11.SelectTextOnEnter = true;
			this._Text1_11.Size = new System.Drawing.Size(42, 23);
			this._Text1_11.SuppressMessages = false;
			this._Text1_11.SuppressSelectOnFocus = false;
			this._Text1_11.TabIndex = 134;
			this._Text1_11.Tag = "ND";
			this._Text1_11.Text = "idref (invisible)";
			this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_11.Visible = false;
			this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_0
			// 
			this._Text1_0.AcceptsReturn = true;
			this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_0.DataChanged = true;
			this._Text1_0.DataField = "pospay.recnum";
			this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_0.HasChangeHistory = false;
			this._Text1_0.HasSecurity = false;
			this._Text1_0.HideCaret = false;
			this._Text1_0.IsGridTextBox = false;
			this._Text1_0.KillF7Default = false;
			this._Text1_0.Location = new System.Drawing.Point(50, 72);
			this._Text1_0.MaxLength = 0;
			this._Text1_0.Name = "_Text1_0";
			this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_0.SelectTextOnEnter = true;
			this._Text1_0.Size = new System.Drawing.Size(92, 23);
			this._Text1_0.SuppressMessages = false;
			this._Text1_0.SuppressSelectOnFocus = false;
			this._Text1_0.TabIndex = 133;
			this._Text1_0.Tag = "ND";
			this._Text1_0.Text = "Dummy for Display Rec";
			this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_0.Visible = false;
			this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Check1_4
			// 
			this._Check1_4.AutoSize = true;
			this._Check1_4.BackColor = System.Drawing.SystemColors.Control;
			this._Check1_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._Check1_4.DataChanged = false;
			this._Check1_4.DataField = "pospay.blnpay";
			this._Check1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Check1_4.HasChangeHistory = false;
			this._Check1_4.HasSecurity = false;
			this._Check1_4.Location = new System.Drawing.Point(143, 258);
			this._Check1_4.Name = "_Check1_4";
			this._Check1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Check1_4.Size = new System.Drawing.Size(122, 19);
			this._Check1_4.TabIndex = 10;
			this._Check1_4.Tag = "";
			this._Check1_4.Text = "Allow blank payee";
			this._Check1_4.UseVisualStyleBackColor = false;
			this._Check1_4.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
			this._Check1_4.Click += new System.EventHandler(this.Check1_Click);
			this._Check1_4.Enter += new System.EventHandler(this.Check1_Enter);
			this._Check1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this._Check1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// SSTab1
			// 
			this.SSTab1.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
			this.SSTab1.Controls.Add(this.tabPage1);
			this.SSTab1.Controls.Add(this.tabPage2);
			this.SSTab1.Location = new System.Drawing.Point(16, 118);
			this.SSTab1.Name = "SSTab1";
			this.SSTab1.SelectedIndex = 0;
			this.SSTab1.Size = new System.Drawing.Size(388, 411);
			this.SSTab1.TabIndex = 0;
			this.SSTab1.TabStop = false;
			this.SSTab1.SelectedIndexChanged += new System.EventHandler(this.SSTab1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.pnlTabPage_SettingsAndOptions);
			this.tabPage1.Location = new System.Drawing.Point(4, 24);
			this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(380, 364);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Settings and Options";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// pnlTabPage_SettingsAndOptions
			// 
			this.pnlTabPage_SettingsAndOptions.BackColor = System.Drawing.SystemColors.Control;
			this.pnlTabPage_SettingsAndOptions.Controls.Add(this.pnlUSA);
			this.pnlTabPage_SettingsAndOptions.Controls.Add(this._Check1_6);
			this.pnlTabPage_SettingsAndOptions.Controls.Add(this._Check1_4);
			this.pnlTabPage_SettingsAndOptions.Controls.Add(this._Check1_5);
			this.pnlTabPage_SettingsAndOptions.Controls.Add(this._Check1_3);
			this.pnlTabPage_SettingsAndOptions.Controls.Add(this.Cmb_DateFormat);
			this.pnlTabPage_SettingsAndOptions.Controls.Add(this._Text1_10);
			this.pnlTabPage_SettingsAndOptions.Controls.Add(this._Text1_9);
			this.pnlTabPage_SettingsAndOptions.CurrentX = 0;
			this.pnlTabPage_SettingsAndOptions.CurrentY = 0;
			this.pnlTabPage_SettingsAndOptions.DataField = "";
			this.pnlTabPage_SettingsAndOptions.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlTabPage_SettingsAndOptions.DrawMode = 0;
			this.pnlTabPage_SettingsAndOptions.DrawStyle = 0;
			this.pnlTabPage_SettingsAndOptions.DrawWidth = 1;
			this.pnlTabPage_SettingsAndOptions.FillColor = System.Drawing.SystemColors.ControlText;
			this.pnlTabPage_SettingsAndOptions.FillStyle = 0;
			this.pnlTabPage_SettingsAndOptions.Location = new System.Drawing.Point(0, 0);
			this.pnlTabPage_SettingsAndOptions.MouseIcon = null;
			this.pnlTabPage_SettingsAndOptions.Name = "pnlTabPage_SettingsAndOptions";
			this.pnlTabPage_SettingsAndOptions.PaintBackground = true;
			this.pnlTabPage_SettingsAndOptions.Redraw = true;
			this.pnlTabPage_SettingsAndOptions.Size = new System.Drawing.Size(380, 364);
			this.pnlTabPage_SettingsAndOptions.TabIndex = 0;
			stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
			stringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
            | System.Drawing.StringFormatFlags.NoClip);
			stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
			stringFormat1.Trimming = System.Drawing.StringTrimming.None;
			this.pnlTabPage_SettingsAndOptions.TextWidthStringFormat = stringFormat1;
			// 
			// _Check1_7
			// 
			this._Check1_7.AutoSize = true;
			this._Check1_7.BackColor = System.Drawing.SystemColors.Control;
			this._Check1_7.Cursor = System.Windows.Forms.Cursors.Default;
			this._Check1_7.DataChanged = false;
			this._Check1_7.DataField = "pospay.no_dec";
			this._Check1_7.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Check1_7.HasChangeHistory = false;
			this._Check1_7.HasSecurity = false;
			this._Check1_7.Location = new System.Drawing.Point(142, 348);
			this._Check1_7.Name = "_Check1_7";
			this._Check1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Check1_7.Size = new System.Drawing.Size(200, 19);
			this._Check1_7.TabIndex = 39;
			this._Check1_7.Tag = "";
			this._Check1_7.Text = "Format Amount without decimal";
			this._Check1_7.UseVisualStyleBackColor = false;
			this._Check1_7.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
			this._Check1_7.Click += new System.EventHandler(this.Check1_Click);
			this._Check1_7.Enter += new System.EventHandler(this.Check1_Enter);
			this._Check1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this._Check1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.pnlTabPage_FileFormat);
			this.tabPage2.Location = new System.Drawing.Point(4, 24);
			this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(380, 383);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "File Format";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// pnlTabPage_FileFormat
			// 
			this.pnlTabPage_FileFormat.BackColor = System.Drawing.SystemColors.Control;
			this.pnlTabPage_FileFormat.Controls.Add(this._Check1_7);
			this.pnlTabPage_FileFormat.Controls.Add(this._Text1_20);
			this.pnlTabPage_FileFormat.Controls.Add(this._Text1_19);
			this.pnlTabPage_FileFormat.Controls.Add(this._Cmb_Field_Order_0);
			this.pnlTabPage_FileFormat.Controls.Add(this._Text1_18);
			this.pnlTabPage_FileFormat.Controls.Add(this._Cmb_Field_Order_1);
			this.pnlTabPage_FileFormat.Controls.Add(this._Text1_17);
			this.pnlTabPage_FileFormat.Controls.Add(this._Cmb_Field_Order_2);
			this.pnlTabPage_FileFormat.Controls.Add(this._Text1_16);
			this.pnlTabPage_FileFormat.Controls.Add(this._Cmb_Field_Order_8);
			this.pnlTabPage_FileFormat.Controls.Add(this._Text1_15);
			this.pnlTabPage_FileFormat.Controls.Add(this._Cmb_Field_Order_3);
			this.pnlTabPage_FileFormat.Controls.Add(this._Text1_14);
			this.pnlTabPage_FileFormat.Controls.Add(this._Cmb_Field_Order_4);
			this.pnlTabPage_FileFormat.Controls.Add(this._Text1_13);
			this.pnlTabPage_FileFormat.Controls.Add(this._Cmb_Field_Order_7);
			this.pnlTabPage_FileFormat.Controls.Add(this.label4);
			this.pnlTabPage_FileFormat.Controls.Add(this._Cmb_Field_Order_5);
			this.pnlTabPage_FileFormat.Controls.Add(this._Text1_12);
			this.pnlTabPage_FileFormat.Controls.Add(this.Cmb_FileFormat);
			this.pnlTabPage_FileFormat.Controls.Add(this._Cmb_Field_Order_6);
			this.pnlTabPage_FileFormat.CurrentX = 0;
			this.pnlTabPage_FileFormat.CurrentY = 0;
			this.pnlTabPage_FileFormat.DataField = "";
			this.pnlTabPage_FileFormat.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlTabPage_FileFormat.DrawMode = 0;
			this.pnlTabPage_FileFormat.DrawStyle = 0;
			this.pnlTabPage_FileFormat.DrawWidth = 1;
			this.pnlTabPage_FileFormat.FillColor = System.Drawing.SystemColors.ControlText;
			this.pnlTabPage_FileFormat.FillStyle = 0;
			this.pnlTabPage_FileFormat.Location = new System.Drawing.Point(0, 0);
			this.pnlTabPage_FileFormat.MouseIcon = null;
			this.pnlTabPage_FileFormat.Name = "pnlTabPage_FileFormat";
			this.pnlTabPage_FileFormat.PaintBackground = true;
			this.pnlTabPage_FileFormat.Redraw = true;
			this.pnlTabPage_FileFormat.Size = new System.Drawing.Size(380, 383);
			this.pnlTabPage_FileFormat.TabIndex = 20;
			stringFormat2.Alignment = System.Drawing.StringAlignment.Near;
			stringFormat2.FormatFlags = ((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit)
            | System.Drawing.StringFormatFlags.NoClip);
			stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			stringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
			stringFormat2.Trimming = System.Drawing.StringTrimming.None;
			this.pnlTabPage_FileFormat.TextWidthStringFormat = stringFormat2;
			// 
			// PositivePaySettings
			// 
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(418, 558);
			this.Controls.Add(this.SSTab1);
			this.Controls.Add(this._Btn_Wnd_0);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this._Btn_Sht_0);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this._Text1_1);
			this.Controls.Add(this._Text1_0);
			this.Controls.Add(this._Text1_11);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.HelpContextID = 4595;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(103, 72);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PositivePaySettings";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Tag = "PositivePaySettings";
			this.Text = "Positive Pay File Settings";
			this.Closed += new System.EventHandler(this.PositivePaySettings_Closed);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PositivePaySettings_FormClosing);
			this.Load += new System.EventHandler(this.PositivePaySettings_Load);
			this.Shown += new System.EventHandler(this.PositivePaySettings_Shown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PostivePaySettings_KeyPress);
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.pnlUSA.ResumeLayout(false);
			this.pnlUSA.PerformLayout();
			this.pnlCanada.ResumeLayout(false);
			this.pnlCanada.PerformLayout();
			this.SSTab1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.pnlTabPage_SettingsAndOptions.ResumeLayout(false);
			this.pnlTabPage_SettingsAndOptions.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.pnlTabPage_FileFormat.ResumeLayout(false);
			this.pnlTabPage_FileFormat.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Handlers find their sender with Array.IndexOf on this array, so each text box with
		/// handlers is listed by its designer index.
		/// </summary>
		private void InitializeText1()
		{
			this.Text1[0] = _Text1_0;
			this.Text1[1] = _Text1_1;
			this.Text1[2] = _Text1_2;
			this.Text1[3] = _Text1_3;
			this.Text1[4] = _Text1_4;
			this.Text1[5] = _Text1_5;
			this.Text1[9] = _Text1_9;
			this.Text1[10] = _Text1_10;
			this.Text1[11] = _Text1_11;
			this.Text1[12] = _Text1_12;
			this.Text1[13] = _Text1_13;
			this.Text1[14] = _Text1_14;
			this.Text1[15] = _Text1_15;
			this.Text1[16] = _Text1_16;
			this.Text1[17] = _Text1_17;
			this.Text1[18] = _Text1_18;
			this.Text1[19] = _Text1_19;
			this.Text1[20] = _Text1_20;
		}

		/// <summary>
		/// Combo slot i backs file field i + 1 (pospay.field1 to field9).
		/// </summary>
		private void InitializeCmb_Field_Order()
		{
			this.Cmb_Field_Order[0] = _Cmb_Field_Order_0;
			this.Cmb_Field_Order[1] = _Cmb_Field_Order_1;
			this.Cmb_Field_Order[2] = _Cmb_Field_Order_2;
			this.Cmb_Field_Order[3] = _Cmb_Field_Order_3;
			this.Cmb_Field_Order[4] = _Cmb_Field_Order_4;
			this.Cmb_Field_Order[5] = _Cmb_Field_Order_5;
			this.Cmb_Field_Order[6] = _Cmb_Field_Order_6;
			this.Cmb_Field_Order[7] = _Cmb_Field_Order_7;
			this.Cmb_Field_Order[8] = _Cmb_Field_Order_8;
		}

		/// <summary>
		/// Check boxes keep their designer numbers 3 to 7.
		/// </summary>
		private void InitializeCheck1()
		{
			this.Check1[3] = _Check1_3;
			this.Check1[4] = _Check1_4;
			this.Check1[5] = _Check1_5;
			this.Check1[6] = _Check1_6;
			this.Check1[7] = _Check1_7;
		}

		private void InitializeBtn_Wnd()
		{
			this.Btn_Wnd[0] = _Btn_Wnd_0;
		}

		private void InitializeBtn_Sht()
		{
			this.Btn_Sht[0] = _Btn_Sht_0;
		}

		private System.Windows.Forms.Button _Btn_Sht_0;
		public ToolStripMenuItem Mnu_New;
		public ToolStripMenuItem Mnu_Save;
		public ToolStripMenuItem Mnu_File;
		public ToolStripMenuItem Mnu_AboutHelp;
		public ToolStripMenuItem Mnu_Help;
		public MenuStrip MainMenu1;
		public StatusStrip StatusBar1;
		private ToolStripStatusLabel StatuBar1;
		private ToolStripSeparator toolStripSeparator1;
		public ToolStripMenuItem Mnu_Exit;
		public ToolStripMenuItem Mnu_Edit;
		public ToolStripMenuItem Mnu_Delete;
		public ToolStripMenuItem Mnu_Copy;
		public ToolStripMenuItem Mnu_Paste;
		private ToolStripMenuItem Mnu_View;
		private ToolStripMenuItem Mnu_ViewRecordHistory;
		private ToolStripMenuItem Mnu_ViewFieldHistory;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem Mnu_ViewSecurity;
		public MBToolBar mbToolBar1;
		private System.Windows.Forms.Button _Btn_Wnd_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _Cmb_Field_Order_8;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _Cmb_Field_Order_7;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_6;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_20;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_19;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_18;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_17;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_16;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_15;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_14;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_13;
		private System.Windows.Forms.Label label4;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_12;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox Cmb_FileFormat;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_5;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _Cmb_Field_Order_6;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _Cmb_Field_Order_5;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _Cmb_Field_Order_4;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _Cmb_Field_Order_3;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _Cmb_Field_Order_2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _Cmb_Field_Order_1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox _Cmb_Field_Order_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox Cmb_DateFormat;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_10;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_9;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_3;
		private System.Windows.Forms.Panel pnlUSA;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_3;
		private System.Windows.Forms.Panel pnlCanada;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_4;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_5;

		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_11;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox _Text1_0;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_4;

		private ZalriRix.MasterBuilder.CodePort.Controls.MBTabControl SSTab1;
		private System.Windows.Forms.TabPage tabPage1;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlTabPage_SettingsAndOptions;
		private System.Windows.Forms.TabPage tabPage2;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel pnlTabPage_FileFormat;
		private ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox _Check1_7;

#pragma warning restore CS1591
	}
	/// <summary>Ledger account types (lgract.acttyp); 1 is the cash account range.</summary>
	internal enum LedgerAccountType
	{
		/// <summary>
		/// IsInvalidLedgerCashAccount compares lgract.acttyp to this value and rejects any other
		/// type.
		/// </summary>
		Asset = 1
	}
}
