/*
 * Reads jobs and their phases from the SQL database for the web API, for three kinds of caller.
 * The general API user sees active jobs, the time-entry user sees only jobs flagged rtejob, and
 * the time-review user sees only those whose rtervw matches the reviewer id. Each public method
 * only picks a SQL text, and GetOneGenericAsync and GetManyGenericAsync validate input, bind
 * parameters and hand the text to the base repository with a row-mapping callback. Every batch
 * starts with EXECUTE AS USER, so its selects run with the permissions of the database user mapped
 * from the caller's identity. Single-job reads return two result sets, the job and then its
 * phases, and the callback consumes them in that order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Exceptions;
using NorveTor.WebApi.Core.Helpers;
using NorveTor.WebApi.Core.Interfaces;

namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
    /// <inheritdoc />
    /// <summary>
    /// The job repository, gets jobs from the SQL database.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class JobRepository :
        RepositoryBase<Job>,
        IJobRepository
    {
        // NOTE: Many of these fields in query definitions have
        // NOT NULL constraints and are mandatory, which is why there
        // are very few rows we have to check for NULL/DBNull.

        /// <inheritdoc />
        /// <summary>
        /// Creates a new job repository.
        /// </summary>
        public JobRepository(IConfiguration configuration) : base(configuration)
        {
        }

        /// <summary>
        /// These are the sortable columns. The names match the result aliases Id and Name used in
        /// every select below, not the underlying recnum and jobnme columns.
        /// </summary>
        private static readonly string[] orderByColumns = new[]
        {
            "Id",
            "Name"
        };

        /// <inheritdoc />
        public override string[] OrderByColumnNames => orderByColumns;

        /// <summary>
        /// Built once from orderByColumns. It must stay declared after orderByColumns because
        /// static field initializers run in textual order, and placed earlier it would see a null
        /// array.
        /// </summary>
        private static readonly string orderByColumnsDisplay = StringLists.CreateCommaSeparatedList(orderByColumns, true, true, "or");

        /// <inheritdoc />
        public override string OrderByColumnNamesDisplay => orderByColumnsDisplay;

        /// <inheritdoc />
        /// <summary>
        /// Gets a single selected job from the data repository.
        /// </summary>
        /// <param name="companyName"></param>
        /// <param name="identity"></param>
        /// <param name="correlationId"></param>
        /// <param name="id"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public override Task<Job> GetOneAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The first set is the active job whose recnum equals @Id. The second set holds that
            // job's phases in ascending phsnum order, and its join repeats the active filter, so
            // an inactive job yields no phase rows as well as no job row.
            const string selectStatement = @"
EXECUTE AS USER = [WebAPI].[RemoteUser](@identity);
SELECT
	[dbo].[actrec].[recnum] [Id],
	[dbo].[actrec].[jobnme] [Name]
FROM
	[dbo].[actrec]
WHERE
	(
		([dbo].[actrec].[inactv] = 0)
        AND ([dbo].[actrec].[recnum] = @Id)
	);

SELECT
	[dbo].[jobphs].[phsnum] [Id],
	[dbo].[jobphs].[phsnme] [Name]
FROM
	[dbo].[jobphs]
JOIN
    [dbo].[actrec] ON [dbo].[actrec].[recnum] = [dbo].[jobphs].[recnum]
WHERE
    (
        ([dbo].[jobphs].[recnum] = @Id)
		AND ([dbo].[actrec].[inactv] = 0)
        AND ([dbo].[actrec].[recnum] = @Id)
    )
ORDER BY [dbo].[jobphs].[phsnum] ASC;
";

            return GetOneGenericAsync(
                companyName,
                identity,
                correlationId,
                id,
                selectStatement,
                cancellationToken);
        }

        /// <inheritdoc />
        /// <summary>
        /// Gets a single selected job from the data repository,
        /// for an RTE full user (time entry edit user).
        /// </summary>
        /// <param name="companyName"></param>
        /// <param name="identity"></param>
        /// <param name="correlationId"></param>
        /// <param name="Id"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public Task<Job> GetOneTimeEntryAsync(string companyName, string identity, Guid correlationId, ulong Id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // This has the same shape as the general query, but impersonation goes through the RTE
            // schema's RemoteUser and both sets also require rtejob = 1. An active job not flagged
            // for time entry therefore returns no rows.
            const string selectStatement = @"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);
SELECT
	[dbo].[actrec].[recnum] [Id],
	[dbo].[actrec].[jobnme] [Name]
FROM
	[dbo].[actrec]
WHERE
	(
		([dbo].[actrec].[rtejob] = 1)
		AND ([dbo].[actrec].[inactv] = 0)
        AND ([dbo].[actrec].[recnum] = @Id)
	);

SELECT
	[dbo].[jobphs].[phsnum] [Id],
	[dbo].[jobphs].[phsnme] [Name]
FROM
	[dbo].[jobphs]
JOIN
    [dbo].[actrec] ON [dbo].[actrec].[recnum] = [dbo].[jobphs].[recnum]
WHERE
    (
        ([dbo].[jobphs].[recnum] = @Id)
		AND ([dbo].[actrec].[rtejob] = 1)
		AND ([dbo].[actrec].[inactv] = 0)
        AND ([dbo].[actrec].[recnum] = @Id)
    )
ORDER BY [dbo].[jobphs].[phsnum] ASC;
";

            return GetOneGenericAsync(
                companyName,
                identity,
                correlationId,
                Id,
                selectStatement,
                cancellationToken);
        }

        /// <inheritdoc />
        /// <summary>
        /// Gets a single selected job from the data repository,
        /// for an RTE full user (time entry edit user) restricted to their reviewing jobs.
        /// </summary>
        /// <param name="companyName"></param>
        /// <param name="identity"></param>
        /// <param name="correlationId"></param>
        /// <param name="id"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        public Task<Job> GetOneTimeReviewAsync(string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // @ReviewerId is resolved from the identity once per batch. Both sets require rtervw
            // to equal it, on top of the rtejob and active filters, so a job assigned to another
            // reviewer returns no rows.
            const string selectStatement = @"
EXECUTE AS USER = [RTR].[RemoteUser](@identity);
DECLARE @ReviewerId bigint = [RTR].[GetRemoteId](@identity);
SELECT
	[dbo].[actrec].[recnum] [Id],
	[dbo].[actrec].[jobnme] [Name]
FROM
	[dbo].[actrec]
WHERE
	(
		([dbo].[actrec].[rtejob] = 1)
		AND ([dbo].[actrec].[inactv] = 0)
        AND ([dbo].[actrec].[recnum] = @Id)
        AND ([dbo].[actrec].[rtervw] = @ReviewerId)
	);

SELECT
	[dbo].[jobphs].[phsnum] [Id],
	[dbo].[jobphs].[phsnme] [Name]
FROM
	[dbo].[jobphs]
JOIN
    [dbo].[actrec] ON [dbo].[actrec].[recnum] = [dbo].[jobphs].[recnum]
WHERE
    (
        ([dbo].[jobphs].[recnum] = @Id)
        AND ([dbo].[actrec].[rtejob] = 1)
		AND ([dbo].[actrec].[inactv] = 0)
        AND ([dbo].[actrec].[recnum] = @Id)
        AND ([dbo].[actrec].[rtervw] = @ReviewerId)
    )
ORDER BY [dbo].[jobphs].[phsnum] ASC;
";

            return GetOneGenericAsync(
                companyName,
                identity,
                correlationId,
                id,
                selectStatement,
                cancellationToken);
        }

        /// <inheritdoc />
        /// <summary>
        /// Gets many jobs from the repository.
        /// </summary>
        public override Task<IEnumerable<Job>> GetManyAsync(
            string companyName,
            string identity,
            Guid correlationId,
            ulong skip,
            ulong take,
            string sortField,
            bool ascending,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // The statement has no ORDER BY, OFFSET or FETCH and uses no @Id. It goes to the base
            // GetManyAsync together with skip, take, sortField and ascending. The unqualified
            // inactv resolves to actrec, the only table in the FROM.
            const string selectStatement = @"
EXECUTE AS USER = [WebAPI].[RemoteUser](@identity);
SELECT
	[dbo].[actrec].[recnum] [Id],
	[dbo].[actrec].[jobnme] [Name]
FROM
	[dbo].[actrec]
WHERE
	(
		([inactv] = 0)
	)
";

            return GetManyGenericAsync(
                companyName,
                identity,
                correlationId,
                skip,
                take,
                sortField,
                ascending,
                selectStatement,
                cancellationToken);
        }

        /// <inheritdoc />
        /// <summary>
        /// Gets many jobs from the repository, for an RTE full user (time entry edit user).
        /// </summary>
        public Task<IEnumerable<Job>> GetManyTimeEntryAsync(
            string companyName,
            string identity,
            Guid correlationId,
            ulong skip,
            ulong take,
            string sortField,
            bool ascending,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Adds rtejob = 1 and impersonates through the RTE schema, and otherwise matches
            // GetManyAsync.
            const string selectStatement = @"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);
SELECT
	[dbo].[actrec].[recnum] [Id],
	[dbo].[actrec].[jobnme] [Name]
FROM
	[dbo].[actrec]
WHERE
	(
		([dbo].[actrec].[rtejob] = 1)
		AND ([inactv] = 0)
	)
";

            return GetManyGenericAsync(
                companyName,
                identity,
                correlationId,
                skip,
                take,
                sortField,
                ascending,
                selectStatement,
                cancellationToken);
        }

        /// <inheritdoc />
        /// <summary>
        /// Gets many jobs from the repository, for an RTE full user (time entry edit user) restricted to their reviewing jobs.
        /// </summary>
        public Task<IEnumerable<Job>> GetManyTimeReviewAsync(
            string companyName,
            string identity,
            Guid correlationId,
            ulong skip,
            ulong take,
            string sortField,
            bool ascending,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Lists only active time-entry jobs whose rtervw equals the reviewer id resolved from
            // the identity in the same batch.
            const string selectStatement = @"
EXECUTE AS USER = [RTR].[RemoteUser](@identity);
DECLARE @ReviewerId bigint = [RTR].[GetRemoteId](@identity);
SELECT
	[dbo].[actrec].[recnum] [Id],
	[dbo].[actrec].[jobnme] [Name]
FROM
	[dbo].[actrec]
WHERE
	(
	    ([dbo].[actrec].[rtervw] = @ReviewerId)
        AND ([dbo].[actrec].[rtejob] = 1)
		AND ([inactv] = 0)
	)
";

            return GetManyGenericAsync(
                companyName,
                identity,
                correlationId,
                skip,
                take,
                sortField,
                ascending,
                selectStatement,
                cancellationToken);
        }

        private Task<Job> GetOneGenericAsync(
            string companyName,
            string identity,
            Guid correlationId,
            ulong id,
            string selectStatement,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            MissingParameterException.Check(nameof(identity), identity);
            InvalidIdException.Check("Id", id, 1ul, long.MaxValue);

            var commandParameters = new CommandParameters();
            commandParameters.SetParameter("identity", identity);
            commandParameters.SetParameter("Id", id);

            return GetOneAsync(selectStatement, companyName, identity, correlationId, id, commandParameters,
                async (reader, columnOrdinals) =>
                {
                    // The job is read from the current row without calling ReadAsync, so the
                    // callback relies on the reader already being on the first row of the first
                    // result set.
                    var job = await ConstructJobFromReader(reader, columnOrdinals, cancellationToken).ConfigureAwait(false);

                    // Moves to the phase result set. The ordinals must be rebuilt because the
                    // dictionary passed in describes the job set's columns.
                    await reader.NextResultAsync(cancellationToken).ConfigureAwait(false);
                    columnOrdinals = ColumnOrdinals(reader);

                    // Phases are appended in the order the SQL returns them, ascending phsnum.
                    // When there are no phase rows, the job's list is left as it was.
                    while (await reader.ReadAsync(cancellationToken).ConfigureAwait(false))
                    {
                        var cp = await ConstructPhaseFromReader(reader, columnOrdinals, cancellationToken).ConfigureAwait(false);
                        job.Phases.Add(cp);
                    }

                    return job;
                }, cancellationToken);
        }

        private Task<IEnumerable<Job>> GetManyGenericAsync(
            string companyName,
            string identity,
            Guid correlationId,
            ulong skip,
            ulong take,
            string sortField,
            bool ascending,
            string selectStatement,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            // Only identity is checked and bound. The paging and sort values are not validated
            // here and pass straight to the base method.
            MissingParameterException.Check(nameof(identity), identity);

            var commandParameters = new CommandParameters();
            commandParameters.SetParameter("identity", identity);

            return GetManyAsync(selectStatement, companyName, identity, correlationId, skip, take, sortField, ascending, commandParameters,
                async (reader, columnOrdinals) => { return await ConstructJobFromReader(reader, columnOrdinals, cancellationToken).ConfigureAwait(false); }, cancellationToken);
        }

        /// <summary>
        /// Looks up columns by the aliases Id and Name, so every select must alias its columns
        /// exactly that way, or the dictionary throws KeyNotFoundException. The id is read as a
        /// long, which matches a bigint column, and is then converted to ulong.
        /// </summary>
        private async Task<Job> ConstructJobFromReader(SqlDataReader reader, Dictionary<string, int> columnOrdinals, CancellationToken cancellationToken)
        {
            var Id = (ulong)(await reader.GetFieldValueAsync<long>(columnOrdinals["Id"], cancellationToken).ConfigureAwait(false));
            var name = await reader.GetFieldValueAsync<string>(columnOrdinals["Name"], cancellationToken).ConfigureAwait(false);
            return new Job(Id, name);
        }

        /// <summary>
        /// Maps a row of the phase set in the same way, where phsnum and phsnme are aliased to Id
        /// and Name.
        /// </summary>
        private async Task<Phase> ConstructPhaseFromReader(SqlDataReader reader, Dictionary<string, int> columnOrdinals, CancellationToken cancellationToken)
        {
            var Id = (ulong)(await reader.GetFieldValueAsync<long>(columnOrdinals["Id"], cancellationToken).ConfigureAwait(false));
            var name = await reader.GetFieldValueAsync<string>(columnOrdinals["Name"], cancellationToken).ConfigureAwait(false);
            return new Phase(Id, name);
        }
    }
}
