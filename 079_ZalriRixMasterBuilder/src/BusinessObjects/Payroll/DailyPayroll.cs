/*
 * Holds one day's payroll entry for one employee as plain properties, with no methods or checks.
 * WorkDate is a DateTime, unlike the string dates in the other business objects.
 */
using System;

namespace ZalriRix.MasterBuilder.BusinessObjects.Payroll
{
    public class DailyPayroll
    {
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
        /// Hours is the only nullable number, so an entry with no hours can be told apart from one
        /// with zero. Arithmetic with a null Hours yields null, so readers must handle null first.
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
        /// <summary>
        /// LineID has no default, so it stays null until assigned.
        /// </summary>
        public string LineID { get; set; }
    }
}
