/*
 * Legalese repository contract. It adds one lookup keyed by company name, identity and the last
 * acceptance time, passed as a long file time.
 */
using NorveTor.WebApi.Core.Domain;
using System.Threading;
using System.Threading.Tasks;
using System;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface ILegaleseRepository : IRepositoryBase<Legalese>
    {
        Task<Legalese> GetOneTimeEntryAsync(string companyName, string identity, Guid correlationId, long lastAcceptanceFileTime, CancellationToken cancellationToken = default(CancellationToken));
    }
}
