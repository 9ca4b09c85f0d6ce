/*
 * Shared base for the API controllers. It reads the per-request headers (CompanyName,
 * Authorization, CorrelationId), derives the caller's auth id and email from them, and writes logs
 * and telemetry tagged with route, verb and correlation id. Derived controllers subscribe
 * ValidationEvent to their service, so validation messages collect in _errors. ExecuteServiceCall
 * then runs the service work and wraps its result in a ResultModel with those messages and their
 * feedback codes. OAuthServiceCall checks the same errors but returns the bare item or a
 * BadRequest, and the header-derived properties are recomputed on every read.
 */
using NorveTor.SharedBetweenClientAndServer_v1;
using NorveTor.WebApi.Configuration;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Core.Validation;
using NorveTor.WebApi.Models;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web.Http;
using NorveTor.WebApi.Attributes;
using NorveTor.WebApi.Core.Services;
using NorveTor.WebApi.Helpers;
using Sage.ExtensionMethods;


namespace NorveTor.WebApi.Controllers
{
    public abstract class ControllerBase : ApiController
    {
        protected readonly ILogger _log;
        protected readonly ITelemetryClient _telemetry;
        protected readonly IIdentityService _identityService;
        protected readonly IConfiguration _configuration;

        protected string Route =>
            Url?.Request?.RequestUri?.AbsolutePath;

        /// <summary>
        /// Keeps the first three slash-separated segments: "/api/certification/timeentry" splits
        /// into "", "api", "certification", "timeentry" and becomes "/api/certification".
        /// </summary>
        protected string LogRoute =>
            string.Join("/", Route?.Split('/')?.Take(3)) ?? "";

        protected string Verb =>
            RequestContext?.Url?.Request?.Method?.ToString();

        /// <summary>
        /// Keys are the distinct validation messages and only the keys are ever read, so a message
        /// raised twice is stored once.
        /// </summary>
        protected readonly IDictionary<string, byte> _errors = new ConcurrentDictionary<string, byte> { };

        /// <summary>
        /// For controllers that need no identity service; _identityService is left null.
        /// </summary>
        protected ControllerBase(ILogger log, ITelemetryClient telemetry, IConfiguration configuration)
        {
            _identityService = null;
            _log = log ?? throw new ArgumentNullException(nameof(log));
            _telemetry = telemetry ?? throw new ArgumentNullException(nameof(telemetry));
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        }

        protected ControllerBase(IIdentityService identityService, ILogger log, ITelemetryClient telemetry, IConfiguration configuration)
        {
            _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
            _log = log ?? throw new ArgumentNullException(nameof(log));
            _telemetry = telemetry ?? throw new ArgumentNullException(nameof(telemetry));
            _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
        }

        #region Logging

        protected void LogAPICalled(string data = "")
        {
            // Message, route and email are handed over as delegates rather than built strings,
            // leaving it to the logger when to evaluate them.
            _log.WebAPIRequest(
                () => LogMessage(Verb, GetQueryKeyValuePairsString(this.Request), "", data),
                () => $"{LogRoute}/{Verb.ToLowerInvariant()}",
                () => Email);
        }

        protected void LogAPIError(string msg, string data = "")
        {
            _log.WebAPIError(
                () => LogMessage(Verb, GetQueryKeyValuePairsString(this.Request), msg, data),
                () => $"{LogRoute}/{Verb.ToLowerInvariant()}",
                () => Email);
        }

        protected void LogAPIValidationFailure(string msg, string data = "")
        {
            _log.WebAPIValidationFailure(
                () => LogMessage(Verb, GetQueryKeyValuePairsString(this.Request), msg, data),
                () => $"{LogRoute}/{Verb.ToLowerInvariant()}",
                () => Email);
        }

        /// <summary>
        /// A null item logs nothing; otherwise its ToString text becomes the message, with an empty
        /// payload.
        /// </summary>
        protected void LogAPIPayload<T>(T item)
        {
            if (item is null)
            {
                return;
            }

            LogAPIPayload(item.ToString(), "");
        }

        protected void LogAPIPayload<T>(IEnumerable<T> items)
        {
            if (items is null)
            {
                return;
            }

            // The joined string binds to the single-item overload with T as string, so the items
            // are logged one per line, each through its ToString.
            this.LogAPIPayload(string.Join("\n", items));
        }

        protected void LogAPIPayload(string msg, string data)
        {
            _log.SetThreadName($"WebAPI endpoint controller");

            _log.WebAPIResponsePayload(
                () => LogMessage(Verb, GetQueryKeyValuePairsString(this.Request), msg, data),
                () => $"{LogRoute}/{RequestContext.Url.Request.Method.ToString().ToLowerInvariant()}",
                () => Email);
        }

        protected void TrackEvent()
        {
            _telemetry.TrackEvent(
                Route ?? "",
                CorrelationId.ToString(),
                () => $"User:{Email}\nRoute:{Route}\nVerb:{Verb}\nQueryParams:[{GetQueryKeyValuePairsString(Request)}]");
        }

        #endregion Logging

        protected void ValidationEvent(object sender, ValidationEventArgs e)
        {
            // Setting by key overwrites rather than adds, which is what removes repeated messages.
            _errors[e.Message] = 0;
        }

        #region Service Calls

