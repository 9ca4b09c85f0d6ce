namespace ZalriRix.MasterBuilder.Forms.Utilities
{
	// One row each of the schedule tables that 7-3 Repair Database lists and repairs, as read
	// (all fields as text, in the order of the select statements in Frm7_3).

	/// <summary>A row of schdte.</summary>
	internal class ScheduleDate
	{
		public string IdNum;
		public string IDRef;
		public string RecordNumber;
		public string Phase;
		public string Task;
		public string Date;
	}

	/// <summary>A row of schemp.</summary>
	internal class ScheduleEmployee
	{
		public string IdNum;
		public string IDRef;
		public string RecordNumber;
		public string Phase;
		public string Task;
		public string Employee;
		public string StartTime;
		public string EndTime;
		public string Notes;
	}

	/// <summary>A row of scheqp.</summary>
	internal class ScheduleEquipment
	{
		public string IdNum;
		public string IDRef;
		public string RecordNumber;
		public string Phase;
		public string Task;
		public string Equipment;
		public string StartTime;
		public string EndTime;
		public string Notes;
	}

	/// <summary>A row of schsub.</summary>
	internal class ScheduleSubcontractor
	{
		public string IdNum;
		public string IDRef;
		public string RecordNumber;
		public string Phase;
		public string Task;
		public string Subcontractor;
		public string StartTime;
		public string EndTime;
		public string Notes;
	}

	/// <summary>A row of schprd.</summary>
	internal class SchedulePredecessor
	{
		public string IdNum;
		public string IDRef;
		public string RecordNumber;
		public string RecordPhase;
		public string Task;
		public string Job;
		public string Phase;
		public string Predeecessor;
		public string Relation;
		public string LeadLag;
		public string Notes;
	}
}
