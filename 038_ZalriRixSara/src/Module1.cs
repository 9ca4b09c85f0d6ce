/*
 * Runs one saved report from the command line and delivers the result. Main accepts two argument
 * forms: exactly six arguments are read by position in ParseCommandLine, and any other count is
 * treated as named SCA connector keys. Those keys are listed by InitSCAParams, checked by
 * IsValidCommandLine and filled in by PopulateSCAParams. Main then connects to SQL Server, checks
 * the server version, company database, program version and database version in that order, loads
 * security state into static classes and hands the run to CScheduledReport. For the positional
 * form, SendEmail and SendFaxes then deliver the output file GlobalValues.gstrKillFile2 to
 * recipients stored in rptscd and faxlst. All state is shared through static classes such as
 * GlobalValues, DatabaseConnection and CEventHandler, and Module13.Close_Program is called in
 * Main's finally block.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Net.Mail;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using CDIntfEx;
using Sage.Diagnostics;
using Sage.Environment;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.DateUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.FaxServer;
using ZalriRix.PathUtilities;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using NorveTor.Database;
using NorveTor.SQL;

namespace ZalriRix.Sara
{
    /// <summary>
    /// Static holder for the report-runner entry point and its helpers. Every member is static, and
    /// the methods pass data to each other mostly through GlobalValues and the other static classes
    /// rather than through instance fields.
    /// </summary>
    internal class Module1
    {
        /// <summary>
        /// Set once at the start of Main from the product edition stored in the registry. It is
        /// true only when that value is exactly "Canada", and it then selects the CA date format,
        /// both globally here and for the company once the database is open.
        /// </summary>
        public static bool IsCanadaLicense = false;

        /// <summary>
        /// Created when the type is initialized, so one CDIntfEx instance exists for the whole
        /// process.
        /// </summary>
        private static CDIntfEx.CDIntfEx _ExportPrinter = new CDIntfEx.CDIntfEx();

        /// <summary>
        /// Read-only access to that one instance; with no setter, callers cannot replace it.
        /// </summary>
        public static CDIntfEx.CDIntfEx ExportPrinter => _ExportPrinter;

        /// <summary>
        /// Entry point. However the run ends, Module13.Close_Program in the finally block runs
        /// last. Failures are reported through CEventHandler.AddEvent. For the SCA connector form a
        /// numeric exit code is also stored: 4 for an invalid company database or an exception
        /// during the checks, 5 for a server below the minimum version, 6 for a database that needs
        /// upgrading, 7 for a program version mismatch and 2 when the company is open exclusively.
        /// </summary>
        [STAThread]
        public static void Main(string[] command)
        {
            // With the new Sage 100 Customer Centered Assistance, we can no longer rely on the registry for
            // the default log file settings. Instead, we need to load the settings from Customer Centered Assistance,
            // so enable the use of the defaults.
            Sage.Diagnostics.Log.Settings.UseSettingsDefaults();

            Log.SetCurrentThreadName("Main");
            Log.OpenLogFile();

            // For the positional form this receives the tab-separated rptscd columns
            // rptkey,rptttl,output,rptfrm,dtafld,rptdft. It is then passed to Dbs_Vfy_Grp,
            // FixContactDeprecatedFields and Init_Report.
            string strScheduledType = string.Empty;
            string strRptFields = string.Empty;
            string strDestination = string.Empty;
            string strRepResourceFile = string.Empty;
            string strDataPath = string.Empty;
            string strRptPath = string.Empty;
            // Receives the tab-separated sndcpy,rceipt,implvl columns of the report row, which
            // SendEmail splits into read-receipt, related-names and priority settings.
            string strEmailOptions = string.Empty;
            // Chooses between the two run paths below and decides whether a failure also sets
            // CEventHandler.SCAConnectorExitCode.
            bool isSCAConnector = false;
            // Becomes true only once the database connection is stored, just before the per-user
            // log is started. The outer catch checks it before it tries to write an event.
            bool isInitialized = false;

            // Only the exact edition text "Canada" selects the CA date format; any other value,
            // including an empty one, selects US.
            IsCanadaLicense = RegistryIO.GetProductValueFromRegistry(RegistryIO.RegistryItems.ProductEdition) == "Canada";
            if (IsCanadaLicense)
                MBDate.SetDateFormat("CA");
            else
                MBDate.SetDateFormat("US");

            // Runs before any argument is examined. The per-user log is started later by
            // InitializeLogFile, and only after the login is known and every database check has
            // passed.
            CEventHandler.InitializeStartupLogFile();

            try
            {
                // Only the first argument is tested here. If the array is empty, reading
                // command[0] throws, and that exception is handled by the outer catch.
                if (command[0] != null && command[0].Length > 0)
                {
                    // Record a snapshot of the current environment, but don't block
                    // the main thread that's preparing for the report.
                    Task.Run(() =>
                    {
                        Log.SetCurrentThreadName("Environment Scribe");
                        Scribe.Record();
                    });

                    // Stays null on the positional path. It is used only by the SCA connector
                    // path, which hands it to Init_SCAReport.
                    Dictionary<string, string> SCAParams = null;
                    string sqlServerDataSource = string.Empty;
                    string companyName = string.Empty;
                    bool isIntegratedSecurity = false;
                    string password = string.Empty;

                    // Exactly six arguments selects the positional form. Any other count,
                    // including a single argument, is treated as named SCA connector keys.
                    if (command.Length == 6)
                    {
                        // This handles legacy report link support, where we setup the connection using a command string
                        // and arguments
                        ParseCommandLine(command, out sqlServerDataSource, out companyName, out isIntegratedSecurity, out password);
                    }
                    else
                    {
                        // The argument may be used to call SARA by an SCA connector.
                        // Validate the parameters
                        // If all valid, then update the company info with the parameters
                        // If not, call CEventHandler.AddEvent with the missing parameter. This handles error handling
                        isSCAConnector = true;
                        CEventHandler.IsSCAConnector = true;
                        // InitSCAParams returns every required key with a null value. The same
                        // dictionary is used first to check which keys are present and then to
                        // hold their values.
                        SCAParams = InitSCAParams();
                        Arguments CommandLine = new Arguments(command);
                        string missingSetting = string.Empty;

                        // Every key must be present. If one is missing, only an event naming the
                        // first missing key is raised, and execution continues below with the
                        // server, login and database still empty.
                        if (IsValidCommandLine(CommandLine, SCAParams, out missingSetting))
                        {
                            PopulateSCAParams(ref SCAParams, CommandLine);

                            sqlServerDataSource = SCAParams["Server"];

                            // An authentication value of 0 selects Windows integrated security and
                            // 1 selects SQL Server authentication. Any other numeric result leaves
                            // isIntegratedSecurity false, so SQL Server authentication is used.
                            long authenticationType = (long)MBString.Str_Num_Val(SCAParams["Authentication"]);

                            if (authenticationType == 0 || authenticationType == 1)
                            { 
                                isIntegratedSecurity = authenticationType == 0;
                            }                                                        

                            // Login and Database values use the "<_>" marker for spaces, so
                            // Field<_>User becomes "Field User". The password is taken exactly as
                            // given.
                            GlobalValues.strUserID = SCAParams["Login"].Replace("<_>", " ");
                            password = SCAParams["Password"];
                            companyName = SCAParams["Database"].Replace("<_>", " ");
                            // The connector's OutputPath value is given to CEventHandler as its
                            // custom error path.
                            CEventHandler.SetCustomErrorPath(SCAParams["OutputPath"]);
                        }
                        else
                        {
                            CEventHandler.AddEvent(true, Event_Types.ReportCustomErrorMsg, "Report handler called with missing " + missingSetting + " line parameter");
                        }
                    }

                    // Resets the report globals and deletes both previous output files before a
                    // new report is produced. This means a file left from an earlier run cannot be
                    // attached or faxed by this one.
                    Clear_Report_Variables();

                    // The authentication mode is the only difference between the two branches;
                    // both pass the same login and password.
                    Server server = null;

                    if (!isIntegratedSecurity)
                    {
                        server = Server_Extensions.CreateServer(sqlServerDataSource, Server.Authentication.SqlServerAuthentication, GlobalValues.strUserID, password);
                    }
                    else
                    {
                        server = Server_Extensions.CreateServer(sqlServerDataSource, Server.Authentication.Windows, GlobalValues.strUserID, password);
                    }

                    // Make sure we're able to see the server and that it's at least the minimum SQL Server version
                    try
                    {
                        // Each check below runs in order. The first one that fails raises an event
                        // and skips everything after it, and the server is stored in
                        // DatabaseConnection only after all checks pass.
                        NorveTor.Database.DatabaseInfo ourDatabase = null;

                        if (server.ConnectionPossible(5))
                        {
                            if (server.GetVersion() >= MinimumSQLServerVersion.MinimumSQLServer)
                            {
                                // Returns null when companyName is not accepted as a RalviZo
                                // company database on this server, and that case is reported as an
                                // invalid database connection.
                                ourDatabase = Server_Extensions.IsValidRalviZoDatabases(server, companyName);

                                if (ourDatabase == null)
                                {
                                    CEventHandler.AddEvent(true, Event_Types.InvalidDatabaseConnection, companyName);

                                    // Exit code 4 is also used by the catch below, so the
                                    // connector gets the same code for a rejected database and for
                                    // an exception during these checks.
                                    if (isSCAConnector)
                                    {
                                        CEventHandler.SCAConnectorExitCode = 4;
                                    }
                                }
                                else
                                {
                                    // Requires RalviZo.exe and this program to share major and
                                    // minor versions before the company database's own version is
                                    // checked.
                                    if (!ProgramVersionsMatch())
                                    {
                                        CEventHandler.AddEvent(true, Event_Types.ProgramVersionMismatch, companyName);

                                        if (isSCAConnector)
                                        {
                                            CEventHandler.SCAConnectorExitCode = 7;
                                        }
                                    }
                                    else
                                    {
                                        Database.Version requiredVersion = Database_Extensions.GetRequiredDatabaseVersion();

                                        // Any difference from the required version, older or
                                        // newer, is reported as needing the upgrade script.
                                        if (ourDatabase.Version != requiredVersion)
                                        {
                                            // The database needs to be upgraded.
                                            CEventHandler.AddEvent(true, Event_Types.CompanyNeedsUpgradeScript, companyName);

                                            if (isSCAConnector)
                                            {
                                                CEventHandler.SCAConnectorExitCode = 6;
                                            }
                                        }
                                        else
                                        {
                                            // The database doesn't need to be upgraded...
                                            DatabaseConnection.Server = server;
                                            // Order matters here: Server must be assigned before
                                            // GetDatabase is called through it, and both
                                            // share-name lookups use the same server object.
                                            DatabaseConnection.singleton.Database = DatabaseConnection.Server.GetDatabase(companyName);
                                            PathHelper.CompanyShareName = MiddleMan.GetCompanyShareName(server, companyName);
                                            PathHelper.ProductShareName = MiddleMan.GetProductShareName(server);
                                            isInitialized = true;
                                            // The per-user log starts only once the login and
                                            // company are known. isInitialized is set just before
                                            // it, so from here on the outer catch may write
                                            // events.
                                            CEventHandler.InitializeLogFile(GlobalValues.strUserID);

                                            // When the company is open exclusively, only an event
                                            // and exit code 2 are recorded, and no report is run.
                                            if (DatabaseConnection.singleton.ExclusiveAccess)
                                            {
                                                CEventHandler.AddEvent(Event_Types.CompanyOpenedExclusive);

                                                if (isSCAConnector)
                                                {
                                                    CEventHandler.SCAConnectorExitCode = 2;
                                                }
                                            }
                                            else
                                            {
                                                // Load column names into a static variable to avoid re-querying for them per each datafield
                                                MiddleMan.LoadStaticColumnProperties(DatabaseConnection.singleton.Database);

                                                // Load static field properties to avoid fetching the contraint on a per field basis
                                                MiddleMan.LoadStaticFieldProperties(DatabaseConnection.singleton.Database);

                                                // Supervisor status comes from the company
                                                // database's admin flag for the current login. It is
                                                // later used to bypass job and GL source security.
                                                Security.IsCurrentUserSupervisor = ourDatabase.IsCurrentUserAdmin;

                                                // Gather the names of all users who are supervisors.
                                                Security.Supervisors.Clear();

                                                // Rebuilds the supervisor list from usrlst rows
                                                // whose cmpadm flag is 'Y', sorted by user name. The
                                                // list was cleared just above, so names from an
                                                // earlier pass in the same process are not repeated.
                                                using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
                                                using (Command command1 = connection.CreateCommand())
                                                using (Reader reader = command1.ExecuteQuery("SELECT [usrnme] FROM [dbo].[usrlst] WHERE [cmpadm] = N'Y' ORDER BY [usrnme]"))
                                                {
                                                    // An empty result leaves the supervisor list empty;
                                                    // no event is raised.
                                                    if (reader.HasRows)
                                                    {
                                                        while (reader.Read())
                                                        {
                                                            Security.Supervisors.Add(reader.GetString(0));
                                                        }
                                                    }
                                                }

                                                // Applies the Canadian date format to the company
                                                // now that the database is open, in addition to the
                                                // global format chosen at startup.
                                                if (IsCanadaLicense)
                                                {
                                                    Date.SetCompanyCanadaDateFormat();
                                                }

                                                // This one connection serves every lookup on both
                                                // run paths below and is disposed when either path
                                                // finishes.
                                                using (Connection scaConnection = DatabaseConnection.singleton.Database.CreateConnection())
                                                {
                                                    // A result of 0 means the user failed verification
                                                    // for this company; any non-zero value lets the run
                                                    // continue.
                                                    if (Security.Dbs_Vfy_Usr_SARA(GlobalValues.strUserID, DatabaseConnection.singleton.Database) != 0)
                                                    {   
                                                        if (!isSCAConnector)
                                                        {
                                                            // This is called when running a legacy report link
                                                            strScheduledType = MiddleMan.GetField(scaConnection, "rptscd", "rptkey,rptttl,output,rptfrm,dtafld,rptdft", GlobalValues.strReportRecord, "recnum");
                                                            // On the positional path, both the report definition
                                                            // and the email options come from the rptscd row
                                                            // whose recnum equals the report record taken from
                                                            // the first argument.
                                                            strEmailOptions = MiddleMan.GetField(scaConnection, "rptscd", "sndcpy,rceipt,implvl", GlobalValues.strReportRecord, "recnum");

                                                            // An empty definition means no usable rptscd row was
                                                            // found, and this is reported as missing or invalid
                                                            // data.
                                                            if (strScheduledType.Length > 0)
                                                            {
                                                                // The group check passes at most the first 8
                                                                // characters of the definition. Math.Min keeps
                                                                // Substring in range for shorter text: a 5-character
                                                                // definition passes all 5 characters.
                                                                if (Security.Dbs_Vfy_Grp(strScheduledType.Substring(0, Math.Min(strScheduledType.Length, 8)), GlobalValues.strUserID, scaConnection) != 0)
                                                                {
                                                                    ReportUtilities.SetFieldSecurity(scaConnection);

                                                                    // Job-level security is set up only for
                                                                    // non-supervisors who are subject to it. The calls
                                                                    // set the user first, then the related table list,
                                                                    // then that user's job list.
                                                                    if (!Security.IsCurrentUserSupervisor && JobSecurity.IsUserSubjectToJobLevelSecurity(scaConnection, GlobalValues.strUserID))
                                                                    {
                                                                        JobSecurity.CurrentUser = GlobalValues.strUserID;
                                                                        JobSecurity.PopulateTablesRelatedToJobList();
                                                                        JobSecurity.PopulateUserJobList(scaConnection);
                                                                    }
                                                                    else
                                                                    {
                                                                        // If we're the supervisor, then we may have already set up JobSecurity previously this session.
                                                                        // Therefore we need to set the user as not subject to security, as otherwise we'll be unable to
                                                                        // access any job related data
                                                                        JobSecurity.UserSubjectToJobSecurity = false;
                                                                    }

                                                                    // Supervisors skip GL source security in the same
                                                                    // way they skip job security. Otherwise the access
                                                                    // list is built from Security.SecurityGroups.
                                                                    if (!Security.IsCurrentUserSupervisor && GLSourceSecurity.CompanyHasGLSourceSecurityForGroup(scaConnection, false))
                                                                    {
                                                                        GLSourceSecurity.UserSubjectToGLSourceSecurity = true;
                                                                        GLSourceSecurity.PopulateGLSourceSecurityAccessList(scaConnection, Security.SecurityGroups);
                                                                    }
                                                                    else
                                                                    {
                                                                        // If we're the supervisor, then we may have already set up GLSourceSecurity previously this session.
                                                                        // Therefore we need to set the user as not subject to security, as otherwise we'll be unable to
                                                                        // access any GL Source data
                                                                        GLSourceSecurity.UserSubjectToGLSourceSecurity = false;
                                                                    }

                                                                    // Payroll restrictions apply only when the company
                                                                    // has a payroll administrator and this user is
                                                                    // subject to payroll security. There is no
                                                                    // supervisor test here.
                                                                    if (PayrollSecurity.HasPayrollAdmin(scaConnection) && (PayrollSecurity.IsUserSubjectToPayrollSecurity(scaConnection, GlobalValues.strUserID)))
                                                                    {
                                                                        PayrollSecurity.PopulatePayrollTablesRelatedToEmployeeList();
                                                                        PayrollSecurity.PopulatePayrollTablesRelatedToPayrollRecordList();
                                                                        PayrollSecurity.PopulateNonRestrictedEmployeeFieldList();
                                                                        PayrollSecurity.PopulateRestrictedEmployeeList(scaConnection);
                                                                    }

                                                                    // If the conflicting process is present, the code
                                                                    // waits 60 seconds and then polls for up to nine
                                                                    // more minutes through ReTryThunking. If the process
                                                                    // is still there, it records a spooler conflict and
                                                                    // closes the program.
                                                                    if (Module13.IsThunkingMessingWithSARA())
                                                                    {
                                                                        Thread.Sleep(60000);

                                                                        if (Module13.FindProcess())
                                                                        {
                                                                            // The result of ReTryThunking is not used; the
                                                                            // process is checked again on the next line.
                                                                            ReTryThunking(9);

                                                                            if (Module13.FindProcess())
                                                                            {
                                                                                CEventHandler.AddEvent(Event_Types.ReportPrintSpoolerConflict);
                                                                                Module13.Close_Program();
                                                                            }
                                                                        }
                                                                    }

                                                                    // The report object is created before ReportStarted
                                                                    // is logged, and the design files are corrected
                                                                    // before Init_Report reads them.
                                                                    CScheduledReport report = new CScheduledReport();

                                                                    CEventHandler.AddEvent(Event_Types.ReportStarted);

                                                                    // Fix up the report design if it was created before SP7. This Manipulates the RPF file. 
                                                                    FixContactDeprecatedFields(scaConnection, strScheduledType);

                                                                    // Init_Report produces the output file for the
                                                                    // positional form. It can set
                                                                    // GlobalValues.gblnStopReport, which is checked
                                                                    // immediately after it returns.
                                                                    report.Init_Report(strScheduledType);

                                                                    if (GlobalValues.gblnStopReport)
                                                                    {
                                                                        CEventHandler.AddEvent(Event_Types.ReportUserCanceled);
                                                                    }

                                                                    // Email and fax each run only while the report is
                                                                    // not stopped, and each needs the PDF export printer
                                                                    // to be installed. The flag is read again before
                                                                    // faxing, so a stop that happens while emails are
                                                                    // being sent also skips the faxes.
                                                                    if (!GlobalValues.gblnStopReport)
                                                                    {
                                                                        if (PDFDriverAvailable())
                                                                        {
                                                                            SendEmail(strEmailOptions);
                                                                        }
                                                                        else
                                                                        {
                                                                            // A missing export printer produces only a warning,
                                                                            // and the run continues to the fax step.
                                                                            CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Warning: Sage 100 Contractor PDF Export printer does not exist");
                                                                        }
                                                                    }

                                                                    if (!GlobalValues.gblnStopReport)
                                                                    {
                                                                        if (PDFDriverAvailable())
                                                                        {
                                                                            SendFaxes(scaConnection);
                                                                        }
                                                                        else
                                                                        {
                                                                            CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Warning: Sage 100 Contractor PDF Export printer does not exist");
                                                                        }
                                                                    }

                                                                    // ReportCompleted is recorded on this path even when
                                                                    // the report was canceled or the export printer was
                                                                    // missing.
                                                                    CEventHandler.AddEvent(Event_Types.ReportCompleted);
                                                                }
                                                                else
                                                                {
                                                                    // This message is used when the group check fails;
                                                                    // the same message text is used when user
                                                                    // verification fails on either path.
                                                                    CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, GlobalValues.strUserID + " does not have security clearance to run the following report: " + GlobalValues.strReportRecord + ", " + GlobalValues.RepTtl);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // The report title in this message may be empty,
                                                                // because no definition was read from rptscd.
                                                                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "No data (or invalid data) was found in the database for report " + GlobalValues.strReportRecord + ", " + GlobalValues.RepTtl);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Called by an SCA connector, skip the DB retrieval
                                                            if (Module13.IsThunkingMessingWithSARA())
                                                            {
                                                                // This is the same wait-and-retry sequence used on
                                                                // the positional path.
                                                                Thread.Sleep(60000);

                                                                if (Module13.FindProcess())
                                                                {
                                                                    ReTryThunking(9);

                                                                    if (Module13.FindProcess())
                                                                    {
                                                                        CEventHandler.AddEvent(Event_Types.ReportPrintSpoolerConflict);
                                                                        Module13.Close_Program();
                                                                    }
                                                                }
                                                            }

                                                            // Call the report writer to produce the required report.
                                                            // Pass in the montage record reference for the saved report options
                                                            CScheduledReport report = new CScheduledReport();
                                                            // The report options come from the validated
                                                            // SCAParams rather than from an rptscd row. No email
                                                            // or fax step follows on this path.
                                                            report.Init_SCAReport(scaConnection, SCAParams);

                                                            if (GlobalValues.gblnStopReport)
                                                            {
                                                                CEventHandler.AddEvent(Event_Types.ReportUserCanceled);
                                                            }

                                                            // Like the positional path, this records completion
                                                            // whether or not the report was canceled.
                                                            CEventHandler.AddEvent(Event_Types.ReportCompleted);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, GlobalValues.strUserID + " does not have security clearance to run the following report: " + GlobalValues.strReportRecord + ", " + GlobalValues.RepTtl);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The SQL destination server is too old.
                                CEventHandler.AddEvent(true, Event_Types.SQLServerVersionNotMinimum);

                                if (isSCAConnector)
                                {
                                    CEventHandler.SCAConnectorExitCode = 5;
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        // Any exception raised by the server checks or by the report run is logged
                        // and reported as an invalid database connection for the company.
                        Log.Exception(exception);

                        CEventHandler.AddEvent(true, Event_Types.InvalidDatabaseConnection, companyName);

                        if (isSCAConnector)
                        {
                            CEventHandler.SCAConnectorExitCode = 4;
                        }
                    }
                }
                else
                {
                    // Reached when the first argument is null or empty.
                    CEventHandler.AddEvent(true, Event_Types.ReportCustomErrorMsg, "Report handler called with no command line parameter");
                }
            }
            catch (Exception exception)
            {
                Log.Exception(exception);

                // Before the per-user log exists only the exception itself is logged, because
                // writing an event at that point could throw again.
                if (isInitialized)
                {
                    // Only attempt to write to the log file if it's been initialized. Otherwise we'll throw another
                    // unhandled exception.
                    CEventHandler.AddEvent(false, Event_Types.ReportCustomErrorMsg, "Error in Sub Main. " + exception.Message);
                }
            }
            finally
            {
                // Runs on every exit from Main, including after the early failure events above.
                Module13.Close_Program();
            }
        }

        /// <summary>
        /// Emails the report output GlobalValues.gstrKillFile2 to every address returned by
        /// Dbs_SARA_Get_MailTo for the current report record. Entries are separated by tabs and
        /// take the form id,type,address; an id of X marks an additional contact with no type
        /// field. For example, "12,V,addr1\tX,addr2" sends to vendor 12 at addr1 and then to an
        /// additional contact at addr2. A failed send or an exception logs an event and calls
        /// Module13.Close_Program.
        /// </summary>
        private static void SendEmail(string strEmailOptions)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {
                string strMailTo = string.Empty;
                int intPos = 0;

                strMailTo = Module6.Dbs_SARA_Get_MailTo(connection, GlobalValues.strReportRecord, ref intPos);

                if (strMailTo.Length > 0)
                {
                    // The sending method and the from address are both looked up for this user. An
                    // Undefined method or an empty address is reported, and Close_Program is
                    // called before any message is built.
                    EmailHandler.EmailMethod emailMethod = EmailHandler.GetUsersEmailMethod(connection, GlobalValues.strUserID, EmailHandler.EmailSource.SARA);
                    string fromAddress = EmailHandler.GetUsersEmailAddress(connection, GlobalValues.strUserID, emailMethod);

                    if (emailMethod == EmailHandler.EmailMethod.Undefined)
                    {
                        CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Unable to send email: Email method is not selected. File: " + GlobalValues.gstrKillFile2);
                        Module13.Close_Program();
                    }

                    if (fromAddress.Length == 0)
                    {
                        CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Unable to send email: User's email address is missing. File: " + GlobalValues.gstrKillFile2);
                        Module13.Close_Program();
                    }

                    // Everything below runs inside one try, so an exception for any recipient ends
                    // the whole loop.
                    try
                    {
                        string strMailSubject = string.Empty;
                        string strMailText = string.Empty;
                        int Pos = 0;
                        MailPriority mailPriority = MailPriority.Normal;
                        bool isReceiptRequested = false;
                        bool isRelatedNameIncluded = false;
                        StringBuilder sbRelatedNames = new StringBuilder();
                        sbRelatedNames.Append(string.Empty);
                        string mailEntry = string.Empty;
                        string emailEntityID = string.Empty;
                        string emailEntityType = string.Empty;
                        string entityName = string.Empty;
                        string toAddress = string.Empty;

                        // INPUT OPTION - EMAIL

                        if (MBString.Str_Nxt_Str(1, ref strEmailOptions, "\t") == "Y") isRelatedNameIncluded = true;
                        // strEmailOptions is passed by ref, so the two calls take off the sndcpy
                        // and rceipt values in turn and leave only implvl for the switch below.
                        // For "Y\tN\t1", related names are listed, no read receipt is requested
                        // and priority is High.
                        if (MBString.Str_Nxt_Str(1, ref strEmailOptions, "\t") == "Y") isReceiptRequested = true;

                        // implvl values 1, 2 and 3 map to High, Normal and Low; any other value,
                        // including empty, gives Normal.
                        switch (strEmailOptions)
                        {
                            case "1":
                                mailPriority = MailPriority.High;
                                break;
                            case "2":
                                mailPriority = MailPriority.Normal;
                                break;
                            case "3":
                                mailPriority = MailPriority.Low;
                                break;
                            default:
                                mailPriority = MailPriority.Normal;
                                break;
                        }

                        string strScheduledType = GlobalValues.RepTtl;
                        if (strScheduledType.IndexOf("~") > -1)
                        {
                            strScheduledType = strScheduledType.Substring(0, strScheduledType.IndexOf("~"));
                        }

                        // Each pass takes one entry off strMailTo, so the loop ends when the list
                        // is used up or when the report is stopped.
                        while (!(strMailTo.Length == 0 || GlobalValues.gblnStopReport))
                        {
                            Pos++;

                            // The entry is split by commas: first the id, then a type unless the
                            // id is X, and whatever remains becomes the address.
                            mailEntry = MBString.Str_Nxt_Str(1, ref strMailTo, "\t");
                            emailEntityID = MBString.Str_Nxt_Str(1, ref mailEntry, ",");
                            if (emailEntityID == "X")
                            {
                                emailEntityType = "X";
                            }
                            else
                            {
                                emailEntityType = MBString.Str_Nxt_Str(1, ref mailEntry, ",");
                            }

                            toAddress = mailEntry;
                            // Subject and body are read again for every recipient. The
                            // related-names text added to strMailText therefore appears only in
                            // the message where it is built.
                            string retVal = MiddleMan.GetField(connection, "rptscd", "subjct,ntetxt", GlobalValues.strReportRecord, "recnum");
                            strMailSubject = MBString.Str_Nxt_Str(1, ref retVal, "\t");
                            strMailText = retVal;

                            // When related names are included, each entry that still has more
                            // entries after it adds a line to the list. The entry that empties
                            // strMailTo instead gets the collected list placed in front of its
                            // body and has its read receipt turned off.
                            if (isRelatedNameIncluded)
                            {
                                if (strMailTo.Length > 0)
                                {
                                    switch (emailEntityType.ToUpper())
                                    {
                                        case "V":
                                            entityName = MiddleMan.GetField(connection, "actpay", "vndnme", emailEntityID, "recnum");
                                            break;
                                        case "C":
                                            entityName = MiddleMan.GetField(connection, "reccln", "clnnme", emailEntityID, "recnum");
                                            break;
                                        case "E":
                                            entityName = MiddleMan.GetField(connection, "employ", "fulfst", emailEntityID, "recnum");
                                            break;
                                        case "X":
                                            entityName = "Additional contact";
                                            break;
                                    }

                                    // Each name line is indented four spaces, shows the address in
                                    // parentheses and ends with a carriage return.
                                    sbRelatedNames.Append(new string(' ', 4) + entityName + " (" + toAddress + ")\r");
                                }
                                else
                                {
                                    strMailText = "This email was sent to the following: \r" + sbRelatedNames.ToString() + "\r" + strMailText;
                                    isReceiptRequested = false;
                                }
                            }

                            // Each message has a single To address and the same report file as its
                            // attachment.
                            EmailHandler.EmailData emailData = new EmailHandler.EmailData();

                            emailData.From = fromAddress;
                            emailData.To.Add(toAddress);
                            emailData.Subject = strMailSubject;
                            emailData.Body = strMailText + GlobalValues.CrtLnf;
                            emailData.Priority = mailPriority;
                            emailData.RequestReadReceipt = isReceiptRequested;
                            emailData.Attachments.Add(GlobalValues.gstrKillFile2);

                            string errorMessage = string.Empty;
                            // errorMessage is filled by SendEmail when the send fails, and it is
                            // then logged with the attachment name.
                            bool success = EmailHandler.SendEmail(connection, GlobalValues.strUserID, emailMethod, emailData, ref errorMessage);

                            if (success)
                            {
                                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Report emailed to " + toAddress);
                            }
                            else
                            {
                                // A single failed recipient ends the run through Close_Program
                                // instead of moving on to the next entry.
                                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, errorMessage + " File: " + GlobalValues.gstrKillFile2);
                                Module13.Close_Program();
                            }
                        }
                    }
                    catch (Exception error)
                    {
                        Log.Exception(error);

                        CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "General error in SendEmail. " + error.Message + " File: " + GlobalValues.gstrKillFile2);
                        Module13.Close_Program();
                    }
                }
            }
        }

        /// <summary>
        /// Polls Module13.FindProcess every 10 seconds until the process is gone or the counter
        /// passes maxNumberOfAttempts * 6. With 9, the counter runs from 1 to 54, so the wait is at
        /// most 54 × 10 s, which is 9 minutes. Returns whether the process is still found after the
        /// loop.
        /// </summary>
        private static bool ReTryThunking(int maxNumberOfAttempts)
        {

            int A = 1;
            while (Module13.FindProcess())
            {
                // The counter starts at 1 and the test is "greater than", so exactly
                // maxNumberOfAttempts * 6 sleeps can happen.
                if (A > maxNumberOfAttempts * 6)
                {
                    break;
                }
                Thread.Sleep(10000);
                A += 1;
            }

            return Module13.FindProcess();
        }

        /// <summary>
        /// Asks Str_Nxt_Str for field 2 of the tab-separated ReportData, working on the local copy
        /// retVal because the call takes its text by ref.
        /// </summary>
        private static string GetReportTile(string ReportData)
        {
            string retVal = ReportData;
            return MBString.Str_Nxt_Str(2, ref retVal, "\t");
        }

        /// <summary>
        /// Faxes the report output GlobalValues.gstrKillFile2, with a cover page, to each faxlst
        /// entry for the current report. It returns quietly when there are no entries. If the fax
        /// service cannot be initialized, it logs an event and returns. Each number gets its own
        /// success or failure event, and an exception logs an event and calls Close_Program.
        /// </summary>
        private static void SendFaxes(Connection connection)
        {
            string strFormData = string.Empty;
            string strFaxFormFile = string.Empty;
            string strJobName = string.Empty;
            string[] astrFaxNum = null;
            string[] astrFaxEntIDs = null;
            string[] astrFaxEntTypes = null;
            string strFaxSendID = string.Empty;
            string strSubject = string.Empty;
            string strMessage = string.Empty;
            string strCompanyName = string.Empty;
            string strCompanyVoicePhone = string.Empty;
            string strCompanyVoiceFax = string.Empty;
            string strCompanyFaxAccessNum = string.Empty;
            string strFieldsName = string.Empty;
            string strMessageData = string.Empty;
            string strName = string.Empty;
            string strScheduledType = string.Empty;

            int intEntityCounter = 0;

            int intNumFaxes = 0;

            try
            {
                // 1. Build a list of fax numbers for all the faxees of this report ID


                intNumFaxes = BuildFaxList(ref astrFaxNum, ref astrFaxEntIDs, ref astrFaxEntTypes);

                // With no fax entries, the fax service is never contacted.
                if (intNumFaxes == 0)
                {
                    return;
                }

                // 2. Send faxes to all numbers in list

                CFaxServer faxOBJ = new CFaxServer();

                // Anything other than eSuccess from Init stops the fax step but not the rest of
                // the run.
                if (faxOBJ.Init() != enumMBFaxSrv.eSuccess)
                {
                    CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Could not connect to fax services");
                    faxOBJ = null;
                    return;
                }

                // Get the information for fax cover page and fax sender

                strFieldsName = "cmpnme,phnnum,faxnum,dilout";
                // The company row's cmpnme, phnnum, faxnum and dilout values come back as one
                // tab-separated string and are split in that order below.
                strMessage = MiddleMan.GetField(connection, "cmpany", strFieldsName, string.Empty);

                strCompanyName = MBString.Str_Nxt_Str(1, ref strMessage, "\t");
                strCompanyVoicePhone = MBString.Str_Nxt_Str(1, ref strMessage, "\t");
                strCompanyVoiceFax = MBString.Str_Nxt_Str(1, ref strMessage, "\t");
                strCompanyFaxAccessNum = MBString.Str_Nxt_Str(1, ref strMessage, "\t");

                // The sender lookup key is "FAXSENDER" plus the user ID, passed through
                // Str_Pad_Wrd with width 150 and then upper-cased. The dtalin value found in
                // msctbl becomes SenderName below.
                strFormData = "FAXSENDER" + GlobalValues.strUserID;
                strFormData = MBString.Str_Pad_Wrd(strFormData, 150);
                strFormData = strFormData.ToUpper();
                strScheduledType = MiddleMan.GetField(connection, "msctbl", "dtalin", strFormData, "dtanme");

                strMessageData = MiddleMan.GetField(connection, "rptscd", "subjct,ntetxt", GlobalValues.strReportRecord, "recnum");

                strSubject = MBString.Str_Nxt_Str(1, ref strMessageData, "\t");
                strMessage = strMessageData;

                // The title is cut at the first "~", so "Job Cost~2" becomes "Job Cost"; a title
                // without "~" is used whole.
                string strReportTile = GlobalValues.RepTtl;
                if (strReportTile.IndexOf("~") > -1)
                {
                    strReportTile = strReportTile.Substring(0, strReportTile.IndexOf("~"));
                }

                // The arrays from BuildFaxList are 1-based, so the loop runs from 1 up to the
                // count and slot 0 is never read.
                for (int i = 1; i <= intNumFaxes; i++)
                {
                    // Needed info for faxee is name, fax number, and separate database record reference

                    switch (astrFaxEntTypes[i].ToUpper())
                    {
                        case "V":
                            strName = MiddleMan.GetField(connection, "actpay", "vndnme", astrFaxEntIDs[i], "recnum");
                            break;
                        case "C":
                            strName = MiddleMan.GetField(connection, "reccln", "clnnme", astrFaxEntIDs[i], "recnum");
                            break;
                        case "E":
                            strName = MiddleMan.GetField(connection, "employ", "fulfst", astrFaxEntIDs[i], "recnum");
                            break;
                    }

                    // The fax job name combines recipient and report, for example "name - Job
                    // Cost".
                    string strTmpSubject = strName + " - " + strReportTile;
                    faxOBJ.JobName = strTmpSubject;
                    faxOBJ.CoverMessage = strMessage;
                    faxOBJ.CoverSubject = strSubject;
                    faxOBJ.CoverRecipient = strName;
                    // The cover template is smbfax.cov in the user's SQL app-data root, with
                    // StripRoot applied before it is handed to the fax object.
                    string strTmpTable = PathHelper.StripRoot(Path.Combine(PathHelper.UserAppDataRootSQL(GlobalValues.strUserID), "smbfax.cov"), true);
                    faxOBJ.CoverTemplate = strTmpTable;
                    faxOBJ.SendCoverPage = true;
                    faxOBJ.SenderName = strScheduledType;
                    faxOBJ.SenderFax = strCompanyVoiceFax;
                    faxOBJ.SenderCompany = strCompanyName;
                    faxOBJ.SenderPhone = strCompanyVoicePhone;
                    faxOBJ.DialAccessNumber = strCompanyFaxAccessNum;

                    // Hyphens are removed before dialing, so "12-34" is sent as "1234"; the event
                    // text still shows the number as stored.
                    string faxHyphenRemoved = astrFaxNum[i].Replace("-", "");

                    // The output file path is passed by ref to SendFax. A failure for one number
                    // is recorded and the loop moves on to the next number.
                    if (faxOBJ.SendFax(ref GlobalValues.gstrKillFile2, faxHyphenRemoved) != enumMBFaxSrv.eSuccess)
                    {
                        CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Fax send failed to " + strName + " at fax number " + astrFaxNum[i]);
                    }
                    else
                    {
                        CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Report faxed to " + strName + " at fax number " + astrFaxNum[i]);
                    }
                }

                faxOBJ = null;
            }
            catch (Exception error)
            {
                Log.Exception(error);

                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Error in SendFaxes. " + error.Message);
                Module13.Close_Program();
            }
        }

        /// <summary>
        /// Reads the ent_id, enttyp and faxnum rows from faxlst for the current report and returns
        /// them in three parallel 1-based arrays, plus their count. Each row grows all three arrays
        /// by one slot and copies the old contents, so after three rows each array has length 4
        /// with index 0 unused. long.Parse turns the report record into a number for the query; a
        /// non-numeric value throws and is handled by the catch.
        /// </summary>
        private static int BuildFaxList(ref string[] astrFaxNums, ref string[] astrIDs, ref string[] astrTypes)
        {
            string strFormData = string.Empty;
            string strFormQuery = string.Empty;
            int intNumFaxNums = 0;

            try
            {
                strFormData = "ent_id,enttyp,faxnum";
                // The report record is parsed as a long before it is placed in the query text, so
                // only a numeric value reaches the WHERE clause.
                strFormQuery = "SELECT " + strFormData + " FROM faxlst WHERE rpt_id = " + long.Parse(GlobalValues.strReportRecord);

                string[] Holder = new string[4];
                var Recordset = MiddleMan_Extensions.ReadData(DatabaseConnection.singleton.Database, strFormQuery);
                foreach (string FieldData in Recordset.GetFieldData())
                {
                            // Holder[1] to Holder[3] follow the ent_id, enttyp, faxnum order of
                            // the SELECT.
                            Holder = MBString.ConvertToStringArray(FieldData);
                            intNumFaxNums += 1;
                            // The new array is always one slot longer than the old one, so
                            // Math.Min copies the entire old array each time.
                            string[] tempArray = new string[intNumFaxNums + 1];
                            if (astrFaxNums != null)
                            {
                                Array.Copy(astrFaxNums, tempArray, Math.Min(astrFaxNums.Length, tempArray.Length));
                            }

                            astrFaxNums = tempArray;

                            string[] tempArray2 = new string[intNumFaxNums + 1];
                            if (astrIDs != null)
                            {
                                Array.Copy(astrIDs, tempArray2, Math.Min(astrIDs.Length, tempArray2.Length));
                            }

                            astrIDs = tempArray2;

                            string[] tempArray3 = new string[intNumFaxNums + 1];
                            if (astrTypes != null)
                            {
                                Array.Copy(astrTypes, tempArray3, Math.Min(astrTypes.Length, tempArray3.Length));
                            }

                            astrTypes = tempArray3;

                            astrIDs[intNumFaxNums] = Holder[1];
                            astrTypes[intNumFaxNums] = Holder[2];
                            astrFaxNums[intNumFaxNums] = Holder[3];
                }

                // Returns 0 when faxlst has no rows for the report, which makes SendFaxes return
                // early.
                return intNumFaxNums;
            }
            catch (Exception error)
            {
                Log.Exception(error);

                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Error in BuildFaxList. " + error.Message);
                Module13.Close_Program();
            }

            // Reached only after the catch, so an error also counts as zero faxes.
            return 0;
        }

        /// <summary>
        /// Reads the six positional arguments: report record, SERVER=, AUTHENTICATION=, LOGIN=,
        /// PASSWORD= and DATABASE=, in that order. The login goes into GlobalValues.strUserID, and
        /// the rest go into the out parameters, which are reset to empty or false first. Any
        /// problem sets gblnStopReport, logs an event and calls Close_Program.
        /// </summary>
        private static void ParseCommandLine(string[] strCommandLine, out string sqlServerDataSource, out string companyName, out bool isIntegratedSecurity, out string password)
        {
            string element = string.Empty;

            // The out values are set before the try, so they are defined even if an index or
            // Substring call throws.
            sqlServerDataSource = string.Empty;
            companyName = string.Empty;
            password = string.Empty;
            isIntegratedSecurity = false;

            string errorDetail = string.Empty;

            try
            {
                // Extract parameters
                element = strCommandLine[0];

                // The first character of the first argument is dropped and the rest becomes the
                // report record, so "X123" gives "123".
                GlobalValues.strReportRecord = element.Substring(1);

                element = strCommandLine[1];

                // "SERVER=" is 7 characters long, so Substring(7) keeps just the name; Str_Nxt_Stx
                // first cuts the element at a space.
                if (element.StartsWith("SERVER="))
                {
                    string value = element;
                    value = MBString.Str_Nxt_Stx(ref value, " ");
                    sqlServerDataSource = value.Substring(7);
                }
                else
                {
                    errorDetail = "Unable to determine the SQL Server name";
                }

                // Catches a "SERVER=" argument with nothing after it.
                if (sqlServerDataSource.Length == 0)
                {
                    errorDetail = "Unable to determine the SQL Server name";
                }

                element = strCommandLine[2];

                if (element.StartsWith("AUTHENTICATION="))
                {
                    string value = element;
                    value = MBString.Str_Nxt_Stx(ref value, " ");
                    // "AUTHENTICATION=" is 15 characters. A value of 0 selects integrated
                    // security, 1 selects SQL Server authentication, and any other number is an
                    // error.
                    long authenticationType = (long)MBString.Str_Num_Val(value.Substring(15));

                    if (authenticationType == 0 || authenticationType == 1)
                    {
                        isIntegratedSecurity = authenticationType == 0;
                    }
                    else
                    {
                        errorDetail = "Unable to determine the SQL Server authentication type";
                    }
                }
                else
                {
                    errorDetail = "Unable to determine the SQL Server authentication type";
                }

                element = strCommandLine[3];

                if (element.StartsWith("LOGIN="))
                {
                    string value = element;
                    value = MBString.Str_Nxt_Stx(ref value, " ");
                    // "LOGIN=" is 6 characters, and "<_>" stands for a space in the login.
                    GlobalValues.strUserID = value.Substring(6).Replace("<_>", " ");
                }
                else
                {
                    errorDetail = "Unable to determine the SQL Server login name";
                }

                // Catches both a missing prefix and an empty login, because strUserID is read from
                // the global either way.
                if (GlobalValues.strUserID.Length == 0)
                {
                    errorDetail = "Unable to determine the SQL Server login name";
                }

                element = strCommandLine[4];

                if (element.StartsWith("PASSWORD="))
                {
                    // The PASSWORD= value (the prefix is 9 characters) is passed to omDecryptEx,
                    // with KillDecryptMsg set to true only for the length of that call.
                    MBString.KillDecryptMsg = true;
                    string value = element;
                    value = MBString.Str_Nxt_Stx(ref value, " ");
                    password = MBString.omDecryptEx(value.Substring(9));
                    MBString.KillDecryptMsg = false;
                }
                else
                {
                    errorDetail = "Unable to determine the SQL Server login password";
                }

                // An empty password is accepted only with integrated security.
                if (password.Length == 0 && (!isIntegratedSecurity))
                {
                    errorDetail = "Unable to determine the SQL Server login password";
                }

                element = strCommandLine[5];

                if (element.StartsWith("DATABASE="))
                {
                    // "DATABASE=" is 9 characters. Unlike the other values, this one is not cut at
                    // a space, so a name may keep its "<_>" markers, which become spaces.
                    companyName = element.Substring(9).Replace("<_>", " ");
                }
                else
                {
                    errorDetail = "Unable to determine the database name";
                }

                if (companyName.Length == 0)
                {
                    errorDetail = "Unable to determine the database name";
                }

                // Every check overwrites errorDetail, so when several problems exist only the last
                // one found is reported.
                if (errorDetail.Length > 0)
                {
                    GlobalValues.gblnStopReport = true;
                    CEventHandler.AddEvent(true, Event_Types.ReportCustomErrorMsg, "Error in ParseCommandLine: " + errorDetail);
                    Module13.Close_Program();
                    return;
                }
            }
            catch (Exception error)
            {
                Log.Exception(error);

                GlobalValues.gblnStopReport = true;
                CEventHandler.AddEvent(true, Event_Types.ReportCustomErrorMsg, "Error in ParseCommandLine: " + error.Message);
                Module13.Close_Program();
                return;
            }
        }

        /// <summary>
        /// Resets the report definition globals to empty strings or zero and clears any arrays that
        /// already exist, then deletes both output files. Main calls it before connecting, so state
        /// left in the static globals by an earlier run in the same process is not carried into
        /// this one. An exception logs an event and calls Close_Program.
        /// </summary>
        private static void Clear_Report_Variables()
        {
            try
            {
                GlobalValues.RepQry = "";

                GlobalValues.RptSql = "";
                GlobalValues.RepGrp = "";
                GlobalValues.RepSrt = "";
                GlobalValues.RepWhr = "";
                GlobalValues.RepFld = "";
                GlobalValues.RepClc = "";
                GlobalValues.FrmClc = "";
                GlobalValues.VarLst = "";
                GlobalValues.RptClcNme = "";
                GlobalValues.RptNoTtl = "";
                GlobalValues.ClcSnd = "";
                GlobalValues.ClcRtn = "";
                GlobalValues.RptHdr = "";
                GlobalValues.RptFnm = "";
                GlobalValues.GlbFld = "";
                GlobalValues.ChgSel = 0;
                GlobalValues.ObjChg = 0;
                GlobalValues.PgeNxt = 0;
                GlobalValues.RplOpt = 0;
                GlobalValues.RptCk1 = 0;
                GlobalValues.RptCk2 = 0;
                GlobalValues.RptCk3 = 0;
                GlobalValues.RptCk4 = 0;
                GlobalValues.RptCk5 = 0;
                GlobalValues.RptOpt = 0;
                GlobalValues.DspPgn = 0;
                GlobalValues.PagNbr = 0;
                GlobalValues.RptFmt = 0;
                GlobalValues.RptPgn = 0;
                GlobalValues.PagRpc = 0;
                GlobalValues.MaxPge = 0;
                GlobalValues.GrpFrm = 0;
                GlobalValues.GrpPge = 0;
                GlobalValues.NumPge = 0;
                GlobalValues.RptObj = 0;
                GlobalValues.RptNbr = 0;
                GlobalValues.RvwNbr = 0;
                // Page width and height go back to their type's default value.
                GlobalValues.PgeWdt = default;
                GlobalValues.PgeHgt = default;

                // Collections and arrays are cleared in place only when they have already been
                // allocated. Array.Clear keeps each array's length and sets every element to its
                // default.
                if ((GlobalValues.ObjDta != null))
                {
                    GlobalValues.ObjDta.Clear();
                }

                if ((GlobalValues.GlbDta != null))
                {
                    Array.Clear(GlobalValues.GlbDta, 0, GlobalValues.GlbDta.Length);
                }

                if ((GlobalValues.ClcLst != null))
                {
                    Array.Clear(GlobalValues.ClcLst, 0, GlobalValues.ClcLst.Length);
                }

                if ((GlobalValues.ClcTtl != null))
                {
                    Array.Clear(GlobalValues.ClcTtl, 0, GlobalValues.ClcTtl.Length);
                }

                if ((GlobalValues.NonTtl != null))
                {
                    Array.Clear(GlobalValues.NonTtl, 0, GlobalValues.NonTtl.Length);
                }

                if ((GlobalValues.VarDta != null))
                {
                    Array.Clear(GlobalValues.VarDta, 0, GlobalValues.VarDta.Length);
                }

                // gstrKillFile2 is the file later emailed and faxed, so deleting it here means
                // only output from this run can be sent.
                MBFile.Fil_Kil_Fle(GlobalValues.gstrKillFile);

                MBFile.Fil_Kil_Fle(GlobalValues.gstrKillFile2);
            }
            catch (Exception error)
            {
                Log.Exception(error);

                CEventHandler.AddEvent(true, Event_Types.ReportCustomErrorMsg, "Error while clearing variables. " + error.Message);
                Module13.Close_Program();
            }
        }

        /// <summary>
        /// Returns true on the first installed printer whose upper-cased name equals the export
        /// printer name, so the match ignores case. Returns false when no printer matches, and also
        /// when listing the printers throws, after logging an event and calling Close_Program.
        /// </summary>
        private static bool PDFDriverAvailable()
        {
            try
            {
                foreach (string printerName in PrinterSettings.InstalledPrinters)
                {
                    if (printerName.ToUpper().Equals("SAGE 100 CONTRACTOR PDF EXPORT"))
                    {
                        return true;
                    }
                }
            }
            catch (Exception error)
            {
                Log.Exception(error);

                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Error while checking for PDF driver. " + error.Message);
                Module13.Close_Program();
            }

            return false;
        }

        /// <summary>
        /// Rewrites the saved form design and the report's RPF file to replace deprecated contact
        /// fields before the report is loaded. Exceptions are only logged, so a failed rewrite does
        /// not stop the report.
        /// </summary>
        private static void FixContactDeprecatedFields(Connection connection, string ReportData)
        {
            try
            {
                ContactFieldsReplacement clsRtn = new ContactFieldsReplacement();
                // ReportData is the tab-separated rptscd record. Str_Nxt_Stx takes off rptkey as
                // the report name, and field 3 of what remains (rptttl, output, rptfrm) is the
                // form name.
                string strReportName = MBString.Str_Nxt_Stx(ref ReportData, "\t");
                string strFormName = MBString.Str_Nxt_Str(3, ref ReportData, "\t");
                clsRtn.FixFormDesign(connection, PathHelper.GetReportFormPath(GlobalValues.strUserID, strFormName));
                string strPath = Path.GetDirectoryName(PathHelper.GetReportPath(GlobalValues.strUserID, strReportName));
                // FixRPF is given the report's folder with a trailing backslash plus the report
                // name, rather than the full file path.
                clsRtn.FixRPF(connection, strPath + @"\", strReportName);
            }
            catch (Exception exception)
            {
                Log.Exception(exception);
            }
        }

        /// <summary>
        /// Returns false, naming the first key met during enumeration for which the Arguments
        /// indexer gives null. Every key from InitSCAParams is required, so all thirteen criteria
        /// groups and all five check values must appear on the command line.
        /// </summary>
        private static bool IsValidCommandLine(Arguments CommandLine, Dictionary<string, string> SCAParams, out string missingElement)
        {
            missingElement = string.Empty;

            foreach (KeyValuePair<string, string> Param in SCAParams)
            {
                // Only presence is checked; an empty value still passes.
                if (CommandLine[Param.Key] == null)
                {
                    missingElement = Param.Key;
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the number of keys in an SCA connection. This is the source of truth for determining
        /// how many data fields we have available from SCA
        /// </summary>
        /// <returns>A dictionary corresponding to the total number of SCA command line keys and a null value</returns>
        private static Dictionary<string, string> InitSCAParams()
        {
            // Using a Dictionary over a List due to how Arguments matching is performed
            // (Key, Value)
            return new Dictionary<string, string>
            {
                {"FormDesign", null},
                {"ReportPath", null},
                {"Server", null},
                {"Authentication", null},
                {"Login", null},
                {"Password", null},
                {"Database", null},
                {"OutputPath",  null},
                {"Criteria1Datafield", null},
                {"Criteria1ComparisonOperator", null},
                {"Criteria1ColumnOneValue", null},
                {"Criteria1ColumnTwoValue", null},
                {"Criteria2Datafield", null},
                {"Criteria2ComparisonOperator", null},
                {"Criteria2ColumnOneValue", null},
                {"Criteria2ColumnTwoValue", null},
                {"Criteria3Datafield", null},
                {"Criteria3ComparisonOperator", null},
                {"Criteria3ColumnOneValue", null},
                {"Criteria3ColumnTwoValue", null},
                {"Criteria4Datafield", null},
                {"Criteria4ComparisonOperator", null},
                {"Criteria4ColumnOneValue", null },
                {"Criteria4ColumnTwoValue", null },
                {"Criteria5Datafield", null},
                {"Criteria5ComparisonOperator", null},
                {"Criteria5ColumnOneValue", null},
                {"Criteria5ColumnTwoValue", null},
                {"Criteria6Datafield", null},
                {"Criteria6ComparisonOperator", null},
                {"Criteria6ColumnOneValue", null},
                {"Criteria6ColumnTwoValue", null},
                {"Criteria7Datafield", null},
                {"Criteria7ComparisonOperator", null},
                {"Criteria7ColumnOneValue", null},
                {"Criteria7ColumnTwoValue", null},
                {"Criteria8Datafield", null},
                {"Criteria8ComparisonOperator", null},
                {"Criteria8ColumnOneValue", null},
                {"Criteria8ColumnTwoValue", null},
                {"Criteria9Datafield", null},
                {"Criteria9ComparisonOperator", null},
                {"Criteria9ColumnOneValue", null},
                {"Criteria9ColumnTwoValue", null},
                {"Criteria10Datafield", null},
                {"Criteria10ComparisonOperator", null},
                {"Criteria10ColumnOneValue", null},
                {"Criteria10ColumnTwoValue", null},
                {"Criteria11Datafield", null},
                {"Criteria11ComparisonOperator", null},
                {"Criteria11ColumnOneValue", null},
                {"Criteria11ColumnTwoValue", null},
                {"Criteria12Datafield", null},
                {"Criteria12ComparisonOperator", null},
                {"Criteria12ColumnOneValue", null},
                {"Criteria12ColumnTwoValue", null},
                {"Criteria13Datafield", null},
                {"Criteria13ComparisonOperator", null},
                {"Criteria13ColumnOneValue", null},
                {"Criteria13ColumnTwoValue", null},
                {"Check1", null},
                {"Check2", null},
                {"Check3", null},
                {"Check4", null},
                {"Check5", null},
                {"OptionSelected", null }
            };
        }

        /// <summary>
        /// Reads each key's value from the command line into a second dictionary, then clears
        /// SCAParams and refills it with the same keys. This way SCAParams is never changed while
        /// it is being enumerated. A key whose argument is absent would get a null value, but
        /// IsValidCommandLine has already ruled that out.
        /// </summary>
        private static void PopulateSCAParams(ref Dictionary<string, string> SCAParams, Arguments CommandLine)
        {
            Dictionary<string, string> tempList = new Dictionary<string, string>();

            foreach (KeyValuePair<string, string> SCAParam in SCAParams)
            {
                string param = CommandLine[SCAParam.Key];
                tempList.Add(SCAParam.Key, param);

            }

            // The clear and refill keep the caller's dictionary object, so the same SCAParams
            // later passed to Init_SCAReport holds the values.
            SCAParams.Clear();

            foreach (KeyValuePair<string, string> tempParam in tempList)
            {
                string key = tempParam.Key;
                string value = tempParam.Value;
                SCAParams.Add(key, value);
            }
        }

        /// <summary>
        /// Compares only the major and minor file version parts of RalviZo.exe in
        /// PathHelper.ProgramsFolder with those of this executable. Build and revision parts are
        /// ignored, so two files that differ only there still match. If RalviZo.exe is missing,
        /// GetVersionInfo throws, and Main's catch reports that as an invalid database connection.
        /// </summary>
        private static bool ProgramVersionsMatch()
        {
            int SCAMajorVersion = FileVersionInfo.GetVersionInfo(Path.Combine(PathHelper.ProgramsFolder, "RalviZo.exe")).FileMajorPart;
            int SCAMinorVersion = FileVersionInfo.GetVersionInfo(Path.Combine(PathHelper.ProgramsFolder, "RalviZo.exe")).FileMinorPart;

            int SARAMajorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMajorPart;
            int SARAMinorVersion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).FileMinorPart;

            return (SCAMajorVersion == SARAMajorVersion && SCAMinorVersion == SARAMinorVersion);
        }
    }
}
