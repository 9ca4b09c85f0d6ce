/*
 * Exposes two read-only equipment listings over HTTP. Each one logs and tracks the call, fetches
 * domain equipment through IEquipmentService inside ExecuteServiceCall, maps each item to
 * EquipmentModel, and logs the payload before returning it. Only the time-entry endpoint lets
 * application settings replace the requested sort; the general endpoint passes the query's
 * sortField and ascending through unchanged.
 */
namespace NorveTor.WebApi.Controllers
{
    using NorveTor.WebApi.Attributes;
    using NorveTor.WebApi.BusinessLogic.Exceptions;
    using NorveTor.WebApi.Core.Domain;
    using NorveTor.WebApi.Core.Interfaces;
    using NorveTor.WebApi.Models;
    using NorveTor.WebApi.Models.Attributes;
    using NorveTor.WebApi.Models.Mappers;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Net;
    using System.Threading.Tasks;
    using System.Web.Http;
    using System.Web.Http.Description;

    /// <summary>
    /// Handles CRUD operations for <see cref="Equipment"/>.
    /// NOTE: There should be NO business logic in this class.
    /// </summary>
    public class EquipmentController : ControllerBase
    {
        private readonly IEquipmentService _equipmentService;

        /// <summary>
        /// Sorting here comes straight from the query string and defaults to Id ascending; no
        /// settings keys are consulted.
        /// </summary>
        [HttpGet]
        [Route("api/equipment")]
        [ApiKey]
        [ProtocolVersion]
        [NorveTor.WebApi.Attributes.Authorization("/equipment", "/generic")]
        [ResponseType(typeof(ResultModel<IEnumerable<EquipmentModel>>))]
        private Task<IHttpActionResult> GetAsync(long skip = 0, long take = long.MaxValue, string sortField = "Id", bool ascending = true)
        {
            _log.SetThreadName("WebAPI endpoint controller");

            LogAPICalled("");

            TrackEvent();

            return ExecuteServiceCall(async () =>
            {
                // The ulong cast keeps non-negative values, so the default take stays
                // 9223372036854775807, while a negative skip of -1 becomes 18446744073709551615. A
                // null service result stays null through ?. and is logged and returned as null.
                var equipments = (await _equipmentService.GetManyAsync(CompanyName, AuthId, CorrelationId, (ulong)skip, (ulong)take, sortField, ascending).ConfigureAwait(false))?.Select(j => EquipmentMapper.ToModel(j));
                LogAPIPayload(equipments);
                return equipments;
            });
        }

        /// <summary>
        /// Unlike the cost code time-entry endpoint, this one takes no job or phase filter, only
        /// paging and sort arguments.
        /// </summary>
        [HttpGet]
        [Route("api/equipment/timeentry")]
        [ApiKey]
        [ProtocolVersion]
        [NorveTor.WebApi.Attributes.Authorization("/equipment", "/timeentry")]
        [ResponseType(typeof(ResultModel<IEnumerable<EquipmentModel>>))]
        public Task<IHttpActionResult> GetTimeEntryAsync(long skip = 0, long take = long.MaxValue, string sortField = "Id", bool ascending = true)
        {
            _log.SetThreadName("WebAPI endpoint controller");

            LogAPICalled("");

            TrackEvent();

            // Each set key overwrites both sort values, so the last set key in this sequence wins,
            // and the Email-specific keys come last and override the plain Equipment_ ones. For
            // example, Equipment_SortByNameASC together with Equipment_<Email>_SortByIdDESC gives
            // Id descending.
            if (Sage.Settings.Application.IsSet("Equipment_SortByIdASC"))
            {
                sortField = "Id";
                ascending = true;
            }
            if (Sage.Settings.Application.IsSet("Equipment_SortByIdDESC"))
            {
                sortField = "Id";
                ascending = false;
            }
            if (Sage.Settings.Application.IsSet("Equipment_SortByNameASC"))
            {
                sortField = "Name";
                ascending = true;
            }
            if (Sage.Settings.Application.IsSet("Equipment_SortByNameDESC"))
            {
                sortField = "Name";
                ascending = false;
            }
            if (Sage.Settings.Application.IsSet("Equipment_" + Email + "_SortByIdASC"))
            {
                sortField = "Id";
                ascending = true;
            }
            if (Sage.Settings.Application.IsSet("Equipment_" + Email + "_SortByIdDESC"))
            {
                sortField = "Id";
                ascending = false;
            }
            if (Sage.Settings.Application.IsSet("Equipment_" + Email + "_SortByNameASC"))
            {
                sortField = "Name";
                ascending = true;
            }
            if (Sage.Settings.Application.IsSet("Equipment_" + Email + "_SortByNameDESC"))
            {
                sortField = "Name";
                ascending = false;
            }

            return ExecuteServiceCall(async () =>
            {
                // Select is deferred, so EquipmentMapper.ToModel runs when LogAPIPayload or later
                // code enumerates the sequence, and runs again on each further enumeration.
                var equipments = (await _equipmentService.GetManyTimeEntryAsync(CompanyName, AuthId, CorrelationId, (ulong)skip, (ulong)take, sortField, ascending).ConfigureAwait(false))?.Select(j => EquipmentMapper.ToModel(j));
                LogAPIPayload(equipments);
                return equipments;
            });
        }

        [ExcludeFromCodeCoverage]
        internal EquipmentController(IEquipmentService equipmentService, IIdentityService identityService, ILogger log, ITelemetryClient telemetry, IConfiguration configuration) : base(identityService, log, telemetry, configuration)
        {
            // Throws ArgumentNullException on a null service before the subscription below, which
            // routes the service's validation events to the base ValidationEvent handler.
            _equipmentService = equipmentService ?? throw new ArgumentNullException(nameof(equipmentService));
            _equipmentService.ValidationEventHandler += ValidationEvent;
        }
    }
}
