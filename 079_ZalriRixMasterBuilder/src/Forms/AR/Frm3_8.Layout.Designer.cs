namespace ZalriRix.MasterBuilder.Forms.AR
{
    partial class Frm3_8 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        [System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
        {
		components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm3_8));
        System.Drawing.StringFormat _Btn_Find_0_StringFormat = new System.Drawing.StringFormat();
        this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
        this._Btn_Gtx_1 = new System.Windows.Forms.Button();
        this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
        this._Btn_View_2 = new System.Windows.Forms.Button();
        this._Btn_View_1 = new System.Windows.Forms.Button();
        this._Btn_Sht_0 = new System.Windows.Forms.Button();
        this._Btn_Wnd_0 = new System.Windows.Forms.Button();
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
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_Void = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
        this.Mnu_UserDefinedFields = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
        this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_Calculate = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_OptSep3 = new System.Windows.Forms.ToolStripSeparator();
        this.Mnu_Submit = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_UpdNxtReq = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_OptSep2 = new System.Windows.Forms.ToolStripSeparator();
        this.Mnu_Import = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_Budget = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_Proposal = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_OptSep4 = new System.Windows.Forms.ToolStripSeparator();
        this.Mnu_EditSched = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_Update = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_UpdChngOrd = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_ChgExiLines = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_ChgAppend = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_UpdCst = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_UpdTtl = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_CostAmts = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_BillAmts = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_OptSep5 = new System.Windows.Forms.ToolStripSeparator();
        this.Mnu_Round = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
        this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
        this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
        this._Check1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
        this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
        this._Check1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
        this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_30 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this.Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
        this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_19 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_20 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_21 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_22 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_26 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_24 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_25 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
        this.StatusBar1 = new System.Windows.Forms.StatusStrip();
        this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
        this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
        this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
        this.pnlOptionButtons = new System.Windows.Forms.Panel();
        this.Mnu_SavePrint = new System.Windows.Forms.ToolStripMenuItem();
        this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
        ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
        this.MainMenu1.SuspendLayout();
        this.Frame_Total.SuspendLayout();
        this.StatusBar1.SuspendLayout();
        this.pnlOptionButtons.SuspendLayout();
        this.SuspendLayout();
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
        this._Btn_Gtx_1.Location = new System.Drawing.Point(304, 308);
        this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
        this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
        this._Btn_Gtx_1.TabIndex = 57;
        this._Btn_Gtx_1.TabStop = false;
        this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
        this._Btn_Gtx_1.UseVisualStyleBackColor = false;
        this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
        // 
        // _Btn_Find_0
        // 
        this._Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
        this._Btn_Find_0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this._Btn_Find_0.CurrentX = 0;
        this._Btn_Find_0.CurrentY = 0;
        this._Btn_Find_0.Cursor = System.Windows.Forms.Cursors.Default;
        this._Btn_Find_0.DataField = "";
        this._Btn_Find_0.DragIcon = null;
        this._Btn_Find_0.DrawMode = 0;
        this._Btn_Find_0.DrawStyle = 0;
        this._Btn_Find_0.DrawWidth = 1;
        this._Btn_Find_0.FillColor = System.Drawing.Color.Empty;
        this._Btn_Find_0.FillStyle = 0;
        this._Btn_Find_0.Location = new System.Drawing.Point(39, 60);
        this._Btn_Find_0.MouseIcon = null;
        this._Btn_Find_0.Name = "_Btn_Find_0";
        this._Btn_Find_0.Redraw = true;
        this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
        this._Btn_Find_0.TabIndex = 55;
        this._Btn_Find_0.TabStop = false;
        _Btn_Find_0_StringFormat.Alignment = System.Drawing.StringAlignment.Near;
        _Btn_Find_0_StringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
        _Btn_Find_0_StringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
        _Btn_Find_0_StringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
        _Btn_Find_0_StringFormat.Trimming = System.Drawing.StringTrimming.None;
        this._Btn_Find_0.TextWidthStringFormat = _Btn_Find_0_StringFormat;
        this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
        this._Btn_Find_0.Visible = false;
        // 
        // _Btn_View_2
        // 
        this._Btn_View_2.BackColor = System.Drawing.SystemColors.Control;
        this._Btn_View_2.Cursor = System.Windows.Forms.Cursors.Default;
        this._Btn_View_2.ForeColor = System.Drawing.SystemColors.ControlText;
        this._Btn_View_2.Location = new System.Drawing.Point(89, 3);
        this._Btn_View_2.Name = "_Btn_View_2";
        this._Btn_View_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Btn_View_2.Size = new System.Drawing.Size(80, 25);
        this._Btn_View_2.TabIndex = 53;
        this._Btn_View_2.TabStop = false;
        this._Btn_View_2.Tag = "mscfld.38000b";
        this._Btn_View_2.Text = "Next";
        this.ToolTip1.SetToolTip(this._Btn_View_2, "Create the next application from this record");
        this._Btn_View_2.UseVisualStyleBackColor = true;
        this._Btn_View_2.Click += new System.EventHandler(this.Btn_View_Click);
        // 
        // _Btn_View_1
        // 
        this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
        this._Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
        this._Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
        this._Btn_View_1.Location = new System.Drawing.Point(5, 3);
        this._Btn_View_1.Name = "_Btn_View_1";
        this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Btn_View_1.Size = new System.Drawing.Size(80, 25);
        this._Btn_View_1.TabIndex = 52;
        this._Btn_View_1.TabStop = false;
        this._Btn_View_1.Tag = "mscfld.38000a";
        this._Btn_View_1.Text = "Submit";
        this.ToolTip1.SetToolTip(this._Btn_View_1, "Submit the current application ");
        this._Btn_View_1.UseVisualStyleBackColor = true;
        this._Btn_View_1.Click += new System.EventHandler(this.Btn_View_Click);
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
        this._Btn_Sht_0.Image = ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
        this._Btn_Sht_0.Location = new System.Drawing.Point(58, 60);
        this._Btn_Sht_0.Name = "_Btn_Sht_0";
        this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
        this._Btn_Sht_0.TabIndex = 26;
        this._Btn_Sht_0.TabStop = false;
        this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
        this._Btn_Sht_0.UseVisualStyleBackColor = false;
        this._Btn_Sht_0.Visible = false;
        this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
        this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
        this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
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
        this._Btn_Wnd_0.Location = new System.Drawing.Point(12, 60);
        this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
        this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
        this._Btn_Wnd_0.TabIndex = 25;
        this._Btn_Wnd_0.TabStop = false;
        this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
        this._Btn_Wnd_0.UseVisualStyleBackColor = false;
        this._Btn_Wnd_0.Visible = false;
        this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
        this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
        this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
        // 
        // MainMenu1
        // 
        this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
        this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_Update,
            this.Mnu_Help,
            this.Mnu_PopUp});
        this.MainMenu1.Location = new System.Drawing.Point(0, 0);
        this.MainMenu1.Name = "MainMenu1";
        this.MainMenu1.Size = new System.Drawing.Size(784, 24);
        this.MainMenu1.TabIndex = 58;
        // 
        // Mnu_File
        // 
        this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
        this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_SavePrint,
            this.Mnu_Recall,
            this.Mnu_FileSep2,
            this.Mnu_Find,
            this.Mnu_Count,
            this.Mnu_FileSep3,
            this.Mnu_Print,
            this.Mnu_FileSep,
            this.Mnu_SaveTmpl,
            this.Mnu_Template,
            this.toolStripSeparator1,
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
        this.Mnu_New.Size = new System.Drawing.Size(229, 22);
        this.Mnu_New.Text = "&New";
        this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
        // 
        // Mnu_Save
        // 
        this.Mnu_Save.Name = "Mnu_Save";
        this.Mnu_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
        this.Mnu_Save.Size = new System.Drawing.Size(229, 22);
        this.Mnu_Save.Text = "&Save";
        this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
        // 
        // Mnu_Recall
        // 
        this.Mnu_Recall.Name = "Mnu_Recall";
        this.Mnu_Recall.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
        this.Mnu_Recall.Size = new System.Drawing.Size(229, 22);
        this.Mnu_Recall.Text = "&Recall";
        this.Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
        // 
        // Mnu_FileSep2
        // 
        this.Mnu_FileSep2.Name = "Mnu_FileSep2";
        this.Mnu_FileSep2.Size = new System.Drawing.Size(226, 6);
        // 
        // Mnu_Find
        // 
        this.Mnu_Find.Name = "Mnu_Find";
        this.Mnu_Find.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
        this.Mnu_Find.Size = new System.Drawing.Size(229, 22);
        this.Mnu_Find.Text = "&Find";
        this.Mnu_Find.Click += new System.EventHandler(this.Mnu_Find_Click);
        // 
        // Mnu_Count
        // 
        this.Mnu_Count.Name = "Mnu_Count";
        this.Mnu_Count.Size = new System.Drawing.Size(229, 22);
        this.Mnu_Count.Text = "&Count";
        this.Mnu_Count.Click += new System.EventHandler(this.Mnu_Count_Click);
        // 
        // Mnu_FileSep3
        // 
        this.Mnu_FileSep3.Name = "Mnu_FileSep3";
        this.Mnu_FileSep3.Size = new System.Drawing.Size(226, 6);
        // 
        // Mnu_Print
        // 
        this.Mnu_Print.Name = "Mnu_Print";
        this.Mnu_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
        this.Mnu_Print.Size = new System.Drawing.Size(229, 22);
        this.Mnu_Print.Text = "&Print";
        this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
        // 
        // Mnu_FileSep
        // 
        this.Mnu_FileSep.Name = "Mnu_FileSep";
        this.Mnu_FileSep.Size = new System.Drawing.Size(226, 6);
        // 
        // Mnu_SaveTmpl
        // 
        this.Mnu_SaveTmpl.Name = "Mnu_SaveTmpl";
        this.Mnu_SaveTmpl.Size = new System.Drawing.Size(229, 22);
        this.Mnu_SaveTmpl.Text = "Save As &Template";
        this.Mnu_SaveTmpl.Click += new System.EventHandler(this.Mnu_SaveTmpl_Click);
        // 
        // Mnu_Template
        // 
        this.Mnu_Template.Name = "Mnu_Template";
        this.Mnu_Template.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
        this.Mnu_Template.Size = new System.Drawing.Size(229, 22);
        this.Mnu_Template.Text = "&Load/Delete Template";
        this.Mnu_Template.Click += new System.EventHandler(this.Mnu_Template_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(226, 6);
        // 
        // Mnu_Exit
        // 
        this.Mnu_Exit.Name = "Mnu_Exit";
        this.Mnu_Exit.Size = new System.Drawing.Size(229, 22);
        this.Mnu_Exit.Text = "E&xit";
        this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
        // 
        // Mnu_Edit
        // 
        this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
        this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Void,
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
        // Mnu_Void
        // 
        this.Mnu_Void.Name = "Mnu_Void";
        this.Mnu_Void.Size = new System.Drawing.Size(182, 22);
        this.Mnu_Void.Text = "&Void Application";
        this.Mnu_Void.Click += new System.EventHandler(this.Mnu_Void_Click);
        // 
        // Mnu_EditSep2
        // 
        this.Mnu_EditSep2.Name = "Mnu_EditSep2";
        this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
        // 
        // Mnu_UserDefinedFields
        // 
        this.Mnu_UserDefinedFields.Name = "Mnu_UserDefinedFields";
        this.Mnu_UserDefinedFields.Size = new System.Drawing.Size(182, 22);
        this.Mnu_UserDefinedFields.Text = "Custom &Fields";
        this.Mnu_UserDefinedFields.Click += new System.EventHandler(this.Mnu_UserDefinedFields_Click);
        // 
        // Mnu_Notes
        // 
        this.Mnu_Notes.Name = "Mnu_Notes";
        this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
        this.Mnu_Notes.Text = "Application &Notes";
        this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
        // 
        // Mnu_Attachments
        // 
        this.Mnu_Attachments.Name = "Mnu_Attachments";
        this.Mnu_Attachments.Size = new System.Drawing.Size(182, 22);
        this.Mnu_Attachments.Text = "&Attachments";
        this.Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
        // 
        // Mnu_EditSep
        // 
        this.Mnu_EditSep.Name = "Mnu_EditSep";
        this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
        // 
        // Mnu_Undo
        // 
        this.Mnu_Undo.Name = "Mnu_Undo";
        this.Mnu_Undo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
        this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
        this.Mnu_Undo.Text = "&Undo Typing";
        this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
        // 
        // Mnu_View
        // 
        this.Mnu_View.BackColor = System.Drawing.SystemColors.Control;
        this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ViewRecordHistory,
            this.Mnu_ViewFieldHistory,
            this.toolStripSeparator2,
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
        this.Mnu_ViewRecordHistory.Click += new System.EventHandler(this.Mnu_ViewRecordHistory_Click);
        // 
        // Mnu_ViewFieldHistory
        // 
        this.Mnu_ViewFieldHistory.CheckOnClick = true;
        this.Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
        this.Mnu_ViewFieldHistory.Size = new System.Drawing.Size(152, 22);
        this.Mnu_ViewFieldHistory.Text = "&Field History";
        this.Mnu_ViewFieldHistory.Click += new System.EventHandler(this.Mnu_ViewFieldHistory_Click);
        // 
        // toolStripSeparator2
        // 
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
        // 
        // Mnu_ViewSecurity
        // 
        this.Mnu_ViewSecurity.CheckOnClick = true;
        this.Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
        this.Mnu_ViewSecurity.Size = new System.Drawing.Size(152, 22);
        this.Mnu_ViewSecurity.Text = "&Security";
        this.Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
        // 
        // Mnu_Options
        // 
        this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
        this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Calculate,
            this.Mnu_OptSep3,
            this.Mnu_Submit,
            this.Mnu_UpdNxtReq,
            this.Mnu_OptSep2,
            this.Mnu_Import,
            this.Mnu_OptSep4,
            this.Mnu_EditSched});
        this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
        this.Mnu_Options.Name = "Mnu_Options";
        this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
        this.Mnu_Options.Text = "&Options";
        // 
        // Mnu_Calculate
        // 
        this.Mnu_Calculate.Name = "Mnu_Calculate";
        this.Mnu_Calculate.Size = new System.Drawing.Size(246, 22);
        this.Mnu_Calculate.Tag = "NOTSECURE";
        this.Mnu_Calculate.Text = "&Calculate";
        this.Mnu_Calculate.Click += new System.EventHandler(this.Mnu_Calculate_Click);
        // 
        // Mnu_OptSep3
        // 
        this.Mnu_OptSep3.Name = "Mnu_OptSep3";
        this.Mnu_OptSep3.Size = new System.Drawing.Size(243, 6);
        // 
        // Mnu_Submit
        // 
        this.Mnu_Submit.Name = "Mnu_Submit";
        this.Mnu_Submit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
        this.Mnu_Submit.Size = new System.Drawing.Size(246, 22);
        this.Mnu_Submit.Tag = "mscfld.38000a";
        this.Mnu_Submit.Text = "&Submit Application";
        this.Mnu_Submit.Click += new System.EventHandler(this.Mnu_Submit_Click);
        // 
        // Mnu_UpdNxtReq
        // 
        this.Mnu_UpdNxtReq.Name = "Mnu_UpdNxtReq";
        this.Mnu_UpdNxtReq.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2)));
        this.Mnu_UpdNxtReq.Size = new System.Drawing.Size(246, 22);
        this.Mnu_UpdNxtReq.Tag = "mscfld.38000b";
        this.Mnu_UpdNxtReq.Text = "Create &Next Application";
        this.Mnu_UpdNxtReq.Click += new System.EventHandler(this.Mnu_UpdNxtReq_Click);
        // 
        // Mnu_OptSep2
        // 
        this.Mnu_OptSep2.Name = "Mnu_OptSep2";
        this.Mnu_OptSep2.Size = new System.Drawing.Size(243, 6);
        // 
        // Mnu_Import
        // 
        this.Mnu_Import.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Budget,
            this.Mnu_Proposal});
        this.Mnu_Import.Name = "Mnu_Import";
        this.Mnu_Import.Size = new System.Drawing.Size(246, 22);
        this.Mnu_Import.Text = "I&mport";
        // 
        // Mnu_Budget
        // 
        this.Mnu_Budget.Name = "Mnu_Budget";
        this.Mnu_Budget.Size = new System.Drawing.Size(159, 22);
        this.Mnu_Budget.Tag = "mscfld.38000c";
        this.Mnu_Budget.Text = "Import &Budget";
        this.Mnu_Budget.Click += new System.EventHandler(this.Mnu_Budget_Click);
        // 
        // Mnu_Proposal
        // 
        this.Mnu_Proposal.Name = "Mnu_Proposal";
        this.Mnu_Proposal.Size = new System.Drawing.Size(159, 22);
        this.Mnu_Proposal.Tag = "mscfld.38000d";
        this.Mnu_Proposal.Text = "Import &Proposal";
        this.Mnu_Proposal.Click += new System.EventHandler(this.Mnu_Proposal_Click);
        // 
        // Mnu_OptSep4
        // 
        this.Mnu_OptSep4.Name = "Mnu_OptSep4";
        this.Mnu_OptSep4.Size = new System.Drawing.Size(243, 6);
        // 
        // Mnu_EditSched
        // 
        this.Mnu_EditSched.Name = "Mnu_EditSched";
        this.Mnu_EditSched.Size = new System.Drawing.Size(246, 22);
        this.Mnu_EditSched.Tag = "ADMINONLY";
        this.Mnu_EditSched.Text = "&Allow Editing Scheduled $";
        this.Mnu_EditSched.Click += new System.EventHandler(this.Mnu_EditSched_Click);
        // 
        // Mnu_Update
        // 
        this.Mnu_Update.BackColor = System.Drawing.SystemColors.Control;
        this.Mnu_Update.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_UpdChngOrd,
            this.Mnu_UpdCst,
            this.Mnu_UpdTtl,
            this.Mnu_OptSep5,
            this.Mnu_Round});
        this.Mnu_Update.ForeColor = System.Drawing.SystemColors.ControlText;
        this.Mnu_Update.Name = "Mnu_Update";
        this.Mnu_Update.Size = new System.Drawing.Size(57, 20);
        this.Mnu_Update.Text = "&Update";
        // 
        // Mnu_UpdChngOrd
        // 
        this.Mnu_UpdChngOrd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ChgExiLines,
            this.Mnu_ChgAppend});
        this.Mnu_UpdChngOrd.Name = "Mnu_UpdChngOrd";
        this.Mnu_UpdChngOrd.Size = new System.Drawing.Size(265, 22);
        this.Mnu_UpdChngOrd.Text = "&Change Orders ";
        // 
        // Mnu_ChgExiLines
        // 
        this.Mnu_ChgExiLines.Name = "Mnu_ChgExiLines";
        this.Mnu_ChgExiLines.Size = new System.Drawing.Size(187, 22);
        this.Mnu_ChgExiLines.Text = "Add to &Existing Lines";
        this.Mnu_ChgExiLines.Click += new System.EventHandler(this.Mnu_ChgExiLines_Click);
        // 
        // Mnu_ChgAppend
        // 
        this.Mnu_ChgAppend.Name = "Mnu_ChgAppend";
        this.Mnu_ChgAppend.Size = new System.Drawing.Size(187, 22);
        this.Mnu_ChgAppend.Text = "Append as &New Lines";
        this.Mnu_ChgAppend.Click += new System.EventHandler(this.Mnu_ChgAppend_Click);
        // 
        // Mnu_UpdCst
        // 
        this.Mnu_UpdCst.Name = "Mnu_UpdCst";
        this.Mnu_UpdCst.Size = new System.Drawing.Size(265, 22);
        this.Mnu_UpdCst.Text = "&Percent from Costs";
        this.Mnu_UpdCst.Click += new System.EventHandler(this.Mnu_UpdCst_Click);
        // 
        // Mnu_UpdTtl
        // 
        this.Mnu_UpdTtl.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_CostAmts,
            this.Mnu_BillAmts});
        this.Mnu_UpdTtl.Name = "Mnu_UpdTtl";
        this.Mnu_UpdTtl.Size = new System.Drawing.Size(265, 22);
        this.Mnu_UpdTtl.Text = "&Total Completed";
        // 
        // Mnu_CostAmts
        // 
        this.Mnu_CostAmts.Name = "Mnu_CostAmts";
        this.Mnu_CostAmts.Size = new System.Drawing.Size(181, 22);
        this.Mnu_CostAmts.Text = "From &Cost Amounts";
        this.Mnu_CostAmts.Click += new System.EventHandler(this.Mnu_CostAmts_Click);
        // 
        // Mnu_BillAmts
        // 
        this.Mnu_BillAmts.Name = "Mnu_BillAmts";
        this.Mnu_BillAmts.Size = new System.Drawing.Size(181, 22);
        this.Mnu_BillAmts.Text = "From &Billing Totals";
        this.Mnu_BillAmts.Click += new System.EventHandler(this.Mnu_BillAmts_Click);
        // 
        // Mnu_OptSep5
        // 
        this.Mnu_OptSep5.Name = "Mnu_OptSep5";
        this.Mnu_OptSep5.Size = new System.Drawing.Size(262, 6);
        // 
        // Mnu_Round
        // 
        this.Mnu_Round.Name = "Mnu_Round";
        this.Mnu_Round.Size = new System.Drawing.Size(265, 22);
        this.Mnu_Round.Text = "&Round Current Column To Nearest $";
        this.Mnu_Round.Click += new System.EventHandler(this.Mnu_Round_Click);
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
        this.Mnu_Help.Click += new System.EventHandler(this.mnu_Help_Click);
        // 
        // Mnu_Context
        // 
        this.Mnu_Context.Name = "Mnu_Context";
        this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
        this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
        this.Mnu_Context.Text = "&About this Window";
        this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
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
        this._Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
        this._Mnu_Pop_0.Text = "Display Window Lookup";
        this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
        // 
        // _Check1_1
        // 
        this._Check1_1.AutoSize = true;
        this._Check1_1.BackColor = System.Drawing.SystemColors.Control;
        this._Check1_1.Cursor = System.Windows.Forms.Cursors.Default;
        this._Check1_1.DataChanged = false;
        this._Check1_1.DataField = "lonfrm.cmbphs";
        this._Check1_1.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Check1_1.HasChangeHistory = false;
        this._Check1_1.HasSecurity = false;
        this._Check1_1.Location = new System.Drawing.Point(116, 225);
        this._Check1_1.Name = "_Check1_1";
        this._Check1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Check1_1.Size = new System.Drawing.Size(234, 19);
        this._Check1_1.TabIndex = 7;
        this._Check1_1.Tag = "ND";
        this._Check1_1.Text = "Combine phases into single application";
        this._Check1_1.UseVisualStyleBackColor = false;
        this._Check1_1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
        this._Check1_1.Click += new System.EventHandler(this.Check1_Click);
        this._Check1_1.Enter += new System.EventHandler(this.Check1_Enter);
        this._Check1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
        this._Check1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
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
        this.Text2.IsGridTextBox = true;
        this.Text2.KillF7Default = false;
        this.Text2.Location = new System.Drawing.Point(73, 315);
        this.Text2.MaxLength = 0;
        this.Text2.Name = "Text2";
        this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.Text2.SelectTextOnEnter = true;
        this.Text2.Size = new System.Drawing.Size(216, 16);
        this.Text2.SuppressMessages = false;
        this.Text2.SuppressSelectOnFocus = false;
        this.Text2.TabIndex = 56;
        this.Text2.Text = "Text2";
        this.Text2.UnderlineColor = System.Drawing.Color.Red;
        this.Text2.Visible = false;
        this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
        this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
        this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
        this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
        this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
        this.Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text2_MouseDown);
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
        this.Grid1.Cols = 41;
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
        this.Grid1.Location = new System.Drawing.Point(0, 250);
        this.Grid1.Lookup = false;
        this.Grid1.MaxRows = 5000;
        this.Grid1.MouseIcon = null;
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
        this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
        this.Grid1.Shortcut = false;
        this.Grid1.Size = new System.Drawing.Size(784, 102);
        this.Grid1.SortColumn = 0;
        this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
        this.Grid1.SuppressEnterCell = false;
        this.Grid1.SuppressLeaveCell = false;
        this.Grid1.SupressDefault = false;
        this.Grid1.TabIndex = 15;
        this.Grid1.Tag = "lonlin";
        this.Grid1.TextDefault = "";
        this.Grid1.TextDisplay = true;
        this.Grid1.TextOffset = 0;
        this.Grid1.TopRow = 1;
        this.Grid1.UserTag1 = "";
        this.Grid1.WordWrap = false;
        this.Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid1_ColResize);
        this.Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid1_DblClick);
        this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
        this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
        this.Grid1.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
        this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
        this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
        this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
        this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
        this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
        this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
        this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
        // 
        // _Check1_3
        // 
        this._Check1_3.AutoSize = true;
        this._Check1_3.BackColor = System.Drawing.SystemColors.Control;
        this._Check1_3.Cursor = System.Windows.Forms.Cursors.Default;
        this._Check1_3.DataChanged = false;
        this._Check1_3.DataField = "lonfrm.hotlst";
        this._Check1_3.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Check1_3.HasChangeHistory = false;
        this._Check1_3.HasSecurity = false;
        this._Check1_3.Location = new System.Drawing.Point(496, 225);
        this._Check1_3.Name = "_Check1_3";
        this._Check1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Check1_3.Size = new System.Drawing.Size(101, 19);
        this._Check1_3.TabIndex = 14;
        this._Check1_3.Tag = "";
        this._Check1_3.Text = "Project Hotlist";
        this._Check1_3.UseVisualStyleBackColor = false;
        this._Check1_3.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
        this._Check1_3.Click += new System.EventHandler(this.Check1_Click);
        this._Check1_3.Enter += new System.EventHandler(this.Check1_Enter);
        this._Check1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
        this._Check1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
        // 
        // _Text1_8
        // 
        this._Text1_8.AcceptsReturn = true;
        this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_8.DataChanged = true;
        this._Text1_8.DataField = "lonfrm.status";
        this._Text1_8.Enabled = false;
        this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_8.HasChangeHistory = false;
        this._Text1_8.HasSecurity = false;
        this._Text1_8.HideCaret = false;
        this._Text1_8.IsGridTextBox = false;
        this._Text1_8.KillF7Default = false;
        this._Text1_8.Location = new System.Drawing.Point(495, 61);
        this._Text1_8.MaxLength = 0;
        this._Text1_8.Name = "_Text1_8";
        this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_8.SelectTextOnEnter = true;
        this._Text1_8.Size = new System.Drawing.Size(200, 23);
        this._Text1_8.SuppressMessages = false;
        this._Text1_8.SuppressSelectOnFocus = false;
        this._Text1_8.TabIndex = 8;
        this._Text1_8.TabStop = false;
        this._Text1_8.Tag = " ";
        this._Text1_8.Text = "Status";
        this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_8.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_10
        // 
        this._Text1_10.AcceptsReturn = true;
        this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_10.DataChanged = true;
        this._Text1_10.DataField = "lonfrm.aprdte";
        this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_10.HasChangeHistory = false;
        this._Text1_10.HasSecurity = false;
        this._Text1_10.HideCaret = false;
        this._Text1_10.IsGridTextBox = false;
        this._Text1_10.KillF7Default = false;
        this._Text1_10.Location = new System.Drawing.Point(495, 141);
        this._Text1_10.MaxLength = 0;
        this._Text1_10.Name = "_Text1_10";
        this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_10.SelectTextOnEnter = true;
        this._Text1_10.Size = new System.Drawing.Size(200, 23);
        this._Text1_10.SuppressMessages = false;
        this._Text1_10.SuppressSelectOnFocus = false;
        this._Text1_10.TabIndex = 11;
        this._Text1_10.Tag = " ";
        this._Text1_10.Text = "Approved Date";
        this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_10.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_9
        // 
        this._Text1_9.AcceptsReturn = true;
        this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_9.DataChanged = true;
        this._Text1_9.DataField = "lonfrm.subdte";
        this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_9.HasChangeHistory = false;
        this._Text1_9.HasSecurity = false;
        this._Text1_9.HideCaret = false;
        this._Text1_9.IsGridTextBox = false;
        this._Text1_9.KillF7Default = false;
        this._Text1_9.Location = new System.Drawing.Point(495, 114);
        this._Text1_9.MaxLength = 0;
        this._Text1_9.Name = "_Text1_9";
        this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_9.SelectTextOnEnter = true;
        this._Text1_9.Size = new System.Drawing.Size(200, 23);
        this._Text1_9.SuppressMessages = false;
        this._Text1_9.SuppressSelectOnFocus = false;
        this._Text1_9.TabIndex = 10;
        this._Text1_9.Tag = " ";
        this._Text1_9.Text = "Submited Date";
        this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_9.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_1
        // 
        this._Text1_1.AcceptsReturn = true;
        this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_1.DataChanged = true;
        this._Text1_1.DataField = "lonfrm.jobnum";
        this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_1.HasChangeHistory = false;
        this._Text1_1.HasSecurity = false;
        this._Text1_1.HideCaret = false;
        this._Text1_1.IsGridTextBox = false;
        this._Text1_1.KillF7Default = false;
        this._Text1_1.Location = new System.Drawing.Point(115, 60);
        this._Text1_1.MaxLength = 0;
        this._Text1_1.Name = "_Text1_1";
        this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_1.SelectTextOnEnter = true;
        this._Text1_1.Size = new System.Drawing.Size(230, 23);
        this._Text1_1.SuppressMessages = false;
        this._Text1_1.SuppressSelectOnFocus = false;
        this._Text1_1.TabIndex = 1;
        this._Text1_1.Tag = " ";
        this._Text1_1.Text = "Job#";
        this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_1.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_30
        // 
        this._Text1_30.AcceptsReturn = true;
        this._Text1_30.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_30.DataChanged = true;
        this._Text1_30.DataField = "lonfrm.phsnum";
        this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_30.HasChangeHistory = false;
        this._Text1_30.HasSecurity = false;
        this._Text1_30.HideCaret = false;
        this._Text1_30.IsGridTextBox = false;
        this._Text1_30.KillF7Default = false;
        this._Text1_30.Location = new System.Drawing.Point(115, 87);
        this._Text1_30.MaxLength = 0;
        this._Text1_30.Name = "_Text1_30";
        this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_30.SelectTextOnEnter = true;
        this._Text1_30.Size = new System.Drawing.Size(230, 23);
        this._Text1_30.SuppressMessages = false;
        this._Text1_30.SuppressSelectOnFocus = false;
        this._Text1_30.TabIndex = 2;
        this._Text1_30.Tag = " ";
        this._Text1_30.Text = "Phase#";
        this._Text1_30.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_30.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_30.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_30.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // Frame_Total
        // 
        this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
        this.Frame_Total.Controls.Add(this._Text1_6);
        this.Frame_Total.Controls.Add(this._Text1_19);
        this.Frame_Total.Controls.Add(this._Text1_20);
        this.Frame_Total.Controls.Add(this._Text1_21);
        this.Frame_Total.Controls.Add(this._Text1_22);
        this.Frame_Total.Controls.Add(this._Text1_26);
        this.Frame_Total.Controls.Add(this._Text1_24);
        this.Frame_Total.Controls.Add(this._Text1_25);
        this.Frame_Total.CurrentX = 0;
        this.Frame_Total.CurrentY = 0;
        this.Frame_Total.Cursor = System.Windows.Forms.Cursors.Default;
        this.Frame_Total.DataField = "";
        this.Frame_Total.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.Frame_Total.DrawMode = 0;
        this.Frame_Total.DrawStyle = 0;
        this.Frame_Total.DrawWidth = 1;
        this.Frame_Total.FillColor = System.Drawing.SystemColors.ControlText;
        this.Frame_Total.FillStyle = 0;
        this.Frame_Total.ForeColor = System.Drawing.SystemColors.ControlText;
        this.Frame_Total.Location = new System.Drawing.Point(0, 358);
        this.Frame_Total.MouseIcon = null;
        this.Frame_Total.Name = "Frame_Total";
        this.Frame_Total.PaintBackground = true;
        this.Frame_Total.Redraw = true;
        this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.Frame_Total.Size = new System.Drawing.Size(784, 54);
        this.Frame_Total.TabIndex = 35;
        this.Frame_Total.Text = "Frame1";
        System.Drawing.StringFormat Frame_Total_StringFormat = new System.Drawing.StringFormat();
        Frame_Total_StringFormat.Alignment = System.Drawing.StringAlignment.Near;
        Frame_Total_StringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
        Frame_Total_StringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
        Frame_Total_StringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
        Frame_Total_StringFormat.Trimming = System.Drawing.StringTrimming.None;
        this.Frame_Total.TextWidthStringFormat = Frame_Total_StringFormat;
        // 
        // _Text1_6
        // 
        this._Text1_6.AcceptsReturn = true;
        this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_6.DataChanged = true;
        this._Text1_6.DataField = "lonfrm.schamt";
        this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_6.HasChangeHistory = false;
        this._Text1_6.HasSecurity = false;
        this._Text1_6.HideCaret = false;
        this._Text1_6.IsGridTextBox = false;
        this._Text1_6.KillF7Default = false;
        this._Text1_6.Location = new System.Drawing.Point(93, 0);
        this._Text1_6.MaxLength = 0;
        this._Text1_6.Name = "_Text1_6";
        this._Text1_6.ReadOnly = true;
        this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_6.SelectTextOnEnter = true;
        this._Text1_6.Size = new System.Drawing.Size(100, 23);
        this._Text1_6.SuppressMessages = false;
        this._Text1_6.SuppressSelectOnFocus = false;
        this._Text1_6.TabIndex = 43;
        this._Text1_6.TabStop = false;
        this._Text1_6.Tag = "";
        this._Text1_6.Text = "Scheduled";
        this._Text1_6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_6.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_19
        // 
        this._Text1_19.AcceptsReturn = true;
        this._Text1_19.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_19.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_19.DataChanged = true;
        this._Text1_19.DataField = "lonfrm.chgdte";
        this._Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_19.HasChangeHistory = false;
        this._Text1_19.HasSecurity = false;
        this._Text1_19.HideCaret = false;
        this._Text1_19.IsGridTextBox = false;
        this._Text1_19.KillF7Default = false;
        this._Text1_19.Location = new System.Drawing.Point(93, 27);
        this._Text1_19.MaxLength = 0;
        this._Text1_19.Name = "_Text1_19";
        this._Text1_19.ReadOnly = true;
        this._Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_19.SelectTextOnEnter = true;
        this._Text1_19.Size = new System.Drawing.Size(100, 23);
        this._Text1_19.SuppressMessages = false;
        this._Text1_19.SuppressSelectOnFocus = false;
        this._Text1_19.TabIndex = 42;
        this._Text1_19.TabStop = false;
        this._Text1_19.Tag = "";
        this._Text1_19.Text = "Changes";
        this._Text1_19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this._Text1_19.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_19.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_19.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_19.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_20
        // 
        this._Text1_20.AcceptsReturn = true;
        this._Text1_20.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_20.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_20.DataChanged = true;
        this._Text1_20.DataField = "lonfrm.ctcamt";
        this._Text1_20.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_20.HasChangeHistory = false;
        this._Text1_20.HasSecurity = false;
        this._Text1_20.HideCaret = false;
        this._Text1_20.IsGridTextBox = false;
        this._Text1_20.KillF7Default = false;
        this._Text1_20.Location = new System.Drawing.Point(286, 0);
        this._Text1_20.MaxLength = 0;
        this._Text1_20.Name = "_Text1_20";
        this._Text1_20.ReadOnly = true;
        this._Text1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_20.SelectTextOnEnter = true;
        this._Text1_20.Size = new System.Drawing.Size(100, 23);
        this._Text1_20.SuppressMessages = false;
        this._Text1_20.SuppressSelectOnFocus = false;
        this._Text1_20.TabIndex = 41;
        this._Text1_20.TabStop = false;
        this._Text1_20.Tag = "";
        this._Text1_20.Text = "Contract";
        this._Text1_20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this._Text1_20.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_20.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_20.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_20.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_20.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_21
        // 
        this._Text1_21.AcceptsReturn = true;
        this._Text1_21.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_21.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_21.DataChanged = true;
        this._Text1_21.DataField = "lonfrm.prvamt";
        this._Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_21.HasChangeHistory = false;
        this._Text1_21.HasSecurity = false;
        this._Text1_21.HideCaret = false;
        this._Text1_21.IsGridTextBox = false;
        this._Text1_21.KillF7Default = false;
        this._Text1_21.Location = new System.Drawing.Point(286, 27);
        this._Text1_21.MaxLength = 0;
        this._Text1_21.Name = "_Text1_21";
        this._Text1_21.ReadOnly = true;
        this._Text1_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_21.SelectTextOnEnter = true;
        this._Text1_21.Size = new System.Drawing.Size(100, 23);
        this._Text1_21.SuppressMessages = false;
        this._Text1_21.SuppressSelectOnFocus = false;
        this._Text1_21.TabIndex = 40;
        this._Text1_21.TabStop = false;
        this._Text1_21.Tag = "";
        this._Text1_21.Text = "Previous";
        this._Text1_21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this._Text1_21.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_21.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_21.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_21.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_21.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_22
        // 
        this._Text1_22.AcceptsReturn = true;
        this._Text1_22.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_22.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_22.DataChanged = true;
        this._Text1_22.DataField = "lonfrm.curamt";
        this._Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_22.HasChangeHistory = false;
        this._Text1_22.HasSecurity = false;
        this._Text1_22.HideCaret = false;
        this._Text1_22.IsGridTextBox = false;
        this._Text1_22.KillF7Default = false;
        this._Text1_22.Location = new System.Drawing.Point(479, 0);
        this._Text1_22.MaxLength = 0;
        this._Text1_22.Name = "_Text1_22";
        this._Text1_22.ReadOnly = true;
        this._Text1_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_22.SelectTextOnEnter = true;
        this._Text1_22.Size = new System.Drawing.Size(100, 23);
        this._Text1_22.SuppressMessages = false;
        this._Text1_22.SuppressSelectOnFocus = false;
        this._Text1_22.TabIndex = 39;
        this._Text1_22.TabStop = false;
        this._Text1_22.Tag = "";
        this._Text1_22.Text = "Current";
        this._Text1_22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this._Text1_22.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_22.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_22.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_22.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_22.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_26
        // 
        this._Text1_26.AcceptsReturn = true;
        this._Text1_26.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_26.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_26.DataChanged = true;
        this._Text1_26.DataField = "lonfrm.pctcmp";
        this._Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_26.HasChangeHistory = false;
        this._Text1_26.HasSecurity = false;
        this._Text1_26.HideCaret = false;
        this._Text1_26.IsGridTextBox = false;
        this._Text1_26.KillF7Default = false;
        this._Text1_26.Location = new System.Drawing.Point(479, 27);
        this._Text1_26.MaxLength = 0;
        this._Text1_26.Name = "_Text1_26";
        this._Text1_26.ReadOnly = true;
        this._Text1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_26.SelectTextOnEnter = true;
        this._Text1_26.Size = new System.Drawing.Size(100, 23);
        this._Text1_26.SuppressMessages = false;
        this._Text1_26.SuppressSelectOnFocus = false;
        this._Text1_26.TabIndex = 36;
        this._Text1_26.TabStop = false;
        this._Text1_26.Tag = "";
        this._Text1_26.Text = "% Complete";
        this._Text1_26.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this._Text1_26.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_26.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_26.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_26.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_26.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_26.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_24
        // 
        this._Text1_24.AcceptsReturn = true;
        this._Text1_24.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_24.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_24.DataChanged = true;
        this._Text1_24.DataField = "lonfrm.ttlcmp";
        this._Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_24.HasChangeHistory = false;
        this._Text1_24.HasSecurity = false;
        this._Text1_24.HideCaret = false;
        this._Text1_24.IsGridTextBox = false;
        this._Text1_24.KillF7Default = false;
        this._Text1_24.Location = new System.Drawing.Point(672, 0);
        this._Text1_24.MaxLength = 0;
        this._Text1_24.Name = "_Text1_24";
        this._Text1_24.ReadOnly = true;
        this._Text1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_24.SelectTextOnEnter = true;
        this._Text1_24.Size = new System.Drawing.Size(100, 23);
        this._Text1_24.SuppressMessages = false;
        this._Text1_24.SuppressSelectOnFocus = false;
        this._Text1_24.TabIndex = 38;
        this._Text1_24.TabStop = false;
        this._Text1_24.Tag = "";
        this._Text1_24.Text = "Total";
        this._Text1_24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this._Text1_24.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_24.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_24.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_24.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_25
        // 
        this._Text1_25.AcceptsReturn = true;
        this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_25.DataChanged = true;
        this._Text1_25.DataField = "lonfrm.tocomp";
        this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_25.HasChangeHistory = false;
        this._Text1_25.HasSecurity = false;
        this._Text1_25.HideCaret = false;
        this._Text1_25.IsGridTextBox = false;
        this._Text1_25.KillF7Default = false;
        this._Text1_25.Location = new System.Drawing.Point(672, 27);
        this._Text1_25.MaxLength = 0;
        this._Text1_25.Name = "_Text1_25";
        this._Text1_25.ReadOnly = true;
        this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_25.SelectTextOnEnter = true;
        this._Text1_25.Size = new System.Drawing.Size(100, 23);
        this._Text1_25.SuppressMessages = false;
        this._Text1_25.SuppressSelectOnFocus = false;
        this._Text1_25.TabIndex = 37;
        this._Text1_25.TabStop = false;
        this._Text1_25.Tag = "";
        this._Text1_25.Text = "Balance";
        this._Text1_25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
        this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_25.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_25.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_25.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_33
        // 
        this._Text1_33.AcceptsReturn = true;
        this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_33.DataChanged = true;
        this._Text1_33.DataField = "lonfrm.ntetxt";
        this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_33.HasChangeHistory = false;
        this._Text1_33.HasSecurity = false;
        this._Text1_33.HideCaret = false;
        this._Text1_33.IsGridTextBox = false;
        this._Text1_33.KillF7Default = false;
        this._Text1_33.Location = new System.Drawing.Point(3, 123);
        this._Text1_33.MaxLength = 0;
        this._Text1_33.Multiline = true;
        this._Text1_33.Name = "_Text1_33";
        this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_33.SelectTextOnEnter = true;
        this._Text1_33.Size = new System.Drawing.Size(95, 17);
        this._Text1_33.SuppressMessages = false;
        this._Text1_33.SuppressSelectOnFocus = false;
        this._Text1_33.TabIndex = 33;
        this._Text1_33.Tag = "ND";
        this._Text1_33.Text = "Notes (Not visible)";
        this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_33.Visible = false;
        this._Text1_33.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_5
        // 
        this._Text1_5.AcceptsReturn = true;
        this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_5.DataChanged = true;
        this._Text1_5.DataField = "lonfrm.lndnum";
        this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_5.HasChangeHistory = false;
        this._Text1_5.HasSecurity = false;
        this._Text1_5.HideCaret = false;
        this._Text1_5.IsGridTextBox = false;
        this._Text1_5.KillF7Default = false;
        this._Text1_5.Location = new System.Drawing.Point(115, 141);
        this._Text1_5.MaxLength = 0;
        this._Text1_5.Name = "_Text1_5";
        this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_5.SelectTextOnEnter = true;
        this._Text1_5.Size = new System.Drawing.Size(230, 23);
        this._Text1_5.SuppressMessages = false;
        this._Text1_5.SuppressSelectOnFocus = false;
        this._Text1_5.TabIndex = 4;
        this._Text1_5.Tag = " ";
        this._Text1_5.Text = "Lender";
        this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_5.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_4
        // 
        this._Text1_4.AcceptsReturn = true;
        this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_4.DataChanged = true;
        this._Text1_4.DataField = "lonfrm.crtnum";
        this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_4.HasChangeHistory = false;
        this._Text1_4.HasSecurity = false;
        this._Text1_4.HideCaret = false;
        this._Text1_4.IsGridTextBox = false;
        this._Text1_4.KillF7Default = false;
        this._Text1_4.Location = new System.Drawing.Point(115, 195);
        this._Text1_4.MaxLength = 0;
        this._Text1_4.Name = "_Text1_4";
        this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_4.SelectTextOnEnter = true;
        this._Text1_4.Size = new System.Drawing.Size(230, 23);
        this._Text1_4.SuppressMessages = false;
        this._Text1_4.SuppressSelectOnFocus = false;
        this._Text1_4.TabIndex = 6;
        this._Text1_4.Tag = " ";
        this._Text1_4.Text = "Application#";
        this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_4.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_0
        // 
        this._Text1_0.AcceptsReturn = true;
        this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_0.DataChanged = true;
        this._Text1_0.DataField = "lonfrm.recnum";
        this._Text1_0.Enabled = false;
        this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_0.HasChangeHistory = false;
        this._Text1_0.HasSecurity = false;
        this._Text1_0.HideCaret = false;
        this._Text1_0.IsGridTextBox = false;
        this._Text1_0.KillF7Default = false;
        this._Text1_0.Location = new System.Drawing.Point(12, 90);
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
        this._Text1_0.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_18
        // 
        this._Text1_18.AcceptsReturn = true;
        this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_18.DataChanged = true;
        this._Text1_18.DataField = "lonfrm.usrdf2";
        this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_18.HasChangeHistory = false;
        this._Text1_18.HasSecurity = false;
        this._Text1_18.HideCaret = false;
        this._Text1_18.IsGridTextBox = false;
        this._Text1_18.KillF7Default = false;
        this._Text1_18.Location = new System.Drawing.Point(495, 195);
        this._Text1_18.MaxLength = 0;
        this._Text1_18.Name = "_Text1_18";
        this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_18.SelectTextOnEnter = true;
        this._Text1_18.Size = new System.Drawing.Size(200, 23);
        this._Text1_18.SuppressMessages = false;
        this._Text1_18.SuppressSelectOnFocus = false;
        this._Text1_18.TabIndex = 13;
        this._Text1_18.Tag = " ";
        this._Text1_18.Text = "User Defined #2";
        this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_18.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_18.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_18.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_17
        // 
        this._Text1_17.AcceptsReturn = true;
        this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_17.DataChanged = true;
        this._Text1_17.DataField = "lonfrm.usrdf1";
        this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_17.HasChangeHistory = false;
        this._Text1_17.HasSecurity = false;
        this._Text1_17.HideCaret = false;
        this._Text1_17.IsGridTextBox = false;
        this._Text1_17.KillF7Default = false;
        this._Text1_17.Location = new System.Drawing.Point(495, 168);
        this._Text1_17.MaxLength = 0;
        this._Text1_17.Name = "_Text1_17";
        this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_17.SelectTextOnEnter = true;
        this._Text1_17.Size = new System.Drawing.Size(200, 23);
        this._Text1_17.SuppressMessages = false;
        this._Text1_17.SuppressSelectOnFocus = false;
        this._Text1_17.TabIndex = 12;
        this._Text1_17.Tag = " ";
        this._Text1_17.Text = "User Defined #1";
        this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_17.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_11
        // 
        this._Text1_11.AcceptsReturn = true;
        this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_11.DataChanged = true;
        this._Text1_11.DataField = "lonfrm.period";
        this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_11.HasChangeHistory = false;
        this._Text1_11.HasSecurity = false;
        this._Text1_11.HideCaret = false;
        this._Text1_11.IsGridTextBox = false;
        this._Text1_11.KillF7Default = false;
        this._Text1_11.Location = new System.Drawing.Point(495, 87);
        this._Text1_11.MaxLength = 0;
        this._Text1_11.Name = "_Text1_11";
        this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_11.SelectTextOnEnter = true;
        this._Text1_11.Size = new System.Drawing.Size(200, 23);
        this._Text1_11.SuppressMessages = false;
        this._Text1_11.SuppressSelectOnFocus = false;
        this._Text1_11.TabIndex = 9;
        this._Text1_11.Tag = " ";
        this._Text1_11.Text = "Period";
        this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_11.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_7
        // 
        this._Text1_7.AcceptsReturn = true;
        this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_7.DataChanged = true;
        this._Text1_7.DataField = "lonfrm.dscrpt";
        this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_7.HasChangeHistory = false;
        this._Text1_7.HasSecurity = false;
        this._Text1_7.HideCaret = false;
        this._Text1_7.IsGridTextBox = false;
        this._Text1_7.KillF7Default = false;
        this._Text1_7.Location = new System.Drawing.Point(115, 114);
        this._Text1_7.MaxLength = 0;
        this._Text1_7.Name = "_Text1_7";
        this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_7.SelectTextOnEnter = true;
        this._Text1_7.Size = new System.Drawing.Size(230, 23);
        this._Text1_7.SuppressMessages = false;
        this._Text1_7.SuppressSelectOnFocus = false;
        this._Text1_7.TabIndex = 3;
        this._Text1_7.Tag = " ";
        this._Text1_7.Text = "Description";
        this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_7.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // _Text1_3
        // 
        this._Text1_3.AcceptsReturn = true;
        this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
        this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
        this._Text1_3.DataChanged = true;
        this._Text1_3.DataField = "lonfrm.lonnum";
        this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
        this._Text1_3.HasChangeHistory = false;
        this._Text1_3.HasSecurity = false;
        this._Text1_3.HideCaret = false;
        this._Text1_3.IsGridTextBox = false;
        this._Text1_3.KillF7Default = false;
        this._Text1_3.Location = new System.Drawing.Point(115, 168);
        this._Text1_3.MaxLength = 0;
        this._Text1_3.Name = "_Text1_3";
        this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this._Text1_3.SelectTextOnEnter = true;
        this._Text1_3.Size = new System.Drawing.Size(230, 23);
        this._Text1_3.SuppressMessages = false;
        this._Text1_3.SuppressSelectOnFocus = false;
        this._Text1_3.TabIndex = 5;
        this._Text1_3.Tag = " ";
        this._Text1_3.Text = "Loan#";
        this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
        this._Text1_3.TextChanged += new System.EventHandler(this.Text1_TextChanged);
        this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
        this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
        this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
        this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
        // 
        // StatusBar1
        // 
        this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
        this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
        this.StatusBar1.Location = new System.Drawing.Point(0, 440);
        this.StatusBar1.Name = "StatusBar1";
        this.StatusBar1.Size = new System.Drawing.Size(784, 22);
        this.StatusBar1.SizingGrip = false;
        this.StatusBar1.TabIndex = 59;
        // 
        // StatuBar1
        // 
        this.StatuBar1.Name = "StatuBar1";
        this.StatuBar1.Size = new System.Drawing.Size(713, 17);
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
        this.mbToolBar1.Name = "mbToolBar1";
        this.mbToolBar1.Size = new System.Drawing.Size(784, 27);
        this.mbToolBar1.TabIndex = 60;
        this.mbToolBar1.TabStop = false;
        // 
        // pnlOptionButtons
        // 
        this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
        this.pnlOptionButtons.Controls.Add(this._Btn_View_2);
        this.pnlOptionButtons.Controls.Add(this._Btn_View_1);
        this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.pnlOptionButtons.Location = new System.Drawing.Point(0, 412);
        this.pnlOptionButtons.Name = "pnlOptionButtons";
        this.pnlOptionButtons.Size = new System.Drawing.Size(784, 28);
        this.pnlOptionButtons.TabIndex = 61;
        // 
        // Mnu_SavePrint
        // 
        this.Mnu_SavePrint.Name = "Mnu_SavePrint";
        this.Mnu_SavePrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
        this.Mnu_SavePrint.Size = new System.Drawing.Size(229, 22);
        this.Mnu_SavePrint.Text = "Save &And Print";
        this.Mnu_SavePrint.Click += new System.EventHandler(this.Mnu_SavePrint_Click);
        // 
        // ImportantNotes
        // 
        this.ImportantNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ImportantNotes.IsImportantNote = true;
        this.ImportantNotes.Location = new System.Drawing.Point(528, 60);
        this.ImportantNotes.Name = "ImportantNotes";
        this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
        this.ImportantNotes.TabIndex = 190;
        this.ImportantNotes.TabStop = false;
        this.ImportantNotes.Visible = false;
        this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
        // 
        // Frm3_8
        // 
        this.AllowDrop = true;
        this.BackColor = System.Drawing.SystemColors.Control;
        this.ClientSize = new System.Drawing.Size(784, 462);
        this.Controls.Add(this.ImportantNotes);
        this.Controls.Add(this.Frame_Total);
        this.Controls.Add(this.pnlOptionButtons);
        this.Controls.Add(this.mbToolBar1);
        this.Controls.Add(this._Btn_Gtx_1);
        this.Controls.Add(this.Text2);
        this.Controls.Add(this.StatusBar1);
        this.Controls.Add(this._Text1_0);
        this.Controls.Add(this._Check1_1);
        this.Controls.Add(this.Grid1);
        this.Controls.Add(this._Check1_3);
        this.Controls.Add(this._Btn_Find_0);
        this.Controls.Add(this._Text1_33);
        this.Controls.Add(this._Btn_Sht_0);
        this.Controls.Add(this._Btn_Wnd_0);
        this.Controls.Add(this.MainMenu1);
        this.Controls.Add(this._Text1_8);
        this.Controls.Add(this._Text1_4);
        this.Controls.Add(this._Text1_11);
        this.Controls.Add(this._Text1_7);
        this.Controls.Add(this._Text1_30);
        this.Controls.Add(this._Text1_1);
        this.Controls.Add(this._Text1_18);
        this.Controls.Add(this._Text1_17);
        this.Controls.Add(this._Text1_5);
        this.Controls.Add(this._Text1_3);
        this.Controls.Add(this._Text1_10);
        this.Controls.Add(this._Text1_9);
        this.Cursor = System.Windows.Forms.Cursors.Default;
        this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.HelpContextID = 550;
        this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
        this.Location = new System.Drawing.Point(8, 64);
        this.MinimumSize = new System.Drawing.Size(800, 500);
        this.Name = "Frm3_8";
        this.RightToLeft = System.Windows.Forms.RightToLeft.No;
        this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Tag = "lonlin";
        this.Text = "3-8 Loan Draw Requests";
        this.Activated += new System.EventHandler(this.Frm3_8_Activated);
        this.Closed += new System.EventHandler(this.Frm3_8_Closed);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm3_8_FormClosing);
        this.Load += new System.EventHandler(this.Frm3_8_Load);
        this.Shown += new System.EventHandler(this.Frm3_8_Shown);
        this.LocationChanged += new System.EventHandler(this.Frm3_8_LocationChanged);
        this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Frm3_8_DragDrop);
        this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Frm3_8_DragEnter);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm3_8_KeyDown);
        this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm3_8_KeyPress);
        this.Resize += new System.EventHandler(this.Frm3_8_Resize);
        ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
        this.MainMenu1.ResumeLayout(false);
        this.MainMenu1.PerformLayout();
        this.Frame_Total.ResumeLayout(false);
        this.Frame_Total.PerformLayout();
        this.StatusBar1.ResumeLayout(false);
        this.StatusBar1.PerformLayout();
        this.pnlOptionButtons.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

	}
    }
}
