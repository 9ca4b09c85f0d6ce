/*
 * Generic service contract that the domain services extend. It provides single and paged reads and
 * Normalize, which returns nothing, so any change lands on the passed object. A
 * ValidationEventHandler event reports validation through ValidationEventArgs.
 */
using NorveTor.WebApi.Core.Validation;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IServiceBase<TDomain> where TDomain : class
    {
        Task<TDomain> GetOneAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken));
        Task<IEnumerable<TDomain>> GetManyAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, CancellationToken cancellationToken = default(CancellationToken));
        void Normalize(TDomain domain);
        event EventHandler<ValidationEventArgs> ValidationEventHandler;
    }
}
