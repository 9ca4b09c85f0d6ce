/*
 * Handles a shutdown command-line mode and sets up SQL Server logins for a cloud-hosted instance.
 * SageCloudShutdownHandled recognizes the argument that the scheduled task from
 * CreateScheduledTaskForVMHostMaintenanceShutdown passes to this executable, then runs the
 * maintenance steps as a chain in which each step runs only if the previous one returned true. The
 * two bootstrap methods connect with the Security_Bootstrap login, create a sysadmin login, and
 * then drop Security_Bootstrap over a new connection. Most methods log exceptions and report
 * failure through a bool instead of throwing.
 */
using System;
using System.Threading.Tasks;
using System.Diagnostics;
using System.ServiceProcess;
using Sage.Environment;
using NorveTor.Utilities;
using NorveTor.SQL;
using NorveTor.Database;
using NorveTor.Database.Definitions;
using NorveTor.Configuration.Admin;

namespace ZalriRix.DatabaseAdministration
{
    public static class SageCloud
    {
        /// <summary>
        /// The return value only says whether the argument was recognized, not whether the shutdown
        /// chain succeeded.
        /// </summary>
        public static bool SageCloudShutdownHandled(string[] args)
        {
            bool shutdownHandled = false;

            // The match is exact and case-sensitive: one argument spelled "SageCloudShutdown", the
            // same text the scheduled task passes.
            if (args.Length==1 && args[0]=="SageCloudShutdown")
            {
                shutdownHandled = true;

                try
                {
                    // Logging is prepared before any other step so that failures in the chain
                    // below are recorded.
                    Program.PrepareForSlogging(null);
                    Sage.Diagnostics.Log.SetCurrentThreadName("Main");
                    Sage.Diagnostics.Log.Information("Shutdown Mode");

                    // if this is the VMHost VM then no connections should exist
                    // other than this process so a connection termination warning dialog
                    // will not be shown in this case

                    if (ReadyForVMHostMaintenanceShutdown())
                    {
                        if (TerminateUserConnectionsWithWarning())
                        {
                            if (SignalVMHostReadyForMaintenance())
                            {
                                ShutdownForVMHostMaintenance();
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                }
            }

            return shutdownHandled;
        }

        /// <summary>
        /// Creates a Windows login for the current user through the bootstrap connection. If that
        /// worked, it drops the bootstrap login while connected by instance name. The result is
        /// true only if both steps report -1.
        /// </summary>
        public static bool CreateWindowsLogin_UsingBootstrap()
        {
            bool login_created = false;

            try
            {
                var server_name = Cloud.InstanceName;
                var username = Sage.Environment.User.Name();

                using (var bootstrap_server = NorveTor.Database.Server_Extensions.CreateServerForCloudUsingSecurityBootstrap())
                {
                    try
                    {
                        using (var master_database = bootstrap_server.GetMasterDatabase())
                        {
                            using (var connection = master_database.CreateConnection(5))
                            {
                                using (var command = connection.CreateCommand())
                                {
                                    // The user name goes in as a parameter and is only spliced
                                    // into dynamic SQL inside the batch.
                                    command.SetParameter("uid", username);

                                    // The REPLACE doubles any closing bracket so the name stays
                                    // inside the bracket-quoted identifier. For example, a]b
                                    // becomes [a]]b].
                                    int sqlRESULT = command.ExecuteNonQuery(
@"
IF (NOT EXISTS(SELECT * FROM [sys].[syslogins] WHERE [name] = @uid))
BEGIN
    DECLARE @statement nvarchar(max) = N'';
    SET @statement = N'CREATE LOGIN ['+REPLACE(@uid,N']',N']]')+N'] FROM WINDOWS;';
    EXEC(@statement);
    EXEC master..sp_addsrvrolemember @loginame = @uid, @rolename = N'sysadmin';
END;
"
                                                    );

                                    // The login counts as created only when the batch reports -1.
                                    // Any other count leaves the bootstrap login in place, because
                                    // the drop below is skipped.
                                    login_created = (sqlRESULT == -1);
                                }
                            }
                            
                        }
                    }
                    catch (NorveTor.SQL.Exceptions.LoginFailureException) { }
                    catch (System.Exception ex)
                    {
                        Sage.Diagnostics.Log.Exception(ex);
                    }
                        
                }

                // The drop runs on a separate server connection, so the bootstrap connection above
                // has already been disposed.
                if (login_created)
                {
                    using (var server = NorveTor.Database.Server_Extensions.CreateServer(server_name))
                    {
                        using (var master_database = server.GetMasterDatabase())
                        {
                            // The result is replaced by the outcome of the drop, so a created
                            // login whose bootstrap drop fails still returns false.
                            login_created = master_database.ExecuteNonQuery(
@"DROP LOGIN [Security_Bootstrap];"
                            ) == -1;
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
                login_created = false;
            }

            return login_created;
        }


        /// <summary>
        /// Creates a SQL-authenticated sysadmin login from Cloud.UserName and Cloud.Password. It
        /// does nothing unless a bootstrap password is present. On success it drops the bootstrap
        /// login and removes its machine environment variable.
        /// </summary>
        public static bool CreateSQLLogin_UsingBootstrap()
        {
            bool login_created = false;

            try
            {
                string securityBootstrapPW = NorveTor.Database.Server_Extensions.GetSecurityBootstrapPassword();

                if (!string.IsNullOrEmpty(securityBootstrapPW))
                {
                    using (var bootstrap_server = NorveTor.Database.Server_Extensions.CreateServerForCloudUsingSecurityBootstrap())
                    {
                        try
                        {
                            using (var master_database = bootstrap_server.GetMasterDatabase())
                            {
                                using (var connection = master_database.CreateConnection(5))
                                {
                                    using (var command = connection.CreateCommand())
                                    {
                                        var username = Cloud.UserName;
                                        var password = Cloud.Password;

                                        command.SetParameter("uid", username);
                                        command.SetParameter("pwd", password);

                                        // Single quotes in the password are doubled to keep it
                                        // inside the N'...' literal. For example, o'k becomes
                                        // N'o''k'. CHECK_POLICY=OFF lets the password bypass the
                                        // Windows password policy.
                                        int sqlRESULT = command.ExecuteNonQuery(
  @"
DECLARE @statement nvarchar(max) = N'';
SET @statement = N'CREATE LOGIN ['+REPLACE(@uid,N']',N']]')+N'] WITH PASSWORD = N'''+REPLACE(@pwd,N'''',N'''''')+N''', CHECK_POLICY=OFF;';
EXEC(@statement);
EXEC master..sp_addsrvrolemember @loginame = @uid, @rolename = N'sysadmin';"
                                                        );

                                        login_created = (sqlRESULT == -1);
                                    }
                                }
                            }
                        }
                        catch (NorveTor.SQL.Exceptions.LoginFailureException) { }
                        catch (System.Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex);
                        }
                    }

                    // The drop uses the cloud connection rather than the bootstrap one.
                    if (login_created)
                    {
                        using (var server = NorveTor.Database.Server_Extensions.CreateServerForCloud())
                        {
                            using (var master_database = server.GetMasterDatabase())
                            {
                                login_created = master_database.ExecuteNonQuery(
@"DROP LOGIN [Security_Bootstrap];"
                                ) == -1;

                                // Setting the variable to null deletes it at machine scope. This
                                // happens only after the drop call returns without throwing,
                                // whatever the drop's result was.
                                System.Environment.SetEnvironmentVariable(Cloud.Security_Bootstrap, null,
                                    EnvironmentVariableTarget.Machine);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }

            return login_created;
        }

        /// <summary>
        /// Returns at once. The work runs on a thread-pool task that is not awaited, so callers
        /// cannot observe completion, and errors go only to the log.
        /// </summary>
        public static void AddCurrentSageCloudUserToSampleCompany()
        {
            var background_task = Task.Run(() =>
            {
                try
                {
                    using (var server = NorveTor.Database.Server_Extensions.CreateServerForCloud())
                    {
                        bool sampleCompanyExists = NorveTor.Database.Server_Extensions.DoesSampleCompanyExist(server);

                        if (sampleCompanyExists)
                        {
                            string currentLogin = server.CurrentLogin();
                            // A connection running as the local SYSTEM account is not added as
                            // company administrator. The comparison ignores case.
                            if (!currentLogin.Equals("NT AUTHORITY\\SYSTEM", StringComparison.OrdinalIgnoreCase))
                            {
                                NorveTor.Database.Server_Extensions.AddCurrentUserAsCompanyAdministratorToSampleCompany(server);
                            }
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex);
                }
            });
        }


        /// <summary>
        /// This function is used to terminated any connections after popping up a 60 second warning dialog.
        /// </summary>
        public static bool TerminateUserConnectionsWithWarning()
        {
            // The flag becomes true only once the server connection opens, so a connection failure
            // returns false.
            bool connectionsTerminated = false;

            try
            {
                using (var server = NorveTor.Database.Server_Extensions.CreateServer(Cloud.InstanceName))
                {
                    connectionsTerminated = true;
                    // Only databases that have active users are processed. Because of the &=, a
                    // single failed termination makes the overall result false.
                    foreach (var database_info in NorveTor.Database.Server_Extensions.EnumerateAllValidRalviZoDatabases(server))
                    {
                        using (var database = server.GetDatabase(database_info.DatabaseName))
                        {
                            if (database.GetActiveUsers(null).Count > 0)
                            {
                                connectionsTerminated &= NorveTor.Database.Database_Extensions.TerminateUserConnections(database, 60);

                                if (!connectionsTerminated)
                                {
                                    Sage.Diagnostics.Log.Error($"Failed to terminate connections for database “{database.Name}”.");
                                }
                            }

                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }

            return connectionsTerminated;
        }


        /// <summary>
        /// Reports true without stopping anything.
        /// </summary>
        public static bool Shutdown3rdPartyServices()
        {
            bool servicesShutdown = true;

            return servicesShutdown;
        }

        /// <summary>
        /// Stops the local SQL Server service for each enumerated instance. It has no try/catch, so
        /// an exception from enumeration or stopping reaches the caller, and a normal return is
        /// true.
        /// </summary>
        public static bool StopSQLServerService()
        {
            bool servicesShutdown = true;
            var sqlServers = NorveTor.SQL.Server.EnumerateLocalSQLServers();
            foreach(var sqlServer in sqlServers)
            {
                using (var server = NorveTor.Database.Server_Extensions.CreateServer(sqlServer))
                    server.StopLocalSQLService();
            }

            return servicesShutdown;
        }

        /// <summary>
        /// The only statement in the try is an assignment, so this returns true.
        /// </summary>
        public static bool SignalVMHostReadyForMaintenance()
        {
            bool success = false;

            try
            {
                success = true;
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }

            return success;
        }

        /// <summary>
        /// Returns true in the same way, which lets the shutdown chain proceed to terminating
        /// connections.
        /// </summary>
        public static bool ReadyForVMHostMaintenanceShutdown()
        {
            bool success = false;

            try
            {
                success = true;
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }

            return success;
        }

        /// <summary>
        /// Logs the shutdown.exe command line and returns true.
        /// </summary>
        public static bool ShutdownForVMHostMaintenance()
        {
            bool success = false;

            try
            {
                success = true;

                Sage.Diagnostics.Log.Information($"shutdown.exe -s -t 5");

                success = true;
            }
            catch (System.Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }

            return success;
        }


        /// <summary>
        /// Registers a daily 07:00 task, run at the highest privilege level, that starts this
        /// executable with the SageCloudShutdown argument.
        /// </summary>
        public static bool CreateScheduledTaskForVMHostMaintenanceShutdown()
        {
            bool success = false;

            try
            {

                if (!DoesVMHostMaintenanceShutdownTaskExist())
                {
                    var schtasks_process_start_info = new ProcessStartInfo();

                    schtasks_process_start_info.FileName = "schtasks.exe";
                    // GetCommandLineArgs()[0] is the path of the running program. It is wrapped in
                    // single quotes inside the double-quoted /tr value, so paths with spaces
                    // survive.
                    schtasks_process_start_info.Arguments = $"/create /tn \"\\Sage 100 Contractor\\SageCloudShutdown\" /tr \"'{System.Environment.GetCommandLineArgs()[0]}' SageCloudShutdown\" /sc daily /st 07:00 /rl highest";

                    schtasks_process_start_info.CreateNoWindow = false;
                    schtasks_process_start_info.WindowStyle = ProcessWindowStyle.Hidden;

                    var schtasks_process = Process.Start(schtasks_process_start_info);
                    // Success means schtasks.exe started. Its exit code is not awaited or checked.
                    success = schtasks_process != null;
                }
            }
            catch(System.Exception ex) 
            { 
                Sage.Diagnostics.Log.Exception(ex); 
            }

            return success;
        }

        /// <summary>
        /// Returns false, so the caller always runs schtasks.
        /// </summary>
        private static bool DoesVMHostMaintenanceShutdownTaskExist()
        {
            bool exists = false;


            return exists;
        }


    }
}
