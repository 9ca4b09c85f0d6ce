/*
 * Serves read-only REST endpoints for jobs in three variants: generic, time entry and time review.
 * Each variant has a paged list action and a single-item action by id. Every action first passes
 * the ApiKey, ProtocolVersion and Authorization filters. It then names the log thread, logs and
 * tracks the call, and hands a lambda to ExecuteServiceCall, which produces the IHttpActionResult.
 * List actions let application settings override the caller's sort, and per-user settings keyed by
 * Email win over global ones. The injected IJobService does the fetching, and its validation
 * events are routed to ValidationEvent.
 */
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
using Application = Sage.Settings.Application;

namespace NorveTor.WebApi.Controllers
{
  // REST api controller for Job domain entity objects.

  public class JobController : ControllerBase
  {
    // ctor
    [ExcludeFromCodeCoverage] // so everything else can be 100% test covered
    internal JobController(IJobService jobService, IIdentityService identityService,
      ILogger log, ITelemetryClient telemetry, IConfiguration configuration)
      : base(identityService, log, telemetry, configuration)
    {
      // A null service fails at construction, before the subscription below dereferences it.
      _jobService = jobService ?? throw new ArgumentNullException("jobService");
      // The subscription is made once per controller instance, so validation events the service
      // raises during a call go to this controller's ValidationEvent.
      _jobService.ValidationEventHandler += ValidationEvent;
    }

    private readonly IJobService _jobService;

    /// <exclude />
    [HttpGet]
    [Route("api/job")]
    [ApiKey]
    [ProtocolVersion]
    [Authorization("/job", "/generic")]
    [ResponseType(typeof(ResultModel<IEnumerable<JobModel>>))]
    private Task<IHttpActionResult> GetAsync(long skip = 0, long take = long.MaxValue, string sortField = "Id",
                                               bool ascending = true)
    {
      _log.SetThreadName("WebAPI endpoint controller");
      LogAPICalled("");
      TrackEvent();
      // The checks run in order and the last matching flag wins, so the per-user flags below
      // override the global ones. For example, with Job_SortByNameDESC and Job_<Email>_SortByIdASC
      // both set, the sort ends as Id ascending. With no flag set, the query-string values are
      // used unchanged.
      if (Application.IsSet("Job_SortByIdASC")) { sortField = "Id"; ascending = true; }
      if (Application.IsSet("Job_SortByIdDESC")) { sortField = "Id"; ascending = false; }
      if (Application.IsSet("Job_SortByNameASC")) { sortField = "Name"; ascending = true; }
      if (Application.IsSet("Job_SortByNameDESC")) { sortField = "Name"; ascending = false; }
      if (Application.IsSet("Job_" + Email + "_SortByIdASC")) { sortField = "Id"; ascending = true; } // override the default above
      if (Application.IsSet("Job_" + Email + "_SortByIdDESC")) { sortField = "Id"; ascending = false; }
      if (Application.IsSet("Job_" + Email + "_SortByNameASC")) { sortField = "Name"; ascending = true; }
      if (Application.IsSet("Job_" + Email + "_SortByNameDESC")) { sortField = "Name"; ascending = false; }
      // The service call, mapping and payload logging all run inside the lambda that
      // ExecuteServiceCall receives. skip and take are cast to ulong, so the default take of
      // long.MaxValue becomes 9223372036854775807.
      return this.ExecuteServiceCall(async () =>
      {
        var result = await _jobService.GetManyAsync(CompanyName, AuthId, CorrelationId,
                             (ulong)skip, (ulong)take, sortField, ascending).ConfigureAwait(false);
        // A null result stays null rather than becoming an empty sequence. Select is lazy, so each
        // JobMapper.ToModel call happens only when the sequence is enumerated.
        var response = result?.Select(j => JobMapper.ToModel(j));
        LogAPIPayload(response);
        return response;
      });
    }

    /// <exclude />
    [HttpGet]
    [Route("api/job/timeentry")]
    [ApiKey]
    [ProtocolVersion]
    [Authorization("/job", "/timeentry")]
    [ResponseType(typeof(ResultModel<IEnumerable<JobModel>>))]
    public Task<IHttpActionResult> GetTimeEntryAsync(long skip = 0, long take = long.MaxValue, string sortField = "Id",
                                               bool ascending = true)
    {
      _log.SetThreadName("WebAPI endpoint controller");
      LogAPICalled("");
      TrackEvent();
      // Same override chain as the generic list: the later matching flag wins, and per-user flags
      // beat global ones.
      if (Application.IsSet("Job_SortByIdASC")) { sortField = "Id"; ascending = true; }
      if (Application.IsSet("Job_SortByIdDESC")) { sortField = "Id"; ascending = false; }
      if (Application.IsSet("Job_SortByNameASC")) { sortField = "Name"; ascending = true; }
      if (Application.IsSet("Job_SortByNameDESC")) { sortField = "Name"; ascending = false; }
      if (Application.IsSet("Job_" + Email + "_SortByIdASC")) { sortField = "Id"; ascending = true; } // override the default above
      if (Application.IsSet("Job_" + Email + "_SortByIdDESC")) { sortField = "Id"; ascending = false; }
      if (Application.IsSet("Job_" + Email + "_SortByNameASC")) { sortField = "Name"; ascending = true; }
      if (Application.IsSet("Job_" + Email + "_SortByNameDESC")) { sortField = "Name"; ascending = false; }
      return this.ExecuteServiceCall(async () =>
      {
        // This action differs from the generic list only in calling GetManyForRTEAsync, under the
        // "/timeentry" authorization instead of "/generic".
        var result = await _jobService.GetManyForRTEAsync(CompanyName, AuthId, CorrelationId,
                             (ulong)skip, (ulong)take, sortField, ascending).ConfigureAwait(false);
        var response = result?.Select(j => JobMapper.ToModel(j));
        LogAPIPayload(response);
        return response;
      });
    }

