/*
 * Shows a dialog that lists company databases, either active or archived, and lets the user open
 * one. Opening checks the database's minimum version, can run an integrity check, and times a
 * sample query against a baseline kept for each machine. It stops when another session holds
 * exclusive access, or when exclusive access is asked for while others are connected. On success
 * it hides the dialog and queues CompList_DblClick on the main menu form. The list comes from
 * InitialCompanies, whose entries also carry the current user's permissions, and these decide
 * which checkboxes show and how tall the list is.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ZalriRix.BusinessLogic;
using ZalriRix.DataAccess;
using ZalriRix.HelpViewer;
using ZalriRix.Messaging;
using ZalriRix.MasterBuilder.AppInit;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Utilities;
using NorveTor.Database;
using NorveTor.SQL;
using NorveTor.AzureRelay;
using Settings = Sage.Settings;

namespace ZalriRix.MasterBuilder.Forms.Main
{
    internal class CompanyList
        : VbxForm
    {
        /// <summary>
        /// Matches the signature of MBMainMenu.CompList_DblClick so that handler can be queued
        /// through BeginInvoke.
        /// </summary>
        delegate void MainMenuDblClickHandler();

        private System.ComponentModel.IContainer components;
        public ToolTip ToolTip1;
        private Button _Command1_1;
        private Button _Command1_0;
        public ListBox CompList;
        private RadioButton showActiveCompanies;
        private RadioButton showArchiveCompanies;
        private Button button1;
        public VbxCheckBox chkExclusiveAccess;
        public VbxCheckBox chkAdministratorRights;
        private LinkLabel linkLabel1;
        private LinkLabel lnkRefreshCompanyList;

        /// <summary>
        /// Name to preselect whenever the list is rebuilt; it is seeded from InitialCompany on load
        /// and replaced by the chosen name on each open attempt, even one that then fails, so the
        /// same entry is reselected next time.
        /// </summary>
        private string DefaultCompany = string.Empty;
        public string InitialCompany = string.Empty;
        /// <summary>
        /// Holds both active and archived databases; LoadCompanyList filters it by IsArchive and
        /// CurrentUsersPermissions looks entries up by DatabaseName, so names shown in the list
        /// must match entries here.
        /// </summary>
        internal List<DatabaseInfo_Extended> InitialCompanies = new List<DatabaseInfo_Extended>();
        private ProductEdition installedProductEdition = GateKeeper.GetProductEdition();

        /// <summary>
        /// Slot 0 is the Open button and slot 1 the Cancel button; Command1_Click relies on these
        /// positions to tell the two apart.
        /// </summary>
        public Button[] Command1 = new Button[2];
        private static CompanyList m_vb6FormDefInstance;
        /// <summary>
        /// True only while the DefInstance getter runs the constructor, which tells the constructor
        /// to register that new object as the shared instance.
        /// </summary>
        private static bool m_InitializingDefInstance;

        /// <summary>
        /// Lazily creates the shared form, and creates a new one when the previous one has been
        /// disposed, so callers never get a disposed form from the getter.
        /// </summary>
        public static CompanyList DefInstance
        {
            get
            {
                if (m_vb6FormDefInstance == null || m_vb6FormDefInstance.IsDisposed)
                {
                    m_InitializingDefInstance = true;
                    m_vb6FormDefInstance = new CompanyList();
                    m_InitializingDefInstance = false;
                    m_vb6FormDefInstance.mHasDefInstance = true;
                }
                return m_vb6FormDefInstance;
            }
            set
            {
                m_vb6FormDefInstance = value;
            }
        }

        public CompanyList()
        {
            // The shared slot is claimed only while it is empty, either because DefInstance is
            // building this object or because this form type declares the assembly's entry point;
            // any other instance stays separate. The catch keeps construction from failing when
            // EntryPoint is null.
            if (m_vb6FormDefInstance == null)
            {
                if (m_InitializingDefInstance)
                {
                    m_vb6FormDefInstance = this;
                }
                else
                {
                    try
                    {
                        //For the start-up form, the first instance created is the default instance.
                        if (System.Reflection.Assembly.GetExecutingAssembly().EntryPoint.DeclaringType == this.GetType())
                        {
                            m_vb6FormDefInstance = this;
                        }
                    }
                    catch
                    {
                    }
                }
            }
            InitializeComponent();
            // Must follow InitializeComponent, because it copies the button references that
            // InitializeComponent creates.
            InitializeCommand1();
        }

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool Disposing)
        {
            if (Disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(Disposing);
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.ToolTip1 = new ToolTip(this.components);
            this._Command1_1 = new Button();
            this._Command1_0 = new Button();
            this.CompList = new ListBox();
            this.showActiveCompanies = new RadioButton();
            this.showArchiveCompanies = new RadioButton();
            this.button1 = new Button();
            this.chkExclusiveAccess = new VbxCheckBox();
            this.chkAdministratorRights = new VbxCheckBox();
            this.linkLabel1 = new LinkLabel();
            this.lnkRefreshCompanyList = new LinkLabel();
            this.SuspendLayout();
            //
            // _Command1_1
            //
            this._Command1_1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._Command1_1.BackColor = SystemColors.Control;
            this._Command1_1.Cursor = Cursors.Default;
            this._Command1_1.ForeColor = SystemColors.ControlText;
            this._Command1_1.Location = new Point(229, 307);
            this._Command1_1.Name = "_Command1_1";
            this._Command1_1.RightToLeft = RightToLeft.No;
            this._Command1_1.Size = new Size(80, 25);
            this._Command1_1.TabIndex = 4;
            this._Command1_1.Text = "Cancel";
            this._Command1_1.UseVisualStyleBackColor = true;
            this._Command1_1.Click += new EventHandler(this.Command1_Click);
            //
            // _Command1_0
            //
            this._Command1_0.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._Command1_0.BackColor = SystemColors.Control;
            this._Command1_0.Cursor = Cursors.Default;
            this._Command1_0.ForeColor = SystemColors.ControlText;
            this._Command1_0.Location = new Point(145, 307);
            this._Command1_0.Name = "_Command1_0";
            this._Command1_0.RightToLeft = RightToLeft.No;
            this._Command1_0.Size = new Size(80, 25);
            this._Command1_0.TabIndex = 3;
            this._Command1_0.Text = "Open";
            this._Command1_0.UseVisualStyleBackColor = true;
            this._Command1_0.Click += new EventHandler(this.Command1_Click);
            //
            // CompList
            //
            this.CompList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.CompList.BackColor = SystemColors.Window;
            this.CompList.Cursor = Cursors.Default;
            this.CompList.ForeColor = SystemColors.WindowText;
            this.CompList.IntegralHeight = false;
            this.CompList.ItemHeight = 15;
            this.CompList.Location = new Point(25, 56);
            this.CompList.Name = "CompList";
            this.CompList.RightToLeft = RightToLeft.No;
            this.CompList.Size = new Size(282, 181);
            this.CompList.Sorted = true;
            this.CompList.TabIndex = 0;
            this.CompList.SelectedIndexChanged += new EventHandler(this.CompList_SelectedIndexChanged);
            this.CompList.DoubleClick += new EventHandler(this.CompList_DoubleClick);
            this.CompList.KeyPress += new KeyPressEventHandler(this.CompList_KeyPress);
            //
            // showActiveCompanies
            //
            this.showActiveCompanies.AutoSize = true;
            this.showActiveCompanies.Checked = true;
            this.showActiveCompanies.ForeColor = SystemColors.WindowText;
            this.showActiveCompanies.Location = new Point(25, 30);
            this.showActiveCompanies.Name = "showActiveCompanies";
            this.showActiveCompanies.Size = new Size(149, 19);
            this.showActiveCompanies.TabIndex = 6;
            this.showActiveCompanies.TabStop = true;
            this.showActiveCompanies.Text = "Show active companies";
            this.showActiveCompanies.UseVisualStyleBackColor = true;
            this.showActiveCompanies.CheckedChanged += new EventHandler(this.showActiveCompanies_CheckedChanged);
            //
            // showArchiveCompanies
            //
            this.showArchiveCompanies.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.showArchiveCompanies.AutoSize = true;
            this.showArchiveCompanies.ForeColor = SystemColors.WindowText;
            this.showArchiveCompanies.Location = new Point(212, 30);
            this.showArchiveCompanies.Name = "showArchiveCompanies";
            this.showArchiveCompanies.Size = new Size(100, 19);
            this.showArchiveCompanies.TabIndex = 7;
            this.showArchiveCompanies.Text = "Show archives";
            this.showArchiveCompanies.UseVisualStyleBackColor = true;
            //
            // button1
            //
            this.button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.button1.BackColor = SystemColors.Control;
            this.button1.Cursor = Cursors.Default;
            this.button1.ForeColor = SystemColors.ControlText;
            this.button1.Location = new Point(24, 307);
            this.button1.Name = "button1";
            this.button1.RightToLeft = RightToLeft.No;
            this.button1.Size = new Size(80, 25);
            this.button1.TabIndex = 5;
            this.button1.Text = "Help";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            //
            // chkExclusiveAccess
            //
            this.chkExclusiveAccess.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkExclusiveAccess.AutoSize = true;
            this.chkExclusiveAccess.BackColor = SystemColors.Control;
            this.chkExclusiveAccess.Cursor = Cursors.Default;
            this.chkExclusiveAccess.DataChanged = false;
            this.chkExclusiveAccess.DataField = "";
            this.chkExclusiveAccess.ForeColor = SystemColors.WindowText;
            this.chkExclusiveAccess.HasChangeHistory = false;
            this.chkExclusiveAccess.Location = new Point(26, 274);
            this.chkExclusiveAccess.Name = "chkExclusiveAccess";
            this.chkExclusiveAccess.RightToLeft = RightToLeft.No;
            this.chkExclusiveAccess.Size = new Size(167, 19);
            this.chkExclusiveAccess.TabIndex = 2;
            this.chkExclusiveAccess.Tag = "";
            this.chkExclusiveAccess.Text = "Open company exclusively";
            this.chkExclusiveAccess.UseVisualStyleBackColor = false;
            //
            // chkAdministratorRights
            //
            this.chkAdministratorRights.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.chkAdministratorRights.AutoSize = true;
            this.chkAdministratorRights.BackColor = SystemColors.Control;
            this.chkAdministratorRights.Cursor = Cursors.Default;
            this.chkAdministratorRights.DataChanged = false;
            this.chkAdministratorRights.DataField = "";
            this.chkAdministratorRights.ForeColor = SystemColors.WindowText;
            this.chkAdministratorRights.HasChangeHistory = false;
            this.chkAdministratorRights.Location = new Point(26, 249);
            this.chkAdministratorRights.Name = "chkAdministratorRights";
            this.chkAdministratorRights.RightToLeft = RightToLeft.No;
            this.chkAdministratorRights.Size = new Size(243, 19);
            this.chkAdministratorRights.TabIndex = 1;
            this.chkAdministratorRights.Tag = "";
            this.chkAdministratorRights.Text = "Open company with Administrator rights";
            this.chkAdministratorRights.UseVisualStyleBackColor = false;
            this.chkAdministratorRights.EnabledChanged += new EventHandler(this.chkAdministratorRights_EnabledChanged);
            //
            // linkLabel1
            //
            this.linkLabel1.ActiveLinkColor = SystemColors.HotTrack;
            this.linkLabel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.BackColor = Color.Transparent;
            this.linkLabel1.DisabledLinkColor = SystemColors.HotTrack;
            this.linkLabel1.ForeColor = SystemColors.HotTrack;
            this.linkLabel1.LinkBehavior = LinkBehavior.HoverUnderline;
            this.linkLabel1.LinkColor = SystemColors.HotTrack;
            this.linkLabel1.Location = new Point(22, 337);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new Size(51, 15);
            this.linkLabel1.TabIndex = 8;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "RDPLink";
            this.linkLabel1.Visible = false;
            this.linkLabel1.VisitedLinkColor = SystemColors.HotTrack;
            this.linkLabel1.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            this.linkLabel1.MouseEnter += new EventHandler(this.linkLabel1_MouseEnter);
            this.linkLabel1.MouseLeave += new EventHandler(this.linkLabel1_MouseLeave);
            //
            // lnkRefreshCompanyList
            //
            this.lnkRefreshCompanyList.ActiveLinkColor = SystemColors.HotTrack;
            this.lnkRefreshCompanyList.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.lnkRefreshCompanyList.BackColor = Color.Transparent;
            this.lnkRefreshCompanyList.DisabledLinkColor = SystemColors.HotTrack;
            this.lnkRefreshCompanyList.ForeColor = SystemColors.HotTrack;
            this.lnkRefreshCompanyList.LinkBehavior = LinkBehavior.HoverUnderline;
            this.lnkRefreshCompanyList.LinkColor = SystemColors.HotTrack;
            this.lnkRefreshCompanyList.Location = new Point(165, 337);
            this.lnkRefreshCompanyList.Name = "lnkRefreshCompanyList";
            this.lnkRefreshCompanyList.Size = new Size(148, 15);
            this.lnkRefreshCompanyList.TabIndex = 9;
            this.lnkRefreshCompanyList.TabStop = true;
            this.lnkRefreshCompanyList.Text = "Refresh Company List";
            this.lnkRefreshCompanyList.TextAlign = ContentAlignment.TopRight;
            this.lnkRefreshCompanyList.VisitedLinkColor = SystemColors.HotTrack;
            this.lnkRefreshCompanyList.Click += new EventHandler(this.lnkRefreshCompanyList_Clicked);
            //
            // CompanyList
            //
            this.BackColor = SystemColors.Control;
            this.ClientSize = new Size(336, 356);
            this.ControlBox = false;
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.chkAdministratorRights);
            this.Controls.Add(this.chkExclusiveAccess);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.showArchiveCompanies);
            this.Controls.Add(this.showActiveCompanies);
            this.Controls.Add(this._Command1_1);
            this.Controls.Add(this._Command1_0);
            this.Controls.Add(this.CompList);
            this.Controls.Add(this.lnkRefreshCompanyList);
            this.Cursor = Cursors.Default;
            this.Font = new Font("Segoe UI", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.HelpContextID = 8030;
            this.Icon = Properties.Resources.ProductIcon;
            this.LoadOnceOnly = true;
            this.Location = new Point(3, 23);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new Size(352, 380);
            this.Name = "CompanyList";
            this.RightToLeft = RightToLeft.No;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Company List";
            this.Closed += new EventHandler(this.CompanyList_Closed);
            this.Load += new EventHandler(this.CompanyList_Load);
            this.Shown += new EventHandler(this.CompanyList_Shown);
            this.KeyPress += new KeyPressEventHandler(this.CompanyList_KeyPress);
            this.Resize += new EventHandler(this.CompanyList_Resize);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void InitializeCommand1()
        {
            this.Command1[1] = _Command1_1;
            this.Command1[0] = _Command1_0;
        }

        private void Command1_Click(Object eventSender, System.EventArgs eventArgs)
        {
            // Both buttons share this handler; Open (0) takes the same path as a double-click,
            // Cancel (1) hides the form instead of closing it, and a sender not in the array gives
            // -1 and does nothing.
            int Index = Array.IndexOf(this.Command1, eventSender);
            switch (Index)
            {
                case 0:
                    this.CompList_DoubleClick(this.CompList, eventArgs);
                    break;
                case 1:
                    if (Owner != null)
                        Owner.Activate();
                    Visible = false;
                    break;
            }
        }
        /// <summary>
        /// Runs the server's integrity routine for the named database and its edition; any failure
        /// is reported in a message box and swallowed, so the open attempt carries on afterward.
        /// </summary>
        private static void EnsureIntegrityOfDatabase (string name, NorveTor.SQL.Database database)
        {
            try
            {
                database.Server.EnsureIntegrityOfNewRalviZoDatabase
                    ( name
                    , database.GetProductEdition()
                    );
            }
            catch (Exception ex)
            {
                //Not quite perfect as we use the inner exception if available
                //Ideally we want to unwind only the outer most layer of several layers wraps around a root cause
                if (ex.InnerException != null)
                {
                    MessageBox.Show(ex.InnerException.Message);
                }
                else
                {
                    MessageBox.Show(ex.Message);
                }
            }
        }
        /// <summary>
        /// Each failed check returns before the form hides, which leaves the dialog open for
        /// another choice; only when every check passes is the form hidden and the main menu's
        /// handler queued.
        /// </summary>
        private void CompList_DoubleClick(System.Object eventSender, System.EventArgs eventArgs)
        {
            if (CompList.Items.Count == 0) return;

            using (var wc = new WaitCursor ())
            {
                DefaultCompany = CompList.SelectedItem.ToString();

                // The database object is disposed at the end of this block, before the main menu
                // handler gets to run.
                using (NorveTor.SQL.Database database = DatabaseConnection.Server.GetDatabase(DefaultCompany))
                {
                    // Figure out version of database
                    if (database.MinimumInitialVersion() == false)
                    {
                        MBMessageBox.mbMsgBox(string.Format("You cannot use the '{0}' database.\r\n\r\nIt was created before the official release of Sage 100 Contractor 2016 (version 20.1) and is not supported. ", DefaultCompany));
                        return;
                    }

                    // The integrity check is opt-in through a shared setting, and because its
                    // errors are swallowed it never blocks the open.
                    if (Settings.Shared.IsSet("EnsureIntegrityOfDatabase"))
                    {
                        EnsureIntegrityOfDatabase(DefaultCompany, database);
                    }

                    AnalyzePerformance(database);

                    NorveTor.SQL.Database.ActiveUser info = database.GetExclusiveAccessUser();
                    // Access counts as free when nobody holds exclusive access, or when the holder
                    // is this very process: same login name ignoring case, Computer starting with
                    // this machine name plus '¦', Application starting with this process name plus
                    // '¦', and the same process id. The same login from another process or machine
                    // falls to the else branch.
                    if (info == null || (info.Name.ToUpper() == DatabaseConnection.Server.UserName.ToUpper() && info.Computer.StartsWith(Environment.MachineName + "¦") && info.Application.StartsWith(System.Diagnostics.Process.GetCurrentProcess().ProcessName + "¦") && info.ProcessId == System.Diagnostics.Process.GetCurrentProcess().Id))
                    {
                        // Other connections are counted only when exclusive access is requested;
                        // with any active user the connection list is shown, the checkbox is
                        // cleared and the open is abandoned.
                        if (chkExclusiveAccess.Checked)
                        {
                            var aTotalConnections = database.GetActiveUsers();

                            if (aTotalConnections.Count > 0)
                            {
                                ActiveConnections.Show ( this, database
                                                       , "Exclusive Access is not currently available: Other users are connected to this database."
                                                       , this.Icon, Application.ProductName, (decimal)GlobalConstants.dpiFactor
                                                       );
                                chkExclusiveAccess.Checked = false;
                                return;
                            }
                        }
                    }
                    else
                    {
                        MBMessageBox.mbMsgBox($"The database \"{DefaultCompany}\" is opened exclusively by \"{info.Name}\".");
                        return;
                    }
                }
            }
            if (Owner != null)
                Owner.Activate();
            Visible = false;
            // BeginInvoke queues the main menu's handler instead of calling it, so it runs only
            // after this handler has returned.
            MBMainMenu.DefInstance.BeginInvoke(new MainMenuDblClickHandler(MBMainMenu.DefInstance.CompList_DblClick));
        }

        /// <summary>
        /// Times a full read of Common.PerformanceTest, compares it with the average of earlier
        /// measurements stored for this host, warns when the read is much slower, then stores the
        /// new timing. Every exception is swallowed, so this check never prevents opening a
        /// company.
        /// </summary>
        private void AnalyzePerformance (NorveTor.SQL.Database database)
        {
            try
            {
                using (Connection connection = database.CreateConnection())
                {
                    //
                    // Get duration of simulated operational query as seen from client.
                    //
                    int maxItems = 0;
                    // The measured span covers opening the transaction, reading every row and
                    // committing.
                    DateTime startCurrent = DateTime.Now;
                    using (var transaction = connection.BeginNoopTransaction("", false))
                    {
                        using (var command = transaction.CreateCommand())
                        using (var reader = command.ExecuteQuery("SELECT * FROM [Common].[PerformanceTest]"))
                        {
                            if (reader.HasRows)
                                while (reader.Read())
                                {
                                    long ymin = reader.GetInt64(0);
                                    string behavior = reader.GetString(1);
                                    // Rows are only counted, and the count appears in the warning
                                    // text.
                                    maxItems += 1;
                                }
                        }
                        transaction.Commit();
                    }
                    TimeSpan actual = DateTime.Now - startCurrent;

                    //
                    // Compare to baseline, if possible.
                    //
                    using (var command = connection.CreateCommand())
                    {
                        // COALESCE gives 0.0 when this host has no earlier measurements, and a
                        // zero baseline switches off the comparison below.
                        decimal expected = (decimal)(command.ExecuteScalar(@"SELECT COALESCE(AVG([Measured]),0.0) FROM [Common].[PerformanceMetric] WHERE [Machine] = [Common].[GetHostName](null)")
                                                    );
                        // Warns when the read took more than ten times the average, for example a
                        // 40 ms baseline with a 450 ms read (over 400); a 390 ms read passes. The
                        // SimulateSlowDataAccess setting forces the warning.
                        if ((expected != 0 && Convert.ToDecimal(actual.TotalMilliseconds) > (expected * 10.0m))
                        ||  (Settings.Shared.IsSet("SimulateSlowDataAccess"))
                        )
                            MBMessageBox.mbMsgBox (
                                "The performance of database access is much slower than average." + "\r\n" +
                                "\r\n" +
                                "On average, it takes " +
                                    expected.ToString("N0") + " ms" +
                                    " to read " +
                                    maxItems.ToString("N0") + " rows" +
                                    " from a" + "\r\n" +
                                "specific static data table." + "\r\n" +
                                "\r\n" +
                                "This time it took " + actual.TotalMilliseconds.ToString("N0") + " ms to execute the same query." + "\r\n" +
                                "\r\n" +
                                "Contact your administrator if this performance degradation is unexpected." + "\r\n"
                            );
                    }

                    //
                    // Remember this test result as a baseline.
                    //
                    using (var command = connection.CreateCommand())
                    {
                        // Every successful open appends a row, so the baseline is the average over
                        // all earlier opens from this machine, slow ones included.
                        command.SetParameter("Machine", Environment.MachineName);
                        command.SetParameter("Test", @"SELECT * FROM [Common].[Performance]");
                        command.SetParameter("Measured", actual.TotalMilliseconds);
                        command.ExecuteNonQuery(@"INSERT INTO [Common].[PerformanceMetric]([Machine],[Test],[Measured]) VALUES (@Machine, @Test, @Measured)");
                    }
                }
            }
            catch
            {
                //
                // Intentionally ignored due to stability of tests in the field.
                //
                // As the baseline is recorded on the same machine as the
                // actual code, the baseline shoudl be caliberated to the
                // same circumstances as the live SMB tests.
                //
            }
        }
        /// <summary>
        /// Enter (13) in the list acts like a double-click; Escape (27) closes this form and the
        /// main menu. Setting KeyAscii to 0 marks the key handled and turns KeyChar into '\0'.
        /// </summary>
        private void CompList_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            switch (KeyAscii)
            {
                case 13:
                    this.CompList_DoubleClick(this.CompList, eventArgs);
                    break;
                case 27:
                    KeyAscii = 0;
                    Close();
                    MBMainMenu.DefInstance.Close();
                    break;
            }
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }
        /// <summary>
        /// Form-level keys, seen first because KeyPreview is set on load: Enter does nothing on an
        /// empty list and otherwise opens the selection; Escape hides this form instead of closing
        /// it, then closes the main menu.
        /// </summary>
        private void CompanyList_KeyPress(System.Object eventSender, KeyPressEventArgs eventArgs)
        {
            int KeyAscii = eventArgs.KeyChar;
            switch (KeyAscii)
            {
                case 13:
                    if (CompList.Items.Count == 0)
                        return;
                    KeyAscii = 0;
                    this.CompList_DoubleClick(this.CompList, eventArgs);
                    break;
                case 27:
                    KeyAscii = 0;
                    if (Owner != null)
                        Owner.Activate();
                    Visible = false;

                    MBMainMenu.DefInstance.Close();
                    break;
            }
            if (KeyAscii == 0)
            {
                eventArgs.Handled = true;
            }
            eventArgs.KeyChar = Convert.ToChar(KeyAscii);
        }

        /// <summary>
        /// Lays out the bottom area from linkLabel1 upward: when either link is visible the three
        /// buttons sit 8 scaled pixels above it. The checkboxes then stack above Open with gaps of
        /// 18 and 6, the list stretches down toward them, and Open goes 4 pixels left of Cancel.
        /// With dpiFactor 1.5 the 8-pixel gap becomes 12.
        /// </summary>
        private void CompanyList_Load(Object eventSender, System.EventArgs eventArgs)
        {
            FormManager.Frm_Frm_Lod_Lite(this, false, false);

            // Must run before the layout below, since the link's visibility decides whether the
            // buttons move.
            this.ConfigureRDPLink();

            if (this.linkLabel1.Visible || this.lnkRefreshCompanyList.Visible)
            {
                this.button1.Top = this.linkLabel1.Top - this.button1.Height - (int)(8 * GlobalConstants.dpiFactor);
                this.Command1[0].Top = this.linkLabel1.Top - this.Command1[0].Height - (int)(8 * GlobalConstants.dpiFactor);
                this.Command1[1].Top = this.linkLabel1.Top - this.Command1[1].Height - (int)(8 * GlobalConstants.dpiFactor);
            }

            this.chkExclusiveAccess.Top = this.Command1[0].Top - this.chkExclusiveAccess.Height - (int)(18 * GlobalConstants.dpiFactor);
            this.chkAdministratorRights.Top = this.chkExclusiveAccess.Top - this.chkAdministratorRights.Height - (int)(6 * GlobalConstants.dpiFactor);
            CompList.Height = this.chkAdministratorRights.Top - CompList.Top - this.chkAdministratorRights.Height;

            this.Command1[0].Left = this.Command1[1].Left - this.Command1[0].Width - (int)(4 * GlobalConstants.dpiFactor);

            FormManager.Frm_Set_MinimumFormSize(this);

            KeyPreview = true;

            DefaultCompany = InitialCompany;

            // On first load the list is still empty, because it is filled in the Shown handler, so
            // this takes the no-selection path and hides the admin checkbox.
            SetAdminRightCheck();


            // Restores the dialog size kept on the main menu, after the layout above has been
            // computed.
            this.Height = MBMainMenu.CompanyList_WindowHeight;
            this.Width = MBMainMenu.CompanyList_WindowWidth;
        }

        private void CompanyList_Closed(Object eventSender, System.EventArgs eventArgs)
        {
        }

        /// <summary>
        /// Each time the form becomes visible it centers itself over the main menu's client area.
        /// For example, a client rectangle at X 100 with width 800 and a form width of 352 gives X
        /// = 100 + 400 - 176 = 324. It then resets both checkboxes from the user's supervisor
        /// status and the connection's exclusive flag.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // Center in parent form main MB window 
            if (this.Visible)
            {
                Rectangle rect = MBMainMenu.DefInstance.RectangleToScreen(MBMainMenu.DefInstance.ClientRectangle);

                int X = rect.X + rect.Width / 2 - this.Width / 2;
                int Y = rect.Y + rect.Height / 2 - this.Height / 2;

                this.Location = new Point(X, Y);

                chkAdministratorRights.Checked = ZalriRix.BusinessLogic.Security.IsCurrentUserSupervisor;
                this.chkExclusiveAccess.Checked = DatabaseConnection.singleton.ExclusiveAccess;
            }
            base.OnVisibleChanged(e);
        }

        /// <summary>
        /// Only this radio button is wired, but switching to archives unchecks it, so every switch
        /// between the two views reloads the list once.
        /// </summary>
        private void showActiveCompanies_CheckedChanged(object sender, EventArgs e)
        {
            LoadCompanyList();
        }

        /// <summary>
        /// Holding Shift while clicking Help opens the connection-problems dialog, passing the
        /// archive choice, instead of the help topic for HelpContextID.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Shift) != 0)
            {
                using (var form = new ConnectionProblems
                                (DatabaseConnection.Server
                                ,showArchiveCompanies.Checked
                                ,""
                                ))
                    form.ShowDialog(this);
            }
            else 
            using (var helpManager = new HelpManager(HelpSystem.RalviZo, GateKeeper.GetProductEdition()))
                helpManager.ShowHelp(HelpContextID);
        }

        /// <summary>
        /// Does nothing without a server connection. Rebuilds the list from InitialCompanies for
        /// the chosen view, then selects the entry that matches DefaultCompany after trimming.
        /// Failing that it selects and focuses the first entry, or disables Open when the list is
        /// empty. The list is sorted, so indices follow alphabetical order, and each selection
        /// reruns SetAdminRightCheck through SelectedIndexChanged.
        /// </summary>
        private void LoadCompanyList()
        {
            if (DatabaseConnection.Server != null)
            {
                CompList.Items.Clear();

                foreach (var dbinfo in InitialCompanies)
                {
                    if (dbinfo.IsArchive == showArchiveCompanies.Checked)
                        CompList.Items.Add(dbinfo.DatabaseName);
                }

                // The loop counts from 1 and indexes with i - 1, so it still covers every item
                // from 0 to Count - 1.
                for (int i = 1; i <= CompList.Items.Count; i++)
                {
                    if (CompList.Items[i - 1].ToString().Trim() == DefaultCompany.Trim())
                    {
                        this.Command1[0].Enabled = true;
                        CompList.SelectedIndex = i - 1;
                        return;
                    }
                }
                if (CompList.Items.Count == 0)
                {
                    this.Command1[0].Enabled = false;
                    CompList.SelectedIndex = -1;
                }
                else
                {
                    this.Command1[0].Enabled = true;
                    CompList.SelectedIndex = 0;
                    // Set the focus if we can
                    FormManager.Frm_Set_Fcs(CompList);
                }
            }
        }

        private void CompList_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetAdminRightCheck();
        }

        /// <summary>
        /// Reads both permissions from the selected company's entry, or treats them as false when
        /// nothing is selected, then resizes the list in 2-pixel steps with a 1 ms pause each. With
        /// admin Top 249, Height 19 and list Top 56, admins get height 174. Others get 202 (down to
        /// mid-checkbox), or 237 when the exclusive checkbox is hidden.
        /// </summary>
        private void SetAdminRightCheck()
        {
            bool isCurrentUserAdmin = false;
            bool isCurrentUserPermittedExclusiveAccess = false;
            string compName;
            if (CompList.SelectedItem != null)
            {
                compName = CompList.SelectedItem.ToString();
                if (!string.IsNullOrEmpty(compName))
                {
                    CurrentUsersPermissions(compName, out isCurrentUserAdmin, out isCurrentUserPermittedExclusiveAccess);
                }
            }
            if (isCurrentUserAdmin)
            {
                // Shrinking by 2 stops at the target height or one pixel below it when the
                // difference is odd.
                while (CompList.Height > chkAdministratorRights.Top - CompList.Top - chkAdministratorRights.Height)
                {
                    CompList.Height -= 2;
                    System.Threading.Thread.Sleep(1);
                }
                chkAdministratorRights.Visible = true;
                chkExclusiveAccess.Visible = true;
            }
            else
            {
                chkAdministratorRights.Checked = false;
                chkAdministratorRights.Visible = false;
                // Non-admins see the exclusive checkbox only when permitted, and it is unchecked
                // when not, so a hidden box never requests exclusive access.
                chkExclusiveAccess.Visible = isCurrentUserPermittedExclusiveAccess;
                if (!isCurrentUserPermittedExclusiveAccess)
                    chkExclusiveAccess.Checked = false;

                int Requiredheight = chkAdministratorRights.Top + chkAdministratorRights.Height / 2;
                if (!chkExclusiveAccess.Visible)
                {
                    Requiredheight = chkExclusiveAccess.Bottom;
                }
                if (CompList.Height > Requiredheight - CompList.Top)
                {
                    while (CompList.Height > Requiredheight - CompList.Top)
                    {
                        CompList.Height -= 2;
                        System.Threading.Thread.Sleep(1);
                    }
                    return;
                }
                while (CompList.Height < Requiredheight - CompList.Top)
                {
                    CompList.Height += 2;
                    System.Threading.Thread.Sleep(1);
                }
            }
        }

        /// <summary>
        /// Matches DatabaseName exactly and case-sensitively, unlike the trimmed match in
        /// LoadCompanyList, and uses the first entry when a name repeats.
        /// </summary>
        private void CurrentUsersPermissions(string companyName, out bool isCurrentUserAdmin, out bool isCurrentUserPermittedExclusiveAccess)
        {
            isCurrentUserAdmin = false;
            isCurrentUserPermittedExclusiveAccess = false;

            var dbinfo = InitialCompanies.Find(x => x.DatabaseName == companyName);
            isCurrentUserAdmin = dbinfo.IsCurrentUserAdmin;
            isCurrentUserPermittedExclusiveAccess = dbinfo.IsCurrentUserPermittedExclusiveAccess;
        }

        private void CompanyList_Shown(object sender, EventArgs e)
        {
            LoadCompanyList();
        }


        /// <summary>
        /// Shows linkLabel1 only when the cloud check reports a non-cloud deployment and the user
        /// is a server sysadmin. A local server gets the database administration text; a remote one
        /// gets a remote desktop text naming the server. That text is shortened when the label
        /// would overlap the visible refresh link, whose visibility the hover handlers toggle
        /// before calling this.
        /// </summary>
        private void ConfigureRDPLink()
        {
            this.linkLabel1.Visible = false;
            if (Sage.Cloud.IsSageCloud() == false && DatabaseConnection.Server.IsCurrentUserSysAdmin())
            {
                if (DatabaseConnection.Server.IsServerLocal())
                {
                    this.linkLabel1.Text = "Start Database Administration";
                }
                else
                {
                    this.linkLabel1.Text = $"Open Remote Desktop for {DatabaseConnection.Server.ServerName}";
                    if (this.lnkRefreshCompanyList.Visible && this.linkLabel1.Right > this.lnkRefreshCompanyList.Left)
                    {
                        this.linkLabel1.Text = $"Open Remote Desktop...";
                    }
                }
                this.linkLabel1.Visible = true;
            }
        }

        /// <summary>
        /// Checks sysadmin rights again before starting either the database administration program
        /// under the 32-bit Program Files folder or the remote desktop client. Launch failures go
        /// only to the log, and the outer catch covers failures from the server calls themselves.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                if (DatabaseConnection.Server.IsCurrentUserSysAdmin())
                {
                    if (DatabaseConnection.Server.IsServerLocal())
                    {
                        try
                        {
                            System.Diagnostics.ProcessStartInfo ProcInfo = new System.Diagnostics.ProcessStartInfo();

                            ProcInfo.FileName = System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86), @"Sage\Sage 100 Contractor SQL\Sage.100.Contractor.DatabaseAdministration.exe");
                            ProcInfo.WorkingDirectory = System.IO.Path.Combine(Environment.GetFolderPath(System.Environment.SpecialFolder.ProgramFilesX86), @"Sage\Sage 100 Contractor SQL");
                            System.Diagnostics.Process.Start(ProcInfo);
                        }
                        catch (System.ComponentModel.Win32Exception ex)
                        {
                            if (ex.NativeErrorCode != 1223) //canceled by user
                                Sage.Diagnostics.Log.Exception(ex);
                        }
                        catch (System.Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex);
                        }
                    }
                    else
                    {
                        try
                        {
                            System.Diagnostics.ProcessStartInfo ProcInfo = new System.Diagnostics.ProcessStartInfo();

                            ProcInfo.FileName = @"mstsc.exe";
                            // /v: names the target server in quotes and /f asks the remote desktop
                            // client to open full screen.
                            ProcInfo.Arguments = $"/v:\"{DatabaseConnection.Server.ServerName}\" /f";
                            System.Diagnostics.Process.Start(ProcInfo);
                        }
                        catch (System.ComponentModel.Win32Exception ex)
                        {
                            if (ex.NativeErrorCode != 1223) //canceled by user
                                Sage.Diagnostics.Log.Exception(ex);
                        }
                        catch (System.Exception ex)
                        {
                            Sage.Diagnostics.Log.Exception(ex);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Sage.Diagnostics.Log.Exception(ex);
            }
        }

        /// <summary>
        /// Clears the list and pumps messages so the empty list paints, then deletes the cached
        /// company list for this login. It enumerates the databases again, keeps only those whose
        /// version equals the required version and whose edition matches the installed one by
        /// integer value, and reloads, reselecting DefaultCompany when it is still present.
        /// </summary>
        private void lnkRefreshCompanyList_Clicked(object sender, EventArgs e)
        {
            using (new WaitCursor())
            {
                CompList.Items.Clear();
                Application.DoEvents();

                //  Remove cached company list so it gets re-accumulated
                DatabaseConnection.Server.DeleteCompanyListCache(DatabaseConnection.Server.CurrentLogin());

                
                var currentVersion = Database_Extensions.GetRequiredDatabaseVersion();
                var productEdition = GateKeeper.GetProductEdition();
                InitialCompanies = DatabaseConnection.Server.EnumerateValidRalviZoDatabases_WithExtendedProperties(10).Where(x => x.Version == currentVersion && (int)x.Edition == (int)productEdition).ToList();

                LoadCompanyList();
            }

        }

        /// <summary>
        /// A disabled admin checkbox is always unchecked, so it cannot carry a stale request into
        /// an open.
        /// </summary>
        private void chkAdministratorRights_EnabledChanged(object sender, EventArgs e)
        {
            if (!chkAdministratorRights.Enabled)
            {
                chkAdministratorRights.Checked = false;
            }
        }
        
        /// <summary>
        /// The form's width changes whether the long remote desktop text overlaps the refresh link,
        /// so each resize picks the text again.
        /// </summary>
        private void CompanyList_Resize(object sender, EventArgs e)
        {
            ConfigureRDPLink();
        }

        /// <summary>
        /// Hovering the shortened text hides the refresh link, so the overlap check no longer
        /// applies and the full text appears; leaving shows the refresh link again and the text may
        /// be shortened once more.
        /// </summary>
        private void linkLabel1_MouseEnter(object sender, EventArgs e)
        {
            if (this.linkLabel1.Text.EndsWith("..."))
            {
                this.lnkRefreshCompanyList.Visible = false;
                ConfigureRDPLink();
            }
        }

        private void linkLabel1_MouseLeave(object sender, EventArgs e)
        {
            if (!this.lnkRefreshCompanyList.Visible)
            {
                this.lnkRefreshCompanyList.Visible = true;
                ConfigureRDPLink();
            }
        }
    }
}
