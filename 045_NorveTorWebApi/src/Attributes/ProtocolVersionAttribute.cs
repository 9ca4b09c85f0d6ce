/*
 * Rejects a request with 403 Forbidden unless its ProtocolVersion header parses as an integer
 * equal to ProtocolVersion.LatestServerVersion. A missing header and an unparsable value both get
 * the MissingProtocolVersion code. A mismatch gets IncompatibleProtocolVersion, indexed by the
 * server version and then the client version, so the body carries both numbers. On a match
 * Response stays unset and the action runs.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using NorveTor.SharedBetweenClientAndServer_v1;
using Application = Sage.Settings.Application;

namespace NorveTor.WebApi.Attributes
{
  public class ProtocolVersionAttribute : AuthorizationFilterAttribute
  {

    public override void OnAuthorization(HttpActionContext actionContext)
    {
      // Warn: actionContext.RequestContext.Principal will be null;
      // If the client isn't compatible w/ the server, tell the client what to do
      //http://forums.asp.net/t/1607078.aspx?What+status+code+should+I+return+for+Bad+API+version+
      if (actionContext.Request.Headers.TryGetValues("ProtocolVersion", out var values))
      {
        var strProtocolVersion = values.FirstOrDefault();
        // int.TryParse fails on null, empty or non-numeric text such as "v2", and that case falls
        // into the MissingProtocolVersion branch.
        if (int.TryParse(strProtocolVersion, out int clientProtocolVersion))
        {
          var serverProtocolVersion = ProtocolVersion.LatestServerVersion;
          // Exact equality is required: with a server version of 4, a client sending 3 or 5 is
          // refused.
          if (clientProtocolVersion != serverProtocolVersion)
          {
            actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden,
                FeedbackCode.IncompatibleProtocolVersion[serverProtocolVersion,clientProtocolVersion].ToString());
          }
        }
        else
        {
          actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden,
              FeedbackCode.MissingProtocolVersion.ToString());
        }
      }
      else
      {
        actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden,
            FeedbackCode.MissingProtocolVersion.ToString());
      }
    }

    /// <summary>
    /// Conditional("DEBUG") removes calls to this method from non-DEBUG builds. When the named
    /// application setting is set, it shifts the version up by one.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG")]
    private static void IncrementProtocolVersion(ref int version)
    {
      if (Application.IsSet("Increment Server Protocol Version")) version++;
    }

    /// <summary>
    /// Mirrors IncrementProtocolVersion: DEBUG-only, and it lowers the version by one when its
    /// setting is set.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG")]
    private static void DecrementProtocolVersion(ref int version)
    {
      if (Application.IsSet("Decrement Server Protocol Version")) version--;
    }

  }
}
