/*
 * Equipment repository contract. It adds a paged time-entry listing for a company and identity,
 * ordered by a sort field and direction.
 */
using System;
using NorveTor.WebApi.Core.Domain;
using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IEquipmentRepository : IRepositoryBase<Equipment>
    {
        Task<IEnumerable<Equipment>> GetManyTimeEntryAsync(string companyName, string identity, Guid CorrelationId, ulong skip, ulong take, string sortField, bool ascending, CancellationToken cancellationToken = default(CancellationToken));
    }
}
