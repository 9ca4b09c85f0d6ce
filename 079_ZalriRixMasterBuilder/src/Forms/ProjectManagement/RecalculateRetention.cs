/*
 * Takes a retention rate from the user and, on OK, rewrites the retain column of the matching open
 * invoices with one parameterized UPDATE, then reports how many rows changed. The calling screen
 * sets CallFrm, mstrContractNum and mcurRetentionRate before showing the window. Load uses them to
 * fill the rate box and the instruction text, and IsPayables picks the table and key column for
 * the update.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Recalculates the retention held on the open invoices of one contract at a rate: from 6-7-1
	/// Subcontracts (CallFrm "6-7-1") the payable invoices of the subcontract (acpinv.ctcnum =
	/// mstrContractNum), from 3-5 Jobs (CallFrm "3-5") the receivable invoices of the job
	/// (acrinv.jobnum = mstrContractNum). Open invoices are those below status 4 (paid), as the
	/// maintenance routines count them. Each gets retain = invoice total × rate / 100, rounded to
	/// cents. The rate starts at mcurRetentionRate and can be changed before OK.
	/// </summary>
	internal class RecalculateRetention : VbxForm
	{
		private static RecalculateRetention m_DefInstance;

		/// <summary>The screen that opened the window: "6-7-1" or "3-5".</summary>
		public string CallFrm = string.Empty;
		/// <summary>The subcontract number, or the job number from 3-5.</summary>
		public string mstrContractNum = string.Empty;
		/// <summary>The retention rate offered, in percent.</summary>
		public decimal mcurRetentionRate;

		private Label lblInstruction;
		private Label lblRate;
		private TextBox txtRate;
		private Button btnOK;
		private Button btnCancel;

		public RecalculateRetention()
		{
			InitializeComponent();
		}

		public static RecalculateRetention DefInstance
		{
			get
			{
				if (m_DefInstance == null || m_DefInstance.IsDisposed)
				{
					m_DefInstance = new RecalculateRetention();
				}
				return m_DefInstance;
			}
			set { m_DefInstance = value; }
		}

		private void InitializeComponent()
		{
			this.lblInstruction = new Label();
			this.lblRate = new Label();
			this.txtRate = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.lblInstruction.Location = new Point(12, 9);
			this.lblInstruction.Size = new Size(330, 48);

			this.lblRate.Location = new Point(12, 66);
			this.lblRate.Size = new Size(110, 17);
			this.lblRate.Text = "Retention rate %";

			this.txtRate.Location = new Point(128, 63);
			this.txtRate.Size = new Size(80, 23);
			this.txtRate.TabIndex = 0;

			this.btnOK.Location = new Point(186, 98);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.btnCancel.Location = new Point(267, 98);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(354, 133);
			this.Controls.Add(this.lblInstruction);
			this.Controls.Add(this.lblRate);
			this.Controls.Add(this.txtRate);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Recalculate Retention";
			this.Load += new EventHandler(this.RecalculateRetention_Load);
			this.ResumeLayout(false);
		}

		private bool IsPayables
		{
			// Any CallFrm other than "6-7-1", including an empty one, takes the receivable path.
			get { return CallFrm == "6-7-1"; }
		}

		private void RecalculateRetention_Load(object sender, EventArgs e)
		{
			// The "0.####" format drops trailing zeros, so 10 shows as "10" and 7.5 as "7.5".
			txtRate.Text = mcurRetentionRate.ToString("0.####");
			lblInstruction.Text = IsPayables
				? "The retention on the open payable invoices of subcontract " + mstrContractNum + " will be recalculated at this rate."
				: "The retention on the open receivable invoices of job " + mstrContractNum + " will be recalculated at this rate.";
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			decimal rate = MBString.Str_Num_Val(txtRate.Text);
			// Both ends are allowed: 0 clears retention and 100 retains the whole invoice total.
			if (rate < 0 || rate > 100)
			{
				MBMessageBox.mbMsgBox("The retention rate needs to be from 0 to 100.");
				return;
			}
			// With no contract number the window closes without touching the database or showing a
			// message.
			if (mstrContractNum.Trim().Length == 0)
			{
				this.Close();
				return;
			}

			string table = IsPayables ? "acpinv" : "acrinv";
			string keyField = IsPayables ? "ctcnum" : "jobnum";
			int updated = 0;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					using (Command command = transaction.CreateCommand())
					{
						command.SetParameter("@rate", rate);
						// Subcontract numbers are matched as trimmed text, while job numbers are
						// matched as the number Str_Num_Val reads from the text.
						command.SetParameter("@contract", IsPayables ? mstrContractNum.Trim() : MBString.Str_Num_Val(mstrContractNum));
						// Only the table and column names are joined into the SQL text, and both
						// come from the fixed strings above; the rate and contract go in as
						// parameters. For example, invttl 1234.56 at rate 10 gives 123.456, which
						// is stored as 123.46.
						updated = command.ExecuteNonQuery("Update " + table + " Set retain = Round(invttl * @rate / 100, 2) Where " + keyField + " = @contract And status < 4");
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					// On a database error the window stays open, and this code commits nothing.
					return;
				}
			}
			// updated is the row count that ExecuteNonQuery returned, so zero matching invoices
			// reports "0 invoices".
			MBMessageBox.mbMsgBox(updated == 1 ? "Retention recalculated on one invoice." : "Retention recalculated on " + updated.ToString() + " invoices.");
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
