/*
 * Shows one check box per purchase order editing rule, ticked from the stored company setting when
 * the window loads, and on OK writes every box back as "True" or "False". SettingNames and
 * SettingTexts are read by the same index, so the box at position i shows text i and stores
 * setting i. The two arrays therefore have to stay the same length and in the same order. Load and
 * OK both find each setting through the key that SettingKey builds.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using ZalriRix.DataAccess;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
	/// <summary>
	/// The purchase order editing rules of 6-6-1 (Set PO Editing Rules): when the vendor or the
	/// job of a purchase order may still be changed. Each rule is the company setting
	/// BusinessLogic.PurchaseOrderEditRules reads (MscDta.DtaLin under its padded, upper-cased
	/// name), True when it applies.
	/// </summary>
	internal class PurchaseOrderEdit : VbxForm
	{
		private static PurchaseOrderEdit m_DefInstance;

		private static readonly string[] SettingNames = { "POVendorEditReceived", "POVendorEditIssued", "POVendorEditAPInvoice", "POJobEditReceived", "POJobEditIssued" };
		private static readonly string[] SettingTexts =
		{
			"Vendor can be changed only while nothing has been received",
			"Vendor can be changed only while the order is not issued",
			"Vendor can be changed only while no payable invoice names the order",
			"Job can be changed only while nothing has been received",
			"Job can be changed only while the order is not issued"
		};

		private CheckBox[] rules = new CheckBox[SettingNames.Length];
		private Button btnOK;
		private Button btnCancel;

		public PurchaseOrderEdit()
		{
			InitializeComponent();
		}

		public static PurchaseOrderEdit DefInstance
		{
			get
			{
				// A disposed instance is replaced with a new one, so callers always get a form
				// that can still be shown.
				if (m_DefInstance == null || m_DefInstance.IsDisposed)
				{
					m_DefInstance = new PurchaseOrderEdit();
				}
				return m_DefInstance;
			}
			set { m_DefInstance = value; }
		}

		/// <summary>
		/// Rows sit 26 pixels apart starting at y 12. With five rules the last row is at 116, the
		/// buttons are at 150 and the client area is 185 high.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			for (int i = 0; i < rules.Length; i++)
			{
				rules[i] = new CheckBox();
				rules[i].Location = new Point(12, 12 + i * 26);
				rules[i].Size = new Size(420, 20);
				rules[i].Text = SettingTexts[i];
				rules[i].TabIndex = i;
				this.Controls.Add(rules[i]);
			}
			this.btnOK = new Button();
			this.btnOK.Location = new Point(276, 12 + rules.Length * 26 + 8);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel = new Button();
			this.btnCancel.Location = new Point(357, 12 + rules.Length * 26 + 8);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += (s, e) => this.Close();
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(444, 12 + rules.Length * 26 + 43);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Purchase Order Editing Rules";
			this.Load += new EventHandler(this.PurchaseOrderEdit_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Load and OK both use this key, so reading and writing reach the same row. The name goes
		/// through Str_Pad_Wrd with a width of 150 and is then upper-cased.
		/// </summary>
		private static string SettingKey(string name)
		{
			return MBString.Str_Pad_Wrd(name, 150, false).ToUpper();
		}

		private void PurchaseOrderEdit_Load(object sender, EventArgs e)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				for (int i = 0; i < rules.Length; i++)
				{
					string value = MiddleMan.GetField(connection, "MscDta", "DtaLin", SettingKey(SettingNames[i]), "dtanme").Trim();
					decimal number;
					// A box is ticked for "true" in any case or for any number other than zero.
					// "True" and "1" tick it; "False" and "0" leave it clear.
					rules[i].Checked = value.ToLower() == "true" || (decimal.TryParse(value, out number) && number != 0);
				}
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						for (int i = 0; i < rules.Length; i++)
						{
							// Writes the same "True"/"False" text that Load reads back.
							MiddleMan.IsUpdatedRecord(transaction, "MscDta", "dtalin", rules[i].Checked ? "True" : "False", SettingKey(SettingNames[i]), "dtanme");
						}
						// Commit is reached only after all five updates, and an exception in any
						// of them skips it.
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					// On a database error the window stays open with the user's ticks, so OK can
					// be pressed again.
					return;
				}
			}
			this.Close();
		}
	}
}
