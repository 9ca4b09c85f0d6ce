/*
 * Loads the time-off settings for a company and identity as of the client's date, after the base
 * parameter checks pass, and reports a missing record through a validation event.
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
    public class TimeOffSettingsService : ServiceBase<TimeOffSettings>, ITimeOffSettingsService
    {
        private readonly ITimeOffSettingsRepository _repository;

        public TimeOffSettingsService(ITimeOffSettingsRepository settingRepository, 
                                      IConfiguration configuration)
            : base(settingRepository, configuration)
        {
            _repository = settingRepository;
        }

        /// <summary>
        /// Null is returned both when the parameters are rejected and when nothing is found. Only
        /// the second case raises ItemNotFound[0], so callers that need to tell the two apart must
        /// watch the event.
        /// </summary>
        public async Task<TimeOffSettings> GetOneTimeEntryAsync(string companyName, string identity, Guid correlationId, DateTime clientDate, CancellationToken cancellationToken)
        {
            TimeOffSettings result = null;
            if (ValidParameters(companyName, identity, correlationId))
            {
                result = await _repository.GetSingularAsync(companyName, identity, correlationId, clientDate, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
                if (result == null)
                {
                    OnValidationEvent(FeedbackCode.ItemNotFound[0]);
                }
            }
            return result;
        }
    }
}
