// SQL Server stand-in: one client connection (pre-login, login, batches, RPC calls, transaction requests).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Security;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Npgsql;

namespace SqlServerStub
{
    /// <summary>
    /// Logins are checked by PostgreSQL rather than by a login list of the session's own. A SQL
    /// login signs in as the PostgreSQL role of the same name with the password it sent. A Windows
    /// login signs in as sa and is then switched to the matching role.
    /// </summary>
    public class Session
    {
        private readonly TdsChannel _ch;
        private readonly Stream _stream;
        private bool _killed;
        private readonly string _pgBase;
        private readonly int _spid;
        private Engine _engine;
        private string _login, _password, _initialDatabase, _appName, _hostName;
        private int _clientPid;
        private bool _integrated; // a Windows login, signed in through Kerberos: PostgreSQL is reached as sa, then as the login's role

        public Session(Stream stream, string pgBase, int spid)
        {
            _ch = new TdsChannel(stream);
            _stream = stream;
            _pgBase = pgBase;
            _spid = spid;
        }

        public void Run()
        {
            try
            {
                if (!_ch.ReadMessage(out byte type, out _, out byte[] data) || type != TdsChannel.PreLogin) return;
                bool mars = PreLoginOption(data, 4) == 1;
                _ch.WriteMessage(TdsChannel.Reply, PreLoginReply(mars));
                if (!_ch.ReadMessage(out type, out _, out data) || type != TdsChannel.Login7) return;
                if (!Login(data)) return;
                Engine.Sessions[_spid] = _engine;
                if (mars) _ch.StartMars(); // the client multiplexes from the login's answer on
                // Each request runs on a worker while this thread keeps reading, so that an attention
                // (command timeout or SqlCommand.Cancel) can stop the PostgreSQL statement.
                byte status;
                bool have = _ch.ReadMessage(out type, out status, out data);
                while (have)
                {
                    if (type == TdsChannel.Attention)
                    {
                        SendAttentionAck();
                        have = _ch.ReadMessage(out type, out status, out data);
                        continue;
                    }
                    var gate = new object();
                    bool finished = false, cancelled = false;
                    byte t0 = type, s0 = status; byte[] d0 = data;
                    int sid = _ch.Sid;
                    var work = Task.Run(() =>
                    {
                        byte[] reply = Handle(t0, s0, d0);
                        lock (gate)
                        {
                            finished = true;
                            if (!cancelled && reply != null) _ch.WriteMessage(TdsChannel.Reply, reply, sid);
                        }
                        if (_killed) _stream.Close();
                    });
                    have = _ch.ReadMessage(out type, out status, out data);
                    if (!have || type == TdsChannel.Attention)
                    {
                        lock (gate) { if (!finished) { cancelled = true; _engine.Cancel(); } }
                        // A statement that the attention reached before it began (between two statements of a
                        // procedure) is stopped too: the cancel is sent again until the request ends.
                        while (!work.Wait(500)) _engine.Cancel();
                        if (!have) break;
                        SendAttentionAck();
                        have = _ch.ReadMessage(out type, out status, out data);
                        continue;
                    }
                    work.Wait();
                }
            }
            catch (IOException) { }
            catch (SocketException) { }
            catch (ObjectDisposedException) when (_killed) { }
            // Any other failure ends this session only (a connection that another's DROP DATABASE ... WITH (FORCE) ended
            // while it signed in took the whole stand-in down).
            catch (Exception e) { Console.Error.WriteLine("spid " + _spid + ": " + e); }
            finally
            {
                Engine.Sessions.TryRemove(_spid, out _);
                _engine?.Pg?.Dispose();
            }
        }

        private void SendAttentionAck()
        {
            var w = new TdsWriter();
            w.Done(0xFD, TdsWriter.DoneAttn, 0, 0);
            _ch.WriteMessage(TdsChannel.Reply, w.ToArray());
        }

        /// <summary>Carries out one request; returns the reply, or null when the client has gone.</summary>
        private byte[] Handle(byte type, byte status, byte[] data)
        {
            _engine.Out = new TdsWriter();
            _engine.Cancelled = false;
            if (_engine.PgEnded && !Recover((status & 0x18) != 0)) return _engine.Out.ToArray();
            if ((status & 0x18) != 0) ResetConnection();
            try
            {
                switch (type)
                {
                    case TdsChannel.SqlBatch: Batch(data); break;
                    case TdsChannel.Rpc: Rpc(data); break;
                    case TdsChannel.TransactionManager: TransactionRequest(data); break;
                    default: throw new TsqlException(50000, 20, "Unexpected TDS message type " + type + ".");
                }
            }
            catch (TsqlException e) { _engine.Report(e, null); _engine.Out.Done(0xFD, TdsWriter.DoneError, 0, 0); }
            catch (Exception e) when (!(e is IOException))
            {
                Console.Error.WriteLine("spid " + _spid + ": " + e);
                _engine.Report(new TsqlException(50000, 16, "Internal error in the SQL Server stand-in: " + e.Message), null);
                _engine.Out.Done(0xFD, TdsWriter.DoneError, 0, 0);
            }
            return _engine.Out.ToArray();
        }

