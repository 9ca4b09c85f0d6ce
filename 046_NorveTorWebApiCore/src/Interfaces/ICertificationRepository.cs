/*
 * Certification repository contract. It adds one lookup that returns a single certification for a
 * company name and identity, carrying a correlation id.
 */
using NorveTor.WebApi.Core.Domain;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface ICertificationRepository : IRepositoryBase<Certification>
    {
        Task<Certification> GetSingularAsync(string companyName, string identity, Guid correlationId, CancellationToken cancellationToken = default(CancellationToken));
    }
}
