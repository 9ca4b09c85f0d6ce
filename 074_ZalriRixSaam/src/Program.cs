using System;
using System.Collections.Generic;
using ZalriRix.ReportManager;
using ZalriRix.DB;
using ZalriRix.DateUtilities;
using ZalriRix.StringUtilities;

namespace ZalriRix.Saam
{
    internal class Program
    {
        #region class variables
        private static string datapath;
        private static string username;
        private static bool processProgramAlertsOnly;
        #endregion


        #region class properties
        public static string DataPath
        {
            get
            {
                return datapath;
            }
            set
            {
                datapath = value;
            }
        }


        public static string UserName
        {
            get
            {
                return username;
            }
            set
            {
                username = value;
            }
        }


        public static bool ProcessOnlyProgramAlerts
        {
            get
            {
                return processProgramAlertsOnly;
            }
            set
            {
                processProgramAlertsOnly = value;
            }
        }
        #endregion


        #region class functions
        /// <summary>
        /// Main function.
        /// </summary>
        /// <param name="command"></param>
        [STAThread]
        private static void Main(string[] command)
        {
            String productName =
                ZalriRix.StringUtilities.RegistryIO.GetProductValueFromRegistry(
                    ZalriRix.StringUtilities.RegistryIO.RegistryItems.ProductName);

            // set properties
            GlobalValues.IsCanadaVersion = productName == "Canada";

            if (GlobalValues.IsCanadaVersion)
                MBDate.SetDateFormat("CA");
            else
                MBDate.SetDateFormat("US");

            // Initialize the log file
            AlertLoggingHandler.InitializeLogFile();

            try
            {
                // Any other argument count skips every step below and goes straight to the finally
                // block, so nothing is processed or logged beyond log setup.
                if (command != null && command.Length >= 1 && command.Length <= 3)
                {
                    // extract the command line values
                    ParseCommandLine(command);

                    // Delete old program alert log events.
                    ProgramAlertLoggingHandler.ClearOldEventsFromLog();

                    // The database layer must be initialized before the company path, lock and
                    // query calls below use it.
                    CBFunctions.Dbs_Int_Dbs(false, false);

                    // enforce canada date format
                    if (GlobalValues.IsCanadaVersion)
                        DataFunctions.SetCompanyCanadaDateFormat(DataFunctions.GetDataPath());

                    // see if the files are locked
                    if (CBFunctions.Dbs_Lck_Cmp() == 0)
                    {
                        // log that the company is open in exclusive mode
                        if (!ProcessOnlyProgramAlerts)
                            AlertLoggingHandler.AddEvent(EventTypes.EXCLUSIVE_ON_COMPANY_MODE);
                        else
                            ProgramAlertLoggingHandler.AddEvent(ProgramAlertEventTypes.EXCLUSIVE_ON_COMPANY_MODE_ENCOUNTERED);
                    }
                    else
                    {
                        // With PROCESSONLYPROGRAMALERTS the user name is empty, so the last run
                        // update, security check and query alerts are skipped and only queued
                        // program alerts are sent.
                        if (!ProcessOnlyProgramAlerts)
                        {
                            // The last run time is written before the security check, so it is
                            // recorded even for a user who is then refused.
                            UpdateLastRunToDatabase();

                            // A nonzero result from the SARA user check means the user may run
                            // alerts in this company.
                            bool bStatus = (DataFunctions.Dbs_Vfy_Usr_SARA(UserName) != 0) ? true : false;
                            if (bStatus)
                            {
                                // set the users field security.
                                ReportUtilities.SetFieldSecurity();

                                // initialize the users job level criteria if the user was
                                // subject to job level security
                                if (DataFunctions.IsUserSubjectToJobLevelSecurity(DataFunctions.GetDataPath(), UserName))
                                {
                                    // This global variable allows us to set field security for Job Level Security on the fly.
                                    DataFunctions.CurrentUser = UserName;
                                    // Both job list tables are filled only after CurrentUser is
                                    // set, since they are built for that user.
                                    DataFunctions.PopulateTablesRelatedToJobList();
                                    DataFunctions.PopulateUserJobList();
                                }

                                // The user name is padded to 20 characters to match the stored
                                // field width, then single quotes are doubled so a name such as
                                // O'Neil cannot end the SQL literal early.
                                string sUserName = MBString.Str_Pad_Wrd(UserName, 20).Replace("'", "''");

                                // ================================================
                                // query the monitored alert
                                // ================================================
                                string sRecords = "recnum,tblnme,status,frqncy,dowdom,qrynme,qrytbl,qrydsp," +
                                                  "qrysrt,qrysel,qrycrt,altdsc,altbdy,output,mailpr,mailrr,mailto,mailcc,lstrun,nxtrun,snzdte,othusr";
                                // A trailing space is kept inside the quotes after the padded
                                // name, so the comparison matches how usrnme is stored.
                                string sQuery = "Select " + sRecords + " From altqry Where Ucase$(usrnme) = '" + sUserName + " '";

                                // The values array is indexed from 1, so 22 requested columns need
                                // 23 slots; sValues[1] is recnum and sValues[22] is othusr.
                                string[] sValues = new string[23];
                                string[] sSearch = new string[2];
                                int[] iSearch = new int[2];
                                int iTotalFields = 0;
                                int iQuery = 0;

                                // A zero status means no matching row, so the loop is skipped and
                                // the query is still closed below.
                                int iStatus = CBFunctions.Dbs_Opn_Qry(0, DataPath, sQuery, sValues, ref sRecords, ref iTotalFields, ref iSearch, ref sSearch, ref iQuery);
                                if (iStatus != 0)
                                {
                                    List<AlertManager.AlertQuery> alerts = new List<AlertManager.AlertQuery>();

                                    // Every row is loaded into memory first and all alerts are
                                    // processed together once the cursor is exhausted.
                                    while (iStatus != 0)
                                    {
                                        AlertManager.AlertQuery alert = AlertManager.InitializeAlert();

                                        // -- load the datapath --
                                        alert.DataPath = DataPath;

                                        // -- load the user name --
                                        alert.User = UserName;

                                        // -- load the record number
                                        alert.RecordNumber = MBString.Str_Num_Val(sValues[1]);

                                        // -- table name
                                        alert.PrimaryTable = sValues[2];

                                        // -- status
                                        alert.Status = (AlertManager.QueryStatus)(int)MBString.Str_Num_Val(sValues[3]);

                                        // -- frequency
                                        alert.Frequency = (AlertManager.QueryFrequency)(int)MBString.Str_Num_Val(sValues[4]);

                                        // -- day of week / day of month
                                        alert.DayOfWeekDayOfMonth = (int)MBString.Str_Num_Val(sValues[5]);

                                        // -- query name
                                        alert.QueryName = sValues[6];

                                        // -- tables in query
                                        alert.Tables = sValues[7];

                                        // -- display fields
                                        alert.Fields = sValues[8];

                                        // -- sorted by fields
                                        alert.SortFields = sValues[9];

                                        // -- conditional fields
                                        alert.SelectFields = sValues[10];

                                        // -- conditional values
                                        alert.SelectValues = sValues[11];

                                        // -- alert description
                                        alert.EmailSubject = sValues[12];

                                        // -- alert body
                                        alert.EmailMessage = sValues[13];

                                        // -- output
                                        alert.Output = (AlertManager.AlertOutput)(int)MBString.Str_Num_Val(sValues[14]);

                                        // -- email priority
                                        alert.EmailPriority = (System.Net.Mail.MailPriority)(int)MBString.Str_Num_Val(sValues[15]);

                                        // -- request read receipt
                                        alert.RequestReadReceipt = Convert.ToBoolean((int)MBString.Str_Num_Val(sValues[16]));

                                        // -- email to addresses
                                        string emailTo = sValues[17];
                                        // The address list is split on "; " until nothing remains,
                                        // so an empty field gives an empty recipient list.
                                        while (emailTo.Length > 0)
                                        {
                                            alert.EmailToAddresses.Add(MBString.Str_Nxt_Stx(ref emailTo, "; "));
                                        }

                                        // -- email cc addresses
                                        string emailCc = sValues[18];
                                        while (emailCc.Length > 0)
                                        {
                                            alert.EmailCcAddresses.Add(MBString.Str_Nxt_Stx(ref emailCc, "; "));
                                        }

                                        alert.LastRun = sValues[19];
                                        alert.NextRun = sValues[20];
                                        alert.SnoozeUntil = sValues[21];
                                        alert.OtherUsersDashboard = sValues[22];

                                        alerts.Add(alert);

                                        // Dbs_Nxt_Qry overwrites sValues with the next row, which
                                        // is why each field is copied into the alert before this
                                        // call.
                                        iStatus = CBFunctions.Dbs_Nxt_Qry(0, sValues, sRecords, iTotalFields, iSearch, sSearch);
                                    }

                                    AlertManager manager = new AlertManager();
                                    manager.ProcessAlerts(alerts);
                                    manager = null;
                                }

                                // close the query
                                iStatus = CBFunctions.Dbs_Cls_Qry(ref iTotalFields, sSearch);
                            }
                            else
                            {
                                // Refused users are logged here, but queued program alerts are
                                // still sent for them below.
                                AlertLoggingHandler.AddEvent(EventTypes.MISCELLANEOUS_ERROR, UserName + " does not have security clearance to run alerts in " + DataPath + ".");
                            }
                        }

                        // Process all program alerts.
                        RunQueuedProgramAlerts(UserName);

                        // unlock the files
                        CBFunctions.Dbs_Unlock_Cmp();
                    }
                }
            }
            catch (Exception e)
            {
                if (!ProcessOnlyProgramAlerts)
                    AlertLoggingHandler.AddEvent(EventTypes.MISCELLANEOUS_ERROR, "Error in Sub Main. " + e.Message);
                else
                    ProgramAlertLoggingHandler.AddEvent(ProgramAlertEventTypes.UNEXPECTED_ERROR, "Error in Sub Main. " + e.Message);
            }
            finally
            {
                // Shut down the alert log file.
                AlertLoggingHandler.CloseLogFile();

                // Close the application.
                Cleanup.Close_Program();
            }
        }


