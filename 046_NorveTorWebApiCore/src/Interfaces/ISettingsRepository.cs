/*
 * Settings repository contract. It adds one settings lookup that also takes the client's date,
 * beside the base reads.
 */
using NorveTor.WebApi.Core.Domain;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface ISettingsRepository : IRepositoryBase<Settings>
    {
        Task<Settings> GetSingularAsync(string companyName, string identity, Guid correlationId, DateTime clientDate, CancellationToken cancellationToken = default(CancellationToken));
    }
}
