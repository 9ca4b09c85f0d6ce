/*
 * Carries one employee's time card for a date through the API: who worked, on which job, phase,
 * cost code and equipment, the hours by kind, and the submit, approval and review trail. The class
 * holds plain settable properties with no logic, so any rule between them is kept elsewhere.
 */
using System;

namespace NorveTor.WebApi.Models
{
    /// <summary>
    /// A time card as the API gives and takes it.
    /// </summary>
    public class TimeCardModel
    {
        public string CompanyId { get; set; }
        public Guid CombGUID { get; set; }
        public ulong Id { get; set; }
        public DateTime Date { get; set; }
        public ulong EmployeeId { get; set; }
        public string EmployeeFirstName { get; set; }
        public string EmployeeLastName { get; set; }
        public string EmployeeMiddleInitial { get; set; }
        public string EmployeeCompositeName { get; set; }
        /// <summary>
        /// Job, phase, cost code and equipment are nullable, so a card can carry hours without any
        /// of them.
        /// </summary>
        public ulong? JobId { get; set; }
        public string JobName { get; set; }
        public ulong? PhaseId { get; set; }
        public string PhaseName { get; set; }
        /// <summary>
        /// CostCodeId is a decimal, unlike the ulong identifiers around it.
        /// </summary>
        public decimal? CostCodeId { get; set; }
        public string CostCodeName { get; set; }
        public ulong? EquipmentId { get; set; }
        public string EquipmentName { get; set; }
        public decimal TotalHours { get; set; }
        public decimal OverTimeHours { get; set; }
        public decimal PremiumHours { get; set; }
        public DateTime SubmittedDate { get; set; }
        public string SubmittedBy { get; set; }
        /// <summary>
        /// Status holds the raw code; its text travels beside it in StatusDescription.
        /// </summary>
        public byte Status { get; set; }
        public string StatusDescription { get; set; }
        public string RejectedReason { get; set; }
        /// <summary>
        /// ApprovalDate is nullable while SubmittedDate is not, so a card that is not yet approved
        /// has no approval date.
        /// </summary>
        public DateTime? ApprovalDate { get; set; }
        public string ApprovedBy { get; set; }
        public string Notes { get; set; }
        public short? CertificationNumber { get; set; }
        public string CertificationNotes { get; set; }
        public string ReviewedBy { get; set; }
        public decimal SickHours { get; set; }
        public decimal VacationHours { get; set; }
        public decimal HolidayHours { get; set; }
    }
}
