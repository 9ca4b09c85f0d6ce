/*
 * Rejects a request with 403 Forbidden unless its ApiKey header holds a key that ApiKey.IsValid
 * accepts. The response body names the FeedbackCode for the failure: NoKey when the header is
 * absent, InvalidKey when the key is refused.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using NorveTor.SharedBetweenClientAndServer_v1.Helpers;
using NorveTor.SharedBetweenClientAndServer_v1;

namespace NorveTor.WebApi.Attributes
{
  public class ApiKeyAttribute : AuthorizationFilterAttribute
  {

    public override void OnAuthorization(HttpActionContext actionContext)
    {
      // Warn: actionContext.RequestContext.Principal will be null;
      // If the client isn't compatible w/ the server, tell the client what to do
      //http://forums.asp.net/t/1607078.aspx?What+status+code+should+I+return+for+Bad+API+version+
      if (actionContext.Request.Headers.TryGetValues("ApiKey", out var values))
      {
        // Only the first value of a repeated header is checked. An empty value list yields null,
        // which is passed to IsValid unchanged.
        string strKey = values.FirstOrDefault();
        bool isValid = ApiKey.IsValid(strKey);
        if (!isValid)
        {
          // Assigning Response ends the request before the action runs. A valid key leaves
          // Response unset, so the request proceeds.
          actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden,
              FeedbackCode.InvalidKey.ToString());
        }
      }
      else
      {
        actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden,
            FeedbackCode.NoKey.ToString());
      }
    }

  }

}
