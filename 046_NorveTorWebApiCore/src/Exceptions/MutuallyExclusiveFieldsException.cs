/*
 * Exception carrying two field lists. Each list is kept and also joined into quoted,
 * comma-separated text by StringLists for the MutuallyExclusiveFields message.
 */
using System.Collections.Generic;
using NorveTor.SharedBetweenClientAndServer_v1;
using NorveTor.WebApi.Core.Helpers;


namespace NorveTor.WebApi.Core.Exceptions {
  public class MutuallyExclusiveFieldsException : ExceptionBase {
    public List<string> LeftSet { get; private set; }
    public List<string> RightSet { get; private set; }

    public MutuallyExclusiveFieldsException(List<string> leftSet, List<string> rightSet) : base(FeedbackCode.MutuallyExclusiveFields[StringLists.CreateCommaSeparatedList(leftSet), StringLists.CreateCommaSeparatedList(rightSet)]) {
      LeftSet = leftSet;
      RightSet = rightSet;
    }
  }
}
