namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Data.SqlClient;
    using System.Collections.Generic;
    using NorveTor.WebApi.Core.Domain;
    using NorveTor.WebApi.Core.Exceptions;
    using NorveTor.WebApi.Core.Helpers;
    using NorveTor.WebApi.Core.Interfaces;

    /// <summary>
    /// Represents the Equipment repository, which retrieves equipment information from the data source.
    /// </summary>
    /// <remarks>
    /// This repository defines what order-by columns are available for querying.
    /// Derived from <see cref="RepositoryBase{T}"/> and implements <see cref="IEquipmentRepository"/>.
    /// </remarks>
    public class EquipmentRepository : RepositoryBase<Equipment>, IEquipmentRepository
    {
        /// <summary>
        /// Initializes a new instance of the EquipmentRepository.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        public EquipmentRepository(IConfiguration configuration)
             : base(configuration)
        {
        }

        /// <summary>
        /// Defines the available order-by columns for Equipment queries.
        /// </summary>
        public override string[] OrderByColumnNames => orderByColumns;

        /// <summary>
        /// Returns a formatted display string of the order-by column names.
        /// </summary>
        public override string OrderByColumnNamesDisplay => orderByColumnsDisplay;

        /// <summary>
        /// These are the only names a caller may pass as sortField for equipment lists. Each must
        /// match a column alias in the SELECT lists below, because the reader looks columns up by
        /// these same names.
        /// </summary>
        private static readonly string[] orderByColumns = ["Id", "Name"];
        /// <summary>
        /// Built once from the array above, so the display text can't drift from the accepted
        /// names; with two entries it reads as a list joined by "or".
        /// </summary>
        private static readonly string orderByColumnsDisplay = 
            StringLists.CreateCommaSeparatedList(orderByColumns, true, true, "or");

        /// <summary>
        /// Retrieves an equipment item by its unique identifier.
        /// </summary>
        /// <param name="companyName">Optional company name</param>
        /// <param name="identity">The identity of the user making the request</param>
        /// <param name="correlationId">A unique identifier for tracking the operation across systems.</param>
        /// <param name="id">The unique identifier of the equipment</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>Task that results in an equipment item.</returns>
        /// <exception cref="MissingParameterException">Thrown if <paramref name="identity"/> is null or empty.</exception>
        /// <exception cref="InvalidIdException">Thrown if <paramref name="id"/> is zero or exceeds Int64.MaxValue.</exception>
        public override Task<Equipment> GetOneAsync(string companyName, string identity, Guid correlationId, UInt64 id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Check preconditions
            MissingParameterException.Check("identity", identity);
            // The upper bound is long.MaxValue because recnum is read back as a signed 64-bit
            // value and cast to UInt64. A larger id could never match a row, so it is rejected
            // before any query runs.
            InvalidIdException.Check("id", id, 1, long.MaxValue);

            // Set up command parameters
            CommandParameters parameters = new CommandParameters();
            // Like the list queries, this query uses EXECUTE AS, so identity is bound alongside Id
            // and the row-level permissions of the caller apply to the read.
            parameters.SetParameter("identity", identity);
            parameters.SetParameter("Id", id); 

            // String.Format is given no arguments, so the text passes through unchanged. Any
            // literal brace added to this SQL would make Format throw. Only active rows (status 1,
            // inactv 0) are returned, so an inactive id looks the same as a missing one.
            string filter = String.Format(
            @"
EXECUTE AS USER = [WebAPI].[RemoteUser](@identity);

SELECT
	[dbo].[eqpmnt].[recnum] [Id],
	[dbo].[eqpmnt].[eqpnme] [Name]
FROM
	[dbo].[eqpmnt]
WHERE
	[dbo].[eqpmnt].[status] = 1
	AND [dbo].[eqpmnt].[inactv] = 0
    AND [dbo].[eqpmnt].[recnum] = @Id
");

            // The base overload runs the filter and builds the item through the reader callback.
            // The same token is passed to the row reads so a cancel can stop a slow field fetch.
            return GetOneAsync(filter, companyName, identity, correlationId, id, parameters,
                (SqlDataReader reader, Dictionary<string, int> columnOrdinals) => ConstructEquipmentFromReader(reader, columnOrdinals, cancellationToken),
                cancellationToken);
        }


        /// <summary>
        /// Retrieves a list of Equipment.
        /// </summary>
        /// <param name="companyName">Optional company name</param>
        /// <param name="identity">Identity of the user making the request</param>
        /// <param name="correlationId">A unique identifier for tracking the operation across systems.</param>
        /// <param name="skip">The number of records to skip for pagination (optional)</param>
        /// <param name="take">The number of records to take for pagination (optional)</param>
        /// <param name="sortField">Field name to sort by (optional)</param>
        /// <param name="ascending">Sort direction; true = ascending, false = descending (optional)</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>A list of equipment.</returns>
        /// <exception cref="MissingParameterException">Thrown when identity is missing.</exception>
        public override Task<IEnumerable<Equipment>> GetManyAsync(string companyName, string identity, Guid correlationId, UInt64 skip, UInt64 take, string sortField, bool ascending, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Check preconditions
            MissingParameterException.Check("identity", identity);

            // Set up command parameters
            CommandParameters parameters = new CommandParameters();
            // Bound as @identity so that RemoteUser maps the caller to a database user inside SQL,
            // with no string concatenation. EXECUTE AS must come before the SELECT so that the
            // row-level permissions of that user apply to the read.
            parameters.SetParameter("identity", identity);

            // Base query for returning Equipment by status and inactive flag.
            string filter = String.Format(
@"
EXECUTE AS USER = [WebAPI].[RemoteUser](@identity);

SELECT
	[dbo].[eqpmnt].[recnum] [Id],
	[dbo].[eqpmnt].[eqpnme] [Name]
FROM
	[dbo].[eqpmnt]
WHERE
	[dbo].[eqpmnt].[status] = 1
	AND [dbo].[eqpmnt].[inactv] = 0
");

            // Execute query and return results
            return GetManyAsync(filter, companyName, identity, correlationId, skip, take, sortField, ascending, parameters,
                async (SqlDataReader reader, Dictionary<string, int> columnOrdinals) =>
                    await ConstructEquipmentFromReader(reader, columnOrdinals, cancellationToken).ConfigureAwait(false),
                cancellationToken);
        }

        /// <summary>
        /// Retrieves a list of Equipment for time entry.
        /// </summary>
        /// <param name="companyName">Optional company name</param>
        /// <param name="identity">Identity of the user making the request</param>
        /// <param name="correlationId">A unique identifier for tracking the operation across systems.</param>
        /// <param name="skip">The number of records to skip for pagination (optional)</param>
        /// <param name="take">The number of records to take for pagination (optional)</param>
        /// <param name="sortField">Field name to sort by (optional)</param>
        /// <param name="ascending">Sort direction; true = ascending, false = descending (optional)</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>A list of equipment.</returns>
        public Task<IEnumerable<Equipment>> GetManyTimeEntryAsync(string companyName, string identity, Guid correlationId, UInt64 skip, UInt64 take, string sortField, bool ascending, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Check preconditions
            MissingParameterException.Check("identity", identity);

            // Set up command parameters
            CommandParameters parameters = new CommandParameters();
            // This list impersonates through the RTE schema's RemoteUser rather than WebAPI's, so
            // permissions for time entry come from a different mapping. It is further limited to
            // unttyp 1, so its rows are a subset of GetManyAsync's for the same user.
            parameters.SetParameter("identity", identity);

            // Base query for returning Equipment by status, inactive flag and unit type.
            string filter = String.Format(
@"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);

SELECT
	[dbo].[eqpmnt].[recnum] [Id],
	[dbo].[eqpmnt].[eqpnme] [Name]
FROM
	[dbo].[eqpmnt]
WHERE
	[dbo].[eqpmnt].[status] = 1
	AND [dbo].[eqpmnt].[inactv] = 0
    AND [dbo].[eqpmnt].[unttyp] = 1
");

            // Execute query and return results
            return GetManyAsync(filter, companyName, identity, correlationId, skip, take, sortField, ascending, parameters,
                async (SqlDataReader reader, Dictionary<string, int> columnOrdinals) =>
                    await ConstructEquipmentFromReader(reader, columnOrdinals, cancellationToken).ConfigureAwait(false),
                cancellationToken);
        }

        /// <summary>
        /// Constructs an Equipment from the reader.
        /// </summary>
        /// <param name="reader">The database reader (ie, a row)</param>
        /// <param name="columnOrdinals">The ordinal columns for each piece of data.</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>An equipment</returns>
        private async Task<Equipment> ConstructEquipmentFromReader(SqlDataReader reader, Dictionary<string, int> columnOrdinals, CancellationToken cancellationToken)
        {
            // Call the Equipment constructor
            return new Equipment (
                (UInt64)await reader.GetFieldValueAsync<long>(columnOrdinals["Id"], cancellationToken).ConfigureAwait(false),
                await reader.GetFieldValueAsync<String>(columnOrdinals["Name"], cancellationToken).ConfigureAwait(false)
            );            
        }
    }
}
