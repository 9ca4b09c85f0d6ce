using NorveTor.SQL;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.SageBankFeeds;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	// 1-5 Bank Reconciliation: Bank Feeds disconnect and the override marks of a saved
	// reconciliation, and the reopening of items cleared from a bank feed, through the card
	// reconciliation screen's (4-7-5).
	internal partial class Frm1_5 : VbxForm
	{
		private void Mnu_DisconnectBankFeeds_Click(object sender, EventArgs e)
		{
			if (MBMessageBox.mbMsgBox("Do you want to disconnect this bank account from Bank Feeds?", (int)MessageBoxIcon.Question + (int)MessageBoxButtons.YesNo, "") == (int)DialogResult.Yes)
			{
				decimal BnkVal = MBString.Str_Num_Val(Text1[1].Text);
				// The menus change only when the service confirms the disconnect.
				if (new BankingCloudManager().DisconnectBankAccount(BnkVal.ToString()))
				{
					Mnu_DisconnectBankFeeds.Enabled = false;
					Mnu_ConnectToBankFeeds.Enabled = true;
				}
			}
		}

		/// <summary>
		/// On a saved reconciliation, marks the status column of the rows whose ledger status or
		/// account changed since it was saved; every other row shows normally. With clearGrid, all
		/// rows of the grid are reset, not only the filled ones.
		/// </summary>
		private void DisplayGridCellOverride(bool clearGrid)
		{
			int savedRow = Grid1.Row;
			int savedCol = Grid1.Col;
			Grid1.Redraw = false;
			int lastGridRow = clearGrid ? Grid1.Rows - 1 : GridManager.Fnd_Lst(Grid1);
			for (int row = 1; row <= lastGridRow; row++)
			{
				Grid1.Row = row;
				Grid1.Col = 2;
				Grid1.CurrentCellOverridden = existingStausChanged.ContainsKey(row) || existingAccountChanged.ContainsKey(row);
			}
			Grid1.Row = savedRow;
			Grid1.Col = savedCol;
			Grid1.Redraw = true;
		}
		/// <summary>
		/// Reopens a cleared item as 4-7-5 does (Frm4_7_5.OpenBankFeedClearedReconciliation).
		/// </summary>
		private void OpenBankFeedClearedReconciliation(string transactionHash, List<decimal> multipleUserAssignedLedgerRecordMatchesToClear)
		{
			AP.Frm4_7_5.OpenBankFeedClearedReconciliation(bankFeedsTransactions, transactionHash, multipleUserAssignedLedgerRecordMatchesToClear);
		}

		private bool TranHashExistsInBankTran(Connection connection, string transactionHash)
		{
			// An empty hash returns false without querying bnktrn.
			return transactionHash.Length > 0 && MiddleMan.RecordExists(connection, "bnktrn", transactionHash, "trnhsh");
		}
	}
}
