namespace ZalriRix.MasterBuilder.Forms.Payroll
{
    partial class Frm5_2_2
    {
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Drawing.StringFormat _Btn_Find_0_TextWidthStringFormat = new System.Drawing.StringFormat();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm5_2_2));
            System.Drawing.StringFormat Frame3_TextWidthStringFormat = new System.Drawing.StringFormat();
            System.Drawing.StringFormat _Frame_Total_0_TextWidthStringFormat = new System.Drawing.StringFormat();
            System.Drawing.StringFormat _Frame_Total_1_TextWidthStringFormat = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_View_1 = new System.Windows.Forms.Button();
            this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this._Btn_Gtx_2 = new System.Windows.Forms.Button();
            this._Btn_View_3 = new System.Windows.Forms.Button();
            this._Btn_View_4 = new System.Windows.Forms.Button();
            this._Btn_View_2 = new System.Windows.Forms.Button();
            this._Btn_View_5 = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_SaveTmpl = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Template = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_UserDefinedFields = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_GoToTrans = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_TaxDetail = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PaygroupDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_WorkCompDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_StateSickHoursSummary = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_DirectDepositNetDistribution = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_OptSep5 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_TimeQueries = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_CalcQueries = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_OptSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Import = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ImpServ = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ImpFldRpts = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_OptSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_VerifyCostCode = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_UseHighRate = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_AutofilPay = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_LocaleDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_DefaultOvertime = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ChangePeriodForPostedRecords = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ChangeJobForComputedPayroll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_CalculateFederalOvertimeDeductionFor2025 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_SalariedEmployees = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_CreateSalariedEmployeeRecords = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_SkipSalariedInNextRecordDefault = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Costs = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_JobCosts = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EquipCosts = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.DirDepos = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_40 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_39 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Frame3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this._Text1_41 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_31 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_30 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_28 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._PayRecCmb_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.SSTab1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBTabControl();
            this._SSTab1_TabPage0 = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this._Frame_Total_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this._Label2_1 = new System.Windows.Forms.Label();
            this._Label2_2 = new System.Windows.Forms.Label();
            this.lblPerDiem = new System.Windows.Forms.Label();
            this.lblMisc = new System.Windows.Forms.Label();
            this._Text1_22 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_19 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lblRegular = new System.Windows.Forms.Label();
            this._Text1_23 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_20 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lblOvertime = new System.Windows.Forms.Label();
            this._Text1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_21 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lblPremium = new System.Windows.Forms.Label();
            this._Text1_26 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_24 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lblSick = new System.Windows.Forms.Label();
            this._Text1_27 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_25 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lblVacation = new System.Windows.Forms.Label();
            this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lblHoliday = new System.Windows.Forms.Label();
            this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_34 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lblPieces = new System.Windows.Forms.Label();
            this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_29 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_35 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_37 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Label2_9 = new System.Windows.Forms.Label();
            this._SSTab1_TabPage1 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.Text3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid2 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this._Frame_Total_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this._Text1_38 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_36 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_32 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_46 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Label2_18 = new System.Windows.Forms.Label();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.pnlOptionButtons = new System.Windows.Forms.Panel();
            this._Text1_42 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lblVacationBalance = new System.Windows.Forms.Label();
            this._Text1_45 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_44 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.chkACAOverride = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
            this._Text1_52 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_51 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.chkFedOvtOverride = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
            this.MainMenu1.SuspendLayout();
            this.Frame3.SuspendLayout();
            this.SSTab1.SuspendLayout();
            this._SSTab1_TabPage0.SuspendLayout();
            this.panel1.SuspendLayout();
            this._Frame_Total_0.SuspendLayout();
            this._SSTab1_TabPage1.SuspendLayout();
            this.panel2.SuspendLayout();
            this._Frame_Total_1.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.pnlOptionButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_View_1
            // 
            this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_1.Location = new System.Drawing.Point(5, 3);
            this._Btn_View_1.Name = "_Btn_View_1";
            this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_1.Size = new System.Drawing.Size(115, 25);
            this._Btn_View_1.TabIndex = 91;
            this._Btn_View_1.TabStop = false;
            this._Btn_View_1.Text = "Go to Transaction";
            this.ToolTip1.SetToolTip(this._Btn_View_1, "Displays the journal transactions");
            this._Btn_View_1.UseVisualStyleBackColor = true;
            this._Btn_View_1.Click += new System.EventHandler(Btn_View_Click);
            // 
            // _Btn_Find_0
            // 
            this._Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this._Btn_Find_0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._Btn_Find_0.CurrentX = 0;
            this._Btn_Find_0.CurrentY = 0;
            this._Btn_Find_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Find_0.DataField = "";
            this._Btn_Find_0.DragIcon = null;
            this._Btn_Find_0.DrawMode = ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox.DrawModeConstants.vbCopyPen;
            this._Btn_Find_0.DrawStyle = 0;
            this._Btn_Find_0.DrawWidth = 1;
            this._Btn_Find_0.FillColor = System.Drawing.Color.Empty;
            this._Btn_Find_0.FillStyle = 0;
            this._Btn_Find_0.Location = new System.Drawing.Point(4, 129);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
            this._Btn_Find_0.TabIndex = 38;
            this._Btn_Find_0.TabStop = false;
            _Btn_Find_0_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            _Btn_Find_0_TextWidthStringFormat.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            _Btn_Find_0_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            _Btn_Find_0_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            _Btn_Find_0_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this._Btn_Find_0.TextWidthStringFormat = _Btn_Find_0_TextWidthStringFormat;
            this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
            this._Btn_Find_0.Visible = false;
            // 
            // _Btn_Sht_0
            // 
            this._Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
            this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Sht_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
            this._Btn_Sht_0.Location = new System.Drawing.Point(14, 61);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 28;
            this._Btn_Sht_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
            this._Btn_Sht_0.UseVisualStyleBackColor = false;
            this._Btn_Sht_0.Visible = false;
            this._Btn_Sht_0.Click += new System.EventHandler(Btn_Sht_Click);
            this._Btn_Sht_0.Leave += new System.EventHandler(Btn_Sht_Leave);
            this._Btn_Sht_0.MouseEnter += new System.EventHandler(Btn_Sht_MouseEnter);
            this._Btn_Sht_0.MouseLeave += new System.EventHandler(Btn_Sht_MouseLeave);
            // 
            // _Btn_Wnd_0
            // 
            this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Wnd_0.Image")));
            this._Btn_Wnd_0.Location = new System.Drawing.Point(35, 61);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 27;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(Btn_Wnd_MouseLeave);
            // 
            // _Btn_Gtx_1
            // 
            this._Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Gtx_1.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Gtx_1.Image")));
            this._Btn_Gtx_1.Location = new System.Drawing.Point(324, 36);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 93;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Click += new System.EventHandler(Btn_Gtx_Click);
            // 
            // _Btn_Gtx_2
            // 
            this._Btn_Gtx_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Gtx_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Gtx_2.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this._Btn_Gtx_2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Gtx_2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Gtx_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Gtx_2.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Gtx_2.Location = new System.Drawing.Point(349, 58);
            this._Btn_Gtx_2.Name = "_Btn_Gtx_2";
            this._Btn_Gtx_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_2.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_2.TabIndex = 95;
            this._Btn_Gtx_2.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_2, "Display lookup window");
            this._Btn_Gtx_2.UseVisualStyleBackColor = false;
            this._Btn_Gtx_2.Click += new System.EventHandler(Btn_Gtx_Click);
            // 
            // _Btn_View_3
            // 
            this._Btn_View_3.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_3.Location = new System.Drawing.Point(242, 3);
            this._Btn_View_3.Name = "_Btn_View_3";
            this._Btn_View_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_3.Size = new System.Drawing.Size(115, 25);
            this._Btn_View_3.TabIndex = 92;
            this._Btn_View_3.TabStop = false;
            this._Btn_View_3.Tag = "mscfld.52200i";
            this._Btn_View_3.Text = "Paygroup Details";
            this.ToolTip1.SetToolTip(this._Btn_View_3, "Displays the paygroup details for this record");
            this._Btn_View_3.UseVisualStyleBackColor = true;
            this._Btn_View_3.Click += new System.EventHandler(Btn_View_Click);
            // 
            // _Btn_View_4
            // 
            this._Btn_View_4.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_4.Location = new System.Drawing.Point(360, 3);
            this._Btn_View_4.Name = "_Btn_View_4";
            this._Btn_View_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_4.Size = new System.Drawing.Size(152, 25);
            this._Btn_View_4.TabIndex = 93;
            this._Btn_View_4.TabStop = false;
            this._Btn_View_4.Tag = "mscfld.52200j";
            this._Btn_View_4.Text = "Workers\' Comp Details";
            this.ToolTip1.SetToolTip(this._Btn_View_4, "Displays the workers\' comp details for this record");
            this._Btn_View_4.UseVisualStyleBackColor = true;
            this._Btn_View_4.Click += new System.EventHandler(Btn_View_Click);
            // 
            // _Btn_View_2
            // 
            this._Btn_View_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_2.Location = new System.Drawing.Point(124, 3);
            this._Btn_View_2.Name = "_Btn_View_2";
            this._Btn_View_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_2.Size = new System.Drawing.Size(115, 25);
            this._Btn_View_2.TabIndex = 94;
            this._Btn_View_2.TabStop = false;
            this._Btn_View_2.Tag = "mscfld.52200a";
            this._Btn_View_2.Text = "Local Tax Details";
            this.ToolTip1.SetToolTip(this._Btn_View_2, "Displays the local tax details for this record");
            this._Btn_View_2.UseVisualStyleBackColor = true;
            this._Btn_View_2.Click += new System.EventHandler(Btn_View_Click);
            // 
            // _Btn_View_5
            // 
            this._Btn_View_5.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_5.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_5.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_5.Location = new System.Drawing.Point(515, 3);
            this._Btn_View_5.Name = "_Btn_View_5";
            this._Btn_View_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_5.Size = new System.Drawing.Size(115, 25);
            this._Btn_View_5.TabIndex = 95;
            this._Btn_View_5.TabStop = false;
            this._Btn_View_5.Tag = "mscfld.52200l";
            this._Btn_View_5.Text = "State Sick Hours";
            this.ToolTip1.SetToolTip(this._Btn_View_5, "Displays the State Sick Hours summary for this record");
            this._Btn_View_5.UseVisualStyleBackColor = true;
            this._Btn_View_5.Click += new System.EventHandler(Btn_View_Click);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_Costs,
            this.Mnu_Help,
            this.Mnu_PopUp});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(968, 24);
            this.MainMenu1.TabIndex = 93;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_Recall,
            this.Mnu_FileSep2,
            this.Mnu_Find,
            this.Mnu_Count,
            this.Mnu_FileSep3,
            this.Mnu_Print,
            this.Mnu_FileSep,
            this.Mnu_SaveTmpl,
            this.Mnu_Template,
            this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            // 
            // Mnu_New
            // 
            this.Mnu_New.Name = "Mnu_New";
            this.Mnu_New.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.Mnu_New.Size = new System.Drawing.Size(231, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(Mnu_New_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.Mnu_Save.Size = new System.Drawing.Size(231, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(Mnu_Save_Click);
            // 
            // Mnu_Recall
            // 
            this.Mnu_Recall.Name = "Mnu_Recall";
            this.Mnu_Recall.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.Mnu_Recall.Size = new System.Drawing.Size(231, 22);
            this.Mnu_Recall.Text = "&Recall";
            this.Mnu_Recall.Click += new System.EventHandler(Mnu_Recall_Click);
            // 
            // Mnu_FileSep2
            // 
            this.Mnu_FileSep2.Name = "Mnu_FileSep2";
            this.Mnu_FileSep2.Size = new System.Drawing.Size(228, 6);
            // 
            // Mnu_Find
            // 
            this.Mnu_Find.Name = "Mnu_Find";
            this.Mnu_Find.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.Mnu_Find.Size = new System.Drawing.Size(231, 22);
            this.Mnu_Find.Text = "&Find";
            this.Mnu_Find.Click += new System.EventHandler(Mnu_Find_Click);
            // 
            // Mnu_Count
            // 
            this.Mnu_Count.Name = "Mnu_Count";
            this.Mnu_Count.Size = new System.Drawing.Size(231, 22);
            this.Mnu_Count.Text = "&Count";
            this.Mnu_Count.Click += new System.EventHandler(Mnu_Count_Click);
            // 
            // Mnu_FileSep3
            // 
            this.Mnu_FileSep3.Name = "Mnu_FileSep3";
            this.Mnu_FileSep3.Size = new System.Drawing.Size(228, 6);
            // 
            // Mnu_Print
            // 
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.Mnu_Print.Size = new System.Drawing.Size(231, 22);
            this.Mnu_Print.Text = "&Print";
            this.Mnu_Print.Click += new System.EventHandler(Mnu_Print_Click);
            // 
            // Mnu_FileSep
            // 
            this.Mnu_FileSep.Name = "Mnu_FileSep";
            this.Mnu_FileSep.Size = new System.Drawing.Size(228, 6);
            // 
            // Mnu_SaveTmpl
            // 
            this.Mnu_SaveTmpl.Name = "Mnu_SaveTmpl";
            this.Mnu_SaveTmpl.Size = new System.Drawing.Size(231, 22);
            this.Mnu_SaveTmpl.Text = "Save As &Template";
            this.Mnu_SaveTmpl.Click += new System.EventHandler(Mnu_SaveTmpl_Click);
            // 
            // Mnu_Template
            // 
            this.Mnu_Template.Name = "Mnu_Template";
            this.Mnu_Template.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.Mnu_Template.Size = new System.Drawing.Size(231, 22);
            this.Mnu_Template.Text = "&Load/Delete Template";
            this.Mnu_Template.Click += new System.EventHandler(Mnu_Template_Click);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(231, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Delete,
            this.Mnu_Copy,
            this.Mnu_Paste,
            this.Mnu_EditSep2,
            this.Mnu_UserDefinedFields,
            this.Mnu_Notes,
            this.Mnu_Attachments,
            this.Mnu_EditSep,
            this.Mnu_Undo});
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Delete
            // 
            this.Mnu_Delete.Name = "Mnu_Delete";
            this.Mnu_Delete.Size = new System.Drawing.Size(184, 22);
            this.Mnu_Delete.Text = "&Void Payroll Record";
            this.Mnu_Delete.Click += new System.EventHandler(Mnu_Delete_Click);
            // 
            // Mnu_Copy
            // 
            this.Mnu_Copy.Name = "Mnu_Copy";
            this.Mnu_Copy.Size = new System.Drawing.Size(184, 22);
            this.Mnu_Copy.Text = "&Copy Payroll Record";
            this.Mnu_Copy.Click += new System.EventHandler(Mnu_Copy_Click);
            // 
            // Mnu_Paste
            // 
            this.Mnu_Paste.Name = "Mnu_Paste";
            this.Mnu_Paste.Size = new System.Drawing.Size(184, 22);
            this.Mnu_Paste.Text = "&Paste Payroll Record";
            this.Mnu_Paste.Click += new System.EventHandler(Mnu_Paste_Click);
            // 
            // Mnu_EditSep2
            // 
            this.Mnu_EditSep2.Name = "Mnu_EditSep2";
            this.Mnu_EditSep2.Size = new System.Drawing.Size(181, 6);
            // 
            // Mnu_UserDefinedFields
            // 
            this.Mnu_UserDefinedFields.Name = "Mnu_UserDefinedFields";
            this.Mnu_UserDefinedFields.Size = new System.Drawing.Size(184, 22);
            this.Mnu_UserDefinedFields.Text = "Custom &Fields";
            this.Mnu_UserDefinedFields.Click += new System.EventHandler(Mnu_UserDefinedFields_Click);
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(184, 22);
            this.Mnu_Notes.Text = "Payroll Record &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(Mnu_Notes_Click);
            // 
            // Mnu_Attachments
            // 
            this.Mnu_Attachments.Name = "Mnu_Attachments";
            this.Mnu_Attachments.Size = new System.Drawing.Size(184, 22);
            this.Mnu_Attachments.Text = "&Attachments";
            this.Mnu_Attachments.Click += new System.EventHandler(Mnu_Attachments_Click);
            // 
            // Mnu_EditSep
            // 
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(181, 6);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.Mnu_Undo.Size = new System.Drawing.Size(184, 22);
            this.Mnu_Undo.Text = "&Undo Typing";
            this.Mnu_Undo.Click += new System.EventHandler(Mnu_Undo_Click);
            // 
            // Mnu_View
            // 
            this.Mnu_View.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ViewRecordHistory,
            this.Mnu_ViewFieldHistory,
            this.toolStripSeparator5,
            this.Mnu_ViewSecurity});
            this.Mnu_View.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_View.Name = "Mnu_View";
            this.Mnu_View.Size = new System.Drawing.Size(44, 20);
            this.Mnu_View.Text = "&View";
            // 
            // Mnu_ViewRecordHistory
            // 
            this.Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
            this.Mnu_ViewRecordHistory.Size = new System.Drawing.Size(152, 22);
            this.Mnu_ViewRecordHistory.Text = "&Record History";
            this.Mnu_ViewRecordHistory.Click += new System.EventHandler(Mnu_ViewRecordHistory_Click);
            // 
            // Mnu_ViewFieldHistory
            // 
            this.Mnu_ViewFieldHistory.CheckOnClick = true;
            this.Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
            this.Mnu_ViewFieldHistory.Size = new System.Drawing.Size(152, 22);
            this.Mnu_ViewFieldHistory.Text = "&Field History";
            this.Mnu_ViewFieldHistory.Click += new System.EventHandler(Mnu_ViewFieldHistory_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(149, 6);
            // 
            // Mnu_ViewSecurity
            // 
            this.Mnu_ViewSecurity.CheckOnClick = true;
            this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
            this.Mnu_ViewSecurity.Size = new System.Drawing.Size(152, 22);
            this.Mnu_ViewSecurity.Text = "&Security";
            this.Mnu_ViewSecurity.Click += new System.EventHandler(Mnu_ViewSecurity_Click);
            // 
            // Mnu_Options
            // 
            this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_GoToTrans,
            this.Mnu_TaxDetail,
            this.Mnu_PaygroupDetails,
            this.Mnu_WorkCompDetails,
            this.Mnu_StateSickHoursSummary,
            this.toolStripSeparator4,
            this.Mnu_DirectDepositNetDistribution,
            this.Mnu_OptSep5,
            this.Mnu_TimeQueries,
            this.Mnu_CalcQueries,
            this.Mnu_OptSep2,
            this.Mnu_Import,
            this.Mnu_OptSep,
            this.Mnu_VerifyCostCode,
            this.Mnu_UseHighRate,
            this.Mnu_AutofilPay,
            this.toolStripSeparator1,
            this.Mnu_LocaleDefault,
            this.Mnu_DefaultOvertime,
            this.toolStripSeparator2,
            this.Mnu_ChangePeriodForPostedRecords,
            this.Mnu_ChangeJobForComputedPayroll,
            this.toolStripSeparator6,
            this.Mnu_CalculateFederalOvertimeDeductionFor2025,
            this.toolStripSeparator3,
            this.Mnu_SalariedEmployees});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_GoToTrans
            // 
            this.Mnu_GoToTrans.Name = "Mnu_GoToTrans";
            this.Mnu_GoToTrans.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
            this.Mnu_GoToTrans.Size = new System.Drawing.Size(306, 22);
            this.Mnu_GoToTrans.Tag = "NOTSECURE";
            this.Mnu_GoToTrans.Text = "&Go to Transaction";
            this.Mnu_GoToTrans.Click += new System.EventHandler(Mnu_GoToTrans_Click);
            // 
            // Mnu_TaxDetail
            // 
            this.Mnu_TaxDetail.Name = "Mnu_TaxDetail";
            this.Mnu_TaxDetail.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2)));
            this.Mnu_TaxDetail.Size = new System.Drawing.Size(306, 22);
            this.Mnu_TaxDetail.Tag = "mscfld.52200a";
            this.Mnu_TaxDetail.Text = "&Local Tax Details";
            this.Mnu_TaxDetail.Click += new System.EventHandler(Mnu_TaxDetail_Click);
            // 
            // Mnu_PaygroupDetails
            // 
            this.Mnu_PaygroupDetails.Name = "Mnu_PaygroupDetails";
            this.Mnu_PaygroupDetails.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F3)));
            this.Mnu_PaygroupDetails.Size = new System.Drawing.Size(306, 22);
            this.Mnu_PaygroupDetails.Tag = "mscfld.52200i";
            this.Mnu_PaygroupDetails.Text = "Pa&ygroup Details";
            this.Mnu_PaygroupDetails.Click += new System.EventHandler(Mnu_PaygroupDetails_Click);
            // 
            // Mnu_WorkCompDetails
            // 
            this.Mnu_WorkCompDetails.Name = "Mnu_WorkCompDetails";
            this.Mnu_WorkCompDetails.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4)));
            this.Mnu_WorkCompDetails.Size = new System.Drawing.Size(306, 22);
            this.Mnu_WorkCompDetails.Tag = "mscfld.52200j";
            this.Mnu_WorkCompDetails.Text = "&Workers\' Comp Details";
            this.Mnu_WorkCompDetails.Click += new System.EventHandler(Mnu_WorkCompDetails_Click);
            // 
            // Mnu_StateSickHoursSummary
            // 
            this.Mnu_StateSickHoursSummary.Name = "Mnu_StateSickHoursSummary";
            this.Mnu_StateSickHoursSummary.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F5)));
            this.Mnu_StateSickHoursSummary.Size = new System.Drawing.Size(306, 22);
            this.Mnu_StateSickHoursSummary.Tag = "mscfld.52200l";
            this.Mnu_StateSickHoursSummary.Text = "State Sick &Hours Summary";
            this.Mnu_StateSickHoursSummary.Click += new System.EventHandler(Mnu_StateSickHoursSummary_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(303, 6);
            // 
            // Mnu_DirectDepositNetDistribution
            // 
            this.Mnu_DirectDepositNetDistribution.Name = "Mnu_DirectDepositNetDistribution";
            this.Mnu_DirectDepositNetDistribution.Size = new System.Drawing.Size(306, 22);
            this.Mnu_DirectDepositNetDistribution.Tag = "mscfld.52200h";
            this.Mnu_DirectDepositNetDistribution.Text = "Direct Deposit &Net Distribution";
            this.Mnu_DirectDepositNetDistribution.Click += new System.EventHandler(Mnu_DirectDepositNetDistribution_Click);
            // 
            // Mnu_OptSep5
            // 
            this.Mnu_OptSep5.Name = "Mnu_OptSep5";
            this.Mnu_OptSep5.Size = new System.Drawing.Size(303, 6);
            // 
            // Mnu_TimeQueries
            // 
            this.Mnu_TimeQueries.Name = "Mnu_TimeQueries";
            this.Mnu_TimeQueries.Size = new System.Drawing.Size(306, 22);
            this.Mnu_TimeQueries.Tag = "mscfld.52200b";
            this.Mnu_TimeQueries.Text = "&Timecard Queries";
            this.Mnu_TimeQueries.Click += new System.EventHandler(Mnu_TimeQueries_Click);
            // 
            // Mnu_CalcQueries
            // 
            this.Mnu_CalcQueries.Name = "Mnu_CalcQueries";
            this.Mnu_CalcQueries.Size = new System.Drawing.Size(306, 22);
            this.Mnu_CalcQueries.Tag = "mscfld.52200c";
            this.Mnu_CalcQueries.Text = "&Calculation Queries";
            this.Mnu_CalcQueries.Click += new System.EventHandler(Mnu_CalcQueries_Click);
            // 
            // Mnu_OptSep2
            // 
            this.Mnu_OptSep2.Name = "Mnu_OptSep2";
            this.Mnu_OptSep2.Size = new System.Drawing.Size(303, 6);
            // 
            // Mnu_Import
            // 
            this.Mnu_Import.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ImpServ,
            this.Mnu_ImpFldRpts});
            this.Mnu_Import.Name = "Mnu_Import";
            this.Mnu_Import.Size = new System.Drawing.Size(306, 22);
            this.Mnu_Import.Text = "&Import Data";
            // 
            // Mnu_ImpServ
            // 
            this.Mnu_ImpServ.Name = "Mnu_ImpServ";
            this.Mnu_ImpServ.Size = new System.Drawing.Size(171, 22);
            this.Mnu_ImpServ.Tag = "mscfld.52200d";
            this.Mnu_ImpServ.Text = "&Service Orders";
            this.Mnu_ImpServ.Click += new System.EventHandler(Mnu_ImpServ_Click);
            // 
            // Mnu_ImpFldRpts
            // 
            this.Mnu_ImpFldRpts.Name = "Mnu_ImpFldRpts";
            this.Mnu_ImpFldRpts.Size = new System.Drawing.Size(171, 22);
            this.Mnu_ImpFldRpts.Tag = "mscfld.52200e";
            this.Mnu_ImpFldRpts.Text = "&Daily Field Reports";
            this.Mnu_ImpFldRpts.Click += new System.EventHandler(Mnu_ImpFldRpts_Click);
            // 
            // Mnu_OptSep
            // 
            this.Mnu_OptSep.Name = "Mnu_OptSep";
            this.Mnu_OptSep.Size = new System.Drawing.Size(303, 6);
            // 
            // Mnu_VerifyCostCode
            // 
            this.Mnu_VerifyCostCode.Name = "Mnu_VerifyCostCode";
            this.Mnu_VerifyCostCode.Size = new System.Drawing.Size(306, 22);
            this.Mnu_VerifyCostCode.Tag = "ADMINONLY";
            this.Mnu_VerifyCostCode.Text = "Budget &Verification";
            this.Mnu_VerifyCostCode.Click += new System.EventHandler(Mnu_VerifyCostCode_Click);
            // 
            // Mnu_UseHighRate
            // 
            this.Mnu_UseHighRate.Name = "Mnu_UseHighRate";
            this.Mnu_UseHighRate.Size = new System.Drawing.Size(306, 22);
            this.Mnu_UseHighRate.Tag = "NOTSECURE";
            this.Mnu_UseHighRate.Text = "&Use Higher Pay Rate (Emp or Paygroup)";
            this.Mnu_UseHighRate.Click += new System.EventHandler(Mnu_UseHighRate_Click);
            // 
            // Mnu_AutofilPay
            // 
            this.Mnu_AutofilPay.Enabled = false;
            this.Mnu_AutofilPay.Name = "Mnu_AutofilPay";
            this.Mnu_AutofilPay.Size = new System.Drawing.Size(306, 22);
            this.Mnu_AutofilPay.Tag = "ADMINONLY";
            this.Mnu_AutofilPay.Text = "&Autofill Pay Rates";
            this.Mnu_AutofilPay.Click += new System.EventHandler(Mnu_AutofilPay_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(303, 6);
            // 
            // Mnu_LocaleDefault
            // 
            this.Mnu_LocaleDefault.Name = "Mnu_LocaleDefault";
            this.Mnu_LocaleDefault.Size = new System.Drawing.Size(306, 22);
            this.Mnu_LocaleDefault.Tag = "mscfld.52200f";
            this.Mnu_LocaleDefault.Text = "&Default Option for Locale Column";
            this.Mnu_LocaleDefault.Click += new System.EventHandler(Mnu_LocaleDefault_Click);
            // 
            // Mnu_DefaultOvertime
            // 
            this.Mnu_DefaultOvertime.Name = "Mnu_DefaultOvertime";
            this.Mnu_DefaultOvertime.Size = new System.Drawing.Size(306, 22);
            this.Mnu_DefaultOvertime.Tag = "mscfld.52200k";
            this.Mnu_DefaultOvertime.Text = "Default &Overtime Over 40 Hours Per Week";
            this.Mnu_DefaultOvertime.Click += new System.EventHandler(Mnu_DefaultOvertime_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(303, 6);
            // 
            // Mnu_ChangePeriodForPostedRecords
            // 
            this.Mnu_ChangePeriodForPostedRecords.Name = "Mnu_ChangePeriodForPostedRecords";
            this.Mnu_ChangePeriodForPostedRecords.Size = new System.Drawing.Size(306, 22);
            this.Mnu_ChangePeriodForPostedRecords.Tag = "ADMINONLY";
            this.Mnu_ChangePeriodForPostedRecords.Text = "Modify Transactions for &Posted Payroll";
            this.Mnu_ChangePeriodForPostedRecords.Click += new System.EventHandler(Mnu_ChangePeriodForPostedRecords_Click);
            // 
            // Mnu_ChangeJobForComputedPayroll
            // 
            this.Mnu_ChangeJobForComputedPayroll.Name = "Mnu_ChangeJobForComputedPayroll";
            this.Mnu_ChangeJobForComputedPayroll.Size = new System.Drawing.Size(306, 22);
            this.Mnu_ChangeJobForComputedPayroll.Tag = "ADMINONLY";
            this.Mnu_ChangeJobForComputedPayroll.Text = "Change &Job for Computed or Posted Payroll";
            this.Mnu_ChangeJobForComputedPayroll.Click += new System.EventHandler(Mnu_ChangeJobForComputedPayroll_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(303, 6);
            // 
            // Mnu_CalculateFederalOvertimeDeductionFor2025
            // 
            this.Mnu_CalculateFederalOvertimeDeductionFor2025.Name = "Mnu_CalculateFederalOvertimeDeductionFor2025";
            this.Mnu_CalculateFederalOvertimeDeductionFor2025.Size = new System.Drawing.Size(306, 22);
            this.Mnu_CalculateFederalOvertimeDeductionFor2025.Text = "Recalculate &Federally Qualified Overtime";
            this.Mnu_CalculateFederalOvertimeDeductionFor2025.Click += new System.EventHandler(Mnu_RecalculateFederalOvertime_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(303, 6);
            // 
            // Mnu_SalariedEmployees
            // 
            this.Mnu_SalariedEmployees.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_CreateSalariedEmployeeRecords,
            this.Mnu_SkipSalariedInNextRecordDefault});
            this.Mnu_SalariedEmployees.Name = "Mnu_SalariedEmployees";
            this.Mnu_SalariedEmployees.Size = new System.Drawing.Size(306, 22);
            this.Mnu_SalariedEmployees.Text = "&Salaried Employees";
            // 
            // Mnu_CreateSalariedEmployeeRecords
            // 
            this.Mnu_CreateSalariedEmployeeRecords.Name = "Mnu_CreateSalariedEmployeeRecords";
            this.Mnu_CreateSalariedEmployeeRecords.Size = new System.Drawing.Size(339, 22);
            this.Mnu_CreateSalariedEmployeeRecords.Tag = "mscfld.52200g";
            this.Mnu_CreateSalariedEmployeeRecords.Text = "&Create Salaried Employee Records";
            this.Mnu_CreateSalariedEmployeeRecords.Click += new System.EventHandler(Mnu_CreateSalariedEmployeeRecords_Click);
            // 
            // Mnu_SkipSalariedInNextRecordDefault
            // 
            this.Mnu_SkipSalariedInNextRecordDefault.Name = "Mnu_SkipSalariedInNextRecordDefault";
            this.Mnu_SkipSalariedInNextRecordDefault.Size = new System.Drawing.Size(339, 22);
            this.Mnu_SkipSalariedInNextRecordDefault.Tag = "NOTSECURE";
            this.Mnu_SkipSalariedInNextRecordDefault.Text = "&Skip Salaried Employees in Next Employee Default ";
            this.Mnu_SkipSalariedInNextRecordDefault.Click += new System.EventHandler(Mnu_SkipSalariedInNextRecordDefault_Click);
            // 
            // Mnu_Costs
            // 
            this.Mnu_Costs.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Costs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_JobCosts,
            this.Mnu_EquipCosts});
            this.Mnu_Costs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Costs.Name = "Mnu_Costs";
            this.Mnu_Costs.Size = new System.Drawing.Size(48, 20);
            this.Mnu_Costs.Text = "&Costs";
            // 
            // Mnu_JobCosts
            // 
            this.Mnu_JobCosts.Name = "Mnu_JobCosts";
            this.Mnu_JobCosts.Size = new System.Drawing.Size(164, 22);
            this.Mnu_JobCosts.Text = "&Job Costs";
            this.Mnu_JobCosts.Click += new System.EventHandler(Mnu_JobCosts_Click);
            // 
            // Mnu_EquipCosts
            // 
            this.Mnu_EquipCosts.Name = "Mnu_EquipCosts";
            this.Mnu_EquipCosts.Size = new System.Drawing.Size(164, 22);
            this.Mnu_EquipCosts.Text = "&Equipment Costs";
            this.Mnu_EquipCosts.Click += new System.EventHandler(Mnu_EquipCosts_Click);
            // 
            // Mnu_Help
            // 
            this.Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
            this.Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Help.Name = "Mnu_Help";
            this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
            this.Mnu_Help.Text = "&Help";
            this.Mnu_Help.Click += new System.EventHandler(mnu_Help_Click);
            // 
            // Mnu_Context
            // 
            this.Mnu_Context.Name = "Mnu_Context";
            this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            this.Mnu_Context.Click += new System.EventHandler(mnu_Context_Click);
            // 
            // Mnu_PopUp
            // 
            this.Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Mnu_Pop_0});
            this.Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_PopUp.Name = "Mnu_PopUp";
            this.Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
            this.Mnu_PopUp.Text = "Mnu_PopUp";
            this.Mnu_PopUp.Visible = false;
            // 
            // _Mnu_Pop_0
            // 
            this._Mnu_Pop_0.Name = "_Mnu_Pop_0";
            this._Mnu_Pop_0.Size = new System.Drawing.Size(176, 22);
            this._Mnu_Pop_0.Text = "Display Lookup List";
            this._Mnu_Pop_0.Click += new System.EventHandler(Mnu_Pop_Click);
            // 
            // DirDepos
            // 
            this.DirDepos.AutoSize = true;
            this.DirDepos.BackColor = System.Drawing.SystemColors.Control;
            this.DirDepos.Cursor = System.Windows.Forms.Cursors.Default;
            this.DirDepos.DataChanged = false;
            this.DirDepos.DataField = "payrec.dirdep";
            this.DirDepos.Enabled = false;
            this.DirDepos.ForeColor = System.Drawing.SystemColors.WindowText;
            this.DirDepos.HasChangeHistory = false;
            this.DirDepos.HasSecurity = false;
            this.DirDepos.Location = new System.Drawing.Point(106, 197);
            this.DirDepos.Name = "DirDepos";
            this.DirDepos.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.DirDepos.Size = new System.Drawing.Size(100, 19);
            this.DirDepos.TabIndex = 92;
            this.DirDepos.Tag = "ND";
            this.DirDepos.Text = "Direct Deposit";
            this.DirDepos.UseVisualStyleBackColor = false;
            this.DirDepos.Click += new System.EventHandler(DirDepos_Click);
            this.DirDepos.Enter += new System.EventHandler(DirDepos_Enter);
            this.DirDepos.KeyDown += new System.Windows.Forms.KeyEventHandler(DirDepos_KeyDown);
            this.DirDepos.KeyPress += new System.Windows.Forms.KeyPressEventHandler(DirDepos_KeyPress);
            // 
            // _Text1_40
            // 
            this._Text1_40.AcceptsReturn = true;
            this._Text1_40.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_40.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_40.DataChanged = true;
            this._Text1_40.DataField = "payrec.status";
            this._Text1_40.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_40.HasChangeHistory = false;
            this._Text1_40.HasSecurity = false;
            this._Text1_40.HideCaret = false;
            this._Text1_40.IsGridTextBox = false;
            this._Text1_40.KillF7Default = false;
            this._Text1_40.Location = new System.Drawing.Point(595, 60);
            this._Text1_40.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_40.MaxLength = 0;
            this._Text1_40.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_40.Name = "_Text1_40";
            this._Text1_40.ReadOnly = true;
            this._Text1_40.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_40.SelectTextOnEnter = true;
            this._Text1_40.Size = new System.Drawing.Size(75, 23);
            this._Text1_40.SuppressMessages = false;
            this._Text1_40.SuppressSelectOnFocus = false;
            this._Text1_40.TabIndex = 90;
            this._Text1_40.TabStop = false;
            this._Text1_40.Tag = " ";
            this._Text1_40.Text = "Status";
            this._Text1_40.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_40.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_40.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_40.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_40.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_39
            // 
            this._Text1_39.AcceptsReturn = true;
            this._Text1_39.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_39.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_39.DataChanged = true;
            this._Text1_39.DataField = "payrec.pcpyrt";
            this._Text1_39.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_39.HasChangeHistory = false;
            this._Text1_39.HasSecurity = false;
            this._Text1_39.HideCaret = false;
            this._Text1_39.IsGridTextBox = false;
            this._Text1_39.KillF7Default = false;
            this._Text1_39.Location = new System.Drawing.Point(595, 168);
            this._Text1_39.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_39.MaxLength = 0;
            this._Text1_39.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_39.Name = "_Text1_39";
            this._Text1_39.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_39.SelectTextOnEnter = true;
            this._Text1_39.Size = new System.Drawing.Size(75, 23);
            this._Text1_39.SuppressMessages = false;
            this._Text1_39.SuppressSelectOnFocus = false;
            this._Text1_39.TabIndex = 89;
            this._Text1_39.TabStop = false;
            this._Text1_39.Tag = " ";
            this._Text1_39.Text = "Piece Pay Rate";
            this._Text1_39.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_39.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_39.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_39.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_39.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_39.Leave += new System.EventHandler(Text1_Leave);
            // 
            // Frame3
            // 
            this.Frame3.BackColor = System.Drawing.SystemColors.Control;
            this.Frame3.Controls.Add(this._Text1_41);
            this.Frame3.Controls.Add(this._Text1_31);
            this.Frame3.Controls.Add(this._Text1_30);
            this.Frame3.Controls.Add(this._Text1_28);
            this.Frame3.CurrentX = 0;
            this.Frame3.CurrentY = 0;
            this.Frame3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame3.DataField = "";
            this.Frame3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Frame3.DrawMode = ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel.DrawModeConstants.vbCopyPen;
            this.Frame3.DrawStyle = 0;
            this.Frame3.DrawWidth = 1;
            this.Frame3.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame3.FillStyle = 0;
            this.Frame3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame3.Location = new System.Drawing.Point(0, 485);
            this.Frame3.MouseIcon = null;
            this.Frame3.Name = "Frame3";
            this.Frame3.PaintBackground = true;
            this.Frame3.Redraw = true;
            this.Frame3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame3.Size = new System.Drawing.Size(968, 26);
            this.Frame3.TabIndex = 39;
            this.Frame3.Text = "Frame1";
            Frame3_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            Frame3_TextWidthStringFormat.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            Frame3_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            Frame3_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            Frame3_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.Frame3.TextWidthStringFormat = Frame3_TextWidthStringFormat;
            // 
            // _Text1_41
            // 
            this._Text1_41.AcceptsReturn = true;
            this._Text1_41.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_41.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_41.DataChanged = true;
            this._Text1_41.DataField = "payrec.ddpbch";
            this._Text1_41.Enabled = false;
            this._Text1_41.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_41.HasChangeHistory = false;
            this._Text1_41.HasSecurity = false;
            this._Text1_41.HideCaret = false;
            this._Text1_41.IsGridTextBox = false;
            this._Text1_41.KillF7Default = false;
            this._Text1_41.Location = new System.Drawing.Point(500, 0);
            this._Text1_41.MaxLength = 0;
            this._Text1_41.Name = "_Text1_41";
            this._Text1_41.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_41.SelectTextOnEnter = true;
            this._Text1_41.Size = new System.Drawing.Size(100, 23);
            this._Text1_41.SuppressMessages = false;
            this._Text1_41.SuppressSelectOnFocus = false;
            this._Text1_41.TabIndex = 98;
            this._Text1_41.TabStop = false;
            this._Text1_41.Tag = "";
            this._Text1_41.Text = "Batch";
            this._Text1_41.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_41.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_41.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_41.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_41.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_31
            // 
            this._Text1_31.AcceptsReturn = true;
            this._Text1_31.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_31.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_31.DataChanged = true;
            this._Text1_31.DataField = "payrec.lgrrec";
            this._Text1_31.Enabled = false;
            this._Text1_31.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_31.HasChangeHistory = false;
            this._Text1_31.HasSecurity = false;
            this._Text1_31.HideCaret = false;
            this._Text1_31.IsGridTextBox = false;
            this._Text1_31.KillF7Default = false;
            this._Text1_31.Location = new System.Drawing.Point(665, 0);
            this._Text1_31.MaxLength = 0;
            this._Text1_31.Name = "_Text1_31";
            this._Text1_31.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_31.SelectTextOnEnter = true;
            this._Text1_31.Size = new System.Drawing.Size(100, 23);
            this._Text1_31.SuppressMessages = false;
            this._Text1_31.SuppressSelectOnFocus = false;
            this._Text1_31.TabIndex = 84;
            this._Text1_31.TabStop = false;
            this._Text1_31.Tag = "";
            this._Text1_31.Text = "LgrRef";
            this._Text1_31.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_31.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_31.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_31.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_31.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_30
            // 
            this._Text1_30.AcceptsReturn = true;
            this._Text1_30.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_30.DataChanged = true;
            this._Text1_30.DataField = "payrec.usrnme";
            this._Text1_30.Enabled = false;
            this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_30.HasChangeHistory = false;
            this._Text1_30.HasSecurity = false;
            this._Text1_30.HideCaret = false;
            this._Text1_30.IsGridTextBox = false;
            this._Text1_30.KillF7Default = false;
            this._Text1_30.Location = new System.Drawing.Point(250, 0);
            this._Text1_30.MaxLength = 0;
            this._Text1_30.Name = "_Text1_30";
            this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_30.SelectTextOnEnter = true;
            this._Text1_30.Size = new System.Drawing.Size(100, 23);
            this._Text1_30.SuppressMessages = false;
            this._Text1_30.SuppressSelectOnFocus = false;
            this._Text1_30.TabIndex = 75;
            this._Text1_30.TabStop = false;
            this._Text1_30.Tag = "";
            this._Text1_30.Text = "User Name";
            this._Text1_30.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_30.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_30.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_28
            // 
            this._Text1_28.AcceptsReturn = true;
            this._Text1_28.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_28.DataChanged = true;
            this._Text1_28.DataField = "payrec.entdte";
            this._Text1_28.Enabled = false;
            this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_28.HasChangeHistory = false;
            this._Text1_28.HasSecurity = false;
            this._Text1_28.HideCaret = false;
            this._Text1_28.IsGridTextBox = false;
            this._Text1_28.KillF7Default = false;
            this._Text1_28.Location = new System.Drawing.Point(85, 0);
            this._Text1_28.MaxLength = 0;
            this._Text1_28.Name = "_Text1_28";
            this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_28.SelectTextOnEnter = true;
            this._Text1_28.Size = new System.Drawing.Size(100, 23);
            this._Text1_28.SuppressMessages = false;
            this._Text1_28.SuppressSelectOnFocus = false;
            this._Text1_28.TabIndex = 74;
            this._Text1_28.TabStop = false;
            this._Text1_28.Tag = "";
            this._Text1_28.Text = "Entered";
            this._Text1_28.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_28.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_28.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_16
            // 
            this._Text1_16.AcceptsReturn = true;
            this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_16.DataChanged = true;
            this._Text1_16.DataField = "payrec.salary";
            this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_16.HasChangeHistory = false;
            this._Text1_16.HasSecurity = false;
            this._Text1_16.HideCaret = false;
            this._Text1_16.IsGridTextBox = false;
            this._Text1_16.KillF7Default = false;
            this._Text1_16.Location = new System.Drawing.Point(345, 168);
            this._Text1_16.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_16.MaxLength = 0;
            this._Text1_16.MinimumSize = new System.Drawing.Size(100, 23);
            this._Text1_16.Name = "_Text1_16";
            this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_16.SelectTextOnEnter = true;
            this._Text1_16.Size = new System.Drawing.Size(100, 23);
            this._Text1_16.SuppressMessages = false;
            this._Text1_16.SuppressSelectOnFocus = false;
            this._Text1_16.TabIndex = 10;
            this._Text1_16.Tag = " ";
            this._Text1_16.Text = "Salary";
            this._Text1_16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_16.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_16.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_11
            // 
            this._Text1_11.AcceptsReturn = true;
            this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_11.DataChanged = true;
            this._Text1_11.DataField = "payrec.advnce";
            this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_11.HasChangeHistory = false;
            this._Text1_11.HasSecurity = false;
            this._Text1_11.HideCaret = false;
            this._Text1_11.IsGridTextBox = false;
            this._Text1_11.KillF7Default = false;
            this._Text1_11.Location = new System.Drawing.Point(345, 141);
            this._Text1_11.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_11.MaxLength = 0;
            this._Text1_11.MinimumSize = new System.Drawing.Size(100, 23);
            this._Text1_11.Name = "_Text1_11";
            this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_11.SelectTextOnEnter = true;
            this._Text1_11.Size = new System.Drawing.Size(100, 23);
            this._Text1_11.SuppressMessages = false;
            this._Text1_11.SuppressSelectOnFocus = false;
            this._Text1_11.TabIndex = 9;
            this._Text1_11.Tag = " ";
            this._Text1_11.Text = "Advance";
            this._Text1_11.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_11.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_11.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _PayRecCmb_0
            // 
            this._PayRecCmb_0.BackColor = System.Drawing.SystemColors.Window;
            this._PayRecCmb_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._PayRecCmb_0.DataChanged = false;
            this._PayRecCmb_0.DataField = "payrec.paytyp";
            this._PayRecCmb_0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._PayRecCmb_0.DropDownStyleIsDropDown = false;
            this._PayRecCmb_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._PayRecCmb_0.HasChangeHistory = false;
            this._PayRecCmb_0.HasSecurity = false;
            this._PayRecCmb_0.Location = new System.Drawing.Point(345, 59);
            this._PayRecCmb_0.MaximumSize = new System.Drawing.Size(150, 0);
            this._PayRecCmb_0.MinimumSize = new System.Drawing.Size(100, 0);
            this._PayRecCmb_0.Name = "_PayRecCmb_0";
            this._PayRecCmb_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._PayRecCmb_0.Size = new System.Drawing.Size(100, 23);
            this._PayRecCmb_0.TabIndex = 6;
            this._PayRecCmb_0.Tag = "";
            this._PayRecCmb_0.SelectedIndexChanged += new System.EventHandler(PayRecCmb_SelectedIndexChanged);
            this._PayRecCmb_0.Enter += new System.EventHandler(PayRecCmb_Enter);
            this._PayRecCmb_0.KeyDown += new System.Windows.Forms.KeyEventHandler(PayRecCmb_KeyDown);
            this._PayRecCmb_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(PayRecCmb_KeyPress);
            // 
            // _Text1_33
            // 
            this._Text1_33.AcceptsReturn = true;
            this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_33.DataChanged = true;
            this._Text1_33.DataField = "payrec.ntetxt";
            this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_33.HasChangeHistory = false;
            this._Text1_33.HasSecurity = false;
            this._Text1_33.HideCaret = false;
            this._Text1_33.IsGridTextBox = false;
            this._Text1_33.KillF7Default = false;
            this._Text1_33.Location = new System.Drawing.Point(14, 104);
            this._Text1_33.MaxLength = 0;
            this._Text1_33.Multiline = true;
            this._Text1_33.Name = "_Text1_33";
            this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_33.SelectTextOnEnter = true;
            this._Text1_33.Size = new System.Drawing.Size(23, 17);
            this._Text1_33.SuppressMessages = false;
            this._Text1_33.SuppressSelectOnFocus = false;
            this._Text1_33.TabIndex = 35;
            this._Text1_33.TabStop = false;
            this._Text1_33.Tag = "ND";
            this._Text1_33.Text = "Notes (Not visible)";
            this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_33.Visible = false;
            this._Text1_33.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_33.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "payrec.taxste";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HasSecurity = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(345, 114);
            this._Text1_6.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.MinimumSize = new System.Drawing.Size(100, 23);
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(100, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 8;
            this._Text1_6.Tag = " ";
            this._Text1_6.Text = "Tax State";
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = true;
            this._Text1_5.DataField = "payrec.chkdte";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(105, 141);
            this._Text1_5.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.MinimumSize = new System.Drawing.Size(100, 23);
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(100, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 4;
            this._Text1_5.Tag = " ";
            this._Text1_5.Text = "Check Date";
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = true;
            this._Text1_4.DataField = "payrec.chknum";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HasSecurity = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(105, 168);
            this._Text1_4.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.MinimumSize = new System.Drawing.Size(100, 23);
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(100, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 5;
            this._Text1_4.Tag = " ";
            this._Text1_4.Text = "Check#";
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "payrec.recnum";
            this._Text1_0.Enabled = false;
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(12, 127);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(70, 23);
            this._Text1_0.SuppressMessages = false;
            this._Text1_0.SuppressSelectOnFocus = false;
            this._Text1_0.TabIndex = 0;
            this._Text1_0.Tag = "ND";
            this._Text1_0.Text = "Record#";
            this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_0.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_0.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_12
            // 
            this._Text1_12.AcceptsReturn = true;
            this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_12.DataChanged = true;
            this._Text1_12.DataField = "payrec.qtrnum";
            this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_12.HasChangeHistory = false;
            this._Text1_12.HasSecurity = false;
            this._Text1_12.HideCaret = false;
            this._Text1_12.IsGridTextBox = false;
            this._Text1_12.KillF7Default = false;
            this._Text1_12.Location = new System.Drawing.Point(345, 87);
            this._Text1_12.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_12.MaxLength = 0;
            this._Text1_12.MinimumSize = new System.Drawing.Size(100, 23);
            this._Text1_12.Name = "_Text1_12";
            this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_12.SelectTextOnEnter = true;
            this._Text1_12.Size = new System.Drawing.Size(100, 23);
            this._Text1_12.SuppressMessages = false;
            this._Text1_12.SuppressSelectOnFocus = false;
            this._Text1_12.TabIndex = 7;
            this._Text1_12.Tag = " ";
            this._Text1_12.Text = "Quarter";
            this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_12.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_12.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_10
            // 
            this._Text1_10.AcceptsReturn = true;
            this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_10.DataChanged = true;
            this._Text1_10.DataField = "payrec.payrt3";
            this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_10.HasChangeHistory = false;
            this._Text1_10.HasSecurity = false;
            this._Text1_10.HideCaret = false;
            this._Text1_10.IsGridTextBox = false;
            this._Text1_10.KillF7Default = false;
            this._Text1_10.Location = new System.Drawing.Point(595, 141);
            this._Text1_10.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_10.MaxLength = 0;
            this._Text1_10.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_10.Name = "_Text1_10";
            this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_10.SelectTextOnEnter = true;
            this._Text1_10.Size = new System.Drawing.Size(75, 23);
            this._Text1_10.SuppressMessages = false;
            this._Text1_10.SuppressSelectOnFocus = false;
            this._Text1_10.TabIndex = 15;
            this._Text1_10.TabStop = false;
            this._Text1_10.Tag = " ";
            this._Text1_10.Text = "Pay Rate3";
            this._Text1_10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_10.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_10.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "payrec.payrt1";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(595, 87);
            this._Text1_7.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(75, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 13;
            this._Text1_7.TabStop = false;
            this._Text1_7.Tag = " ";
            this._Text1_7.Text = "Pay Rate1";
            this._Text1_7.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_7.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "payrec.payprd";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(105, 114);
            this._Text1_3.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.MinimumSize = new System.Drawing.Size(100, 23);
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(100, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 3;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "End Date";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_9
            // 
            this._Text1_9.AcceptsReturn = true;
            this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_9.DataChanged = true;
            this._Text1_9.DataField = "payrec.payrt2";
            this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_9.HasChangeHistory = false;
            this._Text1_9.HasSecurity = false;
            this._Text1_9.HideCaret = false;
            this._Text1_9.IsGridTextBox = false;
            this._Text1_9.KillF7Default = false;
            this._Text1_9.Location = new System.Drawing.Point(595, 114);
            this._Text1_9.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_9.MaxLength = 0;
            this._Text1_9.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_9.Name = "_Text1_9";
            this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_9.SelectTextOnEnter = true;
            this._Text1_9.Size = new System.Drawing.Size(75, 23);
            this._Text1_9.SuppressMessages = false;
            this._Text1_9.SuppressSelectOnFocus = false;
            this._Text1_9.TabIndex = 14;
            this._Text1_9.TabStop = false;
            this._Text1_9.Tag = " ";
            this._Text1_9.Text = "Pay Rate2";
            this._Text1_9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_9.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_9.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "payrec.strprd";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(105, 87);
            this._Text1_2.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.MinimumSize = new System.Drawing.Size(100, 23);
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(100, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 2;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "Start Date";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "payrec.empnum";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(105, 60);
            this._Text1_1.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.MinimumSize = new System.Drawing.Size(100, 23);
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(100, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 1;
            this._Text1_1.Tag = " ";
            this._Text1_1.Text = "Employee";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(Text1_Leave);
            // 
            // SSTab1
            // 
            this.SSTab1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SSTab1.Controls.Add(this._SSTab1_TabPage0);
            this.SSTab1.Controls.Add(this._SSTab1_TabPage1);
            this.SSTab1.ItemSize = new System.Drawing.Size(313, 22);
            this.SSTab1.Location = new System.Drawing.Point(12, 220);
            this.SSTab1.Multiline = true;
            this.SSTab1.Name = "SSTab1";
            this.SSTab1.SelectedIndex = 1;
            this.SSTab1.Size = new System.Drawing.Size(944, 259);
            this.SSTab1.TabIndex = 15;
            this.SSTab1.TabStop = false;
            this.SSTab1.SelectedIndexChanged += new System.EventHandler(SSTab1_SelectedIndexChanged);
            // 
            // _SSTab1_TabPage0
            // 
            this._SSTab1_TabPage0.Controls.Add(this.panel1);
            this._SSTab1_TabPage0.Controls.Add(this._Frame_Total_0);
            this._SSTab1_TabPage0.Location = new System.Drawing.Point(4, 26);
            this._SSTab1_TabPage0.Name = "_SSTab1_TabPage0";
            this._SSTab1_TabPage0.Size = new System.Drawing.Size(936, 229);
            this._SSTab1_TabPage0.TabIndex = 0;
            this._SSTab1_TabPage0.Text = "Timecard";
            this._SSTab1_TabPage0.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this._Btn_Gtx_1);
            this.panel1.Controls.Add(this.Text2);
            this.panel1.Controls.Add(this.Grid1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(936, 157);
            this.panel1.TabIndex = 95;
            // 
            // Text2
            // 
            this.Text2.AcceptsReturn = true;
            this.Text2.BackColor = System.Drawing.SystemColors.Window;
            this.Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text2.DataChanged = true;
            this.Text2.DataField = "";
            this.Text2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text2.HasChangeHistory = false;
            this.Text2.HasSecurity = false;
            this.Text2.HideCaret = false;
            this.Text2.IsGridTextBox = false;
            this.Text2.KillF7Default = false;
            this.Text2.Location = new System.Drawing.Point(79, 39);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(216, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 94;
            this.Text2.Text = "Text2";
            this.Text2.UnderlineColor = System.Drawing.Color.Red;
            this.Text2.Visible = false;
            this.Text2.TextChanged += new System.EventHandler(Text2_TextChanged);
            this.Text2.Enter += new System.EventHandler(Text2_Enter);
            this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(Text2_KeyDown);
            this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text2_KeyPress);
            this.Text2.Leave += new System.EventHandler(Text2_Leave);
            this.Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(Text2_MouseDown);
            // 
            // Grid1
            // 
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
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
            this.Grid1.CellHeaderPicture = null;
            this.Grid1.CellPicture = null;
            this.Grid1.CellPictureAlignment = 0;
            this.Grid1.Clip = "";
            this.Grid1.Col = 1;
            this.Grid1.Cols = 22;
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
            this.Grid1.CursorDirection = ZalriRix.MasterBuilder.UIManagement.MBGrid.CursorDirectionSettings.Right;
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
            this.Grid1.Location = new System.Drawing.Point(0, 6);
            this.Grid1.Lookup = false;
            this.Grid1.MaxRows = 5000;
            this.Grid1.MouseIcon = null;
            this.Grid1.Name = "Grid1";
            this.Grid1.NoEditFlag = false;
            this.Grid1.Outlook = false;
            this.Grid1.Picklist = false;
            this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.PictureType = ZalriRix.MasterBuilder.UIManagement.MBGrid.PictureTypeSettings.UncheckedBox;
            this.Grid1.Quicklist = false;
            this.Grid1.Redraw = true;
            this.Grid1.Row = 1;
            this.Grid1.RowHeadersVisible = true;
            this.Grid1.RowHeightMin = 0;
            this.Grid1.Rows = 21;
            this.Grid1.RowSel = 1;
            this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Grid1.ScrollTrack = false;
            this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Grid1.Shortcut = false;
            this.Grid1.Size = new System.Drawing.Size(936, 147);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 15;
            this.Grid1.Tag = "tmcdln";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(Grid1_ColResize);
            this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(Grid1_DblClick);
            this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(Grid1_KeyDownEvent);
            this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Grid1_KeyPressEvent);
            this.Grid1.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(Grid1_ColumnHeaderDblClick);
            this.Grid1.Leave += new System.EventHandler(Grid1_Leave);
            this.Grid1.Enter += new System.EventHandler(Grid1_Enter);
            this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(Grid1_MouseDownEvent);
            this.Grid1.EnterCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.EnterCellHandler(Grid1_EnterCell);
            this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(Grid1_LeaveCell);
            this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(Grid1_RowColChange);
            this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(Grid1_Scroll);
            this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(Grid1_MultiCellSelectionChanged);
            // 
            // _Frame_Total_0
            // 
            this._Frame_Total_0.BackColor = System.Drawing.SystemColors.Control;
            this._Frame_Total_0.Controls.Add(this._Label2_1);
            this._Frame_Total_0.Controls.Add(this._Label2_2);
            this._Frame_Total_0.Controls.Add(this.lblPerDiem);
            this._Frame_Total_0.Controls.Add(this.lblMisc);
            this._Frame_Total_0.Controls.Add(this._Text1_22);
            this._Frame_Total_0.Controls.Add(this._Text1_19);
            this._Frame_Total_0.Controls.Add(this.lblRegular);
            this._Frame_Total_0.Controls.Add(this._Text1_23);
            this._Frame_Total_0.Controls.Add(this._Text1_20);
            this._Frame_Total_0.Controls.Add(this.lblOvertime);
            this._Frame_Total_0.Controls.Add(this._Text1_13);
            this._Frame_Total_0.Controls.Add(this._Text1_21);
            this._Frame_Total_0.Controls.Add(this.lblPremium);
            this._Frame_Total_0.Controls.Add(this._Text1_26);
            this._Frame_Total_0.Controls.Add(this._Text1_24);
            this._Frame_Total_0.Controls.Add(this.lblSick);
            this._Frame_Total_0.Controls.Add(this._Text1_27);
            this._Frame_Total_0.Controls.Add(this._Text1_25);
            this._Frame_Total_0.Controls.Add(this.lblVacation);
            this._Frame_Total_0.Controls.Add(this._Text1_8);
            this._Frame_Total_0.Controls.Add(this._Text1_15);
            this._Frame_Total_0.Controls.Add(this.lblHoliday);
            this._Frame_Total_0.Controls.Add(this._Text1_17);
            this._Frame_Total_0.Controls.Add(this._Text1_34);
            this._Frame_Total_0.Controls.Add(this.lblPieces);
            this._Frame_Total_0.Controls.Add(this._Text1_18);
            this._Frame_Total_0.Controls.Add(this._Text1_29);
            this._Frame_Total_0.Controls.Add(this._Text1_35);
            this._Frame_Total_0.Controls.Add(this._Text1_37);
            this._Frame_Total_0.Controls.Add(this._Label2_9);
            this._Frame_Total_0.CurrentX = 0;
            this._Frame_Total_0.CurrentY = 0;
            this._Frame_Total_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Frame_Total_0.DataField = "";
            this._Frame_Total_0.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._Frame_Total_0.DrawMode = ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel.DrawModeConstants.vbCopyPen;
            this._Frame_Total_0.DrawStyle = 0;
            this._Frame_Total_0.DrawWidth = 1;
            this._Frame_Total_0.FillColor = System.Drawing.SystemColors.ControlText;
            this._Frame_Total_0.FillStyle = 0;
            this._Frame_Total_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Frame_Total_0.Location = new System.Drawing.Point(0, 157);
            this._Frame_Total_0.MouseIcon = null;
            this._Frame_Total_0.Name = "_Frame_Total_0";
            this._Frame_Total_0.PaintBackground = true;
            this._Frame_Total_0.Redraw = true;
            this._Frame_Total_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Frame_Total_0.Size = new System.Drawing.Size(936, 72);
            this._Frame_Total_0.TabIndex = 41;
            this._Frame_Total_0.Text = "Frame2";
            _Frame_Total_0_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            _Frame_Total_0_TextWidthStringFormat.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            _Frame_Total_0_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            _Frame_Total_0_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            _Frame_Total_0_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this._Frame_Total_0.TextWidthStringFormat = _Frame_Total_0_TextWidthStringFormat;
            // 
            // _Label2_1
            // 
            this._Label2_1.AutoSize = true;
            this._Label2_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_1.Location = new System.Drawing.Point(2, 23);
            this._Label2_1.Name = "_Label2_1";
            this._Label2_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_1.Size = new System.Drawing.Size(39, 15);
            this._Label2_1.TabIndex = 70;
            this._Label2_1.Text = "Hours";
            this._Label2_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label2_2
            // 
            this._Label2_2.AutoSize = true;
            this._Label2_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_2.Location = new System.Drawing.Point(15, 50);
            this._Label2_2.Name = "_Label2_2";
            this._Label2_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_2.Size = new System.Drawing.Size(26, 15);
            this._Label2_2.TabIndex = 69;
            this._Label2_2.Text = "Pay";
            this._Label2_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblPerDiem
            // 
            this.lblPerDiem.BackColor = System.Drawing.SystemColors.Control;
            this.lblPerDiem.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblPerDiem.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblPerDiem.Location = new System.Drawing.Point(666, 2);
            this.lblPerDiem.MaximumSize = new System.Drawing.Size(103, 18);
            this.lblPerDiem.MinimumSize = new System.Drawing.Size(53, 15);
            this.lblPerDiem.Name = "lblPerDiem";
            this.lblPerDiem.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblPerDiem.Size = new System.Drawing.Size(88, 15);
            this.lblPerDiem.TabIndex = 61;
            this.lblPerDiem.Text = "Per Diem";
            this.lblPerDiem.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblMisc
            // 
            this.lblMisc.BackColor = System.Drawing.SystemColors.Control;
            this.lblMisc.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblMisc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblMisc.Location = new System.Drawing.Point(755, 2);
            this.lblMisc.MaximumSize = new System.Drawing.Size(103, 18);
            this.lblMisc.MinimumSize = new System.Drawing.Size(53, 15);
            this.lblMisc.Name = "lblMisc";
            this.lblMisc.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblMisc.Size = new System.Drawing.Size(88, 15);
            this.lblMisc.TabIndex = 60;
            this.lblMisc.Text = "Misc";
            this.lblMisc.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_22
            // 
            this._Text1_22.AcceptsReturn = true;
            this._Text1_22.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_22.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_22.DataChanged = true;
            this._Text1_22.DataField = "payrec.regpay";
            this._Text1_22.Enabled = false;
            this._Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_22.HasChangeHistory = false;
            this._Text1_22.HasSecurity = false;
            this._Text1_22.HideCaret = false;
            this._Text1_22.IsGridTextBox = false;
            this._Text1_22.KillF7Default = false;
            this._Text1_22.Location = new System.Drawing.Point(43, 47);
            this._Text1_22.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_22.MaxLength = 0;
            this._Text1_22.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_22.Name = "_Text1_22";
            this._Text1_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_22.SelectTextOnEnter = true;
            this._Text1_22.Size = new System.Drawing.Size(85, 23);
            this._Text1_22.SuppressMessages = false;
            this._Text1_22.SuppressSelectOnFocus = false;
            this._Text1_22.TabIndex = 54;
            this._Text1_22.TabStop = false;
            this._Text1_22.Tag = "ND";
            this._Text1_22.Text = "Reg Pay";
            this._Text1_22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_22.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_22.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_22.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_22.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_19
            // 
            this._Text1_19.AcceptsReturn = true;
            this._Text1_19.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_19.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_19.DataChanged = true;
            this._Text1_19.DataField = "payrec.reghrs";
            this._Text1_19.Enabled = false;
            this._Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_19.HasChangeHistory = false;
            this._Text1_19.HasSecurity = false;
            this._Text1_19.HideCaret = false;
            this._Text1_19.IsGridTextBox = false;
            this._Text1_19.KillF7Default = false;
            this._Text1_19.Location = new System.Drawing.Point(43, 20);
            this._Text1_19.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_19.MaxLength = 0;
            this._Text1_19.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_19.Name = "_Text1_19";
            this._Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_19.SelectTextOnEnter = true;
            this._Text1_19.Size = new System.Drawing.Size(85, 23);
            this._Text1_19.SuppressMessages = false;
            this._Text1_19.SuppressSelectOnFocus = false;
            this._Text1_19.TabIndex = 50;
            this._Text1_19.TabStop = false;
            this._Text1_19.Tag = "ND";
            this._Text1_19.Text = "Reg Hours";
            this._Text1_19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_19.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_19.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_19.Leave += new System.EventHandler(Text1_Leave);
            // 
            // lblRegular
            // 
            this.lblRegular.BackColor = System.Drawing.SystemColors.Control;
            this.lblRegular.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblRegular.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblRegular.Location = new System.Drawing.Point(44, 2);
            this.lblRegular.MaximumSize = new System.Drawing.Size(103, 18);
            this.lblRegular.MinimumSize = new System.Drawing.Size(53, 15);
            this.lblRegular.Name = "lblRegular";
            this.lblRegular.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblRegular.Size = new System.Drawing.Size(88, 15);
            this.lblRegular.TabIndex = 71;
            this.lblRegular.Text = "Regular";
            this.lblRegular.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_23
            // 
            this._Text1_23.AcceptsReturn = true;
            this._Text1_23.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_23.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_23.DataChanged = true;
            this._Text1_23.DataField = "payrec.ovtpay";
            this._Text1_23.Enabled = false;
            this._Text1_23.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_23.HasChangeHistory = false;
            this._Text1_23.HasSecurity = false;
            this._Text1_23.HideCaret = false;
            this._Text1_23.IsGridTextBox = false;
            this._Text1_23.KillF7Default = false;
            this._Text1_23.Location = new System.Drawing.Point(132, 47);
            this._Text1_23.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_23.MaxLength = 0;
            this._Text1_23.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_23.Name = "_Text1_23";
            this._Text1_23.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_23.SelectTextOnEnter = true;
            this._Text1_23.Size = new System.Drawing.Size(85, 23);
            this._Text1_23.SuppressMessages = false;
            this._Text1_23.SuppressSelectOnFocus = false;
            this._Text1_23.TabIndex = 55;
            this._Text1_23.TabStop = false;
            this._Text1_23.Tag = "ND";
            this._Text1_23.Text = "Ovt Pay";
            this._Text1_23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_23.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_23.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_23.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_23.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_20
            // 
            this._Text1_20.AcceptsReturn = true;
            this._Text1_20.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_20.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_20.DataChanged = true;
            this._Text1_20.DataField = "payrec.ovthrs";
            this._Text1_20.Enabled = false;
            this._Text1_20.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_20.HasChangeHistory = false;
            this._Text1_20.HasSecurity = false;
            this._Text1_20.HideCaret = false;
            this._Text1_20.IsGridTextBox = false;
            this._Text1_20.KillF7Default = false;
            this._Text1_20.Location = new System.Drawing.Point(132, 20);
            this._Text1_20.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_20.MaxLength = 0;
            this._Text1_20.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_20.Name = "_Text1_20";
            this._Text1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_20.SelectTextOnEnter = true;
            this._Text1_20.Size = new System.Drawing.Size(85, 23);
            this._Text1_20.SuppressMessages = false;
            this._Text1_20.SuppressSelectOnFocus = false;
            this._Text1_20.TabIndex = 51;
            this._Text1_20.TabStop = false;
            this._Text1_20.Tag = "ND";
            this._Text1_20.Text = "Ovt Hours";
            this._Text1_20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_20.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_20.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_20.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_20.Leave += new System.EventHandler(Text1_Leave);
            // 
            // lblOvertime
            // 
            this.lblOvertime.BackColor = System.Drawing.SystemColors.Control;
            this.lblOvertime.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblOvertime.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblOvertime.Location = new System.Drawing.Point(132, 2);
            this.lblOvertime.MaximumSize = new System.Drawing.Size(103, 18);
            this.lblOvertime.MinimumSize = new System.Drawing.Size(53, 15);
            this.lblOvertime.Name = "lblOvertime";
            this.lblOvertime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblOvertime.Size = new System.Drawing.Size(88, 15);
            this.lblOvertime.TabIndex = 68;
            this.lblOvertime.Text = "Overtime";
            this.lblOvertime.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_13
            // 
            this._Text1_13.AcceptsReturn = true;
            this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_13.DataChanged = true;
            this._Text1_13.DataField = "payrec.prmpay";
            this._Text1_13.Enabled = false;
            this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_13.HasChangeHistory = false;
            this._Text1_13.HasSecurity = false;
            this._Text1_13.HideCaret = false;
            this._Text1_13.IsGridTextBox = false;
            this._Text1_13.KillF7Default = false;
            this._Text1_13.Location = new System.Drawing.Point(221, 47);
            this._Text1_13.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_13.MaxLength = 0;
            this._Text1_13.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_13.Name = "_Text1_13";
            this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_13.SelectTextOnEnter = true;
            this._Text1_13.Size = new System.Drawing.Size(85, 23);
            this._Text1_13.SuppressMessages = false;
            this._Text1_13.SuppressSelectOnFocus = false;
            this._Text1_13.TabIndex = 59;
            this._Text1_13.TabStop = false;
            this._Text1_13.Tag = "ND";
            this._Text1_13.Text = "Prem Pay";
            this._Text1_13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_13.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_13.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_21
            // 
            this._Text1_21.AcceptsReturn = true;
            this._Text1_21.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_21.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_21.DataChanged = true;
            this._Text1_21.DataField = "payrec.prmhrs";
            this._Text1_21.Enabled = false;
            this._Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_21.HasChangeHistory = false;
            this._Text1_21.HasSecurity = false;
            this._Text1_21.HideCaret = false;
            this._Text1_21.IsGridTextBox = false;
            this._Text1_21.KillF7Default = false;
            this._Text1_21.Location = new System.Drawing.Point(221, 20);
            this._Text1_21.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_21.MaxLength = 0;
            this._Text1_21.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_21.Name = "_Text1_21";
            this._Text1_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_21.SelectTextOnEnter = true;
            this._Text1_21.Size = new System.Drawing.Size(85, 23);
            this._Text1_21.SuppressMessages = false;
            this._Text1_21.SuppressSelectOnFocus = false;
            this._Text1_21.TabIndex = 52;
            this._Text1_21.TabStop = false;
            this._Text1_21.Tag = "ND";
            this._Text1_21.Text = "Prem Hours";
            this._Text1_21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_21.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_21.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_21.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_21.Leave += new System.EventHandler(Text1_Leave);
            // 
            // lblPremium
            // 
            this.lblPremium.BackColor = System.Drawing.SystemColors.Control;
            this.lblPremium.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblPremium.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblPremium.Location = new System.Drawing.Point(221, 2);
            this.lblPremium.MaximumSize = new System.Drawing.Size(103, 18);
            this.lblPremium.MinimumSize = new System.Drawing.Size(53, 15);
            this.lblPremium.Name = "lblPremium";
            this.lblPremium.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblPremium.Size = new System.Drawing.Size(88, 15);
            this.lblPremium.TabIndex = 67;
            this.lblPremium.Text = "Premium";
            this.lblPremium.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_26
            // 
            this._Text1_26.AcceptsReturn = true;
            this._Text1_26.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_26.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_26.DataChanged = true;
            this._Text1_26.DataField = "payrec.sckpay";
            this._Text1_26.Enabled = false;
            this._Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_26.HasChangeHistory = false;
            this._Text1_26.HasSecurity = false;
            this._Text1_26.HideCaret = false;
            this._Text1_26.IsGridTextBox = false;
            this._Text1_26.KillF7Default = false;
            this._Text1_26.Location = new System.Drawing.Point(310, 47);
            this._Text1_26.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_26.MaxLength = 0;
            this._Text1_26.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_26.Name = "_Text1_26";
            this._Text1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_26.SelectTextOnEnter = true;
            this._Text1_26.Size = new System.Drawing.Size(85, 23);
            this._Text1_26.SuppressMessages = false;
            this._Text1_26.SuppressSelectOnFocus = false;
            this._Text1_26.TabIndex = 56;
            this._Text1_26.TabStop = false;
            this._Text1_26.Tag = "ND";
            this._Text1_26.Text = "Sick Pay";
            this._Text1_26.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_26.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_26.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_26.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_26.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_26.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_24
            // 
            this._Text1_24.AcceptsReturn = true;
            this._Text1_24.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_24.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_24.DataChanged = true;
            this._Text1_24.DataField = "payrec.sckhrs";
            this._Text1_24.Enabled = false;
            this._Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_24.HasChangeHistory = false;
            this._Text1_24.HasSecurity = false;
            this._Text1_24.HideCaret = false;
            this._Text1_24.IsGridTextBox = false;
            this._Text1_24.KillF7Default = false;
            this._Text1_24.Location = new System.Drawing.Point(310, 20);
            this._Text1_24.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_24.MaxLength = 0;
            this._Text1_24.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_24.Name = "_Text1_24";
            this._Text1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_24.SelectTextOnEnter = true;
            this._Text1_24.Size = new System.Drawing.Size(85, 23);
            this._Text1_24.SuppressMessages = false;
            this._Text1_24.SuppressSelectOnFocus = false;
            this._Text1_24.TabIndex = 57;
            this._Text1_24.TabStop = false;
            this._Text1_24.Tag = "ND";
            this._Text1_24.Text = "Sick Hours";
            this._Text1_24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_24.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_24.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_24.Leave += new System.EventHandler(Text1_Leave);
            // 
            // lblSick
            // 
            this.lblSick.BackColor = System.Drawing.SystemColors.Control;
            this.lblSick.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblSick.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblSick.Location = new System.Drawing.Point(310, 2);
            this.lblSick.MaximumSize = new System.Drawing.Size(103, 18);
            this.lblSick.MinimumSize = new System.Drawing.Size(53, 15);
            this.lblSick.Name = "lblSick";
            this.lblSick.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblSick.Size = new System.Drawing.Size(88, 15);
            this.lblSick.TabIndex = 66;
            this.lblSick.Text = "Sick";
            this.lblSick.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_27
            // 
            this._Text1_27.AcceptsReturn = true;
            this._Text1_27.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_27.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_27.DataChanged = true;
            this._Text1_27.DataField = "payrec.vacpay";
            this._Text1_27.Enabled = false;
            this._Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_27.HasChangeHistory = false;
            this._Text1_27.HasSecurity = false;
            this._Text1_27.HideCaret = false;
            this._Text1_27.IsGridTextBox = false;
            this._Text1_27.KillF7Default = false;
            this._Text1_27.Location = new System.Drawing.Point(399, 47);
            this._Text1_27.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_27.MaxLength = 0;
            this._Text1_27.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_27.Name = "_Text1_27";
            this._Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_27.SelectTextOnEnter = true;
            this._Text1_27.Size = new System.Drawing.Size(85, 23);
            this._Text1_27.SuppressMessages = false;
            this._Text1_27.SuppressSelectOnFocus = false;
            this._Text1_27.TabIndex = 58;
            this._Text1_27.TabStop = false;
            this._Text1_27.Tag = "ND";
            this._Text1_27.Text = "Vacation Pay";
            this._Text1_27.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_27.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_27.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_27.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_27.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_25
            // 
            this._Text1_25.AcceptsReturn = true;
            this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_25.DataChanged = true;
            this._Text1_25.DataField = "payrec.vachrs";
            this._Text1_25.Enabled = false;
            this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_25.HasChangeHistory = false;
            this._Text1_25.HasSecurity = false;
            this._Text1_25.HideCaret = false;
            this._Text1_25.IsGridTextBox = false;
            this._Text1_25.KillF7Default = false;
            this._Text1_25.Location = new System.Drawing.Point(399, 20);
            this._Text1_25.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_25.MaxLength = 0;
            this._Text1_25.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_25.Name = "_Text1_25";
            this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_25.SelectTextOnEnter = true;
            this._Text1_25.Size = new System.Drawing.Size(85, 23);
            this._Text1_25.SuppressMessages = false;
            this._Text1_25.SuppressSelectOnFocus = false;
            this._Text1_25.TabIndex = 53;
            this._Text1_25.TabStop = false;
            this._Text1_25.Tag = "ND";
            this._Text1_25.Text = "Vacation Hrs";
            this._Text1_25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_25.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_25.Leave += new System.EventHandler(Text1_Leave);
            // 
            // lblVacation
            // 
            this.lblVacation.BackColor = System.Drawing.SystemColors.Control;
            this.lblVacation.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblVacation.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblVacation.Location = new System.Drawing.Point(399, 2);
            this.lblVacation.MaximumSize = new System.Drawing.Size(103, 18);
            this.lblVacation.MinimumSize = new System.Drawing.Size(53, 15);
            this.lblVacation.Name = "lblVacation";
            this.lblVacation.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblVacation.Size = new System.Drawing.Size(88, 15);
            this.lblVacation.TabIndex = 65;
            this.lblVacation.Text = "Vacation";
            this.lblVacation.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_8
            // 
            this._Text1_8.AcceptsReturn = true;
            this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_8.DataChanged = true;
            this._Text1_8.DataField = "payrec.holpay";
            this._Text1_8.Enabled = false;
            this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HasSecurity = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new System.Drawing.Point(488, 47);
            this._Text1_8.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new System.Drawing.Size(85, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 49;
            this._Text1_8.TabStop = false;
            this._Text1_8.Tag = "ND";
            this._Text1_8.Text = "Holiday Pay";
            this._Text1_8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_8.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_8.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_15
            // 
            this._Text1_15.AcceptsReturn = true;
            this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_15.DataChanged = true;
            this._Text1_15.DataField = "payrec.holhrs";
            this._Text1_15.Enabled = false;
            this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_15.HasChangeHistory = false;
            this._Text1_15.HasSecurity = false;
            this._Text1_15.HideCaret = false;
            this._Text1_15.IsGridTextBox = false;
            this._Text1_15.KillF7Default = false;
            this._Text1_15.Location = new System.Drawing.Point(488, 20);
            this._Text1_15.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_15.MaxLength = 0;
            this._Text1_15.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_15.Name = "_Text1_15";
            this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_15.SelectTextOnEnter = true;
            this._Text1_15.Size = new System.Drawing.Size(85, 23);
            this._Text1_15.SuppressMessages = false;
            this._Text1_15.SuppressSelectOnFocus = false;
            this._Text1_15.TabIndex = 48;
            this._Text1_15.TabStop = false;
            this._Text1_15.Tag = "ND";
            this._Text1_15.Text = "Holiday Hours";
            this._Text1_15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_15.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_15.Leave += new System.EventHandler(Text1_Leave);
            // 
            // lblHoliday
            // 
            this.lblHoliday.BackColor = System.Drawing.SystemColors.Control;
            this.lblHoliday.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblHoliday.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblHoliday.Location = new System.Drawing.Point(488, 2);
            this.lblHoliday.MaximumSize = new System.Drawing.Size(103, 18);
            this.lblHoliday.MinimumSize = new System.Drawing.Size(53, 15);
            this.lblHoliday.Name = "lblHoliday";
            this.lblHoliday.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblHoliday.Size = new System.Drawing.Size(88, 15);
            this.lblHoliday.TabIndex = 64;
            this.lblHoliday.Text = "Holiday";
            this.lblHoliday.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_17
            // 
            this._Text1_17.AcceptsReturn = true;
            this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_17.DataChanged = true;
            this._Text1_17.DataField = "payrec.pcerte";
            this._Text1_17.Enabled = false;
            this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_17.HasChangeHistory = false;
            this._Text1_17.HasSecurity = false;
            this._Text1_17.HideCaret = false;
            this._Text1_17.IsGridTextBox = false;
            this._Text1_17.KillF7Default = false;
            this._Text1_17.Location = new System.Drawing.Point(577, 47);
            this._Text1_17.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_17.MaxLength = 0;
            this._Text1_17.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_17.Name = "_Text1_17";
            this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_17.SelectTextOnEnter = true;
            this._Text1_17.Size = new System.Drawing.Size(85, 23);
            this._Text1_17.SuppressMessages = false;
            this._Text1_17.SuppressSelectOnFocus = false;
            this._Text1_17.TabIndex = 47;
            this._Text1_17.TabStop = false;
            this._Text1_17.Tag = "ND";
            this._Text1_17.Text = "Piece Pay";
            this._Text1_17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_17.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_17.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_34
            // 
            this._Text1_34.AcceptsReturn = true;
            this._Text1_34.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_34.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_34.DataChanged = true;
            this._Text1_34.DataField = "payrec.pieces";
            this._Text1_34.Enabled = false;
            this._Text1_34.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_34.HasChangeHistory = false;
            this._Text1_34.HasSecurity = false;
            this._Text1_34.HideCaret = false;
            this._Text1_34.IsGridTextBox = false;
            this._Text1_34.KillF7Default = false;
            this._Text1_34.Location = new System.Drawing.Point(577, 20);
            this._Text1_34.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_34.MaxLength = 0;
            this._Text1_34.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_34.Name = "_Text1_34";
            this._Text1_34.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_34.SelectTextOnEnter = true;
            this._Text1_34.Size = new System.Drawing.Size(85, 23);
            this._Text1_34.SuppressMessages = false;
            this._Text1_34.SuppressSelectOnFocus = false;
            this._Text1_34.TabIndex = 46;
            this._Text1_34.TabStop = false;
            this._Text1_34.Tag = "ND";
            this._Text1_34.Text = "Pieces";
            this._Text1_34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_34.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_34.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_34.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_34.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_34.Leave += new System.EventHandler(Text1_Leave);
            // 
            // lblPieces
            // 
            this.lblPieces.BackColor = System.Drawing.SystemColors.Control;
            this.lblPieces.Cursor = System.Windows.Forms.Cursors.Default;
            this.lblPieces.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblPieces.Location = new System.Drawing.Point(577, 2);
            this.lblPieces.MaximumSize = new System.Drawing.Size(103, 18);
            this.lblPieces.MinimumSize = new System.Drawing.Size(53, 15);
            this.lblPieces.Name = "lblPieces";
            this.lblPieces.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lblPieces.Size = new System.Drawing.Size(88, 15);
            this.lblPieces.TabIndex = 63;
            this.lblPieces.Text = "Pieces";
            this.lblPieces.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_18
            // 
            this._Text1_18.AcceptsReturn = true;
            this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_18.DataChanged = true;
            this._Text1_18.DataField = "payrec.perdim";
            this._Text1_18.Enabled = false;
            this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_18.HasChangeHistory = false;
            this._Text1_18.HasSecurity = false;
            this._Text1_18.HideCaret = false;
            this._Text1_18.IsGridTextBox = false;
            this._Text1_18.KillF7Default = false;
            this._Text1_18.Location = new System.Drawing.Point(666, 47);
            this._Text1_18.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_18.MaxLength = 0;
            this._Text1_18.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_18.Name = "_Text1_18";
            this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_18.SelectTextOnEnter = true;
            this._Text1_18.Size = new System.Drawing.Size(85, 23);
            this._Text1_18.SuppressMessages = false;
            this._Text1_18.SuppressSelectOnFocus = false;
            this._Text1_18.TabIndex = 43;
            this._Text1_18.TabStop = false;
            this._Text1_18.Tag = "ND";
            this._Text1_18.Text = "PerDiem Pay";
            this._Text1_18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_18.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_18.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_29
            // 
            this._Text1_29.AcceptsReturn = true;
            this._Text1_29.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_29.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_29.DataChanged = true;
            this._Text1_29.DataField = "payrec.mscpay";
            this._Text1_29.Enabled = false;
            this._Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_29.HasChangeHistory = false;
            this._Text1_29.HasSecurity = false;
            this._Text1_29.HideCaret = false;
            this._Text1_29.IsGridTextBox = false;
            this._Text1_29.KillF7Default = false;
            this._Text1_29.Location = new System.Drawing.Point(755, 47);
            this._Text1_29.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_29.MaxLength = 0;
            this._Text1_29.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_29.Name = "_Text1_29";
            this._Text1_29.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_29.SelectTextOnEnter = true;
            this._Text1_29.Size = new System.Drawing.Size(85, 23);
            this._Text1_29.SuppressMessages = false;
            this._Text1_29.SuppressSelectOnFocus = false;
            this._Text1_29.TabIndex = 42;
            this._Text1_29.TabStop = false;
            this._Text1_29.Tag = "ND";
            this._Text1_29.Text = "Misc Pay";
            this._Text1_29.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_29.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_29.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_29.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_29.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_29.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_35
            // 
            this._Text1_35.AcceptsReturn = true;
            this._Text1_35.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_35.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_35.DataChanged = true;
            this._Text1_35.DataField = "payrec.grspay";
            this._Text1_35.Enabled = false;
            this._Text1_35.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_35.HasChangeHistory = false;
            this._Text1_35.HasSecurity = false;
            this._Text1_35.HideCaret = false;
            this._Text1_35.IsGridTextBox = false;
            this._Text1_35.KillF7Default = false;
            this._Text1_35.Location = new System.Drawing.Point(844, 47);
            this._Text1_35.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_35.MaxLength = 0;
            this._Text1_35.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_35.Name = "_Text1_35";
            this._Text1_35.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_35.SelectTextOnEnter = true;
            this._Text1_35.Size = new System.Drawing.Size(85, 23);
            this._Text1_35.SuppressMessages = false;
            this._Text1_35.SuppressSelectOnFocus = false;
            this._Text1_35.TabIndex = 45;
            this._Text1_35.TabStop = false;
            this._Text1_35.Tag = "ND";
            this._Text1_35.Text = "Gross Pay";
            this._Text1_35.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_35.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_35.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_35.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_35.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_35.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_37
            // 
            this._Text1_37.AcceptsReturn = true;
            this._Text1_37.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_37.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_37.DataChanged = true;
            this._Text1_37.DataField = "payrec.ttlhrs";
            this._Text1_37.Enabled = false;
            this._Text1_37.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_37.HasChangeHistory = false;
            this._Text1_37.HasSecurity = false;
            this._Text1_37.HideCaret = false;
            this._Text1_37.IsGridTextBox = false;
            this._Text1_37.KillF7Default = false;
            this._Text1_37.Location = new System.Drawing.Point(844, 20);
            this._Text1_37.MaximumSize = new System.Drawing.Size(100, 23);
            this._Text1_37.MaxLength = 0;
            this._Text1_37.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_37.Name = "_Text1_37";
            this._Text1_37.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_37.SelectTextOnEnter = true;
            this._Text1_37.Size = new System.Drawing.Size(85, 23);
            this._Text1_37.SuppressMessages = false;
            this._Text1_37.SuppressSelectOnFocus = false;
            this._Text1_37.TabIndex = 44;
            this._Text1_37.TabStop = false;
            this._Text1_37.Tag = "ND";
            this._Text1_37.Text = "Total Hours";
            this._Text1_37.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_37.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_37.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_37.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_37.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_37.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Label2_9
            // 
            this._Label2_9.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_9.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_9.Location = new System.Drawing.Point(844, 2);
            this._Label2_9.MaximumSize = new System.Drawing.Size(103, 18);
            this._Label2_9.MinimumSize = new System.Drawing.Size(53, 15);
            this._Label2_9.Name = "_Label2_9";
            this._Label2_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_9.Size = new System.Drawing.Size(88, 15);
            this._Label2_9.TabIndex = 62;
            this._Label2_9.Text = "Totals";
            this._Label2_9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _SSTab1_TabPage1
            // 
            this._SSTab1_TabPage1.Controls.Add(this.panel2);
            this._SSTab1_TabPage1.Controls.Add(this._Frame_Total_1);
            this._SSTab1_TabPage1.Location = new System.Drawing.Point(4, 26);
            this._SSTab1_TabPage1.Name = "_SSTab1_TabPage1";
            this._SSTab1_TabPage1.Size = new System.Drawing.Size(936, 229);
            this._SSTab1_TabPage1.TabIndex = 1;
            this._SSTab1_TabPage1.Text = "Calculations";
            this._SSTab1_TabPage1.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this.Text3);
            this.panel2.Controls.Add(this._Btn_Gtx_2);
            this.panel2.Controls.Add(this.Grid2);
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(936, 204);
            this.panel2.TabIndex = 98;
            // 
            // Text3
            // 
            this.Text3.AcceptsReturn = true;
            this.Text3.BackColor = System.Drawing.SystemColors.Window;
            this.Text3.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.Text3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.Text3.DataChanged = true;
            this.Text3.DataField = "";
            this.Text3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Text3.HasChangeHistory = false;
            this.Text3.HasSecurity = false;
            this.Text3.HideCaret = false;
            this.Text3.IsGridTextBox = false;
            this.Text3.KillF7Default = false;
            this.Text3.Location = new System.Drawing.Point(107, 58);
            this.Text3.MaxLength = 0;
            this.Text3.Name = "Text3";
            this.Text3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text3.SelectTextOnEnter = true;
            this.Text3.Size = new System.Drawing.Size(216, 16);
            this.Text3.SuppressMessages = false;
            this.Text3.SuppressSelectOnFocus = false;
            this.Text3.TabIndex = 96;
            this.Text3.Text = "Text3";
            this.Text3.UnderlineColor = System.Drawing.Color.Red;
            this.Text3.Visible = false;
            this.Text3.TextChanged += new System.EventHandler(Text3_TextChanged);
            this.Text3.Enter += new System.EventHandler(Text3_Enter);
            this.Text3.KeyDown += new System.Windows.Forms.KeyEventHandler(Text3_KeyDown);
            this.Text3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text3_KeyPress);
            this.Text3.Leave += new System.EventHandler(Text3_Leave);
            this.Text3.MouseDown += new System.Windows.Forms.MouseEventHandler(Text3_MouseDown);
            // 
            // Grid2
            // 
            this.Grid2.AllowBigSelection = false;
            this.Grid2.AllowColumnAccessToHiddenRows = false;
            this.Grid2.AllowUserToResizeColumns = true;
            this.Grid2.AllowUserToResizeRows = false;
            this.Grid2.AlternateGridColors = true;
            this.Grid2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Grid2.BackColor = System.Drawing.SystemColors.Window;
            this.Grid2.BackColorBkg = System.Drawing.Color.Gray;
            this.Grid2.BackColorFixed = System.Drawing.SystemColors.Control;
            this.Grid2.BackColorSel = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
            this.Grid2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Grid2.Calendar = false;
            this.Grid2.CellAlignment = 0;
            this.Grid2.CellBackColor = System.Drawing.Color.White;
            this.Grid2.CellFontBold = false;
            this.Grid2.CellFontItalic = false;
            this.Grid2.CellFontName = "Segoe UI";
            this.Grid2.CellFontSize = 9F;
            this.Grid2.CellFontStrikeThrough = false;
            this.Grid2.CellFontUnderline = false;
            this.Grid2.CellFontWidth = 9F;
            this.Grid2.CellForeColor = System.Drawing.Color.Black;
            this.Grid2.CellHeaderPicture = null;
            this.Grid2.CellPicture = null;
            this.Grid2.CellPictureAlignment = 0;
            this.Grid2.Clip = "";
            this.Grid2.Col = 1;
            this.Grid2.Cols = 22;
            this.Grid2.ColSel = 1;
            this.Grid2.ColumnHeaderBackColor = System.Drawing.Color.Empty;
            this.Grid2.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.Grid2.ColumnHeadersVisible = true;
            this.Grid2.ColumnHeaderText = "";
            this.Grid2.CtlBackColor = System.Drawing.SystemColors.Control;
            this.Grid2.CtlEnabled = true;
            this.Grid2.CtlForeColor = System.Drawing.SystemColors.WindowText;
            this.Grid2.CtlText = "";
            this.Grid2.CurrentCellEnabled = true;
            this.Grid2.CurrentCellHasChangeHistory = false;
            this.Grid2.CurrentCellOverridden = false;
            this.Grid2.CursorDirection = ZalriRix.MasterBuilder.UIManagement.MBGrid.CursorDirectionSettings.Right;
            this.Grid2.FillRepeat = false;
            this.Grid2.FixedCols = 1;
            this.Grid2.FixedRows = 1;
            this.Grid2.FocusRect = true;
            this.Grid2.FontWidth = 9F;
            this.Grid2.ForeColorFixed = System.Drawing.SystemColors.ControlText;
            this.Grid2.ForeColorSel = System.Drawing.Color.White;
            this.Grid2.FormatString = "";
            this.Grid2.GridColor = System.Drawing.Color.Silver;
            this.Grid2.GridColorFixed = System.Drawing.Color.Black;
            this.Grid2.GridLinesVisible = true;
            this.Grid2.GridLineWidth = 1;
            this.Grid2.HorisontalGridLinesVisibleOnly = true;
            this.Grid2.IsGridWorkingControl = false;
            this.Grid2.IsShowingChangeHistory = false;
            this.Grid2.KeepLineGuidsWithRowContent = false;
            this.Grid2.KillHighlight = false;
            this.Grid2.LeftCol = 1;
            this.Grid2.Location = new System.Drawing.Point(0, 6);
            this.Grid2.Lookup = false;
            this.Grid2.MaxRows = 5000;
            this.Grid2.MouseIcon = null;
            this.Grid2.Name = "Grid2";
            this.Grid2.NoEditFlag = false;
            this.Grid2.Outlook = false;
            this.Grid2.Picklist = false;
            this.Grid2.PictureBackColor = System.Drawing.SystemColors.Control;
            this.Grid2.PictureType = ZalriRix.MasterBuilder.UIManagement.MBGrid.PictureTypeSettings.UncheckedBox;
            this.Grid2.Quicklist = false;
            this.Grid2.Redraw = true;
            this.Grid2.Row = 1;
            this.Grid2.RowHeadersVisible = true;
            this.Grid2.RowHeightMin = 0;
            this.Grid2.Rows = 21;
            this.Grid2.RowSel = 1;
            this.Grid2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Grid2.ScrollTrack = false;
            this.Grid2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Grid2.Shortcut = false;
            this.Grid2.Size = new System.Drawing.Size(936, 193);
            this.Grid2.SortColumn = 0;
            this.Grid2.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid2.SuppressEnterCell = false;
            this.Grid2.SuppressLeaveCell = false;
            this.Grid2.SupressDefault = false;
            this.Grid2.TabIndex = 16;
            this.Grid2.Tag = "ND";
            this.Grid2.TextDefault = "";
            this.Grid2.TextDisplay = true;
            this.Grid2.TextOffset = 0;
            this.Grid2.TopRow = 1;
            this.Grid2.UserTag1 = "";
            this.Grid2.WordWrap = false;
            this.Grid2.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(Grid2_ColResize);
            this.Grid2.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(Grid2_DblClick);
            this.Grid2.KeyDown += new System.Windows.Forms.KeyEventHandler(Grid2_KeyDownEvent);
            this.Grid2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Grid2_KeyPressEvent);
            this.Grid2.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(Grid2_ColumnHeaderDblClick);
            this.Grid2.Leave += new System.EventHandler(Grid2_Leave);
            this.Grid2.Enter += new System.EventHandler(Grid2_Enter);
            this.Grid2.MouseDown += new System.Windows.Forms.MouseEventHandler(Grid2_MouseDownEvent);
            this.Grid2.EnterCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.EnterCellHandler(Grid2_EnterCell);
            this.Grid2.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(Grid2_LeaveCell);
            this.Grid2.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(Grid2_RowColChange);
            this.Grid2.Scroll += new System.Windows.Forms.ScrollEventHandler(Grid2_Scroll);
            this.Grid2.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(Grid2_MultiCellSelectionChanged);
            // 
            // _Frame_Total_1
            // 
            this._Frame_Total_1.BackColor = System.Drawing.SystemColors.Control;
            this._Frame_Total_1.Controls.Add(this._Text1_38);
            this._Frame_Total_1.Controls.Add(this._Text1_36);
            this._Frame_Total_1.Controls.Add(this._Text1_14);
            this._Frame_Total_1.Controls.Add(this._Text1_32);
            this._Frame_Total_1.Controls.Add(this._Text1_46);
            this._Frame_Total_1.Controls.Add(this._Label2_18);
            this._Frame_Total_1.CurrentX = 0;
            this._Frame_Total_1.CurrentY = 0;
            this._Frame_Total_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Frame_Total_1.DataField = "";
            this._Frame_Total_1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this._Frame_Total_1.DrawMode = ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel.DrawModeConstants.vbCopyPen;
            this._Frame_Total_1.DrawStyle = 0;
            this._Frame_Total_1.DrawWidth = 1;
            this._Frame_Total_1.FillColor = System.Drawing.SystemColors.ControlText;
            this._Frame_Total_1.FillStyle = 0;
            this._Frame_Total_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Frame_Total_1.Location = new System.Drawing.Point(0, 203);
            this._Frame_Total_1.MouseIcon = null;
            this._Frame_Total_1.Name = "_Frame_Total_1";
            this._Frame_Total_1.PaintBackground = true;
            this._Frame_Total_1.Redraw = true;
            this._Frame_Total_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Frame_Total_1.Size = new System.Drawing.Size(936, 26);
            this._Frame_Total_1.TabIndex = 97;
            this._Frame_Total_1.Text = "Frame2";
            _Frame_Total_1_TextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            _Frame_Total_1_TextWidthStringFormat.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            _Frame_Total_1_TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            _Frame_Total_1_TextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            _Frame_Total_1_TextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this._Frame_Total_1.TextWidthStringFormat = _Frame_Total_1_TextWidthStringFormat;
            // 
            // _Text1_38
            // 
            this._Text1_38.AcceptsReturn = true;
            this._Text1_38.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_38.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_38.DataChanged = true;
            this._Text1_38.DataField = "payrec.grspay";
            this._Text1_38.Enabled = false;
            this._Text1_38.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_38.HasChangeHistory = false;
            this._Text1_38.HasSecurity = false;
            this._Text1_38.HideCaret = false;
            this._Text1_38.IsGridTextBox = false;
            this._Text1_38.KillF7Default = false;
            this._Text1_38.Location = new System.Drawing.Point(78, 0);
            this._Text1_38.MaxLength = 0;
            this._Text1_38.Name = "_Text1_38";
            this._Text1_38.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_38.SelectTextOnEnter = true;
            this._Text1_38.Size = new System.Drawing.Size(75, 23);
            this._Text1_38.SuppressMessages = false;
            this._Text1_38.SuppressSelectOnFocus = false;
            this._Text1_38.TabIndex = 85;
            this._Text1_38.TabStop = false;
            this._Text1_38.Tag = "";
            this._Text1_38.Text = "Gross Pay";
            this._Text1_38.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_38.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_38.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_38.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_38.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_38.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_36
            // 
            this._Text1_36.AcceptsReturn = true;
            this._Text1_36.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_36.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_36.DataChanged = true;
            this._Text1_36.DataField = "payrec.netpay";
            this._Text1_36.Enabled = false;
            this._Text1_36.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_36.HasChangeHistory = false;
            this._Text1_36.HasSecurity = false;
            this._Text1_36.HideCaret = false;
            this._Text1_36.IsGridTextBox = false;
            this._Text1_36.KillF7Default = false;
            this._Text1_36.Location = new System.Drawing.Point(504, 0);
            this._Text1_36.MaxLength = 0;
            this._Text1_36.Name = "_Text1_36";
            this._Text1_36.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_36.SelectTextOnEnter = true;
            this._Text1_36.Size = new System.Drawing.Size(75, 23);
            this._Text1_36.SuppressMessages = false;
            this._Text1_36.SuppressSelectOnFocus = false;
            this._Text1_36.TabIndex = 82;
            this._Text1_36.TabStop = false;
            this._Text1_36.Tag = "";
            this._Text1_36.Text = "Net Pay";
            this._Text1_36.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_36.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_36.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_36.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_36.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_36.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_14
            // 
            this._Text1_14.AcceptsReturn = true;
            this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_14.DataChanged = true;
            this._Text1_14.DataField = "payrec.addttl";
            this._Text1_14.Enabled = false;
            this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_14.HasChangeHistory = false;
            this._Text1_14.HasSecurity = false;
            this._Text1_14.HideCaret = false;
            this._Text1_14.IsGridTextBox = false;
            this._Text1_14.KillF7Default = false;
            this._Text1_14.Location = new System.Drawing.Point(214, 0);
            this._Text1_14.MaxLength = 0;
            this._Text1_14.Name = "_Text1_14";
            this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_14.SelectTextOnEnter = true;
            this._Text1_14.Size = new System.Drawing.Size(75, 23);
            this._Text1_14.SuppressMessages = false;
            this._Text1_14.SuppressSelectOnFocus = false;
            this._Text1_14.TabIndex = 80;
            this._Text1_14.TabStop = false;
            this._Text1_14.Tag = "";
            this._Text1_14.Text = "Add Ons";
            this._Text1_14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_14.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_14.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_32
            // 
            this._Text1_32.AcceptsReturn = true;
            this._Text1_32.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_32.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_32.DataChanged = true;
            this._Text1_32.DataField = "payrec.dedttl";
            this._Text1_32.Enabled = false;
            this._Text1_32.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_32.HasChangeHistory = false;
            this._Text1_32.HasSecurity = false;
            this._Text1_32.HideCaret = false;
            this._Text1_32.IsGridTextBox = false;
            this._Text1_32.KillF7Default = false;
            this._Text1_32.Location = new System.Drawing.Point(359, 0);
            this._Text1_32.MaxLength = 0;
            this._Text1_32.Name = "_Text1_32";
            this._Text1_32.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_32.SelectTextOnEnter = true;
            this._Text1_32.Size = new System.Drawing.Size(75, 23);
            this._Text1_32.SuppressMessages = false;
            this._Text1_32.SuppressSelectOnFocus = false;
            this._Text1_32.TabIndex = 78;
            this._Text1_32.TabStop = false;
            this._Text1_32.Tag = "";
            this._Text1_32.Text = "Deductions";
            this._Text1_32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_32.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_32.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_32.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_32.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_32.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_46
            // 
            this._Text1_46.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_46.Cursor = System.Windows.Forms.Cursors.Default;
            this._Text1_46.DataChanged = false;
            this._Text1_46.DataField = "mscfld.ttlcst";
            this._Text1_46.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_46.HasChangeHistory = false;
            this._Text1_46.HasSecurity = false;
            this._Text1_46.HideCaret = false;
            this._Text1_46.IsGridTextBox = false;
            this._Text1_46.KillF7Default = false;
            this._Text1_46.Location = new System.Drawing.Point(665, 0);
            this._Text1_46.Name = "_Text1_46";
            this._Text1_46.ReadOnly = true;
            this._Text1_46.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_46.SelectTextOnEnter = true;
            this._Text1_46.Size = new System.Drawing.Size(75, 23);
            this._Text1_46.SuppressMessages = false;
            this._Text1_46.SuppressSelectOnFocus = false;
            this._Text1_46.TabIndex = 88;
            this._Text1_46.TabStop = false;
            this._Text1_46.Tag = "ND";
            this._Text1_46.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_46.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_46.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_46.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_46.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_46.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Label2_18
            // 
            this._Label2_18.AutoSize = true;
            this._Label2_18.BackColor = System.Drawing.SystemColors.Control;
            this._Label2_18.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label2_18.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label2_18.Location = new System.Drawing.Point(602, 3);
            this._Label2_18.Name = "_Label2_18";
            this._Label2_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label2_18.Size = new System.Drawing.Size(60, 15);
            this._Label2_18.TabIndex = 87;
            this._Label2_18.Text = "Total Cost";
            this._Label2_18.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new System.Drawing.Point(0, 539);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(968, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 94;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(897, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel_GridSum
            // 
            this.toolStripStatusLabel_GridSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripStatusLabel_GridSum.ForeColor = System.Drawing.SystemColors.GrayText;
            this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
            this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
            this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Margin = new System.Windows.Forms.Padding(4);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(968, 27);
            this.mbToolBar1.TabIndex = 95;
            this.mbToolBar1.TabStop = false;
            // 
            // pnlOptionButtons
            // 
            this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
            this.pnlOptionButtons.Controls.Add(this._Btn_View_5);
            this.pnlOptionButtons.Controls.Add(this._Btn_View_2);
            this.pnlOptionButtons.Controls.Add(this._Btn_View_4);
            this.pnlOptionButtons.Controls.Add(this._Btn_View_3);
            this.pnlOptionButtons.Controls.Add(this._Btn_View_1);
            this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOptionButtons.Location = new System.Drawing.Point(0, 511);
            this.pnlOptionButtons.Name = "pnlOptionButtons";
            this.pnlOptionButtons.Size = new System.Drawing.Size(968, 28);
            this.pnlOptionButtons.TabIndex = 96;
            // 
            // _Text1_42
            // 
            this._Text1_42.AcceptsReturn = true;
            this._Text1_42.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_42.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_42.DataChanged = true;
            this._Text1_42.DataField = "payrec.vacatn";
            this._Text1_42.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_42.HasChangeHistory = false;
            this._Text1_42.HasSecurity = false;
            this._Text1_42.HideCaret = false;
            this._Text1_42.IsGridTextBox = false;
            this._Text1_42.KillF7Default = false;
            this._Text1_42.Location = new System.Drawing.Point(345, 195);
            this._Text1_42.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_42.MaxLength = 0;
            this._Text1_42.MinimumSize = new System.Drawing.Size(100, 23);
            this._Text1_42.Name = "_Text1_42";
            this._Text1_42.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_42.SelectTextOnEnter = true;
            this._Text1_42.Size = new System.Drawing.Size(100, 23);
            this._Text1_42.SuppressMessages = false;
            this._Text1_42.SuppressSelectOnFocus = false;
            this._Text1_42.TabIndex = 11;
            this._Text1_42.Tag = " ";
            this._Text1_42.Text = "CANADA: Vacation Payout";
            this._Text1_42.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_42.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_42.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_42.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_42.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_42.Leave += new System.EventHandler(Text1_Leave);
            // 
            // lblVacationBalance
            // 
            this.lblVacationBalance.AutoSize = true;
            this.lblVacationBalance.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lblVacationBalance.Location = new System.Drawing.Point(483, 198);
            this.lblVacationBalance.Name = "lblVacationBalance";
            this.lblVacationBalance.Size = new System.Drawing.Size(179, 15);
            this.lblVacationBalance.TabIndex = 97;
            this.lblVacationBalance.Text = "Employee\'s vacation balance is...";
            this.lblVacationBalance.Visible = false;
            // 
            // _Text1_45
            // 
            this._Text1_45.AcceptsReturn = true;
            this._Text1_45.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_45.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_45.DataChanged = true;
            this._Text1_45.DataField = "payrec.acahr2";
            this._Text1_45.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_45.HasChangeHistory = false;
            this._Text1_45.HasSecurity = false;
            this._Text1_45.HideCaret = false;
            this._Text1_45.IsGridTextBox = false;
            this._Text1_45.KillF7Default = false;
            this._Text1_45.Location = new System.Drawing.Point(634, 195);
            this._Text1_45.MaximumSize = new System.Drawing.Size(62, 23);
            this._Text1_45.MaxLength = 0;
            this._Text1_45.MinimumSize = new System.Drawing.Size(36, 23);
            this._Text1_45.Name = "_Text1_45";
            this._Text1_45.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_45.SelectTextOnEnter = true;
            this._Text1_45.Size = new System.Drawing.Size(36, 23);
            this._Text1_45.SuppressMessages = false;
            this._Text1_45.SuppressSelectOnFocus = false;
            this._Text1_45.TabIndex = 13;
            this._Text1_45.Tag = " ND";
            this._Text1_45.Text = "ACA Hours";
            this._Text1_45.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_45.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_45.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_45.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_45.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_45.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_44
            // 
            this._Text1_44.AcceptsReturn = true;
            this._Text1_44.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_44.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_44.DataChanged = true;
            this._Text1_44.DataField = "payrec.acahr1";
            this._Text1_44.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_44.HasChangeHistory = false;
            this._Text1_44.HasSecurity = false;
            this._Text1_44.HideCaret = false;
            this._Text1_44.IsGridTextBox = false;
            this._Text1_44.KillF7Default = false;
            this._Text1_44.Location = new System.Drawing.Point(595, 195);
            this._Text1_44.MaximumSize = new System.Drawing.Size(62, 23);
            this._Text1_44.MaxLength = 0;
            this._Text1_44.MinimumSize = new System.Drawing.Size(36, 23);
            this._Text1_44.Name = "_Text1_44";
            this._Text1_44.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_44.SelectTextOnEnter = true;
            this._Text1_44.Size = new System.Drawing.Size(36, 23);
            this._Text1_44.SuppressMessages = false;
            this._Text1_44.SuppressSelectOnFocus = false;
            this._Text1_44.TabIndex = 12;
            this._Text1_44.Tag = " ";
            this._Text1_44.Text = "ACA Hours";
            this._Text1_44.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_44.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_44.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_44.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_44.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_44.Leave += new System.EventHandler(Text1_Leave);
            // 
            // chkACAOverride
            // 
            this.chkACAOverride.AutoSize = true;
            this.chkACAOverride.BackColor = System.Drawing.SystemColors.Control;
            this.chkACAOverride.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkACAOverride.DataChanged = false;
            this.chkACAOverride.DataField = "payrec.acaovr";
            this.chkACAOverride.Enabled = false;
            this.chkACAOverride.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkACAOverride.HasChangeHistory = false;
            this.chkACAOverride.HasSecurity = false;
            this.chkACAOverride.Location = new System.Drawing.Point(12, 156);
            this.chkACAOverride.Name = "chkACAOverride";
            this.chkACAOverride.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkACAOverride.Size = new System.Drawing.Size(98, 19);
            this.chkACAOverride.TabIndex = 98;
            this.chkACAOverride.TabStop = false;
            this.chkACAOverride.Tag = "ND";
            this.chkACAOverride.Text = "ACA Override";
            this.chkACAOverride.UseVisualStyleBackColor = false;
            this.chkACAOverride.Visible = false;
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(708, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 188;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(ImportantNotes_VisibleChanged);
            // 
            // _Text1_52
            // 
            this._Text1_52.AcceptsReturn = true;
            this._Text1_52.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_52.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_52.DataChanged = true;
            this._Text1_52.DataField = "payrec.fovtwg";
            this._Text1_52.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_52.HasChangeHistory = false;
            this._Text1_52.HasSecurity = false;
            this._Text1_52.HideCaret = false;
            this._Text1_52.IsGridTextBox = false;
            this._Text1_52.KillF7Default = false;
            this._Text1_52.Location = new System.Drawing.Point(896, 195);
            this._Text1_52.MaxLength = 0;
            this._Text1_52.Name = "_Text1_52";
            this._Text1_52.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_52.SelectTextOnEnter = true;
            this._Text1_52.Size = new System.Drawing.Size(60, 23);
            this._Text1_52.SuppressMessages = false;
            this._Text1_52.SuppressSelectOnFocus = false;
            this._Text1_52.TabIndex = 190;
            this._Text1_52.TabStop = false;
            this._Text1_52.Tag = " ";
            this._Text1_52.Text = "Fed OT Wage";
            this._Text1_52.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_52.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_52.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_52.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_52.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_52.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_51
            // 
            this._Text1_51.AcceptsReturn = true;
            this._Text1_51.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_51.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_51.DataChanged = true;
            this._Text1_51.DataField = "payrec.fovthr";
            this._Text1_51.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_51.HasChangeHistory = false;
            this._Text1_51.HasSecurity = false;
            this._Text1_51.HideCaret = false;
            this._Text1_51.IsGridTextBox = false;
            this._Text1_51.KillF7Default = false;
            this._Text1_51.Location = new System.Drawing.Point(896, 168);
            this._Text1_51.MaxLength = 0;
            this._Text1_51.Name = "_Text1_51";
            this._Text1_51.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_51.SelectTextOnEnter = true;
            this._Text1_51.Size = new System.Drawing.Size(60, 23);
            this._Text1_51.SuppressMessages = false;
            this._Text1_51.SuppressSelectOnFocus = false;
            this._Text1_51.TabIndex = 189;
            this._Text1_51.TabStop = false;
            this._Text1_51.Tag = " ";
            this._Text1_51.Text = "Fed OT Hrs";
            this._Text1_51.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_51.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_51.Enter += new System.EventHandler(Text1_Enter);
            this._Text1_51.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            this._Text1_51.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            this._Text1_51.Leave += new System.EventHandler(Text1_Leave);
            // 
            // chkFedOvtOverride
            // 
            this.chkFedOvtOverride.AutoSize = true;
            this.chkFedOvtOverride.BackColor = System.Drawing.SystemColors.Control;
            this.chkFedOvtOverride.Cursor = System.Windows.Forms.Cursors.Default;
            this.chkFedOvtOverride.DataChanged = false;
            this.chkFedOvtOverride.DataField = "payrec.fotovr";
            this.chkFedOvtOverride.Enabled = false;
            this.chkFedOvtOverride.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkFedOvtOverride.HasChangeHistory = false;
            this.chkFedOvtOverride.HasSecurity = false;
            this.chkFedOvtOverride.Location = new System.Drawing.Point(12, 174);
            this.chkFedOvtOverride.Name = "chkFedOvtOverride";
            this.chkFedOvtOverride.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.chkFedOvtOverride.Size = new System.Drawing.Size(115, 19);
            this.chkFedOvtOverride.TabIndex = 191;
            this.chkFedOvtOverride.TabStop = false;
            this.chkFedOvtOverride.Tag = "ND";
            this.chkFedOvtOverride.Text = "Fed Ovt Override";
            this.chkFedOvtOverride.UseVisualStyleBackColor = false;
            this.chkFedOvtOverride.Visible = false;
            // 
            // Frm5_2_2
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(968, 561);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this._Text1_52);
            this.Controls.Add(this._Text1_51);
            this.Controls.Add(this._Text1_44);
            this.Controls.Add(this._Text1_45);
            this.Controls.Add(this.lblVacationBalance);
            this.Controls.Add(this._Text1_42);
            this.Controls.Add(this.Frame3);
            this.Controls.Add(this.pnlOptionButtons);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.DirDepos);
            this.Controls.Add(this._Btn_Find_0);
            this.Controls.Add(this._Text1_33);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Text1_4);
            this.Controls.Add(this._Text1_5);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Text1_16);
            this.Controls.Add(this._Text1_11);
            this.Controls.Add(this._Text1_6);
            this.Controls.Add(this._Text1_12);
            this.Controls.Add(this._Text1_39);
            this.Controls.Add(this._Text1_10);
            this.Controls.Add(this._Text1_9);
            this.Controls.Add(this._Text1_7);
            this.Controls.Add(this._Text1_40);
            this.Controls.Add(this._PayRecCmb_0);
            this.Controls.Add(this.SSTab1);
            this.Controls.Add(this.chkACAOverride);
            this.Controls.Add(this.chkFedOvtOverride);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpContextID = 5552;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(6, 52);
            this.MinimumSize = new System.Drawing.Size(800, 600);
            this.Name = "Frm5_2_2";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm5_2_2";
            this.Text = "5-2-2 Payroll Records";
            this.Activated += new System.EventHandler(Frm5_2_2_Activated);
            this.Closed += new System.EventHandler(Frm5_2_2_Closed);
            this.Deactivate += new System.EventHandler(Frm5_2_2_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(Frm5_2_2_FormClosing);
            this.Load += new System.EventHandler(Frm5_2_2_Load);
            this.Shown += new System.EventHandler(Frm5_2_2_Shown);
            this.LocationChanged += new System.EventHandler(this.Frm5_2_2_LocationChanged);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(Frm5_2_2_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(Frm5_2_2_DragEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(Frm5_2_2_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Frm5_2_2_KeyPress);
            this.Resize += new System.EventHandler(Frm5_2_2_Resize);
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame3.ResumeLayout(false);
            this.Frame3.PerformLayout();
            this.SSTab1.ResumeLayout(false);
            this._SSTab1_TabPage0.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this._Frame_Total_0.ResumeLayout(false);
            this._Frame_Total_0.PerformLayout();
            this._SSTab1_TabPage1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this._Frame_Total_1.ResumeLayout(false);
            this._Frame_Total_1.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.pnlOptionButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
