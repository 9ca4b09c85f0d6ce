/*
 * Accepts a client-submitted log entry over POST and writes it to the server log along with the
 * caller's email, the route and the HTTP verb. The body is mapped to a log entry, and its type and
 * data are cut to fixed maximum lengths before `_log.ClientLog` is called. The response is always
 * an empty `LogModel`, whether or not anything was logged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;
using NorveTor.WebApi.Attributes;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Models;
using NorveTor.WebApi.Models.Mappers;

namespace NorveTor.WebApi.Controllers
{
    public class LogController : ControllerBase
    {
        [ExcludeFromCodeCoverage]
        internal LogController(IIdentityService identityService, ILogger log, ITelemetryClient telemetry, IConfiguration configuration)
            : base(identityService, log, telemetry, configuration)
        {
        }

        [HttpPost]
        [Route("api/log/timeentry")]
        [ApiKey, ProtocolVersion, Authorization("/log", "/timeentry")]
        [ResponseType(typeof(ResultModel<LogModel>))]
        public Task<IHttpActionResult> Post([FromBody] LogModel item)
        {
            // The thread is named and the call is logged and tracked before the service call runs,
            // so this happens even when the body is missing.
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled("");
            TrackEvent();

            return ExecuteServiceCall(async () =>
                                          {
                                              // A null body, or a mapper result of null, skips
                                              // logging entirely but still returns an empty model.
                                              var logEntry = item == null ? null : LogMapper.FromModel(item);
                                              if (logEntry != null)
                                              {
                                                  // Each field keeps at most its first N characters: a
                                                  // 200-character type becomes 128 characters, while a
                                                  // 50-character type stays whole. A null value stays
                                                  // null because of `?.`.
                                                  var type = logEntry.Type?.Substring(0, Math.Min(128, logEntry.Type.Length));
                                                  var data = logEntry.Data?.Substring(0, Math.Min(8192, logEntry.Data.Length));
                                                  _log.ClientLog(type,
                                                      data,
                                                      $"{LogRoute}/{Verb.ToLowerInvariant()}",
                                                      Email,
                                                      logEntry.When);
                                              }
                                              return new LogModel();
                                          });
        }
    }
}
