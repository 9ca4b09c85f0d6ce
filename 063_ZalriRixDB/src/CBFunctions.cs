using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NorveTor.SQL;
using Sage.Diagnostics;
using Sage.ExtensionMethods;
using ZalriRix.DataAccess;
using ZalriRix.DB.FileEngine;

namespace ZalriRix.DB
{
    /// <summary>
    /// The record and query-cursor calls of the older file-engine generation, kept for the code
    /// that still uses them, over the open company's SQL Server database
    /// (DatabaseConnection.singleton) through the MiddleMan. The data path argument named the
    /// company folder in that generation; here the open company is the one used, but for the folders below.
    /// Record values travel in 1-based string arrays in the table's field order, and a row's
    /// fields in the query's field order; -1 stands for true, 0 for false.
    /// Where the data path names a folder of the file engine's tables (one that holds the table's
    /// .dbf, or a version 19.8 company's folder, which holds cmpany.dbf), the reads go to the file
    /// engine's stand-in (stubs/FileEngine) instead: 019's Migrate Company Data reads a 19.8 company
    /// so. A table whose file such a folder lacks can't be opened: it lists no fields and gives no
    /// rows (as RepairHistoricalAverageCostTable counts a hiscst.dbf the backup lost as empty).
    /// </summary>
    public static partial class CBFunctions
    {
        private sealed class Cursor
        {
            public List<string> Rows;
            public int Position;
        }

        private static readonly Dictionary<int, Cursor> cursors = new Dictionary<int, Cursor>();
        private static int lastHandle;

        private static NorveTor.SQL.Database Company
        {
            get { return DatabaseConnection.singleton.Database; }
        }

        #region Query cursors

        /// <summary>
        /// Runs a legacy select ("Select f1,f2 from table where …"), returns its field list and a
        /// cursor handle, and reads the first row into values[1..]. Returns -1 when a row was
        /// read, 0 when there is none or the query failed (error is then -1).
        /// </summary>
        public static int Dbs_Opn_Qry(int fileNumber, string dataPath, string query, string[] values, ref string fieldList, ref int handle, ref int[] fieldLengths, ref string[] fieldTypes, ref int error)
        {
            return Dbs_Opn_Qry(fileNumber, dataPath, query, values, ref fieldList, ref handle, ref fieldLengths, ref fieldTypes, ref error, false);
        }

        /// <summary>
        /// As the other overload; skipJobLevelSecurity reads every row whatever the user's job
        /// security.
        /// </summary>
        public static int Dbs_Opn_Qry(int fileNumber, string dataPath, string query, string[] values, ref string fieldList, ref int handle, ref int[] fieldLengths, ref string[] fieldTypes, ref int error, bool skipJobLevelSecurity)
        {
            error = 0;
            List<string> rows;
            try
            {
                rows = InFiles(dataPath, DbfQuery.TableOf(query)) ? FileRows(dataPath, query, out fieldList) : Company.ReadData(query, skipJobLevelSecurity, out fieldList).GetFieldData();
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                error = -1;
                handle = 0;
                return 0;
            }

            int fieldCount = string.IsNullOrEmpty(fieldList) ? 0 : fieldList.Split(',').Length;
            if (fieldLengths == null || fieldLengths.Length < fieldCount + 1)
                Array.Resize(ref fieldLengths, fieldCount + 1);
            if (fieldTypes == null || fieldTypes.Length < fieldCount + 1)
                Array.Resize(ref fieldTypes, fieldCount + 1);

            handle = OpenCursor(rows);
            return Dbs_Nxt_Qry(fileNumber, values, fieldList, handle, fieldLengths, fieldTypes);
        }

        /// <summary>
        /// As the other overloads, for a query in the server's own form ("Select t.f1,t.f2 from t
        /// where t.f3 = @p0") whose values come as the parameters @p0, @p1 ... in that order.
        /// </summary>
        public static int Dbs_Opn_Qry(int fileNumber, string query, string fieldList, string[] values, ref int handle, params object[] parameters)
        {
            List<string> rows;
            try
            {
                using (Connection connection = Company.CreateConnection())
                using (Command command = connection.CreateCommand())
                {
                    for (int i = 0; i < parameters.Length; i++)
                        command.SetParameter("@p" + i, parameters[i]);
                    rows = Core.Read(command, query, fieldList).GetFieldData();
                }
            }
            catch (Exception ex)
            {
                Log.Exception(ex);
                handle = 0;
                return 0;
            }

            handle = OpenCursor(rows);
            return Dbs_Nxt_Qry(fileNumber, values, fieldList, handle, null, null);
        }

