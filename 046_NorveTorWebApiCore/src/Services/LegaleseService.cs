/*
 * Retrieves the legal text due for a company and identity, given the file time of the last
 * acceptance, and raises a not-found feedback code when the repository returns nothing.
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
    public class LegaleseService : ServiceBase<Legalese>, ILegaleseService
    {
        /// <summary>
        /// Not readonly, unlike the repository field in several sibling services, but it is
        /// assigned only in the constructor.
        /// </summary>
        private ILegaleseRepository _repository;
        public LegaleseService(ILegaleseRepository repository, 
                               IConfiguration configuration) 
            : base(repository, configuration)
        {
            _repository = repository;
        }

        /// <summary>
        /// Returns null in two cases. When ValidParameters rejects the inputs, this method raises
        /// no event of its own; when the repository finds nothing, it also raises ItemNotFound[0].
        /// </summary>
        public async Task<Legalese> GetOneTimeEntryAsync(string companyName, 
                                                         string identity, 
                                                         Guid correlationId, 
                                                         long lastAcceptanceFileTime, 
                                                         CancellationToken cancellationToken = default(CancellationToken))
        {
            Legalese result = null;
            if (ValidParameters(companyName, identity, correlationId))
            {
                result = await _repository.GetOneTimeEntryAsync(companyName, identity, correlationId, lastAcceptanceFileTime, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);

                if (result == null)
                {
                    OnValidationEvent(FeedbackCode.ItemNotFound[0]);
                }
            }

            return result;
        }
    }
}
