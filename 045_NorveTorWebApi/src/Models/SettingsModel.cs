using System;
using System.Collections.Generic;

namespace NorveTor.WebApi.Models
{
    /// <summary>
    /// The time entry settings a mobile client needs, with the server's protocol version.
    /// </summary>
    public class SettingsModel
    {
        public bool EquipmentForRTE { get; set; }
        public byte TimeIncrementForRTE { get; set; }
        public List<DateTime> ValidDatesForRTE { get; set; }
        public List<DateTime> ValidDatesForSubmit { get; set; }
        public bool CertificationRequired { get; set; }
        public bool CanReviewTime { get; set; }
        public int ProtocolVersion { get; set; }
        public bool ValidPayPeriod { get; set; }
    }
}
