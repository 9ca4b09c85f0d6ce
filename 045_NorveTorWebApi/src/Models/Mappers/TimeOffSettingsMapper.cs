/*
 * Turns a TimeOffSettings domain object into the API's TimeOffSettingsModel by copying every flag,
 * label, balance and the pay period start one to one. A null argument throws ArgumentNullException
 * instead of giving a null model.
 */
using NorveTor.WebApi.Core.Domain;
using System;

namespace NorveTor.WebApi.Models.Mappers
{
    public static class TimeOffSettingsMapper
    {
        /// <summary>
        /// Copies every setting, the balances and the pay period start.
        /// </summary>
        public static TimeOffSettingsModel ToModel(this TimeOffSettings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }

            // Labels and balances are copied even when the matching Supported flag is false; no
            // check between a flag and its values happens here.
            return new TimeOffSettingsModel
            {
                AllowTimeOff = settings.AllowTimeOff,
                SickSupported = settings.SickSupported,
                SickLabel = settings.SickLabel,
                VacationSupported = settings.VacationSupported,
                VacationLabel = settings.VacationLabel,
                HolidaySupported = settings.HolidaySupported,
                HolidayLabel = settings.HolidayLabel,
                BalancesSupported = settings.BalancesSupported,
                SickBalance = settings.SickBalance,
                VacationBalance = settings.VacationBalance,
                PayPeriodStart = settings.PayPeriodStart
            };
        }
    }
}
