/*
 * Returns the server's current protocol version as a plain integer to any caller that passes the
 * API key check. In DEBUG builds, two application settings can raise or lower the returned value
 * by one, letting a client be tested against a version mismatch.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Description;
using NorveTor.WebApi.Attributes;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Models;
using NorveTor.WebApi.Models.Mappers;

namespace NorveTor.WebApi.Controllers
{
    public class ProtocolVersionController : ControllerBase
    {
        [ExcludeFromCodeCoverage]
        internal ProtocolVersionController(ILogger log, ITelemetryClient telemetry, IConfiguration configuration)
            : base(log, telemetry, configuration)
        {
        }

        [HttpGet]
        [Route("api/protocolversion")]
        [ApiKey]
        [ResponseType(typeof(int))]
        public IHttpActionResult GetAsync()
        {
            var version = ProtocolVersion.CurrentServerVersion;
            // `[Conditional("DEBUG")]` removes both calls from non-DEBUG builds, so there the
            // value is returned unchanged. If both settings are set, 5 becomes 6 and then 5 again.
            IncrementProtocolVersion(ref version);
            DecrementProtocolVersion(ref version);

            return Ok(version);
        }

        // Debugging aids to simulate client/server version mismatch
        [Conditional("DEBUG")]
        private static void IncrementProtocolVersion(ref int version)
        {
            // The version is changed only through the `ref` parameter, so `CurrentServerVersion`
            // itself is never modified.
            if (Sage.Settings.Application.IsSet("Increment Server Protocol Version"))
                ++version;
        }

        [Conditional("DEBUG")]
        private static void DecrementProtocolVersion(ref int version)
        {
            if (Sage.Settings.Application.IsSet("Decrement Server Protocol Version"))
                --version;
        }
    }
}
