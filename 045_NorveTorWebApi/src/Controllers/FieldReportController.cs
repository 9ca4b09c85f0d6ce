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
    /// Controller for Header end points to be consumed by mobile client.
    /// </summary>
    public class FieldReportController : ControllerBase
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor and never null afterwards.
        /// </summary>
        private readonly IFieldReportHeaderService _fieldReportHeaderService;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor of the controller is internal so that it is accessible only for the module-constructor
        /// </summary>
        /// <param name="fieldReportHeaderService">Instance of a field report header service</param>
        /// <param name="identityService">Instance of an identity service</param>
        /// <param name="log">Instance of a log</param>
        /// <param name="telemetry">Instance of a telemetry</param>
        /// <param name="configuration">Instance of a configuration</param>
        [ExcludeFromCodeCoverage]
        internal FieldReportController(IFieldReportHeaderService fieldReportHeaderService, IIdentityService identityService, ILogger log, ITelemetryClient telemetry, IConfiguration configuration)
          : base(identityService, log, telemetry, configuration)
        {
            _fieldReportHeaderService = fieldReportHeaderService ?? throw new ArgumentNullException(nameof(fieldReportHeaderService));
            // Routes the service's validation events to the base controller's handler.
            _fieldReportHeaderService.ValidationEventHandler += ValidationEvent;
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
        /// <returns>An action result containing an enumerable collection of field report headers</returns>
        [HttpGet]
        [Route("api/fieldreport/header")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/fieldreport", "/generic")]
        [ResponseType(typeof(ResultModel<IEnumerable<FieldReportHeaderModel>>))]
        private Task<IHttpActionResult> GetAsync(long skip = 0, long take = long.MaxValue, string sortField = "RecordNumber", bool ascending = true)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();

            return ExecuteServiceCall(async () =>
            {
                // A negative skip or take wraps through the ulong cast. The default take of
                // long.MaxValue asks for every record, and the default sort is by RecordNumber. A
                // null from the service passes through as null.
                var result = (await _fieldReportHeaderService.GetManyAsync(CompanyName, AuthId, CorrelationId, (ulong)skip, (ulong)take, sortField, ascending)
                                                    .ConfigureAwait(false))?.Select(e => FieldReportHeaderMapper.ToModel(e));

                LogAPIPayload(result);
                return result;
            });
        }

        /// <summary>
        /// End point for the detail view
        /// </summary>
        /// <param name="id">WRID of the field report header</param>
        /// <returns>An Action result containing a field report header</returns>
        [HttpGet]
        [Route("api/fieldreport/header/{id}")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/fieldreport", "/generic")]
        [ResponseType(typeof(ResultModel<IEnumerable<FieldReportHeaderModel>>))]
        private Task<IHttpActionResult> GetAsync(long id)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();

            return ExecuteServiceCall(async () =>
            {
                // Anything that is not a FieldReportHeader, including null, becomes a null model.
                // Note that this result is returned without LogAPIPayload, unlike the list
                // endpoint.
                var result = (await _fieldReportHeaderService.GetOneAsync(CompanyName, AuthId, CorrelationId, (ulong)id)
                                                    .ConfigureAwait(false)) is FieldReportHeader e
                                                    ? FieldReportHeaderMapper.ToModel(e)
                                                    : null;

                return result;
            });
        }

        #endregion
    }
}
