/*
 * Legalese service contract. It adds one lookup by company name, identity, correlation id and the
 * last acceptance time given as a long.
 */
using NorveTor.WebApi.Core.Domain;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface ILegaleseService : IServiceBase<Legalese>
    {
        Task<Legalese> GetOneTimeEntryAsync(string companyName, string identity, Guid correlationId, long lastAcceptanceFileTime, CancellationToken cancellationToken = default(CancellationToken));
    }
}
