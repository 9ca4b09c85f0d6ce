/*
 * Identity service contract within a company and role. It converts between auth id and email in
 * both directions and checks whether a company exists.
 */
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Interfaces
{
    public interface IIdentityService
    {
        Task<string> GetEmailFromAuthIdAsync(string companyName, string role, string authid, CancellationToken cancellationToken = default(CancellationToken));
        Task<string> GetAuthIdFromEmailAsync(string companyName, string role, string authid, CancellationToken cancellationToken = default(CancellationToken));
        Task<bool> CompanyExists(string companyName, CancellationToken cancellationToken = default(CancellationToken));
    }
}
