/*
 * Time card repository contract. It groups operations into three paths: time entry (read, insert,
 * update, delete), time off (read), and time review (read, update, accept, reject). Every call is
 * scoped by company name, identity and correlation id.
 */
using System;
using NorveTor.WebApi.Core.Domain;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Threading;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface ITimeCardRepository : IRepositoryBase<TimeCard>
    {
        Task<TimeCard> GetOneTimeEntryAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// startDate and endDate are nullable, so the listed range may be open on either end.
        /// </summary>
        Task<IEnumerable<TimeCard>> GetManyTimeEntryAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, DateTime? startDate, DateTime? endDate, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// The time-off reads take the same arguments as the time-entry reads.
        /// </summary>
        Task<TimeCard> GetOneTimeOffAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken));
        Task<IEnumerable<TimeCard>> GetManyTimeOffAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, DateTime? startDate, DateTime? endDate, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Update and insert return a time card, while delete returns only a bool.
        /// </summary>
        Task<TimeCard> UpdateOneTimeEntryAsync(string companyName, string identity, Guid correlationId, TimeCard item, CancellationToken cancellationToken = default(CancellationToken));
        Task<TimeCard> InsertOneTimeEntryAsync(string companyName, string identity, Guid correlationId, TimeCard item, CancellationToken cancellationToken = default(CancellationToken));
        Task<bool> DeleteOneTimeEntryAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken));


        Task<TimeCard> GetOneTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Unlike the time-entry listing, both dates here are required, and job is an optional
        /// signed long.
        /// </summary>
        Task<IEnumerable<TimeCard>> GetManyTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, DateTime startDate, DateTime endDate, long? job, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// The review update takes the card id separately from the item.
        /// </summary>
        Task<TimeCard> UpdateOneTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong id, TimeCard item, CancellationToken cancellationToken = default(CancellationToken));

        Task<TimeCard> AcceptOneTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken));
        /// <summary>
        /// Rejection carries a rejection note, while acceptance takes only the id.
        /// </summary>
        Task<TimeCard> RejectOneTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong id, string rejectionNote, CancellationToken cancellationToken = default(CancellationToken));
    }
}
