/*
 * Certification service contract. Beside the base service members, it offers one lookup of a
 * single certification by company name, identity and correlation id.
 */
using NorveTor.WebApi.Core.Domain;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface ICertificationService : IServiceBase<Certification>
    {
        Task<Certification> GetSingularAsync(string companyName, string identity, Guid correlationId, CancellationToken cancellationToken = default(CancellationToken));
    }
}
