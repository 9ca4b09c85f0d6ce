/*
 * Rejects any request with 403 and a no-licence feedback message when the licensing service
 * reports the server is unlicensed; otherwise it leaves the request untouched.
 */
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using NorveTor.SharedBetweenClientAndServer_v1;
using NorveTor.WebApi.Configuration;
using NorveTor.WebApi.Infrastructure.Services;
using NorveTor.WebApi.Properties;

namespace NorveTor.WebApi.Attributes
{
    /// <summary>
    /// The License Attribute is used to decorate Endpoint Controller Methods
    /// </summary>
    public sealed class LicenseAttribute : AuthorizationFilterAttribute
    {
        /// <summary>
        /// Verify the client is authorized to use this server
        /// </summary>
        /// <param name="actionContext">The action context.</param>
        public override void OnAuthorization(HttpActionContext actionContext)
        {
            var apiConfiguration = new ApiConfiguration();

            // The licensing service is disposed after each check, so every request opens a new
            // one.
            using (var licenseService = new LicensingService(apiConfiguration))
            {
                bool licensed = licenseService.IsLicensed();

                if (!licensed)
                {
                    // Setting Response in an authorization filter short-circuits the request, so
                    // the action never runs.
                    actionContext.Response = actionContext.Request.CreateResponse(HttpStatusCode.Forbidden, FeedbackCode.NoApiLicense[Strings.ApiTitle].ToString());
                }
            }
        }
    }
}
