// The record-level table calls of the CodeBase file engine (Code4, Data4, Field4, Field4memo, Tag4,
// Relate4set) that the XML API (060) was written against. The engine is not to be had and the company is
// in SQL Server now, so these work over the open company's database through CBFunctions: a table is read
// when it is opened, ordered by its selected tag, and changed, added and deleted rows are written back
// (by _idnum) when the record pointer moves, on flush and on close. Over SQL Server every field can order
// a table, so every field serves as a tag of its own name. Return codes are the engine's: 0 success,
// 2 after (seek found a larger key), 3 end of file, 4 top of file.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ZalriRix.DB;

namespace mbCodeBase
{
    /// <summary>
    /// Holds the engine's error code and the name of an optional log file. Data4's constructor sets
    /// error to -60 when a table cannot be read.
    /// </summary>
    public class Code4
    {
        public int errOpen = 1;
        public bool errorOff;
        internal int error;
        private string logFile;

        public int logOpen(string fileName, string userName)
        {
            // Opening requires an existing file and returns -1 otherwise; logCreate makes the file
            // or empties it.
            if (!File.Exists(fileName))
                return -1;
            logFile = fileName;
            // Each entry holds a sortable local timestamp, the word open and the user name,
            // separated by tabs.
            File.AppendAllText(fileName, DateTime.Now.ToString("s") + "\topen\t" + userName + Environment.NewLine);
            return 0;
        }

        public int logCreate(string fileName, string userName)
        {
            logFile = fileName;
            File.WriteAllText(fileName, DateTime.Now.ToString("s") + "\tcreate\t" + userName + Environment.NewLine);
            return 0;
        }

        public void logOpenOff()
        {
            logFile = null;
        }

        public string logFileName()
        {
            return logFile ?? string.Empty;
        }

        public int initUndo()
        {
            logFile = null;
            return 0;
        }
    }

    public class Data4
    {
        /// <summary>
        /// The name is lower case with no folder or extension, so "C:\Data\Cust.dbf" gives "cust".
        /// Backslashes become slashes first so the path splits the same way on every platform.
        /// </summary>
        internal readonly string table;
        internal DataTable data;
        /// <summary>
        /// Rows in the order they were read or appended. A record number is a 1-based index into
        /// this list.
        /// </summary>
        private readonly List<DataRow> natural = new List<DataRow>();
        /// <summary>
        /// The rows of natural sorted by the selected tag; position indexes this list.
        /// </summary>
        private List<DataRow> order = new List<DataRow>();
        /// <summary>
        /// Marked rows stay readable and stay in both lists until Pack deletes them on the server.
        /// </summary>
        private readonly HashSet<DataRow> deletedRows = new HashSet<DataRow>();
        /// <summary>
        /// -1 before the first move, order.Count at end of file, and otherwise the current row's
        /// index in order.
        /// </summary>
        private int position = -1;
        private string tag;
        /// <summary>
        /// A new row that is not yet in the table or on the server. While it is set, it is the
        /// current record.
        /// </summary>
        internal DataRow appending;
        internal int handle;
        public int OpenStatus;

        public Data4(Code4 code, string fileName)
        {
            table = Path.GetFileNameWithoutExtension(fileName.Replace('\\', '/')).ToLower();
            try
            {
                // If the read fails, data stays null and no handle is given, so dat() returns 0.
                data = CBFunctions.ReadTable(table);
                natural.AddRange(data.Rows.Cast<DataRow>());
                order = natural.ToList();
                handle = CBFunctions.AddTable(this);
            }
            catch (Exception)
            {
                if (code != null)
                    code.error = -60;
            }
        }

        internal IEnumerable<string> FieldNames
        {
            // Columns starting with an underscore, such as _idnum, are hidden. This order sets the
            // 1-based field numbers and the list of tags.
            get { return data.Columns.Cast<DataColumn>().Select(c => c.ColumnName).Where(n => !n.StartsWith("_")); }
        }

        internal DataRow Current
        {
            get { return appending ?? (position >= 0 && position < order.Count ? order[position] : null); }
        }

        public int dat()
        {
            return data == null ? 0 : handle;
        }

        public string fileName()
        {
            return table;
        }

        public int select(string tagName)
        {
            // An empty or unknown name falls back to read order. A known name is stored in the
            // column's own spelling.
            tag = !string.IsNullOrEmpty(tagName) && data.Columns.Contains(tagName) ? data.Columns[tagName].ColumnName : null;
            DataRow current = Current;
            order = tag == null ? natural.ToList() : natural.OrderBy(r => r[tag], Comparer<object>.Create(CompareValues)).ToList();
            // After re-sorting, the pointer stays on the same row; with no current row it moves
            // back before the first.
            position = current == null ? -1 : order.IndexOf(current);
            return 0;
        }

