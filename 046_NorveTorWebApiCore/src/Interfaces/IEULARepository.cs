/*
 * EULA repository contract. It adds a single-document lookup keyed only by language and checksum,
 * with no company or identity.
 */
using NorveTor.WebApi.Core.Domain;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IEULARepository : IRepositoryBase<EULA>
    {
        Task<EULA> GetOneTimeEntryAsync(string language, string checksum, CancellationToken cancellationToken = default(CancellationToken));
    }
}
