/*
 * Plain data holders for a daily payroll recap, with no behaviour of their own. One type carries a
 * record's number and name plus dictionaries of displayed values and hourly flags keyed by int.
 * Another flattens that to a single value and flag per record and line pay type. The third holds
 * only a pay type and its hourly flag.
 */
using System.Collections.Generic;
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
    public class DailyPayrollRecapDisplay
    {
        public decimal RecordNumber { get; set; } = 0;
        public string RecordName { get; set; } = null;

        public int LinePayType { get; set; } = 0;
        /// <summary>
        /// Has no initializer, so this and IsHourlyPayType stay null until a caller assigns
        /// dictionaries, and indexing either before then throws.
        /// </summary>
        public Dictionary<int, decimal> PayTypeDisplayedValue { get; set; }
        public Dictionary<int, bool> IsHourlyPayType { get; set; }
    }



    public class DailyPayrollRecapCompletedDisplay
    {

        public decimal RecordNumber { get; set; } = 0;
        public string RecordName { get; set; } = null;

        public int LinePayType { get; set; } = 0;
        public decimal PayTypeDisplayedValue { get; set; } = 0;
        public bool IsHourlyPayType { get; set; } = false;

    }

    public class DailyPayrollRecapHeader
    {
        public int LinePayType { get; set; } = 0;
        public bool IsHourlyPayType { get; set; } = false;
    }


}
