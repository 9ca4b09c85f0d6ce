/*
 * Time-off settings repository contract. It adds one lookup that also takes the client's date,
 * beside the base reads.
 */
using NorveTor.WebApi.Core.Domain;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface ITimeOffSettingsRepository : IRepositoryBase<TimeOffSettings>
    {
        Task<TimeOffSettings> GetSingularAsync(string companyName, string identity, Guid correlationId, DateTime clientDate, CancellationToken cancellationToken = default(CancellationToken));
    }
}
