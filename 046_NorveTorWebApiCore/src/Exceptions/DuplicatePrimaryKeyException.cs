/*
 * Exception for a duplicate key that keeps the field names and values. Each list is joined by
 * StringLists into its message, so fields [a, b] read as “a” and “b”.
 */
using System;
using System.Collections.Generic;
using NorveTor.SharedBetweenClientAndServer_v1;
using NorveTor.WebApi.Core.Helpers;


namespace NorveTor.WebApi.Core.Exceptions {

  public class DuplicatePrimaryKeyException : ExceptionBase {
    public List<string> Fields { get; private set; } = new List<string>();
    public List<string> Values { get; private set; } = new List<string>();

    public DuplicatePrimaryKeyException(List<string> fieldNames, List<string> values, Exception innerException) : base(FeedbackCode.DuplicatePrimaryKey[StringLists.CreateCommaSeparatedList(fieldNames), StringLists.CreateCommaSeparatedList(values)], innerException) {
      Fields = fieldNames;
      Values = values;
    }
  }
}
