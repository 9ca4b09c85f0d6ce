/*
 * Collects an issuer account number and names, then writes them to one lgract row. On Load the
 * form clears its boxes and, when editing, reads shtnme and lngnme for _CreditCardIssuerRecord. On
 * OK it checks save rights and input and, when adding, refuses an existing account outside Current
 * Liabilities. It then updates or inserts the row in one transaction. The form closes only after a
 * successful commit, so a validation or SQL failure leaves the user's entries in place.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using Sage.Diagnostics;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.AP
{
	/// <summary>
	/// Adds or edits a card issuer (4-7-1 Card Issuers). A card issuer is a ledger account in the
	/// Current Liabilities range flagged iscrcd = 1, whose subaccounts are the cards (4-7-5 reads a
	/// card's balance from lgrsub by ctract). _CreditCardIssuerRecord 0 adds one: an existing
	/// current liability account is flagged, or a new account is created; otherwise the issuer's
	/// names are edited, and unchecking Active takes the account off the issuer list.
	/// </summary>
	internal class CreditCardIssuers : VbxForm
	{
		private static CreditCardIssuers m_DefInstance;

		/// <summary>The issuer's ledger account (lgract.recnum); 0 to add one.</summary>
		public decimal _CreditCardIssuerRecord;

		private Label lblAccount;
		private TextBox txtAccount;
		private Label lblShortName;
		private TextBox txtShortName;
		private Label lblLongName;
		private TextBox txtLongName;
		private CheckBox chkActive;
		private Button btnOK;
		private Button btnCancel;

		public CreditCardIssuers()
		{
			InitializeComponent();
		}

		public static CreditCardIssuers DefInstance
		{
			get
			{
				// A disposed form cannot be shown again, so a closed instance is replaced rather
				// than returned.
				if (m_DefInstance == null || m_DefInstance.IsDisposed)
				{
					m_DefInstance = new CreditCardIssuers();
				}
				return m_DefInstance;
			}
			set { m_DefInstance = value; }
		}

		private void InitializeComponent()
		{
			this.lblAccount = new Label();
			this.txtAccount = new TextBox();
			this.lblShortName = new Label();
			this.txtShortName = new TextBox();
			this.lblLongName = new Label();
			this.txtLongName = new TextBox();
			this.chkActive = new CheckBox();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.lblAccount.Location = new Point(12, 15);
			this.lblAccount.Size = new Size(110, 17);
			this.lblAccount.Text = "Account#";
			this.txtAccount.Location = new Point(128, 12);
			this.txtAccount.Size = new Size(100, 23);
			this.txtAccount.TabIndex = 0;
			this.lblShortName.Location = new Point(12, 43);
			this.lblShortName.Size = new Size(110, 17);
			this.lblShortName.Text = "Short name";
			this.txtShortName.Location = new Point(128, 40);
			this.txtShortName.Size = new Size(200, 23);
			this.txtShortName.MaxLength = 15;
			this.txtShortName.TabIndex = 1;
			this.lblLongName.Location = new Point(12, 71);
			this.lblLongName.Size = new Size(110, 17);
			this.lblLongName.Text = "Card issuer name";
			this.txtLongName.Location = new Point(128, 68);
			this.txtLongName.Size = new Size(200, 23);
			this.txtLongName.MaxLength = 50;
			this.txtLongName.TabIndex = 2;
			this.chkActive.Location = new Point(128, 96);
			this.chkActive.Size = new Size(200, 20);
			this.chkActive.Text = "Active card issuer";
			this.chkActive.TabIndex = 3;

			this.btnOK.Location = new Point(172, 126);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.TabIndex = 4;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);
			this.btnCancel.Location = new Point(253, 126);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Click += (s, e) => this.Close();

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(340, 161);
			this.Controls.AddRange(new Control[] { lblAccount, txtAccount, lblShortName, txtShortName, lblLongName, txtLongName, chkActive, btnOK, btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Load += new EventHandler(this.CreditCardIssuers_Load);
			this.ResumeLayout(false);
		}

		private bool IsNew
		{
			get { return _CreditCardIssuerRecord == 0; }
		}

		private void CreditCardIssuers_Load(object sender, EventArgs e)
		{
			// Only a new issuer may choose its account; an existing one is keyed by
			// _CreditCardIssuerRecord, so its number is locked.
			this.Text = IsNew ? "Add Card Issuer" : "Edit Card Issuer";
			txtAccount.Enabled = IsNew;
			// Active is hidden when adding and stays checked, so adding an existing account always
			// stores iscrcd 1.
			chkActive.Checked = true;
			chkActive.Visible = !IsNew;
			txtAccount.Text = string.Empty;
			txtShortName.Text = string.Empty;
			txtLongName.Text = string.Empty;
			if (!IsNew)
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					string account = MiddleMan.GetField(connection, "lgract", "shtnme,lngnme", _CreditCardIssuerRecord.ToString(), "recnum");
					txtAccount.Text = _CreditCardIssuerRecord.ToString();
					// Str_Nxt_Stx takes the text before the first tab as the short name and leaves
					// the rest, the long name, in account.
					txtShortName.Text = MBString.Str_Nxt_Stx(ref account, "\t").Trim();
					txtLongName.Text = account.Trim();
				}
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// A true result ends the click before any input is read.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave)) return;
			decimal account = MBString.Str_Num_Val(txtAccount.Text);
			if (account <= 0)
			{
				MBMessageBox.mbMsgBox("You need to enter the card issuer's account number.");
				txtAccount.Focus();
				return;
			}
			if (txtLongName.Text.Trim().Length == 0)
			{
				MBMessageBox.mbMsgBox("You need to enter the card issuer's name.");
				txtLongName.Focus();
				return;
			}
			// A blank short name copies the long name, e.g. "" with "Metro Card Services" stores
			// that name in both shtnme and lngnme.
			string shortName = txtShortName.Text.Trim().Length > 0 ? txtShortName.Text.Trim() : txtLongName.Text.Trim();

			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					bool exists = MiddleMan.RecordExists(connection, "lgract", account.ToString(), "recnum");
					// Only adding checks the type: adding account 2100 that already exists with
					// any other acttyp is refused, while edits skip this test.
					if (IsNew && exists && (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "lgract", "acttyp", account.ToString(), "recnum")) != (int)AccountType.CurrentLiabilities)
					{
						MBMessageBox.mbMsgBox("Unable to save. Account " + account.ToString() + " is not in the Current Liabilities range.");
						return;
					}
					using (Transaction transaction = connection.BeginTransaction())
					{
						if (exists)
						{
							string fields = "shtnme\tlngnme\tiscrcd\tsubact";
							// Values line up by position with the tab-separated field list; subact
							// is always set to 1 and iscrcd follows Active.
							string values = shortName + "\t" + txtLongName.Text.Trim() + "\t" + (chkActive.Checked ? "1" : "0") + "\t1";
							MiddleMan.IsUpdatedField(transaction, "lgract", fields, values, account.ToString(), "recnum", false);
						}
						else
						{
							// A missing account is created already typed as Current Liabilities,
							// with subaccounts on and the issuer flag set.
							List<RecordDataInfo> record = new List<RecordDataInfo>();
							record.Add(new RecordDataInfo("recnum", account.ToString()));
							record.Add(new RecordDataInfo("shtnme", shortName));
							record.Add(new RecordDataInfo("lngnme", txtLongName.Text.Trim()));
							record.Add(new RecordDataInfo("acttyp", ((int)AccountType.CurrentLiabilities).ToString()));
							record.Add(new RecordDataInfo("subact", "1"));
							record.Add(new RecordDataInfo("iscrcd", "1"));
							string newId;
							MiddleMan.AddNewParentRecord(transaction, "lgract", record, out newId);
						}
						transaction.Commit();
					}
				}
				catch (SQLException ex)
				{
					// On an SQL error the dialog stays open with its entries, so the user can
					// retry.
					Log.Exception(ex, "", "");
					MessageStrings.ShowSQLErrorMessage(ex.Message);
					return;
				}
			}
			this.Close();
		}
	}
}
