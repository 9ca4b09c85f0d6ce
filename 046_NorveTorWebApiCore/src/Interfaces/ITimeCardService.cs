/*
 * Time card service contract. It mirrors the repository's time-entry, time-off and time-review
 * paths, naming writes Post and Put. All calls are scoped by company name, identity and
 * correlation id.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using NorveTor.WebApi.Core.Domain;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface ITimeCardService : IServiceBase<TimeCard>
    {
        Task<TimeCard> GetOneTimeEntryAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Both dates are nullable, so the listing range may be open on either end.
        /// </summary>
        Task<IEnumerable<TimeCard>> GetManyTimeEntryAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, DateTime? startDate, DateTime? endDate, CancellationToken cancellationToken = default(CancellationToken));

        Task<TimeCard> GetOneTimeOffAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken));
        Task<IEnumerable<TimeCard>> GetManyTimeOffAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, DateTime? startDate, DateTime? endDate, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Post adds a time-entry card and Put changes one. Each returns a time card, and the id
        /// comes from the item.
        /// </summary>
        Task<TimeCard> PostTimeEntryAsync(string companyName, string identity, Guid correlationId, TimeCard item, CancellationToken cancellationToken = default(CancellationToken));
        Task<TimeCard> PutOneTimeEntryAsync(string companyName, string identity, Guid correlationId, TimeCard item, CancellationToken cancellationToken = default(CancellationToken));
        Task<bool> DeleteOneTimeEntryAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken));

        Task<TimeCard> GetOneTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Here both dates are nullable, whereas the repository's review listing takes required
        /// dates. job is an optional signed long.
        /// </summary>
        Task<IEnumerable<TimeCard>> GetManyTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, DateTime? startDate, DateTime? endDate, long? job, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// The review update takes only the item, with no separate id argument.
        /// </summary>
        Task<TimeCard> PutOneTimeReviewAsync(string companyName, string identity, Guid correlationId, TimeCard item, CancellationToken cancellationToken = default(CancellationToken));

        Task<TimeCard> AcceptOneTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Rejection takes a rejection note, while acceptance needs only the card id.
        /// </summary>
        Task<TimeCard> RejectOneTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong id, string rejectionNote, CancellationToken cancellationToken = default(CancellationToken));
    }
}
