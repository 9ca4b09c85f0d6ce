/*
 * Handles card reconciliation for the issuer picked in cmbCardIssuer. GetBankFeeds downloads or
 * loads the issuer's bank transactions, reads the stored ones up to the cutoff date in Text1[2]
 * into bankFeedsTransactions, and pairs each with rows of Grid1. The show menu lists that shared
 * list, so it is enabled only after a run that found rows. A saved reconciliation is loaded
 * read-only through existingDisplayedReconciliationRecord and ConfigureFormForExistingRecord, and
 * ReverseFinal undoes that. Both loading paths finish by zeroing GrdChg and Changes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	/// <summary>
	/// 4-7-5 Card Reconciliation: the bank feed transactions of the card issuer and the saved
	/// reconciliations. The bank feed download follows 4-7-7's GetBankFeeds (lgract bnk_id and
	/// trn_id, bnktrn rows); a saved reconciliation is the crdrec header and crdlin lines that
	/// Mnu_Save_Click writes.
	/// </summary>
	internal partial class Frm4_7_5
	{
		/// <summary>
		/// Downloads the issuer's new bank transactions (or loads the sample company's), then
		/// lists the stored ones posted up to the cutoff date and finds, for each, the grid rows
		/// with the same amount (and check number when both have one) as its possible matches.
		/// </summary>
		private void GetBankFeeds()
		{
			decimal issuer = MBString.Str_Num_Val(cmbCardIssuer.Text);
			// The list and its menu item are reset before any early return, so a missing issuer or
			// bank account leaves no earlier feeds on show.
			bankFeedsTransactions = null;
			Mnu_ShowBankFeedsTransactions.Enabled = false;
			if (issuer == 0)
			{
				return;
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// GetField returns bnk_id and trn_id as one tab-separated string, and each
				// Str_Nxt_Stx call takes the next field from it. A stored trn_id of 0 counts as no
				// last transaction.
				string accountFields = MiddleMan.GetField(connection, "lgract", "bnk_id,trn_id", issuer.ToString(), "Recnum");
				string bankAccountId = MBString.Str_Nxt_Stx(ref accountFields, "\t").Trim();
				string lastTransactionId = MBString.Str_Nxt_Stx(ref accountFields, "\t").Trim();
				if (lastTransactionId == "0")
				{
					lastTransactionId = string.Empty;
				}
				if (bankAccountId.Length == 0)
				{
					return;
				}

				// The sample company of the Proprietary edition never calls the download service;
				// its sample feed records are set up only while no last transaction is recorded.
				bool isSample = AppInit.GateKeeper.GetProductEdition() == ProductEdition.Proprietary
					&& MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "issmpl", "", "")) == 1;
				if (isSample)
				{
					if (lastTransactionId.Length == 0)
					{
						UpdatedSampleCompanyBankFeedRecords(connection, bankAccountId, lastTransactionId, issuer);
					}
				}
				else
				{
					var bankingCloudManager = new SageBankFeeds.BankingCloudManager();
					// Downloads the transactions after lastTransactionId. If saving a nonempty
					// download fails, the method stops with the list still null; otherwise the
					// account id from the download replaces the stored one for the read below.
					var downloaded = bankingCloudManager.GetAllTransactions(issuer.ToString(), lastTransactionId);
					if (downloaded != null && downloaded.bankTransactionList != null)
					{
						var transactions = downloaded.bankTransactionList.transactions;
						if (transactions.Length > 0 && !Frm4_7_7.SavedDownloadedBankTransactions(connection, transactions, downloaded.bankAccount.bankAccountId, issuer.ToString()))
						{
							return;
						}
						bankAccountId = downloaded.bankAccount.bankAccountId;
					}
				}

				bankFeedsTransactions = ReadStoredBankFeeds(connection, bankAccountId, Text1[2].Text);
			}
			// Each grid row's amount for matching is its payment column plus its deposit column.
			MatchBankFeeds(bankFeedsTransactions, Grid1, (int)MBGrid.ColumnSettings.flxRecord, (int)MBGrid.ColumnSettings.flxRef,
				(int)MBGrid.ColumnSettings.flxPayment, (int)MBGrid.ColumnSettings.flxDeposit);
			Mnu_ShowBankFeedsTransactions.Enabled = bankFeedsTransactions.Count > 0;
		}

		/// <summary>
		/// The stored bank transactions of the account posted up to the cutoff date (1-5 Bank
		/// Reconciliation reads them too).
		/// </summary>
		internal static List<BankFeedsTransaction> ReadStoredBankFeeds(Connection connection, string bankAccountId, string cutoffDate)
		{
			List<BankFeedsTransaction> feeds = new List<BankFeedsTransaction>();
			using (Command command = connection.CreateCommand())
			{
				// The account id and cutoff are passed as parameters. A cutoff text that is not a
				// valid date drops the date filter, so every stored transaction of the account is
				// read, in trn_id order.
				string sql = "Select trnhsh, trn_id, trntyp, amount, chknum, refnum, trnnme, extnme, pay_id, addrs1, addrs2, ctynme, state_, zipcde, pstdte From bnktrn Where bnk_id = @bnk_id";
				command.SetParameter("@bnk_id", bankAccountId);
				if (MBDate.MbIsDate(cutoffDate))
				{
					sql += " And pstdte <= @cutoff";
					command.SetParameter("@cutoff", MBDate.GetDateTime(cutoffDate));
				}
				DataTable rows = command.FillTable(sql + " Order By trn_id");
				foreach (DataRow row in rows.Rows)
				{
					// FieldText turns nulls into empty strings, so the string properties are never
					// null; a null posting date becomes DateTime.MinValue.
					BankFeedsTransaction feed = new BankFeedsTransaction
					{
						TransactionHash = FieldText(row, "trnhsh"),
						TransactionId = (int)MBString.Str_Num_Val(FieldText(row, "trn_id")),
						BankAccountId = bankAccountId,
						TransactionType = FieldText(row, "trntyp"),
						TransactionAmount = (double)MBString.Str_Num_Val(FieldText(row, "amount")),
						CheckNumber = FieldText(row, "chknum"),
						ReferenceNumber = FieldText(row, "refnum"),
						Name = FieldText(row, "trnnme"),
						ExtendedName = FieldText(row, "extnme"),
						PayeeId = FieldText(row, "pay_id"),
						Address1 = FieldText(row, "addrs1"),
						Address2 = FieldText(row, "addrs2"),
						City = FieldText(row, "ctynme"),
						State = FieldText(row, "state_"),
						ZipCode = FieldText(row, "zipcde"),
						PostedDate = row["pstdte"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(row["pstdte"])
					};
					// As 4-7-7 files them: deposits and credits 1, debits and charges 2.
					feed.Category = feed.TransactionAmount > 0 ? 1 : 2;
					// The displayed payee falls back from the name to the payee id, then to the
					// extended name.
					feed.DisplayedPayee = feed.Name.Length > 0 ? feed.Name : (feed.PayeeId.Length > 0 ? feed.PayeeId : feed.ExtendedName);
					feeds.Add(feed);
				}
			}
			return feeds;
		}

		private static string FieldText(DataRow row, string field)
		{
			// A DBNull value reads as empty; any other value is converted to text and trimmed.
			return row[field] == DBNull.Value ? string.Empty : Convert.ToString(row[field]).Trim();
		}

		/// <summary>
		/// The ledger transactions on the grid (record column) with the feed's amount (the sum of
		/// the amount columns), and its check number when both carry one, are its possible
		/// matches; a single one is its match.
		/// </summary>
		internal static void MatchBankFeeds(List<BankFeedsTransaction> feeds, MBGrid grid, int recordColumn, int referenceColumn, params int[] amountColumns)
		{
			// Scans grid rows 1 to the last used row, as found by Fnd_Lst, and skips rows without
			// a record number.
			int lastRow = GridManager.Fnd_Lst(grid);
			foreach (BankFeedsTransaction feed in feeds)
			{
				feed.PossibleLedgerRecordMatches.Clear();
				// Amounts are compared as absolute values, so a feed of -125.00 matches a row with
				// 125.00 in payment and nothing in deposit. The reference test passes when either
				// side is empty: 1042 against 1043 fails, 1042 against a blank passes.
				decimal amount = Math.Abs((decimal)feed.TransactionAmount);
				for (int row = 1; row <= lastRow; row++)
				{
					decimal record = MBString.Str_Num_Val(grid.get_TextMatrix(row, recordColumn));
					if (record == 0)
					{
						continue;
					}
					decimal rowAmount = 0;
					foreach (int column in amountColumns)
					{
						rowAmount += MBString.Str_Num_Val(grid.get_TextMatrix(row, column));
					}
					rowAmount = Math.Abs(rowAmount);
					string reference = grid.get_TextMatrix(row, referenceColumn).Trim();
					bool referenceFits = feed.CheckNumber.Length == 0 || reference.Length == 0 || reference == feed.CheckNumber;
					// A record that is already listed is not added a second time.
					if (rowAmount == amount && referenceFits && !feed.PossibleLedgerRecordMatches.Contains(record))
					{
						feed.PossibleLedgerRecordMatches.Add(record);
					}
				}
				// AutoMatchedLedgerRecord is 0 when there is no possible match or more than one.
				feed.AutoMatchedLedgerRecord = feed.PossibleLedgerRecordMatches.Count == 1 ? feed.PossibleLedgerRecordMatches[0] : 0;
			}
		}

		/// <summary>Lists the issuer's bank feed transactions and the ledger transaction each matches.</summary>
		private void Mnu_ShowBankFeedsTransactions_Click(object sender, EventArgs e)
		{
			if (bankFeedsTransactions == null || bankFeedsTransactions.Count == 0)
			{
				MBMessageBox.mbMsgBox("There are no bank feed transactions to show.");
				return;
			}
			StringBuilder data = new StringBuilder();
			// Rows are ordered by posted date. The match column shows the user's assigned records
			// first, else the automatic match, else Several when more than one is possible, and is
			// otherwise blank.
			foreach (BankFeedsTransaction feed in bankFeedsTransactions.OrderBy(x => x.PostedDate))
			{
				string reference = feed.CheckNumber.Length > 0 ? feed.CheckNumber : feed.ReferenceNumber;
				string match = feed.UserAssignedLedgerRecordMatches.Count > 0
					? string.Join(", ", feed.UserAssignedLedgerRecordMatches)
					: (feed.AutoMatchedLedgerRecord > 0 ? feed.AutoMatchedLedgerRecord.ToString() : (feed.PossibleLedgerRecordMatches.Count > 1 ? "Several" : string.Empty));
				data.Append(MBDate.FormatDate(feed.PostedDate) + "\t" + reference + "\t" + feed.DisplayedPayee + "\t"
					+ MBString.Str_Fmt_Cur((decimal)feed.TransactionAmount) + "\t" + match + "\r");
			}
			GlobalConstants.DlgEdt = 0;
			GlobalConstants.DlgDta = data.ToString();
			GlobalConstants.DlgTtl = "Bank Feed Transactions for " + cmbCardIssuer.Text;
			GlobalConstants.DlgFmt = "Row   |>Date        |<Reference#        |<Payee                          |>Amount          |<Ledger Match     ";
			GlobalConstants.DlgTxt = "";
			FormManager.Frm_Shw_Frm(null, 1, "GridForm");
		}

		/// <summary>
		/// Lists the issuer's saved reconciliations (crdrec) and shows the one picked, read-only:
		/// its dates and balances in the header and its lines (crdlin) in the grid, cleared lines
		/// checked.
		/// </summary>
		private void Mnu_SavedReconciliaitons_Click(object sender, EventArgs e)
		{
			decimal issuer = MBString.Str_Num_Val(cmbCardIssuer.Text);
			if (issuer == 0)
			{
				MBMessageBox.mbMsgBox("You need to first select a card issuer.");
				return;
			}
			// GrdChg of -1 marks unsaved grid edits, and the user must agree to lose them before
			// the grid is cleared.
			if (GrdChg == -1 && MBMessageBox.mbMsgBox("Your changes have not been saved. Continuing will clear the grid and unsaved changes will be lost.\n\nDo you want to continue?", 36) != MBMessageBox.mbYes)
			{
				return;
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				DataTable saved;
				using (Command command = connection.CreateCommand())
				{
					command.SetParameter("@lgract", issuer);
					// Newest saved reconciliations come first. Each list item carries its DataRow
					// in Tag, so the pick returns the whole header.
					saved = command.FillTable("Select recnum, dscrpt, svedte, stmdte, cutdte, curbal, stmbeg, stmend From crdrec Where lgract = @lgract Order By recnum Desc");
				}
				if (saved.Rows.Count == 0)
				{
					MBMessageBox.mbMsgBox("There are no saved reconciliations for this card issuer.");
					return;
				}

				DataRow chosen = null;
				using (ListViewForm selector = new ListViewForm())
				{
					selector.Text = "Saved Reconciliations";
					selector.List1.FullRowSelect = true;
					selector.List1.MultiSelect = false;
					selector.List1.Columns.Add("Record#", 70, HorizontalAlignment.Right);
					selector.List1.Columns.Add("Statement Date", 100, HorizontalAlignment.Left);
					selector.List1.Columns.Add("Cutoff Date", 100, HorizontalAlignment.Left);
					selector.List1.Columns.Add("Saved", 100, HorizontalAlignment.Left);
					selector.List1.Columns.Add("Description", 200, HorizontalAlignment.Left);
					foreach (DataRow row in saved.Rows)
					{
						ListViewItem item = new ListViewItem(FieldText(row, "recnum"));
						item.SubItems.Add(DateText(row, "stmdte"));
						item.SubItems.Add(DateText(row, "cutdte"));
						item.SubItems.Add(DateText(row, "svedte"));
						item.SubItems.Add(FieldText(row, "dscrpt"));
						item.Tag = row;
						selector.List1.Items.Add(item);
					}
					// Cancelling, or closing without a selection, leaves the screen as it was.
					if (selector.ShowDialog(this) != DialogResult.OK || selector.List1.SelectedItems.Count == 0)
					{
						return;
					}
					chosen = (DataRow)selector.List1.SelectedItems[0].Tag;
				}

				decimal record = MBString.Str_Num_Val(FieldText(chosen, "recnum"));
				DataTable lines;
				using (Command command = connection.CreateCommand())
				{
					command.SetParameter("@recnum", record);
					// Lines arrive in linnum order, and the grid grows one row at a time as
					// needed.
					lines = command.FillTable("Select lgrrcd, status, trnnum, trndte, payee_, crdamt, chgamt, trnhsh From crdlin Where recnum = @recnum Order By linnum");
				}

				Grid1.Redraw = false;
				GridManager.Clr_Grd(Grid1);
				int gridRow = 0;
				foreach (DataRow line in lines.Rows)
				{
					gridRow++;
					if (Grid1.Rows - 1 < gridRow)
					{
						Grid1.Rows = gridRow + 1;
					}
					decimal credit = MBString.Str_Num_Val(FieldText(line, "crdamt"));
					decimal charge = MBString.Str_Num_Val(FieldText(line, "chgamt"));
					decimal ledgerRecord = MBString.Str_Num_Val(FieldText(line, "lgrrcd"));
					Grid1.set_TextMatrix(gridRow, (int)MBGrid.ColumnSettings.flxRecord, ledgerRecord != 0 ? ledgerRecord.ToString() : string.Empty);
					// A line with status 1 shows Match when it carries a bank feed hash and Clear
					// otherwise. crdamt fills the payment column and chgamt the deposit column,
					// each left blank when zero.
					Grid1.set_TextMatrix(gridRow, (int)MBGrid.ColumnSettings.flxClr, FieldText(line, "status") == "1" ? (FieldText(line, "trnhsh").Length > 0 ? "Match" : "Clear") : string.Empty);
					Grid1.set_TextMatrix(gridRow, (int)MBGrid.ColumnSettings.flxRef, FieldText(line, "trnnum"));
					Grid1.set_TextMatrix(gridRow, (int)MBGrid.ColumnSettings.flxTrnDte, DateText(line, "trndte"));
					Grid1.set_TextMatrix(gridRow, (int)MBGrid.ColumnSettings.flxPayee, FieldText(line, "payee_"));
					Grid1.set_TextMatrix(gridRow, (int)MBGrid.ColumnSettings.flxPayment, credit != 0 ? MBString.Str_Fmt_Cur(credit) : string.Empty);
					Grid1.set_TextMatrix(gridRow, (int)MBGrid.ColumnSettings.flxDeposit, charge != 0 ? MBString.Str_Fmt_Cur(charge) : string.Empty);
					Grid1.set_TextMatrix(gridRow, (int)MBGrid.ColumnSettings.flxBankFeedBankTransactionIdColumn, FieldText(line, "trnhsh"));
				}
				if (gridRow > 0)
				{
					// Check marks are applied to rows 1 through the last filled row, and only when
					// at least one line was loaded.
					SetGridCheckMark((int)MBGrid.ColumnSettings.flxClr, 1, gridRow);
				}
				Grid1.Row = 1;
				Grid1.Redraw = true;

				Text1[2].Text = DateText(chosen, "cutdte");
				Text1[4].Text = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(FieldText(chosen, "curbal")));
				Text11.Text = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(FieldText(chosen, "stmbeg")));
				Text12.Text = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(FieldText(chosen, "stmend")));

				// The record number is stored before ConfigureFormForExistingRecord(true) switches
				// the form to showing a saved reconciliation; Dsp_Ttl then refreshes the totals.
				existingDisplayedReconciliationRecord = record;
				ConfigureFormForExistingRecord(true);
				Dsp_Ttl(connection, true);
			}
			// These are reset last so the loaded values do not count as unsaved changes.
			GrdChg = 0;
			Changes = 0;
		}

		private static string DateText(DataRow row, string field)
		{
			if (row[field] == DBNull.Value)
			{
				return string.Empty;
			}
			// DateTime values are formatted as dates; any other value is returned as trimmed text.
			return row[field] is DateTime ? MBDate.FormatDate((DateTime)row[field]) : Convert.ToString(row[field]).Trim();
		}

		/// <summary>
		/// Leaves the display of a saved reconciliation: the grid, dates and balances are cleared
		/// and the screen is back in editing mode, with the card issuer kept.
		/// </summary>
		private void ReverseFinal()
		{
			// The displayed record is cleared and the form reconfigured first; then the grid is
			// emptied and its check marks are reset over all rows.
			existingDisplayedReconciliationRecord = 0;
			ConfigureFormForExistingRecord(false);
			Grid1.Redraw = false;
			GridManager.Clr_Grd(Grid1);
			SetGridCheckMark((int)MBGrid.ColumnSettings.flxClr, 1, Grid1.Rows - 1);
			Grid1.Redraw = true;
			// Cell overrides are redrawn only when some had been recorded.
			if (existingClearedCardRecChangedRecords.Count > 0)
			{
				existingClearedCardRecChangedRecords.Clear();
				DisplayGridCellOverride(true);
			}
			Text1[2].Text = string.Empty;
			Text1[4].Text = string.Empty;
			Text11.Text = string.Empty;
			Text12.Text = string.Empty;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				Dsp_Ttl(connection);
			}
			GrdChg = 0;
			Changes = 0;
			// Focus returns to the cutoff date box, Text1[2]; cmbCardIssuer is left as it was.
			FormManager.Frm_Set_Fcs(Text1[2]);
		}
	}
}
