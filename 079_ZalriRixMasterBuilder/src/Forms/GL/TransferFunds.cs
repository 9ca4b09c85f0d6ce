/*
 * Checks the transfer typed into the dialog, then writes it as a two-line journal entry inside one
 * database transaction. Btn_Post_Click runs its checks in a fixed order: source security, the
 * entered values, then both accounts through IsCashAccount on an open connection. Only then does
 * it choose the period and year, and build the tab-separated header and grid text that
 * GL.Dbs_Lgr_Rcd and GL.Dbs_Lgr_Grd read. The header call must come first, because the record
 * number and parent GUID it returns are passed to the grid call. An SQLException leaves the dialog
 * open, and Commit is never reached.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.DB.Constants.GL.Enums;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	/// <summary>
	/// Transfer to/from Another Account (1-1 Checks and 1-2 Deposits): moves an amount between two
	/// cash accounts (lgract.acttyp 1, as 1-5 accepts them) by posting one ledger journal entry
	/// (source 3, as 1-3 posts it): the receiving account is debited and the paying account
	/// credited, in the company's default period (or the date's, as 1-8 sets). DialogResult is OK
	/// once it is posted.
	/// </summary>
	internal class TransferFunds : VbxForm
	{
		private readonly TextBox txtFromAccount = new TextBox();
		private readonly TextBox txtToAccount = new TextBox();
		private readonly TextBox txtDate = new TextBox();
		private readonly TextBox txtAmount = new TextBox();
		private readonly TextBox txtTransactionNumber = new TextBox();
		private readonly TextBox txtDescription = new TextBox();
		private readonly Button btnPost = new Button();
		private readonly Button btnCancel = new Button();

		/// <summary>
		/// Fixed-size dialog. The date starts at MBDate.CurDte() and the description at "Transfer",
		/// and both stay editable.
		/// </summary>
		public TransferFunds()
		{
			Text = "Transfer Funds";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(360, 235);
			// Each AddField call moves top down by 30. Six fields starting at 12 leave top at 192,
			// so the buttons sit at 202 and end at 227, inside the 235-pixel client height.
			int top = 12;
			AddField("From Account", txtFromAccount, ref top, 80);
			AddField("To Account", txtToAccount, ref top, 80);
			AddField("Date", txtDate, ref top, 80);
			AddField("Amount", txtAmount, ref top, 100);
			AddField("Transaction#", txtTransactionNumber, ref top, 100);
			AddField("Description", txtDescription, ref top, 220);
			txtAmount.TextAlign = HorizontalAlignment.Right;
			txtDate.Text = MBDate.CurDte();
			txtDescription.Text = "Transfer";
			btnPost.Text = "&Post";
			btnPost.SetBounds(180, top + 10, 80, 25);
			btnPost.Click += Btn_Post_Click;
			btnCancel.Text = "Cancel";
			btnCancel.SetBounds(268, top + 10, 80, 25);
			btnCancel.DialogResult = DialogResult.Cancel;
			Controls.Add(btnPost);
			Controls.Add(btnCancel);
			// Enter runs the post handler. Escape and Cancel return DialogResult.Cancel without
			// running any check.
			AcceptButton = btnPost;
			CancelButton = btnCancel;
		}

		/// <summary>
		/// Puts a right-aligned caption at x 12 and the box at x 128 on the same row, then moves
		/// top down one row for the next call.
		/// </summary>
		private void AddField(string caption, TextBox box, ref int top, int width)
		{
			Label label = new Label { Text = caption, TextAlign = ContentAlignment.MiddleRight };
			label.SetBounds(12, top, 110, 20);
			box.SetBounds(128, top, width, 20);
			Controls.Add(label);
			Controls.Add(box);
			top += 30;
		}

		private void Btn_Post_Click(object sender, EventArgs e)
		{
			// The three numbers are read once here and used both for the checks and for the grid
			// lines, so the values checked are the values posted.
			decimal fromAccount = MBString.Str_Num_Val(txtFromAccount.Text);
			decimal toAccount = MBString.Str_Num_Val(txtToAccount.Text);
			decimal amount = MBString.Str_Num_Val(txtAmount.Text);

			// The entry is posted under the manual journal source, so a user bound by source
			// security must have that source in their list. Otherwise nothing else is checked.
			if (GLSourceSecurity.UserSubjectToGLSourceSecurity && !GLSourceSecurity.UserGLSourceAccessList.Contains((int)LedgerEntries.ManualJournal))
			{
				MBMessageBox.mbMsgBox("You need GL Transaction Source Security permission to post ledger transactions in this company.");
				return;
			}
			// Equal numbers would debit and credit the same account by the same amount. Focus
			// moves to To Account for correction.
			if (fromAccount == toAccount)
			{
				MBMessageBox.mbMsgBox("The accounts to transfer from and to must differ.");
				FormManager.Frm_Set_Fcs(txtToAccount);
				return;
			}
			// Zero and negative amounts stop here, so both grid lines always carry a positive
			// amount.
			if (amount <= 0)
			{
				MBMessageBox.mbMsgBox("Enter the amount to transfer.");
				FormManager.Frm_Set_Fcs(txtAmount);
				return;
			}
			// The date is checked before any connection is opened.
			if (!MBDate.MbIsDate(txtDate.Text))
			{
				MBMessageBox.mbMsgBox("Enter a valid date.");
				FormManager.Frm_Set_Fcs(txtDate);
				return;
			}

			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					// Both account checks share one connection. The from account is checked first,
					// so when both are wrong only its message shows.
					if (!IsCashAccount(connection, fromAccount))
					{
						MBMessageBox.mbMsgBox("The account to transfer from is not a valid bank account.");
						FormManager.Frm_Set_Fcs(txtFromAccount);
						return;
					}
					if (!IsCashAccount(connection, toAccount))
					{
						MBMessageBox.mbMsgBox("The account to transfer to is not a valid bank account.");
						FormManager.Frm_Set_Fcs(txtToAccount);
						return;
					}
					// Period and year form a pair. The override below replaces both together, or
					// neither.
					int period = LedgerProps.DefaultPeriod;
					int year = PeriodHelper.GetCurrentFiscalYear(connection);
					// As on the posting screens: with the period set from the transaction date
					// (lgrset.prddte), the date's period is used when it is open.
					int datePeriod, dateYear;
					if (GlobalConstants.UsePeriodSetFromDate && ZalriRix.MasterBuilder.Utilities.DateFunctions.CanChangePeriodToMatchTransactionDate(connection, period, year, txtDate.Text, out datePeriod, out dateYear))
					{
						period = datePeriod;
						year = dateYear;
					}
					// The lock is tested on the final pair, after any change taken from the date.
					if (PeriodHelper.Is_Period_Locked(connection, period, year))
					{
						MBMessageBox.mbMsgBox("The accounting period is closed; the transfer cannot be posted.");
						return;
					}

					// The header is a run of name, tab, value, tab. Status 1 and the manual
					// journal source are fixed values, and the entry date and user come from the
					// session rather than from the form.
					string header = "trnnum\t" + txtTransactionNumber.Text + "\t";
					header += "trndte\t" + txtDate.Text + "\t";
					header += "dscrpt\t" + txtDescription.Text + "\t";
					header += "status\t1\t";
					header += "srcnum\t" + ((int)LedgerEntries.ManualJournal).ToString() + "\t";
					header += "actprd\t" + period.ToString() + "\t";
					header += "postyr\t" + year.ToString() + "\t";
					header += "entdte\t" + MBDate.CurDte() + "\t";
					header += "usrnme\t" + GlobalConstants.CurUsr + "\t";
					// Grid lines as GL.Dbs_Lgr_Grd reads them: description, account, subaccount,
					// debit, credit, user field, one line to a carriage return.
					string lines = txtDescription.Text + "\t" + toAccount.ToString() + "\t0\t" + amount.ToString() + "\t0\t\r"
						+ txtDescription.Text + "\t" + fromAccount.ToString() + "\t0\t0\t" + amount.ToString() + "\t";

					// Example: moving 250 from account 1010 to 1020 gives one line with 1020,
					// debit 250, credit 0, and one with 1010, debit 0, credit 250. The entry
					// balances at 250.
					using (Transaction transaction = connection.BeginTransaction())
					{
						// Starts at 0 and is passed by ref to Dbs_Lgr_Rcd. This method does not
						// read it afterward.
						decimal ledgerReference = 0;
						string parentGuid;
						// Returns the record number and parent GUID that tie the grid lines to
						// this header, so this call must run before Dbs_Lgr_Grd.
						decimal record = ZalriRix.BusinessLogic.GL.Dbs_Lgr_Rcd(transaction, header, ref ledgerReference, out parentGuid);
						ZalriRix.BusinessLogic.GL.Dbs_Lgr_Grd(transaction, parentGuid, lines, record, period, year, LedgerProps.LgrDed);
						// Reached only when both calls return. If either throws, the using block
						// disposes the transaction without committing it.
						transaction.Commit();
					}
				}
			}
			catch (SQLException ex)
			{
				// Returns before DialogResult is set, so the dialog stays open with its entries
				// intact.
				MessageStrings.ShowSQLErrorMessage(ex.Message);
				return;
			}

			// Reached only after a commit, so the caller sees OK only for a posted transfer.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// True only when the account number is above 0 and its lgract row, looked up by recnum,
		/// has acttyp equal to AcctType.Asset1. Numbers of 0 or less are refused without a query.
		/// </summary>
		private static bool IsCashAccount(Connection connection, decimal account)
		{
			return account > 0 && MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", account.ToString(), "recnum")) == (int)AcctType.Asset1;
		}
	}
}
