/*
 * Connects to a SQL Server company database named on the command line and checks that the server,
 * the database and the installed program versions fit together. It then loads the user's security
 * settings, hands that user's saved alert queries to AlertManager, and sends queued program
 * alerts. Main gets its five to seven arguments from ParseCommandLine and then walks a chain of
 * nested checks, where each failure only records an event and falls through to the end. Static
 * state set along the way (the connection singleton, share paths, security lists, UserName) must
 * be in place before alerts run, so the order of assignments in Main matters. Main's finally block
 * and ParseCommandLine's error exits both end the process through Cleanup.Close_Program.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Collections.Generic;
using ZalriRix.DataAccess;

namespace ZalriRix.Saam
{
  /// <summary>
  /// Keeps the parsed login and run mode in static properties, so later steps read them without
  /// parameters being passed down.
  /// </summary>
  class Program
  {
    /// <summary>
    /// Set to the login by argument forms 5 and 7 and cleared to empty by form 6, so it is empty in
    /// program-only mode even though a login was given.
    /// </summary>
    public static string UserName { get; set; }
    /// <summary>
    /// True only when the sixth argument is PROCESSONLYPROGRAMALERTS; forms 5 and 7 leave it false.
    /// </summary>
    public static bool ProcessOnlyProgramAlerts { get; set; }
    
    /// <summary>
    /// Entry point: sets up logging and the regional date format, parses arguments, validates the
    /// connection and versions, loads security, runs user alerts and then queued program alerts.
    /// </summary>
    [STAThread]
    static void Main(string[] command)
    {
      /* init */
      Sage.Diagnostics.Log.Settings.UseSettingsDefaults();
      Sage.Diagnostics.Log.SetCurrentThreadName("Main");
			Sage.Diagnostics.Log.OpenLogFile(false);
      
      bool validated = false; // indicates whether the user has been validated
      
      // The edition string decides the regional setup below: only an exact, case-sensitive match
      // with "Canada" selects the Canadian format, so any other value gives "US".
      string arch = ZalriRix.StringUtilities.RegistryIO.GetProductValueFromRegistry (ZalriRix.StringUtilities.RegistryIO.RegistryItems.ProductEdition);
      ZalriRix.ReportManager.GlobalValues.IsCanadaVersion = arch == "Canada";
      
      if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
        ZalriRix.DateUtilities.MBDate.SetDateFormat ("CA");
      else
        ZalriRix.DateUtilities.MBDate.SetDateFormat ("US");
      
      // Opened before the try so that argument and connection failures have a startup log to write
      // to; the finally block closes it.
      ZalriRix.ReportManager.AlertLoggingHandler.InitializeStartupLogFile ();
            
      try
      {
        // An early return still runs the finally block, so the process exits without logging
        // anything; for example, 4 or 8 arguments end the run silently.
        if (command == null)
          return;
      
      	if (command.Length < 5 || command.Length > 7)
        {
          return;
        }
        
        string serverName = string.Empty;
        string companyName = string.Empty;
        bool integratedSecurity;
        string userName = string.Empty;
        string password = string.Empty;
	      
      	// Besides the out values, this call sets the static UserName and ProcessOnlyProgramAlerts.
      	// Bad field values end the process inside the call in forms 5 and 6, while a wrong mode
      	// token, or any bad field in form 7, throws to the outer catch.
      	ParseCommandLine (command, out serverName, out companyName, out integratedSecurity, out userName, out password);
      
        ZalriRix.ReportManager.ProgramAlertLoggingHandler.ClearOldEventsFromStartupLog ();

        NorveTor.SQL.Server server = null;
      
        // AUTHENTICATION=0 in the arguments gives Windows authentication and 1 gives server
        // authentication; the login and password are passed in both cases.
        if (integratedSecurity)
          server = NorveTor.Database.Server_Extensions.CreateServer (serverName, NorveTor.SQL.Server.Authentication.Windows, userName, password, false, "");
        else
          server = NorveTor.Database.Server_Extensions.CreateServer (serverName, NorveTor.SQL.Server.Authentication.Server, userName, password, false, "");

      	// Any exception from here through alert processing lands in the catch below and is
      	// recorded as InvalidDatabaseConnection for the company, even when it comes from security
      	// setup or alert sending.
      	try
      	{
          // If this connection test fails, no event is added and Main falls through to return.
          if (server.ConnectionPossible (5))
          {
            if (server.GetVersion () >= NorveTor.Database.MinimumSQLServerVersion.MinimumSQLServer)
            {
              // A null result means the server does not accept companyName as a valid database.
              NorveTor.Database.DatabaseInfo dbInfo = NorveTor.Database.Server_Extensions.IsValidRalviZoDatabases (server, companyName);
              
              if (dbInfo == null)
              {
                // Each check below follows the same pattern: the event goes to AlertLoggingHandler
                // in normal mode and to ProgramAlertLoggingHandler in program-only mode, using the
                // event type of the same name.
                if (!ProcessOnlyProgramAlerts)
                  ZalriRix.ReportManager.AlertLoggingHandler.AddEvent (ZalriRix.ReportManager.EventTypes.InvalidDatabaseConnection, companyName);
                else
                  ZalriRix.ReportManager.ProgramAlertLoggingHandler.AddEvent (ZalriRix.ReportManager.ProgramAlertEventTypes.InvalidDatabaseConnection, companyName);
              }
              
              else
              {
                if (!ProgramVersionsMatch ())
                {
                  if (!ProcessOnlyProgramAlerts)
                    ZalriRix.ReportManager.AlertLoggingHandler.AddEvent (ZalriRix.ReportManager.EventTypes.ProgramVersionMismatch, companyName);
                  else
                    ZalriRix.ReportManager.ProgramAlertLoggingHandler.AddEvent (ZalriRix.ReportManager.ProgramAlertEventTypes.ProgramVersionMismatch, companyName);
                }
                
                else
                {
                  NorveTor.SQL.Database.Version requiredDbVersion = NorveTor.Database.Database_Extensions.GetRequiredDatabaseVersion ();
                  
                  // The versions must be equal, so both an older and a newer database fail. In
                  // program-only mode this mismatch adds no event and the run simply ends.
                  if (dbInfo.Version != requiredDbVersion)
                  {
                    if (!ProcessOnlyProgramAlerts)
                      ZalriRix.ReportManager.AlertLoggingHandler.AddEvent (ZalriRix.ReportManager.EventTypes.CompanyNeedsUpgradeScript, companyName);
                  }
                  
                  else
                  {
              			// Must come before the next step, because the database is fetched through
              			// DatabaseConnection.Server.
              			ZalriRix.DataAccess.DatabaseConnection.Server = server; 

                    // set the DatabaseConnection.singleton.Database
                    ZalriRix.DataAccess.DatabaseConnection.singleton.Database = DatabaseConnection.Server.GetDatabase(companyName);

                    // set the shared folder paths
                    PathUtilities.PathHelper.CompanyShareName = ZalriRix.DataAccess.MiddleMan.GetCompanyShareName (server, companyName);
                    PathUtilities.PathHelper.ProductShareName = ZalriRix.DataAccess.MiddleMan.GetProductShareName (server);

                    // From here on, the outer catch also writes errors to the alert logs.
                    validated = true;

                    // Uses the local userName from the arguments rather than the UserName
                    // property, so in program-only mode, where UserName is empty, the log is still
                    // opened for the login.
                    ZalriRix.ReportManager.AlertLoggingHandler.InitializeLogFile (userName);
                    ZalriRix.ReportManager.ProgramAlertLoggingHandler.ClearOldEventsFromLog (userName);

                    // When the company is open with exclusive access, only an event is recorded;
                    // neither user alerts nor queued program alerts run.
                    if (DatabaseConnection.singleton.ExclusiveAccess)
                    {
                      if (!ProcessOnlyProgramAlerts)
                        ZalriRix.ReportManager.AlertLoggingHandler.AddEvent (ZalriRix.ReportManager.EventTypes.CompanyOpenedExclusive, companyName);
                      else
                        ZalriRix.ReportManager.ProgramAlertLoggingHandler.AddEvent (ZalriRix.ReportManager.ProgramAlertEventTypes.CompanyOpenedExclusive);
                    }
                    
                    else
                    {
                      // set the globalvalues.struserid
                      ZalriRix.ReportManager.GlobalValues.strUserID = UserName;

                      // take care of static properties
                      ZalriRix.DataAccess.MiddleMan.LoadStaticColumnProperties (DatabaseConnection.singleton.Database);
                      // Column and field properties are loaded from the company database before
                      // any security or alert code reads them.
                      ZalriRix.DataAccess.MiddleMan.LoadStaticFieldProperties (DatabaseConnection.singleton.Database);

                      // determine whether user is supervisor or not
                      ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor = dbInfo.IsCurrentUserAdmin; 

                      // get the supervisor users
                      ZalriRix.BusinessLogic.Security.Supervisors.Clear ();
                      
                      // This one connection serves the supervisor query, all security setup and
                      // the alert read, and it stays open until after RunQueuedProgramAlerts,
                      // which opens a connection of its own.
                      using (NorveTor.SQL.Connection conn = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                      {
                        using (NorveTor.SQL.Command cmd = conn.CreateCommand())
                        {
                          // Fills the supervisor list with users whose cmpadm flag is 'Y', sorted
                          // by name; the Clear just above keeps the list to this query's result
                          // only.
                          using (NorveTor.SQL.Reader reader = cmd.ExecuteQuery ("SELECT [usrnme] FROM [dbo].[usrlst] WHERE [cmpadm] = N'Y' ORDER BY [usrnme]"))
                          {
                            if (reader.HasRows)
                            {
                              while (reader.Read ())
                                ZalriRix.BusinessLogic.Security.Supervisors.Add (reader.GetString (0));
                            }
                          }
                        }
                                                
                        // set the date format for the company
                        if (ZalriRix.ReportManager.GlobalValues.IsCanadaVersion)
                          ZalriRix.BusinessLogic.Date.SetCompanyCanadaDateFormat ();

                        // Program-only mode skips the lstrun update, the security setup and the
                        // user's alert queries, and goes straight to RunQueuedProgramAlerts.
                        if (!ProcessOnlyProgramAlerts)
                        {
                          // update lstrun field for user
                          UpdateLastRunToDatabase ();

                          // A zero result means the user has no clearance and an event naming the
                          // user and database is logged instead; any nonzero value proceeds.
                          if (ZalriRix.BusinessLogic.Security.Dbs_Vfy_Usr_SARA (UserName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database) != 0) // prevent this execution if user doesn't have security clearance
                          {
                            // set the field security and ha security for the user
                            ZalriRix.ReportManager.ReportUtilities.SetFieldSecurity (conn);

                            // setup the User Job-related security
                            if (!ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor && ZalriRix.DataAccess.JobSecurity.IsUserSubjectToJobLevelSecurity (conn, UserName))
                            {
                              // Job-level restriction applies only to non-supervisors that
                              // IsUserSubjectToJobLevelSecurity flags; everyone else gets
                              // UserSubjectToJobSecurity = false.
                              ZalriRix.DataAccess.JobSecurity.CurrentUser = UserName;
                              ZalriRix.DataAccess.JobSecurity.PopulateTablesRelatedToJobList ();
                              ZalriRix.DataAccess.JobSecurity.PopulateUserJobList (conn);
                            }
                            
                            else
                              ZalriRix.DataAccess.JobSecurity.UserSubjectToJobSecurity = false;
                              
                            // setup the Users GLSourceSecurity if applicable
                            if (!ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor && ZalriRix.DataAccess.GLSourceSecurity.CompanyHasGLSourceSecurityForGroup (conn, false))
                            {
                              // The flag is set before the access list is built from the user's
                              // security groups; supervisors, and companies without GL source
                              // security for the group, get the flag false.
                              ZalriRix.DataAccess.GLSourceSecurity.UserSubjectToGLSourceSecurity = true;
                              ZalriRix.DataAccess.GLSourceSecurity.PopulateGLSourceSecurityAccessList (conn, ZalriRix.BusinessLogic.Security.SecurityGroups);
                            }
                            
                            else
                              ZalriRix.DataAccess.GLSourceSecurity.UserSubjectToGLSourceSecurity = false;
                            
                            // setup the Payroll Security if applicable
                            if ((ZalriRix.DataAccess.PayrollSecurity.HasPayrollAdmin (conn) && ZalriRix.DataAccess.PayrollSecurity.IsUserSubjectToPayrollSecurity (conn, ZalriRix.ReportManager.GlobalValues.strUserID)))
                            {
                              // Runs only when the company has a payroll admin and strUserID is
                              // subject to payroll security. Unlike the two blocks above,
                              // supervisors are not exempted here and nothing is reset when the
                              // condition fails.
                              ZalriRix.DataAccess.PayrollSecurity.PopulatePayrollTablesRelatedToEmployeeList ();
                              ZalriRix.DataAccess.PayrollSecurity.PopulatePayrollTablesRelatedToPayrollRecordList ();
                              ZalriRix.DataAccess.PayrollSecurity.PopulateNonRestrictedEmployeeFieldList ();
                              ZalriRix.DataAccess.PayrollSecurity.PopulateRestrictedEmployeeList (conn);
                            }

                            // open alert query query
                            string strUser = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd (UserName, 128);
                            // The order of this column list fixes the array positions read below:
                            // recnum is index 1 and othusr is index 22.
                            string strSQL = "recnum,tblnme,status,frqncy,dowdom,qrynme,qrytbl,qrydsp,qrysrt,qrysel,qrycrt,altdsc,altbdy,output,mailpr,mailrr,mailto,mailcc,lstrun,nxtrun,snzdte,othusr";
                            // Matches Ucase$(usrnme) against the Str_Pad_Wrd result with
                            // apostrophes doubled, so O'Neil becomes O''Neil, followed by a space
                            // before the closing quote.
                            string strSelectSQL = "Select " + strSQL + " From altqry Where Ucase$(usrnme) = '" + strUser.Replace ("'", "''") + " '";
                            // Replaced for each row by ConvertToStringArray; only slots 1 through
                            // 22 are read and slot 0 is not.
                            string[] aryAlert = new string[23];

                            // GetFieldData gives one string per returned row, and each string is
                            // split into fields below.
                            ZalriRix.DataAccess.RowData rdAlert = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData (conn, strSelectSQL);
                            List<string> alertFieldData = rdAlert.GetFieldData ();

                            // With no saved queries for the user, no AlertManager is created.
                            if (alertFieldData.Count > 0)
                            {
                              List<ZalriRix.ReportManager.AlertManager.AlertQuery> aqs = new List <ZalriRix.ReportManager.AlertManager.AlertQuery> ();
                              
                              foreach (string f in alertFieldData)
                              {
                                // Numeric fields go through Str_Num_Val and a cast to int, so
                                // fractions are truncated. The enum casts take any integer
                                // unchecked, and RequestReadReceipt is true for any nonzero value.
                                aryAlert = ZalriRix.StringUtilities.MBString.ConvertToStringArray (f);
                                ZalriRix.ReportManager.AlertManager.AlertQuery q = ZalriRix.ReportManager.AlertManager.InitializeAlert ();

                                // set db
                                q.Database = ZalriRix.DataAccess.DatabaseConnection.singleton.Database;

                                // user name
                                q.User = UserName;

                                // record number
                                q.RecordNumber = ZalriRix.StringUtilities.MBString.Str_Num_Val(aryAlert[1]);

                                // primary table
                                q.PrimaryTable = aryAlert[2];

                                // query status
                                q.Status = (ZalriRix.ReportManager.AlertManager.QueryStatus)(int)ZalriRix.StringUtilities.MBString.Str_Num_Val (aryAlert[3]);

                                // query frequency
                                q.Frequency = (ZalriRix.ReportManager.AlertManager.QueryFrequency)(int)ZalriRix.StringUtilities.MBString.Str_Num_Val (aryAlert[4]);
                                
                                // day of week or month
                                q.DayOfWeekDayOfMonth = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val (aryAlert[5]);

                                // query name
                                q.QueryName = aryAlert[6];

                                // included tables
                                q.Tables = aryAlert[7];

                                // displayed fields
                                q.Fields = aryAlert[8];

                                // sort level
                                q.SortFields = aryAlert[9];

                                // select fields
                                q.SelectFields = aryAlert[10];

                                // select values
                                q.SelectValues = aryAlert[11];

                                // email subject
                                q.EmailSubject = aryAlert[12];

                                // email message
                                q.EmailMessage = aryAlert[13];

                                // output type
                                q.Output = (ZalriRix.ReportManager.AlertManager.AlertOutput)(int)ZalriRix.StringUtilities.MBString.Str_Num_Val (aryAlert[14]);

                                // email priority
                                q.EmailPriority = (System.Net.Mail.MailPriority)(int)ZalriRix.StringUtilities.MBString.Str_Num_Val (aryAlert[15]);

                                // request read receipt
                                q.RequestReadReceipt = Convert.ToBoolean ((int)ZalriRix.StringUtilities.MBString.Str_Num_Val (aryAlert[16]));

                                // to email addresses
                                string m = aryAlert[17];
                                
                                // Str_Nxt_Stx removes the next ';'-separated piece from m through
                                // ref, and each piece is trimmed; "one; two" yields "one" and
                                // "two". The loop ends only once m is empty.
                                while (m.Length > 0)
                                  q.EmailToAddresses.Add (ZalriRix.StringUtilities.MBString.Str_Nxt_Stx (ref m, ";").Trim ());

                                // carbon copy email addresses
                                string d = aryAlert[18];
                                
                                while (d.Length > 0)
                                  q.EmailCcAddresses.Add (ZalriRix.StringUtilities.MBString.Str_Nxt_Stx (ref d, ";").Trim ());

                                // last run  
                                q.LastRun = aryAlert[19];
                                
                                // next run
                                q.NextRun = aryAlert[20];
                                
                                // snooze until
                                q.SnoozeUntil = aryAlert[21];

                                // User Name of the other person whose Dashboards should receive alerts.
                                q.OtherUsersDashboard = aryAlert[22];

                                // All rows are collected first, so ProcessAlerts receives the
                                // user's full set of queries in one call.
                                aqs.Add (q);
                              } // foreach (string f in alertFieldData)
                              
                              ZalriRix.ReportManager.AlertManager alert = new ZalriRix.ReportManager.AlertManager ();
                              alert.ProcessAlerts (aqs);
                              alert = null;
                            } // if (alertFieldData.Count > 0)
                          }
                          else
                            ZalriRix.ReportManager.AlertLoggingHandler.AddEvent (ZalriRix.ReportManager.EventTypes.CustomErrorMsg, UserName + " does not have security clearance to run alerts in " + ZalriRix.DataAccess.DatabaseConnection.singleton.Database.Name + ".");
                        } // if (!ProcessOnlyProgramAlerts)

                        // Runs in both modes, filtered by UserName; in program-only mode UserName
                        // is empty, so queued program alerts for every user are processed.
                        RunQueuedProgramAlerts (UserName);

                      }
                    } // else (DatabaseConnection.singleton.ExclusiveAccess)
                  }
                }
              }
            }
            else
            {
              // Reached when the server answers but reports a version below MinimumSQLServer.
              if (!ProcessOnlyProgramAlerts)
                ZalriRix.ReportManager.AlertLoggingHandler.AddEvent (ZalriRix.ReportManager.EventTypes.SQLServerVersionNotMinimum);
              else
                ZalriRix.ReportManager.ProgramAlertLoggingHandler.AddEvent (ZalriRix.ReportManager.ProgramAlertEventTypes.SQLServerVersionNotMinimum);
            }
          }
        }
        catch (Exception objExcept)
        {
          // Whatever failed, the event recorded is InvalidDatabaseConnection for the company; the
          // real cause is only in the diagnostic log.
          Sage.Diagnostics.Log.Exception (objExcept);

          if (!ProcessOnlyProgramAlerts)
            ZalriRix.ReportManager.AlertLoggingHandler.AddEvent (ZalriRix.ReportManager.EventTypes.InvalidDatabaseConnection, companyName);
          else
            ZalriRix.ReportManager.ProgramAlertLoggingHandler.AddEvent (ZalriRix.ReportManager.ProgramAlertEventTypes.InvalidDatabaseConnection, companyName);
        }
      
        return;  
      }
      
      catch (Exception objExcept)
      {
        // Catches ParseCommandLine's ArgumentException and failures from CreateServer. Because
        // validated is still false for those, they reach only the diagnostic log.
        Sage.Diagnostics.Log.Exception (objExcept);
      
        if (validated)
        {
          if (!ProcessOnlyProgramAlerts)
            ZalriRix.ReportManager.AlertLoggingHandler.AddEvent (ZalriRix.ReportManager.EventTypes.CustomErrorMsg, "Error in Sub Main. " + objExcept.Message);
          else
            ZalriRix.ReportManager.ProgramAlertLoggingHandler.AddEvent (ZalriRix.ReportManager.ProgramAlertEventTypes.CustomErrorMsg, "Error in Sub Main. " + objExcept.Message);
        }

				return;
      }
      
      finally
      {
        // Runs after every return and caught exception in Main; Close_Program then exits with code
        // 0 whatever the outcome.
        ZalriRix.ReportManager.AlertLoggingHandler.CloseStartupLogFile ();
        ZalriRix.ReportManager.AlertLoggingHandler.CloseLogFile ();
        Cleanup.Close_Program ();
      }
    }
  
    //-----------------------------------------------------------------------------
    private static void RunQueuedProgramAlerts (string user)
    {
			// Reads queued rows from pralem on its own connection, tries to email each one, and
			// then deletes in one transaction the rows whose email was reported sent.
			using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
      {
        string[] aryProgramAlert = new string[6];

        string strSQL = "recnum,usrnme,dscrpt,messge,alttyp";
        // The column order here fixes the array positions read below: recnum is index 1 and alttyp
        // is index 5.
        string strSelectSQL = "Select " + strSQL + " From pralem";

        // An empty user adds no WHERE clause, so every queued row is read. Otherwise the padded,
        // apostrophe-doubled name is compared the same way as the altqry query in Main.
        if (user.Length > 0)
          strSelectSQL += " Where Ucase$(usrnme) = '" + ZalriRix.StringUtilities.MBString.Str_Pad_Wrd (user, 128).Replace ("'", "''") + " '";

        ZalriRix.DataAccess.RowData oRowData = ZalriRix.DataAccess.MiddleMan_Extensions.ReadData (connection, strSelectSQL);
        List<string> lstProgramAlert = oRowData.GetFieldData();
        List<decimal> recordNumsToBeDeleted = new List<decimal> ();

        foreach (string s in lstProgramAlert)
        {
          aryProgramAlert = ZalriRix.StringUtilities.MBString.ConvertToStringArray (s);
          
          // The array of six is replaced for each row, and only slots 1 through 5 are read.
          decimal recordNum = ZalriRix.StringUtilities.MBString.Str_Num_Val(aryProgramAlert[1]);
          string userName = aryProgramAlert[2];
          string subject = aryProgramAlert[3];
          string message = aryProgramAlert[4];
          int type = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val (aryProgramAlert[5]);

          // The recipient comes from the row's usrnme, not from the user parameter. Rows whose
          // send is not confirmed stay in pralem for a later run.
          if (ZalriRix.ReportManager.ProgramAlertManager.ProgramAlertEmailSent (connection, userName, type, subject, message))
            recordNumsToBeDeleted.Add (recordNum);
        }

        // Deletes happen only after every send has been tried. If ProgramAlertEmailSent throws, no
        // row is deleted, and alerts already sent in this pass stay queued.
        if (recordNumsToBeDeleted.Count > 0)
        {
          try
          {
            // Each delete is keyed on recnum using the decimal's ToString text; Commit is reached
            // only if every delete succeeds.
            using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction ())
            {
              foreach (decimal recordNum in recordNumsToBeDeleted)
                ZalriRix.DataAccess.MiddleMan.DeleteRecord (transaction, "pralem", recordNum.ToString (), "recnum");

              transaction.Commit ();
            }
          }
          catch (NorveTor.SQL.Exceptions.SQLException e)
          {
            // Logged to AlertLoggingHandler as SQLServerDataUpdateError even in program-only mode;
            // exception types other than SQLException propagate to Main's inner catch.
            Sage.Diagnostics.Log.Exception (e);
            ZalriRix.ReportManager.AlertLoggingHandler.AddEvent (ZalriRix.ReportManager.EventTypes.SQLServerDataUpdateError, e.Message);
          }
        } // if (recordNumsToBeDeleted.Count > 0)
      }
    } // private static void RunQueuedProgramAlerts (string user)

    //--------------------------------------------------------------------------------
    private static void ParseCommandLine (string[] commandLine, out string sqlServerDataSource, out string companyName, out bool isIntegratedSecurity, out string userName, out string password)
    {
      // Every out value starts empty or false, so each one is assigned even when a field is
      // rejected.
      sqlServerDataSource = string.Empty;
      companyName = string.Empty;
      isIntegratedSecurity = false;
      userName = string.Empty;
      password = string.Empty;
      string errorMessage = string.Empty;
      
      // Main has already limited the length to 5 through 7, so there is no default case. Positions
      // are fixed: 0 SERVER=, 1 AUTHENTICATION=, 2 LOGIN=, 3 PASSWORD=, 4 DATABASE=.
      switch (commandLine.Length)
      {
        // Five arguments give a normal run of user alerts and program alerts; only this form
        // decrypts the password.
        case 5:

          string cl = commandLine[0]; // Server name
          
          // The prefix test is case-sensitive, and Substring(7) strips exactly "SERVER="; a bare
          // "SERVER=" leaves an empty name and sets the error.
          if (cl.StartsWith ("SERVER="))
            sqlServerDataSource = cl.Substring (7);
          else
            errorMessage = "Unable to determine the SQL Server name";

          if (sqlServerDataSource.Length == 0)
            errorMessage = "Unable to determine the SQL Server name";

          cl = commandLine[1]; // ntauthentication

          if (cl.StartsWith ("AUTHENTICATION="))
          {
            string cl2 = cl;
            int ia = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val (cl2.Substring (15));
            
            // AUTHENTICATION=0 sets integrated security and 1 clears it; for example,
            // AUTHENTICATION=2 is rejected.
            if (ia == 0 || ia == 1)
              isIntegratedSecurity = ia == 0 ? true : false;
            else
              errorMessage = "Unable to determine the SQL Server authentication type";
          }
          else
            errorMessage = "Unable to determine the SQL Server authentication type";

          cl = commandLine[2]; // username
          
          // "<_>" stands for a space, so LOGIN=a<_>b gives "a b"; the login goes to both the local
          // out value and the static UserName.
          if (cl.StartsWith ("LOGIN="))
            userName = UserName = cl.Substring (6).Replace ("<_>", " ");
          else
            errorMessage = "Unable to determine the SQL Server login name";

          if (UserName.Length == 0)
            errorMessage = "Unable to determine the SQL Server login name";
          
          cl = commandLine[3]; // password

          if (cl.StartsWith ("PASSWORD="))
          {
            // KillDecryptMsg is true only around the omDecryptEx call and is reset afterwards;
            // forms 6 and 7 take the password text as given.
            ZalriRix.StringUtilities.MBString.KillDecryptMsg = true;
            string cl2 = cl.Substring (9);
            password = ZalriRix.StringUtilities.MBString.omDecryptEx (cl2, string.Empty, string.Empty);
            ZalriRix.StringUtilities.MBString.KillDecryptMsg = false;
          }
          else
            errorMessage = "Unable to determine the SQL Server login password";
          
          // An empty password is accepted only with integrated security.
          if (password.Length == 0 && !isIntegratedSecurity)
            errorMessage = "Unable to determine the SQL Server login password";
          
          cl = commandLine[4]; // company name

          if (cl.StartsWith ("DATABASE="))
            companyName = cl.Substring (9).Replace ("<_>", " ");
          else
            errorMessage = "Unable to determine the database name";
          
          // Each failing check overwrites errorMessage, so only the last failure is reported; a
          // bad SERVER field plus an empty DATABASE field reports the database message.
          if (companyName.Length == 0)
            errorMessage = "Unable to determine the database name";
          
          // exit the program if there's a problem with the data in the auto-run file.
          if (errorMessage.Length > 0) 
          {
            // The logs are closed here because Environment.Exit inside Close_Program does not run
            // Main's finally block. The process ends at Close_Program, so Main never continues
            // with bad values.
            ZalriRix.ReportManager.AlertLoggingHandler.AddEvent (ZalriRix.ReportManager.EventTypes.CommandLineParseError, "Error in ParseCommandLine: " + errorMessage);
            ZalriRix.ReportManager.AlertLoggingHandler.CloseStartupLogFile ();
            ZalriRix.ReportManager.AlertLoggingHandler.CloseLogFile ();
            Cleanup.Close_Program ();
            return;
          }

          break;

        // The sixth argument must be exactly PROCESSONLYPROGRAMALERTS, otherwise the
        // ArgumentException goes to Main's outer catch. The flag is set before the other fields
        // are checked.
        case 6:
          // If runs only program alerts.
          if (commandLine[5] == "PROCESSONLYPROGRAMALERTS") 
            ProcessOnlyProgramAlerts = true;
          else
            throw new ArgumentException ("Invalid command line arguments");

          cl = commandLine[0]; // Server name
          
          if (cl.StartsWith ("SERVER="))
            sqlServerDataSource = cl.Substring (7);
          else
            errorMessage = "Unable to determine the SQL Server name";

          if (sqlServerDataSource.Length == 0)
            errorMessage = "Unable to determine the SQL Server name";

          cl = commandLine[1]; // ntauthentication

          if (cl.StartsWith ("AUTHENTICATION="))
          {
            string cl3 = cl;
            int ia = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val (cl3.Substring (15));
            
            if (ia == 0 || ia == 1)
              isIntegratedSecurity = ia == 0 ? true : false;
            else
              errorMessage = "Unable to determine the SQL Server authentication type";
          }
          else
            errorMessage = "Unable to determine the SQL Server authentication type";

          cl = commandLine[2]; // username
          
          if (cl.StartsWith ("LOGIN="))
          {
            // UserName is cleared and the login is kept only in the out value. As a result,
            // strUserID is empty and RunQueuedProgramAlerts reads every user's rows.
            userName = cl.Substring (6).Replace ("<_>", " ");
            UserName = string.Empty;
          }
          else
            errorMessage = "Unable to determine the SQL Server login name";

          if (userName.Length == 0)
            errorMessage = "Unable to determine the SQL Server login name";
          
          cl = commandLine[3]; // password

          if (cl.StartsWith ("PASSWORD="))
            password = cl.Substring (9);
          else
            errorMessage = "Unable to determine the SQL Server login password";
          
          if (password.Length == 0 && !isIntegratedSecurity)
            errorMessage = "Unable to determine the SQL Server login password";
          
          cl = commandLine[4]; // company name

          if (cl.StartsWith ("DATABASE="))
            companyName = cl.Substring (9).Replace ("<_>", " ");
          else
            errorMessage = "Unable to determine the database name";
          
          if (companyName.Length == 0)
            errorMessage = "Unable to determine the database name";
          
          // exit the program if there's a problem with the data in the auto-run file.
          if (errorMessage.Length > 0) 
          {
            // In this form a parse error is written through ProgramAlertLoggingHandler; the exit
            // sequence is otherwise the same as in form 5.
            ZalriRix.ReportManager.ProgramAlertLoggingHandler.AddEvent (ZalriRix.ReportManager.ProgramAlertEventTypes.CommandLineParseError, "Error in ParseCommandLine: " + errorMessage);
            ZalriRix.ReportManager.AlertLoggingHandler.CloseStartupLogFile ();
            ZalriRix.ReportManager.AlertLoggingHandler.CloseLogFile ();
            Cleanup.Close_Program ();
            return;
          }

          break;

        // Needs PROCESSALLALERTS and QAONLY at positions 5 and 6, both exact. Both keep
        // ProcessOnlyProgramAlerts false, so the run matches form 5 except that the password is
        // not decrypted.
        case 7:
          // If runs program alerts and all alerts.
          if (commandLine[5] == "PROCESSALLALERTS") 
            ProcessOnlyProgramAlerts = false;
          else
            throw new ArgumentException ("Invalid command line arguments");

          // Must be there (QAONLY) so we know this is QA.
          if (commandLine[6] == "QAONLY") 
            ProcessOnlyProgramAlerts = false;
          else
            throw new ArgumentException ("Invalid command line arguments");

          cl = commandLine[0]; // Server name
          
          if (cl.StartsWith ("SERVER="))
            sqlServerDataSource = cl.Substring (7);
          else
            errorMessage = "Unable to determine the SQL Server name";

          if (sqlServerDataSource.Length == 0)
            errorMessage = "Unable to determine the SQL Server name";

          cl = commandLine[1]; // ntauthentication

          if (cl.StartsWith ("AUTHENTICATION="))
          {
            string cl2 = cl;
            int ia = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val (cl2.Substring (15));
            
            if (ia == 0 || ia == 1)
              isIntegratedSecurity = ia == 0 ? true : false;
            else
              errorMessage = "Unable to determine the SQL Server authentication type";
          }
          else
            errorMessage = "Unable to determine the SQL Server authentication type";

          cl = commandLine[2]; // username
          
          if (cl.StartsWith ("LOGIN="))
            userName = UserName = cl.Substring (6).Replace ("<_>", " ");
          else
            errorMessage = "Unable to determine the SQL Server login name";

          if (userName.Length == 0)
            errorMessage = "Unable to determine the SQL Server login name";
          
          cl = commandLine[3]; // password

          if (cl.StartsWith ("PASSWORD="))
            password = cl.Substring (9);
          else
            errorMessage = "Unable to determine the SQL Server login password";
          
          if (password.Length == 0 && !isIntegratedSecurity)
            errorMessage = "Unable to determine the SQL Server login password";
          
          cl = commandLine[4]; // company name

          if (cl.StartsWith ("DATABASE="))
            companyName = cl.Substring (9).Replace ("<_>", " ");
          else
            errorMessage = "Unable to determine the database name";
          
          if (companyName.Length == 0)
            errorMessage = "Unable to determine the database name";
          
          // Unlike forms 5 and 6, a bad field throws instead of exiting here. Main's outer catch
          // logs the exception and its finally block ends the process.
          if (errorMessage.Length > 0)
            throw new ArgumentException ("Invalid command line arguments " + errorMessage);
          
          break;
      }
	  }
	    
    //-------------------------------------------------
    private static void UpdateLastRunToDatabase ()
    {
      List<string> fieldNames = new List<string> ();
      fieldNames.Add ("usrnme");
      fieldNames.Add ("runtim");
      fieldNames.Add ("mchnam");
      fieldNames.Add ("tskgid");

      using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
      {
        try
        {
	        using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction ())
	        {
	        	// Writes CurDte() into altscd.lstrun for the row whose usrnme matches the padded
	        	// UserName, passing fieldNames along; the result of IsUpdatedRecord is not
	        	// checked.
	        	ZalriRix.DataAccess.MiddleMan.IsUpdatedRecord (transaction, "altscd", "lstrun", ZalriRix.DateUtilities.MBDate.CurDte (), ZalriRix.StringUtilities.MBString.Str_Pad_Wrd (UserName, 128), "usrnme", fieldNames);
	        	transaction.Commit ();
	        }
        }
        catch (NorveTor.SQL.Exceptions.SQLException e)
        {
          // A failed lstrun update is only logged, so alert processing still continues; exceptions
          // other than SQLException reach Main's inner catch.
          Sage.Diagnostics.Log.Exception (e);
        }
      }
    }
    
    #region ProgramVersionsMatch
    /// <summary>
    /// Only the major and minor parts are compared. For example, 22.1.0 and 22.1.7 match, but
    /// 22.2.0 and 22.1.0 do not. If RalviZo.exe is missing, GetVersionInfo throws
    /// FileNotFoundException, which Main reports as an invalid database.
    /// </summary>
    static private bool ProgramVersionsMatch ()
    {
      // get the program version from the Contractor program folder
      int dbProgVersion = FileVersionInfo.GetVersionInfo (Path.Combine (PathUtilities.PathHelper.ProgramsFolder, "RalviZo.exe")).FileMajorPart;
      int dbProgRevision = FileVersionInfo.GetVersionInfo (Path.Combine (PathUtilities.PathHelper.ProgramsFolder, "RalviZo.exe")).FileMinorPart;
      
      // get the program version of the executing assembly
      int assemblyProgVersion = FileVersionInfo.GetVersionInfo (Assembly.GetExecutingAssembly ().Location).FileMajorPart;
      // Reads this running executable's own file version, so the comparison is between the
      // installed main program and this tool.
      int assemblyProgRevision = FileVersionInfo.GetVersionInfo (Assembly.GetExecutingAssembly ().Location).FileMinorPart;
      
      if (dbProgVersion == assemblyProgVersion && dbProgRevision == assemblyProgRevision)
        return true;
      
      return false;
    }
    #endregion
  } // class Program
  
  /// <summary>
  /// Holds the single exit point used by both Main and ParseCommandLine.
  /// </summary>
  class Cleanup
  {
    public static void Close_Program ()
    {
      // Ends the process at once with exit code 0 whatever the outcome; finally blocks around the
      // call on this thread are not run.
      Environment.Exit (0);
    }
  } // class Cleanup
}