        /// <summary>
        /// A session whose PostgreSQL connection another's DROP DATABASE ... WITH (FORCE) ended: its database was restored
        /// or dropped, which SQL Server's SINGLE_USER WITH ROLLBACK IMMEDIATE lets happen by killing the sessions in it.
        /// SqlClient recovers an idle killed session at its next request; so here one with no open transaction (or taken
        /// again from the pool) goes on with a new connection to its database. One inside a transaction, or whose database
        /// is gone, is told it was killed (severity 21, on which the client drops the connection) and ends.
        /// </summary>
        private bool Recover(bool reset)
        {
            _engine.PgEnded = false;
            string database = reset ? _initialDatabase : _engine.Database;
            if (reset || _engine.TranCount == 0)
            {
                try
                {
                    var next = Connect(database);
                    _engine.Pg.Dispose();
                    _engine.Pg = next;
                    _engine.Database = database;
                    return true;
                }
                catch (PostgresException e) when (e.SqlState == "3D000") { }
            }
            _engine.Out.Message(true, 596, 1, 21, "Cannot continue the execution because the session is in the kill state.", _engine.ServerName, null, 1);
            _engine.Out.Done(0xFD, TdsWriter.DoneError, 0, 0);
            _killed = true;
            return false;
        }

        /// <summary>The first byte of a pre-login option of the client's message, or -1.</summary>
        private static int PreLoginOption(byte[] d, byte token)
        {
            for (int i = 0; i + 4 < d.Length && d[i] != 0xFF; i += 5)
                if (d[i] == token && ((d[i + 3] << 8) | d[i + 4]) > 0)
                    return d[(d[i + 1] << 8) | d[i + 2]];
            return -1;
        }

        /// <summary>
        /// Offers ENCRYPTION as not supported (2), so a client that requires encryption fails at
        /// pre-login. SQL Server instead answers at least that the login is encrypted and then runs
        /// a TLS handshake.
        /// </summary>
        private static byte[] PreLoginReply(bool mars)
        {
            // VERSION, ENCRYPTION = not supported, INSTOPT, THREADID, MARS as the client asked, terminator.
            var options = new (byte Token, byte[] Data)[]
            {
                (0, new byte[] { 13, 0, 0x0F, 0xA1, 0, 0 }),
                (1, new byte[] { 2 }),
                (2, new byte[] { 0 }),
                (3, new byte[4]),
                (4, new byte[] { (byte)(mars ? 1 : 0) }),
            };
            var ms = new MemoryStream();
            int offset = options.Length * 5 + 1;
            foreach (var o in options)
            {
                ms.WriteByte(o.Token);
                ms.WriteByte((byte)(offset >> 8)); ms.WriteByte((byte)offset);
                ms.WriteByte((byte)(o.Data.Length >> 8)); ms.WriteByte((byte)o.Data.Length);
                offset += o.Data.Length;
            }
            ms.WriteByte(0xFF);
            foreach (var o in options) ms.Write(o.Data, 0, o.Data.Length);
            return ms.ToArray();
        }

        private static string LoginString(byte[] d, int at, bool password = false)
        {
            int off = BitConverter.ToUInt16(d, at), len = BitConverter.ToUInt16(d, at + 2);
            var bytes = new byte[len * 2];
            Buffer.BlockCopy(d, off, bytes, 0, bytes.Length);
            if (password)
                for (int i = 0; i < bytes.Length; i++)
                {
                    byte b = (byte)(bytes[i] ^ 0xA5);
                    bytes[i] = (byte)((b << 4) | (b >> 4));
                }
            return Encoding.Unicode.GetString(bytes);
        }

