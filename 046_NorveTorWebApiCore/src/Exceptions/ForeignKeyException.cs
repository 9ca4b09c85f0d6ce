/*
 * Exception for a foreign key violation. It keeps the involved field names and quotes them into
 * the message as one comma-separated list via StringLists.
 */
using System;
using System.Collections.Generic;
using NorveTor.SharedBetweenClientAndServer_v1;
using NorveTor.WebApi.Core.Helpers;


namespace NorveTor.WebApi.Core.Exceptions {

  public class ForeignKeyException : ExceptionBase {
    public List<string> Fields { get; private set; } = new List<string>();

    public ForeignKeyException(List<string> fieldNames, Exception innerException) : base(FeedbackCode.ForeignKeyViolation[StringLists.CreateCommaSeparatedList(fieldNames)], innerException) {
      Fields = fieldNames;
    }
  }
}
