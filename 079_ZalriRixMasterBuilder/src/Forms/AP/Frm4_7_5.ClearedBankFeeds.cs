/*
 * Reconciles bank feed transactions against ledger records shown in a grid on a Windows form.
 * Reopening a cleared feed transaction resets it to pending and returns its automatic or single
 * user-assigned match to the possible matches; a static form of the routine serves other screens.
 * Removing feed transactions clears grid match marks and drops them from the form's tracking list.
 * A lazily created default instance, kept in step by the constructor, gives callers one shared
 * form. Database helpers update sample-company feed records in one transaction and check whether a
 * transaction hash is already stored.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessObjects.GL;
using ZalriRix.DataAccess;
using Sage.Diagnostics;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.ObjectModel;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	internal partial class Frm4_7_5 : VbxForm
	{
		/// <summary>
		/// Layout widths are scaled by the DPI factor and truncated by the cast, e.g. at factor 1.5
		/// the collapsed width is 756 * 1.5 = 1134 pixels.
		/// </summary>
		int formCollapseWidth = (int) (756 * GlobalConstants.dpiFactor);

		int textBoxDesignWidth = (int) (150 * GlobalConstants.dpiFactor);

		int comboBoxDesignWidth = (int) (150 * GlobalConstants.dpiFactor);

		int spaceBeforeColumnTwo = (int) (160 * GlobalConstants.dpiFactor);

		string AtcFld = string.Empty;

		string TblNme = string.Empty;

		string FldStr = string.Empty;

		/// <summary>
		/// These parallel arrays start empty rather than null, so their Length is 0 until filled.
		/// </summary>
		decimal[] RcdNum = new decimal[0];

		string[] TrnDate = new string[0];

		decimal[] Amt = new decimal[0];

		int[] ChkSts = new int[0];

		decimal[] SubAccount = new decimal[0];

		decimal[] PymntRcdNum = new decimal[0];

		string[] PymntTrnDate = new string[0];

		decimal[] PymntAmt = new decimal[0];

		int[] PymntChkSts = new int[0];

		decimal[] PymntSubAccount = new decimal[0];

		///<access>private</access>
		ContextMenuStrip popup = new ContextMenuStrip();

		///<access>private</access>
		private string formBasicCaption = string.Empty;

        public string _drillAccount = string.Empty;
		private List<Control> otherGridControls = new List<Control>();

		private Dictionary<int, decimal> rowSubaccount = new Dictionary<int, decimal>();
		private Dictionary<int, decimal> existingClearedCardRecChangedRecords = new Dictionary<int, decimal>();
		// A feed transaction with no user-assigned match is pending (status 0), as in 1-5.
		private static class TransactionReconciliationStatus { public const int Pending = 0; }
		// How the quick transaction forms (4-7-3, 4-7-6) are shown from here: modal is 1 for Frm_Shw_Frm.
		private enum QuickTransactionFormModality { Modal = 1 }

		/// <summary>
		/// Works on the form's own bankFeedsTransactions list; the caller's list collects ledger
		/// records that must also be cleared.
		/// </summary>
		private void OpenBankFeedClearedReconciliation(string transactionHash, List<decimal> multipleUserAssignedLedgerRecordMatchesToClear)
		{
			OpenBankFeedClearedReconciliation(bankFeedsTransactions, transactionHash, multipleUserAssignedLedgerRecordMatchesToClear);
		}

		/// <summary>
		/// The reopening above on a screen's list of bank feed transactions; 1-5 Bank Reconciliation uses it too.
		/// </summary>
		internal static void OpenBankFeedClearedReconciliation(List<BankFeedsTransaction> bankFeedsTransactions, string transactionHash, List<decimal> multipleUserAssignedLedgerRecordMatchesToClear)
		{
			// A null list leaves everything unchanged, including the caller's list.
			if (bankFeedsTransactions != null)
			{
				int index = bankFeedsTransactions.FindIndex((BankFeedsTransaction a) => a.TransactionHash == transactionHash);
				if (index > -1)
				{
					// The status becomes pending before any prompt below, so it stays pending even
					// if the user answers No.
					bankFeedsTransactions[index].ReconciliationStatus = 0;
					// E.g. auto match 500 with possible matches {200} gives possible {200, 500}
					// and auto match 0; the Contains check keeps 500 from being added twice.
					if (bankFeedsTransactions[index].AutoMatchedLedgerRecord > 0)
					{
						if (!bankFeedsTransactions[index].PossibleLedgerRecordMatches.Contains(bankFeedsTransactions[index].AutoMatchedLedgerRecord))
						{
							bankFeedsTransactions[index].PossibleLedgerRecordMatches.Add(bankFeedsTransactions[index].AutoMatchedLedgerRecord);
						}
						bankFeedsTransactions[index].AutoMatchedLedgerRecord = 0m;
					}

					if (bankFeedsTransactions[index].UserAssignedLedgerRecordMatches.Count > 0)
					{
						// A single manual match is moved back to the possible matches and cleared
						// without asking.
						if (bankFeedsTransactions[index].UserAssignedLedgerRecordMatches.Count == 1)
						{
							if (!bankFeedsTransactions[index].PossibleLedgerRecordMatches.Contains(bankFeedsTransactions[index].UserAssignedLedgerRecordMatches[0]))
							{
								bankFeedsTransactions[index].PossibleLedgerRecordMatches.Add(bankFeedsTransactions[index].UserAssignedLedgerRecordMatches[0]);
							}
							bankFeedsTransactions[index].UserAssignedLedgerRecordMatches.Clear();
						}
						else if (MBMessageBox.mbMsgBox("Opening this item will also open all other associated items tied to this item's bank feed transaction." +
							GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", 36, "") == MBMessageBox.mbYes)
						{
							// With several matches the user-assigned list itself is left intact;
							// the caller's list gains each record once, e.g. matches {101, 102}
							// and caller list {102} give {102, 101}.
							foreach (decimal ledgerRecord in bankFeedsTransactions[index].UserAssignedLedgerRecordMatches)
							{
								if (!multipleUserAssignedLedgerRecordMatchesToClear.Contains(ledgerRecord))
								{
									multipleUserAssignedLedgerRecordMatchesToClear.Add(ledgerRecord);
								}
							}
						}
					}
				}
			}
		}

		private void RemoveGridBankFeedMatchingForBankFeedTransactionsRemoved(List<BankFeedsTransaction> bankFeedsTransactionsRemoved)
		{
			bool refreshNeeded = false;
			foreach (BankFeedsTransaction bankFeedsTransactionRemoved in bankFeedsTransactionsRemoved)
			{
				//Loop through grid to remove Matching if it exists
				int lastRow = GridManager.Fnd_Lst(Grid1);
				// Row 0 is skipped; rows 1 through the last filled row are checked for each
				// removed transaction.
				for (int i = 1; i <= lastRow; i++)
				{
					string bankFeedsMatchingStatus = Grid1.get_TextMatrix(i, 8);
					// Column 8 is cleared on any row that holds text, whichever transaction it
					// belonged to.
					if (bankFeedsMatchingStatus.Length > 0)
					{
						Grid1.set_TextMatrix(i, 8, "");
						// Math.Min keeps Substring in range: an empty cell gives Substring(0, 0) =
						// "" and no picture, while "M 12" gives "M".
						if (Grid1.get_TextMatrix(i, 2).Trim().Substring(0, Math.Min(Grid1.get_TextMatrix(i, 2).Trim().Length, 1)) == "M")
						{
							Grid1.SetCellPicture(ZalriRix.MasterBuilder.Properties.Resources.GridCheck, i, 2, true);
							refreshNeeded = true;
						}

					}
				}

				//Remove bank feed transaction from the list used to track matching
				if (bankFeedsTransactions != null)
				{
					int index = bankFeedsTransactions.FindIndex((BankFeedsTransaction a) => a.TransactionHash == bankFeedsTransactionRemoved.TransactionHash);
					if (index > -1)
					{
						bankFeedsTransactions.Remove(bankFeedsTransactions[index]);
					}
				}
			}

			// The grid repaints once after all removals, and only if a picture changed.
			if (refreshNeeded)
			{
				Grid1.Refresh();
			}
		}

		private bool BankFeedsHasOpenStatusTransaction()
		{
			bool hasOpenStatusTransaction = false;

			// Stops at the first pending transaction; an empty list gives false, and a null list
			// would throw in the foreach.
			foreach (BankFeedsTransaction bankFeedsTransaction in bankFeedsTransactions)
			{
				if (bankFeedsTransaction.ReconciliationStatus == 0)
				{
					hasOpenStatusTransaction = true;
					break;
				}
			}

			return hasOpenStatusTransaction;
		}

		public static Frm4_7_5 DefInstance
		{
			get
			{
				// A disposed form is replaced, so callers never get a closed instance.
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					// The flag tells the constructor to register the new form itself as the
					// default instance.
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new Frm4_7_5();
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

		private int UpdatedSampleCompanyBankFeedRecords(Connection connection, string bankingCloudBankAccountId, string lastTransactionId,
			decimal glAccount)
		{
			int updateSampleCompanyBankFeedRecodsInt = 0;

			try
			{
				using (Transaction transaction = connection.BeginTransaction())
				{
					// The query text and the bnk_id/account id pair go to Dbs_Upd_Qry together,
					// and its return value becomes this method's result.
					string updateFieldMethodString = $"Select _idnum from bnktrn where bnk_id = 'BBBBBBBB-2222-CCCC-3333-DDDDDDDDDDDD '";

					updateSampleCompanyBankFeedRecodsInt = MiddleMan.Dbs_Upd_Qry(transaction, updateFieldMethodString,
						"bnk_id", bankingCloudBankAccountId);

					MiddleMan.IsUpdatedField(transaction, "lgract", "trn_id", lastTransactionId.ToString(), glAccount.ToString(), "recnum", false);

					// Messages are shown only after the commit, and the Yes/No answer from the
					// dialog is not read.
					transaction.Commit();
					if (transaction.HasMessages())
					{
						using (ScrollableMessage scrollableMessage = new ScrollableMessage(GateKeeper.FullProdName, DatabaseConnection.singleton.Database, GlobalConstants.dpiFactor))
						{
							var newStyle = ScrollableMessage.MsgBoxIcon.Information;
							var newButtons = ScrollableMessage.MsgBoxButtons.YesNo;
							var newDefaultButton = ScrollableMessage.MsgBoxDefaultButton.DefaultButton1;
							scrollableMessage.Show(transaction.CreateConcatenatedMessage(), newStyle, newButtons, newDefaultButton);
						}
					}
				}
			}
			catch (SQLException ex)
			{
				// An SQL failure yields 0 and an error message; other exceptions propagate and
				// skip the cursor reset.
				updateSampleCompanyBankFeedRecodsInt = 0;
				MessageStrings.ShowSQLErrorMessage(ex.Message);
			}
			Cursor.Current = Cursors.Default;
			return updateSampleCompanyBankFeedRecodsInt;
		}

		private bool TranHashExistsInBankTran(Connection connection, string transactionHash)
		{
			// An empty hash returns false without a database query; a null hash would throw on
			// Length.
			return transactionHash.Length > 0 && MiddleMan.RecordExists(connection, "bnktrn", transactionHash, "trnhsh");
		}

		public Frm4_7_5()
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
						// When there is no managed entry point this throws, and the exception is
						// logged rather than stopping construction.
						if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == GetType())
						{
							m_vb6FormDefInstance = this;
						}
					}
					catch (Exception exc)
					{
						Log.Exception(exc, "", "");
					}
				}
			}

			// The flag marks designer initialization, when control events fire during setup.
			isInitializingComponent = true;
			InitializeComponent();
			isInitializingComponent = false;
			// The control arrays below are created by field initializers before this body runs, so
			// these methods can fill them.
			InitializeText1();
			InitializeBtn_Grd();
			InitializeMnu_Pop();
			InitializeLabel5();
			InitializeBtn_View();
			InitializeBtn_Gtx();
			InitializeBtn_Wnd();
			InitializeLabel3();
			InitializeLabel4();
		}
		/// <summary>
		/// Array sizes are fixed, so the initializers must use indices below these lengths, e.g. 0
		/// to 13 for Btn_Grd.
		/// </summary>
		public Button[] Btn_Grd = new Button[14];
		public VbxTextBox[] Text1 = new VbxTextBox[5];
		public Button[] Btn_Gtx = new Button[2];
		public Button[] Btn_Sht = new Button[1];
		public Button[] Btn_View = new Button[3];
		public Button[] Btn_Wnd = new Button[1];
		public Label[] Label3 = new Label[2];
		public Label[] Label4 = new Label[2];
		public Label[] Label5 = new Label[2];
		public ToolStripItem[] Mnu_Pop = new ToolStripItem[1];
		[DebuggerNonUserCode()]
		protected override void Dispose(bool Disposing)
		{
			// Managed components are released only on an explicit dispose, not from a finalizer.
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
	}
}
