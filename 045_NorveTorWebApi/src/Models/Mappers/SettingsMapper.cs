/*
 * Copies a domain Settings object into a new SettingsModel, adding the server's protocol version,
 * and throws on null input.
 */
using System;
using NorveTor.WebApi.Core.Domain;

namespace NorveTor.WebApi.Models.Mappers
{
    public static class SettingsMapper
    {
        public static SettingsModel ToModel(this Settings settings)
        {
            if (settings == null)
            {
                throw new ArgumentNullException("settings");
            }
            return new SettingsModel
                {
                    EquipmentForRTE = settings.EquipmentForRTE,
                    TimeIncrementForRTE = settings.TimeIncrementForRTE,
                    ValidDatesForRTE = settings.ValidDatesForRTE,
                    ValidDatesForSubmit = settings.ValidDatesForSubmit,
                    CertificationRequired = settings.CertificationRequired,
                    CanReviewTime = settings.CanReviewTime,
                    ProtocolVersion = ProtocolVersion.CurrentServerVersion,
                    ValidPayPeriod = settings.ValidPayPeriod
                };
        }
    }
}
