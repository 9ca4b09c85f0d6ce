namespace ZalriRix.DatabaseAdministration
{
    partial class Main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Create Company");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Create Company Based on Existing");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Rename Company");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Delete Company");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Deploy Sample Company");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Add / Delete Companies ...      ", new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5});
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("Tune Up Company Databases");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("Back Up Companies");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("Restore Company from Backup");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("Create Sage Support Backup");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("Tune Up / Back Up / Restore ...     ", new System.Windows.Forms.TreeNode[] {
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10});
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("Upgrade Company Databases     ");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("Archive Oldest Fiscal Year");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("Archive Oldest Payroll Year");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("Archive Company Data ...     ", new System.Windows.Forms.TreeNode[] {
            treeNode13,
            treeNode14});
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Create Maintenance Schedules");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Modify Maintenance Schedules");
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Remove Maintenance Schedules");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("Schedule Nightly Maintenance ...     ", new System.Windows.Forms.TreeNode[] {
            treeNode16,
            treeNode17,
            treeNode18});
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Add Company Administrator");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("Modify Company Administrators");
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("Add System Login");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("Modify System Logins");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("Delete System Logins");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("Logins / Administrators ...     ", new System.Windows.Forms.TreeNode[] {
            treeNode20,
            treeNode21,
            treeNode22,
            treeNode23,
            treeNode24});
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("Migrate Company Data");
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("Migrate Custom Reports");
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("Migrate from Version 19.8 ...     ", new System.Windows.Forms.TreeNode[] {
            treeNode26,
            treeNode27});
            System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("Create SQL Server Instance");
            System.Windows.Forms.TreeNode treeNode30 = new System.Windows.Forms.TreeNode("Move Companies to Other Instance");
            System.Windows.Forms.TreeNode treeNode31 = new System.Windows.Forms.TreeNode("Remove SQL Server Instance");
            System.Windows.Forms.TreeNode treeNode32 = new System.Windows.Forms.TreeNode("Move Data to New Drive");
            System.Windows.Forms.TreeNode treeNode33 = new System.Windows.Forms.TreeNode("Enable Sage Mobile Apps");
            System.Windows.Forms.TreeNode treeNode34 = new System.Windows.Forms.TreeNode("Upgrade SQL Server Instance");
            System.Windows.Forms.TreeNode treeNode35 = new System.Windows.Forms.TreeNode("Manage Logins for Add-Ons");
            System.Windows.Forms.TreeNode treeNode36 = new System.Windows.Forms.TreeNode("Manage Connectors for Add-Ons");
            System.Windows.Forms.TreeNode treeNode37 = new System.Windows.Forms.TreeNode("Server Management ...", new System.Windows.Forms.TreeNode[] {
            treeNode29,
            treeNode30,
            treeNode31,
            treeNode32,
            treeNode33,
            treeNode34,
            treeNode35,
            treeNode36});
            System.Windows.Forms.TreeNode treeNode38 = new System.Windows.Forms.TreeNode("Dashboard");
            System.Windows.Forms.TreeNode treeNode39 = new System.Windows.Forms.TreeNode("Server Tools");
            System.Windows.Forms.TreeNode treeNode40 = new System.Windows.Forms.TreeNode("Company Tools");
            System.Windows.Forms.TreeNode treeNode41 = new System.Windows.Forms.TreeNode("Copy User Files");
            System.Windows.Forms.TreeNode treeNode42 = new System.Windows.Forms.TreeNode("Support Script");
            System.Windows.Forms.TreeNode treeNode43 = new System.Windows.Forms.TreeNode("Toolbox ...", new System.Windows.Forms.TreeNode[] {
            treeNode38,
            treeNode39,
            treeNode40,
            treeNode41,
            treeNode42});
            System.Windows.Forms.TreeNode treeNode44 = new System.Windows.Forms.TreeNode("Advanced Company Settings");
            System.Windows.Forms.TreeNode treeNode45 = new System.Windows.Forms.TreeNode("Advanced SQL Server Settings");
            System.Windows.Forms.TreeNode treeNode46 = new System.Windows.Forms.TreeNode("Advanced Backup Settings");
            System.Windows.Forms.TreeNode treeNode47 = new System.Windows.Forms.TreeNode("Advanced File Attachment Settings");
            System.Windows.Forms.TreeNode treeNode48 = new System.Windows.Forms.TreeNode("Twilio Email Settings");
            System.Windows.Forms.TreeNode treeNode49 = new System.Windows.Forms.TreeNode("Advanced Settings ...     ", new System.Windows.Forms.TreeNode[] {
            treeNode44,
            treeNode45,
            treeNode46,
            treeNode47,
            treeNode48});
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.lblProgramVersion = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlWorkingArea = new System.Windows.Forms.Panel();
            this.lblLogin = new System.Windows.Forms.Label();
            this.UpdateInProgress_Timer = new System.Windows.Forms.Timer(this.components);
            this.pnlHeader.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.LightGray;
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeView1.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawText;
            this.treeView1.FullRowSelect = true;
            this.treeView1.Indent = 20;
            this.treeView1.ItemHeight = 32;
            this.treeView1.Location = new System.Drawing.Point(0, 72);
            this.treeView1.Name = "treeView1";
            treeNode1.ImageKey = "(default)";
            treeNode1.Name = "Node1_0";
            treeNode1.Tag = "20115";
            treeNode1.Text = "Create Company";
            treeNode2.ImageKey = "(default)";
            treeNode2.Name = "Node1_1";
            treeNode2.Tag = "20110";
            treeNode2.Text = "Create Company Based on Existing";
            treeNode3.Name = "Node1_2";
            treeNode3.Tag = "20130";
            treeNode3.Text = "Rename Company";
            treeNode4.ImageKey = "(default)";
            treeNode4.Name = "Node1_3";
            treeNode4.Tag = "20120";
            treeNode4.Text = "Delete Company";
            treeNode5.Name = "Node1_4";
            treeNode5.Tag = "20125";
            treeNode5.Text = "Deploy Sample Company";
            treeNode6.ImageKey = "(default)";
            treeNode6.Name = "Node1";
            treeNode6.NodeFont = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            treeNode6.Tag = "20105";
            treeNode6.Text = "Add / Delete Companies ...      ";
            treeNode7.Name = "Node2_0";
            treeNode7.Tag = "20150";
            treeNode7.Text = "Tune Up Company Databases";
            treeNode8.Name = "Node2_1";
            treeNode8.Tag = "20140";
            treeNode8.Text = "Back Up Companies";
            treeNode9.Name = "Node2_2";
            treeNode9.Tag = "20145";
            treeNode9.Text = "Restore Company from Backup";
            treeNode10.Name = "Node2_3";
            treeNode10.Tag = "20143";
            treeNode10.Text = "Create Sage Support Backup";
            treeNode11.Name = "Node2";
            treeNode11.NodeFont = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            treeNode11.Tag = "20135";
            treeNode11.Text = "Tune Up / Back Up / Restore ...     ";
            treeNode12.Name = "Node3";
            treeNode12.NodeFont = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            treeNode12.Tag = "20155";
            treeNode12.Text = "Upgrade Company Databases     ";
            treeNode13.Name = "Node4_0";
            treeNode13.Tag = "20165";
            treeNode13.Text = "Archive Oldest Fiscal Year";
            treeNode14.Name = "Node4_1";
            treeNode14.Tag = "20170";
            treeNode14.Text = "Archive Oldest Payroll Year";
            treeNode15.Name = "Node4";
            treeNode15.NodeFont = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            treeNode15.Tag = "20160";
            treeNode15.Text = "Archive Company Data ...     ";
            treeNode16.Name = "Node5_0";
            treeNode16.Tag = "20180";
            treeNode16.Text = "Create Maintenance Schedules";
            treeNode17.Name = "Node5_1";
            treeNode17.Tag = "20190";
            treeNode17.Text = "Modify Maintenance Schedules";
            treeNode18.Name = "Node5_2";
            treeNode18.Tag = "20185";
            treeNode18.Text = "Remove Maintenance Schedules";
            treeNode19.Name = "Node5";
            treeNode19.NodeFont = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            treeNode19.Tag = "20175";
            treeNode19.Text = "Schedule Nightly Maintenance ...     ";
            treeNode20.Name = "Node7_0";
            treeNode20.Tag = "20200";
            treeNode20.Text = "Add Company Administrator";
            treeNode21.Name = "Node7_1";
            treeNode21.Tag = "20210";
            treeNode21.Text = "Modify Company Administrators";
            treeNode22.Name = "Node7_2";
            treeNode22.Tag = "20205";
            treeNode22.Text = "Add System Login";
            treeNode23.Name = "Node7_3";
            treeNode23.Tag = "20215";
            treeNode23.Text = "Modify System Logins";
            treeNode24.Name = "Node7_4";
            treeNode24.Tag = "20220";
            treeNode24.Text = "Delete System Logins";
            treeNode25.ImageKey = "(default)";
            treeNode25.Name = "Node7";
            treeNode25.NodeFont = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            treeNode25.Tag = "20195";
            treeNode25.Text = "Logins / Administrators ...     ";
            treeNode26.Name = "Node6_0";
            treeNode26.Tag = "20230";
            treeNode26.Text = "Migrate Company Data";
            treeNode27.Name = "Node6_1";
            treeNode27.Tag = "20235";
            treeNode27.Text = "Migrate Custom Reports";
            treeNode28.Name = "Node6";
            treeNode28.NodeFont = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            treeNode28.Tag = "20225";
            treeNode28.Text = "Migrate from Version 19.8 ...     ";
            treeNode29.Name = "Node10_0";
            treeNode29.Tag = "20305";
            treeNode29.Text = "Create SQL Server Instance";
            treeNode30.Name = "Node10_1";
            treeNode30.Tag = "20310";
            treeNode30.Text = "Move Companies to Other Instance";
            treeNode31.Name = "Node10_2";
            treeNode31.Tag = "20320";
            treeNode31.Text = "Remove SQL Server Instance";
            treeNode32.Name = "Node10_3";
            treeNode32.Tag = "20315";
            treeNode32.Text = "Move Data to New Drive";
            treeNode33.Name = "Node10_4";
            treeNode33.Tag = "20325";
            treeNode33.Text = "Enable Sage Mobile Apps";
            treeNode34.Name = "Node10_5";
            treeNode34.Tag = "20330";
            treeNode34.Text = "Upgrade SQL Server Instance";
            treeNode35.Name = "Node10_6";
            treeNode35.Tag = "20500";
            treeNode35.Text = "Manage Logins for Add-Ons";
            treeNode36.Name = "Node10_7";
            treeNode36.Tag = "20550";
            treeNode36.Text = "Manage Connectors for Add-Ons";
            treeNode37.Name = "Node10";
            treeNode37.NodeFont = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            treeNode37.Tag = "20300";
            treeNode37.Text = "Server Management ...";
            treeNode38.Name = "Node9_0";
            treeNode38.Tag = "70025";
            treeNode38.Text = "Dashboard";
            treeNode39.Name = "Node9_1";
            treeNode39.Tag = "70035";
            treeNode39.Text = "Server Tools";
            treeNode40.Name = "Node9_2";
            treeNode40.Tag = "70030";
            treeNode40.Text = "Company Tools";
            treeNode41.Name = "Node9_3";
            treeNode41.Tag = "70031";
            treeNode41.Text = "Copy User Files";
            treeNode42.Name = "Node9_4";
            treeNode42.Tag = "70020";
            treeNode42.Text = "Support Script";
            treeNode43.Name = "Node9";
            treeNode43.NodeFont = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            treeNode43.Tag = "70010";
            treeNode43.Text = "Toolbox ...";
            treeNode44.Name = "Node8_0";
            treeNode44.Tag = "20245";
            treeNode44.Text = "Advanced Company Settings";
            treeNode45.Name = "Node8_1";
            treeNode45.Tag = "20250";
            treeNode45.Text = "Advanced SQL Server Settings";
            treeNode46.Name = "Node8_2";
            treeNode46.Tag = "20260";
            treeNode46.Text = "Advanced Backup Settings";
            treeNode47.Name = "Node8_3";
            treeNode47.Tag = "20265";
            treeNode47.Text = "Advanced File Attachment Settings";
            treeNode48.Name = "Node8_4";
            treeNode48.Tag = "20400";
            treeNode48.Text = "Twilio Email Settings";
            treeNode49.Name = "Node8";
            treeNode49.NodeFont = new System.Drawing.Font("Segoe UI Semibold", 9.75F, System.Drawing.FontStyle.Bold);
            treeNode49.Tag = "20240";
            treeNode49.Text = "Advanced Settings ...     ";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode6,
            treeNode11,
            treeNode12,
            treeNode15,
            treeNode19,
            treeNode25,
            treeNode28,
            treeNode37,
            treeNode43,
            treeNode49});
            this.treeView1.ShowLines = false;
            this.treeView1.ShowPlusMinus = false;
            this.treeView1.ShowRootLines = false;
            this.treeView1.Size = new System.Drawing.Size(264, 577);
            this.treeView1.TabIndex = 1;
            this.treeView1.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.treeView1_DrawNode);
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            this.treeView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView1_KeyDown);
            this.treeView1.Leave += new System.EventHandler(this.treeView1_Leave);
            this.treeView1.MouseLeave += new System.EventHandler(this.treeView1_MouseLeave);
            this.treeView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseMove);
            // 
            // pnlHeader
            // 
            this.pnlHeader.BackColor = System.Drawing.Color.Black;
            this.pnlHeader.Controls.Add(this.lblProgramVersion);
            this.pnlHeader.Controls.Add(this.label1);
            this.pnlHeader.Controls.Add(this.panel1);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlHeader.Location = new System.Drawing.Point(0, 0);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(960, 72);
            this.pnlHeader.TabIndex = 4;
            // 
            // lblProgramVersion
            // 
            this.lblProgramVersion.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProgramVersion.AutoSize = true;
            this.lblProgramVersion.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgramVersion.ForeColor = System.Drawing.Color.DarkGray;
            this.lblProgramVersion.Location = new System.Drawing.Point(848, 54);
            this.lblProgramVersion.Name = "lblProgramVersion";
            this.lblProgramVersion.Size = new System.Drawing.Size(109, 15);
            this.lblProgramVersion.TabIndex = 2;
            this.lblProgramVersion.Text = "version aa.bb.cc.dd";
            this.lblProgramVersion.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI Semibold", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(116, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(398, 30);
            this.label1.TabIndex = 1;
            this.label1.Text = "100 Contractor Database Administration";
            // 
            // panel1
            // 
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(450, 74);
            this.panel1.TabIndex = 0;
            // 
            // pnlWorkingArea
            // 
            this.pnlWorkingArea.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(100)))));
            this.pnlWorkingArea.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlWorkingArea.Location = new System.Drawing.Point(264, 72);
            this.pnlWorkingArea.Name = "pnlWorkingArea";
            this.pnlWorkingArea.Size = new System.Drawing.Size(696, 577);
            this.pnlWorkingArea.TabIndex = 3;
            // 
            // lblLogin
            // 
            this.lblLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblLogin.AutoSize = true;
            this.lblLogin.BackColor = System.Drawing.Color.LightGray;
            this.lblLogin.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogin.Location = new System.Drawing.Point(5, 610);
            this.lblLogin.Name = "lblLogin";
            this.lblLogin.Size = new System.Drawing.Size(75, 30);
            this.lblLogin.TabIndex = 5;
            this.lblLogin.Text = "Logged in as\r\n<username>";
            this.lblLogin.UseMnemonic = false;
            this.lblLogin.Click += new System.EventHandler(this.lblLogin_Click);
            // 
            // UpdateInProgress_Timer
            // 
            this.UpdateInProgress_Timer.Enabled = true;
            this.UpdateInProgress_Timer.Interval = 1000;
            this.UpdateInProgress_Timer.Tick += new System.EventHandler(this.UpdateInProgress_Timer_Tick);
            // 
            // Main
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(960, 649);
            this.Controls.Add(this.lblLogin);
            this.Controls.Add(this.pnlWorkingArea);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.pnlHeader);
            this.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpButton = true;
            this.Icon = global::ZalriRix.DatabaseAdministration.Properties.Resources.DatabaseAdminIcon;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(976, 684);
            this.Name = "Main";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sage 100 Contractor Database Administration";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.Main_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
            this.Load += new System.EventHandler(this.Main_Load);
            this.Shown += new System.EventHandler(this.Main_Shown);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlWorkingArea;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lblLogin;
        private System.Windows.Forms.Label lblProgramVersion;
        private System.Windows.Forms.Timer UpdateInProgress_Timer;
    }
}
