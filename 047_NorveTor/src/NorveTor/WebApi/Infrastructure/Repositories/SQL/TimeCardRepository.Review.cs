/*
 * Reads time cards awaiting review and records a reviewer's accept or reject decision on them.
 * Every SQL batch first switches to the database user mapped from the caller's identity with
 * EXECUTE AS USER. It then keeps only cards whose job (actrec) lists the caller as reviewer in
 * rtervw, whose status is 1 and whose rvwdby is empty. The reads hand their batch to GetOneAsync
 * or GetManyAsync from the base class. Accept and reject run an UPDATE followed by a SELECT of the
 * same card inside one explicit transaction and pass that batch to InsertOneAsync. Rows are turned
 * into TimeCard objects by CtorTimeCard, which is shared with the employee-side queries.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Exceptions;
using NorveTor.WebApi.Core.Interfaces;

namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
	public partial class TimeCardRepository : RepositoryBase<TimeCard>, ITimeCardRepository
	{
		/// <summary>
		/// Returns one card for review, found by its record number, and only while it is still
		/// waiting for review by the caller. The SQL filters on status 1 and an empty rvwdby, so a
		/// card that has already been accepted or rejected yields no row here.
		/// </summary>
		public Task<TimeCard> GetOneTimeReviewAsync( string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default )
		{
			// identity must be present before it is bound. The id must lie between 1 and
			// long.MaxValue because the ulong argument is compared against a bigint recnum.
			MissingParameterException.Check( nameof(identity), identity );
			InvalidIdException.Check( nameof(id), id, 1, long.MaxValue );

			var parameters = new CommandParameters();
			parameters.SetParameter( nameof(identity), identity );
			// Bound as "Id" to match the @Id placeholder in the WHERE clause below.
			parameters.SetParameter( nameof(TimeCard.Id), id );

			// Job is a LEFT JOIN, but the WHERE clause compares [Job].[rtervw]. A card whose
			// jobnum has no actrec row therefore drops out, because that comparison on a
			// NULL-extended row is not true. COALESCE treats a NULL rvwdby and an empty one alike
			// as "not yet reviewed".
			string sourceStatement = @"
EXECUTE AS USER = [RTR].[RemoteUser](@identity);

SELECT
	DB_NAME()			[CompanyId],
	[TimeCard].[_idnum] [CombGUID],
	[TimeCard].[recnum] [Id],
	[TimeCard].[paydte] [Date],
	[TimeCard].[empnum] [EmployeeId],
    [Employee].[fstnme] [EmployeeFirstName],
	[Employee].[lstnme] [EmployeeLastName],
	[Employee].[midini] [EmployeeMiddleInitial],
	[Employee].[fullst] [EmployeeCompositeName],
	[TimeCard].[jobnum] [JobId],
	[Job].[jobnme]		[JobName],
	[TimeCard].[phsnum] [PhaseId],
	[Phase].[phsnme]	[PhaseName],
	[TimeCard].[cstcde] [CostCodeId],
	[CostCode].[cdenme] [CostCodeName],
	[TimeCard].[opreqp] [EquipmentId],
	[Equipment].[eqpnme] [EquipmentName],
	[TimeCard].[ttlhrs] [TotalHours],
	[TimeCard].[ovthrs] [OverTimeHours],
	[TimeCard].[prmhrs] [PremiumHours],
	[TimeCard].[subdte] [SubmittedDate],
	[TimeCard].[submby] [SubmittedBy],
	[TimeCard].[status] [Status],
	CASE [TimeCard].[status]
		WHEN 0 THEN N'Pending'
		WHEN 1 THEN N'Submitted'
		WHEN 2 THEN N'Approved'
		WHEN 3 THEN N'Rejected'
		WHEN 4 THEN N'Processed'
		ELSE N'Unknown'
	END [StatusDescription],
	[TimeCard].[rjtrsn] [RejectedReason],
	[TimeCard].[appdte] [ApprovalDate],
	[TimeCard].[apprby] [ApprovedBy],
	[TimeCard].[ntetxt] [Notes],
	[TimeCard].[crtnum] [CertificationNumber],
	[TimeCard].[crtnte] [CertificationNotes],
	[TimeCard].[rvwdby] [ReviewedBy],
	[TimeCard].[sckhrs] [SickHours],
	[TimeCard].[vachrs] [VacationHours],
	[TimeCard].[holhrs] [HolidayHours]

FROM
	[dbo].[emptme] [TimeCard]
JOIN
	[dbo].[employ] [Employee] ON [Employee].[recnum] = [TimeCard].[empnum]
LEFT JOIN
	[dbo].[actrec] [Job] ON [Job].[recnum] = [TimeCard].[jobnum]
LEFT JOIN
	[dbo].[jobphs] [Phase] ON [Phase].[phsnum] = [TimeCard].[phsnum] AND [Phase].[recnum] = [TimeCard].[jobnum]
LEFT JOIN
	[dbo].[cstcde] [CostCode] ON [CostCode].[recnum] = [TimeCard].[cstcde]
LEFT JOIN
	[dbo].[eqpmnt] [Equipment] ON [Equipment].[recnum] = [TimeCard].[opreqp]
WHERE
	(
		([TimeCard].[recnum] = @Id)
		AND ([Job].[rtervw] = [RTR].[GetRemoteId](@identity))
		AND ([TimeCard].[status] = 1)
		AND (COALESCE([TimeCard].[rvwdby], N'') = N'')
	)
";

			// The lambda adapts CtorTimeCard to the base-class row-reader shape and carries the
			// same cancellation token into each field read.
			return GetOneAsync( sourceStatement, companyName, identity, correlationId, id, parameters, ( reader, columnOrdinals ) => CtorTimeCard( reader, columnOrdinals, cancellationToken ), cancellationToken );
		}

		/// <summary>
		/// Lists submitted, unreviewed cards on the caller's review jobs whose pay date falls in
		/// the range. Unlike the employee listings, both dates are required here, and an optional
		/// job number narrows the list.
		/// </summary>
		public Task<IEnumerable<TimeCard>> GetManyTimeReviewAsync( string companyName, string identity, Guid correlationId, ulong skip, ulong take, string? sortField, bool ascending, DateTime startDate, DateTime endDate, long? job, CancellationToken cancellationToken = default )
		{
			MissingParameterException.Check( nameof(identity), identity );
			InvalidDateException.Check( startDate, nameof(startDate) );
			InvalidDateException.Check( endDate, nameof(endDate) );
			// Rejects a start date that comes after the end date before any SQL runs.
			DatesNotInOrderException.Check( startDate, endDate, nameof(startDate), nameof(endDate) );

			var parameters = new CommandParameters();
			parameters.SetParameter( nameof(identity), identity );
			parameters.SetParameter( nameof(startDate), startDate );
			parameters.SetParameter( nameof(endDate), endDate );
			// @job is bound only when a job filter is given, which keeps it in step with the
			// clause appended below. The SQL never references an unbound @job, and no unused
			// parameter is sent.
			if (job != null)
			{
				parameters.SetParameter( nameof(job), job.Value );
			}

			// Both ends of the range are cast to DATE and compared inclusively. An endDate
			// carrying a time of 17:30 therefore still includes every card whose pay date is that
			// day.
			string sourceStatement = @"
EXECUTE AS USER = [RTR].[RemoteUser](@identity);

SELECT
	DB_NAME()			[CompanyId],
	[TimeCard].[_idnum] [CombGUID],
	[TimeCard].[recnum] [Id],
	[TimeCard].[paydte] [Date],
	[TimeCard].[empnum] [EmployeeId],
    [Employee].[fstnme] [EmployeeFirstName],
	[Employee].[lstnme] [EmployeeLastName],
	[Employee].[midini] [EmployeeMiddleInitial],
	[Employee].[fullst] [EmployeeCompositeName],
	[TimeCard].[jobnum] [JobId],
	[Job].[jobnme]		[JobName],
	[TimeCard].[phsnum] [PhaseId],
	[Phase].[phsnme]	[PhaseName],
	[TimeCard].[cstcde] [CostCodeId],
	[CostCode].[cdenme] [CostCodeName],
	[TimeCard].[opreqp] [EquipmentId],
	[Equipment].[eqpnme] [EquipmentName],
	[TimeCard].[ttlhrs] [TotalHours],
	[TimeCard].[ovthrs] [OverTimeHours],
	[TimeCard].[prmhrs] [PremiumHours],
	[TimeCard].[subdte] [SubmittedDate],
	[TimeCard].[submby] [SubmittedBy],
	[TimeCard].[status] [Status],
	CASE [TimeCard].[status]
		WHEN 0 THEN N'Pending'
		WHEN 1 THEN N'Submitted'
		WHEN 2 THEN N'Approved'
		WHEN 3 THEN N'Rejected'
		WHEN 4 THEN N'Processed'
		ELSE N'Unknown'
	END [StatusDescription],
	[TimeCard].[rjtrsn] [RejectedReason],
	[TimeCard].[appdte] [ApprovalDate],
	[TimeCard].[apprby] [ApprovedBy],
	[TimeCard].[ntetxt] [Notes],
	[TimeCard].[crtnum] [CertificationNumber],
	[TimeCard].[crtnte] [CertificationNotes],
	[TimeCard].[rvwdby] [ReviewedBy],
	[TimeCard].[sckhrs] [SickHours],
	[TimeCard].[vachrs] [VacationHours],
	[TimeCard].[holhrs] [HolidayHours]

FROM
	[dbo].[emptme] [TimeCard]
JOIN
	[dbo].[employ] [Employee] ON [Employee].[recnum] = [TimeCard].[empnum]
LEFT JOIN
	[dbo].[actrec] [Job] ON [Job].[recnum] = [TimeCard].[jobnum]
LEFT JOIN
	[dbo].[jobphs] [Phase] ON [Phase].[phsnum] = [TimeCard].[phsnum] AND [Phase].[recnum] = [TimeCard].[jobnum]
LEFT JOIN
	[dbo].[cstcde] [CostCode] ON [CostCode].[recnum] = [TimeCard].[cstcde]
LEFT JOIN
	[dbo].[eqpmnt] [Equipment] ON [Equipment].[recnum] = [TimeCard].[opreqp]
WHERE
	(([TimeCard].[paydte] >= CAST(@startDate AS DATE)) AND ([TimeCard].[paydte] <= CAST(@endDate AS DATE)))
	AND [Job].[rtervw] = [RTR].[GetRemoteId](@identity)
	AND [TimeCard].[status] = 1
	AND (COALESCE([TimeCard].[rvwdby], N'') = N'')
";

			// The extra predicate starts with a tab and AND. It relies on the verbatim literal
			// ending with a newline after its last condition, so the result reads "...= N'')"
			// newline "AND [Job].[recnum] = @job".
			if (job != null)
			{
				sourceStatement += "\tAND [Job].[recnum] = @job";
			}

			// skip, take, sortField and ascending are passed unchanged to GetManyAsync, which
			// applies paging and ordering to this statement.
			return GetManyAsync( sourceStatement, companyName, identity, correlationId, skip, take, sortField, ascending, parameters, async ( reader, columnOrdinals ) => await CtorTimeCard( reader, columnOrdinals, cancellationToken ).ConfigureAwait( false ), cancellationToken );
		}

		/// <summary>
		/// Accepting only sets rvwdby and leaves status at 1. The card then leaves the review
		/// lists, which require an empty rvwdby, and it can no longer be edited, accepted or
		/// rejected through them. The final SELECT returns the card only when it is on the
		/// reviewer's job, still at status 1, and reviewed by the caller.
		/// </summary>
		public Task<TimeCard> AcceptOneTimeReviewAsync( string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default )
		{
			MissingParameterException.Check( nameof(identity), identity );

			var parameters = new CommandParameters();
			parameters.SetParameter( nameof(identity), identity );
			// Bound as "id" to match the lowercase @id used by both the UPDATE and the SELECT.
			parameters.SetParameter( nameof(id), id );

			// Tracing a repeated accept by the same reviewer: the second UPDATE matches nothing,
			// because rvwdby is no longer empty. The SELECT still finds the card, because rvwdby
			// now equals the caller's email, so the same card is returned again. A card first
			// accepted by a different reviewer on the same job returns no row.
			string sourceStatement = @"
EXECUTE AS USER = [RTR].[RemoteUser](@identity);

BEGIN TRANSACTION;
UPDATE [dbo].[emptme] SET
	[dbo].[emptme].[rvwdby] = [RTR].[GetEmailFromAuthId](@identity)
FROM [dbo].[emptme]
JOIN [dbo].[actrec] ON [dbo].[actrec].[recnum] = [dbo].[emptme].[jobnum]
WHERE
    [dbo].[emptme].[recnum] = @id
    AND [dbo].[actrec].[rtervw] = [RTR].[GetRemoteId](@identity)
    AND [dbo].[emptme].[status] = 1
	AND COALESCE([dbo].[emptme].[rvwdby],N'') = N'';

SELECT
	DB_NAME()			[CompanyId],
	[TimeCard].[_idnum] [CombGUID],
	[TimeCard].[recnum] [Id],
	[TimeCard].[paydte] [Date],
	[TimeCard].[empnum] [EmployeeId],
    [Employee].[fstnme] [EmployeeFirstName],
	[Employee].[lstnme] [EmployeeLastName],
	[Employee].[midini] [EmployeeMiddleInitial],
	[Employee].[fullst] [EmployeeCompositeName],
	[TimeCard].[jobnum] [JobId],
	[Job].[jobnme]		[JobName],
	[TimeCard].[phsnum] [PhaseId],
	[Phase].[phsnme]	[PhaseName],
	[TimeCard].[cstcde] [CostCodeId],
	[CostCode].[cdenme] [CostCodeName],
	[TimeCard].[opreqp] [EquipmentId],
	[Equipment].[eqpnme] [EquipmentName],
	[TimeCard].[ttlhrs] [TotalHours],
	[TimeCard].[ovthrs] [OverTimeHours],
	[TimeCard].[prmhrs] [PremiumHours],
	[TimeCard].[subdte] [SubmittedDate],
	[TimeCard].[submby] [SubmittedBy],
	[TimeCard].[status] [Status],
	CASE [TimeCard].[status]
		WHEN 0 THEN N'Pending'
		WHEN 1 THEN N'Submitted'
		WHEN 2 THEN N'Approved'
		WHEN 3 THEN N'Rejected'
		WHEN 4 THEN N'Processed'
		ELSE N'Unknown'
	END [StatusDescription],
	[TimeCard].[rjtrsn] [RejectedReason],
	[TimeCard].[appdte] [ApprovalDate],
	[TimeCard].[apprby] [ApprovedBy],
	[TimeCard].[ntetxt] [Notes],
	[TimeCard].[crtnum] [CertificationNumber],
	[TimeCard].[crtnte] [CertificationNotes],
	[TimeCard].[rvwdby] [ReviewedBy],
	[TimeCard].[sckhrs] [SickHours],
	[TimeCard].[vachrs] [VacationHours],
	[TimeCard].[holhrs] [HolidayHours]

FROM
	[dbo].[emptme] [TimeCard]
JOIN
	[dbo].[employ] [Employee] ON [Employee].[recnum] = [TimeCard].[empnum]
LEFT JOIN
	[dbo].[actrec] [Job] ON [Job].[recnum] = [TimeCard].[jobnum]
LEFT JOIN
	[dbo].[jobphs] [Phase] ON [Phase].[phsnum] = [TimeCard].[phsnum] AND [Phase].[recnum] = [TimeCard].[jobnum]
LEFT JOIN
	[dbo].[cstcde] [CostCode] ON [CostCode].[recnum] = [TimeCard].[cstcde]
LEFT JOIN
	[dbo].[eqpmnt] [Equipment] ON [Equipment].[recnum] = [TimeCard].[opreqp]
WHERE
	[TimeCard].[recnum] = @id
    AND [Job].[rtervw] = [RTR].[GetRemoteId](@identity)
    AND [TimeCard].[status] = 1
	AND [TimeCard].[rvwdby] = [RTR].[GetEmailFromAuthId](@identity);
COMMIT TRANSACTION;
";

			// InsertOneAsync is used because it executes the whole batch and builds the single row
			// produced by the trailing SELECT.
			return InsertOneAsync( sourceStatement, companyName, identity, correlationId, parameters, ( reader, columnOrdinals ) => CtorTimeCard( reader, columnOrdinals, cancellationToken ), cancellationToken );
		}

		/// <summary>
		/// Marks a submitted, unreviewed card on one of the caller's review jobs as rejected. It
		/// stores the note and stamps the caller as both reviewer and approver.
		/// </summary>
		public Task<TimeCard> RejectOneTimeReviewAsync( string companyName, string identity, Guid correlationId, ulong id, string rejectionNote, CancellationToken cancellationToken = default )
		{
			MissingParameterException.Check( nameof(identity), identity );

			var parameters = new CommandParameters();
			parameters.SetParameter( nameof(identity), identity );
			parameters.SetParameter( nameof(id), id );
			// The note first has forbidden characters replaced, and then its line breaks are
			// turned into pipes. CtorTimeCard turns the pipes back into CR/LF when the card is
			// read.
			parameters.SetParameter( nameof(rejectionNote), ConvertCRLFToPipe( ConvertForbiddenCharacters( rejectionNote ) ) );

			// The UPDATE sets status 3 and sets appdte to the server's current time. The closing
			// SELECT checks only for status 3, a non-empty rvwdby and the caller's review job, not
			// for who rejected the card. A repeat call therefore updates nothing, yet still
			// returns the card with the note from the first rejection.
			string sourceStatement = @"
EXECUTE AS USER = [RTR].[RemoteUser](@identity);

BEGIN TRANSACTION;
UPDATE [dbo].[emptme] SET
	[dbo].[emptme].[rvwdby] = [RTR].[GetEmailFromAuthId](@identity),
	[dbo].[emptme].[status] = 3,
	[dbo].[emptme].[rjtrsn] = @rejectionNote,
	[dbo].[emptme].[appdte] = GETDATE(),
	[dbo].[emptme].[apprby] = [RTR].[GetEmailFromAuthId](@identity)
FROM
	[dbo].[emptme]
JOIN
	[dbo].[actrec] ON [dbo].[actrec].[recnum] = [dbo].[emptme].[jobnum]
WHERE
    [dbo].[emptme].[recnum] = @id
    AND [dbo].[actrec].[rtervw] = [RTR].[GetRemoteId](@identity)
    AND [dbo].[emptme].[status] = 1
	AND COALESCE([dbo].[emptme].[rvwdby],N'') = N'';

SELECT
	DB_NAME()			[CompanyId],
	[TimeCard].[_idnum] [CombGUID],
	[TimeCard].[recnum] [Id],
	[TimeCard].[paydte] [Date],
	[TimeCard].[empnum] [EmployeeId],
    [Employee].[fstnme] [EmployeeFirstName],
	[Employee].[lstnme] [EmployeeLastName],
	[Employee].[midini] [EmployeeMiddleInitial],
	[Employee].[fullst] [EmployeeCompositeName],
	[TimeCard].[jobnum] [JobId],
	[Job].[jobnme]		[JobName],
	[TimeCard].[phsnum] [PhaseId],
	[Phase].[phsnme]	[PhaseName],
	[TimeCard].[cstcde] [CostCodeId],
	[CostCode].[cdenme] [CostCodeName],
	[TimeCard].[opreqp] [EquipmentId],
	[Equipment].[eqpnme] [EquipmentName],
	[TimeCard].[ttlhrs] [TotalHours],
	[TimeCard].[ovthrs] [OverTimeHours],
	[TimeCard].[prmhrs] [PremiumHours],
	[TimeCard].[subdte] [SubmittedDate],
	[TimeCard].[submby] [SubmittedBy],
	[TimeCard].[status] [Status],
	CASE [TimeCard].[status]
		WHEN 0 THEN N'Pending'
		WHEN 1 THEN N'Submitted'
		WHEN 2 THEN N'Approved'
		WHEN 3 THEN N'Rejected'
		WHEN 4 THEN N'Processed'
		ELSE N'Unknown'
	END [StatusDescription],
	[TimeCard].[rjtrsn] [RejectedReason],
	[TimeCard].[appdte] [ApprovalDate],
	[TimeCard].[apprby] [ApprovedBy],
	[TimeCard].[ntetxt] [Notes],
	[TimeCard].[crtnum] [CertificationNumber],
	[TimeCard].[crtnte] [CertificationNotes],
	[TimeCard].[rvwdby] [ReviewedBy],
	[TimeCard].[sckhrs] [SickHours],
	[TimeCard].[vachrs] [VacationHours],
	[TimeCard].[holhrs] [HolidayHours]

FROM
	[dbo].[emptme] [TimeCard]
JOIN
	[dbo].[employ] [Employee] ON [Employee].[recnum] = [TimeCard].[empnum]
LEFT JOIN
	[dbo].[actrec] [Job] ON [Job].[recnum] = [TimeCard].[jobnum]
LEFT JOIN
	[dbo].[jobphs] [Phase] ON [Phase].[phsnum] = [TimeCard].[phsnum] AND [Phase].[recnum] = [TimeCard].[jobnum]
LEFT JOIN
	[dbo].[cstcde] [CostCode] ON [CostCode].[recnum] = [TimeCard].[cstcde]
LEFT JOIN
	[dbo].[eqpmnt] [Equipment] ON [Equipment].[recnum] = [TimeCard].[opreqp]
WHERE
	[TimeCard].[recnum] = @id
    AND [Job].[rtervw] = [RTR].[GetRemoteId](@identity)
    AND [TimeCard].[status] = 3
	AND COALESCE([rvwdby],N'') != N'';
COMMIT TRANSACTION;
";

			// The returned card reflects the database after the UPDATE, including the
			// server-assigned approval date and the reviewer email.
			return InsertOneAsync( sourceStatement, companyName, identity, correlationId, parameters, ( reader, columnOrdinals ) => CtorTimeCard( reader, columnOrdinals, cancellationToken ), cancellationToken );
		}
	}
}
