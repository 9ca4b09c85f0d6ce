using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
namespace NorveTor.SQL
{
    /// <summary>
    /// A transaction allowing multiple command objects to participate. 
    /// Note that this type is not thread-safe.
    /// </summary>
	public sealed class Transaction : IDisposable
    {
        #region Methods

        /// <summary>
        /// Create a command in Server for the Connection. This will
        /// associate the SqlCommand with the SqlConnection.
        /// </summary>
        /// <returns>
        /// The command on which the SqlCommand was created.
        /// </returns>
        public Command CreateCommand()
        { return CreateCommand(0); }

        /// <summary>
        /// Create a command in Server for the Connection. This will
        /// associate the SqlCommand with the SqlConnection.
        /// </summary>
        /// <param Name="timeoutInSeconds">
        /// Specifies the number of seconds to wait before throwing an error
        /// the the execution of the specified command does not complete.
        /// </param>
        /// <returns>
        /// The command on which the SqlCommand was created.
        /// </returns>
        public Command CreateCommand(int timeoutInSeconds)
        {
            // Inside a database transaction the command must share its connection and be enrolled
            // in the SqlTransaction, since SqlClient rejects commands on a transacted connection
            // that omit it.
            if (this.transaction != null)
            {
                SqlCommand sqlCommand = this.transaction.Connection.CreateCommand();
                sqlCommand.Transaction = this.transaction;
                // A timeout of 0, the default from the parameterless overload, means SqlClient
                // waits indefinitely.
                sqlCommand.CommandTimeout = timeoutInSeconds;
                return new Command(this.Connection, this, sqlCommand);
            }

            // Without a SqlTransaction the command still runs on the shared connection, outside
            // any transaction.
            var outsideBatchCommand = new SqlCommand();
            outsideBatchCommand.Connection = Connection._connection;
            outsideBatchCommand.Transaction = null;
            outsideBatchCommand.CommandTimeout = timeoutInSeconds;
            return new Command(this.Connection,this, outsideBatchCommand);
        }

        /// <summary>
        /// Associates a message with the Transaction under the given key,
        /// unless the key is already in use. Warnings and errors can also be
        /// associated with the Transaction through the other Add[State] methods.
        /// </summary>
        /// <param Name="description">A description of the message to be added.</param>
        public void AddMessage(string key, string description)
        {
            // First description wins; later adds under the same key are silently ignored.
            if (!Messages.ContainsKey(key))
            { Messages.Add(key, new Message(description)); }
        }

        /// <summary>
        /// Associates a warning with the Transaction under the given key,
        /// unless the key is already in use. Messages and errors can also be
        /// associated with the Transaction through the other Add[State] methods.
        /// </summary>
        /// <param Name="description">A description of the warning to be added.</param>
        public void AddWarning(string key, string descrpition)
        {
            if (!Warnings.ContainsKey(key))
            { Warnings.Add(key, new Warning(descrpition)); }
        }

        /// <summary>
        /// Associates an error with the Transaction under the given key,
        /// unless the key is already in use.
        /// </summary>
        /// <param Name="description">A description of the error to be added.</param>
        public void AddError(string key, string description)
        {
            if (!Errors.ContainsKey(key))
            { Errors.Add(key, new Error(description)); }
        }
        
        /// <summary>
        /// Associates an error with the Transaction under the given key,
        /// unless the key is already in use.
        /// </summary>
        /// <param Name="description">A description of the error to be added.</param>
        public void AddError(string key, string description, Exception exception)
        {
            if (!Errors.ContainsKey(key))
            { Errors.Add(key, new Error(description, exception)); }
        }

        /// <summary>
        /// Keyed by the full exception text; unlike the other Add methods, adding the same
        /// exception twice throws ArgumentException from the dictionary.
        /// </summary>
        public void AddException(Exception exception)
        { Errors.Add(exception.ToString(), new Error(exception.Message, exception)); }

        /// <summary>
        /// Returns whether the Transaction has associated messages or not.
        /// </summary>
        public Boolean HasMessages()
        { return (Messages.Count > 0); }

        /// <summary>
        /// Returns whether the Transaction has associated errors or not.
        /// </summary>
        public Boolean HasErrors()
        { return (Errors.Count > 0); }

        /// <summary>
        /// Creates a message with all of the messages of the Transaction
        /// concatenated together.
        /// </summary>
        public string CreateConcatenatedMessage()
        {
            string result = string.Empty;
            foreach (Message message in Messages.Values)
            { result += message + System.Environment.NewLine; }

            return result;
        }

