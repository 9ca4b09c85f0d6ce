/*
 * EULA service contract. It adds a single-document lookup by language and checksum, taking no
 * company, identity or correlation id.
 */
using NorveTor.WebApi.Core.Domain;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IEULAService : IServiceBase<EULA>
    {
        Task<EULA> GetOneTimeEntryAsync(string language, string checksum, CancellationToken cancellationToken = default(CancellationToken));
    }
}
