/*
 * Generic base for services that validate request parameters before delegating reads to a
 * repository. Validation failures are not thrown: each check raises ValidationEventHandler with a
 * FeedbackCode message and returns false, and the Get methods then return null without calling the
 * repository. Sort field names and their display text are captured from the repository once, at
 * construction, while the take limit is read from configuration on every check. Subclasses reuse
 * the protected checks and may override Normalize, SortFields or OnValidationEvent.
 */
using NorveTor.SharedBetweenClientAndServer_v1;

using NorveTor.WebApi.Core.Exceptions;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Core.Helpers;
using NorveTor.WebApi.Core.Validation;


using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZalriRix.SharedWithWebApi;

namespace NorveTor.WebApi.Core.Services {

  //////////////////////////////////////////////////////////////////////////
  public abstract class ServiceBase<TDomain> : IServiceBase<TDomain> where TDomain : class {

    //--- Fields
    /// <summary>The concrete service's version of the standard repository as opposed to SPs which are specific to Time Entry</summary>
    protected readonly IRepositoryBase<TDomain> _repository;

    /// <summary>
    /// Supplies the "Take" setting read by BoundTake and IsTakeValid; that value must convert to
    /// ulong, or those checks throw.
    /// </summary>
    protected IConfiguration _configuration;

    //--- Properties
    public virtual string[] SortFields { get { return sortFields; } }

    /// <summary>
    /// Copied from the repository's OrderByColumnNames at construction; an empty array turns off
    /// sort field checking.
    /// </summary>
    private string[] sortFields;

    public virtual string SortFieldsDisplay { get { return sortFieldsDisplay; } }

    /// <summary>
    /// Column names joined with "or", e.g. “a”, “b”, or “c”, shown in the invalid sort field
    /// message.
    /// </summary>
    private string sortFieldsDisplay;

    //--- Constructors

