namespace NorveTor.WebApi.Infrastructure.Repositories
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.SqlClient;
	using System.Diagnostics.CodeAnalysis;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using System.Collections;
    using NorveTor.WebApi.Infrastructure.Repositories.SQL;

    using NorveTor.WebApi.Core.Interfaces;
    using NorveTor.SharedBetweenClientAndServer_v1;

    using Sage.Diagnostics;
    using ZalriRix.SharedWithWebApi;
    /// <summary>
    /// This is the base for company-scoped repositories. Every query opens its own connection and
    /// transaction against the company's database and maps SqlExceptions through
    /// SQLExceptionParser.
    /// </summary>
    public abstract class RepositoryBase<TDomain> : IRepositoryBase<TDomain> where TDomain : class
    {
        protected readonly IConfiguration Configuration;

        /// <summary>
        /// The Random instance is shared across requests and only feeds the retry jitter. It is not
        /// synchronized.
        /// </summary>
        private static readonly Random random = new Random();
        /// <summary>
        /// This is shared by both command helpers: one first try plus up to four deadlock retries.
        /// </summary>
        private const uint maxAttempts = 5;

        protected RepositoryBase( IConfiguration configuration)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException(nameof(configuration));
            }

            Configuration = configuration;
        }

        /// <summary>
        /// Retrieves the smallest valid value for a record identifier.
        /// Note that record identifiers start at 1.
        /// </summary>
        public ulong MinId
        {
            // Record ids start at 1, so 0 can never be a valid id.
            get { return 1ul; }
        }

        /// <summary>
        /// Retrieves the largest valid value for a record identifier.
        /// Note that record identifiers are defined as long values in databases.
        /// Their largest value is 9,223,372,036,854,775,807.
        /// </summary>
        public ulong MaxId
        {
            // This is long.MaxValue, the upper limit of the bigint id columns. It is kept as ulong
            // so that it compares with the ulong ids directly.
            get { return 9223372036854775807ul; }
        }
      
        /// <exception cref="System.NotImplementedException">Declared in concrete repositories inheriting this base.</exception>
        [ExcludeFromCodeCoverage]
        public virtual Task<TDomain> GetOneAsync(
            string companyName,
            string identity,
            Guid correlationId,
            ulong Id,
            CancellationToken cancellationToken)
        {
            throw new NotImplementedException();
        }

        /// <summary>Enables the concrete repositories to pass in their customized query select statements.</summary>
        /// <exception cref="NorveTor.WebApi.SQL.SQLException">Thrown when a database corruption is detected.</exception>
        protected async Task<T> GetOneAsync<T>(
            string selectStatement,
            string companyName,
            string identity,
            Guid correlationId,
            ulong Id,
            CommandParameters commandParameters,
            Func<SqlDataReader, Dictionary<string, int>, Task<T>> readerAction,
            CancellationToken cancellationToken = default(CancellationToken))
            where T : class
        {
            T item = null;

            try
            {
                await UsingTextCommand(
                    GetConnectionString(companyName),
                    selectStatement,
                    correlationId,
                    cancellationToken,
                    async (command) =>
                    {
                        // If you ever decide to use this method with a RepositoryBase which has RTE security enabled, 
                        // then you need to add parameters to the incoming commandParameters instance 
                        // which you will pass while constructing the TDomain instance from the map object.
                        //
                        // This can be done in at least one of two ways:
                        //
                        // 1. Use the TDomainMapper class's GetParameterStrings and GetParameters static methods.
                        //    These methods take in the candidate TDomain instance to map from and,
                        //    based on whether RTE security is enabled for the relevant repository,
                        //    supply the relevant SQL strings and command parameters.
                        //
                        // 2. Do it yourself:
                        //    1) Define a string to store the appropriate sql statements.
                        //       Preface it with "\r\nEXECUTE AS USER = [RTE].[RemoteUser](@_login);\r\n\r\n"
                        //       and use it to build the selectStatement variable for the GetOneAsync you're in.
                        //       Be sure to include the @_login name in the commandParameters to avoid a silent failure
                        //       because the IN clause filters will not match anything and you will get back no rows.
                        //    2) Follow that with statements in the following order based on what your repository contains:
                        //       2a) item's reference to the employees repository with a filter for either:
                        //           [RTE].[EmployeeFilter_ActiveUsers](@_login)               ** OR **
                        //           [RTE].[EmployeeFilter_InactiveUsers](@_login)             ** OR **
                        //           [RTE].[EmployeeFilter_AllUsers]
                        //       2b) item's reference to the machines repository with a filter for either:
                        //           [RTE].[MachineFilter_ActiveMachines](@_login)             ** OR **
                        //           [RTE].[MachineFilter_InactiveMachines](@_login)           ** OR **
                        //           [RTE].[MachineFilter_AllMachines](@_login)
                        //       2c) item's reference to the jobs repository with a filter for either:
                        //           [RTE].[JobFilter_ActiveJobs](@_login)                     ** OR **
                        //           [RTE].[JobFilter_InactiveJobs](@_login)                   ** OR **
                        //           [RTE].[JobFilter_AllJobs]
                        //       2d) item's reference to the phases repository with a filter for either:
                        //           [RTE].[PhaseFilter_ActivePhases](@_login, @_Job)          ** OR **
                        //           [RTE].[PhaseFilter_InactivePhases](@_login, @_Job)        ** OR **
                        //           [RTE].[PhaseFilter_AllPhases](@_login, @_Job)
                        //       2e) item's reference to the cost codes repository with a filter for either:
                        //           [RTE].[PhaseCostFilter_ActivePhaseCosts](@_login, @_Job, @_Phase) ** OR **
                        //           [RTE].[PhaseCostFilter_InactivePhaseCosts](@_login, @_Job, @_Phase) ** OR **
                        //           [RTE].[PhaseCostFilter_AllPhaseCosts](@_login, @_Job, @_Phase)
                        //    3) Append a single "\r\nREVERT;" statement at the very end.
                        // The commandParameters which you use for building the where clause needs to have
                        // [_login], [_Job], and [_Phase] keys defined in them.
                        // Setting them to default values for the case which you determine RTE does not need to apply is fine.
                        //
                        if (commandParameters != null)
                        {
                            BindParameters(command, commandParameters);
                        }

                        // this next line has to come after the "BindParameters(command, commandParameters);"
                        // statement to avoid an error because it is a "new" command ...
                        // REVERT needs to execute within the context of the most recent "EXECUTE AS USER ..." statement
                        command.CommandText += "; REVERT;";

                        using (SqlDataReader reader = await command.ExecuteReaderAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false))
                        {
                            // With no rows, readerAction is never called and null is returned.
                            // Only the first row is read; any others are ignored.
                            if (reader.HasRows)
                            {
                                await reader.ReadAsync(cancellationToken)
                                    .ConfigureAwait(continueOnCapturedContext: false);
                                //first result is always the instance to be returned
                                Dictionary<string, int> columnOrdinals = ColumnOrdinals(reader);
                                T resultItem = await readerAction(reader, columnOrdinals)
                                    .ConfigureAwait(continueOnCapturedContext: false);
                                item = resultItem;
                            }
                        }
					}).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (SqlException ex)
            {
								Exception exception = SQLExceptionParser.CtorCoreException(ex, GetConnectionString(companyName), identity);
								// A null from the parser means it has no more specific exception,
								// so the original SqlException is rethrown with its stack intact.
								if (exception == null) {
									throw;
								}
								else {
									throw exception;
								}
            }

            return item;
        }

        /// <exception cref="System.NotImplementedException">Declared in concrete repositories inheriting this base.</exception>
        [ExcludeFromCodeCoverage]
        public virtual Task<IEnumerable<TDomain>> GetManyAsync(
            string companyName,
            string identity,
            Guid correlationId,
            ulong skip,
            ulong take,
            string sortField,
            bool ascending,
            CancellationToken cancellationToken = default(CancellationToken))
        {
            throw new NotImplementedException();
        }

        /// <summary>Enables the concrete repositories to pass in their customized query select statements.</summary>
        /// <exception cref="NorveTor.WebApi.SQL.SQLException">Thrown when a database corruption is detected.</exception>
        protected async Task<IEnumerable<T>> GetManyAsync<T>(
            string selectStatement,
            string companyName,
            string identity,
			Guid correlationId,
            ulong skip,
            ulong take,
            string sortField,
            bool ascending,
            CommandParameters commandParameters,
            Func<SqlDataReader, Dictionary<string, int>, Task<T>> readerAction,
            CancellationToken cancellationToken = default(CancellationToken))
            where T : class
        {
            var result = new List<T>();
            try
            {
                await UsingTextCommand(
                    GetConnectionString(companyName),
                    selectStatement,
                    correlationId,
                    cancellationToken,
                    async (command) =>
                    {
                        // The order of these calls matters. ORDER BY must precede OFFSET/FETCH in
                        // the text, and both must come before the REVERT is appended below.
                        AppendOrderByClause(command, skip, take, sortField, ascending);
                        AppendOffsetClause(command, skip, take);

                        //If you ever decide to use GetManyAsync with a RepositoryBase which has RTE security enabled,
                        //then use the following bind to retain the support for adding in the names of IN statements 
                        //from the RTESecurity class which you need to include in the commandparameters in the source repository.
                        BindParameters(command, commandParameters);

                        // this next line has to come after the "BindParameters(command, commandParameters);"
                        // statement to avoid an error because it is a "new" command ...
                        // REVERT needs to execute within the context of the most recent "EXECUTE AS USER ..." statement
                        command.CommandText += "; REVERT;";

						// SingleResult reads only the first result set. The rows must come from
						// the first statement that returns rows.
						using (SqlDataReader reader = await command.ExecuteReaderAsync(
							CommandBehavior.SingleResult,
							cancellationToken).ConfigureAwait(continueOnCapturedContext: false))
						{
							// The ordinals are read once from the schema, before any rows. An
							// empty result therefore still yields a map and an empty list.
							Dictionary<string, int> columnOrdinals = ColumnOrdinals(reader);
							while (await reader.ReadAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false))
							{
								T item = await readerAction(reader, columnOrdinals).ConfigureAwait(continueOnCapturedContext: false);
								result.Add(item);
							}
						}
                    }).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (SqlException ex)
            {
                Exception exception = SQLExceptionParser.CtorCoreException(ex, GetConnectionString(companyName), identity);
                if (exception == null)
                {
                    throw;
                }
                else
                {
                    throw exception;
                }
            }

            return result;
        }

        /// <exception cref="System.NotImplementedException">Declared in concrete repositories inheriting this base.</exception>
        [ExcludeFromCodeCoverage]
        public virtual Task<bool> Exists(string companyName,
                                         string identity,
                                         Guid correlationId,
                                         ulong id,
                                         CancellationToken cancellation = default(CancellationToken))
        {
            throw new NotImplementedException();
        }

        /// <param name="cancellationToken">The cancellation token which signals whether or not to continue.</param>
        /// <exception cref="NorveTor.WebApi.SQL.SQLException">Thrown when a database corruption is detected.</exception>
        public async Task<bool> Exists(string schema,
                                      string table,
                                      decimal Id,
                                      string companyName,
                                      string identity,
                                      Guid correlationId,
                                      CancellationToken cancellationToken = default(CancellationToken),
                                      string columnName = "recnum")
        {
            bool result = false;
            var cp = new CommandParameters();
            // The key becomes the @Id parameter through SetParameter, which prefixes "@". Keys
            // must match the names used in the SQL text.
            cp.SetParameter("Id", Id);
            cp.SetParameter("identity", identity);

            try
            {
                await UsingTextCommand(
                GetConnectionString(companyName),
                 $@"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);

IF (EXISTS(SELECT * FROM [{schema.Replace("]", "]]")}].[{table.Replace("]", "]]")}] WHERE [{columnName.Replace("]", "]]")}] = @Id))
    SELECT CAST(1 as bit)
ELSE
    SELECT CAST(0 as bit);
REVERT;",
                correlationId,
                cancellationToken,
                async (command) =>
                {
                    BindParameters(command, cp);
                    var reader = await command.ExecuteScalarAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
                    // The SQL always selects exactly one bit, so the scalar is never null here and
                    // the cast to bool holds.
                    result = (bool)reader;
                }).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (SqlException ex)
            {
                Exception exception = SQLExceptionParser.CtorCoreException(ex, GetConnectionString(companyName), identity);
                if (exception == null)
                {
                    throw;
                }
                else
                {
                    throw exception;
                }
            }
            return result;
        }

        /// <param name="cancellationToken">The cancellation token which signals whether or not to continue.</param>
        /// <exception cref="NorveTor.WebApi.SQL.SQLException">Thrown when a database corruption is detected.</exception>
        public virtual async Task<bool> IsJobPhaseCombinationValid(string companyName,
                                                                   string identity,
                                                                   Guid correlationId,
                                                                   ulong jobId,
                                                                   ulong phaseId,
                                                                   CancellationToken cancellationToken = default(CancellationToken))
        {
            bool result = false;
            var cp = new CommandParameters();
            cp.SetParameter("jobId", jobId);
            cp.SetParameter("phaseId", phaseId);
            cp.SetParameter("identity", identity);

            try
            {
                await UsingTextCommand(
                GetConnectionString(companyName),
                 $@"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);

IF (EXISTS(SELECT * FROM [dbo].[jobphs] WHERE [dbo].[jobphs].[recnum] = @jobId AND [dbo].[jobphs].[phsnum] = @phaseId ))
    SELECT CAST(1 as bit)
ELSE
    SELECT CAST(0 as bit);
REVERT;
",
                correlationId,
                cancellationToken,
                async (command) =>
                {
                    BindParameters(command, cp);
                    var reader = await command.ExecuteScalarAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
                    result = (bool)reader;
                }).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (SqlException ex)
            {
                Exception exception = SQLExceptionParser.CtorCoreException(ex, GetConnectionString(companyName), identity);
                if (exception == null)
                {
                    throw;
                }
                else
                {
                    throw exception;
                }
            }
            return result;
        }

        /// <param name="cancellationToken">The cancellation token which signals whether or not to continue.</param>
        /// <exception cref="NorveTor.WebApi.SQL.SQLException">Thrown when a database corruption is detected.</exception>
        public virtual async Task<bool> IsTimeCardOwnedByEmployee_TimeEntry(string companyName,
                                                                            string identity,
                                                                            Guid correlationId,
                                                                            ulong id,
                                                                            CancellationToken cancellationToken = default(CancellationToken))
        {
            bool result = false;
            var cp = new CommandParameters();
            cp.SetParameter("id", id);
            cp.SetParameter("identity", identity);

            try
            {
                await UsingTextCommand(
                GetConnectionString(companyName),
                 $@"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);

BEGIN TRANSACTION;
DECLARE @EmployeeId_forced bigint = [RTE].[GetEmployeeId](@identity);

IF (EXISTS(SELECT * FROM [dbo].[emptme] WHERE [dbo].[emptme].[recnum] = @id AND [dbo].[emptme].[empnum] = @EmployeeId_forced ))
    SELECT CAST(1 as bit)
ELSE
    SELECT CAST(0 as bit);
COMMIT TRANSACTION;
REVERT;
",
                correlationId,
                cancellationToken,
                async (command) =>
                {
                    BindParameters(command, cp);
                    var reader = await command.ExecuteScalarAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
                    result = (bool)reader;
                }).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (SqlException ex)
            {
                Exception exception = SQLExceptionParser.CtorCoreException(ex, GetConnectionString(companyName), identity);
                if (exception == null)
                {
                    throw;
                }
                else
                {
                    throw exception;
                }
            }
            return result;
        }

        /// <param name="cancellationToken">The cancellation token which signals whether or not to continue.</param>
        /// <exception cref="NorveTor.WebApi.SQL.SQLException">Thrown when a database corruption is detected.</exception>
        public virtual async Task<bool> CanTimeCardBeDeleted(string companyName,
                                                                        string identity,
                                                                        Guid correlationId,
                                                                        ulong id,
                                                                        CancellationToken cancellationToken = default(CancellationToken))
        {
            bool result = false;
            var cp = new CommandParameters();
            cp.SetParameter("id", id);
            cp.SetParameter("identity", identity);

            try
            {
                await UsingTextCommand(
                GetConnectionString(companyName),
                 $@"
EXECUTE AS USER = [RTE].[RemoteUser](@identity);

BEGIN TRANSACTION;
DECLARE @EmployeeId_forced bigint = [RTE].[GetEmployeeId](@identity);

IF (EXISTS(SELECT * FROM [dbo].[emptme]
    WHERE [dbo].[emptme].[recnum] = @id AND [dbo].[emptme].[empnum] = @EmployeeId_forced AND (([dbo].[emptme].[status] = 0) 
    OR ([dbo].[emptme].[status] = 1 AND (([dbo].[emptme].[sckhrs] != 0.0) OR ([dbo].[emptme].[vachrs] != 0.0) OR ([dbo].[emptme].[holhrs] != 0.0))))))
    SELECT CAST(1 as bit)
ELSE
    SELECT CAST(0 as bit);
COMMIT TRANSACTION;
REVERT;
",
                correlationId,
                cancellationToken,
                async (command) =>
                {
                    BindParameters(command, cp);
                    var reader = await command.ExecuteScalarAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
                    result = (bool)reader;
                }).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (SqlException ex)
            {
                Exception exception = SQLExceptionParser.CtorCoreException(ex, GetConnectionString(companyName), identity);
                if (exception == null)
                {
                    throw;
                }
                else
                {
                    throw exception;
                }
            }
            return result;
        }


        /// <summary>Enables the concrete repositories to pass in their customized query select statements.</summary>
        /// <exception cref="NorveTor.WebApi.SQL.SQLException">Thrown when a database corruption is detected.</exception>
        protected async Task<T> GetSingularAsync<T>(
            string selectStatement,
            string companyName,
            string identity,
            Guid correlationId,
            CommandParameters commandParameters,
            Func<SqlDataReader, Dictionary<string, int>, Task<T>> readerAction,
            CancellationToken cancellationToken = default(CancellationToken))
            where T : class
        {
            T item = null;
            try
            {
                await UsingTextCommand(
                    GetConnectionString(companyName),
                    selectStatement,
                    correlationId,
                    cancellationToken,
                    async (command) =>
                    {
                        //If you ever decide to use this method with a RepositoryBase which has RTE security enabled, 
                        //then use the following bind to retain the support for adding in the names of IN statements 
                        //from the RTESecurity class which you need to include in the commandparameters in the source repository.
                        BindParameters(command, commandParameters);

                        // this next line has to come after the "BindParameters(command, commandParameters);"
                        // statement to avoid an error because it is a "new" command ...
                        // REVERT needs to execute within the context of the most recent "EXECUTE AS USER ..." statement
                        command.CommandText += "; REVERT;";

                        using (SqlDataReader reader = await command.ExecuteReaderAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false))
                        {
                            if (reader.HasRows)
                            {
                                //we only support the first to be returned
                                await reader.ReadAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
                                Dictionary<string, int> columnOrdinals = ColumnOrdinals(reader);
                                T resultItem = await readerAction(reader, columnOrdinals).ConfigureAwait(continueOnCapturedContext: false);
                                item = resultItem;
                            }
                        }
                    }).ConfigureAwait(continueOnCapturedContext: false);

                return item;
            }
            catch (SqlException ex)
            {
                Exception exception = SQLExceptionParser.CtorCoreException(
                    ex,
                    GetConnectionString(companyName),
                    identity);
                if (exception == null)
                {
                    throw;
                }
                else
                {
                    throw exception;
                }
            }
        }

        protected void AppendOrderByClause(
            SqlCommand command,
            ulong skip,
            ulong take,
            string sortField,
            bool ascending)
        {
            // An empty or null sort field skips validation and may still need the fallback ORDER
            // BY below.
            if (!string.IsNullOrEmpty(sortField))
            {
                //By using LINQ to circumvent a SQL Injection attack: Validate provided data on the input
                ValidateOrderByColumnName(sortField);

                // Any closing bracket is doubled so the name stays inside one bracketed
                // identifier. For example, a]b becomes [a]]b].
                command.CommandText += " ORDER BY [" + sortField.Replace("]", "]]") + "] " + (ascending ? "ASC" : "DESC");
            }
            else if (skip != 0ul || take != 9223372036854775807ul)
            {
                // OFFSET/FETCH needs an ORDER BY. With no sort field this orders by a constant, so
                // row order is not guaranteed across pages. It is added only when paging was
                // requested.
                command.CommandText += " ORDER BY CURRENT_TIMESTAMP " + (ascending ? "ASC" : "DESC");
            }
        }

        protected void AppendOffsetClause(SqlCommand command, ulong skip, ulong take)
        {
            // Paging is appended only when skip is non-zero or take differs from long.MaxValue.
            // AppendOrderByClause uses the same test, so OFFSET always follows an ORDER BY.
            if (skip != 0ul || take != 9223372036854775807ul)
            {
                command.CommandText += @" OFFSET @_skip ROWS FETCH NEXT @_take ROWS ONLY";
                // The casts to long match the bigint range. Values above long.MaxValue wrap to
                // negative numbers.
                command.Parameters.AddWithValue("@_skip", (long)skip);
                command.Parameters.AddWithValue("@_take", (long)take);
            }
        }

        protected static Dictionary<string, int> ColumnOrdinals(SqlDataReader reader)
        {
            var result = new Dictionary<string, int>();
            for (int i = 0, fieldCount = reader.FieldCount; i < fieldCount; ++i)
            {
                // Dictionary.Add throws if two columns share a name, so select lists need unique
                // column aliases.
                result.Add(reader.GetName(i), i);
            }
            return result;
        }


        /// <exception cref="System.ArgumentException">Thrown when parameters contains an unsupported name.</exception>
        protected static void BindParameters(SqlCommand command, CommandParameters parameters)
        {
            if (parameters != null)
            {
                foreach (var kvp in parameters._CommandParameters)
                {
                    SetParameter(command, kvp.Key, kvp.Value);
                }
            }
        }

        /// <summary>
        /// This runs the action inside a transaction on a new connection, retrying deadlocks.
        /// Unlike UsingTextCommand, it does not set the command type or text.
        /// </summary>
        protected static async Task UsingTransactionalizedCommand(
            string connectionString,
            CancellationToken cancellationToken,
            Func<SqlCommand, Task> action)
        {
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                await connection.OpenAsync(cancellationToken)
                    .ConfigureAwait(continueOnCapturedContext: false);

                uint attemptsRemaining = maxAttempts;
                // The post-decrement lets the loop run at most maxAttempts (5) times. Inside the
                // body, attemptsRemaining already counts the attempts still left after this one.
                while (attemptsRemaining-- > 0)
                {
                    try
                    {
                        using (SqlTransaction transaction = connection.BeginTransaction())
                        {
                            try
                            {
                                using (SqlCommand command = connection.CreateCommand())
                                {
                                    command.Transaction = transaction;

                                    //Time to wait before cancelling the execution of a command.  Default is 30 seconds.  
                                    //If command timeout is not 0, it can be interpreted as cancel query after xx seconds.  
                                    //If you see time out errors, setting this larger can temporarily resolve the problem, 
                                    //but setting it larger will not help performance. In any event, a proper query performs superbly. 
                                    //You are better off changing the query instead, or use the stored procedure.
                                    command.CommandTimeout = 0;

                                    await action(command).ConfigureAwait(continueOnCapturedContext: false);

                                }

                                // Attempt to commit the transaction.
                                transaction.Commit();
                                // Leaving the loop only after a successful commit means a retry
                                // always starts a fresh transaction.
                                break;
                            }
                            catch (Exception)
                            {
                                try
                                {
                                    // Attempt to roll back the transaction. 
                                    transaction.Rollback();
                                }
                                catch (Exception ex)
                                {
                                    Log.Exception(ex);
                                }

                                // Rethrowing after the rollback lets the outer catch decide
                                // whether the failure was a deadlock worth retrying. Any exception
                                // that is not a SqlException escapes the loop on the first
                                // attempt.
                                throw;
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        // Only error 1205 (chosen as the deadlock victim) is retried, and only
                        // while attempts remain. Every other SQL error, or a fifth deadlock, goes
                        // to the caller.
                        if (ex.Number == 1205 && attemptsRemaining > 0)
                        {
                            // Backoff grows with each retry: after the first deadlock (4 attempts
                            // left) the wait is 1*200 plus 0-49 ms, after the second it is 400
                            // plus jitter, up to 800 plus jitter before the last try. The jitter
                            // keeps two deadlocked callers from retrying in lockstep.
                            int randomMS = ((int)(maxAttempts - attemptsRemaining) * 200) + random.Next(0, 50);
                            Log.Warning($"SQL Deadlock Victimization Exception.\r\nRetry delay={randomMS} ms.\r\n\r\n{ex}");
                            // This wait blocks the thread rather than awaiting, and returns early
                            // if the token is cancelled. The loop then tries again with the same
                            // open connection.
                            cancellationToken.WaitHandle.WaitOne(randomMS);
                        }
                        else
                        {
                            throw;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This opens a connection, runs sqlText through commandAction inside a transaction, and
        /// commits. The whole transaction is retried after a deadlock.
        /// </summary>
        protected static async Task UsingTextCommand(
            string connectionString,
			string sqlText,
			Guid correlationId,
            CancellationToken cancellationToken,
            Func<SqlCommand, Task> commandAction,
            int totalRetries = 3,
            int? connectionTimeOutSeconds = null)
        {
            if (connectionTimeOutSeconds.HasValue)
                connectionString = new SqlConnectionStringBuilder(connectionString) { ConnectTimeout = connectionTimeOutSeconds.Value }.ConnectionString;
            using (SqlConnection connection = new SqlConnection(connectionString))
            {
                await connection.OpenAsync(cancellationToken)
                    .ConfigureAwait(continueOnCapturedContext: false);

				uint attemptsRemaining = maxAttempts;
                // At most maxAttempts (5) runs. The totalRetries parameter has no effect on this
                // count.
                while (attemptsRemaining-- > 0)
                {
                    try
                    {
                        using (SqlTransaction transaction = connection.BeginTransaction())
                        {
                            try
                            {
                                using (SqlCommand command = connection.CreateCommand())
                                {
                                    //important to set the type of what gets passed in.
                                    command.CommandType = CommandType.Text;
                                    command.Transaction = transaction;

                                    //Time to wait before cancelling the execution of a command.  Default is 30 seconds.  If command timeout is not 0, 
                                    //it can be interpreted as cancel query after xx seconds.  If you see time out errors, setting this larger can temporarily resolve the problem, 
                                    //but setting it larger will not help performance. In any event, a proper query performs superbly. 
                                    //You are better off changing the query instead, or use the stored procedure.
                                    command.CommandTimeout = 0;

									// The text is reset on every attempt because each callback
									// appends to CommandText. A retry therefore starts from the
									// original statement, not from one with a second REVERT added.
									command.CommandText = sqlText;

                                    await commandAction(command)
                                        .ConfigureAwait(continueOnCapturedContext: false);
                                }

                                // Attempt to commit the transaction.
                                transaction.Commit();
                                break;
                            }
                            catch (Exception)
                            {
                                try
                                {
                                    // Attempt to roll back the transaction. 
                                    transaction.Rollback();
                                }
                                catch (Exception ex2)
                                {
                                    Log.Exception(ex2);
                                }
                                // The rollback failure is only logged, so the original exception
                                // stays the one that reaches the deadlock check.
                                throw;

                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        // Only a deadlock victim (1205) with attempts left is retried. The whole
                        // action runs again, so it must tolerate being repeated, for example by
                        // not appending to state that outlives one attempt.
                        if (ex.Number == 1205 && attemptsRemaining > 0)
                        {
                            // Same backoff as in UsingTransactionalizedCommand: 200 ms times the
                            // number of attempts already used, plus 0-49 ms of jitter, so roughly
                            // 200, 400, 600 and 800 ms.
                            int randomMS = ((int)(maxAttempts - attemptsRemaining) * 200) + RepositoryBase<TDomain>.random.Next(0, 50);
                            Log.Warning($"SQL Deadlock Victimization Exception.\r\nRetry delay={randomMS} ms.\r\n\r\n{ex}");
                            cancellationToken.WaitHandle.WaitOne(randomMS);
                        }
                        else
                        {
							throw;
                        }
                    }
                }
            }
        }


		/// <summary>Enables the concrete repositories to pass in their customized query select statements.</summary>
		/// <exception cref="NorveTor.WebApi.SQL.SQLException">Thrown when a database corruption is detected.</exception>
		protected async Task<T> InsertOneAsync<T>(
			string sqlStatement,
			string companyName,
			string identity,
			Guid correlationId,
			CommandParameters commandParameters,
			Func<SqlDataReader, Dictionary<string, int>, Task<T>> readerAction,
			CancellationToken cancellationToken = default(CancellationToken))
			where T : class
		{
			T item = null;
			try
			{
				await UsingTextCommand(
					GetConnectionString(companyName),
					sqlStatement,
					correlationId,
					cancellationToken,
					async (command) =>
					{
						// If you ever decide to use this method with a RepositoryBase which has RTE security enabled,
						// then you need to add parameters to the incoming commandParameters instance 
						// which you will pass while constructing the TDomain instance from the map object.
						//
						//This can be done in at least one of two ways:
						//
						// 1. Use the TDomainMapper class's GetParameterStrings and GetParameters static methods.
						//    These methods take in the candidate TDomain instance to map from and,
						//    based on whether RTE security is enabled for the relevant repository,
						//    supply the relevant SQL strings and command parameters.
						//
						// 2. Do it yourself:
						//    1) Define a string to store the appropriate sql statements.
						//       Preface it with "EXECUTE AS USER = [RTE].[RemoteUser](@_login);"
						//       and use it to build the selectStatement variable for the GetOneAsync you're in.
						//       Be sure to include the @_login name in the commandParameters to avoid a silent failure
						//       because the IN clause filters will not match anything and you will get back no rows.
						//    2) Follow that with statements in the following order based on what your repository contains:
						//       2a) item's reference to the employees repository with a filter for either:
						//           [RTE].[EmployeeFilter_ActiveUsers](@_login)               ** OR **
						//           [RTE].[EmployeeFilter_InactiveUsers](@_login)             ** OR **
						//           [RTE].[EmployeeFilter_AllUsers]
						//       2b) item's reference to the machines repository with a filter for either:
						//           [RTE].[MachineFilter_ActiveMachines](@_login)             ** OR **
						//           [RTE].[MachineFilter_InactiveMachines](@_login)           ** OR **
						//           [RTE].[MachineFilter_AllMachines](@_login)
						//       2c) item's reference to the jobs repository with a filter for either:
						//           [RTE].[JobFilter_ActiveJobs](@_login)                     ** OR **
						//           [RTE].[JobFilter_InactiveJobs](@_login)                   ** OR **
						//           [RTE].[JobFilter_AllJobs]
						//       2d) item's reference to the phases repository with a filter for either:
						//           [RTE].[PhaseFilter_ActivePhases](@_login, @_Job)          ** OR **
						//           [RTE].[PhaseFilter_InactivePhases](@_login, @_Job)        ** OR **
						//           [RTE].[PhaseFilter_AllPhases](@_login, @_Job)
						//       2e) item's reference to the cost codes repository with a filter for either:
						//           [RTE].[PhaseCostFilter_ActivePhaseCosts](@_login, @_Job, @_Phase) ** OR **
						//           [RTE].[PhaseCostFilter_InactivePhaseCosts](@_login, @_Job, @_Phase) ** OR **
						//           [RTE].[PhaseCostFilter_AllPhaseCosts](@_login, @_Job, @_Phase)
						//    3) Append a single "REVERT;" statement at the very end to get out of the RTE wrapper statement.
						// The commandParameters which you use for building the where clause needs to have
						// [_login], [_Job], and [_Phase] keys defined in them.
						// Setting them to default values for the case which you determine RTE does not need to apply is fine.
						//
						if (commandParameters != null)
						{
							BindParameters(command, commandParameters);
						}

						// this next line has to come after the "BindParameters(command, commandParameters);"
						// statement to avoid an error because it is a "new" command ...
						// REVERT needs to execute within the context of the most recent "EXECUTE AS USER ..." statement
						command.CommandText += "; REVERT;";

						using (SqlDataReader reader = await command.ExecuteReaderAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false))
						{
							if (reader.HasRows)
							{
								await reader.ReadAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);
								//first result is always the instance to be returned
								Dictionary<string, int> columnOrdinals = ColumnOrdinals(reader);
								T resultItem = await readerAction(reader, columnOrdinals).ConfigureAwait(continueOnCapturedContext: false);
								item = resultItem;
							}
						}
					}).ConfigureAwait(continueOnCapturedContext: false);
			}
			catch (SqlException ex)
			{
				Exception exception = SQLExceptionParser.CtorCoreException(ex, GetConnectionString(companyName), identity);
				if (exception == null)
				{
					throw;
				}
				else
				{
					throw exception;
				}
			}

			return item;
		}


		/// <summary>
		/// T is not used. The caller's statement must contain its own EXECUTE AS, since REVERT is
		/// appended.
		/// </summary>
		protected async Task<bool> DeleteOneAsync<T>(
            string sqlStatement,
            string companyName,
            string identity,
            Guid correlationId,
            CommandParameters commandParameters,
			CancellationToken cancellationToken = default(CancellationToken))
			where T : class
		{
            var result = false;
            try
            {
                await UsingTextCommand(
                    GetConnectionString(companyName),
                    sqlStatement,
                    correlationId,
                    cancellationToken,
                    async (command) =>
                    {
                      
                        if (commandParameters != null)
                        {
                            BindParameters(command, commandParameters);
                        }
                        command.CommandText += "; REVERT;";

                        // Success means at least one row changed. A statement whose WHERE matches
                        // nothing returns false rather than throwing.
                        int rowsAffected = await command.ExecuteNonQueryAsync().ConfigureAwait(continueOnCapturedContext: false);
                        result = rowsAffected > 0 ? (true) : (false);
                    }).ConfigureAwait(continueOnCapturedContext: false);
            }
            catch (SqlException ex)
            {
                Exception exception = SQLExceptionParser.CtorCoreException(ex, GetConnectionString(companyName), identity);
                if (exception == null)
                {
                    throw;
                }
                else
                {
                    throw exception;
                }
            }

            return result;
        }

		/// <summary>Enables the concrete repositories to pass in their customized query statements.</summary>
		/// <exception cref="NorveTor.WebApi.SQL.SQLException">Thrown when a database corruption is detected.</exception>
		protected async Task<T> InsertOneAsync<T>(
			string sqlStatement,
			SqlCommand command,
			string identity,
			Guid correlationId,
			CommandParameters commandParameters,
			Func<SqlDataReader, Dictionary<string, int>, Task<T>> readerAction,
			CancellationToken cancellationToken = default(CancellationToken))
			where T : class
		{
			T item = null;
			try
			{
				//Using the following SECURITY elevation wrapping the T-SQL passed in,
				//you will be able to (from among other things) control access using IN() statements
				//in the CommandParameters you have to pass into this method.
				//You would use the SetParameter method in the CommandParameters class for each bound parameter.
				//(Typically there would be _login and _Job and possibly _Phase) 
				command.Parameters.Clear();
				BindParameters(command, commandParameters);
				// CommandText is set after binding and then gets REVERT appended. The statement
				// must start its own EXECUTE AS for that REVERT to match.
				command.CommandText = sqlStatement;
				command.CommandText += "; REVERT;";

				using (SqlDataReader reader = await command.ExecuteReaderAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false))
				{
					if (reader.HasRows)
					{
						//first result is always the instance to be returned
						await reader.ReadAsync(cancellationToken).ConfigureAwait(continueOnCapturedContext: false);

						Dictionary<string, int> columnOrdinals = ColumnOrdinals(reader);
						T resultItem = await readerAction(reader, columnOrdinals).ConfigureAwait(continueOnCapturedContext: false);
						item = resultItem;

					}
				}
				return item;
			}
			catch (SqlException ex)
			{
				Exception exception = SQLExceptionParser.CtorCoreException(
					ex,
					command.Connection.ConnectionString,
					identity);
				if (exception == null)
				{
					throw;
				}
				else
				{
					throw exception;
				}
			}
		}


		protected string GetConnectionString(string companyName)
		{
			return ConnectionString_Methods.GetConnectionString(companyName);
		}

		protected string ConvertForbiddenCharacters(string s)
		{
			// The replacements run in order. A lone CR becomes CRLF, and an existing CRLF first
			// becomes CR LF LF, which the last replace folds back to CRLF. Pipes become broken
			// bars so they no longer clash with the pipe used as a line separator.
			return s.Replace("|", "¦").Replace("'", "’").Replace("\t", "    ").Replace("\r", "\r\n").Replace("\r\n\n", "\r\n");
		}
		protected string ConvertPipeToCRLF(string s)
		{
			// This is the reverse of ConvertCRLFToPipe, but a pipe that was in the original text
			// also becomes a line break.
			return s.Replace("|", "\r\n");
		}
		protected string ConvertCRLFToPipe(string s)
		{
			// CRLF is replaced first so that a Windows line break turns into one pipe, not two.
			return s.Replace("\r\n", "|").Replace("\n", "|").Replace("\r", "|");
		}



		[ExcludeFromCodeCoverage]
		public virtual string[] OrderByColumnNames { get { throw new NotImplementedException(); } }

    [ExcludeFromCodeCoverage]
    public virtual string OrderByColumnNamesDisplay { get { throw new NotImplementedException(); } }

        [ExcludeFromCodeCoverage]
        public string OrderByColumnsDisplay => throw new NotImplementedException();

        private void ValidateOrderByColumnName(string columnName)
        {
            // Only names listed by the concrete repository's OrderByColumnNames are accepted. The
            // base property throws NotImplementedException, so sorting needs an override.
            if (!string.IsNullOrEmpty(columnName) && !OrderByColumnNames.Contains(columnName))
            {
                throw new ArgumentException((string)FeedbackCode.InvalidSortField["columnName", OrderByColumnNamesDisplay]);
            }
        }

        /// <exception cref="ArgumentException">Thrown when name does not start with the "@" character or does not contain a value.</exception>
        private static void SetParameter(SqlCommand command, string name, object value)
        {
            // Any leading "@" characters are stripped and exactly one is added. For example,
            // "_login", "@_login" and "@@_login" all bind as "@_login".
            name = "@" + name.TrimStart(new char[] { '@' });
            // A null value becomes DBNull so the parameter is sent as SQL NULL rather than being
            // left out.
            command.Parameters.AddWithValue(name, value ?? DBNull.Value);
        }
    }
}
