/*
 * Loads the settings that apply on the client's date for a company and identity, and flags a
 * missing record or an unusable pay period through base validation events.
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
    public class SettingsService : ServiceBase<Settings>, ISettingsService
    {
        private readonly ISettingsRepository _repository;

        public SettingsService(ISettingsRepository settingRepository, 
                               IConfiguration configuration)
            : base(settingRepository, configuration)
        {
            _repository = settingRepository;
        }

        public async Task<Settings> GetOneTimeEntryAsync(string companyName, string identity, Guid correlationId, DateTime clientDate, CancellationToken cancellationToken)
        {
            // Stays null when ValidParameters fails, and no event is raised here in that case.
            Settings result = null;
            if (ValidParameters(companyName, identity, correlationId))
            {
                result = await _repository.GetSingularAsync(companyName, identity, correlationId, clientDate, cancellationToken).ConfigureAwait(continueOnCapturedContext: false);

                // A result with an invalid pay period is still returned to the caller after
                // InvalidPayrollSetup is raised. The null check below cannot also fire, because
                // this branch requires a non-null result.
                if (result != null && !result.ValidPayPeriod)
                {
                    OnValidationEvent(FeedbackCode.InvalidPayrollSetup);
                }

                if (result == null)
                {
                    OnValidationEvent(FeedbackCode.ItemNotFound[0]);
                }
            }

            return result;
        }
    }
}
