// SQL Server stand-in: PostgreSQL errors as the SQL Server error numbers and messages that clients test for.
using System;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStub
{
    public static class ErrorMap
    {
        /// <param name="foreignKey">For a foreign key's error: the table and column SQL Server names (Engine.KeyColumn).</param>
        public static TsqlException FromPostgres(PostgresException e, string verb, string database, int spid, string target = null, string foreignKey = null)
        {
            // The table name here comes from the foreignKey argument when one is given, and
            // otherwise from PostgreSQL's error fields.
            string table = (e.SchemaName != null ? e.SchemaName + "." : "") + (foreignKey != null ? foreignKey.Split('|')[0] : e.TableName);
            string column = foreignKey != null ? ", column '" + foreignKey.Split('|')[1] + "'" : "";
            string quoted = Regex.Match(e.MessageText, "\"([^\"]*)\"").Groups[1].Value;
            verb = verb ?? "INSERT";
            switch (e.SqlState)
            {
                case "23503":
                    return new TsqlException(547, 16, verb == "DELETE"
                        ? $"The DELETE statement conflicted with the REFERENCE constraint \"{e.ConstraintName}\". The conflict occurred in database \"{database}\", table \"{table}\"{column}.\r\nThe statement has been terminated."
                        : $"The {verb} statement conflicted with the FOREIGN KEY constraint \"{e.ConstraintName}\". The conflict occurred in database \"{database}\", table \"{table}\"{column}.\r\nThe statement has been terminated.", false);
                case "23514":
                    return new TsqlException(547, 16, $"The {verb} statement conflicted with the CHECK constraint \"{e.ConstraintName}\". The conflict occurred in database \"{database}\", table \"{table}\".\r\nThe statement has been terminated.", false);
                case "23505":
                {
                    // This stub picks PRIMARY KEY or UNIQUE KEY by guessing from the constraint
                    // name: a name ending in "pkey" or starting with "pk" counts as a primary key.
                    // SQL Server reports the constraint's actual type.
                    string kind = (e.ConstraintName ?? "").EndsWith("pkey") || (e.ConstraintName ?? "").StartsWith("pk", StringComparison.OrdinalIgnoreCase) ? "PRIMARY KEY" : "UNIQUE KEY";
                    string key = Regex.Match(e.Detail ?? "", @"\)=\((.*)\) already exists").Groups[1].Value;
                    return new TsqlException(2627, 14, $"Violation of {kind} constraint '{e.ConstraintName}'. Cannot insert duplicate key in object '{table}'. The duplicate key value is ({key}).\r\nThe statement has been terminated.", false);
                }
                case "23502":
                    return new TsqlException(515, 16, $"Cannot insert the value NULL into column '{e.ColumnName}', table '{database}.{table}'; column does not allow nulls. {verb} fails.\r\nThe statement has been terminated.", false);
                case "428C9": return new TsqlException(544, 16, $"Cannot insert explicit value for identity column in table '{e.TableName ?? target}' when IDENTITY_INSERT is set to OFF.", false);
                case "22001": return new TsqlException(8152, 16, "String or binary data would be truncated.\r\nThe statement has been terminated.", false);
                case "22003": return new TsqlException(8115, 16, "Arithmetic overflow error converting expression to data type. " + e.MessageText, false);
                case "22012": return new TsqlException(8134, 16, "Divide by zero error encountered.", false);
                // The text after "Conversion failed:" is PostgreSQL's own message. SQL Server's
                // 245 message names the value and the target data type instead.
                case "22P02": return new TsqlException(245, 16, "Conversion failed: " + e.MessageText, false);
                case "22007": case "22008": return new TsqlException(241, 16, "Conversion failed when converting date and/or time from character string.", false);
                case "40P01":
                    return new TsqlException(1205, 13, $"Transaction (Process ID {spid}) was deadlocked on lock resources with another process and has been chosen as the deadlock victim. Rerun the transaction.") { RolledBack = true };
                case "55P03": case "57014": return new TsqlException(1222, 16, "Lock request time out period exceeded.", false);
                case "42P01": return new TsqlException(208, 16, $"Invalid object name '{quoted}'.");
                case "42703": return new TsqlException(207, 16, $"Invalid column name '{quoted}'.");
                case "42883": return new TsqlException(195, 15, $"'{Regex.Match(e.MessageText, @"function ([^\s(]+)").Groups[1].Value}' is not a recognized built-in function name. ({e.MessageText})");
                case "42P07": case "42710": case "42723": return new TsqlException(2714, 16, $"There is already an object named '{quoted}' in the database.");
                case "42P04": return new TsqlException(1801, 16, $"Database '{quoted}' already exists. Choose a different database name.");
                case "3D000": return new TsqlException(911, 16, $"Database '{quoted}' does not exist. Make sure that the name is entered correctly.");
                case "42601": return new TsqlException(102, 15, "Incorrect syntax: " + e.MessageText);
                case "25P02": return new TsqlException(3930, 16, "The current transaction cannot be committed and cannot support operations that write to the log file. Roll back the transaction.");
                case "42501": return new TsqlException(229, 14, "The permission was denied: " + e.MessageText, false);
                case "P0001": return new TsqlException(50000, 16, e.MessageText, false);
            }
            bool compile = e.SqlState.StartsWith("42");
            // Any state not listed above falls through to here and keeps PostgreSQL's message
            // text. A state in class 42 becomes 102 and aborts the batch, and any other becomes
            // 50000.
            return new TsqlException(compile ? 102 : 50000, 16, e.MessageText, !compile ? false : true);
        }
    }
}
