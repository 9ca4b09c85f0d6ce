/*
 * Loads the stored Product Enhancement Program participation flag into the check box when the
 * dialog opens, and saves it back only on OK; Cancel, Escape and the close box leave the stored
 * settings as they were.
 */
using System;
using System.Windows.Forms;
using ZalriRix.BusinessObjects.Common;
using ZalriRix.FileUtilities;

namespace ZalriRix.MasterBuilder.Forms.Main
{
	/// <summary>
	/// The customer's choice to take part in the Product Enhancement Program (Help menu 99-12).
	/// It shows and saves the participation flag through PEPSettingsIO; PepUtils sends nothing
	/// while it is off.
	/// </summary>
	internal class PEPOptIn : CodePort.Controls.VbxForm
	{
		private Label lblDescription;
		private CheckBox chkParticipate;
		private Button cmd_OK;
		private Button cmd_Cancel;

		public PEPOptIn()
		{
			InitializeComponent();
		}

		private void PEPOptIn_Load(object sender, EventArgs e)
		{
			chkParticipate.Checked = PEPSettingsIO.GetPEPSettings().IsParticipant;
		}

		private void cmd_OK_Click(object sender, EventArgs e)
		{
			// The settings are read again here rather than kept from load, so IsParticipant is the
			// only value this dialog changes.
			PEPSettings settings = PEPSettingsIO.GetPEPSettings();
			settings.IsParticipant = chkParticipate.Checked;
			PEPSettingsIO.SavePEPSettings(settings);
			Close();
		}

		private void cmd_Cancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			lblDescription = new Label();
			chkParticipate = new CheckBox();
			cmd_OK = new Button();
			cmd_Cancel = new Button();
			this.SuspendLayout();
			lblDescription.Location = new System.Drawing.Point(12, 12);
			lblDescription.Name = "lblDescription";
			lblDescription.Size = new System.Drawing.Size(360, 48);
			lblDescription.Text = "The Product Enhancement Program sends information about how the program is used, to help improve it.";
			chkParticipate.Location = new System.Drawing.Point(12, 64);
			chkParticipate.Name = "chkParticipate";
			chkParticipate.Size = new System.Drawing.Size(360, 22);
			chkParticipate.TabIndex = 0;
			chkParticipate.Text = "Take part in the Product Enhancement Program";
			cmd_OK.Location = new System.Drawing.Point(216, 96);
			cmd_OK.Name = "cmd_OK";
			cmd_OK.Size = new System.Drawing.Size(75, 25);
			cmd_OK.TabIndex = 1;
			cmd_OK.Text = "OK";
			cmd_OK.Click += new EventHandler(cmd_OK_Click);
			cmd_Cancel.Location = new System.Drawing.Point(297, 96);
			cmd_Cancel.Name = "cmd_Cancel";
			cmd_Cancel.Size = new System.Drawing.Size(75, 25);
			cmd_Cancel.TabIndex = 2;
			cmd_Cancel.Text = "Cancel";
			cmd_Cancel.Click += new EventHandler(cmd_Cancel_Click);
			this.AcceptButton = cmd_OK;
			this.CancelButton = cmd_Cancel;
			this.ClientSize = new System.Drawing.Size(384, 133);
			this.Controls.Add(lblDescription);
			this.Controls.Add(chkParticipate);
			this.Controls.Add(cmd_OK);
			this.Controls.Add(cmd_Cancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PEPOptIn";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Product Enhancement Program";
			this.Load += new EventHandler(PEPOptIn_Load);
			this.ResumeLayout(false);
		}
	}
}
