/*
 * Time-off settings service contract. It adds one time-entry lookup keyed by company name,
 * identity, correlation id and the client's date.
 */
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Validation;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface ITimeOffSettingsService : IServiceBase<TimeOffSettings>
    {
        Task<TimeOffSettings> GetOneTimeEntryAsync(string companyName, string identity, Guid correlationId, DateTime clientDate, CancellationToken cancellationToken = default(CancellationToken));
    }
}
