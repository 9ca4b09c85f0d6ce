using System;
using System.Collections.Generic;
using System.Linq;

using NorveTor.SQL;

using ZalriRix.BusinessObjects.Payroll;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.BusinessLogic
{
    /// <summary>
    /// State sick hours. Each state has up to three calculations (menu 5-3-1), all with that
    /// state in taxste: tax type 22 accrues hours, 23 records hours taken and 24 holds the hours
    /// carried over from the year before. The accrual calculation carries the state's rules:
    /// sckelg the waiting period in days from hire, sckaco whether unused hours carry over and
    /// sckcry the carry-over limit, sckmax the total accrual limit and dftmax the annual accrual
    /// limit. The taken calculation's dftmax limits the hours that may be taken in a year.
    /// An employee's hours for a calculation are the year's quarter totals of its empqtd row.
    /// </summary>
    public static partial class Payroll
    {
        private const int SickHoursAccrual = 22;
        private const int SickHoursTaken = 23;
        private const int SickHoursCarryOver = 24;

        /// <summary>
        /// The employee's sick hours for each state whose accrual calculation is active for the
        /// employee, with the hours available as of the date.
        /// </summary>
        public static List<StateSickHours> GetEmployeeStateSickHours(Connection connection, decimal employee, DateTime asOf)
        {
            return GetEmployeeStateSickHours(new Source(connection), employee, asOf);
        }

        public static List<StateSickHours> GetEmployeeStateSickHours(Transaction transaction, decimal employee, DateTime asOf)
        {
            return GetEmployeeStateSickHours(new Source(transaction), employee, asOf);
        }

        /// <summary>
        /// As GetEmployeeStateSickHours, from the snapshot of the date's payroll year.
        /// </summary>
        public static List<StateSickHours> GetEmployeeStateSickHours_ForPriorYear(Transaction transaction, decimal employee, DateTime asOf)
        {
            return GetEmployeeStateSickHours(new Source(transaction, asOf.Year), employee, asOf);
        }

        /// <summary>
        /// The employee's sick hours at the end of a past payroll year, from its snapshot.
        /// </summary>
        public static List<StateSickHours> GetEmployeeStateSickHoursSummaryForPriorYear(Connection connection, decimal employee, int year)
        {
            return GetEmployeeStateSickHours(new Source(connection, year), employee, new DateTime(year, 12, 31));
        }

        public static List<StateSickHours> GetEmployeeStateSickHoursSummaryForPriorYear(Transaction transaction, decimal employee, int year)
        {
            return GetEmployeeStateSickHours(new Source(transaction, year), employee, new DateTime(year, 12, 31));
        }

        /// <summary>
        /// The employee's sick hours as of the check date, with the hours that one payroll record
        /// accrues and takes in HoursAccrued_ThisCheck and HoursTaken_ThisCheck.
        /// </summary>
        public static List<StateSickHours> GetStateSickHoursForSinglePayrollRecord(Connection connection, decimal employee, decimal payrollRecord, string checkDate)
        {
            Source source = new Source(connection);
            DateTime asOf = MBDate.MbIsDate(checkDate) ? MBDate.GetDateTime(checkDate) : DateTime.Today;
            List<StateSickHours> sickHours = GetEmployeeStateSickHours(source, employee, asOf);
            foreach (StateSickHours item in sickHours)
            {
                item.HoursAccrued_ThisCheck = GetPayrollRecordCalcAmount(source, payrollRecord, item.CalcNumber_Accrual);
                item.HoursTaken_ThisCheck = GetPayrollRecordCalcAmount(source, payrollRecord, item.CalcNumber_Taken);
                item.CalculateHoursAvailable(asOf);
            }
            return sickHours;
        }

        /// <summary>
        /// After a payroll record dated in a past year is computed (unset false) or taken back
        /// (unset true, called before its hours leave that year's totals), works out the hours the
        /// employee carries out of that year again and writes them to the carry-over calculation
        /// of the year after, when that is the current payroll year. Hours carry over only where
        /// the state allows it, and no more than its carry-over limit.
        /// </summary>
        public static void UpdateEmployeeStateSickHoursSummaryForPriorYear(Transaction transaction, PayrollRecord payrollRecord, bool unset)
        {
            if (payrollRecord == null || !MBDate.MbIsDate(payrollRecord.CheckDate))
            {
                return;
            }

            int year = MBDate.GetYearValue(payrollRecord.CheckDate);
            int currentPayrollYear = (int)MBString.Str_Num_Val(MiddleMan.GetField(transaction, "dbprps", "pryear", "", ""));
            if (year + 1 != currentPayrollYear)
            {
                return;
            }

            Source priorYear = new Source(transaction, year);
            Source currentYear = new Source(transaction);
            DateTime yearEnd = new DateTime(year, 12, 31);

            foreach (StateSickHours item in GetEmployeeStateSickHours(priorYear, payrollRecord.EmployeeNumber, yearEnd))
            {
                if (unset)
                {
                    item.HoursAccrued_YTD -= GetPayrollRecordCalcAmount(currentYear, payrollRecord.RecordNumber, item.CalcNumber_Accrual);
                    item.HoursTaken -= GetPayrollRecordCalcAmount(currentYear, payrollRecord.RecordNumber, item.CalcNumber_Taken);
                    item.CalculateHoursAvailable(yearEnd);
                }

                string carryOverCalc = currentYear.GetField("payded", "recnum", Criteria("taxtyp", SickHoursCarryOver.ToString(), "taxste", item.State));
                if (MBString.Str_Num_Val(carryOverCalc) == 0)
                {
                    continue;
                }

                decimal carriedOver = HoursCarriedOver(item);
                var criteria = Criteria("recnum", payrollRecord.EmployeeNumber.ToString(), "clcnum", MBString.Str_Num_Val(carryOverCalc).ToString());
                if (currentYear.GetField("empqtd", "recnum", criteria).Length > 0)
                {
                    MiddleMan.IsUpdatedRecord(transaction, "empqtd", "fstqtr", carriedOver.ToString(), criteria);
                }
            }
        }

        /// <summary>
        /// The unused hours that carry out of a year: none where the state does not allow it,
        /// otherwise the hours banked, not below zero and not above the carry-over limit (a limit
        /// of 0 means none).
        /// </summary>
        private static decimal HoursCarriedOver(StateSickHours yearEnd)
        {
            if (!yearEnd.AllowCarryOver)
            {
                return 0;
            }

            decimal hours = Math.Max(yearEnd.HoursBanked, 0);
            if (yearEnd.CarryOverLimit > 0)
            {
                hours = Math.Min(hours, yearEnd.CarryOverLimit);
            }
            return hours;
        }

        private static List<StateSickHours> GetEmployeeStateSickHours(Source source, decimal employee, DateTime asOf)
        {
            var sickHours = new List<StateSickHours>();
            const string fields = "recnum,taxste,sckaco,sckcry,sckelg,sckmax,dftmax";

            string hired = source.GetField("employ", "dtehre", Criteria("recnum", employee.ToString()));

            foreach (string[] calc in source.Read("payded", fields, "taxtyp = " + SickHoursAccrual.ToString(), "recnum"))
            {
                int accrualCalc = (int)MBString.Str_Num_Val(calc[1]);
                string state = calc[2].Trim();
                decimal accrued;
                bool isActive;
                GetEmployeeCalcHours(source, employee, accrualCalc, out accrued, out isActive);
                if (!isActive || sickHours.Any(x => x.State == state))
                {
                    continue;
                }

                StateSickHours item = new StateSickHours
                {
                    State = state,
                    CalcNumber_Accrual = accrualCalc,
                    AllowCarryOver = IsTrue(calc[3]),
                    CarryOverLimit = (int)MBString.Str_Num_Val(calc[4]),
                    WaitingPeriodDays = (int)MBString.Str_Num_Val(calc[5]),
                    AccrualMax_Total = MBString.Str_Num_Val(calc[6]),
                    AccrualMax_Annual = MBString.Str_Num_Val(calc[7]),
                    HoursAccrued_YTD = accrued,
                };

                string taken = source.GetField("payded", "recnum,dftmax", Criteria("taxtyp", SickHoursTaken.ToString(), "taxste", state));
                item.CalcNumber_Taken = (int)MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref taken, "\t"));
                item.TakenLimit = MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref taken, "\t"));
                item.CalcNumber_CarryOver = (int)MBString.Str_Num_Val(source.GetField("payded", "recnum", Criteria("taxtyp", SickHoursCarryOver.ToString(), "taxste", state)));

                decimal hours;
                bool unused;
                GetEmployeeCalcHours(source, employee, item.CalcNumber_Taken, out hours, out unused);
                item.HoursTaken = hours;
                GetEmployeeCalcHours(source, employee, item.CalcNumber_CarryOver, out hours, out unused);
                item.HoursCarriedOver = hours;

                if (item.WaitingPeriodDays > 0 && MBDate.MbIsDate(hired))
                {
                    item.WaitingPeriodExpiration = MBDate.GetDateTime(hired).Date.AddDays(item.WaitingPeriodDays);
                }

                item.CalculateHoursAvailable(asOf);
                sickHours.Add(item);
            }

            sickHours.Sort();
            return sickHours;
        }

        /// <summary>
        /// The year's hours of one calculation for the employee (the four quarter totals of its
        /// empqtd row) and whether that row is active. 0 and false when there is no row.
        /// </summary>
        private static void GetEmployeeCalcHours(Source source, decimal employee, int calc, out decimal hours, out bool isActive)
        {
            hours = 0;
            isActive = false;
            if (calc == 0)
            {
                return;
            }

            string data = source.GetField("empqtd", "active,fstqtr,scdqtr,thdqtr,fthqtr", Criteria("recnum", employee.ToString(), "clcnum", calc.ToString()));
            if (data.Length == 0)
            {
                return;
            }

            isActive = MBString.Str_Nxt_Stx(ref data, "\t").Trim().ToUpper() == "Y";
            for (int quarter = 1; quarter <= 4; quarter++)
            {
                hours += MBString.Str_Num_Val(MBString.Str_Nxt_Stx(ref data, "\t"));
            }
        }

        /// <summary>
        /// The amount one payroll record holds for a calculation (its tmcddd line), 0 when none.
        /// </summary>
        private static decimal GetPayrollRecordCalcAmount(Source source, decimal payrollRecord, int calc)
        {
            if (calc == 0)
            {
                return 0;
            }
            return MBString.Str_Num_Val(source.GetField("tmcddd", "amount", Criteria("recnum", payrollRecord.ToString(), "clcnum", calc.ToString())));
        }
    }
}
