/*
 * Equipment service contract. It adds a paged time-entry listing for a company and identity, with
 * skip, take, a sort field and direction.
 */
using System;
using NorveTor.WebApi.Core.Domain;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IEquipmentService : IServiceBase<Equipment>
    {
        Task<IEnumerable<Equipment>> GetManyTimeEntryAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortFiels, bool ascending, CancellationToken cancellationToken = default(CancellationToken));
    }
}
