// SQL Server stand-in: runs T-SQL batches, procedures and transactions of one session on PostgreSQL.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;
using NpgsqlTypes;

namespace SqlServerStub
{
    public class Var
    {
        public string PgType;     // declared type, PostgreSQL spelling
        public object Value;      // DBNull.Value for NULL
        public bool Output;
        public TdsType Tds;       // the type the client sent (RPC parameters)
        public bool HasDefault;
        public object Default;
    }

    public class Scope
    {
        public readonly Dictionary<string, Var> Vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        public string Procedure;
    }

    internal class ReturnSignal : Exception { public int? Value; }
    internal class BreakSignal : Exception { }
    internal class ContinueSignal : Exception { }

    public partial class Engine
    {
        public NpgsqlConnection Pg;
        public string Database;
        public readonly string ServerName = "SQLSTUB";
        public int Spid;
        public TdsWriter Out = new TdsWriter();
        public bool InRpc;

        public int TranCount;
        private long _txId;
        private readonly HashSet<string> _savepoints = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public long RowCount;
        public int LastError;
        public bool NoCount, XactAbort;
        private int _tryDepth;
        private TsqlException _caught;
        private readonly Func<string, NpgsqlConnection> _connect;

        public Engine(Func<string, NpgsqlConnection> connect) { _connect = connect; }

        // ---------------------------------------------------------------- batches

        public void RunBatch(string sql, Scope scope)
        {
            try
            {
                var stmts = new Parser(sql).ParseBatch();
                ExecList(stmts, scope);
            }
            catch (ReturnSignal) { }
            catch (TsqlException e) { Report(e, scope); }
        }

        /// <summary>The table the current INSERT/UPDATE/DELETE writes to, for error messages.</summary>
        public string Target;

        public volatile bool Cancelled;
        private volatile NpgsqlCommand _current;

        /// <summary>Attention from the client: stops the running statement and the rest of the batch.</summary>
        public void Cancel()
        {
            Cancelled = true;
            try { _current?.Cancel(); } catch (Exception) { }
        }

        private void ExecList(IEnumerable<Stmt> stmts, Scope scope)
        {
            foreach (var st in stmts)
            {
                if (Cancelled) throw new TsqlException(3617, 16, "The operation was cancelled by the client.");
                try { Exec(st, scope); }
                catch (TsqlException e) when (_tryDepth == 0 && !e.AbortsBatch && !XactAbort) { Report(e, scope); }
            }
        }

        public void Report(TsqlException e, Scope scope)
        {
            LastError = e.Number;
            if (e.Severity <= 10) { Out.Message(false, e.Number, e.State, e.Severity, e.Message, ServerName, scope?.Procedure, 1); return; }
            if (XactAbort && TranCount > 0) RollbackAll();
            Out.Message(true, e.Number, e.State, e.Severity, e.Message, ServerName, scope?.Procedure, 1);
            Out.Done(InRpc ? (byte)0xFF : (byte)0xFD, TdsWriter.DoneMore | TdsWriter.DoneError, 0, 0);
        }

        private void Exec(Stmt st, Scope scope)
        {
            switch (st)
            {
                case BlockStmt b: ExecList(b.Body, scope); return;
                case IfStmt i:
                    if (Condition(i.Cond, scope)) Exec(i.Then, scope);
                    else if (i.Else != null) Exec(i.Else, scope);
                    return;
                case WhileStmt w:
                    while (Condition(w.Cond, scope))
                    {
                        try { Exec(w.Body, scope); }
                        catch (BreakSignal) { break; }
                        catch (ContinueSignal) { }
                    }
                    return;
                case TryStmt t:
                    _tryDepth++;
                    try { Exec(t.Try, scope); _tryDepth--; }
                    catch (TsqlException e)
                    {
                        _tryDepth--;
                        var saved = _caught;
                        _caught = e;
                        LastError = e.Number;
                        try { Exec(t.Catch, scope); }
                        finally { _caught = saved; }
                    }
                    return;
                case ProcStmt p when p.Head.Any(x => x.Is("FUNCTION")): CreateFunction(p); return;
                case ProcStmt p when p.Head.Any(x => x.Is("TRIGGER")): CreateTrigger(p); return;
                case ProcStmt p: CreateProcedure(p, scope); return;
                case SimpleStmt s: Simple(s.T, scope); return;
            }
        }

