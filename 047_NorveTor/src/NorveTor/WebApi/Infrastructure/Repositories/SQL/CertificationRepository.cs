/*
 * Loads a single certification text record: GetSingularAsync checks the company name, binds the
 * caller's identity as a SQL parameter, and passes the statement and a row mapper to the inherited
 * GetSingularAsync. CtorCertification then reads the aliased columns by ordinal and builds a
 * Certification. The sort-column array is empty, so this repository offers no sortable columns.
 */
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Exceptions;
using NorveTor.WebApi.Core.Helpers;
using NorveTor.WebApi.Core.Interfaces;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
    public class CertificationRepository : RepositoryBase<Certification>, ICertificationRepository
    {
        public CertificationRepository(IConfiguration configuration)
        : base(configuration)
        {

        }

        /// <summary>
        /// Static initializers run in textual order, so this array must stay above
        /// orderByColumnsDisplay, which reads it while the type is being initialized.
        /// </summary>
        private static readonly string[] orderByColumns = new string[] { };

        public override string[] OrderByColumnNames
        {
            get
            {
                return orderByColumns;
            }
        }

        private static readonly string orderByColumnsDisplay = StringLists.CreateCommaSeparatedList(orderByColumns, true, true, "or");

        public override string OrderByColumnNamesDisplay
        {
            get
            {
                return orderByColumnsDisplay;
            }
        }

        public Task<Certification> GetSingularAsync(string companyName, string identity, Guid correlationId, CancellationToken cancellationToken = default(CancellationToken))
        {
            MissingParameterException.Check(nameof(companyName), companyName);

            CommandParameters parameters = new CommandParameters();

            parameters.SetParameter(nameof(identity), identity);

            // The statement first switches to the database user that [RTE].[RemoteUser] returns
            // for @identity, then selects only rows with isactv = 1. The aliases must match the
            // Certification property names that CtorCertification uses as ordinal keys.
            string statement = @"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);
SELECT
	[dbo].[remcrt].[recnum] [Number],
	[dbo].[remcrt].[crttxt] [Text],
    [dbo].[remcrt].[hasnte] [HasNote]
FROM
	[dbo].[remcrt]
WHERE
	[dbo].[remcrt].[isactv] = 1
";

            // The lambda captures this call's cancellation token, so the mapper's field reads can
            // be cancelled together with the query.
            return GetSingularAsync<Certification>(statement, companyName, identity, correlationId, parameters, (SqlDataReader reader, Dictionary<string, int> columnOrdinals) => CtorCertification(reader, columnOrdinals, cancellationToken), cancellationToken);
        }

        private async Task<Certification> CtorCertification(SqlDataReader reader, Dictionary<string, int> columnOrdinals, CancellationToken cancellationToken)
        {
            short number = await reader.GetFieldValueAsync<short>(columnOrdinals[nameof(Certification.Number)], cancellationToken).ConfigureAwait(false);
            string text = await reader.GetFieldValueAsync<string>(columnOrdinals[nameof(Certification.Text)], cancellationToken).ConfigureAwait(false);

            // HasNote is read as a byte, so the column must be a one-byte integer. Only the value
            // 1 gives true; 0 and 2 both give false.
            bool hasNote = (await reader.GetFieldValueAsync<byte>(columnOrdinals[nameof(Certification.HasNote)], cancellationToken).ConfigureAwait(false)) ==1;

            text = ConvertPipeToCRLF(text);
            return
                new Certification
                (
                    number,
                    text,
                    hasNote
                );
        }
    }
}
