/*
 * Runs one report as a standalone Windows Forms process and then distributes its output. Main
 * picks the date format from the registry product line and reads the arguments in one of two ways:
 * a single encoded argument, or a set of named SCA arguments. It then opens and locks the company
 * data, checks the user's clearance and hands the report to CScheduledReport. On single-argument
 * runs the output file named by GlobalValues.gstrKillFile2 can then be emailed and faxed to the
 * lists stored for the report record. The steps share state through GlobalValues, DataFunctions
 * and the Frm_Sara form, so the argument parsing that sets the data path must come before any data
 * access.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;
using ZalriRix.DB;
using ZalriRix.ReportManager;
using ZalriRix.StringUtilities;
using ZalriRix.FileUtilities;
using ZalriRix.PathUtilities;
using ZalriRix.DateUtilities;
using ZalriRix.FaxServer;

namespace ZalriRix.Sara
{
    /// <summary>
    /// Holds only static members; the methods pass state through shared globals rather than
    /// instance fields, so they depend on the order in which Main calls them.
    /// </summary>
    internal class Module1
    {
        /// <summary>
        /// Set at the start of Main and true only when the registry product line is exactly
        /// "Canada" (case-sensitive). It selects the CA date format and, once the database is open,
        /// the company's Canadian date setting.
        /// </summary>
        public static bool IsCanadaLicense = false;

        [STAThread]
        public static void Main(string[] command)
        {

            string strReportData = string.Empty;
            CScheduledReport objScheduledReport = null;
            string strCommand = string.Empty;
            string strEmailOptions = string.Empty;
            bool bCalledFromSCA = false;

            // The lookup may return null, which the null check treats as the non-Canada case
            // instead of throwing; any other value, including a different casing, also gives the
            // US format.
            string prodLine = RegistryIO.GetProductValueFromRegistry(RegistryIO.RegistryItems.ProductLine);
            if (prodLine != null && prodLine == "Canada")
            {
                IsCanadaLicense = true;
            }
            else
            {
                IsCanadaLicense = false;
            }
            if (IsCanadaLicense)
            {
                MBDate.SetDateFormat("CA");
            }
            else
            {
                MBDate.SetDateFormat("US");
            }

            // The log is set up before the try block, so every later error path, including a bad
            // command line, has somewhere to record its event.
            CEventHandler.InitializeLogFile();

            try
            {
                // A null or empty argument array, or an empty first argument, falls through to the
                // final else, which only logs. Exactly one argument goes through ParseCommandLine;
                // two or more are read as named SCA parameters.
                if (command != null && command.Length > 0 && command[0] != null && command[0].Length > 0)
                {
                    // Stays null on single-argument runs and is read only in the SCA branch.
                    Dictionary<string, string> SCAParams = null;
                    if (command.Length == 1)
                    {
                        strCommand = command[0];
                        ParseCommandLine(strCommand);
                    }
                    else
                    {
                        // bCalledFromSCA routes the rest of Main to the SCA branch, which has no
                        // rptscd lookup, no group check and no email or fax step, and builds the
                        // report from SCAParams.
                        bCalledFromSCA = true;
                        CEventHandler.IsSCAConnector = true;
                        SCAParams = InitSCAParams();
                        Arguments Arg = new Arguments(command);
                        string missingElement = string.Empty;
                        // IsValidCommandLine reports the name of a key it found missing, and that
                        // name goes into the logged message.
                        if (!IsValidCommandLine(Arg, SCAParams, out missingElement))
                        {
                            CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Report handler called with missing " + missingElement + " line parameter");
                        }
                        else
                        {
                            PopulateSCAParams(ref SCAParams, Arg);
                            // The data path is stored with one trailing backslash added. DataDrive
                            // takes the first two characters, so "D:\Data" gives "D:". A value
                            // shorter than two characters throws here, and the outer catch logs
                            // it.
                            DataFunctions.SetDataPath(SCAParams["DataPath"] + "\\");
                            PathHelper.DataDrive = SCAParams["DataPath"].Substring(0, 2);
                            // SCA runs act as the fixed supervisor user, so the user check below
                            // is made against that ID rather than one taken from the arguments.
                            GlobalValues.strUserID = "supervisor";
                            CEventHandler.SetCustomErrorPath(SCAParams["OutputPath"]);
                        }
                    }
                    // From here on both branches share the same steps, and those steps rely on the
                    // data path set earlier in one of the two branches.
                    CBFunctions.Dbs_Int_Dbs(false, false);
                    if (IsCanadaLicense)
                    {
                        DataFunctions.SetCompanyCanadaDateFormat(DataFunctions.GetDataPath());
                    }
                    // Report globals are reset and the output files removed before any report work
                    // starts, so nothing from an earlier run is picked up.
                    Clear_Report_Variables();

                    // A zero return means the company could not be locked. An SCA caller learns
                    // this through exit code 2; a single-argument run only gets the logged event.
                    if (CBFunctions.Dbs_Lck_Cmp() == 0)
                    {//couldn't lock company
                        CEventHandler.AddEvent(Event_Types.CompanyOpenedExclusive);
                        if (bCalledFromSCA)
                        {
                            CEventHandler.SCAConnectorExitCode = 2;
                        }
                    }
                    else
                    {//the company is locked
                        // A non-zero result means the user passed the check; zero logs the
                        // security-clearance event and skips the report entirely.
                        if (DataFunctions.Dbs_Vfy_Usr_SARA(GlobalValues.strUserID) != 0)
                        {
                            if (!bCalledFromSCA)
                            {
                                // Both reads fetch the rptscd row whose recnum equals the report
                                // record. The first returns the seven listed fields; the second
                                // returns the three email option fields, which SendEmail splits on
                                // tabs in this same order.
                                strReportData = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "rptscd", "rptkey,rptttl,output,rptdrv,rptfrm,dtafld,rptdft", GlobalValues.strReportRecord, "recnum");
                                strEmailOptions = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "rptscd", "sndcpy,rceipt,implvl", GlobalValues.strReportRecord, "recnum");
                                // An empty result is treated as a missing or unreadable report
                                // record, and the code only logs it.
                                if (strReportData.Length > 0)
                                {
                                    // The group check uses at most the first eight characters of
                                    // the report data, where rptkey comes first. Math.Min keeps
                                    // Substring in range, so a 5-character result passes all 5
                                    // characters instead of throwing.
                                    if (DataFunctions.Dbs_Vfy_Grp(strReportData.Substring(0, System.Math.Min(strReportData.Length, 8)), GlobalValues.strUserID) != 0)
                                    {
                                        ReportUtilities.SetFieldSecurity();
                                        // Only users subject to job-level security get the job
                                        // tables and their own job list loaded; for everyone else
                                        // these three calls are skipped.
                                        if (DataFunctions.IsUserSubjectToJobLevelSecurity(DataFunctions.GetDataPath(), GlobalValues.strUserID))
                                        {
                                            DataFunctions.CurrentUser = GlobalValues.strUserID;
                                            DataFunctions.PopulateTablesRelatedToJobList();
                                            DataFunctions.PopulateUserJobList();
                                        }
                                        // When a conflict is reported, the code waits 60 seconds.
                                        // If FindProcess still finds the process, it polls for up
                                        // to 9 more minutes through ReTryThunking. If the process
                                        // is still present after that, a spooler-conflict event is
                                        // logged and Close_Program is called before the report
                                        // form is shown.
                                        if (Module13.IsThunkingMessingWithSARA())
                                        {
                                            System.Threading.Thread.Sleep(60000);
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
                                        // The form is shown before the report runs because the
                                        // email and fax steps below write their progress into its
                                        // labels through DefInstance.
                                        Frm_Sara.DefInstance.Show();
                                        objScheduledReport = new CScheduledReport();
                                        CEventHandler.AddEvent(Event_Types.ReportStarted);
                                        // The form design and report files are patched for
                                        // deprecated contact fields before Init_Report is given
                                        // the report data. Any failure inside is swallowed, so the
                                        // report still runs.
                                        FixContactDeprecatedFields(strReportData);
                                        objScheduledReport.Init_Report(strReportData);
                                        // gblnStopReport is read after Init_Report returns, so a
                                        // stop set during the report both logs the cancel event
                                        // and suppresses the email and fax steps.
                                        if (GlobalValues.gblnStopReport)
                                        {
                                            CEventHandler.AddEvent(Event_Types.ReportUserCanceled);
                                        }
                                        if (!GlobalValues.gblnStopReport)
                                        {
                                            // The PDF printer is checked separately before email
                                            // and again before faxing. A missing printer skips
                                            // only that step with a warning; the run still unlocks
                                            // and logs completion.
                                            if (PDFDriverAvailable())
                                            {
                                                SendEmail(strEmailOptions);
                                            }
                                            else
                                            {
                                                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Warning: Sage 100 Contractor PDF Export printer does not exist");
                                            }
                                        }
                                        if (!GlobalValues.gblnStopReport)
                                        {
                                            if (PDFDriverAvailable())
                                            {
                                                SendFaxes();
                                            }
                                            else
                                            {
                                                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Warning: Sage 100 Contractor PDF Export printer does not exist");
                                            }
                                        }
                                        // The unlock comes after both distribution steps, so the
                                        // company stays locked while email and fax read contact
                                        // and company rows from it.
                                        CBFunctions.Dbs_Unlock_Cmp();
                                        CEventHandler.AddEvent(Event_Types.ReportCompleted);
                                    }
                                    else
                                    {
                                        CEventHandler.AddEvent(Event_Types.ReportSecurityClearanceProblem, "" + GlobalValues.strUserID + " does not have security clearance to run the following report: " + GlobalValues.strReportRecord + ", " + GlobalValues.RepTtl + "");
                                    }
                                }
                                else
                                {
                                    CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "No data (or invalid data) was found in the database for report " + GlobalValues.strReportRecord + ", " + GlobalValues.RepTtl);
                                }
                            }
                            else
                            {
                                if (Module13.IsThunkingMessingWithSARA())
                                {
                                    System.Threading.Thread.Sleep(60000);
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
                                // SCA runs go straight to Init_SCAReport with the collected
                                // parameters, without a report-record lookup, group check, PDF
                                // check, email or fax.
                                objScheduledReport = new CScheduledReport();
                                objScheduledReport.Init_SCAReport(SCAParams);
                                if (GlobalValues.gblnStopReport)
                                {
                                    CEventHandler.AddEvent(Event_Types.ReportUserCanceled);
                                }
                                // The company is unlocked after the SCA report whether or not it
                                // was canceled.
                                CBFunctions.Dbs_Unlock_Cmp();
                                CEventHandler.AddEvent(Event_Types.ReportCompleted);
                            }
                        }
                        else
                        {
                            CEventHandler.AddEvent(Event_Types.ReportSecurityClearanceProblem, "" + GlobalValues.strUserID + " does not have security clearance to run the following report: " + GlobalValues.strReportRecord + ", " + GlobalValues.RepTtl + "");
                        }
                    }
                }
                else
                {
                    CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Report handler called with no command line parameter");
                }

                objScheduledReport = null;
            }
            catch (Exception exc)
            {
                // Only exceptions that escape the helpers reach here and are logged with their
                // message; finally then calls Close_Program on every path, successful or not.
                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Error in Sub Main. " + exc.Message);
            }
            finally
            {
                Module13.Close_Program();
            }

        }

        /// <summary>
        /// Sends the output file to each address on the report's mail list, one message per
        /// recipient, from the current user's account. strEmailOptions holds the sndcpy, rceipt and
        /// implvl values read by Main, tab-separated: two Y/N flags followed by a priority code.
        /// </summary>
        private static void SendEmail(string strEmailOptions)
        {
            string strMailList = string.Empty;
            int iNbrMsg = 0;

            // iNbrMsg is filled by reference with the message count, which is used only for the "n
            // of m" progress label. An empty list means nothing is sent and the form is not
            // touched.
            strMailList = Module6.Dbs_SARA_Get_MailTo(GlobalValues.strReportRecord, ref iNbrMsg);

            if (strMailList.Length > 0)
            {
                // The method comes from the user's application-setup email settings, and the
                // sender address is then resolved for that method.
                EmailHandler.EmailMethod method = EmailHandler.GetUsersEmailMethod(DataFunctions.GetDataPath(), GlobalValues.strUserID, EmailHandler.EmailSource.ApplicationSetup);
                string strUserMailAddress = EmailHandler.GetUsersEmailAddress(DataFunctions.GetDataPath(), GlobalValues.strUserID, method);

                // Two preconditions are checked before any message is built: an email method must
                // be chosen and the sender address must be non-empty. Each failure logs the output
                // file name and calls Close_Program.
                if (method == EmailHandler.EmailMethod.none)
                {
                    CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Unable to send email: Email method is not selected. File: " + GlobalValues.gstrKillFile2);
                    Module13.Close_Program();
                }

                if (strUserMailAddress.Length == 0)
                {
                    CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Unable to send email: User's email address is missing. File: " + GlobalValues.gstrKillFile2);
                    Module13.Close_Program();
                }

                try
                {
                    string strMailRecord = string.Empty;
                    string strMailData = string.Empty;
                    int iCurrMsg = 0;
                    System.Net.Mail.MailPriority mailPriority = System.Net.Mail.MailPriority.Normal;
                    bool bMDN = false;
                    bool bAddRecip = false;
                    System.Text.StringBuilder strOtherRecip = new System.Text.StringBuilder();
                    strOtherRecip.Append("");
                    string strContactName = string.Empty;
                    string strRptTitle = string.Empty;
                    string strRecip = string.Empty;
                    string strRecord = string.Empty;
                    string strType = string.Empty;
                    string strSubject = string.Empty;
                    string strNote = string.Empty;

                    // The code reads the flags in order from the front of strEmailOptions: first
                    // the send-copy flag, then the read-receipt flag. Only an exact "Y" turns a
                    // flag on.
                    if (MBString.Str_Nxt_Str(1, ref strEmailOptions, "\t") == "Y")
                    {
                        bAddRecip = true;
                    }

                    if (MBString.Str_Nxt_Str(1, ref strEmailOptions, "\t") == "Y")
                    {
                        bMDN = true;
                    }


                    // What remains after the two flags is the priority code. "1" gives High and
                    // "3" gives Low; "2", an empty value or anything else gives Normal.
                    switch (strEmailOptions)
                    {
                        case "1":
                            mailPriority = System.Net.Mail.MailPriority.High;
                            break;
                        case "2":
                            mailPriority = System.Net.Mail.MailPriority.Normal;
                            break;
                        case "3":
                            mailPriority = System.Net.Mail.MailPriority.Low;
                            break;
                        default:
                            mailPriority = System.Net.Mail.MailPriority.Normal;
                            break;
                    }

                    // Everything from the first "~" on is dropped for display, so a title "Cost~A"
                    // shows as "Cost"; a title without "~" is used whole.
                    strRptTitle = GlobalValues.RepTtl;
                    if (strRptTitle.IndexOf("~") > -1)
                    {
                        strRptTitle = strRptTitle.Substring(0, strRptTitle.IndexOf("~"));
                    }
                    // The progress title is made visible and refreshed at once, so it appears
                    // before the first message is sent.
                    Frm_Sara.DefInstance.lbl_Activity.Text = "Emailing " + strRptTitle;
                    Frm_Sara.DefInstance.lbl_Activity.Refresh();
                    Frm_Sara.DefInstance.lbl_ProgressTitle.Visible = true;
                    Frm_Sara.DefInstance.lbl_ProgressTitle.Refresh();

                    // Each pass takes one tab-separated entry off strMailList. The loop ends when
                    // the list is empty, or earlier if gblnStopReport is set between messages.
                    while (strMailList.Length > 0)
                    {
                        if (GlobalValues.gblnStopReport)
                        {
                            break;
                        }
                        // iCurrMsg counts from 1, so with iNbrMsg of 3 the label reads "1 of 3",
                        // then "2 of 3", then "3 of 3".
                        iCurrMsg++;
                        Frm_Sara.DefInstance.lbl_Progress.Text = iCurrMsg.ToString() + " of " + iNbrMsg.ToString();
                        Frm_Sara.DefInstance.lbl_ProgressTitle.Refresh();

                        strMailRecord = MBString.Str_Nxt_Str(1, ref strMailList, "\t");
                        strRecord = MBString.Str_Nxt_Str(1, ref strMailRecord, ",");
                        if (strRecord == "X")
                        {
                            strType = "X";
                        }
                        else
                        {
                            strType = MBString.Str_Nxt_Str(1, ref strMailRecord, ",");
                        }
                        strRecip = strMailRecord;

                        // Subject and note are read again on every pass, so each message starts
                        // from the stored note text. The first tab field is the subject and the
                        // rest is the note.
                        strMailData = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "rptscd", "subjct,ntetxt", GlobalValues.strReportRecord, "recnum");
                        strSubject = MBString.Str_Nxt_Str(1, ref strMailData, "\t");
                        strNote = strMailData;

                        // With the send-copy flag on, each entry except the last adds a line "
                        // name (address)" to strOtherRecip. When the list is empty after taking
                        // the current entry, this is the last message: its note gets the collected
                        // list prepended and its read receipt is turned off. With three
                        // recipients, the third message lists the first two.
                        if (bAddRecip)
                        {
                            if (strMailList.Length > 0)
                            {
                                switch (strType.ToUpper())
                                {
                                    case "V":
                                        // strType = "V" - Vendor
                                        strContactName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", strRecord, "recnum");
                                        break;
                                    case "C":
                                        // strType = "C" - Client
                                        strContactName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "reccln", "clnnme", strRecord, "recnum");
                                        break;
                                    case "E":
                                        // strType = "E" - Employee
                                        strContactName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fulfst", strRecord, "recnum");
                                        break;
                                    case "X":
                                        strContactName = "Additional contact";
                                        break;
                                }
                                strOtherRecip.Append(new string(' ', 4) + strContactName + " (" + strRecip + ")\r");
                            }
                            else
                            {
                                strNote = "This email was sent to the following: \r" + strOtherRecip.ToString() + "\r" + strNote;
                                bMDN = false;
                            }
                        }

                        // Each message goes to a single recipient and carries the output file
                        // gstrKillFile2 as an attachment, with CrtLnf appended to the note.
                        EmailHandler.EmailData emailData = EmailHandler.InitializeEmailData();
                        emailData.From = strUserMailAddress;//use the current user's email address
                        emailData.To.Add(strRecip);//the contact's email address
                        emailData.Subject = strSubject;
                        emailData.Body = strNote + GlobalValues.CrtLnf;
                        emailData.Priority = mailPriority;
                        emailData.RequestReadReceipt = bMDN;
                        emailData.Attachments.Add(GlobalValues.gstrKillFile2);
                        string errMsg = string.Empty;

                        //send email from current user's account
                        if (EmailHandler.SendEmail(DataFunctions.GetDataPath(), GlobalValues.strUserID, method, emailData, ref errMsg))
                        {
                            CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Report emailed to " + strRecip);
                        }
                        else
                        {
                            // A failed send logs the error text returned through errMsg together
                            // with the file name, then calls Close_Program.
                            CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, errMsg + " File: " + GlobalValues.gstrKillFile2);
                            Module13.Close_Program();
                        }
                    }
                }
                catch (Exception exc)
                {
                    CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "General error in SendEmail. " + exc.Message + " File: " + GlobalValues.gstrKillFile2);
                    Module13.Close_Program();
                }
            }
        }

        /// <summary>
        /// While FindProcess finds the process, polls it every 10 seconds for at most
        /// maxNumberOfAttempts * 6 sleeps; with 9 that is 54 sleeps, 540 seconds in all. Returns
        /// whether the process is still found after polling stops.
        /// </summary>
        private static bool ReTryThunking(int maxNumberOfAttempts)
        {
            int i = 1;
            while (Module13.FindProcess())
            {
                // i starts at 1 and the break comes once it exceeds the limit, so sleeps run for i
                // = 1 through maxNumberOfAttempts * 6. A limit of 0 or less means no sleep at all.
                if (i > maxNumberOfAttempts * 6)
                {
                    break;
                }
                System.Threading.Thread.Sleep(10000);
                i++;
            }

            return Module13.FindProcess();
        }

        /// <summary>
        /// Reads tab field 2 of ReportData, the position that holds rptttl in Main's rptscd field
        /// list. A local copy is passed by ref, so the read works on that copy.
        /// </summary>
        private static string GetReportTile(string ReportData)
        {
            string strSaveReportData = ReportData;
            return MBString.Str_Nxt_Str(2, ref strSaveReportData, "\t");
        }

        /// <summary>
        /// Faxes the output file to each entry of the report's fax list, using a CFaxServer set up
        /// with the company's sender details and a cover page. A failed fax only logs, and the loop
        /// goes on to the next number; an empty list or a failed fax-service connection returns
        /// early.
        /// </summary>
        private static void SendFaxes()
        {
            string[] strFaxNums = null;
            string[] strIDs = null;
            string[] strTypes = null;
            string strName = string.Empty;
            string strSenderName = string.Empty;
            string strSubject = string.Empty;
            string strNote = string.Empty;
            string strSenderCompany = string.Empty;
            string strSenderPhone = string.Empty;
            string strSenderFax = string.Empty;
            string strSenderDialOut = string.Empty;
            string strOptions = string.Empty;
            string strData = string.Empty;
            string strRptTitle = string.Empty;
            int iFaxCount = 0;

            try
            {
                // The three arrays come back 1-based with index 0 unused, so the loop below runs
                // from 1 to iFaxCount.
                iFaxCount = BuildFaxList(ref strFaxNums, ref strIDs, ref strTypes);
                if (iFaxCount == 0)
                {
                    return;
                }

                // If Init does not return S_OK, the code logs one connection event and returns; no
                // per-recipient events are written.
                CFaxServer objFaxServer = new CFaxServer();
                if (objFaxServer.Init() != enumMBFaxSrv.S_OK)
                {
                    CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Could not connect to fax services");
                    objFaxServer = null;
                    return;
                }

                // get the company name and address
                strOptions = "cmpnme,phnnum,faxnum,dilout";
                // The cmpany row is read with an empty key, and its four fields are split on tabs
                // in the order given in strOptions.
                strData = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "cmpany", strOptions, "", "");
                strSenderCompany = MBString.Str_Nxt_Str(1, ref strData, "\t");
                strSenderPhone = MBString.Str_Nxt_Str(1, ref strData, "\t");
                strSenderFax = MBString.Str_Nxt_Str(1, ref strData, "\t");
                strSenderDialOut = MBString.Str_Nxt_Str(1, ref strData, "\t");

                // The sender name is looked up in msctbl by a key made of "FAXSENDER" plus the
                // user ID, padded to width 30 and uppercased. For user "supervisor" that is the 19
                // characters "FAXSENDERSUPERVISOR" padded out to 30.
                strOptions = MBString.Str_Pad_Wrd("FAXSENDER" + GlobalValues.strUserID, 30).ToUpper();
                strSenderName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "msctbl", "dtalin", strOptions, "dtanme");
                strData = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "rptscd", "subjct,ntetxt", GlobalValues.strReportRecord, "recnum");
                strSubject = MBString.Str_Nxt_Str(1, ref strData, "\t");
                strNote = strData;

                strRptTitle = GlobalValues.RepTtl;
                if (strRptTitle.IndexOf("~") > -1)
                {
                    strRptTitle = strRptTitle.Substring(0, strRptTitle.IndexOf("~"));
                }
                Frm_Sara.DefInstance.lbl_Activity.Text = "Faxing " + strRptTitle;
                Frm_Sara.DefInstance.lbl_Activity.Refresh();
                Frm_Sara.DefInstance.lbl_ProgressTitle.Visible = true;
                Frm_Sara.DefInstance.lbl_ProgressTitle.Refresh();
                for (int i = 1; i <= iFaxCount; i++)
                {
                    Frm_Sara.DefInstance.lbl_Progress.Text = i.ToString() + " of " + iFaxCount.ToString();
                    Frm_Sara.DefInstance.lbl_Progress.Refresh();
                    // DoEvents lets the form process pending messages, so the new progress text
                    // shows before the next fax is sent.
                    System.Windows.Forms.Application.DoEvents();
                    switch (strTypes[i].ToUpper())
                    {
                        case "V":
                            strName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "actpay", "vndnme", strIDs[i], "recnum");
                            break;
                        case "C":
                            strName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "reccln", "clnnme", strIDs[i], "recnum");
                            break;
                        case "E":
                            strName = CBFunctions.Dbs_Get_Fld(DataFunctions.GetDataPath(), "employ", "fulfst", strIDs[i], "recnum");
                            break;
                    }

                    // The job name pairs the recipient with the display title; a vendor named
                    // "North Yard" and the title "Cost" give "North Yard - Cost".
                    string strSendFaxJob = strName + " - " + strRptTitle;
                    objFaxServer.JobName = strSendFaxJob;

                    objFaxServer.CoverMessage = strNote;
                    objFaxServer.CoverSubject = strSubject;
                    objFaxServer.CoverRecipient = strName;

                    // cover page template file name
                    string strTemplatePath = PathHelper.StripRoot(PathHelper.SMBFaxFile, true);
                    objFaxServer.CoverTemplate = strTemplatePath;
                    objFaxServer.SendCoverPage = true;

                    objFaxServer.SenderName = strSenderName;
                    objFaxServer.SenderFax = strSenderFax;
                    objFaxServer.SenderCompany = strSenderCompany;
                    objFaxServer.SenderPhone = strSenderPhone;
                    objFaxServer.DialAccessNumber = strSenderDialOut;

                    // Dashes are stripped before dialing, so "555-0100" is sent as "5550100". The
                    // log lines below keep the number as stored.
                    string strFaxNum = strFaxNums[i].Replace("-", "");//changed for new fax dialer
                    // gstrKillFile2 is passed by ref, so SendFax is allowed to change the global
                    // file name that later faxes use.
                    if (objFaxServer.SendFax(ref GlobalValues.gstrKillFile2, strFaxNum) != enumMBFaxSrv.S_OK)
                    {
                        CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Fax send failed to " + strName + " at fax number " + strFaxNums[i]);
                    }
                    else
                    {
                        CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Report faxed to " + strName + " at fax number " + strFaxNums[i]);
                    }
                }
                objFaxServer = null;
            }
            catch (Exception exc)
            {
                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Error in SendFaxes. " + exc.Message);
                Module13.Close_Program();
            }
        }

        /// <summary>
        /// Queries faxlst for the current report record and returns the row count, filling three
        /// parallel 1-based arrays with entity ID, entity type and fax number. Each row grows every
        /// array by one slot and copies the old contents, so after three rows each array has length
        /// 4 with slots 1 to 3 filled. Zero rows leave the arrays as passed in and return 0; an
        /// exception logs, calls Close_Program and also returns 0.
        /// </summary>
        private static int BuildFaxList(ref string[] astrFaxNums, ref string[] astrIDs, ref string[] astrTypes)
        {
            string strOptions = string.Empty;
            string strSQL = string.Empty;
            int hQuery = 0;
            int numRecords = 0;
            int iResult = 0;
            int iFaxNbr = 0;

            try
            {
                strOptions = "ent_id,enttyp,faxnum";
                strSQL = "SELECT " + strOptions + " FROM faxlst WHERE rpt_id = " + GlobalValues.strReportRecord;
                int[] lFieldLen = new int[2];
                string[] strData = new string[4];
                string[] strType = new string[2];
                // strData receives the current row's fields at indexes 1 to 3, in the order of
                // strOptions. A zero result means there is no row, and the loop does not run.
                iResult = CBFunctions.Dbs_Opn_Qry(0, DataFunctions.GetDataPath(), strSQL, strData, ref strOptions, ref hQuery, ref lFieldLen, ref strType, ref numRecords);
                while (iResult != 0)
                {
                    iFaxNbr = iFaxNbr + 1;

                    string[] temp_strFaxNums = new string[iFaxNbr + 1];
                    if (astrFaxNums != null)
                    {
                        System.Array.Copy(astrFaxNums, temp_strFaxNums, Math.Min(astrFaxNums.Length, temp_strFaxNums.Length));
                    }
                    astrFaxNums = temp_strFaxNums;

                    string[] temp_astrIDs = new string[iFaxNbr + 1];
                    if (astrIDs != null)
                    {
                        System.Array.Copy(astrIDs, temp_astrIDs, Math.Min(astrIDs.Length, temp_astrIDs.Length));
                    }
                    astrIDs = temp_astrIDs;

                    string[] temp_astrTypes = new string[iFaxNbr + 1];
                    if (astrTypes != null)
                    {
                        System.Array.Copy(astrTypes, temp_astrTypes, Math.Min(astrTypes.Length, temp_astrTypes.Length));
                    }
                    astrTypes = temp_astrTypes;

                    astrIDs[iFaxNbr] = strData[1];
                    astrTypes[iFaxNbr] = strData[2];
                    astrFaxNums[iFaxNbr] = strData[3];

                    // Each call refills strData with the next row and returns zero when no rows
                    // remain; the query handle is then closed before the count is returned.
                    iResult = CBFunctions.Dbs_Nxt_Qry(0, strData, strOptions, hQuery, lFieldLen, strType);
                }
                iResult = CBFunctions.Dbs_Cls_Qry(ref hQuery, strType);
                return iFaxNbr;
            }
            catch (Exception exc)
            {
                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Error in BuildFaxList. " + exc.Message);
                Module13.Close_Program();
            }

            return 0;
        }

        /// <summary>
        /// Removes the rows of the given distribution table whose rpt_id equals strRecordID, by
        /// building the selecting SQL text from the two arguments.
        /// </summary>
        private static void Delete_Dist_List(string strTableName, string strRecordID)
        {
            CBFunctions.Dbs_Qry_Del(DataFunctions.GetDataPath(), strTableName, "SELECT ent_id FROM " + strTableName + " WHERE rpt_id = " + strRecordID);
        }

        /// <summary>
        /// Decodes the single argument into report record, data path and user ID. The format is one
        /// leading character, then fields separated by "&lt;?&gt;", with "&lt;_&gt;" standing for a
        /// space; "&lt;42&lt;?&gt;X&lt;?&gt;user1" gives record "42", UNC part "X" and user
        /// "user1". Any exception sets gblnStopReport, logs and calls Close_Program.
        /// </summary>
        private static void ParseCommandLine(string strCommandLine)
        {
            string strTempPath = string.Empty;

            // Get the parameters from the command line
            try
            {
                strTempPath = strCommandLine;
                strTempPath = strTempPath.Substring(1);//run Substring(1) to get rid of the leading "<"

                strTempPath = strTempPath.Replace("<_>", " ");
                GlobalValues.strReportRecord = MBString.Str_Nxt_Str(1, ref strTempPath, "<?>");
                string UNCPathToDBF = MBString.Str_Nxt_Str(1, ref strTempPath, "<?>");//this is the UNC path to the .dbf .. e.g. \\machinename\drivename\
                // Whatever remains after the two reads becomes the user ID.
                GlobalValues.strUserID = strTempPath;

                //build company path from the UNC path
                string strdbfpath = Utilities.GetDataPathFromUNC(UNCPathToDBF); //e.g. R:\DATA\

                // A path ending in two backslashes loses one, and the next step gives any path a
                // single trailing backslash, so "C:\DATA\\" and "C:\DATA" both become "C:\DATA\".
                if (strdbfpath.EndsWith(@"\\"))//in SB there is a shortcut with the standard datapath, "C:\ACCPAC\AW\DATA\"  with a UNC reference at the end "\\SERVERNAME\C"
                {
                    strdbfpath = strdbfpath.Substring(0, strdbfpath.Length - 1);
                }

                if (!strdbfpath.EndsWith(@"\"))
                {
                    strdbfpath = strdbfpath + @"\";
                }

                // The normalized path goes to both GlobalValues.strCompanyPath and DataFunctions,
                // so the two hold the same form.
                GlobalValues.strCompanyPath = strdbfpath;
                DataFunctions.SetDataPath(strdbfpath);
                // DataDrive is the first two characters of the resolved path, such as "C:". A path
                // shorter than two characters throws and reaches the catch.
                PathHelper.DataDrive = strdbfpath.Substring(0, 2);
            }
            catch (Exception exc)
            {
                // gblnStopReport is set before logging, so any later check of the flag sees the
                // run as stopped.
                GlobalValues.gblnStopReport = true;
                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Error in ParseCommandLine: " + exc.Message);
                Module13.Close_Program();
            }
        }

        /// <summary>
        /// Resets the report-building globals to empty strings, zeros and cleared arrays, then
        /// removes the files named by gstrKillFile and gstrKillFile2. Null arrays and lists are
        /// skipped rather than created. Any exception logs and calls Close_Program.
        /// </summary>
        private static void Clear_Report_Variables()
        {
            try
            {
                // Clear Strings
                // ~~~~~~~~~~~~~
                GlobalValues.RepQry = "";
                GlobalValues.RptSql = "";
                GlobalValues.RepGrp = "";
                GlobalValues.RepSrt = "";
                GlobalValues.RepWhr = "";
                GlobalValues.RepFld = "";
                GlobalValues.RepClc = "";
                GlobalValues.FrmClc = "";
                // Clear Strings
                GlobalValues.VarLst = "";
                GlobalValues.RptClcNme = "";
                GlobalValues.RptNoTtl = "";
                GlobalValues.ClcSnd = "";
                GlobalValues.ClcRtn = "";
                GlobalValues.RptHdr = "";
                GlobalValues.RptFnm = "";
                GlobalValues.GlbFld = "";
                // Clear Integers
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
                // Clear Single
                GlobalValues.PgeWdt = 0.0f;
                GlobalValues.PgeHgt = 0.0f;
                // Clear arrays
                if (GlobalValues.ObjDta != null)
                {
                    // Clear empties the collection, while Array.Clear below keeps each array's
                    // length and only resets its elements to their default values.
                    GlobalValues.ObjDta.Clear();
                }

                if (GlobalValues.GlbDta != null)
                {
                    System.Array.Clear(GlobalValues.GlbDta, 0, GlobalValues.GlbDta.Length);
                }

                if (GlobalValues.ClcLst != null)
                {
                    System.Array.Clear(GlobalValues.ClcLst, 0, GlobalValues.ClcLst.Length);
                }

                if (GlobalValues.ClcTtl != null)
                {
                    System.Array.Clear(GlobalValues.ClcTtl, 0, GlobalValues.ClcTtl.Length);
                }

                if (GlobalValues.NonTtl != null)
                {
                    System.Array.Clear(GlobalValues.NonTtl, 0, GlobalValues.NonTtl.Length);
                }

                if (GlobalValues.VarDta != null)
                {
                    System.Array.Clear(GlobalValues.VarDta, 0, GlobalValues.VarDta.Length);
                }
                // Delete File
                MBFile.Fil_Kil_Fle(GlobalValues.gstrKillFile);
                // gstrKillFile2 is the file later attached to email and sent as fax, so it is
                // removed here before the report produces its output.
                MBFile.Fil_Kil_Fle(GlobalValues.gstrKillFile2);
            }
            catch (Exception exc)
            {
                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Error while clearing variables. " + exc.Message);
                Module13.Close_Program();
            }
        }

        /// <summary>
        /// Scans the installed printers for one whose uppercased name equals the fixed name in the
        /// code, so the match ignores case but must otherwise be exact. The result is false unless
        /// a match is found; an error while enumerating logs and calls Close_Program.
        /// </summary>
        private static bool PDFDriverAvailable()
        {
            bool returnValue = false;
            try
            {
                for (int intCpt = 0; intCpt <= PrinterSettings.InstalledPrinters.Count - 1; intCpt++)
                {
                    if (PrinterSettings.InstalledPrinters[intCpt].ToUpper().Equals("SAGE 100 CONTRACTOR PDF EXPORT"))
                    {
                        returnValue = true;
                        break;
                    }
                }

            }
            catch (Exception exc)
            {
                CEventHandler.AddEvent(Event_Types.ReportCustomErrorMsg, "Error while checking for PDF driver. " + exc.Message);
                Module13.Close_Program();
            }
            return returnValue;
        }

        /// <summary>
        /// Patches the form design and report definition files named in the rptscd data for
        /// deprecated contact fields. The value read first is used as the report name for
        /// GetReportPath; the value read after skipping fields is the form design name. The bare
        /// catch ignores any failure, including a missing file, and the report proceeds.
        /// </summary>
        private static void FixContactDeprecatedFields(string ReportData)
        {
            try
            {
                ContactFieldsReplacement rep = new ContactFieldsReplacement();

                string ReportTitle = MBString.Str_Nxt_Stx(ref ReportData, "\t");
                MBString.Str_Nxt_Str(3, ref ReportData, "\t");
                string FormDesign = MBString.Str_Nxt_Stx(ref ReportData, "\t");
                rep.FixFormDesign(PathHelper.GetReportFormPath(FormDesign));

                string rpf = PathHelper.GetReportPath(ReportTitle);
                string dir = System.IO.Path.GetDirectoryName(rpf);

                // FixRPF receives the report path's folder with a trailing backslash, plus the
                // report name.
                rep.FixRPF(dir + @"\", ReportTitle);
            }
            catch { }
        }
        #region SCAConnector
        /// <summary>
        /// Returns false for a parameter key that has no value in the parsed arguments and names
        /// that key in missingElement. A true result needs all 62 keys from InitSCAParams to be
        /// present.
        /// </summary>
        private static bool IsValidCommandLine(Arguments CommandLine, Dictionary<string, string> SCAParams, out string missingElement)
        {
            missingElement = string.Empty;
            foreach (KeyValuePair<string, string> Param in SCAParams)
            {
                if (CommandLine[Param.Key] == null)
                {
                    missingElement = Param.Key;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Lists every named argument an SCA run needs, 62 keys in all: four paths, 13 criteria
        /// with four parts each, five checks and the selected option. Values start null and are
        /// filled by PopulateSCAParams.
        /// </summary>
        private static Dictionary<string, string> InitSCAParams()
        {
            Dictionary<string, string> SCAParams = new Dictionary<string, string>();
            SCAParams.Add("FormDesign", null);
            SCAParams.Add("ReportPath", null);
            SCAParams.Add("DataPath", null);
            SCAParams.Add("OutputPath", null);
            SCAParams.Add("Criteria1Datafield", null);
            SCAParams.Add("Criteria1ComparisonOperator", null);
            SCAParams.Add("Criteria1ColumnOneValue", null);
            SCAParams.Add("Criteria1ColumnTwoValue", null);
            SCAParams.Add("Criteria2Datafield", null);
            SCAParams.Add("Criteria2ComparisonOperator", null);
            SCAParams.Add("Criteria2ColumnOneValue", null);
            SCAParams.Add("Criteria2ColumnTwoValue", null);
            SCAParams.Add("Criteria3Datafield", null);
            SCAParams.Add("Criteria3ComparisonOperator", null);
            SCAParams.Add("Criteria3ColumnOneValue", null);
            SCAParams.Add("Criteria3ColumnTwoValue", null);
            SCAParams.Add("Criteria4Datafield", null);
            SCAParams.Add("Criteria4ComparisonOperator", null);
            SCAParams.Add("Criteria4ColumnOneValue", null);
            SCAParams.Add("Criteria4ColumnTwoValue", null);
            SCAParams.Add("Criteria5Datafield", null);
            SCAParams.Add("Criteria5ComparisonOperator", null);
            SCAParams.Add("Criteria5ColumnOneValue", null);
            SCAParams.Add("Criteria5ColumnTwoValue", null);
            SCAParams.Add("Criteria6Datafield", null);
            SCAParams.Add("Criteria6ComparisonOperator", null);
            SCAParams.Add("Criteria6ColumnOneValue", null);
            SCAParams.Add("Criteria6ColumnTwoValue", null);
            SCAParams.Add("Criteria7Datafield", null);
            SCAParams.Add("Criteria7ComparisonOperator", null);
            SCAParams.Add("Criteria7ColumnOneValue", null);
            SCAParams.Add("Criteria7ColumnTwoValue", null);
            SCAParams.Add("Criteria8Datafield", null);
            SCAParams.Add("Criteria8ComparisonOperator", null);
            SCAParams.Add("Criteria8ColumnOneValue", null);
            SCAParams.Add("Criteria8ColumnTwoValue", null);
            SCAParams.Add("Criteria9Datafield", null);
            SCAParams.Add("Criteria9ComparisonOperator", null);
            SCAParams.Add("Criteria9ColumnOneValue", null);
            SCAParams.Add("Criteria9ColumnTwoValue", null);
            SCAParams.Add("Criteria10Datafield", null);
            SCAParams.Add("Criteria10ComparisonOperator", null);
            SCAParams.Add("Criteria10ColumnOneValue", null);
            SCAParams.Add("Criteria10ColumnTwoValue", null);
            SCAParams.Add("Criteria11Datafield", null);
            SCAParams.Add("Criteria11ComparisonOperator", null);
            SCAParams.Add("Criteria11ColumnOneValue", null);
            SCAParams.Add("Criteria11ColumnTwoValue", null);
            SCAParams.Add("Criteria12Datafield", null);
            SCAParams.Add("Criteria12ComparisonOperator", null);
            SCAParams.Add("Criteria12ColumnOneValue", null);
            SCAParams.Add("Criteria12ColumnTwoValue", null);
            SCAParams.Add("Criteria13Datafield", null);
            SCAParams.Add("Criteria13ComparisonOperator", null);
            SCAParams.Add("Criteria13ColumnOneValue", null);
            SCAParams.Add("Criteria13ColumnTwoValue", null);
            SCAParams.Add("Check1", null);
            SCAParams.Add("Check2", null);
            SCAParams.Add("Check3", null);
            SCAParams.Add("Check4", null);
            SCAParams.Add("Check5", null);
            SCAParams.Add("OptionSelected", null);

            return SCAParams;
        }

        /// <summary>
        /// Copies each key's argument value into a temporary dictionary, then clears and refills
        /// SCAParams. Assigning values to SCAParams while enumerating it would invalidate the
        /// enumerator and throw. The same dictionary object is refilled, so Main sees the new
        /// values through the reference it already holds.
        /// </summary>
        private static void PopulateSCAParams(ref Dictionary<string, string> SCAParams, Arguments CommandLine)
        {
            Dictionary<string, string> temp = new Dictionary<string, string>();
            foreach (KeyValuePair<string, string> Element in SCAParams)
            {
                string temp2 = CommandLine[Element.Key];
                temp.Add(Element.Key, temp2);
            }
            SCAParams.Clear();
            foreach (KeyValuePair<string, string> Element in temp)
            {
                SCAParams.Add(Element.Key, Element.Value);
            }
        }
        #endregion
    }
}
