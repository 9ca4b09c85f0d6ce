/*
 * Cost code service contract. It adds a paged, sorted time-entry listing filtered by job id and
 * phase id, with the same parameters as the repository method.
 */
using System;
using NorveTor.WebApi.Core.Domain;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface ICostCodeService : IServiceBase<CostCode>
    {
        Task<IEnumerable<CostCode>> GetManyTimeEntryAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, ulong JobId, ulong PhaseId, CancellationToken cancellationToken = default(CancellationToken));
    }
}
