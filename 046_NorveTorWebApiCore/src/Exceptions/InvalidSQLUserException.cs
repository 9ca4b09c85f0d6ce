/*
 * Exception whose message is the InvalidUser feedback text for the given user.
 */
using NorveTor.SharedBetweenClientAndServer_v1;


namespace NorveTor.WebApi.Core.Exceptions {
  public class InvalidSQLUserException : ExceptionBase {

    public InvalidSQLUserException(string user) : base(FeedbackCode.InvalidUser[user]) {
    }
  }
}