        /// <summary>
        /// Sends all alert emails defined in the Queue.
        /// </summary>
        /// <param name="user"></param>
        private static void RunQueuedProgramAlerts(string user)
        {
            int query = 0;
            int total = 0;

            // The fields array is indexed from 1, so 5 columns need 6 slots.
            string[] fields = new string[6];
            string[] search = new string[2];
            int[] where = new int[2];

            // Returned fields.
            string sRecords = "recnum,usrnme,dscrpt,messge,alttyp";
            string sQuery = "Select " + sRecords + " From pralem";

            // An empty user name selects queued alerts for every user, which is the
            // PROCESSONLYPROGRAMALERTS case.
            if (user.Length > 0)
            {
                sQuery += " Where Ucase$(usrnme) = '" + MBString.Str_Pad_Wrd(user, 20).Replace("'", "''") + " '";
            }

            int iStatus = CBFunctions.Dbs_Opn_Qry(0, DataPath, sQuery, fields, ref sRecords, ref query, ref where, ref search, ref total);

            // Sent record numbers are collected and deleted only after the query is closed, so
            // rows are not removed from the table while the cursor is still reading it.
            List<decimal> list = new List<decimal>();

            while (iStatus != 0)
            {
                decimal recnum = MBString.Str_Num_Val(fields[1]);
                string subject = fields[2];
                string message = fields[3];
                string address = fields[4];
                int type = (int)MBString.Str_Num_Val(fields[5]);

                // Only alerts that report as sent are deleted; the rest stay queued for the next
                // run.
                if (ProgramAlertManager.ProgramAlertEmailSent(DataPath, subject, type, message, address))
                {
                    list.Add(recnum);
                }

                iStatus = CBFunctions.Dbs_Nxt_Qry(0, fields, sRecords, query, where, search);
            }

            // close the query
            iStatus = CBFunctions.Dbs_Cls_Qry(ref query, search);

            foreach (decimal recnum in list)
            {
                // Delete the RecNum from the database.
                CBFunctions.Dbs_Del_Rcd(DataPath, "pralem", recnum.ToString(), "recnum");
            }
        }


