using System;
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
    /// Controller for TimeOffSettings end point request to be consumed by mobile client.
    /// </summary>
    public class TimeOffSettingsController : ControllerBase
    {
        #region Fields
        /// <summary>
        /// Set once in the constructor and never null afterwards.
        /// </summary>
        private readonly ITimeOffSettingsService _timeoffSettingsService;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the TimeOffSettings controller
        /// </summary>
        /// <param name="timeoffSettingsService">TimeOffSettings Service to get the time off thresholds</param>
        /// <param name="identityService">Instance of an identity service</param>
        /// <param name="log">Instance of a log</param>
        /// <param name="telemetry">Instance of a telemetry</param>
        /// <param name="configuration">Instance of a configuration</param>
        /// Constructor of the controller is internal so that it is accessible only for the module-constructor
        internal TimeOffSettingsController(ITimeOffSettingsService timeoffSettingsService, IIdentityService identityService, ILogger log, ITelemetryClient telemetry, IConfiguration configuration)
          : base(identityService, log, telemetry, configuration)
        {
            _timeoffSettingsService = timeoffSettingsService ?? throw new ArgumentNullException(nameof(timeoffSettingsService));
            // Routes the service's validation events to the base controller's handler.
            _timeoffSettingsService.ValidationEventHandler += ValidationEvent;
        }

        #endregion
        #region Methods

        /// <summary>
        /// End point for TimeEntry TimeOffSettings data
        /// </summary>
        /// <param name="clientDate">Client Date for fetching offset</param>
        /// <returns>An action result containing an TimeOffSettingsModel</returns>
        [HttpGet]
        [Route("api/timeoffsettings/timeentry")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/timeoffsettings", "/timeentry")]
        [ResponseType(typeof(ResultModel<TimeOffSettingsModel>))]
        public Task<IHttpActionResult> GetTimeEntryAsync(DateTime clientDate)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();

            return ExecuteServiceCall(async () =>
            {
                // clientDate is passed exactly as bound, with its DateTimeKind unchanged, unlike
                // the legalese endpoint. Any result that is not a TimeOffSettings, including null,
                // becomes a null model.
                var result = (await _timeoffSettingsService.GetOneTimeEntryAsync(CompanyName, AuthId, CorrelationId, clientDate)
                                                    .ConfigureAwait(false)) is TimeOffSettings e
                                                    ? TimeOffSettingsMapper.ToModel(e)
                                                    : null;


                // Logged after mapping, so a missing setting is logged as null.
                LogAPIPayload(result);
                return result;
            });
        }

        #endregion
    }
}
