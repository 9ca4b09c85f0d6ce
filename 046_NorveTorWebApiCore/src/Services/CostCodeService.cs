/*
 * Lists cost codes for time entry, filtered by job and phase and paged by skip, take and sort
 * field. The repository is called only when both the base parameter checks and the job/phase
 * checks pass; otherwise the caller gets a completed task holding null.
 */
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Interfaces;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Services
{
    public class CostCodeService : ServiceBase<CostCode>, ICostCodeService
    {
        private readonly ICostCodeRepository _repository;

        public CostCodeService(ICostCodeRepository costCodeRepository,
                               IConfiguration configuration)
            : base(costCodeRepository, configuration)
        {
            _repository = costCodeRepository;
        }

        public Task<IEnumerable<CostCode>> GetManyTimeEntryAsync(string companyName, string identity, System.Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, ulong jobId, ulong phaseId, CancellationToken cancellationToken)
        {
            var validBaseParameters = ValidParameters(companyName, identity, correlationId) &&
                                      ValidParameters(skip, take, sortField);

            #region Validation
            // This is evaluated even when the base parameters have already failed, so these checks
            // still run. Within it, && short-circuits: the job id check runs only if the job/phase
            // combination passes RunTests, and the phase check runs only if the job id passes.
            var testRun = RunTests(IsJobPhaseCombinationValid(companyName, identity, correlationId, jobId, phaseId)) &&
                                    IsValidId(jobId, nameof(jobId)) &&
                                    IsValidPhaseId(phaseId, nameof(phaseId));
            #endregion
            if (validBaseParameters && testRun)
            {
                return _repository.GetManyTimeEntryAsync(companyName, identity, correlationId, skip, take, sortField, ascending, jobId, phaseId, cancellationToken);
            }
            return System.Threading.Tasks.Task.FromResult<IEnumerable<CostCode>>(null);
        }
    }
}
