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
    /// Represents the Employee repository, which retrieves employee information from the data source.
    /// </summary>
    /// <remarks>
    /// This repository defines what order-by columns are available for querying.
    /// </remarks>
    public class EmployeeRepository : RepositoryBase<Employee>, IEmployeeRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EmployeeRepository"/> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        public EmployeeRepository(IConfiguration configuration)
            : base(configuration)
        {
        }

        /// <summary>
        /// Gets the available order-by columns for Employee queries.
        /// </summary>
        public override string[] OrderByColumnNames => orderByColumns;

        /// <summary>
        /// Returns a formatted display string of the order-by column names.
        /// </summary>
        public override string OrderByColumnNamesDisplay => orderByColumnsDisplay;

        /// <summary>
        /// These are the sortField names employee lists accept. Each must equal a column alias in
        /// the queries below, and FirstName and LastName are also the reader's lookup keys.
        /// </summary>
        private static readonly string[] orderByColumns = ["Id", "FirstName", "LastName"];
        /// <summary>
        /// Derived from orderByColumns, so adding a sortable column updates the text shown to
        /// callers as well.
        /// </summary>
        private static readonly string orderByColumnsDisplay = 
            StringLists.CreateCommaSeparatedList(orderByColumns, true, true, "or");

        /// <summary>
        /// Retrieves an employee with the specified unique identifier asynchronously.
        /// </summary>
        /// <param name="companyName">Optional company name</param>
        /// <param name="identity">The identity of the user making the request</param>
        /// <param name="correlationId">A unique identifier for tracking the operation across systems.</param>
        /// <param name="id">The unique identifier of the employee</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>Task that results in an employee.</returns>
        /// <exception cref="MissingParameterException">Thrown if <paramref name="identity"/> is null or empty.</exception>
        /// <exception cref="InvalidIdException">Thrown if <paramref name="id"/> is zero or exceeds Int64.MaxValue.</exception>
        public override Task<Employee> GetOneAsync(string companyName, string identity, Guid correlationId, UInt64 id, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Check preconditions
            MissingParameterException.Check("identity", identity);
            // The range is 1 to long.MaxValue, matching the signed recnum that the reader casts to
            // UInt64. Zero and values above that are rejected before any connection is opened.
            InvalidIdException.Check("id", id, 1, long.MaxValue);

            // Set up command parameters
            CommandParameters parameters = new CommandParameters();
            // Unlike equipment's single-item lookup, this one also impersonates the caller, so an
            // employee the user may not see comes back as not found even when it is active.
            parameters.SetParameter("identity", identity);
            // The parameter is named Id to match the @Id placeholder in the WHERE clause; renaming
            // either one breaks the binding.
            parameters.SetParameter("Id", id);

            // String.Format here has no format arguments, so a literal { or } in the SQL would
            // throw at runtime. EXECUTE AS runs before the SELECT so that the identity's
            // permissions govern the row.
            string filter = String.Format(
            @"
EXECUTE AS USER = [WebAPI].[RemoteUser](@identity);
SELECT
	[dbo].[employ].[recnum] [Id],
	[dbo].[employ].[fstnme] [FirstName],
	[dbo].[employ].[lstnme] [LastName]
FROM
	[dbo].[employ]
WHERE
	[dbo].[employ].[status] = 1
	AND [dbo].[employ].[inactv] = 0
    AND [dbo].[employ].[recnum] = @Id
");

            // The reader callback takes the same cancellation token, so cancelling the request
            // also aborts the per-field async reads.
            return GetOneAsync(filter, companyName, identity, correlationId, id, parameters,
                (SqlDataReader reader, Dictionary<string, int> columnOrdinals) => ConstructEmployeeFromReader(reader, columnOrdinals, cancellationToken),
                cancellationToken);
        }


        /// <summary>
        /// Retrieves a list of Employees.
        /// </summary>
        /// <param name="companyName">Optional company name</param>
        /// <param name="identity">Identity of the user making the request</param>
        /// <param name="correlationId">A unique identifier for tracking the operation across systems.</param>
        /// <param name="skip">The number of records to skip for pagination (optional)</param>
        /// <param name="take">The number of records to take for pagination (optional)</param>
        /// <param name="sortField">Field name to sort by (optional)</param>
        /// <param name="ascending">Sort direction; true = ascending, false = descending (optional)</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>A list of employees.</returns>
        /// <exception cref="MissingParameterException">Thrown when identity is missing.</exception>
        public override Task<IEnumerable<Employee>> GetManyAsync(string companyName, string identity, Guid correlationId, UInt64 skip, UInt64 take, string sortField, bool ascending, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Check preconditions
            MissingParameterException.Check("identity", identity);

            // Set up command parameters
            CommandParameters parameters = new CommandParameters();
            // Every list call impersonates the requesting user through WebAPI.RemoteUser. Paging
            // and sorting are applied by the base class on top of this filter using the names in
            // orderByColumns.
            parameters.SetParameter("identity", identity);

            // Base query for returning Employees by status and inactive flag.
            string filter = String.Format(
@"
EXECUTE AS USER = [WebAPI].[RemoteUser](@identity);
SELECT
	[dbo].[employ].[recnum] [Id],
	[dbo].[employ].[fstnme] [FirstName],
	[dbo].[employ].[lstnme] [LastName]
FROM
	[dbo].[employ]
WHERE
	[dbo].[employ].[status] = 1
	AND [dbo].[employ].[inactv] = 0
");

            // Execute query and return results
            return GetManyAsync(filter, companyName, identity, correlationId, skip, take, sortField, ascending, parameters,
                async (SqlDataReader reader, Dictionary<string, int> columnOrdinals) =>
                    await ConstructEmployeeFromReader(reader, columnOrdinals, cancellationToken).ConfigureAwait(false),
                cancellationToken);
        }

        /// <summary>
        /// Constructs an Employee from the reader.
        /// </summary>
        /// <param name="reader">The database reader (ie, a row)</param>
        /// <param name="columnOrdinals">The ordinal columns for each piece of data.</param>
        /// <param name="cancellationToken">Optional cancellation token.</param>
        /// <returns>An employee</returns>
        private async Task<Employee> ConstructEmployeeFromReader(SqlDataReader reader, Dictionary<string, int> columnOrdinals, CancellationToken cancellationToken)
        {
            // Call the Employee constructor
            return new Employee (
                (UInt64)await reader.GetFieldValueAsync<long>(columnOrdinals["Id"], cancellationToken).ConfigureAwait(false),
                await reader.GetFieldValueAsync<String>(columnOrdinals["FirstName"], cancellationToken).ConfigureAwait(false),
                await reader.GetFieldValueAsync<String>(columnOrdinals["LastName"], cancellationToken).ConfigureAwait(false)
            );            
        }
    }
}
