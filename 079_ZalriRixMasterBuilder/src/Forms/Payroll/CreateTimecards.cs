/*
 * Turns timecard or daily payroll rows of a period into pending payroll records with timecard
 * lines. IsRunningFrom5_6_5 picks the source and must be set before the window loads, because
 * OnLoad already reads it. Show checks the period, refills the shared lines list and lists each
 * employee with hours and line count. Create writes, in one transaction, a payrec with its tmcdln
 * lines for each checked employee whose Period Start falls after the end of their last payrec with
 * status below 4, using only the lines from the last Show. In 5-6-5 mode the used timecards are
 * set to status 4 in that transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using NorveTor.SQL;
using NorveTor.SQL.Exceptions;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.Messaging;
using ZalriRix.StringUtilities;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.Data;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	/// <summary>
	/// 5-6-5 Time Clock Data Import: creates payroll records (payrec) with their timecard lines
	/// (tmcdln), as 5-2-2 holds them, for the employees checked, the way Create Salaried Payroll
	/// creates salaried records: one pending record an employee for the period, check number
	/// "0000", refused when the period does not start after the employee's last period end.
	/// The menu sets IsRunningFrom5_6_5 when it opens the window from 5-6-5: the lines then come
	/// from the approved timecards (emptme, status 2) dated in the period, one line for each kind
	/// of hours on a card, and the cards are marked processed (4). 5-5-1 Daily Payroll opens it as
	/// well: the lines then come from the daily payroll lines (dlypyr) dated in the period, and the
	/// window sets Clr551 to -1 so 5-5-1 clears what was made into payroll records.
	/// </summary>
	public class CreateTimecards : VbxForm
	{
		private static CreateTimecards m_vb6FormDefInstance;

		/// <summary>
		/// Keeps one shared window and creates a new one when none exists or the last one was
		/// disposed; windows made here get mHasDefInstance set.
		/// </summary>
		public static CreateTimecards DefInstance
		{
			get
			{
				if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
				{
					m_vb6FormDefInstance = new CreateTimecards();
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
		/// True reads approved timecards and false reads daily payroll lines; the flag also sets
		/// the title, the empty-period message and whether Clr551 is set after Create.
		/// </summary>
		public bool IsRunningFrom5_6_5 { get; set; }

		/// <summary>One timecard line to be written, with the source record it came from.</summary>
		private class TimeLine
		{
			public decimal Employee;
			/// <summary>
			/// Record number of the emptme or dlypyr row the line came from; one card can give
			/// several lines, so the cards to mark processed are the distinct values.
			/// </summary>
			public decimal Source;
			public DateTime? Date;
			public decimal Job, Phase, CostCode, Equipment, PayType, Hours, Rate, PieceRate;
			/// <summary>
			/// Timecard lines get 1 to 6 by position; daily payroll lines get the joined
			/// paytyp.systyp, or 0 when no pay type matches.
			/// </summary>
			public int SystemPayType;
			public string Pieces = string.Empty, WorkOrder = string.Empty, Description = string.Empty;
		}

		/// <summary>
		/// Filled by Show and read by Create, which takes each employee's lines from it, so records
		/// reflect the tables as they were at the last Show.
		/// </summary>
		private List<TimeLine> lines = new List<TimeLine>();
		/// <summary>
		/// Payroll year from dbprps, read once at load, against which Verify_CheckDate_Year checks
		/// the check date.
		/// </summary>
		private int CurrentPayrollYear;
		private bool mblnCheckDateValidationMessageDisplayed;

		public VbxTextBox[] Text1 = new VbxTextBox[3];
		private ListView employeeListView;
		private Button cmd_Show;
		private Button cmd_SelectAll;
		private Button cmd_Create;
		private Button btnClose;

		public CreateTimecards()
		{
			InitializeComponent();
		}

		protected override void OnLoad(EventArgs e)
		{
			this.Text = IsRunningFrom5_6_5 ? "5-6-5 Time Clock Data Import" : "Create Timecards from Daily Payroll";
			using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
			{
				this.CurrentPayrollYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(connection, "dbprps", "pryear", string.Empty, ""));
			}
			DateTime today = DateTime.Today;
			// The default period is the last whole Sunday-to-Saturday week before today: on a
			// Wednesday (DayOfWeek 3) the end is 4 days back, the Saturday before; on a Saturday
			// (6) it is 7 days back, so the current week is never chosen.
			DateTime weekEnd = today.AddDays(-(int)today.DayOfWeek - 1);
			Text1[0].Text = MBDate.FormatDate(weekEnd.AddDays(-6));
			Text1[1].Text = MBDate.FormatDate(weekEnd);
			Text1[2].Text = MBDate.CurDte();
			base.OnLoad(e);
		}

		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			FormManager.Frm_Unl_Glb(this);
			base.OnFormClosed(e);
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			Close();
		}

		private void cmd_SelectAll_Click(object sender, EventArgs e)
		{
			foreach (ListViewItem item in employeeListView.Items)
			{
				item.Checked = true;
			}
		}

		private void employeeListView_ItemChecked(object sender, ItemCheckedEventArgs e)
		{
			// Create is enabled only while at least one employee is checked.
			cmd_Create.Enabled = employeeListView.CheckedItems.Count > 0;
		}

		/// <summary>
		/// Reads the lines of the period and lists each employee who has some, with the hours and
		/// the number of lines.
		/// </summary>
		private void cmd_Show_Click(object sender, EventArgs e)
		{
			// Both are emptied before the dates are checked, so a refused period leaves nothing
			// listed and no lines for Create.
			employeeListView.Items.Clear();
			lines.Clear();
			// The period is refused when either box is not a date or the end is before the start;
			// equal dates make a one-day period.
			if (!MBDate.MbIsDate(Text1[0].Text) || !MBDate.MbIsDate(Text1[1].Text) || MBDate.GetDateTime(Text1[1].Text) < MBDate.GetDateTime(Text1[0].Text))
			{
				MBMessageBox.mbMsgBox("The Period End date needs to be equal to or later than the Period Start date.");
				return;
			}
			try
			{
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				{
					Dictionary<int, decimal> defaultPayTypes = DefaultPayTypes(connection);
					if (IsRunningFrom5_6_5)
					{
						ReadTimecards(connection, defaultPayTypes);
					}
					else
					{
						ReadDailyPayroll(connection);
					}
					// Employees are listed in ascending number, and only those with at least one
					// line in the period appear.
					foreach (var employee in lines.GroupBy(x => x.Employee).OrderBy(x => x.Key))
					{
						// The two name fields come back tab-separated; Str_Nxt_Str takes the first
						// name off through ref, and what is left, trimmed of tabs and spaces, is
						// the last name.
						string name = MiddleMan.GetField(connection, "employ", "fstnme,lstnme", employee.Key.ToString(), "recnum");
						ListViewItem item = new ListViewItem(employee.Key.ToString());
						item.SubItems.Add(MBString.Str_Nxt_Str(1, ref name, "\t").Trim());
						item.SubItems.Add(name.Trim('\t', ' '));
						// The hours total is shown to two decimals; the line count is the number
						// of tmcdln lines Create will write for the employee.
						item.SubItems.Add(employee.Sum(x => x.Hours).ToString("0.00"));
						item.SubItems.Add(employee.Count().ToString());
						employeeListView.Items.Add(item);
					}
				}
			}
			catch (SQLException ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
				MessageStrings.ShowSQLErrorMessage(ex.Message);
				return;
			}
			if (employeeListView.Items.Count == 0)
			{
				MBMessageBox.mbMsgBox(IsRunningFrom5_6_5 ? "There are no approved timecards in this period." : "There are no daily payroll lines in this period.");
			}
		}

		/// <summary>
		/// The pay type used for each system pay type (1 regular ... 6 holiday): the lowest
		/// numbered pay type of that system type.
		/// </summary>
		private static Dictionary<int, decimal> DefaultPayTypes(Connection connection)
		{
			Dictionary<int, decimal> result = new Dictionary<int, decimal>();
			using (Command command = connection.CreateCommand())
			{
				// Keeps the smallest recnum for each systyp: with pay types 3 and 8 both of system
				// type 2, system type 2 maps to 3.
				DataTable table = command.FillTable("Select systyp, Min(recnum) As recnum From paytyp Group By systyp");
				foreach (DataRow row in table.Rows)
				{
					result[Convert.ToInt32(row["systyp"])] = Convert.ToDecimal(row["recnum"]);
				}
			}
			return result;
		}

		private DataTable ReadPeriod(Connection connection, string sql)
		{
			using (Command command = connection.CreateCommand())
			{
				// Both bounds are inclusive in the queries that use them, and the dates are parsed
				// from the boxes at each call.
				command.SetParameter("@from", MBDate.GetDateTime(Text1[0].Text));
				command.SetParameter("@to", MBDate.GetDateTime(Text1[1].Text));
				return command.FillTable(sql);
			}
		}

		private static decimal Number(DataRow row, string field)
		{
			// A null field counts as 0, so missing hours add nothing and a missing job, phase or
			// cost code is written as 0.
			return row[field] == DBNull.Value ? 0 : Convert.ToDecimal(row[field]);
		}

		/// <summary>
		/// Approved cards: the worked hours go on the card's job, phase, cost code and equipment as
		/// regular time (the total less overtime and premium), overtime and premium time; sick,
		/// vacation and holiday hours each make a line of their own.
		/// </summary>
		private void ReadTimecards(Connection connection, Dictionary<int, decimal> payTypes)
		{
			DataTable table = ReadPeriod(connection, "Select recnum, empnum, paydte, jobnum, phsnum, cstcde, opreqp, ttlhrs, ovthrs, prmhrs, sckhrs, vachrs, holhrs, crtnum"
				+ " From emptme Where status = 2 And paydte >= @from And paydte <= @to Order By empnum, paydte, recnum");
			foreach (DataRow row in table.Rows)
			{
				decimal overtime = Number(row, "ovthrs");
				decimal premium = Number(row, "prmhrs");
				// Index i holds system type i + 1, and regular is what remains of the total:
				// ttlhrs 10, ovthrs 2 and prmhrs 0 give 8 regular and 2 overtime, which makes two
				// lines.
				decimal[] hours = { Number(row, "ttlhrs") - overtime - premium, overtime, premium, Number(row, "sckhrs"), Number(row, "vachrs"), Number(row, "holhrs") };
				for (int systemType = 1; systemType <= hours.Length; systemType++)
				{
					// Zero and negative hours make no line, so a card whose overtime and premium
					// reach its total gets no regular line.
					if (hours[systemType - 1] <= 0)
					{
						continue;
					}
					TimeLine line = new TimeLine();
					line.Employee = Number(row, "empnum");
					line.Source = Number(row, "recnum");
					line.Date = row["paydte"] == DBNull.Value ? null : Convert.ToDateTime(row["paydte"]);
					line.SystemPayType = systemType;
					// When no pay type of that system type exists, the system type number itself
					// is written as the pay type.
					line.PayType = payTypes.ContainsKey(systemType) ? payTypes[systemType] : systemType;
					line.Hours = hours[systemType - 1];
					// Only regular, overtime and premium lines carry the card's job, phase, cost
					// code and equipment; sick, vacation and holiday lines keep 0.
					if (systemType <= 3)
					{
						line.Job = Number(row, "jobnum");
						line.Phase = Number(row, "phsnum");
						line.CostCode = Number(row, "cstcde");
						line.Equipment = Number(row, "opreqp");
					}
					line.Description = "Timecard " + line.Source.ToString();
					lines.Add(line);
				}
			}
		}

		/// <summary>
		/// Daily payroll lines with hours or pieces become timecard lines with their own job, phase,
		/// cost code, pay type, rate, pieces and work order.
		/// </summary>
		private void ReadDailyPayroll(Connection connection)
		{
			// The left join keeps lines whose pay type has no paytyp row, with systyp null and so
			// system type 0; lines whose empnum is not above 0 are left out.
			DataTable table = ReadPeriod(connection, "Select dlypyr.recnum, dlypyr.empnum, dlypyr.paydte, dlypyr.jobnum, dlypyr.phsnum, dlypyr.cstcde, dlypyr.eqpnum, dlypyr.paytyp,"
				+ " dlypyr.payhrs, dlypyr.payrte, dlypyr.pcerte, dlypyr.pieces, dlypyr.wrkord, paytyp.systyp"
				+ " From dlypyr Left Join paytyp On paytyp.recnum = dlypyr.paytyp"
				+ " Where dlypyr.empnum > 0 And dlypyr.paydte >= @from And dlypyr.paydte <= @to Order By dlypyr.empnum, dlypyr.paydte, dlypyr.linnum");
			foreach (DataRow row in table.Rows)
			{
				string pieces = row["pieces"] == DBNull.Value ? string.Empty : Convert.ToString(row["pieces"]).Trim();
				// A line is kept when it has hours or a nonzero piece count.
				if (Number(row, "payhrs") == 0 && MBString.Str_Num_Val(pieces) == 0)
				{
					continue;
				}
				TimeLine line = new TimeLine();
				line.Employee = Number(row, "empnum");
				line.Source = Number(row, "recnum");
				line.Date = row["paydte"] == DBNull.Value ? null : Convert.ToDateTime(row["paydte"]);
				line.Job = Number(row, "jobnum");
				line.Phase = Number(row, "phsnum");
				line.CostCode = Number(row, "cstcde");
				line.Equipment = Number(row, "eqpnum");
				line.PayType = Number(row, "paytyp");
				line.SystemPayType = (int)Number(row, "systyp");
				line.Hours = Number(row, "payhrs");
				line.Rate = Number(row, "payrte");
				line.PieceRate = Number(row, "pcerte");
				line.Pieces = pieces;
				line.WorkOrder = row["wrkord"] == DBNull.Value ? string.Empty : Convert.ToString(row["wrkord"]).Trim();
				line.Description = "Daily payroll";
				lines.Add(line);
			}
		}

		/// <summary>
		/// Creates one payroll record an employee checked, with the employee's rates, tax state and
		/// direct deposit as Create Salaried Payroll takes them, its lines as timecard lines, and the
		/// hours and pay of each kind totalled on the record; all in one transaction.
		/// </summary>
		private void cmd_Create_Click(object sender, EventArgs e)
		{
			// The save permission check comes before the check date check and the prompt, so
			// nothing is asked when it stops here.
			if (MessageStrings.Sec_Msg(GlobalConstants.CurUsr, GlobalConstants.PmSave))
			{
				return;
			}
			bool outOfYear;
			// A true result refuses the check date: focus goes back to the Check Date box and
			// nothing is created.
			if (DBPayrollFunctions.Verify_CheckDate_Year(Text1[2].Text, CurrentPayrollYear, true, ref mblnCheckDateValidationMessageDisplayed, out outOfYear))
			{
				Text1[2].Focus();
				return;
			}
			if (MBMessageBox.mbMsgBox("Reminder: You are about to create payroll records for the selected employees.\n\nDo you want to continue?", 4) == MBMessageBox.mbNo)
			{
				return;
			}

			int recordCount = 0;
			List<string> refused = new List<string>();
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				// All records share one connection and transaction; Commit runs only after every
				// checked employee is handled, and an SQLException skips it and returns before the
				// count is shown.
				using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
				using (Transaction transaction = connection.BeginTransaction())
				{
					// The quarter is taken once from the check date and written on every record.
					int quarterNumber = MBDate.Dte_Dft_Qtr(Text1[2].Text);
					foreach (ListViewItem item in employeeListView.CheckedItems)
					{
						decimal employee = MBString.Str_Num_Val(item.Text);
						if (PeriodStartNotAfterLastPeriodEnd(transaction, employee))
						{
							refused.Add(employee.ToString() + " - " + item.SubItems[1].Text + " " + item.SubItems[2].Text);
							continue;
						}
						// An employee's lines come from the last Show, not from a fresh read.
						CreatePayrollRecord(transaction, employee, quarterNumber, lines.Where(x => x.Employee == employee).ToList());
						recordCount++;
					}
					transaction.Commit();
				}
			}
			catch (SQLException ex)
			{
				Sage.Diagnostics.Log.Exception(ex, "", "");
				Cursor.Current = Cursors.Default;
				MessageStrings.ShowSQLErrorMessage(ex.Message);
				return;
			}
			Cursor.Current = Cursors.Default;

			if (refused.Count > 0)
			{
				StringBuilder sb = new StringBuilder("Payroll records for the following employees cannot be created because the Period Start date is not after the last Period End date:" + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf);
				foreach (string employee in refused)
				{
					sb.Append("        " + employee + GlobalConstants.CrtLnf);
				}
				MBMessageBox.mbMsgBox(sb.ToString());
			}
			// The count message always shows, and 0 and 1 take the singular, for example "0
			// payroll record created."
			MBMessageBox.mbMsgBox(recordCount.ToString() + " payroll " + (recordCount > 1 ? "records" : "record") + " created.");
			// When nothing was created the window stays open, so the dates or the choice can be
			// changed.
			if (recordCount > 0)
			{
				if (!IsRunningFrom5_6_5)
				{
					GlobalConstants.Clr551 = -1;
				}
				Close();
			}
		}

		private bool PeriodStartNotAfterLastPeriodEnd(Transaction transaction, decimal employee)
		{
			using (Command command = transaction.CreateCommand())
			{
				command.SetParameter("@empnum", employee);
				// Latest Period End among the employee's payroll records with status below 4; when
				// there are none, SQL Max gives null, which is not a DateTime.
				object last = command.ExecuteScalar("Select Max(payprd) From payrec Where empnum = @empnum And status < 4");
				// Compared as Create Salaried Payroll compares it: an end that is no date refuses nothing.
				string lastEnd = last is DateTime ? MBDate.FormatDate((DateTime)last) : Convert.ToString(last);
				// A start on or before the last end is refused: a last end on the 7th refuses a
				// start on the 7th but allows one on the 8th.
				return MBDate.Date2Num(Text1[0].Text) <= MBDate.Date2Num(lastEnd);
			}
		}

		private void CreatePayrollRecord(Transaction transaction, decimal employee, int quarterNumber, List<TimeLine> employeeLines)
		{
			// The five fields arrive tab-separated and are taken off in order by the calls below,
			// so their order must match the field list.
			string data = MiddleMan.GetField(transaction, "employ", "payrt1,payrt2,payrt3,taxste,dirdep", employee.ToString(), "recnum");
			decimal[] rates = { MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref data, "\t")), MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref data, "\t")), MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref data, "\t")) };
			string taxState = MBString.Str_Nxt_Str(1, ref data, "\t").Trim();
			string directDeposit = MBString.Str_Num_Val(MBString.Str_Nxt_Str(1, ref data, "\t")).ToString();

			// Hours and pay of system pay types 1 to 6, and the pay of piecework (7).
			decimal[] hours = new decimal[8];
			// Index 0 gathers lines of system type 0 or below; their hours and pay reach ttlhrs
			// and grspay but no named field.
			decimal[] pay = new decimal[8];
			foreach (TimeLine line in employeeLines)
			{
				// Only zero-rate lines of types 1 to 6 get the employee's rate: overtime takes
				// payrt2, premium payrt3 and the rest payrt1. The filled rate is also written on
				// the tmcdln line.
				if (line.Rate == 0 && line.SystemPayType >= 1 && line.SystemPayType <= 6)
				{
					line.Rate = line.SystemPayType == 2 ? rates[1] : line.SystemPayType == 3 ? rates[2] : rates[0];
				}
				// Clamps the type to 0 through 7, so a type above 7 is counted as piecework.
				int kind = Math.Min(Math.Max(line.SystemPayType, 0), 7);
				hours[kind] += line.Hours;
				// Piecework pays pieces times the piece rate and the other types pay hours times
				// the rate: 8 hours at 25 gives 200, and 40 pieces at 1.5 gives 60.
				pay[kind] += kind == 7 ? line.PieceRate * MBString.Str_Num_Val(line.Pieces) : line.Hours * line.Rate;
			}
			decimal gross = pay.Sum();

			List<RecordDataInfo> payrecFields = new List<RecordDataInfo>();
			payrecFields.Add(new RecordDataInfo("empnum", employee.ToString()));
			payrecFields.Add(new RecordDataInfo("strprd", Text1[0].Text));
			payrecFields.Add(new RecordDataInfo("payprd", Text1[1].Text));
			payrecFields.Add(new RecordDataInfo("chknum", "0000"));
			payrecFields.Add(new RecordDataInfo("chkdte", Text1[2].Text));
			payrecFields.Add(new RecordDataInfo("taxste", taxState));
			payrecFields.Add(new RecordDataInfo("payrt1", rates[0].ToString()));
			payrecFields.Add(new RecordDataInfo("payrt2", rates[1].ToString()));
			payrecFields.Add(new RecordDataInfo("payrt3", rates[2].ToString()));
			payrecFields.Add(new RecordDataInfo("paytyp", "1"));
			payrecFields.Add(new RecordDataInfo("status", "1"));
			payrecFields.Add(new RecordDataInfo("qtrnum", quarterNumber.ToString()));
			string[] hourFields = { "reghrs", "ovthrs", "prmhrs", "sckhrs", "vachrs", "holhrs" };
			string[] payFields = { "regpay", "ovtpay", "prmpay", "sckpay", "vacpay", "holpay" };
			// Indices 1 to 6 map to reg through hol; 0 and 7 have no field of their own.
			for (int i = 0; i < hourFields.Length; i++)
			{
				payrecFields.Add(new RecordDataInfo(hourFields[i], hours[i + 1].ToString()));
				payrecFields.Add(new RecordDataInfo(payFields[i], pay[i + 1].ToString()));
			}
			// ttlhrs sums every index, piecework and type 0 hours included, just as grspay
			// includes all pay.
			payrecFields.Add(new RecordDataInfo("ttlhrs", hours.Sum().ToString()));
			payrecFields.Add(new RecordDataInfo("grspay", gross.ToString()));
			// netpay is written equal to grspay; nothing here deducts from it.
			payrecFields.Add(new RecordDataInfo("netpay", gross.ToString()));
			payrecFields.Add(new RecordDataInfo("entdte", MBDate.CurDte()));
			payrecFields.Add(new RecordDataInfo("dirdep", directDeposit));
			payrecFields.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
			string guid;
			// The returned payrec number ties the lines below to this record.
			decimal payrec = MiddleMan.AddNewParentRecord(transaction, "payrec", payrecFields, out guid);

			int lineNumber = 0;
			foreach (TimeLine line in employeeLines)
			{
				lineNumber++;
				List<RecordDataInfo> lineFields = new List<RecordDataInfo>();
				// Each line carries the new payrec number in recnum and is numbered from 1 in the
				// order the rows were read.
				lineFields.Add(new RecordDataInfo("recnum", payrec.ToString()));
				lineFields.Add(new RecordDataInfo("linnum", lineNumber.ToString()));
				if (line.Date.HasValue)
				{
					lineFields.Add(new RecordDataInfo("dtewrk", MBDate.FormatDate(line.Date.Value)));
				}
				lineFields.Add(new RecordDataInfo("dscrpt", line.Description));
				lineFields.Add(new RecordDataInfo("empnum", employee.ToString()));
				lineFields.Add(new RecordDataInfo("jobnum", line.Job.ToString()));
				lineFields.Add(new RecordDataInfo("phsnum", line.Phase.ToString()));
				lineFields.Add(new RecordDataInfo("cstcde", line.CostCode.ToString()));
				lineFields.Add(new RecordDataInfo("eqpnum", line.Equipment.ToString()));
				lineFields.Add(new RecordDataInfo("paytyp", line.PayType.ToString()));
				lineFields.Add(new RecordDataInfo("hrswrk", line.Hours.ToString()));
				lineFields.Add(new RecordDataInfo("payrte", line.Rate.ToString()));
				lineFields.Add(new RecordDataInfo("pcerte", line.PieceRate.ToString()));
				lineFields.Add(new RecordDataInfo("pieces", line.Pieces));
				lineFields.Add(new RecordDataInfo("wrkord", line.WorkOrder));
				MiddleMan.AddNewChildRecord(transaction, "tmcdln", lineFields);
			}

			if (IsRunningFrom5_6_5)
			{
				// Each card is updated once, even when it made several lines.
				foreach (decimal card in employeeLines.Select(x => x.Source).Distinct())
				{
					using (Command command = transaction.CreateCommand())
					{
						command.SetParameter("@recnum", card);
						// Only cards still at status 2 change, and because this runs in the
						// transaction, they stay at 2 unless Commit runs.
						command.ExecuteNonQuery("Update emptme Set status = 4 Where recnum = @recnum And status = 2");
					}
				}
			}
		}

		/// <summary>
		/// Builds the controls in code: the three date boxes and their captions sit 170 pixels
		/// apart, Create starts disabled, and OnLoad replaces the title set here.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			string[] captions = { "Period Start", "Period End", "Check Date" };
			for (int i = 0; i < Text1.Length; i++)
			{
				this.Controls.Add(new Label { Name = "_Label1_" + i, Text = captions[i], Location = new Point(12 + i * 170, 15), Size = new Size(70, 17) });
				Text1[i] = new VbxTextBox { Name = "_Text1_" + i, Location = new Point(84 + i * 170, 12), Size = new Size(85, 20) };
				this.Controls.Add(Text1[i]);
			}
			cmd_Show = new Button { Name = "cmd_Show", Text = "&Show", Location = new Point(520, 10), Size = new Size(75, 23) };
			cmd_Show.Click += new EventHandler(cmd_Show_Click);
			employeeListView = new ListView { Name = "employeeListView", Location = new Point(12, 42), Size = new Size(583, 260), View = View.Details, CheckBoxes = true, FullRowSelect = true };
			employeeListView.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
			employeeListView.Columns.Add("Employee", 70);
			employeeListView.Columns.Add("First Name", 130);
			employeeListView.Columns.Add("Last Name", 150);
			employeeListView.Columns.Add("Hours", 80);
			employeeListView.Columns.Add("Lines", 60);
			employeeListView.ItemChecked += new ItemCheckedEventHandler(employeeListView_ItemChecked);
			cmd_SelectAll = new Button { Name = "cmd_SelectAll", Text = "Select &All", Location = new Point(12, 312), Size = new Size(85, 23), Anchor = AnchorStyles.Left | AnchorStyles.Bottom };
			cmd_SelectAll.Click += new EventHandler(cmd_SelectAll_Click);
			cmd_Create = new Button { Name = "cmd_Create", Text = "&Create", Enabled = false, Location = new Point(439, 312), Size = new Size(75, 23), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			cmd_Create.Click += new EventHandler(cmd_Create_Click);
			btnClose = new Button { Name = "btnClose", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(520, 312), Size = new Size(75, 23), Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
			btnClose.Click += new EventHandler(btnClose_Click);
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new Size(607, 347);
			this.Controls.AddRange(new Control[] { cmd_Show, employeeListView, cmd_SelectAll, cmd_Create, btnClose });
			this.Name = "CreateTimecards";
			this.StartPosition = FormStartPosition.CenterScreen;
			this.Text = "5-6-5 Time Clock Data Import";
			this.ResumeLayout(false);
		}
	}
}