        /// <summary>
        /// Creates a message with all of the errors of the Transaction concataned
        /// together.
        /// </summary>
        public string CreateConcatenatedError()
        {
            string result = string.Empty;
            foreach (Error error in Errors.Values)
            { result += error + System.Environment.NewLine; }

            return result;
        }

        /// <summary>
        /// Returns whether the Transaction has warnings that were not approved.
        /// </summary>
        public Boolean HasUnApprovedWarnings()
        {
            foreach (Warning warning in Warnings.Values)
            {
                if (!warning.Approved)
                { return true; }
            }
            return false;
        }

        /// <summary>
        /// Use this method after showing messages to the user.
        /// </summary>
        [Conditional("DEBUG")]
        public void MarkAllMessagesAsShown()
        {
            foreach (Message message in Messages.Values)
            { message.Shown = true; }
        }

        /// <summary>
        /// Use this method after showing errors to the user.
        /// </summary>
        [Conditional("DEBUG")]
        public void MarkAllErrorsAsShown()
        {
            foreach (Error error in Errors.Values)
            { error.Shown = true; }
        }

        /// <summary>
        /// Enrolls the record to the transaction.
        /// </summary>
        /// <param Name="record"></param>
        public void EnrollRecord(Record record)
        {
            // The record takes this connection's database and is committed or rolled back together
            // with this transaction, after which the enrolled list is cleared.
            enrolledRecords.Add(record);
            record.Database = this.Connection.Database;
        }

        /// <summary>
        /// Children are queued before the directory itself, so deletion on commit proceeds from the
        /// deepest entries upward. The directory must exist now, since it is enumerated
        /// immediately.
        /// </summary>
        public void DestroyDirectoryOnCommit(string dir)
        {
            string[] dirs = Directory.GetDirectories(dir);
            foreach (string d in dirs)
            {
                this.DestroyDirectoryOnCommit(d);
            }
            string[] files = Directory.GetFiles(dir);
            foreach (string file in files)
            {
                this.DestroyFileOnCommit(file);
            }
            this.fileSystemEntriesToDelete.Add(new DirectoryInfo(dir));
        }

        public void DestroyFileOnCommit(string file)
        { this.fileSystemEntriesToDelete.Add(new FileInfo(file)); }
        
        /// <summary>
        /// Commits the transaction.
        /// </summary>
        public void Commit()
        {
            // A transaction ends once; a second Commit or a Commit after Rollback throws.
            if (this.Committed || this.RolledBack)
            { throw new InvalidOperationException("Invalid transaction state."); }
            // The symmetric key opened with this transaction is closed before commit, while the
            // connection is still usable.
            if (this.openEncryptionKey)
            {
                using (NorveTor.SQL.Command command = this.CreateCommand())
                    command.ExecuteNonQuery("CLOSE SYMMETRIC KEY [SageSQL_Secured_Key]");
            }
            if (!this.Committed && !this.RolledBack)
            {
                try
                {
                    if (this.transaction != null)
                        this.transaction.Commit();
                    // Files are removed only after the database commit succeeds, so a failed
                    // commit leaves them in place.
                    this.DeleteAllFileSystemEntries();
                    this.fileSystemEntriesToDelete.Clear();
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex, "", "");
                    // On failure a rollback is attempted and the original exception rethrown; if
                    // rollback also fails, that second exception propagates instead.
                    try
                    {
                        if (this.transaction != null)
                            this.transaction.Rollback();
                    }
                    catch (Exception ex2)
                    {
                        Sage.Diagnostics.Log.Exception(ex2, "", "");
                        throw;
                    }
                    throw;
                }
                // Records are notified only after the database commit and file deletion both
                // succeed.
                this.CommitTime = new DateTime?(DateTime.UtcNow);
                foreach (Record record in this.enrolledRecords)
                    record.Commit(this);
                this.enrolledRecords.Clear();
                this.Committed = true;
                this.RolledBack = false;
            }
        }

        public DateTime? CommitTime { get; set; }

