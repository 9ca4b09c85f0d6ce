/*
 * Accepts an invitation in a fixed sequence: the company name is checked first, then the
 * repository confirms that the account is enabled and that the payroll settings are usable, and
 * only then is the acceptance recorded.
 */
using NorveTor.SharedBetweenClientAndServer_v1;
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Interfaces;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Services
{
    public class RSVPService : ServiceBase<RSVP>, IRSVPService
    {
        private readonly IRSVPRepository _repository;
        /// <summary>
        /// Each failed repository check raises its own feedback code and stops before the later
        /// steps, so the repository's AcceptOneAsync never runs for a disabled account or bad
        /// settings. An invalid company name returns false without any event from this method.
        /// </summary>
        public async Task<bool> AcceptOneAsync(RSVP invite, string companyName, string authid, Guid correlationId, CancellationToken cancellationToken = default(CancellationToken))
        {
            if (IsCompanyNameValid(companyName))
            {
                if (!(await _repository.CheckEnabledAsync(invite, companyName, authid, correlationId, cancellationToken)))
                {
                    OnValidationEvent(FeedbackCode.AccountDisabled);
                    return false;
                }

                if (!(await _repository.CheckSettingsAsync(invite, companyName, authid, correlationId, cancellationToken)))
                {
                    OnValidationEvent(FeedbackCode.InvalidPayrollSetup);
                    return false;
                }

                var response = await _repository.AcceptOneAsync(invite, companyName, authid, correlationId, cancellationToken);
                if (!response)
                {
                    OnValidationEvent(FeedbackCode.InvitationDeclined);
                }
                return response;
            }
            return false;
        }

        internal RSVPService(IRSVPRepository repository, 
                             IConfiguration configuration)
            : base(repository, configuration)
        {
            _repository = repository;
        }
    }
}
