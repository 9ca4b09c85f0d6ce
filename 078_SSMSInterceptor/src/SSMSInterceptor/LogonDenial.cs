/*
 * Shows a warning listing SQL Server instances that will refuse a Management Studio logon, with a
 * sample error picture. The constructor fills in the message text. The three buttons close the
 * dialog with OK, Abort or Cancel, and the caller decides what to start from that result. The
 * checkbox stores or clears a per-user flag, and the Load handler restacks the controls under the
 * resized message and then fits the window around them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Sage;
using Sage.ExtensionMethods;

namespace SSMSInterceptor
{
	public class LogonDenial : Form
	{
		private IContainer components = null;

		private Label label1;

		private PictureBox pictureBox2;

		private Label label2;

		private Button Cancel_Button;

		private Button DBA_Button;

		private Button SSMS_Button;

		private CheckBox checkBox1;

		private PictureBox pictureBox1;

		public LogonDenial(System.Collections.Generic.List<string> deniedInstances)
		{
			InitializeComponent();
			// The "s" suffix is added only when the list has more than one entry, and each name
			// gets its own "   - " line; for ["A","B"] the text reads "instances" followed by "
			// - A" and "   - B".
			label1.Text = string.Format("The following SQL Server instance{0} cannot be accessed using Microsoft SQL Server Management Studio\r\ndue to access restrictions imposed by Sage 100 Contractor Database Administration:\r\n   - {1}\r\n\r\nIf you attempt to logon to any of the above SQL Server instances using SQL Server Management Studio,\r\nyou will receive an error message that looks like this:", (deniedInstances.Count() > 1) ? "s" : "", string.Join("\r\n   - ", deniedInstances.ToArray()));
		}

		private void button4_Click(object sender, EventArgs e)
		{
			// SSMSWarning maps OK to starting Management Studio, Abort to Database Administration,
			// and Cancel to starting nothing.
			base.DialogResult = DialogResult.OK;
			Close();
		}

		private void button2_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Abort;
			Close();
		}

		private void button3_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			Close();
		}

		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
			// SSMSWarning checks this same key, so once it is set, this dialog is skipped.
			string text = "NoTriggerExecutionWarning";
			if (checkBox1.Checked)
			{
				Settings.User.SetSetting(text);
			}
			else
			{
				Settings.User.ClearSetting(text);
			}
		}

		private void LogonDenial_Load(object sender, EventArgs e)
		{
			// label1 auto-sizes with the instance list, so each control is placed right under the
			// one above it.
			pictureBox1.Top = label1.Bottom;
			label2.Top = pictureBox1.Bottom;
			checkBox1.Top = label2.Bottom;
			SSMS_Button.Top = checkBox1.Bottom;
			DBA_Button.Top = SSMS_Button.Top;
			Cancel_Button.Top = SSMS_Button.Top;
			// Height minus ClientSize.Height is the frame size, so the client area ends one button
			// height below the buttons.
			Height = Height - ClientSize.Height + SSMS_Button.Bottom + SSMS_Button.Height;
			// Half the horizontal frame width is used as the gap between buttons.
			int num = (Width - ClientSize.Width) / 2;
			SSMS_Button.Left = checkBox1.Left - 1;
			DBA_Button.Left = SSMS_Button.Right + num;
			Cancel_Button.Left = DBA_Button.Right + num;
			Width = Width - ClientSize.Width + Cancel_Button.Right + Cancel_Button.Height;
		}

		private void LogonDenial_Shown(object sender, EventArgs e)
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogonDenial));
			label1 = new System.Windows.Forms.Label();
			label2 = new System.Windows.Forms.Label();
			Cancel_Button = new System.Windows.Forms.Button();
			DBA_Button = new System.Windows.Forms.Button();
			SSMS_Button = new System.Windows.Forms.Button();
			checkBox1 = new System.Windows.Forms.CheckBox();
			pictureBox1 = new System.Windows.Forms.PictureBox();
			pictureBox2 = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)pictureBox1).BeginInit();
			((System.ComponentModel.ISupportInitialize)pictureBox2).BeginInit();
			SuspendLayout();
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(205, 0);
			label1.Name = "label1";
			label1.Padding = new Padding(0, 32, 0, 6);
			label1.Size = new System.Drawing.Size(615, 140);
			label1.TabIndex = 0;
			label1.Text = resources.GetString("label1.Text");
			label2.Location = new System.Drawing.Point(205, 323);
			label2.Name = "label2";
			label2.Padding = new Padding(0, 20, 0, 0);
			label2.Size = new System.Drawing.Size(624, 84);
			label2.TabIndex = 8;
			label2.Text = resources.GetString("label2.Text");
			Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			Cancel_Button.Location = new System.Drawing.Point(785, 466);
			Cancel_Button.Name = "Cancel_Button";
			Cancel_Button.Size = new System.Drawing.Size(90, 28);
			Cancel_Button.TabIndex = 3;
			Cancel_Button.Text = "Cancel";
			Cancel_Button.UseVisualStyleBackColor = true;
			Cancel_Button.Click += new System.EventHandler(button3_Click);
			DBA_Button.Location = new System.Drawing.Point(527, 466);
			DBA_Button.Name = "DBA_Button";
			DBA_Button.Size = new System.Drawing.Size(252, 28);
			DBA_Button.TabIndex = 2;
			DBA_Button.Text = "Start Sage Database Administration";
			DBA_Button.UseVisualStyleBackColor = true;
			DBA_Button.Click += new System.EventHandler(button2_Click);
			SSMS_Button.AutoSize = true;
			SSMS_Button.Location = new System.Drawing.Point(207, 466);
			SSMS_Button.Name = "SSMS_Button";
			SSMS_Button.Size = new System.Drawing.Size(314, 28);
			SSMS_Button.TabIndex = 1;
			SSMS_Button.Text = "Start Microsoft SQL Server Management Studio";
			SSMS_Button.UseVisualStyleBackColor = true;
			SSMS_Button.Click += new System.EventHandler(button4_Click);
			checkBox1.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
			checkBox1.Location = new System.Drawing.Point(209, 411);
			checkBox1.Name = "checkBox1";
			checkBox1.Size = new System.Drawing.Size(439, 52);
			checkBox1.TabIndex = 0;
			checkBox1.Text = "&Don't show this warning again.";
			checkBox1.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			checkBox1.UseVisualStyleBackColor = true;
			checkBox1.CheckedChanged += new System.EventHandler(checkBox1_CheckedChanged);
			pictureBox1.Image = (System.Drawing.Image)(resources.GetObject("pictureBox1.Image"));
			pictureBox1.Location = new System.Drawing.Point(209, 143);
			pictureBox1.Name = "pictureBox1";
			pictureBox1.Size = new System.Drawing.Size(607, 177);
			pictureBox1.TabIndex = 9;
			pictureBox1.TabStop = false;
			pictureBox2.BackColor = System.Drawing.Color.Transparent;
			pictureBox2.Dock = System.Windows.Forms.DockStyle.Fill;
			pictureBox2.Image = (System.Drawing.Image)(resources.GetObject("pictureBox2.Image"));
			pictureBox2.Location = new System.Drawing.Point(0, 0);
			pictureBox2.Name = "pictureBox2";
			pictureBox2.Size = new System.Drawing.Size(904, 515);
			pictureBox2.TabIndex = 7;
			pictureBox2.TabStop = false;
			AcceptButton = SSMS_Button;
			AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			CancelButton = Cancel_Button;
			ClientSize = new System.Drawing.Size(904, 515);
			Controls.Add(pictureBox1);
			Controls.Add(checkBox1);
			Controls.Add(Cancel_Button);
			Controls.Add(DBA_Button);
			Controls.Add(SSMS_Button);
			Controls.Add(label2);
			Controls.Add(label1);
			Controls.Add(pictureBox2);
			Font = new System.Drawing.Font("Segoe UI", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "LogonDenial";
			Text = "Sage Management Studio Interceptor - Logon Denial Warning";
			Load += new System.EventHandler(LogonDenial_Load);
			Shown += new System.EventHandler(LogonDenial_Shown);
			((System.ComponentModel.ISupportInitialize)pictureBox1).EndInit();
			((System.ComponentModel.ISupportInitialize)pictureBox2).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
