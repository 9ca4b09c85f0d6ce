/*
 * Validates time card reads, writes, deletes and review actions, then routes them to
 * ITimeCardRepository. Writes first fill defaults via Normalize. They then combine the inherited
 * parameter checks with async cost code, job/phase and equipment checks handed to RunTests, plus
 * date range and hours limits, and reach the repository only when these pass. Failures surface as
 * OnValidationEvent calls and a null or false result, not exceptions, except that a null item
 * throws. Non-async methods return the repository task directly, so its faults reach the caller
 * when it awaits.
 */
using NorveTor.SharedBetweenClientAndServer_v1;
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Exceptions;
using NorveTor.WebApi.Core.Helpers;
using NorveTor.WebApi.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Core.Services
{
    public class TimeCardService : ServiceBase<TimeCard>, ITimeCardService
    {
        private readonly ITimeCardRepository _repository;

        /// <summary>
        /// The repository is passed to the base class and also kept typed as ITimeCardRepository
        /// for the time card specific queries.
        /// </summary>
        public TimeCardService(ITimeCardRepository repository, IConfiguration configuration)
            : base(repository, configuration)
        {
            _repository = repository;
        }

        /// <summary>
        /// Returns null without touching the repository when the parameters fail; a null repository
        /// result raises ItemNotFound for id.
        /// </summary>
        public async Task<TimeCard> GetOneTimeEntryAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken)
        {
            TimeCard retVal = null;

            if (ValidParameters(companyName, identity, correlationId))
            {
                retVal = await _repository.GetOneTimeEntryAsync(companyName, identity, correlationId, id, cancellationToken).ConfigureAwait(false);

                if (retVal is null)
                {
                    OnValidationEvent(FeedbackCode.ItemNotFound[id]);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Not async: it returns a completed null task when any check fails, otherwise the
        /// repository's own task unawaited, so repository exceptions appear only when the caller
        /// awaits.
        /// </summary>
        public Task<IEnumerable<TimeCard>> GetManyTimeEntryAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, DateTime? startDate, DateTime? endDate, CancellationToken cancellationToken)
        {
            Task<IEnumerable<TimeCard>> retVal = Task.FromResult((IEnumerable<TimeCard>)null);

            // This is computed before the date defaults, but the date checks below still run when
            // it is false, because they are separate statements.
            bool success = ValidParameters(companyName, identity, correlationId) && ValidParameters(skip, take, sortField);

            // A missing start or end becomes InvalidDateException.MinDate or MaxDate, so an open
            // bound means the widest allowed range and both nullables hold values before the
            // checks.
            if (startDate == null) { startDate = InvalidDateException.MinDate; }
            if (endDate == null) { endDate = InvalidDateException.MaxDate; }

            // && stops at the first failing check: an invalid startDate skips the endDate and
            // ordering checks.
            bool datesValid = IsDateValid(startDate, nameof(startDate)) && IsDateValid(endDate, nameof(endDate)) && AreDatesChronological(startDate, endDate, nameof(startDate), nameof(endDate));

            if (success && datesValid)
            {
                retVal = _repository.GetManyTimeEntryAsync(companyName, identity, correlationId, skip, take, sortField, ascending, startDate, endDate, cancellationToken);
            }

            return retVal;
        }

        /// <summary>
        /// Same flow as GetOneTimeEntryAsync, against the time-off query.
        /// </summary>
        public async Task<TimeCard> GetOneTimeOffAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken)
        {
            TimeCard retVal = null;

            if (ValidParameters(companyName, identity, correlationId))
            {
                retVal = await _repository.GetOneTimeOffAsync(companyName, identity, correlationId, id, cancellationToken).ConfigureAwait(false);

                if (retVal is null)
                {
                    OnValidationEvent(FeedbackCode.ItemNotFound[id]);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Same validation and date-defaulting flow as GetManyTimeEntryAsync, routed to the
        /// time-off query.
        /// </summary>
        public Task<IEnumerable<TimeCard>> GetManyTimeOffAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, DateTime? startDate, DateTime? endDate, CancellationToken cancellationToken)
        {
            Task<IEnumerable<TimeCard>> retVal = Task.FromResult((IEnumerable<TimeCard>)null);

            bool success = ValidParameters(companyName, identity, correlationId) && ValidParameters(skip, take, sortField);

            if (startDate == null) { startDate = InvalidDateException.MinDate; }

            if (endDate == null) { endDate = InvalidDateException.MaxDate; }

            bool datesValid = IsDateValid(startDate, nameof(startDate)) && IsDateValid(endDate, nameof(endDate)) && AreDatesChronological(startDate, endDate, nameof(startDate), nameof(endDate));

            if (success && datesValid)
            {
                retVal = _repository.GetManyTimeOffAsync(companyName, identity, correlationId, skip, take, sortField, ascending, startDate, endDate, cancellationToken);
            }

            return retVal;
        }

        public async Task<TimeCard> PostTimeEntryAsync(string companyName, string identity, Guid correlationId, TimeCard item, CancellationToken cancellationToken = default)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            bool success = ValidParameters(companyName, identity, correlationId);

            // Normalize mutates the caller's item before validation and runs even when the
            // parameter check failed, so the validators see non-null strings and a set CombGUID.
            Normalize(item);

            // The three async checks start as arguments before RunTests sees them. &&
            // short-circuits, so the date range and total hours checks run only when RunTests
            // returns true. &= still evaluates the whole right side even if the parameter check
            // failed.
            success &= RunTests(IsTimeCardValidForCostCode(companyName, identity, correlationId, item), IsJobPhaseCombinationValid(companyName, identity, correlationId, item.JobId, item.PhaseId), IsTimeCardValidForEquipment(companyName, identity, correlationId, item)) && IsTimeCardDateInValidRange(item.Date) && IsTimeCardTotalHoursValid(item.TotalHours);

            TimeCard retVal = null;

            if (success)
            {
                // Only ExceptionBase from the insert is caught and turned into a validation event
                // carrying its message; other exceptions propagate to the caller.
                try
                {
                    retVal = await _repository.InsertOneTimeEntryAsync(companyName, identity, correlationId, item, cancellationToken).ConfigureAwait(false);
                }
                catch (ExceptionBase kbex)
                {
                    OnValidationEvent(kbex.Message);
                }

                // Also reached after a caught exception, so an insert failing with ExceptionBase
                // reports two events: the exception message, then InsertFailed.
                if (retVal is null)
                {
                    OnValidationEvent(FeedbackCode.InsertFailed);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Same validation sequence as PostTimeEntryAsync, but the update task is returned
        /// unawaited, so a null result from it raises no event.
        /// </summary>
        public Task<TimeCard> PutOneTimeEntryAsync(string companyName, string identity, Guid correlationId, TimeCard item, CancellationToken cancellationToken)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            bool success = ValidParameters(companyName, identity, correlationId);

            Normalize(item);

            success &= RunTests(IsTimeCardValidForCostCode(companyName, identity, correlationId, item), IsJobPhaseCombinationValid(companyName, identity, correlationId, item.JobId, item.PhaseId), IsTimeCardValidForEquipment(companyName, identity, correlationId, item)) && IsTimeCardDateInValidRange(item.Date) && IsTimeCardTotalHoursValid(item.TotalHours);

            return (success == false ? Task.FromResult((TimeCard)null) : _repository.UpdateOneTimeEntryAsync(companyName, identity, correlationId, item, cancellationToken));
        }

        public async Task<bool> DeleteOneTimeEntryAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default)
        {
            // Both the ownership task and the deletable-status task are created here, so both
            // repository queries are issued before RunTests combines their results.
            bool success = RunTests(IsTimeCardOwnedByEmployee_TimeEntry(companyName, identity, correlationId, id), CanTimeCardBeDeleted(companyName, identity, correlationId, id));

            bool retVal = false;

            if (success)
            {
                retVal = await _repository.DeleteOneTimeEntryAsync(companyName, identity, correlationId, id, cancellationToken).ConfigureAwait(false);

                // A false from the repository is reported as not found for id.
                if (!retVal)
                {
                    OnValidationEvent(FeedbackCode.ItemNotFound[id]);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Same flow as GetOneTimeEntryAsync, against the time-review query.
        /// </summary>
        public async Task<TimeCard> GetOneTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken)
        {
            TimeCard retVal = null;

            if (ValidParameters(companyName, identity, correlationId))
            {
                retVal = await _repository.GetOneTimeReviewAsync(companyName, identity, correlationId, id, cancellationToken).ConfigureAwait(false);

                if (retVal is null)
                {
                    OnValidationEvent(FeedbackCode.ItemNotFound[id]);
                }
            }

            return retVal;
        }

        public Task<IEnumerable<TimeCard>> GetManyTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, DateTime? startDate, DateTime? endDate, long? job, CancellationToken cancellationToken)
        {
            Task<IEnumerable<TimeCard>> retVal = Task.FromResult((IEnumerable<TimeCard>)null);

            bool success = ValidParameters(companyName, identity, correlationId);

            if (startDate == null) { startDate = InvalidDateException.MinDate; }

            if (endDate == null) { endDate = InvalidDateException.MaxDate; }

            bool datesValid = IsDateValid(startDate, nameof(startDate)) && IsDateValid(endDate, nameof(endDate)) && AreDatesChronological(startDate, endDate, nameof(startDate), nameof(endDate));

            if (success && datesValid)
            {
                // Reading startDate.Value and endDate.Value cannot throw, because both nullables
                // were filled above. job is forwarded as given, null included.
                retVal = _repository.GetManyTimeReviewAsync(companyName, identity, correlationId, skip, take, sortField, ascending, startDate.Value, endDate.Value, job, cancellationToken);
            }

            return retVal;
        }

        /// <summary>
        /// Review updates run the three lookup checks but not the date range or total hours limits
        /// used by time entry writes. The item's own Id selects the record to update.
        /// </summary>
        public Task<TimeCard> PutOneTimeReviewAsync(string companyName, string identity, Guid correlationId, TimeCard item, CancellationToken cancellationToken)
        {
            if (item is null)
            {
                throw new ArgumentNullException(nameof(item));
            }

            bool success = ValidParameters(companyName, identity, correlationId);

            Normalize(item);

            success &= RunTests(IsTimeCardValidForCostCode(companyName, identity, correlationId, item), IsJobPhaseCombinationValid(companyName, identity, correlationId, item.JobId, item.PhaseId), IsTimeCardValidForEquipment(companyName, identity, correlationId, item));

            return (success == false ? Task.FromResult((TimeCard)null) : _repository.UpdateOneTimeReviewAsync(companyName, identity, correlationId, item.Id, item, cancellationToken));
        }

        /// <summary>
        /// Accepting goes straight to the repository once parameters pass; a null result is
        /// reported as ItemNotFound for id.
        /// </summary>
        public async Task<TimeCard> AcceptOneTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default)
        {
            bool success = ValidParameters(companyName, identity, correlationId);

            TimeCard retVal = null;

            if (success)
            {
                retVal = await _repository.AcceptOneTimeReviewAsync(companyName, identity, correlationId, id, cancellationToken);

                if (retVal is null)
                {
                    OnValidationEvent(FeedbackCode.ItemNotFound[id]);
                }
            }

            return retVal;
        }

        /// <summary>
        /// rejectionNote is forwarded to the repository as given, with no check on it here.
        /// </summary>
        public async Task<TimeCard> RejectOneTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong id, string rejectionNote, CancellationToken cancellationToken = default)
        {
            bool success = ValidParameters(companyName, identity, correlationId);

            TimeCard retVal = null;

            if (success)
            {
                retVal = await _repository.RejectOneTimeReviewAsync(companyName, identity, correlationId, id, rejectionNote, cancellationToken);

                if (retVal is null)
                {
                    OnValidationEvent(FeedbackCode.ItemNotFound[id]);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Mutates item in place. An empty CombGUID gets a new value from CombGuid.NewCombGuid, and
        /// each listed string property that is null is set to string.Empty, while non-null values
        /// are left unchanged. The item write paths call this before validating.
        /// </summary>
        public override void Normalize(TimeCard item)
        {
            item.CombGUID = (item.CombGUID == Guid.Empty ? CombGuid.NewCombGuid() : item.CombGUID);
            item.ApprovedBy = (item.ApprovedBy ?? string.Empty);
            item.CompanyId = (item.CompanyId ?? string.Empty);
            item.CostCodeName = (item.CostCodeName ?? string.Empty);
            item.EmployeeFirstName = (item.EmployeeFirstName ?? string.Empty);
            item.EmployeeLastName = (item.EmployeeLastName ?? string.Empty);
            item.EmployeeMiddleInitial = (item.EmployeeMiddleInitial ?? string.Empty);
            item.EmployeeCompositeName = (item.EmployeeCompositeName ?? string.Empty);
            item.EquipmentName = (item.EquipmentName ?? string.Empty);
            item.JobName = (item.JobName ?? string.Empty);
            item.Notes = (item.Notes ?? string.Empty);
            item.PhaseName = (item.PhaseName ?? string.Empty);
            item.RejectedReason = (item.RejectedReason ?? string.Empty);
            item.StatusDescription = (item.StatusDescription ?? string.Empty);
            item.SubmittedBy = (item.SubmittedBy ?? string.Empty);
            item.CertificationNotes = (item.CertificationNotes ?? string.Empty);
        }

        /// <summary>
        /// Delegates to the bounded IsDateValid overload, using InvalidDateException.MinDate and
        /// MaxDate as limits, the same bounds the list reads use as defaults.
        /// </summary>
        private bool IsTimeCardDateInValidRange(DateTime date)
        {
            return IsDateValid(date, nameof(date), InvalidDateException.MinDate, InvalidDateException.MaxDate);
        }

        /// <summary>
        /// A cost code id at or above _repository.MinId must pass _repository.Exists. Without such
        /// a cost code, a job or equipment id at or above MinId is rejected. Example: CostCodeId
        /// null and JobId equal to MinId gives CostCodeRequiredForJobOrEquipment, while all three
        /// ids absent passes.
        /// </summary>
        private async Task<bool> IsTimeCardValidForCostCode(string companyName, string identity, Guid correlationId, TimeCard card)
        {
            bool success = false;
            bool costCodeValid = false;

            // A CostCodeId below MinId is treated like no cost code and falls through to the
            // else-if test.
            if (card.CostCodeId.HasValue && card.CostCodeId.Value >= _repository.MinId)
            {
                costCodeValid = await _repository.Exists("dbo", "cstcde", card.CostCodeId.Value, companyName, identity, correlationId).ConfigureAwait(false);
                if (costCodeValid == false)
                {
                    OnValidationEvent(FeedbackCode.InvalidCostCode[card.CostCodeId]);
                    return success;
                }
            }

            else if (card.JobId.HasValue && card.JobId.Value >= _repository.MinId || (card.EquipmentId.HasValue && card.EquipmentId.Value >= _repository.MinId))
            {
                // Reached when the preceding condition holds without a usable cost code. Because
                // && binds tighter than ||, it groups as (job set and at least MinId) ||
                // (equipment set and at least MinId).
                OnValidationEvent(FeedbackCode.CostCodeRequiredForJobOrEquipment);
                return success;
            }

            success = true;

            return success;
        }

        /// <summary>
        /// Equipment is optional. When present, its id must be at least MinId, a job id at or above
        /// MinId is required, and it must pass _repository.Exists, with checks stopping at the
        /// first failure. Example: EquipmentId set and JobId null gives JobRequiredForEquipment
        /// without a repository call.
        /// </summary>
        private async Task<bool> IsTimeCardValidForEquipment(string companyName, string identity, Guid correlationId, TimeCard card)
        {
            bool success = false;
            bool equipmentValid = false;

            if (card.EquipmentId.HasValue)
            {
                if (card.EquipmentId.Value < _repository.MinId)
                {
                    OnValidationEvent(FeedbackCode.InvalidEquipment[card.EquipmentId]);
                    return success;
                }
                else if (!card.JobId.HasValue || card.JobId.Value < _repository.MinId)
                {
                    OnValidationEvent(FeedbackCode.JobRequiredForEquipment);
                    return success;
                }
                else
                {
                    equipmentValid = await _repository.Exists("dbo", "eqpmnt", card.EquipmentId.Value, companyName, identity, correlationId).ConfigureAwait(false);
                    if (equipmentValid == false)
                    {
                        OnValidationEvent(FeedbackCode.InvalidEquipment[card.EquipmentId]);
                        return success;
                    }
                }
            }

            success = true;

            return success;
        }

        /// <summary>
        /// Accepted values run from -24 exclusive to 24 inclusive, zero excluded. For example, 24
        /// and -23.5 pass, 0 is reported as a missing parameter, and 24.25 or -24 is reported as
        /// InvalidTotalHours with the limits -24 and 24.
        /// </summary>
        private bool IsTimeCardTotalHoursValid(decimal totalHours)
        {
            bool success = false;

            if (totalHours == 0M)
            {
                OnValidationEvent(FeedbackCode.MissingParameter[nameof(totalHours)]);
                return success;
            }

            else if (totalHours > 24M || totalHours <= -24M)
            {
                OnValidationEvent(FeedbackCode.InvalidTotalHours[totalHours, -24, 24]);
                return success;
            }

            success = true;

            return success;
        }

        /// <summary>
        /// Wraps the repository ownership query and adds TimeCardNotOwnedByEmployee with id and
        /// identity when it returns false.
        /// </summary>
        private async Task<bool> IsTimeCardOwnedByEmployee_TimeEntry(string companyName, string identity, Guid correlationId, ulong id)
        {
            bool success = await _repository.IsTimeCardOwnedByEmployee_TimeEntry(companyName, identity, correlationId, id).ConfigureAwait(false);

            if (!success)
            {
                OnValidationEvent(FeedbackCode.TimeCardNotOwnedByEmployee[id, identity]);
            }

            return success;
        }

        /// <summary>
        /// Wraps the repository status query and adds InvalidTimeCardStatusForDelete for id when
        /// deletion is not allowed.
        /// </summary>
        private async Task<bool> CanTimeCardBeDeleted(string companyName, string identity, Guid correlationId, ulong id)
        {
            bool retVal = await _repository.CanTimeCardBeDeleted(companyName, identity, correlationId, id).ConfigureAwait(false);

            if (!retVal)
            {
                OnValidationEvent(FeedbackCode.InvalidTimeCardStatusForDelete[id]);
            }

            return retVal;
        }
    }
}
