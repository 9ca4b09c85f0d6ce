/*
 * A fixed-size dialog that explains how to start taking card and bank payments and offers to
 * install the payment desktop application. The caller picks the wording with ConfigureFor7_1 or
 * ConfigureFor7_2 before showing it. Both call SetMessage, and the label stays blank if neither is
 * called. Install leaves the dialog open. Close or Esc dismisses it, and ShowDialog then returns
 * Cancel because the Close button carries DialogResult.Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.SPS;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	/// <summary>
	/// Shown by the payment tab of 7-1 / 7-2 Company Information while no Merchant ID is entered:
	/// tells where the merchant credentials go, and offers to install the payment desktop
	/// application that processes the payments.
	/// </summary>
	public class SpsPromo : VbxForm
	{
		private Label lblMessage;
		private Button btnInstall;
		private Button btnClose;

		public SpsPromo()
		{
			InitializeComponent();
		}

		/// <summary>
		/// 7-1 names the credentials group "Paya Merchant Credentials".
		/// </summary>
		public void ConfigureFor7_1()
		{
			SetMessage("Paya Merchant Credentials");
		}

		/// <summary>
		/// 7-2 names the credentials group "Sage Payment Solutions Merchant Credentials".
		/// </summary>
		public void ConfigureFor7_2()
		{
			SetMessage("Sage Payment Solutions Merchant Credentials");
		}

		private void SetMessage(string credentialsGroup)
		{
			// The two CrtLnf pairs put a blank line between the opening sentence and the
			// instructions. credentialsGroup is the only variable part, so the two configurations
			// differ only in the group name shown.
			lblMessage.Text = "Credit card and bank payments can be processed from within the program." +
				GlobalConstants.CrtLnf + GlobalConstants.CrtLnf +
				"To take payments, enter the Merchant ID and Merchant Key of your merchant account under " +
				credentialsGroup + " on this tab, then Validate them. Payments are processed through the " +
				"payment desktop application, which must be installed on each computer that takes them.";
		}

		private void btnInstall_Click(object sender, EventArgs e)
		{
			Installations.InstallExchangeDesktop();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.lblMessage = new Label();
			this.btnInstall = new Button();
			this.btnClose = new Button();
			this.SuspendLayout();
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new Point(12, 12);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new Size(400, 110);
			this.lblMessage.TabIndex = 0;
			// 
			// btnInstall
			// 
			this.btnInstall.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnInstall.Location = new Point(196, 130);
			this.btnInstall.Name = "btnInstall";
			this.btnInstall.Size = new Size(135, 23);
			this.btnInstall.TabIndex = 1;
			this.btnInstall.Text = "Install Application";
			this.btnInstall.UseVisualStyleBackColor = true;
			this.btnInstall.Click += new EventHandler(this.btnInstall_Click);
			// 
			// btnClose
			// 
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(337, 130);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			// 
			// SpsPromo
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(424, 165);
			this.Controls.Add(this.lblMessage);
			this.Controls.Add(this.btnInstall);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SpsPromo";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Payment Processing";
			this.ResumeLayout(false);
		}
	}
}
