/*
 * Extension methods that send read queries to MiddleMan, starting from a Database, a Connection or
 * a Transaction. Database overloads open a connection and then a no-op transaction. Connection
 * overloads open only the transaction. Transaction overloads call MiddleMan directly and leave
 * committing and disposal to the caller. Each overload returns an empty RowData for an empty query
 * before touching the database, and passes its security skip flags and select-field filter
 * through, filling the ones it does not expose with false or an empty string.
 */
using NorveTor.SQL;
using System;
using Database = NorveTor.SQL.Database;

namespace ZalriRix.DataAccess
{
    public static class MiddleMan_Extensions
    {
        public static RowData ReadData(this Database database, string query)
        {
            // An empty query returns a new empty RowData without creating a connection. A null
            // query throws here, because Length is read before anything else.
            if (query.Length == 0)
            {
                return new RowData();
            }

            // This call owns the connection and transaction, and the using blocks dispose them in
            // reverse order even when the read throws; in that case Commit is skipped.
            using (Connection connection = database.CreateConnection())
            {
                using (Transaction transaction = connection.BeginNoopTransaction())
                {
                    // With two arguments this binds to the Transaction overload that takes only
                    // the query, because C# prefers a candidate that needs no default arguments
                    // over the one with optional security flags.
                    RowData rowData = transaction.ReadData(query);
                    // Commit is reached only after a successful read, and the rows are returned
                    // after it.
                    transaction.Commit();
                    return rowData;
                }
            }
        }

        /// <summary>
        /// Uses the caller's connection, which is not disposed here; only the transaction opened on
        /// it is.
        /// </summary>
        public static RowData ReadData(this Connection connection, string query)
        {
            if (query.Length == 0)
            {
                return new RowData();
            }

            using (Transaction transaction = connection.BeginNoopTransaction())
            {
                RowData rowData = transaction.ReadData(query);
                transaction.Commit();
                return rowData;
            }
        }

        /// <summary>
        /// Neither commits nor disposes the transaction; that stays with the caller, as in the
        /// Connection and Database overloads that call it.
        /// </summary>
        public static RowData ReadData(this Transaction transaction, string query)
        {
            if (query.Length == 0)
            {
                return new RowData();
            }

            RowData rowData = MiddleMan.ReadData(transaction, query);
            return rowData;
        }

        /// <summary>
        /// A call with only a transaction and a query binds to the overload above, so this one is
        /// chosen only when at least one flag is passed.
        /// </summary>
        public static RowData ReadData(this Transaction transaction, string query, bool skipPayrollSecurity = false, bool skipGLSourceSecurity = false)
        {
            if (query.Length == 0)
            {
                return new RowData();
            }

            string queryFieldList = String.Empty;
            // Job-level security is not skipped (false is passed), the select-field filter is
            // empty, and the field list MiddleMan fills in is discarded.
            RowData rowData = MiddleMan.ReadData(transaction, query, false, out queryFieldList, String.Empty, skipPayrollSecurity, skipGLSourceSecurity);
            return rowData;
        }

        public static RowData ReadData(this Database database, string query, bool skipJobLevelSecurity)
        {
            if (query.Length == 0)
            {
                return new RowData();
            }

            using (Connection connection = database.CreateConnection())
            {
                using (Transaction transaction = connection.BeginNoopTransaction())
                {
                    // Goes through MiddleMan's three-argument read, so this overload returns no
                    // field list.
                    RowData rowData = MiddleMan.ReadData(transaction, query, skipJobLevelSecurity);
                    transaction.Commit();
                    return rowData;
                }
            }
        }

        public static RowData ReadData(this Connection connection, string query, bool skipJobLevelSecurity, bool skipPayrollSecurity = false)
        {
            if (query.Length == 0)
            {
                return new RowData();
            }

            using (Transaction transaction = connection.BeginNoopTransaction())
            {
                string queryFieldList = String.Empty;
                // The field list from MiddleMan is thrown away, and no select-field filter is
                // applied.
                RowData rowData = MiddleMan.ReadData(transaction, query, skipJobLevelSecurity, out queryFieldList, String.Empty, skipPayrollSecurity);
                transaction.Commit();

                return rowData;
            }
        }

