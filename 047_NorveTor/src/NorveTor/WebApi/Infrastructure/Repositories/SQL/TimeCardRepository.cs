/*
 * Handles time cards from the employee's side: the employee's own entries, their time-off entries,
 * inserting, updating and deleting them, plus a reviewer's edit of a submitted card. CtorTimeCard
 * is the row mapping that every query in both parts of this class relies on. Each public method
 * validates its input, binds CommandParameters, builds a T-SQL batch that begins with EXECUTE AS
 * USER for the caller, and hands it to a base-class executor. Employee-side statements tie rows to
 * the caller by comparing empnum with [RTE].[GetEmployeeId](@identity). Inserts force that value
 * into empnum. Free-text fields are stored with CR/LF replaced by pipes and converted back on
 * read. Every SELECT alias must equal a TimeCard property name, because CtorTimeCard looks columns
 * up by those names.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Exceptions;
using NorveTor.WebApi.Core.Helpers;
using NorveTor.WebApi.Core.Interfaces;

namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
	public partial class TimeCardRepository : RepositoryBase<TimeCard>, ITimeCardRepository
	{
		/// <summary>
		/// All configuration handling is left to RepositoryBase; this class keeps no per-instance
		/// state.
		/// </summary>
		public TimeCardRepository( IConfiguration configuration ) : base( configuration )
		{
		}

		/// <summary>
		/// The fields a caller may sort listings by. The names Id and Date are also SELECT aliases
		/// in every statement here, so they can be used as column names in an ORDER BY.
		/// </summary>
		private static readonly string[] orderByColumns = new string[] { nameof(TimeCard.Id), nameof(TimeCard.Date) };
		/// <summary>
		/// Builds once, when the type is initialised, a readable list of the sortable names joined
		/// with "or", for use in messages about an invalid sort field.
		/// </summary>
		private static readonly string orderByColumnsDisplay = StringLists.CreateCommaSeparatedList( orderByColumns, true, true, "or" );

		/// <summary>
		/// Supply the sort whitelist and its display text to the base class, which consumes them.
		/// </summary>
		public override string[] OrderByColumnNames => orderByColumns;
		public override string OrderByColumnNamesDisplay => orderByColumnsDisplay;

		/// <summary>
		/// Returns one of the caller's own cards by record number, whatever its status.
		/// </summary>
		public Task<TimeCard> GetOneTimeEntryAsync( string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default )
		{
			MissingParameterException.Check( nameof(identity), identity );
			// Range-checked so the ulong fits the bigint recnum column; 0 and values above
			// long.MaxValue are refused.
			InvalidIdException.Check( nameof(id), id, 1, long.MaxValue );

			var parameters = new CommandParameters();
			parameters.SetParameter( nameof(identity), identity );
			parameters.SetParameter( nameof(TimeCard.Id), id );

			// Employee is an INNER JOIN, so a card whose empnum has no employ row is never
			// returned. Job, Phase, CostCode and Equipment are LEFT JOINs whose columns may be
			// NULL. Phase is matched on both phase number and job number, because phase numbers
			// repeat across jobs.
			string sourceStatement = @"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);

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
		AND ([TimeCard].[empnum] = [RTE].[GetEmployeeId](@identity))
	)
";

			// A card that belongs to another employee gives no row here, the same as a card that
			// does not exist.
			return GetOneAsync( sourceStatement, companyName, identity, correlationId, id, parameters, ( reader, columnOrdinals ) => CtorTimeCard( reader, columnOrdinals, cancellationToken ), cancellationToken );
		}

		/// <summary>
		/// Lists the caller's own cards in a pay-date range, regardless of status. The dates are
		/// nullable in this signature, unlike the review listing.
		/// </summary>
		public Task<IEnumerable<TimeCard>> GetManyTimeEntryAsync( string companyName, string identity, Guid correlationId, ulong skip, ulong take, string? sortField, bool ascending, DateTime? startDate, DateTime? endDate, CancellationToken cancellationToken = default )
		{
			MissingParameterException.Check( nameof(identity), identity );
			InvalidDateException.Check( startDate, nameof(startDate) );
			InvalidDateException.Check( endDate, nameof(endDate) );
			// All three checks run before the parameters are bound, so an invalid range never
			// reaches the database.
			DatesNotInOrderException.Check( startDate, endDate, nameof(startDate), nameof(endDate) );

			var parameters = new CommandParameters();
			parameters.SetParameter( nameof(identity), identity );
			parameters.SetParameter( nameof(startDate), startDate );
			parameters.SetParameter( nameof(endDate), endDate );

			// The range is inclusive at both ends after casting to DATE. Ownership comes from
			// GetEmployeeId, so no employee number is taken from the request.
			string sourceStatement = @"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);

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
	AND [TimeCard].[empnum] = [RTE].[GetEmployeeId](@identity)
";

			// Paging and sorting arguments pass straight through to GetManyAsync.
			return GetManyAsync( sourceStatement, companyName, identity, correlationId, skip, take, sortField, ascending, parameters, async ( reader, columnOrdinals ) => await CtorTimeCard( reader, columnOrdinals, cancellationToken ).ConfigureAwait( false ), cancellationToken );
		}

		/// <summary>
		/// Like GetOneTimeEntryAsync, but the card must also carry time off. A card with sick 0,
		/// vacation 8 and holiday 0 hours qualifies; one with all three at 0.0 returns no row.
		/// </summary>
		public Task<TimeCard> GetOneTimeOffAsync( string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default )
		{
			MissingParameterException.Check( nameof(identity), identity );
			InvalidIdException.Check( nameof(id), id, 1, long.MaxValue );

			var parameters = new CommandParameters();
			parameters.SetParameter( nameof(identity), identity );
			parameters.SetParameter( nameof(TimeCard.Id), id );

			// The three != 0.0 tests are ORed, so any single non-zero time-off bucket is enough.
			string sourceStatement = @"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);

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
		AND ([TimeCard].[empnum] = [RTE].[GetEmployeeId](@identity))
		AND (([TimeCard].[sckhrs] != 0.0) OR ([TimeCard].[vachrs] != 0.0) OR ([TimeCard].[holhrs] != 0.0))
	)
";

			// Uses the same row mapping as every other query, so time-off cards come back with all
			// TimeCard fields populated.
			return GetOneAsync( sourceStatement, companyName, identity, correlationId, id, parameters, ( reader, columnOrdinals ) => CtorTimeCard( reader, columnOrdinals, cancellationToken ), cancellationToken );
		}

		/// <summary>
		/// Range listing of the caller's cards that have non-zero sick, vacation or holiday hours.
		/// The date handling matches GetManyTimeEntryAsync.
		/// </summary>
		public Task<IEnumerable<TimeCard>> GetManyTimeOffAsync( string companyName, string identity, Guid correlationId, ulong skip, ulong take, string? sortField, bool ascending, DateTime? startDate, DateTime? endDate, CancellationToken cancellationToken = default )
		{
			MissingParameterException.Check( nameof(identity), identity );
			InvalidDateException.Check( startDate, nameof(startDate) );
			InvalidDateException.Check( endDate, nameof(endDate) );
			DatesNotInOrderException.Check( startDate, endDate, nameof(startDate), nameof(endDate) );

			var parameters = new CommandParameters();
			parameters.SetParameter( nameof(identity), identity );
			parameters.SetParameter( nameof(startDate), startDate );
			parameters.SetParameter( nameof(endDate), endDate );

			// The whole WHERE clause is wrapped in one pair of parentheses, so the time-off OR
			// group cannot widen the date or ownership conditions.
			string sourceStatement = @"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);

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
		(([TimeCard].[paydte] >= CAST(@startDate AS DATE)) AND ([TimeCard].[paydte] <= CAST(@endDate AS DATE)))
		AND [TimeCard].[empnum] = [RTE].[GetEmployeeId](@identity)
		AND (([TimeCard].[sckhrs] != 0.0) OR ([TimeCard].[vachrs] != 0.0) OR ([TimeCard].[holhrs] != 0.0))
	)
";

			// Each row is awaited through CtorTimeCard before it is added to the sequence that
			// GetManyAsync returns.
			return GetManyAsync( sourceStatement, companyName, identity, correlationId, skip, take, sortField, ascending, parameters, async ( reader, columnOrdinals ) => await CtorTimeCard( reader, columnOrdinals, cancellationToken ).ConfigureAwait( false ), cancellationToken );
		}

		/// <summary>
		/// Inserts one card for the caller and returns it as read back from the database, with
		/// server-filled fields such as the record number and submission data.
		/// </summary>
		public Task<TimeCard> InsertOneTimeEntryAsync( string companyName, string identity, Guid correlationId, TimeCard item, CancellationToken cancellationToken = default )
		{
			// Validation runs first and can throw before any connection is opened. It also sets
			// item.Notes to an empty string on the caller's object when Notes is null.
			var parameters = CheckAndBindInsertParameters( item, identity );
			string insertStatement = BuildInsertStatement( identity );
			return InsertOneAsync( insertStatement, companyName, identity, correlationId, parameters, ( reader, columnOrdinals ) => CtorTimeCard( reader, columnOrdinals, cancellationToken ), cancellationToken );
		}

		/// <summary>
		/// Inserts a list of cards on the one SqlCommand that UsingTransactionalizedCommand
		/// supplies, collecting each inserted card in input order. An empty list returns an empty
		/// result.
		/// </summary>
		public async Task<List<TimeCard>> InsertManyTimeEntryAsync( string companyName, string identity, Guid correlationId, List<TimeCard> items, CancellationToken cancellationToken = default )
		{
			var result = new List<TimeCard>();

			// ProcessItems is a local function that closes over items, identity, correlationId and
			// result, so it fills the list declared just above.
			await UsingTransactionalizedCommand( GetConnectionString( companyName ), cancellationToken, ProcessItems ).ConfigureAwait( false );

			// Reached only if UsingTransactionalizedCommand completes. An exception from any item
			// ends the call without a result.
			return result;

			async Task ProcessItems( SqlCommand command )
			{
				// The batch text does not vary per item, so it is built once outside the loop.
				string insertStatement = BuildInsertStatement( identity );

				foreach (var item in items)
				{
					// Validation happens per item inside the loop. A bad item therefore throws
					// only after the items before it have already been executed on the command.
					var parameters = CheckAndBindInsertParameters( item, identity );

					var insertedItem = await InsertOneAsync( insertStatement, command, identity, correlationId, parameters, ( reader, columnOrdinals ) => CtorTimeCard( reader, columnOrdinals, cancellationToken ), cancellationToken ).ConfigureAwait( false );

					result.Add( insertedItem );
				}
			}
		}

		/// <summary>
		/// Updates one of the caller's pending cards from item, with item.Id selecting the row, and
		/// returns the card as stored afterwards.
		/// </summary>
		public Task<TimeCard> UpdateOneTimeEntryAsync( string companyName, string identity, Guid correlationId, TimeCard item, CancellationToken cancellationToken = default )
		{
			var parameters = CheckAndBindParameters_UpdateTimeEntry( item, identity );

			string updateStatement = BuildUpdateStatement_TimeEntry( item, identity );

			return InsertOneAsync( updateStatement, companyName, identity, correlationId, parameters, ( reader, columnOrdinals ) => CtorTimeCard( reader, columnOrdinals, cancellationToken ), cancellationToken );
		}

		/// <summary>
		/// Applies UpdateOneTimeEntryAsync's statement to each item in turn on the one SqlCommand
		/// from UsingTransactionalizedCommand, returning the results in input order.
		/// </summary>
		public async Task<List<TimeCard>> UpdateManyTimeEntryAsync( string companyName, string identity, Guid correlationId, List<TimeCard> items, CancellationToken cancellationToken = default )
		{
			var result = new List<TimeCard>();

			await UsingTransactionalizedCommand( GetConnectionString( companyName ), cancellationToken, ProcessItems ).ConfigureAwait( false );

			return result;

			async Task ProcessItems( SqlCommand command )
			{
				foreach (var item in items)
				{
					// The statement text is rebuilt for every item; it is the same text each time.
					string updateStatement = BuildUpdateStatement_TimeEntry( item, identity );

					var parameters = CheckAndBindParameters_UpdateTimeEntry( item, identity );

					var updatedItem = await InsertOneAsync( updateStatement, command, identity, correlationId, parameters, ( reader, columnOrdinals ) => CtorTimeCard( reader, columnOrdinals, cancellationToken ), cancellationToken ).ConfigureAwait( false );

					result.Add( updatedItem );
				}
			}
		}

		/// <summary>
		/// Maps the current reader row to a TimeCard, looking up each ordinal by property name in
		/// columnOrdinals. Integer keys are read as long (bigint) and cast to ulong. Status is read
		/// as byte and CertificationNumber as short, so those columns must be tinyint and smallint.
		/// CostCodeId is read as decimal rather than long.
		/// </summary>
		private async Task<TimeCard> CtorTimeCard( SqlDataReader reader, Dictionary<string, int> columnOrdinals, CancellationToken cancellationToken )
		{
			var item = new TimeCard();

			item.CompanyId = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.CompanyId)], cancellationToken ).ConfigureAwait( false );
			item.CombGUID = await reader.GetFieldValueAsync<Guid>( columnOrdinals[nameof(TimeCard.CombGUID)], cancellationToken ).ConfigureAwait( false );
			item.Id = (ulong)await reader.GetFieldValueAsync<long>( columnOrdinals[nameof(TimeCard.Id)], cancellationToken ).ConfigureAwait( false );
			item.Date = await reader.GetFieldValueAsync<DateTime>( columnOrdinals[nameof(TimeCard.Date)], cancellationToken ).ConfigureAwait( false );
			item.EmployeeId = (ulong)await reader.GetFieldValueAsync<long>( columnOrdinals[nameof(TimeCard.EmployeeId)], cancellationToken ).ConfigureAwait( false );
			item.EmployeeFirstName = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.EmployeeFirstName)], cancellationToken ).ConfigureAwait( false );
			item.EmployeeLastName = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.EmployeeLastName)], cancellationToken ).ConfigureAwait( false );
			// Columns that come from LEFT JOINs, or that may be NULL, are checked with
			// IsDBNullAsync first and left at the property default when NULL. Reads without such a
			// check make GetFieldValueAsync throw if the column is NULL.
			if (!await reader.IsDBNullAsync( columnOrdinals[nameof(TimeCard.EmployeeMiddleInitial)], cancellationToken ))
				item.EmployeeMiddleInitial = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.EmployeeMiddleInitial)], cancellationToken ).ConfigureAwait( false );
			item.EmployeeCompositeName = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.EmployeeCompositeName)], cancellationToken ).ConfigureAwait( false );
			if (!await reader.IsDBNullAsync( columnOrdinals[nameof(TimeCard.JobId)], cancellationToken ))
				item.JobId = (ulong)await reader.GetFieldValueAsync<long>( columnOrdinals[nameof(TimeCard.JobId)], cancellationToken ).ConfigureAwait( false );
			if (!await reader.IsDBNullAsync( columnOrdinals[nameof(TimeCard.JobName)], cancellationToken ))
				item.JobName = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.JobName)], cancellationToken ).ConfigureAwait( false );
			if (!await reader.IsDBNullAsync( columnOrdinals[nameof(TimeCard.PhaseId)], cancellationToken ))
				item.PhaseId = (ulong)await reader.GetFieldValueAsync<long>( columnOrdinals[nameof(TimeCard.PhaseId)], cancellationToken ).ConfigureAwait( false );
			if (!await reader.IsDBNullAsync( columnOrdinals[nameof(TimeCard.PhaseName)], cancellationToken ))
				item.PhaseName = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.PhaseName)], cancellationToken ).ConfigureAwait( false );
			if (!await reader.IsDBNullAsync( columnOrdinals[nameof(TimeCard.CostCodeId)], cancellationToken ))
				item.CostCodeId = await reader.GetFieldValueAsync<decimal>( columnOrdinals[nameof(TimeCard.CostCodeId)], cancellationToken ).ConfigureAwait( false );
			if (!await reader.IsDBNullAsync( columnOrdinals[nameof(TimeCard.CostCodeName)], cancellationToken ))
				item.CostCodeName = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.CostCodeName)], cancellationToken ).ConfigureAwait( false );
			if (!await reader.IsDBNullAsync( columnOrdinals[nameof(TimeCard.EquipmentId)], cancellationToken ))
				item.EquipmentId = (ulong)await reader.GetFieldValueAsync<long>( columnOrdinals[nameof(TimeCard.EquipmentId)], cancellationToken ).ConfigureAwait( false );
			if (!await reader.IsDBNullAsync( columnOrdinals[nameof(TimeCard.EquipmentName)], cancellationToken ))
				item.EquipmentName = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.EquipmentName)], cancellationToken ).ConfigureAwait( false );
			item.TotalHours = await reader.GetFieldValueAsync<decimal>( columnOrdinals[nameof(TimeCard.TotalHours)], cancellationToken ).ConfigureAwait( false );
			item.OverTimeHours = await reader.GetFieldValueAsync<decimal>( columnOrdinals[nameof(TimeCard.OverTimeHours)], cancellationToken ).ConfigureAwait( false );
			item.PremiumHours = await reader.GetFieldValueAsync<decimal>( columnOrdinals[nameof(TimeCard.PremiumHours)], cancellationToken ).ConfigureAwait( false );
			item.SubmittedDate = await reader.GetFieldValueAsync<DateTime>( columnOrdinals[nameof(TimeCard.SubmittedDate)], cancellationToken ).ConfigureAwait( false );
			item.SubmittedBy = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.SubmittedBy)], cancellationToken ).ConfigureAwait( false );
			item.Status = await reader.GetFieldValueAsync<byte>( columnOrdinals[nameof(TimeCard.Status)], cancellationToken ).ConfigureAwait( false );
			item.StatusDescription = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.StatusDescription)], cancellationToken ).ConfigureAwait( false );
			// RejectedReason, ApprovedBy, Notes and SubmittedBy are read without a null check, so
			// those columns must hold a value, possibly an empty string, on every card.
			item.RejectedReason = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.RejectedReason)], cancellationToken ).ConfigureAwait( false );
			if (!await reader.IsDBNullAsync( columnOrdinals[nameof(TimeCard.ApprovalDate)], cancellationToken ))
				item.ApprovalDate = await reader.GetFieldValueAsync<DateTime>( columnOrdinals[nameof(TimeCard.ApprovalDate)], cancellationToken ).ConfigureAwait( false );
			item.ApprovedBy = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.ApprovedBy)], cancellationToken ).ConfigureAwait( false );
			item.Notes = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.Notes)], cancellationToken ).ConfigureAwait( false );
			if (!await reader.IsDBNullAsync( columnOrdinals[nameof(TimeCard.CertificationNumber)], cancellationToken ))
				item.CertificationNumber = await reader.GetFieldValueAsync<short>( columnOrdinals[nameof(TimeCard.CertificationNumber)], cancellationToken ).ConfigureAwait( false );
			if (!await reader.IsDBNullAsync( columnOrdinals[nameof(TimeCard.CertificationNotes)], cancellationToken ))
				item.CertificationNotes = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.CertificationNotes)], cancellationToken ).ConfigureAwait( false );
			if (!await reader.IsDBNullAsync( columnOrdinals[nameof(TimeCard.ReviewedBy)], cancellationToken ))
				item.ReviewedBy = await reader.GetFieldValueAsync<string>( columnOrdinals[nameof(TimeCard.ReviewedBy)], cancellationToken ).ConfigureAwait( false );
			item.SickHours = await reader.GetFieldValueAsync<decimal>( columnOrdinals[nameof(TimeCard.SickHours)], cancellationToken ).ConfigureAwait( false );
			item.VacationHours = await reader.GetFieldValueAsync<decimal>( columnOrdinals[nameof(TimeCard.VacationHours)], cancellationToken ).ConfigureAwait( false );
			item.HolidayHours = await reader.GetFieldValueAsync<decimal>( columnOrdinals[nameof(TimeCard.HolidayHours)], cancellationToken ).ConfigureAwait( false );

			// Undoes the pipe encoding applied when text is written, so callers see CR/LF again in
			// Notes, CertificationNotes and RejectedReason.
			item.Notes = ConvertPipeToCRLF( item.Notes );
			item.CertificationNotes = ConvertPipeToCRLF( item.CertificationNotes );
			item.RejectedReason = ConvertPipeToCRLF( item.RejectedReason );

			return item;
		}

		/// <summary>
		/// Validates an item for insert and binds every value the INSERT batch references. Notes is
		/// normalised on the caller's object before the checks.
		/// </summary>
		private CommandParameters CheckAndBindInsertParameters( TimeCard item, string identity )
		{
			// A null or empty Notes becomes an empty string, so the conversion helpers and the
			// ntetxt column get a non-null value.
			if (string.IsNullOrEmpty( item.Notes )) item.Notes = string.Empty;

			MissingParameterException.Check( nameof(identity), identity );
			// CombGUID must pass the GUID check because the post-insert SELECT finds the new row
			// by _idnum.
			InvalidGUIDException.Check( item.CombGUID, nameof(item.CombGUID) );
			InvalidDateException.Check( item.Date, nameof(item.Date) );
			// TotalHours must fall between 0 and 26; values outside that range throw before
			// binding.
			InvalidNumericRangeException.Check( nameof(item.TotalHours), item.TotalHours, 0, 26 );

			var parameters = new CommandParameters();
			parameters.SetParameter( nameof(identity), identity );
			parameters.SetParameter( nameof(item.CombGUID), item.CombGUID );
			parameters.SetParameter( nameof(item.Date), item.Date );
			// The INSERT writes @EmployeeId_forced, taken from the caller's identity, into empnum,
			// so this bound value does not decide the card's owner.
			parameters.SetParameter( nameof(item.EmployeeId), item.EmployeeId );
			parameters.SetParameter( nameof(item.JobId), item.JobId );
			parameters.SetParameter( nameof(item.PhaseId), item.PhaseId );
			parameters.SetParameter( nameof(item.CostCodeId), item.CostCodeId );
			parameters.SetParameter( nameof(item.EquipmentId), item.EquipmentId );
			parameters.SetParameter( nameof(item.TotalHours), item.TotalHours );
			// Forbidden characters are replaced first, and only then are line breaks turned into
			// pipes; the read side reverses only the pipe step.
			parameters.SetParameter( nameof(item.Notes), ConvertCRLFToPipe( ConvertForbiddenCharacters( item.Notes ) ) );
			parameters.SetParameter( nameof(item.CertificationNumber), item.CertificationNumber );
			parameters.SetParameter( nameof(item.CertificationNotes), ConvertCRLFToPipe( ConvertForbiddenCharacters( item.CertificationNotes ) ) );
			parameters.SetParameter( nameof(item.SickHours), item.SickHours );
			parameters.SetParameter( nameof(item.VacationHours), item.VacationHours );
			parameters.SetParameter( nameof(item.HolidayHours), item.HolidayHours );

			return parameters;
		}

		private string BuildInsertStatement( string identity )
		{
			// The batch stamps today's date, cast to DATE, as the submitted date and the caller's
			// email as submitter. It then selects the new row by @CombGUID together with the
			// caller's employee id, so another employee's card with the same GUID is not returned.
			// Columns not listed, such as status and rvwdby, take whatever the table supplies.
			var insertStatement = @"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);

BEGIN TRANSACTION;
DECLARE @SubmittedDate date = CAST(GETDATE() AS DATE);
DECLARE @SubmittedBy nvarchar(128) = [RTE].[GetEmailFromAuthId](@identity);
DECLARE @EmployeeId_forced bigint = [RTE].[GetEmployeeId](@identity);
INSERT INTO [dbo].[emptme] (
	[_idnum],
	[paydte],
	[empnum],
	[jobnum],
	[phsnum],
	[cstcde],
	[opreqp],
	[ttlhrs],
	[subdte],
	[submby],
	[ntetxt],
	[crtnum],
	[crtnte],
	[sckhrs],
	[vachrs],
	[holhrs]
) VALUES (
	@CombGUID,
	@Date,
	@EmployeeId_forced,
	@JobId,
	@PhaseId,
	@CostCodeId,
	@EquipmentId,
	@TotalHours,
	@SubmittedDate,
	@SubmittedBy,
	@Notes,
	@CertificationNumber,
	@CertificationNotes,
	@SickHours,
	@VacationHours,
	@HolidayHours
);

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
		([TimeCard].[_idnum] = @CombGUID)
		AND ([TimeCard].[empnum] = [RTE].[GetEmployeeId](@identity))
	);
COMMIT TRANSACTION;
";
			return insertStatement;
		}

		/// <summary>
		/// Binds the fields a reviewer may change on a submitted card: job, phase, cost code,
		/// equipment and notes. The row is chosen by the id argument, not by item.Id.
		/// </summary>
		private CommandParameters CheckAndBindUpdateParameters_TimeReview( TimeCard item, ulong id, string identity )
		{
			// Notes is normalised to an empty string on the caller's object, as in the other
			// binders.
			if (string.IsNullOrEmpty( item.Notes )) item.Notes = string.Empty;

			MissingParameterException.Check( nameof(identity), identity );

			var parameters = new CommandParameters();
			parameters.SetParameter( nameof(identity), identity );
			parameters.SetParameter( nameof(TimeCard.Id), id );
			parameters.SetParameter( nameof(TimeCard.JobId), item.JobId );
			parameters.SetParameter( nameof(TimeCard.PhaseId), item.PhaseId );
			parameters.SetParameter( nameof(TimeCard.CostCodeId), item.CostCodeId );
			parameters.SetParameter( nameof(TimeCard.EquipmentId), item.EquipmentId );
			parameters.SetParameter( nameof(TimeCard.Notes), ConvertCRLFToPipe( ConvertForbiddenCharacters( item.Notes ) ) );

			return parameters;
		}

		/// <summary>
		/// Returns the reviewer edit batch. id reaches the SQL only through the bound parameter,
		/// not through the text.
		/// </summary>
		private string BuildUpdateStatement_TimeReview( ulong id, string identity )
		{
			// The UPDATE uses the same guard as the review lists: the caller's review job, status
			// 1 and empty rvwdby. The closing SELECT inner-joins Job and re-checks rtervw against
			// the card's job after the edit. Moving a card to a job the caller does not review
			// therefore still commits the UPDATE, but returns no row.
			var updateStatement = @"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);

BEGIN TRANSACTION;
DECLARE @SubmittedDate date = CAST(GETDATE() AS DATE);
UPDATE [dbo].[emptme] SET
	[jobnum] = @JobId,
	[phsnum] = @PhaseId,
	[cstcde] = @CostCodeId,
	[opreqp] = @EquipmentId,
	[ntetxt] = @Notes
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
JOIN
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
	AND COALESCE([TimeCard].[rvwdby],N'') = N'';
COMMIT TRANSACTION;
";
			return updateStatement;
		}

		/// <summary>
		/// Reviewer edit of a card still awaiting review; on success it returns the card with the
		/// new job, phase, cost code, equipment and notes.
		/// </summary>
		public Task<TimeCard> UpdateOneTimeReviewAsync( string companyName, string identity, Guid correlationId, ulong id, TimeCard item, CancellationToken cancellationToken = default )
		{
			// Parameters are bound before the statement is built; neither step touches the
			// database, so the order only affects which error a bad input raises first.
			var parameters = CheckAndBindUpdateParameters_TimeReview( item, id, identity );

			string updateStatement = BuildUpdateStatement_TimeReview( id, identity );

			return InsertOneAsync( updateStatement, companyName, identity, correlationId, parameters, ( reader, columnOrdinals ) => CtorTimeCard( reader, columnOrdinals, cancellationToken ), cancellationToken );
		}

		/// <summary>
		/// Validates and binds an employee's edit of a card, taking the row id from item.Id. Date
		/// and TotalHours are checked as on insert; CombGUID is not checked and not bound.
		/// </summary>
		private CommandParameters CheckAndBindParameters_UpdateTimeEntry( TimeCard item, string identity )
		{
			if (string.IsNullOrEmpty( item.Notes )) item.Notes = string.Empty;

			MissingParameterException.Check( nameof(identity), identity );
			InvalidDateException.Check( item.Date, nameof(item.Date) );
			// The same 0 to 26 bound on TotalHours as in CheckAndBindInsertParameters.
			InvalidNumericRangeException.Check( nameof(item.TotalHours), item.TotalHours, 0, 26 );

			var parameters = new CommandParameters();
			parameters.SetParameter( nameof(identity), identity );
			parameters.SetParameter( nameof(TimeCard.Id), item.Id );
			parameters.SetParameter( nameof(TimeCard.Date), item.Date );
			parameters.SetParameter( nameof(TimeCard.JobId), item.JobId );
			parameters.SetParameter( nameof(TimeCard.PhaseId), item.PhaseId );
			parameters.SetParameter( nameof(TimeCard.CostCodeId), item.CostCodeId );
			parameters.SetParameter( nameof(TimeCard.EquipmentId), item.EquipmentId );
			parameters.SetParameter( nameof(TimeCard.TotalHours), item.TotalHours );
			parameters.SetParameter( nameof(TimeCard.Notes), ConvertCRLFToPipe( ConvertForbiddenCharacters( item.Notes ) ) );
			// The requested status is bound as sent; the SQL decides whether it is applied.
			parameters.SetParameter( nameof(TimeCard.Status), item.Status);
			parameters.SetParameter( nameof(TimeCard.CertificationNumber), item.CertificationNumber );
			parameters.SetParameter( nameof(TimeCard.CertificationNotes), ConvertCRLFToPipe( ConvertForbiddenCharacters( item.CertificationNotes ) ) );
			parameters.SetParameter( nameof(TimeCard.SickHours), item.SickHours );
			parameters.SetParameter( nameof(TimeCard.VacationHours), item.VacationHours );
			parameters.SetParameter( nameof(TimeCard.HolidayHours), item.HolidayHours );

			return parameters;
		}

		/// <summary>
		/// Returns the employee update batch. item and identity are not spliced into the text;
		/// every value travels as a bound parameter.
		/// </summary>
		private string BuildUpdateStatement_TimeEntry( TimeCard item, string identity )
		{
			// Only a card at status 0 that belongs to the caller is changed. The new status is
			// @Status when that is 0 or 1, and otherwise the old one: @Status 1 submits a pending
			// card, while @Status 2 leaves it at 0. The SELECT has no status filter, so editing a
			// card that is not pending returns it unchanged rather than returning nothing.
			var updateStatement = @"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);

BEGIN TRANSACTION;
DECLARE @SubmittedDate date = CAST(GETDATE() AS DATE);
DECLARE @EmployeeId_forced bigint = [RTE].[GetEmployeeId](@identity);
UPDATE [dbo].[emptme] SET
	[paydte] = @Date,
	[jobnum] = @JobId,
	[phsnum] = @PhaseId,
	[cstcde] = @CostCodeId,
	[opreqp] = @EquipmentId,
	[ttlhrs] = @TotalHours,
	[ntetxt] = @Notes,
	[status] = CASE WHEN @Status IN (0, 1) THEN @Status ELSE [status] END,
	[crtnum] = @CertificationNumber,
	[crtnte] = @CertificationNotes,
	[sckhrs] = @SickHours,
	[vachrs] = @VacationHours,
	[holHrs] = @HolidayHours
WHERE
    [recnum] = @Id
    AND [empnum] = [RTE].[GetEmployeeId](@identity)
    AND [status] = 0;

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
	[TimeCard].[recnum] = @Id
    AND [TimeCard].[empnum] = [RTE].[GetEmployeeId](@identity);
COMMIT TRANSACTION;
";
			return updateStatement;
		}

		/// <summary>
		/// Deletes one of the caller's cards when it is pending (status 0), or when it is submitted
		/// (status 1) and carries time off. A status 1 card with 8 vacation hours can be deleted;
		/// one with only ttlhrs cannot.
		/// </summary>
		public Task<bool> DeleteOneTimeEntryAsync( string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default )
		{
			MissingParameterException.Check( nameof(identity), identity );
			// The same 1 to long.MaxValue id range as the read methods.
			InvalidIdException.Check( nameof(id), id, 1, long.MaxValue );

			var parameters = new CommandParameters();
			parameters.SetParameter( nameof(identity), identity );
			parameters.SetParameter( nameof(id), id );

			// Ownership is enforced through @EmployeeId_forced, resolved from the caller's
			// identity inside the batch. A card of another employee, or one at status 2 or higher,
			// is left untouched.
			string deleteOneStatement = @"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);

BEGIN TRANSACTION;
DECLARE @EmployeeId_forced bigint = [RTE].[GetEmployeeId](@identity);
DELETE FROM [dbo].[emptme] WHERE (([recnum] = @id) AND ([empnum] = @EmployeeId_forced)) AND (([dbo].[emptme].[status] = 0)
OR ([dbo].[emptme].[status] = 1 AND (([dbo].[emptme].[sckhrs] != 0.0) OR ([dbo].[emptme].[vachrs] != 0.0) OR ([dbo].[emptme].[holhrs] != 0.0))));
COMMIT TRANSACTION;
";

			// DeleteOneAsync executes the batch and turns its outcome into the bool result.
			return DeleteOneAsync<TimeCard>( deleteOneStatement, companyName, identity, correlationId, parameters, cancellationToken );
		}
	}
}
