using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;
using NorveTor.WebApi.Attributes;
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Core.Validation;
using NorveTor.WebApi.Models;

namespace NorveTor.WebApi.Controllers
{
    /// <summary>
    /// Controller for RSVP end points to be consumed by mobile client.
    /// </summary>
    public class RSVPController : ControllerBase
    {
        #region Fields
        /// <summary>
        /// Set once in the constructor and never null afterwards.
        /// </summary>
        private readonly IRSVPService _rsvpService;
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor of the controller is internal so that it is accessible only for the module-constructor
        /// </summary>
        /// <param name="inviteService">Instance of an invite service</param>
        /// <param name="identityService">Instance of an identity service</param>
        /// <param name="log">Instance of a log</param>
        /// <param name="telemetry">Instance of a telemetry</param>
        /// <param name="configuration">Instance of a configuration</param>
        [ExcludeFromCodeCoverage]
        internal RSVPController(IRSVPService inviteService, IIdentityService identityService, ILogger log, ITelemetryClient telemetry, IConfiguration configuration)
        : base(identityService, log, telemetry, configuration)
        {
            // The constructor parameter is named inviteService, so the ArgumentNullException
            // reports that name, not rsvpService.
            _rsvpService = inviteService ?? throw new ArgumentNullException(nameof(inviteService));
            _rsvpService.ValidationEventHandler += ValidationEvent;
        }
        #endregion

        #region Methods
        /// <summary>
        /// API End point 
        /// </summary>
        /// <param name="invite">RSVP containing the RSVPID and UserID to be used</param>
        /// <returns>An action result containing a boolean</returns>
        [HttpPut]
        [Route("api/rsvp")]
        [ApiKey]
        [ProtocolVersion]
        [ResponseType(typeof(ResultModel<bool>))]
        public Task<IHttpActionResult> Accept([FromBody] RSVP invite)
        {
            // Carries no Authorization attribute, so only the ApiKey and ProtocolVersion filters
            // guard this PUT.
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();

            return ExecuteServiceCall(async () =>
                {
                    // The bound invite is handed over as-is, so a missing or malformed body
                    // reaches the service unchecked here. The order of arguments differs from the
                    // other services: the invite comes first.
                    var result = await _rsvpService.AcceptOneAsync(invite, CompanyName, AuthId, CorrelationId)
                                               .ConfigureAwait(false);

                    LogAPIPayload(result);
                    return result;
                }
                );
        }
        #endregion
    }
}
