/*
 * Handles the 6-9 Proposals menu commands on the form's proposal record, keyed by the job number
 * in Text1[0]. Save validates the fields, grid and custom fields. It then writes the header, line
 * grid, attachments and custom fields in one transaction. Print, Recall, Exit and Export Proposal
 * all offer to save pending changes first, and go on only if the save leaves nothing pending. The
 * recap commands sum the stored prplin lines into the shared grid dialog through GlobalConstants.
 * The export commands write text files in the layouts the import commands read back.
 */
namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Text;
	using System.Windows.Forms;
	using NorveTor.SQL;
	using NorveTor.SQL.Exceptions;
	using Sage.Diagnostics;
	using ZalriRix.DataAccess;
	using ZalriRix.DateUtilities;
	using ZalriRix.Messaging;
	using ZalriRix.PathUtilities;
	using ZalriRix.StringUtilities;
	using ZalriRix.MasterBuilder.Data;
	using ZalriRix.MasterBuilder.UIManagement;
	using ZalriRix.MasterBuilder.UserMessages;

	/// <summary>
	/// The 6-9 Proposals file, edit, recap, round and export actions. They follow the sibling
	/// 6-10 Unitary Proposals screen; the proposal header is propsl and its lines are prplin,
	/// saved for the phase chosen in BdgtCombo.
	/// </summary>
	partial class Frm6_9
	{
		// Grid columns 4 to 12 hold the proposal amounts by cost type and 13 their total.
		private const int FirstAmountColumn = 4;
		private const int LastAmountColumn = 12;
		private const int TotalColumn = 13;

		public void Mnu_Save_Click(Object eventSender, EventArgs eventArgs)
		{
			// Saving stops at once when Sec_Msg reports true for the current user and FrmSave.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, FrmSave))
			{
				return;
			}

			// Only a result of -1 from IsRecordChanged lets the save go on. Mnu_Round_Click sets
			// Changes to -1, for example.
			if (IsRecordChanged() != -1)
			{
				return;
			}

			// The job number is kept as the text of its parsed value, so a field that parses to 0
			// is refused below.
			string jobNumber = MBString.Str_Num_Val(Text1[0].Text).ToString();
			if (jobNumber == "0")
			{
				MBMessageBox.mbMsgBox("Unable to save the proposal. The Job number you entered is not valid.");
				return;
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// A locked proposal that is already stored cannot be saved again.
				if (MiddleMan.RecordExists(connection, ThsFle, jobNumber, "recnum") && Check1.CheckState == CheckState.Checked && LckEdt == 1)
				{
					int dummy = 0;
					MessageStrings.Std_Msg(32, ref dummy, string.Empty);
					return;
				}

				if (FormManager.Frm_Vfy_Txt(this, 0) == 0)
				{
					return;
				}
				if (DBFunctions.Dbs_Grd_Vld(Grid1, 0, false) != 0)
				{
					return;
				}

				string missingField = string.Empty;
				// Custom field data is loaded for this file and job when none is held yet, so the
				// checks below have values to test.
				if (_udfMan.UDFData.Count == 0)
				{
					_udfMan.Populate(ThsFle, MBString.Str_Num_Val(jobNumber));
				}
				if (_udfMan.UDFData.Count > 0)
				{
					// When the custom fields screen is open its own entries are verified in place.
					// Otherwise invalid entries open that screen flagged as invalid and the save
					// stops.
					if (customFields != null && customFields.Visible)
					{
						customFields.Focus();
						if (FormManager.Frm_Vfy_Txt(customFields, MBString.Str_Num_Val(jobNumber)) == 0)
						{
							return;
						}
						this.Focus();
					}
					else if (!FormManager.IsValidCustomFieldEntries(_udfMan))
					{
						Common.UserDefinedFields.DefInstance.HasInvalidEntry = true;
						ShowCustomFieldsScreen(false, true);
						return;
					}
				}
				// A missing required field is handed to whichever custom field screen will show
				// it, with focus sent to that field, and the save ends.
				if (!FormManager.HasUDFRequiredFields(_udfMan, MBString.Str_Num_Val(jobNumber), out missingField))
				{
					if (_udfMan.IsBoltedEntryScreen && customFields != null && customFields.Visible)
					{
						customFields.MissingTableDotField = missingField;
						customFields.Focus();
						customFields.SetFocusToMissingRequiredField();
						return;
					}
					Common.UserDefinedFields.DefInstance.MissingTableDotField = missingField;
					ShowCustomFieldsScreen(false, true);
					return;
				}

				// Modified date and user are stamped before the header is written.
				Text1[28].Text = MBDate.CurDte();
				Text1[30].Text = GlobalConstants.CurUsr;

				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						string recIdent = string.Empty;
						// Dbs_Sav_Frm writes the header first because its record ident is needed
						// as _idref for the lines and for the custom field save below.
						DBFunctions.Dbs_Sav_Frm(transaction, ref LstRcd, ThsFle, this, string.Empty, out recIdent);
						Dsp_Ttl(transaction);

						// colshw records the layout: 1 for cost codes (Option1[0]), 0 for bid items.
						MiddleMan.IsUpdatedField(transaction, ThsFle, "colshw", Option1[0].Checked ? "1" : "0", jobNumber, "recnum", false);

						// The lines are stamped with the phase shown, or with the phase being
						// changed to.
						string phase = MBString.Str_Num_Val(BdgtCombo.Text).ToString();
						if (ChangePhs != "")
						{
							phase = ChangePhs;
						}
						Dictionary<string, string> lineKeys = new Dictionary<string, string>();
						lineKeys.Add("_idref", recIdent);
						lineKeys.Add("recnum", jobNumber);
						lineKeys.Add("phsnum", phase);
						DBFunctions.SaveGrid(transaction, "prplin", Grid1, lineKeys);

						_dropMan.UpdateAttachments(MBString.Str_Num_Val(jobNumber), MBString.Str_Num_Val(jobNumber));
						_dropMan.Save(transaction);
						_udfMan.UpdateParentRecord(MBString.Str_Num_Val(jobNumber));
						_udfMan.Save(transaction, recIdent);
						// Nothing is committed unless every step above succeeds. An SQLException
						// leaves the change flags untouched, so callers that test IsRecordChanged
						// after a save stop there.
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex);
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
			}

			// Clearing the change flags and ChangePhs marks the record as saved. Phase selection,
			// export and delete are enabled again and import is disabled.
			Changes = 0;
			_udfMan.Changes = false;
			ChangePhs = "";
			LckEdt = (int)Check1.CheckState;
			Mnu_Import.Enabled = false;
			BdgtCombo.Enabled = true;
			Mnu_Export.Enabled = true;
			Mnu_Delete.Enabled = true;
		}

		private void Mnu_SavePrint_Click(Object sender, EventArgs e)
		{
			// With unsaved changes the save runs first, and printing uses the form's Modal value.
			// Without changes the normal Print command handles it.
			if (IsRecordChanged() != 0)
			{
				Mnu_Save.PerformClick();
				if (IsRecordChanged() != 0)
				{
					return;
				}
				PrintProposal(Convert.ToInt32(Modal));
			}
			else
			{
				Mnu_Print.PerformClick();
			}
		}

		public void Mnu_Print_Click(Object eventSender, EventArgs eventArgs)
		{
			// A result of 2 leaves without printing. A result of 6 saves first and prints only if
			// no change is still pending. Any other result prints as the record stands.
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
			}
			PrintProposal(0);
		}

		private void PrintProposal(int modal)
		{
			// The report is chosen by menu 6, 9, 0 and filtered on the job. Job 1050, for example,
			// gives "propsl.recnum,1050".
			GlobalConstants.PrtRecNum = "propsl.recnum," + MBString.Str_Num_Val(Text1[0].Text).ToString();
			GlobalConstants.RptMn1 = 6;
			GlobalConstants.RptMn2 = 9;
			GlobalConstants.RptMn3 = 0;
			FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance, modal);
		}

		public void Mnu_Recall_Click(Object eventSender, EventArgs eventArgs)
		{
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
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// Frm_Lst_Rcd picks the record to recall from LstRcd, which Save updates by ref.
				// The record is shown before focus moves to the next tab.
				Dsp_Rcd(connection, FormManager.Frm_Lst_Rcd(ref LstRcd, this));
			}
			FormManager.Frm_Nxt_Tab(this);
		}

		public void Mnu_Exit_Click(Object eventSender, EventArgs eventArgs)
		{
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
			}
			// Close runs only after the changes were saved, or the save was declined.
			Close();
		}

		public void Mnu_Delete_Click(Object eventSender, EventArgs eventArgs)
		{
			if (MessageStrings.Displayed_No_Delete_Right_Message(GlobalConstants.CurUsr, mblnHasFormDeleteRights))
			{
				return;
			}

			string jobNumber = MBString.Str_Num_Val(Text1[0].Text).ToString();
			// The job number is read before the confirmation, and nothing is deleted unless the
			// user confirms.
			if (!DBFunctions.Dbs_Cnf_Del())
			{
				return;
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						// The lines of every phase go with the proposal.
						MiddleMan.DeleteRecords(transaction, "Select recnum from prplin Where recnum = " + jobNumber);
						_dropMan.UpdateParentOwner(MBString.Str_Num_Val(jobNumber), MBString.Str_Num_Val(jobNumber), Text1[0].Text);
						_dropMan.DeleteAttachments(transaction);
						// If the header delete fails, the line and attachment deletes in the same
						// transaction are rolled back too.
						if (!DBFunctions.Dbs_Del_Rcd(transaction, ThsFle, jobNumber, "recnum", 0))
						{
							transaction.Rollback();
							return;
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
			}
			// Change flags are cleared as after a save, then the form is reset through
			// Mnu_New_Click.
			Changes = 0;
			_udfMan.Changes = false;
			Mnu_New_Click(Mnu_New, eventArgs);
		}

		public void Mnu_SetProposal_Click(Object eventSender, EventArgs eventArgs)
		{
			// A menu item with a Tag is checked with FormActionRestrictedSecurity against that
			// tag, and a true result stops the action. Items without a Tag skip the check. The
			// recap, round and export commands use the same guard.
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
			// The Set Proposal button does the copy into the original columns.
			Btn_View_Click(Btn_View[1], eventArgs);
		}

		/// <summary>
		/// Rounds every line amount up to the next $1, $10 or $100 (menu items 0, 1 and 2) with
		/// Rnd_Prp, then adds the rounded amounts into the line total.
		/// </summary>
		public void Mnu_Round_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}

			// Menu item 0, or a sender not found in Mnu_Round (index -1), keeps a step of 1. Item
			// 1 uses 10 and item 2 uses 100.
			int roundTo = 1;
			switch (Array.IndexOf(Mnu_Round, eventSender))
			{
				case 1: roundTo = 10; break;
				case 2: roundTo = 100; break;
			}

			int lastRow = GridManager.Fnd_Lst(Grid1);
			for (int row = 1; row <= lastRow; row++)
			{
				decimal total = 0;
				for (int col = FirstAmountColumn; col <= LastAmountColumn; col++)
				{
					string cell = Grid1.get_TextMatrix(row, col);
					// Empty or zero cells are left as they are and add nothing to the total. A row
					// with no amounts gets an empty total cell rather than a zero.
					if (MBString.Str_Num_Val(cell) != 0)
					{
						// The cell's value is passed to Rnd_Prp as text with two decimals. A cell
						// reading 1234.5, for example, is passed as "1234.50" with the chosen
						// step.
						decimal rounded = Rnd_Prp(MBString.Str_Num_Val(cell).ToString("0.00"), roundTo);
						Grid1.set_TextMatrix(row, col, MBString.Str_Fmt_Cur(rounded));
						total += rounded;
					}
				}
				Grid1.set_TextMatrix(row, TotalColumn, total != 0 ? MBString.Str_Fmt_Cur(total) : string.Empty);
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Dsp_Ttl(connection);
			}
			// The record is marked changed so Save accepts it. BdgtCombo stays disabled until a
			// save re-enables it, so the rounded lines cannot be carried to another phase unsaved.
			Changes = -1;
			BdgtCombo.Enabled = false;
		}

		public void Mnu_CostCdeRecap_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
			ShowRecap("cstcde", "cstcde", "Cost Code Recap", "<Cost Code");
		}

		public void Mnu_BidItmRecap_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
			ShowRecap("itmnum", "biditm", "Bid Item Recap", "<Bid Item");
		}

		public void Mnu_PhaseRecap_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
			ShowRecap("phsnum", "jobphs", "Phase Recap", "<Phase");
		}

		/// <summary>
		/// Shows the stored proposal lines of the job, over all phases, summed by one key (cost
		/// code, bid item or phase) in the shared grid window, as 6-10 shows its bid item recap.
		/// </summary>
		private void ShowRecap(string keyField, string nameTable, string title, string keyCaption)
		{
			decimal jobNumber = MBString.Str_Num_Val(Text1[0].Text);
			GlobalConstants.JobAct = jobNumber.ToString();
			// These eleven sums match, in order, the eleven amount columns in DlgFmt after the key
			// column.
			string[] amountFields = { "matprp", "labprp", "eqpprp", "subprp", "othprp", "usrcs6", "usrcs7", "usrcs8", "usrcs9", "ttlprp", "ttlorg" };

			// keyField is placed into the SQL text directly and comes only from the three recap
			// commands. The job number goes in as the @recnum parameter.
			StringBuilder sql = new StringBuilder("Select " + keyField);
			foreach (string field in amountFields)
			{
				sql.Append(", Sum(" + field + ") As " + field);
			}
			sql.Append(" From prplin Where recnum = @recnum Group By " + keyField + " Order By " + keyField);

			StringBuilder data = new StringBuilder();
			decimal[] totals = new decimal[amountFields.Length];
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				command.SetParameter("@recnum", jobNumber);
				DataTable table = command.FillTable(sql.ToString());
				foreach (DataRow row in table.Rows)
				{
					string key = Convert.ToString(row[keyField]);
					string name = string.Empty;
					// Names are looked up once per grouped row: the phase name from jobphs, the
					// bid item name from biditm (both keyed by job and number), or the cost code
					// description.
					if (keyField == "phsnum")
					{
						Dictionary<string, string> phaseKeys = new Dictionary<string, string>();
						phaseKeys.Add("recnum", jobNumber.ToString());
						phaseKeys.Add("phsnum", MBString.Str_Num_Val(key).ToString());
						name = MiddleMan.GetField(connection, "jobphs", "phsnme", phaseKeys);
					}
					else if (keyField == "itmnum")
					{
						Dictionary<string, string> itemKeys = new Dictionary<string, string>();
						itemKeys.Add("recnum", jobNumber.ToString());
						itemKeys.Add("itmnum", MBString.Str_Num_Val(key).ToString());
						name = MiddleMan.GetField(connection, "biditm", "itmnme", itemKeys);
					}
					else
					{
						name = DBFunctions.Dbs_Red_Dsc(connection, "cstcde", MBString.Str_Num_Val(key).ToString());
					}
					// Each row is "key - name", then the eleven amounts separated by tabs, ending
					// in a carriage return. Null sums show as 0 and still add to the totals.
					data.Append(MBString.Str_Num_Val(key).ToString() + " - " + name.Trim() + "\t");
					for (int i = 0; i < amountFields.Length; i++)
					{
						decimal amount = row[amountFields[i]] == DBNull.Value ? 0 : Convert.ToDecimal(row[amountFields[i]]);
						totals[i] += amount;
						data.Append(MBString.Str_Fmt_Cur(amount) + (i == amountFields.Length - 1 ? "\r" : "\t"));
					}
				}
			}

			// The totals row starts with an empty key cell, and it is added only when at least one
			// group was found.
			if (data.Length > 0)
			{
				data.Append("\t");
				for (int i = 0; i < totals.Length; i++)
				{
					data.Append(MBString.Str_Fmt_Cur(totals[i]) + (i == totals.Length - 1 ? "\r" : "\t"));
				}
			}

			GlobalConstants.DlgEdt = 0;
			GlobalConstants.DlgDta = data.ToString();
			GlobalConstants.DlgTtl = title;
			GlobalConstants.DlgFmt = "Row   |" + keyCaption + "                 |>Material      |>Labor         |>Equipment     |>Subcontract   |>Other         |>Cost Type 6   |>Cost Type 7   |>Cost Type 8   |>Cost Type 9   |>Total         |>Original Total ";
			GlobalConstants.DlgTxt = "";
			GlobalConstants.AllowGridSortOnGroupedGrid = true;
			// The row count before grouping is the number of row-ending carriage returns minus
			// one, which leaves out the totals row.
			GlobalConstants.RowCountBeforeGroup = MBString.Str_Ins_Cnt(GlobalConstants.DlgDta, "\r") - 1;
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
		}

		/// <summary>
		/// Writes the grid as a template that Mnu_ImpGrd_Click reads back: first line "True" for a
		/// cost code proposal or "False" for bid items, then one tab-separated line per row of
		/// columns 1 to 15.
		/// </summary>
		public void Mnu_ExpGrd_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
			try
			{
				string fileName = IO.FileIO.Fil_Fle_Nme_SaveFileDialog("*.Proposal_Grid", " Proposal Grid (*.Proposal_Grid)|*.Proposal_Grid", PathHelper.CompanyDataFolderUNC, "Export Template Proposal Grid File ", "*.Proposal_Grid");
				// Pending window messages are handled after the dialog closes and before the wait
				// cursor is set. An empty name means the dialog was cancelled.
				Application.DoEvents();
				if (fileName.Length == 0)
				{
					return;
				}
				Cursor.Current = Cursors.WaitCursor;
				using (IO.GenWriter writer = new IO.GenWriter(fileName))
				{
					writer.WriteLine(Option1[0].Checked ? "True" : "False");
					int lastRow = GridManager.Fnd_Lst(Grid1);
					for (int row = 1; row <= lastRow; row++)
					{
						// Each grid row is read as columns 1 to 15. Its trailing carriage return
						// is trimmed so every row takes exactly one line after the layout flag.
						string line = GridManager.Grd_Get(Grid1, row, row, 1, 15);
						writer.WriteLine(line.TrimEnd('\r'));
					}
				}
				Cursor.Current = Cursors.Default;
				MBMessageBox.mbMsgBox("Grid template export complete!");
			}
			catch (Exception e)
			{
				Log.Exception(e, "", "");
				Cursor.Current = Cursors.Default;
				MBMessageBox.mbMsgBox("Unable to export grid template. Error information: " + e.Message);
			}
		}

		/// <summary>
		/// Writes the stored proposal of the job in the layout Mnu_ImpPro_Click reads: the layout
		/// flag, "True" for phases, the lock, hot list and note sections each closed by its marker,
		/// the custom field values, then for each phase a "Phase#" line and its lines.
		/// </summary>
		public void Mnu_ExpPro_Click(Object eventSender, EventArgs eventArgs)
		{
			if (((ToolStripMenuItem)eventSender).Tag != null && FormManager.FormActionRestrictedSecurity(((ToolStripMenuItem)eventSender).Tag.ToString()))
			{
				return;
			}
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
			}

			// The proposal is exported from the stored lines, so a job number is needed even after
			// the save prompt.
			decimal jobNumber = MBString.Str_Num_Val(Text1[0].Text);
			if (jobNumber == 0)
			{
				MBMessageBox.mbMsgBox("A Job# is required to export proposal files.");
				return;
			}

			try
			{
				string fileName = IO.FileIO.Fil_Fle_Nme_SaveFileDialog("*.Proposal", " Proposal (*.Proposal)|*.Proposal", PathHelper.CompanyDataFolderUNC, "Export Proposal File ", "*.Proposal");
				Application.DoEvents();
				if (fileName.Length == 0)
				{
					return;
				}
				Cursor.Current = Cursors.WaitCursor;
				bool costCodes = Option1[0].Checked;
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Command command = connection.CreateCommand())
				using (IO.GenWriter writer = new IO.GenWriter(fileName))
				{
					writer.WriteLine(costCodes ? "True" : "False");
					writer.WriteLine("True");
					writer.WriteLine(Check1.CheckState == CheckState.Checked ? "1" : "0");
					writer.WriteLine("@*EndLock*@");
					writer.WriteLine(Hotlist[3].CheckState == CheckState.Checked ? "1" : "0");
					writer.WriteLine("@*EndHotList*@");
					// Line breaks in the note become spaces so the note stays on the single line
					// before its end marker.
					writer.WriteLine(Text1[33].Text.Replace("\r\n", " ").Replace("\n", " "));
					writer.WriteLine("@*EndNote*@");
					foreach (UDFObject udf in _udfMan.UDFData)
					{
						writer.WriteLine("@*UDF*@\t" + udf.TableDotField + "\t" + udf.Value);
					}

					command.SetParameter("@recnum", jobNumber);
					// Left joins keep lines whose phase or bid item has no matching record; a
					// missing name is written as empty text. The ordering keeps each phase's lines
					// together in line order.
					DataTable lines = command.FillTable("Select prplin.phsnum, jobphs.phsnme, prplin.itmnum, biditm.itmnme, prplin.cstcde, prplin.dscrpt, prplin.matprp, prplin.labprp, prplin.eqpprp, prplin.subprp, prplin.othprp, prplin.usrcs6, prplin.usrcs7, prplin.usrcs8, prplin.usrcs9, prplin.ttlprp, prplin.usrdf1, prplin.ntetxt" +
						" From prplin Left Join jobphs On jobphs.recnum = prplin.recnum And jobphs.phsnum = prplin.phsnum" +
						" Left Join biditm On biditm.recnum = prplin.recnum And biditm.itmnum = prplin.itmnum" +
						" Where prplin.recnum = @recnum Order By prplin.phsnum, prplin.linnum");
					string phase = null;
					foreach (DataRow row in lines.Rows)
					{
						string rowPhase = Convert.ToString(row["phsnum"]);
						// A "Phase#" line with the phase number and name is written each time the
						// phase changes, before that phase's first line.
						if (rowPhase != phase)
						{
							writer.WriteLine("Phase#\t" + MBString.Str_Num_Val(rowPhase).ToString() + "\t" + Convert.ToString(row["phsnme"]).Trim());
							phase = rowPhase;
						}
						StringBuilder line = new StringBuilder();
						// The first field is the cost code in cost code layout, otherwise the bid
						// item as "number - name". Thirteen more fields follow.
						if (costCodes)
						{
							line.Append(Convert.ToString(row["cstcde"]).Trim());
						}
						else
						{
							line.Append(MBString.Str_Num_Val(Convert.ToString(row["itmnum"])).ToString() + " - " + Convert.ToString(row["itmnme"]).Trim());
						}
						foreach (string field in new[] { "dscrpt", "matprp", "labprp", "eqpprp", "subprp", "othprp", "usrcs6", "usrcs7", "usrcs8", "usrcs9", "ttlprp", "usrdf1", "ntetxt" })
						{
							// Tabs and line breaks inside values become spaces, so each stored
							// line stays one tab-separated line with a fixed field count.
							line.Append("\t" + Convert.ToString(row[field]).Trim().Replace("\t", " ").Replace("\r\n", " ").Replace("\n", " "));
						}
						writer.WriteLine(line.ToString());
					}
				}
				Cursor.Current = Cursors.Default;
				MBMessageBox.mbMsgBox("Proposal export complete!");
			}
			catch (Exception e)
			{
				Log.Exception(e, "", "");
				Cursor.Current = Cursors.Default;
				MBMessageBox.mbMsgBox("Unable to export proposal. Error information: " + e.Message);
			}
		}
	}
}
