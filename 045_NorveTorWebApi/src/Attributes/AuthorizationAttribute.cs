/*
 * Decides whether a Web API request may reach its action and, when it may not, builds the
 * Forbidden reply and logs it. IsAuthorized runs a fixed chain: server maintenance, the company's
 * database maintenance, a GUID CorrelationId header, then either an email lookup or a bearer-token
 * check chosen by the configured auth type. Each failing step records a feedback code and extra
 * text in thread-static fields, which HandleUnauthorizedRequest then turns into the response body
 * and log entry. Successful checks fill two shared static caches linking auth ids and emails.
 */
using System;
using System.Collections.Concurrent;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Web;
using System.Web.Http;
using System.Web.Http.Controllers;
using Sage.ExtensionMethods;
using NorveTor.SharedBetweenClientAndServer_v1;
using NorveTor.WebApi.Configuration;
using NorveTor.WebApi.Core.Exceptions;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Helpers;
using static NorveTor.WebApi.Helpers.UnityHelper;
using NorveTor.WebApi.Infrastructure.Repositories.SQL;
using NorveTor.WebApi.Infrastructure.Services;
using ZalriRix.SharedWithWebApi;

namespace NorveTor.WebApi.Attributes
{
    /// <summary>
    /// The Authorization Attribute is used to decorate Endpoint Controller Methods
    /// </summary>
    public class AuthorizationAttribute : AuthorizeAttribute
    {
        private string _entity;
        private string _role;
        private IIdentityService _identityService;

        #region DatabaseAdministrator Test Support
        /// <summary>
        /// Values match the Windows WTS_INFO_CLASS members for session user name and domain name,
        /// as passed to WTSQuerySessionInformation.
        /// </summary>
        private enum WtsInfoClass
        {
            WTSUserName = 5,
            WTSDomainName = 7
        }

        /// <summary>
        /// Native Remote Desktop Services calls used by GetUsername to find the Windows account of
        /// a session; every buffer they hand back must be released with WTSFreeMemory.
        /// </summary>
        [DllImport("Wtsapi32.dll")]
        private static extern bool WTSQuerySessionInformation(IntPtr hServer, int sessionId, WtsInfoClass wtsInfoClass, out IntPtr ppBuffer, out int pBytesReturned);

        [DllImport("Wtsapi32.dll")]
        private static extern void WTSFreeMemory(IntPtr pointer);
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthorizationAttribute"/> class.
        /// </summary>
        public AuthorizationAttribute(string entity, string role)
        {
            _entity = entity ?? throw new ArgumentNullException(nameof(entity));
            _role = role ?? throw new ArgumentNullException(nameof(role));


            // The identity service is built once per attribute instance and reused for every
            // request that instance authorizes.
            _identityService = new IdentityService(new IdentityRepository(new ApiConfiguration()));
        }

        /// <summary>
        /// Thread-static so concurrent requests sharing one attribute instance don't overwrite each
        /// other's results; IsAuthorized resets both at its start so a previous request on the same
        /// thread can't leak into a later rejection.
        /// </summary>
        [ThreadStatic]
        static private FeedbackCode feedback = FeedbackCode.Forbidden;
        [ThreadStatic]
        static private string additionalInformation = string.Empty;

        /// <summary>
        /// Process-wide caches shared by all instances and threads; each successful check
        /// overwrites its entries (last writer wins) and this class never removes any.
        /// </summary>
        public static readonly ConcurrentDictionary<string, string> HashedAuthIdToEmail = new ConcurrentDictionary<string, string>();
        public static readonly ConcurrentDictionary<string, string> EmailToHashedAuthId = new ConcurrentDictionary<string, string>();

