/*
 * Holds one daily payroll line as plain settable properties: number and name pairs for the record,
 * job, repaired equipment and operated equipment, plus pay type, rates, quantities and two sets of
 * operated, standby and idle hours. The empty regions leave only the implicit parameterless
 * constructor, so every value comes from the initializers or from callers setting properties
 * afterwards.
 */
using System.Windows.Forms;

using ZalriRix.DataAccess;
using ZalriRix.ExceptionHandler;
using ZalriRix.BusinessObjects.Core;
using ZalriRix.BusinessObjects.Construction;
using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.BusinessObjects.Payroll.PayrollVoucher;
using ZalriRix.BusinessObjects.Payroll.TimeEntry;
using ZalriRix.BusinessObjects.HelperClass;
using ZalriRix.BusinessObjects.Construction.Services;
using ZalriRix.BusinessObjects.Payroll.PayrollCache;
using ZalriRix.BusinessObjects.Payroll.Services;
using ZalriRix.BusinessLogic.Validation;
using static ZalriRix.BusinessLogic.Payroll;
using ZalriRix.BusinessLogic.Construction.Services;
using static ZalriRix.BusinessLogic.Security;

namespace ZalriRix.MasterBuilder.Forms.Payroll.DailyPayroll
{
    public class DailyPayrollRecords
    {
        #region Private Variables

        #endregion

        #region Public Variables

        public decimal RecordNumber { get; set; } = 0;
        public string RecordName { get; set; } = null;

        public decimal Job { get; set; } = 0;
        public string JobName { get; set; } = null;

        public decimal EquipmentRepaired { get; set; } = 0;
        public string EquipmentRepairedName { get; set; } = null;

        public decimal OperatedEquipment { get; set; } = 0;
        public string OperatedEquipmentName { get; set; } = null;

        /// <summary>
        /// The only property without an initializer, so it holds its type's default until assigned;
        /// it names the business-object pay type by its full namespace.
        /// </summary>
        public ZalriRix.BusinessObjects.Payroll.PayType LinePayType { get; set; }
        public bool IsHourlyPayType { get; set; } = false;
        public int PayGroup { get; set; } = 0;
        public decimal PayRate { get; set; } = 0;
        public decimal Hours { get; set; } = 0;
        public decimal PieceRate { get; set; } = 0;
        public decimal Pieces { get; set; } = 0;

        public decimal OperatedHours { get; set; } = 0;
        public decimal StandbyHours { get; set; } = 0;
        public decimal IdleHours { get; set; } = 0;

        /// <summary>
        /// A second operated, standby and idle set, kept separate from the three above; all six
        /// start at zero.
        /// </summary>
        public decimal RentalOperatedHours { get; set; } = 0;
        public decimal RentalStandbyHours { get; set; } = 0;
        public decimal RentalIdleHours { get; set; } = 0;


        #endregion

        #region Constructors



        #endregion
    }



}
