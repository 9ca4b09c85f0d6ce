/*
 * Implements IIdentityService by passing each call straight to the injected IIdentityRepository.
 * It converts between an email and an auth id within a company and role, and checks whether a
 * company exists. It adds no logic of its own.
 */
using NorveTor.WebApi.Core.Interfaces;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Infrastructure.Services
{
    public class IdentityService : IIdentityService
    {
        protected IIdentityRepository _identityRepository;

        public IdentityService(IIdentityRepository identityRepository) =>
            _identityRepository = identityRepository;

        /// <summary>
        /// ConfigureAwait(false) lets the continuation run without the captured synchronization
        /// context. The result and any exception from the repository come back unchanged.
        /// </summary>
        public async Task<string> GetEmailFromAuthIdAsync(string companyName, string role, string authid, CancellationToken cancellationToken = default) =>
            await _identityRepository.GetEmailFromAuthIdAsync(companyName, role, authid, cancellationToken).ConfigureAwait(false);

        public async Task<string> GetAuthIdFromEmailAsync(string companyName, string role, string email, CancellationToken cancellationToken = default) =>
            await _identityRepository.GetAuthIdFromEmailAsync(companyName, role, email, cancellationToken).ConfigureAwait(false);

        public async Task<bool> CompanyExists(string companyName, CancellationToken cancellationToken = default) =>
            await _identityRepository.CompanyExists(companyName, cancellationToken).ConfigureAwait(false);
    }
}
