/*
 * Exception and guard for a start date that falls after its end date. Check throws with both
 * values kept and builds the message from the two field names.
 */
using System;
using NorveTor.SharedBetweenClientAndServer_v1;


namespace NorveTor.WebApi.Core.Exceptions {

  public class DatesNotInOrderException : ExceptionBase {
    public DateTime StartDate { get; private set; }
    public DateTime EndDate { get; private set; }

    public static void Check(DateTime startDate, DateTime endDate, string startDateName, string endDateName) {
      if (startDate > endDate) {
        throw new DatesNotInOrderException(startDate, endDate, startDateName, endDateName);
      }
    }

    /// <summary>
    /// The nullable overload skips the check unless both dates are present, so a missing start or
    /// end never throws; equal dates also pass.
    /// </summary>
    public static void Check(DateTime? startDate, DateTime? endDate, string startDateName, string endDateName) {
      if (startDate.HasValue && endDate.HasValue) {
        Check(startDate.Value, endDate.Value, startDateName, endDateName);
      }
    }

    public DatesNotInOrderException(DateTime startDate, DateTime endDate, string startDateName, string endDateName) : base(FeedbackCode.DatesNotInOrder[startDateName, endDateName]) {
      StartDate = startDate;
      EndDate = endDate;
    }
  }
}
