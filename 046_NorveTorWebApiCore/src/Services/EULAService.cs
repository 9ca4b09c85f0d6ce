/*
 * Fetches a EULA by language and checksum, and reports a not-found feedback code through the base
 * validation event when the repository returns nothing.
 */
using NorveTor.SharedBetweenClientAndServer_v1;
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Core.Validation;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Services
{
    public class EULAService : ServiceBase<EULA>, IEULAService
    {
        private IEULARepository _repository;
        public EULAService(IEULARepository repository, 
                               IConfiguration configuration) 
            : base(repository, configuration)
        {
            _repository = repository;
        }

        /// <summary>
        /// Unlike the other lookups in these services, no parameter validation runs first. A
        /// missing document is signalled with ItemNotFound[0] and is also returned to the caller as
        /// null.
        /// </summary>
        public async Task<EULA> GetOneTimeEntryAsync(string language,
                                                     string checksum,
                                                     CancellationToken cancellationToken)
        {
            var result = await _repository.GetOneTimeEntryAsync(language, checksum, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);

            if (result == null)
            {
                OnValidationEvent(FeedbackCode.ItemNotFound[0]);
            }
            

            return result;
        }
    }
}
