/*
 * Reads cost codes from SQL Server for the web API. Each query switches to the caller's database
 * user with EXECUTE AS, selects Id and Name columns, and hands the SQL, parameters and a row
 * mapper to the base GetManyAsync together with skip, take, sort field and direction. CtorCostCode
 * turns a reader row into a CostCode by looking up column ordinals by alias. Exists only supplies
 * the table and key column to the base check.
 */
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Exceptions;
using NorveTor.WebApi.Core.Helpers;
using NorveTor.WebApi.Core.Interfaces;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
	public class CostCodeRepository : RepositoryBase<CostCode>, ICostCodeRepository
	{
		public CostCodeRepository(IConfiguration configuration) : base(configuration)
		{
		}

		/// <summary>
		/// Names dbo.cstcde with key column recnum. The base overload takes id right after the
		/// table name and the id column name last, so the argument order differs from this method's
		/// own signature.
		/// </summary>
		public override Task<bool> Exists(string companyName,
											string identity,
											System.Guid correlationId,
											ulong id,
											CancellationToken cancellation = default(CancellationToken))
		{
			const string schemaName = "dbo";
			const string tableName  = "cstcde";
			const string idColumnName = "recnum";

			return Exists(schemaName,
						  tableName,
                          id,
						  companyName,
						  identity,
						  correlationId,
						  cancellation,
						  idColumnName);
		}

		/// <summary>
		/// These names match the column aliases Id and Name that both queries return.
		/// </summary>
		private static readonly string[] orderByColumns = { "Id", "Name" };
		/// <summary>
		/// Built once from orderByColumns, for example “Id” or “Name”, to name the allowed sort
		/// fields in messages.
		/// </summary>
		private static readonly string orderByColumnsDisplay = StringLists.CreateCommaSeparatedList(orderByColumns, conjuction: "or");
		public override string[] OrderByColumnNames { get { return orderByColumns; } }
		public override string OrderByColumnNamesDisplay { get { return orderByColumnsDisplay; } }

		public override Task<IEnumerable<CostCode>> GetManyAsync(string companyName,
																		string identity,
																		System.Guid correlationId,
																		ulong skip,
																		ulong take,
																		string sortField,
																		bool ascending,
																		CancellationToken cancellationToken = default(CancellationToken))
		{
			// The identity is sent as @identity, which the SQL passes to RemoteUser to pick the
			// user for EXECUTE AS.
			MissingParameterException.Check("identity", identity);

			var commandParameters = new CommandParameters();
			commandParameters.SetParameter("identity",  identity);

			// Returns every cost code whose inactv is not 'Y'. The SQL itself does no paging or
			// sorting; skip, take, sortField and ascending go to the base call.
			var sql = @"
EXECUTE AS USER = [WebAPI].[RemoteUser](@identity);
SELECT
	[dbo].[cstcde].[recnum] [Id],
	[dbo].[cstcde].[cdenme] [Name]
FROM
	[dbo].[cstcde]
WHERE
	[dbo].[cstcde].[inactv] != 'Y'
";

			return GetManyAsync<CostCode>(sql,
									  companyName,
									  identity,
									  correlationId,
									  skip,
									  take,
									  sortField,
									  ascending,
									  commandParameters,
									  async (reader, columnOrdinals) => await CtorCostCode(reader, columnOrdinals, cancellationToken).ConfigureAwait(false),
									  cancellationToken);
		}

		/// <summary>
		/// Lists the cost codes offered for a job and phase. If the budget table has a row for the
		/// job, the list is the union of budget-line codes with a nonzero labbdg on jobs flagged
		/// rtejob = 1, and codes from sbcgln lines with csttyp 2 whose prmchg header has status 1
		/// and the same job and phase. If that union is empty, or the job has no budget row, it
		/// falls back to every active code with rtecde = 1. For example, job 5 with a budget but no
		/// matching lines for phase 2 gets the fallback list.
		/// </summary>
		public Task<IEnumerable<CostCode>> GetManyTimeEntryAsync(string companyName,
																		string identity,
																		System.Guid correlationId,
																		ulong skip,
																		ulong take,
																		string sortField,
																		bool ascending,
																		ulong jobId,
																		ulong phaseId,
																		CancellationToken cancellationToken = default(CancellationToken))
		{
			MissingParameterException.Check("identity", identity);
			MissingParameterException.Check("jobId",    jobId);
			MissingParameterException.Check("phaseId",  phaseId);

			var commandParameters = new CommandParameters();
			commandParameters.SetParameter("identity",  identity);
			commandParameters.SetParameter("jobId",     jobId);
			commandParameters.SetParameter("phaseId",   phaseId);

			// Declaring Id as decimal(15,3) keeps the result type the same as the decimal that
			// CtorCostCode reads. UNION also removes a code that appears in both sources.
			var sql = @"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);

DECLARE @result TABLE 
(
	[Id]	decimal(15,3),
	[Name]	nvarchar(50)
);

IF (EXISTS(SELECT * FROM [dbo].[budget] WHERE [recnum] = @jobId))
BEGIN
	INSERT INTO @result
		SELECT
			[dbo].[cstcde].[recnum] [Id],
			[dbo].[cstcde].[cdenme] [Name]
		FROM
			[dbo].[cstcde]
		JOIN
			[dbo].[bdglin] ON [dbo].[bdglin].[cstcde] = [dbo].[cstcde].[recnum]
		JOIN
			[dbo].[actrec] ON [dbo].[actrec].[recnum] = [dbo].[bdglin].[recnum]
		WHERE
			(
				([dbo].[actrec].[rtejob] = 1)
				AND ([dbo].[cstcde].[inactv] != 'Y')
				AND [dbo].[bdglin].[labbdg] <> 0
				AND [dbo].[actrec].[recnum] = @jobId
				AND [dbo].[bdglin].[phsnum] = @phaseId
			)
	UNION
		SELECT
			[Line].[cstcde] [Id],
			[CostCode].[cdenme] [Name]
		FROM
			[dbo].[sbcgln] [Line]
		JOIN
			[dbo].[prmchg] [Header] ON [Header].[recnum] = [Line].[recnum]
		JOIN
			[dbo].[cstcde] [CostCode] ON [CostCode].[recnum] = [Line].[cstcde]
		WHERE
			(
				([Line].[csttyp] = 2)
				AND ([Header].[status] = 1)
				AND ([Header].[jobnum] = @jobId)
				AND ([Header].[phsnum] = @phaseId)
				AND ([CostCode].[inactv] != 'Y')
			);

	IF (NOT EXISTS(SELECT * FROM @result))
	BEGIN
		INSERT INTO @result
			SELECT
				[dbo].[cstcde].[recnum],
				[dbo].[cstcde].[cdenme]
			FROM
				[dbo].[cstcde]
			WHERE
				[dbo].[cstcde].[rtecde] = 1
				AND ([dbo].[cstcde].[inactv] != 'Y');
	END;
END
ELSE
BEGIN
	INSERT INTO @result
		SELECT
			[dbo].[cstcde].[recnum],
			[dbo].[cstcde].[cdenme]
		FROM
			[dbo].[cstcde]
		WHERE
			[dbo].[cstcde].[rtecde] = 1
			AND ([dbo].[cstcde].[inactv] != 'Y');
END;
SELECT [Id], [Name] FROM @result
";

			return GetManyAsync<CostCode>(sql,
								companyName,
								identity,
								correlationId,
								skip,
								take,
								sortField,
								ascending,
								commandParameters,
								async (reader, columnOrdinals) => await CtorCostCode(reader, columnOrdinals, cancellationToken).ConfigureAwait(false),
								cancellationToken);
		}

		/// <summary>
		/// Reads columns by the ordinals stored under their aliases. A result set without an Id or
		/// Name column makes the dictionary lookup throw KeyNotFoundException. Id must be a
		/// decimal, because GetFieldValueAsync&lt;decimal&gt; throws on any other column type.
		/// </summary>
		private async Task<CostCode> CtorCostCode(SqlDataReader reader, Dictionary<string, int> columnOrdinals, CancellationToken cancellationToken)
		{
			var id   = await reader.GetFieldValueAsync<decimal>(columnOrdinals["Id"],   cancellationToken).ConfigureAwait(false);
			var name = await reader.GetFieldValueAsync<string> (columnOrdinals["Name"], cancellationToken).ConfigureAwait(false);
			return new CostCode(id,
						  name);
		}
	}
}
