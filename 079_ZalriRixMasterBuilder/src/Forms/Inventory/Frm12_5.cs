/*
 * Runs the inventory audit from one button and lets another ask it to stop through the shared
 * GlobalConstants.StpAud flag. btnAudit_Click first requires an offset account from
 * LedgerProcessor.Lgr_Inv_Method. It then clears the flag, locks Audit and Close while Inv_Audit
 * runs, and turns the returned count into the closing messages. The finally block restores the
 * buttons and cursor even if the audit throws. DefInstance hands out one shared window and builds
 * a new one after the last is disposed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Posting;

namespace ZalriRix.MasterBuilder.Forms.Inventory
{
	/// <summary>
	/// 12-5 Inventory Audit: audits the inventory with InventoryProcessor.Inv_Audit (the ledger
	/// account, every stock part, then the optional balancing entry to the offset account), which
	/// reports its progress on this window's progress bar and labels, as the fiscal year archive
	/// runs it. Stop asks the audit to end (GlobalConstants.StpAud).
	/// </summary>
	public class Frm12_5 : VbxForm
	{
		private static Frm12_5 m_vb6FormDefInstance;

		public static Frm12_5 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new Frm12_5();
					m_vb6FormDefInstance.mHasDefInstance = true;
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		private Button btnClose;
		private Button btnAudit;
		private Button btnStop;
		private ProgressBar ProgressBar1;
		private Label Label1;
		private Label Label2;

		public Frm12_5()
		{
			InitializeComponent();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void btnAudit_Click(object sender, EventArgs e)
		{
			string offsetAccount = string.Empty;
			int inventoryMethod = LedgerProcessor.Lgr_Inv_Method(ref offsetAccount);
			// An offset account of 0 means none is set. The audit does not start, and the buttons
			// are left as they were.
			if (MBString.Str_Num_Val(offsetAccount) == 0)
			{
				MBMessageBox.mbMsgBox("Unable to audit inventory: There is no account specified for the inventory offset account. Solution: Add Offset Account on the Inventory tab in option 1-8.");
				return;
			}
			// Cleared before every run, so a Stop left over from an earlier run does not end this
			// one at once.
			GlobalConstants.StpAud = 0;
			btnAudit.Enabled = false;
			btnClose.Enabled = false;
			btnStop.Enabled = true;
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				int problems = InventoryProcessor.Inv_Audit(inventoryMethod, offsetAccount, ProgressBar1, Label1, Label2);
				// A negative result means the audit stopped. Otherwise it is the problem count: 0
				// gives "No problems were found.", 1 gives "1 problem was found." and 3 gives "3
				// problems were found."
				Label1.Text = problems < 0 ? "Inventory audit stopped." : "Inventory audit complete.";
				Label2.Text = problems < 0 ? string.Empty : (problems == 0 ? "No problems were found." : problems.ToString() + (problems == 1 ? " problem was found." : " problems were found."));
			}
			finally
			{
				Cursor.Current = Cursors.Default;
				btnStop.Enabled = false;
				btnAudit.Enabled = true;
				btnClose.Enabled = true;
			}
		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			// Only sets the flag. Nothing here waits for the audit to end.
			GlobalConstants.StpAud = -1;
		}

		private void InitializeComponent()
		{
			this.btnClose = new Button();
			this.btnAudit = new Button();
			this.btnStop = new Button();
			this.ProgressBar1 = new ProgressBar();
			this.Label1 = new Label();
			this.Label2 = new Label();
			this.SuspendLayout();
			this.Label1.Location = new Point(12, 15);
			this.Label1.Size = new Size(360, 17);
			this.Label1.Text = "Audits the inventory parts, locations and ledger balance.";
			this.Label2.Location = new Point(12, 40);
			this.Label2.Size = new Size(360, 17);
			this.ProgressBar1.Location = new Point(12, 68);
			this.ProgressBar1.Size = new Size(360, 20);
			this.btnAudit.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnAudit.Location = new Point(135, 126);
			this.btnAudit.Size = new Size(75, 23);
			this.btnAudit.TabIndex = 1;
			this.btnAudit.Text = "Audit";
			this.btnAudit.Click += new EventHandler(this.btnAudit_Click);
			this.btnStop.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnStop.Location = new Point(216, 126);
			this.btnStop.Size = new Size(75, 23);
			this.btnStop.TabIndex = 2;
			this.btnStop.Text = "Stop";
			this.btnStop.Enabled = false;
			this.btnStop.Click += new EventHandler(this.btnStop_Click);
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
			// Frm12_5
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(384, 161);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnAudit);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.ProgressBar1);
			this.Controls.Add(this.Label1);
			this.Controls.Add(this.Label2);
			this.AcceptButton = this.btnAudit;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Frm12_5";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "12-5 Inventory Audit";
			this.ResumeLayout(false);
		}
	}
}
