/*
 * Runs the payroll audit synchronously when Audit is pressed and turns the returned problem counts
 * into a one-line summary. Load fills the labels from employeeToAudit, the click handler locks the
 * buttons around the audit, and closing resets employeeToAudit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Posting;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	/// <summary>
	/// 5-3-7 Payroll Audit: audits the payroll records with PayrollProcessor.Payroll_Audit, which
	/// reports its progress on this window's progress bar and two labels; 5-2-1 sets
	/// employeeToAudit to audit one employee, otherwise every employee is audited.
	/// _Command1_3 is enabled while an audit runs (5-2-1 then refuses to start another).
	/// </summary>
	public class Frm5_3_7 : VbxForm
	{
		private static Frm5_3_7 m_vb6FormDefInstance;

		public static Frm5_3_7 DefInstance
		{
			get
			{
				// A disposed form is replaced, so reopening after Close gets a fresh window with
				// new controls.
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

		/// <summary>
		/// Zero or less means every employee; Load reads it, so it must be set before the form is
		/// shown.
		/// </summary>
		public decimal employeeToAudit;

		public Button _Command1_3;

		private Button btnClose;
		private Button btnAudit;
		private ProgressBar ProgressBar1;
		private Label Label1;
		private Label Label2;

		public Frm5_3_7()
		{
			InitializeComponent();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void Frm5_3_7_Load(object sender, EventArgs e)
		{
			Label1.Text = employeeToAudit > 0
				? "Audits the payroll records of employee " + employeeToAudit.ToString() + "."
				: "Audits the payroll records of every employee.";
			Label2.Text = string.Empty;
			ProgressBar1.Value = 0;
		}

		private void btnAudit_Click(object sender, EventArgs e)
		{
			btnAudit.Enabled = false;
			btnClose.Enabled = false;
			_Command1_3.Enabled = true;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// The call blocks the UI thread; the controls are passed by ref so the audit can
				// update them while it runs.
				Dictionary<PayrollProcessor.ErrorType, int> problems = PayrollProcessor.Payroll_Audit(ref ProgressBar1, ref Label1, ref Label2, employeeToAudit);
				// Counts per error type are added up, so {2, 1} gives 3; a null result counts as
				// 0.
				int count = problems == null ? 0 : problems.Values.Sum();
				Label1.Text = "Payroll audit complete.";
				Label2.Text = count == 0 ? "No problems were found." : count.ToString() + (count == 1 ? " problem was found." : " problems were found.");
			}
			finally
			{
				// Runs even if the audit throws, so Audit and Close always become usable again.
				Cursor.Current = Cursors.Default;
				_Command1_3.Enabled = false;
				btnAudit.Enabled = true;
				btnClose.Enabled = true;
			}
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			// The next opening audits everyone unless 5-2-1 names an employee again.
			employeeToAudit = 0;
			base.OnFormClosed(e);
		}

		private void InitializeComponent()
		{
			this.btnClose = new Button();
			this._Command1_3 = new Button();
			this.btnAudit = new Button();
			this.ProgressBar1 = new ProgressBar();
			this.Label1 = new Label();
			this.Label2 = new Label();
			this.SuspendLayout();
			this.Label1.Location = new Point(12, 15);
			this.Label1.Size = new Size(360, 17);
			this.Label2.Location = new Point(12, 40);
			this.Label2.Size = new Size(360, 17);
			this.ProgressBar1.Location = new Point(12, 68);
			this.ProgressBar1.Size = new Size(360, 20);
			this.btnAudit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnAudit.Location = new Point(135, 126);
			this.btnAudit.Size = new Size(75, 23);
			this.btnAudit.TabIndex = 2;
			this.btnAudit.Text = "Audit";
			this.btnAudit.Click += new EventHandler(this.btnAudit_Click);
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
			this.Controls.Add(this.btnAudit);
			this.Controls.Add(this.ProgressBar1);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.Label2);
			this.AcceptButton = this.btnAudit;
			this.Load += new EventHandler(this.Frm5_3_7_Load);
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