        /// <summary>
        /// Keeps the rows as a new cursor and returns its handle.
        /// </summary>
        private static int OpenCursor(List<string> rows)
        {
            lock (cursors)
            {
                cursors.Add(++lastHandle, new Cursor { Rows = rows });
                return lastHandle;
            }
        }

        /// <summary>
        /// Reads the cursor's next row into values[1..]; -1 when a row was read, 0 at the end.
        /// </summary>
        public static int Dbs_Nxt_Qry(int fileNumber, string[] values, string fieldList, int handle, int[] fieldLengths, string[] fieldTypes)
        {
            Cursor cursor;
            lock (cursors)
            {
                if (!cursors.TryGetValue(handle, out cursor))
                    return 0;
            }
            if (cursor.Position >= cursor.Rows.Count)
                return 0;

            string[] fields = cursor.Rows[cursor.Position++].Split('\t');
            for (int i = 1; i < values.Length; i++)
                values[i] = i - 1 < fields.Length ? fields[i - 1] : string.Empty;
            return -1;
        }

        /// <summary>
        /// Closes the cursor and clears the handle.
        /// </summary>
        public static int Dbs_Cls_Qry(ref int handle, string[] fieldTypes)
        {
            lock (cursors)
                cursors.Remove(handle);
            handle = 0;
            return 0;
        }

        /// <summary>
        /// Closes every cursor.
        /// </summary>
        public static int Dbs_Cls_All()
        {
            lock (cursors)
                cursors.Clear();
            return 0;
        }

        /// <summary>
        /// Runs a legacy select and writes its rows, tab-separated, one a line, to a result file
        /// that DataFunctions.Dbs_Fst_Fil / Dbs_Nxt_Fil then read (and delete). Returns the
        /// number of rows; the file name comes back in resultFile.
        /// </summary>
        public static int Dbs_Qry_Fil(string mode, int fileNumber, string dataPath, ref string queryFile, ref string query, ref string fields, ref string resultFile)
        {
            string fieldList;
            RowData rows = Company.ReadData(query, false, out fieldList);
            if (string.IsNullOrEmpty(resultFile))
                resultFile = Path.GetTempFileName();
            File.WriteAllLines(resultFile, rows.GetFieldData());
            fields = fieldList;
            return rows.Count();
        }

        /// <summary>
        /// Deletes the table's rows that a legacy select ("Select recnum from table where …")
        /// finds. Returns the number of rows deleted.
        /// </summary>
        public static int Dbs_Qry_Del(string dataPath, string table, string query)
        {
            using (Connection connection = Company.CreateConnection())
            using (Transaction transaction = connection.BeginTransaction())
            {
                int rows = MiddleMan.DeleteRecords(transaction, query);
                transaction.Commit();
                return rows;
            }
        }

        #endregion

        #region Records

        /// <summary>
        /// The fields (comma-separated; several come back tab-separated) of the first row whose
        /// searchField equals searchValue; without criteria, of a table's single row.
        /// </summary>
        public static string Dbs_Get_Fld(string dataPath, string table, string fields, string searchValue, string searchField)
        {
            if (InFiles(dataPath, table))
                return FileField(dataPath, table, fields, searchValue, searchField);
            using (Connection connection = Company.CreateConnection())
                return MiddleMan.GetField(connection, table, fields, searchValue ?? string.Empty, searchField ?? string.Empty);
        }

        public static string Dbs_Get_Fld(string dataPath, string table, string fields)
        {
            return Dbs_Get_Fld(dataPath, table, fields, string.Empty, string.Empty);
        }

        /// <summary>
        /// -1 when a row of the table has searchField equal to searchValue, else 0.
        /// </summary>
        public static int Dbs_Rcd_Ext(string dataPath, string table, string searchValue, string searchField)
        {
            using (Connection connection = Company.CreateConnection())
                return MiddleMan.RecordExists(connection, table, searchValue, searchField) ? -1 : 0;
        }

        /// <summary>
        /// The number of rows in the table.
        /// </summary>
        public static int Dbs_Rcd_Cnt(string dataPath, string table)
        {
            if (InFiles(dataPath, table))
                return DbfTable.FindFile(dataPath, table) == null ? 0 : DbfTable.Open(dataPath, table).Records.Count;
            using (Connection connection = Company.CreateConnection())
            using (Command command = connection.CreateCommand())
                return Convert.ToInt32(command.ExecuteScalar("SELECT COUNT(*) FROM [" + table.EscapeBrackets() + "]"));
        }

        /// <summary>
        /// -1 when "table.field" names a field of the company database, else 0.
        /// </summary>
        public static int Dbs_Vld_Fld(string tableDotField)
        {
            return DataDefs.IsValidField(tableDotField.ToLower()) ? -1 : 0;
        }

