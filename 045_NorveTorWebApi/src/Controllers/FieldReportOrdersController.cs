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
using NorveTor.WebApi.Models;
using NorveTor.WebApi.Models.Mappers;

namespace NorveTor.WebApi.Controllers
{
    /// <summary>
    /// Controller for Orders end points to be consumed by mobile client.
    /// </summary>
    public class FieldReportOrdersController : ControllerBase
    {
        #region Fields

        /// <summary>
        /// Unlike the other controllers, this service's validation events are not subscribed in the
        /// constructor.
        /// </summary>
        private readonly IOrderService _orderService;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor of the controller is internal so that it is accessible only for the module-constructor
        /// </summary>
        /// <param name="orderService">Instance of an order service</param>
        /// <param name="identityService">Instance of an identity service</param>
        /// <param name="log">Instance of a log</param>
        /// <param name="telemetry">Instance of a telemetry</param>
        /// <param name="configuration">Instance of a configuration</param>
        [ExcludeFromCodeCoverage]
        internal FieldReportOrdersController(IOrderService orderService, IIdentityService identityService, ILogger log, ITelemetryClient telemetry, IConfiguration configuration)
          : base(identityService, log, telemetry, configuration)
        {
            _orderService = orderService ?? throw new ArgumentNullException(nameof(orderService));
        }

        #endregion
        #region Methods

        /// <summary>
        /// End point for the listview
        /// </summary>
        /// <param name="fieldReportId">WRID of the Field Report</param>
        /// <param name="skip">Number of records to skip</param>
        /// <param name="take">Number of records to take</param>
        /// <param name="sortField">Indicates the field to be sorted</param>
        /// <param name="ascending">Indicates the sort order (ascending = true, descending = false)</param>
        /// <returns>An action result containing an enumerable collection of Orders</returns>
        [HttpGet]
        [Route("api/fieldreport/{fieldReportId}/order")]
        [ApiKey]
        [ProtocolVersion]
        [Authorization("/fieldreport", "/generic")]
        [ResponseType(typeof(ResultModel<IEnumerable<OrderModel>>))]
        private Task<IHttpActionResult> GetManyAsync(long fieldReportId, long skip = 0, long take = long.MaxValue, string sortField = "OrderNumber", bool ascending = true)
        {
            _log.SetThreadName("WebAPI endpoint controller");
            LogAPICalled();
            TrackEvent();

            return ExecuteServiceCall(async () =>
            {
                // The field report id is passed last and goes through the same ulong cast as skip
                // and take, so a negative value wraps. The default sort is by OrderNumber.
                var result = (await _orderService.GetManyAsync(CompanyName, AuthId, CorrelationId, (ulong)skip, (ulong)take, sortField, ascending, (ulong)fieldReportId)
                                                    .ConfigureAwait(false))?.Select(o => OrderMapper.ToModel(o));

                // Logged only after the mapped sequence has been built. A null result from the
                // service is logged and returned as null.
                LogAPIPayload(result);
                return result;
            });
        }

        #endregion
    }
}