        /// <summary>The PostgreSQL settings of this session's login for a database.</summary>
        public NpgsqlConnectionStringBuilder PgSettings(string database) => new NpgsqlConnectionStringBuilder(_pgBase)
        {
            Username = _integrated ? "sa" : _login,
            Password = _integrated ? Program.SaPassword : _password,
            Database = database,
            SearchPath = "dbo,public",
            IncludeErrorDetail = true,
            // A statement waits as SQL Server's would, until the client's timeout or cancel stops it (attention), but
            // no longer than 5 minutes: under Mono a cancel sometimes never reaches the stand-in, and 017's termination
            // watcher then waits on its mutex for ever when the company is closed.
            CommandTimeout = 300,
            GssEncryptionMode = GssEncryptionMode.Disable, // the stand-in's own Kerberos ticket is not for PostgreSQL
            ApplicationName = _appName.Length > 60 ? _appName.Substring(0, 60) : _appName,
        };

        public NpgsqlConnection Connect(string database)
        {
            var c = new NpgsqlConnection(PgSettings(database).ConnectionString);
            c.Open();
            // A database gets (or updates) the stand-in's functions and views when its marker differs from this build's.
            using (var cmd = new NpgsqlCommand("SELECT coalesce(obj_description(to_regnamespace('tsql')::oid, 'pg_namespace'), ''), set_config('tsql.host_name', $1, false)", c))
            {
                cmd.Parameters.Add(new NpgsqlParameter { Value = _hostName });
                if ((string)cmd.ExecuteScalar() != Program.BootstrapVersion)
                {
                    try
                    {
                        using (var boot = new NpgsqlCommand(Program.Bootstrap + ";\nCOMMENT ON SCHEMA tsql IS '" + Program.BootstrapVersion + "'", c))
                            boot.ExecuteNonQuery();
                    }
                    catch (PostgresException e) { Console.Error.WriteLine("bootstrap of " + database + ": " + e.MessageText); }
                }
            }
            using (var cmd = new NpgsqlCommand("INSERT INTO tsql.sessions VALUES (pg_backend_pid(), $1, $2) ON CONFLICT (pid) DO UPDATE SET host_name = $1, host_process_id = $2", c))
            {
                cmd.Parameters.Add(new NpgsqlParameter { Value = _hostName });
                cmd.Parameters.Add(new NpgsqlParameter { Value = _clientPid });
                try { cmd.ExecuteNonQuery(); } catch (PostgresException) { } // a database the bootstrap could not reach
            }
            if (_integrated)
                using (var cmd = new NpgsqlCommand("SET SESSION AUTHORIZATION " + Translator.Ident(_login, true), c)) cmd.ExecuteNonQuery();
            return c;
        }

        private bool Login(byte[] d)
        {
            uint tdsVersion = BitConverter.ToUInt32(d, 4);
            int packetSize = BitConverter.ToInt32(d, 8);
            _clientPid = BitConverter.ToInt32(d, 16);
            _hostName = LoginString(d, 36);
            _login = LoginString(d, 40);
            _password = LoginString(d, 44, true);
            _appName = LoginString(d, 48);
            _initialDatabase = LoginString(d, 68);
            if (string.IsNullOrEmpty(_initialDatabase)) _initialDatabase = "master";
            _engine = new Engine(Connect) { Spid = _spid, Database = _initialDatabase, PgSettings = PgSettings };
            var w = _engine.Out;
            try
            {
                if ((d[25] & 0x80) != 0) IntegratedLogin(d);
                else if (string.IsNullOrEmpty(_login))
                    throw new TsqlException(18452, 14, "Login failed. The login is from an untrusted domain and cannot be used with Integrated authentication.");
                try { _engine.Pg = Connect(_initialDatabase); }
                catch (PostgresException e) when (e.SqlState == "28P01" || e.SqlState == "28000")
                {
                    throw new TsqlException(18456, 14, "Login failed for user '" + _login + "'.");
                }
                catch (PostgresException e) when (e.SqlState == "3D000")
                {
                    w.Message(true, 4060, 1, 11, "Cannot open database \"" + _initialDatabase + "\" requested by the login. The login failed.", _engine.ServerName, "", 1);
                    throw new TsqlException(18456, 14, "Login failed for user '" + _login + "'.");
                }
            }
            catch (TsqlException e)
            {
                w.Message(true, e.Number, 1, e.Severity, e.Message, _engine.ServerName, "", 1);
                w.Done(0xFD, TdsWriter.DoneError, 0, 0);
                _ch.WriteMessage(TdsChannel.Reply, w.ToArray());
                return false;
            }
            catch (NpgsqlException e)
            {
                w.Message(true, 18456, 1, 14, "Login failed for user '" + _login + "'. " + e.Message, _engine.ServerName, "", 1);
                w.Done(0xFD, TdsWriter.DoneError, 0, 0);
                _ch.WriteMessage(TdsChannel.Reply, w.ToArray());
                return false;
            }
            if (packetSize < 512 || packetSize > 32767) packetSize = 4096;
            w.EnvChange(1, _initialDatabase, "master");
            w.Message(false, 5701, 2, 0, "Changed database context to '" + _initialDatabase + "'.", _engine.ServerName, "", 1);
            w.EnvChangeBytes(7, TdsType.Collation, new byte[0]);
            w.EnvChange(2, "us_english", "");
            w.EnvChange(4, packetSize.ToString(), "4096");
            uint version = tdsVersion >= 0x74000004 ? 0x74000004u : 0x730B0003u;
            w.LoginAck(version, "Microsoft SQL Server", new byte[] { 13, 0, 0x0F, 0xA1 });
            w.Done(0xFD, 0, 0, 0);
            _ch.WriteMessage(TdsChannel.Reply, w.ToArray());
            _ch.PacketSize = packetSize;
            return true;
        }

