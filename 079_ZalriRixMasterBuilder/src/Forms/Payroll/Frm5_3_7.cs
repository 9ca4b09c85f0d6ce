using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	/// <summary>
	/// 5-3-7 Payroll Audit: the menu opens this window; the work of the window stands nowhere in the sources, so it holds
	/// only its caption and the members its callers use.
	/// 5-2-1 sets employeeToAudit; _Command1_3 enabled means an audit is running (5-2-1 then refuses
	/// to start another), so it stays disabled here
	/// </summary>
	public class Frm5_3_7 : VbxForm
	{
		private static Frm5_3_7 m_vb6FormDefInstance;

		public static Frm5_3_7 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new Frm5_3_7();
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public decimal employeeToAudit;

		public Button _Command1_3;

		private Button btnClose;

		public Frm5_3_7()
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
			this._Command1_3 = new Button();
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
			// _Command1_3
			// 
			this._Command1_3.Enabled = false;
			this._Command1_3.Location = new Point(216, 126);
			this._Command1_3.Name = "_Command1_3";
			this._Command1_3.Size = new Size(75, 23);
			this._Command1_3.TabIndex = 1;
			this._Command1_3.Text = "Stop";
			this._Command1_3.UseVisualStyleBackColor = true;
			this._Command1_3.Visible = false;
			// 
			// Frm5_3_7
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(384, 161);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this._Command1_3);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Frm5_3_7";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "5-3-7 Payroll Audit";
			this.ResumeLayout(false);
		}
	}
}
