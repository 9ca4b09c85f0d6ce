/*
 * Holds one TimeEntry record as a daily payroll line. The constructor fills only the date,
 * employee, job, phase, pay type, cost code, hours and notes. Every other property, including
 * LineNumber, keeps its type's default until a caller sets it.
 */
using System;
using PelraRo.CloudConnector.Integration.Interfaces.DataContracts;

namespace NorveTor.ScaPlugin.Time_Entry
{

	internal class DailyPayrollLine
	{
		#region .: Constructor :.

		/// <summary>
		/// Takes the identifiers already converted to numbers, so conversion of the record's text
		/// fields has to happen before construction.
		/// </summary>
		public DailyPayrollLine(TimeEntry scaRecord, DateTime workDate, decimal employeeNumber, decimal job, decimal phase, int payType, decimal costCode, decimal? hours, string notes)
		{
			SCARecord = scaRecord;
			WorkDate = workDate;
			EmployeeNumber = employeeNumber;
			Job = job;
			Phase = phase;
			PayType = payType;
			CostCode = costCode;
			Hours = hours;
			Notes = notes;


		}
		#endregion

		#region .: Public Properties :.

		/// <summary>
		/// Keeps the TimeEntry the line was built from next to the derived payroll fields.
		/// </summary>
		public TimeEntry SCARecord { get; set; }

		public DateTime WorkDate { get; set; }

		public int LineNumber { get; set; }

		public decimal EmployeeNumber { get; set; }

		public string Description { get; set; }

		public string ServiceWorkOrderNumber { get; set; }

		public decimal Job { get; set; }

		public decimal EquipmentReparied { get; set; }

		public int Locality { get; set; }

		public bool Certified { get; set; }

		public decimal Phase { get; set; }

		public decimal CostCode { get; set; }

		public int PayType { get; set; }

		public int PayGroup { get; set; }

		public decimal PayRate { get; set; }

		/// <summary>
		/// Nullable, so an entry with no hours can be told apart from one with zero hours.
		/// </summary>
		public decimal? Hours { get; set; }

		public decimal PieceRate { get; set; }

		public decimal Pieces { get; set; }

		public int CompCode { get; set; }

		public decimal Department { get; set; }

		public decimal OperatedEquipment { get; set; }

		public int CostUnit { get; set; }

		public decimal OperatedHours { get; set; }

		public decimal StandbyHours { get; set; }

		public decimal IdleHours { get; set; }

		public int RentalUnit { get; set; }

		public decimal RentalOperatedHours { get; set; }

		public decimal RentalStandbyHours { get; set; }

		public decimal RentalIdleHours { get; set; }

		public string Userdefined { get; set; }

		public string Notes { get; set; }

		public int ReasonForAbsence { get; set; }
		#endregion
	}
}
