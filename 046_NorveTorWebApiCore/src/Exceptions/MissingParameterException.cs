/*
 * Exception and guard for a required parameter. The object overload throws only on null, while the
 * string overload also throws on an empty string; in both cases the message names the parameter.
 */
using NorveTor.SharedBetweenClientAndServer_v1;


namespace NorveTor.WebApi.Core.Exceptions {

  public class MissingParameterException : ExceptionBase {

    public static void Check(string name, object value) {
      // ERROR when †name† parameter is null

      if (value == null) {
        throw new MissingParameterException(name);
      }
    }

    public static void Check(string name, string value) {
      // ERROR when †name† parameter is null or empty

      if (string.IsNullOrEmpty(value)) {
        throw new MissingParameterException(name);
      }
    }

    public MissingParameterException(string parameterName) : base(FeedbackCode.MissingParameter[parameterName]) {
    }
  }
}
