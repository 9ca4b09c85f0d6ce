using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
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
    /// Controller for EULA end point request to be consumed by mobile client.
    /// </summary>
    public class EULAController : ControllerBase
    {
        #region Fields
        /// <summary>
        /// Set once in the constructor and never null afterwards.
        /// </summary>
        private readonly IEULAService _eulaService;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for the EULA controller
        /// </summary>
        /// <param name="eulaService">EULA Service to get EULA terms for all languages</param>
        /// <param name="identityService">Instance of an identity service</param>
        /// <param name="log">Instance of a log</param>
        /// <param name="telemetry">Instance of a telemetry</param>
        /// <param name="configuration">Instance of a configuration</param>
        /// Constructor of the controller is internal so that it is accessible only for the module-constructor
        [ExcludeFromCodeCoverage]
        internal EULAController(IEULAService eulaService, IIdentityService identityService, ILogger log, ITelemetryClient telemetry, IConfiguration configuration)
          : base(identityService, log, telemetry, configuration)
        {
            _eulaService = eulaService ?? throw new ArgumentNullException(nameof(eulaService));
            _eulaService.ValidationEventHandler += ValidationEvent;
        }

        #endregion

        #region Methods

        /// <summary>
        /// End point for TimeEntry EULA data
        /// </summary>
        /// <param name="checksum">Checksum of the EULA held by the client</param>
        /// <returns>An action result containing an EULAModel</returns>
        [HttpGet]
        [Route("api/eula/timeentry")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/eula", "/timeentry")]
        [ResponseType(typeof(ResultModel<IEnumerable<EULAModel>>))]
        public Task<IHttpActionResult> GetTimeEntryAsync(string checksum)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();

            //Logic to fetch current locale and send back correct EULA as locale will be the same
            var language = "en";

            // Request can be null, for example when the controller is built outside a live
            // request, so every step is null-conditional and falls back to "en".
            var acceptLanguageHeaders = Request?.Headers?.AcceptLanguage;
            // Only the first header entry is used, in header order, and its quality value is
            // ignored. For example, "fr;q=0.5, de" yields "fr".
            if (acceptLanguageHeaders?.Count > 0)
                language = acceptLanguageHeaders?.First()?.Value ?? "en";

            // Covers a first entry whose value is empty. This check must stay after the header
            // lookup.
            if (string.IsNullOrEmpty(language))
                language = "en";


            // The language is resolved outside the delegate, so the request headers are read
            // before the service call runs.
            return ExecuteServiceCall(async () =>
            {
                // Unlike the other endpoints, no company, AuthId or CorrelationId is passed, only
                // the language and the client's checksum. A non-EULA result becomes a null model.
                var result = (await _eulaService.GetOneTimeEntryAsync(language, checksum)
                                                    .ConfigureAwait(false)) is EULA c
                                                    ? EULAMapper.ToModel(c)
                                                    : null;

                LogAPIPayload(result);
                return result;
            });
        }

        #endregion
    }
}
