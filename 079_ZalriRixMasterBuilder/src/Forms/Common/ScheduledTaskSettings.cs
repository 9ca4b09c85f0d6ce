/*
 * Collects how a scheduled report's Windows task logs on and whether it runs elevated, and exposes
 * the choices through read-only properties. The name and password boxes follow the logon check
 * box. When logon is off, both credential properties return empty. OK requires a user name only
 * when logon is on.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// How the Windows scheduled tasks made for scheduled reports run: whether the task may log
	/// on when the user is not logged on (with the Windows account given here) and whether it runs
	/// with elevated privileges. The caller reads the four values after the window closes and
	/// passes them to Reporting.TaskScheduler.
	/// </summary>
	internal class ScheduledTaskSettings : VbxForm
	{
		public bool EnableLogon
		{
			get { return this.chkEnableLogon.Checked; }
		}

		public bool RunWithElevatedPrivileges
		{
			get { return this.chkElevated.Checked; }
		}

		public string WindowsLoginName
		{
			// The name is trimmed. The password at 189 is returned exactly as typed, spaces kept.
			get { return this.chkEnableLogon.Checked ? this.txtLoginName.Text.Trim() : string.Empty; }
		}

		public string WindowsPassword
		{
			get { return this.chkEnableLogon.Checked ? this.txtPassword.Text : string.Empty; }
		}

		private CheckBox chkEnableLogon;
		private Label lblLoginName;
		private TextBox txtLoginName;
		private Label lblPassword;
		private TextBox txtPassword;
		private CheckBox chkElevated;
		private Button btnOK;

		public ScheduledTaskSettings()
		{
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.chkEnableLogon = new CheckBox();
			this.lblLoginName = new Label();
			this.txtLoginName = new TextBox();
			this.lblPassword = new Label();
			this.txtPassword = new TextBox();
			this.chkElevated = new CheckBox();
			this.btnOK = new Button();
			this.SuspendLayout();

			this.chkEnableLogon.Location = new Point(12, 12);
			this.chkEnableLogon.Name = "chkEnableLogon";
			this.chkEnableLogon.Size = new Size(320, 20);
			this.chkEnableLogon.TabIndex = 0;
			this.chkEnableLogon.Text = "Run the task whether the user is logged on or not";
			this.chkEnableLogon.CheckedChanged += new EventHandler(this.chkEnableLogon_CheckedChanged);

			this.lblLoginName.Location = new Point(30, 41);
			this.lblLoginName.Size = new Size(110, 17);
			this.lblLoginName.Text = "Windows user";
			this.txtLoginName.Enabled = false;
			this.txtLoginName.Location = new Point(146, 38);
			this.txtLoginName.Name = "txtLoginName";
			this.txtLoginName.Size = new Size(186, 20);
			this.txtLoginName.TabIndex = 1;

			this.lblPassword.Location = new Point(30, 67);
			this.lblPassword.Size = new Size(110, 17);
			this.lblPassword.Text = "Password";
			this.txtPassword.Enabled = false;
			this.txtPassword.Location = new Point(146, 64);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.Size = new Size(186, 20);
			this.txtPassword.TabIndex = 2;
			this.txtPassword.UseSystemPasswordChar = true;

			this.chkElevated.Location = new Point(12, 94);
			this.chkElevated.Name = "chkElevated";
			this.chkElevated.Size = new Size(320, 20);
			this.chkElevated.TabIndex = 3;
			this.chkElevated.Text = "Run with highest privileges";

			this.btnOK.Location = new Point(257, 124);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 25);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.AcceptButton = this.btnOK;
			this.ClientSize = new Size(344, 161);
			this.Controls.Add(this.chkEnableLogon);
			this.Controls.Add(this.lblLoginName);
			this.Controls.Add(this.txtLoginName);
			this.Controls.Add(this.lblPassword);
			this.Controls.Add(this.txtPassword);
			this.Controls.Add(this.chkElevated);
			this.Controls.Add(this.btnOK);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ScheduledTaskSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Scheduled Task Settings";
			this.Load += new EventHandler(this.ScheduledTaskSettings_Load);
			this.ResumeLayout(false);
		}

		private void ScheduledTaskSettings_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
		}

		private void chkEnableLogon_CheckedChanged(object sender, EventArgs e)
		{
			// Both boxes start disabled in InitializeComponent and are enabled only while the
			// logon box is checked.
			this.txtLoginName.Enabled = this.chkEnableLogon.Checked;
			this.txtPassword.Enabled = this.chkEnableLogon.Checked;
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (this.chkEnableLogon.Checked && this.txtLoginName.Text.Trim().Length == 0)
			{
				MBMessageBox.mbMsgBox("Enter the Windows user the task runs as.");
				this.txtLoginName.Focus();
				return;
			}
			// The form has no Cancel button, so only this path sets DialogResult to OK, and the
			// caller can test for it.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
