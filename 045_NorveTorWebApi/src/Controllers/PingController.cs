using System;
using System.Diagnostics.CodeAnalysis;
using System.Web.Http;

namespace NorveTor.WebApi.Controllers
{
    /// <summary>
    /// Ping controller
    /// </summary>
    public class PingController : ApiController
    {
        #region Constructor

        /// <summary>
        /// Controller with no arg for the ping
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PingController()
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Ping API endpoint: not a Task because it does not need to be asynchronous.
        /// </summary>
        /// <returns>Action Result</returns>
        [HttpGet]
        [Route("api/ping")]
        public IHttpActionResult Get()
        {
            // Has no ApiKey, ProtocolVersion or Authorization attribute and touches no service, so
            // it answers with an empty 200 as long as the host is running.
            return Ok();
        }

        #endregion
    }
}
