/*
 * Runs SQL statements through a command supplied by the caller and turns query results into
 * RowData, one tab-separated string per row. Both Read overloads first build a map of formatting
 * and encryption details for each column from the comma-separated table.column field list, using
 * the shared metadata in MiddleMan.columnProps. GetRecordString then appends each non-null column
 * value in text form. Insert can append a query that returns the new identity value. Delete and
 * Update run statements as given, but first log a stack trace to a file on the company share when
 * no WHERE clause is found; entries older than 90 days are pruned from that file before each
 * write.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using Sage.Diagnostics;
using Debugger = System.Diagnostics.Debugger;
using NorveTor.SQL;
using System.IO;
using System.Reflection;
using System.Text;

namespace ZalriRix.DataAccess
{
    /// <summary>A core set of Data Access functions for working with Contractor data. Locals (classes with the "Locals" suffix) for the tables use these functions to interact with the database.</summary>
    public class Core
    {
        /// <summary>
        /// Appends one column value to recordString, preceded by delim, which is empty for the
        /// first column and a tab afterwards. The branch is chosen by the reader's lowercased
        /// database type name. dataReaderFieldProperties is keyed by column index and supplies the
        /// decimal scale for numbers and the encryption flag for nvarchar. Both callers check
        /// IsDBNull before calling, so only non-null values arrive here.
        /// </summary>
        static void GetRecordString(NorveTor.SQL.Reader myReader, ref string recordString, int i, string delim, string delimCharacter, Dictionary<int, DataReaderFieldProperty> dataReaderFieldProperties)
        {
            var fieldDataType = myReader.GetDatatypeName(i).ToLower();
            switch (fieldDataType)
            {
                case "nvarchar":
                    string strData = myReader.GetString(i);

                    if (strData.Length > 0)
                    {
                        string columnName = myReader.ColumnName(i).ToLower();
                        DataReaderFieldProperty fieldProperty;
                        // Decryption happens only when the column is in the map, is marked
                        // encrypted, and the text is at least 24 characters long; shorter values
                        // are appended as read.
                        if (dataReaderFieldProperties.TryGetValue(i, out fieldProperty) && fieldProperty.IsEncryptedColumn && strData.Length >= 24)
                        {
                            strData = ZalriRix.StringUtilities.MBString.omDecryptEx(strData, fieldProperty.TableName, columnName); // decrypt
                        }

                        // it's common to use the tab delimiter to split the values, the below check tries to keep the data structure intact
                        if (delimCharacter.Length > 0 && strData.Contains(delimCharacter))
                        {
                            // With a tab delimiter, "North\tSite" becomes "North Site". The single
                            // Replace of double spaces collapses one round of doubled spaces
                            // before the trim.
                            strData = strData.Replace(delimCharacter, " ").Replace("  ", " ").Trim(); // replace the delimiter
                        }
                    }

                    // An empty string still adds its delimiter, so every row keeps the same number
                    // of columns.
                    recordString = recordString + delim + strData;

                    break;
                case "date":
                    DateTime dtDate = myReader.GetDateTime(i);
                    recordString = recordString + delim + ZalriRix.DateUtilities.MBDate.FormatDate(dtDate);
                    break;
                case "time":
                    TimeSpan ts = myReader.GetTimespan(i);
                    recordString = recordString + delim + SMB.DateUtilities.MBDate.GetFormattedStringFromTime(ts);
                    break;
                case "decimal":
                    decimal dTmp = myReader.GetDecimal(i);

                    // A zero value is written as an empty field, not "0"; every integer type below
                    // follows the same rule.
                    if (dTmp != 0)
                    {
                        string format = string.Empty;
                        DataReaderFieldProperty fieldProperty;
                        if (!dataReaderFieldProperties.TryGetValue(i, out fieldProperty))
                        {
                            format = dTmp.ToString(); // default
                        }
                        else
                        {
                            // The scale picks the pattern. Examples in a culture that groups with
                            // commas: scale 2 turns 1234567.5 into "1,234,567.50"; scale 3 turns
                            // 1234.5 into "1234.500", with no grouping; scale 4 takes the default
                            // branch, which builds "#,###,###,##0.0000", so 12.5 becomes
                            // "12.5000". Scale 0, and a column missing from the map, both use
                            // plain ToString().
                            switch (fieldProperty.NumericScale)
                            {
                                case 0:
                                    format = dTmp.ToString();
                                    break;
                                case 2:
                                    format = dTmp.ToString("###,###,##0.00");
                                    break;
                                case 3:
                                    format = dTmp.ToString("#########0.000");
                                    break;
                                default:
                                    format = dTmp.ToString("#,###,###,##0." + new string('0', fieldProperty.NumericScale));
                                    break;
                            }
                        }

                        recordString = recordString + delim + format;
                    }
                    else
                        recordString = recordString + delim;
                    break;
                case "bigint":
                    long lTmp = myReader.GetInt64(i);

                    if (lTmp != 0)
                    {
                        string format = string.Empty;
                        DataReaderFieldProperty fieldProperty;
                        if (!dataReaderFieldProperties.TryGetValue(i, out fieldProperty))
                        {
                            format = lTmp.ToString(); // default
                        }
                        else
                        {
                            // Integer types reuse the decimal scale patterns, so an int column
                            // with scale 2 holding 5 is shown as "5.00".
                            switch (fieldProperty.NumericScale)
                            {
                                case 0:
                                    format = lTmp.ToString();
                                    break;
                                case 2:
                                    format = lTmp.ToString("###,###,##0.00");
                                    break;
                                case 3:
                                    format = lTmp.ToString("#########0.000");
                                    break;
                                default:
                                    format = lTmp.ToString("#,###,###,##0." + new string('0', fieldProperty.NumericScale));
                                    break;
                            }
                        }

                        recordString = recordString + delim + format;
                    }
                    else
                        recordString = recordString + delim;
                    break;
                case "int":
                    int iTmp = myReader.GetInt32(i);

                    if (iTmp != 0)
                    {
                        string format = string.Empty;
                        DataReaderFieldProperty fieldProperty;
                        if (!dataReaderFieldProperties.TryGetValue(i, out fieldProperty))
                        {
                            format = iTmp.ToString(); // default
                        }
                        else
                        {
                            switch (fieldProperty.NumericScale)
                            {
                                case 0:
                                    format = iTmp.ToString();
                                    break;
                                case 2:
                                    format = iTmp.ToString("###,###,##0.00");
                                    break;
                                case 3:
                                    format = iTmp.ToString("#########0.000");
                                    break;
                                default:
                                    format = iTmp.ToString("#,###,###,##0." + new string('0', fieldProperty.NumericScale));
                                    break;
                            }
                        }

                        recordString = recordString + delim + format;
                    }
                    else
                        recordString = recordString + delim;
                    break;
                case "smallint":
                    Int16 iTmp16 = myReader.GetInt16(i);

                    if (iTmp16 != 0)
                    {
                        string format = string.Empty;
                        DataReaderFieldProperty fieldProperty;
                        if (!dataReaderFieldProperties.TryGetValue(i, out fieldProperty))
                        {
                            format = iTmp16.ToString(); // default
                        }
                        else
                        {
                            switch (fieldProperty.NumericScale)
                            {
                                case 0:
                                    format = iTmp16.ToString();
                                    break;
                                case 2:
                                    format = iTmp16.ToString("###,###,##0.00");
                                    break;
                                case 3:
                                    format = iTmp16.ToString("#########0.000");
                                    break;
                                default:
                                    format = iTmp16.ToString("#,###,###,##0." + new string('0', fieldProperty.NumericScale));
                                    break;
                            }
                        }

                        recordString = recordString + delim + format;
                    }
                    else
                        recordString = recordString + delim;
                    break;
                case "tinyint":
                    byte tTmp = myReader.GetByte(i);

                    if (tTmp != 0)
                    {
                        string format = string.Empty;
                        DataReaderFieldProperty fieldProperty;
                        if (!dataReaderFieldProperties.TryGetValue(i, out fieldProperty))
                        {
                            format = tTmp.ToString(); // default
                        }
                        else
                        {
                            switch (fieldProperty.NumericScale)
                            {
                                case 0:
                                    format = tTmp.ToString();
                                    break;
                                case 2:
                                    format = tTmp.ToString("###,###,##0.00");
                                    break;
                                case 3:
                                    format = tTmp.ToString("#########0.000");
                                    break;
                                default:
                                    format = tTmp.ToString("#,###,###,##0." + new string('0', fieldProperty.NumericScale));
                                    break;
                            }
                        }

                        recordString = recordString + delim + format;
                    }
                    else
                        recordString = recordString + delim;
                    break;
                case "uniqueidentifier":
                    var uniqueIdentifier = myReader.GetGuid(i);
                    // GUIDs are uppercased because Guid.ToString() returns lowercase hex.
                    recordString = recordString + delim + uniqueIdentifier.ToString().ToUpper();
                    break;
                case "timestamp":
                    var rowVersion = myReader.GetRowVersion(i);
                    // The row-version bytes become uppercase hex with no separators; for example,
                    // bytes 00-00-07-D1 give "000007D1".
                    recordString = recordString + delim + BitConverter.ToString(rowVersion).Replace("-", ""); // remove the '-' characters
                    break;
                case "datetime":
                    // The value uses the current culture's default DateTime format; a null value
                    // would be written as DateTime.MinValue.
                    DateTime? dtValue = myReader.GetDateTime_Nullable(i);
                    if (dtValue == null)
                        recordString = recordString + delim + DateTime.MinValue.ToString();
                    else
                        recordString = recordString + delim + dtValue.ToString();

                    break;
                default:
                    // Any other type name falls back to the reader's string getter.
                    recordString = recordString + delim + myReader.GetString(i).ToString();
                    break;
            }

        }

        /// <summary>
        /// Parses fields, a comma-separated list of table.column names in result-column order, into
        /// a map from position to DataReaderFieldProperty. The ordinal advances for every entry,
        /// matched or not, so the keys line up with result column indexes. Only BigInt, Decimal,
        /// Int, NVarChar, SmallInt and TinyInt columns found in MiddleMan.columnProps get an entry;
        /// for example, "a.x,b.y" where only b.y is a decimal yields one entry, keyed 1.
        /// </summary>
        static Dictionary<int, DataReaderFieldProperty> GetDataReaderFieldProperties(NorveTor.SQL.Reader reader, string fields)
        {
            var result = new Dictionary<int, DataReaderFieldProperty>();

            int ordinal = -1;

            while (fields.Length > 0)
            {
                // Str_Nxt_Stx takes fields by ref, and the loop ends only when fields is empty, so
                // each call must consume the next comma-separated entry.
                string strCurrentColumn = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref fields, ",");

                // Every entry needs a dot; an entry without one makes strArray[1] throw
                // IndexOutOfRangeException.
                string[] strArray = strCurrentColumn.Split(new[] { '.' });
                string tableName = strArray[0];
                string columnName = strArray[1];
                ordinal++;

                StaticColumnInfo staticColumnInfo;
                // Both parts are lowercased before the lookup, so columnProps must be keyed in
                // lowercase table.column form.
                if (MiddleMan.columnProps.TryGetValue(tableName.ToLower() + "." + columnName.ToLower(), out staticColumnInfo))
                {
                    switch (staticColumnInfo.DataType)
                    {
                        case SqlDbType.BigInt:
                        case SqlDbType.Decimal:
                        case SqlDbType.Int:
                        case SqlDbType.NVarChar:
                        case SqlDbType.SmallInt:
                        case SqlDbType.TinyInt:
                            // DataTypeName is the lowercased enum name, such as "nvarchar"; the
                            // DataReaderFieldProperty constructor checks it to decide whether to
                            // ask about encryption.
                            var newFieldProperty = new DataReaderFieldProperty(tableName, columnName, ordinal, staticColumnInfo.DataType.ToString().ToLower(), staticColumnInfo.NumericScale);
                            result.Add(newFieldProperty.ColumnOrdinal, newFieldProperty);
                            break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Because of [Conditional("DEBUG")], calls are dropped from builds without the DEBUG
        /// symbol. Even in debug builds it breaks only when a debugger is attached.
        /// </summary>
        [Conditional("DEBUG")]
        static void DebugBreak()
        {
            if (Debugger.IsAttached)
                Debugger.Break();
        }

        /// <summary>Frist executes a command using ExecuteQuery() and then iterates through the reader to build a RowData object.</summary>
        public static RowData Read(RENBEREN.SQL.Command command, string statement, string fields)
        {
            RowData rowData = new RowData();

            // The reader is disposed when the using block ends, even if formatting a value throws.
            using (NorveTor.SQL.Reader myReader = command.ExecuteQuery(statement))
            {
                // first, get the SqlDbType and NumericScale
                // then pass the Dictionary<int, DataReaderFieldProperty> in GetRecordString()
                var columnNumericScales = GetDataReaderFieldProperties(myReader, fields);

                if (myReader.HasRows == true)
                {
                    while (myReader.Read())
                    {
                        string recordString = string.Empty;
                        string delim = string.Empty;

                        // Example: a row holding 7, null and "abc" becomes "7\t\tabc". The null
                        // adds only its delimiter, and delim switches to a tab after the first
                        // column.
                        for (int i = 0; i < myReader.FieldCount; i++)
                        {
                            if (myReader.IsDBNull(i) == false)
                            {
                                // Passing a tab as delimCharacter replaces tabs inside nvarchar
                                // values, so splitting the row on tabs gives back the same column
                                // count.
                                GetRecordString(myReader, ref recordString, i, delim, "\t", columnNumericScales);
                            }
                            else
                            {
                                recordString += delim;
                            }

                            delim = "\t";
                        }
                        rowData.AddRow(recordString);
                    }
                }
            }
            return rowData;
        }

        public static decimal Insert(RENBEREN.SQL.Command command, string statement, bool hasIdField, string tableName, string identityColumnName)
        {
            // Add the statement to retrieve the inserted _idnum
            if (hasIdField)
            {
                statement = statement + "; SELECT CAST([" + identityColumnName.EscapeBrackets() + "] as bigint) FROM [" + tableName.EscapeBrackets() + "] WHERE [_idnum] = @_idnum";
                // The scalar is unboxed as long, which matches the bigint cast in the appended
                // query.
                return Convert.ToDecimal((long)command.ExecuteScalar(statement));
            }
            else
            {
                return command.ExecuteNonQuery(statement);
            }
        }

        /// <summary>Executes the statement using ExecuteNonQuery which returns an int of the number of rows affected.</summary>
        /// <remarks>If statement does not contain 'WHERE ' a warning is logged.</remarks>
        public static int Delete(RENBEREN.SQL.Command command, string statement)
        {
            // The check uppercases the statement and needs a space on each side of WHERE, so a
            // WHERE preceded by a line break is not matched and still logs. Logging happens first,
            // and the statement runs either way.
            if (!(statement.ToUpper().Contains(" WHERE ")))
                LogTheStackTrace(statement);

            return command.ExecuteNonQuery(statement);            
        }

        /// <summary>Executes the statement using ExecuteNonQuery which returns an int of the number of rows affected.</summary>
        /// <remarks>If statement does not contain 'WHERE ' a warning is logged.</remarks>
        public static int Update(RENBEREN.SQL.Command command, string statement)
        {
            // Same rule as Delete: the stack trace is logged first, and the update still runs.
            if (!(statement.ToUpper().Contains(" WHERE ")))
                LogTheStackTrace(statement);

            return command.ExecuteNonQuery(statement);
        }

        /// <summary>More complex version of Read that will query the specified tables.</summary>
        /// <remarks>Frist executes a command using ExecuteQuery_NonSequentialAccess() and then iterates through the reader to build a RowData object.</remarks>
        public static RowData Read(RENBEREN.SQL.Command myCommand, string statement, List<string> tables, string fields, out string totalRecordList)
        {
            RowData rowData = new RowData();
            totalRecordList = String.Empty;
            
            StringBuilder totalRecords = new StringBuilder();
            // recList holds the last key seen for each table; its entries start as null, so the
            // first row lists every table.
            string[] recList = new string[tables.Count];

            using (NorveTor.SQL.Reader myReader = myCommand.ExecuteQuery_NonSequentialAccess(statement))
            {
                // first, get the SqlDbType and NumericScale
                // then pass the Dictionary<int, DataReaderFieldProperty> in GetRecordString()
                var columnNumericScales = GetDataReaderFieldProperties(myReader, fields);

                if (myReader.HasRows == true)
                {
                    while (myReader.Read())
                    {
                        String delim = String.Empty;
                        string sRow = String.Empty;
                        for (int i = 0; i < myReader.FieldCount; i++)
                        {
                            // first check to see if the field belongs to a table.
                            if (i < tables.Count)
                            {
                                // Keys are compared by their ToString() text.
                                if (recList[i] != myReader.Get(i).ToString())
                                {
                                    totalRecords.Append(tables[i] + ",");
                                    recList[i] = myReader.Get(i).ToString();
                                }
                            }
                            else   // else handle the data
                            {
                                if (!myReader.IsDBNull(i))
                                {
                                    GetRecordString(myReader, ref sRow, i, delim, "\t", columnNumericScales);
                                }
                                else
                                {
                                    sRow += delim;
                                }
                                // delim is set only in the data branch, so the first data column
                                // after the key columns gets no leading tab.
                                delim = "\t";
                            }
                        }
                        totalRecords.Append("\t"); // indicates the end of a row
                        rowData.AddRow(sRow);
                    }
                }
            }

            totalRecordList = totalRecords.ToString();
            return rowData;
        }

        /// <summary>
        /// Same parsing as the overload that takes a reader: positions in the comma-separated
        /// table.column list become keys, and only the six listed numeric and nvarchar types get
        /// entries. Str_Nxt_Stx consumes the local fieldList.
        /// </summary>
        static Dictionary<int, DataReaderFieldProperty> GetDataReaderFieldProperties(string fields)
        {
            var result = new Dictionary<int, DataReaderFieldProperty>();

            var fieldList = fields;

            int ordinal = -1;

            while (fieldList.Length > 0)
            {
                string strCurrentColumn = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref fieldList, ",");

                string[] strArray = strCurrentColumn.Split(new[] { '.' });
                string columnTableName = strArray[0];
                string columnName = strArray[1];
                ordinal++;

                StaticColumnInfo staticColumnInfo;
                if (MiddleMan.columnProps.TryGetValue(columnTableName.ToLower() + "." + columnName.ToLower(), out staticColumnInfo))
                {
                    switch (staticColumnInfo.DataType)
                    {
                        case System.Data.SqlDbType.BigInt:
                        case System.Data.SqlDbType.Decimal:
                        case System.Data.SqlDbType.Int:
                        case System.Data.SqlDbType.NVarChar:
                        case System.Data.SqlDbType.SmallInt:
                        case System.Data.SqlDbType.TinyInt:
                            result.Add(ordinal, new DataReaderFieldProperty(columnTableName, columnName, ordinal, staticColumnInfo.DataType.ToString().ToLower(), staticColumnInfo.NumericScale));
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Appends one record to StackTrace.log on the company share: a UTC timestamp line ending
        /// in " (UTC)", the statement, up to 10 caller frames, and a blank line.
        /// RemoveOldRecordsFromStackTraceLog relies on that header suffix and the blank line to
        /// find record boundaries. Any exception is logged and swallowed, so the Delete or Update
        /// still runs.
        /// </summary>
        static void LogTheStackTrace(string sqlStatement)
        {
            try
            {
                string logFile = Path.Combine(SMB.PathUtilities.PathHelper.CompanyShareName, "StackTrace.log");

                // Pruning runs before the append, so the file is rewritten while no writer holds
                // it open.
                RemoveOldRecordsFromStackTraceLog(logFile);

                // this stream will include both UNICODE (sql statement) and UT8 (stack trace) so Unicode must be mentioned.
                using (StreamWriter stackTrace = new StreamWriter(logFile, true, Encoding.Unicode))
                {
                    stackTrace.WriteLine(DateTime.UtcNow.ToString() + " (UTC)");
                    stackTrace.WriteLine("SQL command executed without a 'where' clause: \"" + sqlStatement + "\"");

                    StackTrace st = new StackTrace(true);
                    // Frame 0 is this method, so at most FrameCount - 1 frames remain, capped at
                    // 10. With 4 frames, frames 1 to 3 are written.
                    int framesToWrite = Math.Min(10, st.FrameCount - 1); // the maximum number of frames to write
                    for (int i = 1; i <= framesToWrite; i++)
                    {
                        string rootClass = string.Empty;
                        StackFrame frame;
                        frame = st.GetFrame(i); // skip first frame as it's this one
                        var mb = frame.GetMethod();
                        if (mb.DeclaringType != null)
                        {
                            rootClass = frame.GetMethod().DeclaringType.FullName;
                        }
                        string methodName = frame.GetMethod().ToString();
                        if (!string.IsNullOrEmpty(methodName))
                        {
                            // Drops the return type from the signature text; for example, "Int32
                            // Delete(Command, String)" becomes "Delete(Command, String)".
                            methodName = methodName.Substring(methodName.IndexOf(' ') + 1);
                        }
                        // GetFileLineNumber returns 0 when no symbol file is available.
                        stackTrace.WriteLine("{0}.{1} at line {2}", rootClass, methodName, frame.GetFileLineNumber());
                    }

                    stackTrace.WriteLine();
                    stackTrace.Close();
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex, "", "");
            }
        }

        /// <summary>
        /// Reads the whole log, drops each record whose header date is more than 90 days old, and
        /// rewrites the file with what is left. A record starts at a line ending in " (UTC)" and
        /// runs to the next empty line.
        /// </summary>
        static void RemoveOldRecordsFromStackTraceLog(string logFile)
        {
            if (!File.Exists(logFile))
                return;

            // since we're getting rid of records, the filesize is likely to drop down to zero
            StringBuilder newLog = new StringBuilder();
            using (StreamReader stackTrace = new StreamReader(logFile, Encoding.Unicode))
            {
                while (!stackTrace.EndOfStream)
                {
                    string line = stackTrace.ReadLine();

                    if (line.EndsWith(" (UTC)"))
                    {
                        // if the line ends with this it represents the start of a record, we'll check how old the record is. If it's old skip past it.
                        if (SMB.DateUtilities.MBDate.GetDateTime(line.Substring(0, line.IndexOf(' '))).AddDays(90) < DateTime.Now)
                        {
                            while (line.Length > 0)
                            {
                                // old record, skip past it
                                line = stackTrace.ReadLine();
                            }
                            // continue skips appending the blank line that ended the old record.
                            continue;
                        }
                    }

                    newLog.AppendLine(line);
                }

                stackTrace.Close();
            }

            // The file is overwritten, not appended, in the same Unicode encoding the logger
            // writes.
            using (StreamWriter goodOldData = new StreamWriter(logFile, false, Encoding.Unicode))
            {
                goodOldData.Write(newLog.ToString());
                goodOldData.Close();
            }
        }
    }
}
