using System;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	/// <summary>
	/// Moves money from one cash account to another (1-1 and 1-2, Transfer Funds): one posted
	/// ledger transaction (source 1, as 1-1 writes its entries) that credits the account the money
	/// leaves and debits the account it goes to, written with GL.Dbs_Lgr_Rcd and GL.Dbs_Lgr_Grd as
	/// the payment postings are. DialogResult is OK once it is posted.
	/// </summary>
	internal class TransferFunds : VbxForm
	{
		private Label[] captions = new Label[7];
		private TextBox txtFrom;
		private TextBox txtTo;
		private TextBox txtAmount;
		private TextBox txtDate;
		private TextBox txtNumber;
		private TextBox txtPeriod;
		private TextBox txtYear;
		private Button btnOK;
		private Button btnCancel;

		public TransferFunds()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			string[] names = { "From cash account", "To cash account", "Amount", "Transfer date", "Transaction#", "Period", "Fiscal year" };
			this.txtFrom = new TextBox();
			this.txtTo = new TextBox();
			this.txtAmount = new TextBox();
			this.txtDate = new TextBox();
			this.txtNumber = new TextBox();
			this.txtPeriod = new TextBox();
			this.txtYear = new TextBox();
			TextBox[] inputs = { txtFrom, txtTo, txtAmount, txtDate, txtNumber, txtPeriod, txtYear };
			this.SuspendLayout();
			for (int i = 0; i < inputs.Length; i++)
			{
				captions[i] = new Label();
				captions[i].Location = new Point(12, 15 + i * 28);
				captions[i].Size = new Size(120, 17);
				captions[i].Text = names[i];
				inputs[i].Location = new Point(138, 12 + i * 28);
				inputs[i].Size = new Size(120, 23);
				inputs[i].TabIndex = i;
				this.Controls.Add(captions[i]);
				this.Controls.Add(inputs[i]);
			}
			this.txtAmount.TextAlign = HorizontalAlignment.Right;
			this.btnOK = new Button();
			this.btnOK.Location = new Point(102, 214);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "Post";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel = new Button();
			this.btnCancel.Location = new Point(183, 214);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(270, 249);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Transfer Funds";
			this.Load += new EventHandler(this.TransferFunds_Load);
			this.ResumeLayout(false);
		}

		private void TransferFunds_Load(object sender, EventArgs e)
		{
			txtDate.Text = MBDate.CurDte();
			txtPeriod.Text = LedgerProps.DefaultPeriod.ToString();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				txtYear.Text = PeriodHelper.GetCurrentFiscalYear(connection).ToString();
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave)) return;
			decimal from = MBString.Str_Num_Val(txtFrom.Text);
			decimal to = MBString.Str_Num_Val(txtTo.Text);
			decimal amount = MBString.Str_Num_Val(txtAmount.Text);
			int period = (int)MBString.Str_Num_Val(txtPeriod.Text);
			int year = (int)MBString.Str_Num_Val(txtYear.Text);
			if (amount <= 0)
			{
				MBMessageBox.mbMsgBox("You need to enter the amount to transfer.");
				txtAmount.Focus();
				return;
			}
			if (!MBDate.MbIsDate(txtDate.Text))
			{
				MBMessageBox.mbMsgBox("You need to enter a valid transfer date.");
				txtDate.Focus();
				return;
			}
			Control periodControl = txtPeriod;
			if (MessageStrings.Pst_Msg(period, year, ref periodControl) == -1)
			{
				return;
			}

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				if (from == to || !IsCashAccount(connection, from) || !IsCashAccount(connection, to))
				{
					MBMessageBox.mbMsgBox("You need to enter two different cash accounts.");
					txtFrom.Focus();
					return;
				}
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						string description = "Transfer from " + from.ToString() + " to " + to.ToString();
						string header = "trnnum\t" + txtNumber.Text.Trim() + "\t"
							+ "trndte\t" + txtDate.Text.Trim() + "\t"
							+ "dscrpt\t" + description + "\t"
							+ "status\t1\t"
							+ "srcnum\t1\t"
							+ "actprd\t" + period.ToString() + "\t"
							+ "postyr\t" + year.ToString() + "\t"
							+ "entdte\t" + MBDate.CurDte() + "\t"
							+ "usrnme\t" + GlobalConstants.CurUsr + "\t";
						decimal ledgerRecord = 0;
						string ledgerId;
						decimal control = ZalriRix.BusinessLogic.GL.Dbs_Lgr_Rcd(transaction, header, ref ledgerRecord, out ledgerId);
						// Lines: description, account, subaccount, debit, credit.
						string lines = "Transfer Funds\t" + to.ToString() + "\t\t" + amount.ToString() + "\t0\r"
							+ "Transfer Funds\t" + from.ToString() + "\t\t0\t" + amount.ToString() + "\r";
						ZalriRix.BusinessLogic.GL.Dbs_Lgr_Grd(transaction, ledgerId, lines, control, period, year, LedgerProps.LgrDed);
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
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private static bool IsCashAccount(Connection connection, decimal account)
		{
			return account > 0 && (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", account.ToString(), "recnum")) == (int)AccountType.Cash;
		}
	}
}
