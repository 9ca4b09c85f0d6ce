/*
 * Serves GET api/certification/timeentry. It logs the request, records a telemetry event, then
 * asks the certification service for the company's single certification record, maps it to a model
 * and returns it wrapped in a ResultModel through the base class. Validation messages raised by
 * the service reach the base class's error set through the handler hooked up in the constructor,
 * and they are folded into the same response.
 */
using NorveTor.WebApi.Attributes;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Core.Services;
using NorveTor.WebApi.Core.Validation;
using NorveTor.WebApi.Models;
using NorveTor.WebApi.Models.Mappers;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;

namespace NorveTor.WebApi.Controllers
{
    public class CertificationController : ControllerBase
    {
        private readonly ICertificationService _certificationService;

        /// <summary>
        /// Gets the Certification Model. Will likely be empty for most companies.
        /// </summary> 
        /// <response code="200">Returns the Certification Model with Option Flags</response>
        /// <returns></returns>
        [HttpGet]
        [Route("api/certification/timeentry")]
        [ResponseType(typeof(ResultModel<CertificationModel>))]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/certification", "/timeentry")]
        public Task<IHttpActionResult> GetAsync()
        {
            // Set the thread to relate to this class
            _log.SetThreadName($"WebAPI endpoint controller");

            LogAPICalled();
            TrackEvent();

            // The lambda runs inside ExecuteServiceCall, which reads the collected validation
            // errors only after the lambda finishes, so messages raised during GetSingularAsync
            // appear in this result.
            return ExecuteServiceCall(
                async () =>
                {
                    var item = await _certificationService.GetSingularAsync(CompanyName, AuthId, CorrelationId)
                        .ConfigureAwait(false);

                    // ToModel throws on null, so a missing record is passed through as a null
                    // Response instead.
                    var certification = item is null ? null : item.ToModel();
                    this.LogAPIPayload(certification);

                    return certification;
                });
        }

        [ExcludeFromCodeCoverage]
        internal CertificationController(ICertificationService certificationService,
                                    IIdentityService identityService,
                                    ILogger log,
                                    ITelemetryClient telemetry,
                                    IConfiguration configuration
            ) : base(identityService, log, telemetry, configuration)
        {
            _certificationService = certificationService ?? throw new ArgumentNullException(nameof(certificationService));
            _certificationService.ValidationEventHandler += new EventHandler<ValidationEventArgs>(ValidationEvent);
        }
    }
}
