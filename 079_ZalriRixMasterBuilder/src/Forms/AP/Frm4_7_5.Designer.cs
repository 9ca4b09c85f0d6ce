namespace ZalriRix.MasterBuilder.Forms.AP {
    internal partial class Frm4_7_5 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm {
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Drawing.StringFormat stringFormat1 =
                new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat2 =
                new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(
                this.components);
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this.Btn_Display = new System.Windows.Forms.Button();
            this._Btn_Grd_13 = new System.Windows.Forms.Button();
            this._Btn_Grd_12 = new System.Windows.Forms.Button();
            this._Btn_View_2 = new System.Windows.Forms.Button();
            this._Btn_View_1 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PreviousReconciliations = new System
                .Windows.Forms.ToolStripMenuItem();
            this.Mnu_SavedReconciliaitons = new System
                .Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewSecurity = new System.Windows.Forms
                .ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_GoToTrans = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_AddTrans = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_RefreshGrid = new System.Windows.Forms
                .ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms
                .ToolStripSeparator();
            this.Mnu_UndoFinal = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_BankFeeds = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ShowBankFeedsTransactions = new System
                .Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System
                .Windows.Forms.ToolStripSeparator();
            this.Mnu_ConnectToBankFeeds = new System
                .Windows.Forms.ToolStripMenuItem();
            this.Mnu_DisconnectBankFeeds = new System
                .Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.Text6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Frame_GridBtn = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Label6 = new System.Windows.Forms.Label();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new System
                .Windows.Forms.ToolStripStatusLabel();
            this.cmbCardIssuer = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this.vbxPanel1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Text8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Text7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.cmbCardAccounts = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Label5_0 = new System.Windows.Forms.Label();
            this._Label4_0 = new System.Windows.Forms.Label();
            this._Label3_0 = new System.Windows.Forms.Label();
            this._Label5_1 = new System.Windows.Forms.Label();
            this.Text12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Text5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Text3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Text11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.MainMenu1.SuspendLayout();
            this.Frame_GridBtn.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.vbxPanel1.SuspendLayout();
            this.SuspendLayout();
            this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Gtx_1.FlatAppearance.BorderColor = System
                .Drawing.SystemColors.ControlDark;
            this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System
                .Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System
                .Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Gtx_1.ForeColor = System
                .Drawing.SystemColors.ControlText;
            this._Btn_Gtx_1.Image = global::ZalriRix
                .MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Gtx_1.Location = new System.Drawing.Point(266, 176);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 35;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1,
                "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Visible = false;
            this.Btn_Display.BackColor = System.Drawing.SystemColors.Control;
            this.Btn_Display.Cursor = System.Windows.Forms.Cursors.Default;
            this.Btn_Display.ForeColor = System
                .Drawing.SystemColors.ControlText;
            this.Btn_Display.Location = new System.Drawing.Point(450, 87);
            this.Btn_Display.Name = "Btn_Display";
            this.Btn_Display.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Btn_Display.Size = new System.Drawing.Size(100, 25);
            this.Btn_Display.TabIndex = 3;
            this.Btn_Display.Text = "Display Items";
            this.ToolTip1.SetToolTip(this.Btn_Display,
                "Displays unreconciled bank transactions");
            this.Btn_Display.UseVisualStyleBackColor = true;
            this.Btn_Display.Click += new System.EventHandler(
                this.Btn_Display_Click);
            this._Btn_Grd_13.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Grd_13.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Grd_13.ForeColor = System
                .Drawing.SystemColors.ControlText;
            this._Btn_Grd_13.Location = new System.Drawing.Point(84, 0);
            this._Btn_Grd_13.Name = "_Btn_Grd_13";
            this._Btn_Grd_13.RightToLeft = System
                .Windows.Forms.RightToLeft.No;
            this._Btn_Grd_13.Size = new System.Drawing.Size(80, 25);
            this._Btn_Grd_13.TabIndex = 32;
            this._Btn_Grd_13.TabStop = false;
            this._Btn_Grd_13.Text = "Verify";
            this.ToolTip1.SetToolTip(this._Btn_Grd_13,
                "Set Status to Checked");
            this._Btn_Grd_13.UseVisualStyleBackColor = true;
            this._Btn_Grd_13.Click += new System.EventHandler(
                this.Btn_Grd_Click);
            this._Btn_Grd_12.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Grd_12.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Grd_12.ForeColor = System
                .Drawing.SystemColors.ControlText;
            this._Btn_Grd_12.Location = new System.Drawing.Point(0, 0);
            this._Btn_Grd_12.Name = "_Btn_Grd_12";
            this._Btn_Grd_12.RightToLeft = System
                .Windows.Forms.RightToLeft.No;
            this._Btn_Grd_12.Size = new System.Drawing.Size(80, 25);
            this._Btn_Grd_12.TabIndex = 12;
            this._Btn_Grd_12.TabStop = false;
            this._Btn_Grd_12.Text = "Open";
            this.ToolTip1.SetToolTip(this._Btn_Grd_12, "Set Status to Open");
            this._Btn_Grd_12.UseVisualStyleBackColor = true;
            this._Btn_Grd_12.Click += new System.EventHandler(
                this.Btn_Grd_Click);
            this._Btn_View_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_2.ForeColor = System
                .Drawing.SystemColors.ControlText;
            this._Btn_View_2.Location = new System.Drawing.Point(5, 79);
            this._Btn_View_2.Name = "_Btn_View_2";
            this._Btn_View_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_2.Size = new System.Drawing.Size(125, 25);
            this._Btn_View_2.TabIndex = 44;
            this._Btn_View_2.TabStop = false;
            this._Btn_View_2.Tag = "mscfld.47500a";
            this._Btn_View_2.Text = "Add Transaction";
            this.ToolTip1.SetToolTip(this._Btn_View_2,
                "Adds credit card receipt transactions and refreshes the reconciliation grid");
            this._Btn_View_2.UseVisualStyleBackColor = true;
            this._Btn_View_2.Click += new System.EventHandler(
                this.Btn_View_Click);
            this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_1.ForeColor = System
                .Drawing.SystemColors.ControlText;
            this._Btn_View_1.Location = new System.Drawing.Point(5, 50);
            this._Btn_View_1.Name = "_Btn_View_1";
            this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_1.Size = new System.Drawing.Size(125, 25);
            this._Btn_View_1.TabIndex = 43;
            this._Btn_View_1.TabStop = false;
            this._Btn_View_1.Tag = "NOTSECURE";
            this._Btn_View_1.Text = "Go to Transaction";
            this.ToolTip1.SetToolTip(this._Btn_View_1,
                "Displays the journal transactions and refreshes the reconciliation grid");
            this._Btn_View_1.UseVisualStyleBackColor = true;
            this._Btn_View_1.Click += new System.EventHandler(
                this.Btn_View_Click);
            this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System
                .Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System
                .Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System
                .Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System
                .Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = global::ZalriRix
                .MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Wnd_0.Location = new System.Drawing.Point(0, 52);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 57;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display calendar");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(
                this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(
                this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(
                this.Btn_Wnd_MouseLeave);
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_PreviousReconciliations,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_BankFeeds,
            this.Mnu_Help,
            this.Mnu_PopUp});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(784, 24);
            this.MainMenu1.TabIndex = 36;
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_FileSep,
            this.Mnu_Print,
            this.toolStripSeparator1,
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            this.Mnu_New.Name = "Mnu_New";
            this.Mnu_New.ShortcutKeys = System
                .Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control;
            this.Mnu_New.Size = new System.Drawing.Size(141, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(
                this.Mnu_New_Click);
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = System
                .Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
            this.Mnu_Save.Size = new System.Drawing.Size(141, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(
                this.Mnu_Save_Click);
            this.Mnu_FileSep.Name = "Mnu_FileSep";
            this.Mnu_FileSep.Size = new System.Drawing.Size(138, 6);
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = System
                .Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
            this.Mnu_Print.Size = new System.Drawing.Size(141, 22);
            this.Mnu_Print.Text = "&Print";
            this.Mnu_Print.Click += new System.EventHandler(
                this.Mnu_Print_Click);
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(138, 6);
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(141, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(
                this.Mnu_Exit_Click);
            this.Mnu_PreviousReconciliations.DropDownItems.AddRange(new System
                .Windows.Forms.ToolStripItem[] { this.Mnu_SavedReconciliaitons });
            this.Mnu_PreviousReconciliations.Name = "Mnu_PreviousReconciliations";
            this.Mnu_PreviousReconciliations.Size = new System
                .Drawing.Size(147, 20);
            this.Mnu_PreviousReconciliations.Text = "&Previous Reconciliations";
            this.Mnu_SavedReconciliaitons.Name =
                "Mnu_SavedReconciliaitons";
            this.Mnu_SavedReconciliaitons.Size = new System.Drawing.Size(188, 22);
            this.Mnu_SavedReconciliaitons.Text = "&Saved Reconciliations";
            this.Mnu_SavedReconciliaitons.Click += new System
                .EventHandler(this.Mnu_SavedReconciliaitons_Click);
            this.Mnu_View.DropDownItems.AddRange(new System
                .Windows.Forms.ToolStripItem[] {
                    this.Mnu_ViewSecurity});
            this.Mnu_View.Name = "Mnu_View";
            this.Mnu_View.Size = new System.Drawing.Size(44, 20);
            this.Mnu_View.Text = "&View";
            this.Mnu_ViewSecurity.CheckOnClick = true;
            this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
            this.Mnu_ViewSecurity.Size = new System.Drawing.Size(116, 22);
            this.Mnu_ViewSecurity.Text = "&Security";
            this.Mnu_ViewSecurity.Click += new System.EventHandler(
                this.Mnu_ViewSecurity_Click);
            this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Options.DropDownItems.AddRange(new System
                .Windows.Forms.ToolStripItem[] {
                    this.Mnu_GoToTrans,
                    this.Mnu_AddTrans,
                    this.Mnu_RefreshGrid,
                    this.toolStripSeparator3,
                    this.Mnu_UndoFinal});
            this.Mnu_Options.ForeColor = System
                .Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            this.Mnu_GoToTrans.Name = "Mnu_GoToTrans";
            this.Mnu_GoToTrans.ShortcutKeys = System
                .Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Control;
            this.Mnu_GoToTrans.Size = new System.Drawing.Size(212, 22);
            this.Mnu_GoToTrans.Tag = "NOTSECURE";
            this.Mnu_GoToTrans.Text = "&Go to Transaction";
            this.Mnu_GoToTrans.Click += new System.EventHandler(
                this.Mnu_GoToTrans_Click);
            this.Mnu_AddTrans.Name = "Mnu_AddTrans";
            this.Mnu_AddTrans.ShortcutKeys = System
                .Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Control;
            this.Mnu_AddTrans.Size = new System.Drawing.Size(212, 22);
            this.Mnu_AddTrans.Tag = "mscfld.47500a";
            this.Mnu_AddTrans.Text = "&Add Transaction";
            this.Mnu_AddTrans.Click += new System.EventHandler(
                this.Mnu_AddTrans_Click);
            this.Mnu_RefreshGrid.Name = "Mnu_RefreshGrid";
            this.Mnu_RefreshGrid.Size = new System.Drawing.Size(212, 22);
            this.Mnu_RefreshGrid.Tag = "NOTSECURE";
            this.Mnu_RefreshGrid.Text = "&Refresh Grid";
            this.Mnu_RefreshGrid.Click += new System.EventHandler(
                this.Mnu_RefreshGrid_Click);
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(209, 6);
            this.Mnu_UndoFinal.Name = "Mnu_UndoFinal";
            this.Mnu_UndoFinal.Size = new System.Drawing.Size(212, 22);
            this.Mnu_UndoFinal.Tag = "mscfld.47500b";
            this.Mnu_UndoFinal.Text = "&Undo Final";
            this.Mnu_UndoFinal.Visible = false;
            this.Mnu_UndoFinal.Click += new System.EventHandler(
                this.Mnu_UndoFinal_Click);
            this.Mnu_BankFeeds.DropDownItems.AddRange(new System
                .Windows.Forms.ToolStripItem[] {
                    this.Mnu_ShowBankFeedsTransactions,
                    this.toolStripSeparator2,
                    this.Mnu_ConnectToBankFeeds,
                    this.Mnu_DisconnectBankFeeds});
            this.Mnu_BankFeeds.Name = "Mnu_BankFeeds";
            this.Mnu_BankFeeds.Size = new System.Drawing.Size(78, 20);
            this.Mnu_BankFeeds.Text = "&Bank Feeds";
            this.Mnu_ShowBankFeedsTransactions.Enabled = false;
            this.Mnu_ShowBankFeedsTransactions.Name =
                "Mnu_ShowBankFeedsTransactions";
            this.Mnu_ShowBankFeedsTransactions.Size = new System.Drawing.Size(224, 22);
            this.Mnu_ShowBankFeedsTransactions.Text = "&Match Banking Transactions";
            this.Mnu_ShowBankFeedsTransactions.Click += new System
                .EventHandler(this.Mnu_ShowBankFeedsTransactions_Click);
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(221, 6);
            this.Mnu_ConnectToBankFeeds.Enabled = false;
            this.Mnu_ConnectToBankFeeds.Name =
                "Mnu_ConnectToBankFeeds";
            this.Mnu_ConnectToBankFeeds.Size = new System.Drawing.Size(224, 22);
            this.Mnu_ConnectToBankFeeds.Text = "&Connect to Bank Feeds";
            this.Mnu_ConnectToBankFeeds.Click += new System
                .EventHandler(this.Mnu_ConnectToBankFeeds_Click);
            this.Mnu_DisconnectBankFeeds.Enabled = false;
            this.Mnu_DisconnectBankFeeds.Name = "Mnu_DisconnectBankFeeds";
            this.Mnu_DisconnectBankFeeds.Size = new System.Drawing.Size(224, 22);
            this.Mnu_DisconnectBankFeeds.Text = "&Disconnect from Bank Feeds";
            this.Mnu_DisconnectBankFeeds.Click += new System
                .EventHandler(this.Mnu_DisconnectBankFeeds_Click);
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new System
                .Windows.Forms.ToolStripItem[] { this.Mnu_Context });
            this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
            this.Mnu_Help.Text = "&Help";
            this.Mnu_Help.Click += new System.EventHandler(this.mnu_Help_Click);
            this.Mnu_Context.Name = "Mnu_Context";
            this.Mnu_Context.ShortcutKeys = System
                .Windows.Forms.Keys.F1;
            this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            this.Mnu_Context.Click += new System.EventHandler(
                this.mnu_Context_Click);
            this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_PopUp.DropDownItems.AddRange(new System
                .Windows.Forms.ToolStripItem[] { this._Mnu_Pop_0 });
            this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_PopUp.Name = "Mnu_PopUp";
            this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
            this.Mnu_PopUp.Text = "Mnu_PopUp";
            this.Mnu_PopUp.Visible = false;
            this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
            this._Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
            this._Mnu_Pop_0.Text = "Display Window Lookup";
            this._Mnu_Pop_0.Click += new System.EventHandler(
                this.Mnu_Pop_Click);
            this.Text6.AcceptsReturn = true;
            this.Text6.BackColor = System.Drawing.SystemColors.Window;
            this.Text6.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Text6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text6.DataChanged = true;
            this.Text6.DataField = "";
            this.Text6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text6.HasChangeHistory = false;
            this.Text6.HasSecurity = false;
            this.Text6.HideCaret = false;
            this.Text6.IsGridTextBox = true;
            this.Text6.KillF7Default = false;
            this.Text6.Location = new System.Drawing.Point(117, 176);
            this.Text6.MaxLength = 0;
            this.Text6.Name = "Text6";
            this.Text6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text6.SelectTextOnEnter = true;
            this.Text6.Size = new System.Drawing.Size(99, 16);
            this.Text6.SuppressMessages = false;
            this.Text6.SuppressSelectOnFocus = false;
            this.Text6.TabIndex = 34;
            this.Text6.TabStop = false;
            this.Text6.Text = "Grid Textbox";
            this.Text6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text6.UnderlineColor = System.Drawing.Color.Red;
            this.Text6.Visible = false;
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.Anchor = (((System.Windows.Forms.AnchorStyles
                .Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            this.Grid1.BackColor = System.Drawing.SystemColors.Window;
            this.Grid1.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid1.BackColorSel = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Grid1.Calendar = false;
            this.Grid1.CellAlignment = 0;
            this.Grid1.CellBackColor = System.Drawing.Color.White;
            this.Grid1.CellFontBold = false;
            this.Grid1.CellFontItalic = false;
            this.Grid1.CellFontName = "Segoe UI";
            this.Grid1.CellFontSize = 9F;
            this.Grid1.CellFontStrikeThrough = false;
            this.Grid1.CellFontUnderline = false;
            this.Grid1.CellFontWidth = 9F;
            this.Grid1.CellForeColor = System.Drawing.Color.Black;
            this.Grid1.CellHeaderPicture = ((System.Drawing.Image)(null));
            this.Grid1.CellPicture = ((System.Drawing.Image)(null));
            this.Grid1.CellPictureAlignment = 0;
            this.Grid1.Clip = "";
            this.Grid1.Col = 1;
            this.Grid1.Cols = 20;
            this.Grid1.ColSel = 1;
            this.Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
            this.Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.Grid1.ColumnHeadersVisible = true;
            this.Grid1.ColumnHeaderText = "";
            this.Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.CtlEnabled = true;
            this.Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid1.CtlText = "";
            this.Grid1.CurrentCellEnabled = true;
            this.Grid1.CurrentCellHasChangeHistory = false;
            this.Grid1.CurrentCellOverridden = false;
            this.Grid1.CursorDirection = 0;
            this.Grid1.FillRepeat = false;
            this.Grid1.FixedCols = 1;
            this.Grid1.FixedRows = 1;
            this.Grid1.FocusRect = true;
            this.Grid1.FontWidth = 9F;
            this.Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
            this.Grid1.ForeColorSel = System.Drawing.Color.White;
            this.Grid1.FormatString = "";
            this.Grid1.GridColor = System.Drawing.Color.Silver;
            this.Grid1.GridColorFixed = System.Drawing.Color.Black;
            this.Grid1.GridLinesVisible = true;
            this.Grid1.GridLineWidth = 1;
            this.Grid1.HorisontalGridLinesVisibleOnly = true;
            this.Grid1.IsGridWorkingControl = false;
            this.Grid1.IsShowingChangeHistory = false;
            this.Grid1.KeepLineGuidsWithRowContent = false;
            this.Grid1.KillHighlight = false;
            this.Grid1.LeftCol = 1;
            this.Grid1.Location = new System.Drawing.Point(0, 118);
            this.Grid1.Lookup = false;
            this.Grid1.MaxRows = 5000;
            this.Grid1.MouseIcon = ((System.Drawing.Image)(null));
            this.Grid1.Name = "Grid1";
            this.Grid1.NoEditFlag = false;
            this.Grid1.Outlook = false;
            this.Grid1.Picklist = false;
            this.Grid1.PictureBackColor = System.Drawing.SystemColors.Window;
            this.Grid1.PictureType = 0;
            this.Grid1.Quicklist = false;
            this.Grid1.Redraw = true;
            this.Grid1.Row = 1;
            this.Grid1.RowHeadersVisible = true;
            this.Grid1.RowHeightMin = 0;
            this.Grid1.Rows = 21;
            this.Grid1.RowSel = 1;
            this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Grid1.ScrollTrack = false;
            this.Grid1.SelectionMode = System.Windows.Forms
                .DataGridViewSelectionMode.CellSelect;
            this.Grid1.Shortcut = false;
            this.Grid1.Size = new System.Drawing.Size(784, 212);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 4;
            this.Grid1.Tag = "ND";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.ColResize += new ZalriRix
                .MasterBuilder.UIManagement.MBGrid.ColResizeHandler(
                    this.Grid1_ColResize);
            this.Grid1.DblClick += new ZalriRix
                .MasterBuilder.UIManagement.MBGrid.DblClickHandler(
                    this.Grid1_DblClick);
            this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(
                this.Grid1_KeyDownEvent);
            this.Grid1.KeyPress += new System.Windows.Forms
                .KeyPressEventHandler(this.Grid1_KeyPressEvent);
            this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
            this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
            this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(
                this.Grid1_MouseDownEvent);
            this.Grid1.LeaveCell += new ZalriRix
                .MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(
                    this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new ZalriRix
                .MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(
                    this.Grid1_RowColChange);
            this.Grid1.MultiCellSelectionChanged += new ZalriRix
                .MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(
                    this.Grid1_MultiCellSelectionChanged);
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = true;
            this._Text1_4.DataField = "";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HasSecurity = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(148, 89);
            this._Text1_4.MaximumSize = new System.Drawing.Size(200, 23);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.ReadOnly = true;
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(150, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 13;
            this._Text1_4.TabStop = false;
            this._Text1_4.Text = "Current Balance";
            this._Text1_4.TextAlign = System.Windows.Forms
                .HorizontalAlignment.Right;
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Visible = false;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(
                this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms
                .KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            this.Frame_GridBtn.Anchor = System.Windows.Forms
                .AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.Frame_GridBtn.BackColor = System.Drawing.SystemColors.Control;
            this.Frame_GridBtn.Controls.Add(this._Btn_Grd_13);
            this.Frame_GridBtn.Controls.Add(this._Btn_Grd_12);
            this.Frame_GridBtn.CurrentX = 0;
            this.Frame_GridBtn.CurrentY = 0;
            this.Frame_GridBtn.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame_GridBtn.DataField = "";
            this.Frame_GridBtn.DrawMode = 0;
            this.Frame_GridBtn.DrawStyle = 0;
            this.Frame_GridBtn.DrawWidth = 1;
            this.Frame_GridBtn.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame_GridBtn.FillStyle = 0;
            this.Frame_GridBtn.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame_GridBtn.ImeMode = System.Windows.Forms.ImeMode.On;
            this.Frame_GridBtn.Location = new System.Drawing.Point(609, 87);
            this.Frame_GridBtn.MouseIcon = ((System.Drawing.Image)(null));
            this.Frame_GridBtn.Name = "Frame_GridBtn";
            this.Frame_GridBtn.PaintBackground = true;
            this.Frame_GridBtn.Redraw = true;
            this.Frame_GridBtn.RightToLeft = System.Windows.Forms
                .RightToLeft.No;
            this.Frame_GridBtn.Size = new System.Drawing.Size(175, 25);
            this.Frame_GridBtn.TabIndex = 8;
            this.Frame_GridBtn.Text = "Frame2";
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags)((((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) | System.Drawing.StringFormatFlags.NoClip))));
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this.Frame_GridBtn.TextWidthStringFormat = stringFormat1;
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "mscfld.dterge";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(450, 60);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(100, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 2;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "Cutoff Date";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(
                this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms
                .KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            this.Label6.BackColor = System.Drawing.SystemColors.Control;
            this.Label6.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label6.Location = new System.Drawing.Point(43, 92);
            this.Label6.Name = "Label6";
            this.Label6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label6.Size = new System.Drawing.Size(103, 17);
            this.Label6.TabIndex = 31;
            this.Label6.Text = "Current Balance";
            this.Label6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.Label6.Visible = false;
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System
                .Windows.Forms.ToolStripItem[] {
                    this.StatuBar1,
                    this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new System.Drawing.Point(0, 444);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(784, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(713, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment
                .MiddleLeft;
            this.toolStripStatusLabel_GridSum.DisplayStyle = System
                .Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_GridSum.ForeColor = System
                .Drawing.SystemColors.GrayText;
            this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
            this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
            this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
            this.cmbCardIssuer.BackColor = System.Drawing.SystemColors.Window;
            this.cmbCardIssuer.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbCardIssuer.DataChanged = false;
            this.cmbCardIssuer.DataField = "mscfld.issuer";
            this.cmbCardIssuer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCardIssuer.DropDownStyleIsDropDown = false;
            this.cmbCardIssuer.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbCardIssuer.HasChangeHistory = false;
            this.cmbCardIssuer.HasSecurity = false;
            this.cmbCardIssuer.IntegralHeight = false;
            this.cmbCardIssuer.Location = new System.Drawing.Point(148, 60);
            this.cmbCardIssuer.MaximumSize = new System.Drawing.Size(200, 0);
            this.cmbCardIssuer.MinimumSize = new System.Drawing.Size(150, 0);
            this.cmbCardIssuer.Name = "cmbCardIssuer";
            this.cmbCardIssuer.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbCardIssuer.Size = new System.Drawing.Size(150, 23);
            this.cmbCardIssuer.TabIndex = 0;
            this.cmbCardIssuer.Tag = "";
            this.cmbCardIssuer.SelectedIndexChanged += new System.EventHandler(this.cmbCardIssuer_SelectedIndexChanged);
            this.cmbCardIssuer.Enter += new System.EventHandler(this.cmbCardIssuer_Enter);
            this.cmbCardIssuer.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbCardIssuer_KeyDown);
            this.cmbCardIssuer.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbCardIssuer_KeyPress);
            this.vbxPanel1.Controls.Add(this.label1);
            this.vbxPanel1.Controls.Add(this.label2);
            this.vbxPanel1.Controls.Add(this.Text8);
            this.vbxPanel1.Controls.Add(this.Text7);
            this.vbxPanel1.Controls.Add(this.cmbCardAccounts);
            this.vbxPanel1.Controls.Add(this._Btn_View_2);
            this.vbxPanel1.Controls.Add(this._Btn_View_1);
            this.vbxPanel1.Controls.Add(this._Label5_0);
            this.vbxPanel1.Controls.Add(this._Label4_0);
            this.vbxPanel1.Controls.Add(this._Label3_0);
            this.vbxPanel1.Controls.Add(this._Label5_1);
            this.vbxPanel1.Controls.Add(this.Text12);
            this.vbxPanel1.Controls.Add(this.Text5);
            this.vbxPanel1.Controls.Add(this.Text3);
            this.vbxPanel1.Controls.Add(this.Text11);
            this.vbxPanel1.CurrentX = 0;
            this.vbxPanel1.CurrentY = 0;
            this.vbxPanel1.DataField = "";
            this.vbxPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.vbxPanel1.DrawMode = 0;
            this.vbxPanel1.DrawStyle = 0;
            this.vbxPanel1.DrawWidth = 1;
            this.vbxPanel1.FillColor = System.Drawing.SystemColors.ControlText;
            this.vbxPanel1.FillStyle = 0;
            this.vbxPanel1.Location = new System.Drawing.Point(0, 336);
            this.vbxPanel1.MouseIcon = ((System.Drawing.Image)(null));
            this.vbxPanel1.Name = "vbxPanel1";
            this.vbxPanel1.PaintBackground = true;
            this.vbxPanel1.Redraw = true;
            this.vbxPanel1.Size = new System.Drawing.Size(784, 108);
            this.vbxPanel1.TabIndex = 55;
            stringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat2.FormatFlags = ((System.Drawing.StringFormatFlags)((((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) | System.Drawing.StringFormatFlags.NoClip))));
            stringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat2.Trimming = System.Drawing.StringTrimming.None;
            this.vbxPanel1.TextWidthStringFormat = stringFormat2;
            this.label1.BackColor = System.Drawing.SystemColors.Control;
            this.label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label1.Location = new System.Drawing.Point(159, 60);
            this.label1.Name = "label1";
            this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label1.Size = new System.Drawing.Size(93, 15);
            this.label1.TabIndex = 49;
            this.label1.Text = "Charges Verified";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label2.Location = new System.Drawing.Point(165, 33);
            this.label2.Name = "label2";
            this.label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label2.Size = new System.Drawing.Size(87, 15);
            this.label2.TabIndex = 48;
            this.label2.Text = "Credits Verified";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.Text8.AcceptsReturn = true;
            this.Text8.BackColor = System.Drawing.SystemColors.Window;
            this.Text8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text8.DataChanged = true;
            this.Text8.DataField = "";
            this.Text8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text8.HasChangeHistory = false;
            this.Text8.HasSecurity = false;
            this.Text8.HideCaret = false;
            this.Text8.IsGridTextBox = false;
            this.Text8.KillF7Default = false;
            this.Text8.Location = new System.Drawing.Point(254, 57);
            this.Text8.MaxLength = 0;
            this.Text8.Name = "Text8";
            this.Text8.ReadOnly = true;
            this.Text8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text8.SelectTextOnEnter = true;
            this.Text8.Size = new System.Drawing.Size(138, 23);
            this.Text8.SuppressMessages = false;
            this.Text8.SuppressSelectOnFocus = false;
            this.Text8.TabIndex = 47;
            this.Text8.TabStop = false;
            this.Text8.Text = "Charges Cleared";
            this.Text8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text8.UnderlineColor = System.Drawing.Color.Red;
            this.Text7.AcceptsReturn = true;
            this.Text7.BackColor = System.Drawing.SystemColors.Window;
            this.Text7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text7.DataChanged = true;
            this.Text7.DataField = "";
            this.Text7.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text7.HasChangeHistory = false;
            this.Text7.HasSecurity = false;
            this.Text7.HideCaret = false;
            this.Text7.IsGridTextBox = false;
            this.Text7.KillF7Default = false;
            this.Text7.Location = new System.Drawing.Point(254, 30);
            this.Text7.MaxLength = 0;
            this.Text7.Name = "Text7";
            this.Text7.ReadOnly = true;
            this.Text7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text7.SelectTextOnEnter = true;
            this.Text7.Size = new System.Drawing.Size(138, 23);
            this.Text7.SuppressMessages = false;
            this.Text7.SuppressSelectOnFocus = false;
            this.Text7.TabIndex = 46;
            this.Text7.TabStop = false;
            this.Text7.Text = "Credits/Pay Clear";
            this.Text7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text7.UnderlineColor = System.Drawing.Color.Red;
            this.cmbCardAccounts.BackColor = System.Drawing.SystemColors.Window;
            this.cmbCardAccounts.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbCardAccounts.DataChanged = false;
            this.cmbCardAccounts.DataField = "mscfld.crdact";
            this.cmbCardAccounts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbCardAccounts.DropDownStyleIsDropDown = false;
            this.cmbCardAccounts.Enabled = false;
            this.cmbCardAccounts.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbCardAccounts.HasChangeHistory = false;
            this.cmbCardAccounts.HasSecurity = false;
            this.cmbCardAccounts.IntegralHeight = false;
            this.cmbCardAccounts.Location = new System.Drawing.Point(254, 3);
            this.cmbCardAccounts.MaximumSize = new System.Drawing.Size(200, 0);
            this.cmbCardAccounts.MinimumSize = new System.Drawing.Size(125, 0);
            this.cmbCardAccounts.Name = "cmbCardAccounts";
            this.cmbCardAccounts.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmbCardAccounts.Size = new System.Drawing.Size(138, 23);
            this.cmbCardAccounts.TabIndex = 45;
            this.cmbCardAccounts.Tag = "";
            this.cmbCardAccounts.SelectedIndexChanged += new System.EventHandler(this.cmbCardAccounts_SelectedIndexChanged);
            this.cmbCardAccounts.Enter += new System.EventHandler(this.cmbCardAccounts_Enter);
            this.cmbCardAccounts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbCardAccounts_KeyDown);
            this.cmbCardAccounts.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbCardAccounts_KeyPress);
            this._Label5_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label5_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label5_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label5_0.Location = new System.Drawing.Point(398, 3);
            this._Label5_0.Name = "_Label5_0";
            this._Label5_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label5_0.Size = new System.Drawing.Size(200, 15);
            this._Label5_0.TabIndex = 41;
            this._Label5_0.Text = "Statement Beginning Balance";
            this._Label5_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._Label4_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label4_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label4_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label4_0.Location = new System.Drawing.Point(505, 57);
            this._Label4_0.Name = "_Label4_0";
            this._Label4_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label4_0.Size = new System.Drawing.Size(93, 15);
            this._Label4_0.TabIndex = 40;
            this._Label4_0.Text = "Charges Verified";
            this._Label4_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._Label3_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label3_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label3_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label3_0.Location = new System.Drawing.Point(511, 30);
            this._Label3_0.Name = "_Label3_0";
            this._Label3_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label3_0.Size = new System.Drawing.Size(87, 15);
            this._Label3_0.TabIndex = 39;
            this._Label3_0.Text = "Credits Verified";
            this._Label3_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this._Label5_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label5_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label5_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label5_1.Location = new System.Drawing.Point(398, 84);
            this._Label5_1.Name = "_Label5_1";
            this._Label5_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label5_1.Size = new System.Drawing.Size(200, 15);
            this._Label5_1.TabIndex = 42;
            this._Label5_1.Text = "Statement Ending Balance";
            this._Label5_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            this.Text12.AcceptsReturn = true;
            this.Text12.BackColor = System.Drawing.SystemColors.Window;
            this.Text12.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text12.DataChanged = true;
            this.Text12.DataField = "";
            this.Text12.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text12.HasChangeHistory = false;
            this.Text12.HasSecurity = false;
            this.Text12.HideCaret = false;
            this.Text12.IsGridTextBox = false;
            this.Text12.KillF7Default = false;
            this.Text12.Location = new System.Drawing.Point(600, 81);
            this.Text12.MaxLength = 0;
            this.Text12.Name = "Text12";
            this.Text12.ReadOnly = true;
            this.Text12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text12.SelectTextOnEnter = true;
            this.Text12.Size = new System.Drawing.Size(125, 23);
            this.Text12.SuppressMessages = false;
            this.Text12.SuppressSelectOnFocus = false;
            this.Text12.TabIndex = 38;
            this.Text12.TabStop = false;
            this.Text12.Text = "Stmt End Bal";
            this.Text12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text12.UnderlineColor = System.Drawing.Color.Red;
            this.Text5.AcceptsReturn = true;
            this.Text5.BackColor = System.Drawing.SystemColors.Window;
            this.Text5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text5.DataChanged = true;
            this.Text5.DataField = "";
            this.Text5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text5.HasChangeHistory = false;
            this.Text5.HasSecurity = false;
            this.Text5.HideCaret = false;
            this.Text5.IsGridTextBox = false;
            this.Text5.KillF7Default = false;
            this.Text5.Location = new System.Drawing.Point(600, 54);
            this.Text5.MaxLength = 0;
            this.Text5.Name = "Text5";
            this.Text5.ReadOnly = true;
            this.Text5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text5.SelectTextOnEnter = true;
            this.Text5.Size = new System.Drawing.Size(125, 23);
            this.Text5.SuppressMessages = false;
            this.Text5.SuppressSelectOnFocus = false;
            this.Text5.TabIndex = 37;
            this.Text5.TabStop = false;
            this.Text5.Text = "Charges Cleared";
            this.Text5.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text5.UnderlineColor = System.Drawing.Color.Red;
            this.Text3.AcceptsReturn = true;
            this.Text3.BackColor = System.Drawing.SystemColors.Window;
            this.Text3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text3.DataChanged = true;
            this.Text3.DataField = "";
            this.Text3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text3.HasChangeHistory = false;
            this.Text3.HasSecurity = false;
            this.Text3.HideCaret = false;
            this.Text3.IsGridTextBox = false;
            this.Text3.KillF7Default = false;
            this.Text3.Location = new System.Drawing.Point(600, 27);
            this.Text3.MaxLength = 0;
            this.Text3.Name = "Text3";
            this.Text3.ReadOnly = true;
            this.Text3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text3.SelectTextOnEnter = true;
            this.Text3.Size = new System.Drawing.Size(125, 23);
            this.Text3.SuppressMessages = false;
            this.Text3.SuppressSelectOnFocus = false;
            this.Text3.TabIndex = 36;
            this.Text3.TabStop = false;
            this.Text3.Text = "Credits/Pay Clear";
            this.Text3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text3.UnderlineColor = System.Drawing.Color.Red;
            this.Text11.AcceptsReturn = true;
            this.Text11.BackColor = System.Drawing.SystemColors.Window;
            this.Text11.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text11.DataChanged = true;
            this.Text11.DataField = "";
            this.Text11.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text11.HasChangeHistory = false;
            this.Text11.HasSecurity = false;
            this.Text11.HideCaret = false;
            this.Text11.IsGridTextBox = false;
            this.Text11.KillF7Default = false;
            this.Text11.Location = new System.Drawing.Point(600, 0);
            this.Text11.MaxLength = 0;
            this.Text11.Name = "Text11";
            this.Text11.ReadOnly = true;
            this.Text11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text11.SelectTextOnEnter = true;
            this.Text11.Size = new System.Drawing.Size(125, 23);
            this.Text11.SuppressMessages = false;
            this.Text11.SuppressSelectOnFocus = false;
            this.Text11.TabIndex = 35;
            this.Text11.TabStop = false;
            this.Text11.Text = "Stmt Beg Bal";
            this.Text11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Text11.UnderlineColor = System.Drawing.Color.Red;
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(784, 27);
            this.mbToolBar1.TabIndex = 56;
            this.mbToolBar1.TabStop = false;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(784, 466);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.vbxPanel1);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.Btn_Display);
            this.Controls.Add(this.Frame_GridBtn);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this.Label6);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this.Text6);
            this.Controls.Add(this._Text1_4);
            this.Controls.Add(this.cmbCardIssuer);
            this.Controls.Add(this.Grid1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpContextID = 18005;
            this.Icon = global::ZalriRix
                .MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(23, 94);
            this.MinimumSize = new System.Drawing.Size(800, 398);
            this.Name = "Frm4_7_5";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm4_7_5";
            this.Text = "4-7-5 Reconcile Credit Card Accounts";
            this.Closed += new System.EventHandler(this.Frm4_7_5_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(
                this.Frm4_7_5_FormClosing);
            this.Load += new System.EventHandler(this.Frm4_7_5_Load);
            this.Shown += new System.EventHandler(this.Frm4_7_5_Shown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(
                this.Frm4_7_5_KeyPress);
            this.Resize += new System.EventHandler(this.Frm4_7_5_Resize);
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame_GridBtn.ResumeLayout(false);
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.vbxPanel1.ResumeLayout(false);
            this.vbxPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
