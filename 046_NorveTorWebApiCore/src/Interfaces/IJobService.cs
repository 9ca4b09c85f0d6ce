/*
 * Job service contract. It offers single and paged job lookups for RTE and for a reviewer side,
 * alongside the base reads, Normalize and the validation event.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using NorveTor.WebApi.Core.Domain;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IJobService : IServiceBase<Job>
    {
        Task<Job> GetOneForRTEAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// This has the same parameters as GetOneForRTEAsync: company, identity, correlation id and
        /// the job id.
        /// </summary>
        Task<Job> GetOneForReviewerAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken));

        Task<IEnumerable<Job>> GetManyForRTEAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// GetManyForRTRAsync takes the same paging and sorting arguments as GetManyForRTEAsync.
        /// </summary>
        Task<IEnumerable<Job>> GetManyForRTRAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, CancellationToken cancellationToken = default(CancellationToken));
    }
}
