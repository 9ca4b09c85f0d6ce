// SQL Server stand-in: BACKUP DATABASE, RESTORE FILELISTONLY / DATABASE, DBCC CHECKDB and CHECKIDENT, done by PostgreSQL's own
// tools: a backup file is a pg_dump archive (custom format) of the database, which pg_restore reads back.
// Windows paths are mapped to this machine's files as MONO_IOMAP=all maps them for the programs.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStub
{
    public partial class Engine
    {
        /// <summary>The PostgreSQL settings of the session's login for a database (pg_dump and pg_restore sign in with them).</summary>
        public Func<string, NpgsqlConnectionStringBuilder> PgSettings;

        /// <summary>
        /// A path as a program under MONO_IOMAP=all reaches it: backslashes are slashes, a drive letter is dropped,
        /// "\\server\share" is "/server/share", and each part that exists under another case is found.
        /// </summary>
        public static string MapPath(string path)
        {
            string p = path.Replace('\\', '/');
            // Unlike SQL Server, the drive letter is dropped, so C:\Bak\a.bak and D:\Bak\a.bak
            // reach the same file.
            if (p.Length >= 2 && char.IsLetter(p[0]) && p[1] == ':') p = p.Substring(2);
            string mapped = p.StartsWith("/") ? "/" : "";
            foreach (string part in p.Split('/', StringSplitOptions.RemoveEmptyEntries))
            {
                string next = Path.Combine(mapped, part);
                if (!File.Exists(next) && !Directory.Exists(next) && Directory.Exists(mapped.Length == 0 ? "." : mapped))
                    next = Directory.EnumerateFileSystemEntries(mapped.Length == 0 ? "." : mapped)
                        .FirstOrDefault(e => string.Equals(Path.GetFileName(e), part, StringComparison.OrdinalIgnoreCase)) ?? next;
                mapped = next;
            }
            return mapped;
        }

        private object Operand(List<Tok> t, int i, Scope scope) =>
            t[i].Kind == TokKind.Var || t[i].Kind == TokKind.String ? Eval(t, i, i + 1, scope) : t[i].Value;

        /// <summary>The file named by "DISK = file" in the statement, as given.</summary>
        private string DiskFile(List<Tok> t, Scope scope, string verb)
        {
            int at = t.FindIndex(x => x.Is("DISK"));
            if (at < 0 || at + 2 >= t.Count || !t[at + 1].IsOp("="))
                throw new TsqlException(102, 15, verb + ": this server takes backups TO DISK / FROM DISK = file only.");
            return Convert.ToString(Operand(t, at + 2, scope), CultureInfo.InvariantCulture);
        }

        /// <summary>The WITH options of a BACKUP or RESTORE statement, each as its tokens.</summary>
        private static List<List<Tok>> WithOptions(List<Tok> t)
        {
            int at = t.FindIndex(x => x.Is("WITH"));
            return at < 0 ? new List<List<Tok>>() : Translator.SplitCommas(t, at + 1, t.Count).Select(p => t.GetRange(p.Item1, p.Item2 - p.Item1)).ToList();
        }

        private bool DatabaseExists(string name) =>
            Run("SELECT 1 FROM pg_database WHERE datname = $1", new List<NpgsqlParameter> { Param(name, null) }, r => r.Read());

        /// <summary>Runs pg_dump or pg_restore as the session's login; the tool's error text when it fails.</summary>
        private string RunTool(string tool, string database, params string[] args)
        {
            var pg = PgSettings(database);
            var start = new ProcessStartInfo(tool) { RedirectStandardError = true, RedirectStandardOutput = true, UseShellExecute = false };
            foreach (string a in args) start.ArgumentList.Add(a);
            start.Environment["PGHOST"] = pg.Host;
            start.Environment["PGPORT"] = pg.Port.ToString(CultureInfo.InvariantCulture);
            start.Environment["PGUSER"] = pg.Username;
            start.Environment["PGPASSWORD"] = pg.Password ?? "";
            start.Environment["PGDATABASE"] = database;
            using (var process = Process.Start(start))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0) throw new ToolFailed(error.Result.Trim());
                return output;
            }
        }

        private class ToolFailed : Exception { public ToolFailed(string message) : base(message) { } }

        private TsqlException Terminated(string verb, int number, string message)
        {
            Out.Message(true, number, 1, 16, message, ServerName, null, 1);
            return new TsqlException(3013, 16, verb + " is terminating abnormally.");
        }

        private void Processed(string verb, string file, DateTime started)
        {
            // Pages are counted from the archive's size, not from the database's pages as in SQL
            // Server: a 100000-byte file gives 100000 / 8192 + 1 = 13 pages.
            long pages = new FileInfo(file).Length / 8192 + 1;
            double seconds = Math.Max(0.001, (DateTime.UtcNow - started).TotalSeconds);
            Out.Message(false, 3014, 1, 0, string.Format(CultureInfo.InvariantCulture, "{0} successfully processed {1} pages in {2:0.000} seconds ({3:0.000} MB/sec).",
                verb, pages, seconds, pages * 8192 / 1048576.0 / seconds), ServerName, null, 1);
        }

        /// <summary>BACKUP DATABASE name TO DISK = file [WITH ...]: the file is written anew with the database's pg_dump archive.</summary>
        private void BackupDatabase(List<Tok> t, Scope scope)
        {
            if (t.Count < 3 || !t[1].Is("DATABASE"))
                throw new TsqlException(102, 15, "Incorrect syntax near '" + (t.Count > 1 ? t[1].Text : "BACKUP") + "': this server backs up whole databases only.");
            string name = Convert.ToString(Operand(t, 2, scope), CultureInfo.InvariantCulture);
            string given = DiskFile(t, scope, "BACKUP DATABASE");
            string file = MapPath(given);
            if (!DatabaseExists(name))
                throw Terminated("BACKUP DATABASE", 911, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
            if (!Directory.Exists(Path.GetDirectoryName(Path.GetFullPath(file))))
                throw Terminated("BACKUP DATABASE", 3201, "Cannot open backup device '" + given + "'. Operating system error 3(The system cannot find the path specified.).");
            var started = DateTime.UtcNow;
            // The WITH options are never read. Unlike SQL Server's default NOINIT, which appends,
            // the file is replaced, and INIT, COMPRESSION and the like change nothing.
            try { RunTool("pg_dump", name, "-w", "-Fc", "-f", file, name); }
            catch (ToolFailed e) { throw Terminated("BACKUP DATABASE", 3201, "Cannot open backup device '" + given + "'. " + e.Message); }
            Processed("BACKUP DATABASE", file, started);
        }

        /// <summary>The backup's files as RESTORE FILELISTONLY lists them: the database's data and log file, named as sys.database_files names them.</summary>
        private (string Database, List<(string Logical, string Physical, string Type)> Files) BackupContents(string given, string file, string verb)
        {
            if (!File.Exists(file))
                throw Terminated(verb, 3201, "Cannot open backup device '" + given + "'. Operating system error 2(The system cannot find the file specified.).");
            string toc;
            try { toc = RunTool("pg_restore", "postgres", "-l", file); }
            catch (ToolFailed) { throw Terminated(verb, 3241, "The media family on device '" + given + "' is incorrectly formed. SQL Server cannot process this media family."); }
            var m = Regex.Match(toc, @"^;\s*dbname: (.*)$", RegexOptions.Multiline);
            // Unlike SQL Server, which lists the files the backup holds, every archive gives these
            // two rows. They are named after the dumped database, or after the file name without
            // its extension when the list has no dbname line.
            string database = m.Success ? m.Groups[1].Value.TrimEnd('\r') : Path.GetFileNameWithoutExtension(file);
            return (database, new List<(string, string, string)>
            {
                (database + "_Data", database + "_Data.mdf", "D"),
                (database + "_Log", database + "_Log.ldf", "L"),
            });
        }

        /// <summary>RESTORE FILELISTONLY FROM DISK = file, or RESTORE DATABASE name FROM DISK = file [WITH REPLACE, MOVE a TO b, ...].</summary>
        private void Restore(List<Tok> t, Scope scope)
        {
            string verb = t.Count > 1 ? t[1].Text.ToUpperInvariant() : "";
            if (verb != "FILELISTONLY" && verb != "DATABASE")
                throw new TsqlException(102, 15, "Incorrect syntax near '" + verb + "': this server takes RESTORE FILELISTONLY and RESTORE DATABASE only.");
            string given = DiskFile(t, scope, "RESTORE " + verb);
            string file = MapPath(given);
            var (source, files) = BackupContents(given, file, "RESTORE " + verb);
            long size = new FileInfo(file).Length;
            if (verb == "FILELISTONLY")
            {
                var args = new List<NpgsqlParameter>();
                var rows = new List<string>();
                for (int i = 0; i < files.Count; i++)
                {
                    args.Add(Param(files[i].Logical, null)); args.Add(Param(files[i].Physical, null)); args.Add(Param(files[i].Type, null));
                    rows.Add(string.Format(CultureInfo.InvariantCulture, "(${0}::varchar(128), ${1}::varchar(260), ${2}::char(1), {3}, {4}::numeric(20,0), 35184372080640::numeric(20,0), {5}::bigint)",
                        3 * i + 1, 3 * i + 2, 3 * i + 3, files[i].Type == "D" ? "'PRIMARY'::varchar(128)" : "NULL::varchar(128)", files[i].Type == "D" ? size : 0, i + 1));
                }
                // SQL Server's FILELISTONLY has many more columns, such as CreateLSN and UniqueId.
                // Here Size is the archive's length for the data row and 0 for the log row, and
                // MaxSize is fixed.
                RunToClient("SELECT * FROM (VALUES " + string.Join(", ", rows) + ") AS f(\"LogicalName\", \"PhysicalName\", \"Type\", \"FileGroupName\", \"Size\", \"MaxSize\", \"FileId\")", args, "SELECT");
                return;
            }
            string name = Convert.ToString(Operand(t, 2, scope), CultureInfo.InvariantCulture);
            bool replace = false;
            // MOVE is only checked against the logical names, and its target path is never used.
            // Options such as NORECOVERY or STATS are ignored, unlike SQL Server, which applies
            // them.
            foreach (var option in WithOptions(t))
            {
                if (option.Count == 1 && option[0].Is("REPLACE")) replace = true;
                else if (option.Count == 4 && option[0].Is("MOVE") && option[2].Is("TO"))
                {
                    string logical = Convert.ToString(Operand(option, 1, scope), CultureInfo.InvariantCulture);
                    if (!files.Any(f => string.Equals(f.Logical, logical, StringComparison.OrdinalIgnoreCase)))
                        throw Terminated("RESTORE DATABASE", 3234, "Logical file '" + logical + "' is not part of database '" + name + "'. Use RESTORE FILELISTONLY to list the logical file names.");
                }
            }
            if (TranCount > 0) throw new TsqlException(3021, 16, "Cannot perform a backup or restore operation within a transaction.");
            if (DatabaseExists(name))
            {
                if (!replace && name != source)
                    throw Terminated("RESTORE DATABASE", 3154, "The backup set holds a backup of a database other than the existing '" + name + "' database.");
                // Only this session's database counts as in use. Other sessions in it lose their
                // connection in DropForced, where SQL Server fails with 3101.
                if (name == Database)
                    throw Terminated("RESTORE DATABASE", 3101, "Exclusive access could not be obtained because the database is in use.");
                DropForced(name);
            }
            var started = DateTime.UtcNow;
            Plain("CREATE DATABASE " + Translator.Ident(name, true) + " TEMPLATE template0");
            using (var created = new NpgsqlConnection(PgSettings(name).ConnectionString)) // as Bootstrap.sql, bit columns take integers (DEFAULT ((1)))
            using (var cmd = new NpgsqlCommand("UPDATE pg_cast SET castcontext = 'a' WHERE castsource = 'integer'::regtype AND casttarget = 'boolean'::regtype", created))
            {
                created.Open();
                cmd.ExecuteNonQuery();
            }
            try { RunTool("pg_restore", name, "-w", "--no-owner", "--exit-on-error", "-d", name, file); }
            catch (ToolFailed e)
            {
                DropForced(name);
                throw new TsqlException(3013, 16, "RESTORE DATABASE is terminating abnormally. The backup of '" + source + "' could not be restored: " + e.Message);
            }
            // pg_dump keeps no key's triggers: a key switched off (NOCHECK CONSTRAINT, marked by tsql.check_constraint) is switched off again.
            using (var restored = _connect(name))
            using (var cmd = new NpgsqlCommand(@"DO $$ DECLARE g record; BEGIN FOR g IN SELECT t.tgrelid::regclass AS rel, t.tgname FROM pg_trigger t
                JOIN pg_constraint k ON k.oid = t.tgconstraint WHERE obj_description(k.oid, 'pg_constraint') = 'NOCHECK' LOOP
                EXECUTE format('ALTER TABLE %s DISABLE TRIGGER %I', g.rel, g.tgname); END LOOP; END $$", restored))
                cmd.ExecuteNonQuery();
            Processed("RESTORE DATABASE", file, started);
        }

        /// <summary>DBCC CHECKDB [(name)] [WITH NO_INFOMSGS]: a database that opens is found clean.</summary>
        private void CheckDb(List<Tok> t)
        {
            string name = Database;
            if (t.Count > 3 && t[2].IsOp("(") && !t[3].IsOp(")") && t[3].Text != "0") name = t[3].Value;
            if (!DatabaseExists(name))
                throw new TsqlException(2520, 16, "Could not find database '" + name + "'. The database either does not exist, or was dropped before a statement tried to use it. Verify if the database name is correct.");
            if (name != Database) using (_connect(name)) { }
            if (WithOptions(t).Any(o => o.Count == 1 && o[0].Is("NO_INFOMSGS"))) return;
            Out.Message(false, 8989, 1, 0, "CHECKDB found 0 allocation errors and 0 consistency errors in database '" + name + "'.", ServerName, null, 1);
            Out.Message(false, 2528, 1, 0, "DBCC execution completed. If DBCC printed error messages, contact your system administrator.", ServerName, null, 1);
        }

        /// <summary>DBCC CHECKIDENT (table, RESEED, value): the table's next identity is value + 1, as for a table that has had rows.</summary>
        private void CheckIdent(List<Tok> t)
        {
            var parts = Translator.SplitCommas(t, 3, Translator.Close(t, 2));
            // Only the RESEED-with-value form acts. CHECKIDENT (table), NORESEED or a bare RESEED
            // return without the identity report that SQL Server prints.
            if (parts.Count < 3 || !t[parts[1].Item1].Is("RESEED")) return;
            string table = string.Join(".", t.GetRange(parts[0].Item1, parts[0].Item2 - parts[0].Item1).Where(x => !x.IsOp(".")).Select(x => Translator.Ident(x.Value)));
            long next = long.Parse(string.Concat(t.GetRange(parts[2].Item1, parts[2].Item2 - parts[2].Item1).Select(x => x.Text)), CultureInfo.InvariantCulture) + 1;
            var columns = new List<string>();
            Run("SELECT attname::text FROM pg_attribute WHERE attrelid = $1::regclass AND attidentity <> ''", new List<NpgsqlParameter> { Param(table, null) },
                r => { while (r.Read()) columns.Add(r.GetString(0)); return 0; });
            foreach (var column in columns)
                Plain("ALTER TABLE " + table + " ALTER COLUMN " + Translator.Ident(column) + " RESTART WITH " + Math.Max(1, next));
        }
    }
}
