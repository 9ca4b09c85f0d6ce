// Stand-in for the legacy file engine (see DbfTable.cs): the queries its callers send a company
// folder, "Select <fields> From <table> [Where <condition>] [Order By <fields>]", where the fields are "table.field" or
// "field" names (or *) of the one table, and the condition compares a field, or UCase$() of one,
// with a number or a quoted text (=, ==, <>, !=, #, <, >, <=, >=), joined by and/or (with not and
// parentheses). Text compares without its trailing blanks; a blank number counts as 0.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZalriRix.DB.FileEngine
{
    public static class DbfQuery
    {
        private static readonly Regex Select = new Regex(@"^\s*select\s+(?<fields>.*?)\s+from\s+(?<table>[\w$]+)(\s+where\s+(?<where>.*?))?(\s+order\s+by\s+(?<order>[\w.$,\s]+?))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);

        /// <summary>The table a query reads, or null when the text is no query of one table.</summary>
        public static string TableOf(string query)
        {
            Match m = Select.Match(query ?? string.Empty);
            return m.Success ? m.Groups["table"].Value.ToLowerInvariant() : null;
        }

        /// <summary>
        /// Runs the query on the folder's table: the rows' values in the order of the fields asked
        /// for, whose names come back as "table.field" in fieldList. ArgumentException for a field
        /// the table lacks or a condition it can't read; FileNotFoundException for a table with no file.
        /// </summary>
        public static List<object[]> Run(string folder, string query, out string fieldList)
        {
            Match m = Select.Match(query ?? string.Empty);
            if (!m.Success)
                throw new ArgumentException("Not a query of one table: " + query);
            DbfTable table = DbfTable.Open(folder, m.Groups["table"].Value);
            string fields = m.Groups["fields"].Value.Trim();
            int[] columns = fields == "*" ? Enumerable.Range(0, table.Fields.Count).ToArray()
                : fields.Split(',').Select(f => Column(table, f)).ToArray();
            fieldList = string.Join(",", columns.Select(c => table.Name + "." + table.Fields[c].Name));
            Func<object[], bool> where = m.Groups["where"].Success ? new Parser(table, m.Groups["where"].Value).Parse() : r => true;
            IEnumerable<object[]> records = table.Records.Where(where);
            if (m.Groups["order"].Success)
                foreach (int c in m.Groups["order"].Value.Split(',').Select(f => Column(table, f)).Reverse())
                    records = records.OrderBy(r => r[c], Comparer<object>.Create(Compare)).ToList();
            return records.Select(r => columns.Select(c => r[c]).ToArray()).ToList();
        }

        internal static int Column(DbfTable table, string field)
        {
            int column = table.FieldIndex(field);
            if (column < 0)
                throw new ArgumentException("The table '" + table.Name + "' has no field '" + field.Trim() + "'");
            return column;
        }

        /// <summary>Compares two values: as numbers when either is one, else as text without trailing blanks.</summary>
        internal static int Compare(object left, object right)
        {
            if (left is decimal || right is decimal)
                return Number(left).CompareTo(Number(right));
            if (left is DateTime && right is DateTime)
                return ((DateTime)left).CompareTo((DateTime)right);
            return string.CompareOrdinal(Text(left).TrimEnd(), Text(right).TrimEnd());
        }

        private static decimal Number(object value)
        {
            if (value is decimal d)
                return d;
            if (value is bool b)
                return b ? 1 : 0;
            string text = Text(value).Trim();
            return text.Length == 0 ? 0 : decimal.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        private static string Text(object value)
        {
            return value is DateTime date ? date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture) ?? string.Empty;
        }

        /// <summary>A recursive-descent reader of the condition into a test of a record.</summary>
        private sealed class Parser
        {
            private static readonly Regex Token = new Regex(@"\s*(?:(?<text>'[^']*'|""[^""]*"")|(?<num>-?\d+(\.\d+)?)|(?<op><>|!=|<=|>=|==|[=<>#(),])|(?<word>[A-Za-z_][\w.$]*))");
            private readonly DbfTable table;
            private readonly List<string> tokens = new List<string>();
            private int at;

            public Parser(DbfTable table, string condition)
            {
                this.table = table;
                int p = 0;
                while (p < condition.Length && condition.Substring(p).Trim().Length > 0)
                {
                    Match m = Token.Match(condition, p);
                    if (!m.Success || m.Index != p)
                        throw new ArgumentException("Can't read the condition: " + condition);
                    tokens.Add(m.Value.Trim());
                    p += m.Length;
                }
            }

            public Func<object[], bool> Parse()
            {
                Func<object[], bool> result = Or();
                if (at != tokens.Count)
                    throw new ArgumentException("Can't read the condition at '" + tokens[at] + "'");
                return result;
            }

            private string Peek => at < tokens.Count ? tokens[at] : string.Empty;

            private bool Take(string token)
            {
                if (!string.Equals(Peek, token, StringComparison.OrdinalIgnoreCase))
                    return false;
                at++;
                return true;
            }

            private void Expect(string token)
            {
                if (!Take(token))
                    throw new ArgumentException("Expected '" + token + "' in the condition at '" + Peek + "'");
            }

            private Func<object[], bool> Or()
            {
                Func<object[], bool> left = And();
                while (Take("or"))
                {
                    Func<object[], bool> l = left, right = And();
                    left = r => l(r) || right(r);
                }
                return left;
            }

            private Func<object[], bool> And()
            {
                Func<object[], bool> left = Not();
                while (Take("and"))
                {
                    Func<object[], bool> l = left, right = Not();
                    left = r => l(r) && right(r);
                }
                return left;
            }

            private Func<object[], bool> Not()
            {
                if (Take("not"))
                {
                    Func<object[], bool> inner = Not();
                    return r => !inner(r);
                }
                if (Take("("))
                {
                    Func<object[], bool> inner = Or();
                    Expect(")");
                    return inner;
                }
                Func<object[], object> left = Operand();
                string op = Peek;
                at++;
                Func<object[], object> right = Operand();
                switch (op)
                {
                    case "=": case "==": return r => Compare(left(r), right(r)) == 0;
                    case "<>": case "!=": case "#": return r => Compare(left(r), right(r)) != 0;
                    case "<": return r => Compare(left(r), right(r)) < 0;
                    case ">": return r => Compare(left(r), right(r)) > 0;
                    case "<=": return r => Compare(left(r), right(r)) <= 0;
                    case ">=": return r => Compare(left(r), right(r)) >= 0;
                    default: throw new ArgumentException("Unknown comparison '" + op + "' in the condition");
                }
            }

            private Func<object[], object> Operand()
            {
                string token = Peek;
                at++;
                if (token.Length == 0)
                    throw new ArgumentException("The condition ends too soon");
                if (token[0] == '\'' || token[0] == '"')
                {
                    string text = token.Substring(1, token.Length - 2);
                    return r => text;
                }
                if (char.IsDigit(token[0]) || token[0] == '-')
                {
                    decimal number = decimal.Parse(token, NumberStyles.Float, CultureInfo.InvariantCulture);
                    return r => number;
                }
                if (string.Equals(token, "UCase$", StringComparison.OrdinalIgnoreCase) || string.Equals(token, "upper", StringComparison.OrdinalIgnoreCase))
                {
                    Expect("(");
                    Func<object[], object> inner = Operand();
                    Expect(")");
                    return r => Text(inner(r)).ToUpperInvariant();
                }
                int column = Column(table, token);
                return r => r[column];
            }
        }
    }
}
