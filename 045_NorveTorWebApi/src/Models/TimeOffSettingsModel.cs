using System;

namespace NorveTor.WebApi.Models
{
    /// <summary>
    /// Which kinds of time off an employee may enter, their labels and balances.
    /// </summary>
    public class TimeOffSettingsModel
    {
        public bool AllowTimeOff { get; set; }
        public bool SickSupported { get; set; }
        public string SickLabel { get; set; }
        public bool VacationSupported { get; set; }
        public string VacationLabel { get; set; }
        public bool HolidaySupported { get; set; }
        public string HolidayLabel { get; set; }
        public bool BalancesSupported { get; set; }
        public decimal SickBalance { get; set; }
        public decimal VacationBalance { get; set; }
        public DateTime PayPeriodStart { get; set; }
    }
}
