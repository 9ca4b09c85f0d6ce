using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Text;

namespace NorveTor.SQL.Exceptions
{
    /// <summary>
    /// Wraps a CHECK constraint conflict and adds the schema, table, column and definition of the
    /// violated constraint, read from the server's catalog.
    /// </summary>
    public class CheckContraintException : SQLException
    {
        internal CheckContraintException
                ( SqlException sqlX
                , Command command
                ): base(sqlX, command)
        {
            // Parameter order must match the placeholder order in the pattern below, because the
            // values are read back by index.
            var parameters = new List<Parameter>();
            parameters.Add(new StringParameter("Statement", "%ls", "[A-Z]+"));
            parameters.Add(new StringParameter("ConstraintType", "%ls"));
            parameters.Add(new StringParameter("ConstraintName"));
            parameters.Add(new StringParameter("DatabaseName"));
            parameters.Add(new StringParameter("TableName"));
            parameters.Add(new StringParameter("ColumnName", "%ls"));

            SQLExceptionFactory.ParseExceptionString
                ( "The %ls statement conflicted with the %ls constraint \"%.*ls\". The conflict occurred in database \"%.*ls\", table \"%.*ls\", column '%ls'"
                , sqlX.Message
                , parameters
                );
            // The parse result is not checked, so these values come from whatever
            // ParseExceptionString left in each parameter when the message does not match.
            this.StatementType = parameters[0].Value;
            this.ConstraintType = parameters[1].Value;
            this.ConstraintName = parameters[2].Value;
            this.DatabaseName = parameters[3].Value;
            this.TableName = parameters[4].Value;
            this.ColumnName = parameters[5].Value;

            // Catalog values replace the parsed table and column names; the parsed ones are kept
            // only in the fields the lookup does not supply.
            var fker = GetCheckConstraintInfo(command.Connection.Database, this.ConstraintName);
            if (fker != null)
            {
                SchemaName = fker.SchemaName;
                TableName = fker.TableName;
                ColumnName = fker.ColumnName;
                Definition = fker.Definition;
            }
        }

        #region Overrides

        public override string ToString()
        {
            return base.ToString();
        }

        #endregion

        /// <summary>Name of the statement type in the constraint; in the case of a check constraint, it is usually the "INSERT" statement but it could also be an "UPDATE" statement.</summary>
        public string StatementType { get; protected set; }

        /// <summary>Type of constraint; in the case of a check constraint, it is always "CHECK".</summary>
        public string ConstraintType { get; protected set; }

        /// <summary>Name of the constraint.</summary>
        public string ConstraintName { get; protected set; }

        /// <summary>Name of the database where the call was made.</summary>
        public string DatabaseName { get; protected set; }

        /// <summary>Name of the schema where the check constraint is defined.</summary>
        public string SchemaName { get; protected set; }

        /// <summary>Name of the table where the check constraint is defined.</summary>
        public string TableName { get; protected set; }

        /// <summary>Name of the column in the table where the check constraint is defined.</summary>
        public string ColumnName { get; protected set; }

        /// <summary>SQL Definition of the check constriant.</summary>
        public string Definition { get; protected set; }

        #region Security?

        /// <summary>
        /// Shared by all instances and keyed by constraint name alone, so names from different
        /// databases share one cache.
        /// </summary>
        static Dictionary<string, CheckConstraint> checkConstraintInfo = new Dictionary<string, CheckConstraint>();

        static CheckConstraint GetCheckConstraintInfo(Database database, string constaintName)
        {
            // The lock covers both the fill and the lookup, so concurrent failures load the
            // catalog only once.
            lock (checkConstraintInfo)
            {
                // The cache is filled when empty or when the name is missing, so a constraint
                // created after the last load is picked up by a reload.
                if (checkConstraintInfo.Count == 0 || !checkConstraintInfo.ContainsKey(constaintName))
                {
                    checkConstraintInfo.Clear();
                    using (var conn = database.CreateConnection())
                    {
                        using (var cmd = conn.CreateCommand())
                        {
                            using (var rdr = cmd.ExecuteQuery(
                                @"SELECT
	sys.check_constraints.name [ConstraintName],
	SCHEMA_NAME(T.schema_id) [SchemaName],
	T.name [TableName],
	ISNULL(C.name, N'') [ColumnName],
	sys.check_constraints.definition [Definition]
FROM
	sys.check_constraints with (nolock)
JOIN sys.objects T with (nolock) ON T.object_id = sys.check_constraints.parent_object_id
LEFT JOIN sys.columns C with (nolock) ON C.object_id = T.object_id AND C.column_id = sys.check_constraints.parent_column_id"
                                ))
                            {
                                if (rdr.HasRows)
                                    while (rdr.Read())
                                    {
                                        var check = new CheckConstraint();
                                        check.Name = rdr.GetString(0);
                                        check.SchemaName = rdr.GetString(1);
                                        check.TableName = rdr.GetString(2);
                                        check.ColumnName = rdr.GetString(3);
                                        check.Definition = rdr.GetString(4);
                                        // A duplicate name in another schema replaces the earlier entry.
                                        checkConstraintInfo[check.Name] = check;
                                    }
                            }
                        }
                    }
                }
                // Returns null when the name is still unknown after a reload.
                CheckConstraint found;
                checkConstraintInfo.TryGetValue(constaintName, out found);
                return found;
            }
        }

        class CheckConstraint
        {
            public string Name;
            public string SchemaName;
            public string TableName;
            public string ColumnName;
            public string Definition;
        }
        #endregion
    }
}
