namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    using ZalriRix.MasterBuilder.CodePort;
    using ZalriRix.MasterBuilder.CodePort.Controls;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    
    partial class Frm6_3
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Drawing.StringFormat stringFormat1 = new System.Drawing.StringFormat();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm6_3));
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
            this.Cmb_Lst = new System.Windows.Forms.Button();
            this._Btn_View_0 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Void = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Source = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this._Text1_25 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_24 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Check1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Check2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Check1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.Combo5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this.Combo4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this.Combo3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this.Combo2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Text1_26 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Combo1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Text1_23 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_22 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_21 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._BllStatus_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_39 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_38 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_99 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_36 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_20 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_19 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_27 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlOptionButtons = new System.Windows.Forms.Panel();
            this._Text1_29 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.panel2 = new System.Windows.Forms.Panel();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.panel3 = new System.Windows.Forms.Panel();
            this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
            this.MainMenu1.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.pnlOptionButtons.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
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
            this._Btn_Find_0.DrawMode = ((int)(System.Drawing.Drawing2D.DashStyle.Solid));
            this._Btn_Find_0.DrawStyle = ((int)(System.Drawing.Drawing2D.DashStyle.Solid));
            this._Btn_Find_0.DrawWidth = 1;
            this._Btn_Find_0.FillColor = new System.Drawing.Color();
            this._Btn_Find_0.FillStyle = ((int)(System.Drawing.Drawing2D.DashStyle.Solid));
            this._Btn_Find_0.Location = new System.Drawing.Point(38, 60);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
            this._Btn_Find_0.TabIndex = 71;
            this._Btn_Find_0.TabStop = false;
            stringFormat1.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat1.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            stringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat1.Trimming = System.Drawing.StringTrimming.None;
            this._Btn_Find_0.TextWidthStringFormat = stringFormat1;
            this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
            this._Btn_Find_0.Visible = false;
            // 
            // Cmb_Lst
            // 
            this.Cmb_Lst.BackColor = System.Drawing.SystemColors.Control;
            this.Cmb_Lst.Cursor = System.Windows.Forms.Cursors.Default;
            this.Cmb_Lst.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this.Cmb_Lst.FlatAppearance.BorderSize = 0;
            this.Cmb_Lst.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this.Cmb_Lst.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this.Cmb_Lst.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Cmb_Lst.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Cmb_Lst.Image = ((System.Drawing.Image)(resources.GetObject("Cmb_Lst.Image")));
            this.Cmb_Lst.Location = new System.Drawing.Point(668, 178);
            this.Cmb_Lst.Name = "Cmb_Lst";
            this.Cmb_Lst.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Cmb_Lst.Size = new System.Drawing.Size(20, 23);
            this.Cmb_Lst.TabIndex = 70;
            this.Cmb_Lst.TabStop = false;
            this.ToolTip1.SetToolTip(this.Cmb_Lst, "View/Add records");
            this.Cmb_Lst.UseVisualStyleBackColor = false;
            this.Cmb_Lst.Click += new System.EventHandler(this.Cmb_Lst_Click);
            // 
            // _Btn_View_0
            // 
            this._Btn_View_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_0.Location = new System.Drawing.Point(5, 3);
            this._Btn_View_0.Name = "_Btn_View_0";
            this._Btn_View_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_0.Size = new System.Drawing.Size(105, 25);
            this._Btn_View_0.TabIndex = 64;
            this._Btn_View_0.TabStop = false;
            this._Btn_View_0.Text = "Go to Source";
            this.ToolTip1.SetToolTip(this._Btn_View_0, "Opens the window of original entry");
            this._Btn_View_0.UseVisualStyleBackColor = true;
            this._Btn_View_0.Click += new System.EventHandler(this.Btn_View_Click);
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
            this._Btn_Wnd_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Wnd_0.Location = new System.Drawing.Point(12, 59);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 55;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            this._Btn_Wnd_0.Enter += new System.EventHandler(this.Btn_Wnd_Enter);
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
            this._Btn_Sht_0.Image = ((System.Drawing.Image)(resources.GetObject("_Btn_Sht_0.Image")));
            this._Btn_Sht_0.Location = new System.Drawing.Point(48, 59);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 54;
            this._Btn_Sht_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
            this._Btn_Sht_0.UseVisualStyleBackColor = false;
            this._Btn_Sht_0.Visible = false;
            this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
            this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
            this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
            // 
            // MainMenu1
            // 
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_Help});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(746, 24);
            this.MainMenu1.TabIndex = 79;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_Recall,
            this.Mnu_FileSep,
            this.Mnu_Find,
            this.Mnu_Count,
            this.Mnu_FileSep2,
            this.Mnu_Print,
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
            this.Mnu_New.Size = new System.Drawing.Size(146, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.Mnu_Save.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // Mnu_Recall
            // 
            this.Mnu_Recall.Name = "Mnu_Recall";
            this.Mnu_Recall.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.Mnu_Recall.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Recall.Text = "&Recall";
            this.Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
            // 
            // Mnu_FileSep
            // 
            this.Mnu_FileSep.Name = "Mnu_FileSep";
            this.Mnu_FileSep.Size = new System.Drawing.Size(143, 6);
            // 
            // Mnu_Find
            // 
            this.Mnu_Find.Name = "Mnu_Find";
            this.Mnu_Find.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.Mnu_Find.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Find.Text = "&Find";
            this.Mnu_Find.Click += new System.EventHandler(this.Mnu_Find_Click);
            // 
            // Mnu_Count
            // 
            this.Mnu_Count.Name = "Mnu_Count";
            this.Mnu_Count.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Count.Text = "&Count";
            this.Mnu_Count.Click += new System.EventHandler(this.Mnu_Count_Click);
            // 
            // Mnu_FileSep2
            // 
            this.Mnu_FileSep2.Name = "Mnu_FileSep2";
            this.Mnu_FileSep2.Size = new System.Drawing.Size(143, 6);
            // 
            // Mnu_Print
            // 
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.Mnu_Print.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Print.Text = "&Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(143, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Void,
            this.Mnu_Copy,
            this.Mnu_Paste,
            this.Mnu_EditSep,
            this.Mnu_Notes,
            this.Mnu_EditSep2,
            this.Mnu_Period,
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
            this.Mnu_Void.Text = "&Void Cost Record";
            this.Mnu_Void.Click += new System.EventHandler(this.Mnu_Void_Click);
            // 
            // Mnu_Copy
            // 
            this.Mnu_Copy.Name = "Mnu_Copy";
            this.Mnu_Copy.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Copy.Text = "&Copy Cost Record";
            this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
            // 
            // Mnu_Paste
            // 
            this.Mnu_Paste.Name = "Mnu_Paste";
            this.Mnu_Paste.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Paste.Text = "&Paste Cost Record";
            this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
            // 
            // Mnu_EditSep
            // 
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Notes.Text = "Cost Record &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_EditSep2
            // 
            this.Mnu_EditSep2.Name = "Mnu_EditSep2";
            this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
            // 
            // Mnu_Period
            // 
            this.Mnu_Period.Name = "Mnu_Period";
            this.Mnu_Period.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.Mnu_Period.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Period.Text = "P&eriod";
            this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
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
            this.Mnu_Source});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_Source
            // 
            this.Mnu_Source.Name = "Mnu_Source";
            this.Mnu_Source.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
            this.Mnu_Source.Size = new System.Drawing.Size(188, 22);
            this.Mnu_Source.Tag = "NOTSECURE";
            this.Mnu_Source.Text = "&Go to Source";
            this.Mnu_Source.Click += new System.EventHandler(this.Mnu_Source_Click);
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
            // 
            // Mnu_Context
            // 
            this.Mnu_Context.Name = "Mnu_Context";
            this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
            // 
            // _Text1_25
            // 
            this._Text1_25.AcceptsReturn = true;
            this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_25.DataChanged = true;
            this._Text1_25.DataField = "jobcst.pftamt";
            this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_25.HasChangeHistory = false;
            this._Text1_25.HasSecurity = false;
            this._Text1_25.HideCaret = false;
            this._Text1_25.IsGridTextBox = false;
            this._Text1_25.KillF7Default = false;
            this._Text1_25.Location = new System.Drawing.Point(452, 72);
            this._Text1_25.MaxLength = 0;
            this._Text1_25.Name = "_Text1_25";
            this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_25.SelectTextOnEnter = true;
            this._Text1_25.Size = new System.Drawing.Size(130, 23);
            this._Text1_25.SuppressMessages = false;
            this._Text1_25.SuppressSelectOnFocus = false;
            this._Text1_25.TabIndex = 30;
            this._Text1_25.Tag = " ";
            this._Text1_25.Text = "Profit Amount";
            this._Text1_25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_25.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_25.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_25.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_24
            // 
            this._Text1_24.AcceptsReturn = true;
            this._Text1_24.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_24.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_24.DataChanged = true;
            this._Text1_24.DataField = "jobcst.ovhamt";
            this._Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_24.HasChangeHistory = false;
            this._Text1_24.HasSecurity = false;
            this._Text1_24.HideCaret = false;
            this._Text1_24.IsGridTextBox = false;
            this._Text1_24.KillF7Default = false;
            this._Text1_24.Location = new System.Drawing.Point(452, 45);
            this._Text1_24.MaxLength = 0;
            this._Text1_24.Name = "_Text1_24";
            this._Text1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_24.SelectTextOnEnter = true;
            this._Text1_24.Size = new System.Drawing.Size(130, 23);
            this._Text1_24.SuppressMessages = false;
            this._Text1_24.SuppressSelectOnFocus = false;
            this._Text1_24.TabIndex = 29;
            this._Text1_24.Tag = " ";
            this._Text1_24.Text = "O/H Amount";
            this._Text1_24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_24.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_24.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_24.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_24.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_12
            // 
            this._Text1_12.AcceptsReturn = true;
            this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_12.DataChanged = true;
            this._Text1_12.DataField = "jobcst.shwamt";
            this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_12.HasChangeHistory = false;
            this._Text1_12.HasSecurity = false;
            this._Text1_12.HideCaret = false;
            this._Text1_12.IsGridTextBox = false;
            this._Text1_12.KillF7Default = false;
            this._Text1_12.Location = new System.Drawing.Point(452, 18);
            this._Text1_12.MaxLength = 0;
            this._Text1_12.Name = "_Text1_12";
            this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_12.SelectTextOnEnter = true;
            this._Text1_12.Size = new System.Drawing.Size(130, 23);
            this._Text1_12.SuppressMessages = false;
            this._Text1_12.SuppressSelectOnFocus = false;
            this._Text1_12.TabIndex = 28;
            this._Text1_12.Tag = " ";
            this._Text1_12.Text = "Shown M/U";
            this._Text1_12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_12.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Check1_2
            // 
            this._Check1_2.AutoSize = true;
            this._Check1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_2.DataChanged = false;
            this._Check1_2.DataField = "jobcst.taxabl";
            this._Check1_2.Enabled = false;
            this._Check1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_2.HasChangeHistory = false;
            this._Check1_2.HasSecurity = false;
            this._Check1_2.Location = new System.Drawing.Point(137, 154);
            this._Check1_2.Name = "_Check1_2";
            this._Check1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_2.Size = new System.Drawing.Size(126, 19);
            this._Check1_2.TabIndex = 27;
            this._Check1_2.Tag = "";
            this._Check1_2.Text = "Subject to sales tax";
            this._Check1_2.UseVisualStyleBackColor = false;
            this._Check1_2.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_2.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_2.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_10
            // 
            this._Text1_10.AcceptsReturn = true;
            this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_10.DataChanged = true;
            this._Text1_10.DataField = "jobcst.acrinv";
            this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_10.HasChangeHistory = false;
            this._Text1_10.HasSecurity = false;
            this._Text1_10.HideCaret = false;
            this._Text1_10.IsGridTextBox = false;
            this._Text1_10.KillF7Default = false;
            this._Text1_10.Location = new System.Drawing.Point(452, 126);
            this._Text1_10.MaxLength = 0;
            this._Text1_10.Name = "_Text1_10";
            this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_10.SelectTextOnEnter = true;
            this._Text1_10.Size = new System.Drawing.Size(130, 23);
            this._Text1_10.SuppressMessages = false;
            this._Text1_10.SuppressSelectOnFocus = false;
            this._Text1_10.TabIndex = 32;
            this._Text1_10.Tag = "";
            this._Text1_10.Text = "Invoice Rec";
            this._Text1_10.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_10.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // Check2
            // 
            this.Check2.AutoSize = true;
            this.Check2.BackColor = System.Drawing.SystemColors.Control;
            this.Check2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Check2.DataChanged = false;
            this.Check2.DataField = "jobcst.active";
            this.Check2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Check2.HasChangeHistory = false;
            this.Check2.HasSecurity = false;
            this.Check2.Location = new System.Drawing.Point(453, 155);
            this.Check2.Name = "Check2";
            this.Check2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Check2.Size = new System.Drawing.Size(115, 19);
            this.Check2.TabIndex = 33;
            this.Check2.Tag = "";
            this.Check2.Text = "Billing in process";
            this.Check2.UseVisualStyleBackColor = false;
            // 
            // _Text1_16
            // 
            this._Text1_16.AcceptsReturn = true;
            this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_16.DataChanged = true;
            this._Text1_16.DataField = "jobcst.blgttl";
            this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_16.HasChangeHistory = false;
            this._Text1_16.HasSecurity = false;
            this._Text1_16.HideCaret = false;
            this._Text1_16.IsGridTextBox = false;
            this._Text1_16.KillF7Default = false;
            this._Text1_16.Location = new System.Drawing.Point(452, 99);
            this._Text1_16.MaxLength = 0;
            this._Text1_16.Name = "_Text1_16";
            this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_16.SelectTextOnEnter = true;
            this._Text1_16.Size = new System.Drawing.Size(130, 23);
            this._Text1_16.SuppressMessages = false;
            this._Text1_16.SuppressSelectOnFocus = false;
            this._Text1_16.TabIndex = 31;
            this._Text1_16.Tag = " ";
            this._Text1_16.Text = "Billing Ttl";
            this._Text1_16.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_16.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_9
            // 
            this._Text1_9.AcceptsReturn = true;
            this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_9.DataChanged = true;
            this._Text1_9.DataField = "jobcst.wrkord";
            this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_9.HasChangeHistory = false;
            this._Text1_9.HasSecurity = false;
            this._Text1_9.HideCaret = false;
            this._Text1_9.IsGridTextBox = false;
            this._Text1_9.KillF7Default = false;
            this._Text1_9.Location = new System.Drawing.Point(122, 114);
            this._Text1_9.MaxLength = 0;
            this._Text1_9.Name = "_Text1_9";
            this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_9.SelectTextOnEnter = true;
            this._Text1_9.Size = new System.Drawing.Size(200, 23);
            this._Text1_9.SuppressMessages = false;
            this._Text1_9.SuppressSelectOnFocus = false;
            this._Text1_9.TabIndex = 3;
            this._Text1_9.Tag = " ";
            this._Text1_9.Text = "Service Order#";
            this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_9.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Check1_1
            // 
            this._Check1_1.AutoSize = true;
            this._Check1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_1.DataChanged = false;
            this._Check1_1.DataField = "jobcst.ovrrde";
            this._Check1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_1.HasChangeHistory = false;
            this._Check1_1.HasSecurity = false;
            this._Check1_1.Location = new System.Drawing.Point(137, 131);
            this._Check1_1.Name = "_Check1_1";
            this._Check1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_1.Size = new System.Drawing.Size(154, 19);
            this._Check1_1.TabIndex = 26;
            this._Check1_1.Tag = "";
            this._Check1_1.Text = "Override Billing Amount";
            this._Check1_1.UseVisualStyleBackColor = false;
            this._Check1_1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_1.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_1.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // Combo5
            // 
            this.Combo5.BackColor = System.Drawing.SystemColors.Window;
            this.Combo5.Cursor = System.Windows.Forms.Cursors.Default;
            this.Combo5.DataChanged = false;
            this.Combo5.DataField = "jobcst.paytyp";
            this.Combo5.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Combo5.DropDownStyleIsDropDown = false;
            this.Combo5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Combo5.HasChangeHistory = false;
            this.Combo5.HasSecurity = false;
            this.Combo5.Location = new System.Drawing.Point(106, 42);
            this.Combo5.Name = "Combo5";
            this.Combo5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Combo5.Size = new System.Drawing.Size(200, 23);
            this.Combo5.TabIndex = 12;
            this.Combo5.Tag = "";
            this.Combo5.Click += new System.EventHandler(this.Combo5_Click);
            this.Combo5.Enter += new System.EventHandler(this.Combo5_Enter);
            this.Combo5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo5_KeyDown);
            this.Combo5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo5_KeyPress);
            this.Combo5.SelectedIndexChanged += new System.EventHandler(this.Combo5_SelectedIndexChanged);
            // 
            // Combo4
            // 
            this.Combo4.BackColor = System.Drawing.SystemColors.Window;
            this.Combo4.Cursor = System.Windows.Forms.Cursors.Default;
            this.Combo4.DataChanged = false;
            this.Combo4.DataField = "jobcst.csttyp";
            this.Combo4.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Combo4.DropDownStyleIsDropDown = false;
            this.Combo4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Combo4.HasChangeHistory = false;
            this.Combo4.HasSecurity = false;
            this.Combo4.Location = new System.Drawing.Point(468, 178);
            this.Combo4.Name = "Combo4";
            this.Combo4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Combo4.Size = new System.Drawing.Size(200, 23);
            this.Combo4.TabIndex = 9;
            this.Combo4.Tag = "";
            this.Combo4.Click += new System.EventHandler(this.Combo4_Click);
            this.Combo4.Enter += new System.EventHandler(this.Combo4_Enter);
            this.Combo4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo4_KeyDown);
            this.Combo4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo4_KeyPress);
            this.Combo4.SelectedIndexChanged += new System.EventHandler(this.Combo4_SelectedIndexChanged);
            // 
            // Combo3
            // 
            this.Combo3.BackColor = System.Drawing.SystemColors.Window;
            this.Combo3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Combo3.DataChanged = false;
            this.Combo3.DataField = "jobcst.eqpunt";
            this.Combo3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Combo3.DropDownStyleIsDropDown = false;
            this.Combo3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Combo3.HasChangeHistory = false;
            this.Combo3.HasSecurity = false;
            this.Combo3.Location = new System.Drawing.Point(452, 123);
            this.Combo3.Name = "Combo3";
            this.Combo3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Combo3.Size = new System.Drawing.Size(200, 23);
            this.Combo3.TabIndex = 20;
            this.Combo3.Tag = "";
            this.Combo3.Click += new System.EventHandler(this.Combo3_Click);
            this.Combo3.Enter += new System.EventHandler(this.Combo3_Enter);
            this.Combo3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo3_KeyDown);
            this.Combo3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo3_KeyPress);
            this.Combo3.SelectedIndexChanged += new System.EventHandler(this.Combo3_SelectedIndexChanged);
            // 
            // Combo2
            // 
            this.Combo2.BackColor = System.Drawing.SystemColors.Window;
            this.Combo2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Combo2.DataChanged = false;
            this.Combo2.DataField = "jobcst.eqptyp";
            this.Combo2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Combo2.DropDownStyleIsDropDown = false;
            this.Combo2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Combo2.HasChangeHistory = false;
            this.Combo2.HasSecurity = false;
            this.Combo2.Location = new System.Drawing.Point(452, 96);
            this.Combo2.Name = "Combo2";
            this.Combo2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Combo2.Size = new System.Drawing.Size(200, 23);
            this.Combo2.TabIndex = 19;
            this.Combo2.Tag = "";
            this.Combo2.Click += new System.EventHandler(this.Combo2_Click);
            this.Combo2.Enter += new System.EventHandler(this.Combo2_Enter);
            this.Combo2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo2_KeyDown);
            this.Combo2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo2_KeyPress);
            this.Combo2.SelectedIndexChanged += new System.EventHandler(this.Combo2_SelectedIndexChanged);
            // 
            // _Text1_26
            // 
            this._Text1_26.AcceptsReturn = true;
            this._Text1_26.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_26.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_26.DataChanged = true;
            this._Text1_26.DataField = "jobcst.grswge";
            this._Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_26.HasChangeHistory = false;
            this._Text1_26.HasSecurity = false;
            this._Text1_26.HideCaret = false;
            this._Text1_26.IsGridTextBox = false;
            this._Text1_26.KillF7Default = false;
            this._Text1_26.Location = new System.Drawing.Point(106, 150);
            this._Text1_26.MaxLength = 0;
            this._Text1_26.Name = "_Text1_26";
            this._Text1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_26.SelectTextOnEnter = true;
            this._Text1_26.Size = new System.Drawing.Size(200, 23);
            this._Text1_26.SuppressMessages = false;
            this._Text1_26.SuppressSelectOnFocus = false;
            this._Text1_26.TabIndex = 16;
            this._Text1_26.Tag = " ";
            this._Text1_26.Text = "Gross Wage";
            this._Text1_26.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_26.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_26.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_26.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_26.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_26.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_26.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // Combo1
            // 
            this.Combo1.BackColor = System.Drawing.SystemColors.Window;
            this.Combo1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Combo1.DataChanged = false;
            this.Combo1.DataField = "jobcst.blgunt";
            this.Combo1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Combo1.DropDownStyleIsDropDown = false;
            this.Combo1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Combo1.HasChangeHistory = false;
            this.Combo1.HasSecurity = false;
            this.Combo1.Location = new System.Drawing.Point(136, 44);
            this.Combo1.Name = "Combo1";
            this.Combo1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Combo1.Size = new System.Drawing.Size(150, 23);
            this.Combo1.TabIndex = 23;
            this.Combo1.Tag = "";
            this.Combo1.Click += new System.EventHandler(this.combo1_Click);
            this.Combo1.Enter += new System.EventHandler(this.Combo1_Enter);
            this.Combo1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo1_KeyDown);
            this.Combo1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
            this.Combo1.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
            // 
            // _Text1_23
            // 
            this._Text1_23.AcceptsReturn = true;
            this._Text1_23.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_23.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_23.DataChanged = true;
            this._Text1_23.DataField = "jobcst.eqpqty";
            this._Text1_23.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_23.HasChangeHistory = false;
            this._Text1_23.HasSecurity = false;
            this._Text1_23.HideCaret = false;
            this._Text1_23.IsGridTextBox = false;
            this._Text1_23.KillF7Default = false;
            this._Text1_23.Location = new System.Drawing.Point(452, 150);
            this._Text1_23.MaxLength = 0;
            this._Text1_23.Name = "_Text1_23";
            this._Text1_23.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_23.SelectTextOnEnter = true;
            this._Text1_23.Size = new System.Drawing.Size(200, 23);
            this._Text1_23.SuppressMessages = false;
            this._Text1_23.SuppressSelectOnFocus = false;
            this._Text1_23.TabIndex = 21;
            this._Text1_23.Tag = " ";
            this._Text1_23.Text = "Quantity";
            this._Text1_23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_23.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_23.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_23.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_23.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_23.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_22
            // 
            this._Text1_22.AcceptsReturn = true;
            this._Text1_22.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_22.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_22.DataChanged = true;
            this._Text1_22.DataField = "jobcst.usrnme";
            this._Text1_22.Enabled = false;
            this._Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_22.HasChangeHistory = false;
            this._Text1_22.HasSecurity = false;
            this._Text1_22.HideCaret = false;
            this._Text1_22.IsGridTextBox = false;
            this._Text1_22.KillF7Default = false;
            this._Text1_22.Location = new System.Drawing.Point(270, 0);
            this._Text1_22.MaxLength = 0;
            this._Text1_22.Name = "_Text1_22";
            this._Text1_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_22.SelectTextOnEnter = true;
            this._Text1_22.Size = new System.Drawing.Size(100, 23);
            this._Text1_22.SuppressMessages = false;
            this._Text1_22.SuppressSelectOnFocus = false;
            this._Text1_22.TabIndex = 68;
            this._Text1_22.TabStop = false;
            this._Text1_22.Tag = "";
            this._Text1_22.Text = "User";
            this._Text1_22.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_22.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_22.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_22.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_22.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_21
            // 
            this._Text1_21.AcceptsReturn = true;
            this._Text1_21.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_21.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_21.DataChanged = true;
            this._Text1_21.DataField = "jobcst.status";
            this._Text1_21.Enabled = false;
            this._Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_21.HasChangeHistory = false;
            this._Text1_21.HasSecurity = false;
            this._Text1_21.HideCaret = false;
            this._Text1_21.IsGridTextBox = false;
            this._Text1_21.KillF7Default = false;
            this._Text1_21.Location = new System.Drawing.Point(468, 60);
            this._Text1_21.MaxLength = 0;
            this._Text1_21.Name = "_Text1_21";
            this._Text1_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_21.SelectTextOnEnter = true;
            this._Text1_21.Size = new System.Drawing.Size(200, 23);
            this._Text1_21.SuppressMessages = false;
            this._Text1_21.SuppressSelectOnFocus = false;
            this._Text1_21.TabIndex = 7;
            this._Text1_21.TabStop = false;
            this._Text1_21.Tag = " ";
            this._Text1_21.Text = "Status";
            this._Text1_21.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_21.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_21.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_21.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_21.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_14
            // 
            this._Text1_14.AcceptsReturn = true;
            this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_14.DataChanged = true;
            this._Text1_14.DataField = "jobcst.srcnum";
            this._Text1_14.Enabled = false;
            this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_14.HasChangeHistory = false;
            this._Text1_14.HasSecurity = false;
            this._Text1_14.HideCaret = false;
            this._Text1_14.IsGridTextBox = false;
            this._Text1_14.KillF7Default = false;
            this._Text1_14.Location = new System.Drawing.Point(631, 0);
            this._Text1_14.MaxLength = 0;
            this._Text1_14.Name = "_Text1_14";
            this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_14.SelectTextOnEnter = true;
            this._Text1_14.Size = new System.Drawing.Size(100, 23);
            this._Text1_14.SuppressMessages = false;
            this._Text1_14.SuppressSelectOnFocus = false;
            this._Text1_14.TabIndex = 63;
            this._Text1_14.TabStop = false;
            this._Text1_14.Tag = "";
            this._Text1_14.Text = "Source";
            this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_14.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _BllStatus_1
            // 
            this._BllStatus_1.BackColor = System.Drawing.SystemColors.Window;
            this._BllStatus_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._BllStatus_1.DataChanged = false;
            this._BllStatus_1.DataField = "jobcst.bllsts";
            this._BllStatus_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._BllStatus_1.DropDownStyleIsDropDown = false;
            this._BllStatus_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._BllStatus_1.HasChangeHistory = false;
            this._BllStatus_1.HasSecurity = false;
            this._BllStatus_1.Location = new System.Drawing.Point(136, 17);
            this._BllStatus_1.Name = "_BllStatus_1";
            this._BllStatus_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._BllStatus_1.Size = new System.Drawing.Size(150, 23);
            this._BllStatus_1.TabIndex = 22;
            this._BllStatus_1.Tag = "";
            this._BllStatus_1.Enter += new System.EventHandler(this.BllStatus_Enter);
            this._BllStatus_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BllStatus_KeyDown);
            this._BllStatus_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BllStatus_KeyPress);
            this._BllStatus_1.SelectedIndexChanged += new System.EventHandler(this.BllStatus_SelectedIndexChanged);
            // 
            // _Text1_11
            // 
            this._Text1_11.AcceptsReturn = true;
            this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_11.DataChanged = true;
            this._Text1_11.DataField = "jobcst.eqpnum";
            this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_11.HasChangeHistory = false;
            this._Text1_11.HasSecurity = false;
            this._Text1_11.HideCaret = false;
            this._Text1_11.IsGridTextBox = false;
            this._Text1_11.KillF7Default = false;
            this._Text1_11.Location = new System.Drawing.Point(452, 69);
            this._Text1_11.MaxLength = 0;
            this._Text1_11.Name = "_Text1_11";
            this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_11.SelectTextOnEnter = true;
            this._Text1_11.Size = new System.Drawing.Size(200, 23);
            this._Text1_11.SuppressMessages = false;
            this._Text1_11.SuppressSelectOnFocus = false;
            this._Text1_11.TabIndex = 18;
            this._Text1_11.Tag = " ";
            this._Text1_11.Text = "Equipment";
            this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_11.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "jobcst.pieces";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HasSecurity = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(106, 123);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(200, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 15;
            this._Text1_6.Tag = " ";
            this._Text1_6.Text = "Pieces";
            this._Text1_6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "jobcst.jobnum";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(122, 60);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(200, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 1;
            this._Text1_7.Tag = " ";
            this._Text1_7.Text = "Job#";
            this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_39
            // 
            this._Text1_39.AcceptsReturn = true;
            this._Text1_39.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_39.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_39.DataChanged = true;
            this._Text1_39.DataField = "jobcst.cstcde";
            this._Text1_39.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_39.HasChangeHistory = false;
            this._Text1_39.HasSecurity = false;
            this._Text1_39.HideCaret = false;
            this._Text1_39.IsGridTextBox = false;
            this._Text1_39.KillF7Default = false;
            this._Text1_39.Location = new System.Drawing.Point(468, 151);
            this._Text1_39.MaxLength = 0;
            this._Text1_39.Name = "_Text1_39";
            this._Text1_39.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_39.SelectTextOnEnter = true;
            this._Text1_39.Size = new System.Drawing.Size(200, 23);
            this._Text1_39.SuppressMessages = false;
            this._Text1_39.SuppressSelectOnFocus = false;
            this._Text1_39.TabIndex = 8;
            this._Text1_39.Tag = " ";
            this._Text1_39.Text = "Cost Code";
            this._Text1_39.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_39.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_39.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_39.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_39.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_39.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_38
            // 
            this._Text1_38.AcceptsReturn = true;
            this._Text1_38.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_38.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_38.DataChanged = true;
            this._Text1_38.DataField = "jobcst.empnum";
            this._Text1_38.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_38.HasChangeHistory = false;
            this._Text1_38.HasSecurity = false;
            this._Text1_38.HideCaret = false;
            this._Text1_38.IsGridTextBox = false;
            this._Text1_38.KillF7Default = false;
            this._Text1_38.Location = new System.Drawing.Point(106, 15);
            this._Text1_38.MaxLength = 0;
            this._Text1_38.Name = "_Text1_38";
            this._Text1_38.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_38.SelectTextOnEnter = true;
            this._Text1_38.Size = new System.Drawing.Size(200, 23);
            this._Text1_38.SuppressMessages = false;
            this._Text1_38.SuppressSelectOnFocus = false;
            this._Text1_38.TabIndex = 11;
            this._Text1_38.Tag = " ";
            this._Text1_38.Text = "Employee";
            this._Text1_38.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_38.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_38.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_38.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_38.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_38.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_99
            // 
            this._Text1_99.AcceptsReturn = true;
            this._Text1_99.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_99.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_99.DataChanged = true;
            this._Text1_99.DataField = "jobcst.ntetxt";
            this._Text1_99.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_99.HasChangeHistory = false;
            this._Text1_99.HasSecurity = false;
            this._Text1_99.HideCaret = false;
            this._Text1_99.IsGridTextBox = false;
            this._Text1_99.KillF7Default = false;
            this._Text1_99.Location = new System.Drawing.Point(365, 66);
            this._Text1_99.MaxLength = 0;
            this._Text1_99.Multiline = true;
            this._Text1_99.Name = "_Text1_99";
            this._Text1_99.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_99.SelectTextOnEnter = true;
            this._Text1_99.Size = new System.Drawing.Size(41, 17);
            this._Text1_99.SuppressMessages = false;
            this._Text1_99.SuppressSelectOnFocus = false;
            this._Text1_99.TabIndex = 58;
            this._Text1_99.Tag = "ND";
            this._Text1_99.Text = "Notes (Invisible)";
            this._Text1_99.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_99.Visible = false;
            this._Text1_99.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_99.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_99.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_99.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_99.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_36
            // 
            this._Text1_36.AcceptsReturn = true;
            this._Text1_36.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_36.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_36.DataChanged = true;
            this._Text1_36.DataField = "jobcst.csthrs";
            this._Text1_36.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_36.HasChangeHistory = false;
            this._Text1_36.HasSecurity = false;
            this._Text1_36.HideCaret = false;
            this._Text1_36.IsGridTextBox = false;
            this._Text1_36.KillF7Default = false;
            this._Text1_36.Location = new System.Drawing.Point(106, 96);
            this._Text1_36.MaxLength = 0;
            this._Text1_36.Name = "_Text1_36";
            this._Text1_36.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_36.SelectTextOnEnter = true;
            this._Text1_36.Size = new System.Drawing.Size(200, 23);
            this._Text1_36.SuppressMessages = false;
            this._Text1_36.SuppressSelectOnFocus = false;
            this._Text1_36.TabIndex = 14;
            this._Text1_36.Tag = " ";
            this._Text1_36.Text = "Hours";
            this._Text1_36.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_36.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_36.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_36.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_36.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_36.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_36.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_20
            // 
            this._Text1_20.AcceptsReturn = true;
            this._Text1_20.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_20.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_20.DataChanged = true;
            this._Text1_20.DataField = "jobcst.blgqty";
            this._Text1_20.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_20.HasChangeHistory = false;
            this._Text1_20.HasSecurity = false;
            this._Text1_20.HideCaret = false;
            this._Text1_20.IsGridTextBox = false;
            this._Text1_20.KillF7Default = false;
            this._Text1_20.Location = new System.Drawing.Point(136, 72);
            this._Text1_20.MaxLength = 0;
            this._Text1_20.Name = "_Text1_20";
            this._Text1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_20.SelectTextOnEnter = true;
            this._Text1_20.Size = new System.Drawing.Size(150, 23);
            this._Text1_20.SuppressMessages = false;
            this._Text1_20.SuppressSelectOnFocus = false;
            this._Text1_20.TabIndex = 24;
            this._Text1_20.Tag = " ";
            this._Text1_20.Text = "Billing Quant";
            this._Text1_20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_20.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_20.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_20.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_20.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_20.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_19
            // 
            this._Text1_19.AcceptsReturn = true;
            this._Text1_19.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_19.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_19.DataChanged = true;
            this._Text1_19.DataField = "jobcst.lgrrec";
            this._Text1_19.Enabled = false;
            this._Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_19.HasChangeHistory = false;
            this._Text1_19.HasSecurity = false;
            this._Text1_19.HideCaret = false;
            this._Text1_19.IsGridTextBox = false;
            this._Text1_19.KillF7Default = false;
            this._Text1_19.Location = new System.Drawing.Point(631, 27);
            this._Text1_19.MaxLength = 0;
            this._Text1_19.Name = "_Text1_19";
            this._Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_19.SelectTextOnEnter = true;
            this._Text1_19.Size = new System.Drawing.Size(100, 23);
            this._Text1_19.SuppressMessages = false;
            this._Text1_19.SuppressSelectOnFocus = false;
            this._Text1_19.TabIndex = 36;
            this._Text1_19.TabStop = false;
            this._Text1_19.Tag = "";
            this._Text1_19.Text = "Ledger Rec#";
            this._Text1_19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_19.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_19.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_19.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_19.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_18
            // 
            this._Text1_18.AcceptsReturn = true;
            this._Text1_18.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_18.DataChanged = true;
            this._Text1_18.DataField = "jobcst.blgamt";
            this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_18.HasChangeHistory = false;
            this._Text1_18.HasSecurity = false;
            this._Text1_18.HideCaret = false;
            this._Text1_18.IsGridTextBox = false;
            this._Text1_18.KillF7Default = false;
            this._Text1_18.Location = new System.Drawing.Point(136, 99);
            this._Text1_18.MaxLength = 0;
            this._Text1_18.Name = "_Text1_18";
            this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_18.SelectTextOnEnter = true;
            this._Text1_18.Size = new System.Drawing.Size(150, 23);
            this._Text1_18.SuppressMessages = false;
            this._Text1_18.SuppressSelectOnFocus = false;
            this._Text1_18.TabIndex = 25;
            this._Text1_18.Tag = " ";
            this._Text1_18.Text = "Billing Amount";
            this._Text1_18.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_18.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_18.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_18.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_17
            // 
            this._Text1_17.AcceptsReturn = true;
            this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_17.DataChanged = true;
            this._Text1_17.DataField = "jobcst.cstamt";
            this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_17.HasChangeHistory = false;
            this._Text1_17.HasSecurity = false;
            this._Text1_17.HideCaret = false;
            this._Text1_17.IsGridTextBox = false;
            this._Text1_17.KillF7Default = false;
            this._Text1_17.Location = new System.Drawing.Point(468, 205);
            this._Text1_17.MaxLength = 0;
            this._Text1_17.Name = "_Text1_17";
            this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_17.SelectTextOnEnter = true;
            this._Text1_17.Size = new System.Drawing.Size(200, 23);
            this._Text1_17.SuppressMessages = false;
            this._Text1_17.SuppressSelectOnFocus = false;
            this._Text1_17.TabIndex = 10;
            this._Text1_17.Tag = " ";
            this._Text1_17.Text = "Cost Amount";
            this._Text1_17.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_17.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_15
            // 
            this._Text1_15.AcceptsReturn = true;
            this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_15.DataChanged = true;
            this._Text1_15.DataField = "jobcst.payrec";
            this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_15.HasChangeHistory = false;
            this._Text1_15.HasSecurity = false;
            this._Text1_15.HideCaret = false;
            this._Text1_15.IsGridTextBox = false;
            this._Text1_15.KillF7Default = false;
            this._Text1_15.Location = new System.Drawing.Point(106, 69);
            this._Text1_15.MaxLength = 0;
            this._Text1_15.Name = "_Text1_15";
            this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_15.SelectTextOnEnter = true;
            this._Text1_15.Size = new System.Drawing.Size(200, 23);
            this._Text1_15.SuppressMessages = false;
            this._Text1_15.SuppressSelectOnFocus = false;
            this._Text1_15.TabIndex = 13;
            this._Text1_15.Tag = " ";
            this._Text1_15.Text = "Pay Record";
            this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_15.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_13
            // 
            this._Text1_13.AcceptsReturn = true;
            this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_13.DataChanged = true;
            this._Text1_13.DataField = "jobcst.phsnum";
            this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_13.HasChangeHistory = false;
            this._Text1_13.HasSecurity = false;
            this._Text1_13.HideCaret = false;
            this._Text1_13.IsGridTextBox = false;
            this._Text1_13.KillF7Default = false;
            this._Text1_13.Location = new System.Drawing.Point(122, 87);
            this._Text1_13.MaxLength = 0;
            this._Text1_13.Name = "_Text1_13";
            this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_13.SelectTextOnEnter = true;
            this._Text1_13.Size = new System.Drawing.Size(200, 23);
            this._Text1_13.SuppressMessages = false;
            this._Text1_13.SuppressSelectOnFocus = false;
            this._Text1_13.TabIndex = 2;
            this._Text1_13.Tag = " ";
            this._Text1_13.Text = "Phase";
            this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_13.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_13.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_13.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_8
            // 
            this._Text1_8.AcceptsReturn = true;
            this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_8.DataChanged = true;
            this._Text1_8.DataField = "jobcst.vndnum";
            this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HasSecurity = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new System.Drawing.Point(452, 15);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new System.Drawing.Size(200, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 17;
            this._Text1_8.Tag = " ";
            this._Text1_8.Text = "Vendor";
            this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_8.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "jobcst.trndte";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(122, 151);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(200, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 4;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "Date";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "jobcst.dscrpt";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(122, 178);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(200, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 5;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "Description";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "jobcst.trnnum";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(122, 205);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(200, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 6;
            this._Text1_1.Tag = " ";
            this._Text1_1.Text = "Transaction#";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_4
            // 
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = true;
            this._Text1_4.DataField = "jobcst.entdte";
            this._Text1_4.Enabled = false;
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HasSecurity = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(90, 0);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(100, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 34;
            this._Text1_4.TabStop = false;
            this._Text1_4.Tag = "";
            this._Text1_4.Text = "Entry Date";
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_27
            // 
            this._Text1_27.AcceptsReturn = true;
            this._Text1_27.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_27.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_27.DataChanged = true;
            this._Text1_27.DataField = "mscfld.postpr";
            this._Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_27.HasChangeHistory = false;
            this._Text1_27.HasSecurity = false;
            this._Text1_27.HideCaret = false;
            this._Text1_27.IsGridTextBox = false;
            this._Text1_27.KillF7Default = false;
            this._Text1_27.Location = new System.Drawing.Point(450, 0);
            this._Text1_27.MaxLength = 0;
            this._Text1_27.Name = "_Text1_27";
            this._Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_27.SelectTextOnEnter = true;
            this._Text1_27.Size = new System.Drawing.Size(100, 23);
            this._Text1_27.SuppressMessages = false;
            this._Text1_27.SuppressSelectOnFocus = false;
            this._Text1_27.TabIndex = 35;
            this._Text1_27.TabStop = false;
            this._Text1_27.Tag = "";
            this._Text1_27.Text = "Period";
            this._Text1_27.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_27.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_27.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_27.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_27.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "jobcst.recnum";
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(74, 60);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(30, 23);
            this._Text1_0.SuppressMessages = false;
            this._Text1_0.SuppressSelectOnFocus = false;
            this._Text1_0.TabIndex = 0;
            this._Text1_0.Tag = "ND";
            this._Text1_0.Text = "Record#";
            this._Text1_0.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
            this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_0.TextChanged += new System.EventHandler(this.Text1_TextChanged);
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 544);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(746, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 80;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(731, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Margin = new System.Windows.Forms.Padding(4);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(746, 27);
            this.mbToolBar1.TabIndex = 81;
            this.mbToolBar1.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._Text1_4);
            this.panel1.Controls.Add(this._Text1_22);
            this.panel1.Controls.Add(this._Text1_27);
            this.panel1.Controls.Add(this._Text1_14);
            this.panel1.Controls.Add(this._Text1_19);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 462);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(746, 54);
            this.panel1.TabIndex = 82;
            // 
            // pnlOptionButtons
            // 
            this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
            this.pnlOptionButtons.Controls.Add(this._Text1_29);
            this.pnlOptionButtons.Controls.Add(this._Text1_5);
            this.pnlOptionButtons.Controls.Add(this._Btn_View_0);
            this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOptionButtons.Location = new System.Drawing.Point(0, 516);
            this.pnlOptionButtons.Name = "pnlOptionButtons";
            this.pnlOptionButtons.Size = new System.Drawing.Size(746, 28);
            this.pnlOptionButtons.TabIndex = 83;
            // 
            // _Text1_29
            // 
            this._Text1_29.AcceptsReturn = true;
            this._Text1_29.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_29.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_29.DataChanged = true;
            this._Text1_29.DataField = "jobcst.postyr";
            this._Text1_29.Enabled = false;
            this._Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_29.HasChangeHistory = false;
            this._Text1_29.HasSecurity = false;
            this._Text1_29.HideCaret = false;
            this._Text1_29.IsGridTextBox = false;
            this._Text1_29.KillF7Default = false;
            this._Text1_29.Location = new System.Drawing.Point(150, 4);
            this._Text1_29.MaxLength = 0;
            this._Text1_29.Name = "_Text1_29";
            this._Text1_29.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_29.SelectTextOnEnter = true;
            this._Text1_29.Size = new System.Drawing.Size(48, 23);
            this._Text1_29.SuppressMessages = false;
            this._Text1_29.SuppressSelectOnFocus = false;
            this._Text1_29.TabIndex = 96;
            this._Text1_29.TabStop = false;
            this._Text1_29.Tag = "ND";
            this._Text1_29.Text = "Year";
            this._Text1_29.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_29.Visible = false;
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = true;
            this._Text1_5.DataField = "jobcst.actprd";
            this._Text1_5.Enabled = false;
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(113, 4);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(32, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 95;
            this._Text1_5.TabStop = false;
            this._Text1_5.Tag = "ND";
            this._Text1_5.Text = "Period";
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Visible = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.ItemSize = new System.Drawing.Size(61, 22);
            this.tabControl1.Location = new System.Drawing.Point(12, 239);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(722, 215);
            this.tabControl1.TabIndex = 11;
            this.tabControl1.TabStop = false;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel2);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(714, 185);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Employee / Vendor / Equipment";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this._Text1_23);
            this.panel2.Controls.Add(this._Text1_26);
            this.panel2.Controls.Add(this.Combo3);
            this.panel2.Controls.Add(this.Combo2);
            this.panel2.Controls.Add(this._Text1_15);
            this.panel2.Controls.Add(this._Text1_11);
            this.panel2.Controls.Add(this._Text1_6);
            this.panel2.Controls.Add(this._Text1_36);
            this.panel2.Controls.Add(this.Combo5);
            this.panel2.Controls.Add(this._Text1_38);
            this.panel2.Controls.Add(this._Text1_8);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(714, 185);
            this.panel2.TabIndex = 0;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel3);
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(714, 185);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Time and Materials Billing";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.Control;
            this.panel3.Controls.Add(this._Text1_16);
            this.panel3.Controls.Add(this._Text1_25);
            this.panel3.Controls.Add(this._BllStatus_1);
            this.panel3.Controls.Add(this._Text1_24);
            this.panel3.Controls.Add(this._Check1_1);
            this.panel3.Controls.Add(this._Text1_12);
            this.panel3.Controls.Add(this._Check1_2);
            this.panel3.Controls.Add(this._Text1_18);
            this.panel3.Controls.Add(this.Check2);
            this.panel3.Controls.Add(this._Text1_20);
            this.panel3.Controls.Add(this.Combo1);
            this.panel3.Controls.Add(this._Text1_10);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(714, 185);
            this.panel3.TabIndex = 0;
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(487, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 184;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // Frm6_3
            // 
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(746, 566);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlOptionButtons);
            this.Controls.Add(this._Text1_7);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.Cmb_Lst);
            this.Controls.Add(this._Btn_Find_0);
            this.Controls.Add(this._Text1_21);
            this.Controls.Add(this._Text1_99);
            this.Controls.Add(this._Text1_17);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this._Text1_13);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this.Combo4);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Text1_39);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this._Text1_9);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ForeColor = System.Drawing.SystemColors.ControlText;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpContextID = 6008;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(37, 94);
            this.Name = "Frm6_3";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm6_3";
            this.Text = "6-3 Job Costs";
            this.Activated += new System.EventHandler(this.Frm6_3_Activated);
            this.Closed += new System.EventHandler(this.Frm6_3_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm6_3_FormClosing);
            this.Load += new System.EventHandler(this.Frm6_3_Load);
            this.Shown += new System.EventHandler(this.Frm6_3_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm6_3_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm6_3_KeyPress);
            this.Resize += new System.EventHandler(this.Frm6_3_Resize);
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.pnlOptionButtons.ResumeLayout(false);
            this.pnlOptionButtons.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
