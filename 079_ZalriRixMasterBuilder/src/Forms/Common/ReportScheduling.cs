/*
 * Turns the report the printing screen has set up into a saved schedule row plus a Windows task
 * that runs it. The report screen fills the public m-fields and GlobalConstants.RptFnm before the
 * window is made. Load puts in defaults, and each change of frequency or check box runs
 * EnableChoices to refresh the dependent controls. Save writes the row in one transaction and
 * reads its record number back. Only then does it ask the task writer for the task, and it deletes
 * the row again if that fails.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using NorveTor.SQL;
using ZalriRix.DataAccess;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;

namespace ZalriRix.MasterBuilder.Forms.Common
{
	/// <summary>
	/// Schedules the report chosen on the report printing screen. The screen hands over the
	/// printer setup, form design, criteria, check boxes and options and title; this window adds
	/// when and how often the report runs, saves the schedule (rptscd: rptkey, rptttl, output,
	/// rptfrm, dtafld, rptdft as the report runner reads them, with the user, this computer and
	/// the task's GUID) and has the task writer (077) create the Windows task that starts the
	/// report runner (038), as TaskScheduler.SaveSARATaskToScheduler does. Printer opens
	/// PrinterSelect, which changes mstrPrinterSetup.
	/// </summary>
	internal class ReportScheduling : VbxForm
	{
		private static ReportScheduling m_vb6FormDefInstance;

		/// <summary>
		/// Set by the report screen before the window is shown; the printer setup holds its parts
		/// separated by CHR165, and all five go unchanged into the schedule row.
		/// </summary>
		public string mstrPrinterSetup = string.Empty;
		public string mstrFormDesign = string.Empty;
		public string mstrReportCriteria = string.Empty;
		public string mstrChecksOptions = string.Empty;
		public string mstrReportTitle = string.Empty;

		public Label lblCurPrinter;
		private Label lblPrinter;
		private Button btnPrinter;
		private Label lblStart;
		private DateTimePicker dtpStartDate;
		private DateTimePicker dtpStartTime;
		private Label lblFrequency;
		private ComboBox cmbFrequency;
		private Label lblDay;
		private ComboBox cmbDay;
		private CheckBox chkEndDate;
		private DateTimePicker dtpEndDate;
		private CheckBox chkRunLoggedOff;
		private Label lblWindowsUser;
		private TextBox txtWindowsUser;
		private Label lblWindowsPassword;
		private TextBox txtWindowsPassword;
		private Button btnSave;
		private Button btnCancel;

		// The report file, taken when the window is made, while the report screen still has it.
		private readonly string _reportFile;

		public static ReportScheduling DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new ReportScheduling();
				}
				return m_vb6FormDefInstance;
			}
			set
			{
				m_vb6FormDefInstance = value;
			}
		}

		public ReportScheduling()
		{
			InitializeComponent();
			_reportFile = GlobalConstants.RptFnm;
		}

		private void ReportScheduling_Activated(object sender, EventArgs e)
		{
			// The report screen lets go of this window once it is shown; while it is active,
			// PrinterSelect reaches it through DefInstance.
			m_vb6FormDefInstance = this;
		}

		private void ReportScheduling_Load(object sender, EventArgs e)
		{
			dtpStartDate.Value = DateTime.Today;
			// The time picker shows the next whole hour, for example 15:00 when opened at 14:20;
			// only its time of day is used when saving.
			dtpStartTime.Value = DateTime.Today.AddHours(DateTime.Now.Hour + 1);
			dtpEndDate.Value = DateTime.Today.AddYears(1);
			// Index 1 is Daily; setting it raises SelectedIndexChanged, which fills the day list
			// before EnableChoices runs.
			cmbFrequency.SelectedIndex = 1;
			txtWindowsUser.Text = Environment.UserDomainName + "\\" + Environment.UserName;
			EnableChoices();
		}

		private void FillDays()
		{
			cmbDay.Items.Clear();
			// Index 3 is Monthly, with days 1 to 31; otherwise the list holds the seven weekday
			// names in DayOfWeek order, Sunday first, so a day's list index equals its DayOfWeek
			// value.
			if (cmbFrequency.SelectedIndex == 3)
			{
				for (int day = 1; day <= 31; day++) cmbDay.Items.Add(day.ToString());
			}
			else
			{
				foreach (DayOfWeek day in Enum.GetValues(typeof(DayOfWeek))) cmbDay.Items.Add(day.ToString());
			}
			// Preselects the start date's day: a start on the 31st gives monthly index 30, and a
			// Wednesday gives weekly index 3.
			cmbDay.SelectedIndex = cmbFrequency.SelectedIndex == 3 ? dtpStartDate.Value.Day - 1 : (int)dtpStartDate.Value.DayOfWeek;
		}

		private void EnableChoices()
		{
			// The day choice applies only to Weekly and Monthly, an end date never applies to
			// Once, and the account fields apply only when the task runs without the user logged
			// on.
			lblDay.Enabled = cmbDay.Enabled = cmbFrequency.SelectedIndex >= 2;
			dtpEndDate.Enabled = chkEndDate.Checked && cmbFrequency.SelectedIndex > 0;
			chkEndDate.Enabled = cmbFrequency.SelectedIndex > 0;
			lblWindowsUser.Enabled = txtWindowsUser.Enabled = lblWindowsPassword.Enabled = txtWindowsPassword.Enabled = chkRunLoggedOff.Checked;
			// The printer is the first part of the setup; Str_Nxt_Str consumes a copy.
			string printerSetup = mstrPrinterSetup;
			lblCurPrinter.Text = MBString.Str_Nxt_Str(1, ref printerSetup, MBString.CHR165);
		}

		private void cmbFrequency_SelectedIndexChanged(object sender, EventArgs e)
		{
			FillDays();
			EnableChoices();
		}

		private void Choice_Changed(object sender, EventArgs e)
		{
			EnableChoices();
		}

		private void btnPrinter_Click(object sender, EventArgs e)
		{
			// EnableChoices afterwards refreshes the printer label from the setup that
			// PrinterSelect may have changed.
			FormManager.Frm_Shw_Frm(PrinterSelect.DefInstance, 1);
			EnableChoices();
		}

		/// <summary>
		/// The schedule in words, kept with the report so the scheduled reports list can show it.
		/// </summary>
		private string ScheduleText(DateTime start)
		{
			// The switch follows cmbFrequency's item order; Weekly with Friday at 09:00 gives
			// "Every Friday at 09:00", with the time in the current culture's short format.
			string time = start.ToShortTimeString();
			switch (cmbFrequency.SelectedIndex)
			{
				case 0: return "Once on " + start.ToShortDateString() + " at " + time;
				case 1: return "Daily at " + time;
				case 2: return "Every " + cmbDay.Text + " at " + time;
				default: return "Monthly on day " + cmbDay.Text + " at " + time;
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			// _reportFile is empty when the report screen had no report chosen at the time this
			// window was made.
			if (_reportFile.Length == 0)
			{
				MBMessageBox.mbMsgBox("Unable to schedule. Select a report on the report printing screen first.");
				return;
			}
			if (chkRunLoggedOff.Checked && txtWindowsUser.Text.Trim().Length == 0)
			{
				MBMessageBox.mbMsgBox("Unable to schedule. Enter the Windows user the report runs as.");
				return;
			}

			// Joins the start picker's day with the time picker's time of day, so day 2 and 15:00
			// give 15:00 on day 2.
			DateTime start = dtpStartDate.Value.Date.Add(dtpStartTime.Value.TimeOfDay);
			// DateTime.MinValue stands for no end date; Once never gets one, even if Stop after is
			// still checked.
			DateTime end = chkEndDate.Checked && cmbFrequency.SelectedIndex > 0 ? dtpEndDate.Value.Date : DateTime.MinValue;
			// Format "N" gives 32 hex digits without hyphens; the same upper-cased text goes into
			// tskgid and to the task writer, which links the row and the task.
			string taskGuid = Guid.NewGuid().ToString("N").ToUpper();
			decimal recordNumber;
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				try
				{
					using (Transaction transaction = connection.BeginTransaction())
					{
						// Sara finds the schedule by its record number ("N" + recnum), which the table leaves to the writer.
						List<RecordDataInfo> schedule = new List<RecordDataInfo>();
						schedule.Add(new RecordDataInfo("recnum", MiddleMan.GetNextField(transaction, "rptscd", "recnum")));
						schedule.Add(new RecordDataInfo("rptkey", _reportFile));
						schedule.Add(new RecordDataInfo("rptttl", mstrReportTitle));
						schedule.Add(new RecordDataInfo("output", mstrPrinterSetup));
						schedule.Add(new RecordDataInfo("rptfrm", mstrFormDesign));
						schedule.Add(new RecordDataInfo("dtafld", mstrReportCriteria));
						schedule.Add(new RecordDataInfo("rptdft", mstrChecksOptions));
						schedule.Add(new RecordDataInfo("userid", GlobalConstants.CurUsr));
						schedule.Add(new RecordDataInfo("mchnam", Environment.MachineName));
						schedule.Add(new RecordDataInfo("tskgid", taskGuid));
						schedule.Add(new RecordDataInfo("scedul", ScheduleText(start)));
						schedule.Add(new RecordDataInfo("v19flg", "0"));
						string parentGuid;
						MiddleMan.AddNewParentRecord(transaction, "rptscd", schedule, out parentGuid);
						// The number is read back by this save's own task GUID and parsed to a
						// decimal, which then names the row to the task writer and to the delete
						// below.
						recordNumber = MBString.Str_Num_Val(MiddleMan.GetField(transaction, "rptscd", "recnum", taskGuid, "tskgid"));
						transaction.Commit();
					}
				}
				catch (NorveTor.SQL.Exceptions.SQLException sqlEx)
				{
					// When the row could not be saved, no task is made.
					Sage.Diagnostics.Log.Exception(sqlEx, "", "");
					MBMessageBox.mbMsgBox("Unable to schedule the report. " + sqlEx.Message);
					return;
				}
			}

			// Trigger types and masks of the Windows task scheduler: once 0, daily 1, weekly 2
			// (day-of-week bit, Sunday = 1), monthly by date 3 (day-of-month bit, all 12 months).
			int trigger = cmbFrequency.SelectedIndex;
			// Weekly sets the chosen weekday's bit, so Wednesday (index 3) gives 8; Monthly sets
			// the chosen day's bit, so day 15 (index 14) gives 16384; Daily passes 1 in days.
			int daysOfWeek = trigger == 2 ? 1 << cmbDay.SelectedIndex : 0;
			int days = trigger == 3 ? 1 << cmbDay.SelectedIndex : trigger == 1 ? 1 : 0;
			int months = trigger == 3 ? 0xFFF : 0;
			int hResult = 0;
			// End date parts go as zeros with the end flag 0 when there is no end, the account and
			// password go only when the run-logged-off box is checked, and Weekly passes 1 in the
			// slot after the trigger type.
			bool scheduled = new TaskScheduler().SaveSARATaskToScheduler(start.Day, start.Month, start.Year,
				end == DateTime.MinValue ? 0 : end.Day, end == DateTime.MinValue ? 0 : end.Month, end == DateTime.MinValue ? 0 : end.Year,
				start.Hour, start.Minute, trigger, trigger == 2 ? 1 : 0, daysOfWeek, days, months, 0, end == DateTime.MinValue ? 0 : 1,
				recordNumber.ToString(), mstrReportTitle, taskGuid, ref hResult,
				chkRunLoggedOff.Checked, false, chkRunLoggedOff.Checked ? txtWindowsUser.Text.Trim() : string.Empty, chkRunLoggedOff.Checked ? txtWindowsPassword.Text : string.Empty);
			if (!scheduled)
			{
				// Without its Windows task the schedule would never run, so it is not kept.
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Command command = connection.CreateCommand())
				{
					command.SetParameter("@p0", recordNumber);
					command.ExecuteNonQuery("DELETE FROM rptscd WHERE recnum = @p0");
				}
				MBMessageBox.mbMsgBox("Unable to schedule the report. The task writer could not create the Windows task (" + hResult.ToString() + ").");
				return;
			}
			MBMessageBox.mbMsgBox("The report " + mstrReportTitle + " is scheduled: " + ScheduleText(start) + ".");
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		private static Label NewLabel(string text, int left, int top)
		{
			Label label = new Label();
			label.AutoSize = true;
			label.Location = new Point(left, top + 3);
			label.Text = text;
			return label;
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			lblPrinter = NewLabel("Printer", 12, 12);
			lblCurPrinter = NewLabel(string.Empty, 130, 12);
			btnPrinter = new Button();
			btnPrinter.Location = new Point(372, 10);
			btnPrinter.Size = new Size(75, 25);
			btnPrinter.Text = "&Printer...";
			btnPrinter.Click += new EventHandler(btnPrinter_Click);
			lblStart = NewLabel("Start", 12, 46);
			dtpStartDate = new DateTimePicker();
			dtpStartDate.Format = DateTimePickerFormat.Short;
			dtpStartDate.Location = new Point(130, 46);
			dtpStartDate.Size = new Size(110, 20);
			dtpStartTime = new DateTimePicker();
			dtpStartTime.Format = DateTimePickerFormat.Time;
			dtpStartTime.ShowUpDown = true;
			dtpStartTime.Location = new Point(250, 46);
			dtpStartTime.Size = new Size(100, 20);
			lblFrequency = NewLabel("Run", 12, 76);
			cmbFrequency = new ComboBox();
			cmbFrequency.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbFrequency.Items.AddRange(new object[] { "Once", "Daily", "Weekly", "Monthly" });
			cmbFrequency.Location = new Point(130, 76);
			cmbFrequency.Size = new Size(110, 21);
			cmbFrequency.SelectedIndexChanged += new EventHandler(cmbFrequency_SelectedIndexChanged);
			lblDay = NewLabel("on", 250, 76);
			cmbDay = new ComboBox();
			cmbDay.DropDownStyle = ComboBoxStyle.DropDownList;
			cmbDay.Location = new Point(280, 76);
			cmbDay.Size = new Size(110, 21);
			chkEndDate = new CheckBox();
			chkEndDate.AutoSize = true;
			chkEndDate.Location = new Point(12, 108);
			chkEndDate.Text = "Stop after";
			chkEndDate.CheckedChanged += new EventHandler(Choice_Changed);
			dtpEndDate = new DateTimePicker();
			dtpEndDate.Format = DateTimePickerFormat.Short;
			dtpEndDate.Location = new Point(130, 106);
			dtpEndDate.Size = new Size(110, 20);
			chkRunLoggedOff = new CheckBox();
			chkRunLoggedOff.AutoSize = true;
			chkRunLoggedOff.Location = new Point(12, 140);
			chkRunLoggedOff.Text = "Run whether or not the user is logged on";
			chkRunLoggedOff.CheckedChanged += new EventHandler(Choice_Changed);
			lblWindowsUser = NewLabel("Windows user", 32, 166);
			txtWindowsUser = new TextBox();
			txtWindowsUser.Location = new Point(130, 166);
			txtWindowsUser.Size = new Size(220, 20);
			lblWindowsPassword = NewLabel("Password", 32, 192);
			txtWindowsPassword = new TextBox();
			txtWindowsPassword.Location = new Point(130, 192);
			txtWindowsPassword.Size = new Size(220, 20);
			txtWindowsPassword.UseSystemPasswordChar = true;
			btnSave = new Button();
			btnSave.Location = new Point(291, 228);
			btnSave.Size = new Size(75, 25);
			btnSave.Text = "&Schedule";
			btnSave.Click += new EventHandler(btnSave_Click);
			btnCancel = new Button();
			btnCancel.Location = new Point(372, 228);
			btnCancel.Size = new Size(75, 25);
			btnCancel.Text = "Cancel";
			btnCancel.Click += new EventHandler(btnCancel_Click);
			this.AcceptButton = btnSave;
			this.CancelButton = btnCancel;
			this.ClientSize = new Size(460, 265);
			this.Controls.AddRange(new Control[] { lblPrinter, lblCurPrinter, btnPrinter, lblStart, dtpStartDate, dtpStartTime, lblFrequency, cmbFrequency,
				lblDay, cmbDay, chkEndDate, dtpEndDate, chkRunLoggedOff, lblWindowsUser, txtWindowsUser, lblWindowsPassword, txtWindowsPassword, btnSave, btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ReportScheduling";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "Schedule Report";
			this.Load += new EventHandler(ReportScheduling_Load);
			this.Activated += new EventHandler(ReportScheduling_Activated);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
