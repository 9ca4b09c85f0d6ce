/*
 * Shows a two-option dialog and reports the choice through the shared GlobalConstants.TmpNte
 * string: each load resets it to "0", OK overwrites it with "1" or "2", and Cancel writes "0"
 * again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.AR
{
	/// <summary>
	/// Asks how the 3-7 progress billing or 3-8 loan draw lines are calculated (their
	/// Mnu_Calculate_Click, which set GlobalConstants.Source to 7 or 8). OK leaves the chosen option in GlobalConstants.TmpNte, as
	/// Clc_Lin numbers them: 1 takes each line's percent complete and works out this period's
	/// amount, 2 keeps the amounts entered and works out the percent complete. Cancel leaves "0".
	/// </summary>
	internal class CalculateGrid : VbxForm
	{
		private static CalculateGrid m_DefInstance;

		private RadioButton optFromPercent;
		private RadioButton optFromAmounts;
		private Button btnOK;
		private Button btnCancel;

		public CalculateGrid()
		{
			InitializeComponent();
		}

		public static CalculateGrid DefInstance
		{
			get
			{
				if (m_DefInstance == null || m_DefInstance.IsDisposed)
				{
					m_DefInstance = new CalculateGrid();
				}
				return m_DefInstance;
			}
			set { m_DefInstance = value; }
		}

		private void InitializeComponent()
		{
			this.optFromPercent = new RadioButton();
			this.optFromAmounts = new RadioButton();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.optFromPercent.Location = new Point(12, 12);
			this.optFromPercent.Size = new Size(330, 20);
			this.optFromPercent.Text = "Calculate amounts from the percent complete";
			this.optFromPercent.TabIndex = 0;

			this.optFromAmounts.Location = new Point(12, 38);
			this.optFromAmounts.Size = new Size(330, 20);
			this.optFromAmounts.Text = "Calculate the percent complete from the amounts";
			this.optFromAmounts.TabIndex = 1;
			this.optFromAmounts.Checked = true;

			this.btnOK.Location = new Point(186, 72);
			this.btnOK.Size = new Size(75, 23);
			this.btnOK.Text = "OK";
			this.btnOK.TabIndex = 2;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.btnCancel.Location = new Point(267, 72);
			this.btnCancel.Size = new Size(75, 23);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.TabIndex = 3;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(354, 107);
			this.Controls.Add(this.optFromPercent);
			this.Controls.Add(this.optFromAmounts);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Calculate";
			this.Load += new EventHandler(this.CalculateGrid_Load);
			this.ResumeLayout(false);
		}

		private void CalculateGrid_Load(object sender, EventArgs e)
		{
			// Reset on every load, so closing from the title bar, or reopening the reused
			// DefInstance, still reads as cancelled.
			GlobalConstants.TmpNte = "0";
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// optFromAmounts starts checked, so OK pressed without a change gives "2".
			GlobalConstants.TmpNte = optFromPercent.Checked ? "1" : "2";
			this.Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			GlobalConstants.TmpNte = "0";
			this.Close();
		}
	}
}