    /// <exclude />
    [HttpGet]
    [Route("api/job/timereview")]
    [ApiKey]
    [ProtocolVersion]
    [Authorization("/job", "/timereview")]
    [ResponseType(typeof(ResultModel<IEnumerable<JobModel>>))]
    public Task<IHttpActionResult> GetTimeReviewAsync(long skip = 0, long take = long.MaxValue, string sortField = "Id",
                                               bool ascending = true)
    {
      _log.SetThreadName("WebAPI endpoint controller");
      LogAPICalled("");
      TrackEvent();
      // Same sort override chain as the other list actions.
      if (Application.IsSet("Job_SortByIdASC")) { sortField = "Id"; ascending = true; }
      if (Application.IsSet("Job_SortByIdDESC")) { sortField = "Id"; ascending = false; }
      if (Application.IsSet("Job_SortByNameASC")) { sortField = "Name"; ascending = true; }
      if (Application.IsSet("Job_SortByNameDESC")) { sortField = "Name"; ascending = false; }
      if (Application.IsSet("Job_" + Email + "_SortByIdASC")) { sortField = "Id"; ascending = true; } // override the default above
      if (Application.IsSet("Job_" + Email + "_SortByIdDESC")) { sortField = "Id"; ascending = false; }
      if (Application.IsSet("Job_" + Email + "_SortByNameASC")) { sortField = "Name"; ascending = true; }
      if (Application.IsSet("Job_" + Email + "_SortByNameDESC")) { sortField = "Name"; ascending = false; }
      return this.ExecuteServiceCall(async () =>
      {
        // The time review list calls GetManyForRTRAsync, under the "/timereview" authorization.
        var result = await _jobService.GetManyForRTRAsync(CompanyName, AuthId, CorrelationId,
                             (ulong)skip, (ulong)take, sortField, ascending).ConfigureAwait(false);
        var response = result?.Select(j => JobMapper.ToModel(j));
        LogAPIPayload(response);
        return response;
      });
    }

    /// <exclude />
    [HttpGet]
    [Route("api/job/{id}")]
    [ApiKey]
    [ProtocolVersion]
    [Authorization("/job", "/generic")]
    [ResponseType(typeof(ResultModel<JobModel>))]
    private Task<IHttpActionResult> GetAsync(long id)
    {
      // Single-item actions take no sort input, so no settings overrides apply here.
      _log.SetThreadName("WebAPI endpoint controller");
      LogAPICalled("");
      TrackEvent();
      return this.ExecuteServiceCall(async () =>
      {
        // The long id is cast to ulong before it reaches the service, matching the list actions'
        // skip and take.
        var result = await _jobService.GetOneAsync(CompanyName, AuthId, CorrelationId,
                                          (ulong)id).ConfigureAwait(false);
        // A job the service does not return maps to a null model, and that null is what
        // ExecuteServiceCall receives.
        var response = (result != null) ? JobMapper.ToModel(result) : null;
        LogAPIPayload(response);
        return response;
      });
    }

    /// <exclude />
    [HttpGet]
    [Route("api/job/timeentry/{id}")]
    [ApiKey]
    [ProtocolVersion]
    [Authorization("/job", "/timeentry")]
    [ResponseType(typeof(ResultModel<JobModel>))]
    public Task<IHttpActionResult> GetTimeEntryAsync(long id)
    {
      _log.SetThreadName("WebAPI endpoint controller");
      LogAPICalled("");
      TrackEvent();
      return this.ExecuteServiceCall(async () =>
      {
        // The time entry single lookup goes through GetOneForRTEAsync, matching its list
        // counterpart.
        var result = await _jobService.GetOneForRTEAsync(CompanyName, AuthId, CorrelationId,
                                          (ulong)id).ConfigureAwait(false);
        var response = (result != null) ? JobMapper.ToModel(result) : null;
        LogAPIPayload(response);
        return response;
      });
    }

    /// <exclude />
    [HttpGet]
    [Route("api/job/timereview/{id}")]
    [ApiKey]
    [ProtocolVersion]
    [Authorization("/job", "/timereview")]
    [ResponseType(typeof(ResultModel<JobModel>))]
    public Task<IHttpActionResult> GetTimeReviewAsync(long id)
    {
      _log.SetThreadName("WebAPI endpoint controller");
      LogAPICalled("");
      TrackEvent();
      return this.ExecuteServiceCall(async () =>
      {
        // The time review single lookup calls GetOneForReviewerAsync, while its list counterpart
        // calls GetManyForRTRAsync.
        var result = await _jobService.GetOneForReviewerAsync(CompanyName, AuthId, CorrelationId,
                                          (ulong)id).ConfigureAwait(false);
        // As in the other single-item actions, a null result yields a null model instead of a
        // mapped one.
        var response = (result != null) ? JobMapper.ToModel(result) : null;
        LogAPIPayload(response);
        return response;
      });
    }
  }

}
