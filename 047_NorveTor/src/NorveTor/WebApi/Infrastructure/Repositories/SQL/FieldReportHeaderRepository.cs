/*
 * Reads field report headers from the fldrpt table, either one by record number or a set of all
 * rows, and maps each row to a FieldReportHeader. Both queries begin with EXECUTE AS USER, mapped
 * from the caller's identity through [WebAPI].[RemoteUser], so the SELECT runs with that user's
 * database permissions. Each method builds its SQL text and parameters and hands them to the
 * base-class helper. ConstructorFieldReportHeader goes along as the per-row mapper, and it reads
 * columns by the aliases the SELECT lists give them.
 */
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Exceptions;
using NorveTor.WebApi.Core.Helpers;
using NorveTor.WebApi.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
    public class FieldReportHeaderRepository : RepositoryBase<FieldReportHeader>, IFieldReportHeaderRepository
    {
		// ======================================================================
		private static readonly string[] orderByColumns = { "RecordNumber", "Date", "Description", "ReportedBy", "Job", "Phase" };
		/// <summary>
		/// A display string of the same names is built once when the type loads, using "or" as the
		/// list word.
		/// </summary>
		private static readonly string orderByColumnsDisplay = StringLists.CreateCommaSeparatedList(orderByColumns, true, true, "or");

		// ----------------------------------------------------------------------
		public FieldReportHeaderRepository(IConfiguration configuration)
			: base(configuration) { }

		public override string[] OrderByColumnNames
		{
			get { return orderByColumns; }
		}

		public override string OrderByColumnNamesDisplay
		{
			get { return orderByColumnsDisplay; }
		}
        // ======================================================================
		public override Task<FieldReportHeader> GetOneAsync (string companyName, string identity, Guid correlationId, ulong id, CancellationToken cancellationToken = default(CancellationToken))
		{
			MissingParameterException.Check("identity", identity);
			// Ids of 0 or above Int64.MaxValue are rejected before any query runs, so the ulong
			// always fits the signed 64-bit recnum. For example, id 0 throws here.
			InvalidIdException.Check("id", id, 1, Int64.MaxValue);
			//
			var commandParameters = new CommandParameters ();
			commandParameters.SetParameter("identity",     identity);
			commandParameters.SetParameter("RecordNumber", id);
			// @identity must be bound so that EXECUTE AS can switch user before the SELECT. The
			// WHERE clause limits the result to rows with the requested record number.
			string commandText = $@"

EXECUTE AS USER = [WebAPI].[RemoteUser](@identity);
SELECT
	[dbo].[fldrpt].[recnum] [RecordNumber],
	[dbo].[fldrpt].[rptdte] [Date],
	[dbo].[fldrpt].[dscrpt] [Description],
	[dbo].[fldrpt].[usrnme] [ReportedBy],
	[dbo].[fldrpt].[jobnum] [Job],
	[dbo].[fldrpt].[phsnum] [Phase]
FROM
	[dbo].[fldrpt] 
WHERE
	(		
         [dbo].[fldrpt].[recnum] = @RecordNumber
	)
";
            // The base helper runs the text with the id and parameters and maps the row through
            // ConstructorFieldReportHeader.
            return this.GetOneAsync(
				commandText, companyName, identity, correlationId, id, commandParameters,
				async (reader, columnOrdinals) => await ConstructorFieldReportHeader(reader, columnOrdinals, cancellationToken).ConfigureAwait(continueOnCapturedContext: false),
				cancellationToken);
		}
        // ======================================================================
        public override Task<IEnumerable<FieldReportHeader>> GetManyAsync(string companyName, string identity, Guid correlationId, ulong skip, ulong take, string sortField, bool ascending, CancellationToken cancellationToken = default(CancellationToken))
		{
			MissingParameterException.Check("identity", identity);
			//
			var commandParameters = new CommandParameters();
			commandParameters.SetParameter("identity", identity);
			// This query has no WHERE or ORDER BY. Skip, take, sortField and ascending are passed
			// unchanged to the base GetManyAsync.
			string commandText = $@"
EXECUTE AS USER = [WebAPI].[RemoteUser](@identity);
SELECT
	[dbo].[fldrpt].[recnum] [RecordNumber],
	[dbo].[fldrpt].[rptdte] [Date],
	[dbo].[fldrpt].[dscrpt] [Description],
	[dbo].[fldrpt].[usrnme] [ReportedBy],
	[dbo].[fldrpt].[jobnum] [Job],
	[dbo].[fldrpt].[phsnum] [Phase]
FROM
	[dbo].[fldrpt] 

";
			return this.GetManyAsync(
				commandText, companyName, identity, correlationId, skip, take, sortField, ascending, commandParameters,
				async (reader, columnOrdinals) => await ConstructorFieldReportHeader(reader, columnOrdinals, cancellationToken).ConfigureAwait(continueOnCapturedContext: false),
				cancellationToken);
		}
        // ======================================================================
        private async Task<FieldReportHeader> ConstructorFieldReportHeader (SqlDataReader reader, Dictionary<string, int> columnOrdinals, CancellationToken cancellationToken)
        {
            // Each value is read through the alias-to-ordinal map. recnum is read as a signed long
            // and cast to ulong, the reverse of the range check in GetOneAsync. No read allows for
            // DBNull, so a NULL in any column makes GetFieldValueAsync throw.
            ulong    rnm = (ulong)  await reader.GetFieldValueAsync<long>    (columnOrdinals["RecordNumber"], cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            DateTime rpd =         await reader.GetFieldValueAsync<DateTime>(columnOrdinals["Date"        ], cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            string   dsc =         await reader.GetFieldValueAsync<string>  (columnOrdinals["Description" ], cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            string   unm =         await reader.GetFieldValueAsync<string>  (columnOrdinals["ReportedBy" ], cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            long     job =         await reader.GetFieldValueAsync<long>    (columnOrdinals["Job"         ], cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            long     phs =         await reader.GetFieldValueAsync<long>    (columnOrdinals["Phase"       ], cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
            // The constructor takes its arguments in a different order from the columns: number,
            // description, job, phase, reporter, then date.
            return new FieldReportHeader(rnm, dsc, job, phs, unm, rpd);
        }
    }
}
