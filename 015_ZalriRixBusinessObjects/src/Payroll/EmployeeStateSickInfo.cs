/*
 * Tracks sick hours by state: StateSickHours holds one state's rules and running totals,
 * StateSickHoursTaken records one dated use, and the CalculateHoursAvailable extension fills the
 * derived totals. The extension reads only HoursCarriedOver, HoursAccrued_YTD,
 * HoursAccrued_ThisCheck, HoursTaken, TakenLimit and WaitingPeriodExpiration, so those must be set
 * before it runs.
 */
using System;

namespace ZalriRix.BusinessObjects.Payroll
{
    public class StateSickHours : IComparable<StateSickHours>
    {
        public string State { get; set; }
        public int CalcNumber_Accrual { get; set; }
        public int CalcNumber_Taken { get; set; }
        public int CalcNumber_CarryOver { get; set; }

        public int WaitingPeriodDays { get; set; }
        public DateTime? WaitingPeriodExpiration { get; set; }
        public bool IsWithinWaitingPeriod { get; set; }
        public bool AllowCarryOver { get; set; }
        public int CarryOverLimit { get; set; }
        public decimal HoursCarriedOver { get; set; }
        public decimal AccrualMax_Total { get; set; }
        public decimal AccrualMax_Annual { get; set; }
        public decimal HoursAccrued_YTD { get; set; }
        public decimal HoursAccrued_ThisCheck { get; set; }
        public decimal HoursAccrued_Total { get; set; }
        public decimal TakenLimit { get; set; }
        public decimal HoursTaken { get; set; }
        public decimal HoursTaken_ThisCheck { get; set; }
        public decimal HoursBanked { get; set; }
        public decimal HoursAvailable { get; set; }
        public decimal HoursAvailable_IncludingThisCheck { get; set; }

        /// <summary>
        /// Null sorts first because this instance reports itself greater; otherwise order is
        /// string.CompareTo on State, which is culture-sensitive and needs this instance's State
        /// set.
        /// </summary>
        public int CompareTo(StateSickHours compareItem)
        {
            // A null value means that this object is greater.
            if (compareItem == null)
                return 1;
            else
                return this.State.CompareTo(compareItem.State);
        }
    }
    public class StateSickHoursTaken
    {
        public string State { get; set; }
        public DateTime DateTaken { get; set; }
        public decimal HoursTaken { get; set; }
    }

    public static class StateSickHours_Extensions
    {
        public static void CalculateHoursAvailable(this StateSickHours item, DateTime dateForExpirationComparer)
        {
            if (item.WaitingPeriodExpiration.HasValue)
            {
                // Compares dates only, so a comparison date on the expiration day itself counts as
                // past the waiting period; with no expiration set, IsWithinWaitingPeriod keeps its
                // earlier value.
                item.IsWithinWaitingPeriod = DateTime.Compare(dateForExpirationComparer.Date, item.WaitingPeriodExpiration.Value.Date) < 0;
            }
            // Computed first because the next three lines read it.
            item.HoursAccrued_Total = item.HoursCarriedOver + item.HoursAccrued_YTD;
            item.HoursBanked = item.HoursAccrued_Total - item.HoursTaken;
            // A positive TakenLimit caps total accrual before taken hours are subtracted: carried
            // 8, YTD 20, taken 10 and limit 24 give min(28, 24) - 10 = 14, and 18 without a limit;
            // results are not clamped at zero.
            item.HoursAvailable = item.TakenLimit > 0 ? Math.Min(item.HoursAccrued_Total, item.TakenLimit) - item.HoursTaken : item.HoursAccrued_Total - item.HoursTaken;
            // Same rule with this check's accrual added: with 4 more hours, min(32, 24) - 10 stays
            // 14 under the limit and becomes 22 without one.
            item.HoursAvailable_IncludingThisCheck = item.TakenLimit > 0 ? Math.Min(item.HoursAccrued_Total + item.HoursAccrued_ThisCheck, item.TakenLimit) - item.HoursTaken : item.HoursAccrued_Total + item.HoursAccrued_ThisCheck - item.HoursTaken;
        }
    }



}
