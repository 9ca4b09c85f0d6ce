/*
 * Order service contract. It overloads the base GetManyAsync with a field report id after the
 * paging and sorting arguments.
 */
using NorveTor.WebApi.Core.Domain;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IOrderService : IServiceBase<Order>
    {
        Task<IEnumerable<Order>> GetManyAsync(string companyName, string identity, Guid correlationId,
            ulong skip, ulong take, string sortField, bool ascending, ulong fieldReportId, CancellationToken cancellationToken = default(CancellationToken));
    }
}
