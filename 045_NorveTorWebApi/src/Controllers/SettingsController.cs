/*
 * Exposes one read-only endpoint that fetches the time-entry settings for the caller's company and
 * identity. It forwards the client's date to ISettingsService, then maps the result with ToModel,
 * logs it and returns it through ExecuteServiceCall.
 */
namespace NorveTor.WebApi.Controllers
{
    using NorveTor.WebApi.Attributes;
    using NorveTor.WebApi.BusinessLogic.Exceptions;
    using NorveTor.WebApi.Core.Domain;
    using NorveTor.WebApi.Core.Interfaces;
    using NorveTor.WebApi.Core.Services;
    using NorveTor.WebApi.Data;
    using NorveTor.WebApi.Models;
    using NorveTor.WebApi.Models.Attributes;
    using NorveTor.WebApi.Models.Mappers;
    using System;
    using System.Dynamic;
    using System.Net;
    using System.Threading.Tasks;
    using System.Web.Http;
    using System.Web.Http.Description;

    /// <summary>
    /// Handles the feching of <see cref="Settings"/>.
    /// NOTE: There should be NO business logic in this class.
    /// </summary>
    public class SettingsController : ControllerBase
    {
        private readonly ISettingsService _settingsService;

        /// <summary>
        /// clientDate is bound from the request and forwarded unchanged; no sort or paging applies
        /// because a single settings object is returned.
        /// </summary>
        [HttpGet]
        [Route("api/settings/timeentry")]
        [ApiKey]
        [ProtocolVersion]
        [NorveTor.WebApi.Attributes.Authorization("/settings", "/timeentry")]
        [ResponseType(typeof(ResultModel<SettingsModel>))]
        public Task<IHttpActionResult> GetTimeEntryAsync(DateTime clientDate)
        {
            _log.SetThreadName("WebAPI endpoint controller");

            LogAPICalled("");

            TrackEvent();

            return ExecuteServiceCall(async () =>
            {
                // A null service result skips ToModel through ?., and null is logged and returned.
                // ToModel is called immediately here, unlike the lazy Select mapping in the list
                // endpoints.
                var settings = (await _settingsService.GetOneTimeEntryAsync(CompanyName, AuthId, CorrelationId, clientDate).ConfigureAwait(false))?.ToModel();
                LogAPIPayload(settings);
                return settings;
            });
        }

        internal SettingsController(ISettingsService settingsService, IIdentityService identityService, ILogger log, ITelemetryClient telemetry, IConfiguration configuration) : base(identityService, log, telemetry, configuration)
        {
            // Throws ArgumentNullException on null before subscribing the base ValidationEvent
            // handler to the service's validation events.
            _settingsService = settingsService ?? throw new ArgumentNullException(nameof(settingsService));
            _settingsService.ValidationEventHandler += ValidationEvent;
        }
    }
}
