/*
 * Works in one of two modes, chosen by the _ledgerReference value set before the form is shown. In
 * view mode it fills read-only boxes from the elcrcp row. In entry mode it starts from Frm3_3's
 * manualReceipt fields and writes back to them. The accepted flag is reset on each load and set
 * only by a valid OK, and on close it decides whether the entry counts as cancelled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.AR;

namespace ZalriRix.MasterBuilder.Forms.GL
{
	/// <summary>
	/// An electronic (card or bank) receipt. With _ledgerReference set (1-3 View Credit Card
	/// Receipt) it shows, read-only, the receipt stored for that ledger transaction in elcrcp.
	/// Otherwise (3-3-2 Post Manual Entry) it asks for a receipt taken outside the program: OK
	/// writes the date, reference, payor, payment type, last four digits and posting period into
	/// the manualReceipt fields of 3-3's default instance; Cancel leaves the date empty.
	/// </summary>
	internal class ElectronicReceipt : VbxForm
	{
		private static ElectronicReceipt m_DefInstance;

		/// <summary>The ledger record (lgrrec) whose stored receipt is shown; 0 to enter one.</summary>
		public decimal _ledgerReference;

		private bool accepted;

		private Label[] captions = new Label[7];
		private TextBox txtDate;
		private TextBox txtReference;
		private TextBox txtPayor;
		private ComboBox cmbPaymentType;
		private TextBox txtLast4;
		private TextBox txtPeriod;
		private TextBox txtYear;
		private Button btnOK;
		private Button btnCancel;

		public ElectronicReceipt()
		{
			InitializeComponent();
		}

		public static ElectronicReceipt DefInstance
		{
			get
			{
				if (m_DefInstance == null || m_DefInstance.IsDisposed)
				{
					m_DefInstance = new ElectronicReceipt();
				}
				return m_DefInstance;
			}
			set { m_DefInstance = value; }
		}

		private void InitializeComponent()
		{
			string[] names = { "Receipt date", "Reference#", "Payor", "Payment type", "Last 4 digits", "Period", "Year" };
			this.txtDate = new TextBox();
			this.txtReference = new TextBox();
			this.txtPayor = new TextBox();
			this.cmbPaymentType = new ComboBox();
			this.txtLast4 = new TextBox();
			this.txtPeriod = new TextBox();
			this.txtYear = new TextBox();
			Control[] inputs = { txtDate, txtReference, txtPayor, cmbPaymentType, txtLast4, txtPeriod, txtYear };
			this.SuspendLayout();
			for (int i = 0; i < names.Length; i++)
			{
				captions[i] = new Label();
				captions[i].Location = new Point(12, 15 + i * 28);
				captions[i].Size = new Size(100, 17);
				captions[i].Text = names[i];
				inputs[i].Location = new Point(118, 12 + i * 28);
				inputs[i].Size = new Size(i >= 4 ? 60 : 220, 23);
				inputs[i].TabIndex = i;
				this.Controls.Add(captions[i]);
				this.Controls.Add(inputs[i]);
			}
			this.cmbPaymentType.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbPaymentType.Items.AddRange(new object[] { "Visa", "MasterCard", "American Express", "Discover", "Bank Account" });
			this.txtLast4.MaxLength = 4;

			this.btnOK = new Button();
			this.btnOK.Location = new Point(182, 214);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.TabIndex = 7;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel = new Button();
			this.btnCancel.Location = new Point(263, 214);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TabIndex = 8;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(350, 249);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Electronic Receipt";
			this.Load += new EventHandler(this.ElectronicReceipt_Load);
			this.ResumeLayout(false);
		}

		private bool IsViewing
		{
			get { return _ledgerReference > 0; }
		}

		private void ElectronicReceipt_Load(object sender, EventArgs e)
		{
			// Reset each time because the DefInstance can be shown again; a leftover true would
			// stop a later cancel from clearing the date.
			accepted = false;
			if (IsViewing)
			{
				ShowStoredReceipt();
				return;
			}
			Frm3_3 receipts = Frm3_3.DefInstance;
			// An empty stored date falls back to today's date.
			txtDate.Text = receipts.manualReceiptDate.Length > 0 ? receipts.manualReceiptDate : MBDate.CurDte();
			txtReference.Text = receipts.manualReceiptVANReference;
			txtPayor.Text = receipts.manualReceiptCardHolderName;
			cmbPaymentType.Text = receipts.manualReceiptPaymentType;
			txtLast4.Text = receipts.manualReceiptLast4;
			txtPeriod.Text = receipts.manualReceiptPeriod.ToString();
			txtYear.Text = receipts.manualReceiptYear.ToString();
		}

		/// <summary>The receipt stored for the ledger transaction, shown read-only.</summary>
		private void ShowStoredReceipt()
		{
			this.Text = "Electronic Receipt for Ledger Transaction " + _ledgerReference.ToString();
			string receipt;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The six fields come back tab-separated in the listed order, and the lines below
				// peel them off with Str_Nxt_Stx; after five calls receipt holds only paymnt.
				receipt = MiddleMan.GetField(connection, "elcrcp", "dtetim,vanref,payor_,paytyp,last4_,paymnt", _ledgerReference.ToString(), "lgrrec");
			}
			// A missing receipt is only reported: the boxes are still filled, just with empty
			// values.
			if (receipt.Replace("\t", string.Empty).Trim().Length == 0)
			{
				MBMessageBox.mbMsgBox("No electronic receipt is stored for this transaction.");
			}
			txtDate.Text = MBString.Str_Nxt_Stx(ref receipt, "\t").Trim();
			txtReference.Text = MBString.Str_Nxt_Stx(ref receipt, "\t").Trim();
			txtPayor.Text = MBString.Str_Nxt_Stx(ref receipt, "\t").Trim();
			// DropDown lets the box show a stored type that is not in the fixed list, which
			// DropDownList would not allow.
			cmbPaymentType.DropDownStyle = ComboBoxStyle.DropDown;
			cmbPaymentType.Text = MBString.Str_Nxt_Stx(ref receipt, "\t").Trim();
			txtLast4.Text = MBString.Str_Nxt_Stx(ref receipt, "\t").Trim();
			// The Period row is reused for the amount, widened and currency-formatted, and the
			// Year row is hidden.
			captions[5].Text = "Amount";
			txtPeriod.Size = new Size(120, 23);
			txtPeriod.Text = MBString.Str_Fmt_Cur(MBString.Str_Num_Val(receipt));
			captions[6].Visible = false;
			txtYear.Visible = false;
			foreach (Control control in new Control[] { txtDate, txtReference, txtPayor, cmbPaymentType, txtLast4, txtPeriod })
			{
				control.Enabled = false;
			}
			btnOK.Visible = false;
			btnCancel.Text = "Close";
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (!MBDate.MbIsDate(txtDate.Text))
			{
				MBMessageBox.mbMsgBox("You need to enter a valid receipt date.");
				txtDate.Focus();
				return;
			}
			// The cast truncates, so "3.7" gives period 3; a period outside 1 to 12, or a year of
			// 0 or less, is refused.
			int period = (int)MBString.Str_Num_Val(txtPeriod.Text);
			int year = (int)MBString.Str_Num_Val(txtYear.Text);
			if (period < 1 || period > 12 || year <= 0)
			{
				MBMessageBox.mbMsgBox("You need to enter a valid posting period and year.");
				txtPeriod.Focus();
				return;
			}
			if (cmbPaymentType.Text.Length == 0)
			{
				MBMessageBox.mbMsgBox("You need to select the payment type.");
				cmbPaymentType.Focus();
				return;
			}
			// Reached only after all three checks pass; a refusal returns with the focus on the
			// faulty box and leaves Frm3_3 untouched.
			Frm3_3 receipts = Frm3_3.DefInstance;
			receipts.manualReceiptDate = txtDate.Text.Trim();
			receipts.manualReceiptVANReference = txtReference.Text.Trim();
			receipts.manualReceiptCardHolderName = txtPayor.Text.Trim();
			receipts.manualReceiptPaymentType = cmbPaymentType.Text;
			receipts.manualReceiptLast4 = txtLast4.Text.Trim();
			receipts.manualReceiptPeriod = period;
			receipts.manualReceiptYear = year;
			accepted = true;
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Runs on every close, including Cancel, Escape and the title-bar button, so all of them
		/// follow the same cancel rule.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// Closing without OK tells 3-3 the entry was cancelled.
			if (!IsViewing && !accepted)
			{
				Frm3_3.DefInstance.manualReceiptDate = string.Empty;
			}
			// The next opening starts in entry mode unless a caller sets a ledger record again.
			_ledgerReference = 0;
			base.OnFormClosed(e);
		}
	}
}
