/*
 * Exposes two read-only cost code listings over HTTP. Each endpoint logs and tracks the call, lets
 * application settings override the requested sort, and then hands the service call to
 * ExecuteServiceCall. The service returns domain cost codes, which are mapped one by one to
 * CostCodeModel and logged before being returned. Both endpoints pass the caller's CompanyName,
 * AuthId and CorrelationId from the base controller to the service. The constructor wires the
 * service's validation events to the base controller's ValidationEvent handler.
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
    /// Handles CRUD operations for <see cref="CostCode"/>.
    /// NOTE: There should be NO business logic in this class.
    /// </summary>
    public class CostCodeController : ControllerBase
    {
        /// <summary>
        /// Set once in the constructor and used by both endpoints; it is never null after
        /// construction because the constructor throws on a null service.
        /// </summary>
        private readonly ICostCodeService _costcodeService;

        /// <summary>
        /// By default this pages through everything (skip 0, take long.MaxValue) sorted by Id
        /// ascending, unless one of the settings keys below replaces the sort.
        /// </summary>
        [HttpGet]
        [Route("api/costcode")]
        [ApiKey]
        [ProtocolVersion]
        [NorveTor.WebApi.Attributes.Authorization("/costcode", "/generic")]
        [ResponseType(typeof(ResultModel<IEnumerable<CostCodeModel>>))]
        private Task<IHttpActionResult> GetAsync(long skip = 0, long take = long.MaxValue, string sortField = "Id", bool ascending = true)
        {
            _log.SetThreadName("WebAPI endpoint controller");

            LogAPICalled("");

            TrackEvent();
            // The eight checks run in order, and each set key overwrites both sortField and
            // ascending, so the last set key wins and the caller's query values are discarded. The
            // per-user keys built from Email come after the company-wide ones and so take
            // precedence. For example, with CostCode_SortByIdASC and
            // CostCode_<Email>_SortByNameDESC both set, the result is Name descending.
            if (Sage.Settings.Application.IsSet("CostCode_SortByIdASC"))
            {
                sortField = "Id";
                ascending = true;
            }
            if (Sage.Settings.Application.IsSet("CostCode_SortByIdDESC"))
            {
                sortField = "Id";
                ascending = false;
            }
            if (Sage.Settings.Application.IsSet("CostCode_SortByNameASC"))
            {
                sortField = "Name";
                ascending = true;
            }
            if (Sage.Settings.Application.IsSet("CostCode_SortByNameDESC"))
            {
                sortField = "Name";
                ascending = false;
            }
            if (Sage.Settings.Application.IsSet("CostCode_" + Email + "_SortByIdASC"))
            {
                sortField = "Id";
                ascending = true;
            }
            if (Sage.Settings.Application.IsSet("CostCode_" + Email + "_SortByIdDESC"))
            {
                sortField = "Id";
                ascending = false;
            }
            if (Sage.Settings.Application.IsSet("CostCode_" + Email + "_SortByNameASC"))
            {
                sortField = "Name";
                ascending = true;
            }
            if (Sage.Settings.Application.IsSet("CostCode_" + Email + "_SortByNameDESC"))
            {
                sortField = "Name";
                ascending = false;
            }

            return ExecuteServiceCall(async () =>
            {
                // skip and take are reinterpreted as ulong, so the default take of long.MaxValue
                // stays 9223372036854775807, while a negative value such as -1 becomes
                // 18446744073709551615. If the service yields null, the ?. leaves costcodes null
                // and null is logged and returned. Otherwise Select is lazy, so
                // CostCodeMapper.ToModel runs each time the sequence is enumerated.
                var costcodes = (await _costcodeService.GetManyAsync(CompanyName, AuthId, CorrelationId, (ulong)skip, (ulong)take, sortField, ascending).ConfigureAwait(false))?.Select(j => CostCodeMapper.ToModel(j));
                LogAPIPayload(costcodes);
                return costcodes;
            });
        }

        /// <summary>
        /// Uses the same sort override sequence as GetAsync, with settings keys able to replace the
        /// query's sortField and ascending; jobId and phaseId are forwarded to the service
        /// unchanged.
        /// </summary>
        [HttpGet]
        [Route("api/costcode/timeentry")]
        [ApiKey]
        [ProtocolVersion]
        [NorveTor.WebApi.Attributes.Authorization("/costcode", "/timeentry")]
        [ResponseType(typeof(ResultModel<IEnumerable<CostCodeModel>>))]
        public Task<IHttpActionResult> GetTimeEntryAsync(ulong jobId, ulong phaseId, long skip = 0, long take = long.MaxValue, string sortField = "Id", bool ascending = true)
        {
            _log.SetThreadName("WebAPI endpoint controller");

            LogAPICalled("");

            TrackEvent();
            if (Sage.Settings.Application.IsSet("CostCode_SortByIdASC"))
            {
                sortField = "Id";
                ascending = true;
            }
            if (Sage.Settings.Application.IsSet("CostCode_SortByIdDESC"))
            {
                sortField = "Id";
                ascending = false;
            }
            if (Sage.Settings.Application.IsSet("CostCode_SortByNameASC"))
            {
                sortField = "Name";
                ascending = true;
            }
            if (Sage.Settings.Application.IsSet("CostCode_SortByNameDESC"))
            {
                sortField = "Name";
                ascending = false;
            }
            if (Sage.Settings.Application.IsSet("CostCode_" + Email + "_SortByIdASC"))
            {
                sortField = "Id";
                ascending = true;
            }
            if (Sage.Settings.Application.IsSet("CostCode_" + Email + "_SortByIdDESC"))
            {
                sortField = "Id";
                ascending = false;
            }
            if (Sage.Settings.Application.IsSet("CostCode_" + Email + "_SortByNameASC"))
            {
                sortField = "Name";
                ascending = true;
            }
            if (Sage.Settings.Application.IsSet("CostCode_" + Email + "_SortByNameDESC"))
            {
                sortField = "Name";
                ascending = false;
            }

            return ExecuteServiceCall(async () =>
            {
                // jobId and phaseId follow the sort arguments in the GetManyTimeEntryAsync call,
                // so their position here must match the service signature.
                var costcodes = (await _costcodeService.GetManyTimeEntryAsync(CompanyName, AuthId, CorrelationId, (ulong)skip, (ulong)take, sortField, ascending, jobId, phaseId).ConfigureAwait(false))?.Select(j => CostCodeMapper.ToModel(j));
                LogAPIPayload(costcodes);
                return costcodes;
            });
        }

        [ExcludeFromCodeCoverage]
        internal CostCodeController(ICostCodeService costcodeService, IIdentityService identityService, ILogger log, ITelemetryClient telemetry, IConfiguration configuration) : base(identityService, log, telemetry, configuration)
        {
            // Throws ArgumentNullException before the event subscription below, so the += never
            // runs against a null service.
            _costcodeService = costcodeService ?? throw new ArgumentNullException(nameof(costcodeService));
            // Validation events raised by the cost code service reach the base controller's
            // ValidationEvent handler through this subscription.
            _costcodeService.ValidationEventHandler += ValidationEvent;
        }
    }
}