        private bool Condition(List<Tok> cond, Scope scope)
        {
            var tr = NewTranslator(scope, out var args);
            string sql = "SELECT CASE WHEN " + tr.Expr(cond, 0, cond.Count) + " THEN 1 ELSE 0 END";
            object v = Scalar(sql, args);
            return Convert.ToInt32(v) == 1;
        }

        /// <summary>Evaluates an expression: literals and variables directly, everything else through PostgreSQL.</summary>
        public object Eval(List<Tok> t, int a, int b, Scope scope)
        {
            if (b - a == 1)
            {
                var x = t[a];
                if (x.Kind == TokKind.String) return x.Value;
                if (x.Is("NULL")) return DBNull.Value;
                if (x.Kind == TokKind.Var && !x.Text.StartsWith("@@")) return Lookup(scope, x.Text).Value;
                if (x.Kind == TokKind.Number && int.TryParse(x.Text, NumberStyles.Integer, CultureInfo.InvariantCulture, out int n)) return n;
            }
            if (b - a == 2 && t[a].IsOp("-") && t[a + 1].Kind == TokKind.Number && int.TryParse(t[a + 1].Text, out int neg)) return -neg;
            var tr = NewTranslator(scope, out var args);
            return Scalar("SELECT " + tr.Expr(t, a, b), args);
        }

        private Var Lookup(Scope scope, string name)
        {
            if (scope.Vars.TryGetValue(name, out var v)) return v;
            throw new TsqlException(137, 15, "Must declare the scalar variable \"" + name + "\".");
        }

        // ---------------------------------------------------------------- parameters

        private Translator NewTranslator(Scope scope, out List<NpgsqlParameter> args)
        {
            var list = new List<NpgsqlParameter>();
            var seen = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            args = list;
            return new Translator(name =>
            {
                if (seen.TryGetValue(name, out var ph)) return ph;
                object value; string pgType = null;
                switch (name.ToUpperInvariant())
                {
                    case "@@ROWCOUNT": value = (int)RowCount; break;
                    case "@@TRANCOUNT": value = TranCount; break;
                    case "@@ERROR": value = LastError; break;
                    case "@@SPID": value = Spid; break;
                    // @@VERSION is this server's own text with the PostgreSQL server's version,
                    // not the banner SQL Server returns.
                    case "@@VERSION": value = "SQL Server stand-in " + Program.ProductVersion + " on " + Pg.PostgreSqlVersion; break;
                    case "@@SERVERNAME": value = ServerName; break;
                    // @@NESTLEVEL is only 0 outside a procedure and 1 inside one. SQL Server
                    // counts each level of nested calls, giving 2 for a procedure called from a
                    // procedure.
                    case "@@NESTLEVEL": value = scope.Procedure == null ? 0 : 1; break;
                    case "@@LANGUAGE": value = "us_english"; break;
                    case "@@FETCH_STATUS": value = FetchStatus; break;
                    case "ERROR_NUMBER": value = _caught == null ? DBNull.Value : (object)_caught.Number; pgType = "integer"; break;
                    case "ERROR_SEVERITY": value = _caught == null ? DBNull.Value : (object)(int)_caught.Severity; pgType = "integer"; break;
                    case "ERROR_STATE": value = _caught == null ? DBNull.Value : (object)(int)_caught.State; pgType = "integer"; break;
                    // ERROR_LINE is always 1 for a caught error and ERROR_PROCEDURE is always
                    // NULL. SQL Server gives the line and, inside a procedure, its name.
                    case "ERROR_LINE": value = _caught == null ? DBNull.Value : (object)1; pgType = "integer"; break;
                    case "ERROR_MESSAGE": value = _caught == null ? DBNull.Value : (object)_caught.Message; break;
                    case "ERROR_PROCEDURE": value = DBNull.Value; break;
                    default:
                        if (name.StartsWith("@@")) throw new TsqlException(137, 15, "Must declare the scalar variable \"" + name + "\".");
                        var v = Lookup(scope, name);
                        value = v.Value; pgType = v.PgType;
                        break;
                }
                list.Add(Param(value, pgType));
                ph = "$" + list.Count;
                seen[name] = ph;
                return ph;
            }, name =>
            {
                if (!scope.Vars.TryGetValue(name, out var v) || !(v.Value is string s)) return null;
                list.Add(Param(s.TrimEnd(' '), v.PgType));
                return "$" + list.Count;
            }) { Aliases = Aliases };
        }

