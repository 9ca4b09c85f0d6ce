/*
 * Wraps a SqlClient SqlException, copying its error details onto properties and attaching the
 * command, connection, database and server involved. Both constructors fill any missing context by
 * walking from the command to its connection, then to that connection's database and to the
 * database's server, so callers can pass only what they have. When the error carries no server
 * name, the server's data source is used. Each construction logs the original error, and ToString
 * joins the messages of the exception chain.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace NorveTor.SQL.Exceptions
{
    using Sage.Diagnostics;
    using System.Runtime.Serialization;

    public class SQLException : Exception
    {
        #region Constructors

        /// <summary>Creates a SQLException instance.</summary>
        /// <param name="sqlX">SqlException thrown.</param>
        /// <param name="connection">
        /// <c>Connection</c> object.  Can be null.
        /// </param>
        /// <param name="command">
        /// <c>Command</c> object.  Can be null.
        /// </param>
        public SQLException(
                SqlException sqlX,
                string message,
                Command command,
                Connection connection = null,
                Database database = null,
                Server server = null )
            : base(message, sqlX)
        {
            // sqlX must be non-null, since its fields are read immediately; the copies keep them
            // available through this type's own properties.
            this.Class = sqlX.Class;
            this.ClientConnectionId = sqlX.ClientConnectionId;
            this.ErrorCode = sqlX.ErrorCode;
            this.Errors = sqlX.Errors;
            this.HelpLink = sqlX.HelpLink;
            this.HResult = sqlX.HResult;
            this.LineNumber = sqlX.LineNumber;
            this.Number = sqlX.Number;
            this.Procedure = sqlX.Procedure;
            this.ServerName = sqlX.Server;
            this.Source = sqlX.Source;
            // Records the stack where this instance is built, not where it is later thrown, with
            // file and line data when symbols are available; this property hides
            // Exception.StackTrace.
            this.StackTrace = new System.Diagnostics.StackTrace(true).ToString();
            this.State = sqlX.State;
            this.TargetSite = sqlX.TargetSite;

            this.Command = command;
            this.Connection = connection;
            this.Database = database;
            this.Server = server;

            // The order matters: connection from the command, then database from that connection,
            // then server from that database, so a single command can supply all three. Explicitly
            // passed arguments are never replaced.
            if (this.Command != null)
                if (this.Command.Connection != null)
                    if (this.Connection == null)
                        this.Connection = this.Command.Connection;

            if (this.Connection != null)
                if (this.Connection.Database != null)
                    if (this.Database == null)
                        this.Database = this.Connection.Database;

            if (this.Database != null)
                if (this.Database.Server != null)
                    if (this.Server == null)
                        this.Server = this.Database.Server;

            // Example: an error whose Server field is empty, raised for a server with DataSource
            // set, gets that data source as ServerName.
            if (string.IsNullOrEmpty(this.ServerName))
                if (this.Server != null)
                    if (!string.IsNullOrEmpty(this.Server.DataSource))
                        this.ServerName = this.Server.DataSource;

            // Logs the original error each time an instance is built, whether or not it is ever
            // thrown.
            Log.SQLException(sqlX);
        }

        /// <summary>
        /// Same as the first constructor but keeps the SqlException's own message; the two bodies
        /// are identical copies, so a change to one has to be made in both.
        /// </summary>
        public SQLException
                ( SqlException sqlX
                , Command command
                , Connection connection = null
                , Database database = null
                , Server server = null
                ) : base(sqlX.Message, sqlX)
        {
            this.Class = sqlX.Class;
            this.ClientConnectionId = sqlX.ClientConnectionId;
            this.ErrorCode = sqlX.ErrorCode;
            this.Errors = sqlX.Errors;
            this.HelpLink = sqlX.HelpLink;
            this.HResult = sqlX.HResult;
            this.LineNumber = sqlX.LineNumber;
            this.Number = sqlX.Number;
            this.Procedure = sqlX.Procedure;
            this.ServerName = sqlX.Server;
            this.Source = sqlX.Source;
            this.StackTrace = new System.Diagnostics.StackTrace(true).ToString();
            this.State = sqlX.State;
            this.TargetSite = sqlX.TargetSite;

            this.Command = command;
            this.Connection = connection;
            this.Database = database;
            this.Server = server;

            if (this.Command != null)
                if (this.Command.Connection != null)
                    if (this.Connection == null)
                        this.Connection = this.Command.Connection;

            if (this.Connection != null)
                if (this.Connection.Database != null)
                    if (this.Database == null)
                        this.Database = this.Connection.Database;

            if (this.Database != null)
                if (this.Database.Server != null)
                    if (this.Server == null)
                        this.Server = this.Database.Server;

            if (string.IsNullOrEmpty(this.ServerName))
                if (this.Server != null)
                    if (!string.IsNullOrEmpty(this.Server.DataSource))
                        this.ServerName = this.Server.DataSource;

            Log.SQLException(sqlX);
        }

        #endregion

        #region Properties

        public Command Command { get; protected set; }

        public Connection Connection { get; protected set; }

        public Database Database { get; protected set; }

        /// <summary>
        /// Null when there is no command or no inner command object; otherwise the text of the
        /// command that failed.
        /// </summary>
        public string Statement
        {
            get
            {
                if (this.Command == null) return null;
                if (this.Command.command == null) return null;
                return this.Command.command.CommandText;
            }
        }

        public string StackTrace { get; protected set; }

        public MethodBase TargetSite { get; protected set; }


        #region From SqlException


        public byte Class { get; protected set; }

        public Guid ClientConnectionId { get; protected set; }

        public int ErrorCode { get; protected set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SqlErrorCollection Errors { get; protected set; }

        public int LineNumber { get; protected set; }

        public int Number { get; protected set; }

        public string Procedure { get; protected set; }

        public NorveTor.SQL.Server Server { get; protected set; }

        public string ServerName { get; protected set; }

        /// <summary>
        /// As an auto-property it returns the value copied from sqlX rather than the source
        /// Exception derives on its own.
        /// </summary>
        public override string Source { get; set; }

        public byte State { get; protected set; }

        #endregion

        #endregion

        #region Object overrides

        public override void GetObjectData
                ( SerializationInfo si,
                  StreamingContext context
                )
        {
        }

        /// <summary>
        /// Example: with the second constructor, this message equals the inner SqlException
        /// message, so it appears once; a different inner message is added after a blank line. Only
        /// a message equal to the last one kept is skipped.
        /// </summary>
        public override string ToString()
        {
            System.Collections.Generic.List<string> messages = new System.Collections.Generic.List<string>();
            messages.Add(this.Message);
            for (Exception ix = this.InnerException; ix != null; ix = ix.InnerException)
                if (messages.Last() != ix.Message)
                    messages.Add(ix.Message);

            return string.Join("\n\n", messages.ToArray());
        }
        #endregion
    }
}
