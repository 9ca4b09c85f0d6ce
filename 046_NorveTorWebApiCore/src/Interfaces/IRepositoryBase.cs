/*
 * Generic data-access contract that the domain repositories extend. It covers single and paged
 * reads by company, identity and correlation id, existence and time-card checks, and read-only
 * metadata for ordering columns and an id range.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IRepositoryBase<TDomain> where TDomain : class
    {
        Task<TDomain> GetOneAsync(string companyName, string identity, Guid correlationId, ulong Id, CancellationToken cancellationToken = default(CancellationToken));
        Task<IEnumerable<TDomain>> GetManyAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, CancellationToken cancellationToken = default(CancellationToken));


        Task<bool> Exists(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellation = default(CancellationToken));
        /// <summary>
        /// Existence check against any schema and table, matching Id in the column columnName,
        /// which defaults to "recnum". Id is decimal, so it also fits CostCode ids.
        /// </summary>
        Task<bool> Exists(string schema, string table, decimal Id, string companyName, string identity, Guid correlationId, CancellationToken cancellationToken = default(CancellationToken), string columnName = "recnum");
        /// <summary>
        /// These checks are keyed by ids and return bools. They sit on every repository that
        /// extends this interface, whatever its domain type.
        /// </summary>
        Task<bool> IsJobPhaseCombinationValid(string companyName, string identity, Guid correlationId, ulong jobId, ulong phaseId, CancellationToken cancellationToken = default(CancellationToken));
        Task<bool> IsTimeCardOwnedByEmployee_TimeEntry(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken));
        Task<bool> CanTimeCardBeDeleted(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// Read-only metadata: the column names used for ordering, a single string form of them,
        /// and minimum and maximum ids as UInt64.
        /// </summary>
        string[] OrderByColumnNames { get; }
        string OrderByColumnsDisplay { get; }
        UInt64 MinId { get; }
        UInt64 MaxId { get; }
    }
}
