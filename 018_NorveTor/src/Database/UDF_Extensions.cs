using NorveTor.SQL;
using System.Globalization;

namespace NorveTor.Database
{
    /// <summary>
    /// Columns of the custom field (UDF) tables: each custom field is a column of the UDF table
    /// that belongs to a parent table (payrec → payr_u), in the dbo schema and, for payroll
    /// tables, in the dbo_SnapShot schema. The callers keep the field definitions (udfdef).
    /// </summary>
    public static class UDF_Extensions
    {
        private const string SnapShotSchema = "dbo_SnapShot";

        /// <summary>
        /// Adds the column to [schema].[udfTable]. allowNull 0 gives a NOT NULL column whose
        /// existing rows take the default (0 or an empty text when none is given); minimum and
        /// maximum, when given, become a check on the column.
        /// </summary>
        public static void AddUDFColumn(this Transaction transaction, string schema, string parentTable, string udfTable, string columnName,
            UDFDataType dataType, int allowNull, int? length, int? decimals, decimal? defaultValue, decimal? minimum, decimal? maximum)
        {
            string table = Quoted(schema) + "." + Quoted(udfTable);
            string column = Quoted(columnName);
            bool isText = dataType == UDFDataType.Text;

            string statement = "ALTER TABLE " + table + " ADD " + column + " " + SqlType(dataType, length, decimals);
            if (allowNull == 0)
            {
                string defaultText = isText ? "N''" : (defaultValue ?? 0m).ToString(CultureInfo.InvariantCulture);
                statement += " NOT NULL CONSTRAINT " + Quoted("DF_" + udfTable + "_" + columnName) + " DEFAULT " + defaultText;
            }
            else
            {
                statement += " NULL";
                if (defaultValue.HasValue && !isText)
                {
                    statement += " CONSTRAINT " + Quoted("DF_" + udfTable + "_" + columnName) + " DEFAULT " + defaultValue.Value.ToString(CultureInfo.InvariantCulture);
                }
            }
            if (!isText && (minimum.HasValue || maximum.HasValue))
            {
                string check = string.Empty;
                if (minimum.HasValue)
                {
                    check = column + " >= " + minimum.Value.ToString(CultureInfo.InvariantCulture);
                }
                if (maximum.HasValue)
                {
                    check += (check.Length > 0 ? " AND " : string.Empty) + column + " <= " + maximum.Value.ToString(CultureInfo.InvariantCulture);
                }
                statement += " CONSTRAINT " + Quoted("CK_" + udfTable + "_" + columnName) + " CHECK (" + check + ")";
            }

            using (var command = transaction.CreateCommand())
            {
                command.ExecuteNonQuery(statement);
            }
        }

        /// <summary>
        /// Drops the column from [schema].[udfTable], with the default and check constraints that
        /// hold it.
        /// </summary>
        public static void DropUDFColumn(this Transaction transaction, string schema, string parentTable, string udfTable, string columnName)
        {
            using (var command = transaction.CreateCommand())
            {
                command.SetParameter("table", schema + "." + udfTable);
                command.SetParameter("column", columnName);
                command.ExecuteNonQuery(@"
DECLARE @statement nvarchar(max) = N'';
SELECT @statement = @statement + N'ALTER TABLE ' + QUOTENAME(OBJECT_SCHEMA_NAME([c].[object_id])) + N'.' + QUOTENAME(OBJECT_NAME([c].[object_id])) + N' DROP CONSTRAINT ' + QUOTENAME([k].[name]) + N';'
FROM [sys].[columns] [c]
JOIN (SELECT [name], [parent_object_id], [parent_column_id] FROM [sys].[default_constraints]
      UNION ALL SELECT [name], [parent_object_id], [parent_column_id] FROM [sys].[check_constraints]) [k]
  ON [k].[parent_object_id] = [c].[object_id] AND [k].[parent_column_id] = [c].[column_id]
WHERE [c].[object_id] = OBJECT_ID(@table) AND [c].[name] = @column;
EXEC sp_executesql @statement;");
                command.ExecuteNonQuery("ALTER TABLE " + Quoted(schema) + "." + Quoted(udfTable) + " DROP COLUMN " + Quoted(columnName));
            }
        }

        /// <summary>
        /// True when the table has a copy in the payroll snapshot schema.
        /// </summary>
        public static bool HasSnapshotTable(this Transaction transaction, string tableName)
        {
            using (var command = transaction.CreateCommand())
            {
                command.SetParameter("schema", SnapShotSchema);
                command.SetParameter("name", tableName);
                return (bool)command.ExecuteScalar(@"SELECT CAST(COUNT(*) as bit) FROM [sys].[tables] JOIN [sys].[schemas] ON [sys].[schemas].[schema_id] = [sys].[tables].[schema_id] WHERE [sys].[schemas].[name] = @schema AND [sys].[tables].[name] = @name");
            }
        }

        /// <summary>
        /// The number of rows of [schema].[udfTable] in which the custom field holds a value: not
        /// null, and not 0 for a number or empty for a text.
        /// </summary>
        public static int GetUDFColumnPopulatedCount(this Connection connection, string schema, string parentTable, string udfTable, string columnName)
        {
            using (var command = connection.CreateCommand())
            {
                command.SetParameter("schema", schema);
                command.SetParameter("table", udfTable);
                command.SetParameter("column", columnName);
                string dataType = System.Convert.ToString(command.ExecuteScalar(@"SELECT [DATA_TYPE] FROM [INFORMATION_SCHEMA].[COLUMNS] WHERE [TABLE_SCHEMA] = @schema AND [TABLE_NAME] = @table AND [COLUMN_NAME] = @column"));
                string column = Quoted(columnName);
                string populated = column + " IS NOT NULL";
                switch (dataType)
                {
                    case "tinyint": case "smallint": case "int": case "bigint": case "decimal": case "numeric": case "money": case "float": case "real": case "bit":
                        populated += " AND " + column + " <> 0";
                        break;
                    case "char": case "nchar": case "varchar": case "nvarchar":
                        populated += " AND " + column + " <> N''";
                        break;
                }
                return System.Convert.ToInt32(command.ExecuteScalar("SELECT COUNT(*) FROM " + Quoted(schema) + "." + Quoted(udfTable) + " WHERE " + populated));
            }
        }

        private static string SqlType(UDFDataType dataType, int? length, int? decimals)
        {
            switch (dataType)
            {
                case UDFDataType.Int8: return "tinyint";
                case UDFDataType.Int16: return "smallint";
                case UDFDataType.Int32: return "int";
                case UDFDataType.Int64: return "bigint";
                case UDFDataType.Decimal: return "decimal(" + (length ?? 18).ToString(CultureInfo.InvariantCulture) + "," + (decimals ?? 0).ToString(CultureInfo.InvariantCulture) + ")";
                case UDFDataType.Date: return "date";
                case UDFDataType.DateTime: return "datetime";
                default: return "nvarchar(" + (length ?? 50).ToString(CultureInfo.InvariantCulture) + ")";
            }
        }

        private static string Quoted(string name)
        {
            return "[" + name.EscapeBrackets() + "]";
        }
    }
}
