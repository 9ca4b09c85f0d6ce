/*
 * Time-entry settings object. The constructor fixes three read-only values and also sets four
 * settable flags and numbers. Two date lists start empty.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace NorveTor.WebApi.Core.Domain
{
    [DebuggerDisplay("EquipmentForRTE: {EquipmentForRTE}   TimeIncrementForRTE: {TimeIncrementForRTE}   ValidDatesForRTE: {ValidDatesForRTE}")]
    public class Settings
    {
        public List<System.DateTime> ValidDatesForRTE { get; set; } = new List<System.DateTime>();
        /// <summary>
        /// The constructor never assigns this list, so it stays empty until a caller sets it.
        /// </summary>
        public List<System.DateTime> ValidDatesForSubmit { get; set; } = new List<System.DateTime>();

        public Settings(bool equipmentForRTE, int todayYesterdayPayPeriod, byte timeIncrementForRTE, List<System.DateTime> validDatesForRTE, bool certificationRequired, int gracePeriodForLateTime, bool canReviewTime, bool validPayPeriod)
        {
            EquipmentForRTE = equipmentForRTE;
            TodayYesterdayPayPeriod = todayYesterdayPayPeriod;
            TimeIncrementForRTE = timeIncrementForRTE;
            // This replaces the default empty list with the caller's instance, so passing null
            // leaves the property null.
            ValidDatesForRTE = validDatesForRTE;
            CertificationRequired = certificationRequired;
            GracePeriodForLateTime = gracePeriodForLateTime;
            CanReviewTime = canReviewTime;
            ValidPayPeriod = validPayPeriod;
        }

        public bool EquipmentForRTE { get; }
        public int TodayYesterdayPayPeriod { get; }
        public byte TimeIncrementForRTE { get; }
        /// <summary>
        /// These four properties are set by the constructor but stay writable afterward. The three
        /// properties above them can be set only by the constructor.
        /// </summary>
        public int GracePeriodForLateTime { get; set; }
        public bool CertificationRequired { get; set; }
        public bool CanReviewTime { get; set; }
        public bool ValidPayPeriod { get; set; }
    }
}
