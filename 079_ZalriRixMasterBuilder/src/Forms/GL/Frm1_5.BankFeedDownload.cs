using System.Collections.Generic;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.Forms.AP;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	/// <summary>1-5 Bank Reconciliation: the bank feed transactions of the bank account.</summary>
	internal partial class Frm1_5
	{
		/// <summary>
		/// Downloads the account's new bank transactions (as 4-7-5 and 4-7-7 do), lists the
		/// stored ones posted up to the cutoff date (Text1[2]) and finds the grid rows they may
		/// match: ledger record in column 1, reference in column 3, amount in column 6.
		/// </summary>
		private void GetBankFeeds()
		{
			bankFeedsTransactions = null;
			Mnu_ShowBankFeedsTransactions.Enabled = false;
			decimal account = MBString.Str_Num_Val(Text1[1].Text);
			if (account == 0)
			{
				return;
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				string accountFields = MiddleMan.GetField(connection, "lgract", "bnk_id,trn_id", account.ToString(), "Recnum");
				string bankAccountId = MBString.Str_Nxt_Stx(ref accountFields, "\t").Trim();
				string lastTransactionId = MBString.Str_Nxt_Stx(ref accountFields, "\t").Trim();
				if (bankAccountId.Length == 0)
				{
					return;
				}
				var bankingCloudManager = new SageBankFeeds.BankingCloudManager();
				var downloaded = bankingCloudManager.GetAllTransactions(account.ToString(), lastTransactionId == "0" ? string.Empty : lastTransactionId);
				if (downloaded != null && downloaded.bankTransactionList != null)
				{
					var transactions = downloaded.bankTransactionList.transactions;
					if (transactions.Length > 0 && !Frm4_7_7.SavedDownloadedBankTransactions(connection, transactions, downloaded.bankAccount.bankAccountId, account.ToString()))
					{
						return;
					}
					bankAccountId = downloaded.bankAccount.bankAccountId;
				}
				bankFeedsTransactions = Frm4_7_5.ReadStoredBankFeeds(connection, bankAccountId, Text1[2].Text);
			}
			Frm4_7_5.MatchBankFeeds(bankFeedsTransactions, Grid1, 1, 3, 6);
			Mnu_ShowBankFeedsTransactions.Enabled = bankFeedsTransactions.Count > 0;
		}
	}
}
