/*
 * Identity lookups within a company and role that turn an auth id into an email and an email into
 * an auth id. A separate check reports whether a company exists.
 */
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IIdentityRepository
    {
        Task<string> GetEmailFromAuthIdAsync(string companyName, string role, string authid, CancellationToken cancellationToken = default(CancellationToken));
        Task<string> GetAuthIdFromEmailAsync(string companyName, string role, string email, CancellationToken cancellationToken = default(CancellationToken));
        Task<bool> CompanyExists(string companyName, CancellationToken cancellationToken = default(CancellationToken));
    }
}
