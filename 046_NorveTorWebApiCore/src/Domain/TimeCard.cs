/*
 * Mutable time card holding one employee's hours for a date. It carries the linked job, phase,
 * cost code and equipment names as text alongside their ids, plus submission, review and approval
 * fields. It has an empty constructor, so callers fill it one property at a time.
 */
using System;
using System.Diagnostics;

namespace NorveTor.WebApi.Core.Domain
{
    [DebuggerDisplay("Id: {Id}")]
    public class TimeCard
    {
        public TimeCard()
        {
        }

        public String CompanyId { get; set; }
        public Guid CombGUID { get; set; }
        public ulong Id { get; set; }
        public ulong EmployeeId { get; set; }
        public string EmployeeFirstName { get; set; }
        public string EmployeeLastName { get; set; }
        public string EmployeeMiddleInitial { get; set; }
        public string EmployeeCompositeName { get; set; }
        /// <summary>
        /// The job, phase, cost code and equipment ids are nullable, so a card can omit any of
        /// them. The cost code id is decimal to match CostCode.Id.
        /// </summary>
        public ulong? JobId { get; set; }
        public string JobName { get; set; }
        public ulong? PhaseId { get; set; }
        public string PhaseName { get; set; }
        public decimal? CostCodeId { get; set; }
        public string CostCodeName { get; set; }
        public ulong? EquipmentId { get; set; }
        public string EquipmentName { get; set; }
        public decimal TotalHours { get; set; }
        public decimal OverTimeHours { get; set; }
        public decimal PremiumHours { get; set; }
        /// <summary>
        /// This takes the local clock reading at the moment the object is created, not when the
        /// card is saved.
        /// </summary>
        public DateTime Date { get; set; } = DateTime.Now;
        /// <summary>
        /// Notes, CertificationNotes and ReviewedBy start as empty strings. Every other string
        /// property starts as null.
        /// </summary>
        public string Notes { get; set; } = string.Empty;
        public DateTime SubmittedDate { get; set; }
        public string SubmittedBy { get; set; }
        public string CertificationNotes { get; set; } = string.Empty;
        /// <summary>
        /// The status is a raw byte, and StatusDescription holds its text separately. Nothing here
        /// keeps the two in step.
        /// </summary>
        public Byte Status { get; set; }
        public String StatusDescription { get; set; }
        public string RejectedReason { get; set; }
        public DateTime? ApprovalDate { get; set; }
        public String ApprovedBy { get; set; }
        public String ReviewedBy { get; set; } = string.Empty;
        public short? CertificationNumber { get; set; }
        public decimal SickHours { get; set; }
        public decimal VacationHours { get; set; }
        public decimal HolidayHours { get; set; }
    }
}
