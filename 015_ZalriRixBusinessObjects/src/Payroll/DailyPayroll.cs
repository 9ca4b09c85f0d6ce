/*
 * Describes one daily time-entry line for an employee: the work date and line number, the job,
 * phase and cost code it is charged to, pay type, rate and hours, and separate operated, standby
 * and idle hours for owned and rental equipment. Every member is a plain settable property with no
 * logic.
 */
using System;

namespace ZalriRix.BusinessObjects.Payroll
{
    public class DailyPayroll
    {
        public DateTime WorkDate { get; set; }
        public int LineNumber { get; set; }
        public decimal EmployeeNumber { get; set; }
        public string Description { get; set; }
        public string ServiceWorkOrderNumber { get; set; }
        public decimal Job { get; set; }
        public decimal EquipmentRepaired { get; set; } 
        public int Locality { get; set; }
        /// <summary>
        /// Nullable, so a line can leave Certified unset (null), which is distinct from false.
        /// </summary>
        public bool? Certified { get; set; } 
        public decimal Phase { get; set; }
        public decimal CostCode { get; set; }
        public int PayType { get; set; }
        public int PayGroup { get; set; }
        /// <summary>
        /// No member multiplies PayRate by Hours or PieceRate by Pieces; the type only stores the
        /// four values.
        /// </summary>
        public decimal PayRate { get; set; }
        public decimal Hours { get; set; }            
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
        public string LineID { get; set; }      
        public string IDNum { get; set; }
    }
}
