/*
 * Exposes a GET test endpoint that checks the API key and authorization for `/test` `/generic`. It
 * then logs a payload of `true` and returns `true` through the shared service-call wrapper.
 */
using System.Diagnostics.CodeAnalysis;
using System.Web.Http;
using System.Web.Http.Description;
using NorveTor.WebApi.Attributes;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Models;

namespace NorveTor.WebApi.Controllers
{
    public class TestController : ControllerBase
    {
        [ExcludeFromCodeCoverage]
        internal TestController(IIdentityService identityService, ILogger log, ITelemetryClient telemetry, IConfiguration configuration)
            : base(identityService, log, telemetry, configuration)
        {
        }

        [HttpGet]
        [Route("api/test")]
        [ApiKey, Authorization("/test", "/generic")]
        [ResponseType(typeof(ResultModel<bool>))]
        public IHttpActionResult Get()
        {
            // Naming, logging and tracking follow the same order as the other controllers'
            // endpoints, ahead of the wrapped call.
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled("");
            TrackEvent();
            return ExecuteServiceCall(() =>
                                          {
                                              LogAPIPayload(true);
                                              return true;
                                          });
        }
    }
}
