/*
 * Exception and guard for text longer than a limit. Check compares the value's length to maxLength
 * and throws a variant whose message includes the value unless privateData is set.
 */
using System.Data.SqlClient;
using NorveTor.SharedBetweenClientAndServer_v1;


namespace NorveTor.WebApi.Core.Exceptions {
  public class StringTooLongException : ExceptionBase {
    public string Field { get; private set; }
    public int MaxLength { get; private set; }
    public string Value { get; private set; }

    public static void Check(string name, int maxLength, string value, bool privateData = false) {
      // ERROR when a text field is too long
      if (value.Length > maxLength) {
        // With privateData the value is left out of both the message and the Value property, which
        // then stays null.
        if (privateData) {
          throw new StringTooLongException(name, maxLength);
        }

        throw new StringTooLongException(name, maxLength, value);
      }
    }

    /// <summary>
    /// Built from a database error that has no field or limit, so Field, MaxLength and Value keep
    /// their defaults.
    /// </summary>
    public StringTooLongException(SqlException x) : base(FeedbackCode.StringTooLong, x) {
    }

    public StringTooLongException(string field, int maxLength) : base(FeedbackCode.StringTooLongWithLimit[field, maxLength]) {
      Field = field;
      MaxLength = maxLength;
    }

    public StringTooLongException(string name, int maxLength, string value) : base(FeedbackCode.StringTooLongWithLimitAndValue[name, maxLength, value]) {
      Field = name;
      MaxLength = maxLength;
      Value = value;
    }
  }
}
