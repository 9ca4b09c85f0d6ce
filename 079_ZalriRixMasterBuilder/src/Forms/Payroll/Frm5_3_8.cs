/*
 * Shows the payroll year the company would close, lets the user close it, then shows the year
 * again. On load, ShowYearToClose gets the year from Payroll.DetermineClosingYear and keeps it in
 * yearToClose. The Close Year button is enabled only while that year is above 0. Its click passes
 * the same year to Payroll.ClosePayroll and then reads the year again. Each step opens and
 * disposes its own database connection.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	/// <summary>
	/// 5-3-8 Close Payroll Year: closes the open payroll year of the company (Payroll.ClosePayroll keeps its
	/// year-end snapshot and moves the payroll year on), which 5-3-1 and the payroll records ask for before the
	/// new tax year's calculations and checks.
	/// </summary>
	public class Frm5_3_8 : VbxForm
	{
		private static Frm5_3_8 m_vb6FormDefInstance;

		/// <summary>
		/// Hands out one shared window. It builds a new one when none is held or the held one is
		/// disposed, and marks it with mHasDefInstance; the setter replaces it as given.
		/// </summary>
		public static Frm5_3_8 DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new Frm5_3_8();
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
		private Button btnCloseYear;
		private Label lblYear;

		/// <summary>
		/// The payroll year that Close Year closes; 0 when the company has no payroll.
		/// </summary>
		private int yearToClose;

		public Frm5_3_8()
		{
			InitializeComponent();
		}

		private void Frm5_3_8_Load(object sender, EventArgs e)
		{
			ShowYearToClose();
		}

		private void ShowYearToClose()
		{
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				yearToClose = ZalriRix.BusinessLogic.Payroll.DetermineClosingYear(connection);
			}
			btnCloseYear.Enabled = yearToClose > 0;
			// For yearToClose 2023, the label names 2023 as the year to close and 2024 as the year
			// it opens.
			lblYear.Text = yearToClose > 0
				? "Closing payroll year " + yearToClose + " keeps its year-end payroll information for the reports and the prior-year corrections, and opens payroll year " + (yearToClose + 1) + " for the new tax year's calculations and checks."
				: "There are no payroll records to close.";
		}

		private void btnCloseYear_Click(object sender, EventArgs e)
		{
			if (MBMessageBox.mbMsgBox("Do you want to close payroll year " + yearToClose + "?", MBMessageBox.mbYesNo | MBMessageBox.mbQuestion | MBMessageBox.mbDefaultButton2) != (int)DialogResult.Yes)
			{
				return;
			}
			// Kept apart because ShowYearToClose overwrites yearToClose before the final message,
			// which must still name the year just closed.
			int closedYear = yearToClose;
			Cursor = Cursors.WaitCursor;
			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					ZalriRix.BusinessLogic.Payroll.ClosePayroll(connection, closedYear);
				}
			}
			catch (Exception ex)
			{
				// On failure the cursor is reset before the message box, and the method returns
				// without reading the year again, so the label and button stay as they were.
				Cursor = Cursors.Default;
				Sage.Diagnostics.Log.Exception(ex, string.Empty, string.Empty);
				MBMessageBox.mbMsgBox("Unable to close payroll year " + closedYear + ".\n\n" + ex.Message);
				return;
			}
			Cursor = Cursors.Default;
			ShowYearToClose();
			MBMessageBox.mbMsgBox("Payroll year " + closedYear + " is closed.");
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.btnClose = new Button();
			this.btnCloseYear = new Button();
			this.lblYear = new Label();
			this.SuspendLayout();
			// 
			// lblYear
			// 
			this.lblYear.Location = new Point(12, 12);
			this.lblYear.Name = "lblYear";
			this.lblYear.Size = new Size(360, 100);
			this.lblYear.TabIndex = 2;
			// 
			// btnCloseYear
			// 
			this.btnCloseYear.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnCloseYear.Location = new Point(216, 126);
			this.btnCloseYear.Name = "btnCloseYear";
			this.btnCloseYear.Size = new Size(75, 23);
			this.btnCloseYear.TabIndex = 1;
			this.btnCloseYear.Text = "Close &Year";
			this.btnCloseYear.UseVisualStyleBackColor = true;
			this.btnCloseYear.Click += new EventHandler(this.btnCloseYear_Click);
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
			// Frm5_3_8
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(384, 161);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnCloseYear);
			this.Controls.Add(this.lblYear);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Frm5_3_8";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "5-3-8 Close Payroll Year";
			this.Load += new EventHandler(this.Frm5_3_8_Load);
			this.ResumeLayout(false);
		}
	}
}
