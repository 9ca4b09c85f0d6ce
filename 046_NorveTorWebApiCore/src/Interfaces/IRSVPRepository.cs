/*
 * RSVP repository contract. It adds three operations on an invite for a company and auth id: check
 * whether it is enabled, accept it, and check its settings. Each returns a bool.
 */
using NorveTor.WebApi.Core.Domain;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IRSVPRepository : IRepositoryBase<RSVP>
    {
        Task<bool> CheckEnabledAsync(RSVP invite, string companyName, string authid, Guid correlationId, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Acceptance has the same inputs as the two checks around it: the invite, company, auth id
        /// and correlation id.
        /// </summary>
        Task<bool> AcceptOneAsync(RSVP invite, string companyName, string authid, Guid correlationId, CancellationToken cancellationToken = default(CancellationToken));
        Task<bool> CheckSettingsAsync(RSVP invite, string companyName, string authid, Guid correlationId, CancellationToken cancellationToken = default(CancellationToken));
    }
}
