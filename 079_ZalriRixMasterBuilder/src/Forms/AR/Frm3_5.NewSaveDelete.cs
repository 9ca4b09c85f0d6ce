/*
 * Handles the job screen's new, save, delete, copy, paste and contact lookup actions, plus the job
 * menu tools for statuses, retention, paygroups, taxable cost types, user access and the client
 * balance choice. Save writes the header through Dbs_Sav_Frm, then the jobcnt lines of Grid1 keyed
 * by the returned idref and job number, then attachments and custom fields, all in one
 * transaction. New, delete, the contact lookup and the remove-jobs action all end in
 * Mnu_New_Click, which resets the shared state: Changes, _udfMan.Changes, the history lists, the
 * held job number and the menu enablement. Copy fills CpyTxt and _copyUDMan, and Paste reads them,
 * so Copy must run before Paste has anything to apply.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	/// <summary>
	/// 3-5 Jobs: new, save, delete, copy and paste, the contact lookup, the job user list and the
	/// options and update menu actions. New, save, delete, copy, paste, the contact lookup and the
	/// phone search reset follow the same-named members of 3-6 Clients; the job's contacts are
	/// the jobcnt lines of Grid1.
	/// </summary>
	internal partial class Frm3_5
	{
		/// <summary>
		/// ResetPhoneSearch puts this prompt in Text1[62] in grey italics, and save compares
		/// against it so the prompt is never written as a phone number.
		/// </summary>
		private const string PhoneSearchText = "Phone# search";
		/// <summary>
		/// Text1[66] shows this when the job has no reviewer, and GetMobileUserDisplayText treats
		/// the caption itself as blank.
		/// </summary>
		private const string MobileReviewerText = "Mobile Time Reviewer";

		public void Mnu_New_Click(Object eventSender, EventArgs eventArgs)
		{
			// Frm_Ext_Msg is given the change state. A result of 2 leaves the screen as it is, and
			// 6 saves first and stops if changes remain. Any other result falls through, and the
			// edits are discarded by the clearing below.
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
					return;
				case 6:
					// When SavBtn is 0, a successful save clears the screen itself by calling back
					// into this method, so the clearing below then runs a second time on an
					// already empty screen.
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
			}

			// A job number held for a new job is let go when the screen is cleared.
			if (lastReservation.Length > 0)
			{
				jobRecordReservation.Release(lastReservation);
				// Emptying the field keeps the same number from being released again by a later
				// New or Save.
				lastReservation = string.Empty;
			}

			// Grid1 does not redraw while the form and grid are cleared, and it redraws once at
			// the end.
			Grid1.Redraw = false;
			FormManager.Frm_Clr_Frm(this, ref Changes);
			GridManager.Grd_Clr_New(Btn_Gtx[1], Grid1);
			Grid1.Redraw = true;
			_dropMan.ClearAll();
			ImportantNotes.Visible = false;

			// New history lists drop the previous job's field changes, and the history menus stay
			// disabled until a stored job is displayed.
			headerHistories = new List<FieldChange>();
			gridHistories = new List<FieldChange>();
			Mnu_ViewFieldHistory.Checked = false;
			Mnu_ViewRecordHistory.Enabled = false;
			Mnu_ViewFieldHistory.Enabled = false;
			IsShowingFieldHistory = false;
			sortedEditableGridWithLineNum = false;
			Mnu_ViewStatementEmailHistory.Enabled = false;

			// Custom fields are emptied and reset to their defaults before the bolted entry
			// screen, if used, is opened on them.
			_udfMan.ClearData();
			RefreshCustomFields();
			FormManager.SetUDFDefaults(_udfMan);
			if (_udfMan.IsBoltedEntryScreen)
			{
				ShowCustomFieldsScreen(true, true);
			}

			// The views and actions that need a stored job stay off until one is shown.
			for (int index = 1; index < Btn_View.Length; index++)
			{
				if (Btn_View[index] != null)
				{
					Btn_View[index].Enabled = false;
				}
			}
			Mnu_RecalcReten.Enabled = false;
			Mnu_ReleaseReten.Enabled = false;
			Mnu_Waivers.Enabled = false;
			Mnu_Budget.Enabled = false;
			Mnu_Proposal.Enabled = false;
			Mnu_Changes.Enabled = false;
			Mnu_Invoices.Enabled = false;
			Mnu_Recap.Enabled = false;
			Mnu_Payments.Enabled = false;
			Mnu_PurchaseOrders.Enabled = false;
			Mnu_Subcontracts.Enabled = false;
			Mnu_APInvoices.Enabled = false;
			Mnu_ServiceInvoices.Enabled = false;
			Mnu_Delete.Enabled = false;
			mbToolBar1.SetCommandButtonEnablement("btnCut", false);
			// Paste is offered on a new job, so a copied job can be pasted straight away.
			Mnu_Paste.Enabled = true;
			mbToolBar1.SetCommandButtonEnablement("btnPaste", true);
			Mnu_Template.Enabled = true;
			Mnu_Inactive.Enabled = false;
			Mnu_Inactive.Checked = false;
			OrgWIP = 0;
			ResetPhoneSearch();
			// This runs after the form is cleared, so an emptied reviewer box gets its caption
			// back.
			Text1[66].Text = GetMobileUserDisplayText();

			// Changes is zeroed only after every reset, because Frm_Clr_Frm takes it by ref and
			// the steps above may have marked it.
			Changes = 0;
			_udfMan.Changes = false;
		}

		public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
		{
			// A true result from Sec_Msg ends the save before any check is made.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) return;

			// The number typed in Text1[0] is used for validation and custom field loading. The
			// number actually saved is the one Dbs_Sav_Frm returns.
			decimal jobNumber = MBString.Str_Num_Val(Text1[0].Text);
			if (FormManager.Frm_Vfy_Txt(this, jobNumber) == 0)
			{
				return;
			}
			// Any non-zero result from the grid check stops the save, and nothing is written.
			if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
			{
				return;
			}

			string missingRequiredField = string.Empty;
			// When no custom fields are loaded yet, the job's fields are loaded first so the
			// validity and required-field checks below see real values.
			if (_udfMan.UDFData.Count == 0)
			{
				_udfMan.Populate(ThsFle, jobNumber);
			}
			if (_udfMan.UDFData.Count > 0)
			{
				// An open custom field window is validated through its own controls. Otherwise the
				// data alone is checked, and the shared window opens marked invalid.
				if (customFields != null && customFields.Visible)
				{
					customFields.Focus();
					if (FormManager.Frm_Vfy_Txt(customFields, jobNumber) == 0)
					{
						return;
					}
					this.Focus();
				}
				else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
				{
					UserDefinedFields.DefInstance.HasInvalidEntry = true;
					ShowCustomFieldsScreen(false, true);
					return;
				}
			}
			// For a missing required field, the open bolted window moves focus to the field named.
			// Otherwise the shared UserDefinedFields window is told which field and is shown, and
			// the save stops in both cases.
			if (!FormManager.HasUDFRequiredFields(_udfMan, jobNumber, out missingRequiredField))
			{
				if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
				{
					customFields.MissingTableDotField = missingRequiredField;
					customFields.Focus();
					customFields.SetFocusToMissingRequiredField();
					return;
				}
				UserDefinedFields.DefInstance.MissingTableDotField = missingRequiredField;
				ShowCustomFieldsScreen(false, true);
				return;
			}

			// The phone search box and the reviewer caption are prompts, not data.
			if (Text1[62].Text == PhoneSearchText)
			{
				Text1[62].Text = string.Empty;
			}
			if (Text1[66].Text == MobileReviewerText)
			{
				Text1[66].Text = string.Empty;
			}

			bool wasSuccessful = false;
			// The header, contact lines, attachments and custom fields share one transaction, so
			// the single Commit below makes them visible together.
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						string idref = string.Empty;
						jobNumber = DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, string.Empty, out idref);
						// A zero means the header was not stored. The method leaves at once,
						// before Commit and before the prompts are put back.
						if (jobNumber == 0)
						{
							return;
						}

						// Every jobcnt row is saved with the header's _idref and recnum so the
						// lines belong to the stored job. For example, a saved job 1024 gives
						// recnum "1024".
						Dictionary<string, string> lineKeys = new Dictionary<string, string>();
						lineKeys.Add("_idref", idref);
						lineKeys.Add("recnum", jobNumber.ToString());
						DBFunctions.SaveGrid(transaction, "jobcnt", Grid1, lineKeys);

						// The same number is passed as both arguments, so attachments held for the
						// screen are tied to the stored job before they are saved.
						_dropMan.UpdateAttachments(jobNumber, jobNumber);
						_dropMan.Save(transaction);
						_udfMan.UpdateParentRecord(jobNumber);
						_udfMan.Save(transaction, idref);

						transaction.Commit();
						wasSuccessful = true;
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}

			// The prompts come back whether or not the save worked, since they were blanked before
			// it.
			ResetPhoneSearch();
			Text1[66].Text = GetMobileUserDisplayText();
			// After a failed save the entered job stays on screen with its changes still counted.
			if (!wasSuccessful)
			{
				return;
			}

			// The stored job no longer needs its number held.
			if (lastReservation.Length > 0)
			{
				jobRecordReservation.Release(lastReservation);
				lastReservation = string.Empty;
			}
			if (GlobalConstants.AssNew == -1)
			{
				DBFunctions.Dbs_Sav_Frm_AssNewMsg(jobNumber);
			}
			Changes = 0;
			_udfMan.Changes = false;
			// SavSuc is -1 after a successful save. Frm_Rec_Vld, used by the menu actions below,
			// takes SavBtn and SavSuc by ref.
			SavSuc = -1;
			// A save asked for by another action (SavBtn set) leaves the job on screen.
			if (SavBtn != 0) return;
			Mnu_New_Click(Mnu_New, eventArgs);
			// When OnlFrm is non-zero, the saved number is handed back in GlobalConstants.DlgTxt
			// and the form closes after the screen is cleared.
			if (OnlFrm != 0)
			{
				GlobalConstants.DlgTxt = jobNumber.ToString();
				Mnu_Exit_Click(Mnu_Exit, eventArgs);
			}
		}

		public void Mnu_Delete_Click(Object eventSender, EventArgs eventArgs)
		{
			if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights)) return;

			// The job number is normalised through Str_Num_Val, so both the delete key and the
			// message use its numeric text.
			string jobNumber = MBString.Str_Num_Val(Text1[0].Text).ToString();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// CpyTxt takes the screen before deletion, so Paste can still re-enter the deleted
				// job's fields.
				CpyTxt = FormManager.Frm_Cpy_Txt(this);

				// A job with balances has ledger activity and stays.
				if (MBString.Str_Num_Val(Text1[25].Text) != 0 || MBString.Str_Num_Val(Text1[29].Text) != 0)
				{
					MBMessageBox.mbMsgBox("Unable to delete. Job#" + jobNumber + " has ledger activity.");
					return;
				}
				// The reference check and the confirmation both run before a transaction is
				// opened, so refusing either writes nothing.
				if (DBFunctions.HasDeleteReferences(connection, jobNumber, "recnum", ThsFle)) return;
				if (!DBFunctions.Dbs_Cnf_Del()) return;

				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						Dictionary<string, string> key = new Dictionary<string, string>();
						key.Add("recnum", jobNumber);
						// If the record cannot be deleted, the transaction is rolled back, the
						// attachments are kept, and the job stays on screen.
						if (!DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, key, 0))
						{
							transaction.Rollback();
							return;
						}
						// Attachments are deleted in the same transaction as the job record, so
						// both go or neither does.
						_dropMan.DeleteAttachments(transaction);
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
			}
			// Changes are cleared first so that Mnu_New_Click does not ask to save a job that no
			// longer exists.
			Changes = 0;
			_udfMan.Changes = false;
			Mnu_New_Click(Mnu_New, eventArgs);
		}

		public void Mnu_Copy_Click(Object eventSender, EventArgs eventArgs)
		{
			CpyTxt = FormManager.Frm_Cpy_Txt(this);
			_copyUDMan = new UDFManager();
			foreach (UDFObject udf in _udfMan.UDFData)
			{
				// Each custom field is copied into a new UDFObject, so later edits to _udfMan do
				// not change what Paste will apply.
				_copyUDMan.UDFData.Add(new UDFObject(udf.TableDotField, udf.DisplayOrder, udf.Value, udf.IsCheckbox));
			}
		}

		public void Mnu_Paste_Click(Object eventSender, EventArgs eventArgs)
		{
			// Frm_Pst_Txt writes the copied text into the form and updates Changes by ref.
			FormManager.Frm_Pst_Txt(ThsFle, ref Changes, this, CpyTxt);
			// A pasted job starts with no balances of its own.
			Text1[25].Text = string.Empty;
			Text1[29].Text = string.Empty;
			// Attachments are reassigned to whatever number Text1[0] now holds after the paste.
			_dropMan.UpdateParentOwner(MBString.Str_Num_Val(Text1[0].Text), MBString.Str_Num_Val(Text1[0].Text), Text1[0].Text);
			foreach (UDFObject udfColumn in _copyUDMan.UDFData)
			{
				// Copied values are matched by TableDotField. A copied field with no match in the
				// current set is ignored, and unmatched current fields keep their values.
				UDFObject udfObject = _udfMan.UDFData.Find(i => i.TableDotField == udfColumn.TableDotField);
				if (udfObject != null)
					udfObject.Value = udfColumn.Value;
			}
			_udfMan.UpdateParentRecord(MBString.Str_Num_Val(Text1[0].Text));
			if (_udfMan.IsBoltedEntryScreen && _udfMan.UDFData.Count > 0)
			{
				ShowCustomFieldsScreen(true, true);
			}
			ResetPhoneSearch();
			// Changes is -1 so the pasted job counts as unsaved and is offered for saving before
			// the screen is left.
			Changes = -1;
		}

		/// <summary>Looks up a job by one of its contacts and shows that job.</summary>
		private void btnContact_Click(Object sender, EventArgs eventArgs)
		{
			// WndTbl tells Lookup which table to search. The picked job comes back in
			// GlobalConstants.DlgTxt, and empty text means nothing was picked.
			GlobalConstants.WndTbl = "jobcnt";
			using (Lookup frm = new Lookup())
			{
				frm.ShowDialog(this);
			}
			if (GlobalConstants.DlgTxt.Length == 0)
			{
				return;
			}
			// Unlike New, a result of 7 clears the screen here explicitly before the picked job is
			// shown.
			switch (FormManager.Frm_Ext_Msg(IsRecordChanged()))
			{
				case 2:
					return;
				case 6:
					Mnu_Save_Click(Mnu_Save, eventArgs);
					if (IsRecordChanged() != 0)
					{
						return;
					}
					break;
				case 7:
					Changes = 0;
					_udfMan.Changes = false;
					Mnu_New_Click(Mnu_New, eventArgs);
					break;
			}
			Text1[0].Text = GlobalConstants.DlgTxt;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Dsp_Rcd loads the picked job by its numeric value on a connection that lives
				// only for the call.
				Dsp_Rcd(connection, MBString.Str_Num_Val(GlobalConstants.DlgTxt));
			}
			FormManager.Frm_Nxt_Tab(this);
		}

		private void ResetPhoneSearch()
		{
			Text1[62].Text = PhoneSearchText;
			// The font is rebuilt from the box's current name and size, so only the style changes
			// to italic.
			Text1[62].Font = new Font(Text1[62].Font.Name, Text1[62].Font.Size, FontStyle.Italic);
			Text1[62].ForeColor = Color.FromKnownColor(KnownColor.GrayText);
		}

		/// <summary>
		/// The job's mobile time reviewer (actrec.rtervw) as shown in Text1[66]; with none, the
		/// box shows its caption.
		/// </summary>
		private string GetMobileUserDisplayText()
		{
			// For example, "  " or the caption gives the caption back, and " REVIEWER1 " gives
			// "REVIEWER1".
			string reviewer = Text1[66].Text.Trim();
			if (reviewer.Length == 0 || reviewer == MobileReviewerText)
			{
				return MobileReviewerText;
			}
			return reviewer;
		}

		/// <summary>
		/// Edits the users with security access to the job (actrec.usrlst, kept as |USER|USER|,
		/// the form the lookups search with like '%|USER|%').
		/// </summary>
		private void ShortCutJobUserList(Connection connection)
		{
			// The current list is upper-cased so the checks below match names regardless of case.
			string current = Text1[63].Text.ToUpper();
			using (ListViewForm selector = new ListViewForm())
			{
				selector.ShowSelectAllClearAllButtons = true;
				selector.Text = "Users with Access to Job";
				selector.List1.CheckBoxes = true;
				selector.List1.FullRowSelect = true;
				selector.List1.Columns.Add("User", 200, HorizontalAlignment.Left);

				RowData users = connection.ReadData("Select usrnme from usrlst order by usrnme");
				foreach (string row in users.GetFieldData())
				{
					// Element 1 of each converted row is taken as the user name, and blank names
					// are skipped.
					string user = MBString.ConvertToStringArray(row)[1].Trim();
					if (user.Length == 0) continue;
					ListViewItem item = new ListViewItem(user);
					// The bars keep partial names from matching. With "|ADMIN|CLERK|", user
					// "clerk" is checked, but "CLERK2" is not.
					item.Checked = current.Contains("|" + user.ToUpper() + "|");
					selector.List1.Items.Add(item);
				}

				if (selector.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				// Checked ADMIN and CLERK give "|ADMIN|CLERK|". With none checked the list stays
				// empty, and no lone bar is added.
				string list = string.Empty;
				foreach (ListViewItem checkedItem in selector.List1.CheckedItems)
				{
					list += "|" + checkedItem.Text.ToUpper();
				}
				if (list.Length > 0)
				{
					list += "|";
				}
				// The new list is compared with the unaltered box text, so only a real difference
				// marks the job changed.
				if (list != Text1[63].Text)
				{
					Text1[63].Text = list;
					Changes = -1;
				}
			}
		}

		private void SSTab1_SelectedIndexChanged(Object eventSender, EventArgs eventArgs)
		{
			// Tab 1 holds the contacts grid; arriving there starts grid entry as focusing it would.
			if (SSTab1.SelectedIndex == 1)
			{
				Grid1_Enter(Grid1, eventArgs);
				FormManager.Frm_Set_Fcs(Grid1);
			}
		}

		/// <summary>Edits the job's paygroups (jobpgp) in the shared grid window.</summary>
		private void Mnu_Paygroups_Click(Object eventSender, EventArgs eventArgs)
		{
			// The menu item's Tag holds the action name for the restricted-action check, and an
			// item without a Tag is not checked.
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
			// Frm_Rec_Vld returns 0 when there is no usable job for the action, and the paygroups
			// window is not opened.
			if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, Text1[0].Text, "actrec", "paygroups", "job") == 0)
			{
				return;
			}
			string job = MBString.Str_Num_Val(Text1[0].Text).ToString();
			GlobalConstants.DlgTtl = "Paygroups for Job# " + job;
			GlobalConstants.DlgTxt = "Select jobpgp.reggrp,jobpgp.paygrp,jobpgp.pcerte From jobpgp Where jobpgp.recnum = " + job + " Order By jobpgp.reggrp,jobpgp.paygrp";
			// DlgParentFields is the field and value, separated by a tab, that the grid window
			// gives each jobpgp row. With DlgEdt at -1 the rows can be edited.
			GlobalConstants.DlgParentFields = "jobpgp.recnum\t" + job;
			GlobalConstants.DlgEdt = -1;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
			// DlgTxt is emptied after the window returns, so the query is not left behind for
			// later dialogs to read.
			GlobalConstants.DlgTxt = "";
		}

		/// <summary>
		/// Whether the client's balance is checked when jobs are entered; the choice is kept for
		/// the company in MscTbl, as 3-7 keeps its edit-scheduled choice.
		/// </summary>
		private void Mnu_ClientBalance_Click(Object eventSender, EventArgs eventArgs)
		{
			// The check mark is flipped before the write, and its True or False text is what is
			// stored.
			Mnu_ClientBalance.Checked = !Mnu_ClientBalance.Checked;
			// The key is padded to 150 characters and upper-cased to match the dtanme it is saved
			// under in MscTbl.
			string key = MBString.Str_Pad_Wrd("M3M5CheckClientBalance", 150, false).ToUpper();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						MiddleMan.IsUpdatedRecord(transaction, "MscTbl", "dtalin", Mnu_ClientBalance.Checked.ToString(), key, "dtanme");
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}

		/// <summary>
		/// Removes the refused and closed jobs that have no activity left (MaintenanceFunctions
		/// decides which), after a count and a confirmation. Needs supervisor rights and exclusive
		/// access, as the other remove actions do.
		/// </summary>
		private void Mnu_RemoveJobs_Click(Object eventSender, EventArgs eventArgs)
		{
			if (DatabaseConnection.singleton.ExclusiveAccess == false || Security.IsCurrentUserSupervisor == false)
			{
				MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights and exclusive access are required to perform this task.");
				return;
			}
			int removable = 0;
			int unableToRemove = 0;
			Cursor.Current = Cursors.WaitCursor;
			// The first RemoveJobs call, with true as its last argument, only fills the counts
			// used in the question below.
			Data.MaintenanceFunctions.RemoveJobs(new ProgressBar(), 0, ref removable, ref unableToRemove, true);
			Cursor.Current = Cursors.Default;
			if (removable == 0)
			{
				MBMessageBox.mbMsgBox("There were no refused or closed jobs that could be removed.");
				return;
			}
			if (MBMessageBox.mbMsgBox(removable.ToString() + " refused or closed jobs can be removed.\n\nReminder: You should have a backup of this company data before continuing.\n\nDo you want to continue?", 260) != MBMessageBox.mbYes)
			{
				return;
			}
			// The counters are passed by ref, so they are reset before the second call, which does
			// the removal and reports its own count.
			removable = 0;
			unableToRemove = 0;
			Cursor.Current = Cursors.WaitCursor;
			Data.MaintenanceFunctions.RemoveJobs(new ProgressBar(), 0, ref removable, ref unableToRemove, false);
			Cursor.Current = Cursors.Default;
			MBMessageBox.mbMsgBox(removable == 1 ? "One job removed." : removable.ToString() + " jobs removed.");
			// The shown job may have been removed, so the screen is cleared without a save prompt.
			Changes = 0;
			_udfMan.Changes = false;
			Mnu_New_Click(Mnu_New, eventArgs);
		}

		/// <summary>
		/// Recalculates the job's retention with the shared RecalculateRetention window, at the
		/// job's retention rate.
		/// </summary>
		private void Mnu_RecalcReten_Click(Object eventSender, EventArgs eventArgs)
		{
			if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, Text1[0].Text, "actrec", "retention", "job") == 0)
			{
				return;
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				RecalculateRetention.DefInstance.CallFrm = "3-5";
				RecalculateRetention.DefInstance.mstrContractNum = MBString.Str_Num_Val(Text1[0].Text).ToString();
				// The rate is read from the stored actrec.retain of the job, not from the screen,
				// so unsaved edits to it are not used.
				RecalculateRetention.DefInstance.mcurRetentionRate = MBString.Str_Num_Val(MiddleMan.GetField(connection, "actrec", "retain", MBString.Str_Num_Val(Text1[0].Text).ToString(), "recnum"));
			}
			FormManager.Frm_Shw_Frm(RecalculateRetention.DefInstance, 1);
		}
	
		private void Mnu_Complete_Click(Object eventSender, EventArgs eventArgs)
		{
			// Jobs whose status has a system status from 3 to 4 are offered for moving to 5.
			UpdateJobsToSystemStatus(5, "Complete", 3, 4);
		}

		private void Mnu_Closed_Click(Object eventSender, EventArgs eventArgs)
		{
			// Jobs with a system status from 3 to 5 are offered for moving to 6.
			UpdateJobsToSystemStatus(6, "Closed", 3, 5);
		}

		/// <summary>
		/// Lists the jobs whose status has a system status (jobsts.sysjob) from lowest to highest
		/// and gives the checked ones the first job status whose system status is the target
		/// (5 Complete, 6 Closed; the numbers of Forms.ProjectManagement.JobStatus).
		/// </summary>
		private void UpdateJobsToSystemStatus(int targetSystemStatus, string targetName, int lowest, int highest)
		{
			if (Security.IsCurrentUserSupervisor == false)
			{
				MBMessageBox.mbMsgBox("Unable to continue. Company administrator rights are required to perform this task.");
				return;
			}
			// The shown job is redisplayed at the end, so unsaved edits on it would be lost, and
			// the update is refused until they are saved.
			if (IsRecordChanged() != 0)
			{
				MBMessageBox.mbMsgBox("Reminder: Your changes need to be saved before updating job statuses.");
				return;
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				DataTable jobs;
				object targetStatus;
				using (Command command = connection.CreateCommand())
				{
					command.SetParameter("@target", targetSystemStatus);
					// Min(recnum) picks the lowest-numbered status with the target system status.
					// When none has it, the result is null or DBNull, which the check below
					// catches.
					targetStatus = command.ExecuteScalar("Select Min(recnum) From jobsts Where sysjob = @target");
					command.SetParameter("@lowest", lowest);
					command.SetParameter("@highest", highest);
					// Between is inclusive, so with lowest 3 and highest 4 the jobs at both ends
					// are listed.
					jobs = command.FillTable("Select actrec.recnum, actrec.jobnme, jobsts.stsnme From actrec Inner Join jobsts On jobsts.recnum = actrec.status" +
						" Where jobsts.sysjob Between @lowest And @highest Order By actrec.recnum");
				}
				if (targetStatus == null || targetStatus == DBNull.Value)
				{
					MBMessageBox.mbMsgBox("Unable to continue. No job status has the " + targetName + " system status.");
					return;
				}
				if (jobs.Rows.Count == 0)
				{
					MBMessageBox.mbMsgBox("There are no jobs to update to a " + targetName + " status.");
					return;
				}

				List<string> selected = new List<string>();
				using (ListViewForm selector = new ListViewForm())
				{
					selector.ShowSelectAllClearAllButtons = true;
					selector.Text = "Update Jobs to a " + targetName + " Status";
					selector.List1.CheckBoxes = true;
					selector.List1.FullRowSelect = true;
					selector.List1.Columns.Add("Job#", 80, HorizontalAlignment.Right);
					selector.List1.Columns.Add("Job Name", 220, HorizontalAlignment.Left);
					selector.List1.Columns.Add("Status", 120, HorizontalAlignment.Left);
					foreach (DataRow job in jobs.Rows)
					{
						ListViewItem item = new ListViewItem(Convert.ToString(job["recnum"]).Trim());
						item.SubItems.Add(Convert.ToString(job["jobnme"]).Trim());
						item.SubItems.Add(Convert.ToString(job["stsnme"]).Trim());
						selector.List1.Items.Add(item);
					}
					if (selector.ShowDialog(this) != DialogResult.OK) return;
					foreach (ListViewItem checkedItem in selector.List1.CheckedItems)
					{
						selected.Add(checkedItem.Text);
					}
				}
				if (selected.Count == 0) return;

				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						// All checked jobs get the status in one transaction, so one failure
						// leaves every job unchanged.
						foreach (string job in selected)
						{
							MiddleMan.IsUpdatedField(transaction, "actrec", "status", Convert.ToString(targetStatus), job, "recnum", false);
						}
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
				MBMessageBox.mbMsgBox(selected.Count == 1 ? "One job updated." : selected.Count.ToString() + " jobs updated.");
				// The shown job is reloaded so its displayed status reflects the update. With no
				// job shown, the number is 0 and nothing is reloaded.
				decimal shown = MBString.Str_Num_Val(Text1[0].Text);
				if (shown > 0)
				{
					Dsp_Rcd(connection, shown);
				}
			}
		}

		/// <summary>
		/// Releases the retention held on the job's open payable invoices (status below 4, paid):
		/// their retain is set to zero, so the whole balance becomes payable.
		/// </summary>
		private void Mnu_ReleaseReten_Click(Object eventSender, EventArgs eventArgs)
		{
			decimal job = MBString.Str_Num_Val(Text1[0].Text);
			// With no job number on screen there is nothing to release, and no message is shown.
			if (job == 0) return;
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave)) return;
			if (MBMessageBox.mbMsgBox("The retention held on the open payable invoices of job " + job.ToString() + " will be released.\n\nDo you want to continue?", 36) != MBMessageBox.mbYes)
			{
				return;
			}
			int released = 0;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					using (Command command = transaction.CreateCommand())
					{
						command.SetParameter("@jobnum", job);
						// Only invoices that still hold retention are changed, so the count
						// reports only invoices actually released.
						released = command.ExecuteNonQuery("Update acpinv Set retain = 0 Where jobnum = @jobnum And status < 4 And retain <> 0");
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
			}
			MBMessageBox.mbMsgBox(released == 1 ? "Retention released on one invoice." : "Retention released on " + released.ToString() + " invoices.");
		}
	
		/// <summary>
		/// The job's taxable cost types: for each cost type (csttyp names 1 to 9) Yes, No, or blank
		/// for the tax district's setting. They are the actrec fields that 6-11-1 reads when it
		/// defaults a line's taxable flag (csttym, csttyl, csttye, csttys, csttyo, usrcs6 to usrcs9).
		/// </summary>
		private void Mnu_TaxableCstTyp_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
			if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, Text1[0].Text, "actrec", "taxable cost types", "job") == 0)
			{
				return;
			}
			string[] fields = { "csttym", "csttyl", "csttye", "csttys", "csttyo", "usrcs6", "usrcs7", "usrcs8", "usrcs9" };
			string job = MBString.Str_Num_Val(Text1[0].Text).ToString();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Form editor = new Form())
			{
				// The field list is joined with commas, and the values come back tab-separated in
				// the same order. Str_Nxt_Stx then takes them off one at a time.
				string values = MiddleMan.GetField(connection, "actrec", string.Join(",", fields), job, "recnum");
				DataGridView grid = new DataGridView();
				grid.Dock = DockStyle.Top;
				grid.Height = 260;
				grid.AllowUserToAddRows = false;
				grid.RowHeadersVisible = false;
				grid.Columns.Add("name", "Cost Type");
				grid.Columns[0].ReadOnly = true;
				grid.Columns[0].Width = 200;
				DataGridViewComboBoxColumn taxable = new DataGridViewComboBoxColumn();
				taxable.HeaderText = "Taxable";
				taxable.Items.AddRange("Yes", "No", "(district)");
				grid.Columns.Add(taxable);
				// Cost type number n reads fields[n-1] and takes its name from the csttyp row
				// whose recnum is n.
				for (int type = 1; type <= fields.Length; type++)
				{
					string value = MBString.Str_Nxt_Stx(ref values, "\t").Trim().ToUpper();
					string name = MiddleMan.GetField(connection, "csttyp", "typnme", type.ToString(), "recnum").Trim();
					// Only the first letter counts. For example, "y" shows Yes, "NO" shows No, and
					// blank or anything else shows (district).
					grid.Rows.Add(type.ToString() + " - " + name, value.StartsWith("Y") ? "Yes" : (value.StartsWith("N") ? "No" : "(district)"));
				}
				Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(150, 270) };
				Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(231, 270) };
				editor.Controls.AddRange(new Control[] { grid, ok, cancel });
				editor.AcceptButton = ok;
				editor.CancelButton = cancel;
				editor.ClientSize = new Size(320, 305);
				editor.FormBorderStyle = FormBorderStyle.FixedDialog;
				editor.StartPosition = FormStartPosition.CenterParent;
				editor.Text = "Taxable Cost Types for Job# " + job;
				if (editor.ShowDialog(this) != DialogResult.OK)
				{
					return;
				}
				// EndEdit commits a combo box choice still being edited, so it is read below.
				grid.EndEdit();
				string newValues = string.Empty;
				foreach (DataGridViewRow row in grid.Rows)
				{
					string choice = Convert.ToString(row.Cells[1].Value);
					// For example, Yes, No and then seven district choices give
					// "Y\tN\t\t\t\t\t\t\t\t". Each value ends in a tab, matching the field list,
					// which also ends in one.
					newValues += (choice == "Yes" ? "Y" : (choice == "No" ? "N" : string.Empty)) + "\t";
				}
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						MiddleMan.IsUpdatedField(transaction, "actrec", string.Join("\t", fields) + "\t", newValues, job, "recnum", false);
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
				}
			}
		}
	
		/// <summary>
		/// Prints the lien waivers of the job: the 4-3-3 lien waiver reports that 4-3-2's Lien
		/// Waivers menu opens, here limited to the job shown.
		/// </summary>
		private void Mnu_Waivers_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
			if (Frm_Rec_Vld(ref SavBtn, ref SavSuc, Text1[0].Text, "actrec", "lien waivers", "job") == 0)
			{
				return;
			}
			// PrtRecNum names the key field and the job number, in the form "actrec.recnum,1024",
			// to limit the reports to this job.
			GlobalConstants.PrtRecNum = "actrec.recnum," + MBString.Str_Num_Val(Text1[0].Text).ToString();
			GlobalConstants.RptMn1 = 4;
			GlobalConstants.RptMn2 = 3;
			GlobalConstants.RptMn3 = 3;
			FormManager.Frm_Shw_Frm(ReportPrinting.DefInstance, Convert.ToInt32(Modal));
		}
	}
}
