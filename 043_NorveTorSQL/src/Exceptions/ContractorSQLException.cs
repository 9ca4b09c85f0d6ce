/*
 * Wraps SqlException errors raised by the server, together with the Command that ran, into typed
 * exceptions derived from SQLException. Several types fix a Number (50001 to 50007) to match the
 * custom server error they stand for. Some also read named values out of the server message. They
 * do this by passing a printf-style template, sqlX.Message and an ordered list of Parameter
 * objects to SQLExceptionFactory.ParseExceptionString. They then read the values back by list
 * position, so the order of the Add calls must follow the order of the placeholders.
 * InvalidAccountNameException is built through its static Create method, which parses the login
 * and composes guidance text from the environment and the connection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace NorveTor.SQL.Exceptions
{
    /// <summary>
    /// Keeps the server's own message, since the base call passes no replacement text, and sets no
    /// Number of its own.
    /// </summary>
    public class OperationCancelledByUserException : SQLException
    {
        internal OperationCancelledByUserException(SqlException sqlX, Command command)
            : base(sqlX, command, null, null, null)
        { }
    }
    /// <summary>
    /// Derives from Exception rather than SQLException, so it carries no SqlException or Command
    /// and is not caught by handlers for SQLException.
    /// </summary>
    public class TaskPermissionDeniedException : Exception
    {
        public TaskPermissionDeniedException(string message) : base(message) { }
    }

    //50004
    public class ApplicationDeniedException : SQLException
    {
        internal ApplicationDeniedException(SqlException sqlX, Command command)
            : base(sqlX, command, null, null, null)
        {
            // The Number is fixed here after the base constructor has run, rather than read from
            // sqlX.
            Number = 50004;

            // The one parameter lines up with the single '%.*ls' placeholder in the template and
            // is read back at index 0.
            List<Parameter> params1 = new List<Parameter>();
            params1.Add(new StringParameter("ApplicationName"));

            SQLExceptionFactory.ParseExceptionString("SAGE ERROR 50004: The application '%.*ls' is not allowed to connect to this server.", sqlX.Message, params1);
            this.ApplicationName = params1[0].Value;
        }

        public string ApplicationName { get; set; }
    }

    public class CompressedDataDirectoryException : SQLException
    {
        /// <summary>
        /// Replaces the server text with a fixed message; no Number is assigned for this type.
        /// </summary>
        internal CompressedDataDirectoryException(SqlException sqlX, Command command)
            : base(sqlX, "SQL Databases cannot be created in compressed directories.", command, null, null, null)
        {
        }
        public string ApplicationName { get; set; }
    }

    //50007
    public class DatabaseIntegrityException : SQLException
    {
        internal DatabaseIntegrityException(SqlException sqlX, Command command)
            : base(sqlX, "The integrity of the database cannot be ensured.", command, null, null, null)
        {
            Number = 50007;
        }
    }

    public class DiskSpaceExhaustionException : SQLException
    {
        /// <summary>
        /// Unlike most of its neighbours, the message comes from the caller.
        /// </summary>
        internal DiskSpaceExhaustionException(SqlException sqlX, string message, Command command)
            : base(sqlX, message, command, null, null, null)
        {
        }
    }

    //50006
    public class LocalMachineOnlyException : SQLException
    {
        internal LocalMachineOnlyException(SqlException sqlX, Command command)
            : base(sqlX, "Members of the sysadmin server role can only connect to this server from the server machine.", command, null, null, null)
        {
            Number = 50006;
        }
    }

    //50005
    public class WindowsGroupAsLoginException : SQLException
    {
        internal WindowsGroupAsLoginException(SqlException sqlX, Command command)
            : base(sqlX, "BuildLedger does not support using Windows Groups for logins.", command, null, null, null)
        {
            Number = 50005;
        }
    }

    public class InvalidAccountNameException : SQLException
    {
        /// <summary>
        /// Internal, and reached through Create, which has already parsed the login and built the
        /// message.
        /// </summary>
        internal InvalidAccountNameException(SqlException sqlX, string login, string message, Command command, Connection connection, Database database)
            : base(sqlX, message, command, null, null, null)
        {
            this.LoginName = login;
        }

        internal static InvalidAccountNameException Create(SqlException sqlX, Command command, Connection connection, Database database)
        {
            string login = string.Empty;

            List<Parameter> params1 = new List<Parameter>();
            params1.Add(new StringParameter("LoginName", "%s", @"[A-Za-z0-9\-\ _\.\:\\]+"));

            SQLExceptionFactory.ParseExceptionString(@"Windows NT user or group '%s' not found. Check the name again.", sqlX.Message, params1);
            login = params1[0].Value;

            // True when the user's domain differs from the machine name. For example, a local
            // logon on PC01 gives UserDomainName "PC01", so the result is false and the workgroup
            // message is kept.
            bool isEnterprise = !Environment.UserDomainName.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase);

            //Strip machine/domain name from the login if there is one, to get just the local username
            string localAccountName = login;
            // With no backslash the whole login is used as the account name.
            if (login.Contains("\\"))
            {
                // Keeps the segment after the first backslash, so "PC01\alice" gives "alice"; any
                // further segments are dropped.
                localAccountName = login.Split('\\')[1];
            }

            // Workgroup wording; it reads connection.Database.Server.ServerName, so connection
            // must not be null when Create is called.
            string detailMessage = $"You cannot create this SQL Server login. The user name you specified ('{login}') does not exist.\r\n\r\nTo create a SQL Server login that uses Integrated Security, you need to enter a valid Windows account login.\r\n\r\nEnter a user name that is valid (with passwords synchronized) on all machines in the workgroup. The format of the login needs to be {connection.Database.Server.ServerName}\\{localAccountName}.";
            if (isEnterprise)
            {
                // Inside this branch isEnterprise is true, so the inline conditional yields
                // Environment.UserDomainName.
                detailMessage = $"You cannot create this SQL Server login. The user name you specified ('{login}') does not exist.\r\n\r\nTo create a SQL Server login that uses Integrated Security, you need to enter a valid Windows account login.\r\n\r\n    • For domain-controlled environments, enter a valid domain user in the format {(isEnterprise ? Environment.UserDomainName : "DomainName")}\\{localAccountName}.\r\n\r\n    • For workgroup environments, enter a user name that is valid (with passwords synchronized) on all machines in the workgroup. The format of the login needs to be {connection.Database.Server.ServerName}\\{localAccountName}.";
            }

            return new InvalidAccountNameException(sqlX, login, detailMessage, command, connection, database);
        }

        public string LoginName { get; set; }
    }

    //50002
    public class EnhancedConstraintViolationException : SQLException
    {
        internal EnhancedConstraintViolationException(SqlException sqlX, Command command)
            : base(sqlX, command, null, null, null)
        {
            Number = 50002;

            List<Parameter> params1 = new List<Parameter>();
            // Three placeholders, filled in the order constraint, column and table, and read back
            // at indexes 0, 1 and 2.
            params1.Add(new StringParameter("ContraintName"));
            params1.Add(new StringParameter("ColumnName"));
            params1.Add(new StringParameter("TableName"));

            // The template uses typographic quote marks, which have to match the characters in the
            // server's message.
            SQLExceptionFactory.ParseExceptionString("SAGE ERROR 50002: Conflict with enhanced foreign key constraint “%.*ls” on column “%.*ls” in table “%.*ls”.", sqlX.Message, params1);

            this.ConstraintName = params1[0].Value;
            this.ColumnName = params1[1].Value;
            this.TableName = params1[2].Value;
        }

        public string ConstraintName { get; set; }
        public string ColumnName { get; set; }
        public string TableName { get; set; }
    }

    //50001
    public class CriticalDataLockedException : SQLException
    {
        internal CriticalDataLockedException(SqlException sqlX, Command command)
            : base(sqlX, command, null, null, null)
        {
            Number = 50001;
        }
    }

    //50003
    public class ReservationViolationException : SQLException
    {
        internal ReservationViolationException(SqlException sqlX, Command command)
            : base(sqlX, command, null, null, null)
        {
            Number = 50003;
        }
    }

    public class IncompatibleServerVersionException : SQLException
    {
        internal IncompatibleServerVersionException(SqlException sqlX, Command command)
            : base(sqlX, command, null, null, null)
        {
            List<Parameter> params1 = new List<Parameter>();
            // The "%ls" argument matches the placeholder style used in this template.
            params1.Add(new StringParameter("SourceVersion", "%ls"));
            params1.Add(new StringParameter("DestinationVersion", "%ls"));

            SQLExceptionFactory.ParseExceptionString("The database was backed up on a server running version %ls. That version is incompatible with this server, which is running version %ls. Either restore the database on a server that supports the backup, or use a backup that is compatible with this server.", sqlX.Message, params1);

            this.SourceVersion = params1[0].Value;
            this.DestinationVersion = params1[1].Value;
        }

        /// <summary>
        /// The protected setters let only this type and subclasses change the parsed versions.
        /// </summary>
        public string SourceVersion { get; protected set; }
        public string DestinationVersion { get; protected set; }
    }
}
