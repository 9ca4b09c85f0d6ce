/*
 * Opens a company database picked in the company list and sends menu, shortcut, query and help
 * selections to their handlers. CompList_DblClick does the opening in a fixed order: close the
 * current company, repoint the shared database singleton, claim license uses, check the company
 * share and data integrity, load company settings and security into static globals, then update
 * the desktop and status labels. The other methods rely on what it leaves in GlobalConstants and
 * the connection singleton, such as IsArchiveCompany, CurUsr, Group and the security flags. Any
 * failed check calls CloseCompany and returns, so a company is never left half open.
 */
using System;
namespace ZalriRix.MasterBuilder.Forms.Main
{
    internal partial class MBMainMenu : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Re-reads the company's archive flag (cmpany.isarch, which company setup writes) into
        /// IsArchiveCompany; 1 means archive.
        /// </summary>
        public void SetArchiveFlag()
        {
            // Only a stored value that Str_Num_Val reads as exactly 1 sets the flag. Any other
            // value clears it.
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                ZalriRix.MasterBuilder.GlobalConstants.IsArchiveCompany = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "cmpany", "isarch", "", "")) == Decimal.One;
            }
        }

        /// <summary>
        /// Checks that a takeoff record exists for the job and that the current user may open it. A
        /// zero job number returns false with no message. The other two failures each show their
        /// own message before returning false.
        /// </summary>
        private bool TakeoffExists(NorveTor.SQL.Connection connection, decimal jobNumber)
        {
            // Zero is the "no job" value. It is rejected before any lookup, so the user sees no
            // error for it.
            if (jobNumber == Decimal.Zero)
                return false;
            if (!ZalriRix.DataAccess.MiddleMan.RecordExists(connection, "ptotkf", jobNumber.ToString(), "recnum"))
            {
                ZalriRix.Messaging.MBMessageBox.mbMsgBox("A takeoff for job number " + jobNumber.ToString() + " was not found.");
                return false;
            }
            // Existence is checked before security, so a missing takeoff is reported as "not
            // found" even for a user with no access to the job.
            if (ZalriRix.DataAccess.JobSecurity.HasAccessToJobRecord(jobNumber))
                return true;
            ZalriRix.Messaging.MBMessageBox.mbMsgBox("You don't have security access to this job.");
            return false;
        }

        /// <summary>
        /// Acts on a help/resource menu choice in one of two ways. Some choices run an action
        /// directly, such as help, a form, the log viewer or a license command. The others only
        /// pick a URL template, which the code after the switch fills in and opens. A menu2/menu3
        /// pair with no matching case leaves str2 empty, so nothing happens.
        /// </summary>
        private void RunResource(int menu2, int menu3)
        {
            string str1 = string.Empty;
            string str2 = string.Empty;
            switch (menu2)
            {
                case 1:
                    // The break inside the using leaves the switch after the help manager is
                    // disposed. str2 stays empty, so no URL is opened.
                    using (ZalriRix.HelpViewer.HelpManager helpManager = new ZalriRix.HelpViewer.HelpManager(new ZalriRix.HelpViewer.HelpSystem?(ZalriRix.HelpViewer.HelpSystem.RalviZo), ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition()))
                    {
                        helpManager.ShowHelp(2660);
                        break;
                    }
                case 2:
                    str2 = this.menuMan.GetURL("99-2-1");
                    break;
                case 3:
                    switch (menu3)
                    {
                        case 1:
                            str2 = this.menuMan.GetURL("99-3-1");
                            break;
                        case 2:
                            str2 = this.menuMan.GetURL("99-3-2");
                            break;
                        case 3:
                            str2 = this.menuMan.GetURL("99-3-3");
                            break;
                        case 4:
                            str2 = this.menuMan.GetURL("99-3-4");
                            break;
                        case 5:
                            str2 = this.menuMan.GetURL("99-3-5");
                            break;
                        case 6:
                            str2 = this.menuMan.GetURL("99-3-6");
                            break;
                        case 7:
                            str2 = this.menuMan.GetURL("99-3-7");
                            break;
                        case 8:
                            str2 = this.menuMan.GetURL("99-3-8");
                            break;
                        case 9:
                            str2 = this.menuMan.GetURL("99-3-9");
                            break;
                    }
                    break;
                case 4:
                    switch (menu3)
                    {
                        case 1:
                            str2 = this.menuMan.GetURL("99-4-1");
                            break;
                        case 2:
                            str2 = this.menuMan.GetURL("99-4-2");
                            break;
                        case 3:
                            str2 = this.menuMan.GetURL("99-4-3");
                            string copyText1;
                            string copyText2;
                            // The URL is chosen even if registration info can't be read. The
                            // notice and the clipboard copy happen only when GetRegistrationInfo
                            // succeeds.
                            if (ZalriRix.LicensingHelper.ProductRegistration.GetRegistrationInfo(out copyText1, out copyText2))
                            {
                                string text = "The chat window includes a field for your company's account number, which has been placed in your Windows clipboard. When you arrive at the 'Account number' field, press Ctrl + V to paste it into the text box.";
                                // The per-user scrollable message needs an open company database.
                                // With no company open, a plain message box is shown instead.
                                if (ZalriRix.DataAccess.DatabaseConnection.singleton.Database != null)
                                {
                                    using (ZalriRix.Messaging.ScrollableMessage scrollableMessage = new ZalriRix.Messaging.ScrollableMessage(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName, ZalriRix.DataAccess.DatabaseConnection.singleton.Database, ZalriRix.MasterBuilder.GlobalConstants.dpiFactor))
                                    {
                                        // The sid is made per user by adding the upper-cased
                                        // current user name, so each user's state for this message
                                        // is kept apart.
                                        string sid = "LiveChatAcctNumCopied-" + ZalriRix.MasterBuilder.GlobalConstants.CurUsr.ToUpper();
                                        scrollableMessage.Show(text, false, 0, true, sid);
                                    }
                                }
                                else
                                    ZalriRix.Messaging.MBMessageBox.mbMsgBox(text, 64);
                                // The account text is copied only after the notice is closed,
                                // since both message calls above are modal.
                                System.Windows.Forms.Clipboard.SetText(copyText1);
                            }
                            break;
                        case 4:
                            str2 = this.menuMan.GetURL("99-4-4");
                            break;
                        case 5:
                            str2 = this.menuMan.GetURL("99-4-5");
                            break;
                    }
                    break;
                case 5:
                    switch (menu3)
                    {
                        case 1:
                            str2 = this.menuMan.GetURL("99-5-1");
                            break;
                        case 2:
                            // Opens the log viewer directly. No URL is set, so the method ends
                            // after the switch.
                            this.OpenLogViewer();
                            break;
                    }
                    break;
                case 6:
                    str2 = this.menuMan.GetURL("99-6-1");
                    break;
                case 7:
                    str2 = this.menuMan.GetURL("99-7-1");
                    break;
                case 8:
                    str2 = this.menuMan.GetURL("99-8-1");
                    break;
                case 9:
                    str2 = this.menuMan.GetURL("99-9-1");
                    break;
                case 11:
                    str2 = this.menuMan.GetURL("99-11-1");
                    break;
                case 12:
                    // Choices 12, 13, 14 and 20 show forms or run license commands, and they leave
                    // str2 empty.
                    PEPOptIn form = new PEPOptIn();
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(form, 1);
                    form = null;
                    break;
                case 13:
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(AboutVELNENIX.DefInstance, 1);
                    break;
                case 14:
                    switch (menu3)
                    {
                        case 1:
                            this.ViewIpmMessages(false);
                            break;
                        case 2:
                            using (IPMSettings ipmSettings = new IPMSettings())
                            {
                                // Preferences are saved and messages fetched again only after the
                                // settings form closes. Invalidating the button then repaints it
                                // with the new message state.
                                ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(ipmSettings, 1);
                                ZalriRix.MasterBuilder.SageInProductMessaging.Controller.UpdatePreferences();
                                ZalriRix.MasterBuilder.SageInProductMessaging.Controller.GetMessages();
                                this.btnMessages.Invalidate();
                            }
                            break;
                    }
                    break;
                case 20:
                    switch (menu3)
                    {
                        case 0:
                            this.CheckOutLicenseUse();
                            break;
                        case 1:
                            this.CheckInLicenseUse();
                            break;
                        case 2:
                            this.ChangeLicenseServer();
                            break;
                    }
                    break;
            }
            // Only URL-bearing choices continue past this point.
            if (!(str2 != string.Empty))
                return;
            // Fills the template with the running assembly's file version, major and minor joined
            // by an underscore. For example, a file version of 21.3 turns "xx_xx" into "21_3".
            int majorVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMajorPart;
            int minorVersion = System.Diagnostics.FileVersionInfo.GetVersionInfo(System.Reflection.Assembly.GetExecutingAssembly().Location).FileMinorPart;
            str2 = str2.Replace("xx_xx", majorVersion.ToString() + "_" + minorVersion.ToString());
            // "YY" becomes "CA" for the Canada edition and "US" for every other edition.
            str2 = str2.Replace("YY", ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada ? "CA" : "US");
            // Opens the finished URL with the shell "Open" verb, so it goes to whatever handler
            // the system has registered for it.
            ZalriRix.MasterBuilder.GlobalConstants.ShellExecute(0, "Open", str2, "", "", 0);
        }

        /// <summary>
        /// Runs a desktop shortcut's menu key. It stops silently if the user's group may not use
        /// that menu selection. Report keys that need nothing special are sent straight to report
        /// printing, and everything else goes to Run_Mnu.
        /// </summary>
        private void RunMenuRef(string key, string jobRef, int id)
        {
            int Mn1;
            int Mn2;
            int Mn3;
            // Splits the key into three menu level numbers. These are used both for the group
            // check and for the later dispatch.
            ZalriRix.NumberUtilities.MBNumber.ConvertMenuKeyToLevelValues(key, out Mn1, out Mn2, out Mn3);
            if (!ZalriRix.MasterBuilder.Data.DBFunctions.IsValidMenuSelectionForGroup(Mn1, Mn2, Mn3))
                return;
            if (ZalriRix.StringUtilities.MBString.Str_Ins_Cnt(key, "-") == 3)
            {
                // Saves the two characters after the last dash as the selected report. For
                // example, a key ending in "-03" gives "03".
                ZalriRix.MasterBuilder.GlobalConstants.ReportSelected = key.Substring(key.LastIndexOf("-") + 1, 2);
                if (this.ReportNeedsNothingSpecial(key))
                {
                    ZalriRix.MasterBuilder.GlobalConstants.DlgTxt = "";
                    // DlgDrl works in both directions. It passes the job reference into the report
                    // form, and it comes back as "delete" when the form wants the shortcut
                    // removed. It is cleared afterwards so a later dialog doesn't read a stale
                    // value.
                    ZalriRix.MasterBuilder.GlobalConstants.DlgDrl = jobRef;
                    ZalriRix.MasterBuilder.GlobalConstants.RptMn1 = Mn1;
                    ZalriRix.MasterBuilder.GlobalConstants.RptMn2 = Mn2;
                    ZalriRix.MasterBuilder.GlobalConstants.RptMn3 = Mn3;
                    // Report parameters go through the RptMn1–3 globals, so they must be set
                    // before the form is shown.
                    ZalriRix.MasterBuilder.UIManagement.FormManager.Frm_Shw_Frm(Common.ReportPrinting.DefInstance, 0);
                    if (ZalriRix.MasterBuilder.GlobalConstants.DlgDrl == "delete")
                        this.Desktop1.AutoDeleteShortcut(id, this.bigTab1.GetSelectedTabIndex());
                    ZalriRix.MasterBuilder.GlobalConstants.DlgDrl = string.Empty;
                    return;
                }
            }
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // DoEvents lets the wait cursor appear before the possibly long Run_Mnu call.
            System.Windows.Forms.Application.DoEvents();
            this.Run_Mnu(Mn1, Mn2, Mn3, jobRef);
        }

        /// <summary>
        /// Runs a saved query from a shortcut after checking group access for its menu key. menuKey
        /// must have at least three dash-separated integer parts, or int.Parse fails.
        /// </summary>
        private void RunQuery(string menuRef, string title, string menuKey, int id)
        {
            using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
            {
                string[] strArray = menuKey.Split('-');
                // The bitwise complement is zero only for -1, so -1 is the only Dbs_Vfy_Grp result
                // that lets the query run. For example, ~(-1) = 0 continues, while ~0 = -1 and ~1
                // = -2 both return.
                if (~ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Vfy_Grp(connection, int.Parse(strArray[0]), int.Parse(strArray[1]), int.Parse(strArray[2])) != 0)
                    return;
            }
            // The default Queries instance is disposed when this block ends. Its DeleteShortcut
            // result is read before that, to decide whether to remove the shortcut that launched
            // it.
            using (ZalriRix.MasterBuilder.Forms.Common.Queries defInstance = ZalriRix.MasterBuilder.Forms.Common.Queries.DefInstance)
            {
                defInstance.EnableDrillDownFromShortCut();
                defInstance.RunTheQuery(menuRef, title);
                if (!defInstance.DeleteShortcut)
                    return;
                this.Desktop1.AutoDeleteShortcut(id, this.bigTab1.GetSelectedTabIndex());
            }
        }

        /// <summary>
        /// Keys under "3-4-" or "5-2-4-" return false, which sends them to Run_Mnu instead of
        /// straight to report printing. All other keys return true.
        /// </summary>
        private bool ReportNeedsNothingSpecial(string key)
        {
            if (key.StartsWith("3-4-") || key.StartsWith("5-2-4-"))
                return false;
            return true;
        }

        /// <summary>
        /// Opens the company selected in the company list and sets up all per-company global state.
        /// Every failure path closes the company, so later code can assume a fully initialized
        /// company or none at all.
        /// </summary>
        public void CompList_DblClick()
        {
            using (new ZalriRix.Messaging.WaitCursor(null))
            {
                string str1 = string.Empty;
                int num2 = 0;
                System.Text.StringBuilder stringBuilder1 = new System.Text.StringBuilder();
                stringBuilder1.Append(string.Empty);
                int num3 = 0;
                string str2 = string.Empty;
                string str5 = string.Empty;
                // Clears the archive, warning and corruption flags so values from the last company
                // can't carry over if this open stops early.
                ZalriRix.MasterBuilder.GlobalConstants.DontShowArchiveWarning = false;
                ZalriRix.MasterBuilder.GlobalConstants.IsArchiveCompany = false;
                ZalriRix.MasterBuilder.GlobalConstants.IsCorruptedDatabase = false;
                // With no selection the method does nothing, and the current company stays open.
                if (ZalriRix.MasterBuilder.Forms.Main.CompanyList.DefInstance.CompList.SelectedIndex > -1)
                {
                    // Checks a separate, short-lived database handle before anything is closed. A
                    // company whose creation copy never finished is refused.
                    using (NorveTor.SQL.Database database = ZalriRix.DataAccess.DatabaseConnection.Server.GetDatabase(ZalriRix.MasterBuilder.Forms.Main.CompanyList.DefInstance.CompList.SelectedItem.ToString()))
                    {
                        if (NorveTor.Database.Database_Extensions.IsCopyInProgress(database))
                        {
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox(ZalriRix.MasterBuilder.AppInit.GateKeeper.FullProdName + " encountered a problem when creating this company, and it cannot be used.");
                            this.CloseCompany();
                            return;
                        }
                    }
                    // If the user cancels closing open forms, the method stops, and the current
                    // company and its licenses stay in place.
                    if (ZalriRix.MasterBuilder.UIManagement.FormManager.CancelClosingOpenForms())
                        return;
                    this.CloseCompany();
                    // License uses are released before the database is switched and requested
                    // again later. A failure between these steps leaves no uses held.
                    ZalriRix.MasterBuilder.AppInit.LicenseManagement.ReleaseUses();
                    // From here on, every call that uses the singleton works against the new
                    // company.
                    ZalriRix.DataAccess.DatabaseConnection.singleton.Database = ZalriRix.DataAccess.DatabaseConnection.Server.GetDatabase(ZalriRix.MasterBuilder.Forms.Main.CompanyList.DefInstance.CompList.Text);
                    Sage.ApplicationTelemetry.AppTel.DatabaseLoginName = ZalriRix.DataAccess.DatabaseConnection.Server.UserName;
                    Sage.ApplicationTelemetry.AppTel.ClientId = ZalriRix.LicensingHelper.Information.ClientId;
                    using (NorveTor.SQL.Connection connection = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.CreateConnection())
                    {
                        // The supervisor flag comes from the list form's checkbox. It is not read
                        // from the database.
                        ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor = ZalriRix.MasterBuilder.Forms.Main.CompanyList.DefInstance.chkAdministratorRights.Checked;
                        if (ZalriRix.MasterBuilder.Forms.Main.CompanyList.DefInstance.chkExclusiveAccess.Checked)
                            ZalriRix.DataAccess.DatabaseConnection.singleton.Database.SetExclusiveAccess();
                        else
                            ZalriRix.DataAccess.DatabaseConnection.singleton.Database.ClearExlusiveAccess();
                        // Refills the supervisor list from users marked as company administrators,
                        // sorted by name. It is cleared first so names from the last company are
                        // removed.
                        ZalriRix.BusinessLogic.Security.Supervisors.Clear();
                        using (NorveTor.SQL.Command command = connection.CreateCommand())
                        {
                            using (NorveTor.SQL.Reader reader = command.ExecuteQuery("SELECT [usrnme] FROM [dbo].[usrlst] WHERE [cmpadm] = N'Y' ORDER BY [usrnme]"))
                            {
                                if (reader.HasRows)
                                {
                                    while (reader.Read())
                                        ZalriRix.BusinessLogic.Security.Supervisors.Add(reader.GetString(0));
                                }
                            }
                        }
                        try
                        {
                            // If RequestUses returns false, the company is closed. A communication
                            // failure with the license service is logged and reported, and it has
                            // the same result.
                            if (!ZalriRix.MasterBuilder.AppInit.LicenseManagement.RequestUses())
                            {
                                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                                this.CloseCompany();
                                return;
                            }
                        }
                        catch (Sage.ServiceModel.CommunicationFailureException ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex, "", "");
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox(ZalriRix.MasterBuilder.AppInit.LicenseManagement.GetCommunicationFailureMessageText());
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            this.CloseCompany();
                            return;
                        }
                        ZalriRix.PathUtilities.PathHelper.CompanyShareName = ZalriRix.DataAccess.MiddleMan.GetCompanyShareName(ZalriRix.DataAccess.DatabaseConnection.Server, ZalriRix.MasterBuilder.Forms.Main.CompanyList.DefInstance.CompList.SelectedItem.ToString());
                        try
                        {
                            // Listing the share's files checks that the company share can be
                            // reached. An IOException shows the share name and the error text,
                            // then closes the company.
                            System.IO.Directory.GetFiles(ZalriRix.PathUtilities.PathHelper.CompanyShareName);
                        }
                        catch (System.IO.IOException ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex, "", "");
                            // In the format string, {0} is a line break used three times, {1} is
                            // the share name and {2} is the exception message.
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox(string.Format("Failed to connect to the network resource '{1}'.{0}{0}{0}{2}", Environment.NewLine, PathUtilities.PathHelper.CompanyShareName, ex.Message));
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                            this.CloseCompany();
                            return;
                        }
                        // A false result from the corruption check resets the desktop to the
                        // default color and closes the company.
                        if (!this.MessageForDatabaseCorruption(connection))
                        {
                            this.SetCompanyDesktopColor(ZalriRix.MasterBuilder.GlobalConstants.DefaultCompanyBackgroundColor);
                            this.CloseCompany();
                            return;
                        }
                        this.MessageForUnableToCheckDataIntegrity();
                        if (ZalriRix.MasterBuilder.GlobalConstants.UsePrinterCaching)
                            ZalriRix.MasterBuilder.CodePort.Controls.PrinterSet.GetInst().Populate();
                        // User folders are created, moved and initialized, and shortcut maps
                        // updated, before any company settings are read.
                        ZalriRix.PathUtilities.PathHelper.EnsureAppDataPathsExist(ZalriRix.MasterBuilder.GlobalConstants.CurUsr);
                        ZalriRix.PathUtilities.FolderStructureManager.MoveFolderStructure(ZalriRix.MasterBuilder.GlobalConstants.CurUsr);
                        this.UpdateDesktopShortCutUserMaps(ZalriRix.MasterBuilder.GlobalConstants.CurUsr);
                        ZalriRix.PathUtilities.FolderStructureManager.InitializeUserFiles(ZalriRix.MasterBuilder.GlobalConstants.CurUsr);
                        ZalriRix.DataAccess.MiddleMan.LoadStaticColumnProperties(connection);
                        ZalriRix.DataAccess.MiddleMan.LoadStaticFieldProperties(ZalriRix.DataAccess.DatabaseConnection.singleton.Database);
                        // Reads four tab-separated dbprps fields in the order isarch, oneise,
                        // issmpl, dshbrd. Each Str_Nxt_Stx call takes the next field from Field1
                        // through ref, so the order of the calls must match the column list.
                        string Field1 = ZalriRix.DataAccess.MiddleMan.GetField(connection, "dbprps", "isarch,oneise,issmpl,dshbrd", "", "");
                        bool flag1 = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Field1, "\t")) == Decimal.One;
                        bool flag2 = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Field1, "\t")) == Decimal.One;
                        bool flag3 = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Field1, "\t")) == Decimal.One;
                        string str6 = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Field1, "\t");
                        // Gets the company color string and a number (rccgrp). The number is later
                        // matched against the user's groups for posting reminders. Zero turns the
                        // reminders off.
                        string Field2 = ZalriRix.DataAccess.MiddleMan.GetField(connection, "cmpany", "cmpclr,rccgrp", "", "");
                        string DBColor = ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Field2, "\t");
                        int num5 = (int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref Field2, "\t"));
                        if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == ZalriRix.BusinessLogic.ProductEdition.Canada)
                            ZalriRix.BusinessLogic.Date.SetCompanyCanadaDateFormat();
                        ZalriRix.MasterBuilder.Data.DBFunctions.GetUserSecurityGroups(connection);
                        // Ledger properties are filled through ref arguments into shared static
                        // fields. They are loaded after security groups.
                        ZalriRix.BusinessLogic.LedgerSetup.GetLedgerSetUp(connection, ref ZalriRix.BusinessLogic.LedgerProps.LgrDed, ref ZalriRix.BusinessLogic.LedgerProps.FiscalYearEnd, ref ZalriRix.BusinessLogic.LedgerProps.DefaultPeriod, ref ZalriRix.BusinessLogic.LedgerProps.VerifyPeriod, ref ZalriRix.BusinessLogic.LedgerProps.RequireCostTypeOnExpenseAccount, ref ZalriRix.BusinessLogic.LedgerProps.RequireUseTaxExpensePostingAccounts);
                        // The archive flag from dbprps takes effect here. The checks below for the
                        // archive reminder, posting reminders and PEP run depend on it.
                        ZalriRix.MasterBuilder.GlobalConstants.IsArchiveCompany = flag1;
                        ZalriRix.MasterBuilder.GlobalConstants.UsePeriodSetFromDate = ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.DataAccess.MiddleMan.GetField(connection, "lgrset", "prddte", "", "")) == Decimal.One;
                        // Settings in the misc-data table are looked up by a name padded to 150
                        // characters and upper-cased. Names are stored that way, so both steps are
                        // needed for a match.
                        string str7 = ZalriRix.StringUtilities.MBString.Str_Pad_Wrd("HiddenSystemReports", 150, false).ToUpper();
                        ZalriRix.MasterBuilder.GlobalConstants.HiddenSystemReports.Clear();
                        string str8 = ZalriRix.DataAccess.MiddleMan.GetField(connection, "mscdta", "dtalin", str7, "dtanme");
                        // Each Str_Nxt_Stx call takes the next pipe-separated entry off str8, and
                        // the loop ends when the string is used up. A missing value adds no
                        // entries.
                        while (str8.Length > 0)
                            ZalriRix.MasterBuilder.GlobalConstants.HiddenSystemReports.Add(ZalriRix.StringUtilities.MBString.Str_Nxt_Stx(ref str8, "|"));
                        // A database flagged as corrupt keeps its current desktop color instead of
                        // the company color.
                        if (!ZalriRix.MasterBuilder.GlobalConstants.IsCorruptedDatabase)
                            this.SetCompanyDesktopColor(ZalriRix.MasterBuilder.UIManagement.Drawing.DrawingHelpers.GetCompanyColorFromDBString(DBColor));
                        // The archive reminder appears only when the company's color matches the
                        // default archive color, because the message names that color.
                        if (ZalriRix.MasterBuilder.GlobalConstants.IsArchiveCompany && this.Desktop1.DesktopBackgroundColor == ZalriRix.MasterBuilder.GlobalConstants.DefaultArchiveBackgroundColor)
                            ZalriRix.Messaging.MBMessageBox.mbMsgBox("Reminder: This is not an active company. The " + ZalriRix.MasterBuilder.UIManagement.Drawing.DrawingHelpers.GetKnownColorPrettyPrint(this.Desktop1.DesktopBackgroundColor).ToLower() + " desktop background color indicates that you are in a company archive.");
                        // The menu outline and screen list are built after security groups and the
                        // archive flag are loaded.
                        this.Fill_MenuOutline(connection, true);
                        ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Scr_Lst(connection);
                        // The encryption setting follows the second dbprps flag (oneise).
                        if (flag2)
                            ZalriRix.DataAccess.MiddleMan.SetEncryption(true);
                        else
                            ZalriRix.DataAccess.MiddleMan.SetEncryption(false);
                        // Supervisors are never subject to job-level security. For anyone else,
                        // the allowed job list is loaded only when the database marks them as
                        // restricted.
                        if (!ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor && ZalriRix.DataAccess.JobSecurity.IsUserSubjectToJobLevelSecurity(connection, ZalriRix.MasterBuilder.GlobalConstants.CurUsr))
                        {
                            ZalriRix.MasterBuilder.GlobalConstants.UserSubjectToJobLevelSecurity = true;
                            ZalriRix.DataAccess.JobSecurity.CurrentUser = ZalriRix.MasterBuilder.GlobalConstants.CurUsr;
                            ZalriRix.DataAccess.JobSecurity.PopulateTablesRelatedToJobList();
                            ZalriRix.DataAccess.JobSecurity.PopulateUserJobList(connection);
                        }
                        else
                        {
                            ZalriRix.MasterBuilder.GlobalConstants.UserSubjectToJobLevelSecurity = false;
                            ZalriRix.DataAccess.JobSecurity.UserSubjectToJobSecurity = false;
                        }
                        // GL source security works the same way: it applies only to
                        // non-supervisors in a company that has it for their group. Otherwise it
                        // is switched off.
                        if (!ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor && ZalriRix.DataAccess.GLSourceSecurity.CompanyHasGLSourceSecurityForGroup(connection, false))
                            ZalriRix.DataAccess.GLSourceSecurity.PopulateGLSourceSecurityAccessList(connection, ZalriRix.MasterBuilder.GlobalConstants.Group);
                        else
                            ZalriRix.DataAccess.GLSourceSecurity.UserSubjectToGLSourceSecurity = false;
                        // Payroll restrictions apply only when a payroll admin exists and this
                        // user is marked as restricted. In either other case the flag is cleared.
                        if (ZalriRix.DataAccess.PayrollSecurity.HasPayrollAdmin(connection))
                        {
                            if (ZalriRix.DataAccess.PayrollSecurity.IsUserSubjectToPayrollSecurity(connection, ZalriRix.MasterBuilder.GlobalConstants.CurUsr))
                            {
                                ZalriRix.MasterBuilder.GlobalConstants.UserSubjectToPayrollSecurity = true;
                                ZalriRix.DataAccess.PayrollSecurity.PopulatePayrollTablesRelatedToEmployeeList();
                                ZalriRix.DataAccess.PayrollSecurity.PopulatePayrollTablesRelatedToPayrollRecordList();
                                ZalriRix.DataAccess.PayrollSecurity.PopulateNonRestrictedEmployeeFieldList();
                                ZalriRix.DataAccess.PayrollSecurity.PopulateRestrictedEmployeeList(connection);
                            }
                            else
                                ZalriRix.MasterBuilder.GlobalConstants.UserSubjectToPayrollSecurity = false;
                        }
                        else
                            ZalriRix.MasterBuilder.GlobalConstants.UserSubjectToPayrollSecurity = false;
                        // Subscribes to restricted-employee refresh messages for this company. The
                        // handler is attached after Connect.
                        this._subscriber = ZalriRix.Refresh.RefreshManager.RestrictedEmployeeSubscriptionManager.CreateRestrictedEmployeeSubscriber();
                        this._subscriber.Connect();
                        this._subscriber.MessageReceivedEvent += new System.EventHandler<ZalriRix.Refresh.RefreshManager.RestrictedEmployeeRefreshableObjectUpdateEventArgs>(this.RestrictedEmployeeRefreshSubscriber_MessageReceivedEvent);
                        ZalriRix.MasterBuilder.Utilities.DateFunctions.Dte_Wknd_Off(connection);
                        string str9 = "FrmNote_HideImportantNotes-" + ZalriRix.MasterBuilder.GlobalConstants.CurUsr;
                        // Gets the per-user "hide important notes" setting. A missing value counts
                        // as "False".
                        string Field3 = ZalriRix.DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(str9, 150, false).ToUpper(), "dtanme");
                        if (Field3 == "")
                            Field3 = "False";
                        // "true" and "false" (any letter case) are read directly. Any other text
                        // is parsed as a number, so nonzero means true and "0" means false.
                        ZalriRix.MasterBuilder.GlobalConstants.HideImportantNotesPopUpOnSave = Field3.ToLower().Equals("true") || !Field3.ToLower().Equals("false") && System.Convert.ToBoolean(double.Parse(Field3));
                        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                        // Posting reminders run only for active companies with a reminder group
                        // set. The loop stops at the first of the user's five Group slots whose
                        // first pipe-separated value equals that group number.
                        if (!ZalriRix.MasterBuilder.GlobalConstants.IsArchiveCompany && num5 > 0)
                        {
                            for (int index = 1; index <= 5; ++index)
                            {
                                str5 = ZalriRix.MasterBuilder.GlobalConstants.Group[index];
                                if ((int)ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref str5, "|")) == num5)
                                {
                                    // Dates are placed in the query text between # marks. The
                                    // count shows whether any recurring transaction is due by
                                    // today.
                                    str2 = "Select rcctrn.recnum from rcctrn where rcctrn.trndte <= #" + ZalriRix.DateUtilities.MBDate.CurDte() + "#";
                                    num3 = ZalriRix.DataAccess.MiddleMan.Dbs_Qry_Cnt(connection, str2);
                                    if (num3 > 0)
                                        stringBuilder1 = new System.Text.StringBuilder("Recurring Transactions");
                                    str2 = "Select rccrec.recnum from rccrec where rccrec.nxtdte <= #" + ZalriRix.DateUtilities.MBDate.CurDte() + "#";
                                    num2 = ZalriRix.DataAccess.MiddleMan.Dbs_Qry_Cnt(connection, str2);
                                    if (num2 > 0)
                                    {
                                        if (stringBuilder1.ToString() == "")
                                            stringBuilder1 = new System.Text.StringBuilder("Recurring Receivables");
                                        else
                                            stringBuilder1.Append(";  Recurring Receivables");
                                    }
                                    str2 = "Select rccpay.recnum from rccpay where rccpay.nxtdte <= #" + ZalriRix.DateUtilities.MBDate.CurDte() + "#";
                                    num2 = ZalriRix.DataAccess.MiddleMan.Dbs_Qry_Cnt(connection, str2);
                                    if (num2 > 0)
                                    {
                                        if (stringBuilder1.ToString() == "")
                                            stringBuilder1 = new System.Text.StringBuilder("Recurring Payables");
                                        else
                                            stringBuilder1.Append(";  Recurring Payables");
                                    }
                                    if (ZalriRix.MasterBuilder.Posting.LedgerProcessor.PostingDueRecurringCreditCard())
                                    {
                                        if (stringBuilder1.ToString() == "")
                                            stringBuilder1 = new System.Text.StringBuilder("Recurring Credit Card");
                                        else
                                            stringBuilder1.Append(";  Recurring Credit Card");
                                    }
                                    // Equipment payments count only when the next payment date is
                                    // after 01/01/1753 and no later than today.
                                    str2 = "Select eqpmnt.recnum from eqpmnt where eqpmnt.nxtpay > #01/01/1753# and eqpmnt.nxtpay <= #" + ZalriRix.DateUtilities.MBDate.CurDte() + "#";
                                    num2 = ZalriRix.DataAccess.MiddleMan.Dbs_Qry_Cnt(connection, str2);
                                    if (num2 > 0)
                                    {
                                        if (stringBuilder1.ToString() == "")
                                            stringBuilder1 = new System.Text.StringBuilder("Equipment Payments");
                                        else
                                            stringBuilder1.Append(";  Equipment Payments");
                                    }
                                    if (stringBuilder1.ToString() != "")
                                    {
                                        str1 = "Reminder: Transactions are due for posting in the following options: \r" + stringBuilder1.ToString() + ".";
                                        ZalriRix.Messaging.MBMessageBox.mbMsgBox(str1, 64, "");
                                        // Both branches break out of the group loop, so a matching
                                        // group is checked only once, whether or not anything is
                                        // due.
                                        break;
                                    }
                                    break;
                                }
                            }
                        }
                        this.HandleWarningForSaamNotRunning(connection);
                        this.HandleWarningForDuplicateLinkNumbersInLedger(connection);
                        this.btnDashboard.Enabled = true;
                        this.btnCalendar.Enabled = true;
                        this.btnCalc.Enabled = true;
                        // A pending dashboard override saves the auto-launch setting once and is
                        // then cleared.
                        if (this.isDashboardOverride)
                            this.SaveAutoLaunch();
                        this.isDashboardOverride = false;
                        string str10 = "DSHBRDLOAD" + ZalriRix.MasterBuilder.GlobalConstants.CurUsr;
                        // Reads the per-user dashboard auto-launch setting. The checkbox is ticked
                        // only for "TRUE", but an empty value also counts as allowed below.
                        string str11 = ZalriRix.DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(str10, 150, false).ToUpper(), "DtaNme").ToUpper();
                        this.chkAutoLaunch.Checked = str11 == "TRUE";
                        if (str11.Length == 0 || str11 == "TRUE")
                        {
                            // Supervisors get the dashboard unless the company's issmpl flag is
                            // set. Non-supervisors need "Executive" in the dashboard field, plus
                            // either a nonzero group check at level 0-0-0 (still subject to that
                            // flag) or their own ALERTSLOAD setting equal to "TRUE".
                            if (ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor)
                            {
                                if (!flag3)
                                    this.DisplayTheDashboard();
                            }
                            else if (str6.IndexOf("Executive") >= 0)
                            {
                                if (ZalriRix.MasterBuilder.Data.DBFunctions.Dbs_Vfy_Grp(connection, 0, 0, 0, true) != 0)
                                {
                                    if (!flag3)
                                        this.DisplayTheDashboard();
                                }
                                else
                                {
                                    string str12 = "ALERTSLOAD" + ZalriRix.MasterBuilder.GlobalConstants.CurUsr;
                                    string str13 = ZalriRix.DataAccess.MiddleMan.GetField(connection, "MscTbl", "DtaLin", ZalriRix.StringUtilities.MBString.Str_Pad_Wrd(str12, 150, false).ToUpper(), "DtaNme").ToUpper();
                                    if (str13 == "TRUE")
                                        this.DisplayTheDashboard();
                                }
                            }
                        }
                        // Doubling "&" makes WinForms show a literal ampersand in the company name
                        // instead of treating it as a mnemonic marker.
                        this.Desktop1.SetCompanyAndUser(ZalriRix.DataAccess.DatabaseConnection.Server, ZalriRix.DataAccess.DatabaseConnection.singleton.Database.Name.Replace("&", "&&"));
                        string userName = ZalriRix.MasterBuilder.GlobalConstants.CurUsr;
                        string databaseName = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.Name.Replace("&", "&&");
                        this.tsLabelCompany.Text = "You are logged in to “" + databaseName + "” as “" + userName + "”";
                        this.lnkCompany.Text = "Change Company/Access";
                        this.SetupDatabaseAdminLink();
                        Sage.ApplicationTelemetry.AppTel.CompanyName = ZalriRix.DataAccess.DatabaseConnection.singleton.Database.Name;
                        Sage.ApplicationTelemetry.AppTel.IsParticipant = ZalriRix.FileUtilities.PEPSettingsIO.GetPEPSettings().IsParticipant;
                        Sage.ApplicationTelemetry.AppTel.MachineData();
                        // The variance file is recorded through telemetry only when
                        // VarianceFileNeedsToBeSent reports it is needed.
                        if (this.VarianceFileNeedsToBeSent())
                            Sage.ApplicationTelemetry.AppTel.RecordCalcError(this.GetVarianceFileContents(), "", "C:\\agent\\_work\\10\\s\\Library Sets\\VELNENIX\\SelleNor\\Forms\\Main\\MBMainMenu.cs", 3264, "CompList_DblClick");
                        this.tsLabelAdministrator.Visible = ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor;
                        // The access label's joining word follows the administrator state: "and"
                        // for supervisors, "with" for others. The label is shown only under
                        // exclusive access.
                        if (ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor)
                            this.tsLabelAccess.Text = this.tsLabelAccess.Text.Replace("with", "and");
                        else
                            this.tsLabelAccess.Text = this.tsLabelAccess.Text.Replace("and", "with");
                        this.tsLabelAccess.Visible = ZalriRix.DataAccess.DatabaseConnection.singleton.ExclusiveAccess;
                        this.lnkLicenseServer.Visible = false;
                        // The home tab is selected only when the tab control has height.
                        if (this.bigTab1.Height > 0)
                        {
                            this.bigTab1.SelectHomeTab();
                            this.bigTab1.Refresh();
                        }
                        // The PEP routine runs only in non-hosted, non-archive companies other
                        // than "SAMPLE COMPANY" (any letter case), and only when IsTimeToUpdatePEP
                        // agrees.
                        if (!ZalriRix.PathUtilities.HostedEnvironmentManager.IsHosted && !ZalriRix.MasterBuilder.GlobalConstants.IsArchiveCompany && (ZalriRix.MasterBuilder.Forms.Main.CompanyList.DefInstance.CompList.SelectedItem.ToString().ToUpper() != "SAMPLE COMPANY" && this.IsTimeToUpdatePEP(connection)))
                        {
                            ZalriRix.MasterBuilder.IO.PepUtils.RunPEP(false, true);
                            try
                            {
                                // Today's date is saved to dbprps.pepdte in its own transaction. A
                                // SQL error is only logged, which leaves the old date in place.
                                using (NorveTor.SQL.Transaction transaction = connection.BeginTransaction())
                                {
                                    ZalriRix.DataAccess.MiddleMan.IsUpdatedRecord(transaction, "dbprps", "pepdte", ZalriRix.DateUtilities.MBDate.CurDte(), string.Empty, string.Empty);
                                    transaction.Commit();
                                }
                            }
                            catch (NorveTor.SQL.Exceptions.SQLException ex)
                            {
                                Sage.Diagnostics.Log.Exception(ex, "", "");
                            }
                        }
                        // The first argument of WatchTheSize depends on SQLExpressWarning.
                        this.WatchTheSize(this.SQLExpressWarning() ? 20000 : 1, 90);
                        // The backup check runs unless the "NoBackupWarnings" application setting
                        // is set. Its notify icon is hidden first.
                        if (!Sage.Settings.Application.IsSet("NoBackupWarnings"))
                        {
                            this.BackupWarning_NotifyIcon.Visible = false;
                            this.WarnForNoDatabaseBackup();
                            return;
                        }
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Gets total visible memory from WMI, which reports it in kilobytes, and divides by
        /// 1048576 to get whole gigabytes. For example, 16,686,184 KB gives 15, since integer
        /// division drops the 0.9.
        /// </summary>
        private string GetMemorySize()
        {
            System.Management.ManagementObjectSearcher managementObjectSearcher = new System.Management.ManagementObjectSearcher("SELECT TotalVisibleMemorySize FROM Win32_OperatingSystem");
            System.Management.ManagementObjectCollection managementObjectCollection = managementObjectSearcher.Get();
            long num1 = 0;
            // If WMI returns more than one object, the last value is kept. If it returns none, the
            // result is "0".
            foreach (System.Management.ManagementBaseObject managementBaseObject in managementObjectCollection)
                num1 = System.Convert.ToInt64(managementBaseObject["TotalVisibleMemorySize"]);
            long num2 = num1 / 1048576L;
            return num2.ToString();
        }

        private string GetDriveSize()
        {
            // Divides the C: drive's total size in bytes by 2^30. The int cast truncates, so
            // 500,107,862,016 bytes (about 465.76) gives "465".
            double num = new System.IO.DriveInfo("C:").TotalSize / 1073741824.0;
            int int32 = (int)num;
            return int32.ToString();
        }
    }
}
