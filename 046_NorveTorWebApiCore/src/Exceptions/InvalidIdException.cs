/*
 * Exception and guard for a record id. Check throws when the value is below 1 or above
 * Int64.MaxValue, and a null value passes because lifted comparisons with null are false. The
 * exception always reports 1 and Int64.MaxValue as Min and Max.
 */
using System;
using NorveTor.SharedBetweenClientAndServer_v1;


namespace NorveTor.WebApi.Core.Exceptions {

  public class InvalidIdException : ExceptionBase {
    public decimal Value { get; private set; }
    public decimal Min { get; private set; }
    public decimal Max { get; private set; }

    public static void Check(string name, decimal? value, ulong min = 1, ulong max = Int64.MaxValue) {
      ulong minId = 1;
      long ids = Int64.MaxValue;

      if (value < minId) {
        throw new InvalidIdException(name, (decimal)value);
      }

      if (value > ids) {
        throw new InvalidIdException(name, (decimal)value);
      }
    }

    public InvalidIdException(string parameter, decimal id) : base(FeedbackCode.InvalidId[parameter]) {
      Value = id;
      Min = 1;
      Max = Int64.MaxValue;
    }
  }
}
