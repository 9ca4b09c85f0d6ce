/*
 * Shows the first interception warning with three choices: Management Studio, Sage Database
 * Administration, or cancel. Management Studio can only be chosen after the "read it" box is
 * ticked. Both launch buttons first save the "don't show again" choice. Before Management Studio
 * starts, it asks Program which instances would deny logon and may show LogonDenial as a second
 * step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sage;
using Sage.ExtensionMethods;

namespace SSMSInterceptor
{
	public class SSMSWarning : Form
	{
		private IContainer components = null;

		private Label label1;

		private Button SSMS_Button;

		private Button DB_Button;

		private Button Cancel_Button;

		private PictureBox pictureBox1;

		private CheckBox ReadIt_CheckBox;

		private CheckBox NoShow_CheckBox;

		public SSMSWarning()
		{
			InitializeComponent();
		}

		private void button1_Click(object sender, EventArgs e)
		{
			SaveDontShowInterceptorSelection();
			// A non-empty list means some instances will refuse the logon. Otherwise Management
			// Studio starts directly.
			System.Collections.Generic.List<string> list = Program.ImpendingTriggerExecutionDenial();
			if (list.Count > 0)
			{
				if (Settings.User.IsSet("NoTriggerExecutionWarning"))
				{
					Program.StartSSMS();
				}
				else
				{
					// This form is hidden but stays the owner of the modal LogonDenial dialog. A
					// Cancel result there starts nothing.
					Hide();
					using (LogonDenial logonDenial = new LogonDenial(list))
					{
						logonDenial.ShowDialog(this);
						if (logonDenial.DialogResult == DialogResult.OK)
						{
							Program.StartSSMS();
						}
						else if (logonDenial.DialogResult == DialogResult.Abort)
						{
							Program.StartDatabaseAdministration();
						}
					}
				}
			}
			else
			{
				Program.StartSSMS();
			}
			// Reached on every path, so this form always closes after a choice.
			Close();
		}

		private void DB_Button_Click(object sender, EventArgs e)
		{
			SaveDontShowInterceptorSelection();
			Program.StartDatabaseAdministration();
			Close();
		}

		private void Cancel_Button_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void Form1_Load(object sender, EventArgs e)
		{
			int num = (base.Width - base.ClientSize.Width) / 2;
			SSMS_Button.Left = ReadIt_CheckBox.Left - 2;
			DB_Button.Left = SSMS_Button.Right + num;
			Cancel_Button.Left = DB_Button.Right + num;
			base.Width = base.Width - base.ClientSize.Width + Cancel_Button.Right + Cancel_Button.Height;
			// Puts the focus on DB_Button, which is also the AcceptButton.
			DB_Button.Focus();
			DB_Button.Select();
		}

		private void ReadIt_CheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// Both start disabled in InitializeComponent and are enabled only while ReadIt is
			// ticked.
			SSMS_Button.Enabled = (NoShow_CheckBox.Enabled = ReadIt_CheckBox.Checked);
			if (!NoShow_CheckBox.Enabled)
			{
				// Unticking ReadIt also clears NoShow, so a greyed-out tick cannot be saved as
				// "NoInterceptor".
				NoShow_CheckBox.Checked = false;
			}
		}

		private void SaveDontShowInterceptorSelection()
		{
			string text = "NoInterceptor";
			if (NoShow_CheckBox.Checked)
			{
				Settings.User.SetSetting(text);
			}
			else
			{
				Settings.User.ClearSetting(text);
			}
		}

		private void SSMSWarning_Shown(object sender, EventArgs e)
		{
            this.EnsureVisible();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SSMSWarning));
			label1 = new System.Windows.Forms.Label();
			SSMS_Button = new System.Windows.Forms.Button();
			DB_Button = new System.Windows.Forms.Button();
			Cancel_Button = new System.Windows.Forms.Button();
			ReadIt_CheckBox = new System.Windows.Forms.CheckBox();
			NoShow_CheckBox = new System.Windows.Forms.CheckBox();
			pictureBox1 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
			SuspendLayout();
			label1.Location = new System.Drawing.Point(205, 0);
			label1.Name = "label1";
			label1.Padding = new System.Windows.Forms.Padding(0, 32, 0, 0);
			label1.Size = new System.Drawing.Size(627, 332);
			label1.TabIndex = 0;
			label1.Text = resources.GetString("label1.Text");
			SSMS_Button.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			SSMS_Button.AutoSize = true;
			SSMS_Button.Enabled = false;
			SSMS_Button.Location = new System.Drawing.Point(205, 430);
			SSMS_Button.Name = "SSMS_Button";
			SSMS_Button.Size = new System.Drawing.Size(314, 28);
			SSMS_Button.TabIndex = 4;
			SSMS_Button.Text = "Start Microsoft SQL Server Management Studio";
			SSMS_Button.UseVisualStyleBackColor = true;
			SSMS_Button.Click += new System.EventHandler(button1_Click);
			DB_Button.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			DB_Button.AutoSize = true;
			DB_Button.Location = new System.Drawing.Point(525, 430);
			DB_Button.Name = "DB_Button";
			DB_Button.Size = new System.Drawing.Size(252, 28);
			DB_Button.TabIndex = 2;
			DB_Button.Text = "Start Sage Database Administration";
			DB_Button.UseVisualStyleBackColor = true;
			DB_Button.Click += new System.EventHandler(DB_Button_Click);
			Cancel_Button.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			Cancel_Button.AutoSize = true;
			Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Cancel_Button.Location = new System.Drawing.Point(783, 430);
			Cancel_Button.Name = "Cancel_Button";
			Cancel_Button.Size = new System.Drawing.Size(90, 28);
			Cancel_Button.TabIndex = 3;
			Cancel_Button.Text = "Cancel";
			Cancel_Button.UseVisualStyleBackColor = true;
			Cancel_Button.Click += new System.EventHandler(Cancel_Button_Click);
			ReadIt_CheckBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			ReadIt_CheckBox.AutoSize = true;
			ReadIt_CheckBox.Location = new System.Drawing.Point(206, 348);
			ReadIt_CheckBox.Name = "ReadIt_CheckBox";
			ReadIt_CheckBox.Size = new System.Drawing.Size(302, 21);
			ReadIt_CheckBox.TabIndex = 0;
			ReadIt_CheckBox.Text = "I've &read this warning and understand the risks.";
			ReadIt_CheckBox.UseVisualStyleBackColor = true;
			ReadIt_CheckBox.CheckedChanged += new System.EventHandler(ReadIt_CheckBox_CheckedChanged);
			NoShow_CheckBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			NoShow_CheckBox.AutoSize = true;
			NoShow_CheckBox.Enabled = false;
			NoShow_CheckBox.Location = new System.Drawing.Point(226, 377);
			NoShow_CheckBox.Name = "NoShow_CheckBox";
			NoShow_CheckBox.Size = new System.Drawing.Size(205, 21);
			NoShow_CheckBox.TabIndex = 1;
			NoShow_CheckBox.Text = "&Don't show this warning again.";
			NoShow_CheckBox.UseVisualStyleBackColor = true;
			pictureBox1.BackColor = System.Drawing.Color.Transparent;
			pictureBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			pictureBox1.Image = (System.Drawing.Image)(resources.GetObject("pictureBox1.Image"));
			pictureBox1.Location = new System.Drawing.Point(0, 0);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new System.Drawing.Size(895, 477);
			pictureBox1.TabIndex = 6;
			pictureBox1.TabStop = false;
			AcceptButton = DB_Button;
			AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			CancelButton = Cancel_Button;
			ClientSize = new System.Drawing.Size(895, 477);
			Controls.Add(NoShow_CheckBox);
			Controls.Add(ReadIt_CheckBox);
			Controls.Add(Cancel_Button);
			Controls.Add(DB_Button);
			Controls.Add(SSMS_Button);
			Controls.Add(label1);
			Controls.Add(pictureBox1);
			Font = new System.Drawing.Font("Segoe UI", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
			Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "SSMSWarning";
			SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			Text = "Sage Management Studio Interceptor";
			Load += new System.EventHandler(Form1_Load);
			Shown += new System.EventHandler(SSMSWarning_Shown);
			((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
