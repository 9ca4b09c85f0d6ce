/*
 * Holds one scheduled task's settings as plain values: an identifier, the task text, start and end
 * dates split into day, month and year, a time of day, several integer recurrence fields, flags, a
 * next-run string and a comment. The constructor copies each argument into its matching field.
 * Every property reads or writes that field directly, so no value is checked, converted or
 * combined anywhere in the class.
 */
using System;
using NorveTor.SQL;


namespace ZalriRix.MasterBuilder.Reporting
{
	/// <summary>
	/// Instances stay mutable after construction, since every property has a public setter.
	/// </summary>
	public class TaskObject
	{
		private string _guid;
		private int _startDay;
		private int _startMonth;
		private int _startYear;
		private int _endDay;
		private int _endMonth;
		private int _endYear;
		private int _hour;
		private int _minute;
		/// <summary>
		/// _trigger through _flags are raw integers; this class gives them no meaning and enforces
		/// no range.
		/// </summary>
		private int _trigger;
		private int _weeks;
		private int _daysofweek;
		private int _days;
		private int _months;
		private int _whichWeek;
		private int _flags;
		private string _comment;
		private string _task;
		private string _nextRun;


		/// <summary>
		/// Arguments map one-to-one onto fields, with NextRun placed before Comment. There are no
		/// range checks, so a day of 0, or 31 with month 2, is stored as given.
		/// </summary>
		public TaskObject( string Guid,
											string Task,
											int StartDay,
											int StartMonth,
											int StartYear,
											int EndDay,
											int EndMonth,
											int EndYear,
											int Hour,
											int Minute,
											int Trigger,
											int Weeks,
											int Daysofweek,
											int Days,
											int Months,
											int WhichWeek,
											int Flags,
											string NextRun,
											string Comment )
		{
			_guid = Guid;
			_task = Task;
			_startDay = StartDay;
			_startMonth = StartMonth;
			_startYear = StartYear;
			_endDay = EndDay;
			_endMonth = EndMonth;
			_endYear = EndYear;
			_hour = Hour;
			_minute = Minute;
			_trigger = Trigger;
			_weeks = Weeks;
			_daysofweek = Daysofweek;
			_days = Days;
			_months = Months;
			_whichWeek = WhichWeek;
			_flags = Flags;
			_nextRun = NextRun;
			_comment = Comment;
		}

		public string Guid
		{
			get { return _guid; }
			set { _guid = value; }
		}

		public string Task
		{
			get { return _task; }
			set { _task = value; }
		}

		public int StartDay
		{
			get { return _startDay; }
			set { _startDay = value; }
		}

		public int StartMonth
		{
			get { return _startMonth; }
			set { _startMonth = value; }
		}

		public int StartYear
		{
			get { return _startYear; }
			set { _startYear = value; }
		}

		public int EndDay
		{
			get { return _endDay; }
			set { _endDay = value; }
		}

		public int EndMonth
		{
			get { return _endMonth; }
			set { _endMonth = value; }
		}

		public int EndYear
		{
			get { return _endYear; }
			set { _endYear = value; }
		}

		public int Hour
		{
			get { return _hour; }
			set { _hour = value; }
		}

		public int Minute
		{
			get { return _minute; }
			set { _minute = value; }
		}

		public int Trigger
		{
			get { return _trigger; }
			set { _trigger = value; }
		}

		public int Weeks
		{
			get { return _weeks; }
			set { _weeks = value; }
		}

		public int Daysofweek
		{
			get { return _daysofweek; }
			set { _daysofweek = value; }
		}

		public int Days
		{
			get { return _days; }
			set { _days = value; }
		}

		public int Months
		{
			get { return _months; }
			set { _months = value; }
		}

		public int WhichWeek
		{
			get { return _whichWeek; }
			set { _whichWeek = value; }
		}

		public int Flags
		{
			get { return _flags; }
			set { _flags = value; }
		}

		/// <summary>
		/// Kept as text and never parsed into a date here.
		/// </summary>
		public string NextRun
		{
			get { return _nextRun; }
			set { _nextRun = value; }
		}

		public string Comment
		{
			get { return _comment; }
			set { _comment = value; }
		}

	}
}
