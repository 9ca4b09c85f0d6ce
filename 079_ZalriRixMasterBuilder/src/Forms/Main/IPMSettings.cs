/*
 * Shows the saved preferences on Load and writes a new set on OK; Cancel closes without saving.
 * The Support alerts box is disabled and cmd_OK_Click never copies it, so that flag is never set
 * from the form.
 */
using System;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.SageInProductMessaging;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	/// <summary>
	/// The user's in-product message preferences (menu 99-14-2): which kinds of messages to be
	/// told about. Support alerts are always shown. OK saves them through
	/// UserPreferences.SaveSettings; the main menu then reloads them and fetches the messages again.
	/// </summary>
	internal class IPMSettings : CodePort.Controls.VbxForm
	{
		private CheckBox chkSupportAlerts;
		private CheckBox chkReleasesAndUpdates;
		private CheckBox chkRenewalAndBilling;
		private CheckBox chkNewsletters;
		private CheckBox chkPromotions;
		private CheckBox chkParticipationRequests;
		private CheckBox chkOtherCommunications;
		private Button cmd_OK;
		private Button cmd_Cancel;

		public IPMSettings()
		{
			InitializeComponent();
		}

		private void IPMSettings_Load(object sender, EventArgs e)
		{
			// GetSettings supplies the stored values, and each check box takes one flag.
			UserPreferences preferences = UserPreferences.GetSettings();
			chkSupportAlerts.Checked = preferences.NotifyOnSupportAlerts;
			chkReleasesAndUpdates.Checked = preferences.NotifyOnReleasesAndUpdates;
			chkRenewalAndBilling.Checked = preferences.NotifyOnRenewalAndBillingNotices;
			chkNewsletters.Checked = preferences.NotifyOnNewsletters;
			chkPromotions.Checked = preferences.NotifyOnPromotions;
			chkParticipationRequests.Checked = preferences.NotifyOnParticipationRequests;
			chkOtherCommunications.Checked = preferences.NotifyOnOtherCommunications;
		}

		private void cmd_OK_Click(object sender, EventArgs e)
		{
			// A new object is filled instead of the loaded one, so only the six flags set below
			// come from the form.
			UserPreferences preferences = new UserPreferences();
			preferences.NotifyOnReleasesAndUpdates = chkReleasesAndUpdates.Checked;
			preferences.NotifyOnRenewalAndBillingNotices = chkRenewalAndBilling.Checked;
			preferences.NotifyOnNewsletters = chkNewsletters.Checked;
			preferences.NotifyOnPromotions = chkPromotions.Checked;
			preferences.NotifyOnParticipationRequests = chkParticipationRequests.Checked;
			preferences.NotifyOnOtherCommunications = chkOtherCommunications.Checked;
			// Saved before the window closes; Close runs only after SaveSettings returns.
			UserPreferences.SaveSettings(preferences);
			Close();
		}

		private void cmd_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Builds one 300 by 22 check box at x 16. The callers step the rows 24 pixels apart, from
		/// 16 to 160, with tab order following the rows.
		/// </summary>
		private static CheckBox NewCheckBox(string name, string text, int top, int tabIndex)
		{
			CheckBox checkBox = new CheckBox();
			checkBox.Location = new System.Drawing.Point(16, top);
			checkBox.Name = name;
			checkBox.Size = new System.Drawing.Size(300, 22);
			checkBox.TabIndex = tabIndex;
			checkBox.Text = text;
			return checkBox;
		}

		private void InitializeComponent()
		{
			chkSupportAlerts = NewCheckBox("chkSupportAlerts", "Support alerts", 16, 0);
			chkSupportAlerts.Enabled = false;
			chkReleasesAndUpdates = NewCheckBox("chkReleasesAndUpdates", "Releases and updates", 40, 1);
			chkRenewalAndBilling = NewCheckBox("chkRenewalAndBilling", "Renewal and billing notices", 64, 2);
			chkNewsletters = NewCheckBox("chkNewsletters", "Newsletters", 88, 3);
			chkPromotions = NewCheckBox("chkPromotions", "Promotions", 112, 4);
			chkParticipationRequests = NewCheckBox("chkParticipationRequests", "Participation requests", 136, 5);
			chkOtherCommunications = NewCheckBox("chkOtherCommunications", "Other communications", 160, 6);
			cmd_OK = new Button();
			cmd_Cancel = new Button();
			this.SuspendLayout();
			cmd_OK.Location = new System.Drawing.Point(160, 196);
			cmd_OK.Name = "cmd_OK";
			cmd_OK.Size = new System.Drawing.Size(75, 25);
			cmd_OK.TabIndex = 7;
			cmd_OK.Text = "OK";
			cmd_OK.Click += new EventHandler(cmd_OK_Click);
			cmd_Cancel.Location = new System.Drawing.Point(241, 196);
			cmd_Cancel.Name = "cmd_Cancel";
			cmd_Cancel.Size = new System.Drawing.Size(75, 25);
			cmd_Cancel.TabIndex = 8;
			cmd_Cancel.Text = "Cancel";
			cmd_Cancel.Click += new EventHandler(cmd_Cancel_Click);
			this.AcceptButton = cmd_OK;
			this.CancelButton = cmd_Cancel;
			this.ClientSize = new System.Drawing.Size(332, 233);
			this.Controls.AddRange(new Control[] { chkSupportAlerts, chkReleasesAndUpdates, chkRenewalAndBilling, chkNewsletters, chkPromotions, chkParticipationRequests, chkOtherCommunications, cmd_OK, cmd_Cancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "IPMSettings";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Message Preferences";
			this.Load += new EventHandler(IPMSettings_Load);
			this.ResumeLayout(false);
		}
	}
}
