/*
 * Phase repository contract. It adds a lookup of phases by a signed job id, taking no company,
 * identity or cancellation token.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using NorveTor.WebApi.Core.Domain;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IPhaseRepository : IRepositoryBase<Phase>
    {
        Task<IEnumerable<Phase>> GetByJobAsync(long jobId);
    }
}
