/*
 * Exception for a violated check constraint on a named field. Its message comes from a
 * FeedbackCode template indexed by the field, or by field and rule when a rule is given; otherwise
 * Rule stays null.
 */
using System;
using NorveTor.SharedBetweenClientAndServer_v1;


namespace NorveTor.WebApi.Core.Exceptions {

  public class CheckConstraintException : ExceptionBase {
    public string Field { get; private set; }
    public string Rule { get; private set; }

    public CheckConstraintException(string fieldName, Exception innerException) : base(FeedbackCode.CheckConstraintViolation[fieldName], innerException) {
      Field = fieldName;
    }

    public CheckConstraintException(string fieldName, string rule, Exception innerException) : base(FeedbackCode.CheckConstraintViolationWithRule[fieldName, rule], innerException) {
      Field = fieldName;
      Rule = rule;
    }
  }
}
