/*
 * Exception and guard for a date outside an allowed range. Check fills any missing bound with
 * MinDate or MaxDate and throws with the field, value and effective bounds; a null date passes the
 * nullable overload untouched.
 */
using System;
using NorveTor.SharedBetweenClientAndServer_v1;


namespace NorveTor.WebApi.Core.Exceptions {

  public class InvalidDateException : ExceptionBase {

    /// <summary>
    /// The lower bound Check uses when no min is given; earlier dates are rejected.
    /// </summary>
    public static readonly DateTime MinDate = new DateTime(1753, 09, 14);
    public static readonly DateTime MaxDate = new DateTime(9999, 12, 31); // Same as SQL Server (e.g., trac.finishdate)

    public string Field { get; private set; }
    public DateTime? Value { get; private set; }
    public DateTime? Min { get; private set; }
    public DateTime? Max { get; private set; }

    public static void Check(DateTime date, string field, DateTime? min = null, DateTime? max = null) {
      if (min == null) {
        min = MinDate;
      }

      if (max == null) {
        max = MaxDate;
      }

      // DateTime.MinValue is rejected even when a caller passes a min that would admit it, so an
      // unset default date always throws.
      if (date == DateTime.MinValue || date < min || date > max) {
        throw new InvalidDateException(field, date, (DateTime)min, (DateTime)max);
      }
    }

    public static void Check(DateTime? date, string field, DateTime? min = null, DateTime? max = null) {
      if (date.HasValue) {
        Check((DateTime)date, field, min, max);
      }
    }

    public InvalidDateException(string field, DateTime value, DateTime min, DateTime max) : base(FeedbackCode.InvalidDate[value, field, min, max]) {
      Field = field;
      Value = value;
      Min = min;
      Max = max;
    }
  }
}