        protected override void HandleUnauthorizedRequest(HttpActionContext actionContext)
        {
            // Relies on FeedbackCode converting implicitly to text; only this text goes back to
            // the client, while the server log also gets additionalInformation and request
            // details.
            string clientMessage = feedback;
            string serverMessage = string.Format("{0}{1}\r\n\r\n\u0020\u0020\u0020\u0020\u0020\u0020\u0020\u0020\u0020\u0020\u0020\u0020\u0020\u0020\u0020Host: “{2}”\r\n\u0020\u0020\u0020\u0020\u0020\u0020\u0020\u0020\u0020\u0020UserAgent: “{3}”\r\n\u0020\u0020\u0020\u0020\u0020\u0020\u0020\u0020\u0020\u0020\u0020Referrer: “{4}”\r\nRemote Host Address: “{5}”\r\n\u0020\u0020\u0020Remote Host Name: “{6}”\r\n\u0020\u0020\u0020\u0020Accept Language: “{7}”\r\n",
                                                 clientMessage,
                                                 additionalInformation,
                                                 actionContext.Request.Headers.Host,
                                                 actionContext.Request.Headers.UserAgent,
                                                 actionContext.Request.Headers.Referrer,
                                                 HttpContext.Current?.Request.UserHostAddress,
                                                 HttpContext.Current?.Request.UserHostName,
                                                 actionContext.Request.Headers.AcceptLanguage?.FirstOrDefault()?.Value);

            // Every rejection answers 403 with just the client message as body, whatever the
            // feedback code was.
            actionContext.Response = new HttpResponseMessage
            {
                StatusCode = HttpStatusCode.Forbidden,
                Content = new StringContent(clientMessage)
            };
            PreUnityLogger.SetThreadName("WebAPI endpoint controller");

            // A feedback number of 2011 is logged as an informational test success naming a
            // desktop user; every other rejection, including maintenance and bad headers, is
            // logged as a security violation.
            if (feedback.Number == 2011)
            {
                string user = "Unknown";
                try
                {
                    // Uses the Windows session of the first running process with this name; with
                    // no such process, or if the lookup throws, the user stays "Unknown" and the
                    // exception is only logged.
                    Process[] tmp = Process.GetProcessesByName("Sage.100.Contractor.DatabaseAdministration");
                    if(tmp != null && tmp.Length > 0)
                        user = GetUsername(tmp[0].SessionId);
                }
                catch (Exception ex)
                {
                    PreUnityLogger.Exception(ex);
                }

                PreUnityLogger.Information(() => "Database Administrator test API success.",
                                           () => $"{actionContext.Request.RequestUri.LocalPath}/{actionContext.Request.Method.Method.ToLowerInvariant()}",
                                           () => user);
            }
            else
                PreUnityLogger.SecurityViolation(() => serverMessage, 
                                                 () => string.Empty,
                                                 () => "Unknown");
        }

        /// <summary>
        /// Are the request's credentials valid?
        /// </summary>
        /// <param name="actionContext">The action context.</param>
        protected override bool IsAuthorized(HttpActionContext actionContext)
        {
            // Must run first, because the checks below only write feedback on failure and would
            // otherwise leave a previous request's values in place.
            ResetThreadStaticVariables();

            // Maintenance checks come before header validation, so during maintenance a request
            // with a bad CorrelationId still gets the maintenance feedback.
            if (IsServerInMaintenanceMode()) return false;
            if (IsDatabaseInMaintenanceMode(actionContext)) return false;
            if (!IsValidHeader(actionContext)) return false;

            var apiConfiguration = new ApiConfiguration();
            string authType = apiConfiguration.GetAuthType();

            // Any auth type other than exactly "Email" (case-sensitive), including an empty value,
            // takes the bearer-token path.
            return authType == "Email" ? CheckIsAuthorizedEmail(actionContext, _role) 
                                       : CheckIsAuthorized(actionContext, _role);
        }

        private void ResetThreadStaticVariables()
        {
            feedback = FeedbackCode.Forbidden;
            additionalInformation = string.Empty;
        }

        private bool IsServerInMaintenanceMode()
        {
            bool isInMaintenanceMode = ServerMaintenance.InMaintenanceMode(out string message);

            if (isInMaintenanceMode)
            {
                // Emptying every ADO.NET connection pool closes idle pooled connections instead of
                // keeping them for reuse during maintenance; this happens on each rejected
                // request.
                SqlConnection.ClearAllPools();
                feedback = FeedbackCode.MaintenanceInProgress[message];
            }

            return isInMaintenanceMode;
        }

        private bool IsDatabaseInMaintenanceMode(HttpActionContext actionContext)
        {
            string company = GetHeaderValue(actionContext, "CompanyName");
            bool isInMaintenanceMode = ServerMaintenance.InMaintenanceMode(company, out string message);

            if (isInMaintenanceMode)
            {
                SqlConnection.ClearAllPools();
                feedback = FeedbackCode.DatabaseMaintenanceInProgress[company, message];
            }

            return isInMaintenanceMode;
        }

