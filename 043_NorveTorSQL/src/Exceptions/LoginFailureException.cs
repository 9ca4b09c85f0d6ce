/*
 * Builds the exception for a failed connection or login, replacing the server text with advice
 * chosen by error number. Create reads the login from the message and falls back to the configured
 * user name. It then maps each number either to a fixed message or to a connection-failure flag.
 * On a connection failure it probes further: for a remote server it resolves the name and pings
 * it; for a local one it checks the SQL Server and SQL Browser services and starts whichever is
 * stopped. These steps have side effects, so creating this exception can start services or clear
 * connection pools.
 */
using System;
using System.Data.SqlClient;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace NorveTor.SQL.Exceptions
{
    using Sage.Diagnostics;
    using System.Collections.Generic;

    public class LoginFailureException : SQLException
    {
        /// <summary>
        /// Stores the login next to the composed message; connection and database go to the base
        /// class, which derives any missing context from them.
        /// </summary>
        internal LoginFailureException
            ( SqlException sqlX
            , string login
            , string message
            , Command command
            , Connection connection
            , Database database
            ) : base(sqlX, message, command, connection, database)
        {
            this.Login = login;
        }

        /// <summary>
        /// database is dereferenced when the parsed login is empty and on a connection failure, so
        /// it must be non-null whenever either can happen.
        /// </summary>
        internal static LoginFailureException Create(SqlException sqlX, Command command, Connection connection, Database database)
        {
            string login = null;
            string message = null;

            var parameters = new List<Parameter>();
            parameters.Add(new StringParameter("Login"));
            // The return value is ignored; the empty check below decides whether the parsed login
            // can be used.
            SQLExceptionFactory.ParseExceptionString
                ( "Login failed for user '%.*ls'"
                , sqlX.Message
                , parameters
                );
            login = parameters[0].Value;
            if (string.IsNullOrEmpty(login))
                if (!string.IsNullOrEmpty(database.Server.UserName))
                    login = database.Server.UserName;

            bool connectionFailure = false;
            // Numbers in the first group only set the flag, and the probes below build the
            // message. Any number not listed leaves message null, which reaches the base
            // constructor unchanged.
            switch (sqlX.Number)
            {
                case -1:
                case 53:
                case 2:
                case 10013:
                case 10060:
                case 10061:
                case 20476:
                    connectionFailure = true;
                    break;
                case 233:
                case 18456:
                    message = "You have entered an incorrect user name or password.";
                    break;
                case 10054:
                    // Empties every connection pool so later opens don't reuse pooled connections
                    // that the server has already closed.
                    SqlConnection.ClearAllPools();
                    message = "Microsoft SQL Server closed the active connection. This is usually an indication that SQL Server has been restarted. Try connecting again.";
                    break;
                case -2146893019:
                    message = "SSL Provider Error 0: The certificate chain was issued by an authority that is not trusted.\r\n\r\nUncheck the Encrypt communication in Database Administration or ensure that the <TrustServerCertificate> flag is set to true in the ConnectionSettings.xml file.";
                    break;
                case 17892:
                    message = "This application is not allowed to connect to the server.\r\n\r\nContact your Company Administrator.";
                    break;
            }

            if (connectionFailure)
            {
                // Name resolution runs first and the ping runs only if it succeeds. The outer
                // catch therefore reports a name that does not resolve, and the inner one a ping
                // that could not be sent.
                if (!database.Server.IsServerLocal())
                {
                    // Testing both DNS and ICMP capability
                    try
                    {
                        IPHostEntry dns = Dns.GetHostEntry(database.Server.ServerName);
                        using (Ping ping = new Ping())
                        {
                            try
                            {
                                PingReply reply = ping.Send(database.Server.ServerName);
                                // A successful ping means the host answers while the SQL
                                // connection does not, hence the firewall advice; any other status
                                // is quoted in the text.
                                if (reply.Status == IPStatus.Success)
                                    message = "Connection to the remote machine running Microsoft SQL Server failed, although the machine exists. Check your firewall settings.";
                                else
                                    message = string.Format("Connection to the remote machine running Microsoft SQL Server failed. No machine was detected. Check the machine name and your firewall settings.\r\n\r\nICMP Ping response: {0}.", reply.Status.ToString());
                            }
                            catch (PingException px)
                            {
                                Log.Exception(px);
                                message = string.Format("Connection to the remote machine “{0}” failed.\r\n\r\nICMP ping response: {1}", database.Server.ServerName, px.ToString());
                            }
                        }
                    }
                    catch (SocketException sx)
                    {
                        Log.Exception(sx);
                        message = string.Format("Connection to the remote machine “{0}” failed.\r\n\r\nDNS hostname resolution failed.\r\n\r\nDNS response: {1}", database.Server.ServerName, sx.Message);
                    }
                }
                else if (!database.Server.IsValidLocalSQLService())
                {
                    // The local checks run in a fixed order: valid service name, service running,
                    // browser running. Only the first failing check is reported or acted on.
                    message = string.Format("There is no SQL Service service named “{0}” running on this machine.", database.Server.ServiceName);
                }
                else if (!database.Server.IsLocalSQLServiceRunning())
                {
                    // Starting the service is a side effect of building the exception, so the
                    // message only asks the user to connect again.
                    database.Server.StartLocalSQLService();
                    message = "The SQL Server service was not running on the local server, so it was started for you. Try connecting again.";
                }
                else if (!database.Server.IsLocalSQLBrowserServiceRunning())
                {
                    // Called on the Server type itself rather than on this database's server
                    // instance.
                    NorveTor.SQL.Server.StartLocalSQLBrowserService();
                    message = "The SQL Server Browser service was not running on the local server, so it was started for you. Try connecting again.";
                }
                else
                {
                    message = "The SQL Server Browser service is running on the local server, but the local connection failed.";
                }
            }

            // message can still be null here, for example for an unlisted number.
            return (new LoginFailureException(sqlX, login, message, command, connection, database));
        }

        /// <summary>Login used to connect to the server for which the failure occurred.</summary>
        public string Login { get; protected set; }

    }
}
