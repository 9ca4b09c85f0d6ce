/*
 * Shows a fixed dialog with only a Close button, shared through DefInstance, which creates the
 * form on first use and again after the stored one has been disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	/// <summary>
	/// Update ALL Employees' ACA Settings: 5-2-1 Employees opens this window for a supervisor; the work of the window stands nowhere in the
	/// sources, so it holds only its caption
	/// </summary>
	public class UpdateACASettings : VbxForm
	{
		private static UpdateACASettings m_vb6FormDefInstance;

		public static UpdateACASettings DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new UpdateACASettings();
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			// The setter stores whatever it is given, null included, and a null makes the next get
			// build a new form.
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		private Button btnClose;

		public UpdateACASettings()
		{
			InitializeComponent();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.btnClose = new Button();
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
			// UpdateACASettings
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(384, 161);
			this.Controls.Add(this.btnClose);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateACASettings";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Update ALL Employees' ACA Settings";
			this.ResumeLayout(false);
		}
	}
}
