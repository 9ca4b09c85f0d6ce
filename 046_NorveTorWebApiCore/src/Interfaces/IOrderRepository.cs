/*
 * Order repository contract. It adds an overload of the base GetManyAsync with one extra argument,
 * a field report id, after the usual paging and sorting arguments.
 */
using NorveTor.WebApi.Core.Domain;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IOrderRepository : IRepositoryBase<Order>
    {
        Task<IEnumerable<Order>> GetManyAsync(string companyName, string identity, Guid correlationId,
            ulong skip, ulong take, string sortfield, bool ascending, ulong fieldReportId, CancellationToken cancellationtoken = default(CancellationToken));
    }
}
