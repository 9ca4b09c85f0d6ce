using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	// 1-5 Bank Reconciliation: the saved (final) reconciliations that Mnu_Save_Click writes to
	// bnkrec and bnklin, shown read-only and undone again; and the matching of bank feed
	// transactions to the selected grid rows.
	internal partial class Frm1_5 : VbxForm
	{
		private const string SavedReconciliationFields = "bnkrec.recnum,bnkrec.lgract,bnkrec.dscrpt,bnkrec.stmdte,bnkrec.cutdte,bnkrec.svedte,bnkrec.curbal,bnkrec.stmbeg,bnkrec.stmend";
		private const string SavedLineFields = "bnklin.linnum,bnklin.lgrrcd,bnklin.lintyp,bnklin.ispryr,bnklin.status,bnklin.trnnum,bnklin.trndte,bnklin.payee_,bnklin.amount,bnklin.trnhsh";

		/// <summary>
		/// Lists the saved reconciliations of the account in Text1[1] (of every account when it is
		/// empty) and shows the one picked, read-only, as Mnu_Save_Click stored it.
		/// </summary>
		private void Mnu_SavedReconciliations_Click(Object eventSender, EventArgs eventArgs)
		{
			// Unsaved marks are saved first or dropped, as New_Rcd asks.
			switch (FormManager.Frm_Ext_Msg(Changes))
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

			List<string> saved;
			Dictionary<string, string> criteria = new Dictionary<string, string>();
			decimal account = MBString.Str_Num_Val(Text1[1].Text);
			if (account > 0)
			{
				criteria.Add("lgract", account.ToString());
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				saved = ReadRows(connection, "bnkrec", SavedReconciliationFields, criteria, " Order By bnkrec.lgract,bnkrec.recnum");
			}
			if (saved.Count == 0)
			{
				MBMessageBox.mbMsgBox("There are no saved reconciliations" + (account > 0 ? " for this account." : "."));
				return;
			}

			string[] picked = null;
			using (ListViewForm selector = new ListViewForm())
			{
				selector.Text = "Saved Reconciliations";
				selector.ShowDefaultMenuSecurityButton = false;
				selector.List1.FullRowSelect = true;
				selector.List1.MultiSelect = false;
				selector.List1.HeaderStyle = ColumnHeaderStyle.Clickable;
				selector.List1.Columns.Add("Record#", 60, HorizontalAlignment.Right);
				selector.List1.Columns.Add("Account", 70, HorizontalAlignment.Right);
				selector.List1.Columns.Add("Description", 200, HorizontalAlignment.Left);
				selector.List1.Columns.Add("Statement Date", 90, HorizontalAlignment.Left);
				selector.List1.Columns.Add("Cutoff Date", 90, HorizontalAlignment.Left);
				selector.List1.Columns.Add("Saved", 90, HorizontalAlignment.Left);
				selector.List1.Columns.Add("Statement Ending Balance", 140, HorizontalAlignment.Right);
				selector.NumericColumns.AddRange(new[] { 0, 1, 6 });
				selector.DateColumns.AddRange(new[] { 3, 4, 5 });
				foreach (string row in saved)
				{
					string[] fields = MBString.ConvertToStringArray(row);
					ListViewItem item = new ListViewItem(fields[1]);
					item.SubItems.Add(fields[2]);
					item.SubItems.Add(fields[3]);
					item.SubItems.Add(fields[4]);
					item.SubItems.Add(fields[5]);
					item.SubItems.Add(fields[6]);
					item.SubItems.Add(MBString.Str_Fmt_Cur(MBString.Str_Num_Val(fields[9])));
					item.Tag = fields;
					selector.List1.Items.Add(item);
				}
				if (selector.ShowDialog() == DialogResult.OK && selector.List1.SelectedItems.Count > 0)
				{
					picked = (string[])selector.List1.SelectedItems[0].Tag;
				}
			}
			if (picked != null)
			{
				ShowSavedReconciliation(picked);
			}
		}

		/// <summary>
		/// Fills the form from a bnkrec row (fields as SavedReconciliationFields, from index 1) and
		/// the grid from its bnklin lines, laid out as Dsp_Rcd lays out a new reconciliation.
		/// </summary>
		private void ShowSavedReconciliation(string[] header)
		{
			List<string> lines;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				lines = ReadRows(connection, "bnklin", SavedLineFields, new Dictionary<string, string> { { "recnum", MBString.Str_Num_Val(header[1]).ToString() } }, " Order By bnklin.linnum");
			}

			Grid1.Redraw = false;
			FormManager.Frm_Clr_Frm(this, ref Changes);
			GridManager.Clr_Grd(Grid1);
			bankFeedsTransactions = null;
			Mnu_ShowBankFeedsTransactions.Enabled = false;
			existingStausChanged.Clear();
			existingAccountChanged.Clear();
			ConfigureFormForExistingRecord(true);
			bankRecRecord = MBString.Str_Num_Val(header[1]);

			Text1[1].Text = header[2];
			Text1[2].Text = header[5];
			Text1[4].Text = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(header[7]));

			string checksHeading = GateKeeper.GetProductEdition() == ProductEdition.Canada ? "Cheques" : "Checks";
			string amountFormat = "###,###,###,###,##0.00";
			int row = 1;
			Dsp_Rcd_Add_Row(ref row, "Adjustments\t\t\t\t\t\t" + GlobalConstants.CrtLnf);
			// Adjustment lines (type 0) come first, then the deposits (1) and the checks (2), each
			// under its heading; Dsp_Ttl reads the bands in that order.
			for (int lineType = 0; lineType <= 2; lineType++)
			{
				if (lineType == 1)
				{
					Dsp_Rcd_Add_Row(ref row, "Deposits\t\t\t\t\t\t" + GlobalConstants.CrtLnf);
				}
				else if (lineType == 2)
				{
					Dsp_Rcd_Add_Row(ref row, checksHeading + "\t\t\t\t\t\t" + GlobalConstants.CrtLnf);
				}
				foreach (string line in lines)
				{
					string[] f = MBString.ConvertToStringArray(line);
					if ((int)MBString.Str_Num_Val(f[3]) != lineType)
					{
						continue;
					}
					string record = (MBString.Str_Num_Val(f[4]) == 1 ? "P  " : string.Empty) + MBString.Str_Num_Val(f[2]).ToString();
					string status = MBString.Str_Num_Val(f[5]) == 1 ? (f[10].Length > 0 ? "Match" : "Clear") : "                              ";
					if (Grid1.Rows - 1 < row)
					{
						Grid1.Rows = row + 1;
					}
					Grid1.Row = row;
					Grid1.RowSel = row;
					Grid1.Col = 1;
					Grid1.ColSel = Grid1.Cols - 1;
					Grid1.Clip = record + "\t" + status + "\t" + f[6] + "\t" + f[7] + "\t" + f[8] + "\t" + MBString.Str_Num_Val(f[9]).ToString(amountFormat) + "\t" + f[10] + GlobalConstants.CrtLnf;
					row++;
				}
			}

			int lastRow = GridManager.Fnd_Lst(Grid1);
			SetGridCheckMark(2, 1, lastRow);
			Dsp_Ttl(true);
			// The statement balances are the ones the reconciliation was saved with.
			Text11.Text = MBString.Str_Num_Val(header[8]).ToString(amountFormat);
			Text12.Text = MBString.Str_Num_Val(header[9]).ToString(amountFormat);
			GridManager.Grd_Ren(Grid1, 1);
			for (row = 1; row <= lastRow; row++)
			{
				string first = Grid1.get_TextMatrix(row, 1);
				if (first == "Checks" || first == "Cheques" || first == "Deposits" || first == "Adjustments")
				{
					Grid1.Row = row;
					Grid1.CellAlignment = 0;
				}
			}
			Grid1.Row = 1;
			Grid1.Col = 1;
			Grid1.Redraw = true;
			Changes = 0;
			GrdChg = 0;
		}

		/// <summary>
		/// Undo Final: puts the ledger (lgrtrn) and prior-year (prichk) items of the saved
		/// reconciliation on screen back as Mnu_Save_Click's trial save leaves them (status 1, and
		/// marked active when they were cleared), removes the saved reconciliation, and displays
		/// the account's open items again. Only the account's latest saved reconciliation can be
		/// undone, since later ones build on its cleared items.
		/// </summary>
		private void Btn_Reverse_Click(Object eventSender, EventArgs eventArgs)
		{
			if (bankRecRecord == 0)
			{
				return;
			}
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, this.FrmSave))
			{
				return;
			}
			decimal account = MBString.Str_Num_Val(Text1[1].Text);
			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					List<string> later = ReadRows(connection, "bnkrec", "bnkrec.recnum", new Dictionary<string, string> { { "lgract", account.ToString() } }, string.Empty);
					if (later.Any(r => MBString.Str_Num_Val(MBString.ConvertToStringArray(r)[1]) > bankRecRecord))
					{
						MBMessageBox.mbMsgBox("Only the latest saved reconciliation of this account can be undone.");
						return;
					}
					if (MBMessageBox.mbMsgBox("Undo Final will return the items of this reconciliation to a trial state and remove the saved reconciliation." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", 36, "") != MBMessageBox.mbYes)
					{
						return;
					}
					List<string> lines = ReadRows(connection, "bnklin", SavedLineFields, new Dictionary<string, string> { { "recnum", bankRecRecord.ToString() } }, string.Empty);
					using (Transaction transaction = connection.BeginTransaction())
					{
						foreach (string line in lines)
						{
							string[] f = MBString.ConvertToStringArray(line);
							string ledgerRecord = MBString.Str_Num_Val(f[2]).ToString();
							bool cleared = MBString.Str_Num_Val(f[5]) == 1;
							if (MBString.Str_Num_Val(f[4]) == 1)
							{
								MiddleMan.IsUpdatedField(transaction, "prichk", "status" + GlobalConstants.vbTab + "active", "1" + GlobalConstants.vbTab + (cleared ? "1" : "0"), ledgerRecord, "recnum", false);
							}
							else if (MBString.Str_Num_Val(MiddleMan.GetField(transaction, "lgrtrn", "status", ledgerRecord, "recnum")) < 3)
							{
								// A voided record (status 3 or more) is left as it is.
								MiddleMan.IsUpdatedField(transaction, "lgrtrn", "status" + GlobalConstants.vbTab + "active", "1" + GlobalConstants.vbTab + (cleared ? "1" : "2"), ledgerRecord, "recnum", false);
							}
						}
						DBFunctions.Dbs_Del_Rcd(transaction, "bnklin", new Dictionary<string, string> { { "recnum", bankRecRecord.ToString() } }, -1);
						DBFunctions.Dbs_Del_Rcd(transaction, "bnkrec", new Dictionary<string, string> { { "recnum", bankRecRecord.ToString() } }, -1);
						transaction.Commit();
					}
				}
			}
			catch (NorveTor.SQL.Exceptions.SQLException ex)
			{
				MessageStrings.ShowSQLErrorMessage(ex.Message);
				return;
			}

			Changes = 0;
			New_Rcd();
			Text1[1].Text = account.ToString();
			Btn_Display_Click(Btn_Display, eventArgs);
		}

		/// <summary>
		/// Match Banking Transactions: the bank feed transactions not yet matched are listed, and
		/// the one picked is matched to the grid rows selected, as a match made by GetBankFeeds
		/// shows (its hash in column 7 and "Match" in the status column).
		/// </summary>
		private void Mnu_ShowBankFeedsTransactions_Click(Object eventSender, EventArgs eventArgs)
		{
			if (bankRecRecord > 0 || bankFeedsTransactions == null)
			{
				return;
			}
			List<BankFeedsTransaction> open = bankFeedsTransactions.Where(t => t.UserAssignedLedgerRecordMatches.Count == 0 && t.AutoMatchedLedgerRecord == 0).ToList();
			if (open.Count == 0)
			{
				MBMessageBox.mbMsgBox("All banking transactions are matched.");
				return;
			}
			int lastRow = GridManager.Fnd_Lst(Grid1);
			int firstSelected = Math.Min(Grid1.Row, Grid1.RowSel);
			int lastSelected = Math.Min(Math.Max(Grid1.Row, Grid1.RowSel), lastRow);
			List<int> rows = new List<int>();
			for (int row = firstSelected; row <= lastSelected; row++)
			{
				if (MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 1).TrimStart('P').Trim()) > 0 && Grid1.get_TextMatrix(row, 7).Length == 0)
				{
					rows.Add(row);
				}
			}
			if (rows.Count == 0)
			{
				MBMessageBox.mbMsgBox("Select the unmatched items in the grid that the banking transaction pays, then choose Match Banking Transactions.");
				return;
			}

			BankFeedsTransaction picked = null;
			using (ListViewForm selector = new ListViewForm())
			{
				selector.Text = "Match Banking Transactions";
				selector.ShowDefaultMenuSecurityButton = false;
				selector.List1.FullRowSelect = true;
				selector.List1.MultiSelect = false;
				selector.List1.HeaderStyle = ColumnHeaderStyle.Clickable;
				selector.List1.Columns.Add("Date", 80, HorizontalAlignment.Left);
				selector.List1.Columns.Add("Check#", 70, HorizontalAlignment.Left);
				selector.List1.Columns.Add("Payee", 200, HorizontalAlignment.Left);
				selector.List1.Columns.Add("Amount", 100, HorizontalAlignment.Right);
				selector.DateColumns.Add(0);
				selector.NumericColumns.Add(3);
				foreach (BankFeedsTransaction transaction in open)
				{
					ListViewItem item = new ListViewItem(transaction.PostedDate.ToShortDateString());
					item.SubItems.Add(transaction.CheckNumber ?? string.Empty);
					item.SubItems.Add(transaction.DisplayedPayee ?? transaction.Name ?? string.Empty);
					item.SubItems.Add(MBString.Str_Fmt_Cur((decimal)transaction.TransactionAmount));
					item.Tag = transaction;
					selector.List1.Items.Add(item);
				}
				if (selector.ShowDialog() == DialogResult.OK && selector.List1.SelectedItems.Count > 0)
				{
					picked = (BankFeedsTransaction)selector.List1.SelectedItems[0].Tag;
				}
			}
			if (picked == null)
			{
				return;
			}

			foreach (int row in rows)
			{
				picked.UserAssignedLedgerRecordMatches.Add(MBString.Str_Num_Val(Grid1.get_TextMatrix(row, 1).TrimStart('P').Trim()));
				Grid1.set_TextMatrix(row, 7, picked.TransactionHash);
				Grid1.set_TextMatrix(row, 2, "Match");
				SetGridCheckMark(2, row, row);
			}
			Changes = -1;
			GrdChg = -1;
			Dsp_Ttl();
		}

		/// <summary>
		/// Rows of table matching the criteria (given as parameters), each as the tab-separated
		/// field string that MBString.ConvertToStringArray splits.
		/// </summary>
		private static List<string> ReadRows(Connection connection, string table, string fields, Dictionary<string, string> criteria, string orderBy)
		{
			using (Command command = connection.CreateCommand())
			{
				string sql = "Select " + fields + " From " + table + MiddleMan.BuildWhereClauseForSelect(command, table, criteria) + orderBy;
				return ZalriRix.DataAccess.Core.Read(command, sql, fields).GetFieldData();
			}
		}
	}
}
