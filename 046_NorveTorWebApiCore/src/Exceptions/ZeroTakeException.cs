/*
 * Exception wrapping a database error under the fixed ZeroTake feedback message.
 */
using System.Data.SqlClient;
using NorveTor.SharedBetweenClientAndServer_v1;


namespace NorveTor.WebApi.Core.Exceptions {
  public class ZeroTakeException : ExceptionBase {
    public ZeroTakeException(SqlException sqlX) : base(FeedbackCode.ZeroTake, sqlX) { }
  }
}
