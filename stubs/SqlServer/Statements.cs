// SQL Server stand-in: the T-SQL statements that the stand-in carries out itself (variables, EXEC, transactions, errors, procedures).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStub
{
    public partial class Engine
    {
        private void Simple(List<Tok> t, Scope scope)
        {
            string first = t[0].Kind == TokKind.Word ? t[0].Text.ToUpperInvariant() : "";
            string second = t.Count > 1 && t[1].Kind == TokKind.Word ? t[1].Text.ToUpperInvariant() : "";
            switch (first)
            {
                case "SELECT":
                    if (IsAssignmentSelect(t)) { AssignmentSelect(t, scope); return; }
                    break;
                case "DECLARE": Declare(t, scope); return;
                case "OPEN": case "FETCH": case "CLOSE": case "DEALLOCATE": CursorStatement(t, scope); return;
                case "SET": Set(t, scope); return;
                case "EXEC" when second == "AS": case "EXECUTE" when second == "AS": ExecuteAs(t, scope); return;
                case "EXEC": case "EXECUTE": ExecStatement(t, scope); return;
                case "REVERT": return; // EXECUTE AS changes no rights here (below), so there is nothing to go back to
                case "USE": Use(t[1].Value); return;
                case "BEGIN":
                    BeginTransaction();
                    return;
                case "COMMIT": Commit(); return;
                case "ROLLBACK":
                {
                    string name = t.Count > 2 ? t[2].Value : (t.Count == 2 && !t[1].Is("TRAN") && !t[1].Is("TRANSACTION") && !t[1].Is("WORK") ? t[1].Value : null);
                    Rollback(name);
                    return;
                }
                case "SAVE": Save(t[t.Count - 1].Value); return;
                case "RETURN":
                    throw new ReturnSignal { Value = t.Count > 1 ? Convert.ToInt32(Eval(t, 1, t.Count, scope)) : (int?)null };
                case "BREAK": throw new BreakSignal();
                case "CONTINUE": throw new ContinueSignal();
                case "PRINT":
                    Out.Message(false, 0, 1, 0, Convert.ToString(Eval(t, 1, t.Count, scope), CultureInfo.InvariantCulture), ServerName, scope.Procedure, 1);
                    return;
                case "RAISERROR": RaisError(t, scope); return;
                case "THROW": Throw(t, scope); return;
                case "GRANT": case "REVOKE": case "DENY":
                    return; // permissions: every login of this stand-in is a PostgreSQL role that owns its objects
                case "RECONFIGURE":
                    return; // sp_configure's values are in force once set
                case "BACKUP": BackupDatabase(t, scope); return;
                case "RESTORE": Restore(t, scope); return;
                case "DBCC" when second == "CHECKDB": CheckDb(t); return;
                case "DBCC" when second == "CHECKIDENT": CheckIdent(t); return;
                case "DISABLE" when second == "TRIGGER": case "ENABLE" when second == "TRIGGER":
                {
                    // DISABLE|ENABLE TRIGGER [schema.]name ON table
                    int i = 2;
                    string trigger = SplitName(t, ref i).Name;
                    i++;
                    var (schema, table) = SplitName(t, ref i);
                    Plain("ALTER TABLE " + Translator.Ident(schema) + "." + Translator.Ident(table) + " " + first + " TRIGGER " + Translator.Ident(trigger));
                    return;
                }
                case "CREATE":
                    if (second == "DATABASE") { CreateDatabase(t); return; }
                    if (second == "LOGIN") { Login(t, "CREATE"); return; }
                    if (second == "USER") { CreateUser(t); return; }
                    if (second == "SCHEMA")
                    {
                        int auth = t.FindIndex(x => x.Is("AUTHORIZATION"));
                        var tr0 = NewTranslator(scope, out var a0);
                        RunToClient("CREATE SCHEMA " + tr0.Expr(t, 2, auth < 0 ? t.Count : auth), a0, "CREATE");
                        return;
                    }
                    break;
                case "DROP":
                    if (second == "DATABASE") { DropDatabase(t); return; }
                    if (second == "LOGIN") { Login(t, "DROP"); return; }
                    if (second == "PROC" || second == "PROCEDURE") { DropProcedure(t, scope); return; }
                    break;
                case "ALTER":
                    if (second == "DATABASE") return; // recovery model, user access and other file options have no PostgreSQL counterpart
                    if (second == "LOGIN") { Login(t, "ALTER"); return; }
                    if (second == "TABLE" && t.Count > 6 && (t[t.Count - 3].Is("DISABLE") || t[t.Count - 3].Is("ENABLE")) && t[t.Count - 2].Is("TRIGGER"))
                    {
                        // ALTER TABLE table DISABLE|ENABLE TRIGGER name|ALL (ALL: the table's own triggers, not PostgreSQL's key checks)
                        int i = 2;
                        var (schema, table) = SplitName(t, ref i);
                        Plain("ALTER TABLE " + Translator.Ident(schema) + "." + Translator.Ident(table) + " " + t[t.Count - 3].Upper + " TRIGGER "
                            + (t[t.Count - 1].Is("ALL") ? "USER" : Translator.Ident(t[t.Count - 1].Value)));
                        return;
                    }
                    if (second == "SERVER" && t.Count > 6 && t[3].Value.Equals("sysadmin", StringComparison.OrdinalIgnoreCase))
                    {
                        // ALTER SERVER ROLE sysadmin ADD|DROP MEMBER login: the sysadmins are the superusers.
                        Plain("ALTER ROLE " + Translator.Ident(t[6].Value, true) + (t[4].Is("ADD") ? " SUPERUSER" : " NOSUPERUSER"));
                        return;
                    }
                    if (second == "TABLE" && t.FindIndex(x => x.Is("CONSTRAINT")) is int k && k > 3 && k + 1 < t.Count && (t[k - 1].Is("CHECK") || t[k - 1].Is("NOCHECK")))
                    {
                        // ALTER TABLE t [WITH CHECK | WITH NOCHECK] CHECK | NOCHECK CONSTRAINT name | ALL (Bootstrap.sql's tsql.check_constraint)
                        int i = 2;
                        var (schema, table) = SplitName(t, ref i);
                        string key = t[k + 1].Is("ALL") ? null : t[k + 1].Value;
                        var keyArgs = new List<NpgsqlParameter> { new() { Value = schema }, new() { Value = table }, new() { Value = (object)key ?? DBNull.Value, NpgsqlDbType = NpgsqlTypes.NpgsqlDbType.Text },
                            new() { Value = t[k - 1].Is("CHECK") }, new() { Value = t[i].Is("WITH") && t[i + 1].Is("CHECK") } };
                        if (Run("SELECT tsql.check_constraint($1, $2, $3, $4, $5)", keyArgs, r => { r.Read(); return r.GetInt32(0); }, "ALTER TABLE") == 0 && key != null)
                            throw new TsqlException(4917, 16, "Constraint '" + key + "' does not exist.");
                        return;
                    }
                    break;
                case "UPDATE" when second == "STATISTICS":
                {
                    int i = 2;
                    var (schema, name) = SplitName(t, ref i);
                    Plain("ANALYZE " + Translator.Ident(schema) + "." + Translator.Ident(name)); // the planner's statistics of the table
                    return;
                }
                case "TRUNCATE": case "INSERT": case "UPDATE": case "DELETE": case "WITH": break;
                case "MERGE": case "WAITFOR":
                    // SQL Server runs MERGE and WAITFOR; this stub rejects both with error 102 and
                    // runs neither.
                    throw new TsqlException(102, 15, "Incorrect syntax near '" + t[0].Text + "': not supported by this server.");
            }
            Target = null;
            if (first == "INSERT" || first == "UPDATE" || first == "DELETE")
            {
                int k = second == "INTO" || second == "FROM" ? 2 : 1;
                if (k < t.Count && t[k].IsName) Target = SplitName(t, ref k).Name;
            }
            if (first == "INSERT" && _identityInsert != null)
            {
                int i = second == "INTO" ? 2 : 1;
                var (schema, name) = SplitName(t, ref i);
                if (schema + "." + name == _identityInsert) { InsertWithIdentity(t, i, scope); return; }
            }
            if (first == "UPDATE") t = UpdateFromJoin(t);
            var tr = NewTranslator(scope, out var args);
            if (_fmtOnly)
            {
                if (first == "SELECT" || first == "WITH") RunToClient("SELECT * FROM (" + tr.Statement(t) + ") AS fmtonly LIMIT 0", args, "SELECT");
                return;
            }
            RunToClient(tr.Statement(t), args, first);
        }

        private string _identityInsert;
        private bool _fmtOnly; // SET FMTONLY ON (SqlClient's SchemaOnly): results are described, nothing runs


        /// <summary>INSERT under SET IDENTITY_INSERT ON: the given values win, and the identity moves past them.</summary>
        private void InsertWithIdentity(List<Tok> t, int afterName, Scope scope)
        {
            int at = afterName;
            if (at < t.Count && t[at].IsOp("(")) at = Translator.Close(t, at) + 1;
            var u = new List<Tok>(t);
            u.Insert(at, new Tok { Kind = TokKind.Op, Text = "OVERRIDING SYSTEM VALUE" });
            var tr = NewTranslator(scope, out var args);
            RunToClient(tr.Statement(u), args, "INSERT");
            var parts = _identityInsert.Split('.');
            string table = Translator.Ident(parts[0]) + "." + Translator.Ident(parts[1]);
            var columns = new List<string>();
            var tableArg = new List<NpgsqlParameter> { Param(table, null) };
            Run("SELECT attname::text FROM pg_attribute WHERE attrelid = $1::regclass AND attidentity <> ''", tableArg,
                r => { while (r.Read()) columns.Add(r.GetString(0)); return 0; });
            foreach (var column in columns)
                Run("SELECT setval(pg_get_serial_sequence($1, $2), max(" + Translator.Ident(column) + ")) FROM " + table
                    + " HAVING max(" + Translator.Ident(column) + ") > coalesce(pg_sequence_last_value(pg_get_serial_sequence($1, $2)::regclass), 0)",
                    new List<NpgsqlParameter> { Param(table, null), Param(column, null) }, r => 0);
        }

        // ---------------------------------------------------------------- variables

        private static bool IsAssignmentSelect(List<Tok> t)
        {
            int i = 1;
            if (i < t.Count && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) i++;
            if (i < t.Count && t[i].Is("TOP")) { i++; i = t[i].IsOp("(") ? Translator.Close(t, i) + 1 : i + 1; }
            return i + 1 < t.Count && t[i].Kind == TokKind.Var && !t[i].Text.StartsWith("@@") && (t[i + 1].IsOp("=") || t[i + 1].Text.EndsWith("="));
        }

        private void AssignmentSelect(List<Tok> t, Scope scope)
        {
            // SELECT @a = x, @b = y FROM ...  ->  SELECT x, y FROM ...; the last row is assigned.
            int from = t.Count, depth = 0;
            for (int i = 1; i < t.Count; i++)
            {
                if (t[i].IsOp("(")) depth++; else if (t[i].IsOp(")")) depth--;
                else if (depth == 0 && (t[i].Is("FROM") || t[i].Is("WHERE") || t[i].Is("ORDER") || t[i].Is("GROUP"))) { from = i; break; }
            }
            int listStart = 1;
            while (!(t[listStart].Kind == TokKind.Var)) listStart = t[listStart].Is("TOP") && t[listStart + 1].IsOp("(") ? Translator.Close(t, listStart + 1) + 1 : listStart + 1;
            var targets = new List<(Var, string)>();
            var rebuilt = new List<Tok>(t.Take(listStart));
            foreach (var (a, b) in Translator.SplitCommas(t, listStart, from))
            {
                var v = Lookup(scope, t[a].Text);
                string op = t[a + 1].Text;
                if (rebuilt.Count > listStart) rebuilt.Add(new Tok { Kind = TokKind.Op, Text = "," });
                if (op != "=")
                {
                    rebuilt.Add(t[a]);
                    rebuilt.Add(new Tok { Kind = TokKind.Op, Text = op.Substring(0, 1) });
                    rebuilt.Add(new Tok { Kind = TokKind.Op, Text = "(" });
                    rebuilt.AddRange(t.GetRange(a + 2, b - a - 2));
                    rebuilt.Add(new Tok { Kind = TokKind.Op, Text = ")" });
                }
                else rebuilt.AddRange(t.GetRange(a + 2, b - a - 2));
                targets.Add((v, op));
            }
            rebuilt.AddRange(t.Skip(from));
            var tr = NewTranslator(scope, out var args);
            long rows = Run(tr.Statement(rebuilt), args, r =>
            {
                long n = 0;
                while (r.Read())
                {
                    n++;
                    for (int k = 0; k < targets.Count; k++) targets[k].Item1.Value = Coerce(Normalize(r.GetValue(k)), targets[k].Item1.PgType);
                }
                return n;
            }, "SELECT");
            RowCount = rows;
            LastError = 0;
        }

        private void Declare(List<Tok> t, Scope scope)
        {
            if (t.Count > 2 && t[1].Kind != TokKind.Var && t.FindIndex(x => x.Is("CURSOR")) > 1)
            {
                // DECLARE name CURSOR [LOCAL | GLOBAL | FORWARD_ONLY | …] FOR select: kept until OPEN runs it
                int query = t.FindIndex(x => x.Is("FOR")) + 1;
                _cursors[t[1].Value] = new Cursor { Query = t.GetRange(query, t.Count - query) };
                return;
            }
            foreach (var (a, b) in Translator.SplitCommas(t, 1, t.Count))
            {
                string name = t[a].Text;
                int i = a + 1;
                if (i < b && t[i].Is("AS")) i++;
                // SQL Server accepts table variables (DECLARE @t TABLE (...)). This stub raises
                // error 102 for them, so only scalar variables and cursors can be declared.
                if (i < b && t[i].Is("TABLE"))
                    throw new TsqlException(102, 15, "DECLARE ... " + t[i].Text.ToUpperInvariant() + " is not supported by this server.");
                string type = Translator.Type(t, ref i);
                var v = new Var { PgType = type, Value = DBNull.Value };
                scope.Vars[name] = v;
                if (i < b && t[i].IsOp("=")) v.Value = Coerce(Eval(t, i + 1, b, scope), type);
            }
        }

        /// <summary>A cursor: its select, and once open its rows (read whole when it opens) and the next one's place.</summary>
        private sealed class Cursor
        {
            public List<Tok> Query;
            public List<object[]> Rows;
            public int Next;
        }

        private readonly Dictionary<string, Cursor> _cursors = new Dictionary<string, Cursor>(StringComparer.OrdinalIgnoreCase);
        public int FetchStatus = -1;

        /// <summary>OPEN name, FETCH [NEXT] [FROM] name [INTO @a, …] (@@FETCH_STATUS 0 or -1), CLOSE name, DEALLOCATE name.</summary>
        private void CursorStatement(List<Tok> t, Scope scope)
        {
            int into = t.FindIndex(x => x.Is("INTO"));
            string name = t[(into < 0 ? t.Count : into) - 1].Value;
            if (!_cursors.TryGetValue(name, out Cursor cursor))
                throw new TsqlException(16916, 16, "A cursor with the name '" + name + "' does not exist.");
            switch (t[0].Upper)
            {
                case "OPEN":
                    var tr = NewTranslator(scope, out var args);
                    // The whole result is read here, whatever options the DECLARE named. Changes
                    // made to the tables after OPEN never show in FETCH, unlike a SQL Server
                    // cursor declared without STATIC or INSENSITIVE. OPEN on a cursor that is
                    // already open simply runs the query again and starts over, where SQL Server
                    // refuses with an error.
                    cursor.Rows = new List<object[]>();
                    cursor.Next = 0;
                    Run(tr.Statement(cursor.Query), args, r =>
                    {
                        while (r.Read())
                        {
                            var row = new object[r.FieldCount];
                            for (int k = 0; k < row.Length; k++) row[k] = Normalize(r.GetValue(k));
                            cursor.Rows.Add(row);
                        }
                        return cursor.Rows.Count;
                    }, "SELECT");
                    return;
                case "FETCH":
                    if (cursor.Rows == null)
                        throw new TsqlException(16917, 16, "Cursor is not open.");
                    // FETCH's direction word (PRIOR, FIRST, LAST, ABSOLUTE n, RELATIVE n) is never
                    // read: every FETCH takes the next row. SQL Server moves as told on a scroll
                    // cursor. @@FETCH_STATUS here is only ever 0 or -1.
                    FetchStatus = cursor.Next < cursor.Rows.Count ? 0 : -1;
                    if (FetchStatus == 0 && into >= 0)
                    {
                        object[] row = cursor.Rows[cursor.Next];
                        int k = 0;
                        foreach (var (a, _) in Translator.SplitCommas(t, into + 1, t.Count))
                        {
                            var v = Lookup(scope, t[a].Text);
                            v.Value = Coerce(row[k++], v.PgType);
                        }
                    }
                    if (FetchStatus == 0) cursor.Next++;
                    return;
                case "CLOSE": cursor.Rows = null; return;
                default: _cursors.Remove(name); return;
            }
        }

        private void Set(List<Tok> t, Scope scope)
        {
            if (t.Count > 2 && t[1].Kind == TokKind.Var)
            {
                var v = Lookup(scope, t[1].Text);
                string op = t[2].Text;
                object value;
                if (op == "=") value = Eval(t, 3, t.Count, scope);
                else
                {
                    var expr = new List<Tok> { t[1], new Tok { Kind = TokKind.Op, Text = op.Substring(0, 1) }, new Tok { Kind = TokKind.Op, Text = "(" } };
                    expr.AddRange(t.Skip(3));
                    expr.Add(new Tok { Kind = TokKind.Op, Text = ")" });
                    value = Eval(expr, 0, expr.Count, scope);
                }
                v.Value = Coerce(value, v.PgType);
                RowCount = 1;
                return;
            }
            string option = t.Count > 1 ? t[1].Text.ToUpperInvariant() : "";
            bool on = t.Count > 2 && t[t.Count - 1].Is("ON");
            if (option == "NOCOUNT") NoCount = on;
            else if (option == "FMTONLY") _fmtOnly = on;
            else if (option == "IDENTITY_INSERT")
            {
                int i = 2;
                var (schema, name) = SplitName(t, ref i);
                _identityInsert = on ? schema + "." + name : null;
            }
            else if (option == "XACT_ABORT") XactAbort = on;
            // Other SET options (ANSI_NULLS, QUOTED_IDENTIFIER, DATEFORMAT, LOCK_TIMEOUT, isolation level, IDENTITY_INSERT ...)
            // have no effect here: PostgreSQL identity columns accept given values, and its defaults match the client's.
        }

        // ---------------------------------------------------------------- errors raised by T-SQL

        private void RaisError(List<Tok> t, Scope scope)
        {
            int open = 1;
            if (!t[open].IsOp("(")) throw new TsqlException(102, 15, "Incorrect syntax near 'RAISERROR'.");
            // Only the part inside the parentheses is read. A trailing WITH LOG, WITH NOWAIT or
            // WITH SETERROR is ignored here, while SQL Server acts on each of them.
            int close = Translator.Close(t, open);
            var args = Translator.SplitCommas(t, open + 1, close).Select(p => Eval(t, p.Item1, p.Item2, scope)).ToList();
            object msg = args[0];
            int number = 50000;
            string text;
            // For a numeric message id, SQL Server takes the text stored for that id (added with
            // sp_addmessage) and fills in the arguments. This stub always gives the fixed text
            // "Error n was raised." and drops the arguments.
            if (msg is int id) { number = id; text = "Error " + id + " was raised."; }
            else text = Format(Convert.ToString(msg, CultureInfo.InvariantCulture), args.Skip(3).ToList());
            byte severity = (byte)Convert.ToInt32(args[1]);
            var e = new TsqlException(number, severity, text, false) { State = (byte)Convert.ToInt32(args[2]) };
            if (severity <= 10) { Report(e, scope); return; }
            throw e;
        }

        private static string Format(string template, List<object> args)
        {
            int k = 0;
            // Flags, width and precision are matched but never applied, and every specifier
            // becomes the argument's plain invariant string. So RAISERROR('%5d', 16, 1, 7) gives
            // "7", where SQL Server pads the number to five characters. Likewise %x gives the
            // decimal digits rather than hexadecimal ones.
            return Regex.Replace(template, @"%[-+ 0#]*(\d+|\*)?(\.(\d+|\*))?(hh|h|ll|l|I64)?([sdiuoxX%])", m =>
            {
                if (m.Groups[5].Value == "%") return "%";
                if (k >= args.Count) return "(null)";
                object a = args[k++];
                return a is DBNull ? "(null)" : Convert.ToString(a, CultureInfo.InvariantCulture);
            });
        }

        private void Throw(List<Tok> t, Scope scope)
        {
            if (t.Count == 1)
            {
                if (_caught == null) throw new TsqlException(10704, 16, "To rethrow an error, a THROW statement must be used inside a CATCH block.");
                throw _caught;
            }
            var args = Translator.SplitCommas(t, 1, t.Count).Select(p => Eval(t, p.Item1, p.Item2, scope)).ToList();
            throw new TsqlException(Convert.ToInt32(args[0]), 16, Convert.ToString(args[1], CultureInfo.InvariantCulture))
            { State = (byte)Convert.ToInt32(args[2]) };
        }

        // ---------------------------------------------------------------- databases

        private void CreateDatabase(List<Tok> t)
        {
            if (TranCount > 0) throw new TsqlException(226, 16, "CREATE DATABASE statement not allowed within multi-statement transaction.");
            string name = t[2].Value;
            try { Plain("CREATE DATABASE " + Translator.Ident(name, true)); }
            catch (PostgresException e) { throw ErrorMap.FromPostgres(e, "CREATE", Database, Spid); }
            // A database made from template1 has the stand-in's functions already; one made otherwise gets them now.
            using (var c = _connect(name)) { }
        }

        private void DropDatabase(List<Tok> t)
        {
            if (TranCount > 0) throw new TsqlException(226, 16, "DROP DATABASE statement not allowed within multi-statement transaction.");
            bool ifExists = t[2].Is("IF");
            foreach (var (a, b) in Translator.SplitCommas(t, ifExists ? 4 : 2, t.Count))
            {
                string name = t[a].Value;
                if (name == Database) throw new TsqlException(3702, 16, "Cannot drop database \"" + name + "\" because it is currently in use.");
                try { DropForced(name, ifExists); }
                catch (PostgresException e) { throw ErrorMap.FromPostgres(e, "DROP", Database, Spid); }
            }
        }

        // ---------------------------------------------------------------- logins and users

        /// <summary>
        /// CREATE USER name [WITHOUT LOGIN | FOR/FROM LOGIN login]: a database user is a PostgreSQL role that cannot log in
        /// (roles are server-wide, so a user is known in every database); one of a login is that login's role.
        /// </summary>
        private void CreateUser(List<Tok> t)
        {
            int login = t.FindIndex(x => x.Is("LOGIN"));
            if (login > 0 && !t[login - 1].Is("WITHOUT")) return;
            Plain("DO $$ BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = " + Translator.Literal(t[2].Value) + ") THEN CREATE ROLE "
                  + Translator.Ident(t[2].Value, true) + " NOLOGIN; END IF; END $$");
        }

        /// <summary>
        /// EXECUTE AS USER = name: the user must exist (15517 otherwise, as for a NULL name). Rights are not kept by this
        /// server (GRANT is taken and ignored), so the statements that follow run as before; REVERT ends it.
        /// </summary>
        private void ExecuteAs(List<Tok> t, Scope scope)
        {
            object name = t.Count > 4 && t[2].Is("USER") && t[3].IsOp("=") ? Eval(t, 4, t.Count, scope) : DBNull.Value;
            var args = new List<NpgsqlParameter> { new NpgsqlParameter { Value = name is string ? name : "" } };
            if (!(bool)Scalar("SELECT EXISTS (SELECT FROM pg_roles WHERE lower(rolname) = lower($1))", args))
                throw new TsqlException(15517, 16, "Cannot execute as the database principal because the principal \"" + (name as string ?? "") + "\" does not exist, this type of principal cannot be impersonated, or you do not have permission.");
        }

        /// <summary>CREATE/ALTER/DROP LOGIN: logins are PostgreSQL roles that may log in.</summary>
        private void Login(List<Tok> t, string verb)
        {
            string role = Translator.Ident(t[2].Value, true);
            string password = null;
            int at = t.FindIndex(x => x.Is("PASSWORD"));
            if (at > 0 && at + 2 < t.Count && t[at + 1].IsOp("=")) password = Convert.ToString(Eval(t, at + 2, at + 3, new Scope()));
            // A Windows login (FROM WINDOWS) is a role without a password: it signs in through Kerberos only (Session.IntegratedLogin).
            if (t.Any(x => x.Is("WINDOWS")) && !t[2].Value.Contains('\\'))
                throw new TsqlException(15407, 16, "'" + t[2].Value + "' is not a valid Windows NT name. Give the complete name: <domain\\username>.");
            string sql;
            if (verb == "DROP") sql = "DROP ROLE " + role;
            else if (verb == "CREATE") sql = "CREATE ROLE " + role + " LOGIN" + (password != null ? " PASSWORD " + Translator.Literal(password) : "");
            else if (t.Count > 3 && t[3].Is("ENABLE")) sql = "ALTER ROLE " + role + " LOGIN";
            else if (t.Count > 3 && t[3].Is("DISABLE")) sql = "ALTER ROLE " + role + " NOLOGIN";
            else if (password != null) sql = "ALTER ROLE " + role + " PASSWORD " + Translator.Literal(password);
            else return; // default database, language and policy options: nothing to keep
            try { Plain(sql); }
            catch (PostgresException e) when (e.SqlState == "42704")
            {
                throw new TsqlException(15151, 16, "Cannot " + verb.ToLowerInvariant() + " the login '" + t[2].Value + "', because it does not exist or you do not have permission.");
            }
            catch (PostgresException e) when (e.SqlState == "42710")
            {
                throw new TsqlException(15025, 16, "The server principal '" + t[2].Value + "' already exists.");
            }
            catch (PostgresException e) { throw ErrorMap.FromPostgres(e, verb, Database, Spid); }
        }

        // ---------------------------------------------------------------- procedures

        private static (string Schema, string Name) SplitName(List<Tok> t, ref int i)
        {
            var parts = new List<string> { t[i].Value };
            while (i + 2 < t.Count && t[i + 1].IsOp("."))
            {
                if (t[i + 2].IsOp(".")) { parts.Add(""); i++; continue; } // db..name: the default schema
                parts.Add(t[i + 2].Value); i += 2;
            }
            i++;
            string name = parts[parts.Count - 1].ToLowerInvariant();
            string schema = parts.Count > 1 && !string.IsNullOrEmpty(parts[parts.Count - 2]) ? parts[parts.Count - 2].ToLowerInvariant() : "dbo";
            return (schema, name);
        }

        public static (string Schema, string Name) SplitName(string text)
        {
            var t = Lexer.Tokenize(text);
            int i = 0;
            return SplitName(t, ref i);
        }

        private void CreateProcedure(ProcStmt p, Scope scope)
        {
            var h = p.Head;
            bool replace = h[0].Is("ALTER") || (h.Count > 2 && h[1].Is("OR"));
            int i = h.FindIndex(x => x.Is("PROC") || x.Is("PROCEDURE")) + 1;
            var (schema, name) = SplitName(h, ref i);
            int end = h.Count;
            int depth = 0;
            for (int k = i; k < h.Count; k++)
            {
                if (h[k].IsOp("(")) depth++; else if (h[k].IsOp(")")) depth--;
                else if (depth == 0 && h[k].Is("WITH")) { end = k; break; }
            }
            int a = i, b = end;
            if (a < b && h[a].IsOp("(") && Translator.Close(h, a) == b - 1) { a++; b--; }
            string parameters = a < b ? string.Join(" ", h.Skip(a).Take(b - a).Select(x => x.Kind == TokKind.String ? Translator.Literal(x.Value) : x.Text)) : "";
            ParseParameters(parameters); // reports a malformed list now rather than at the first call
            string sql = replace
                ? "INSERT INTO tsql.procs (schema_name, name, params, body) VALUES ($1, $2, $3, $4) ON CONFLICT (schema_name, name) DO UPDATE SET params = EXCLUDED.params, body = EXCLUDED.body, modify_date = localtimestamp"
                : "INSERT INTO tsql.procs (schema_name, name, params, body) VALUES ($1, $2, $3, $4)";
            try
            {
                Run(sql, new List<NpgsqlParameter> { Param(schema, null), Param(name, null), Param(parameters, null), Param(p.Body, null) }, r => 0);
            }
            catch (TsqlException e) when (e.Number == 2627)
            {
                throw new TsqlException(2714, 16, "There is already an object named '" + name + "' in the database.");
            }
        }

        /// <summary>
        /// CREATE FUNCTION of a scalar function whose body returns one expression
        /// (BEGIN RETURN expr END): a PostgreSQL SQL function, its parameters taken by position.
        /// </summary>
        private void CreateFunction(ProcStmt p)
        {
            var h = p.Head;
            int i = h.FindIndex(x => x.Is("FUNCTION")) + 1;
            var (schema, name) = SplitName(h, ref i);
            int close = Translator.Close(h, i);
            var parameters = ParseParameters(string.Join(" ", h.Skip(i + 1).Take(close - i - 1).Select(x => x.Text)));
            int r = close + 2; // RETURNS type
            string returns = Translator.Type(h, ref r);
            var body = Lexer.Tokenize(p.Body).Where(x => x.Kind != TokKind.Semicolon).ToList();
            int a = body.Count > 0 && body[0].Is("BEGIN") ? 1 : 0, b = a == 1 && body[body.Count - 1].Is("END") ? body.Count - 1 : body.Count;
            if (a >= b || !body[a].Is("RETURN"))
                throw new TsqlException(102, 15, "CREATE FUNCTION: this server takes a scalar function whose body is RETURN expression.");
            var names = parameters.Select(x => x.Name).ToList();
            var tr = new Translator(v => names.Contains(v, StringComparer.OrdinalIgnoreCase) ? "$" + (names.FindIndex(n => n.Equals(v, StringComparison.OrdinalIgnoreCase)) + 1)
                : throw new TsqlException(137, 15, "Must declare the scalar variable \"" + v + "\"."));
            string sql = "CREATE OR REPLACE FUNCTION " + Translator.Ident(schema) + "." + Translator.Ident(name) + "(" + string.Join(", ", parameters.Select(x => x.Var.PgType))
                + ") RETURNS " + returns + " LANGUAGE sql STABLE AS $tsqlfn$ SELECT " + tr.Expr(body, a + 1, b) + " $tsqlfn$";
            Run(sql, new List<NpgsqlParameter>(), r => 0);
        }

        /// <summary>
        /// CREATE TRIGGER name ON table AFTER|FOR INSERT, UPDATE, DELETE AS statements (or BEGIN statements END): a PostgreSQL row trigger
        /// (same name) whose function runs the statements once for each row, "inserted" being the row after and
        /// "deleted" the row before (empty where the statement has none). Its SET options are left out.
        /// </summary>
        private void CreateTrigger(ProcStmt p)
        {
            var h = p.Head;
            int i = h.FindIndex(x => x.Is("TRIGGER")) + 1;
            var (triggerSchema, trigger) = SplitName(h, ref i);
            i++; // ON
            var (schema, table) = SplitName(h, ref i);
            if (h.Any(x => x.Is("INSTEAD")))
                throw new TsqlException(102, 15, "CREATE TRIGGER: this server takes AFTER triggers only.");
            var events = h.Skip(i).Where(x => x.Is("INSERT") || x.Is("UPDATE") || x.Is("DELETE")).Select(x => x.Upper);
            var tr = new Translator(v => throw new TsqlException(137, 15, "Must declare the scalar variable \"" + v + "\"."));
            var body = new StringBuilder();
            var statements = new Parser(p.Body).ParseBatch();
            if (statements.Count == 1 && statements[0] is BlockStmt block)
                statements = block.Body; // AS BEGIN statements END
            foreach (var stmt in statements)
            {
                if (!(stmt is SimpleStmt simple))
                    throw new TsqlException(102, 15, "CREATE TRIGGER: this server takes a trigger whose body is plain statements.");
                if (simple.T[0].Is("SET")) continue;
                var u = new List<Tok>();
                for (int k = 0; k < simple.T.Count; k++)
                {
                    var x = simple.T[k];
                    string row = (x.Value ?? x.Text).ToLowerInvariant();
                    if (!x.IsName || row != "inserted" && row != "deleted" || k == 0 || !(simple.T[k - 1].Is("FROM") || simple.T[k - 1].Is("JOIN"))
                        || k + 1 < simple.T.Count && simple.T[k + 1].IsOp(".")) { u.Add(x); continue; }
                    var next = k + 1 < simple.T.Count ? simple.T[k + 1] : null;
                    bool aliased = next != null && (next.Is("AS") || next.IsName && !Translator.Keywords.Contains(next.Text));
                    u.Add(new Tok { Kind = TokKind.Op, Text = (row == "inserted" ? "(SELECT (NEW).* WHERE TG_OP <> 'DELETE')" : "(SELECT (OLD).* WHERE TG_OP <> 'INSERT')")
                        + (aliased ? "" : " AS " + row) });
                }
                body.Append(tr.Statement(u)).Append(";\n");
            }
            string function = Translator.Ident(triggerSchema) + "." + Translator.Ident(trigger);
            Run("CREATE OR REPLACE FUNCTION " + function + "() RETURNS trigger LANGUAGE plpgsql AS $tsqltr$ BEGIN\n" + body + "RETURN NULL;\nEND $tsqltr$",
                new List<NpgsqlParameter>(), r => 0);
            // FOR EACH ROW makes the body run once per changed row, with inserted and deleted each
            // holding that single row. SQL Server fires an AFTER trigger once per statement, with
            // inserted and deleted holding all of that statement's rows, and also once when no row
            // changes. Here a statement that touches no row runs the body not at all.
            Run("CREATE TRIGGER " + Translator.Ident(trigger) + " AFTER " + string.Join(" OR ", events) + " ON " + Translator.Ident(schema) + "." + Translator.Ident(table)
                + " FOR EACH ROW EXECUTE FUNCTION " + function + "()", new List<NpgsqlParameter>(), r => 0);
        }

        /// <summary>
        /// UPDATE table SET ... FROM table [INNER] JOIN other ON condition ... [WHERE ...]: PostgreSQL's UPDATE names its table
        /// once, so the FROM starts at the other table and the join's condition joins the WHERE.
        /// </summary>
        private static List<Tok> UpdateFromJoin(List<Tok> t)
        {
            int depth = 0, from = -1, where = -1;
            for (int k = 0; k < t.Count; k++)
            {
                if (t[k].IsOp("(")) depth++; else if (t[k].IsOp(")")) depth--;
                else if (depth == 0 && t[k].Is("FROM") && from < 0) from = k;
                else if (depth == 0 && t[k].Is("WHERE")) where = k;
            }
            int i = 1, j = from + 1;
            if (from < 0 || j >= t.Count || !t[j].IsName || SplitName(t, ref i) != SplitName(t, ref j)) return t;
            if (j < t.Count && t[j].Is("INNER")) j++;
            if (j >= t.Count || !t[j].Is("JOIN")) return t;
            int on = t.FindIndex(j, x => x.Is("ON")), end = on;
            if (on < 0) return t;
            for (depth = 0; end < t.Count && end != where; end++)
            {
                if (t[end].IsOp("(")) depth++; else if (t[end].IsOp(")")) depth--;
                else if (depth == 0 && end > on && (t[end].Is("JOIN") || t[end].Is("INNER") || t[end].Is("LEFT") || t[end].Is("RIGHT") || t[end].Is("CROSS"))) break;
            }
            var open = new Tok { Kind = TokKind.Op, Text = "(" };
            var close = new Tok { Kind = TokKind.Op, Text = ")" };
            var u = t.Take(from + 1).Concat(t.Skip(j + 1).Take(on - j - 1)).Concat(t.Skip(end).Take((where < 0 ? t.Count : where) - end)).ToList();
            u.Add(new Tok { Kind = TokKind.Word, Text = "WHERE" });
            u.Add(open); u.AddRange(t.Skip(on + 1).Take(end - on - 1)); u.Add(close);
            if (where >= 0)
            {
                u.Add(new Tok { Kind = TokKind.Word, Text = "AND" });
                u.Add(open); u.AddRange(t.Skip(where + 1)); u.Add(close);
            }
            return u;
        }

        private void DropProcedure(List<Tok> t, Scope scope)
        {
            bool ifExists = t[2].Is("IF");
            int i = ifExists ? 4 : 2;
            var (schema, name) = SplitName(t, ref i);
            int n = Run("DELETE FROM tsql.procs WHERE schema_name = $1 AND name = $2",
                new List<NpgsqlParameter> { Param(schema, null), Param(name, null) }, r => r.RecordsAffected);
            if (n == 0 && !ifExists)
                throw new TsqlException(3701, 11, "Cannot drop the procedure '" + name + "', because it does not exist or you do not have permission.");
        }

        /// <summary>Parses "@a int = 1, @b nvarchar(10) OUTPUT".</summary>
        public static List<(string Name, Var Var)> ParseParameters(string text)
        {
            var result = new List<(string, Var)>();
            if (string.IsNullOrWhiteSpace(text)) return result;
            var t = Lexer.Tokenize(text);
            foreach (var (a, b) in Translator.SplitCommas(t, 0, t.Count))
            {
                if (t[a].Kind != TokKind.Var) throw new TsqlException(102, 15, "Incorrect syntax near '" + t[a].Text + "'.");
                int i = a + 1;
                if (i < b && t[i].Is("AS")) i++;
                var v = new Var { PgType = Translator.Type(t, ref i), Value = DBNull.Value };
                if (i < b && t[i].IsOp("="))
                {
                    v.HasDefault = true;
                    i++;
                    bool negative = t[i].IsOp("-");
                    if (negative) i++;
                    var x = t[i++];
                    v.Default = x.Kind == TokKind.String ? x.Value : x.Is("NULL") ? DBNull.Value
                        : (object)decimal.Parse((negative ? "-" : "") + x.Text, CultureInfo.InvariantCulture);
                    v.Default = Coerce(v.Default, v.PgType);
                }
                while (i < b) { if (t[i].Is("OUT") || t[i].Is("OUTPUT")) v.Output = true; i++; }
                result.Add((t[a].Text, v));
            }
            return result;
        }

        public class Argument { public string Name; public object Value; public bool Output; public Var Bound; public TdsType Tds; }

        /// <summary>Runs a stored procedure (or sp_executesql) with the given arguments; returns its RETURN value.</summary>
        public int CallProcedure(string schema, string name, List<Argument> args)
        {
            if (name == "sp_executesql") return ExecuteSql(args);
            string parameters = null, body = null;
            // As in SQL Server, a system procedure (sp_...) not found in the schema is taken from sys.
            Run("SELECT params, body FROM tsql.procs WHERE name = $2 AND (schema_name = $1 OR (name LIKE 'sp\\_%' AND schema_name = 'sys')) ORDER BY schema_name = $1 DESC LIMIT 1",
                new List<NpgsqlParameter> { Param(schema, null), Param(name, null) },
                r => { if (r.Read()) { parameters = r.GetString(0); body = r.GetString(1); } return 0; });
            if (body == null) throw new TsqlException(2812, 16, "Could not find stored procedure '" + name + "'.");
            var scope = new Scope { Procedure = name };
            var declared = ParseParameters(parameters);
            Bind(declared, args, scope, name);
            int result = 0;
            try
            {
                var stmts = new Parser(body).ParseBatch();
                ExecList(stmts, scope);
            }
            catch (ReturnSignal r) { result = r.Value ?? 0; }
            CopyOutputs(args, scope);
            return result;
        }

        private int ExecuteSql(List<Argument> args)
        {
            if (args.Count == 0) throw new TsqlException(201, 16, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
            string sql = Convert.ToString(args[0].Value);
            var declared = args.Count > 1 ? ParseParameters(Convert.ToString(args[1].Value)) : new List<(string, Var)>();
            var scope = new Scope();
            Bind(declared, args.Skip(2).ToList(), scope, "sp_executesql");
            try
            {
                var stmts = new Parser(sql).ParseBatch();
                ExecList(stmts, scope);
            }
            catch (ReturnSignal) { }
            CopyOutputs(args, scope);
            return 0;
        }

        private static void Bind(List<(string Name, Var Var)> declared, List<Argument> args, Scope scope, string proc)
        {
            foreach (var d in declared) scope.Vars[d.Name] = d.Var;
            var given = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            for (int k = 0; k < args.Count; k++)
            {
                var a = args[k];
                string name = !string.IsNullOrEmpty(a.Name) ? a.Name : k < declared.Count ? declared[k].Name : null;
                if (name == null || !scope.Vars.TryGetValue(name, out var v))
                    throw new TsqlException(8145, 16, (name ?? "An argument") + " is not a parameter for procedure " + proc + ".");
                if (a.Value is DefaultMarker) continue;
                v.Value = Coerce(a.Value, v.PgType);
                a.Name = name;
                given.Add(name);
            }
            foreach (var d in declared)
            {
                if (given.Contains(d.Name)) continue;
                if (d.Var.HasDefault) d.Var.Value = d.Var.Default;
                else
                    throw new TsqlException(201, 16, "Procedure or function '" + proc + "' expects parameter '" + d.Name + "', which was not supplied.");
            }
        }

        private static void CopyOutputs(List<Argument> args, Scope scope)
        {
            foreach (var a in args)
                if (a.Output && a.Name != null && scope.Vars.TryGetValue(a.Name, out var v))
                {
                    a.Value = v.Value;
                    if (a.Bound != null) a.Bound.Value = Coerce(v.Value, a.Bound.PgType);
                }
        }

        public sealed class DefaultMarker { public static readonly DefaultMarker Value = new DefaultMarker(); }

        /// <summary>EXEC [@rc =] proc args | EXEC (string).</summary>
        private void ExecStatement(List<Tok> t, Scope scope)
        {
            int i = 1;
            if (t[i].IsOp("("))
            {
                int c = Translator.Close(t, i);
                var parts = Translator.SplitCommas(t, i + 1, c);
                string sql = string.Concat(parts.Select(p => Convert.ToString(Eval(t, p.Item1, p.Item2, scope))));
                var inner = new Scope();
                try { ExecList(new Parser(sql).ParseBatch(), inner); }
                catch (ReturnSignal) { }
                return;
            }
            Var returnTo = null;
            if (t[i].Kind == TokKind.Var && i + 1 < t.Count && t[i + 1].IsOp("=")) { returnTo = Lookup(scope, t[i].Text); i += 2; }
            var (schema, name) = SplitName(t, ref i);
            var args = new List<Argument>();
            foreach (var (a, b) in Translator.SplitCommas(t, i, t.Count))
            {
                var arg = new Argument();
                int s = a, e = b;
                if (e - s >= 2 && t[s].Kind == TokKind.Var && t[s + 1].IsOp("=")) { arg.Name = t[s].Text; s += 2; }
                if (e > s && (t[e - 1].Is("OUTPUT") || t[e - 1].Is("OUT"))) { arg.Output = true; e--; }
                if (e - s == 1 && t[s].Is("DEFAULT")) arg.Value = DefaultMarker.Value;
                else
                {
                    if (arg.Output && t[s].Kind == TokKind.Var) arg.Bound = Lookup(scope, t[s].Text);
                    arg.Value = Eval(t, s, e, scope);
                }
                args.Add(arg);
            }
            int rc = CallProcedure(schema, name, args);
            if (returnTo != null) returnTo.Value = Coerce(rc, returnTo.PgType);
        }
    }
}