        public DateTime? RollbackTime { get; set; }
        /// <summary>
        /// Rolls the transaction back.
        /// </summary>
        public void Rollback()
        {
            try
            {
                // Throws inside the try so the finally still discards the pending file deletions.
                if (this.Committed || this.RolledBack)
                    throw new InvalidOperationException("Invalid transaction state.");
                if (!this.Committed && !this.RolledBack)
                {                    
                    // Rollback is only sent on an open connection; a failure there is logged and
                    // swallowed so records are still rolled back and the state is marked ended.
                    if (this.transaction != null && this.transaction.Connection != null && this.transaction.Connection.State == global::System.Data.ConnectionState.Open)
                    {
                        try
                        {
                            this.transaction.Rollback();
                        }
                        catch (Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex, "", "");
                        }
                    }
                    this.RollbackTime = new DateTime?(DateTime.UtcNow);
                    foreach (Record record in this.enrolledRecords)
                        record.Rollback(this);
                    this.enrolledRecords.Clear();
                    this.RolledBack = true;
                    this.Committed = false;
                }
            }
            finally
            {
                // Queued file deletions apply only on commit, so they are dropped whatever happens
                // here.
                this.fileSystemEntriesToDelete.Clear();
            }
        }
        #endregion

        #region IDispose

        /// <summary>
        /// Releases resources held by the Transaction.
        /// </summary>
		public void Dispose()
        {
            // Disposing an unfinished transaction rolls it back. Only a transaction holding a
            // SqlTransaction is rolled back here; one without it leaves enrolled records
            // untouched.
            if (this.transaction != null)
            {
                // automatically roll back
                if (!Committed && !RolledBack)
                { Rollback(); }
                this.transaction.Dispose();
                this.transaction = null;
            }
        }
    
        #endregion

        #region Fields

        private Connection connection;
        private SqlTransaction transaction;

        /// <summary>
        /// The errors created in the Transaction.
        /// </summary>
        public readonly Dictionary<string, Error> Errors = new Dictionary<string, Error>();
        /// <summary>
        /// The  messages created in the Transaction.
        /// </summary>
        public readonly Dictionary<string, Message> Messages = new Dictionary<string, Message>();
        /// <summary>
        /// The warnings created in the Transaction.
        /// </summary>
        public readonly Dictionary<string, Warning> Warnings = new Dictionary<string, Warning>();

        #endregion

        #region Properties

        /// <summary>
        /// Returns the Connection on which the Transaction was created.
        /// </summary>
        public Connection Connection
        {
            get { return this.connection; }
        }

        #endregion

        #region Nested Classes
         /// <summary>
        /// Represents an error associated with a Transaction.
        /// </summary>
        public class Error
        {
            #region Constructors 

            public Error(string description)
            { Description = description; }

            public Error(string descrpition, Exception exception)
            {
                this.Description = descrpition;
                this.Exception = exception;
            }

            #endregion

            #region Properties

            public string Description { get; set; }

            public Exception Exception { get; set; }

            public Boolean Shown { get; set; }

            #endregion

            public override string ToString()
            {
                return this.Exception != null
                    ? this.Description + Environment.NewLine + this.Exception
                    : this.Description;
            }

            public static implicit operator string(Transaction.Error i)
            { return i.ToString(); }

            public static implicit operator Transaction.Error(string s)
            { return new Transaction.Error(s); }

        }
        /// <summary>
        /// Represents a warning associated with a Transaction.
        /// </summary>
        public class Warning
        {
            public Warning(string description)
            { Description = description; }

            public string Description { get; set; }
            public Boolean Approved { get; set; }

            public override string ToString()
            { return Description; }

            public static implicit operator string(Transaction.Warning i)
            { return i.ToString(); }

            public static implicit operator Transaction.Warning(string s)
            { return new Transaction.Warning(s); }
        }
        /// <summary>
        /// Represents an message associated with a Transaction.
        /// </summary>
        public class Message
        {
            #region Constructors 

            /// <summary>
            /// Creates a Message.
            /// </summary>
            /// <param Name="description">The description of the message.</param>
            public Message(string description)
            { Description = description; }

            #endregion

            #region Properties

            public string Description { get; set; }

            public Boolean Shown { get; set; }

            #endregion

            public override string ToString()
            { return Description; }

            public static implicit operator string(Transaction.Message i)
            { return i.ToString(); }

            public static implicit operator Transaction.Message(string s)
            { return new Transaction.Message(s); }
        }

        #endregion

        #region Code not intended for retail builds

        [Conditional("DEBUG")]
        public void SetBeginTransactionMethodName()
        {
            BeginTransactionMethodName = GetCaller();
        }

        [Conditional("DEBUG")]
        public void DontAllowTransactionToEndInDifferentScope()
        {
            string endTransactionMethodName = GetCaller();

            if (endTransactionMethodName != BeginTransactionMethodName
                && !endTransactionMethodName.StartsWith("NorveTor.SQL.Mutex")
                && !BeginTransactionMethodName.StartsWith("ZalriRix.DataAccess.DatabaseConnection.<set_Database>b__")
                && System.Diagnostics.Debugger.IsAttached)
            { System.Diagnostics.Debugger.Break(); }
        }

        [Conditional("DEBUG")]
        public void DebugBreakIfTransactionHasErrors()
        {
            if (Errors.Count > 0
                && System.Diagnostics.Debugger.IsAttached)
            { System.Diagnostics.Debugger.Break(); }
        }

        [Conditional("DEBUG")]
        public void DebugBreakIfTransactionHasUnshownMessages()
        {
            foreach (Message message in Messages.Values)
            {
                if (!message.Shown
                    && System.Diagnostics.Debugger.IsAttached)
                { System.Diagnostics.Debugger.Break(); }
            }
        }

        [Conditional("DEBUG")]
        public void DebugBreakIfTransactionHasUnshownErrors()
        {
            foreach (Error error in Errors.Values)
            {
                if (!error.Shown
                    && System.Diagnostics.Debugger.IsAttached)
                { System.Diagnostics.Debugger.Break(); }
            }
        }

        /// <summary>
        /// Frame 3 skips this method, the Conditional caller and its caller, then any Connection
        /// frames, so the name reported is that of the code using the Connection.
        /// </summary>
        private static String GetCaller()
        {
            StackTrace trace = new StackTrace();
            Int32 frameIndex = 3;
            while (trace.GetFrame(frameIndex).GetMethod().DeclaringType.Name == "Connection")
            { ++frameIndex; }
            return string.Format("{0}.{1}",
                    trace.GetFrame(frameIndex).GetMethod().DeclaringType.FullName,
                    trace.GetFrame(frameIndex).GetMethod().Name);
        }

        internal string BeginTransactionMethodName { get; set; }

        #endregion

        #region Private members

        private List<Record> enrolledRecords = new List<Record>();

        private List<FileSystemInfo> fileSystemEntriesToDelete = new List<FileSystemInfo>();

        private bool openEncryptionKey;

        #endregion
        
        [ExcludeFromCodeCoverage]
		private Transaction()
		{
        }

        internal Transaction(Connection connection, SqlTransaction transaction, bool openEncryptionKey)
		{
			this.connection = connection;
			this.transaction = transaction;
            this.openEncryptionKey = openEncryptionKey;
		}



		#region Private members - not internal - yet.
		private bool Committed { get; set; }
		private bool RolledBack { get; set; }

        private void DeleteAllFileSystemEntries()
        {
            foreach (FileSystemInfo entry in this.fileSystemEntriesToDelete)
            {
                try
                {
                    FileInfo fileInfo = entry as FileInfo;
                    DirectoryInfo dirInfo = entry as DirectoryInfo;
                    if (fileInfo != null
                        && fileInfo.Exists)
                    {
                        FileAttributes saveAttributes = fileInfo.Attributes;
                        try
                        {
                            // Read-only, hidden and system attributes are cleared first because
                            // Delete refuses read-only entries.
                            fileInfo.Attributes &= ~FileAttributes.ReadOnly;
                            fileInfo.Attributes &= ~FileAttributes.Hidden;
                            fileInfo.Attributes &= ~FileAttributes.System;
                            fileInfo.Refresh();
                            fileInfo.Delete();
                        }
                        catch (Exception e)
                        {
                            Sage.Diagnostics.Log.Exception(e, "", "");
                            // On failure the original attributes are restored before rethrowing to
                            // the outer handler.
                            fileInfo.Attributes = saveAttributes;
                            fileInfo.Refresh();
                            throw;
                        }
                    }
                    else if (dirInfo != null
                        && dirInfo.Exists)
                    {
                        FileAttributes saveAttributes = dirInfo.Attributes;
                        try
                        {
                            dirInfo.Attributes &= ~FileAttributes.ReadOnly;
                            dirInfo.Attributes &= ~FileAttributes.Hidden;
                            dirInfo.Attributes &= ~FileAttributes.System;
                            dirInfo.Refresh();
                            dirInfo.Delete(true);
                        }
                        catch (Exception e)
                        {
                            Sage.Diagnostics.Log.Exception(e, "", "");
                            dirInfo.Attributes = saveAttributes;
                            dirInfo.Refresh();
                            throw;
                        }
                    }
                }
                catch (Exception e)
                {
                    Sage.Diagnostics.Log.Exception(e, "", "");
                }
            }
        }

		#endregion
	}
}
