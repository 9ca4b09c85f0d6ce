/*
 * Creates and edits saved queries and alerts, schedules the Windows task that runs a user's
 * alerts, and provides record lookup dialogs, row-count checks and delete prompts. Alert creation
 * flows from DbsNewAlert, which loads an existing, copied, imported or sample alert, through
 * DbsCreateAlert, which seeds the shared WizardManager instance and reads its answers back, to
 * CreateQueryWhereClause, which builds the table list stored with the alert. These routines pass
 * values through static GlobalConstants fields: DlgRtn carries tab-separated values, DlgTxt
 * carries a lookup result, and a nonzero DlgCnl signals a user cancel that the caller resets to 0.
 * The public creation methods return -1 on success and 0 on cancel, refusal or SQL error.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NorveTor.SQL;
using Sage.Diagnostics;
using ZalriRix.StringUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.DataAccess;
using ZalriRix.ReportManager;
using ZalriRix.MasterBuilder;
using ZalriRix.MasterBuilder.Reporting;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.UserMessages;

namespace ZalriRix.MasterBuilder.Data
{
    internal partial class DBFunctions
    {
        #region "DLL functions"
        /// <summary>
        /// To create new query using Report Designer
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="QryNme"></param>
        /// <param name="ThsFle"></param>
        /// <param name="isCopy"></param>
        /// <returns></returns>
        public static int Dbs_New_Qry(Connection connection, ref string QryNme, string ThsFle, bool isCopy)
        {
            // These variables hold the qrylst columns in the order they are fetched (qryfld,
            // qrysrt, qrygrp, qrysel, qrycrt, omwlck). The update below writes each one back to
            // the column it came from, so their names do not match those columns.
            string Fld, Srt, GrpBy, SlcStr, ColStr;
            string StrucType = "";
            Fld = "";
            Srt = "";
            GrpBy = "";
            SlcStr = "";

            ColStr = "";
            StrucType = "";

            Dbs_Cbs_Err("Dbs_New_Qry");
            // With an empty name nothing is read, StrucType stays empty, and Dbs_Crt_Qry starts
            // from blank strings.
            if (QryNme.Length > 0)
            {
                Dictionary<string, string> setField = new Dictionary<string, string>();
                // The table and query names are matched in upper case for the read.
                setField.Add("tblnme", ThsFle.ToUpper());
                setField.Add("qrynme", QryNme.ToUpper());
                // The requested columns come back in the shared DlgRtn as one tab-delimited
                // string.
                GlobalConstants.DlgRtn = MiddleMan.GetField(connection, "qrylst", "qryfld,qrysrt,qrygrp,qrysel,qrycrt,omwlck", setField);
                // Each call takes the next tab-separated value off DlgRtn, so these six lines must
                // stay in the same order as the column list above.
                SlcStr = MBString.Str_Nxt_Str(1, ref GlobalConstants.DlgRtn, "	");
                GrpBy = MBString.Str_Nxt_Str(1, ref GlobalConstants.DlgRtn, "	");
                Srt = MBString.Str_Nxt_Str(1, ref GlobalConstants.DlgRtn, "	");
                Fld = MBString.Str_Nxt_Str(1, ref GlobalConstants.DlgRtn, "	");
                ColStr = MBString.Str_Nxt_Str(1, ref GlobalConstants.DlgRtn, "	");
                StrucType = MBString.Str_Nxt_Str(1, ref GlobalConstants.DlgRtn, "	");
            }
            // An omwlck value of "1" marks a system query. Unless the caller already asked for a
            // copy, the user must agree to copy it, or the method returns 0 without changes.
            if (StrucType == "1" && (! isCopy)) // Canned Query
            {
                if (MBMessageBox.mbMsgBox("The selected query is a system query and cannot be changed. You can make a copy of this query, using a different name, and make as many modifications as you want.\r\n\nDo you want to make a copy?", 36) == MBMessageBox.mbYes)
                {
                    isCopy = true;
                }
                else
                {
                    return 0;
                }
            }
            // Dbs_Crt_Qry may change the table through this reference. qrytbl is saved from the
            // new value, while the row is still located by the original ThsFle.
            string newQueryTable = ThsFle;
            // Every query part, including the name, comes back edited through these references.
            Dbs_Crt_Qry(ref SlcStr, ref GrpBy, ref Srt, ref Fld, ref ColStr, ref newQueryTable, 1, ref QryNme, isCopy);
            // A cancelled edit is signalled through DlgCnl, which is cleared here before returning
            // without saving anything.
            if (GlobalConstants.DlgCnl != 0)
            {
                GlobalConstants.DlgCnl = 0;
                return 0;
            }
            // Tabs in the criteria string are stored as MBString.CHR165.
            ColStr = ColStr.Replace("	", ZalriRix.StringUtilities.MBString.CHR165);
            List<RecordDataInfo> setData = new List<RecordDataInfo>();
            setData.Add(new RecordDataInfo("qrytbl", newQueryTable));
            setData.Add(new RecordDataInfo("qryfld", SlcStr));
            setData.Add(new RecordDataInfo("qrysrt", GrpBy));
            setData.Add(new RecordDataInfo("qrygrp", Srt));
            setData.Add(new RecordDataInfo("qrysel", Fld));
            setData.Add(new RecordDataInfo("qrycrt", ColStr));
            Dictionary<string, string> whereClause = new Dictionary<string, string>();
            whereClause.Add("tblnme", ThsFle.ToUpper());
            // The query name is matched as it came back from Dbs_Crt_Qry, without the upper-casing
            // used for the read.
            whereClause.Add("qrynme", QryNme);
            try
            {
                using (Transaction transaction = connection.BeginTransaction())
                {
                    MiddleMan.IsUpdatedRecord(transaction, "qrylst", setData, whereClause);
                    transaction.Commit();
                }
            }
            catch (NorveTor.SQL.Exceptions.SQLException ex)
            {
                // A database failure is logged and shown, then reported as 0, the same result as a
                // cancel.
                Log.Exception(ex);
                MessageStrings.ShowSQLErrorMessage(ex.Message);
                return 0;
            }
            // -1 reports a saved query.
            return -1;
        }

        /// <summary>
        /// Creates or edits one of the current user's own alerts; an empty creator means nothing is
        /// imported.
        /// </summary>
        public static int DbsNewAlert(Connection connection, ref string alertName, bool isCopy)
        {
            return DbsNewAlert(connection, ref alertName, isCopy, string.Empty);
        }

        /// <summary>
        /// To create new alert using Wizard
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="alertName"></param>
        /// <param name="isCopy"></param>
        /// <param name="alertCreatedBy"></param>
        /// <returns></returns>
        public static int DbsNewAlert(Connection connection, ref string alertName, bool isCopy, string alertCreatedBy)
        {
            // Undefined means no stored status was loaded; it becomes Active before saving.
            ZalriRix.ReportManager.AlertManager.QueryStatus alertStatus = AlertManager.QueryStatus.Undefined;
            // Stays 0 unless the current user's own existing alert is being edited. This value
            // decides between update and insert at the end.
            decimal fileNumber = 0;
            string displayFields = string.Empty;
            string sortFields = string.Empty;
            string selectFields = string.Empty;
            string criteriaFields = string.Empty;
            string notificationDescription = string.Empty;
            string notificationDetails = string.Empty;
            string emailToAddresses = string.Empty;
            string emailCcAddresses = string.Empty;
            bool emailReadReceiptRequested = false;
            System.Net.Mail.MailPriority emailPriority = System.Net.Mail.MailPriority.Normal;
            AlertManager.AlertOutput deliveryMethod = 0;
            AlertManager.QueryFrequency alertFrequency = 0;
            int dayOfWeekDayOfMonth = 0;
            string otherUsersDashboard = string.Empty;
            string queryFromClause;

            Dbs_Cbs_Err("DbsNewAlert");
            string paddedAlertName = string.Empty;
            // Padded to 128 characters and upper-cased so it can be compared with Ucase$(usrnme)
            // in the lookup.
            string userName = MBString.Str_Pad_Wrd(GlobalConstants.CurUsr, 128).ToUpper();

            #region CHECK GATEKEEPER
            string primaryTableName = string.Empty;
            if (alertName.Length > 0)
            {
                // Alert names are padded to 50 characters and upper-cased for the Ucase$(qrynme)
                // comparison.
                paddedAlertName = MBString.Str_Pad_Wrd(alertName, 50).ToUpper();
                // Sample alerts come from sysalt, which supplies only the table and query parts.
                // Delivery, mail and schedule settings keep the defaults set above.
                if (alertCreatedBy.ToUpper() == "SYSTEM SAMPLE")
                {
                    string sql = "tblnme,qrydsp,qrysrt,qrysel,qrycrt";
                    // Single quotes are doubled so the name can sit inside the SQL string literal.
                    string AltLinq = "Select " + sql + " From sysalt Where UCase$(qrynme) = '" + paddedAlertName.Replace("'", "''") + " '";
                    string[] Fle = new string[6];

                    RowData queryData = MiddleMan_Extensions.ReadData(connection, AltLinq);//Query result

                    List<string> lstFieldData = queryData.GetFieldData();
                    if (lstFieldData.Count > 0)
                    {
                        // The first selected column is read from element 1 of the converted array,
                        // so each index is one more than the column's position in the select list.
                        Fle = MBString.ConvertToStringArray(lstFieldData[0]);
                        primaryTableName = Fle[1];
                        displayFields = Fle[2];
                        sortFields = Fle[3];
                        selectFields = Fle[4];
                        // Stored criteria use '¥' where the wizard uses tabs; the save below does
                        // the reverse replacement.
                        criteriaFields = (Fle[5].Replace('¥', '	'));
                    }
                }
                else
                {
                    string sql = "recnum,tblnme,qrydsp,qrysrt,qrysel,qrycrt,output,altdsc,altbdy,mailpr,mailrr,mailto,mailcc,status,frqncy,dowdom,othusr";
                    const string sqlTable = "altqry";
                    // For an import, the row is looked up under the creator's name instead of the
                    // current user's.
                    if (alertCreatedBy.Length > 0)
                    {
                        // An import reads the creator's alert, not the current user's. The name is
                        // padded and uppercased.
                        userName = MBString.Str_Pad_Wrd(alertCreatedBy, 128, false);
                    }

                    string AltLinq = "Select " + sql + " From " + sqlTable + " Where Ucase$(qrynme) = '" + paddedAlertName.Replace("'", "''") + " '" + " And Ucase$(usrnme) = '" + userName.Replace("'", "''") + " '";

                    string[] Fle = Array.CreateInstance(typeof(string), 18) as string[];//To save query result

                    RowData queryData = MiddleMan_Extensions.ReadData(connection, AltLinq);//Query result

                    List<string> lstFieldData = queryData.GetFieldData();
                    if (lstFieldData.Count > 0)
                    {
                        Fle = MBString.ConvertToStringArray(lstFieldData[0]);

                        // Only an edit of the user's own alert keeps the record number. Copies and
                        // imports leave fileNumber at 0 and are inserted as new rows.
                        if (isCopy == false && alertCreatedBy.Length == 0)
                        {
                            fileNumber = MBString.Str_Num_Val(Fle[1]);
                        }
                        primaryTableName = Fle[2];
                        displayFields = Fle[3];
                        sortFields = Fle[4];
                        selectFields = Fle[5];
                        criteriaFields = (Fle[6].Replace('¥', '	'));
                        // Numeric columns pass through Str_Num_Val and are cast to their enum
                        // types, because enums are stored as their integer codes.
                        deliveryMethod = (AlertManager.AlertOutput)MBString.Str_Num_Val(Fle[7]);
                        notificationDescription = Fle[8];
                        notificationDetails = Fle[9];
                        emailPriority = (System.Net.Mail.MailPriority)MBString.Str_Num_Val(Fle[10]);
                        emailReadReceiptRequested = Convert.ToBoolean(MBString.Str_Num_Val(Fle[11]));
                        emailToAddresses = Fle[12];
                        emailCcAddresses = Fle[13];
                        alertStatus = (AlertManager.QueryStatus)MBString.Str_Num_Val(Fle[14]);
                        alertFrequency = (AlertManager.QueryFrequency)MBString.Str_Num_Val(Fle[15]);
                        dayOfWeekDayOfMonth = (int)MBString.Str_Num_Val(Fle[16]);
                        otherUsersDashboard = Fle[17];

                        // An imported alert keeps its query, notification text and schedule.
                        // Delivery, mail, status and dashboard settings are cleared before the
                        // wizard is seeded.
                        if (alertCreatedBy.Length > 0)
                        {
                            //DONT KEEP UNWANTED SETTINGS AS WELL WE HAVE TO ASK AS IN DEL CREATION WHILE COPY
                            deliveryMethod = 0;
                            emailPriority = System.Net.Mail.MailPriority.Normal;
                            emailReadReceiptRequested = false;
                            emailToAddresses = string.Empty;
                            emailCcAddresses = string.Empty;
                            alertStatus = 0;
                            otherUsersDashboard = string.Empty;
                        }
                    }
                }
            }

            // Any non-empty creator counts as an import, including "SYSTEM SAMPLE". Samples
            // therefore also pass the license check, start at the naming step and are inserted as
            // new rows.
            bool IsImported = alertCreatedBy.Length > 0;
            // Copies and imports are refused when GateKeeper.GK_Lod_Obj returns false for the
            // alert's primary table. The message names the table by its description, not its code.
            if ((isCopy || IsImported) && !MasterBuilder.AppInit.GateKeeper.GK_Lod_Obj(9, primaryTableName, 0, string.Empty))//PAYROLL SECURITY
            {
                string action = "copy";
                if (IsImported)
                {
                    action = "import";
                }
                string tblTitle = DataAccess.MiddleMan.GetTableDescription(primaryTableName);
                string msg = "You are unable to " + action + " this alert because your product license does not allow access to the ";
                msg = msg + tblTitle + " database table used in the alert.";
                MBMessageBox.mbMsgBox(msg);

                // DlgCnl is reset to 0 on this exit as on the others.
                GlobalConstants.DlgCnl = 0;
                return 0;
            }
            #endregion

            // The wizard edits these values in place and fills queryFromClause. On cancel it sets
            // DlgCnl and leaves the references as they were.
            DbsCreateAlert(ref primaryTableName, ref displayFields, ref sortFields, ref selectFields, ref criteriaFields, out queryFromClause, ref alertName, ref deliveryMethod, ref notificationDescription, ref notificationDetails, ref emailPriority, ref emailReadReceiptRequested, ref emailToAddresses, ref emailCcAddresses, ref alertFrequency, ref dayOfWeekDayOfMonth, isCopy, IsImported, ref otherUsersDashboard);
            if (GlobalConstants.DlgCnl != 0)
            {
                GlobalConstants.DlgCnl = 0;
                return 0;
            }
            // The next run date is computed from the frequency and day chosen in the wizard.
            DateTime nextRunDate = AlertManager.CalculateNextRunDate(DatabaseConnection.singleton.Database, GlobalConstants.CurUsr, alertFrequency, dayOfWeekDayOfMonth, true);

            List<RecordDataInfo> alertDataCollection = new List<RecordDataInfo>();
            alertDataCollection.Add(new RecordDataInfo("tblnme", primaryTableName));
            // The row is always saved under the current user, so an imported alert becomes the
            // current user's own.
            alertDataCollection.Add(new RecordDataInfo("usrnme", GlobalConstants.CurUsr));
            // A new alert, or a loaded one whose status reads as Undefined, is saved as Active.
            if (alertStatus == AlertManager.QueryStatus.Undefined)
            {
                alertStatus = AlertManager.QueryStatus.Active;
            }

            alertDataCollection.Add(new RecordDataInfo("status", ((int)alertStatus).ToString()));
            alertDataCollection.Add(new RecordDataInfo("frqncy", ((int)alertFrequency).ToString()));
            alertDataCollection.Add(new RecordDataInfo("dowdom", dayOfWeekDayOfMonth.ToString()));

            alertDataCollection.Add(new RecordDataInfo("qrynme", alertName));
            // qrytbl holds the comma-separated table list built by CreateQueryWhereClause.
            alertDataCollection.Add(new RecordDataInfo("qrytbl", queryFromClause));
            alertDataCollection.Add(new RecordDataInfo("qrydsp", displayFields));
            alertDataCollection.Add(new RecordDataInfo("qrysrt", sortFields));
            alertDataCollection.Add(new RecordDataInfo("qrysel", selectFields));
            // Tabs go back to '¥' for storage, matching the replacement made when the alert was
            // read.
            alertDataCollection.Add(new RecordDataInfo("qrycrt", criteriaFields.Replace('	', '¥')));
            alertDataCollection.Add(new RecordDataInfo("altdsc", notificationDescription));
            alertDataCollection.Add(new RecordDataInfo("altbdy", notificationDetails));
            alertDataCollection.Add(new RecordDataInfo("output", ((int)deliveryMethod).ToString()));

            alertDataCollection.Add(new RecordDataInfo("mailpr", ((int)emailPriority).ToString()));
            // The read-receipt flag is stored as 1 or 0.
            alertDataCollection.Add(new RecordDataInfo("mailrr", Convert.ToInt16(emailReadReceiptRequested).ToString()));
            alertDataCollection.Add(new RecordDataInfo("mailto", emailToAddresses));
            alertDataCollection.Add(new RecordDataInfo("mailcc", emailCcAddresses));
            alertDataCollection.Add(new RecordDataInfo("nxtrun", MBDate.FormatDate(nextRunDate))); // Next Run will be set based on the frequency in the creation process.
            alertDataCollection.Add(new RecordDataInfo("othusr", otherUsersDashboard)); // Which Users will use this Alert Dashboard
            try
            {
                using (Transaction transaction = connection.BeginTransaction())
                {
                    // A positive record number updates the user's existing row in place; otherwise
                    // a new row is inserted.
                    if (fileNumber > 0)
                    {
                        Dictionary<string, string> whereClause = new Dictionary<string, string>();
                        whereClause.Add("recnum", fileNumber.ToString());
                        MiddleMan.IsUpdatedField(transaction, "altqry", alertDataCollection, whereClause, false);

                    }
                    else
                    {
                        // New rows start with empty last-run and snooze dates.
                        alertDataCollection.Add(new RecordDataInfo("lstrun", string.Empty));
                        alertDataCollection.Add(new RecordDataInfo("snzdte", string.Empty));
                        string alertDetailsRecNum = string.Empty;
                        MiddleMan.AddNewParentRecord(transaction, "altqry", alertDataCollection, out alertDetailsRecNum);
                    }
                    transaction.Commit();
                }
            }
            catch (NorveTor.SQL.Exceptions.SQLException ex)
            {
                Log.Exception(ex);
                MessageStrings.ShowSQLErrorMessage(ex.Message);
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Creates or updates the daily Windows scheduled task that runs alerts for user at
        /// startHour:startMinute. It returns false and shows a message when the scheduler reports a
        /// negative code. taskGUID arrives from the caller and is replaced by the GUID stored in
        /// altscd for the user when such a row exists. If the value is still not GUID-length, the
        /// new task's GUID is read back from the temp file.
        /// </summary>
        public static bool SaveAlertTask(ref string taskGUID, string user, int startHour, int startMinute, bool enableLogon, bool elevatePrivileges, string wUser, string wPass)
        {
            using (Connection connection = DatabaseConnection.singleton.Database.CreateConnection())
            {

                bool retVal = true;


                // Every other schedule value below is passed as 0.
                int daysInterval = 1; //Simple Scheduling - run every day
                int startMonth = 0;
                int startDay = 0;
                int durationDays = 0;
                int durationHours = 0;
                int durationMinutes = 0;
                int taskStartMonth = 0;
                int taskStartDay = 0;
                int taskStartYear = 0;
                int weeksInterval = 0;
                int monthOfYear = 0;
                int dayOfWeek = 0;
                int weekOfMonth = 0;
                bool startToday = false;

                // Picks today or tomorrow as the first run date, depending on whether the start
                // time is still ahead.
                GetAlertTimeSettings(startHour, startMinute, ref taskStartMonth, ref taskStartDay, ref taskStartYear, ref startToday);
                Reporting.TaskScheduler taskScheduler = new Reporting.TaskScheduler();

                #region GET DETAILS FOR TASK

                string dbsName = DatabaseConnection.singleton.Database.Name;
                string taskDescription = "This task has been scheduled by " + AppInit.GateKeeper.FullProdName + " to run alerts for " + GlobalConstants.CurUsr + " in the " +
                         dbsName + " database in the " +
                         DatabaseConnection.Server.DataSource +
                         " data source.";

                int returnCode = 0;

                // altscd user names are matched padded to 128 characters.
                string subuser = MBString.Str_Pad_Wrd(user, 128);
                if (MiddleMan.RecordExists(connection, "altscd", subuser, "usrnme") == true)
                {
                    taskGUID = MiddleMan.GetField(connection, "altscd", "tskgid", subuser, "usrnme").ToUpper();
                }

                bool isNoneOrEmpty = false;
                // A GUID has 32 hex digits, so any shorter value is treated as no existing task.
                // "NONE" is then passed to the scheduler in its place.
                if (taskGUID.Length < 32)
                {
                    taskGUID = "NONE";
                    isNoneOrEmpty = true;
                }
                #endregion


                taskScheduler.SaveSAAMTaskToScheduler(taskStartDay, taskStartMonth, taskStartYear, durationDays, durationHours, durationMinutes,
                        startHour, startMinute, daysInterval, monthOfYear, weekOfMonth, dayOfWeek, weeksInterval, startMonth, startDay,
                        string.Empty, taskDescription, taskGUID, ref returnCode, enableLogon, elevatePrivileges, wUser, wPass);

                #region ERROR HANDLING
                // When no task existed, the new GUID is read from the temp file even if the
                // scheduler returned an error code, and that file is then deleted.
                if (isNoneOrEmpty == true)
                {
                    taskGUID = string.Empty;
                    taskGUID = ReadGuidFromFile().ToUpper();
                }

                // Any negative code counts as failure. Two known codes get specific messages; any
                // other code is shown as its number.
                if (returnCode < 0)
                {
                    retVal = false;
                    //HRESULT COM Errors:
                    //Incorrect or expired Windows logon password
                    if (returnCode == -2147023570)
                    {
                        MBMessageBox.mbMsgBox("Unable to create a scheduled task due to a Windows logon failure. Please retype your Windows password, then try saving again.");
                    }
                    else if (returnCode == -2147022987) // 0x80070775 – the Windows account is locked out
                    {
                        MBMessageBox.mbMsgBox("Unable to create a scheduled task for this Windows User ID. The Windows account is currently locked and cannot be logged on to. See your network administrator to have your Windows account re-opened.");
                    }
                    else
                    {
                        MBMessageBox.mbMsgBox("Unable to create a scheduled task. An unexpected error occurred. The error code is " + returnCode.ToString() + ".");
                    }

                }
                #endregion

                taskScheduler = null;
                return retVal;
            }
        }
        #endregion

        /// <summary>
        /// Returns the first run date split into month, day and year. Only a start time strictly
        /// later than the current hour and minute gives today. For example, at 14:30 a start of
        /// 14:45 gives today, while 14:30 or 09:00 gives tomorrow. startToday reports which one was
        /// chosen.
        /// </summary>
        private static void GetAlertTimeSettings(
                int StartHour,
                int StartMinute,
                ref int taskStartMonth,
                ref int taskStartDay,
                ref int taskStartYear,
                ref bool startToday)
        {

            string startAlert;

            if ((StartHour > DateTime.Now.Hour) ||
                        ((StartHour == DateTime.Now.Hour) && (StartMinute > DateTime.Now.Minute)))
            {
                // The date parts are taken from the string returned by MBDate, through its
                // Get*Value helpers.
                startAlert = MBDate.CurDte();
                startToday = true;
            }
            else
            {
                startAlert = MBDate.Tomorrow();
                startToday = false;
            }
            taskStartMonth = MBDate.GetMonthValue(startAlert);
            taskStartDay = MBDate.GetDayValue(startAlert);
            taskStartYear = MBDate.GetYearValue(startAlert);
        }

        /// <summary>
        /// Reads the first line of NewSaamTask.txt in the SQL temp folder, then deletes the file so
        /// a later save cannot read the same value.
        /// </summary>
        private static string ReadGuidFromFile()
        {
            string fileName = FileIO.Combine(ZalriRix.PathUtilities.PathHelper.TempFileFolderSQL, "NewSaamTask.txt");
            string guid = FileIO.ReadFirstLineOfData(fileName);
            FileIO.Fil_Kil_Fle(fileName);
            return guid;
        }

        /// <summary>
        /// Create alert using Wizard
        /// </summary>
        /// <param name="primaryTable"></param>
        /// <param name="DspStr"></param>
        /// <param name="SrtStr"></param>
        /// <param name="SelStr"></param>
        /// <param name="CrtStr"></param>
        /// <param name="queryFromClause"></param>
        /// <param name="alertName"></param>
        /// <param name="deliveryMethod"></param>
        /// <param name="notificationDescription"></param>
        /// <param name="notificationDetails"></param>
        /// <param name="emailPriority"></param>
        /// <param name="readReceiptRequested"></param>
        /// <param name="emailToAddresses"></param>
        /// <param name="emailCcAddresses"></param>
        /// <param name="frequency"></param>
        /// <param name="dayOfWeekDayOfMonth"></param>
        /// <param name="isCopy"></param>
        /// <param name="isImport"></param>
        /// <param name="otherUsersDashbaord"></param>
        private static void DbsCreateAlert(ref string primaryTable, ref string DspStr, ref string SrtStr, ref string SelStr,
            ref string CrtStr,
            out string queryFromClause, ref string alertName, ref AlertManager.AlertOutput deliveryMethod,
            ref string notificationDescription, ref string notificationDetails,
            ref System.Net.Mail.MailPriority emailPriority, ref bool readReceiptRequested,
            ref string emailToAddresses, ref string emailCcAddresses, ref AlertManager.QueryFrequency frequency,
            ref int dayOfWeekDayOfMonth, bool isCopy, bool isImport, ref string otherUsersDashbaord)
        {
            // Seeds the shared WizardManager instance with the alert's current values and shows
            // the wizard. On Done it writes every answer back through the references and builds
            // queryFromClause. On any other result it sets DlgCnl to -1 and leaves the references
            // untouched.
            int Cnt;
            queryFromClause = string.Empty;

            Dbs_Cbs_Err("DbsCreateAlert");
            // The display, sort and notification parts are also left in DlgRtn as one
            // tab-delimited string, with the primary table in DlgTxt and DlgLst set to -1.
            GlobalConstants.DlgRtn = DspStr + "	" + SrtStr + "	" + SelStr + "	" + notificationDescription + "	" + notificationDetails + "	";
            GlobalConstants.DlgLst = -1;
            GlobalConstants.DlgTxt = primaryTable;
            string DisplayFields = DspStr;
            string SortFields = SrtStr;
            string SelectionFields = SelStr;
            string CriteriaFields = CrtStr;

            // CHR165 separators in the selection string become tabs before the string is split on
            // commas.
            SelectionFields = SelectionFields.Replace(MBString.CHR165, "	");
            // DefInstance is one shared wizard. Its collections and properties are filled here,
            // read after it closes, and released with Cancel on both outcomes.
            WizardManager DbsWizard = WizardManager.DefInstance;
            {
                // Display and sort fields are comma lists, added to the wizard's lists in their
                // stored order.
                while (DisplayFields.Length > 0)
                {
                    string Str = MBString.Str_Nxt_Stx(ref DisplayFields, ",");
                    DbsWizard.DisplayFields.Add(Str);
                } // Wend
                while (SortFields.Length > 0)
                {
                    string Str = MBString.Str_Nxt_Stx(ref SortFields, ",");
                    DbsWizard.SortFields.Add(Str);
                } // Wend
                Cnt = 0;
                // The loop runs while criteria remain, pairing each criteria group with the next
                // selection field under the same 1-based key. With selection "a,b" and criteria
                // for two fields, key 1 gets a and the first group, and key 2 gets b and the
                // second. Each group is what Str_Rtn_Str(6, ...) returns, with a tab appended.
                while (CriteriaFields.Length > 0)
                {
                    Cnt = Cnt + 1;
                    string Str = MBString.Str_Nxt_Stx(ref SelectionFields, ",");
                    DbsWizard.SelectFields.Add(Cnt, Str);
                    Str = MBString.Str_Rtn_Str(6, ref CriteriaFields, "	") + "	";
                    DbsWizard.CriteriaByIndex.Add(Cnt, Str);
                } // Wend
            }

            DbsWizard.PrimaryTable = primaryTable;
            DbsWizard.AlertNotificationMethod = deliveryMethod;
            DbsWizard.AlertOtherUsersDashboard = otherUsersDashbaord;
            DbsWizard.AlertEmailSubjectLine = notificationDescription;
            DbsWizard.AlertEmailMessage = notificationDetails;
            DbsWizard.AlertEmailPriorityLevel = emailPriority;
            DbsWizard.AlertEmailReadReceiptRequested = readReceiptRequested;
            DbsWizard.AlertEmailToAddresses = emailToAddresses;
            DbsWizard.AlertEmailCcAddresses = emailCcAddresses;
            DbsWizard.AlertFrequency = frequency;
            DbsWizard.AlertDayOfWeekDayOfMonth = dayOfWeekDayOfMonth;

            DbsWizard.Type = WizardManager.WizardType.Alert;
            // New alerts, copies and imports start at the naming step; a copy is offered as "Copy
            // of" plus the name, and an import keeps its name. An existing alert skips to the
            // display fields step and keeps its name.
            if ((alertName.Length == 0) | isCopy | isImport)//New alert or Copy/Save As
            {
                DbsWizard.IsNewQueryOrAlert = true;
                if (isCopy)
                {
                    DbsWizard.ReportName = "Copy of " + alertName;
                }
                if (isImport)
                {
                    DbsWizard.ReportName = alertName;
                }
                DbsWizard.DisplayStep(WizardManager.WizardStep.Step1_Name);
            }
            else //Existing alert
            {
                DbsWizard.ReportName = alertName;
                DbsWizard.DisplayStep(WizardManager.WizardStep.Step4_DisplayFields);
            }
            if (DbsWizard.StepResult == WizardManager.WizardStepResult.Done)//Done, taking the new answers from the wizard to build query
            {
                // Only new alerts take their name from the wizard; an edit keeps the name it was
                // opened with.
                if (DbsWizard.IsNewQueryOrAlert)
                {
                    alertName = DbsWizard.ReportName;
                }
                primaryTable = DbsWizard.PrimaryTable;
                // The four query strings are rebuilt from scratch from the wizard's lists.
                DspStr = string.Empty;
                SrtStr = string.Empty;
                SelStr = string.Empty;
                CrtStr = string.Empty;
                deliveryMethod = DbsWizard.AlertNotificationMethod;
                otherUsersDashbaord = DbsWizard.AlertOtherUsersDashboard;
                notificationDescription = DbsWizard.AlertEmailSubjectLine;
                notificationDetails = DbsWizard.AlertEmailMessage;
                emailPriority = DbsWizard.AlertEmailPriorityLevel;
                readReceiptRequested = DbsWizard.AlertEmailReadReceiptRequested;
                emailToAddresses = DbsWizard.AlertEmailToAddresses;
                emailCcAddresses = DbsWizard.AlertEmailCcAddresses;
                frequency = DbsWizard.AlertFrequency;
                dayOfWeekDayOfMonth = DbsWizard.AlertDayOfWeekDayOfMonth;

                foreach (string field in DbsWizard.DisplayFields)
                {
                    DspStr += field + ",";
                }
                if (DspStr.Length > 0)
                {
                    DspStr = DspStr.Remove(DspStr.Length - 1);//Remove trailing ','
                }

                foreach (string field in DbsWizard.SortFields)
                {
                    SrtStr += field + ",";
                }
                if (SrtStr.Length > 0)
                {
                    SrtStr = SrtStr.Remove(SrtStr.Length - 1);//Remove trailing ','
                }
                // Selection fields are read by key from 1 to Count. A missing key is skipped, so a
                // gap shortens the list instead of failing.
                for (Cnt = 1; Cnt <= DbsWizard.SelectFields.Count; Cnt++)
                {
                    string fld;
                    fld = String.Empty;
                    if (DbsWizard.SelectFields.TryGetValue(Cnt, out fld))
                    {
                        SelStr = SelStr + fld + ",";
                    }
                }
                if (SelStr.Length > 0)
                {
                    SelStr = SelStr.Remove(SelStr.Length - 1);//Remove trailing ','
                }

                // Each criteria group already ends with a tab, so plain concatenation rebuilds the
                // tab-delimited criteria string.
                for (Cnt = 1; Cnt <= DbsWizard.CriteriaByIndex.Count; Cnt++)
                {
                    string strTemp = String.Empty;
                    if (DbsWizard.CriteriaByIndex.TryGetValue(Cnt, out strTemp))
                    {
                        CrtStr = CrtStr + strTemp;
                    }
                }
                DbsWizard.Cancel();
            }
            else//Incomplete, or Cancelled
            {
                // A DlgCnl of -1 tells DbsNewAlert to stop without saving; queryFromClause stays
                // empty.
                GlobalConstants.DlgCnl = -1;
                DbsWizard.Cancel();
                return;
            }

            // The table list is built only after a completed wizard, from the edited table and
            // field strings.
            queryFromClause = CreateQueryWhereClause(primaryTable, DspStr, SrtStr, SelStr);
        }

        /// <summary>
        /// Builds the comma-separated table list stored in qrytbl. It starts with primaryTable and
        /// adds the first six characters of each display, sort and selection field when that prefix
        /// is not already in the list, ignoring case. It then appends what MiddleMan.CreateJoinList
        /// returns for the display and selection fields. For example, primaryTable "jobcst" with
        /// display fields "jobcst.jobnum,actrec.recnum" gives "jobcst,actrec" before the join list
        /// is added.
        /// </summary>
        public static string CreateQueryWhereClause(string primaryTable, string displayFields, string sortFields, string selectionFields)
        {
            string queryFromClause = primaryTable;
            string tableOrField = string.Empty;

            string DisplayFields = displayFields;
            while (DisplayFields.Length != 0)
            {
                string temp = string.Empty;
                temp = MBString.Str_Nxt_Str(1, ref DisplayFields, ",");
                tableOrField = temp.Substring(0, Math.Min(temp.Length, 6));
                // A prefix found anywhere in the current list, even inside a longer entry, is not
                // added again.
                if ((queryFromClause.ToUpper().IndexOf(tableOrField.ToUpper()) + 1) == 0)
                {
                    queryFromClause = queryFromClause + "," + tableOrField;
                }
            } // Wend

            string SortFields = sortFields;
            while (SortFields.Length != 0)
            {
                string temp = string.Empty;
                temp = MBString.Str_Nxt_Str(1, ref SortFields, ",");
                tableOrField = temp.Substring(0, Math.Min(temp.Length, 6));
                if ((queryFromClause.ToUpper().IndexOf(tableOrField.ToUpper()) + 1) == 0)
                {
                    queryFromClause = queryFromClause + "," + tableOrField;
                }
            } // Wend

            string SelStr = selectionFields;
            while (SelStr.Length != 0)
            {
                string temp = string.Empty;
                temp = MBString.Str_Nxt_Str(1, ref SelStr, ",");
                tableOrField = temp.Substring(0, Math.Min(temp.Length, 6));
                if ((queryFromClause.ToUpper().IndexOf(tableOrField.ToUpper()) + 1) == 0)
                {
                    queryFromClause = queryFromClause + "," + tableOrField;
                }
            } // Wend

            // CreateJoinList takes the list by reference, so it can change the list as well as
            // return extra names to append.
            string countFields_Names = MiddleMan.CreateJoinList(ref queryFromClause, displayFields + " " + selectionFields);
            if (countFields_Names.Length != 0)
            {
                queryFromClause = queryFromClause + "," + countFields_Names;
            }
            // An empty primaryTable leaves a leading comma, which is removed here.
            if (queryFromClause.StartsWith(","))
            {
                queryFromClause = queryFromClause.Substring(1);//remove leading ','
            }

            return queryFromClause;

        }

        /// <summary>
        /// Pop-Up window for Lookup using <code>VbxTextBox</code>
        /// </summary>
        /// <param name="TextX"></param>
        /// <param name="ThsFle"></param>
        /// <returns></returns>
        public static decimal Dbs_Wnd_Rcd(VbxTextBox TextX, string ThsFle)
        {
            // Shows the lookup dialog for table ThsFle, starting from the number in TextX, and
            // returns the chosen value read from DlgTxt as a number. DlgTxt is cleared first so a
            // result from an earlier dialog cannot be returned.
            Dbs_Cbs_Err("Dbs_Wnd_Rcd");
            GlobalConstants.WndTbl = ThsFle;
            GlobalConstants.WndVal = MBString.Str_Num_Val(TextX.Text);
            GlobalConstants.DlgTxt = "";
            using (MasterBuilder.Forms.Common.Lookup LookupForm = new MasterBuilder.Forms.Common.Lookup())
            {
                LookupForm.callingDataField = TextX.DataField;
                // Field properties are checked only for a positive current value in an enabled,
                // bound text box. A default of "NEXT" with no related field puts the dialog in
                // next-record mode.
                if (GlobalConstants.WndVal > 0 && TextX.Enabled == true && !String.IsNullOrEmpty(LookupForm.callingDataField))
                {
                    string strTmp = LookupForm.callingDataField;
                    MiddleMan.FldPrp Flag = new MiddleMan.FldPrp();
                    MiddleMan.Dbs_Get_Prp(ref strTmp, ref Flag);
                    if ((Flag.Defalt).ToUpper() == "NEXT" && Flag.RelFld.Length == 0)
                    {
                        LookupForm.isDataControlNextRecord = true;
                    }
                }

                // The dialog is modal, owned by the form that contains the text box.
                LookupForm.ShowDialog(TextX.FindForm());
            }
            return MBString.Str_Num_Val(GlobalConstants.DlgTxt);
        }

        public static string Dbs_Wnd_Rcd_For_JobAndPhaseBasedLookup(string tableName, string jobFieldName, string phaseFieldName, decimal displayedJobNumber, decimal displayedPhaseNumber, Form callingForm)
        {
            // Follows the same flow for a job and phase pair. The dialog gets both field names and
            // values, the calling field is named table.jobfield, and the selection is returned as
            // the raw DlgTxt string.
            Dbs_Cbs_Err("Dbs_Wnd_Rcd_For_JobAndPhaseBasedLookup");
            GlobalConstants.WndTbl = tableName;
            GlobalConstants.WndVal = displayedJobNumber;
            GlobalConstants.DlgTxt = "";
            using (MasterBuilder.Forms.Common.Lookup LookupForm = new MasterBuilder.Forms.Common.Lookup())
            {
                LookupForm.isJobAndPhaseBasedLookup = true;
                LookupForm.jobFieldName = jobFieldName;
                LookupForm.phaseFieldName = phaseFieldName;
                LookupForm.jobValue = displayedJobNumber;
                LookupForm.phaseValue = displayedPhaseNumber;
                LookupForm.callingDataField = tableName + "." + jobFieldName;
                LookupForm.ShowDialog(callingForm);
            }
            return GlobalConstants.DlgTxt;
        }


        /// <summary>
        /// To execute the Sql Query
        /// </summary>
        /// <param name="SqlQry"></param>
        /// <returns></returns>
        public static bool Dbs_Fnd_Qry(Connection connection, string SqlQry, bool skipPayrollSecurity = false)
        {
            // Returns true when Dbs_Qry_Cnt finds at least one row for SqlQry, counted inside a
            // transaction this method opens and commits.
            int queryCount = 0;
            using (Transaction transaction = connection.BeginTransaction())
            {
                queryCount = MiddleMan.Dbs_Qry_Cnt(transaction, SqlQry, false);
                transaction.Commit();
            }
            return queryCount > 0;
        }

        /// <summary>
        /// To execute the Sql Query
        /// </summary>
        /// <param name="SqlQry"></param>
        /// <returns></returns>
        public static bool Dbs_Fnd_Qry(Transaction transaction, string SqlQry, bool skipPayrollSecurity = false)
        {
            // Counts inside the caller's transaction and leaves committing to the caller.
            int queryCount = MiddleMan.Dbs_Qry_Cnt(transaction, SqlQry, false);
            return (queryCount > 0);
        }

        public static bool Dbs_Cnf_Del()
        {
            // True only when the user answers Yes.
            return MBMessageBox.mbMsgBox("Reminder: You are about to delete this record." + GlobalConstants.CrtLnf + GlobalConstants.CrtLnf + "Do you want to continue?", 36, "") == MBMessageBox.mbYes;
        }

        public static void Del_NotFnd_Msg()
        {
            MBMessageBox.mbMsgBox("Unable to delete. The record was not found in the database.");
        }

    }
}