        /// <summary>
        /// Reads data based on criterion
        /// </summary>
        /// <param name="query">sql query with joins, criterion, selects, etc.</param>
        /// <param name="skipJobLevelSecurity">True: skips Job Security</param>
        /// <param name="fieldList">field list of select</param>
        public static RowData ReadData(this Database database, string query, bool skipJobLevelSecurity, out string fieldList)
        {
            // The out field list must be assigned on every path, so the empty-query return sets it
            // to an empty string.
            if (query.Length == 0)
            {
                fieldList = String.Empty;
                return new RowData();
            }

            using (Connection connection = database.CreateConnection())
            {
                using (Transaction transaction = connection.BeginNoopTransaction())
                {
                    // MiddleMan assigns fieldList as part of the read, and it reaches the caller
                    // only if the read does not throw.
                    RowData rowData = MiddleMan.ReadData(transaction, query, skipJobLevelSecurity, out fieldList);
                    transaction.Commit();

                    return rowData;
                }
            }
        }

        /// <summary>
        /// Reads data based on criterion
        /// </summary>
        /// <param name="query">sql query with joins, criterion, selects, etc.</param>
        /// <param name="skipJobLevelSecurity">True: skips Job Security</param>
        /// <param name="fieldList">field list of select</param>
        public static RowData ReadData(this Connection connection, string query, bool skipJobLevelSecurity, out string fieldList, bool skipPayrollSecurity = false, bool skipGLSourceSecurity = false)
        {
            if (query.Length == 0)
            {
                fieldList = String.Empty;
                return new RowData();
            }

            using (Transaction transaction = connection.BeginNoopTransaction())
            {
                // All three security flags are passed through unchanged, while the select-field
                // filter stays empty.
                RowData rowData = MiddleMan.ReadData(transaction, query, skipJobLevelSecurity, out fieldList, String.Empty, skipPayrollSecurity, skipGLSourceSecurity);
                transaction.Commit();

                return rowData;
            }
        }

        /// <summary>
        /// Reads data based on criterion
        /// </summary>
        /// <param name="query">sql query with joins, criterion, selects, etc.</param>
        /// <param name="skipJobLevelSecurity">True: skips Job Security</param>
        /// <param name="fieldList">field list of select</param>
        public static RowData ReadData(this Database database, string query, bool skipJobLevelSecurity, out string fieldList, string selectFieldsFilter)
        {
            if (query.Length == 0)
            {
                fieldList = String.Empty;
                return new RowData();
            }

            using (Connection connection = database.CreateConnection())
            {
                using (Transaction transaction = connection.BeginNoopTransaction())
                {
                    // Payroll and GL source security both apply, since false is passed for each
                    // skip flag; only job-level security can be skipped.
                    RowData rowData = MiddleMan.ReadData(transaction, query, skipJobLevelSecurity, out fieldList, selectFieldsFilter, false, false);
                    transaction.Commit();

                    return rowData;
                }
            }
        }

        /// <summary>
        /// Reads data based on criterion
        /// </summary>
        /// <param name="query">sql query with joins, criterion, selects, etc.</param>
        /// <param name="skipJobLevelSecurity">True: skips Job Security</param>
        /// <param name="fieldList">field list of select</param>
        public static RowData ReadData(this Connection connection, string query, bool skipJobLevelSecurity, out string fieldList, string selectFieldsFilter, bool skipPayrollSecurity = false)
        {
            if (query.Length == 0)
            {
                fieldList = String.Empty;
                return new RowData();
            }

            using (Transaction transaction = connection.BeginNoopTransaction())
            {
                // Only the payroll skip flag is exposed, and GL source security always applies
                // because false is passed for it.
                RowData rowData = MiddleMan.ReadData(transaction, query, skipJobLevelSecurity, out fieldList, selectFieldsFilter, skipPayrollSecurity, false);
                transaction.Commit();

                return rowData;
            }
        }


        /// <summary>
        /// Wraps the Transaction snapshot read below in its own transaction on the caller's
        /// connection.
        /// </summary>
        public static RowData ReadData_FromSnapShot(this Connection connection, string query, string fields)
        {
            if (query.Length == 0)
            {
                return new RowData();
            }

            using (Transaction transaction = connection.BeginNoopTransaction())
            {
                // Resolves to the Transaction extension below, which reads with no security
                // checks.
                RowData rowData = transaction.ReadData_FromSnapShot(query, fields);
                transaction.Commit();

                return rowData;
            }
        }

        /// <summary>
        /// Reads data from the SnapShot without Job and Payroll Security
        /// - We do this when we are reading SnapShot data to populate a screen
        /// - Note that row filtering will be done after security is applied at read time
        /// </summary>
        public static RowData ReadData_FromSnapShot(this Transaction transaction, string query, string fields)
        {
            if (query.Length == 0)
            {
                return new RowData();
            }

            // The fields string passes through unchanged, and no skip flags are taken because this
            // path goes to MiddleMan's no-security snapshot read.
            return MiddleMan.ReadData_FromSnapShot_NoSecurity(transaction, query, fields);
        }


    }
}