        /// <summary>
        /// Windows authentication: the client's Kerberos token (SPNEGO) is checked with the stand-in's keytab
        /// (KRB5_KTNAME), and the principal user@REALM signs in as the Windows login REALM\user (the realm's first
        /// label), admitted only where that login exists.
        /// </summary>
        private void IntegratedLogin(byte[] d)
        {
            int at = BitConverter.ToUInt16(d, 78), length = BitConverter.ToUInt16(d, 80);
            if (length == 0xFFFF) length = BitConverter.ToInt32(d, 90);
            byte[] token = d.AsSpan(at, length).ToArray();
            var untrusted = new TsqlException(18452, 14, "Login failed. The login is from an untrusted domain and cannot be used with Integrated authentication.");
            using (var auth = new NegotiateAuthentication(new NegotiateAuthenticationServerOptions()))
            {
                while (true)
                {
                    byte[] reply;
                    NegotiateAuthenticationStatusCode status;
                    try { reply = auth.GetOutgoingBlob(token, out status); }
                    catch (Exception e) when (!(e is IOException)) { Console.Error.WriteLine("spid " + _spid + ": " + e.Message); throw untrusted; } // no GSSAPI library or keytab
                    if (status == NegotiateAuthenticationStatusCode.Completed) break;
                    if (status != NegotiateAuthenticationStatusCode.ContinueNeeded)
                    {
                        Console.Error.WriteLine("spid " + _spid + ": integrated login refused: " + status);
                        throw untrusted;
                    }
                    var w = new TdsWriter();
                    w.Byte(0xED); w.UShort((ushort)reply.Length); w.Bytes(reply);
                    _ch.WriteMessage(TdsChannel.Reply, w.ToArray());
                    if (!_ch.ReadMessage(out byte type, out _, out token) || type != 17) throw untrusted;
                }
                string principal = auth.RemoteIdentity.Name;
                int realm = principal.LastIndexOf('@');
                _login = realm < 0 ? principal : principal.Substring(realm + 1).Split('.')[0] + "\\" + principal.Substring(0, realm);
            }
            var csb = new NpgsqlConnectionStringBuilder(_pgBase) { Username = "sa", Password = Program.SaPassword, Database = "postgres", GssEncryptionMode = GssEncryptionMode.Disable };
            using (var c = new NpgsqlConnection(csb.ConnectionString))
            using (var cmd = new NpgsqlCommand("SELECT rolname::text FROM pg_roles WHERE lower(rolname) = lower($1) AND rolcanlogin", c))
            {
                c.Open();
                cmd.Parameters.Add(new NpgsqlParameter { Value = _login });
                string role = cmd.ExecuteScalar() as string;
                if (role == null) throw new TsqlException(18456, 14, "Login failed for user '" + _login + "'.");
                _login = role;
            }
            _integrated = true;
        }

        private void ResetConnection()
        {
            _engine.Reset();
            _engine.Out.EnvChangeBytes(18, new byte[0], new byte[0]);
            if (_engine.Database != _initialDatabase)
            {
                try { _engine.Use(_initialDatabase); } catch (TsqlException) { }
            }
        }

        /// <summary>Skips ALL_HEADERS (TDS 7.2 and later).</summary>
        private static int SkipHeaders(byte[] d) => d.Length >= 4 ? BitConverter.ToInt32(d, 0) : 0;

        private void Batch(byte[] d)
        {
            int at = SkipHeaders(d);
            string sql = Encoding.Unicode.GetString(d, at, d.Length - at);
            _engine.InRpc = false;
            _engine.RunBatch(sql, new Scope());
            _engine.Out.Done(0xFD, 0, 0, 0);
        }

