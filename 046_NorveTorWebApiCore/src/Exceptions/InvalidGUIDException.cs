/*
 * Exception and guard for a GUID field: Check throws only when the value is Guid.Empty, and the
 * message names the field.
 */
using System;
using NorveTor.SharedBetweenClientAndServer_v1;


namespace NorveTor.WebApi.Core.Exceptions {

  public class InvalidGUIDException : ExceptionBase {
    public string Field { get; private set; }

    public static void Check(Guid value, string field) {
      if (value == Guid.Empty) {
        throw new InvalidGUIDException(field);
      }
    }

    public InvalidGUIDException(string field) : base(FeedbackCode.InvalidGuid[field]) {
      Field = field;
    }
  }
}
