/*
 * Exception and guard for a decimal outside an inclusive range. Check throws when the value is
 * below min or above max, so with min 1 and max 10, both 1 and 10 pass while 0 and 11 throw.
 */
using NorveTor.SharedBetweenClientAndServer_v1;


namespace NorveTor.WebApi.Core.Exceptions {

  public class InvalidNumericRangeException : ExceptionBase {
    public string Field { get; private set; }
    public decimal? Value { get; private set; }
    public decimal? Min { get; private set; }
    public decimal? Max { get; private set; }

    public static void Check(string field, decimal value, decimal min, decimal max) {
      if (value < min || value > max) {
        throw new InvalidNumericRangeException(field, value, min, max);
      }
    }

    public InvalidNumericRangeException(string field, decimal value, decimal min, decimal max) : base(FeedbackCode.InvalidNumericRange[value, field, min, max]) {
      Field = field;
      Value = value;
      Min = min;
      Max = max;
    }
  }
}
