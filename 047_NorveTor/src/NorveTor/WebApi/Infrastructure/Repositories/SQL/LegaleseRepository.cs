/*
 * Finds the user-agreement file named in the remset table, inside the company's agreements folder
 * under the server data directory. It returns the file's text and last write time only when the
 * file changed after the caller's last acceptance. The file name comes from the database through
 * GetSingularAsync. lastAcceptanceFileTime is compared as a Windows file time.
 */
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Helpers;
using NorveTor.WebApi.Core.Interfaces;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
    public class LegaleseRepository : RepositoryBase<Legalese>, ILegaleseRepository
	{
		// ======================================================================
		private static readonly string[] orderByColumns = { };
		private static readonly string orderByColumnsDisplay = StringLists.CreateCommaSeparatedList(orderByColumns, true, true, "or");

		// ----------------------------------------------------------------------
		public LegaleseRepository(IConfiguration configuration)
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
        public async Task<Legalese> GetOneTimeEntryAsync (string companyName, string identity, Guid correlationId, long lastAcceptanceFileTime, CancellationToken cancellationToken = default(CancellationToken))
        {
			string dirName = Path.Combine(ZalriRix.SharedWithWebApi.PathHelper_Methods.DataDirectoryRootOnServer, "Company", companyName, "Files", ZalriRix.SharedWithWebApi.PathHelper_Methods.UserAgreementsForMobileAppsFolderName);
			var commandParameters = new CommandParameters();
			commandParameters.SetParameter("identity", identity);
			// The stored file name is read from the lgltim column of the first remset row.
			string fileName = await GetSingularAsync(selectStatement: @"
-- !JQM! where is the EXECUTE AS?
SELECT TOP 1 [lgltim] FROM [dbo].[remset]
", companyName, identity, correlationId, commandParameters,
				async (reader, columnOrdinals) =>
				{
					return await reader.GetFieldValueAsync<string>(columnOrdinals["lgltim"], cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
				},
				default(CancellationToken)
			).ConfigureAwait(continueOnCapturedContext: false);
			var domain = new Legalese();

			// A null or empty name, a missing file, or a file no newer than lastAcceptanceFileTime
			// each leave the returned Legalese empty.
			if (!String.IsNullOrEmpty(fileName))
			{
				fileName = Path.Combine(dirName, fileName);
				if (File.Exists(fileName))
				{
					DateTime lastWriteTimeUtc = File.GetLastWriteTimeUtc(fileName);
					// ToFileTime counts 100-nanosecond ticks since 1601 UTC. A write one second
					// after the acceptance time is 10,000,000 ticks greater and passes this check.
					if (lastWriteTimeUtc.ToFileTime() > lastAcceptanceFileTime)
					{
						domain.LastModification = lastWriteTimeUtc;
						domain.Contents = File.ReadAllText(fileName, Encoding.UTF8);
					}
				}
			}
			return domain;
		}
    }
}
