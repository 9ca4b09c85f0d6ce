/*
 * Serves HTTP endpoints that read and change time cards in three groups (time entries, time off
 * and time review) by forwarding each request to one shared time card service. Every action runs
 * the same sequence: name the thread, log the call, record telemetry, then hand ExecuteServiceCall
 * a lambda that calls the service with CompanyName, AuthId and CorrelationId, maps the returned
 * domain TimeCard to a TimeCardModel, logs that payload and returns it. Write actions convert the
 * request body to a domain card with TimeCardMapper.FromModel before the call. Rejecting a review
 * also tries to email the submitter, and any failure there is logged without changing the
 * response.
 */
using System;
using System.Net;
using System.Web.Http;
using System.Web.Http.Description;
using System.Threading.Tasks;
using System.Collections.Generic;

using NorveTor.WebApi.Models;
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Models.Mappers;
using NorveTor.WebApi.Attributes;
using System.Linq;
using ZalriRix.SharedWithWebApi;
using NorveTor.WebApi.Core.Validation;
using Sage.Diagnostics;
using Log = Sage.Diagnostics.Log;
using ZalriRix.PathUtilities;
using Sage.ExtensionMethods;

namespace NorveTor.WebApi.Controllers
{
    /// <summary>
    /// CompanyName, AuthId, CorrelationId, the logging helpers, TrackEvent and ExecuteServiceCall
    /// all come from ControllerBase, and every action passes the first three to the service on each
    /// call.
    /// </summary>
    public class TimeCardController : ControllerBase
    {
        /// <summary>
        /// Set only in the constructor, which rejects null, and shared by all actions; the
        /// constructor also subscribes to its validation events.
        /// </summary>
        private readonly ITimeCardService _timeCardService;

        #region Time Entry

