using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using NorveTor.SQL.Exceptions;

namespace NorveTor.SQL
{
    /// <summary>
    /// A SqlCommand on a Connection, inside a Transaction when one hands it out. Parameters set
    /// with SetParameter stay on the command for every statement run through it until replaced
    /// or removed. A SqlException from the server is turned into the matching application
    /// exception by SQLExceptionFactory.
    /// </summary>
    public sealed class Command : IDisposable
    {
        internal SqlCommand command;

        /// <summary>
        /// Tables (lower case) whose update or delete without criteria is meant to touch every
        /// row; the MiddleMan gives those an explicit WHERE (1=1).
        /// </summary>
        public static readonly HashSet<string> exceptionsToWhereClauseCheck = new HashSet<string>();

        internal Command(Connection connection, Transaction transaction, SqlCommand command)
        {
            this.Connection = connection;
            this.Transaction = transaction;
            this.command = command;
        }

        public Connection Connection { get; private set; }

        public Transaction Transaction { get; private set; }

        #region Parameters

        /// <summary>
        /// Sets the named parameter ("@" is added when the name lacks it), replacing one already
        /// set under that name. Null goes to the server as NULL; a DataTable as a table-valued
        /// parameter.
        /// </summary>
        public void SetParameter(string name, object value)
        {
            string parameterName = ParameterName(name);
            if (command.Parameters.Contains(parameterName))
                command.Parameters.RemoveAt(parameterName);

            var parameter = new SqlParameter(parameterName, value ?? DBNull.Value);
            if (value is DataTable)
                parameter.SqlDbType = SqlDbType.Structured;
            command.Parameters.Add(parameter);
        }

        public bool HasParameter(string name)
        {
            return command.Parameters.Contains(ParameterName(name));
        }

        public object GetParameterValue(string name)
        {
            return command.Parameters[ParameterName(name)].Value;
        }

        public void RemoveParameters()
        {
            command.Parameters.Clear();
        }

        private static string ParameterName(string name)
        {
            return name.StartsWith("@") ? name : "@" + name;
        }

        #endregion

        #region Execution

        /// <summary>
        /// Runs a statement and returns the rows it affected.
        /// </summary>
        public int ExecuteNonQuery(string statement)
        {
            Prepare(CommandType.Text, statement);
            try
            {
                return command.ExecuteNonQuery();
            }
            catch (SqlException sqlX)
            {
                SQLExceptionFactory.CreateException(sqlX, this);
                throw;
            }
        }

        /// <summary>
        /// Runs a query and returns the first column of the first row as the server sent it: a
        /// NULL comes back as DBNull, and null only when there is no row.
        /// </summary>
        public object ExecuteScalar(string query)
        {
            Prepare(CommandType.Text, query);
            try
            {
                return command.ExecuteScalar();
            }
            catch (SqlException sqlX)
            {
                SQLExceptionFactory.CreateException(sqlX, this);
                throw;
            }
        }

        /// <summary>
        /// Evaluates one scalar expression or function call, e.g. "DB_NAME()".
        /// </summary>
        public object ExecuteScalarFunction(string function)
        {
            return ExecuteScalar("SELECT " + function);
        }

        /// <summary>
        /// Runs a query and returns its rows.
        /// </summary>
        public Reader ExecuteQuery(string query)
        {
            return ExecuteReader(CommandType.Text, query, CommandBehavior.Default);
        }

        /// <summary>
        /// As ExecuteQuery; named for callers that read the columns in any order.
        /// </summary>
        public Reader ExecuteQuery_NonSequentialAccess(string query)
        {
            return ExecuteReader(CommandType.Text, query, CommandBehavior.Default);
        }

        /// <summary>
        /// Runs a stored procedure with the parameters set and returns its rows, read in column
        /// order (sequential access).
        /// </summary>
        public Reader ExecuteStoredProcedure(string procedure)
        {
            return ExecuteReader(CommandType.StoredProcedure, procedure, CommandBehavior.SequentialAccess);
        }

        /// <summary>
        /// As ExecuteStoredProcedure, with the columns readable in any order.
        /// </summary>
        public Reader ExecuteStoredProcedure_NonSequentialAccess(string procedure)
        {
            return ExecuteReader(CommandType.StoredProcedure, procedure, CommandBehavior.Default);
        }

        /// <summary>
        /// As ExecuteStoredProcedure, run asynchronously and cancellable.
        /// </summary>
        public async Task<Reader> ExecuteStoredProcedure(string procedure, CancellationToken cancel)
        {
            Prepare(CommandType.StoredProcedure, procedure);
            try
            {
                return new Reader(this, await command.ExecuteReaderAsync(CommandBehavior.SequentialAccess, cancel).ConfigureAwait(false));
            }
            catch (SqlException sqlX)
            {
                SQLExceptionFactory.CreateException(sqlX, this);
                throw;
            }
        }

        /// <summary>
        /// Runs a stored procedure for its effect only.
        /// </summary>
        public void ExecuteStoredProcedure_NoResultSet(string procedure)
        {
            Prepare(CommandType.StoredProcedure, procedure);
            try
            {
                command.ExecuteNonQuery();
            }
            catch (SqlException sqlX)
            {
                SQLExceptionFactory.CreateException(sqlX, this);
                throw;
            }
        }

        /// <summary>
        /// Runs a script batch by batch, split at lines holding only GO, and returns the sum of
        /// the rows each batch affected.
        /// </summary>
        public int ExecuteScript(string script)
        {
            int rows = 0;
            foreach (var batch in Regex.Split(script, "^GO(\\s)*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (!string.IsNullOrWhiteSpace(batch))
                    rows += ExecuteNonQuery(batch);
            }
            return rows;
        }

        /// <summary>
        /// Runs a query and loads all its rows into a DataTable.
        /// </summary>
        public DataTable FillTable(string query)
        {
            Prepare(CommandType.Text, query);
            try
            {
                var table = new DataTable();
                table.Locale = System.Globalization.CultureInfo.InvariantCulture;
                using (var adapter = new SqlDataAdapter(command))
                    adapter.Fill(table);
                return table;
            }
            catch (SqlException sqlX)
            {
                SQLExceptionFactory.CreateException(sqlX, this);
                throw;
            }
        }

        private Reader ExecuteReader(CommandType type, string text, CommandBehavior behavior)
        {
            Prepare(type, text);
            try
            {
                return new Reader(this, command.ExecuteReader(behavior));
            }
            catch (SqlException sqlX)
            {
                SQLExceptionFactory.CreateException(sqlX, this);
                throw;
            }
        }

        private void Prepare(CommandType type, string text)
        {
            command.CommandType = type;
            command.CommandText = text;
        }

        #endregion

        public void Dispose()
        {
            if (command != null)
            {
                command.Dispose();
                command = null;
            }
        }
    }
}
