/*
 * Loads every rptscd row into the list and keeps its record number and task GUID in the item's
 * Tag. Delete asks once for all selected rows. For each row it removes the Windows task only when
 * a GUID exists and the row's computer is this machine. It then deletes the fax list, e-mail list
 * and schedule row in one transaction per report. A failure is logged and shown, the remaining
 * reports are still processed, and the list is always reloaded.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	/// <summary>
	/// 7-5 Scheduled Reports Manager: the reports scheduled in this company (rptscd), each with
	/// the user who scheduled it, the computer whose task scheduler runs it and its schedule.
	/// Delete removes the Windows task through the task writer (077) and then the schedule with
	/// its fax and e-mail lists, as TaskScheduler does for tasks that no longer exist.
	/// </summary>
	public class Frm7_5 : VbxForm
	{
		private ListView lstReports;
		private Button btnRefresh;
		private Button btnDelete;
		private Button btnClose;

		public Frm7_5()
		{
			InitializeComponent();
		}

		private void Frm7_5_Load(object sender, EventArgs e)
		{
			UIManagement.FormManager.Frm_Frm_Lod_Lite(this, false);
			LoadReports();
		}

		private void LoadReports()
		{
			lstReports.Items.Clear();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Command command = connection.CreateCommand())
			{
				DataTable reports = command.FillTable("SELECT recnum, rptttl, userid, mchnam, scedul, tskgid FROM rptscd ORDER BY recnum");
				foreach (DataRow row in reports.Rows)
				{
					ListViewItem item = new ListViewItem(Convert.ToString(row["rptttl"]).Trim());
					item.SubItems.Add(Convert.ToString(row["userid"]).Trim());
					item.SubItems.Add(Convert.ToString(row["mchnam"]).Trim());
					item.SubItems.Add(Convert.ToString(row["scedul"]).Trim());
					// Tag order is record number, then task GUID; btnDelete_Click casts by this
					// order.
					item.Tag = new object[] { Convert.ToDecimal(row["recnum"]), Convert.ToString(row["tskgid"]).Trim() };
					lstReports.Items.Add(item);
				}
			}
			// Delete is enabled whenever rows exist, even with none selected; the click handler
			// returns on an empty selection.
			btnDelete.Enabled = lstReports.Items.Count > 0;
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			if (lstReports.SelectedItems.Count == 0) return;
			// One confirmation covers all selected rows; any answer but Yes cancels.
			if (MBMessageBox.mbMsgBox("Do you want to delete the selected scheduled reports?", MBMessageBox.mbYesNo) != MBMessageBox.mbYes) return;

			TaskScheduler scheduler = new TaskScheduler();
			foreach (ListViewItem item in lstReports.SelectedItems)
			{
				object[] keys = (object[])item.Tag;
				decimal recordNumber = (decimal)keys[0];
				string taskGuid = (string)keys[1];
				// A task on another computer is left in that computer's scheduler; it stops
				// finding its report and is cleared there (TaskScheduler.ReadAllSaraTasks).
				if (taskGuid.Length > 0 && string.Equals(item.SubItems[2].Text, Environment.MachineName, StringComparison.OrdinalIgnoreCase))
				{
					// Runs before, and outside, the transaction below, so the task is already gone
					// when the database deletes run.
					scheduler.DeleteTasks(taskGuid);
				}
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					try
					{
						using (Transaction transaction = connection.BeginTransaction())
						{
							// The fax and e-mail lists go before the rptscd row, all keyed by the
							// same record number, and commit together.
							foreach (string sql in new[] { "DELETE FROM faxlst WHERE rpt_id = @p0", "DELETE FROM emllst WHERE rpt_id = @p0", "DELETE FROM rptscd WHERE recnum = @p0" })
							{
								using (Command command = transaction.CreateCommand())
								{
									command.SetParameter("@p0", recordNumber);
									command.ExecuteNonQuery(sql);
								}
							}
							transaction.Commit();
						}
					}
					catch (NorveTor.SQL.Exceptions.SQLException sqlEx)
					{
						Sage.Diagnostics.Log.Exception(sqlEx, "", "");
						// The loop then goes on with the next selected report.
						MBMessageBox.mbMsgBox("Unable to delete the scheduled report " + item.Text + ". " + sqlEx.Message);
					}
				}
			}
			// The reload shows only the rows that still exist.
			LoadReports();
		}

		private void btnRefresh_Click(object sender, EventArgs e)
		{
			LoadReports();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void InitializeComponent()
		{
			this.lstReports = new ListView();
			this.btnRefresh = new Button();
			this.btnDelete = new Button();
			this.btnClose = new Button();
			this.SuspendLayout();
			this.lstReports.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.lstReports.Columns.Add("Report", 240);
			this.lstReports.Columns.Add("User", 100);
			this.lstReports.Columns.Add("Computer", 110);
			this.lstReports.Columns.Add("Schedule", 160);
			this.lstReports.FullRowSelect = true;
			this.lstReports.HideSelection = false;
			this.lstReports.Location = new Point(12, 12);
			this.lstReports.Name = "lstReports";
			this.lstReports.Size = new Size(640, 300);
			this.lstReports.TabIndex = 0;
			this.lstReports.View = View.Details;
			this.btnRefresh.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnRefresh.Location = new Point(415, 322);
			this.btnRefresh.Size = new Size(75, 23);
			this.btnRefresh.Text = "&Refresh";
			this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
			this.btnDelete.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnDelete.Location = new Point(496, 322);
			this.btnDelete.Size = new Size(75, 23);
			this.btnDelete.Text = "&Delete";
			this.btnDelete.Click += new EventHandler(this.btnDelete_Click);
			this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.btnClose.DialogResult = DialogResult.Cancel;
			this.btnClose.Location = new Point(577, 322);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new Size(75, 23);
			this.btnClose.Text = "Close";
			this.btnClose.Click += new EventHandler(this.btnClose_Click);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(664, 357);
			this.Controls.AddRange(new Control[] { this.lstReports, this.btnRefresh, this.btnDelete, this.btnClose });
			this.MinimizeBox = false;
			this.Name = "Frm7_5";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "7-5 Scheduled Reports Manager";
			this.Load += new EventHandler(this.Frm7_5_Load);
			this.ResumeLayout(false);
		}
	}
}
