namespace ZalriRix.Messaging
{
	partial class ScrollableMessage
	{
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.TextBox txtMessage;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnYes;
		private System.Windows.Forms.Button btnNo;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.CheckBox chkDontDisplayAgain;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnHelp = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnYes = new System.Windows.Forms.Button();
			this.btnNo = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.chkDontDisplayAgain = new System.Windows.Forms.CheckBox();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtMessage
			// 
			this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtMessage.BackColor = System.Drawing.SystemColors.Window;
			this.txtMessage.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.txtMessage.Location = new System.Drawing.Point(65, 25);
			this.txtMessage.Multiline = true;
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.ReadOnly = true;
			this.txtMessage.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtMessage.Size = new System.Drawing.Size(314, 71);
			this.txtMessage.TabIndex = 1;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this.btnHelp);
			this.panel1.Controls.Add(this.btnCancel);
			this.panel1.Controls.Add(this.btnYes);
			this.panel1.Controls.Add(this.btnNo);
			this.panel1.Controls.Add(this.btnOK);
			this.panel1.Controls.Add(this.chkDontDisplayAgain);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 122);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(394, 50);
			this.panel1.TabIndex = 4;
			// 
			// btnHelp
			// 
			this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnHelp.AutoSize = true;
			this.btnHelp.BackColor = System.Drawing.SystemColors.Control;
			this.btnHelp.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnHelp.Enabled = false;
			this.btnHelp.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnHelp.Location = new System.Drawing.Point(16, 13);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnHelp.Size = new System.Drawing.Size(86, 25);
			this.btnHelp.TabIndex = 8;
			this.btnHelp.Text = "Help";
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Visible = false;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.AutoSize = true;
			this.btnCancel.BackColor = System.Drawing.SystemColors.Control;
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Enabled = false;
			this.btnCancel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnCancel.Location = new System.Drawing.Point(109, 13);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCancel.Size = new System.Drawing.Size(86, 25);
			this.btnCancel.TabIndex = 7;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Visible = false;
			// 
			// btnYes
			// 
			this.btnYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnYes.AutoSize = true;
			this.btnYes.BackColor = System.Drawing.SystemColors.Control;
			this.btnYes.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnYes.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.btnYes.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnYes.Location = new System.Drawing.Point(202, 13);
			this.btnYes.Name = "btnYes";
			this.btnYes.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnYes.Size = new System.Drawing.Size(86, 25);
			this.btnYes.TabIndex = 6;
			this.btnYes.Text = "Yes";
			this.btnYes.UseVisualStyleBackColor = true;
			// 
			// btnNo
			// 
			this.btnNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnNo.AutoSize = true;
			this.btnNo.BackColor = System.Drawing.SystemColors.Control;
			this.btnNo.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnNo.DialogResult = System.Windows.Forms.DialogResult.No;
			this.btnNo.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnNo.Location = new System.Drawing.Point(296, 13);
			this.btnNo.Name = "btnNo";
			this.btnNo.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnNo.Size = new System.Drawing.Size(86, 25);
			this.btnNo.TabIndex = 5;
			this.btnNo.Text = "No";
			this.btnNo.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.AutoSize = true;
			this.btnOK.BackColor = System.Drawing.SystemColors.Control;
			this.btnOK.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.ForeColor = System.Drawing.SystemColors.ControlText;
			this.btnOK.Location = new System.Drawing.Point(296, 13);
			this.btnOK.Name = "btnOK";
			this.btnOK.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnOK.Size = new System.Drawing.Size(86, 25);
			this.btnOK.TabIndex = 4;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			// 
			// chkDontDisplayAgain
			// 
			this.chkDontDisplayAgain.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.chkDontDisplayAgain.AutoSize = true;
			this.chkDontDisplayAgain.Location = new System.Drawing.Point(16, 17);
			this.chkDontDisplayAgain.Name = "chkDontDisplayAgain";
			this.chkDontDisplayAgain.Size = new System.Drawing.Size(160, 19);
			this.chkDontDisplayAgain.TabIndex = 6;
			this.chkDontDisplayAgain.Tag = "";
			this.chkDontDisplayAgain.Text = "Don't show me this again";
			this.chkDontDisplayAgain.UseVisualStyleBackColor = true;
			this.chkDontDisplayAgain.Visible = false;
			// 
			// ScrollableMessage
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.btnOK;
			this.ClientSize = new System.Drawing.Size(394, 172);
			this.Controls.Add(this.txtMessage);
			this.Controls.Add(this.panel1);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(160, 60);
			this.Name = "ScrollableMessage";
			this.ShowIcon = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Message";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ScrollableMessage_FormClosed);
			this.Load += new System.EventHandler(this.ScrollableMessage_Load);
			this.Shown += new System.EventHandler(this.ScrollableMessage_Shown);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.ScrollableMessage_Paint);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ScrollableMessage_KeyDown);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