        public int select(Tag4 tagToSelect)
        {
            return select(tagToSelect == null ? null : tagToSelect.alias());
        }

        public int seek(string key)
        {
            // Pending changes are written before every move, in top, bottom, skip and go as well.
            Write();
            if (tag == null)
                return Move(order.Count);
            key = (key ?? string.Empty).TrimEnd();
            object sought = key;
            // For a numeric tag the key is parsed as a decimal, and an unparseable key seeks 0.
            if (IsNumeric(data.Columns[tag]))
                sought = decimal.TryParse(key, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal number) ? number : 0m;
            // A linear scan for the first row not below the key, which relies on order being
            // sorted by the tag. Rows changed since the last select keep their old place until
            // reindex.
            for (int i = 0; i < order.Count; i++)
            {
                int compared = CompareValues(order[i][tag], sought);
                if (compared >= 0)
                {
                    position = i;
                    // Text keys match by case-insensitive prefix. Over Adams, Baker, Brown: "Br"
                    // stops on Brown and gives 0, "Bc" stops on Brown and gives 2, and "Bz" runs
                    // past the end and gives 3.
                    bool found = sought is string ? Text(order[i][tag]).StartsWith(key, StringComparison.OrdinalIgnoreCase) : compared == 0;
                    return found ? 0 : 2;
                }
            }
            return Move(order.Count);
        }

        public int seek(double key)
        {
            return seek(key.ToString(CultureInfo.InvariantCulture));
        }

        public int top()
        {
            Write();
            return Move(0);
        }

        public int bottom()
        {
            Write();
            return Move(order.Count - 1);
        }

        public int skip(int count)
        {
            Write();
            // Moving before the first row puts the pointer on the first row and returns 4; at
            // position 2, skip(-5) leaves position 0.
            if (position + count < 0)
            {
                position = order.Count == 0 ? -1 : 0;
                return 4;
            }
            return Move(position + count);
        }

        public int go(int recordNumber)
        {
            Write();
            if (recordNumber < 1 || recordNumber > natural.Count)
                return Move(order.Count);
            // The record number picks the row in read order, and the pointer then finds that row
            // in the current sort.
            position = order.IndexOf(natural[recordNumber - 1]);
            return 0;
        }

        public int recNo()
        {
            DataRow current = Current;
            // There is no record number while a row is being appended.
            return current == null || appending != null ? -1 : natural.IndexOf(current) + 1;
        }

        public int deleted()
        {
            return Current != null && deletedRows.Contains(Current) ? 1 : 0;
        }

        public void deleteRec()
        {
            // This only marks the row; the DELETE runs at the next flush, close or commit.
            if (Current != null)
                deletedRows.Add(Current);
        }

        public void recall()
        {
            if (Current != null)
                deletedRows.Remove(Current);
        }

        public int appendStart(int useMemoEntries)
        {
            Write();
            appending = data.NewRow();
            return 0;
        }

        public void blank()
        {
            DataRow row = Current;
            if (row == null)
                return;
            // Columns starting with an underscore keep their values. On a stored row the blanks
            // count as a change, and Write sends it.
            foreach (DataColumn column in data.Columns)
                if (!column.ColumnName.StartsWith("_"))
                    row[column] = Blank(column);
        }

        public int append()
        {
            if (appending == null)
                return -1;
            DataRow row = appending;
            // A column the table numbers itself (an identity) is left to the server.
            foreach (DataColumn column in data.Columns)
                if (ZalriRix.DataAccess.MiddleMan.IsIdentityField(table, column.ColumnName))
                    row[column] = DBNull.Value;
                else if (row.IsNull(column) && !column.ColumnName.StartsWith("_"))
                    row[column] = Blank(column);
            // The new GUID is the key that UpdateRow and DeleteRow use to find this row later.
            if (data.Columns.Contains("_idnum"))
                row["_idnum"] = Guid.NewGuid();
            // The insert runs first: if it throws, the row stays pending in appending and is never
            // added to the table.
            CBFunctions.InsertRow(table, row);
            data.Rows.Add(row);
            // AcceptChanges makes the row Unchanged, so Write will not send it again, and gives it
            // the Original _idnum that updates and deletes need.
            row.AcceptChanges();
            appending = null;
            natural.Add(row);
            // Re-sorting with appending cleared puts the new row in its sorted place, and the
            // pointer is then set on it.
            select(tag);
            position = order.IndexOf(row);
            return 0;
        }

        public int appendBlank()
        {
            appendStart(0);
            blank();
            return append();
        }

        public int flush()
        {
            Pack();
            return 0;
        }

        public int reindex()
        {
            return select(tag);
        }

        public int close()
        {
            Pack();
            // The object is only unregistered, so lookups by handle or by name no longer find it.
            CBFunctions.RemoveTable(handle);
            return 0;
        }