        /// <summary>The column aliases of the statements translated since the last result went to the client.</summary>
        private Dictionary<string, string> Aliases = new Dictionary<string, string>();

        /// <summary>PostgreSQL dates and times as the .NET types SqlClient uses.</summary>
        public static object Normalize(object v) => v is DateOnly d ? d.ToDateTime(TimeOnly.MinValue) : v is TimeOnly t ? t.ToTimeSpan() : v;

        public static NpgsqlParameter Param(object value, string pgType)
        {
            var p = new NpgsqlParameter { Value = value ?? DBNull.Value };
            switch (value)
            {
                case string _: p.NpgsqlDbType = NpgsqlDbType.Unknown; break;
                case int _: p.NpgsqlDbType = NpgsqlDbType.Integer; break;
                case long _: p.NpgsqlDbType = NpgsqlDbType.Bigint; break;
                case short _: p.NpgsqlDbType = NpgsqlDbType.Smallint; break;
                case byte b: p.Value = (short)b; p.NpgsqlDbType = NpgsqlDbType.Smallint; break;
                case bool _: p.NpgsqlDbType = NpgsqlDbType.Boolean; break;
                case decimal _: p.NpgsqlDbType = NpgsqlDbType.Numeric; break;
                case double _: p.NpgsqlDbType = NpgsqlDbType.Double; break;
                case float _: p.NpgsqlDbType = NpgsqlDbType.Real; break;
                case DateTime d: p.Value = DateTime.SpecifyKind(d, DateTimeKind.Unspecified); p.NpgsqlDbType = NpgsqlDbType.Timestamp; break;
                case DateTimeOffset o: p.Value = o.UtcDateTime; p.NpgsqlDbType = NpgsqlDbType.TimestampTz; break;
                case TimeSpan _: p.NpgsqlDbType = NpgsqlDbType.Time; break;
                case Guid _: p.NpgsqlDbType = NpgsqlDbType.Uuid; break;
                case byte[] _: p.NpgsqlDbType = NpgsqlDbType.Bytea; break;
                default: p.NpgsqlDbType = NullType(pgType); break;
            }
            return p;
        }

        private static NpgsqlDbType NullType(string pgType)
        {
            string b = pgType == null ? "" : Regex.Replace(pgType, @"\(.*\)", "");
            switch (b)
            {
                case "integer": return NpgsqlDbType.Integer;
                case "bigint": return NpgsqlDbType.Bigint;
                case "smallint": return NpgsqlDbType.Smallint;
                case "boolean": return NpgsqlDbType.Boolean;
                case "numeric": return NpgsqlDbType.Numeric;
                case "double precision": return NpgsqlDbType.Double;
                case "real": return NpgsqlDbType.Real;
                case "timestamp": return NpgsqlDbType.Timestamp;
                case "timestamptz": return NpgsqlDbType.TimestampTz;
                case "date": return NpgsqlDbType.Date;
                case "time": return NpgsqlDbType.Time;
                case "uuid": return NpgsqlDbType.Uuid;
                case "bytea": return NpgsqlDbType.Bytea;
                default: return NpgsqlDbType.Unknown;
            }
        }

