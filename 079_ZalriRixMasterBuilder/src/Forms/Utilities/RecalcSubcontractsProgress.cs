/*
 * Recomputes every subcontract's line and header figures inside one database transaction while
 * showing progress. Shown first collects all subcon record numbers. It then calls
 * RecalculateSubcontract for each one on the same transaction and commits only after the last, so
 * nothing is committed if a SQL exception stops the loop. The window hides its control box and
 * keeps Close disabled until the work ends.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Forms.ProjectManagement;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	/// <summary>
	/// 7-3 Recalculate Subcontracts: works every subcontract's lines and totals out again from the
	/// change orders and payable invoices, as 6-7-1 and 4-2 keep them: a line's change is its
	/// approved change lines (change order status below 5), billed its lines on payable invoices
	/// (type 1, status below 5), cntrct = amount + change and remain = cntrct - billed; the header
	/// totals are the sums of its lines. The work runs in Shown, as in CopyCompanyProgress.
	/// </summary>
	internal class RecalcSubcontractsProgress : VbxForm
	{
		private Label lblTitle;
		private Label lblProcess;
		private ProgressBar ProgressBar1;
		private Button btnExit;

		public RecalcSubcontractsProgress()
		{
			InitializeComponent();
		}

		private void RecalcSubcontractsProgress_Shown(object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// Lets the window paint before the long work holds the UI thread.
			Application.DoEvents();
			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Transaction transaction = connection.BeginTransaction())
				{
					// The ids are read fully first, so the reading command is disposed before the
					// per-subcontract updates run on the same transaction.
					List<decimal> subcontracts = new List<decimal>();
					using (Command command = transaction.CreateCommand())
					{
						foreach (System.Data.DataRow row in command.FillTable("SELECT [recnum] FROM [subcon] ORDER BY [recnum]").Rows)
						{
							subcontracts.Add(Convert.ToDecimal(row[0]));
						}
					}
					for (int index = 0; index < subcontracts.Count; index++)
					{
						lblProcess.Text = "Subcontract " + subcontracts[index];
						// Percent done, counting the current subcontract: with 4 subcontracts,
						// index 0 gives 25 and the last gives 100. With none, the loop never runs,
						// so there is no division by zero.
						ProgressBar1.Value = (100 * (index + 1)) / subcontracts.Count;
						// Repaints the label and bar between subcontracts.
						Application.DoEvents();
						RecalculateSubcontract(transaction, subcontracts[index]);
					}
					transaction.Commit();
				}
				lblTitle.Text = "   Process complete.";
				lblProcess.Text = string.Empty;
			}
			catch (NorveTor.SQL.Exceptions.SQLException ex)
			{
				// Only SQLException is handled here; the title then reports failure.
				Sage.Diagnostics.Log.Exception(ex);
				lblTitle.Text = "   Process failed.";
				MessageStrings.ShowSQLErrorMessage(ex.Message);
			}
			// Reached after success or a handled failure; this button is the window's only way to
			// close.
			btnExit.Enabled = true;
			btnExit.Select();
			Cursor.Current = Cursors.Default;
		}

		private static void RecalculateSubcontract(Transaction transaction, decimal recnum)
		{
			using (Command command = transaction.CreateCommand())
			{
				command.SetParameter("recnum", recnum);
				command.SetParameter("approved", (int)Recordstatus.Approved);
				// Only lines with a non-empty linref get new change and billed values; other lines
				// keep their stored values. ISNULL turns "no matching rows" into 0.
				command.ExecuteNonQuery(
					"UPDATE l SET [change] = ISNULL((SELECT SUM(g.[bdgprc]) FROM [sbcgln] g INNER JOIN [prmchg] p ON g.[recnum] = p.[recnum] " +
					"WHERE g.[linref] = l.[linref] AND g.[chgsts] = @approved AND p.[status] < 5), 0), " +
					"[billed] = ISNULL((SELECT SUM(v.[extttl]) FROM [apivln] v INNER JOIN [acpinv] i ON v.[recnum] = i.[recnum] " +
					"WHERE v.[linref] = l.[linref] AND i.[status] < 5 AND i.[invtyp] = 1), 0) " +
					"FROM [sbcnln] l WHERE l.[recnum] = @recnum AND LEN(l.[linref]) > 0");
				// Must follow the first statement so it uses the fresh values: amount 1000, change
				// 200, billed 300 gives cntrct 1200 and remain 900. A null column counts as 0.
				command.ExecuteNonQuery(
					"UPDATE [sbcnln] SET [cntrct] = ISNULL([amount], 0) + ISNULL([change], 0), " +
					"[remain] = ISNULL([amount], 0) + ISNULL([change], 0) - ISNULL([billed], 0) WHERE [recnum] = @recnum");
				// CROSS APPLY sums this subcontract's lines. A subcontract with no lines gets all
				// header totals set to 0 through ISNULL.
				command.ExecuteNonQuery(
					"UPDATE s SET [cntttl] = t.[amount], [chgttl] = t.[change], [ctcttl] = t.[cntrct], [invttl] = t.[billed], [balttl] = t.[remain] " +
					"FROM [subcon] s CROSS APPLY (SELECT ISNULL(SUM([amount]), 0) AS [amount], ISNULL(SUM([change]), 0) AS [change], " +
					"ISNULL(SUM([cntrct]), 0) AS [cntrct], ISNULL(SUM([billed]), 0) AS [billed], ISNULL(SUM([remain]), 0) AS [remain] " +
					"FROM [sbcnln] WHERE [recnum] = @recnum) t WHERE s.[recnum] = @recnum");
			}
		}

		private void btnExit_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void RecalcSubcontractsProgress_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false, false);
		}

		private void InitializeComponent()
		{
			this.lblTitle = new Label();
			this.lblProcess = new Label();
			this.ProgressBar1 = new ProgressBar();
			this.btnExit = new Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Location = new Point(12, 12);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new Size(360, 20);
			this.lblTitle.TabIndex = 0;
			this.lblTitle.Text = "Recalculating subcontracts...";
			// 
			// lblProcess
			// 
			this.lblProcess.Location = new Point(12, 36);
			this.lblProcess.Name = "lblProcess";
			this.lblProcess.Size = new Size(360, 20);
			this.lblProcess.TabIndex = 1;
			// 
			// ProgressBar1
			// 
			this.ProgressBar1.Location = new Point(12, 60);
			this.ProgressBar1.Name = "ProgressBar1";
			this.ProgressBar1.Size = new Size(360, 20);
			this.ProgressBar1.TabIndex = 2;
			// 
			// btnExit
			// 
			this.btnExit.Enabled = false;
			this.btnExit.Location = new Point(297, 92);
			this.btnExit.Name = "btnExit";
			this.btnExit.Size = new Size(75, 23);
			this.btnExit.TabIndex = 3;
			this.btnExit.Text = "Close";
			this.btnExit.UseVisualStyleBackColor = true;
			this.btnExit.Click += new EventHandler(this.btnExit_Click);
			// 
			// RecalcSubcontractsProgress
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(384, 127);
			this.ControlBox = false;
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.lblProcess);
			this.Controls.Add(this.ProgressBar1);
			this.Controls.Add(this.btnExit);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.Name = "RecalcSubcontractsProgress";
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Recalculate Subcontracts";
			this.Load += new EventHandler(this.RecalcSubcontractsProgress_Load);
			this.Shown += new EventHandler(this.RecalcSubcontractsProgress_Shown);
			this.ResumeLayout(false);
		}
	}
}
