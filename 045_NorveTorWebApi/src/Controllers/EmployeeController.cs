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
    /// Controller for Employee end points to be consumed by mobile client.
    /// </summary>
    public class EmployeeController : ControllerBase
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor and never null afterwards, so the endpoints call it without
        /// a null check.
        /// </summary>
        private readonly IEmployeeService _employeeService;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor of the controller is internal so that it is accessible only for the module-constructor
        /// </summary>
        /// <param name="employeeService">Instance of an employee service</param>
        /// <param name="identityService">Instance of an identity service</param>
        /// <param name="log">Instance of a log</param>
        /// <param name="telemetry">Instance of a telemetry</param>
        /// <param name="configuration">Instance of a configuration</param>
        [ExcludeFromCodeCoverage]
        internal EmployeeController(IEmployeeService employeeService, IIdentityService identityService, ILogger log, ITelemetryClient telemetry, IConfiguration configuration)
          : base(identityService, log, telemetry, configuration)
        {
            _employeeService = employeeService ?? throw new ArgumentNullException(nameof(employeeService));
            // Subscribing here routes the service's validation events to the base controller's
            // handler for as long as this controller lives.
            _employeeService.ValidationEventHandler += ValidationEvent;
        }

        #endregion
        #region Methods

        /// <summary>
        /// End point for the listview
        /// </summary>
        /// <param name="skip">Number of records to skip</param>
        /// <param name="take">Number of records to take</param>
        /// <param name="sortField">Indicates the field to be sorted</param>
        /// <param name="ascending">Indicates the sort order (ascending = true, descending = false)</param>
        /// <returns>An action result containing an enumerable collection of Employee</returns>
        [HttpGet]
        [Route("api/employee")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/employee", "/generic")]
        [ResponseType(typeof(ResultModel<IEnumerable<EmployeeModel>>))]
        private Task<IHttpActionResult> GetAsync(long skip = 0, long take = long.MaxValue, string sortField = "Id", bool ascending = true)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();

            return ExecuteServiceCall(async () =>
            {
                // The casts to ulong wrap a negative value, so skip = -1 becomes
                // 18446744073709551615. The default take of long.MaxValue casts to
                // 9223372036854775807, which means no practical limit. A null from the service
                // stays null through the ?. operator instead of throwing.
                var result = (await _employeeService.GetManyAsync(CompanyName, AuthId, CorrelationId, (ulong)skip, (ulong)take, sortField, ascending)
                                                    .ConfigureAwait(false))?.Select(e => EmployeeMapper.ToModel(e));

                // The payload is logged inside the delegate so that it is written only after the
                // service call has completed.
                LogAPIPayload(result);
                return result;
            });
        }

        /// <summary>
        /// End point for the detail view
        /// </summary>
        /// <param name="id">WRID of the Employee</param>
        /// <returns>An Action result containing a Employee</returns>
        [HttpGet]
        [Route("api/employee/{id}")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/employee", "/generic")]
        [ResponseType(typeof(ResultModel<EmployeeModel>))]
        private Task<IHttpActionResult> GetAsync(long id)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();

            return ExecuteServiceCall(async () =>
            {
                // The pattern match turns any result that is not an Employee, including null, into
                // a null model. The id goes through the same unchecked ulong cast, so a negative
                // id wraps to a large value.
                var result = (await _employeeService.GetOneAsync(CompanyName, AuthId, CorrelationId, (ulong)id)
                                                    .ConfigureAwait(false)) is Employee e
                                                    ? EmployeeMapper.ToModel(e)
                                                    : null;

                LogAPIPayload(result);
                return result;
            });
        }

        #endregion
    }
}
