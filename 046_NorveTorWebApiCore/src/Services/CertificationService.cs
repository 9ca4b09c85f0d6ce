/*
 * Looks up one Certification for a company and identity through the repository, once the shared
 * parameter checks from the base class pass.
 */
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Interfaces;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Services
{
    public class CertificationService : ServiceBase<Certification>, ICertificationService
    {
        private readonly ICertificationRepository _repository;
        public CertificationService(ICertificationRepository repository,
                                        IConfiguration configuration)
            : base(repository, configuration)
        {
            _repository = repository;
        }

        /// <summary>
        /// Returns null when ValidParameters rejects the inputs, and Certification.Empty when the
        /// repository finds nothing, so callers can tell a rejected request from a missing record.
        /// </summary>
        public async Task<Certification> GetSingularAsync(string companyName, string identity, Guid correlationId, CancellationToken cancellationToken)
        {
            Certification result = null;
            if (ValidParameters(companyName, identity, correlationId))
            {
                result = await _repository.GetSingularAsync(companyName, identity, correlationId, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
                if (result == null)
                {
                    result = Certification.Empty;
                }
            }
            return result;
        }
    }
}
