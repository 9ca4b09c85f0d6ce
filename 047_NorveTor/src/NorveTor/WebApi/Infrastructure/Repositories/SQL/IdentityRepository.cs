/*
 * Answers two kinds of question for a named company: whether it can be served, and how its remote
 * auth ids and e-mail addresses map to each other. Every query goes through the inherited
 * UsingTextCommand helper, using the connection string chosen by company name, a three-second
 * connection timeout and an empty correlation id. Each method catches SqlException and lets
 * SQLExceptionParser turn it into a domain exception, rethrowing the original when the parser
 * returns null.
 */
using System;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using NorveTor.WebApi.Core.Domain;
using NorveTor.WebApi.Core.Interfaces;
using NorveTor.WebApi.Core.Helpers;

using CoreHelperMethods = ZalriRix.SharedWithWebApi.PathHelper_Methods;
using Database = ZalriRix.SharedWithWebApi.Database;

namespace NorveTor.WebApi.Infrastructure.Repositories.SQL
{
    public class IdentityRepository : RepositoryBase<Identity>, IIdentityRepository
    {
        public IdentityRepository(IConfiguration configuration) : base(configuration) { }

        #region CompanyExists

        /// <summary>
        /// Returns true only when the company's data directory exists and, if a required version is
        /// configured, the database reports that same version. A missing directory returns false
        /// without opening a connection.
        /// </summary>
        public async Task<bool> CompanyExists(string companyName, CancellationToken cancellationToken = default(CancellationToken))
        {
            var result = false;

            // The directory checked is the data root joined with "Company" and then the company
            // name.
            string companyDirectoryPath = Path.Combine(CoreHelperMethods.DataDirectoryRootOnServer, "Company", companyName);
            result = Directory.Exists(companyDirectoryPath);
            if (result)
            {
                // We only further process when a company directory exists
                string requiredVersion = Database.RequiredVersion;
                // When no required version is set, no query runs and result keeps the true value
                // from the directory check.
                if (!String.IsNullOrEmpty(requiredVersion)) // This should always be the case, but just in case...
                {
                    try
                    {
                        await UsingTextCommand
                        (
                            connectionString: GetConnectionString(companyName),
                            sqlText: @"SELECT [Common].[GetDatabaseVersion]();",
                            correlationId: Guid.Empty,
                            cancellationToken: cancellationToken,
                            commandAction: async command =>
                            {
                                var actualVersion = (string)(await command.ExecuteScalarAsync(cancellationToken).ConfigureAwait(false));
                                // The comparison ignores case, so "A1" and "a1" match; any other
                                // reported version turns the directory-based true into false.
                                result = actualVersion.Equals(requiredVersion, StringComparison.OrdinalIgnoreCase);
                            },
                            connectionTimeOutSeconds: 3
                        ).ConfigureAwait(false);
                    }
                    catch (SqlException se)
                    {
                        // A non-null parser result replaces the SqlException; otherwise the bare
                        // throw below rethrows the original with its stack trace intact.
                        var exception = SQLExceptionParser.CtorCoreException(se, GetConnectionString(companyName), "");
                        if (exception != null)
                        {
                            throw exception;
                        }
                        throw;
                    }
                }
            }
            return result;
        }

        #endregion CompanyExists

        #region CRUD

        /// <summary>
        /// Reads the e-mail for an auth id in one batch. The role's schema function RemoteUser must
        /// first return a non-empty name for the id, and only then is the enabled remids row read.
        /// </summary>
        public async Task<string> GetEmailFromAuthIdAsync(string companyName, string role, string authid, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The schema is written into the SQL text because object names cannot be bound as
            // parameters; only the auth id is passed as @authid.
            var schema = Endpoint.RoleToSchema(role);

            string result = null;
            try
            {
                // @result starts as N'' and the assignment leaves it unchanged when no enabled row
                // matches, so an unknown, unmapped or disabled id yields an empty string rather
                // than null.
                await UsingTextCommand
                (
                    connectionString: GetConnectionString(companyName),
                    sqlText:
$@"
DECLARE @result nvarchar(254) = N'';
DECLARE @RemoteUser sysname = N'';
SELECT @RemoteUser = [{schema}].[RemoteUser](@authid)
IF (COALESCE(@RemoteUser,N'') != N'')
BEGIN
    SELECT @result = [e_mail] FROM [dbo].[remids] WHERE ([disabl] = 0) AND [authid] = @authid
END;
SELECT @result;
",
                    correlationId: Guid.Empty,
                    cancellationToken: cancellationToken,
                    commandAction: async command =>
                    {
                        command.Parameters.AddWithValue("@authid", authid);
                        var emailResult = await command.ExecuteScalarAsync(cancellationToken).ConfigureAwait(false);
                        result = (string)emailResult;
                    },
                    connectionTimeOutSeconds: 3
                ).ConfigureAwait(false);
            }
            catch (SqlException se)
            {
                var exception = SQLExceptionParser.CtorCoreException(se, GetConnectionString(companyName), "");
                if (exception != null)
                {
                    throw exception;
                }
                throw;
            }

            return result;
        }

        /// <summary>
        /// Reverse lookup of remids by e-mail. Unlike the e-mail lookup, it calls no schema
        /// function and does not check the disabled flag; the role only has to map to a schema.
        /// </summary>
        public async Task<string> GetAuthIdFromEmailAsync(string companyName, string role, string email, CancellationToken cancellationToken = default(CancellationToken))
        {
            Endpoint.RoleToSchema(role); // Unused, just validates we have a valid role
            string result = null;
            try
            {
                await UsingTextCommand
                (
                    connectionString: GetConnectionString(companyName),
                    sqlText:
@"
SELECT [authid] FROM [dbo].[remids] WHERE [e_mail] = @email
",
                    correlationId: Guid.Empty,
                    cancellationToken: cancellationToken,
                    commandAction: async command =>
                    {
                        command.Parameters.AddWithValue("@email", email);
                        var emailResult = await command.ExecuteScalarAsync(cancellationToken).ConfigureAwait(false);
                        // ExecuteScalarAsync yields null when no row matches, so result is null in
                        // that case. When several rows share the address, the first row's authid
                        // is used.
                        result = (string)emailResult;
                    },
                    connectionTimeOutSeconds: 3
                ).ConfigureAwait(false);
            }
            catch (SqlException se)
            {
                var exception = SQLExceptionParser.CtorCoreException(se, GetConnectionString(companyName), "");
                if (exception != null)
                {
                    throw exception;
                }
                throw;
            }

            return result;
        }

        #endregion CRUD
    }
}