        /// <summary>
        /// Writes changed rows and deletes the rows marked deleted.
        /// </summary>
        internal void Write()
        {
            // Only Modified rows, those assigned since they were read or last written, are sent.
            // ToList comes first because AcceptChanges changes the states being filtered.
            foreach (DataRow row in natural.Where(r => r.RowState == DataRowState.Modified).ToList())
            {
                CBFunctions.UpdateRow(table, row);
                row.AcceptChanges();
            }
        }

        internal void Pack()
        {
            Write();
            // A row that is both changed and marked is updated by Write first and then deleted.
            // Deleting shifts later record numbers down by one: of five records, removing record 2
            // makes record 3 the new 2.
            foreach (DataRow row in deletedRows)
            {
                CBFunctions.DeleteRow(table, row);
                natural.Remove(row);
                order.Remove(row);
            }
            deletedRows.Clear();
        }

        private int Move(int to)
        {
            if (to < 0 || to >= order.Count)
            {
                // Any move outside the list parks the pointer at end of file and returns 3; on an
                // empty table top and bottom both do this.
                position = order.Count;
                return 3;
            }
            position = to;
            return 0;
        }

        internal static bool IsNumeric(DataColumn column)
        {
            Type t = column.DataType;
            return t == typeof(decimal) || t == typeof(double) || t == typeof(float) || t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte);
        }

        internal static object Blank(DataColumn column)
        {
            if (IsNumeric(column))
                return Convert.ChangeType(0, column.DataType);
            if (column.DataType == typeof(bool))
                return false;
            if (column.DataType == typeof(string))
                return string.Empty;
            // Dates and other non-numeric, non-text types have no blank and are stored as null.
            return DBNull.Value;
        }

        internal static string Text(object value)
        {
            if (value == null || value is DBNull)
                return string.Empty;
            // A date gives eight digits for year, month and day, the form Field4.assign reads
            // back. A logical gives T or F, and numbers are formatted with the invariant culture.
            if (value is DateTime date)
                return date.ToString("yyyyMMdd");
            if (value is bool flag)
                return flag ? "T" : "F";
            if (value is IFormattable formattable)
                return formattable.ToString(null, CultureInfo.InvariantCulture);
            return value.ToString().TrimEnd();
        }

