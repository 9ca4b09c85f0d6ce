/*
 * Shown before a statement run. On load it fills the date, the finance charge period and year, and
 * the name from ReceivableReports, or from current defaults when those are unset. It shows only
 * the boxes the run needs, and OK writes the values back. Any close without OK sets
 * ReceivableReports.FinPrd to -1. Every close clears GetStatementName and HasStatementToEmail, so
 * the caller must set them before each showing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.DateUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Reporting.CodedReports;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Asks for the values a statement run needs (3-4 statements): the statement date, the period
	/// and year finance charges post to when the run posts them, and the name printed on the
	/// statements when the form design shows one. They go to ReceivableReports (StmDte, FinPrd,
	/// FinYear, StatementName); Cancel sets FinPrd to -1, which stops the run.
	/// </summary>
	internal class StatementVariables : VbxForm
	{
		private static StatementVariables m_vb6FormDefInstance;

		private Label lblDate;
		private TextBox txtDate;
		private Label lblPeriod;
		private NumericUpDown updPeriod;
		private Label lblYear;
		private NumericUpDown updYear;
		private Label lblName;
		private TextBox txtName;
		private Label lblEmail;
		private Button cmd_OK;
		private Button cmd_Cancel;
		/// <summary>
		/// Set only by OK and read in FormClosing to tell OK from any other close.
		/// </summary>
		private bool _accepted;

		// Set by the run when the form design prints the name of the person sending statements.
		public bool GetStatementName { get; set; }

		// Set by the run when some of the statements go out by e-mail.
		public bool HasStatementToEmail { get; set; }

		public static StatementVariables DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new StatementVariables();
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public StatementVariables()
		{
			InitializeComponent();
		}

		private void StatementVariables_Load(object sender, EventArgs e)
		{
			_accepted = false;
			// A date kept from an earlier run is reused; otherwise today's date from MBDate.CurDte
			// is shown.
			txtDate.Text = ReceivableReports.StmDte.Trim().Length > 0 ? ReceivableReports.StmDte : MBDate.CurDte();

			bool postsFinanceCharges = GlobalConstants.IsStatementPostFinanceCharge;
			lblPeriod.Visible = updPeriod.Visible = lblYear.Visible = updYear.Visible = postsFinanceCharges;
			// A FinPrd of 0, or -1 left by a cancel, falls back to GlobalConstants.PstPer.
			int period = ReceivableReports.FinPrd > 0 ? ReceivableReports.FinPrd : GlobalConstants.PstPer;
			// Clamped because NumericUpDown.Value throws outside Minimum..Maximum. Example: 0
			// becomes 1 and 13 becomes 12.
			updPeriod.Value = Math.Max(updPeriod.Minimum, Math.Min(updPeriod.Maximum, period));
			// Falls back to PstYear and then to the current year. The next line clamps the value
			// to 1900..9999.
			int year = ReceivableReports.FinYear > 0 ? ReceivableReports.FinYear : (GlobalConstants.PstYear > 0 ? GlobalConstants.PstYear : DateTime.Today.Year);
			updYear.Value = Math.Max(updYear.Minimum, Math.Min(updYear.Maximum, year));

			lblName.Visible = txtName.Visible = GetStatementName;
			txtName.Text = ReceivableReports.StatementName;
			lblEmail.Visible = HasStatementToEmail;
		}

		private void cmd_OK_Click(object sender, EventArgs e)
		{
			// An empty result from MBDate.FormatDate is treated as an invalid date and keeps the
			// window open.
			string date = MBDate.FormatDate(txtDate.Text.Trim());
			if (date.Length == 0)
			{
				MBMessageBox.mbMsgBox("Unable to continue. Enter a valid statement date.");
				txtDate.Focus();
				return;
			}
			ReceivableReports.StmDte = date;
			// 0 when the run posts no finance charges, which keeps it distinct from the -1 set on
			// cancel.
			ReceivableReports.FinPrd = GlobalConstants.IsStatementPostFinanceCharge ? (int)updPeriod.Value : 0;
			ReceivableReports.FinYear = GlobalConstants.IsStatementPostFinanceCharge ? (int)updYear.Value : 0;
			if (GetStatementName)
			{
				// When no name was asked for, the earlier StatementName stays as it was.
				ReceivableReports.StatementName = txtName.Text.Trim();
			}
			_accepted = true;
			Close();
		}

		private void cmd_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void StatementVariables_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Runs for Cancel, Escape and the title bar close alike.
			if (!_accepted)
			{
				ReceivableReports.FinPrd = -1;
			}
			// The flags are set again by the next run that needs them.
			GetStatementName = false;
			HasStatementToEmail = false;
		}

		private void InitializeComponent()
		{
			lblDate = new Label();
			txtDate = new TextBox();
			lblPeriod = new Label();
			updPeriod = new NumericUpDown();
			lblYear = new Label();
			updYear = new NumericUpDown();
			lblName = new Label();
			txtName = new TextBox();
			lblEmail = new Label();
			cmd_OK = new Button();
			cmd_Cancel = new Button();
			((System.ComponentModel.ISupportInitialize)updPeriod).BeginInit();
			((System.ComponentModel.ISupportInitialize)updYear).BeginInit();
			this.SuspendLayout();
			lblDate.AutoSize = true;
			lblDate.Location = new Point(12, 15);
			lblDate.Text = "Statement date";
			txtDate.Location = new Point(160, 12);
			txtDate.Size = new Size(100, 20);
			txtDate.TabIndex = 0;
			lblPeriod.AutoSize = true;
			lblPeriod.Location = new Point(12, 41);
			lblPeriod.Text = "Finance charge period";
			updPeriod.Location = new Point(160, 38);
			updPeriod.Minimum = 1;
			updPeriod.Maximum = 12;
			updPeriod.Size = new Size(60, 20);
			updPeriod.TabIndex = 1;
			lblYear.AutoSize = true;
			lblYear.Location = new Point(12, 67);
			lblYear.Text = "Finance charge year";
			updYear.Location = new Point(160, 64);
			updYear.Minimum = 1900;
			updYear.Maximum = 9999;
			updYear.Size = new Size(60, 20);
			updYear.TabIndex = 2;
			lblName.AutoSize = true;
			lblName.Location = new Point(12, 93);
			lblName.Text = "Name on statements";
			txtName.Location = new Point(160, 90);
			txtName.Size = new Size(200, 20);
			txtName.TabIndex = 3;
			lblEmail.AutoSize = true;
			lblEmail.Location = new Point(12, 119);
			lblEmail.Text = "Statements to e-mail are sent after printing.";
			cmd_OK.Location = new Point(204, 144);
			cmd_OK.Size = new Size(75, 25);
			cmd_OK.TabIndex = 4;
			cmd_OK.Text = "OK";
			cmd_OK.Click += new EventHandler(cmd_OK_Click);
			cmd_Cancel.Location = new Point(285, 144);
			cmd_Cancel.Size = new Size(75, 25);
			cmd_Cancel.TabIndex = 5;
			cmd_Cancel.Text = "Cancel";
			cmd_Cancel.Click += new EventHandler(cmd_Cancel_Click);
			this.AcceptButton = cmd_OK;
			this.CancelButton = cmd_Cancel;
			this.ClientSize = new Size(372, 181);
			this.Controls.AddRange(new Control[] { lblDate, txtDate, lblPeriod, updPeriod, lblYear, updYear, lblName, txtName, lblEmail, cmd_OK, cmd_Cancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StatementVariables";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Statement Variables";
			this.Load += new EventHandler(StatementVariables_Load);
			this.FormClosing += new FormClosingEventHandler(StatementVariables_FormClosing);
			((System.ComponentModel.ISupportInitialize)updPeriod).EndInit();
			((System.ComponentModel.ISupportInitialize)updYear).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
