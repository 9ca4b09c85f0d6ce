/*
 * Runs job lookups through two repository query families, time entry and time review, each gated
 * by the inherited parameter checks. Single-item reads raise FeedbackCode.ItemNotFound through the
 * inherited validation event when the repository yields null. List reads return null with no event
 * when a check fails. A failed check gives a null result rather than an exception, so callers must
 * read both the return value and any raised events.
 */
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.SharedBetweenClientAndServer_v1;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Services
{
    public class JobService : ServiceBase<Job>, IJobService
    {
        private readonly IJobRepository jobRepository;

        /// <summary>
        /// The same repository goes to the base class and is also kept here as IJobRepository, so
        /// the job-specific query methods can be called.
        /// </summary>
        public JobService(IJobRepository jobRepository, IConfiguration configuration)
            : base(jobRepository, configuration)
        {
            this.jobRepository = jobRepository;
        }

        public async Task<Job> GetOneForRTEAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken)
        {
            Job retVal = null;

            // When ValidParameters fails, retVal stays null and the repository is never called.
            if (ValidParameters(companyName, identity, correlationId))
            {
                retVal = await jobRepository.GetOneTimeEntryAsync(companyName, identity, correlationId, id, cancellationToken).ConfigureAwait(false);

                // A null from the repository means no match, and id is passed to ItemNotFound for
                // the feedback text.
                if (retVal is null)
                {
                    OnValidationEvent(FeedbackCode.ItemNotFound[id]);
                }
            }

            return retVal;
        }

        public async Task<Job> GetOneForReviewerAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken)
        {
            Job retVal = null;

            if (ValidParameters(companyName, identity, correlationId))
            {
                retVal = await jobRepository.GetOneTimeReviewAsync(companyName, identity, correlationId, id, cancellationToken).ConfigureAwait(false);

                if (retVal is null)
                {
                    OnValidationEvent(FeedbackCode.ItemNotFound[id]);
                }
            }

            return retVal;
        }

        public async Task<IEnumerable<Job>> GetManyForRTEAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, CancellationToken cancellationToken)
        {
            IEnumerable<Job> retVal = null;

            // The second overload checks paging and sort arguments, and && short-circuits, so it
            // runs only after the identity checks pass. Whatever the repository returns is passed
            // back without a not-found event.
            if (ValidParameters(companyName, identity, correlationId) && ValidParameters(skip, take, sortField))
            {
                retVal = await jobRepository.GetManyTimeEntryAsync(companyName, identity, correlationId, skip, take, sortField, ascending, cancellationToken).ConfigureAwait(false);
            }

            return retVal;
        }

        public async Task<IEnumerable<Job>> GetManyForRTRAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, CancellationToken cancellationToken)
        {
            IEnumerable<Job> retVal = null;

            // Same guard as GetManyForRTEAsync, routed to the time-review query.
            if (ValidParameters(companyName, identity, correlationId) && ValidParameters(skip, take, sortField))
            {
                retVal = await jobRepository.GetManyTimeReviewAsync(companyName, identity, correlationId, skip, take, sortField, ascending, cancellationToken).ConfigureAwait(false);
            }

            return retVal;
        }
    }
}