        /// <summary>
        /// With the defaults, skip 0 and take long.MaxValue reach the service after the ulong casts
        /// as 0 and 9223372036854775807, so the controller itself places no limit on page size.
        /// </summary>
        [HttpGet]
        [Route("api/timecard/timeentry")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/timecard", "/timeentry")]
        [ResponseType(typeof(ResultModel<IEnumerable<TimeCardModel>>))]
        public Task<IHttpActionResult> GetTimeEntryAsync(
            long    skip      = 0,
            long    take      = long.MaxValue,
            string  sortField = "Id",
            bool    ascending = true,
            DateTime? startDate = null,
            DateTime? endDate   = null)
        {
            // Every action begins with these three calls in this order, before ExecuteServiceCall
            // starts the service work.
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();
            // The type argument matches the ResultModel payload named in ResponseType, and
            // ExecuteServiceCall turns the lambda's value into the IHttpActionResult.
            return ExecuteServiceCall<IEnumerable<TimeCardModel>>(
                async () =>
                {
                    // If the service returns null, ?. keeps the result null instead of throwing.
                    // Otherwise Select is lazy, so each card is mapped only when the sequence is
                    // enumerated, for example by the payload log or by serialization.
                    var timeCards = (await _timeCardService
                        .GetManyTimeEntryAsync(CompanyName, AuthId, CorrelationId,
                                               (ulong)skip, (ulong)take,
                                               sortField, ascending, startDate, endDate).ConfigureAwait(false))
                        ?.Select(j => TimeCardMapper.ToModel(j));
                    // The payload is logged before it is returned, so the log shows the mapped
                    // models rather than the domain cards.
                    LogAPIPayload<TimeCardModel>(timeCards);
                    return timeCards;
                });
        }

        /// <summary>
        /// Fetches one time entry, with the {id} route segment bound straight to ulong and passed
        /// to the service unchanged.
        /// </summary>
        [HttpGet]
        [Route("api/timecard/timeentry/{id}")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/timecard", "/timeentry")]
        [ResponseType(typeof(ResultModel<TimeCardModel>))]
        public Task<IHttpActionResult> GetTimeEntryAsync(ulong id)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();
            return ExecuteServiceCall<TimeCardModel>(
                async () =>
                {
                    // A model is built only when the service returns a TimeCard; null or any other
                    // type gives a null model, which is still passed back as the result.
                    var timeCardModel = (await _timeCardService.GetOneTimeEntryAsync(CompanyName, AuthId, CorrelationId, id).ConfigureAwait(false))
                        is TimeCard timeCard
                            ? TimeCardMapper.ToModel(timeCard)
                            : null;
                    LogAPIPayload<TimeCardModel>(timeCardModel);
                    return timeCardModel;
                });
        }

        #endregion

        #region Time Off

        /// <summary>
        /// Same paging and date-range parameters as the time entry list, but the default sort field
        /// is Date instead of Id.
        /// </summary>
        [HttpGet]
        [Route("api/timecard/timeoff")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/timecard", "/timeoff")]
        [ResponseType(typeof(ResultModel<IEnumerable<TimeCardModel>>))]
        public Task<IHttpActionResult> GetTimeOffAsync(
            long    skip      = 0,
            long    take      = long.MaxValue,
            string  sortField = "Date",
            bool    ascending = true,
            DateTime? startDate = null,
            DateTime? endDate   = null)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();
            // The list is typed as IEnumerable<TimeCardModel>, matching the ResponseType declared
            // above.
            return ExecuteServiceCall<IEnumerable<TimeCardModel>>(
                async () =>
                {
                    // A null list from the service stays null; otherwise each card goes through
                    // the same TimeCardMapper.ToModel used for time entries.
                    var timeCards = (await _timeCardService
                        .GetManyTimeOffAsync(CompanyName, AuthId, CorrelationId,
                                             (ulong)skip, (ulong)take,
                                             sortField, ascending, startDate, endDate).ConfigureAwait(false))
                        ?.Select(j => TimeCardMapper.ToModel(j));
                    LogAPIPayload<TimeCardModel>(timeCards);
                    return timeCards;
                });
        }

        /// <summary>
        /// Fetches one time off card by id, guarded by the /timeoff authorization path rather than
        /// /timeentry.
        /// </summary>
        [HttpGet]
        [Route("api/timecard/timeoff/{id}")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/timecard", "/timeoff")]
        [ResponseType(typeof(ResultModel<TimeCardModel>))]
        public Task<IHttpActionResult> GetTimeOffAsync(ulong id)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();
            return ExecuteServiceCall<TimeCardModel>(
                async () =>
                {
                    // Only a TimeCard result is mapped; anything else leaves timeCardModel null.
                    var timeCardModel = (await _timeCardService.GetOneTimeOffAsync(CompanyName, AuthId, CorrelationId, id).ConfigureAwait(false))
                        is TimeCard timeCard
                            ? TimeCardMapper.ToModel(timeCard)
                            : null;
                    LogAPIPayload<TimeCardModel>(timeCardModel);
                    return timeCardModel;
                });
        }

        #endregion

        /// <summary>
        /// Creates a time entry. The attribute declares a single TimeCardModel response, which
        /// the lambda returns.
        /// </summary>
        [HttpPost]
        [Route("api/timecard/timeentry")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/timecard", "/timeentry")]
        [ResponseType(typeof(ResultModel<TimeCardModel>))]
        public Task<IHttpActionResult> Post([FromBody] TimeCardModel timeCard)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();
            return ExecuteServiceCall<TimeCardModel>(
                async () =>
                {
                    // The response is mapped from the card the service returned, not echoed from
                    // the request body, so any values the service fills in appear in the response.
                    var timeCardModel = (await _timeCardService.PostTimeEntryAsync(CompanyName, AuthId, CorrelationId, TimeCardMapper.FromModel(timeCard)).ConfigureAwait(false))
                        is TimeCard result
                            ? TimeCardMapper.ToModel(result)
                            : null;
                    LogAPIPayload<TimeCardModel>(timeCardModel);
                    return timeCardModel;
                });
        }

        /// <summary>
        /// Same route as Post, but selected by the PUT verb, and the service call is
        /// PutOneTimeEntryAsync.
        /// </summary>
        [HttpPut]
        [Route("api/timecard/timeentry")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/timecard", "/timeentry")]
        [ResponseType(typeof(ResultModel<TimeCardModel>))]
        public Task<IHttpActionResult> Put([FromBody] TimeCardModel timeCard)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();
            return ExecuteServiceCall<TimeCardModel>(
                async () =>
                {
                    // The body is converted with FromModel before the call, and only a TimeCard
                    // result is mapped back; otherwise the response model is null.
                    var timeCardModel = (await _timeCardService.PutOneTimeEntryAsync(CompanyName, AuthId, CorrelationId, TimeCardMapper.FromModel(timeCard)).ConfigureAwait(false))
                        is TimeCard result
                            ? TimeCardMapper.ToModel(result)
                            : null;
                    LogAPIPayload<TimeCardModel>(timeCardModel);
                    return timeCardModel;
                });
        }

        /// <summary>
        /// Returns the service's bool directly, with no mapping step, as ResultModel&lt;bool&gt;.
        /// </summary>
        [HttpDelete]
        [Route("api/timecard/timeentry/{id}")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/timecard", "/timeentry")]
        [ResponseType(typeof(ResultModel<bool>))]
        public Task<IHttpActionResult> DeleteAsync(ulong id)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();
            return ExecuteServiceCall<bool>(
                async () =>
                {
                    // The id is forwarded unchanged, and the returned flag is both logged and
                    // returned.
                    var deleted = await _timeCardService.DeleteOneTimeEntryAsync(CompanyName, AuthId, CorrelationId, id).ConfigureAwait(false);
                    LogAPIPayload<bool>(deleted);
                    return deleted;
                });
        }

        #region Time Review

        /// <summary>
        /// Single-card lookup for review, separated from the list overload below by the {id} route
        /// segment.
        /// </summary>
        [HttpGet]
        [Route("api/timecard/timereview/{id}")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/timecard", "/timereview")]
        [ResponseType(typeof(ResultModel<TimeCardModel>))]
        public Task<IHttpActionResult> GetTimeReviewAsync(ulong id)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();
            return ExecuteServiceCall<TimeCardModel>(
                async () =>
                {
                    // Only a TimeCard result is mapped; null or another type produces a null
                    // model.
                    var timeCardModel = (await _timeCardService.GetOneTimeReviewAsync(CompanyName, AuthId, CorrelationId, id).ConfigureAwait(false))
                        is TimeCard timeCard
                            ? TimeCardMapper.ToModel(timeCard)
                            : null;
                    LogAPIPayload<TimeCardModel>(timeCardModel);
                    return timeCardModel;
                });
        }

        /// <summary>
        /// Unlike the other list actions, this one also takes an optional id from the query string,
        /// which is forwarded as the last service argument. When it is omitted, null is passed.
        /// </summary>
        [HttpGet]
        [Route("api/timecard/timereview")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/timecard", "/timereview")]
        [ResponseType(typeof(ResultModel<IEnumerable<TimeCardModel>>))]
        public Task<IHttpActionResult> GetTimeReviewAsync(
            long    skip      = 0,
            long    take      = long.MaxValue,
            string  sortField = "Id",
            bool    ascending = true,
            DateTime? startDate = null,
            DateTime? endDate = null,
            long? id = default)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();
            return ExecuteServiceCall<IEnumerable<TimeCardModel>>(
                async () =>
                {
                    // skip and take go through the same ulong casts as the other list actions, and
                    // a null list from the service stays null.
                    var timeCards = (await _timeCardService
                        .GetManyTimeReviewAsync(CompanyName, AuthId, CorrelationId,
                                                (ulong)skip, (ulong)take,
                                                sortField, ascending, startDate, endDate, id).ConfigureAwait(false))
                        ?.Select(j => TimeCardMapper.ToModel(j));
                    LogAPIPayload<TimeCardModel>(timeCards);
                    return timeCards;
                });
        }

        /// <summary>
        /// Edits an entry under review. The declared response type is a single model, which is
        /// what is returned.
        /// </summary>
        [HttpPut]
        [Route("api/timecard/timereview")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/timecard", "/timereview")]
        [ResponseType(typeof(ResultModel<TimeCardModel>))]
        public Task<IHttpActionResult> PutReview([FromBody] TimeCardModel timeCard)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();
            return ExecuteServiceCall<TimeCardModel>(
                async () =>
                {
                    // The edited body goes through FromModel, and the service's returned card, not
                    // the input, is mapped for the response.
                    var timeCardModel = (await _timeCardService.PutOneTimeReviewAsync(CompanyName, AuthId, CorrelationId, TimeCardMapper.FromModel(timeCard)).ConfigureAwait(false))
                        is TimeCard result
                            ? TimeCardMapper.ToModel(result)
                            : null;
                    LogAPIPayload<TimeCardModel>(timeCardModel);
                    return timeCardModel;
                });
        }

        /// <summary>
        /// The id is bound as long here, while the other single-card actions bind ulong directly.
        /// </summary>
        [HttpPut]
        [Route("api/timecard/timereview/accept/{id}")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/timecard", "/timereview")]
        [ResponseType(typeof(ResultModel<TimeCardModel>))]
        public Task<IHttpActionResult> Accept(long id)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();
            return ExecuteServiceCall<TimeCardModel>(
                async () =>
                {
                    // The long id is cast to ulong for the service, so a route value of 42 reaches
                    // AcceptOneTimeReviewAsync as 42UL.
                    var timeCardModel = (await _timeCardService.AcceptOneTimeReviewAsync(CompanyName, AuthId, CorrelationId, (ulong)id).ConfigureAwait(false))
                        is TimeCard timeCard
                            ? TimeCardMapper.ToModel(timeCard)
                            : null;
                    LogAPIPayload<TimeCardModel>(timeCardModel);
                    return timeCardModel;
                });
        }

        /// <summary>
        /// rejectionNote is not part of the route template, so Web API binds this simple-type
        /// parameter from the query string.
        /// </summary>
        [HttpPut]
        [Route("api/timecard/timereview/reject/{id}")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/timecard", "/timereview")]
        [ResponseType(typeof(ResultModel<TimeCardModel>))]
        public Task<IHttpActionResult> Reject(long id, string rejectionNote)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();
            return ExecuteServiceCall<TimeCardModel>(
                async () =>
                {
                    // The note is passed to the service with the id, and only a returned TimeCard
                    // is mapped into the model used for the email and the response.
                    var timeCardModel = (await _timeCardService.RejectOneTimeReviewAsync(CompanyName, AuthId, CorrelationId, (ulong)id, rejectionNote).ConfigureAwait(false))
                        is TimeCard timeCard
                            ? TimeCardMapper.ToModel(timeCard)
                            : null;
                    LogAPIPayload<TimeCardModel>(timeCardModel);
                    // An email is attempted only when a card came back. The try/catch makes sure
                    // that a mail or settings-file failure is logged and the rejected card is
                    // still returned.
                    if (timeCardModel is TimeCardModel)
                    {
                        try
                        {
                            SendRejectionEmail(timeCardModel);
                        }
                        catch (Exception exception)
                        {
                            Log.Exception(exception);
                        }
                    }
                    return timeCardModel;
                });
        }

        /// <summary>
        /// Both addresses must pass validation, then the settings are read from a file, and the
        /// sender identity and API key must both be non-empty before an email is built. Build and
        /// send errors are caught inside. Exceptions from reading or writing the settings file
        /// propagate to the catch in Reject.
        /// </summary>
        private static void SendRejectionEmail(TimeCardModel timeCardModel)
        {
            Log.Diagnostic($"timeCardModel.ReviewedBy: " + timeCardModel.ReviewedBy);
            Log.Diagnostic($"timeCardModel.SubmittedBy: " + timeCardModel.SubmittedBy);
            // The reviewer becomes the sender and the submitter the recipient, so both addresses
            // must be valid before any file access happens.
            if (Twilio.Address.IsValidEmailAddress(timeCardModel.ReviewedBy) && Twilio.Address.IsValidEmailAddress(timeCardModel.SubmittedBy))
            {
                string  fileName = PathHelper.GetTwilioSettingsFile();
                Log.Diagnostic($"fileName: " + fileName);
                // A missing settings file is created from a default configuration, so the read
                // below always has a file to deserialize.
                if (!System.IO.File.Exists(fileName))
                {
                    System.IO.File.WriteAllText(fileName, Twilio.Configuration.Serialize(new Twilio.Configuration()));
                }
                // Settings are read from disk on every rejection, so changes to the file take
                // effect on the next call without a restart.
                Twilio.Configuration   configuration = Twilio.Configuration.Deserialize(System.IO.File.ReadAllText(fileName));
                Log.Diagnostic($"o.SenderIdentity: " + configuration.SenderIdentity);
                Log.Diagnostic($"o.ApiKey: " + configuration.ApiKey.Redacted(3, 4, '■'));
                // If either value is empty, the method logs at information level and returns
                // without sending.
                if (!string.IsNullOrEmpty(configuration.SenderIdentity) && !string.IsNullOrEmpty(configuration.ApiKey))
                {
                    try
                    {
                        Twilio.Email email = new Twilio.Email();
                        email.From      = new Twilio.Address() { Email = timeCardModel.ReviewedBy };
                        email.Tos.Add(      new Twilio.Address() { Email = timeCardModel.SubmittedBy });
                        // ToLongDateString formats with the current thread culture, so the date
                        // text in the subject and body follows the server's culture settings.
                        email.Subject   = $"Time you submitted to payroll for {timeCardModel.Date.ToLongDateString()} has been rejected";
                        // The body is built by appending HTML fragments in a fixed order.
                        // Free-text fields are HTML-encoded before insertion, while the date and
                        // hours are formatted values written directly.
                        email.HTMLBody  = $"Your time entry has been rejected for:<br />";
                        email.HTMLBody += $"<br />";
                        email.HTMLBody += $"&nbsp;&nbsp;&nbsp;&nbsp;<strong>Date:</strong>&nbsp;&nbsp;{timeCardModel.Date.ToLongDateString()}<br />";
                        email.HTMLBody += $"&nbsp;&nbsp;&nbsp;&nbsp;<strong>Hours:</strong>&nbsp;&nbsp;{timeCardModel.TotalHours}<br />";
                        email.HTMLBody += $"<br />";
                        // Each optional detail line is added only when its value is non-empty, so
                        // a card with no job name simply has no Job line.
                        if (!string.IsNullOrEmpty(timeCardModel.JobName))
                        {
                            email.HTMLBody += $"&nbsp;&nbsp;&nbsp;&nbsp;<strong>Job:</strong>&nbsp;&nbsp;{WebUtility.HtmlEncode(timeCardModel.JobName)}<br />";
                        }
                        if (!string.IsNullOrEmpty(timeCardModel.PhaseName))
                        {
                            email.HTMLBody += $"&nbsp;&nbsp;&nbsp;&nbsp;<strong>Phase:</strong>&nbsp;&nbsp;{WebUtility.HtmlEncode(timeCardModel.PhaseName)}<br />";
                        }
                        if (!string.IsNullOrEmpty(timeCardModel.CostCodeName))
                        {
                            email.HTMLBody += $"&nbsp;&nbsp;&nbsp;&nbsp;<strong>Cost Code:</strong>&nbsp;&nbsp;{WebUtility.HtmlEncode(timeCardModel.CostCodeName)}<br />";
                        }
                        if (!string.IsNullOrEmpty(timeCardModel.EquipmentName))
                        {
                            email.HTMLBody += $"&nbsp;&nbsp;&nbsp;&nbsp;<strong>Operated Equipment:</strong>&nbsp;&nbsp;{WebUtility.HtmlEncode(timeCardModel.EquipmentName)}<br />";
                        }
                        email.HTMLBody += $"<br />";
                        email.HTMLBody += $"&nbsp;&nbsp;&nbsp;&nbsp;<strong>Reason for being rejected:</strong><br />";
                        // The reason heading is always written, but the text under it appears only
                        // when the returned card's RejectedReason is non-empty.
                        if (!string.IsNullOrEmpty(timeCardModel.RejectedReason))
                        {
                            email.HTMLBody += $"&nbsp;&nbsp;&nbsp;&nbsp;{WebUtility.HtmlEncode(timeCardModel.RejectedReason)}<br />";
                        }
                        email.HTMLBody += $"<br />";
                        email.HTMLBody += $"<strong>Resolution:</strong><br />";
                        email.HTMLBody += $"Review the entry in the <strong>Sage 100 Contractor Time</strong> mobile app and then submit a corrected entry, if necessary.<br />";
                        // Sends with the configured sender identity and key; From is still the
                        // reviewer's address set above.
                        Twilio.Send(configuration.SenderIdentity, configuration.ApiKey, email);
                        // Logged only after Send returns, so this line appears only for emails
                        // that were handed off without an exception.
                        Log.Diagnostic($"Successfully sent rejection email to “{timeCardModel.SubmittedBy}” from “{timeCardModel.ReviewedBy}”.");
                    }
                    catch (Exception ex)
                    {
                        // Failures while building or sending are logged here and do not reach
                        // Reject.
                        Log.Exception(ex);
                    }
                }
                else
                {
                    Log.Information($"Can't send rejection email because there's no global Twilio configuration.");
                    return;
                }
            }
            else
            {
                // Reached when either address fails validation, and both values are written so it
                // is clear which one was rejected.
                Log.Error($"Can't send rejection email because “{timeCardModel.SubmittedBy}” and/or “{timeCardModel.ReviewedBy}” aren't valid email addresses.");
            }
        }

        #endregion

        #region Special constructor

        /// <summary>Simple constructor (no services injected). Primarily to support unit testing.</summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TimeCardController(ITimeCardService timeCardService, IIdentityService identityService, ILogger log, ITelemetryClient telemetry, IConfiguration configuration) : base(identityService, log, telemetry, configuration)
        {
            // A null service throws immediately, so every action can use _timeCardService without
            // its own null check.
            _timeCardService = timeCardService ?? throw new ArgumentNullException(nameof(timeCardService));
            // Subscribing here routes validation events that the service raises during any action
            // on this instance to the controller's ValidationEvent handler.
            _timeCardService.ValidationEventHandler += ValidationEvent;
        }

        #endregion
    }
}
