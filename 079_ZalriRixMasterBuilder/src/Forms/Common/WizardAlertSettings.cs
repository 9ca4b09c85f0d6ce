/*
 * Loads the wizard's current alert values into the controls and keeps the day list and the
 * dependent boxes enabled to match the choices. The choices are written back on Finish or Back.
 * The three destination check boxes map to and from one AlertOutput value, where None means no
 * destination was picked. Finish validates before saving, Back saves without checks, and Cancel or
 * the title bar sets CancelWizard. Every button sets StepResult and _stepChosen before Close, so
 * FormClosing can tell a button from the title bar.
 */
using System;
using System.Drawing;
using System.Net.Mail;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using static ZalriRix.ReportManager.AlertManager;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// The last step of the alert wizard (WizardManager.Step_AlertSettings): how often the alert
	/// runs (daily, weekly on a day, monthly on a date; the alert program works out the next run
	/// from these) and where its notices go: this user's dashboard, another user's dashboard,
	/// and/or e-mail with its addresses, subject, message, priority and read receipt. The choices
	/// go back to the wizard's Alert... values.
	/// </summary>
	internal class WizardAlertSettings : VbxForm
	{
		/// <summary>
		/// The shared window; the DefInstance getter makes a new one when this is null or disposed.
		/// </summary>
		private static WizardAlertSettings m_vb6FormDefInstance;

		private Label lblFrequency;
		private ComboBox cmbFrequency;
		private Label lblDay;
		private ComboBox cmbDay;
		private CheckBox chkMyDashboard;
		private CheckBox chkOtherDashboard;
		private TextBox txtOtherUser;
		private CheckBox chkEmail;
		private Label lblTo;
		private TextBox txtTo;
		private Label lblCc;
		private TextBox txtCc;
		private Label lblSubject;
		private TextBox txtSubject;
		private Label lblMessage;
		private TextBox txtMessage;
		private Label lblPriority;
		private ComboBox cmbPriority;
		private CheckBox chkReadReceipt;
		private Button btnBack;
		private Button btnFinish;
		private Button btnCancel;

		/// <summary>
		/// Taken from WizardManager.DefInstance on load; every alert value is read from and written
		/// to it.
		/// </summary>
		private WizardManager wizard;
		/// <summary>
		/// Set by each button before it closes the window, and reset on load so a reused window
		/// starts unchosen.
		/// </summary>
		private bool _stepChosen;

		public static WizardAlertSettings DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new WizardAlertSettings();
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public WizardAlertSettings()
		{
			InitializeComponent();
		}

		private void WizardAlertSettings_Load(object sender, EventArgs e)
		{
			wizard = WizardManager.DefInstance;
			_stepChosen = false;
			// The list index is the QueryFrequency value cast to int, so the items Daily, Weekly
			// and Monthly stand at the positions those values compare against.
			cmbFrequency.SelectedIndex = (int)wizard.AlertFrequency;
			// The explicit call fills the day list even when the index did not change and no
			// change event ran.
			FillDays();
			// A monthly day is stored as 1–31 and shown at index 0–30, so 15 selects index 14. A
			// weekly day 0–6 is used as the index directly. Out-of-range values are clamped, so a
			// monthly 0 or 40 lands on day 1 or day 31.
			cmbDay.SelectedIndex = wizard.AlertFrequency == QueryFrequency.Monthly
				? Math.Max(0, Math.Min(30, wizard.AlertDayOfWeekDayOfMonth - 1))
				: Math.Max(0, Math.Min(6, wizard.AlertDayOfWeekDayOfMonth));

			AlertOutput output = wizard.AlertNotificationMethod;
			// Each box is on when the combined value includes its destination; for example,
			// OtherDashboardAndEmail turns on e-mail and the other dashboard but not this user's
			// dashboard.
			chkEmail.Checked = output == AlertOutput.Email || output == AlertOutput.EmailAndMyDashboard
				|| output == AlertOutput.OtherDashboardAndEmail || output == AlertOutput.OtherDashboardAndEmailAndMyDashboard;
			chkMyDashboard.Checked = output == AlertOutput.MyDashboard || output == AlertOutput.EmailAndMyDashboard
				|| output == AlertOutput.OtherDashboardAndMyDashboard || output == AlertOutput.OtherDashboardAndEmailAndMyDashboard;
			chkOtherDashboard.Checked = output == AlertOutput.OtherDashboard || output == AlertOutput.OtherDashboardAndMyDashboard
				|| output == AlertOutput.OtherDashboardAndEmail || output == AlertOutput.OtherDashboardAndEmailAndMyDashboard;
			txtOtherUser.Text = wizard.AlertOtherUsersDashboard;
			txtTo.Text = wizard.AlertEmailToAddresses;
			txtCc.Text = wizard.AlertEmailCcAddresses;
			// An empty subject defaults to the report name.
			txtSubject.Text = wizard.AlertEmailSubjectLine.Length > 0 ? wizard.AlertEmailSubjectLine : wizard.ReportName;
			txtMessage.Text = wizard.AlertEmailMessage;
			// The list is High, Normal, Low, so High selects 0, Low selects 2, and any other level
			// selects Normal at 1.
			cmbPriority.SelectedIndex = wizard.AlertEmailPriorityLevel == MailPriority.High ? 0 : wizard.AlertEmailPriorityLevel == MailPriority.Low ? 2 : 1;
			chkReadReceipt.Checked = wizard.AlertEmailReadReceiptRequested;
			EnableChoices();
		}

		// Weekly alerts run on a day of the week (0 Sunday), monthly ones on a day of the month.
		private void FillDays()
		{
			cmbDay.Items.Clear();
			// This reads the frequency list's current index, so the frequency must be set before
			// FillDays runs.
			if (cmbFrequency.SelectedIndex == (int)QueryFrequency.Monthly)
			{
				for (int day = 1; day <= 31; day++) cmbDay.Items.Add(day.ToString());
			}
			else
			{
				foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek))) cmbDay.Items.Add(day.ToString());
			}
			// Every refill resets the list to its first day; Load then selects the stored day.
			cmbDay.SelectedIndex = 0;
		}

		private void cmbFrequency_SelectedIndexChanged(object sender, EventArgs e)
		{
			FillDays();
			EnableChoices();
		}

		private void EnableChoices()
		{
			// A daily alert has no day to choose.
			lblDay.Enabled = cmbDay.Enabled = cmbFrequency.SelectedIndex != (int)QueryFrequency.Daily;
			txtOtherUser.Enabled = chkOtherDashboard.Checked;
			txtTo.Enabled = txtCc.Enabled = txtSubject.Enabled = txtMessage.Enabled = cmbPriority.Enabled = chkReadReceipt.Enabled = chkEmail.Checked;
		}

		private void Choice_CheckedChanged(object sender, EventArgs e)
		{
			EnableChoices();
		}

		/// <summary>
		/// The other-dashboard box decides the group. For example, other and mine without e-mail
		/// give OtherDashboardAndMyDashboard, and no box checked gives None.
		/// </summary>
		private AlertOutput ChosenOutput()
		{
			bool email = chkEmail.Checked, mine = chkMyDashboard.Checked, other = chkOtherDashboard.Checked;
			if (other)
			{
				if (email && mine) return AlertOutput.OtherDashboardAndEmailAndMyDashboard;
				if (email) return AlertOutput.OtherDashboardAndEmail;
				if (mine) return AlertOutput.OtherDashboardAndMyDashboard;
				return AlertOutput.OtherDashboard;
			}
			if (email && mine) return AlertOutput.EmailAndMyDashboard;
			if (email) return AlertOutput.Email;
			if (mine) return AlertOutput.MyDashboard;
			return AlertOutput.None;
		}

		private bool IsValid()
		{
			if (ChosenOutput() == AlertOutput.None)
			{
				MBMessageBox.mbMsgBox("Unable to continue. Choose where the alert notices go.");
				return false;
			}
			if (chkOtherDashboard.Checked && txtOtherUser.Text.Trim().Length == 0)
			{
				MBMessageBox.mbMsgBox("Unable to continue. Enter the user whose dashboard gets the notices.");
				return false;
			}
			if (chkEmail.Checked)
			{
				string addresses = (txtTo.Text + ";" + txtCc.Text).Replace(',', ';');
				// A To address is required even when Cc has addresses.
				if (txtTo.Text.Trim().Length == 0)
				{
					MBMessageBox.mbMsgBox("Unable to continue. Enter the e-mail address the notices go to.");
					return false;
				}
				foreach (string address in addresses.Split(';'))
				{
					if (address.Trim().Length > 0 && !MBString.Str_Valid_Email(address.Trim()))
					{
						MBMessageBox.mbMsgBox("Unable to continue. " + address.Trim() + " is not a valid email address.");
						return false;
					}
				}
			}
			return true;
		}

		private void SaveChoices()
		{
			wizard.AlertFrequency = (QueryFrequency)cmbFrequency.SelectedIndex;
			// Monthly stores the day 1–31 (index + 1), weekly stores the day-of-week index 0–6
			// with 0 as Sunday, and daily stores 0.
			wizard.AlertDayOfWeekDayOfMonth = wizard.AlertFrequency == QueryFrequency.Monthly ? cmbDay.SelectedIndex + 1
				: wizard.AlertFrequency == QueryFrequency.Weekly ? cmbDay.SelectedIndex : 0;
			wizard.AlertNotificationMethod = ChosenOutput();
			// The other user is cleared when its box is off. The e-mail fields are saved as typed
			// even when e-mail is off.
			wizard.AlertOtherUsersDashboard = chkOtherDashboard.Checked ? txtOtherUser.Text.Trim() : string.Empty;
			wizard.AlertEmailToAddresses = txtTo.Text.Trim();
			wizard.AlertEmailCcAddresses = txtCc.Text.Trim();
			wizard.AlertEmailSubjectLine = txtSubject.Text.Trim();
			wizard.AlertEmailMessage = txtMessage.Text;
			// This is the reverse of the mapping used on load: index 0 is High, 2 is Low, and
			// anything else is Normal.
			wizard.AlertEmailPriorityLevel = cmbPriority.SelectedIndex == 0 ? MailPriority.High : cmbPriority.SelectedIndex == 2 ? MailPriority.Low : MailPriority.Normal;
			wizard.AlertEmailReadReceiptRequested = chkReadReceipt.Checked;
		}

		private void btnFinish_Click(object sender, EventArgs e)
		{
			if (!IsValid()) return;
			SaveChoices();
			wizard.StepResult = WizardManager.WizardStepResult.Done;
			_stepChosen = true;
			Close();
		}

		private void btnBack_Click(object sender, EventArgs e)
		{
			// Back saves without checks, so half-entered values are kept when the user returns to
			// this step.
			SaveChoices();
			wizard.StepResult = WizardManager.WizardStepResult.ShowPreviousStep;
			_stepChosen = true;
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Only a Yes answer cancels; No leaves the window open with the step unchosen.
			if (MBMessageBox.mbMsgBox("Do you want to cancel out of the wizard?", MBMessageBox.mbYesNo) == MBMessageBox.mbYes)
			{
				wizard.StepResult = WizardManager.WizardStepResult.CancelWizard;
				_stepChosen = true;
				Close();
			}
		}

		private void WizardAlertSettings_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing the window from its title bar cancels, as the Cancel button does.
			if (wizard != null && !_stepChosen)
			{
				wizard.StepResult = WizardManager.WizardStepResult.CancelWizard;
			}
		}

		/// <summary>
		/// The label is moved 3 pixels down so its text lines up with a box placed at the same top.
		/// </summary>
		private static Label NewLabel(string text, int left, int top)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Location = new Point(left, top + 3);
			label.Text = text;
			return label;
		}

		private static TextBox NewTextBox(int left, int top, int width)
		{
			TextBox textBox = new TextBox();
			textBox.Location = new Point(left, top);
			textBox.Size = new Size(width, 20);
			return textBox;
		}

		private static CheckBox NewCheckBox(string text, int left, int top, EventHandler changed)
		{
			CheckBox checkBox = new CheckBox();
			checkBox.AutoSize = true;
			checkBox.Location = new Point(left, top);
			checkBox.Text = text;
			// A null handler leaves the box unwired, as with the read-receipt box, which enables
			// nothing else.
			if (changed != null) checkBox.CheckedChanged += changed;
			return checkBox;
		}

		private static Button NewButton(string text, int left, int top, EventHandler click)
		{
			Button button = new Button();
			button.Location = new Point(left, top);
			button.Size = new Size(75, 25);
			button.Text = text;
			button.Click += click;
			return button;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			lblFrequency = NewLabel("Run the alert", 12, 12);
			cmbFrequency = new ComboBox();
			cmbFrequency.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbFrequency.Items.AddRange(new object[] { "Daily", "Weekly", "Monthly" });
			cmbFrequency.Location = new Point(120, 12);
			cmbFrequency.Size = new Size(110, 21);
			cmbFrequency.SelectedIndexChanged += new EventHandler(cmbFrequency_SelectedIndexChanged);
			lblDay = NewLabel("on", 240, 12);
			cmbDay = new ComboBox();
			cmbDay.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbDay.Location = new Point(268, 12);
			cmbDay.Size = new Size(110, 21);
			chkMyDashboard = NewCheckBox("Send notices to my dashboard", 12, 48, Choice_CheckedChanged);
			chkOtherDashboard = NewCheckBox("Send notices to the dashboard of user", 12, 74, Choice_CheckedChanged);
			txtOtherUser = NewTextBox(268, 72, 200);
			chkEmail = NewCheckBox("Send notices by e-mail", 12, 100, Choice_CheckedChanged);
			lblTo = NewLabel("To", 32, 126);
			txtTo = NewTextBox(120, 126, 348);
			lblCc = NewLabel("Cc", 32, 152);
			txtCc = NewTextBox(120, 152, 348);
			lblSubject = NewLabel("Subject", 32, 178);
			txtSubject = NewTextBox(120, 178, 348);
			lblMessage = NewLabel("Message", 32, 204);
			txtMessage = NewTextBox(120, 204, 348);
			txtMessage.Multiline = true;
			txtMessage.ScrollBars = ScrollBars.Vertical;
			txtMessage.Height = 80;
			lblPriority = NewLabel("Priority", 32, 292);
			cmbPriority = new ComboBox();
			cmbPriority.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbPriority.Items.AddRange(new object[] { "High", "Normal", "Low" });
			cmbPriority.Location = new Point(120, 292);
			cmbPriority.Size = new Size(110, 21);
			chkReadReceipt = NewCheckBox("Request a read receipt", 250, 294, null);
			btnBack = NewButton("< &Back", 231, 330, btnBack_Click);
			btnFinish = NewButton("&Finish", 312, 330, btnFinish_Click);
			btnCancel = NewButton("Cancel", 393, 330, btnCancel_Click);
			this.ClientSize = new Size(480, 366);
			this.Controls.AddRange(new Control[] { lblFrequency, cmbFrequency, lblDay, cmbDay, chkMyDashboard, chkOtherDashboard, txtOtherUser,
				chkEmail, lblTo, txtTo, lblCc, txtCc, lblSubject, txtSubject, lblMessage, txtMessage, lblPriority, cmbPriority, chkReadReceipt,
				btnBack, btnFinish, btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizardAlertSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Alert Wizard - Alert Settings";
			this.Load += new EventHandler(WizardAlertSettings_Load);
			this.FormClosing += new FormClosingEventHandler(WizardAlertSettings_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