        /// <summary>
        /// Parses the command line into the required values.
        /// </summary>
        /// <param name="commandLine"></param>
        private static void ParseCommandLine(string[] commandLine)
        {
            string cmdline;

            // when the size of the string array is 1, the command
            // line is an old style Diary/Workflow format. set the
            // datapath and username properties, as well as setting
            // the workflow flags. if the string array size is 2,
            // it's the SBD maintenance setting indicating we are
            // simply running alerts. if the size is 3, it's the
            // new style. treat it the same way as the old with
            // 1 parameter.
            switch (commandLine.Length)
            {
                // The single argument form packs the path and the user name into one string, with
                // "<_>" standing for spaces and "<?>" separating the two.
                case 1:
                    // restore the spaces encoded in the commandline string
                    cmdline = commandLine[0];
                    cmdline = cmdline.Replace("<_>", " ");

                    // parse the path, the remainder is the user name
                    DataPath = MBString.Str_Nxt_Str(1, ref cmdline, "<?>");
                    UserName = cmdline;
                    break;
                case 2:
                    // The two and three argument forms pass the folder without a trailing
                    // backslash, so one is appended here.
                    DataPath = commandLine[0] + "\\";
                    UserName = string.Empty;

                    // Any second argument other than PROCESSONLYPROGRAMALERTS throws, and Main
                    // logs that as an error.
                    if (commandLine[1] == "PROCESSONLYPROGRAMALERTS")
                        ProcessOnlyProgramAlerts = true;
                    else
                        throw (new ArgumentException("Invalid command line arguments"));
                    break;
                case 3:
                    DataPath = commandLine[0] + "\\";
                    UserName = commandLine[1];

                    if (commandLine[2] == "PROCESSALLALERTS")
                        ProcessOnlyProgramAlerts = false;
                    else
                        throw (new ArgumentException("Invalid command line arguments"));
                    break;
            }


            // SBD Maint may pass a invalid datapath...  We need to handle this
            // more gracefully...  If the datapath
            // passed exists, continue as normal..
            try
            {
                // A missing folder ends the process here, because Close_Program calls
                // Environment.Exit, so Main never reaches the database calls.
                if (System.IO.Directory.Exists(DataPath))
                {
                    DataFunctions.SetDataPath(DataPath);

                    // initialize the global values
                    GlobalValues.strCompanyPath = DataPath;
                    GlobalValues.strUserID = UserName;
                }
                else
                {
                    GlobalValues.strUserID = UserName;
                    // Log the error
                    AlertLoggingHandler.AddEvent(EventTypes.INVALID_DATA_PATH_PASSED_ON_COMMAND_LINE, DataPath);
                    // Close the application
                    Cleanup.Close_Program();
                }
            }
            catch (Exception e)
            {
                AlertLoggingHandler.AddEvent(EventTypes.MISCELLANEOUS_ERROR, "Error in ParseCommandLine: " + e.Message);
                Cleanup.Close_Program();
            }
        }// end - function ParseCommandLine


        /// <summary>
        /// Updates the users last run date and time to
        /// the alert database so it can be displayed on
        /// the query screens.
        /// </summary>
        private static void UpdateLastRunToDatabase()
        {
            // date and time last run
            string[] records = new string[6];
            records[5] = MBDate.CurDte();

            int[] fields = new int[6];
            // Only flags 1 to 4 are set and flag 5 stays 0, while only records[5] holds a value,
            // the current date.
            for (int i = 1; i < 5; i++)
            {
                fields[i] = 1;
            }

            // The record is matched on the user name padded to 20 characters, the same width used
            // in the alert queries.
            CBFunctions.Dbs_Upd_Rcd(DataPath, "altscd", records, fields, MBString.Str_Pad_Wrd(UserName, 20), "usrnme");
        }
        #endregion
    }
}