        private bool IsValidHeader(HttpActionContext actionContext)
        {
            const string key = "CorrelationId";
            string value = GetHeaderValue(actionContext, key);

            // A missing, empty or malformed CorrelationId such as "abc" fails here; any
            // well-formed GUID passes.
            if (!Guid.TryParse(value, out Guid _))
            {
                feedback = FeedbackCode.InvalidGuid[key];
                return false;
            }

            return true;
        }

        private bool CheckIsAuthorizedEmail(HttpActionContext actionContext, string role)
        {
            // On this path the Authorization header value, after TrimStart with "Bearer ", is used
            // as the user's email for the lookups below.
            string email = GetHeaderValue(actionContext, "Authorization").TrimStart("Bearer ");
            string company = GetHeaderValue(actionContext, "CompanyName");

            try
            {
                // The service calls are asynchronous but IsAuthorized is synchronous, so each
                // result is obtained by blocking the current thread.
                bool companyExists = _identityService.CompanyExists(company).GetAwaiter().GetResult();

                if (!companyExists)
                {
                    // Feedback stays at the default Forbidden here; only the explanatory text
                    // changes.
                    additionalInformation = $". The company “{company}” does not exist or is the wrong version.";
                    return false;
                }

                string authId = _identityService.GetAuthIdFromEmailAsync(company, role, email).GetAwaiter().GetResult();

                if (string.IsNullOrEmpty(authId))
                {
                    additionalInformation = ". The header field “Authorization” needs to be an authorized user's email address.";
                    return false;
                }

                // Looking the email up again from the auth id makes the cached value the one the
                // service holds for that id rather than the raw header text.
                email = _identityService.GetEmailFromAuthIdAsync(company, role, authId).GetAwaiter().GetResult();

                if (string.IsNullOrEmpty(email))
                {
                    additionalInformation = ". The header field “Authorization” needs to be an authorized user's email address.";
                    return false;
                }

                HashedAuthIdToEmail[authId] = email;
                EmailToHashedAuthId[email] = authId;
            }
            catch (ExceptionBase ex)
            {
                feedback = FeedbackCode.ForbiddenDatabaseConnectionError;
                additionalInformation = $". {ex.Message}";
                return false;
            }

            return true;
        }

        private string GetHeaderValue(HttpActionContext actionContext, string key)
        {
            // Returns the first value of a header, or an empty string when the header is absent or
            // its first value is null, so callers never get null.
            return actionContext.Request.Headers.TryGetValues(key, out var values) ? values.FirstOrDefault() ?? string.Empty : string.Empty;
        }