        /// <summary>Converts a value to a variable's declared type, as an assignment does.</summary>
        public static object Coerce(object v, string pgType)
        {
            if (v == null || v is DBNull || pgType == null) return v ?? DBNull.Value;
            string b = Regex.Replace(pgType, @"\(.*\)", "");
            var inv = CultureInfo.InvariantCulture;
            switch (b)
            {
                // Convert rounds a decimal or double: 2.7 gives 3 and 2.5 gives 2. SQL Server
                // truncates numeric to int, turning 2.7 into 2.
                case "integer": return Convert.ToInt32(v, inv);
                case "bigint": return Convert.ToInt64(v, inv);
                case "smallint": return Convert.ToInt16(v, inv);
                // Any string but "0" and "false" (in any case) is true here, so '00' or 'abc' give
                // true. SQL Server converts '00' to 0 and fails on 'abc'.
                case "boolean": return v is string s ? s != "0" && !s.Equals("false", StringComparison.OrdinalIgnoreCase) : Convert.ToBoolean(v, inv);
                case "numeric": return Convert.ToDecimal(v, inv);
                case "double precision": return Convert.ToDouble(v, inv);
                case "real": return Convert.ToSingle(v, inv);
                case "timestamp": case "date":
                    if (v is DateOnly dOnly) return dOnly.ToDateTime(TimeOnly.MinValue);
                    // A DateTime assigned to a date keeps its time of day here, whereas SQL
                    // Server's date drops it.
                    return v is DateTime ? v : Convert.ToDateTime(v, inv);
                case "uuid": return v is Guid ? v : Guid.Parse(v.ToString());
                case "varchar": case "char": case "text":
                    // A datetime becomes yyyy-MM-dd HH:mm:ss.fff, not the month-name form that SQL
                    // Server's default conversion of datetime to text gives.
                    string str = v is DateTime dt ? dt.ToString("yyyy-MM-dd HH:mm:ss.fff", inv) : Convert.ToString(v, inv);
                    var m = Regex.Match(pgType, @"\((\d+)\)");
                    // char(n) is only cut to n characters and never padded: char(5) set to 'ab'
                    // holds 'ab' here, not 'ab' followed by three spaces as in SQL Server.
                    if (m.Success && str.Length > int.Parse(m.Groups[1].Value)) str = str.Substring(0, int.Parse(m.Groups[1].Value));
                    return str;
                default: return v;
            }
        }

        // ---------------------------------------------------------------- running PostgreSQL statements

        private object Scalar(string sql, List<NpgsqlParameter> args)
        {
            object result = DBNull.Value;
            Run(sql, args, r => { if (r.FieldCount > 0 && r.Read()) result = Normalize(r.GetValue(0)); return 0; });
            return result;
        }

        /// <summary>Runs one statement; inside a transaction a savepoint keeps a failed statement from ending it.</summary>
        public T Run<T>(string sql, List<NpgsqlParameter> args, Func<NpgsqlDataReader, T> read, string verb = null)
        {
            for (int attempt = 0; ; attempt++)
            {
                try { return RunOnce(sql, args, read); }
                catch (PostgresException e) when ((e.SqlState == "42P18" || e.SqlState == "42P08") && attempt < 20
                    && Regex.Match(e.MessageText, @"\$(\d+)") is var m && m.Success && int.Parse(m.Groups[1].Value) <= args.Count)
                {
                    // A string or NULL whose type nothing in the statement decides is text, as in T-SQL.
                    int k = int.Parse(m.Groups[1].Value) - 1;
                    args = args.Select(p => p.Clone()).ToList();
                    args[k].NpgsqlDbType = NpgsqlDbType.Text;
                }
                catch (PostgresException e)
                {
                    throw ErrorMap.FromPostgres(e, verb, Database, Spid, Target, e.SqlState == "23503" ? KeyColumn(e, verb == "DELETE") : null);
                }
            }
        }

