using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;

using NorveTor.WebApi.Attributes;
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Core.Validation;
using NorveTor.WebApi.Models;
using NorveTor.WebApi.Models.Mappers;

namespace NorveTor.WebApi.Controllers
{
    /// <summary>
    /// Controller for Legalese end point request to be consumed by mobile client.
    /// </summary>
    public class LegaleseController : ControllerBase
    {
        #region Fields
        /// <summary>
        /// Set once in the constructor and never null afterwards.
        /// </summary>
        private readonly ILegaleseService _legaleseService;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the Legalese controller
        /// </summary>
        /// <param name="LegaleseService">Legalese Service to get the legalese text</param>
        /// <param name="identityService">Instance of an identity service</param>
        /// <param name="log">Instance of a log</param>
        /// <param name="telemetry">Instance of a telemetry</param>
        /// <param name="configuration">Instance of a configuration</param>
        /// Constructor of the controller is internal so that it is accessible only for the module-constructor
        [ExcludeFromCodeCoverage]
        internal LegaleseController(ILegaleseService LegaleseService, IIdentityService identityService, ILogger log, ITelemetryClient telemetry, IConfiguration configuration)
          : base(identityService, log, telemetry, configuration)
        {
            // nameof reports the capitalised parameter name LegaleseService.
            _legaleseService = LegaleseService ?? throw new ArgumentNullException(nameof(LegaleseService));
            _legaleseService.ValidationEventHandler += ValidationEvent;
        }

        #endregion

        #region Methods

        /// <summary>
        /// End point for TimeEntry Legalese data
        /// </summary>
        /// <param name="lastAcceptanceDate">Date of last acceptance for fetching legalese</param>
        /// <returns>An action result containing a LegaleseModel</returns>
        [HttpGet]
        [Route("api/legalese/timeentry")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/legalese", "/timeentry")]
        [ResponseType(typeof(ResultModel<IEnumerable<LegaleseModel>>))]
        public Task<IHttpActionResult> GetTimeEntryAsync(DateTime lastAcceptanceDate)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();

            return ExecuteServiceCall(async () =>
            {
                // SpecifyKind relabels the value as UTC without shifting it, so a bound local
                // 10:00 is treated as 10:00 UTC. This keeps ToFileTimeUtc from applying a
                // time-zone conversion to a value the client already meant as UTC. It must run
                // before the conversion below.
                lastAcceptanceDate = DateTime.SpecifyKind(lastAcceptanceDate, DateTimeKind.Utc);
                // The service receives a file-time tick count, counted in 100 ns steps since 1601
                // UTC, not a DateTime. Dates before 1601 make ToFileTimeUtc throw inside the
                // service-call wrapper.
                var result = (await _legaleseService.GetOneTimeEntryAsync(CompanyName, AuthId, CorrelationId, lastAcceptanceDate.ToFileTimeUtc())
                                                    .ConfigureAwait(false)) is Legalese e
                                                    ? LegaleseMapper.ToModel(e)
                                                    : null;

                LogAPIPayload(result);
                return result;
            });
        }

        #endregion
    }
}