        private bool CheckIsAuthorized(HttpActionContext actionContext, string role)
        {
            string bearerToken = GetHeaderValue(actionContext, "Authorization");
            bool isAuthenticated = base.IsAuthorized(actionContext);                                    // Confirm the above bearer token is valid for this request.

            if (!isAuthenticated)
            {
                feedback = FeedbackCode.ForbiddenMissingToken;
                additionalInformation = ". “Authorization” needs to be a Bearer token from https://identity-test.example/";

                // Both conditions are needed: the literal token "TestAPI" and a request URI whose
                // host equals this machine's name, compared case-insensitively.
                if (bearerToken == "TestAPI" && actionContext.Request.RequestUri.Host.Equals(System.Environment.MachineName, StringComparison.OrdinalIgnoreCase))
                {
                    feedback = FeedbackCode.ForbiddenTestAPI;                                      // For a WebApi self-test we'll return a different error code to avoid triggering a security violation later.
                    additionalInformation = ". TestAPI success.";
                }

                return false;
            }

            // An empty hashed id keeps the default Forbidden feedback and only adds explanatory
            // text.
            string hashedAuthId = BearerToken.GetHashedAuthId(bearerToken);
            if (string.IsNullOrEmpty(hashedAuthId))
            {
                additionalInformation = ". Bearer Token is invalid.";
                return false;
            }

            string email = "";
            string company = GetHeaderValue(actionContext, "CompanyName");

            try
            {
                bool companyExists = _identityService.CompanyExists(company).GetAwaiter().GetResult();
                if (!companyExists)
                {
                    feedback = FeedbackCode.ForbiddenDatabaseDoesNotExist;
                    additionalInformation = $". The company “{company}” does not exist or is the wrong version.";
                    return false;
                }

                // The lookup is scoped by company and role, so one token can pass for one role and
                // fail for another.
                email = _identityService.GetEmailFromAuthIdAsync(company, role, hashedAuthId).GetAwaiter().GetResult();
                if (string.IsNullOrEmpty(email))
                {
                    feedback = FeedbackCode.ForbiddenMissingUser;
                    // The constructor's role string picks the help text; any value other than the
                    // three listed throws InvalidOperationException, which the ExceptionBase
                    // handler below does not catch, so it escapes IsAuthorized.
                    switch (role)
                    {
                        case "/generic":
                            additionalInformation = @".

The user has not been defined in Sage 100 Contractor as an enabled Mobile user for this endpoint.
In Sage 100 Contractor, use “7-2-3 Mobile Users” to configure mobile users in the “7-2-2 User Name” field.";
                            break;
                        case "/timeentry":
                            additionalInformation = @".

The user has not been defined in Sage 100 Contractor as an enabled Mobile user for this endpoint.
In Sage 100 Contractor, use “7-2-3 Mobile Users” to configure mobile users in the “5-2-1 Employee” field.";
                            break;
                        case "/timereview":
                            additionalInformation = @".

The user has not been defined in Sage 100 Contractor as an enabled Mobile user for this endpoint.
In Sage 100 Contractor, use “7-2-3 Mobile Users” to configure mobile users in the “5-2-1 Employee” field.

Also, check the option labeled “Allow access to Time Review in mobile app”.";
                            break;
                        default:
                            throw new InvalidOperationException($"Argument “{nameof(role)}” needs to be “/generic”, “/timeentry”, or “/timereview”.");
                    }
                    return false;
                }
            }
            catch (ExceptionBase ex)
            {
                feedback = FeedbackCode.ForbiddenDatabaseConnectionError;
                additionalInformation = $". {ex.Message}";
                return false;
            }

            if (!string.IsNullOrEmpty(hashedAuthId))
            {
                HashedAuthIdToEmail[hashedAuthId] = email;
            }

            if (!string.IsNullOrEmpty(email))
            {
                EmailToHashedAuthId[email] = hashedAuthId;
            }

            // A successful check is recorded as a security audit entry with the email, hashed auth
            // id, company and the same request details used for rejections.
            PreUnityLogger.SetThreadName("WebAPI endpoint controller");
            PreUnityLogger.SecurityAudit(() => $@"User: “{email}” connected.

               Host: “{actionContext.Request.Headers.Host}”
          UserAgent: “{actionContext.Request.Headers.UserAgent}”
           Referrer: “{actionContext.Request.Headers.Referrer}”
Remote Host Address: “{HttpContext.Current.Request.UserHostAddress}”
   Remote Host Name: “{HttpContext.Current.Request.UserHostName}”
    Accept Language: “{actionContext.Request.Headers.AcceptLanguage?.FirstOrDefault()?.Value}”
             AuthId: “{hashedAuthId}”
       Company Name: “{company}”
",
                                         () => string.Empty,
                                         () => email);
            return true;
        }

        private static string GetUsername(int sessionId, bool prependDomain = true)
        {
            string username = "SYSTEM";

            // IntPtr.Zero is the Windows handle for the local server.
            if (WTSQuerySessionInformation(IntPtr.Zero, sessionId, WtsInfoClass.WTSUserName, out IntPtr buffer, out int bytesReturned) && bytesReturned > 1)
            {
                username = Marshal.PtrToStringAnsi(buffer);
                // The name is copied out before the native buffer is freed, since PtrToStringAnsi
                // reads that memory.
                WTSFreeMemory(buffer);

                if (prependDomain)
                {
                    // If the domain query fails, the bare user name is returned.
                    if (WTSQuerySessionInformation(IntPtr.Zero, sessionId, WtsInfoClass.WTSDomainName, out buffer, out bytesReturned) && bytesReturned > 1)
                    {
                        username = Marshal.PtrToStringAnsi(buffer) + "\\" + username;
                        WTSFreeMemory(buffer);
                    }
                }
            }
            return username;
        }
    }
}
