/*
 * Shows a grid of invoices that still carry holdback and returns the ones the user checks, with
 * the amount to bill for each, as text. The caller sets the public job, phase, vendor and rate
 * fields before showing the form. Load builds one parameterised query from those fields and fills
 * the grid, with every amount preset to the full holdback. OK commits any open cell edit and
 * checks each checked row's amount against its holdback. Only when every row passes and at least
 * one is checked does it store the lines and close with DialogResult.OK.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Picks the invoices whose holdback is billed now (3-2 Receivable Invoices and 4-2 Payable
	/// Invoices, Create Holdback Billing). It lists the invoices of the job (and phase) still
	/// holding holdback (retain not zero, not void): receivable invoices (acrinv), or with
	/// ConfigureForPayables the vendor's payable invoices (acpinv). Each checked invoice is billed
	/// for the amount in its Bill column, at most its holdback. OK returns them in
	/// ReturnBillingInfo, one line each (record number, invoice number, description, amount,
	/// tab-separated, lines ending with CR LF), the form the callers read.
	/// </summary>
	internal class HoldbackBilling : VbxForm
	{
		/// <summary>
		/// Parsed with MBString.Str_Num_Val on load; a value that parses to zero adds no job or
		/// phase filter.
		/// </summary>
		public string JobValue = string.Empty;
		public string PhaseValue = string.Empty;
		public decimal HoldbackRate;
		public bool ConfigureForPayables;
		/// <summary>The vendor of a payables holdback billing, as 4-2's vendor field shows it.</summary>
		public string VendorValue = string.Empty;

		/// <summary>The chosen invoices, as described above; empty until OK.</summary>
		public string ReturnBillingInfo = string.Empty;

		private Label lblInstruction;
		/// <summary>
		/// The hidden recnum column carries each invoice's record number into the returned lines.
		/// </summary>
		private DataGridView grid;
		private Button btnOK;
		private Button btnCancel;

		public HoldbackBilling()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblInstruction = new Label();
			this.grid = new DataGridView();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.lblInstruction.Location = new Point(12, 9);
			this.lblInstruction.Size = new Size(600, 34);

			this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.grid.Location = new Point(12, 46);
			this.grid.Size = new Size(600, 300);
			this.grid.AllowUserToAddRows = false;
			this.grid.AllowUserToDeleteRows = false;
			this.grid.RowHeadersVisible = false;
			this.grid.TabIndex = 0;
			this.grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "bill", HeaderText = "Bill", Width = 40 });
			this.grid.Columns.Add("recnum", "Record#");
			this.grid.Columns.Add("invnum", "Invoice#");
			this.grid.Columns.Add("dscrpt", "Description");
			this.grid.Columns.Add("retain", "Holdback");
			this.grid.Columns.Add("amount", "Amount to Bill");
			this.grid.Columns["recnum"].Visible = false;
			this.grid.Columns["invnum"].ReadOnly = true;
			this.grid.Columns["dscrpt"].ReadOnly = true;
			this.grid.Columns["dscrpt"].Width = 220;
			this.grid.Columns["retain"].ReadOnly = true;
			this.grid.Columns["retain"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.grid.Columns["amount"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

			this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnOK.Location = new Point(456, 356);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.TabIndex = 1;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCancel.Location = new Point(537, 356);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TabIndex = 2;
			this.btnCancel.DialogResult = DialogResult.Cancel;

			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(624, 391);
			this.Controls.AddRange(new Control[] { lblInstruction, grid, btnOK, btnCancel });
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Create Holdback Billing";
			this.Load += new EventHandler(this.HoldbackBilling_Load);
			this.ResumeLayout(false);
		}

		private void HoldbackBilling_Load(object sender, EventArgs e)
		{
			// Cleared first so an instance shown again never hands back an earlier selection.
			ReturnBillingInfo = string.Empty;
			decimal job = MBString.Str_Num_Val(JobValue);
			decimal phase = MBString.Str_Num_Val(PhaseValue);
			string table = ConfigureForPayables ? "acpinv" : "acrinv";
			string sql = "Select recnum, invnum, dscrpt, retain From " + table + " Where retain <> 0 And status < 5";
			DataTable invoices;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				if (job != 0)
				{
					sql += " And jobnum = @jobnum";
					command.SetParameter("@jobnum", job);
				}
				// Phase narrows only receivable invoices; for payables the vendor filter always
				// applies, even when VendorValue parses to zero.
				if (!ConfigureForPayables && phase != 0)
				{
					sql += " And phsnum = @phsnum";
					command.SetParameter("@phsnum", phase);
				}
				if (ConfigureForPayables)
				{
					sql += " And vndnum = @vndnum";
					command.SetParameter("@vndnum", MBString.Str_Num_Val(VendorValue));
				}
				invoices = command.FillTable(sql + " Order By recnum");
			}

			// The "0.####" format drops trailing zeros, so a HoldbackRate of 10.50 shows as
			// "10.5%", and a zero rate leaves that part out.
			lblInstruction.Text = (ConfigureForPayables ? "Payable invoices of vendor " + MBString.Str_Num_Val(VendorValue).ToString() : "Receivable invoices")
				+ (job != 0 ? " for job " + job.ToString() : string.Empty) + " holding holdback"
				+ (HoldbackRate != 0 ? " (holdback rate " + HoldbackRate.ToString("0.####") + "%)" : string.Empty)
				+ ". Check the invoices to bill and change the amounts as needed.";
			grid.Rows.Clear();
			foreach (DataRow invoice in invoices.Rows)
			{
				decimal retain = invoice["retain"] == DBNull.Value ? 0 : Convert.ToDecimal(invoice["retain"]);
				// Both the Holdback and Amount to Bill cells start as the formatted holdback, so a
				// checked row bills the whole holdback unless its amount is edited.
				grid.Rows.Add(false, Convert.ToString(invoice["recnum"]), Convert.ToString(invoice["invnum"]).Trim(),
					Convert.ToString(invoice["dscrpt"]).Trim(), MBString.Str_Fmt_Cur(retain), MBString.Str_Fmt_Cur(retain));
			}
			if (grid.Rows.Count == 0)
			{
				MBMessageBox.mbMsgBox("No invoices with holdback were found.");
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Commits the cell being edited, so a checkbox or amount changed just before clicking
			// OK is read.
			grid.EndEdit();
			StringBuilder lines = new StringBuilder();
			foreach (DataGridViewRow row in grid.Rows)
			{
				if (!Convert.ToBoolean(row.Cells["bill"].Value))
				{
					continue;
				}
				// Parses the formatted currency text back into a number.
				decimal holdback = MBString.Str_Num_Val(Convert.ToString(row.Cells["retain"].Value));
				decimal amount = MBString.Str_Num_Val(Convert.ToString(row.Cells["amount"].Value));
				// The amount billed has the holdback's sign and is not larger than it.
				if (amount == 0 || Math.Sign(amount) != Math.Sign(holdback) || Math.Abs(amount) > Math.Abs(holdback))
				{
					// With a holdback of 500, an amount of 200 passes, 600 is too large, -200 has
					// the wrong sign and 0 is refused; the first failing row stops OK and nothing
					// is returned.
					MBMessageBox.mbMsgBox("The amount to bill for invoice " + Convert.ToString(row.Cells["invnum"].Value) + " needs to be between zero and its holdback of " + MBString.Str_Fmt_Cur(holdback) + ".");
					grid.CurrentCell = row.Cells["amount"];
					return;
				}
				lines.Append(Convert.ToString(row.Cells["recnum"].Value) + "\t" + Convert.ToString(row.Cells["invnum"].Value) + "\t"
					+ Convert.ToString(row.Cells["dscrpt"].Value) + "\t" + amount.ToString() + GlobalConstants.CrtLnf);
			}
			// Nothing checked leaves the form open.
			if (lines.Length == 0)
			{
				MBMessageBox.mbMsgBox("You need to check at least one invoice to bill.");
				return;
			}
			ReturnBillingInfo = lines.ToString();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
