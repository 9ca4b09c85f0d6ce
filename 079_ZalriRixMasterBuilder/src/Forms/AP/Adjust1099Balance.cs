/*
 * A dialog that shows a vendor's 1099 balance for the year of a date and writes the difference to
 * a typed correct balance as one vndbal row. Loading fills in the vendor name, today's date and
 * the current balance, and leaving the date box refreshes that balance. Callers set vendorRecord
 * before showing the form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	/// <summary>
	/// Sets a vendor's 1099 balance for a calendar year (4-4 Vendors, Options). It shows the
	/// balance the year has now (DBFunctions.GetVendor1099Balances) and stores the difference to
	/// the balance entered as an adjustment dated on the entered date (vndbal: vndnum, trndte,
	/// balnce), the records 4-4's Correct 1099 Adjustments later re-dates or deletes.
	/// </summary>
	internal class Adjust1099Balance : VbxForm
	{
		/// <summary>
		/// DefInstance creates this form when first used, reuses it, and makes a new one once it is
		/// disposed.
		/// </summary>
		private static Adjust1099Balance m_DefInstance;

		/// <summary>The vendor (actpay.recnum) whose balance is adjusted.</summary>
		public decimal vendorRecord;

		private Label lblVendor;
		private Label lblDate;
		private TextBox txtDate;
		private Label lblCurrent;
		private TextBox txtCurrent;
		private Label lblNew;
		private TextBox txtNew;
		private Button btnOK;
		private Button btnCancel;

		public Adjust1099Balance()
		{
			InitializeComponent();
		}

		public static Adjust1099Balance DefInstance
		{
			get
			{
				if (m_DefInstance == null || m_DefInstance.IsDisposed)
				{
					m_DefInstance = new Adjust1099Balance();
				}
				return m_DefInstance;
			}
			set { m_DefInstance = value; }
		}

		private void InitializeComponent()
		{
			this.lblVendor = new Label();
			this.lblDate = new Label();
			this.txtDate = new TextBox();
			this.lblCurrent = new Label();
			this.txtCurrent = new TextBox();
			this.lblNew = new Label();
			this.txtNew = new TextBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.lblVendor.Location = new Point(12, 9);
			this.lblVendor.Size = new Size(330, 17);
			this.lblDate.Location = new Point(12, 38);
			this.lblDate.Size = new Size(130, 17);
			this.lblDate.Text = "Adjustment date";
			this.txtDate.Location = new Point(148, 35);
			this.txtDate.Size = new Size(100, 23);
			this.txtDate.TabIndex = 0;
			this.txtDate.Leave += new EventHandler(this.txtDate_Leave);
			this.lblCurrent.Location = new Point(12, 66);
			this.lblCurrent.Size = new Size(130, 17);
			this.lblCurrent.Text = "Current balance";
			this.txtCurrent.Location = new Point(148, 63);
			this.txtCurrent.Size = new Size(100, 23);
			this.txtCurrent.Enabled = false;
			this.txtCurrent.TextAlign = HorizontalAlignment.Right;
			this.lblNew.Location = new Point(12, 94);
			this.lblNew.Size = new Size(130, 17);
			this.lblNew.Text = "Correct balance";
			this.txtNew.Location = new Point(148, 91);
			this.txtNew.Size = new Size(100, 23);
			this.txtNew.TabIndex = 1;
			this.txtNew.TextAlign = HorizontalAlignment.Right;

			this.btnOK.Location = new Point(186, 126);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.TabIndex = 2;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.Location = new Point(267, 126);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Click += (s, e) => this.Close();

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(354, 161);
			this.Controls.AddRange(new Control[] { lblVendor, lblDate, txtDate, lblCurrent, txtCurrent, lblNew, txtNew, btnOK, btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Adjust 1099 Balance";
			this.Load += new EventHandler(this.Adjust1099Balance_Load);
			this.ResumeLayout(false);
		}

		private void Adjust1099Balance_Load(object sender, EventArgs e)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				lblVendor.Text = "Vendor# " + vendorRecord.ToString() + " - " + MiddleMan.GetField(connection, "actpay", "vndnme", vendorRecord.ToString(), "recnum").Trim();
			}
			txtDate.Text = MBDate.CurDte();
			txtNew.Text = string.Empty;
			ShowCurrentBalance();
		}

		private void txtDate_Leave(object sender, EventArgs e)
		{
			ShowCurrentBalance();
		}

		/// <summary>The 1099 balance of the calendar year of the entered date.</summary>
		private decimal CurrentBalance()
		{
			// An invalid date gives a balance of 0.
			if (!MBDate.MbIsDate(txtDate.Text))
			{
				return 0;
			}
			int year = MBDate.GetDateTime(txtDate.Text).Year;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				decimal balance;
				// A year with no entry leaves balance at 0.
				DBFunctions.GetVendor1099Balances(connection, vendorRecord).TryGetValue(year, out balance);
				return balance;
			}
		}

		private void ShowCurrentBalance()
		{
			txtCurrent.Text = MBString.Str_Fmt_Cur(CurrentBalance());
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// When Sec_Msg returns true for the save permission, nothing is saved.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave)) return;
			if (vendorRecord <= 0)
			{
				MBMessageBox.mbMsgBox("You need to first select a vendor.");
				return;
			}
			if (!MBDate.MbIsDate(txtDate.Text))
			{
				MBMessageBox.mbMsgBox("You need to enter a valid adjustment date.");
				txtDate.Focus();
				return;
			}
			if (txtNew.Text.Trim().Length == 0)
			{
				MBMessageBox.mbMsgBox("You need to enter the correct balance.");
				txtNew.Focus();
				return;
			}
			// For example, a current balance of 1200 and a correct balance of 1000 store -200. A
			// difference of 0 closes the dialog without writing.
			decimal adjustment = MBString.Str_Num_Val(txtNew.Text) - CurrentBalance();
			if (adjustment == 0)
			{
				this.Close();
				return;
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					// Looks up the vendor's _idnum before the transaction opens; the new row uses
					// it as its _idref parent link.
					string vendorId = MiddleMan.GetField(connection, "actpay", "_idnum", vendorRecord.ToString(), "recnum");
					using (Transaction transaction = connection.BeginTransaction())
					{
						List<RecordDataInfo> record = new List<RecordDataInfo>();
						record.Add(new RecordDataInfo("_idref", vendorId));
						record.Add(new RecordDataInfo("vndnum", vendorRecord.ToString()));
						// The date is stored as typed, so the row's year matches the one used for
						// the current balance.
						record.Add(new RecordDataInfo("trndte", txtDate.Text.Trim()));
						record.Add(new RecordDataInfo("balnce", adjustment.ToString()));
						MiddleMan.AddNewChildRecord(transaction, "vndbal", record);
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					// On an SQL error, the message is shown and the dialog stays open so the entry
					// can be retried.
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
			}
			this.Close();
		}
	}
}
