/*
 * Exception whose message is the ConnectionDenied feedback text built from the connection string,
 * wrapping the underlying error.
 */
using System;
using NorveTor.SharedBetweenClientAndServer_v1;


namespace NorveTor.WebApi.Core.Exceptions {
  public class ConnectionDeniedException : ExceptionBase {

    public ConnectionDeniedException(string connectionString, Exception innerException) : base(FeedbackCode.ConnectionDenied[connectionString], innerException) {
    }
  }
}