        /// <summary>
        /// Adds a row from values[1..] in the table's field order.
        /// </summary>
        public static int Dbs_New_Rcd(string dataPath, string table, string[] values)
        {
            List<RecordDataInfo> data = RecordData(table, values, null);
            using (Connection connection = Company.CreateConnection())
            using (Transaction transaction = connection.BeginTransaction())
            {
                string guid;
                MiddleMan.AddNewParentRecord(transaction, table.ToLower(), data, out guid);
                transaction.Commit();
            }
            return 0;
        }

        /// <summary>
        /// Writes values[1..] (table field order) to the row whose searchField equals
        /// searchValue; fields flagged nonzero in skip keep their value. Without a search field the
        /// key is the table's first field; without either, the table's single row is written.
        /// </summary>
        public static int Dbs_Upd_Rcd(string dataPath, string table, string[] values, int[] skip, string searchValue, string searchField)
        {
            List<string> fields = TableFields(table);
            if (string.IsNullOrEmpty(searchField) && !string.IsNullOrEmpty(searchValue) && fields.Count > 0)
                searchField = fields[0];

            List<RecordDataInfo> data = RecordData(table, values, skip);
            using (Connection connection = Company.CreateConnection())
            using (Transaction transaction = connection.BeginTransaction())
            {
                bool updated = MiddleMan.IsUpdatedRecord(transaction, table.ToLower(), data, searchValue ?? string.Empty, searchField ?? string.Empty);
                transaction.Commit();
                return updated ? -1 : 0;
            }
        }

        /// <summary>
        /// Deletes the row whose searchField equals searchValue.
        /// </summary>
        public static int Dbs_Del_Rcd(string dataPath, string table, string searchValue, string searchField)
        {
            using (Connection connection = Company.CreateConnection())
            using (Transaction transaction = connection.BeginTransaction())
            {
                bool deleted = MiddleMan.DeleteRecord(transaction, table.ToLower(), searchValue, searchField);
                transaction.Commit();
                return deleted ? -1 : 0;
            }
        }

        private static List<string> TableFields(string table)
        {
            return MiddleMan.GetFieldList(table.ToLower(), true)
                .Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(f => f.Substring(f.IndexOf('.') + 1))
                .ToList();
        }

        private static List<RecordDataInfo> RecordData(string table, string[] values, int[] skip)
        {
            List<string> fields = TableFields(table);
            var data = new List<RecordDataInfo>();
            for (int i = 1; i < values.Length && i - 1 < fields.Count; i++)
            {
                if (skip != null && i < skip.Length && skip[i] != 0)
                    continue;
                data.Add(new RecordDataInfo(fields[i - 1], values[i] ?? string.Empty));
            }
            return data;
        }

        #endregion

        #region Field library

        /// <summary>
        /// Set when the code runs inside the API host rather than the desktop program.
        /// </summary>
        public static bool _IsAPI = false;

        /// <summary>
        /// The table's fields, comma-separated, in field order.
        /// </summary>
        public static string Dbs_Fld_Lst(string dataPath, string table, ref string fieldLabels, ref string fieldDescriptions)
        {
            if (InFiles(dataPath, table))
                return DbfTable.FindFile(dataPath, table) == null ? string.Empty : string.Join(",", DbfTable.Open(dataPath, table, false).Fields.Select(f => table.ToLower() + "." + f.Name));
            return string.Join(",", TableFields(table));
        }

        public static bool Dbs_Fld_Exists(string dataPath, string table, string field)
        {
            return DataDefs.IsValidField((table + "." + field).ToLower());
        }

        /// <summary>
        /// Loads the field library entry of "table.field" into DataFunctions.FldLib (1-based) and
        /// its 13-character label into DataFunctions.FldLbl, where Dbs_Get_Prp finds it.
        /// </summary>
        public static void Dbs_Lod_Prp(string tableDotField)
        {
            if (!DataDefs.IsValidField(tableDotField))
                return;
            MiddleMan.FldPrp source = default(MiddleMan.FldPrp);
            MiddleMan.Dbs_Get_Prp(tableDotField, ref source);

            object target = new DataFunctions.FldPrp();
            foreach (var field in typeof(DataFunctions.FldPrp).GetFields())
            {
                var from = typeof(MiddleMan.FldPrp).GetField(field.Name);
                if (from != null && from.FieldType == field.FieldType)
                    field.SetValue(target, from.GetValue(source));
            }

            int count = DataFunctions.FldLbl.Length / 13;
            var library = DataFunctions.FldLib ?? new DataFunctions.FldPrp[1];
            Array.Resize(ref library, Math.Max(library.Length, count + 2));
            library[count + 1] = (DataFunctions.FldPrp)target;
            DataFunctions.FldLib = library;
            DataFunctions.FldLbl += tableDotField.PadRight(13).Substring(0, 13);
        }

        #endregion
    }
}
