/*
 * Time-off settings object. It records whether time off is allowed, which kinds are supported
 * (sick, vacation, holiday), their display labels, and the sick and vacation balances. Every
 * property except PayPeriodStart is set by the constructor and stays writable afterward.
 */
using System.Diagnostics;

namespace NorveTor.WebApi.Core.Domain
{
    [DebuggerDisplay("AllowTimeOff: {AllowTimeOff}   SickSupported: {SickSupported}   SickLabel: {SickLabel}   VacationSupported: {VacationSupported}   VacationLabel: {VacationLabel}   HolidaySupported: {HolidaySupported}   HolidayLabel: {HolidayLabel}   BalancesSupported: {BalancesSupported}   SickBalance: {SickBalance}   VacationBalance: {VacationBalance}   PayPeriodStart: {PayPeriodStart}   ")]
    public class TimeOffSettings
    {
        /// <summary>
        /// The ten arguments map one to one onto the properties of the same name. The parameter
        /// vacationSupport feeds VacationSupported.
        /// </summary>
        public TimeOffSettings(bool allowTimeOff, bool sickSupported, string sickLabel, bool vacationSupport, string vacationLabel, bool holidaySupported, string holidayLabel, bool balancesSupported, decimal sickBalance, decimal vacationBalance)
        {
            AllowTimeOff = allowTimeOff;
            SickSupported = sickSupported;
            SickLabel = sickLabel;
            VacationSupported = vacationSupport;
            VacationLabel = vacationLabel;
            HolidaySupported = holidaySupported;
            HolidayLabel = holidayLabel;
            BalancesSupported = balancesSupported;
            SickBalance = sickBalance;
            VacationBalance = vacationBalance;
        }

        public bool AllowTimeOff { get; set; }

        public bool SickSupported { get; set; }
        public string SickLabel { get; set; }
        public bool VacationSupported { get; set; }
        public string VacationLabel { get; set; }
        public bool HolidaySupported { get; set; }
        public string HolidayLabel { get; set; }
        public bool BalancesSupported { get; set; }
        /// <summary>
        /// The balances are stored whatever BalancesSupported says, because nothing in this class
        /// ties them together.
        /// </summary>
        public decimal SickBalance { get; set; }
        public decimal VacationBalance { get; set; }
        /// <summary>
        /// The constructor does not set this, so it holds default(DateTime), which is
        /// DateTime.MinValue, until it is assigned.
        /// </summary>
        public System.DateTime PayPeriodStart { get; set; }
    }
}