        private static int CompareValues(object a, object b)
        {
            // A number is compared as a decimal with anything except a string, and null counts as
            // 0. Every other pair compares as text, ignoring case.
            if ((a is decimal || a is double || a is int || a is long || a is short) && !(b is string))
                return Convert.ToDecimal(a).CompareTo(b is DBNull || b == null ? 0m : Convert.ToDecimal(b));
            return string.Compare(Text(a), Text(b), StringComparison.OrdinalIgnoreCase);
        }
    }

    public class Field4
    {
        private readonly Data4 table;
        private readonly DataColumn column;

        public Field4(Data4 table, string name)
        {
            this.table = table;
            // The name is trimmed. An unknown name leaves column null; reads then give an empty
            // string and writes do nothing.
            if (table != null && table.data != null && name != null && table.data.Columns.Contains(name.Trim()))
                column = table.data.Columns[name.Trim()];
        }

        /// <summary>The field at a 1-based position in the table's field order.</summary>
        public Field4(Data4 table, int index)
            : this(table, table?.data == null ? null : table.FieldNames.ElementAtOrDefault(index - 1))
        {
        }

        public int dat()
        {
            return column == null ? 0 : table.dat();
        }

        public string name()
        {
            return column == null ? string.Empty : column.ColumnName;
        }

        /// <summary>
        /// Uses the engine's letters: N for numbers, D for dates, L for logicals, and C for
        /// anything else.
        /// </summary>
        public char type()
        {
            if (column == null)
                return ' ';
            if (Data4.IsNumeric(column))
                return 'N';
            if (column.DataType == typeof(DateTime))
                return 'D';
            if (column.DataType == typeof(bool))
                return 'L';
            return 'C';
        }

        public string str()
        {
            // Reads the row that is current at the time of the call, including an appending row.
            DataRow row = table.Current;
            return row == null || column == null ? string.Empty : Data4.Text(row[column]);
        }

        public double getDouble()
        {
            double value;
            return double.TryParse(str(), NumberStyles.Any, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public void assign(string value)
        {
            DataRow row = table.Current;
            if (row == null || column == null)
                return;
            value = value ?? string.Empty;
            // A date must be given as yyyyMMdd, or it becomes null. A logical is true for text
            // starting with T in any case, or for -1 or 1, and false otherwise. A number that
            // fails to parse becomes 0.
            if (column.DataType == typeof(string))
                row[column] = value;
            else if (column.DataType == typeof(DateTime))
                row[column] = DateTime.TryParseExact(value.Trim(), "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date) ? date : DBNull.Value;
            else if (column.DataType == typeof(bool))
                row[column] = value.Trim().ToUpper().StartsWith("T") || value.Trim().StartsWith("-1") || value.Trim() == "1";
            else if (Data4.IsNumeric(column))
                assignDouble(double.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out double number) ? number : 0);
            else
                row[column] = value;
        }

        public void assignDouble(double value)
        {
            DataRow row = table.Current;
            if (row == null || column == null)
                return;
            // For integer columns Convert.ChangeType rounds halves to even, so 2.5 stores 2 and
            // 3.5 stores 4.
            row[column] = column.DataType == typeof(string) ? value.ToString(CultureInfo.InvariantCulture) : Convert.ChangeType(value, column.DataType);
        }
    }

    public class Field4memo
    {
        private readonly Field4 field;

        public Field4memo(Field4 field)
        {
            this.field = field;
        }

        public void assign(string value)
        {
            field.assign(value);
        }
    }

    public class Tag4
    {
        private Data4 table;
        private string name;
        private int index;

        public Tag4()
        {
        }

        public Tag4(Data4 table, string name)
        {
            this.table = table;
            // The name is not checked; if it is not a column, select falls back to read order.
            this.name = name;
        }

        /// <summary>
        /// Tags are the visible fields in order: initFirst takes the first, each initNext the next,
        /// and isValid returns 0 once they run out.
        /// </summary>
        public void initFirst(Data4 table)
        {
            this.table = table;
            index = 0;
            name = table.data == null ? null : table.FieldNames.ElementAtOrDefault(0);
        }

        public void initNext()
        {
            name = table.FieldNames.ElementAtOrDefault(++index);
        }

        public int isValid()
        {
            return name == null ? 0 : 1;
        }

        public string alias()
        {
            return name ?? string.Empty;
        }
    }

    /// <summary>
    /// The rows of a table that a query expression picks out. The expressions the API hands it join
    /// "field = value" terms with .AND.; the master's record pointer follows the set.
    /// </summary>
    public class Relate4set
    {
        private readonly Data4 master;
        private List<int> records = new List<int>();
        private int index;

        public Relate4set(Data4 master)
        {
            this.master = master;
        }

        public int querySet(string expression)
        {
            var terms = new List<KeyValuePair<string, string>>();
            // "CUST.CUSTNO = 'A100' .AND. STATUS = 1" gives the terms CUSTNO with A100 and STATUS
            // with 1.
            foreach (string term in Regex.Split(expression ?? string.Empty, @"\.AND\.", RegexOptions.IgnoreCase))
            {
                Match match = Regex.Match(term, @"(\w+)\W*\s*=\s*(.*)$");
                if (!match.Success)
                    continue;
                // The last word up to the matched name that is a column of the master is used, so
                // a qualifier or function name before it is skipped.
                string field = Regex.Matches(term.Substring(0, match.Groups[1].Index + match.Groups[1].Length), @"\w+").Cast<Match>()
                    .Select(m => m.Value).LastOrDefault(f => master.data.Columns.Contains(f));
                // A term that names no column is dropped and does not narrow the set. The value
                // loses closing parentheses, blanks and its quotes.
                if (field != null)
                    terms.Add(new KeyValuePair<string, string>(field, match.Groups[2].Value.Trim().Trim(')', ' ').Trim('\'', '"').Trim()));
            }
            records.Clear();
            // The scan moves the master's pointer and writes its pending changes. Record numbers
            // are kept in the order of the selected tag, and with no usable term every record is
            // kept.
            for (int rc = master.top(); rc == 0; rc = master.skip(1))
            {
                // A term matches when the trimmed text equals the value ignoring case, or when
                // both parse to equal decimals, so "1.00" matches 1.
                if (terms.All(t => string.Equals(new Field4(master, t.Key).str().Trim(), t.Value, StringComparison.OrdinalIgnoreCase)
                    || (decimal.TryParse(new Field4(master, t.Key).str(), NumberStyles.Any, CultureInfo.InvariantCulture, out decimal a)
                        && decimal.TryParse(t.Value, NumberStyles.Any, CultureInfo.InvariantCulture, out decimal b) && a == b)))
                    records.Add(master.recNo());
            }
            return 0;
        }

        public int top()
        {
            index = 0;
            return Go();
        }

        public int skip(int count)
        {
            index += count;
            return Go();
        }

        public int free(int closeTables)
        {
            records.Clear();
            return 0;
        }

        private int Go()
        {
            // Outside the set, Go returns 3 and leaves the master where it was. index is not
            // clamped, so skipping back can bring it into the set again.
            if (index < 0 || index >= records.Count)
                return 3;
            return master.go(records[index]);
        }
    }
}
