/*
 * Shows a message in a fixed dialog: the caller fills lblMessage through SetInvalidW2Box12Code,
 * and the Close button or Escape closes it; DefInstance hands out one shared form and builds a new
 * one once the old is disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	/// <summary>
	/// W-2 Box 12 Codes: 5-3-1 Payroll Calculations shows this window when a calculation holds a W-2 code that is not
	/// valid for box 12, with the message SetInvalidW2Box12Code gives it
	/// </summary>
	public class W2Box12Codes : VbxForm
	{
		private static W2Box12Codes m_vb6FormDefInstance;

		public static W2Box12Codes DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new W2Box12Codes();
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		private Label lblMessage;

		private Button btnClose;

		public W2Box12Codes()
		{
			InitializeComponent();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		/// <summary>
		/// Shows why the code was refused.
		/// </summary>
		public void SetInvalidW2Box12Code(string message)
		{
			// A new form from DefInstance starts with an empty label, so call this before showing
			// it; the label is 360 by 100 without AutoSize, so long text wraps and what passes its
			// height is not seen.
			this.lblMessage.Text = message;
		}

		private void InitializeComponent()
		{
			this.btnClose = new Button();
			this.lblMessage = new Label();
			this.SuspendLayout();
			// 
			// btnClose
			// 
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(297, 126);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.TabIndex = 0;
			this.btnClose.Text = "Close";
			this.btnClose.UseVisualStyleBackColor = true;
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			// 
			// lblMessage
			// 
			this.lblMessage.Location = new Point(12, 15);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new Size(360, 100);
			this.lblMessage.TabIndex = 1;
			// 
			// W2Box12Codes
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(384, 161);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.lblMessage);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "W2Box12Codes";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "W-2 Box 12 Codes";
			this.ResumeLayout(false);
		}
	}
}
