/*
 * Handles the keyboard, lifecycle and menu commands of a job cost entry form. The combo boxes mark
 * the form dirty and pass keys to FormManager, while field-history and security modes catch
 * keystrokes first. MyOnLoad runs once, from either the Load event or BackgroundLoad: it fills the
 * combo lists, wires the menu handlers and sets the posting period. Most commands first call
 * Frm_Ext_Msg(Changes): a result of 2 aborts, and 6 saves first, aborting if Changes is still
 * nonzero afterwards. Changes is the shared dirty flag: -1 after a combo edit, and 0 after load, a
 * successful save or a new record. Mnu_Save_Click validates, saves and commits inside a
 * transaction, then blanks the form through Mnu_New_Click.
 */
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.A100C;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.MasterBuilder.UserMessages.MessageServer;
using ZalriRix.MasterBuilder.Utilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using Sage.Diagnostics;
using ZalriRix.DateUtilities;
using ZalriRix.NumberUtilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	internal partial class Frm6_3 : MasterBuilder.CodePort.Controls.VbxForm
	{

		#region "Upgrade Support "
		#region "New Methods"
		/// <summary>
		/// Public entry to the same one-time load as the Load event; whichever runs second returns
		/// at the OnLoadRan guard in MyOnLoad.
		/// </summary>
		public void BackgroundLoad()
		{
			MyOnLoad();
		}
		#endregion
		#endregion


		/// <summary>
		/// Keys are routed in a fixed order. Field-history mode swallows every key and shows
		/// history only for F12 on a control with change history. Security mode swallows every key
		/// except F7. Otherwise Frm_Cmb_Dwn handles the key, and in security mode (only F7 gets
		/// this far) the control's security indicator is refreshed.
		/// </summary>
		private void Combo1_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			var KeyCode = (int)eventArgs.KeyCode;

			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					var senderControl = (VbxComboBox)eventSender;
					// Text1[0] holds the record number; it is the same field the save treats as
					// empty for a new record and the print puts into PrtRecNum.
					RecordHistory.ShowFieldHistory(headerHistories, senderControl.DataField, "Job Cost", Text1[0].Text, this);
				}

				// Marking the key handled stops the combo from acting on it while history is being
				// browsed.
				eventArgs.Handled = true;
				return;
			}

			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Cmb_Dwn(Combo1, ref KeyCode);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Combo1);
			}
		}

		/// <summary>
		/// Frm_Cmb_Prs may rewrite the character. A result of 0 marks the key handled, so it is
		/// dropped; any other value is written back as the typed character.
		/// </summary>
		private void Combo1_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			var KeyAscii = (int)eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// Setting Changes to -1 makes the exit, new, print and recall prompts ask about unsaved
		/// work.
		/// </summary>
		private void combo1_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

		/// <summary>
		/// Forwarding to the click handler makes any selection change, including one made in code,
		/// mark the form dirty.
		/// </summary>
		private void combo1_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			combo1_Click(eventSender, eventArgs);
		}

		private void Combo2_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void Combo2_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			Combo2_Click(eventSender, eventArgs);
		}

		/// <summary>
		/// If another tab is selected, the first tab is shown before Frm_Cmb_Gfc handles the focus.
		/// </summary>
		private void Combo2_Enter(Object eventSender, EventArgs eventArgs)
		{
			if (tabControl1.SelectedIndex != 0)
			{
				tabControl1.SelectedIndex = 0;
			}
			FormManager.Frm_Cmb_Gfc(Combo2);
		}

		/// <summary>
		/// Same key routing as Combo1_KeyDown, applied to Combo2.
		/// </summary>
		private void Combo2_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			var KeyCode = (int)eventArgs.KeyCode;

			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					var senderControl = (VbxComboBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, senderControl.DataField, "Job Cost", Text1[0].Text, this);
				}

				eventArgs.Handled = true;
				return;
			}

			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Cmb_Dwn(Combo2, ref KeyCode);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Combo2);
			}
		}

		private void Combo2_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			var KeyAscii = (int)eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Combo3_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void Combo3_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			Combo3_Click(eventSender, eventArgs);
		}

		private void Combo3_Enter(Object eventSender, EventArgs eventArgs)
		{
			if (tabControl1.SelectedIndex != 0)
			{
				tabControl1.SelectedIndex = 0;
			}
			FormManager.Frm_Cmb_Gfc(Combo3);
		}

		/// <summary>
		/// Same key routing as Combo1_KeyDown, applied to Combo3.
		/// </summary>
		private void Combo3_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			var KeyCode = (int)eventArgs.KeyCode;

			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					var senderControl = (VbxComboBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, senderControl.DataField, "Job Cost", Text1[0].Text, this);
				}

				eventArgs.Handled = true;
				return;
			}

			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Cmb_Dwn(Combo3, ref KeyCode);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Combo3);
			}
		}

		private void Combo3_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			var KeyAscii = (int)eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Combo4_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void Combo4_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			Combo4_Click(eventSender, eventArgs);
		}

		/// <summary>
		/// Unlike Combo2, Combo3 and Combo5, entering this combo leaves the selected tab as it is.
		/// </summary>
		private void Combo4_Enter(Object eventSender, EventArgs eventArgs)
		{
			FormManager.Frm_Cmb_Gfc(Combo4);
		}

		private void Combo4_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			var KeyCode = (int)eventArgs.KeyCode;
			// Dividing KeyData by 0x10000 moves the modifier bits down. Shift (0x10000) gives 1,
			// Control (0x20000) gives 2, Alt (0x40000) gives 4, and Shift+Control gives 3.
			var Shift = (int)eventArgs.KeyData / 0x10000;

			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					var senderControl = (VbxComboBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, senderControl.DataField, "Job Cost", Text1[0].Text, this);
				}

				eventArgs.Handled = true;
				return;
			}

			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Cmb_Dwn(Combo4, ref KeyCode);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Combo4);
			}
		}

		private void Combo4_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			var KeyAscii = (int)eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		private void Combo5_Click(Object eventSender, EventArgs eventArgs)
		{
			Changes = -1;
		}

		private void Combo5_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			Combo5_Click(eventSender, eventArgs);
		}

		private void Combo5_Enter(Object eventSender, EventArgs eventArgs)
		{
			if (tabControl1.SelectedIndex != 0)
			{
				tabControl1.SelectedIndex = 0;
			}
			FormManager.Frm_Cmb_Gfc(Combo5);
		}

		/// <summary>
		/// Same key routing as Combo1_KeyDown, applied to Combo5.
		/// </summary>
		private void Combo5_KeyDown(Object eventSender, KeyEventArgs eventArgs)
		{
			var KeyCode = (int)eventArgs.KeyCode;
			var Shift = (int)eventArgs.KeyData / 0x10000;

			if (IsShowingFieldHistory)
			{
				if (((VbxComboBox)eventSender).HasChangeHistory && eventArgs.KeyCode == Keys.F12)
				{
					var senderControl = (VbxComboBox)eventSender;
					RecordHistory.ShowFieldHistory(headerHistories, senderControl.DataField, "Job Cost", Text1[0].Text, this);
				}

				eventArgs.Handled = true;
				return;
			}

			if (IsShowingSecurity && eventArgs.KeyCode != Keys.F7)
			{
				eventArgs.Handled = true;
				return;
			}

			FormManager.Frm_Cmb_Dwn(Combo5, ref KeyCode);

			if (IsShowingSecurity)
			{
				FormManager.UpdateSecurityIndicator(Combo5);
			}
		}

		private void Combo5_KeyPress(Object eventSender, KeyPressEventArgs eventArgs)
		{
			var KeyAscii = (int)eventArgs.KeyChar;
			FormManager.Frm_Cmb_Prs(ref KeyAscii);
			if (KeyAscii == 0)
			{
				eventArgs.Handled = true;
			}
			eventArgs.KeyChar = Convert.ToChar(KeyAscii);
		}

		/// <summary>
		/// SkipActivate of -1 is a one-shot flag: this activation only clears it back to 0.
		/// </summary>
		private void Frm6_3_Activated(Object eventSender, EventArgs eventArgs)
		{
			if (GlobalConstants.SkipActivate == -1)
			{
				GlobalConstants.SkipActivate = 0;
				return;
			}
		}

		/// <summary>
		/// The OnLoadRan guard lets both BackgroundLoad and the Load event call this while the
		/// setup runs only once.
		/// </summary>
		private void MyOnLoad()
		{
			if (OnLoadRan) return;
			OnLoadRan = true;

			//Load combo list elements

			BllStatus[1].Items.Add("1 - Open");
			BllStatus[1].Items.Add("2 - Not Billable");
			BllStatus[1].Items.Add("3 - Billed");

			// Item texts start with a code number followed by " - ", the same format
			// Text1_TextChanged builds for the status box.
			Combo1.Items.Add("0 - None");
			Combo1.Items.Add("1 - Hours");
			Combo1.Items.Add("2 - Days");
			Combo1.Items.Add("3 - Weeks");
			Combo1.Items.Add("4 - Months");
			Combo1.Items.Add("5 - Miles");
			Combo1.Items.Add("6 - Mobilization");
			Combo1.Items.Add("7 - Not Billable");

			Combo2.Items.Add("0 - None");
			Combo2.Items.Add("1 - Operated");
			Combo2.Items.Add("2 - Standby");
			Combo2.Items.Add("3 - Idle");

			Combo3.Items.Add("0 - None");
			Combo3.Items.Add("1 - Hours");
			Combo3.Items.Add("2 - Days");
			Combo3.Items.Add("3 - Weeks");
			Combo3.Items.Add("4 - Months");
			Combo3.Items.Add("5 - Miles");

			//Additional setup

			ThsFle = "jobcst";

			// The plain caption is kept so Frm6_3_Resize can rebuild a width-dependent title from
			// it each time.
			formBasicCaption = this.Text;

			// ThsFle is set above before this runs. Frm_Frm_Lod, the record count, find, paste and
			// save all receive ThsFle as the table name.
			ConfigureToolBar();

			//Form Initialization
			FormManager.Frm_Frm_Lod(ref Changes, ThsFle, this);
			ImportantNotes.SetFonts();

			//Parse Global Constants
			FrmSave = GlobalConstants.PmSave;
			// The save right is later checked by Sec_Msg, the void right by Mnu_Void_Click, and
			// the period is restored to PmPrd by Mnu_Period_Click.
			FrmVoid = GlobalConstants.PmVoid;
			FrmPrd = GlobalConstants.PmPrd;

			//Set up Screen
			Text1[21].Text = "1 - Open";
			// These defaults are the same status and source texts that Mnu_New_Click and
			// Mnu_Paste_Click restore.
			Text1[14].Text = "31 - Job Cost";

			// Supervisors keep the View menu, with both history items disabled at first. Other
			// users lose the whole View menu.
			if (Security.IsUserSupervisor(GlobalConstants.CurUsr))
			{
				Mnu_ViewRecordHistory.Enabled = false;
				Mnu_ViewFieldHistory.Enabled = false;
			}
			else
			{
				MainMenu1.Items.RemoveByKey("Mnu_View");
			}

			// This is the same set of commands Mnu_New_Click disables for a blank form.
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			Btn_View[0].Enabled = false;
			Mnu_Void.Enabled = false;
			Mnu_Source.Enabled = false;
			Check1[2].Enabled = false;
			Text1[18].BackColor = this.BackColor;

			// Without equipment the first tab is relabelled to cover only employees and vendors.
			if (!GateKeeper.Is_Equipment_Available()) tabControl1.TabPages[0].Text = "Employee / Vendor";

			// Text1[5] and Text1[29] are two of the period info fields that Mnu_Period_Click
			// refreshes; they are shown only under this QA setting.
			if (GlobalConstants.gblnQAShowHiddenPostingFields)
			{
				Text1[5].Visible = true;
				Text1[29].Visible = true;
			}

			// Handlers are attached per top-level menu item; Frm6_3_Closed detaches them the same
			// way.
			foreach (ToolStripMenuItem tsmi in MainMenu1.Items)
			{
				AddMenuItemHandlers(tsmi);
			}


			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				SetPeriodFromDate(connection);
			}
			// Changes is cleared after all setup, so a freshly loaded form gives Frm_Ext_Msg
			// nothing to prompt about.
			Changes = 0;

			WindowState = FormManager.GetDefaultWindowState(this);
		}

		private void Frm6_3_Load(Object eventSender, EventArgs eventArgs)
		{
			MyOnLoad();
		}

		/// <summary>
		/// Only closes by the user, Windows shutdown or Task Manager go through the unsaved-changes
		/// prompt; other close reasons skip it. A result of 2 cancels the close. A result of 6
		/// saves and cancels the close if the save left Changes nonzero.
		/// </summary>
		private void Frm6_3_FormClosing(Object eventSender, FormClosingEventArgs eventArgs)
		{
			var UnloadMode = eventArgs.CloseReason;
			if (UnloadMode == CloseReason.WindowsShutDown || UnloadMode == CloseReason.UserClosing || UnloadMode == CloseReason.TaskManagerClosing)
			{
				var result = FormManager.Frm_Ext_Msg(Changes);
				if (result == 2)
				{
					eventArgs.Cancel = true;
				}
				else if (result == 6)
				{
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (Changes != 0)
					{
						eventArgs.Cancel = true;
					}
				}
			}
		}

		private void Frm6_3_Resize(Object eventSender, EventArgs eventArgs)
		{
			// Resize events raised while the designer code runs are ignored, because
			// formBasicCaption is not captured until MyOnLoad.
			if (isInitializingComponent)
				return;
			this.Text = FormManager.GetDynamicWindowTitle(formBasicCaption, this.Width, Font, this.ControlBox, this.MinimizeBox, this.MaximizeBox);
		}

		private void Frm6_3_Closed(Object eventSender, EventArgs eventArgs)
		{
			// Detaching the handlers attached in MyOnLoad comes before Frm_Unl_Glb; the window
			// query globals are then cleared.
			foreach (ToolStripMenuItem tsmi in MainMenu1.Items)
			{
				RemoveMenuItemHandlers(tsmi);
			}
			FormManager.Frm_Unl_Glb(this);
			GlobalConstants.WndSql = "";
			GlobalConstants.WndSrc = 0;
		}

		public void mnu_Context_Click(Object eventSender, EventArgs eventArgs)
		{
			// The help manager is disposed as soon as the topic for HelpContextID has been shown.
			using (var helpMan = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
			{
				helpMan.ShowHelp(HelpContextID);
			}
		}

		public void Mnu_Copy_Click(Object eventSender, EventArgs eventArgs)
		{
			// The copied text is kept in CpyTxt for Mnu_Paste_Click to pass back to Frm_Pst_Txt.
			CpyTxt = FormManager.Frm_Cpy_Txt(this);
		}

		public void Mnu_Count_Click(Object eventSender, EventArgs eventArgs)
		{
			int TtlRcd;

			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Counts the rows of the ThsFle table, not just records matching anything on the
				// form.
				TtlRcd = DBFunctions.Dbs_Rcd_Cnt(connection, ThsFle);

				MBMessageBox.mbMsgBox(TtlRcd + " records found.");
			}
		}

		public void Mnu_Period_Click(Object eventSender, EventArgs eventArgs)
		{
			string EndPrd = string.Empty;

			// This form's period is written back to the global before Frm_Act_Prd so the period
			// dialog starts from it.
			GlobalConstants.PmPrd = FrmPrd;

			FormManager.Frm_Act_Prd(this, true);

			// The period info fields are refreshed only when no record number is shown, that is,
			// for a record not yet saved.
			if (Text1[0].Text == "")
			{
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					FormManager.UpdatePeriodInfoFields(connection, mbToolBar1, Text1[5], Text1[29], Text1[27]);
				}
			}
		}

		public void Mnu_Source_Click(Object eventSender, EventArgs eventArgs)
		{
			Btn_View_Click(Btn_View[0], eventArgs);
		}

		public void Mnu_Void_Click(Object eventSender, EventArgs eventArgs)
		{
			// An expired subscription shows standard message 35 and stops before the rights check.
			if (GlobalConstants.IsExpiredSubscription)
			{
				int MesCde = 0;
				MessageStrings.Std_Msg(35, ref MesCde, "");
				return;
			}

			// Supervisors may always void; other users need a nonzero void right copied into
			// FrmVoid at load.
			if (!Security.IsCurrentUserSupervisor && FrmVoid == 0)
			{
				MBMessageBox.mbMsgBox("You have not been granted rights to void records in this company!");
				return;
			}

			// The void is stored by setting the status text and then saving the record through the
			// normal save path.
			Text1[21].Text = "2 - Void";

			Mnu_Save_Click(Mnu_Save, eventArgs);
		}

		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
			// Result 2 keeps the form open. Result 6 saves first and keeps it open if Changes is
			// still nonzero after the save.
			var TmpStr = FormManager.Frm_Ext_Msg(Changes);
			if (TmpStr == 2)
			{
				return;
			}
			else if (TmpStr == 6)
			{
				Mnu_Save_Click(Mnu_Save, eventArgs);
				if (Changes != 0)
				{
					return;
				}
			}

			this.Close();
		}

		public void Mnu_Find_Click(Object eventSender, EventArgs eventArgs)
		{
			// These globals tell the query form to run as a find on this table with drill-down;
			// FndQry goes back to 0 once Frm_Shw_Frm returns.
			GlobalConstants.FndQry = -1;
			GlobalConstants.DlgTxt = ThsFle;
			GlobalConstants.QGrdDrill = 1;
			FormManager.Frm_Shw_Frm(MasterBuilder.Forms.Common.Queries.DefInstance, 1);
			GlobalConstants.FndQry = 0;
		}

		public void Mnu_New_Click(Object eventSender, EventArgs eventArgs)
		{
			int TmpStr;

			TmpStr = FormManager.Frm_Ext_Msg(Changes);
			switch(TmpStr)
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

			// The prompt above uses the same 2/6 handling as Mnu_Exit_Click. The clear then puts
			// back the default status and source and resets vendor, notes, history and command
			// state.
			FormManager.Frm_Clr_Frm(this, ref Changes);
			Text1[21].Text = "1 - Open";
			Text1[14].Text = "31 - Job Cost";

			VndCstCde = "";

			ImportantNotes.Visible = false;
			
			Mnu_Void.Enabled = false;
			Mnu_Paste.Enabled = true;
			Mnu_Source.Enabled = false;
			Mnu_Period.Enabled = true;
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
			mbToolBar1.SetCommandButtonEnablement("btnPeriod", true);
			Btn_View[0].Enabled = false;
			Check1[2].Enabled = false;
			Text1[18].BackColor = Text1[18].HasSecurity ? GlobalConstants.BackColorForControlsWithSecurity : this.BackColor;

			// A fresh history list and cleared history flags make sure no field history from the
			// previous record survives on a blank form.
			headerHistories = new List<FieldChange>();
			Mnu_ViewFieldHistory.Checked = false;
			Mnu_ViewRecordHistory.Enabled = false;
			Mnu_ViewFieldHistory.Enabled = false;
			IsShowingFieldHistory = false;

			SrvRec = 0M;
			Combo4.Enabled = true;

			// When Frm6_12 is open, its Text1[1] goes into Text1[7]. Text1[7] is the job value the
			// save checks with Dbs_Job_Sts.
			if (FormManager.Frm_Is_Opn("Frm6_12"))
			{
				Text1[7].Text = Frm6_12.DefInstance.Text1[1].Text;
			}

			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Text1[2] is the transaction date. If it still has text after the clear, the
				// period follows it; otherwise the company default period is used.
				if (Text1[2].Text.Length > 0)
				{
					SetPeriodFromDate(connection);
				}
				else
				{
					SetPeriodToCompanyDefault(connection);
				}
			}
			// Cleared last so the field resets above do not leave the blank form marked dirty.
			Changes = 0;
		}

		public void Mnu_Notes_Click(Object eventSender, EventArgs eventArgs)
		{
			// The text before editing is kept so DisplayImportantNote can compare it with the
			// edited notes.
			string beforeNotes = Text1[99].Text;

			FormManager.Frm_Edt_Nte(Text1[99], ref Changes);

			if (!GlobalConstants.HideImportantNotesPopUpOnSave)
			{
				DisplayImportantNote(beforeNotes); // If the notes changed, display the note again
			}
			else
			{
				ImportantNotes.Visible = false;
			}
		}

		public void Mnu_Paste_Click(Object eventSender, EventArgs eventArgs)
		{
			// After the paste, the period is worked out again from the pasted date. The status and
			// source go back to the new-record defaults, and Text1[19] and Text1[10] are emptied
			// rather than copied.
			FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);

			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				SetPeriodFromDate(connection);
			}

			Text1[21].Text = "1 - Open";
			Text1[14].Text = "31 - Job Cost";
			Text1[19].Text = "";
			Text1[10].Text = "";
		}

		public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
		{
			int TmpStr;

			TmpStr = FormManager.Frm_Ext_Msg(Changes);
			switch(TmpStr)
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

			// Saving clears the form, so the record just saved is shown again before printing.
			if (TmpStr == 6)
			{
				using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
				}
			}

			// PrtRecNum is written as table.column,value; record 125 gives "jobcst.recnum,125".
			// The menu indexes 6, 3, 0 select the report.
			GlobalConstants.PrtRecNum = "jobcst.recnum," + Text1[0].Text;
			GlobalConstants.RptMn1 = 6;
			GlobalConstants.RptMn2 = 3;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(MasterBuilder.Forms.Common.ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}

		public void Mnu_Recall_Click(Object eventSender, EventArgs eventArgs)
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Same 2/6 prompt handling as Mnu_New_Click. The record is then taken from LstRcd,
				// which the save updates by ref, and focus moves on with Frm_Nxt_Tab.
				int TmpStr;
				TmpStr = FormManager.Frm_Ext_Msg(Changes);
				switch(TmpStr)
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
				Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
				FormManager.Frm_Nxt_Tab(this);
			}
		}

		public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
		{
			using (var connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal Rcd;
				Rcd = 0M;
				string BefImg = string.Empty;
				int RetMes = 0;
				decimal CalAct;
				CalAct = 0M;

				// Sec_Msg returns true when the current user lacks the save right held in FrmSave,
				// and the save stops.
				if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
				{
					return;
				}

				// CalAct is the numeric record number, 0 for a new record. A result of 0 from
				// Frm_Vfy_Txt means validation failed.
				CalAct = MBString.Str_Num_Val(Text1[0].Text);
				GlobalConstants.JobAct = MBString.Str_Num_Val(Text1[7].Text).ToString();
				if (FormManager.Frm_Vfy_Txt(this, CalAct) == 0)
				{
					return;
				}

				bool newTrans = false;
				// These checks run only for new records: the posting period confirmation (-1
				// aborts, focusing Text1[2]), then job status, then equipment status; a true
				// result from either status check aborts.
				if (Text1[0].Text == "")
				{
					newTrans = true;
					System.Windows.Forms.Control ctrlForFocus = Text1[2];
					if (MessageStrings.Pst_Msg(mbToolBar1.GetPeriodNumberFromButton(), mbToolBar1.GetPostingYearNumberFromButton(), ref ctrlForFocus) == -1)
					{
						return;
					}
					if (DBFunctions.Dbs_Job_Sts(connection, MBString.Str_Num_Val(Text1[7].Text), RetMes))
					{
						return;
					}

					// Verify Equipment allows
					if (DBFunctions.Dbs_Eqp_Sts(connection, 1, MBString.Str_Num_Val(Text1[11].Text), RetMes))
					{
						return;
					}
				}

				// The save uses a second connection with its own transaction; the first connection
				// serves only the checks above.
				using (var connection2 = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						using (var trans = connection2.BeginTransaction())
						{
							string originalPostingDate;
							Rcd = DBFunctions.Dbs_Sav_Frm(trans, ref LstRcd, ThsFle, this, BefImg, out originalPostingDate);
							// A result of 0 means Dbs_Sav_Frm saved nothing; the method returns
							// before Commit.
							if (Rcd == 0M)
							{
								return;
							}

							// The post-date alert is checked only for new records, and is sent on
							// the same transaction so it commits together with the record.
							if (newTrans)
							{
								int period, postingYear;
								mbToolBar1.GetPeriodAndYearFromButton(out period, out postingYear);
								bool postDateMismatch = DateFunctions.AlertPostDateMismatch(trans, period, postingYear, Text1[2].Text);
								if (postDateMismatch)
								{
									// Send an alert for the excess post date
									ProgramAlertManager.ProgramAlert alert = ProgramAlertManager.InitializeAlert();
									alert.RecordNumber = Rcd;
									alert.DrillTable = "jobcst";
									alert.TransactionSource = 31;
									alert.TransactionEnteredBy = GlobalConstants.CurUsr;
									alert.PostDateMismatch = postDateMismatch;
									alert.PostingYear = postingYear;
									alert.Period = period;
									alert.TransactionDate = Text1[2].Text;

									ProgramAlertManager.SendProgamAlerts(trans, alert);
								}
							}

							trans.Commit();

							// The message about a new record is shown only after the commit, using
							// the saved record number.
							if (GlobalConstants.AssNew == -1)
							{
								DBFunctions.Dbs_Sav_Frm_AssNewMsg(Rcd);
							}
						}
					}
					catch (RENBEREN.SQL.Exceptions.SQLException ex)
					{
						// On an SQL error Changes stays as it was. Close, exit, new, print and
						// recall therefore see it nonzero and stop instead of going on.
						Log.Exception(ex, "");
						MessageStrings.ShowSQLErrorMessage(ex.Message);
						return;
					}
				}

				// Only a successful save reaches this point; the form is then cleared, which is
				// why Mnu_Print_Click shows the record again afterwards.
				Changes = 0;
				Mnu_New_Click(Mnu_New, eventArgs);
			}
		}

		public void Mnu_Undo_Click(Object eventSender, EventArgs eventArgs)
		{
			// Sends Ctrl+Z to the focused control rather than undoing anything at form level.
			System.Windows.Forms.SendKeys.Send("^Z");
		}

		private void Text1_TextChanged(Object eventSender, EventArgs eventArgs)
		{
			int TmpInt = 0;
			// Only the status box (Text1[21]) is normalized here. A leading 1 or 2 is expanded to
			// the full label, so "2" becomes "2 - Void"; other numbers are left as typed.
			int Index = System.Array.IndexOf(Text1, eventSender);
			if (Index == 21)
			{
				TmpInt = (int)MBString.Str_Num_Val(Text1[21].Text);
				switch(TmpInt)
				{
					case 1: 
						Text1[21].Text = "1 - Open"; 
						break;
					case 2: 
						Text1[21].Text = "2 - Void"; 
						break;
				}
			}
		}
	}
}