    protected ServiceBase(IRepositoryBase<TDomain> repository, IConfiguration configuration) {
      // Both dependencies are required, and the repository must be assigned before its sort
      // columns are read below.
      _repository = repository ?? throw new ArgumentNullException(nameof(repository));
      _configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));
      sortFields = _repository.OrderByColumnNames;
      sortFieldsDisplay = StringLists.CreateCommaSeparatedList(sortFields, conjuction: "or");
    }

    //--- Methods
    public virtual async Task<IEnumerable<TDomain>> GetManyAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, CancellationToken cancellationToken) {
      // Null stands for rejected parameters. The identity checks and the paging checks are joined
      // with &&, so skip, take and sort are checked only after company, identity and correlation
      // id all pass.
      IEnumerable<TDomain> rv = null;

      // Validate...
      if (ValidParameters(companyName, identity, correlationId) && ValidParameters(skip, take, sortField)) {
        // Normal case
        rv = await _repository.GetManyAsync(companyName, identity, correlationId, skip, take, sortField, ascending, cancellationToken).ConfigureAwait(false);
      }

      // Fallthrough: invalid parameters -> null
      return rv;
    }

    public virtual async Task<TDomain> GetOneAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken) {
      TDomain rv = default(TDomain); // Discriminated union: TDomain or null

      // Validate...
      if (ValidParameters(companyName, identity, correlationId)) {
        // Normal case
        rv = await _repository.GetOneAsync(companyName, identity, correlationId, id, cancellationToken).ConfigureAwait(false);

        // A missing item is reported as ItemNotFound for the id but is still returned as null, the
        // same value returned for invalid parameters; only the raised event tells them apart.
        if (rv == null) {
          // Item not found...
          OnValidationEvent(FeedbackCode.ItemNotFound[id]);
        }
      }

      // Fallthrough: item not found or invalid parameter -> null
      return rv;
    }

    public virtual void Normalize(TDomain domain) {
      // OVERRIDES OPTIONAL
    }

    //--- Properties
    public event EventHandler<ValidationEventArgs> ValidationEventHandler;

    //--- Methods    
    public bool RunTests(params Task<bool>[] tests) {
      // Blocks until every task finishes; a faulted task makes WaitAll throw an
      // AggregateException. Otherwise the result is true only when all results are true, so an
      // empty list gives true.
      Task.WaitAll(tests);
      return !tests.Any(x => !x.Result);
    }

    protected virtual void OnValidationEvent(string message) {
      // The event is raised synchronously; with no subscribers the message is dropped and only the
      // false return remains.
      ValidationEventHandler?.Invoke(this, new ValidationEventArgs(message));
    }

    protected virtual void OnValidationEvent(ValidationEventArgs e) {
      ValidationEventHandler?.Invoke(this, e);
    }

    /// <summary>
    /// A missing id reports MissingParameter, and an id outside the repository's inclusive MinId to
    /// MaxId range reports InvalidId.
    /// </summary>
    protected bool IsValidId(decimal? id, string name) {
      if (!id.HasValue) {
        OnValidationEvent(FeedbackCode.MissingParameter[name]);
        return false;
      }

      if ((id < _repository.MinId) || (id > _repository.MaxId)) {
        OnValidationEvent(FeedbackCode.InvalidId[name]);
        return false;
      }
      return true;
    }

    /// <summary>
    /// A phase id needs only to be present and at most MaxId, so zero and values below MinId pass,
    /// unlike IsValidId.
    /// </summary>
    protected bool IsValidPhaseId(ulong? id, string name) {
      if (!id.HasValue) {
        OnValidationEvent(FeedbackCode.MissingParameter[name]);
        return false;
      }

      if (id > _repository.MaxId) {
        OnValidationEvent(FeedbackCode.InvalidPhaseId[name]);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Inclusive range check with caller-supplied bounds; this overload has no missing-value case.
    /// </summary>
    protected bool IsDateValid(DateTime date, string name, DateTime min, DateTime max) {
      if (date < min || date > max) {
        OnValidationEvent(FeedbackCode.InvalidDate[date, name, min, max]);
        return false;
      }
      return true;
    }    

    /// <summary>
    /// Stops at the first failure, so at most one event is raised. A phase without a job fails. A
    /// job must be a valid id and exist as an actrec recnum in dbo. With both given, the phase must
    /// also be valid and the pair confirmed by the repository. Neither given passes.
    /// </summary>
    protected async Task<bool> IsJobPhaseCombinationValid(string companyName, string identity, Guid correlationId, ulong? jobId, ulong? phaseId) {
      if (!jobId.HasValue && phaseId.HasValue) {
        // Phase but no job
        OnValidationEvent(FeedbackCode.JobRequiredForPhase);
        return false;
      }

      if (jobId.HasValue) {
        if (!IsValidId(jobId, nameof(jobId))) {
          return false;
        }
        // The existence checks get a default CancellationToken, so the request's cancellation does
        // not reach them.
        if (!await _repository.Exists("dbo", "actrec", jobId.Value, companyName, identity, correlationId, default(CancellationToken), "recnum").ConfigureAwait(false)) {
          // Job not found
          OnValidationEvent(FeedbackCode.InvalidJob[jobId]);
          return false;
        }
      }

      if (jobId.HasValue && phaseId.HasValue) {
        if (!IsValidPhaseId(phaseId, nameof(phaseId))) {
          return false;
        }
        if (!await _repository.IsJobPhaseCombinationValid(companyName, identity, correlationId, jobId.Value, phaseId.Value, default(CancellationToken)).ConfigureAwait(false)) {
          // Job/phase pair not found
          OnValidationEvent(FeedbackCode.InvalidJobPhaseCombination[phaseId, jobId]);
          return false;
        }
      }

      // Everything checks out...
      return true;
    }

    //--- Validation methods

    protected ulong BoundTake(ulong Take) {
      // Caps take at the configured maximum: with a setting of 500, a take of Int64.MaxValue
      // becomes 500, while smaller values pass unchanged.
      var maxTake = Convert.ToUInt64(_configuration.Get("Take"));
      return Math.Min(Take, maxTake);
    }

    protected bool IsSortFieldValid(string sortField, string[] sortableColumns) {
      // Overrides with an empty collection *must* not require sorting and thus be valid as a side-effect
      if (sortableColumns.Length != 0 && !sortableColumns.Contains(sortField)) {
        OnValidationEvent(FeedbackCode.InvalidSortField[sortField, SortFieldsDisplay]);
        return false;
      }
      return true;
    }

    protected bool IsSkipValid(ulong skip) {
      // Skip is unsigned, so only values above Int64.MaxValue fail, e.g. 9223372036854775808.
      if (skip > Convert.ToUInt64(Int64.MaxValue)) {
        OnValidationEvent(FeedbackCode.InvalidSkip["skip"]);
        return false;
      }
      return true;
    }

    protected bool IsTakeValid(ulong Take) {
      var maxTake = Convert.ToUInt64(_configuration.Get("Take"));
      // Take must be between 1 and the configured maximum; because it is unsigned, the <= 0 test
      // catches only zero.
      if (Take <= 0 || Take > maxTake) {
        OnValidationEvent(FeedbackCode.InvalidTake["Take", maxTake]);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Null counts as a missing parameter, and a present date must fall within
    /// InvalidDateException's MinDate and MaxDate, both inclusive.
    /// </summary>
    protected bool IsDateValid(DateTime? date, string name) {
      if (!date.HasValue) {
        OnValidationEvent(FeedbackCode.MissingParameter[name]);
        return false;
      }

      if ((date < InvalidDateException.MinDate) || (date > InvalidDateException.MaxDate)) {
        OnValidationEvent(FeedbackCode.InvalidDate[date, name, InvalidDateException.MinDate, InvalidDateException.MaxDate]);
        return false;
      }
      return true;
    }

    protected bool IsCompanyNameValid(string companyName) {
      if (string.IsNullOrEmpty(companyName)) {
        OnValidationEvent(FeedbackCode.MissingParameter["companyName"]);
        return false;
      }

      // Rejects names containing invalid file-name characters (path separators among them) and the
      // "." and ".." entries, then requires a folder of that exact name directly under Company in
      // the server data root.
      if (companyName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || companyName == "." || companyName == ".." || !Directory.Exists(Path.Combine(PathHelper_Methods.DataDirectoryRootOnServer, "Company", companyName))) {
        OnValidationEvent(FeedbackCode.InvalidCompanyName[companyName]);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Checks only presence: any non-empty identity string passes.
    /// </summary>
    protected bool IsEmailValid(string email) {
      if (string.IsNullOrEmpty(email)) {
        OnValidationEvent(FeedbackCode.MissingParameter["email"]);
        return false;
      }
      return true;
    }

    /// <summary>
    /// Guid.Empty is treated as a missing correlation id.
    /// </summary>
    protected bool IsCorrelationIdValid(Guid correlationId) {
      if (correlationId == Guid.Empty) {
        OnValidationEvent(FeedbackCode.MissingParameter["correlationId"]);
        return false;
      }

      return true;
    }

    /// <summary>
    /// Both dates must be present, since .Value on a null throws InvalidOperationException before
    /// any event is raised; equal dates pass.
    /// </summary>
    protected bool AreDatesChronological(DateTime? start, DateTime? end, string startName, string endName) {
      if (start.Value > end.Value) {
        OnValidationEvent(FeedbackCode.DatesNotInOrder[startName, endName]);
        return false;
      }

      return true;
    }

    /// <summary>
    /// For example, an empty company name together with an empty identity raises two
    /// MissingParameter events before false is returned.
    /// </summary>
    protected bool ValidParameters(string companyName, string identity, Guid correlationId) {
      // We do *NOT* use short-circuiting because we want all validation errors reported...
      bool rv = IsCompanyNameValid(companyName) & IsEmailValid(identity) & IsCorrelationIdValid(correlationId);
      return rv;
    }

    /// <summary>
    /// Take is a copy, so bounding it here changes only what IsTakeValid sees. A take of
    /// Int64.MaxValue is therefore treated as one page and passes, while any other value above the
    /// configured limit fails.
    /// </summary>
    protected bool ValidParameters(ulong skip, ulong take, string sortField) {
      // Check if Max value if consumer has requested to use all the data...
      if (take == Convert.ToUInt64(Int64.MaxValue)) {
        // Then...limit returned items to one page
        take = BoundTake(take); // Bound value based on configuration
      }

      // Sort fields are checked against the SortFields property, so an override of it replaces the
      // repository's column list.
      bool rv = IsSkipValid(skip) & IsTakeValid(take) & IsSortFieldValid(sortField, SortFields);
      return rv;
    }    
  }
}
