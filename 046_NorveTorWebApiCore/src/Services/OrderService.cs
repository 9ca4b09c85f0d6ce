/*
 * Pages through orders for a field report. The request goes to the repository only when the
 * identity and paging parameters pass the base checks; otherwise the caller gets a completed task
 * with a null result.
 */
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Core.Validation;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Services
{
    public class OrderService : ServiceBase<Order>, IOrderService
    {
        private readonly IOrderRepository _repository;

        public Task<IEnumerable<Order>> GetManyAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, ulong fieldReportId, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (ValidParameters(companyName, identity, correlationId) &&
                ValidParameters(skip, take, sortField) )
            {
                // fieldReportId is passed through without any check here.
                return _repository.GetManyAsync(companyName, identity, correlationId, skip, take, sortField, ascending, fieldReportId, cancellationToken);
            }
            return Task.FromResult<IEnumerable<Order>>(null);
        }

        /// <summary>
        /// Internal, so only code in the same assembly, or in one granted access to its internals,
        /// can construct this public service.
        /// </summary>
        internal OrderService(IOrderRepository orderRepository, 
                              IConfiguration configuration)
            : base(orderRepository, configuration)
        {
            _repository = orderRepository;
        }
    }
}
