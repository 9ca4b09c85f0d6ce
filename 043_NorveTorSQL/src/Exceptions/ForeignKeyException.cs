/*
 * Turns a SQL Server foreign key conflict into an exception with a rewritten, readable message and
 * the names of both sides of the key. Create first tries to parse the server text with a template
 * that includes the column, then with one that stops after the table. When the column form
 * matched, it replaces the parsed names with schema, table and column names from a catalog cache.
 * That cache is shared by all instances and guarded by a lock. Create then reads the conflicting
 * value from the failed command's parameters, picks a message template by constraint type, and
 * copies the parsed fields onto the new instance.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Text;

namespace NorveTor.SQL.Exceptions
{
    public class ForeignKeyException : SQLException
    {
        /// <summary>
        /// Receives the message Create has already composed; the properties stay null until Create
        /// assigns them.
        /// </summary>
        internal ForeignKeyException
                ( SqlException sqlX
                , string message
                , Command command
                ) : base(sqlX, message, command)
        {
        }

        internal static ForeignKeyException Create
                ( SqlException sqlX
                , Command command)
        {
            // Starts as the server's own text and keeps it when the constraint type is neither
            // FOREIGN KEY nor REFERENCE, for example when neither template matched.
            string message = sqlX.Message;

            // Used only to quote the failed statement in the new message; it stays null without a
            // command or inner command, and string.Format then prints it as empty.
            string commandText = null;
            if (command != null && command.command != null)
                commandText = command.command.CommandText;

            // Every name starts empty rather than null, so the IsNullOrEmpty checks and the
            // formatted messages below treat unknown parts alike.
            string statementType = string.Empty;
            string constraintType = string.Empty;
            string constraintName = string.Empty;
            string databaseName = string.Empty;
            string referencedSchemaName = string.Empty;
            string referencedTableName = string.Empty;
            string referencedColumnName = string.Empty;
            string schemaName = string.Empty;
            string tableName = string.Empty;
            string columnName = string.Empty;
            var columnValue = string.Empty;

            // The entries follow the order of the placeholders in the template and are read back
            // by index, so adding or moving one means changing both places.
            var parameters = new List<Parameter>();
            parameters.Add(new StringParameter("Statement", "%ls", "[A-Z]+"));
            parameters.Add(new StringParameter("ConstraintType", "%ls"));
            parameters.Add(new StringParameter("ConstraintName"));
            parameters.Add(new StringParameter("DatabaseName"));
            parameters.Add(new StringParameter("TableName"));
            parameters.Add(new StringParameter("ColumnName", "%ls"));

            // Example: for the text The INSERT statement conflicted with the FOREIGN KEY
            // constraint "FK_A_B". The conflict occurred in database "D", table "dbo.B", column
            // 'Id'. the entries are read back as INSERT, FOREIGN KEY, FK_A_B, D, dbo.B and Id.
            if (SQLExceptionFactory.ParseExceptionString
                    ( "The %ls statement conflicted with the %ls constraint \"%.*ls\". The conflict occurred in database \"%.*ls\", table \"%.*ls\", column '%ls'"
                    , sqlX.Message
                    , parameters
                    )
            )
            {
                statementType = parameters[0].Value;
                constraintType = parameters[1].Value;
                constraintName = parameters[2].Value;
                databaseName = parameters[3].Value;
                // The table and column from the server text are stored as the referenced side; the
                // catalog lookup below then overwrites them with the values cached for the
                // constraint.
                referencedTableName = parameters[4].Value;
                referencedColumnName = parameters[5].Value;

                // The lookup ends with a dictionary indexer, so it throws KeyNotFoundException if
                // the constraint name is not in the catalog read through this command's
                // connection.
                var fker = GetColumnName(command, constraintName, referencedColumnName);
                // The cache keeps one row per constraint name, so for a key over several columns
                // these names describe only the first column pair read.
                referencedSchemaName = fker.ReferencedSchemaName;
                referencedTableName = fker.ReferencedTableName;
                referencedColumnName = fker.ReferencedColumnName;
                schemaName = fker.SchemaName;
                tableName = fker.TableName;
                columnName = fker.ColumnName;
            }
            else
            {
                // Drops the ColumnName entry so the list matches the shorter template, which ends
                // right after the table name.
                parameters.RemoveAt(parameters.Count() - 1);
                if (SQLExceptionFactory.ParseExceptionString
                        ( "The %ls statement conflicted with the %ls constraint \"%.*ls\". The conflict occurred in database \"%.*ls\", table \"%.*ls\"."
                        , sqlX.Message
                        , parameters
                        )
                   )
                {
                    // No catalog lookup runs on this path, so the schemas, tableName, columnName
                    // and referencedColumnName stay empty, and the messages below fall back to
                    // their forms without those names.
                    statementType = parameters[0].Value;
                    constraintType = parameters[1].Value;
                    constraintName = parameters[2].Value;
                    databaseName = parameters[3].Value;
                    referencedTableName = parameters[4].Value;
                }
            }

            // FOREIGN KEY takes the value from the command parameter named after the referencing
            // column, REFERENCE from the one named after the referenced column. This relies on
            // parameters being named like the columns, and HasParameter keeps a missing one from
            // being read.
            switch (constraintType)
            {
                case "FOREIGN KEY":
                    if (!string.IsNullOrEmpty(columnName) && command.HasParameter(columnName))
                    {
                        // Convert.ToString returns an empty string for null or DBNull, which the
                        // next switch treats as no value.
                        columnValue = Convert.ToString(command.GetParameterValue(columnName));
                    }
                    break;
                case "REFERENCE":
                    if (!string.IsNullOrEmpty(referencedColumnName) && command.HasParameter(referencedColumnName))
                    {
                        columnValue = Convert.ToString(command.GetParameterValue(referencedColumnName));
                    }
                    break;
            }

            // The text depends on what is known: with a value, the sentence naming it; without one
            // but with a referenced column, the column-level form; otherwise the table-level form.
            switch (constraintType)
            {
                case "FOREIGN KEY":
                    if (!string.IsNullOrEmpty(columnValue))
                    {
                        // Placeholders 2 to 4 name the referencing column and 5 to 7 the
                        // referenced one, giving for example Cannot insert the value “7” into
                        // [dbo].[Order].[CustomerId] because the value does not exist in the
                        // referenced column [dbo].[Customer].[Id].
                        message = string.Format("Foreign Key Violation in “{0}”.\r\nCannot insert the value “{1}” into [{2}].[{3}].[{4}] because the value does not exist in the referenced column [{5}].[{6}].[{7}]"
                            , commandText
                            , columnValue
                            , schemaName
                            , tableName
                            , columnName
                            , referencedSchemaName
                            , referencedTableName
                            , referencedColumnName
                        );
                        break;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(referencedColumnName))
                        {
                            message = string.Format("Foreign Key Violation in “{0}”.\r\nCannot insert the specified value into [{1}].[{2}].[{3}] because the value does not exist in the referenced column [{4}].[{5}].[{6}]"
                                , commandText
                                , schemaName
                                , tableName
                                , columnName
                                , referencedSchemaName
                                , referencedTableName
                                , referencedColumnName
                            );
                        }
                        else
                        {
                            // Reached on the shorter-template path, where only the referenced
                            // table name from the server text is known and schemaName and
                            // tableName are empty.
                            message = string.Format("Foreign Key Violation in “{0}”.\r\nCannot insert the specified values into [{1}].[{2}] because the values do not exist in the referenced columns in [{3}].[{4}]"
                                , commandText
                                , schemaName
                                , tableName
                                , referencedSchemaName
                                , referencedTableName
                            );
                        }
                        break;
                    }
                case "REFERENCE":
                    if (!string.IsNullOrEmpty(columnValue))
                    {
                        // {7}, the referenced column name, also stands for the parameter name in
                        // the text, because the value was read from the parameter named after that
                        // column.
                        message = string.Format("Foreign Key Violation in “{0}” (where @{7} equals {1}).\r\nCannot delete the record because the value “{1}” (column [{5}].[{6}].[{7}]) is referenced by [{2}].[{3}].[{4}]."
                            , commandText
                            , columnValue
                            , schemaName
                            , tableName
                            , columnName
                            , referencedSchemaName
                            , referencedTableName
                            , referencedColumnName
                        );
                        break;
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(referencedColumnName))
                        {
                            message = string.Format("Foreign Key Violation in “{0}” (where @{7} equals {1}).\r\nCannot delete the record because the value “{1}” (column [{5}].[{6}].[{7}]) is referenced by [{2}].[{3}].[{4}]."
                                , commandText
                                , columnValue
                                , schemaName
                                , tableName
                                , columnName
                                , referencedSchemaName
                                , referencedTableName
                                , referencedColumnName
                            );
                        }
                        else
                        {
                            // Here the referenced schema and table come first: on a delete, the
                            // referenced row is the one being removed, and the referencing table
                            // is the one that blocks it.
                            message = string.Format("Foreign Key Violation in “{0}”.\r\nCannot delete the record because the specified values in [{1}].[{2}] are referenced by [{3}].[{4}]."
                                , commandText
                                , referencedSchemaName
                                , referencedTableName
                                , schemaName
                                , tableName
                            );
                        }
                        break;
                    }
            }

            // The constructor takes only the message; the parsed names are then set through the
            // protected setters, which Create can reach because it is a member of the class.
            var fke = new ForeignKeyException(sqlX, message, command);
            fke.StatementType = statementType;
            fke.ConstraintType = constraintType;
            fke.ConstraintName = constraintName;
            fke.DatabaseName = databaseName;
            fke.ReferencedSchemaName = referencedSchemaName;
            fke.ReferencedTableName = referencedTableName;
            fke.ReferencedColumnName = referencedColumnName;
            fke.SchemaName = schemaName;
            fke.TableName = tableName;
            fke.ColumnName = columnName;
            fke.ColumnValue = columnValue;
            return fke;
        }

        /// <summary>Name of the statement type that conflicted with the constraint, such as "INSERT" or "DELETE".</summary>
        public string StatementType { get; protected set; }

        /// <summary>Type of constraint; either "FOREIGN KEY" or "REFERENCE".</summary>
        public string ConstraintType { get; protected set; }

        /// <summary>Name of the constraint.</summary>
        public string ConstraintName { get; protected set; }

        /// <summary>Name of the database where the call was made.</summary>
        public string DatabaseName { get; protected set; }

        /// <summary>Name of the schema where the referenced key is defined.</summary>
        public string ReferencedSchemaName { get; protected set; }

        /// <summary>Name of the reference table where the foreign key constraint is defined.</summary>
        public string ReferencedTableName { get; protected set; }

        /// <summary>Name of the reference column in the table where the foreign key constraint is defined.</summary>
        public string ReferencedColumnName { get; protected set; }

        /// <summary>Name of the schema where the foreign key is defined.</summary>
        public string SchemaName { get; protected set; }

        /// <summary>Name of the table where the foreign key constraint is defined.</summary>
        public string TableName { get; protected set; }

        /// <summary>Name of the column in the table where the foreign key constraint is defined.</summary>
        public string ColumnName { get; protected set; }

        /// <summary>Value of the command parameter that conflicted with the foreign key.</summary>
        public string ColumnValue { get; protected set; }

        #region

        /// <summary>
        /// Keys join the connection string and the constraint name with a ¦, so databases that
        /// share a key name keep separate entries. Entries are only ever added, so a key's first
        /// loaded description stays for the process lifetime.
        /// </summary>
        static Dictionary<string, FKInfo> FKCache = new Dictionary<string, FKInfo>();

        /// <summary>
        /// Loads every foreign key column of the connection whenever keyName is not yet cached and
        /// returns the entry for keyName; the referencedColumn argument is not used in the lookup.
        /// </summary>
        static FKInfo GetColumnName(Command command, string keyName, string referencedColumn)
        {
            // Locking the dictionary itself serialises the check, the load and the final lookup,
            // so concurrent failures don't load or add the same keys at the same time.
            lock (FKCache)
            {
                // Loaded for the current connection whenever the requested key is not cached yet,
                // so other connections and newer keys are picked up.
                if (!FKCache.ContainsKey(string.Format("{0}¦{1}", command.Connection.ConnectionString, keyName)))
                {
                    // With an open transaction, the catalog query is created from it so it runs in
                    // the same transaction as the failed command; otherwise a command from the
                    // connection is used.
                    if (command.Transaction != null)
                    {
                        using (var cmd = command.Transaction.CreateCommand())
                        {
                            // Returns one row per column pair of every foreign key, joining the
                            // parent and referenced columns; the two sys.objects joins supply each
                            // side's schema.
                            using (var rdr = cmd.ExecuteQuery(
                                @"
SELECT
sys.foreign_keys.name [FkName],
SCHEMA_NAME(S.schema_id) [ReferencedSchemaName],
OBJECT_NAME(T.object_id) [ReferencedTableName],
T.name [ReferencedColumn],
SCHEMA_NAME(S2.schema_id) [SchemaName],
OBJECT_NAME(P.object_id) [TableName],
P.name [ColumnName]
FROM sys.foreign_keys
JOIN sys.foreign_key_columns ON sys.foreign_key_columns.constraint_object_id = sys.foreign_keys.object_id
JOIN sys.columns P ON P.object_id = sys.foreign_key_columns.parent_object_id AND P.column_id = sys.foreign_key_columns.parent_column_id
JOIN sys.columns T ON T.object_id = sys.foreign_key_columns.referenced_object_id AND T.column_id = sys.foreign_key_columns.referenced_column_id
JOIN sys.objects S ON s.object_id = T.object_id
JOIN sys.objects S2 ON S2.object_id = P.object_id
"
                                ))
                            {
                                if (rdr.HasRows)
                                    while (rdr.Read())
                                    {
                                        var fk = new FKInfo();
                                        fk.FkName = rdr.GetString(0);
                                        fk.ReferencedSchemaName = rdr.GetString(1);
                                        fk.ReferencedTableName = rdr.GetString(2);
                                        fk.ReferencedColumnName = rdr.GetString(3);
                                        fk.SchemaName = rdr.GetString(4);
                                        fk.TableName = rdr.GetString(5);
                                        fk.ColumnName = rdr.GetString(6);

                                        // ContainsKey keeps only the first row per constraint
                                        // name, so later column pairs of a multi-column key are
                                        // skipped, and a reload never replaces an existing entry.
                                        var combinedKey = string.Format("{0}¦{1}", command.Connection.ConnectionString, fk.FkName);
                                        if (!FKCache.ContainsKey(combinedKey))
                                            FKCache.Add(combinedKey, fk);
                                    }
                            }
                        }
                    }
                    else
                    {
                        // Same query and cache filling as the transaction branch, run on a command
                        // from the connection.
                        using (var cmd = command.Connection.CreateCommand())
                        {
                            using (var rdr = cmd.ExecuteQuery(
                                @"
SELECT
    sys.foreign_keys.name [FkName],
	SCHEMA_NAME(S.schema_id) [ReferencedSchemaName],
    OBJECT_NAME(T.object_id) [ReferencedTableName],
    T.name [ReferencedColumn],
	SCHEMA_NAME(S2.schema_id) [SchemaName],
    OBJECT_NAME(P.object_id) [TableName],
	P.name [ColumnName]
FROM sys.foreign_keys
JOIN sys.foreign_key_columns ON sys.foreign_key_columns.constraint_object_id = sys.foreign_keys.object_id
JOIN sys.columns P ON P.object_id = sys.foreign_key_columns.parent_object_id AND P.column_id = sys.foreign_key_columns.parent_column_id
JOIN sys.columns T ON T.object_id = sys.foreign_key_columns.referenced_object_id AND T.column_id = sys.foreign_key_columns.referenced_column_id
JOIN sys.objects S ON s.object_id = T.object_id
JOIN sys.objects S2 ON S2.object_id = P.object_id
"
                                ))
                            {
                                if (rdr.HasRows)
                                    while (rdr.Read())
                                    {
                                        var fk = new FKInfo();
                                        fk.FkName = rdr.GetString(0);
                                        fk.ReferencedSchemaName = rdr.GetString(1);
                                        fk.ReferencedTableName = rdr.GetString(2);
                                        fk.ReferencedColumnName = rdr.GetString(3);
                                        fk.SchemaName = rdr.GetString(4);
                                        fk.TableName = rdr.GetString(5);
                                        fk.ColumnName = rdr.GetString(6);

                                        var combinedKey = string.Format("{0}¦{1}", command.Connection.ConnectionString, fk.FkName);
                                        if (!FKCache.ContainsKey(combinedKey))
                                            FKCache.Add(combinedKey, fk);
                                    }
                            }
                        }
                    }
                }
                {
                    // Throws KeyNotFoundException if keyName is still missing after the load.
                    var combinedKey = string.Format("{0}¦{1}", command.Connection.ConnectionString, keyName);
                    return FKCache[combinedKey];
                }
            }
        }

        /// <summary>
        /// Holds one referencing column and the column it references, copied from one row of the
        /// catalog query.
        /// </summary>
        class FKInfo
        {
            public string FkName;
            public string ReferencedSchemaName;
            public string ReferencedTableName;
            public string ReferencedColumnName;
            public string SchemaName;
            public string TableName;
            public string ColumnName;
        }
        #endregion
    }
}