        protected async Task<IHttpActionResult> ExecuteServiceCall<T>(Func<Task<T>> func)
        {
            // The call is awaited before _errors is read, because the service raises its
            // validation events while it runs.
            T item = await func.Invoke().ConfigureAwait(false);
            var result = new ResultModel<T>();

            var errors = _errors.Keys;
            // When there are errors, Errors lists them, FeedbackCodes are parsed from the
            // newline-joined text and Success is false; Response is still set to whatever the call
            // returned.
            if (errors.Any())
            {
                var msgs = string.Join("\n", errors);
                result.Errors = _errors.Keys.ToList();
                result.FeedbackCodes = FeedbackCode.GetCodesFromString(msgs).ToList();
                result.Success = false;
                this.LogAPIValidationFailure(msgs);
            }

            result.Response = item;

            return Ok(result);
        }

        /// <summary>
        /// Synchronous twin of the method above, with the same error handling.
        /// </summary>
        protected IHttpActionResult ExecuteServiceCall<T>(Func<T> func)
        {
            T item = func.Invoke();

            var result = new ResultModel<T>();

            var errors = _errors.Keys;
            if (errors.Any())
            {
                var msgs = string.Join("\n", errors);
                result.Errors = _errors.Keys.ToList();
                result.FeedbackCodes = FeedbackCode.GetCodesFromString(msgs).ToList();
                result.Success = false;
                this.LogAPIValidationFailure(msgs);
            }

            result.Response = item;

            return Ok(result);
        }

        /// <summary>
        /// Executes the OAuth call and returns a bad request carrying the
        /// validation message(s) if any were raised.
        /// </summary>
        /// <typeparam name="T">The type of the payload</typeparam>
        /// <param name="func">The Func</param>
        /// <returns>The payload itself, or a bad request with the messages</returns>
        protected IHttpActionResult OAuthServiceCall<T>(Func<T> func)
        {
            T item = func.Invoke();

            // We don't do the customized payload here...only checking for errors 
            // that could have gone generated by the OAuth token endpoint code.
            var errors = _errors.Keys;
            if (errors.Any())
            {
                var msgs = string.Join("\n", errors);
                this.LogAPIValidationFailure(msgs);

                // We don't follow the same pattern as other endpoints because
                // the mobile app expects a specific format for the error package.
                return BadRequest(msgs);
            }

            // Without errors the item is returned bare, not wrapped in a ResultModel.
            return Ok(item);
        }

        #endregion Service Calls

        #region Helpers

        /// <summary>
        /// With auth type "Email" the Authorization value itself is the id; otherwise BearerToken
        /// extracts the token's sub claim and hashes it.
        /// </summary>
        protected string AuthId =>
            _configuration.GetAuthType() == "Email" ? Authorization : BearerToken.GetHashedAuthId(Authorization);

        protected string CompanyName =>
            GetRequiredHeaderValue("CompanyName");

        protected string ApiKey =>
            GetRequiredHeaderValue("ApiKey");

        /// <summary>
        /// Only the "Email" auth type passes the header through TrimStart("Bearer ") here; for
        /// other types BearerToken.GetHashedAuthId does its own trimming.
        /// </summary>
        protected string Authorization =>
            _configuration.GetAuthType() == "Email" ? GetRequiredHeaderValue("Authorization").TrimStart("Bearer ") : GetRequiredHeaderValue("Authorization");

        protected Guid CorrelationId
        {
            get
            {
                // The header is parsed on each read. An unparsable value or Guid.Empty raises
                // ArgumentException, so every log message and telemetry event built from it needs
                // a valid header.
                var isValidCorrelationId = Guid.TryParse(GetRequiredHeaderValue("CorrelationId"), out Guid bearerToken);

                if (!isValidCorrelationId || bearerToken == Guid.Empty)
                {
                    throw new ArgumentException($"The {nameof(HttpRequestMessage)} does not contain a valid CorrelationId. The {nameof(CorrelationId)} needs to be a GUID (ideally, a COMB GUID).", $"{nameof(CorrelationId)}");
                }

                return bearerToken;
            }
        }

        /// <summary>
        /// Looks the auth id up in the map kept by AuthorizationAttribute; an id not found there
        /// yields an empty string.
        /// </summary>
        protected string Email =>
            AuthorizationAttribute.HashedAuthIdToEmail.TryGetValue(AuthId, out var email) ? email : "";

        private string LogMessage(string verb, string queryParams) =>
            $"Correlation Id: {CorrelationId.ToString().ToUpperInvariant()}\r\n" +
            $"     HTTP Verb: {verb}\r\n" +
            $"  Query Params: [{queryParams}]";

        private string LogMessage(string verb, string queryParams, string msg, string json) =>
            $"Correlation Id: {CorrelationId.ToString().ToUpperInvariant()}\r\n" +
            $"     HTTP Verb: {verb}\r\n" +
            $"  Query Params: [{queryParams}]\r\n\r\n" +
            $"Message(s):\r\n{msg}\r\n\r\n" +
            $"Payload:\r\n{json}";

        /// <summary>
        /// Returns the first value of the header; HttpHeaders.GetValues throws when the header is
        /// absent.
        /// </summary>
        private string GetRequiredHeaderValue(string key) =>
            Request.Headers.GetValues(key).FirstOrDefault() ?? string.Empty;

        private static string GetQueryKeyValuePairsString(HttpRequestMessage request)
        {
            // Formats each query pair as key:value and joins them with commas, so ?a=1&b=2 gives
            // "a:1,b:2".
            var keyValuePairs = request.GetQueryNameValuePairs()?.Select(x => $"{x.Key}:{ x.Value}");

            return string.Join(",", keyValuePairs);
        }

        #endregion Helpers
    }
}
