/*
 * RSVP service contract. Beyond the base members, it exposes only invite acceptance, which returns
 * a bool.
 */
using NorveTor.WebApi.Core.Domain;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IRSVPService : IServiceBase<RSVP>
    {
        Task<bool> AcceptOneAsync(RSVP invite, string companyName, string authid, Guid correlationId, CancellationToken cancellationToken = default(CancellationToken));
    }
}
