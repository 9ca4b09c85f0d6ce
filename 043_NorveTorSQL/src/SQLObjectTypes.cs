/*
 * Defines the record types that rows are mapped onto, plus a named lock backed by a database
 * table. Record keeps a row version and the last-modified and last-persisted times, and comparing
 * the two times gives _Dirty. GuidRecord and IdentityRecord add a Guid or integer key, each with a
 * nested comparable PrimaryKey, and their key setters stamp _Modified. Mutex is a GuidRecord whose
 * constructor opens its own connection and transaction and runs [Common].[Mutex_Acquire]; its
 * Dispose rolls that transaction back and closes the connection. Reader wraps a SqlDataReader with
 * typed getters, and Mutex.Read uses it to fill a Mutex column by column.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Threading;
using System.Xml;

namespace NorveTor.SQL
{
    /// <summary>
    /// Record keyed by a Guid that the constructor takes from Server.NewSequentialGuid.
    /// </summary>
    public class GuidRecord
         : Record
    {
        //*************************
        //purpose   seed the class, default constructor
        //*************************
        public GuidRecord()
        {
            // Writing the field rather than _Id leaves _Modified null. The new record still counts
            // as dirty because _Persisted is also null.
            id = Server.NewSequentialGuid(); //for index performance
        }

        //*************************
        //purpose   primary key class
        //*************************
        public class PrimaryKey
            : IComparable
        {
            //consructor establishing the reference
            public PrimaryKey(Guid id)
            {
                Id = id;
            }

            public PrimaryKey(PrimaryKey other)
            {
                // The == operator below returns true when both sides are null, so a null other
                // reaches this throw.
                if (other == null)
                    throw new ArgumentNullException("other");
                Id = other.Id;
            }

            public PrimaryKey(Record record)
            {
                if (record == null)
                    throw new ArgumentNullException("record");

                // Only a GuidRecord or a subclass passes the as-cast; any other Record type is
                // rejected with ArgumentException.
                GuidRecord cast = record as GuidRecord;

                if (cast == null)
                    throw new ArgumentException("record needs to be of type SQL.GuidRecord");

                Id = cast._Id;
            }

            //column getter/setter
            public Guid Id
            {
                get;
                set;
            }

            public Guid _idnum
            {
                get
                {
                    return Id;
                }

                set
                {
                    Id = value;
                }
            }

            //*************************
            //purpose   compare primary keys to see if all tuples match
            //*************************
            public int CompareTo(object obj)
            {
                // A null argument returns -1, so this key sorts before null: key < null is true
                // and key > null is false.
                if (obj == null)
                    return -1;

                // A wrong type gives null here, which the == operator matches against null, so
                // this test throws.
                if (obj as PrimaryKey == null)
                    throw new ArgumentException("obj needs to be of type SQL.Record.PrimaryKey", "obj");

                // Ordering is Guid.CompareTo on the two ids.
                return Id.CompareTo(((PrimaryKey)obj).Id);
            }

            public static bool operator <(PrimaryKey left, PrimaryKey right)
            {
                // Only a null left side throws. A null right side goes on to CompareTo and yields
                // -1.
                if (left == null)
                    throw new ArgumentNullException("left");

                return left.CompareTo(right) < 0;
            }

            public static bool operator >(PrimaryKey left, PrimaryKey right)
            {
                if (left == null)
                    throw new ArgumentNullException("left");

                return left.CompareTo(right) > 0;
            }

            public static bool operator ==(PrimaryKey left, PrimaryKey right)
            {
                // Two null sides are equal; a null side against a non-null side is unequal.
                if ((object)left == null)
                    return (object)right == null;

                // With a non-null left side and a null right side, CompareTo returns -1, so the
                // result is false.
                return left.CompareTo(right) == 0;
            }

            public static bool operator !=(PrimaryKey left, PrimaryKey right)
            {
                if ((object)left == null)
                    return (object)right != null;

                return left.CompareTo(right) != 0;
            }

            //purpose   overriding hash code
            public override int GetHashCode()
            {
                // Hashes the Guid alone, matching Equals, so keys with equal ids fall in the same
                // bucket of a dictionary or set.
                return Id.GetHashCode();
            }

            //purpose   overriding equals
            public override bool Equals(object obj)
            {
                PrimaryKey other = obj as PrimaryKey;
                if ((object)other != null)
                    return Id.Equals(other.Id);

                // An argument that is not a key is compared with the Guid itself, so
                // key.Equals(someGuid) is true when the ids match. A null argument gives false.
                return Id.Equals(obj);
            }
        }

        //*************************
        //purpose   primary key getter/setter
        //*************************
        private Guid id;
        /// <summary>
        /// The setter is protected, and every write through it stamps _Modified.
        /// </summary>
        public Guid _Id
        {
            get
            {
                return id;
            }
            protected set
            {
                id = value;
                _Modified = DateTime.UtcNow;
            }
        }
        /// <summary>
        /// A public alias whose setter forwards to the protected _Id setter, so code outside the
        /// class can change the key and still stamp _Modified.
        /// </summary>
        public Guid _idnum
        {
            get
            {
                return _Id;
            }
            set
            {
                _Id = value;
            }
        }


    }

    /// <summary>
    /// Record keyed by an integer. The key starts at 0 and is written to the field directly, which
    /// leaves _Modified null.
    /// </summary>
    public class IdentityRecord
        : Record
    {
        public IdentityRecord() //purpose   seed the class, default constructor
        {
            //leave as is, server-side identity
            id = 0;
        }

        public class PrimaryKey : IComparable
        {
            //purpose   Consructor establishing the reference

            public PrimaryKey(int id)
            { Id = id; }


            public PrimaryKey(PrimaryKey other)
            {
                // As in GuidRecord.PrimaryKey, this null test fires because == returns true when
                // both sides are null.
                if (other == null)
                    throw new ArgumentNullException("other");

                Id = other.Id;
            }

            public PrimaryKey(Record record)
            {
                if (record == null)
                    throw new ArgumentNullException("record");

                // Any Record that is not an IdentityRecord or a subclass is rejected with
                // ArgumentException.
                IdentityRecord cast = record as IdentityRecord;

                if (cast == null)
                    throw new ArgumentException("record needs to be of type SQL.IdentityRecord");

                //cast succeeded
                Id = cast.Id;
            }


            //purpose   Column getter/setter

            public int Id
            {
                get;
                set;
            }

            public int _Id
            {
                get
                {
                    return Id;
                }
                set
                {
                    Id = value;
                }
            }


            //*************************
            //purpose   compare primary keys to see if all tuples match
            //*************************
            public int CompareTo(object obj)
            {
                // Same ordering rules as the Guid key, applied to integers: null sorts after every
                // key, and a different type throws.
                if (obj == null)
                    return -1;

                if (obj as PrimaryKey == null)
                    throw new ArgumentException("obj needs to be of type SQL.Record.PrimaryKey", "obj");

                return Id.CompareTo(((PrimaryKey)obj).Id);
            }

            public static bool operator <(PrimaryKey left, PrimaryKey right)
            {
                if (left == null)
                    throw new ArgumentNullException("left");

                return left.CompareTo(right) < 0;
            }

            public static bool operator >(PrimaryKey left, PrimaryKey right)
            {
                if (left == null)
                    throw new ArgumentNullException("left");

                return left.CompareTo(right) > 0;
            }

            public static bool operator ==(PrimaryKey left, PrimaryKey right)
            {
                // Same as GuidRecord.PrimaryKey: two null sides are equal, and a null side against
                // a non-null side is unequal.
                if ((object)left == null)
                    return (object)right == null;

                return left.CompareTo(right) == 0;
            }

            public static bool operator !=(PrimaryKey left, PrimaryKey right)
            {
                if ((object)left == null)
                    return (object)right != null;

                return left.CompareTo(right) != 0;
            }

            //purpose   overriding hash code
            public override int GetHashCode()
            {
                return Id.GetHashCode();
            }

            //purpose   overriding equals
            public override bool Equals(object obj)
            {
                PrimaryKey other = obj as PrimaryKey;
                if ((object)other != null)
                    return Id.Equals(other.Id);

                // As with the Guid key, a boxed int equal to Id also counts as equal.
                return Id.Equals(obj);
            }
        }


        private int id;
        /// <summary>
        /// The setter is protected; the public _Id property below forwards to it, so both paths
        /// stamp _Modified.
        /// </summary>
        public int Id
        {
            get
            {
                return id;
            }
            protected set
            {
                id = value;
                _Modified = DateTime.UtcNow;
            }
        }


        public int _Id
        {
            get
            {
                return Id;
            }
            set
            {
                Id = value;
            }
        }
    }

    /// <summary>
    /// A named lock stored in [Common].[Mutex]. An instance built with a Database keeps its own
    /// connection and transaction open until Dispose.
    /// </summary>
    public class Mutex : GuidRecord, IDisposable
    {
        #region public class methods / functions

        /// <summary>
        /// Holds the named mutex while polling how many sessions are blocked on it. Returns true as
        /// soon as the count equals waitForCount exactly, and false once the polls run out. Because
        /// retries is decremented before the test, retries = 3 gives two polls, and any value of 1
        /// or less gives none. Leaving the using block releases the mutex. An
        /// AcquisitionFailureException from the constructor is not caught here.
        /// </summary>
        public static bool SynchronizeExecution(Database database, string mutexName, int waitForCount, int samplePeriodInMillisecondsSeconds, int retries)
        {
            using (Mutex ghost = new Mutex(database, mutexName, "", true)) //acquire a mutex named: mutexName
            {
                using (Connection connection = database.CreateConnection())
                {
                    // One connection serves every poll; each poll gets a fresh command and binds
                    // @mutexName again.
                    while ((retries = retries - 1) > 0)
                    {
                        using (var command = connection.CreateCommand())
                        {
                            command.SetParameter("@mutexName", mutexName);
                            // The inner query takes the waitresource of sessions whose blocking
                            // session is the Connection stored in the mutex row. The outer query
                            // counts every session waiting on that same resource. NOLOCK lets the
                            // read go ahead without waiting on locks.
                            int waiters = (int)command.ExecuteScalar(
                            @"
SELECT
    COUNT(*) [WaiterCount]
FROM
    [sys].[sysprocesses]
WHERE [waitresource] = (
SELECT [waitresource] FROM [sys].[sysprocesses]
JOIN 
    [Common].[Mutex] WITH (NOLOCK) ON [Common].[Mutex].[Connection] = [sys].[sysprocesses].[blocked]
WHERE [Common].[Mutex].[Name] = @mutexName
)
");
                            // Only an exact match ends the wait; a count above waitForCount keeps
                            // polling until retries run out.
                            if (waiters == waitForCount)
                            {
                                return true;
                            }
                        }
                        // Thread.Sleep takes milliseconds. The pause comes after every poll,
                        // including the last one before returning false.
                        System.Threading.Thread.Sleep(samplePeriodInMillisecondsSeconds);
                    }
                    return false; //we timed out
                }; //end connection
            }; //remove ghost mutex
        }

        /// <summary>
        /// Acquires the named mutex and releases it at once, so the call returns only after the
        /// acquire attempt completes. An AcquisitionFailureException is logged rather than thrown,
        /// while other exceptions still propagate.
        /// </summary>
        public static void SynchronizeExecution(Database database, string mutexName)
        {
            try
            {
                using (Mutex ghost = new Mutex(database, mutexName, "", true)) //acquire a mutex
                {
                }
            }
            catch (Mutex.AcquisitionFailureException e)
            {
                Sage.Diagnostics.Log.Exception(e);
            }
        }

        #endregion

        #region class methods

        public Mutex() //purpose   seed the class, default constructor
        { }

        #endregion

        #region database table column manipulation functions

        //purpose   string getter/setter
        private string _Name; //purpose   SQL column maps to a string
        /// <summary>
        /// Assigning the current value does nothing. Otherwise, null, empty, or longer than 450
        /// characters throws, and an accepted change stamps _Modified. Host, User and Application
        /// follow the same pattern with a limit of 128.
        /// </summary>
        public string Name
        {
            get { return _Name; }

            set
            {
                if (_Name != value)
                {
                    if (value == null)
                        throw new ArgumentNullException("Name", "SQL.Mutex.Name cannot be null.");

                    if (value.Length < 1)
                        throw new ArgumentOutOfRangeException("Name", "SQL.Mutex.Name.Length cannot be less than 1.");

                    if (value.Length > 450)
                        throw new ArgumentOutOfRangeException("Name", "SQL.Mutex.Name.Length cannot be greater than 450.");

                    _Name = value;
                    _Modified = DateTime.UtcNow;
                }
            }
        }


        //purpose   string getter/setter
        private string _Description; //purpose   SQL column maps to a string
        /// <summary>
        /// Null is allowed here, unlike the other text columns; only a length above 3955 throws.
        /// </summary>
        public string Description
        {
            get { return _Description; }

            set
            {
                if (_Description != value)
                {

                    if (value != null && value.Length > 3955)
                        throw new ArgumentOutOfRangeException("Description", "SQL.Mutex.Description.Length cannot be greater than 3955.");

                    _Description = value;
                    _Modified = DateTime.UtcNow;
                }
            }
        }


        //purpose   string getter/setter
        private string _Host; //purpose   SQL column maps to a string
        public string Host
        {
            get { return _Host; }

            set
            {
                if (_Host != value)
                {
                    if (value == null)
                        throw new ArgumentNullException("Host", "SQL.Mutex.Host cannot be null.");

                    if (value.Length < 1)
                        throw new ArgumentOutOfRangeException("Host", "SQL.Mutex.Host.Length cannot be less than 1.");

                    if (value.Length > 128)
                        throw new ArgumentOutOfRangeException("Host", "SQL.Mutex.Host.Length cannot be greater than 128.");

                    _Host = value;
                    _Modified = DateTime.UtcNow;
                }
            }
        }


        //purpose   string getter/setter
        private string _User; //purpose   SQL column maps to a string
        public string User
        {
            get { return _User; }

            set
            {
                if (_User != value)
                {
                    if (value == null)
                        throw new ArgumentNullException("User", "SQL.Mutex.User cannot be null.");

                    if (value.Length < 1)
                        throw new ArgumentOutOfRangeException("User", "SQL.Mutex.User.Length cannot be less than 1.");

                    if (value.Length > 128)
                        throw new ArgumentOutOfRangeException("User", "SQL.Mutex.User.Length cannot be greater than 128.");

                    _User = value;
                    _Modified = DateTime.UtcNow;
                }
            }
        }


        //purpose   string getter/setter
        private string _Application; //purpose   SQL column maps to a string
        public string Application
        {
            get { return _Application; }

            set
            {
                if (_Application != value)
                {
                    if (value == null)
                        throw new ArgumentNullException("Application", "SQL.Mutex.Application cannot be null.");

                    if (value.Length < 1)
                        throw new ArgumentOutOfRangeException("Application", "SQL.Mutex.Application.Length cannot be less than 1.");

                    if (value.Length > 128)
                        throw new ArgumentOutOfRangeException("Application", "SQL.Mutex.Application.Length cannot be greater than 128.");

                    _Application = value;
                    _Modified = DateTime.UtcNow;
                }
            }
        }


        //purpose   signed 64-bit integer getter/setter
        private Int64 _Connection; //purpose   SQL column maps to a signed 64-bit integer
        /// <summary>
        /// There are no range checks; only a changed value updates the field and stamps _Modified.
        /// </summary>
        public Int64 Connection
        {
            get { return _Connection; }

            set
            {
                if (_Connection != value)
                {
                    _Connection = value;
                    _Modified = DateTime.UtcNow;
                }
            }
        }


        //purpose   signed 64-bit integer getter/setter
        private Int64 _Process; //purpose   SQL column maps to a signed 64-bit integer
        public Int64 Process
        {
            get { return _Process; }

            set
            {
                if (_Process != value)
                {
                    _Process = value;
                    _Modified = DateTime.UtcNow;
                }
            }
        }

        #endregion

        #region database record usage functions

        /// <summary>
        /// Runs the lookup on a connection of its own, inside the transaction from
        /// BeginNoopTransaction, and commits it before the connection closes. Returns null when no
        /// row has that name.
        /// </summary>
        public static Mutex Exists(Database database, string name)
        {
            Mutex local = null;

            using (Connection connection = database.CreateConnection())
            {
                using (Transaction transaction = connection.BeginNoopTransaction("", false))
                {
                    local = Exists(transaction, name);
                    transaction.Commit();
                };
            };

            return local;
        }

        public static Mutex Exists(Transaction transaction, string name)
        {
            Mutex local = null;

            using (Command command = transaction.CreateCommand())
            {
                command.SetParameter("@Name", name);

                // NOLOCK reads without waiting on other sessions' locks, so the row may reflect
                // uncommitted changes. Read maps columns by position, so SELECT * must return them
                // in the order Read expects.
                using (Reader reader = command.ExecuteQuery(@"SELECT * FROM [Common].[Mutex] WITH (NOLOCK) WHERE [Name] = @Name"))
                {
                    if (reader.HasRows && reader.Read())
                    {
                        local = new Mutex();

                        int columnIndex = 0;

                        Read(reader, local, ref columnIndex);
                    }
                };
            };

            return local;
        }

        #endregion

        #region extended functionality

        public class AcquisitionFailureException
             : Exception
        {

            /// <summary>
            /// The exception message is the mutex name. A null mutex throws NullReferenceException
            /// while the base constructor's argument is being evaluated.
            /// </summary>
            public AcquisitionFailureException(Mutex mutex)
                : base(mutex.Name)
            {
            }
        }

        /// <summary>
        /// The shorter overloads pass a null or given description, acquire = true (or the given
        /// flag), and timeout 0 to the full constructor.
        /// </summary>
        public Mutex(Database database, string name)
            : this(database, name, null, true, 0)
        {
        }

        public Mutex(Database database, string name, string description)
            : this(database, name, description, true,0)
        {
        }

        public Mutex(Database database, string name, string description, bool acquire)
            : this(database, name, description, acquire,0)
        {
        }

        /// <summary>
        /// Opens a dedicated connection and transaction that stay open for the object's life and
        /// records the name, description and current process id. If acquire is true, it then calls
        /// Acquire inside that transaction. The fields are set directly, so the Name and
        /// Description setter checks do not run here. With acquire false nothing is locked, but the
        /// connection and transaction are still held until Dispose.
        /// </summary>
        public Mutex(Database database, string name, string description, bool acquire, int timeoutSeconds)
        {
            if (database == null)
            {
                throw new ArgumentNullException("database");
            }

            _connection = database.CreateConnection();

            _Name = name;
            _Description = description;
            _Process = System.Diagnostics.Process.GetCurrentProcess().Id;

            _transaction = _connection.BeginTransaction();

            // When acquire is true and acquisition fails, the exception leaves the constructor, so
            // no object is returned; the transaction and connection are released here first.
            try
            {
                // A false result from Acquire, meaning either no row came back or the exception it
                // swallows occurred, becomes an AcquisitionFailureException.
                if (acquire && !Acquire(_transaction, this, timeoutSeconds))
                {
                    throw new AcquisitionFailureException(this);
                }
            }
            catch
            {
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Binds the mutex's id, name, description and process id and runs [Common].[Mutex_Acquire]
        /// in the given transaction. When a row comes back, it copies the columns into item and
        /// returns true; no row gives false. Every SQLException is logged. The one pair of
        /// ErrorCode and Class 11 is swallowed and yields false, and all others are rethrown.
        /// </summary>
        public static bool Acquire(Transaction transaction, Mutex item, int timeoutSeconds)
        {
            bool local = false;

            try
            {
                using (Command command = transaction.CreateCommand(timeoutSeconds))
                {
                    BindParametersForInsert(command, item);

                    using (Reader reader = command.ExecuteStoredProcedure("[Common].[Mutex_Acquire]"))
                    {
                        // HasRows is checked before Read, and only the first returned row is
                        // consumed.
                        if (reader.HasRows && reader.Read())
                        {
                            int columnIndex = 0;

                            Read(reader, item, ref columnIndex);

                            local = true;
                        }
                    };

                };
            }
            catch (Exceptions.SQLException e)
            {
                Sage.Diagnostics.Log.Exception(e);

                if (e.ErrorCode == -2146232060 &&
                    e.Class == 11)
                {
                    //do not throw acquisition timeout exception
                }
                else
                {
                    throw;
                }
            }


            return local;
        }

        /// <summary>
        /// Follows the same steps as the synchronous Acquire, awaiting the procedure call with
        /// cancel. A user cancellation is swallowed and returns false without logging.
        /// </summary>
        public static async System.Threading.Tasks.Task<bool> Acquire(Transaction transaction, NorveTor.SQL.Mutex item, int timeoutSeconds,
            System.Threading.CancellationToken cancel)
        {
            // The thread name is captured before the await and restored before logging, because
            // the code after the await may resume on a different thread.
            var threadName = Sage.Diagnostics.Log.GetCurrentThreadName();

            bool result = false;

            try
            {
                using (Command command = transaction.CreateCommand(timeoutSeconds))
                {
                    BindParametersForInsert(command, item);

                    using (Reader reader = await command.ExecuteStoredProcedure("[Common].[Mutex_Acquire]", cancel))
                    {
                        if (reader.HasRows && reader.Read())
                        {
                            int columnIndex = 0;

                            Read(reader, item, ref columnIndex);

                            result = true;
                        }
                    };
                };
            }
            catch (NorveTor.SQL.Exceptions.OperationCancelledByUserException)
            {
                // Nothing to be done in this case.
            }
            catch (Exceptions.SQLException e)
            {
                Sage.Diagnostics.Log.SetCurrentThreadName(threadName);
                Sage.Diagnostics.Log.Exception(e);

                if (e.ErrorCode == -2146232060 &&
                    e.Class == 11)
                {
                    //do not throw acquisition timeout exception
                }
                else
                {
                    throw;
                }
            }


            return result;
        }

        /// <summary>
        /// Rolls back the transaction the acquire ran in, undoing whatever was written inside it.
        /// Then it closes the underlying connection and disposes the wrapper. A Mutex made with the
        /// parameterless constructor has neither, so Dispose does nothing for it.
        /// </summary>
        public void Dispose()
        {
            if (_transaction != null)
                _transaction.Rollback();
            if (_connection != null)
            {
                _connection._connection.Close();
                _connection.Dispose();
            }
        }

        private static void BindParametersForInsert(Command command, Mutex item)
        {
            command.SetParameter("@_Id", item._Id);
            command.SetParameter("@Name", item.Name);
            // A null Description is sent as DBNull.Value rather than as null.
            if (item.Description == null)
            {
                command.SetParameter("@Description", System.DBNull.Value);
            }
            else
            {
                command.SetParameter("@Description", item.Description);
            }
            command.SetParameter("@ProcessId", item.Process);
        }

        /// <summary>
        /// Fills item from the current row, starting at columnIndex, and leaves columnIndex one
        /// past the last column read, so a caller can go on reading later columns. The column order
        /// is fixed: Id, an 8-byte row version, Name, Description, Host, User, Application,
        /// Connection, Process. Values go through the property setters, so they stamp _Modified and
        /// the text setters validate any changed value.
        /// </summary>
        private static void Read(Reader reader, Mutex item, ref int columnIndex)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            item._Id = reader.GetGuid(columnIndex++);
            item._RowVersion = reader.GetByteArray(columnIndex++, 8);
            item.Name = reader.GetString(columnIndex++);
            // Description may be NULL, and the index advances past it on both branches.
            if (!reader.IsDBNull(columnIndex))
            {
                item.Description = reader.GetString(columnIndex);
            }
            else
            {
                item.Description = null;
            }
            columnIndex++;
            item.Host = reader.GetString(columnIndex++);
            item.User = reader.GetString(columnIndex++);
            item.Application = reader.GetString(columnIndex++);
            item.Connection = reader.GetInt64(columnIndex++);
            item.Process = reader.GetInt64(columnIndex++);
        }

        /// <summary>
        /// Created in the full constructor and released only in Dispose.
        /// </summary>
        private Connection _connection;
        private Transaction _transaction;

        #endregion
    }

    /// <summary>
    /// A thin wrapper over a SqlDataReader that also keeps the Command that produced it. Each
    /// getter forwards to the inner reader, and the _Nullable forms return null for a database NULL
    /// instead of throwing.
    /// </summary>
    public sealed class Reader : IDisposable
    {
        #region record status functionality

        public bool IsDBNull(int columnIndex)
        {
            return reader.IsDBNull(columnIndex); 
        }

        public string ColumnName(int columnIndex)
        {
            return reader.GetName(columnIndex);
        }

        public int GetOrdinal(string columnName)
        {
            return reader.GetOrdinal(columnName);
        }

        public bool IsClosed
        {
            get
            {
                return reader.IsClosed;
            }
        }

        public int FieldCount
        {
            get
            {
                return reader.FieldCount;
            }
        }

        public int RecordAffected
        {
            get
            {
                return reader.RecordsAffected;
            }
        }

        public string GetDatatypeName(int columnIndex)
        {
             return reader.GetDataTypeName(columnIndex);
        }

        public Type GetFieldType(int columnIndex)
        {
            return reader.GetFieldType(columnIndex);
        }

        public bool HasRows
        {
            get
            {
                return reader.HasRows;
            }
        }

        public bool Read()
        {
            return reader.Read();
        }

        public bool NextResult()
        {
            return reader.NextResult();
        }

        #endregion

        #region data type marshalling functions

        public byte GetByte(int columnIndex)
        {
            return reader.GetByte(columnIndex);
        }

        public byte? GetByte_Nullable(int columnIndex)
        {
            if (reader.IsDBNull(columnIndex))
                return null;
            else
                return reader.GetByte(columnIndex);
        }

        public long GetBytes(int columnIndex, long dataIndex, byte[] buffer, int bufferIndex, int length)
        {
            return reader.GetBytes(columnIndex, dataIndex, buffer, bufferIndex, length);
        }

        /// <summary>
        /// For a NULL column this returns 0 bytes read and leaves buffer untouched, rather than
        /// throwing.
        /// </summary>
        public long GetBytes_Nullable(int columnIndex, long dataIndex, byte[] buffer, int bufferIndex, int length)
        {
            if (reader.IsDBNull(columnIndex))
                return 0;
            else
                return reader.GetBytes(columnIndex, dataIndex, buffer, bufferIndex, length);
        }

        public Int16 GetInt16(int columnIndex)
        {
            return reader.GetInt16(columnIndex);
        }

        public Int16? GetInt16_Nullable(int columnIndex)
        {
            if (reader.IsDBNull(columnIndex))
                return null;
            else
                return reader.GetInt16(columnIndex);
        }

        public Int32 GetInt32(int columnIndex)
        {
            return reader.GetInt32(columnIndex);
        }

        public Int32? GetInt32_Nullable(int columnIndex)
        {
            if (reader.IsDBNull(columnIndex))
                return null;
            else
                return reader.GetInt32(columnIndex);
        }

        public Int64 GetInt64(int columnIndex)
        {
            return reader.GetInt64(columnIndex);
        }

        public Int64? GetInt64_Nullable(int columnIndex)
        {
            if (reader.IsDBNull(columnIndex))
                return null;
            else
                return reader.GetInt64(columnIndex);
        }

        internal object GetValue(int columnIndex)
        {
            return reader.GetValue(columnIndex);
        }

        /// <summary>
        /// Returns the raw indexer value, which is DBNull.Value for a NULL column rather than null.
        /// </summary>
        public object Get(int columnIndex)
        {
            return reader[columnIndex];
        }

        public object Get(string columnName)
        {
            return reader[columnName];
        }

        public bool GetBoolean(int columnIndex)
        {
            return reader.GetBoolean(columnIndex);
        }

        public bool? GetBoolean_Nullable(int columnIndex)
        {
            if (reader.IsDBNull(columnIndex))
                return null;
            else
                return reader.GetBoolean(columnIndex);
        }

        /// <summary>
        /// Returns null for NULL. Otherwise it allocates exactly length bytes and copies from
        /// offset 0, so a shorter value leaves trailing zeros and a longer one is cut to length.
        /// </summary>
        public byte[] GetByteArray(int columnIndex, int length)
        {
            if (reader.IsDBNull(columnIndex))
                return null;

            byte[] buffer = new byte[length];

            reader.GetBytes(columnIndex, 0, buffer, 0, length);

            return buffer;
        }

        /// <summary>
        /// Same rules as GetByteArray, applied to characters.
        /// </summary>
        public char[] GetCharArray(int columnIndex, int length)
        {
            if (reader.IsDBNull(columnIndex))
                return null;

            char[] buffer = new char[length];

            reader.GetChars(columnIndex, 0, buffer, 0, length);

            return buffer;
        }

        public DateTime GetDateTime(int columnIndex)
        {
            return reader.GetDateTime(columnIndex);
        }

        public DateTime? GetDateTime_Nullable(int columnIndex)
        {
            if (reader.IsDBNull(columnIndex))
                return null;
            else
                return reader.GetDateTime(columnIndex);
        }

        public DateTimeOffset GetDateTimeOffset(int columnIndex)
        {
            return reader.GetDateTimeOffset(columnIndex);
        }

        public DateTimeOffset? GetDateTimeOffset_Nullable(int columnIndex)
        {
            if (reader.IsDBNull(columnIndex))
                return null;
            else
                return reader.GetDateTimeOffset(columnIndex);
        }

        public decimal GetDecimal(int columnIndex)
        {
            return reader.GetDecimal(columnIndex);
        }

        public decimal? GetDecimal_Nullable(int columnIndex)
        {
            if (reader.IsDBNull(columnIndex))
                return null;
            else
                return reader.GetDecimal(columnIndex);
        }

        public double GetDouble(int columnIndex)
        {
            return reader.GetDouble(columnIndex);
        }

        public double? GetDouble_Nullable(int columnIndex)
        {
            if (reader.IsDBNull(columnIndex))
                return null;
            else
                return reader.GetDouble(columnIndex);
        }

        public float GetSingle(int columnIndex)
        {
            return reader.GetFloat(columnIndex);
        }

        public float? GetSingle_Nullable(int columnIndex)
        {
            if (reader.IsDBNull(columnIndex))
                return null;
            else
                return reader.GetFloat(columnIndex);
        }

        public System.Guid GetGuid(int columnIndex)
        {
            return reader.GetGuid(columnIndex);
        }

        public System.Guid? GetGuid_Nullable(int columnIndex)
        {
            if (reader.IsDBNull(columnIndex))
                return null;
            else
                return reader.GetGuid(columnIndex);
        }

        public TimeSpan GetTimespan(int columnIndex)
        {
            return reader.GetTimeSpan(columnIndex);
        }

        public TimeSpan? GetTimespan_Nullable(int columnIndex)
        {
            if (reader.IsDBNull(columnIndex))
                return null;
            else
                return reader.GetTimeSpan(columnIndex);
        }

        /// <summary>
        /// Row versions are 8 bytes, so this reads a fixed 8-byte array through GetByteArray.
        /// </summary>
        public byte[] GetRowVersion(int columnIndex)
        {
            return GetByteArray(columnIndex, 8);
        }

        /// <summary>
        /// Returns null for NULL, where SqlDataReader.GetString would throw.
        /// </summary>
        public string GetString(int columnIndex)
        {
            if (reader.IsDBNull(columnIndex))
                return null;
            else
                return reader.GetString(columnIndex);
        }

        public TextReader GetTextReader(int columnIndex)
        {
            return reader.GetTextReader(columnIndex);
        }

        public Stream GetStream(int columnIndex)
        {
            return reader.GetStream(columnIndex);
        }

        public XmlReader GetXmlReader(int columnIndex)
        {
            return reader.GetXmlReader(columnIndex);
        }

        #endregion

        #region class methods

        /// <summary>
        /// Setting reader to null makes a second Dispose do nothing. Any other member called after
        /// Dispose throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            if (reader != null)
            {
                reader.Dispose();

                reader = null;
            }
        }

        #endregion

        #region owned objects

        public Command Command
        {
            get
            {
                return command;
            }
        }

        #endregion

        #region internal methods

        /// <summary>
        /// Only code in this assembly can create a Reader, pairing it with the Command it came
        /// from.
        /// </summary>
        internal Reader(Command command, SqlDataReader reader)
        {
            this.command = command;
            this.reader = reader;
        }

        public SqlDataReader SqlDataReader
        {
            get
            {
                return reader;
            }
        }

        #endregion

        #region private functions

        /// <summary>
        /// Blocks parameterless construction and throws if it is ever invoked.
        /// </summary>
        private Reader() //disallow default constructor
        {
            throw new NotImplementedException();
        }

        private Command command;
        private SqlDataReader reader;

        #endregion
    }

    /// <summary>
    /// The base for mapped rows. It tracks the row version and when the object was last changed and
    /// last saved, and _Dirty is worked out from those two times.
    /// </summary>
    public class Record
    {
        //database row version
        private byte[] rowVersion = new byte[8];
        /// <summary>
        /// Starts as 8 zero bytes. Assigning any array stamps _Modified, even one with the same
        /// contents.
        /// </summary>
        public byte[] _RowVersion
        {
            get
            {
                return rowVersion;
            }

            set
            {
                rowVersion = value;
                _Modified = DateTime.UtcNow;
            }
        }

        //time the record was last modified
        private DateTime? modified = null;
        /// <summary>
        /// Only subclasses and this class's own setters can set it, and every setter in this file
        /// stamps it with DateTime.UtcNow.
        /// </summary>
        public DateTime? _Modified
        {
            get
            {
                return modified;
            }
            protected set
            {
                modified = value;
            }
        }

        //time the record was last saved to the database
        private DateTime? persisted = null;
        /// <summary>
        /// Only code in this assembly can set it; Commit sets it to the transaction's commit time.
        /// </summary>
        public DateTime? _Persisted
        {
            get
            {
                return persisted;
            }
            internal set
            {
                persisted = value;
            }
        }

        //True if the record has changes pending a database save
        public bool _Dirty
        {
            get
            {
                // A record is dirty when it was never saved, or when it was modified after the
                // last save. Persisted null gives true; Persisted at t1 with Modified at t2 > t1
                // gives true; Modified null, or not later than Persisted, gives false.
                if (_Persisted == null || ((_Modified != null) && (_Modified > _Persisted)))
                    return true;

                return false;
            }
        }

        public Database Database
        {
            get;
            set;
        }

        /// <summary>
        /// A hook for subclasses; the base class does nothing.
        /// </summary>
        public virtual void Rollback(Transaction transaction)
        {
            //do nothing by default
        }

        public virtual void Commit(Transaction transaction)
        {
            // A null transaction leaves _Persisted unchanged, so the record keeps whatever dirty
            // state it had.
            if (transaction != null)
            {
                _Persisted = transaction.CommitTime;
            }
        }
    }

    /// <summary>
    /// A plain data holder of fields describing a SQL Server installation package, with no
    /// behavior.
    /// </summary>
    public class SQLServerInstallation
    {
        public string ShortName, OfficialName;
        public Version Version;
        public string DownloadURI;
        public long FileSize;
        public string Checksum;
    }
}
