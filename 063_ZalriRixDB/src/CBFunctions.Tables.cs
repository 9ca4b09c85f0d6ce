/*
 * Keeps a registry of open tables and relation sets keyed by integer handles, and runs the SQL
 * that Data4 uses to read and write them. A Data4 is read whole by ReadTable when it is built,
 * registered by AddTable, and dropped by RemoveTable on close. Its rows go back through InsertRow,
 * UpdateRow and DeleteRow, each on its own connection. Updates and deletes find a row by its
 * _idnum. The other calls wrap Data4 and Field4, a company lock flag held in this process, and
 * lock and transaction calls that work by flushing.
 */
namespace ZalriRix.DB
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using mbCodeBase;
    using NorveTor.SQL;
    using Sage.ExtensionMethods;

    /// <summary>The first argument of Dbs_Fld_Val: what the call does with the field.</summary>
    public enum enumXbaseFileAction
    {
        Read = 0,
        Write = 1
    }

    /// <summary>
    /// The table calls of the file-engine generation (open tables, record pointer, locks,
    /// transactions) over the open company's SQL Server database; the tables are mbCodeBase.Data4.
    /// </summary>
    public static partial class CBFunctions
    {
        /// <summary>
        /// Handles start at 1 and only grow with lastTable, so they are never reused and 0 never
        /// names a registered table.
        /// </summary>
        private static readonly Dictionary<int, Data4> tables = new Dictionary<int, Data4>();
        private static readonly Dictionary<int, Relate4set> relations = new Dictionary<int, Relate4set>();
        private static int lastTable;
        private static bool companyLocked;

        /// <summary>The engine's settings and error state; made by Dbs_Int_Dbs.</summary>
        public static Code4 CdeDbs;

        public static int Dbs_Int_Dbs(bool fresh, bool msgs)
        {
            if (CdeDbs == null)
                CdeDbs = new Code4();
            return 0;
        }

        internal static DataTable ReadTable(string table)
        {
            // One query reads every row and column, so the whole table is held in memory by the
            // Data4 that asked for it.
            using (Connection connection = Company.CreateConnection())
            using (Command command = connection.CreateCommand())
                return command.FillTable("SELECT * FROM [" + table.EscapeBrackets() + "]");
        }

        internal static int AddTable(Data4 table)
        {
            lock (tables)
            {
                // The increment and the Add run under the same lock, so two tables opened at once
                // cannot get the same handle.
                tables.Add(++lastTable, table);
                return lastTable;
            }
        }

        internal static void RemoveTable(int handle)
        {
            lock (tables)
                tables.Remove(handle);
        }

        internal static void InsertRow(string table, DataRow row)
        {
            // Columns that hold null are left out so the server fills them in; Data4.append nulls
            // identity columns for this reason. Example: columns a (null), b and c give INSERT
            // INTO [t] ([b],[c]) VALUES (@p0,@p1).
            var columns = row.Table.Columns.Cast<DataColumn>().Where(c => !row.IsNull(c)).ToList();
            string sql = "INSERT INTO [" + table.EscapeBrackets() + "] (" + string.Join(",", columns.Select(c => "[" + c.ColumnName + "]"))
                + ") VALUES (" + string.Join(",", columns.Select((c, i) => "@p" + i)) + ")";
            Execute(sql, columns.Select(c => row[c]).ToList());
        }

        internal static void UpdateRow(string table, DataRow row)
        {
            var columns = row.Table.Columns.Cast<DataColumn>().Where(c => c.ColumnName != "_idnum").ToList();
            string sql = "UPDATE [" + table.EscapeBrackets() + "] SET " + string.Join(",", columns.Select((c, i) => "[" + c.ColumnName + "]=@p" + i))
                + " WHERE [_idnum]=@p" + columns.Count;
            var values = columns.Select(c => row[c]).ToList();
            // The key is the Original version read from the server, so the statement finds the
            // stored row even if _idnum was assigned since. With three other columns, SET uses @p0
            // to @p2 and the key is @p3.
            values.Add(row["_idnum", DataRowVersion.Original]);
            Execute(sql, values);
        }

        internal static void DeleteRow(string table, DataRow row)
        {
            Execute("DELETE FROM [" + table.EscapeBrackets() + "] WHERE [_idnum]=@p0", new List<object> { row["_idnum", DataRowVersion.Original] });
        }

        private static void Execute(string sql, List<object> values)
        {
            using (Connection connection = Company.CreateConnection())
            using (Command command = connection.CreateCommand())
            {
                for (int i = 0; i < values.Count; i++)
                    command.SetParameter("@p" + i, values[i]);
                command.ExecuteNonQuery(sql);
            }
        }

        /// <summary>Opens the company's table (read afresh) and registers it.</summary>
        public static Data4 Dbs_Opn_Tbl(int status, string dataPath, string table)
        {
            // CdeDbs must exist first, because the Data4 constructor records a failed read in it
            // as error -60.
            Dbs_Int_Dbs(false, true);
            var opened = new Data4(CdeDbs, table);
            // dat() is 0 only when the read failed, and such a table is never registered, so null
            // means the open failed.
            return opened.dat() == 0 ? null : opened;
        }

        public static Data4 Dbs_Get_Data4(int handle)
        {
            lock (tables)
                return tables.TryGetValue(handle, out Data4 table) ? table : null;
        }

        /// <summary>The table opened last under that name.</summary>
        public static Data4 Dbs_Get_Data4(string table)
        {
            // Sorting handles in descending order puts the most recently opened table first. The
            // name is compared case-insensitively against the lower-case name Data4 keeps, which
            // has no folder or extension.
            lock (tables)
                return tables.OrderByDescending(t => t.Key).Select(t => t.Value).FirstOrDefault(t => string.Equals(t.fileName(), table, StringComparison.OrdinalIgnoreCase));
        }

        public static Relate4set Dbs_Get_Relate4set(int relation)
        {
            lock (relations)
                return relations.TryGetValue(relation, out Relate4set set) ? set : null;
        }

        public static int Dbs_Cls_Tbl(int handle)
        {
            // An unknown handle does nothing and still returns 0. close writes pending changes
            // before it unregisters the table.
            Dbs_Get_Data4(handle)?.close();
            return 0;
        }

        public static int Dbs_CloseTableByName(string table)
        {
            Data4 open;
            // Each close removes that table from the registry, so the loop ends once every table
            // of that name is closed.
            while ((open = Dbs_Get_Data4(table)) != null)
                open.close();
            return 0;
        }

        public static string Dbs_Fld_Val(int action, Data4 table, string field, int ordinal)
        {
            // An unknown field, or a table with no current record, also gives an empty string.
            return table == null ? string.Empty : new Field4(table, field).str();
        }

        public static string Dbs_Fld_Val(enumXbaseFileAction action, Data4 table, string field, int ordinal)
        {
            return Dbs_Fld_Val((int)action, table, field, ordinal);
        }

        /// <summary>Assigns the value to the field at a 1-based position of the current record.</summary>
        public static void Dbs_Asg_FdJ(Data4 table, int fieldNumber, string value)
        {
            // Columns whose names start with an underscore are not counted in the position, so
            // _idnum never has a number.
            var field = new Field4(table, fieldNumber);
            if (char.ToUpper(field.type()) == 'C')
                value = ProcessFieldForSave(field, table.fileName(), value ?? string.Empty);
            field.assign(value ?? string.Empty);
        }

        /// <summary>The value of a character field as it is stored: within the field's length, trailing blanks dropped.</summary>
        public static string ProcessFieldForSave(Field4 field, string table, string value)
        {
            string tableDotField = (table + "." + field.name()).ToLower();
            int length = ZalriRix.DataAccess.DataDefs.IsValidField(tableDotField) ? ZalriRix.DataAccess.MiddleMan.Dbs_Get_Prp_New(tableDotField).FldLen : 0;
            if (length > 0 && value.Length > length)
                value = value.Substring(0, length);
            // The value is cut before it is trimmed: with a length of 6, "abcd  xyz" becomes "abcd
            // " and then "abcd".
            return value.TrimEnd();
        }

        /// <summary>Reads the fields of FldStr ("table.field,…") from the open tables' current records into values[1..].</summary>
        public static void Dbs_Red_Fld(int displayNumber, string[] values, string fieldList, int[] tableNumbers, string[] tableNames)
        {
            string[] fields = (fieldList ?? string.Empty).Split(',');
            // values[0] is left alone, and the loop stops once the array is full. With "cust.name,
            // cust.city" and an array of three, name goes to values[1] and city to values[2].
            for (int i = 0; i < fields.Length && i + 1 < values.Length; i++)
            {
                string[] parts = fields[i].Trim().Split('.');
                // Each name is looked up in the most recently opened table of that name. A name
                // without exactly one dot gives an empty string.
                Data4 table = parts.Length == 2 ? Dbs_Get_Data4(parts[0]) : null;
                values[i + 1] = table == null ? string.Empty : new Field4(table, parts[1]).str();
            }
        }

        public static int Dbs_Fld_Cnt(string dataPath, string table)
        {
            return TableFields(table).Count;
        }

        public static bool Dbs_All_Records_Deleted(string dataPath, string table)
        {
            return Dbs_Rcd_Cnt(dataPath, table) == 0;
        }

        public static int Dbs_Flush(Data4 table)
        {
            return table == null ? 0 : table.flush();
        }

        /// <summary>SQL Server locks rows itself; the lock writes what is pending first.</summary>
        public static int d4lockFile(Data4 table)
        {
            table?.flush();
            return 0;
        }

        public static int d4unlock(Data4 table)
        {
            table?.flush();
            return 0;
        }

        /// <summary>Locks the table and adds its handle to the comma-separated lock list.</summary>
        public static int addFileLock(Data4 table, ref string lockList)
        {
            int result = d4lockFile(table);
            // Handles are joined with commas: the list "3" plus handle 5 gives "3,5", and an empty
            // list gives "5".
            if (result == 0 && table != null)
                lockList += (lockList.Length > 0 ? "," : string.Empty) + table.dat();
            return result;
        }

        public static int code4errorCode(Code4 code, int value)
        {
            // Returns the old code so the caller can restore it: with error -60,
            // code4errorCode(code, 0) returns -60 and leaves 0 in place.
            int previous = code.error;
            code.error = value;
            return previous;
        }

        /// <summary>Takes the company lock: nonzero (-1) when it is taken, 0 when another holds it.</summary>
        public static int Dbs_Lck_Cmp()
        {
            // The flag does not record who set it, so any later call in this process gets 0 until
            // Dbs_Unlock_Cmp clears it.
            if (companyLocked)
                return 0;
            companyLocked = true;
            return -1;
        }

        public static bool Dbs_Unlock_Cmp()
        {
            companyLocked = false;
            return true;
        }

        /// <summary>Releases the company lock.</summary>
        public static void CloseLckCmp()
        {
            Dbs_Unlock_Cmp();
        }

        public static bool Dbs_BeginTran(string fileList)
        {
            // Nothing is started here. A transaction covers whatever the open tables still hold
            // unwritten when commit or rollback runs.
            return true;
        }

        /// <summary>Writes what the open tables hold pending.</summary>
        public static bool Dbs_CommitTran()
        {
            List<Data4> open;
            // The list is copied under the lock and flushed afterwards, so the database writes do
            // not hold the registry lock.
            lock (tables)
                open = tables.Values.ToList();
            open.ForEach(t => t.flush());
            return true;
        }

        /// <summary>Drops what the open tables hold pending.</summary>
        public static bool Dbs_RollBackTran()
        {
            lock (tables)
                foreach (Data4 table in tables.Values)
                {
                    // RejectChanges returns modified rows to their last written values. The row
                    // being appended is not yet in the table, so clearing appending drops it.
                    table.data.RejectChanges();
                    table.appending = null;
                }
            return true;
        }

        /// <summary>Adds one record: recnum in field 1, the tab-separated values from field 2 on.</summary>
        public static void Dbs_Upd_Str_Single(string dataPath, string table, string row, decimal recordNumber)
        {
            // Slot 0 is a null placeholder that makes the values 1-based: record number 7 and the
            // row "A\tB\r" give {null, "7", "A", "B"}.
            var values = new List<string> { null, recordNumber.ToString(CultureInfo.InvariantCulture) };
            values.AddRange(row.TrimEnd('\r').Split('\t'));
            Dbs_New_Rcd(dataPath, table, values.ToArray());
        }

        /// <summary>The number of rows a legacy select returns.</summary>
        public static int Dbs_Qry_Cnt(string dataPath, string query)
        {
            string fieldList = string.Empty;
            int fieldCount = 0, queryType = 0;
            int[] fieldLengths = null;
            string[] values = null;
            // The ref outputs are discarded; only the record count is kept, cast to int.
            return (int)Dbs_Count_Query_Records(dataPath, query, ref fieldList, ref fieldCount, ref fieldLengths, ref values, ref queryType);
        }

        /// <summary>A new line reference (linref) for a subcontract line.</summary>
        public static string Create_SubcontractLine_GUID(string dataPath, object transaction)
        {
            // The arguments do not affect the result; every call returns a new random GUID in
            // hyphenated form.
            return Guid.NewGuid().ToString();
        }
    }
}
