// SQL Server stand-in: describes a PostgreSQL result in TDS column types and writes its rows.
using System;
using System.Collections.Generic;
using System.Linq;
using Npgsql;

namespace SqlServerStub
{
    /// <summary>
    /// Chooses each column's TDS type from the PostgreSQL type and from the rows already read. The
    /// numeric scale widens to the largest scale among the values, datetime becomes datetime2 when
    /// a value falls before 1753, and the string length grows to the longest value. SQL Server's
    /// result metadata, by contrast, follows from the declared types alone.
    /// </summary>
    public static class ResultSet
    {
        /// <param name="isTinyint">Whether a table's column is a tinyint (the results name only its base type, smallint).</param>
        /// <param name="aliases">Column aliases as the statement writes them, by their folded name.</param>
        public static void Write(TdsWriter w, NpgsqlDataReader r, List<object[]> rows, Func<uint, short, bool> isTinyint, Dictionary<string, string> aliases)
        {
            var schema = r.GetColumnSchema();
            var cols = new List<(string, TdsType)>();
            for (int i = 0; i < r.FieldCount; i++)
            {
                string name = r.GetName(i);
                if (name == "?column?") name = "";
                else if (aliases.TryGetValue(name, out var written)) name = written;
                Type clr = r.GetFieldType(i);
                string pgName = r.GetDataTypeName(i);
                TdsType type;
                if (clr == typeof(bool)) type = TdsType.Bit();
                else if (clr == typeof(short))
                    type = TdsType.Int(schema[i].TableOID != 0 && isTinyint(schema[i].TableOID, (short)(schema[i].ColumnAttributeNumber ?? 0)) ? 1 : 2);
                else if (clr == typeof(int)) type = TdsType.Int(4);
                else if (clr == typeof(long)) type = TdsType.Int(8);
                else if (clr == typeof(float)) type = TdsType.Float(4);
                else if (clr == typeof(double)) type = TdsType.Float(8);
                else if (clr == typeof(decimal))
                {
                    int scale = schema[i].NumericScale ?? 0;
                    foreach (var row in rows)
                        if (row[i] is decimal d) scale = Math.Max(scale, (decimal.GetBits(d)[3] >> 16) & 0xFF);
                    type = TdsType.Numeric((byte)scale);
                }
                else if (clr == typeof(DateOnly) || (clr == typeof(DateTime) && pgName == "date"))
                {
                    foreach (var row in rows) if (row[i] is DateOnly d) row[i] = d.ToDateTime(TimeOnly.MinValue);
                    type = TdsType.Date();
                }
                else if (clr == typeof(TimeOnly))
                {
                    foreach (var row in rows) if (row[i] is TimeOnly t) row[i] = t.ToTimeSpan();
                    type = TdsType.Time();
                }
                else if (clr == typeof(DateTime))
                {
                    foreach (var row in rows)
                        if (row[i] is DateTime d && d.Kind == DateTimeKind.Utc) row[i] = d.ToLocalTime();
                    bool old = rows.Any(row => row[i] is DateTime d && d.Year < 1753);
                    type = old ? TdsType.DateTime2() : TdsType.DateTime();
                }
                else if (clr == typeof(TimeSpan)) type = TdsType.Time();
                else if (clr == typeof(Guid)) type = TdsType.Guid();
                else if (clr == typeof(byte[])) type = TdsType.VarBinary();
                else
                {
                    int size = schema[i].ColumnSize ?? -1;
                    int longest = 1;
                    foreach (var row in rows)
                    {
                        if (row[i] is DBNull) continue;
                        if (!(row[i] is string)) row[i] = Convert.ToString(row[i], System.Globalization.CultureInfo.InvariantCulture);
                        longest = Math.Max(longest, ((string)row[i]).Length);
                    }
                    type = TdsType.NVarChar(size > 0 && size <= 4000 && longest <= size ? size : longest <= 4000 ? 4000 : 4001);
                }
                cols.Add((name, type));
            }
            w.ColMetadata(cols);
            foreach (var row in rows) w.Row(cols, row);
        }
    }
}
