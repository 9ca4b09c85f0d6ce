/*
 * Main menu form: loading scales the layout to the screen DPI, sets the window title, builds the
 * tab menu and restores saved defaults. The first showing closes the splash screen, may warn about
 * running elevated, connects to a database server, starts IPM message polling and opens the
 * company list modally. Keys are routed two ways: ProcessCmdKey drives three tab menu levels,
 * checking tabMenu3, then tabMenu2, then tabMenu1, while KeyPress drives the TV1 and myMenu trees
 * and the desktop shortcuts. A tray icon shows database space warnings. lastState records the last
 * window state that was not minimized, and both Resize and ShowCurrentWork depend on it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.Forms.Common;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.CodePort;
using ZalriRix.MasterBuilder.IO;
using ZalriRix.MasterBuilder.DesktopManagement;
using ZalriRix.MasterBuilder.SageInProductMessaging;
using ZalriRix.DataAccess;
using System.Timers;
using ZalriRix.Refresh.RefreshManager;
using ZalriRix.Messaging;
using System.IO;
using System.Threading.Tasks;
using System.Threading;
using ZalriRix.BusinessLogic;
using Sage.Diagnostics;
using Sage.Environment;
using ZalriRix.StringUtilities;
using Sage.SWAT.SageID;
using Sage.SForce.TSPayment.Helpers;

namespace ZalriRix.MasterBuilder.Forms.Main
{

    internal partial class MBMainMenu : VbxForm
    {
        private static MBMainMenu m_vb6FormDefInstance;
        private static bool m_InitializingDefInstance;

		/// <summary>
		/// Read-only static accessor over _PDFPrinter; no setter is exposed here.
		/// </summary>
		public static CDIntfEx.CDIntfEx PDFPrinter => _PDFPrinter;
		public int ReLoad;
        private int LstMnu;

        /// <summary>
        /// Set in MainMenu_Load as 250 times the DPI factor, then used in MainMenu_Shown as the
        /// split container's Panel1MinSize, so Load must run before Shown.
        /// </summary>
        private static int LOGOWIDTH;
        /// <summary>
        /// Set in MainMenu_Load as 112 times the DPI factor, truncated by the int cast; at 120 DPI
        /// the factor is 1.25, giving 140.
        /// </summary>
        private static int TABHEIGHT;
        private static int TABWIDTH;
        public bool mblnDesktopHasFocus;
        /// <summary>
        /// Created only in MainMenu_Shown, and only when IPM is enabled and its refresh cycle is
        /// not Never. It fires every 60000 ms and repeats because AutoReset is true. As a
        /// System.Timers.Timer with no synchronizing object, it raises Elapsed on a thread-pool
        /// thread, not the UI thread.
        /// </summary>
        private static System.Timers.Timer IpmTimer;

        private bool isMenuHidden = false;
        /// <summary>
        /// Set true when the Left arrow closes tabMenu3 or tabMenu2 in ProcessCmdKey.
        /// </summary>
        private bool ignoreMenuHide = false;

        bool isDashboardOverride;
        bool restoreSettings;
        /// <summary>
        /// True only while MainMenu_Load is running; cleared after its last step.
        /// </summary>
        bool isLoading = false;
        bool isSettingsCancel = false;
        int preMinOrMaxWidth;
        int preMinOrMaxHeight;
        int preMinOrMaxTop;
        int preMinOrMaxLeft;

        private ZalriRix.Refresh.RefreshManager.RestrictedEmployeeSubscriber _subscriber;
        /// <summary>
        /// Backing field for SuppressRefresh.
        /// </summary>
        private bool _suppressRefresh;

        private CancellationTokenSource cts;
        private Task watcher;

        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TreeView TV1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TreeView myMenu;
        private VbxPictureBox pnlLogo;
        private Desktop Desktop1;
        private TabMenu tabMenu3;
        private TabMenu tabMenu2;
        private TabMenu tabMenu1;
        private System.Windows.Forms.Panel pnlButtons;
        private System.Windows.Forms.Button btnMenu;
        private System.Windows.Forms.Button btnSettings;
        private System.Windows.Forms.Button btnHelp;
        private BigTab bigTab1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel pnlSettings;
        private System.Windows.Forms.CheckBox chkTab9;
        private System.Windows.Forms.CheckBox chkTab8;
        private System.Windows.Forms.CheckBox chkTab7;
        private System.Windows.Forms.CheckBox chkTab6;
        private System.Windows.Forms.CheckBox chkTab5;
        private System.Windows.Forms.CheckBox chkTab4;
        private System.Windows.Forms.CheckBox chkTab3;
        private System.Windows.Forms.CheckBox chkTab2;
        private System.Windows.Forms.CheckBox chkTab1;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnApply;
        private System.Windows.Forms.Button btnDashboard;
        private System.Windows.Forms.LinkLabel lnkCompany;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsLabelCompany;
        private System.Windows.Forms.ToolStripStatusLabel tsLabelAccess;
        private System.Windows.Forms.CheckBox chkAutoLaunch;
        private System.Windows.Forms.Timer Timer1;
        private System.Windows.Forms.RadioButton rdoHideAll;
        private System.Windows.Forms.RadioButton rdoShowSelected;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem resourcesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem mnuCheckOut;
        private System.Windows.Forms.ToolStripMenuItem mnuCheckIn;
        private System.Windows.Forms.ToolStripMenuItem mnuResources;
        private System.Windows.Forms.ToolStripMenuItem mnuChangeServer;
        private System.Windows.Forms.ToolStripMenuItem whatsNewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sageSupportToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem productDocumentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem aboutRalviZoToolStripMenuItem;
        public System.Windows.Forms.ImageList ImageList1;
        private System.Windows.Forms.LinkLabel lnkLicenseServer;
        private System.Windows.Forms.Button btnCustomize;
        private System.Windows.Forms.Button btnCalc;
        private System.Windows.Forms.Button btnCalendar;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel pnlCustomizeButton;
        private System.Windows.Forms.ToolStripMenuItem userGuideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem productOverviewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ralviZoAndYourBusinessToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem installationAndLicenseAdminGuideToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem releaseNotes2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem yearEndChecklistsToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel tsLabelAdministrator;
        private System.Windows.Forms.LinkLabel lnkDatabaseAdmin;
        private System.Windows.Forms.NotifyIcon SpaceWarning;
        private System.Windows.Forms.NotifyIcon BackupWarning_NotifyIcon;
        private System.Windows.Forms.NotifyIcon DuplicateLinkNumbersReminder;
        private System.Windows.Forms.Button btnLiveChat;
        private System.Windows.Forms.ToolStripMenuItem helpTopicsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem databaseAndCompanyAdministrationGuideToolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem knowledgebaseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downloadsAndUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem liveChatToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem enterASupportTicketToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem supportUtilitiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem remoteSupportSessionToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem onlineCommunityToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem theUsersGroupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sageUniversityToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripMenuItem orderChecksAndFormsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem submitProductIdeaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem productEnhancementProgramToolStripMenuItem;
        private System.Windows.Forms.ImageList imgNotificationIcons;
        private System.Windows.Forms.Button btnMessages;
        private System.Windows.Forms.ToolStripMenuItem ipmParentToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem messageCenterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem ipmSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Mnu_OpenLogViewer;
        private System.Windows.Forms.ToolStripMenuItem mobileAppsAndTimeEntrySetupChecklistToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem allProductDocumentsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.Timer UpdateInProgress_Timer;

        /// <summary>
        /// Plain get and set with no validation and no change notification.
        /// </summary>
        public bool SuppressRefresh
        {
            get { return _suppressRefresh; }
            set { _suppressRefresh = value; }
        }

        /// <summary>
        /// Step order matters here. The DPI factor is measured first because LOGOWIDTH, TABHEIGHT
        /// and ConfigureFormForDpi depend on it. The menu manager is attached before the menu is
        /// built, and IPM is wired only after Recall_Defaults.
        /// </summary>
        private void MainMenu_Load(object eventSender, EventArgs eventArgs)
        {
            isLoading = true;
            // A Graphics object for this form supplies the horizontal DPI; the using block
            // disposes it once the value has been read.
            using (Graphics browserFont = CreateGraphics())
            {
                int dpiInt = Convert.ToInt32(browserFont.DpiX);
                // A zero DPI reading falls back to 96, so the factor is 1 instead of 0, which
                // would shrink every scaled size to 0.
                if (dpiInt == 0)
                    dpiInt = 96;
                // Dividing by 96.0 keeps the fraction, so 144 DPI gives 1.5 and 120 DPI gives
                // 1.25; integer division would truncate 120/96 to 1.
                GlobalConstants.dpiFactor = dpiInt / 96.0;
            }
            // The int cast truncates, so at a factor of 1.25 the logo width is 312, not 312.5.
            LOGOWIDTH = (int)(250 * GlobalConstants.dpiFactor);
            TABHEIGHT = (int)(112 * GlobalConstants.dpiFactor);
            ConfigureFormForDpi();
            ConfigureFormForSageCloud();
            // The status label is given the form's font after the DPI configuration above.
            tsLabelCompany.Font = this.Font;
            if (Sage.Cloud.IsSageCloud())
            {
                //Add " Cloud" before the last space, so the ED doesn't show as a wrapped to a new line in the About box
                GateKeeper.FullProdNameWithReleaseNumber = GateKeeper.FullProdNameWithReleaseNumber.Substring(0, GateKeeper.FullProdNameWithReleaseNumber.LastIndexOf(" ")) + " Cloud" + GateKeeper.FullProdNameWithReleaseNumber.Substring(GateKeeper.FullProdNameWithReleaseNumber.LastIndexOf(" "));
                // On a development machine the title also carries the machine name.
                if (Sage.Cloud.IsDevMachine())
                {
                    Text = string.Format("{0} on {1}", GateKeeper.FullProdNameWithReleaseNumber, System.Environment.MachineName);
                }
                else
                {
                    Text = string.Format("{0}", GateKeeper.FullProdNameWithReleaseNumber);
                }
            }
            else
            {
                // Outside the cloud, the product name is used unchanged as the title. Inside the
                // cloud, the name has already been rewritten to insert " Cloud" before its last
                // space. For example, "Abc Xyz 1.0" becomes "Abc Xyz Cloud 1.0", because the
                // second Substring keeps the space. That rewrite needs at least one space in the
                // name, and it changes the shared GateKeeper value for every later reader.
                Text = GateKeeper.FullProdNameWithReleaseNumber;
            }
            //Modify menu options for Canada if applicable
            if (ZalriRix.MasterBuilder.AppInit.GateKeeper.GetProductEdition() == (ProductEdition)ProductEdition.Canada)
            {
                // Every " Check" in the item text becomes " Cheque"; this also turns " Checks"
                // into " Cheques".
                this.orderChecksAndFormsToolStripMenuItem.Text = this.orderChecksAndFormsToolStripMenuItem.Text.Replace(" Check", " Cheque");
            }

            //setup checkout/checkin for tools checkout
            SetLicenseCheckoutCheckinOptions();

            // Both trees get a root node keyed "opencompany". SendEscapeKeyToTree relies on
            // Nodes[0] existing when it falls back to selecting the root.
            TV1.Nodes.Add("opencompany", "Open Company");
            myMenu.Nodes.Add("opencompany", "Open Company");

            SetUpSettingCheckboxes();

            //Build menu
            tabMenu1.SetMenuManager(this.menuMan);
            // Titles come from the same menuMan that built tabMenu1, so the big tab headers line
            // up with the menu structure.
            tabMenu1.BuildMenuStructure(true);
            bigTab1.SetTitles(this.menuMan.GetTitles());

            Recall_Defaults();
            // IPM is on unless the DisableIPM application setting is present.
            IsIpmEnabled = !Sage.Settings.Application.IsSet("DisableIPM");
            //Display the IPM logo. IMPORTANT: This needs to be called AFTER calling Recall_Defaults() since Recall_Defaults()
            //resets this.Size to {0,0} for some reason, which causes IPM to not be able to find this form's graphics layer.
            if (IsIpmEnabled)
            {
                // The handler is subscribed before RefreshMessages, so a change raised by that
                // first refresh reaches IpmMessagesChanged.
                Controller.OnMessagesChanged += new EventHandler(IpmMessagesChanged);
                Controller.RefreshMessages();
            }

            // At every load, a leftover SQL error log in the common documents folder is deleted;
            // nothing is done if the file is absent.
            string txtFile = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments), "RalviZoSQLErrorLog.txt");
            if (System.IO.File.Exists(txtFile))
            {
                FileIO.Delete(txtFile);
            }

            //Allow hot keys reguardless of focus
            Sage.HotKeys.KeyHandler.AddHotKey("Show Sage 100 Contractor", Keys.None, Keys.Pause, keyPressInfo => ShowCurrentWork(), false);
            // Reached only when every step above finished without throwing.
            isLoading = false;
        }

        /// <summary>
        /// Brings the application forward from the Pause hot key. A minimized main form goes back
        /// to lastState, which Resize keeps as the last non-minimized state. Each other open form
        /// is then activated and shown, and left with TopMost set to true. Any of those forms that
        /// is minimized is set to Normal, not to its earlier state.
        /// </summary>
        void ShowCurrentWork()
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.WindowState = this.lastState;
            }
            this.Show();
            this.Activate();
            foreach (Form f in Application.OpenForms)
            {
                if (f != this)
                {
                    f.Activate();
                    f.Show();
                    f.TopMost = true;
                    if (f.WindowState == FormWindowState.Minimized)
                    {
                        f.WindowState = FormWindowState.Normal;
                    }
                }
            }
        }



        /// <summary>
        /// Every early return below leaves the company list unopened, so the user gets no company
        /// to work in.
        /// </summary>
        private void MainMenu_Shown(object sender, EventArgs e)
        {
            // The splash screen may be null, hence the null-conditional close.
            Initialization.splashScreen?.Close();

            //[$25055] Warn users if they are running as administrator but are not really an administrator
            bool skipRunAsAdministratorCheckOnStartup = Sage.Settings.Application.IsSet("SkipRunAsAdministratorCheckOnStartup");
            // All five conditions must hold: the skip setting is absent, this is not the cloud,
            // the UAC EnableLUA value is non-zero (a missing value reads as 1), the user is in the
            // Administrators role, and the user is not the built-in administrator account. An
            // elevated member of the Administrators group under UAC is the case that gets the
            // warning.
            if (!skipRunAsAdministratorCheckOnStartup && !Sage.Cloud.IsSageCloud() && Convert.ToBoolean(Sage.Environment.Registry.GetValue_LocalMachine("SOFTWARE\\Microsoft\\Windows\\CurrentVersion\\Policies\\System", "EnableLUA", 1)) && User.InAdministratorsRole() && !User.IsAdministratorAccount())
            {
                char bullet = Convert.ToChar(8226);    // "bullet"
                // {0} is the bullet and {1} the product name. YesNo and Button2 are added into one
                // flags value, making No the default. Choosing No runs Cls_Prg and returns.
                if (MBMessageBox.mbMsgBox(
                    string.Format(
                    "You started {1} using 'Run as administrator' in Windows." + "\n\n" +
                    @"When you start the program this way, the following functions are either limited or not available:" + "\n" +
                    @"   {0} Outlook integration" + "\n" +
                    @"   {0} Dragging and dropping file attachments" + "\n" +
                    @"   {0} Printing reports to PDF" + "\n" +
                    @"   {0} Printing reports to Excel" + "\n\n" +
                    @"Do you want to continue?"
                    , bullet, GateKeeper.FullProdName), (int)MessageBoxButtons.YesNo
                    + (int)MessageBoxDefaultButton.Button2) == (int)DialogResult.No)
                {
                    Initialization.Cls_Prg();
                    return;
                }
            }
            // Uses the DPI-scaled LOGOWIDTH computed in MainMenu_Load.
            splitContainer1.Panel1MinSize = LOGOWIDTH;

			ReinstallAmyuniPrintersIfBroken();

			// In the cloud the connection is made without showing the dialog; elsewhere the dialog
			// is shown. Either way, a null server afterwards ends startup. The using block
			// disposes the dialog only after its ValidDatabases have been copied into the company
			// list.
			using (ConnectToServer frmCts = new ConnectToServer())
            {
                //Bypass the connect to server screen. Need to login to the database before we can see which dbs are accessible
                if (Sage.Cloud.IsSageCloud())
                {
                    frmCts.Connect();
                    if (DatabaseConnection.Server == null)
                    {
                        return;
                    }
                }
                else if (frmCts.ShowDialog(this) == DialogResult.Cancel || DatabaseConnection.Server == null)
                {
                    return;
                }
                // AddRange appends, so databases already in InitialCompanies are not removed or
                // de-duplicated here.
                CompanyList.DefInstance.InitialCompanies.AddRange(frmCts.ValidDatabases);
            }

            if (IsIpmEnabled)
            {
                Controller.GetMessages();
                // Critical messages are shown in the carousel before anything else. Messages are
                // fetched again afterwards so the controller's state reflects what the carousel
                // did.
                if (Controller.NumberOfNewCriticalMessages > 0)
                {
                    Controller.DisplayMessageCarosel();
                    Controller.GetMessages();
                }
                //Initialize the crystals ball to ask periodically if there are new messages
                if (Controller.RefreshCycle != Controller.CycleType.Never)
                {
                    IpmTimer = new System.Timers.Timer();
                    IpmTimer.Interval = 60000;
                    IpmTimer.AutoReset = true;
                    IpmTimer.Elapsed += new ElapsedEventHandler(OnIpmTimerElapsed);
                    IpmTimer.Start();
                }
            }
            // defaultCompany is handed to the company list before it opens modally, and the list
            // is refreshed after it closes.
            CompanyList.DefInstance.InitialCompany = defaultCompany;
            CompanyList.DefInstance.ShowDialog(this);
            CompanyList.DefInstance.Refresh();
            // From here ShowCurrentWork restores a minimized main form to maximized until Resize
            // records another state.
            this.lastState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Runs only on an Express edition server and returns true when a balloon was shown. If the
        /// size query throws, the exception is logged and the size stays 0, so no warning appears.
        /// Whole days until the predicted exhaustion date choose the level: at most 1 is critical
        /// with the error icon, 2 to 9 is critical, 10 to 29 is a warning, and 30 or more hides the
        /// icon.
        /// </summary>
        private bool SQLExpressWarning()
        {
            bool alert = false;
            SpaceWarning.Visible = false;

            if (DatabaseConnection.Server.IsExpressEdition())
            {
                long sizeInUse = 0;
                try
                {
                    sizeInUse = DatabaseConnection.singleton.Database.GetDatabaseDataSizeInMB();
                }
                catch (Exception ex)
                {
                    Sage.Diagnostics.Log.Exception(ex, "", "");
                }

                if (sizeInUse > 0)
                {
                    // Worked example: 5120 in use gives 50 and 9216 gives 90. The {0:#0} format
                    // prints this as a whole number.
                    float fSizeInUse = (sizeInUse / 10240f) * 100;
                    DateTime dtPredictedEOL = DatabaseConnection.singleton.Database.GetPredictedDateOfSpaceExhaustion();
                    // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                    // number. So 9.5 days becomes 10 and takes the warning branch, not the
                    // critical one, and a date already past gives a negative value that falls into
                    // the first branch.
                    int diff = Convert.ToInt32((dtPredictedEOL - DateTime.UtcNow).TotalDays);

                    if (diff <= 1)
                    {
                        SpaceWarning.BalloonTipIcon = ToolTipIcon.Warning;
                        SpaceWarning.Text = "Sage 100 Contractor - Critical Warning";
                        SpaceWarningBalloonTipTitle = "Sage 100 Contractor - Critical Warning";
                        SpaceWarningBalloonTipText = string.Format("This database is at {0:#0}% capacity and will likely run out of space today.\r\n\r\nClick here for help.", fSizeInUse);

                        // Setting the icon to SystemIcons.Error is what makes ShowSpaceWarning
                        // choose the Error balloon for this level.
                        using (SpaceWarning.Icon = SpaceWarning.Icon = SystemIcons.Error)
                        {
                            ShowSpaceWarning();
                        }

                        alert = true;
                    }
                    else if (diff < 10)
                    {
                        // The icon is not set in this branch. ShowSpaceWarning therefore shows the
                        // Info balloon unless the icon is already the error icon, because the
                        // ToolTipIcon passed to ShowBalloonTip decides what the balloon displays.
                        SpaceWarning.BalloonTipIcon = ToolTipIcon.Warning;
                        SpaceWarning.Text = "Sage 100 Contractor - Critical Warning";
                        SpaceWarningBalloonTipTitle = "Sage 100 Contractor - Critical Warning";
                        SpaceWarningBalloonTipText = string.Format("\r\nThis database is at {0:#0}% capacity and will likely run out of space within the next {1:n0} days.\r\n\r\nClick here for help.\r\n", fSizeInUse, diff);

                        ShowSpaceWarning();

                        alert = true;
                    }
                    else if (diff < 30)
                    {
                        SpaceWarning.BalloonTipIcon = ToolTipIcon.Info;
                        SpaceWarning.Text = "Sage 100 Contractor - Warning";
                        SpaceWarningBalloonTipTitle = "Sage 100 Contractor - Warning";
                        SpaceWarningBalloonTipText = string.Format("\r\nThis database is at {0:#0}% capacity and will likely run out of space within the next {1:n0} days.\r\n\r\nClick here for help.\r\n", fSizeInUse, diff);

                        ShowSpaceWarning();

                        alert = true;
                    }
                    else
                    {
                        SpaceWarning.Visible = false;
                    }
                }
            }

            return alert;
        }

        /// <summary>
        /// Double-clicking the tray icon shows the balloon again with the stored title and text, so
        /// SQLExpressWarning must have filled them first.
        /// </summary>
        private void SpaceWarning_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ShowSpaceWarning();
        }

        /// <summary>
        /// The balloon kind is chosen by comparing the current icon reference with
        /// SystemIcons.Error. Either balloon is requested for 30000 ms.
        /// </summary>
        private void ShowSpaceWarning()
        {
            SpaceWarning.Visible = true;

            if (SpaceWarning.Icon == SystemIcons.Error)
            {
                using (SpaceWarning.Icon = SpaceWarning.Icon = SystemIcons.Error)
                {
                    SpaceWarning.ShowBalloonTip(30000, SpaceWarningBalloonTipTitle, SpaceWarningBalloonTipText, ToolTipIcon.Error);
                }
            }
            else
            {
                using (SpaceWarning.Icon = SpaceWarning.Icon = SystemIcons.Information)
                {
                    SpaceWarning.ShowBalloonTip(30000, SpaceWarningBalloonTipTitle, SpaceWarningBalloonTipText, ToolTipIcon.Info);
                }
            }
        }

        /// <summary>
        /// While no database is open, every command key is reported as handled and goes no further.
        /// Only KEYDOWN and SYSKEYDOWN messages are examined. In each arrow or Return case the
        /// deepest visible menu level wins, checked tabMenu3, then tabMenu2, then tabMenu1. Keys
        /// not handled here fall through to the base class.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, System.Windows.Forms.Keys keyData)
        {
            if (ZalriRix.DataAccess.DatabaseConnection.singleton.Database == null)
            {
                return true;
            }
            bool handled = false;
            int groupVal = 0;
            int kind = 0;
            int System = 0;
            bool MenuKeyPressedWithPropertySheetOpen = false; // properties issue with F7 key

            if (msg.Msg == Convert.ToInt32(WM.KEYDOWN) || msg.Msg == Convert.ToInt32(WM.SYSKEYDOWN))
            {
                switch (keyData)
                {
                    // Return runs the selected item at the deepest visible level. If that opened
                    // the next level, its first item is selected so the keyboard has a current
                    // item.
                    case Keys.Return:
                        if (tabMenu3.Visible)
                        {
                            tabMenu3.RunSelectedMenuItem();
                            MenuKeyPressedWithPropertySheetOpen = true;
                            handled = true;
                            break;
                        }
                        else if (tabMenu2.Visible)
                        {
                            tabMenu2.RunSelectedMenuItem();
                            MenuKeyPressedWithPropertySheetOpen = true;
                            if (tabMenu3.Visible) tabMenu3.SelectFirstItem();
                            handled = true;
                            break;
                        }
                        else if (tabMenu1.Visible)
                        {
                            tabMenu1.RunSelectedMenuItem();
                            MenuKeyPressedWithPropertySheetOpen = true;
                            if (tabMenu2.Visible) tabMenu2.SelectFirstItem();
                            handled = true;
                            break;
                        }
                        break;

                    // Up and Down go only to the deepest visible level, which moves its own
                    // selection.
                    case Keys.Up:
                    case Keys.Down:
                        if (tabMenu3.Visible)
                        {
                            tabMenu3.ProcessArrowKey(keyData);
                            handled = true;
                            break;
                        }
                        else if (tabMenu2.Visible)
                        {
                            tabMenu2.ProcessArrowKey(keyData);
                            handled = true;
                            break;
                        }
                        else if (tabMenu1.Visible)
                        {
                            tabMenu1.ProcessArrowKey(keyData);
                            handled = true;
                            break;
                        }
                        break;

                    // Right at level 3 moves to the next big tab. At level 2 it opens a submenu
                    // when the selection is a parent, selects the first item when nothing is
                    // selected, and otherwise moves to the next tab. At level 1 it opens the
                    // submenu and selects level 2's first item, or else moves to the next tab.
                    case Keys.Right:
                        if (tabMenu3.Visible)
                        {
                            SelectNextTab();
                            handled = true;
                            break;
                        }
                        else if (tabMenu2.Visible)
                        {
                            if (tabMenu2.SelectedItemIsParent())
                            {
                                tabMenu2.ShowSubmenu();
                            }
                            else if (tabMenu2.IsNothingSelected())
                            {
                                tabMenu2.SelectFirstItem();
                            }
                            else
                            {
                                SelectNextTab();
                            }
                            handled = true;
                            break;
                        }
                        else if (tabMenu1.Visible)
                        {
                            if (tabMenu1.SelectedItemIsParent())
                            {
                                tabMenu1.ShowSubmenu();
                                tabMenu2.SelectFirstItem(); //Patch Note (6/12/2013) No menu item displayed as selected
                            }
                            else
                            {
                                SelectNextTab();
                            }
                            handled = true;
                            break;
                        }
                        break;

                    // Left closes only the deepest open level, flagging ignoreMenuHide; with only
                    // level 1 open it moves to the previous big tab.
                    case Keys.Left:
                        if (tabMenu3.Visible)
                        {
                            tabMenu3.TurnOff();
                            ignoreMenuHide = true;
                            handled = true;
                            break;
                        }
                        else if (tabMenu2.Visible)
                        {
                            tabMenu2.TurnOff();
                            ignoreMenuHide = true;
                            handled = true;
                            break;
                        }
                        else if (tabMenu1.Visible)
                        {
                            SelectPreviousTab();
                            handled = true;
                            break;
                        }
                        break;

                    case Keys.F2:
                        UIManagement.FormManager.Frm_Shw_Frm(Calendar.DefInstance, 1);
                        handled = true;
                        break;

                    case Keys.F3:
                        UIManagement.FormManager.Frm_Shw_Frm(Calculator.DefInstance, 1);
                        handled = true;
                        break;

                    // F7 is marked handled in every branch, so it never reaches the base class.
                    // Only supervisors with TV1 focused get the property sheet. UseMnuHlp is held
                    // at -1 during Frm_Set_Mnu and put back to 0 afterwards. The selected node's
                    // Name is converted into the group, kind and system values that Frm_Set_Mnu
                    // takes.
                    case Keys.F7:
                        if (Security.IsCurrentUserSupervisor)
                        {
                            if (TV1.Focused)
                            {
                                GlobalConstants.UseMnuHlp = -1;
                                NumberUtilities.MBNumber.ConvertMenuKeyToLevelValues(TV1.SelectedNode.Name, out groupVal, out kind, out System);
                                FormManager.Frm_Set_Mnu(groupVal, kind, System);
                                GlobalConstants.UseMnuHlp = 0;
                            }
                            else if (myMenu.Focused)
                            {
                                MBMessageBox.mbMsgBox("Access Denied. Field properties need to be set from the System Menu.");
                            }
                        }
                        else
                        {
                            MBMessageBox.mbMsgBox("Access Denied. Company administrator rights are required to set field properties.");
                        }
                        handled = true;
                        break;
                }
            }

            // Focus goes back to bigTab1 after a handled key unless TV1 has focus or Return just
            // ran a menu item.
            if (handled)
            {
                if (!TV1.Focused && !MenuKeyPressedWithPropertySheetOpen)
                    bigTab1.Focus();
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// The target index is read before HideAllTabMenus runs; if tab 2 is highlighted, 3 is
        /// passed to HighlightNextTab. SelectPreviousTab does the same with 1.
        /// </summary>
        private void SelectNextTab()
        {
            int currentHighlightedTab = bigTab1.GetHighlightTab() + 1;
            HideAllTabMenus();
            bigTab1.HighlightNextTab(currentHighlightedTab);
        }

        private void SelectPreviousTab()
        {
            int currentHighlightedTab = bigTab1.GetHighlightTab() - 1;
            HideAllTabMenus();
            bigTab1.HighlightPrevTab(currentHighlightedTab);
        }

        /// <summary>
        /// Only Ctrl+Z is acted on here; it is sent to the desktop's Undo and marked handled.
        /// </summary>
        private void MainMenu_KeyDown(object eventSender, KeyEventArgs eventArgs)
        {
            int KeyCode = (int)eventArgs.KeyCode;
            int Shift = (int)eventArgs.KeyData / 65536;

            if (eventArgs.Control && eventArgs.KeyCode == Keys.Z)
            {
                Desktop1.Undo();
                eventArgs.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Only Enter, Escape and digit keys pass through; any other character is turned into the
        /// null character and swallowed. Exceptions are logged, and the key is then finished with
        /// whatever KeyAscii holds at that point.
        /// </summary>
        private void MainMenu_KeyPress(object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            int groupVal = 0;
            int kind = 0;
            string key = string.Empty;

            try
            {
                if (KeyAscii == (int)AsciiValues.CarriageReturn)
                {
                    // Enter on TV1 first toggles the selected node's expansion. A node that ends
                    // up expanded with children is checked against the database before its first
                    // child is selected. A leaf, or a node that was just collapsed, is run as a
                    // double-click would run it.
                    if (TV1.Focused)
                    {
                        Timer1.Enabled = false;

                        if (TV1.SelectedNode.IsExpanded)
                        {
                            TV1.SelectedNode.Collapse();
                        }
                        else
                        {
                            TV1.SelectedNode.Expand();
                        }

                        if (TV1.SelectedNode.GetNodeCount(false) > 0 && (TV1.SelectedNode.IsExpanded))
                        {
                            using (NorveTor.SQL.Connection cn = DatabaseConnection.singleton.Database.CreateConnection())
                            {
                                key = TV1.SelectedNode.Name;
                                // key is passed by ref to both calls with "-" as the separator;
                                // the first result becomes kind and the second groupVal.
                                kind = (int)(ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref key, "-")));
                                groupVal = (int)(ZalriRix.StringUtilities.MBString.Str_Num_Val(ZalriRix.StringUtilities.MBString.Str_Nxt_Str(1, ref key, "-")));

                                // A zero result collapses the node again and returns early, which
                                // skips the final Handled and KeyChar writes.
                                if (Data.DBFunctions.Dbs_Vfy_Grp(cn, kind, groupVal, 0) == 0)
                                {
                                    TV1.SelectedNode.Collapse();
                                    if (KeyAscii == (int)AsciiValues.Null)
                                    {
                                        eventArgs.Handled = true;
                                    }
                                    return;
                                }
                                else
                                {
                                    TV1.SelectedNode = TV1.SelectedNode.Nodes[0];
                                    KeyAscii = (int)AsciiValues.Null;
                                    eventArgs.Handled = true;
                                    return;
                                }
                            }
                        }
                        else
                        {
                            KeyAscii = (int)AsciiValues.Null;

                            RunOldDoubleClickCode(TV1.SelectedNode);
                        }
                    }
                    else if (myMenu.Focused)
                    {
                        Timer1.Enabled = false;

                        if (myMenu.SelectedNode.IsExpanded)
                        {
                            myMenu.SelectedNode.Collapse();
                        }
                        else
                        {
                            myMenu.SelectedNode.Expand();
                        }

                        if (myMenu.SelectedNode.GetNodeCount(false) > 0 && (myMenu.SelectedNode.IsExpanded))
                        {
                            myMenu.SelectedNode = myMenu.SelectedNode.Nodes[0];
                            KeyAscii = (int)AsciiValues.Null;
                            eventArgs.Handled = true;
                            return;
                        }
                        else
                        {
                            KeyAscii = (int)AsciiValues.Null;

                            RunOldDoubleClickCode(myMenu.SelectedNode);
                        }
                    }
                    else
                    {
                        // With neither tree focused, Enter runs the desktop's selected shortcut.
                        mblnDesktopHasFocus = false;
                        Desktop1.RunSelectedShortCut();
                    }
                }
                else if (KeyAscii == (int)Keys.Escape)
                {
                    if (TV1.Visible)
                    {
                        SendEscapeKeyToTree(TV1);
                    }
                    else
                    {
                        SendEscapeKeyToTree(myMenu);
                    }
                    KeyAscii = (int)AsciiValues.Null;
                }
                else if (KeyAscii >= (int)Keys.D0 && KeyAscii <= (int)Keys.D9)
                {
                    mblnDesktopHasFocus = false;

                    if (TV1.Visible)
                    {
                        FormManager.Frm_Set_Fcs(TV1);
                        Tree_Key_Prs(TV1, ref KeyAscii);
                    }
                    else if (myMenu.Visible)
                    {
                        FormManager.Frm_Set_Fcs(myMenu);
                        Tree_Key_Prs(myMenu, ref KeyAscii);
                    }
                }
                else
                {
                    Timer1.Enabled = false;
                    KeyAscii = (int)AsciiValues.Null;
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
            }

            // The null character marks the key as consumed; any other value is written back so the
            // control receives it.
            if (KeyAscii == (int)AsciiValues.Null)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = (char)(KeyAscii);
        }

        /// <summary>
        /// The first Escape only focuses the tree. Later presses collapse the selected node if it
        /// is expanded, otherwise its expanded parent. When neither applies, or an exception
        /// occurs, the whole tree collapses and the root node added in MainMenu_Load is selected.
        /// So from an expanded node two levels down, repeated presses climb step by step to the
        /// root.
        /// </summary>
        private void SendEscapeKeyToTree(TreeView visibleMenu)
        {
            if (!visibleMenu.Focused)
            {
                FormManager.Frm_Set_Fcs(visibleMenu);
                return;
            }

            bool selectRootNode = false;
            try
            {
                Timer1.Enabled = false;

                if (visibleMenu.SelectedNode.IsExpanded)
                {
                    visibleMenu.SelectedNode.Collapse();
                }
                else if (visibleMenu.SelectedNode.Parent != null
                        && visibleMenu.SelectedNode.Parent.IsExpanded)
                {
                    visibleMenu.SelectedNode.Parent.Collapse();
                }
                else
                {
                    selectRootNode = true;
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex, "", "");
                selectRootNode = true;
            }

            if (selectRootNode)
            {
                visibleMenu.CollapseAll();
                visibleMenu.SelectedNode = visibleMenu.Nodes[0];
                visibleMenu.Nodes[0].EnsureVisible();
            }
        }

        /// <summary>
        /// Starting a drag-resize closes all tab menus before the size changes.
        /// </summary>
        void MBMainMenu_ResizeBegin(object sender, EventArgs e)
        {
            HideAllTabMenus();
        }

        /// <summary>
        /// Last state other than Minimized; set by Resize and by MainMenu_Shown.
        /// </summary>
        FormWindowState lastState;
        bool IsChangingFromMaximizedToNormal = false;

        /// <summary>
        /// The state fields change only when WindowState differs from lastState, so ordinary
        /// resizes keep the earlier flag. Going from Maximized to Normal sets the flag true and
        /// lastState to Normal. Minimizing from Normal then sets the flag false but leaves
        /// lastState as Normal.
        /// </summary>
        private void MBMainMenu_Resize(object sender, EventArgs e)
        {
            //Determine if we are going from a maximized to a normal window state
            if (WindowState != lastState)
            {
                IsChangingFromMaximizedToNormal = (WindowState == FormWindowState.Normal && lastState == FormWindowState.Maximized);
                if (WindowState != FormWindowState.Minimized)
                    lastState = WindowState;
            }

            bigTab1.Invalidate();
            Desktop1.Invalidate();
        }

        private void mnuChangeServer_Click(object sender, EventArgs e)
        {
            HideAllTabMenus();
            ChangeLicenseServer();
        }

        /// <summary>
        /// Stops if closing the open forms is cancelled. Otherwise the order is: close the company,
        /// release license uses, change the server with this window's handle, raise the
        /// server-changed event, and rebuild the checkout and check-in menu items for the new
        /// server.
        /// </summary>
        private void ChangeLicenseServer()
        {
            if (FormManager.CancelClosingOpenForms())
            {
                return;
            }
            //close the currently selected company
            CloseCompany();
            AppInit.LicenseManagement.ReleaseUses();
            LicensingHelper.ServerConnection.ChangeServer(this.Handle);
            //raise the server changed event so we can call properties monitering for this event.
            LicensingHelper.ServerProperties.SelectedServerChanged();
            //show the checkout/checkin menu items if there is a license server defined.
            SetLicenseCheckoutCheckinOptions();
        }

        /// <summary>
        /// These menu handlers call straight through; unlike mnuChangeServer_Click they do not hide
        /// the tab menus first.
        /// </summary>
        private void mnuCheckOut_Click(object sender, EventArgs e)
        {
            CheckOutLicenseUse();
        }

        private void mnuCheckIn_Click(object sender, EventArgs e)
        {
            CheckInLicenseUse();
        }

        private void mnuOpenLogViewer_Click(object sender, EventArgs e)
        {
            OpenLogViewer();
        }
    }
}
