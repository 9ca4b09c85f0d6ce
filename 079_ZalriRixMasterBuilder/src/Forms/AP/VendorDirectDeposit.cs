/*
 * Posts a bank-transfer payment for each vendor checked on the Frm4_3_2 list, then offers a file
 * of those transfers. The OK button checks permission, both dates and the cash account. It then
 * posts every checked row in one database transaction and builds one tab-separated text line per
 * vendor. After the commit it refreshes the vendor list and asks where to save the text. The
 * payment name ("ACH" here, "EFT" in the subclass) labels the caption, the save dialog, the
 * default file name and the messages.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.PathUtilities;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Posting;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	/// <summary>
	/// Pays the vendors checked on 4-3-2 Pay Vendors by bank transfer (ACH, or EFT in the UK
	/// edition), as Record External Payment pays one: each vendor's invoices are paid through
	/// LedgerProcessor.Lgr_Pst_Vnd_DirectDeposit from the cash account, numbered in one batch and
	/// dated on the deposit date, in one transaction. The transfers are then written to a
	/// tab-separated file for the bank: vendor, name, routing number (actpay.eftrtn), account
	/// (eftact), account type (eftcde), amount and deposit date.
	/// </summary>
	internal class VendorDirectDeposit : VbxForm
	{
		/// <summary>
		/// Cached form; DefInstance makes a new one whenever this is null or disposed, so callers
		/// get a usable form.
		/// </summary>
		private static VendorDirectDeposit m_DefInstance;

		/// <summary>The posting period and fiscal year 4-3-2 pays in.</summary>
		public int PrdSet;
		public int PostingYear;

		protected readonly string paymentName;
		private Label[] captions = new Label[4];
		private TextBox txtDate;
		private TextBox txtCash;
		private TextBox txtDeposit;
		private TextBox txtBatch;
		private Button btnOK;
		private Button btnCancel;

		public VendorDirectDeposit() : this("ACH")
		{
		}

		/// <summary>
		/// The name is only stored here; Load and OK read it later, so subclasses just pass a
		/// different string.
		/// </summary>
		protected VendorDirectDeposit(string paymentName)
		{
			this.paymentName = paymentName;
			InitializeComponent();
		}

		public static VendorDirectDeposit DefInstance
		{
			get
			{
				if (m_DefInstance == null || m_DefInstance.IsDisposed)
				{
					m_DefInstance = new VendorDirectDeposit();
				}
				return m_DefInstance;
			}
			set { m_DefInstance = value; }
		}

		private void InitializeComponent()
		{
			string[] names = { "Transaction date", "Cash account", "Deposit date", "Batch#" };
			this.txtDate = new TextBox();
			this.txtCash = new TextBox();
			this.txtDeposit = new TextBox();
			this.txtBatch = new TextBox();
			TextBox[] inputs = { txtDate, txtCash, txtDeposit, txtBatch };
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
			this.btnOK = new Button();
			this.btnOK.Location = new Point(102, 130);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel = new Button();
			this.btnCancel.Location = new Point(183, 130);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += (s, e) => this.Close();
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(270, 165);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Load += new EventHandler(this.VendorDirectDeposit_Load);
			this.ResumeLayout(false);
		}

		private void VendorDirectDeposit_Load(object sender, EventArgs e)
		{
			this.Text = "Pay Vendors by " + paymentName;
			txtDate.Text = MBDate.CurDte();
			txtDeposit.Text = MBDate.CurDte();
			// The default batch is ten digits from year to minute, so two runs within the same
			// minute propose the same batch.
			txtBatch.Text = DateTime.Now.ToString("yyMMddHHmm");
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave)) return;
			if (!MBDate.MbIsDate(txtDate.Text) || !MBDate.MbIsDate(txtDeposit.Text))
			{
				MBMessageBox.mbMsgBox("You need to enter valid transaction and deposit dates.");
				return;
			}
			decimal cashAccount = MBString.Str_Num_Val(txtCash.Text);
			ListView vendors = Frm4_3_2.DefInstance.listView1;
			// With no vendors checked the dialog closes without posting or writing a file.
			if (vendors.CheckedItems.Count == 0)
			{
				this.Close();
				return;
			}

			StringBuilder file = new StringBuilder("Vendor\tName\tRouting\tAccount\tAccount Type\tAmount\tDeposit Date\r\n");
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				// The account must exist in lgract with acttyp 1. This is checked before the
				// transaction opens, so nothing is posted against a wrong account.
				if ((int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", cashAccount.ToString(), "recnum")) != 1)
				{
					MBMessageBox.mbMsgBox("The cash account you entered is not valid.");
					txtCash.Focus();
					return;
				}
				Cursor.Current = Cursors.WaitCursor;
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						// Gives each vendor its own reference: batch "B7" posts the first vendor
						// as "B7-1" and the second as "B7-2", while the plain batch is passed too.
						int number = 0;
						foreach (ListViewItem vendorRow in vendors.CheckedItems)
						{
							number++;
							decimal vendor = MBString.Str_Num_Val(vendorRow.Text);
							// Column 2 holds the amount; the discount and invoice columns are
							// found by name, so the list must carry those named columns.
							decimal amount = MBString.Str_Num_Val(vendorRow.SubItems[2].Text);
							LedgerProcessor.Lgr_Pst_Vnd_DirectDeposit(transaction, txtDate.Text, txtBatch.Text.Trim() + "-" + number.ToString(), vendor, amount,
								MBString.Str_Num_Val(vendorRow.SubItems[vendors.Columns["VendDiscountAmount"].Index].Text),
								vendorRow.SubItems[vendors.Columns["VendInvoiceRecords"].Index].Text,
								vendorRow.SubItems[vendors.Columns["VendInvoiceRecordsToPayAmount"].Index].Text,
								cashAccount, PostingYear, PrdSet, txtBatch.Text.Trim(), txtDeposit.Text);

							// GetField returns the four fields tab-joined. Each Str_Nxt_Stx call
							// takes the leading field off bank, leaving eftcde in bank for the
							// account type column.
							string bank = MiddleMan.GetField(transaction, "actpay", "vndnme,eftrtn,eftact,eftcde", vendor.ToString(), "recnum");
							string name = MBString.Str_Nxt_Stx(ref bank, "\t").Trim();
							string routing = MBString.Str_Nxt_Stx(ref bank, "\t").Trim();
							string account = MBString.Str_Nxt_Stx(ref bank, "\t").Trim();
							file.Append(vendor.ToString() + "\t" + name + "\t" + routing + "\t" + account + "\t" + bank.Trim() + "\t" + amount.ToString("0.00") + "\t" + txtDeposit.Text + "\r\n");
						}
						// Commit runs only after every vendor posted. An SQLException returns
						// before the list refresh, the file and the completion message.
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Cursor.Current = Cursors.Default;
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
				Cursor.Current = Cursors.Default;
				Frm4_3_2.DefInstance.UpdateSetToPayList(connection);
			}

			string fileName = IO.FileIO.Fil_Fle_Nme_SaveFileDialog("*.txt", " " + paymentName + " Payments (*.txt)|*.txt", PathHelper.CompanyDataFolderUNC,
				"Save " + paymentName + " Payments File", paymentName + " " + txtBatch.Text.Trim() + ".txt");
			// A cancelled save dialog returns an empty name and no file is written, but the
			// posting is already committed and the completion message still shows.
			if (fileName.Length > 0)
			{
				using (IO.GenWriter writer = new IO.GenWriter(fileName))
				{
					writer.Write(file.ToString());
				}
			}
			MBMessageBox.mbMsgBox(paymentName + " payment posting is complete.");
			this.Close();
		}
	}

	/// <summary>The UK edition's name for the same bank transfer payment (4-3-2).</summary>
	internal class VendorEFT : VendorDirectDeposit
	{
		/// <summary>
		/// A separate cache is kept, and new hides the base DefInstance, so the ACH and EFT forms
		/// are distinct instances.
		/// </summary>
		private static VendorEFT m_DefInstance;

		public VendorEFT() : base("EFT")
		{
		}

		public static new VendorEFT DefInstance
		{
			get
			{
				if (m_DefInstance == null || m_DefInstance.IsDisposed)
				{
					m_DefInstance = new VendorEFT();
				}
				return m_DefInstance;
			}
			set { m_DefInstance = value; }
		}
	}
}