        /// <summary>
        /// The table and column ("table|column") SQL Server's 547 names: the key's first referencing column for a DELETE,
        /// else the first referenced one. PostgreSQL's error names the referencing table; asked on a connection of its own.
        /// </summary>
        private string KeyColumn(PostgresException e, bool delete)
        {
            using var c = new NpgsqlConnection(PgSettings(Database).ConnectionString);
            c.Open();
            using var cmd = new NpgsqlCommand(@"SELECT t.relname || '|' || a.attname FROM pg_constraint k
                JOIN pg_class t ON t.oid = CASE WHEN $3 THEN k.conrelid ELSE k.confrelid END
                JOIN pg_attribute a ON a.attrelid = t.oid AND a.attnum = (CASE WHEN $3 THEN k.conkey ELSE k.confkey END)[1]
                WHERE k.conname = $1 AND k.conrelid = to_regclass(quote_ident($2) || '.' || quote_ident($4))", c);
            foreach (var v in new object[] { e.ConstraintName ?? "", e.SchemaName ?? "dbo", delete, e.TableName ?? "" }) cmd.Parameters.Add(new NpgsqlParameter { Value = v });
            return cmd.ExecuteScalar() as string;
        }

        private T RunOnce<T>(string sql, List<NpgsqlParameter> args, Func<NpgsqlDataReader, T> read)
        {
            bool guard = TranCount > 0;
            if (guard) Plain("SAVEPOINT tsql_stmt");
            try
            {
                T result;
                using (var cmd = new NpgsqlCommand(sql, Pg))
                {
                    if (args != null) foreach (var p in args) cmd.Parameters.Add(p);
                    _current = cmd;
                    try
                    {
                        using (var r = cmd.ExecuteReader()) result = read(r);
                    }
                    finally { _current = null; }
                }
                if (guard) Plain("RELEASE SAVEPOINT tsql_stmt");
                return result;
            }
            catch (PostgresException e)
            {
                if (guard)
                {
                    if (e.SqlState == "40P01") RollbackAll();
                    else Plain("ROLLBACK TO SAVEPOINT tsql_stmt");
                }
                throw;
            }
        }

        /// <summary>The engines of the signed-in sessions, by spid.</summary>
        public static readonly System.Collections.Concurrent.ConcurrentDictionary<int, Engine> Sessions = new();

        /// <summary>Set when another session's DropForced ended this session's PostgreSQL connection (Session.Recover).</summary>
        public volatile bool PgEnded;

        /// <summary>
        /// DROP DATABASE ... WITH (FORCE): the other sessions in the database lose their PostgreSQL connection, and so do
        /// the idle pooled ones, which a database made anew under the name would otherwise be handed.
        /// </summary>
        public void DropForced(string name, bool ifExists = false)
        {
            Plain("DROP DATABASE " + (ifExists ? "IF EXISTS " : "") + Translator.Ident(name, true) + " WITH (FORCE)");
            NpgsqlConnection.ClearAllPools();
            foreach (var e in Sessions.Values) if (e != this && e.Database == name) e.PgEnded = true;
        }

        public void Plain(string sql)
        {
            using (var cmd = new NpgsqlCommand(sql, Pg)) cmd.ExecuteNonQuery();
        }

        /// <summary>Runs a translated statement and sends its result sets and row counts to the client.</summary>
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<(string, uint, short), bool> tinyints = new();

        /// <summary>Whether a table's column is declared tinyint (tsql.tinyint), asked on a connection of its own while a result is open.</summary>
        private bool IsTinyint(uint table, short column) => tinyints.GetOrAdd((Database, table, column), key =>
        {
            using var c = new NpgsqlConnection(PgSettings(key.Item1).ConnectionString);
            c.Open();
            using var cmd = new NpgsqlCommand("SELECT EXISTS (SELECT FROM pg_attribute WHERE attrelid = $1 AND attnum = $2 AND atttypid = to_regtype('tsql.tinyint'))", c);
            cmd.Parameters.Add(new NpgsqlParameter { Value = key.Item2, NpgsqlDbType = NpgsqlDbType.Oid });
            cmd.Parameters.Add(new NpgsqlParameter { Value = key.Item3 });
            return (bool)cmd.ExecuteScalar();
        });

        public void RunToClient(string sql, List<NpgsqlParameter> args, string verb)
        {
            ushort curCmd = verb == "SELECT" ? (ushort)0xC1 : verb == "INSERT" ? (ushort)0xC3 : verb == "DELETE" ? (ushort)0xC4 : verb == "UPDATE" ? (ushort)0xC5 : (ushort)0;
            Run(sql, args, r =>
            {
                if (r.FieldCount > 0)
                {
                    var rows = new List<object[]>();
                    while (r.Read())
                    {
                        var row = new object[r.FieldCount];
                        r.GetValues(row);
                        rows.Add(row);
                    }
                    ResultSet.Write(Out, r, rows, IsTinyint, Aliases);
                    Aliases.Clear();
                    RowCount = rows.Count;
                    Out.Done(InRpc ? (byte)0xFF : (byte)0xFD, (ushort)(TdsWriter.DoneMore | TdsWriter.DoneCount), 0xC1, rows.Count);
                }
                else
                {
                    RowCount = Math.Max(0, r.RecordsAffected);
                    if (curCmd != 0)
                        Out.Done(InRpc ? (byte)0xFF : (byte)0xFD, (ushort)(TdsWriter.DoneMore | (NoCount ? 0 : TdsWriter.DoneCount)), curCmd, RowCount);
                }
                return 0;
            }, verb);
            LastError = 0;
        }

        // ---------------------------------------------------------------- transactions

        private byte[] TxDescriptor() => BitConverter.GetBytes(_txId);

        public void BeginTransaction(string isolation = null)
        {
            if (TranCount == 0)
            {
                Plain("BEGIN" + (isolation != null ? " ISOLATION LEVEL " + isolation : ""));
                _txId++;
                Out.EnvChangeBytes(8, TxDescriptor(), new byte[0]);
            }
            TranCount++;
        }

        public void Commit()
        {
            if (TranCount == 0) throw new TsqlException(3902, 16, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.", false);
            if (--TranCount > 0) return;
            _savepoints.Clear();
            try { Plain("COMMIT"); }
            catch (PostgresException e)
            {
                Out.EnvChangeBytes(10, new byte[0], TxDescriptor());
                throw ErrorMap.FromPostgres(e, "COMMIT", Database, Spid);
            }
            Out.EnvChangeBytes(9, new byte[0], TxDescriptor());
        }

        public void Rollback(string name)
        {
            if (TranCount == 0) throw new TsqlException(3903, 16, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.", false);
            // A name that is not a known savepoint rolls back the whole transaction. SQL Server
            // raises 6401 unless the name is the outermost transaction's.
            if (!string.IsNullOrEmpty(name) && _savepoints.Contains(name))
            {
                Plain("ROLLBACK TO SAVEPOINT " + Translator.Ident(name));
                return;
            }
            RollbackAll();
        }

        public void RollbackAll()
        {
            if (TranCount == 0) return;
            TranCount = 0;
            _savepoints.Clear();
            try { Plain("ROLLBACK"); } catch (NpgsqlException) { }
            Out.EnvChangeBytes(10, new byte[0], TxDescriptor());
        }

        public void Save(string name)
        {
            if (TranCount == 0) throw new TsqlException(628, 16, "Cannot issue SAVE TRANSACTION when there is no active transaction.", false);
            Plain("SAVEPOINT " + Translator.Ident(name));
            _savepoints.Add(name);
        }

        /// <summary>Connection reset (pooled connection taken again): back to a clean session.</summary>
        public void Reset()
        {
            if (TranCount > 0) { TranCount = 0; _savepoints.Clear(); try { Plain("ROLLBACK"); } catch (NpgsqlException) { } }
            NoCount = false; XactAbort = false; RowCount = 0; LastError = 0; _identityInsert = null; _fmtOnly = false;
        }

        public void Use(string database)
        {
            if (database == Database) return;
            // SQL Server allows USE inside a transaction, but here it fails with 3902.
            if (TranCount > 0) throw new TsqlException(3902, 16, "USE is not allowed inside a transaction by this server.");
            NpgsqlConnection next;
            try { next = _connect(database); }
            catch (PostgresException e) when (e.SqlState == "3D000")
            {
                throw new TsqlException(911, 16, "Database '" + database + "' does not exist. Make sure that the name is entered correctly.");
            }
            string old = Database;
            Pg.Dispose();
            Pg = next;
            Database = database;
            Out.EnvChange(1, database, old);
            Out.Message(false, 5701, 2, 0, "Changed database context to '" + database + "'.", ServerName, null, 1);
        }
    }
}
