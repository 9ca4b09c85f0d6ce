/*
 * Each radio button carries its EmailHandler.EmailMethod in Tag, and the Options property lists
 * the four in on-screen order so the load and OK handlers can loop over them. On load the enabled
 * option whose Tag text equals DlgTxt is checked; OK reads the checked option's tag back, checks
 * it for GlobalConstants.CurUsr over a fresh connection, and either shows why it fails or writes
 * its string form and closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.ReportManager;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Picks how email is sent. The current method comes in GlobalConstants.DlgTxt (as
	/// EmailHandler.ServerOptionToString gives it); OK puts the chosen one back there, Cancel
	/// empties it. The callers store the choice. A method whose settings are missing or invalid
	/// for the user (EmailHandler.IsValidEmailMethod) is not accepted. Outlook runs on the user's
	/// own machine, so it is not offered for events scheduled in the cloud.
	/// </summary>
	internal class EmailSettings : VbxForm
	{
		private static EmailSettings m_vb6FormDefInstance;
		private static bool m_InitializingDefInstance;

		/// <summary>
		/// The one shared window, made again once the old one is disposed.
		/// </summary>
		public static EmailSettings DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_InitializingDefInstance = true;
					m_vb6FormDefInstance = new EmailSettings();
					m_InitializingDefInstance = false;
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public static bool HasInstance()
		{
			return m_vb6FormDefInstance != null && m_vb6FormDefInstance.HasDefInstance;
		}

		/// <summary>
		/// The settings are for email that scheduled events send from the cloud.
		/// </summary>
		public bool IsSchedulingEmailEventInCloud { get; set; }

		private RadioButton optOutlook;
		private RadioButton optCompanySmtp;
		private RadioButton optAlternateSmtp;
		private RadioButton optTwilio;
		private Button btnOK;
		private Button btnCancel;

		public EmailSettings()
		{
			if (m_vb6FormDefInstance == null && m_InitializingDefInstance)
			{
				m_vb6FormDefInstance = this;
			}
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.optOutlook = new RadioButton();
			this.optCompanySmtp = new RadioButton();
			this.optAlternateSmtp = new RadioButton();
			this.optTwilio = new RadioButton();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.optOutlook.Location = new Point(12, 12);
			this.optOutlook.Name = "optOutlook";
			this.optOutlook.Size = new Size(260, 20);
			this.optOutlook.TabIndex = 0;
			this.optOutlook.Tag = EmailHandler.EmailMethod.Outlook;
			this.optOutlook.Text = "Outlook";

			this.optCompanySmtp.Location = new Point(12, 38);
			this.optCompanySmtp.Name = "optCompanySmtp";
			this.optCompanySmtp.Size = new Size(260, 20);
			this.optCompanySmtp.TabIndex = 1;
			this.optCompanySmtp.Tag = EmailHandler.EmailMethod.CompanySmtp;
			this.optCompanySmtp.Text = "Company SMTP server";

			this.optAlternateSmtp.Location = new Point(12, 64);
			this.optAlternateSmtp.Name = "optAlternateSmtp";
			this.optAlternateSmtp.Size = new Size(260, 20);
			this.optAlternateSmtp.TabIndex = 2;
			this.optAlternateSmtp.Tag = EmailHandler.EmailMethod.AlternateSmtp;
			this.optAlternateSmtp.Text = "Alternate SMTP server";

			this.optTwilio.Location = new Point(12, 90);
			this.optTwilio.Name = "optTwilio";
			this.optTwilio.Size = new Size(260, 20);
			this.optTwilio.TabIndex = 3;
			this.optTwilio.Tag = EmailHandler.EmailMethod.Twilio;
			this.optTwilio.Text = "Twilio";

			this.btnOK.Location = new Point(112, 122);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 25);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(193, 122);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(280, 159);
			this.Controls.Add(this.optOutlook);
			this.Controls.Add(this.optCompanySmtp);
			this.Controls.Add(this.optAlternateSmtp);
			this.Controls.Add(this.optTwilio);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EmailSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Email Settings";
			this.Load += new EventHandler(this.EmailSettings_Load);
			this.ResumeLayout(false);
		}

		private RadioButton[] Options
		{
			get { return new RadioButton[] { this.optOutlook, this.optCompanySmtp, this.optAlternateSmtp, this.optTwilio }; }
		}

		private void EmailSettings_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
			string current = GlobalConstants.DlgTxt;
			// A disabled optOutlook is also skipped by the loop below, so a cloud event whose
			// current method is that one opens with no option checked.
			this.optOutlook.Enabled = !this.IsSchedulingEmailEventInCloud;
			foreach (RadioButton option in this.Options)
			{
				// Compares against the enum's ToString text; when DlgTxt matches no enabled tag,
				// nothing is checked and OK passes Undefined to the check.
				if (option.Enabled && option.Tag.ToString() == current)
				{
					option.Checked = true;
				}
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// Stays Undefined when no option is checked, and that value is what the validity check
			// receives.
			EmailHandler.EmailMethod chosen = EmailHandler.EmailMethod.Undefined;
			foreach (RadioButton option in this.Options)
			{
				if (option.Checked)
				{
					chosen = (EmailHandler.EmailMethod)option.Tag;
				}
			}
			EmailHandler.IsValidResult valid;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				valid = EmailHandler.IsValidEmailMethod(connection, GlobalConstants.CurUsr, chosen);
			}
			// Either failing result leaves the dialog open with DlgTxt untouched; every other
			// result is accepted.
			if (valid == EmailHandler.IsValidResult.EmailMethodNotSelected)
			{
				MBMessageBox.mbMsgBox("Select how email is to be sent.");
				return;
			}
			if (valid == EmailHandler.IsValidResult.MissingOrInvalidInformation)
			{
				MBMessageBox.mbMsgBox("The email address or server settings for this method are missing or not valid for " + GlobalConstants.CurUsr.Trim() + ". Complete them first, or select another method.");
				return;
			}
			GlobalConstants.DlgTxt = EmailHandler.ServerOptionToString(chosen);
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// btnCancel also carries DialogResult.Cancel, and Escape reaches this handler through
			// CancelButton, so every cancel path empties DlgTxt.
			GlobalConstants.DlgTxt = string.Empty;
			this.Close();
		}
	}
}
