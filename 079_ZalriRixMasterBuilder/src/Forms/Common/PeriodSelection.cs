/*
 * Shows one of two layouts of the same dialog, chosen in Load by isManageStatusesMode: a period
 * combo for picking a posting period, or a grid listing every period with an editable status. In
 * picking mode OK reads the combo's period and year, can check the lock in its own short
 * transaction, and then writes GlobalConstants. In status mode OK writes the changed rows back to
 * prdsts in one transaction. Each grid row carries its PeriodStatus in Tag, so saving can compare
 * the chosen status with the one loaded. Callers set the public flags before showing the form,
 * since Load reads them once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.BusinessLogic;
using ZalriRix.BusinessObjects.Common;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Picks a posting period (FormManager.Frm_Act_Prd, the close books window). OK puts the
	/// chosen period and fiscal year in GlobalConstants.PstPer and PstYear; Cancel leaves them as
	/// the caller set them. Choosing a locked period shows a reminder unless blnSkipMsg is set.
	/// With isManageStatusesMode it edits instead whether each period is open, locked or hidden
	/// (prdsts.status, see PeriodHelper.PeriodPostingStatus).
	/// </summary>
	internal class PeriodSelection : VbxForm
	{
		/// <summary>
		/// No reminder when the chosen period is locked.
		/// </summary>
		public bool blnSkipMsg;

		/// <summary>
		/// Opened by the close books window to pick the new period.
		/// </summary>
		public bool blnOpenedFromAuditCloseBooks;

		/// <summary>
		/// Edit the periods' statuses instead of picking one.
		/// </summary>
		public bool isManageStatusesMode { get; set; }

		/// <summary>
		/// Built hidden and shown only by LoadStatuses; the combo layout is the default.
		/// </summary>
		private DataGridView grdStatuses;

		private Label lblPeriod;
		private PeriodCombo cmbPeriod;
		private Button btnOK;
		private Button btnCancel;

		public PeriodSelection()
		{
			this.InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.lblPeriod = new Label();
			this.cmbPeriod = new PeriodCombo();
			this.btnOK = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();

			this.lblPeriod.Location = new Point(12, 15);
			this.lblPeriod.Size = new Size(90, 17);
			this.lblPeriod.Text = "Posting period";

			this.cmbPeriod.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cmbPeriod.Location = new Point(108, 12);
			this.cmbPeriod.Name = "cmbPeriod";
			this.cmbPeriod.Size = new Size(200, 21);
			this.cmbPeriod.TabIndex = 0;

			this.grdStatuses = new DataGridView();
			this.grdStatuses.AllowUserToAddRows = false;
			this.grdStatuses.AllowUserToDeleteRows = false;
			this.grdStatuses.Location = new Point(12, 12);
			this.grdStatuses.Name = "grdStatuses";
			this.grdStatuses.RowHeadersVisible = false;
			this.grdStatuses.Size = new Size(296, 300);
			this.grdStatuses.Visible = false;
			DataGridViewTextBoxColumn periodColumn = new DataGridViewTextBoxColumn();
			periodColumn.HeaderText = "Period";
			periodColumn.ReadOnly = true;
			periodColumn.Width = 170;
			DataGridViewComboBoxColumn statusColumn = new DataGridViewComboBoxColumn();
			statusColumn.HeaderText = "Status";
			statusColumn.Items.AddRange(PeriodHelper.PeriodPostingStatus.Open.ToString(), PeriodHelper.PeriodPostingStatus.Locked.ToString(), PeriodHelper.PeriodPostingStatus.Hidden.ToString());
			statusColumn.Width = 100;
			this.grdStatuses.Columns.Add(periodColumn);
			this.grdStatuses.Columns.Add(statusColumn);

			this.btnOK.Location = new Point(152, 48);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new Size(75, 25);
			this.btnOK.TabIndex = 1;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new EventHandler(this.btnOK_Click);

			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new Point(233, 48);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(75, 25);
			this.btnCancel.TabIndex = 2;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;

			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new Size(320, 85);
			this.Controls.Add(this.lblPeriod);
			this.Controls.Add(this.cmbPeriod);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.grdStatuses);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PeriodSelection";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Posting Period";
			this.Load += new EventHandler(this.PeriodSelection_Load);
			this.ResumeLayout(false);
		}

		private void PeriodSelection_Load(object sender, EventArgs e)
		{
			FormManager.Frm_Frm_Lod_Lite(this, false);
			// Status mode returns before the combo is filled, so in that mode cmbPeriod stays
			// empty and is never read.
			if (this.isManageStatusesMode)
			{
				this.LoadStatuses();
				return;
			}
			if (this.blnOpenedFromAuditCloseBooks)
			{
				this.Text = "New Posting Period";
			}
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				this.cmbPeriod.PopulateCombo(connection, true);
			}
			// With no periods to choose, OK is disabled, so Cancel is the only way out and the
			// globals stay as they were.
			this.btnOK.Enabled = this.cmbPeriod.Items.Count > 0;
		}

		private void LoadStatuses()
		{
			this.Text = "Period Availability";
			this.lblPeriod.Visible = false;
			this.cmbPeriod.Visible = false;
			this.grdStatuses.Visible = true;
			// Grows the dialog from 85 to 357 pixels high so the 300-pixel grid at y 12 fits, and
			// moves the buttons below it to y 320.
			this.ClientSize = new Size(320, 357);
			this.btnOK.Location = new Point(152, 320);
			this.btnCancel.Location = new Point(233, 320);
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				foreach (PeriodStatus status in PeriodHelper.GetPeriodStatuses(connection, true))
				{
					// The first cell reads like "03   2024   (...)": the period padded to two
					// digits, the fiscal year, then its calendar month. The second cell is the
					// enum name, which matches one of the status column's items.
					int row = this.grdStatuses.Rows.Add(
						status.Period.ToString("00") + "   " + status.Year.ToString() + "   (" + PeriodHelper.GetCalendarMonthAndYearForPeriod(connection, status.Year, status.Period, true) + ")",
						PeriodHelper.GetPostingStatus(status.Status).ToString());
					this.grdStatuses.Rows[row].Tag = status;
				}
			}
		}

		/// <summary>
		/// Writes the statuses the user changed.
		/// </summary>
		private void SaveStatuses()
		{
			// Commits a cell still being edited, so its newly picked value is in Cells[1] before
			// the loop reads it.
			this.grdStatuses.EndEdit();
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			using (Transaction transaction = connection.BeginTransaction())
			{
				foreach (DataGridViewRow row in this.grdStatuses.Rows)
				{
					PeriodStatus status = (PeriodStatus)row.Tag;
					// Turns the name written in LoadStatuses back into the enum.
					PeriodHelper.PeriodPostingStatus chosen = (PeriodHelper.PeriodPostingStatus)Enum.Parse(typeof(PeriodHelper.PeriodPostingStatus), Convert.ToString(row.Cells[1].Value));
					// Unchanged rows are skipped, so only edited periods get an update.
					if (chosen == PeriodHelper.GetPostingStatus(status.Status))
					{
						continue;
					}
					List<RecordDataInfo> data = new List<RecordDataInfo>();
					data.Add(new RecordDataInfo("status", ((int)chosen).ToString()));
					Dictionary<string, string> keys = new Dictionary<string, string>();
					keys.Add("postyr", status.Year.ToString());
					keys.Add("actprd", status.Period.ToString());
					// Updates the prdsts row keyed by fiscal year and period; every update shares
					// one transaction, committed after the loop.
					MiddleMan.IsUpdatedRecord(transaction, "prdsts", data, keys);
				}
				transaction.Commit();
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			if (this.isManageStatusesMode)
			{
				this.SaveStatuses();
				this.Close();
				return;
			}
			// With no selection the dialog stays open.
			if (this.cmbPeriod.SelectedIndex < 0)
			{
				return;
			}
			int period = this.cmbPeriod.SelectedItemPeriod();
			int year = this.cmbPeriod.SelectedItemYear();
			if (!this.blnSkipMsg)
			{
				bool locked;
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Transaction transaction = connection.BeginTransaction())
				{
					// This is a read-only check, and the transaction is committed right away.
					locked = PeriodHelper.Is_Period_Locked(transaction, period, year);
					transaction.Commit();
				}
				if (locked)
				{
					// This is only a reminder; the locked period is still taken.
					MBMessageBox.mbMsgBox("Reminder: Period " + period.ToString() + " of " + year.ToString() + " is locked. Records cannot be posted to it until it is unlocked.");
				}
			}
			GlobalConstants.PstPer = period;
			GlobalConstants.PstYear = year;
			this.Close();
		}
	}
}