        /// <summary>
        /// Only these system procedure ids get names. The cursor procedures (ids 1 to 9) and
        /// sp_prepexecrpc (14), which SQL Server runs, reach RunRpc under the name "proc id"
        /// followed by the number.
        /// </summary>
        private static readonly Dictionary<int, string> ProcIds = new Dictionary<int, string>
        {
            { 10, "sp_executesql" }, { 11, "sp_prepare" }, { 12, "sp_execute" }, { 13, "sp_prepexec" }, { 15, "sp_unprepare" },
        };

        private void Rpc(byte[] d)
        {
            var r = new TdsReader(d, SkipHeaders(d));
            _engine.InRpc = true;
            while (!r.AtEnd)
            {
                int nameLen = r.UShort();
                string name;
                if (nameLen == 0xFFFF)
                {
                    int id = r.UShort();
                    name = ProcIds.TryGetValue(id, out var n) ? n : "proc id " + id;
                }
                else name = Encoding.Unicode.GetString(r.Bytes(nameLen * 2));
                r.UShort(); // option flags
                var args = new List<Engine.Argument>();
                while (!r.AtEnd && r.Peek() != 0xFF && r.Peek() != 0x80 && r.Peek() != 0xFE)
                {
                    var a = new Engine.Argument { Name = r.BVarChar() };
                    byte flags = r.Byte();
                    a.Output = (flags & 1) != 0;
                    a.Tds = TdsType.ReadInfo(r);
                    a.Value = a.Tds.ReadValue(r);
                    if ((flags & 2) != 0) a.Value = Engine.DefaultMarker.Value;
                    if (string.IsNullOrEmpty(a.Name)) a.Name = null;
                    args.Add(a);
                }
                if (!r.AtEnd) r.Byte(); // batch separator
                RunRpc(name, args);
            }
        }

        private void RunRpc(string name, List<Engine.Argument> args)
        {
            var w = _engine.Out;
            int status = 0;
            bool failed = false;
            try
            {
                var (schema, proc) = Engine.SplitName(name);
                status = _engine.CallProcedure(schema, proc, args);
            }
            catch (TsqlException e) { _engine.Report(e, new Scope { Procedure = name }); failed = true; status = -6; }
            w.ReturnStatus(status);
            ushort ordinal = 0;
            foreach (var a in args)
            {
                if (a.Output && a.Name != null && a.Tds != null)
                    w.ReturnValue(ordinal, a.Name, a.Tds, ConvertForTds(a.Value, a.Tds));
                ordinal++;
            }
            w.Done(0xFE, (ushort)(failed ? TdsWriter.DoneError : 0), 0xE0, 0);
        }

        private static object ConvertForTds(object v, TdsType t)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            switch (t.Type)
            {
                case 0x24: return v is Guid ? v : Guid.Parse(v.ToString());
                case 0xA5: case 0xAD: return v is byte[]? v : Encoding.Unicode.GetBytes(v.ToString());
                default: return v;
            }
        }

        private void TransactionRequest(byte[] d)
        {
            var r = new TdsReader(d, SkipHeaders(d));
            int request = r.UShort();
            _engine.InRpc = false;
            switch (request)
            {
                case 5: // begin
                {
                    byte isolation = r.Byte();
                    // Isolation 5 is SNAPSHOT in TDS, but it runs here as REPEATABLE READ. A level
                    // of 0 (no change), or any other unlisted value, gives a null level.
                    string level = isolation switch { 1 => "READ UNCOMMITTED", 2 => "READ COMMITTED", 3 => "REPEATABLE READ", 4 => "SERIALIZABLE", 5 => "REPEATABLE READ", _ => null };
                    _engine.BeginTransaction(level);
                    break;
                }
                case 7: // commit
                    r.BVarChar();
                    while (_engine.TranCount > 0) _engine.Commit();
                    if (!r.AtEnd && (r.Byte() & 1) != 0) _engine.BeginTransaction();
                    break;
                case 8: // rollback
                {
                    string name = r.BVarChar();
                    if (string.IsNullOrEmpty(name)) _engine.RollbackAll(); else _engine.Rollback(name);
                    if (!r.AtEnd && (r.Byte() & 1) != 0) _engine.BeginTransaction();
                    break;
                }
                case 9: // save
                    _engine.Save(r.BVarChar());
                    break;
                default:
                    // Every other request, such as getting the DTC address or propagating a
                    // distributed transaction, ends with error 8509. SQL Server, by contrast,
                    // takes part in DTC transactions.
                    throw new TsqlException(8509, 16, "Distributed transactions are not supported by this server.");
            }
            _engine.Out.Done(0xFD, 0, 0, 0);
        }
    }
}
