// SQL Server stand-in: turns one T-SQL statement (as tokens) into PostgreSQL text.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStub
{
    public class Translator
    {
        /// <summary>Turns a variable reference (@x, @@ROWCOUNT, ERROR_NUMBER()) into a parameter placeholder.</summary>
        private readonly Func<string, string> _parameter;
        /// <summary>A placeholder for a string variable's value without its trailing spaces; null for other variables.</summary>
        private readonly Func<string, string> _unpadded;

        public Translator(Func<string, string> parameter, Func<string, string> unpadded = null) { _parameter = parameter; _unpadded = unpadded; }

        /// <summary>The column aliases written without AS, by their folded name: a result names its column as written.</summary>
        public Dictionary<string, string> Aliases = new Dictionary<string, string>();

        public static int Close(List<Tok> t, int open)
        {
            int depth = 0;
            for (int i = open; i < t.Count; i++)
            {
                if (t[i].IsOp("(")) depth++;
                else if (t[i].IsOp(")") && --depth == 0) return i;
            }
            throw new TsqlException(102, 15, "Incorrect syntax near '('.");
        }

        /// <summary>Splits [a, b) at commas outside parentheses.</summary>
        public static List<(int, int)> SplitCommas(List<Tok> t, int a, int b)
        {
            var parts = new List<(int, int)>();
            int depth = 0, start = a;
            for (int i = a; i < b; i++)
            {
                if (t[i].IsOp("(")) depth++;
                else if (t[i].IsOp(")")) depth--;
                else if (depth == 0 && t[i].IsOp(",")) { parts.Add((start, i)); start = i + 1; }
            }
            if (b > start) parts.Add((start, b));
            return parts;
        }

        public static string Ident(string name, bool keepCase = false)
        {
            if (!keepCase) name = name.ToLowerInvariant();
            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        public static string Literal(string s) => "'" + s.Replace("'", "''") + "'";

        /// <summary>Maps a T-SQL type written at t[i] (with its arguments) to a PostgreSQL type.</summary>
        public static string Type(List<Tok> t, ref int i)
        {
            string name = (t[i].Value ?? t[i].Text).ToLowerInvariant();
            i++;
            string args = null;
            if (i < t.Count && t[i].IsOp("("))
            {
                int c = Close(t, i);
                args = string.Concat(t.Skip(i + 1).Take(c - i - 1).Select(x => x.Text));
                i = c + 1;
            }
            return Type(name, args);
        }

        public static string Type(string name, string args)
        {
            bool max = args != null && args.Equals("max", StringComparison.OrdinalIgnoreCase);
            switch (name)
            {
                // A varchar or nvarchar with no length becomes unbounded varchar here, where SQL
                // Server gives length 1 in a declaration and 30 in CAST or CONVERT; max becomes
                // the same unbounded varchar.
                case "nvarchar": case "varchar": return max || args == null ? "varchar" : "varchar(" + args + ")";
                case "nchar": case "char": return "char(" + (args ?? "1") + ")";
                case "ntext": case "text": return "text";
                case "sysname": return "varchar(128)";
                case "bit": return "boolean";
                case "tinyint": return "tsql.tinyint";
                case "int": return "integer";
                case "decimal": case "numeric": return "numeric(" + (args ?? "18,0") + ")";
                case "money": return "numeric(19,4)";
                case "smallmoney": return "numeric(10,4)";
                case "float": return args != null && int.Parse(args) <= 24 ? "real" : "double precision";
                // SQL Server's datetime rounds to .000, .003 or .007 seconds, while timestamp(3)
                // keeps every millisecond, so a stored value can differ in its last digit.
                case "datetime": return "timestamp(3)";
                // SQL Server allows datetime2 precision up to 7 digits, while PostgreSQL
                // timestamps hold at most 6, so datetime2(7) becomes timestamp(6).
                case "datetime2": return args == null ? "timestamp" : "timestamp(" + Math.Min(6, int.Parse(args)) + ")";
                case "smalldatetime": return "timestamp(0)";
                case "datetimeoffset": return "timestamptz";
                case "uniqueidentifier": return "uuid";
                // A timestamp or rowversion column becomes plain bytea, and this mapping gives it
                // no automatic value, while SQL Server sets a new one on every insert and update.
                case "varbinary": case "binary": case "image": case "timestamp": case "rowversion": return "bytea";
                // sql_variant becomes text, so the base type that SQL Server keeps with each value
                // is not kept.
                case "sql_variant": return "text";
                default: return name + (args != null ? "(" + args + ")" : "");
            }
        }

        private static readonly HashSet<string> DateParts = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "DATEADD", "DATEDIFF", "DATEPART", "DATENAME" };
        private static readonly HashSet<string> ErrorFunctions = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
            { "ERROR_NUMBER", "ERROR_MESSAGE", "ERROR_SEVERITY", "ERROR_STATE", "ERROR_LINE", "ERROR_PROCEDURE" };

        /// <summary>Translates a whole statement.</summary>
        public string Statement(List<Tok> t)
        {
            if (t.Count > 0 && (t[0].Is("CREATE") || t[0].Is("ALTER")) && t.Count > 1 && t[1].Is("TABLE"))
                return Ddl(t);
            if (t.Count > 0 && t[0].Is("CREATE") && t.Skip(1).Take(3).Any(x => x.Is("INDEX")))
                return Ddl(t);
            return Expr(t, 0, t.Count);
        }

        private static Tok Raw(string text) => new Tok { Kind = TokKind.Op, Text = text };

        /// <summary>CREATE/ALTER TABLE and CREATE INDEX: types, IDENTITY, storage clauses.</summary>
        private string Ddl(List<Tok> t)
        {
            if (t[0].Is("ALTER"))
            {
                int add = t.FindIndex(x => x.Is("ADD")), def = t.FindIndex(x => x.Is("DEFAULT")), forAt = t.FindLastIndex(x => x.Is("FOR"));
                if (add > 0 && def > add && forAt > def && forAt == t.Count - 2)
                {
                    // ADD [CONSTRAINT name] DEFAULT value FOR column
                    var v = t.Take(add).ToList();
                    v.Add(Raw("ALTER COLUMN")); v.Add(t[forAt + 1]); v.Add(Raw("SET DEFAULT"));
                    v.AddRange(t.Skip(def + 1).Take(forAt - def - 1));
                    return Expr(v, 0, v.Count);
                }
                int alter = t.FindIndex(2, x => x.Is("ALTER"));
                if (alter > 0 && alter + 3 < t.Count && t[alter + 1].Is("COLUMN"))
                {
                    // ALTER COLUMN column type [NULL | NOT NULL]
                    int i = alter + 3;
                    string type = Type(t, ref i);
                    var v = t.Take(alter + 3).ToList();
                    v.Add(Raw("TYPE " + type + " USING " + Ident(t[alter + 2].Value) + "::" + type)); // converted as SQL Server converts implicitly
                    if (i < t.Count && t[i].Is("NULL")) { v.Add(Raw(",")); v.AddRange(t.Skip(alter).Take(3)); v.Add(Raw("DROP NOT NULL")); }
                    else if (i + 1 < t.Count && t[i].Is("NOT") && t[i + 1].Is("NULL")) { v.Add(Raw(",")); v.AddRange(t.Skip(alter).Take(3)); v.Add(Raw("SET NOT NULL")); }
                    return Expr(v, 0, v.Count);
                }
            }
            var u = new List<Tok>();
            int addAt = t[0].Is("ALTER") ? t.FindIndex(x => x.Is("ADD")) : -1; // ALTER TABLE name ADD a ..., b ...: ADD before each
            bool noCheck = false; // ALTER TABLE name WITH NOCHECK ADD ...: the rows there stay unchecked (NOT VALID)
            for (int i = 0, depth = 0; i < t.Count; i++)
            {
                var x = t[i];
                if (x.IsOp("(")) depth++; else if (x.IsOp(")")) depth--;
                else if (addAt > 0 && i > addAt && depth == 0 && x.IsOp(",")) { if (noCheck) u.Add(Raw("NOT VALID")); u.Add(x); u.Add(Raw("ADD")); continue; }
                if (x.Is("WITH") && i + 1 < t.Count && (t[i + 1].Is("CHECK") || t[i + 1].Is("NOCHECK")) && i + 1 < addAt) { noCheck = t[i + 1].Is("NOCHECK"); i++; continue; }
                // A foreign key keeps its name as written ([FK:lgtnln.recnum]): the code looks for "FK:" in the errors it gives.
                if (i > 0 && t[i - 1].Is("CONSTRAINT") && i + 1 < t.Count && (t[i + 1].Is("FOREIGN") || t[i + 1].Is("REFERENCES"))) { u.Add(Raw(Ident(x.Value ?? x.Text, true))); continue; }
                if (x.Is("FOREIGN") && i + 2 < t.Count && t[i + 1].Is("KEY") && t[i + 2].Is("REFERENCES")) { i++; continue; }
                // Sort direction and clustering in key and index column lists are dropped, so
                // every index is built ascending, while SQL Server keeps DESC.
                if (x.Is("CLUSTERED") || x.Is("NONCLUSTERED") || x.Is("ASC") || x.Is("DESC")) continue;
                if (x.Is("TEXTIMAGE_ON") || (x.Is("ON") && i + 1 < t.Count && t[i + 1].IsName && (t[i + 1].Value ?? "").Equals("PRIMARY", StringComparison.OrdinalIgnoreCase)
                    && !(i + 2 < t.Count && t[i + 2].Is("KEY")))) { i++; continue; }
                if (x.Is("WITH") && i + 1 < t.Count && t[i + 1].IsOp("(")) { i = Close(t, i + 1); continue; }
                if (x.Is("IDENTITY"))
                {
                    if (i + 1 < t.Count && t[i + 1].IsOp("(")) i = Close(t, i + 1);
                    // IDENTITY's seed and increment are dropped, so numbering starts at 1 and
                    // steps by 1, and GENERATED ALWAYS rejects an explicit value unless the INSERT
                    // says OVERRIDING SYSTEM VALUE, where SQL Server takes one under SET
                    // IDENTITY_INSERT ON.
                    u.Add(new Tok { Kind = TokKind.Op, Text = "GENERATED ALWAYS AS IDENTITY" });
                    continue;
                }
                bool typePosition = x.IsName && i >= 2 && t[i - 1].IsName && !t[i - 1].Is("TABLE") && !t[i - 1].Is("CONSTRAINT")
                    && (t[i - 2].IsOp("(") || t[i - 2].IsOp(",") || t[i - 2].Is("ADD") || t[i - 2].Is("COLUMN"));
                if (typePosition && !x.Is("PRIMARY") && !x.Is("UNIQUE") && !x.Is("CHECK") && !x.Is("FOREIGN") && !x.Is("DEFAULT") && !x.Is("CONSTRAINT"))
                {
                    int j = i;
                    string type = Type(t, ref j);
                    u.Add(new Tok { Kind = TokKind.Op, Text = type });
                    i = j - 1;
                    continue;
                }
                if (x.Kind == TokKind.Word && x.Text.StartsWith("#") && i >= 2 && t[i - 1].Is("TABLE") && t[i - 2].Is("CREATE"))
                {
                    u[u.Count - 1] = new Tok { Kind = TokKind.Op, Text = "TEMP TABLE" };
                }
                u.Add(x);
            }
            if (noCheck) u.Add(Raw("NOT VALID"));
            return Expr(u, 0, u.Count);
        }

        /// <summary>Translates the tokens [a, b) as one scope (a statement or the inside of parentheses).</summary>
        public string Expr(List<Tok> t, int a, int b)
        {
            while (Unpad(t, a, b) is List<Tok> unpadded) { t = unpadded; a = 0; b = t.Count; }
            var sb = new StringBuilder();
            string limit = null;
            int selectList = -1; // where this scope's select list starts, while in it
            void Emit(string s)
            {
                if (sb.Length > 0 && !s.StartsWith(".") && sb[sb.Length - 1] != '.' && !s.StartsWith(")") && !s.StartsWith(",")) sb.Append(' ');
                sb.Append(s);
            }
            for (int i = a; i < b; i++)
            {
                var x = t[i];
                Tok next = i + 1 < b ? t[i + 1] : null;
                switch (x.Kind)
                {
                    case TokKind.String: Emit(Literal(x.Value)); continue;
                    case TokKind.Number:
                        Emit(x.Text.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? "'\\x" + x.Text.Substring(2) + "'::bytea" : x.Text);
                        continue;
                    case TokKind.Var:
                        // In SQL Server, @@IDENTITY also sees identity values inserted by
                        // triggers, unlike SCOPE_IDENTITY(); here both end in the same
                        // scope_identity() call.
                        if (x.Text.Equals("@@IDENTITY", StringComparison.OrdinalIgnoreCase)) { Emit("scope_identity()"); continue; }
                        Emit(_parameter(x.Text)); continue;
                    case TokKind.Semicolon: continue;
                    case TokKind.QuotedId:
                        if (IsColumnAlias(t, i, b, selectList)) Aliases[x.Value.ToLowerInvariant()] = x.Value;
                        Emit(Ident(x.Value, i > a && t[i - 1].Is("AS")));
                        continue;
                    case TokKind.Op:
                        if (x.IsOp("("))
                        {
                            int c = Close(t, i);
                            if (c == i + 2 && t[i + 1].Is("NOLOCK")) { i = c; continue; } // old table hint form: t (NOLOCK)
                            Emit("(" + Expr(t, i + 1, c) + ")");
                            i = c;
                            continue;
                        }
                        Emit(x.Text == "!<" ? ">=" : x.Text == "!>" ? "<=" : x.Text);
                        continue;
                }
                // Words.
                string up = x.Upper;
                bool call = next != null && next.IsOp("(");
                if (up == "SELECT")
                {
                    Emit("SELECT");
                    int j = i + 1;
                    if (j < b && (t[j].Is("DISTINCT") || t[j].Is("ALL"))) { Emit(t[j].Text); j++; }
                    if (j < b && t[j].Is("TOP"))
                    {
                        j++;
                        if (t[j].IsOp("(")) { int c = Close(t, j); limit = "(" + Expr(t, j + 1, c) + ")"; j = c + 1; }
                        else { limit = t[j].Kind == TokKind.Var ? _parameter(t[j].Text) : t[j].Text; j++; }
                        // SQL Server accepts TOP n PERCENT; this translator rejects it with error
                        // 102.
                        if (j < b && t[j].Is("PERCENT")) throw new TsqlException(102, 15, "TOP ... PERCENT is not supported by this server.");
                    }
                    i = j - 1;
                    selectList = j;
                    continue;
                }
                if (up == "FROM" || up == "INTO" || up == "WHERE" || up == "GROUP" || up == "ORDER" || up == "UNION") selectList = -1;
                if (up == "WITH" && next != null && next.IsOp("("))
                {
                    // Table hints are dropped; NOLOCK, which in SQL Server lets a read see
                    // uncommitted rows, has no effect, since PostgreSQL never reads uncommitted
                    // rows.
                    i = Close(t, i + 1); // table hints such as WITH (NOLOCK)
                    continue;
                }
                // COLLATE and its collation name are skipped, so a comparison keeps the database's
                // collation instead of the one SQL Server would apply.
                if (up == "COLLATE") { i++; continue; }
                if (up == "INTO" && next != null && next.Text.StartsWith("#") && !(i > a && t[i - 1].Is("INSERT"))) { Emit("INTO TEMP"); continue; }
                if (call && ErrorFunctions.Contains(up) && i + 2 < b && t[i + 2].IsOp(")"))
                {
                    Emit(_parameter(up)); i += 2; continue;
                }
                if (call && (up == "CAST" || up == "TRY_CAST"))
                {
                    int c = Close(t, i + 1);
                    int asAt = -1, depth = 0;
                    for (int k = i + 2; k < c; k++)
                    {
                        if (t[k].IsOp("(")) depth++; else if (t[k].IsOp(")")) depth--;
                        else if (depth == 0 && t[k].Is("AS")) asAt = k;
                    }
                    if (asAt < 0) throw new TsqlException(102, 15, "Incorrect syntax near 'CAST'.");
                    int ti = asAt + 1;
                    Emit("CAST(" + Expr(t, i + 2, asAt) + " AS " + Type(t, ref ti) + ")");
                    i = c;
                    continue;
                }
                if (call && (up == "CONVERT" || up == "TRY_CONVERT"))
                {
                    int c = Close(t, i + 1);
                    var args = SplitCommas(t, i + 2, c);
                    int ti = args[0].Item1;
                    string type = Type(t, ref ti);
                    Emit("CAST(" + Expr(t, args[1].Item1, args[1].Item2) + " AS " + type + ")");
                    i = c;
                    continue;
                }
                if (call && up == "IIF")
                {
                    int c = Close(t, i + 1);
                    var args = SplitCommas(t, i + 2, c);
                    Emit("CASE WHEN " + Expr(t, args[0].Item1, args[0].Item2) + " THEN " + Expr(t, args[1].Item1, args[1].Item2)
                        + " ELSE " + Expr(t, args[2].Item1, args[2].Item2) + " END");
                    i = c;
                    continue;
                }
                if (call && up == "COUNT")
                {
                    int c = Close(t, i + 1);
                    string inner = "count(" + Expr(t, i + 2, c) + ")";
                    if (c + 1 < b && t[c + 1].Is("OVER")) Emit(inner); else Emit("CAST(" + inner + " AS integer)");
                    i = c;
                    continue;
                }
                if (call && DateParts.Contains(up))
                {
                    int c = Close(t, i + 1);
                    var args = SplitCommas(t, i + 2, c);
                    var parts = new List<string> { Literal(t[args[0].Item1].Value ?? t[args[0].Item1].Text) };
                    parts.AddRange(args.Skip(1).Select(p => Expr(t, p.Item1, p.Item2)));
                    Emit(up.ToLowerInvariant() + "(" + string.Join(", ", parts) + ")");
                    i = c;
                    continue;
                }
                if (up == "LIKE" && next != null && next.Kind == TokKind.String && next.Value.Contains("["))
                {
                    // SIMILAR TO is case sensitive, so a pattern with a character class matches
                    // case, unlike the ILIKE that every other LIKE gets.
                    Emit("SIMILAR TO " + Literal(LikeToSimilar(next.Value)));
                    i++;
                    continue;
                }
                if (call && up == "ISNULL")
                {
                    // ISNULL(bitColumn, 0) needs the stand-in's isnull(boolean, integer); COALESCE covers the rest.
                    var args = SplitCommas(t, i + 2, Close(t, i + 1));
                    bool bitDefault = args.Count == 2 && args[1].Item2 - args[1].Item1 == 1 && (t[args[1].Item1].Text == "0" || t[args[1].Item1].Text == "1");
                    Emit(bitDefault ? "isnull" : "coalesce");
                    continue;
                }
                switch (up)
                {
                    case "COUNT_BIG": if (call) { Emit("count"); continue; } break;
                    case "REPLICATE": if (call) { Emit("repeat"); continue; } break;
                    case "DATALENGTH": if (call) { Emit("octet_length"); continue; } break;
                    // PostgreSQL's LOCALTIMESTAMP holds the start time of the transaction, while
                    // SQL Server's CURRENT_TIMESTAMP reads the clock for each query.
                    case "CURRENT_TIMESTAMP": Emit("LOCALTIMESTAMP"); continue;
                    case "SYSTEM_USER": Emit("session_user"); continue;
                    // Every other LIKE becomes ILIKE, case-insensitive whatever the column's
                    // collation, where SQL Server follows the collation.
                    case "LIKE": Emit("ILIKE"); continue;
                }
                if (x.Text.StartsWith("#")) { Emit(Ident(x.Text)); continue; }
                if (next != null && next.IsOp(".") || (i > a && t[i - 1].IsOp(".")) || !Keywords.Contains(up) && !call)
                {
                    Emit(Ident(x.Text));
                    continue;
                }
                Emit(call ? x.Text.ToLowerInvariant() : x.Text);
            }
            if (limit != null) Emit("LIMIT " + limit);
            // INFORMATION_SCHEMA.COLUMNS as SQL Server gives it (T-SQL type names), from Bootstrap.sql.
            return sb.Replace("\"information_schema\".\"columns\"", "sys.information_schema_columns").ToString();
        }

        private static readonly HashSet<string> Comparisons = new HashSet<string> { "=", "<>", "!=", "<", ">", "<=", ">=", "!<", "!>" };

        /// <summary>
        /// SQL Server compares strings without their trailing spaces. The first comparison in [a, b) (outside parentheses) with a
        /// string literal or string variable for one side comes back with that side's trailing spaces cut and the other side
        /// in tsql.unpad (Bootstrap.sql: rtrim for strings, other types as they are); null when none is left. SET's assignments stay.
        /// </summary>
        private List<Tok> Unpad(List<Tok> t, int a, int b)
        {
            bool set = false;
            for (int i = a, depth = 0; i < b; i++)
            {
                var x = t[i];
                if (x.IsOp("(")) depth++;
                else if (x.IsOp(")")) depth--;
                else if (depth == 0 && (x.Is("SET") || x.Is("WHERE") || x.Is("FROM"))) set = x.Is("SET");
                if (depth != 0 || x.Kind != TokKind.Op || !Comparisons.Contains(x.Text)) continue;
                int l = Side(t, i, -1, a, b) + 1, r = Side(t, i, 1, a, b);
                if (l == i || r == i + 1 || l > a && (t[l - 1].Is("SET") || set && t[l - 1].IsOp(","))) continue;
                string left = l == i - 1 ? Unpadded(t[l]) : null, right = r == i + 2 ? Unpadded(t[i + 1]) : null;
                if (left == null && right == null) continue;
                var u = t.GetRange(a, l - a);
                u.AddRange(left != null ? new List<Tok> { Raw(left) } : Wrapped(t, l, i));
                u.Add(x);
                u.AddRange(right != null ? new List<Tok> { Raw(right) } : Wrapped(t, i + 1, r));
                u.AddRange(t.GetRange(r, b - r));
                return u;
            }
            return null;
        }

        private string Unpadded(Tok x) => x.Kind == TokKind.String ? Literal(x.Value.TrimEnd(' ')) : x.Kind == TokKind.Var ? _unpadded?.Invoke(x.Text) : null;

        private static List<Tok> Wrapped(List<Tok> t, int a, int b)
        {
            var u = new List<Tok> { Raw("tsql.unpad"), Raw("(") };
            u.AddRange(t.GetRange(a, b - a));
            u.Add(Raw(")"));
            return u;
        }

        /// <summary>The token where one side of the comparison at t[op] ends, going left (dir -1) or right (1): a comma,
        /// another comparison or a keyword outside parentheses and CASE ... END, or the edge of [a, b).</summary>
        private static int Side(List<Tok> t, int op, int dir, int a, int b)
        {
            int k = op + dir;
            for (int depth = 0; k >= a && k < b; k += dir)
            {
                var x = t[k];
                if (x.IsOp("(") || x.Is("CASE")) depth += dir;
                else if (x.IsOp(")") || x.Is("END")) depth -= dir;
                else if (depth == 0 && (x.IsOp(",") || x.Kind == TokKind.Semicolon || x.Kind == TokKind.Op && Comparisons.Contains(x.Text)
                    || x.Kind == TokKind.Word && Keywords.Contains(x.Text) && !(k > 0 && t[k - 1].IsOp("."))
                        && !((x.Is("LEFT") || x.Is("RIGHT")) && k + 1 < t.Count && t[k + 1].IsOp("(")))) break;
                if (depth < 0) break;
            }
            return k;
        }

        /// <summary>A LIKE pattern with character classes as a SIMILAR TO pattern.</summary>
        public static string LikeToSimilar(string like)
        {
            var sb = new StringBuilder();
            bool inClass = false;
            foreach (char c in like)
            {
                if (inClass) { sb.Append(c); if (c == ']') inClass = false; continue; }
                if (c == '[') { inClass = true; sb.Append(c); continue; }
                if ("|*+?{}()".IndexOf(c) >= 0) sb.Append('\\');
                sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// A select list's column alias written without AS ("expression [Alias]"): folded in PostgreSQL like any name, it is
        /// given back to the client as written (as one with AS keeps its case).
        /// </summary>
        private static bool IsColumnAlias(List<Tok> t, int i, int b, int selectList)
        {
            if (selectList < 0 || i - 1 < selectList || (i + 1 < b && t[i + 1].IsOp("."))) return false;
            var p = t[i - 1];
            return p.IsOp(")") || p.Kind == TokKind.QuotedId || p.Kind == TokKind.Number || p.Kind == TokKind.String
                   || (p.Kind == TokKind.Word && (!Keywords.Contains(p.Text) || p.Is("END") || p.Is("NULL")));
        }

        /// <summary>Words that stay keywords; every other bare word is an identifier (folded to lower case).</summary>
        public static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "ADD","ALL","ALTER","AND","ANY","AS","ASC","BETWEEN","BY","CASCADE","CASE","CHECK","COLUMN","CONSTRAINT","CREATE",
            "CROSS","DEFAULT","DELETE","DESC","DISTINCT","DROP","ELSE","END","ESCAPE","EXCEPT","EXISTS","FETCH","FIRST","FOR",
            "FOREIGN","FROM","FULL","GROUP","HAVING","IN","INDEX","INNER","INSERT","INTERSECT","INTO","IS","JOIN","KEY","LEFT",
            "LIKE","NEXT","NOT","NULL","OFFSET","ON","ONLY","OR","ORDER","OUTER","OVER","PARTITION","PRIMARY","REFERENCES",
            "RIGHT","ROW","ROWS","SCHEMA","SELECT","SET","TABLE","THEN","TO","TRUNCATE","UNION","UNIQUE","UPDATE","VALUES",
            "VIEW","WHEN","WHERE","WITH","IF","NO","ACTION","INCLUDE","TEMP","GENERATED","IDENTITY","RECURSIVE","USING",
            "APPLY","CURRENT_USER","SESSION_USER","USER","TRUE","FALSE","LOCALTIMESTAMP","SIMILAR","ILIKE","DATABASE","CURRENT_DATE","RENAME","TYPE",
        };
    }
}
