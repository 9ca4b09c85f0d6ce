namespace ZalriRix.MasterBuilder.Forms.Main
{
	partial class MBMainMenu
	{
		/// <summary>
		/// Builds the main menu window: the menu bar, the left pane (logo, the Menu and My Menu
		/// trees, the button row), the right pane (tab strip, company links, desktop, tab menus and
		/// the tab settings panel), the status bar, timers and tray notices. Sizes are the 96 dpi
		/// ones; ConfigureFormForDpi scales them.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.TV1 = new System.Windows.Forms.TreeView();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.myMenu = new System.Windows.Forms.TreeView();
			this.pnlLogo = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
			this.Desktop1 = new ZalriRix.MasterBuilder.CodePort.Controls.Desktop();
			this.tabMenu1 = new ZalriRix.MasterBuilder.CodePort.Controls.TabMenu();
			this.tabMenu2 = new ZalriRix.MasterBuilder.CodePort.Controls.TabMenu();
			this.tabMenu3 = new ZalriRix.MasterBuilder.CodePort.Controls.TabMenu();
			this.pnlButtons = new System.Windows.Forms.Panel();
			this.btnMenu = new System.Windows.Forms.Button();
			this.btnSettings = new System.Windows.Forms.Button();
			this.btnHelp = new System.Windows.Forms.Button();
			this.bigTab1 = new ZalriRix.MasterBuilder.CodePort.Controls.BigTab();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.pnlSettings = new System.Windows.Forms.Panel();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnApply = new System.Windows.Forms.Button();
			this.btnDashboard = new System.Windows.Forms.Button();
			this.lnkCompany = new System.Windows.Forms.LinkLabel();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.tsLabelCompany = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsLabelAccess = new System.Windows.Forms.ToolStripStatusLabel();
			this.tsLabelAdministrator = new System.Windows.Forms.ToolStripStatusLabel();
			this.chkAutoLaunch = new System.Windows.Forms.CheckBox();
			this.Timer1 = new System.Windows.Forms.Timer(this.components);
			this.rdoHideAll = new System.Windows.Forms.RadioButton();
			this.rdoShowSelected = new System.Windows.Forms.RadioButton();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
			this.lnkLicenseServer = new System.Windows.Forms.LinkLabel();
			this.btnCustomize = new System.Windows.Forms.Button();
			this.btnCalc = new System.Windows.Forms.Button();
			this.btnCalendar = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.pnlCustomizeButton = new System.Windows.Forms.Panel();
			this.lnkDatabaseAdmin = new System.Windows.Forms.LinkLabel();
			this.SpaceWarning = new System.Windows.Forms.NotifyIcon(this.components);
			this.BackupWarning_NotifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
			this.DuplicateLinkNumbersReminder = new System.Windows.Forms.NotifyIcon(this.components);
			this.btnLiveChat = new System.Windows.Forms.Button();
			this.imgNotificationIcons = new System.Windows.Forms.ImageList(this.components);
			this.btnMessages = new System.Windows.Forms.Button();
			this.UpdateInProgress_Timer = new System.Windows.Forms.Timer(this.components);
			this.chkTab1 = new System.Windows.Forms.CheckBox();
			this.chkTab2 = new System.Windows.Forms.CheckBox();
			this.chkTab3 = new System.Windows.Forms.CheckBox();
			this.chkTab4 = new System.Windows.Forms.CheckBox();
			this.chkTab5 = new System.Windows.Forms.CheckBox();
			this.chkTab6 = new System.Windows.Forms.CheckBox();
			this.chkTab7 = new System.Windows.Forms.CheckBox();
			this.chkTab8 = new System.Windows.Forms.CheckBox();
			this.chkTab9 = new System.Windows.Forms.CheckBox();
			this.resourcesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCheckOut = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuCheckIn = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuResources = new System.Windows.Forms.ToolStripMenuItem();
			this.mnuChangeServer = new System.Windows.Forms.ToolStripMenuItem();
			this.whatsNewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sageSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.productDocumentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutRalviZoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.userGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.productOverviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ralviZoAndYourBusinessToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.installationAndLicenseAdminGuideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.releaseNotes2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.yearEndChecklistsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.helpTopicsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.databaseAndCompanyAdministrationGuideToolStripMenuItem3 = new System.Windows.Forms.ToolStripMenuItem();
			this.knowledgebaseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.downloadsAndUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.liveChatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.enterASupportTicketToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.supportUtilitiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.remoteSupportSessionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.onlineCommunityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.theUsersGroupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.sageUniversityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.orderChecksAndFormsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.submitProductIdeaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.productEnhancementProgramToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ipmParentToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.messageCenterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.ipmSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OpenLogViewer = new System.Windows.Forms.ToolStripMenuItem();
			this.mobileAppsAndTimeEntrySetupChecklistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.allProductDocumentsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.pnlButtons.SuspendLayout();
			this.pnlSettings.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.menuStrip1.SuspendLayout();
			this.SuspendLayout();
			//
			// menuStrip1
			//
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuResources, this.resourcesToolStripMenuItem });
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Size = new System.Drawing.Size(1008, 24);
			//
			// mnuResources
			//
			this.mnuResources.Name = "mnuResources";
			this.mnuResources.Text = "&Help";
			this.mnuResources.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.helpTopicsToolStripMenuItem, this.whatsNewToolStripMenuItem, this.productDocumentsToolStripMenuItem, this.toolStripSeparator3, this.sageSupportToolStripMenuItem, this.onlineCommunityToolStripMenuItem, this.toolStripSeparator4, this.orderChecksAndFormsToolStripMenuItem, this.submitProductIdeaToolStripMenuItem, this.productEnhancementProgramToolStripMenuItem, this.ipmParentToolStripMenuItem, this.toolStripSeparator5, this.aboutRalviZoToolStripMenuItem });
			//
			// helpTopicsToolStripMenuItem
			//
			this.helpTopicsToolStripMenuItem.Name = "helpTopicsToolStripMenuItem";
			this.helpTopicsToolStripMenuItem.Text = "Help Topics";
			this.helpTopicsToolStripMenuItem.Tag = "99-1-0";
			this.helpTopicsToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// whatsNewToolStripMenuItem
			//
			this.whatsNewToolStripMenuItem.Name = "whatsNewToolStripMenuItem";
			this.whatsNewToolStripMenuItem.Text = "What's New";
			this.whatsNewToolStripMenuItem.Tag = "99-2-0";
			this.whatsNewToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// productDocumentsToolStripMenuItem
			//
			this.productDocumentsToolStripMenuItem.Name = "productDocumentsToolStripMenuItem";
			this.productDocumentsToolStripMenuItem.Text = "Product Documents";
			this.productDocumentsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.userGuideToolStripMenuItem, this.productOverviewToolStripMenuItem, this.ralviZoAndYourBusinessToolStripMenuItem, this.installationAndLicenseAdminGuideToolStripMenuItem, this.databaseAndCompanyAdministrationGuideToolStripMenuItem3, this.releaseNotes2ToolStripMenuItem, this.yearEndChecklistsToolStripMenuItem, this.mobileAppsAndTimeEntrySetupChecklistToolStripMenuItem, this.toolStripSeparator2, this.allProductDocumentsToolStripMenuItem });
			//
			// userGuideToolStripMenuItem
			//
			this.userGuideToolStripMenuItem.Name = "userGuideToolStripMenuItem";
			this.userGuideToolStripMenuItem.Text = "User Guide";
			this.userGuideToolStripMenuItem.Tag = "99-3-1";
			this.userGuideToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// productOverviewToolStripMenuItem
			//
			this.productOverviewToolStripMenuItem.Name = "productOverviewToolStripMenuItem";
			this.productOverviewToolStripMenuItem.Text = "Product Overview";
			this.productOverviewToolStripMenuItem.Tag = "99-3-2";
			this.productOverviewToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// ralviZoAndYourBusinessToolStripMenuItem
			//
			this.ralviZoAndYourBusinessToolStripMenuItem.Name = "ralviZoAndYourBusinessToolStripMenuItem";
			this.ralviZoAndYourBusinessToolStripMenuItem.Text = "RalviZo and Your Business";
			this.ralviZoAndYourBusinessToolStripMenuItem.Tag = "99-3-3";
			this.ralviZoAndYourBusinessToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// installationAndLicenseAdminGuideToolStripMenuItem
			//
			this.installationAndLicenseAdminGuideToolStripMenuItem.Name = "installationAndLicenseAdminGuideToolStripMenuItem";
			this.installationAndLicenseAdminGuideToolStripMenuItem.Text = "Installation and License Administration Guide";
			this.installationAndLicenseAdminGuideToolStripMenuItem.Tag = "99-3-4";
			this.installationAndLicenseAdminGuideToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// databaseAndCompanyAdministrationGuideToolStripMenuItem3
			//
			this.databaseAndCompanyAdministrationGuideToolStripMenuItem3.Name = "databaseAndCompanyAdministrationGuideToolStripMenuItem3";
			this.databaseAndCompanyAdministrationGuideToolStripMenuItem3.Text = "Database and Company Administration Guide";
			this.databaseAndCompanyAdministrationGuideToolStripMenuItem3.Tag = "99-3-5";
			this.databaseAndCompanyAdministrationGuideToolStripMenuItem3.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// releaseNotes2ToolStripMenuItem
			//
			this.releaseNotes2ToolStripMenuItem.Name = "releaseNotes2ToolStripMenuItem";
			this.releaseNotes2ToolStripMenuItem.Text = "Release Notes";
			this.releaseNotes2ToolStripMenuItem.Tag = "99-3-6";
			this.releaseNotes2ToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// yearEndChecklistsToolStripMenuItem
			//
			this.yearEndChecklistsToolStripMenuItem.Name = "yearEndChecklistsToolStripMenuItem";
			this.yearEndChecklistsToolStripMenuItem.Text = "Year-End Checklists";
			this.yearEndChecklistsToolStripMenuItem.Tag = "99-3-7";
			this.yearEndChecklistsToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// mobileAppsAndTimeEntrySetupChecklistToolStripMenuItem
			//
			this.mobileAppsAndTimeEntrySetupChecklistToolStripMenuItem.Name = "mobileAppsAndTimeEntrySetupChecklistToolStripMenuItem";
			this.mobileAppsAndTimeEntrySetupChecklistToolStripMenuItem.Text = "Mobile Apps and Time Entry Setup Checklist";
			this.mobileAppsAndTimeEntrySetupChecklistToolStripMenuItem.Tag = "99-3-8";
			this.mobileAppsAndTimeEntrySetupChecklistToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// allProductDocumentsToolStripMenuItem
			//
			this.allProductDocumentsToolStripMenuItem.Name = "allProductDocumentsToolStripMenuItem";
			this.allProductDocumentsToolStripMenuItem.Text = "All Product Documents";
			this.allProductDocumentsToolStripMenuItem.Tag = "99-3-9";
			this.allProductDocumentsToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// sageSupportToolStripMenuItem
			//
			this.sageSupportToolStripMenuItem.Name = "sageSupportToolStripMenuItem";
			this.sageSupportToolStripMenuItem.Text = "Support";
			this.sageSupportToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.knowledgebaseToolStripMenuItem, this.toolStripSeparator6, this.downloadsAndUpdatesToolStripMenuItem, this.liveChatToolStripMenuItem, this.enterASupportTicketToolStripMenuItem, this.toolStripSeparator1, this.supportUtilitiesToolStripMenuItem, this.remoteSupportSessionToolStripMenuItem });
			//
			// knowledgebaseToolStripMenuItem
			//
			this.knowledgebaseToolStripMenuItem.Name = "knowledgebaseToolStripMenuItem";
			this.knowledgebaseToolStripMenuItem.Text = "Knowledgebase";
			this.knowledgebaseToolStripMenuItem.Tag = "99-4-1";
			this.knowledgebaseToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// downloadsAndUpdatesToolStripMenuItem
			//
			this.downloadsAndUpdatesToolStripMenuItem.Name = "downloadsAndUpdatesToolStripMenuItem";
			this.downloadsAndUpdatesToolStripMenuItem.Text = "Downloads and Updates";
			this.downloadsAndUpdatesToolStripMenuItem.Tag = "99-4-2";
			this.downloadsAndUpdatesToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// liveChatToolStripMenuItem
			//
			this.liveChatToolStripMenuItem.Name = "liveChatToolStripMenuItem";
			this.liveChatToolStripMenuItem.Text = "Live Chat";
			this.liveChatToolStripMenuItem.Tag = "99-4-3";
			this.liveChatToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// enterASupportTicketToolStripMenuItem
			//
			this.enterASupportTicketToolStripMenuItem.Name = "enterASupportTicketToolStripMenuItem";
			this.enterASupportTicketToolStripMenuItem.Text = "Enter a Support Ticket";
			this.enterASupportTicketToolStripMenuItem.Tag = "99-4-4";
			this.enterASupportTicketToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// supportUtilitiesToolStripMenuItem
			//
			this.supportUtilitiesToolStripMenuItem.Name = "supportUtilitiesToolStripMenuItem";
			this.supportUtilitiesToolStripMenuItem.Text = "Support Utilities";
			this.supportUtilitiesToolStripMenuItem.Tag = "99-5-1";
			this.supportUtilitiesToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// remoteSupportSessionToolStripMenuItem
			//
			this.remoteSupportSessionToolStripMenuItem.Name = "remoteSupportSessionToolStripMenuItem";
			this.remoteSupportSessionToolStripMenuItem.Text = "Remote Support Session";
			this.remoteSupportSessionToolStripMenuItem.Tag = "99-5-2";
			this.remoteSupportSessionToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// onlineCommunityToolStripMenuItem
			//
			this.onlineCommunityToolStripMenuItem.Name = "onlineCommunityToolStripMenuItem";
			this.onlineCommunityToolStripMenuItem.Text = "Online Community";
			this.onlineCommunityToolStripMenuItem.Tag = "99-6-1";
			this.onlineCommunityToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.theUsersGroupToolStripMenuItem, this.sageUniversityToolStripMenuItem });
			this.onlineCommunityToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// theUsersGroupToolStripMenuItem
			//
			this.theUsersGroupToolStripMenuItem.Name = "theUsersGroupToolStripMenuItem";
			this.theUsersGroupToolStripMenuItem.Text = "The Users' Group";
			this.theUsersGroupToolStripMenuItem.Tag = "99-7-1";
			this.theUsersGroupToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// sageUniversityToolStripMenuItem
			//
			this.sageUniversityToolStripMenuItem.Name = "sageUniversityToolStripMenuItem";
			this.sageUniversityToolStripMenuItem.Text = "University";
			this.sageUniversityToolStripMenuItem.Tag = "99-8-1";
			this.sageUniversityToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// orderChecksAndFormsToolStripMenuItem
			//
			this.orderChecksAndFormsToolStripMenuItem.Name = "orderChecksAndFormsToolStripMenuItem";
			this.orderChecksAndFormsToolStripMenuItem.Text = "Order Checks and Forms";
			this.orderChecksAndFormsToolStripMenuItem.Tag = "99-9-1";
			this.orderChecksAndFormsToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// submitProductIdeaToolStripMenuItem
			//
			this.submitProductIdeaToolStripMenuItem.Name = "submitProductIdeaToolStripMenuItem";
			this.submitProductIdeaToolStripMenuItem.Text = "Submit a Product Idea";
			this.submitProductIdeaToolStripMenuItem.Tag = "99-11-1";
			this.submitProductIdeaToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// productEnhancementProgramToolStripMenuItem
			//
			this.productEnhancementProgramToolStripMenuItem.Name = "productEnhancementProgramToolStripMenuItem";
			this.productEnhancementProgramToolStripMenuItem.Text = "Product Enhancement Program";
			this.productEnhancementProgramToolStripMenuItem.Tag = "99-12-0";
			this.productEnhancementProgramToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// ipmParentToolStripMenuItem
			//
			this.ipmParentToolStripMenuItem.Name = "ipmParentToolStripMenuItem";
			this.ipmParentToolStripMenuItem.Text = "Messages";
			this.ipmParentToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.messageCenterToolStripMenuItem, this.ipmSettingsToolStripMenuItem });
			//
			// messageCenterToolStripMenuItem
			//
			this.messageCenterToolStripMenuItem.Name = "messageCenterToolStripMenuItem";
			this.messageCenterToolStripMenuItem.Text = "Message Center";
			this.messageCenterToolStripMenuItem.Tag = "99-14-1";
			this.messageCenterToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// ipmSettingsToolStripMenuItem
			//
			this.ipmSettingsToolStripMenuItem.Name = "ipmSettingsToolStripMenuItem";
			this.ipmSettingsToolStripMenuItem.Text = "Message Settings";
			this.ipmSettingsToolStripMenuItem.Tag = "99-14-2";
			this.ipmSettingsToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// aboutRalviZoToolStripMenuItem
			//
			this.aboutRalviZoToolStripMenuItem.Name = "aboutRalviZoToolStripMenuItem";
			this.aboutRalviZoToolStripMenuItem.Text = "About RalviZo";
			this.aboutRalviZoToolStripMenuItem.Tag = "99-13-0";
			this.aboutRalviZoToolStripMenuItem.Click += new System.EventHandler(this.mnuResourceOptionClick);
			//
			// Mnu_OpenLogViewer
			//
			this.Mnu_OpenLogViewer.Name = "Mnu_OpenLogViewer";
			this.Mnu_OpenLogViewer.Text = "Open Log Viewer";
			this.Mnu_OpenLogViewer.Click += new System.EventHandler(this.mnuOpenLogViewer_Click);
			//
			// resourcesToolStripMenuItem
			//
			this.resourcesToolStripMenuItem.Name = "resourcesToolStripMenuItem";
			this.resourcesToolStripMenuItem.Text = "&License";
			this.resourcesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { this.mnuCheckOut, this.mnuCheckIn, this.toolStripMenuItem5, this.mnuChangeServer, this.toolStripMenuItem1 });
			//
			// mnuCheckOut
			//
			this.mnuCheckOut.Name = "mnuCheckOut";
			this.mnuCheckOut.Text = "Check Out License Use";
			this.mnuCheckOut.Click += new System.EventHandler(this.mnuCheckOut_Click);
			//
			// mnuCheckIn
			//
			this.mnuCheckIn.Name = "mnuCheckIn";
			this.mnuCheckIn.Text = "Check In License Use";
			this.mnuCheckIn.Click += new System.EventHandler(this.mnuCheckIn_Click);
			//
			// mnuChangeServer
			//
			this.mnuChangeServer.Name = "mnuChangeServer";
			this.mnuChangeServer.Text = "Change License Server";
			this.mnuChangeServer.Click += new System.EventHandler(this.mnuChangeServer_Click);
			//
			// toolStripMenuItem1
			//
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Text = "Change License Server Only";
			this.toolStripMenuItem1.Click += new System.EventHandler(this.mnuChangeServerOnly_Click);
			this.toolStripMenuItem5.Name = "toolStripMenuItem5";
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator6.Name = "toolStripSeparator6";
			//
			// statusStrip1
			//
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.tsLabelCompany, this.tsLabelAccess, this.tsLabelAdministrator });
			this.statusStrip1.Location = new System.Drawing.Point(0, 708);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(1008, 22);
			this.tsLabelCompany.Name = "tsLabelCompany";
			this.tsLabelAccess.Name = "tsLabelAccess";
			this.tsLabelAdministrator.Name = "tsLabelAdministrator";
			this.tsLabelCompany.Spring = true;
			this.tsLabelCompany.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			//
			// splitContainer1
			//
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
			this.splitContainer1.Location = new System.Drawing.Point(0, 24);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.tabControl1);
			this.splitContainer1.Panel1.Controls.Add(this.pnlButtons);
			this.splitContainer1.Panel1.Controls.Add(this.pnlLogo);
			this.splitContainer1.Panel2.Controls.Add(this.pnlSettings);
			this.splitContainer1.Panel2.Controls.Add(this.tabMenu3);
			this.splitContainer1.Panel2.Controls.Add(this.tabMenu2);
			this.splitContainer1.Panel2.Controls.Add(this.tabMenu1);
			this.splitContainer1.Panel2.Controls.Add(this.Desktop1);
			this.splitContainer1.Panel2.Controls.Add(this.pnlCustomizeButton);
			this.splitContainer1.Panel2.Controls.Add(this.panel1);
			this.splitContainer1.Panel2.Controls.Add(this.bigTab1);
			this.splitContainer1.Panel2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.splitContainer1_Panel2_MouseDown);
			this.splitContainer1.Size = new System.Drawing.Size(1008, 684);
			this.splitContainer1.SplitterDistance = 260;
			this.splitContainer1.TabIndex = 0;
			this.splitContainer1.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitContainer1_SplitterMoved);
			//
			// pnlLogo
			//
			this.pnlLogo.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlLogo.Name = "pnlLogo";
			this.pnlLogo.Size = new System.Drawing.Size(260, 64);
			this.pnlLogo.MouseEnter += new System.EventHandler(this.pnlLogo_MouseEnter);
			//
			// tabControl1
			//
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.TabIndex = 1;
			this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
			//
			// tabPage1
			//
			this.tabPage1.Controls.Add(this.TV1);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Text = "Menu";
			this.tabPage1.UseVisualStyleBackColor = true;
			//
			// TV1
			//
			this.TV1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TV1.HideSelection = false;
			this.TV1.Name = "TV1";
			this.TV1.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterCollapse);
			this.TV1.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterExpand);
			this.TV1.DoubleClick += new System.EventHandler(this.OnTreeDoubleClick);
			this.TV1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTreeMouseDown);
			this.TV1.Enter += new System.EventHandler(this.MenuTreeEnter);
			//
			// tabPage2
			//
			this.tabPage2.Controls.Add(this.myMenu);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Text = "My Menu";
			this.tabPage2.UseVisualStyleBackColor = true;
			//
			// myMenu
			//
			this.myMenu.Dock = System.Windows.Forms.DockStyle.Fill;
			this.myMenu.HideSelection = false;
			this.myMenu.Name = "myMenu";
			this.myMenu.AfterCollapse += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterCollapse);
			this.myMenu.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.OnAfterExpand);
			this.myMenu.DoubleClick += new System.EventHandler(this.OnTreeDoubleClick);
			this.myMenu.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnTreeMouseDown);
			this.myMenu.Enter += new System.EventHandler(this.MenuTreeEnter);
			this.TV1.VisibleChanged += new System.EventHandler(this.TV1_VisibleChanged);
			this.myMenu.VisibleChanged += new System.EventHandler(this.myMenu_VisibleChanged);
			this.myMenu.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.myMenu_KeyPress);
			//
			// pnlButtons
			//
			this.pnlButtons.Controls.Add(this.btnMenu);
			this.pnlButtons.Controls.Add(this.btnSettings);
			this.pnlButtons.Controls.Add(this.btnDashboard);
			this.pnlButtons.Controls.Add(this.btnCalendar);
			this.pnlButtons.Controls.Add(this.btnCalc);
			this.pnlButtons.Controls.Add(this.btnLiveChat);
			this.pnlButtons.Controls.Add(this.btnMessages);
			this.pnlButtons.Controls.Add(this.btnHelp);
			this.pnlButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlButtons.Name = "pnlButtons";
			this.pnlButtons.Size = new System.Drawing.Size(260, 40);
			this.pnlButtons.MouseEnter += new System.EventHandler(this.pnlButtons_MouseEnter);
			//
			// btnMenu
			//
			this.btnMenu.Location = new System.Drawing.Point(4, 4);
			this.btnMenu.Name = "btnMenu";
			this.btnMenu.Size = new System.Drawing.Size(32, 32);
			this.ToolTip1.SetToolTip(this.btnMenu, "Menu");
			this.btnMenu.UseVisualStyleBackColor = true;
			this.btnMenu.Click += new System.EventHandler(this.btnMenu_Click);
			//
			// btnSettings
			//
			this.btnSettings.Location = new System.Drawing.Point(36, 4);
			this.btnSettings.Name = "btnSettings";
			this.btnSettings.Size = new System.Drawing.Size(32, 32);
			this.ToolTip1.SetToolTip(this.btnSettings, "Settings");
			this.btnSettings.UseVisualStyleBackColor = true;
			this.btnSettings.Click += new System.EventHandler(this.btnSettings_Click);
			//
			// btnDashboard
			//
			this.btnDashboard.Location = new System.Drawing.Point(68, 4);
			this.btnDashboard.Name = "btnDashboard";
			this.btnDashboard.Size = new System.Drawing.Size(32, 32);
			this.ToolTip1.SetToolTip(this.btnDashboard, "Dashboard");
			this.btnDashboard.UseVisualStyleBackColor = true;
			this.btnDashboard.Click += new System.EventHandler(this.btnDashboard_Click);
			//
			// btnCalendar
			//
			this.btnCalendar.Location = new System.Drawing.Point(100, 4);
			this.btnCalendar.Name = "btnCalendar";
			this.btnCalendar.Size = new System.Drawing.Size(32, 32);
			this.ToolTip1.SetToolTip(this.btnCalendar, "Calendar");
			this.btnCalendar.UseVisualStyleBackColor = true;
			this.btnCalendar.Click += new System.EventHandler(this.btnCalendar_Click);
			//
			// btnCalc
			//
			this.btnCalc.Location = new System.Drawing.Point(132, 4);
			this.btnCalc.Name = "btnCalc";
			this.btnCalc.Size = new System.Drawing.Size(32, 32);
			this.ToolTip1.SetToolTip(this.btnCalc, "Calculator");
			this.btnCalc.UseVisualStyleBackColor = true;
			this.btnCalc.Click += new System.EventHandler(this.btnCalc_Click);
			//
			// btnLiveChat
			//
			this.btnLiveChat.Location = new System.Drawing.Point(164, 4);
			this.btnLiveChat.Name = "btnLiveChat";
			this.btnLiveChat.Size = new System.Drawing.Size(32, 32);
			this.ToolTip1.SetToolTip(this.btnLiveChat, "Live Chat");
			this.btnLiveChat.UseVisualStyleBackColor = true;
			this.btnLiveChat.Click += new System.EventHandler(this.btnLiveChat_Click);
			//
			// btnMessages
			//
			this.btnMessages.Location = new System.Drawing.Point(196, 4);
			this.btnMessages.Name = "btnMessages";
			this.btnMessages.Size = new System.Drawing.Size(32, 32);
			this.ToolTip1.SetToolTip(this.btnMessages, "Messages");
			this.btnMessages.UseVisualStyleBackColor = true;
			this.btnMessages.Click += new System.EventHandler(this.btnMessages_Click);
			//
			// btnHelp
			//
			this.btnHelp.Location = new System.Drawing.Point(228, 4);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(32, 32);
			this.ToolTip1.SetToolTip(this.btnHelp, "Help");
			this.btnHelp.UseVisualStyleBackColor = true;
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			this.btnMessages.Paint += new System.Windows.Forms.PaintEventHandler(this.btnMessages_Paint);
			//
			// bigTab1
			//
			this.bigTab1.Dock = System.Windows.Forms.DockStyle.Top;
			this.bigTab1.Name = "bigTab1";
			this.bigTab1.Size = new System.Drawing.Size(744, 56);
			//
			// panel1
			//
			this.panel1.Controls.Add(this.lnkDatabaseAdmin);
			this.panel1.Controls.Add(this.lnkLicenseServer);
			this.panel1.Controls.Add(this.lnkCompany);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(744, 24);
			//
			// lnkCompany
			//
			this.lnkCompany.AutoSize = true;
			this.lnkCompany.Location = new System.Drawing.Point(480, 4);
			this.lnkCompany.Name = "lnkCompany";
			this.lnkCompany.Text = "Open Company";
			this.lnkCompany.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkCompany_LinkClicked);
			this.lnkCompany.SizeChanged += new System.EventHandler(this.lnkCompany_SizeChanged);
			//
			// lnkLicenseServer
			//
			this.lnkLicenseServer.AutoSize = true;
			this.lnkLicenseServer.Location = new System.Drawing.Point(300, 4);
			this.lnkLicenseServer.Name = "lnkLicenseServer";
			this.lnkLicenseServer.Text = "License Server";
			this.lnkLicenseServer.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler((sender, e) => this.mnuChangeServerOnly_Click(sender, e));
			//
			// lnkDatabaseAdmin
			//
			this.lnkDatabaseAdmin.AutoSize = true;
			this.lnkDatabaseAdmin.Location = new System.Drawing.Point(8, 4);
			this.lnkDatabaseAdmin.Name = "lnkDatabaseAdmin";
			this.lnkDatabaseAdmin.Text = "Database Administration";
			this.lnkDatabaseAdmin.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDatabaseAdmin_LinkClicked);
			this.lnkDatabaseAdmin.SizeChanged += new System.EventHandler(this.lnkDatabaseAdmin_SizeChanged);
			//
			// pnlCustomizeButton
			//
			this.pnlCustomizeButton.Controls.Add(this.btnCustomize);
			this.pnlCustomizeButton.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlCustomizeButton.Name = "pnlCustomizeButton";
			this.pnlCustomizeButton.Size = new System.Drawing.Size(744, 32);
			//
			// btnCustomize
			//
			this.btnCustomize.Location = new System.Drawing.Point(4, 4);
			this.btnCustomize.Name = "btnCustomize";
			this.btnCustomize.Size = new System.Drawing.Size(120, 24);
			this.btnCustomize.Text = "Customize";
			this.btnCustomize.UseVisualStyleBackColor = true;
			this.btnCustomize.Click += new System.EventHandler(this.btnCustomize_Click);
			//
			// Desktop1
			//
			this.Desktop1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Desktop1.Name = "Desktop1";
			this.Desktop1.MouseEnter += new System.EventHandler(this.Desktop1_MouseEnter);
			//
			// tabMenu1
			//
			this.tabMenu1.Location = new System.Drawing.Point(0, 80);
			this.tabMenu1.Name = "tabMenu1";
			this.tabMenu1.Visible = false;
			//
			// tabMenu2
			//
			this.tabMenu2.Location = new System.Drawing.Point(200, 80);
			this.tabMenu2.Name = "tabMenu2";
			this.tabMenu2.Visible = false;
			//
			// tabMenu3
			//
			this.tabMenu3.Location = new System.Drawing.Point(400, 80);
			this.tabMenu3.Name = "tabMenu3";
			this.tabMenu3.Visible = false;
			this.tabMenu1.VisibleChanged += new System.EventHandler(this.tabMenu1_VisibleChanged);
			//
			// pnlSettings
			//
			this.pnlSettings.Controls.Add(this.chkTab1);
			this.pnlSettings.Controls.Add(this.chkTab2);
			this.pnlSettings.Controls.Add(this.chkTab3);
			this.pnlSettings.Controls.Add(this.chkTab4);
			this.pnlSettings.Controls.Add(this.chkTab5);
			this.pnlSettings.Controls.Add(this.chkTab6);
			this.pnlSettings.Controls.Add(this.chkTab7);
			this.pnlSettings.Controls.Add(this.chkTab8);
			this.pnlSettings.Controls.Add(this.chkTab9);
			this.pnlSettings.Controls.Add(this.rdoHideAll);
			this.pnlSettings.Controls.Add(this.rdoShowSelected);
			this.pnlSettings.Controls.Add(this.chkAutoLaunch);
			this.pnlSettings.Controls.Add(this.btnApply);
			this.pnlSettings.Controls.Add(this.btnCancel);
			this.pnlSettings.Location = new System.Drawing.Point(0, 80);
			this.pnlSettings.Name = "pnlSettings";
			this.pnlSettings.Size = new System.Drawing.Size(320, 360);
			this.pnlSettings.Visible = false;
			//
			// chkTab1
			//
			this.chkTab1.AutoSize = true;
			this.chkTab1.Location = new System.Drawing.Point(32, 40);
			this.chkTab1.Name = "chkTab1";
			this.chkTab1.Text = "Tab 1";
			this.chkTab1.CheckedChanged += new System.EventHandler(this.OnSettingsCheckChanged);
			//
			// chkTab2
			//
			this.chkTab2.AutoSize = true;
			this.chkTab2.Location = new System.Drawing.Point(32, 64);
			this.chkTab2.Name = "chkTab2";
			this.chkTab2.Text = "Tab 2";
			this.chkTab2.CheckedChanged += new System.EventHandler(this.OnSettingsCheckChanged);
			//
			// chkTab3
			//
			this.chkTab3.AutoSize = true;
			this.chkTab3.Location = new System.Drawing.Point(32, 88);
			this.chkTab3.Name = "chkTab3";
			this.chkTab3.Text = "Tab 3";
			this.chkTab3.CheckedChanged += new System.EventHandler(this.OnSettingsCheckChanged);
			//
			// chkTab4
			//
			this.chkTab4.AutoSize = true;
			this.chkTab4.Location = new System.Drawing.Point(32, 112);
			this.chkTab4.Name = "chkTab4";
			this.chkTab4.Text = "Tab 4";
			this.chkTab4.CheckedChanged += new System.EventHandler(this.OnSettingsCheckChanged);
			//
			// chkTab5
			//
			this.chkTab5.AutoSize = true;
			this.chkTab5.Location = new System.Drawing.Point(32, 136);
			this.chkTab5.Name = "chkTab5";
			this.chkTab5.Text = "Tab 5";
			this.chkTab5.CheckedChanged += new System.EventHandler(this.OnSettingsCheckChanged);
			//
			// chkTab6
			//
			this.chkTab6.AutoSize = true;
			this.chkTab6.Location = new System.Drawing.Point(32, 160);
			this.chkTab6.Name = "chkTab6";
			this.chkTab6.Text = "Tab 6";
			this.chkTab6.CheckedChanged += new System.EventHandler(this.OnSettingsCheckChanged);
			//
			// chkTab7
			//
			this.chkTab7.AutoSize = true;
			this.chkTab7.Location = new System.Drawing.Point(32, 184);
			this.chkTab7.Name = "chkTab7";
			this.chkTab7.Text = "Tab 7";
			this.chkTab7.CheckedChanged += new System.EventHandler(this.OnSettingsCheckChanged);
			//
			// chkTab8
			//
			this.chkTab8.AutoSize = true;
			this.chkTab8.Location = new System.Drawing.Point(32, 208);
			this.chkTab8.Name = "chkTab8";
			this.chkTab8.Text = "Tab 8";
			this.chkTab8.CheckedChanged += new System.EventHandler(this.OnSettingsCheckChanged);
			//
			// chkTab9
			//
			this.chkTab9.AutoSize = true;
			this.chkTab9.Location = new System.Drawing.Point(32, 232);
			this.chkTab9.Name = "chkTab9";
			this.chkTab9.Text = "Tab 9";
			this.chkTab9.CheckedChanged += new System.EventHandler(this.OnSettingsCheckChanged);
			//
			// rdoHideAll
			//
			this.rdoHideAll.AutoSize = true;
			this.rdoHideAll.Location = new System.Drawing.Point(8, 8);
			this.rdoHideAll.Name = "rdoHideAll";
			this.rdoHideAll.Text = "Hide all tabs";
			this.rdoHideAll.CheckedChanged += new System.EventHandler(this.rdoHideAll_CheckedChanged);
			//
			// rdoShowSelected
			//
			this.rdoShowSelected.AutoSize = true;
			this.rdoShowSelected.Location = new System.Drawing.Point(8, 260);
			this.rdoShowSelected.Name = "rdoShowSelected";
			this.rdoShowSelected.Text = "Show selected tabs";
			this.rdoShowSelected.CheckedChanged += new System.EventHandler(this.rdoShowSelected_CheckedChanged);
			//
			// chkAutoLaunch
			//
			this.chkAutoLaunch.AutoSize = true;
			this.chkAutoLaunch.Location = new System.Drawing.Point(8, 290);
			this.chkAutoLaunch.Name = "chkAutoLaunch";
			this.chkAutoLaunch.Text = "Open the dashboard when a company opens";
			this.chkAutoLaunch.CheckedChanged += new System.EventHandler(this.chkAutoLaunch_CheckedChanged);
			//
			// btnApply
			//
			this.btnApply.Location = new System.Drawing.Point(150, 322);
			this.btnApply.Name = "btnApply";
			this.btnApply.Size = new System.Drawing.Size(75, 26);
			this.btnApply.Text = "Apply";
			this.btnApply.UseVisualStyleBackColor = true;
			this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
			//
			// btnCancel
			//
			this.btnCancel.Location = new System.Drawing.Point(232, 322);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 26);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			//
			// Timer1
			//
			this.Timer1.Tick += new System.EventHandler(this.Timer1_Tick);
			//
			// UpdateInProgress_Timer
			//
			this.UpdateInProgress_Timer.Tick += new System.EventHandler(this.UpdateInProgress_Timer_Tick);
			//
			// ImageList1
			//
			this.ImageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.ImageList1.ImageSize = new System.Drawing.Size(16, 16);
			//
			// imgNotificationIcons
			//
			this.imgNotificationIcons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imgNotificationIcons.ImageSize = new System.Drawing.Size(16, 16);
			//
			// SpaceWarning
			//
			this.SpaceWarning.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.SpaceWarning.BalloonTipClicked += new System.EventHandler(this.SpaceWarning_BalloonTipClicked);
			this.SpaceWarning.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.SpaceWarning_MouseDoubleClick);
			//
			// BackupWarning_NotifyIcon
			//
			this.BackupWarning_NotifyIcon.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.BackupWarning_NotifyIcon.BalloonTipClicked += new System.EventHandler(this.BackupWarning_NotifyIcon_BalloonTipClicked);
			this.BackupWarning_NotifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.BackupWarning_NotifyIcon_MouseDoubleClick);
			//
			// DuplicateLinkNumbersReminder
			//
			this.DuplicateLinkNumbersReminder.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.DuplicateLinkNumbersReminder.BalloonTipClicked += new System.EventHandler(this.DuplicateLinkNumbersReminder_BalloonTipClicked);
			this.DuplicateLinkNumbersReminder.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.DuplicateLinkNumbersReminder_MouseDoubleClick);
			//
			// MBMainMenu
			//
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(1008, 730);
			this.Controls.Add(this.splitContainer1);
			this.Controls.Add(this.statusStrip1);
			this.Controls.Add(this.menuStrip1);
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.KeyPreview = true;
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "MBMainMenu";
			this.StartPosition = System.Windows.Forms.FormStartPosition.WindowsDefaultBounds;
			this.Load += new System.EventHandler(this.MainMenu_Load);
			this.Shown += new System.EventHandler(this.MainMenu_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MBMainMenu_FormClosing);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.MainMenu_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.MainMenu_KeyPress);
			this.LocationChanged += new System.EventHandler(this.MBMainMenu_LocationChanged);
			this.Resize += new System.EventHandler(this.MBMainMenu_Resize);
			this.SizeChanged += new System.EventHandler(this.MBMainMenu_SizeChanged);
			this.Closing += new System.ComponentModel.CancelEventHandler(this.MainMenu_Closing);
			this.Closed += new System.EventHandler(this.MainMenu_Closed);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.pnlSettings.ResumeLayout(false);
			this.pnlSettings.PerformLayout();
			this.pnlButtons.ResumeLayout(false);
			this.tabControl1.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
