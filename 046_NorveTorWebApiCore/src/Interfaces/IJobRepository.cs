/*
 * Job repository contract. It adds single and paged job lookups in two forms, time entry and time
 * review, each scoped by company name, identity and correlation id.
 */
using NorveTor.WebApi.Core.Domain;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IJobRepository : IRepositoryBase<Job>
    {
        /// <summary>
        /// Id is the job id to fetch. The time-entry and time-review single lookups take identical
        /// arguments.
        /// </summary>
        Task<Job> GetOneTimeEntryAsync(string companyName, string identity, Guid correlationId, ulong Id, CancellationToken cancellationToken = default(CancellationToken));
        Task<Job> GetOneTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong Id, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// skip and take select the page, and sortField with ascending set the order. Both paged
        /// methods take the same arguments.
        /// </summary>
        Task<IEnumerable<Job>> GetManyTimeEntryAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, CancellationToken cancellationToken = default(CancellationToken));

        Task<IEnumerable<Job>> GetManyTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, CancellationToken cancellationToken = default(CancellationToken));
    }
}
