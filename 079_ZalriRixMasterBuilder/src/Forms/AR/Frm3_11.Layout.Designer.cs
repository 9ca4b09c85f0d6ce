namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_11 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm3_11));
            System.Drawing.StringFormat stringFormat9 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat10 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat11 = new System.Drawing.StringFormat();
            System.Drawing.StringFormat stringFormat12 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(components);
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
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
            this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Calculate = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_OptSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ManfactDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Post = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ThisInv = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_OtherInv = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Costs = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_JobCost = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Equipment = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this._Check1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._ConTyp_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this._ConTyp_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this._Text1_20 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_24 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_26 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_19 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_21 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_28 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_30 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_25 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.pnlFooter = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.Frame_Total_Canada = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._Text1_48 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_47 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_46 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_45 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_44 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_41 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_40 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_42 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
            this.MainMenu1.SuspendLayout();
            this.Frame_Total.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.pnlFooter.SuspendLayout();
            this.Frame_Total_Canada.SuspendLayout();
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
            this._Btn_Gtx_1.Location = new System.Drawing.Point(370, 233);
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
            this._Btn_Find_0.DrawMode = ((VBRUN.DrawModeConstants)(0));
            this._Btn_Find_0.DrawStyle = ((VBRUN.DrawStyleConstants)(0));
            this._Btn_Find_0.DrawWidth = 1;
            this._Btn_Find_0.FillColor = System.Drawing.Color.Empty;
            this._Btn_Find_0.FillStyle = ((VBRUN.FillStyleConstants)(0));
            this._Btn_Find_0.Location = new System.Drawing.Point(31, 73);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
            this._Btn_Find_0.TabIndex = 55;
            this._Btn_Find_0.TabStop = false;
            stringFormat9.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat9.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            stringFormat9.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat9.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat9.Trimming = System.Drawing.StringTrimming.None;
            this._Btn_Find_0.TextWidthStringFormat = stringFormat9;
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
            this._Btn_Sht_0.Image = ((System.Drawing.Image)(ZalriRix.MasterBuilder.Properties.Resources.Shortcut));
            this._Btn_Sht_0.Location = new System.Drawing.Point(41, 73);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 34;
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
            this._Btn_Wnd_0.Location = new System.Drawing.Point(3, 73);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 33;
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
            this.Mnu_Post,
            this.Mnu_Costs,
            this.Mnu_Help,
            this.Mnu_PopUp});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(934, 24);
            this.MainMenu1.TabIndex = 58;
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
            this.Mnu_New.ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control;
            this.Mnu_New.Size = new System.Drawing.Size(146, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
            this.Mnu_Save.Size = new System.Drawing.Size(146, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // Mnu_Recall
            // 
            this.Mnu_Recall.Name = "Mnu_Recall";
            this.Mnu_Recall.ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control;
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
            this.Mnu_Find.ShortcutKeys = System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control;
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
            this.Mnu_Print.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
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
            this.Mnu_Delete,
            this.Mnu_Copy,
            this.Mnu_Paste,
            this.Mnu_EditSep,
            this.Mnu_Notes,
            this.Mnu_Attachments,
            this.Mnu_EditSep2,
            this.Mnu_Period,
            this.Mnu_Undo});
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Delete
            // 
            this.Mnu_Delete.Name = "Mnu_Delete";
            this.Mnu_Delete.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Delete.Text = "&Delete Record";
            this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
            // 
            // Mnu_Copy
            // 
            this.Mnu_Copy.Name = "Mnu_Copy";
            this.Mnu_Copy.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Copy.Text = "&Copy Record";
            this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
            // 
            // Mnu_Paste
            // 
            this.Mnu_Paste.Name = "Mnu_Paste";
            this.Mnu_Paste.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Paste.Text = "&Paste Record";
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
            this.Mnu_Notes.Text = "Record &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_Attachments
            // 
            this.Mnu_Attachments.Name = "Mnu_Attachments";
            this.Mnu_Attachments.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Attachments.Text = "&Attachments";
            this.Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
            // 
            // Mnu_EditSep2
            // 
            this.Mnu_EditSep2.Name = "Mnu_EditSep2";
            this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
            // 
            // Mnu_Period
            // 
            this.Mnu_Period.Name = "Mnu_Period";
            this.Mnu_Period.ShortcutKeys = System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control;
            this.Mnu_Period.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Period.Text = "P&eriod";
            this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control;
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
            this.Mnu_OptSep,
            this.Mnu_ManfactDetails});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_Calculate
            // 
            this.Mnu_Calculate.Name = "Mnu_Calculate";
            this.Mnu_Calculate.Size = new System.Drawing.Size(184, 22);
            this.Mnu_Calculate.Tag = "NOTSECURE";
            this.Mnu_Calculate.Text = "&Calculate";
            this.Mnu_Calculate.Click += new System.EventHandler(this.Mnu_Calculate_Click);
            // 
            // Mnu_OptSep
            // 
            this.Mnu_OptSep.Name = "Mnu_OptSep";
            this.Mnu_OptSep.Size = new System.Drawing.Size(181, 6);
            // 
            // Mnu_ManfactDetails
            // 
            this.Mnu_ManfactDetails.Name = "Mnu_ManfactDetails";
            this.Mnu_ManfactDetails.Size = new System.Drawing.Size(184, 22);
            this.Mnu_ManfactDetails.Tag = "NOTSECURE";
            this.Mnu_ManfactDetails.Text = "&Manufacturer Details";
            this.Mnu_ManfactDetails.Click += new System.EventHandler(this.Mnu_ManfactDetails_Click);
            // 
            // Mnu_Post
            // 
            this.Mnu_Post.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Post.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ThisInv,
            this.Mnu_OtherInv});
            this.Mnu_Post.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Post.Name = "Mnu_Post";
            this.Mnu_Post.Size = new System.Drawing.Size(42, 20);
            this.Mnu_Post.Tag = "mscfld.31100a";
            this.Mnu_Post.Text = "&Post";
            // 
            // Mnu_ThisInv
            // 
            this.Mnu_ThisInv.Name = "Mnu_ThisInv";
            this.Mnu_ThisInv.Size = new System.Drawing.Size(164, 22);
            this.Mnu_ThisInv.Tag = "mscfld.31100A";
            this.Mnu_ThisInv.Text = "&This Invoice Only";
            this.Mnu_ThisInv.Click += new System.EventHandler(this.Mnu_ThisInv_Click);
            // 
            // Mnu_OtherInv
            // 
            this.Mnu_OtherInv.Name = "Mnu_OtherInv";
            this.Mnu_OtherInv.Size = new System.Drawing.Size(164, 22);
            this.Mnu_OtherInv.Tag = "mscfld.31100b";
            this.Mnu_OtherInv.Text = "&Multiple Invoices";
            this.Mnu_OtherInv.Click += new System.EventHandler(this.Mnu_OtherInv_Click);
            // 
            // Mnu_Costs
            // 
            this.Mnu_Costs.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Costs.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_JobCost,
            this.Mnu_Equipment});
            this.Mnu_Costs.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Costs.Name = "Mnu_Costs";
            this.Mnu_Costs.Size = new System.Drawing.Size(48, 20);
            this.Mnu_Costs.Text = "&Costs";
            // 
            // Mnu_JobCost
            // 
            this.Mnu_JobCost.Name = "Mnu_JobCost";
            this.Mnu_JobCost.ShortcutKeys = System.Windows.Forms.Keys.J | System.Windows.Forms.Keys.Control;
            this.Mnu_JobCost.Size = new System.Drawing.Size(204, 22);
            this.Mnu_JobCost.Text = "&Job Costs";
            this.Mnu_JobCost.Click += new System.EventHandler(this.Mnu_JobCost_Click);
            // 
            // Mnu_Equipment
            // 
            this.Mnu_Equipment.Name = "Mnu_Equipment";
            this.Mnu_Equipment.ShortcutKeys = System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Control;
            this.Mnu_Equipment.Size = new System.Drawing.Size(204, 22);
            this.Mnu_Equipment.Text = "E&quipment Costs";
            this.Mnu_Equipment.Click += new System.EventHandler(this.Mnu_Equipment_Click);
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
            this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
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
            this.Text2.Location = new System.Drawing.Point(120, 233);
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
            this.Grid1.CellAlignment = ((ZalriRix.MasterBuilder.UIManagement.MBGrid.AlignSetting)(0));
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
            this.Grid1.CellPictureAlignment = ((System.Drawing.ContentAlignment)(0));
            this.Grid1.Clip = "";
            this.Grid1.Col = 1;
            this.Grid1.Cols = 88;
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
            this.Grid1.CursorDirection = ((byte)(0));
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
            this.Grid1.Location = new System.Drawing.Point(0, 197);
            this.Grid1.Lookup = false;
            this.Grid1.MaxRows = 5000;
            this.Grid1.MouseIcon = null;
            this.Grid1.Name = "Grid1";
            this.Grid1.NoEditFlag = false;
            this.Grid1.Outlook = false;
            this.Grid1.Picklist = false;
            this.Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
            this.Grid1.PictureType = ((ZalriRix.MasterBuilder.UIManagement.MBGrid.EPictureType)(0));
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
            this.Grid1.Size = new System.Drawing.Size(934, 149);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 15;
            this.Grid1.Tag = "rcarln";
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
            this.Grid1.EnterCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.EnterCellHandler(this.Grid1_EnterCell);
            this.Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
            this.Grid1.LeaveCellSpecial += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellSpecialHandler(this.Grid1_LeaveCellSpecial);
            this.Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
            // 
            // _Check1_3
            // 
            this._Check1_3.AutoSize = true;
            this._Check1_3.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_3.DataChanged = false;
            this._Check1_3.DataField = "rccrec.hotlst";
            this._Check1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_3.HasChangeHistory = false;
            this._Check1_3.HasSecurity = false;
            this._Check1_3.Location = new System.Drawing.Point(466, 172);
            this._Check1_3.Name = "_Check1_3";
            this._Check1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_3.Size = new System.Drawing.Size(101, 19);
            this._Check1_3.TabIndex = 10;
            this._Check1_3.Tag = "";
            this._Check1_3.Text = "Project Hotlist";
            this._Check1_3.UseVisualStyleBackColor = false;
            this._Check1_3.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_3.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_3.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _ConTyp_0
            // 
            this._ConTyp_0.BackColor = System.Drawing.SystemColors.Window;
            this._ConTyp_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._ConTyp_0.DataChanged = false;
            this._ConTyp_0.DataField = "rccrec.invtyp";
            this._ConTyp_0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ConTyp_0.DropDownStyleIsDropDown = false;
            this._ConTyp_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ConTyp_0.HasChangeHistory = false;
            this._ConTyp_0.HasSecurity = false;
            this._ConTyp_0.Location = new System.Drawing.Point(700, 87);
            this._ConTyp_0.MaximumSize = new System.Drawing.Size(250, 0);
            this._ConTyp_0.MinimumSize = new System.Drawing.Size(150, 0);
            this._ConTyp_0.Name = "_ConTyp_0";
            this._ConTyp_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ConTyp_0.Size = new System.Drawing.Size(200, 23);
            this._ConTyp_0.TabIndex = 12;
            this._ConTyp_0.Tag = "";
            this._ConTyp_0.SelectedIndexChanged += new System.EventHandler(this.ConTyp_SelectedIndexChanged);
            this._ConTyp_0.Click += new System.EventHandler(this.ConTyp_Click);
            this._ConTyp_0.Enter += new System.EventHandler(this.ConTyp_Enter);
            this._ConTyp_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConTyp_KeyDown);
            this._ConTyp_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ConTyp_KeyPress);
            // 
            // _ConTyp_1
            // 
            this._ConTyp_1.BackColor = System.Drawing.SystemColors.Window;
            this._ConTyp_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._ConTyp_1.DataChanged = false;
            this._ConTyp_1.DataField = "rccrec.status";
            this._ConTyp_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ConTyp_1.DropDownStyleIsDropDown = false;
            this._ConTyp_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ConTyp_1.HasChangeHistory = false;
            this._ConTyp_1.HasSecurity = false;
            this._ConTyp_1.Location = new System.Drawing.Point(700, 60);
            this._ConTyp_1.MaximumSize = new System.Drawing.Size(250, 0);
            this._ConTyp_1.MinimumSize = new System.Drawing.Size(150, 0);
            this._ConTyp_1.Name = "_ConTyp_1";
            this._ConTyp_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._ConTyp_1.Size = new System.Drawing.Size(200, 23);
            this._ConTyp_1.TabIndex = 11;
            this._ConTyp_1.Tag = "";
            this._ConTyp_1.SelectedIndexChanged += new System.EventHandler(this.ConTyp_SelectedIndexChanged);
            this._ConTyp_1.Click += new System.EventHandler(this.ConTyp_Click);
            this._ConTyp_1.Enter += new System.EventHandler(this.ConTyp_Enter);
            this._ConTyp_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ConTyp_KeyDown);
            this._ConTyp_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ConTyp_KeyPress);
            // 
            // _Text1_5
            // 
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = true;
            this._Text1_5.DataField = "rccrec.rectim";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(465, 87);
            this._Text1_5.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(125, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 7;
            this._Text1_5.Tag = " ";
            this._Text1_5.Text = "Cycle";
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_33
            // 
            this._Text1_33.AcceptsReturn = true;
            this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_33.DataChanged = true;
            this._Text1_33.DataField = "rccrec.ntetxt";
            this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_33.HasChangeHistory = false;
            this._Text1_33.HasSecurity = false;
            this._Text1_33.HideCaret = false;
            this._Text1_33.IsGridTextBox = false;
            this._Text1_33.KillF7Default = false;
            this._Text1_33.Location = new System.Drawing.Point(3, 141);
            this._Text1_33.MaxLength = 0;
            this._Text1_33.Multiline = true;
            this._Text1_33.Name = "_Text1_33";
            this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_33.SelectTextOnEnter = true;
            this._Text1_33.Size = new System.Drawing.Size(37, 17);
            this._Text1_33.SuppressMessages = false;
            this._Text1_33.SuppressSelectOnFocus = false;
            this._Text1_33.TabIndex = 52;
            this._Text1_33.Tag = "ND";
            this._Text1_33.Text = "Notes (Not visible)";
            this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_33.Visible = false;
            this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Frame_Total
            // 
            this.Frame_Total.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
            this.Frame_Total.Controls.Add(this._Text1_20);
            this.Frame_Total.Controls.Add(this._Text1_24);
            this.Frame_Total.Controls.Add(this._Text1_26);
            this.Frame_Total.CurrentX = 0;
            this.Frame_Total.CurrentY = 0;
            this.Frame_Total.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame_Total.DataField = "";
            this.Frame_Total.DrawMode = ((VBRUN.DrawModeConstants)(0));
            this.Frame_Total.DrawStyle = ((VBRUN.DrawStyleConstants)(0));
            this.Frame_Total.DrawWidth = 1;
            this.Frame_Total.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame_Total.FillStyle = ((VBRUN.FillStyleConstants)(0));
            this.Frame_Total.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame_Total.Location = new System.Drawing.Point(0, 377);
            this.Frame_Total.MouseIcon = null;
            this.Frame_Total.Name = "Frame_Total";
            this.Frame_Total.PaintBackground = true;
            this.Frame_Total.Redraw = true;
            this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame_Total.Size = new System.Drawing.Size(934, 26);
            this.Frame_Total.TabIndex = 41;
            this.Frame_Total.Text = "Frame2";
            stringFormat10.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat10.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            stringFormat10.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat10.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat10.Trimming = System.Drawing.StringTrimming.None;
            this.Frame_Total.TextWidthStringFormat = stringFormat10;
            // 
            // _Text1_20
            // 
            this._Text1_20.AcceptsReturn = true;
            this._Text1_20.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_20.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_20.DataChanged = true;
            this._Text1_20.DataField = "rccrec.retain";
            this._Text1_20.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_20.HasChangeHistory = false;
            this._Text1_20.HasSecurity = false;
            this._Text1_20.HideCaret = false;
            this._Text1_20.IsGridTextBox = false;
            this._Text1_20.KillF7Default = false;
            this._Text1_20.Location = new System.Drawing.Point(337, 0);
            this._Text1_20.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_20.MaxLength = 0;
            this._Text1_20.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_20.Name = "_Text1_20";
            this._Text1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_20.SelectTextOnEnter = true;
            this._Text1_20.Size = new System.Drawing.Size(120, 23);
            this._Text1_20.SuppressMessages = false;
            this._Text1_20.SuppressSelectOnFocus = false;
            this._Text1_20.TabIndex = 17;
            this._Text1_20.Tag = "";
            this._Text1_20.Text = "Retention";
            this._Text1_20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_20.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_20.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_20.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_20.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_24
            // 
            this._Text1_24.AcceptsReturn = true;
            this._Text1_24.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_24.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_24.DataChanged = true;
            this._Text1_24.DataField = "rccrec.taxabl";
            this._Text1_24.Enabled = false;
            this._Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_24.HasChangeHistory = false;
            this._Text1_24.HasSecurity = false;
            this._Text1_24.HideCaret = false;
            this._Text1_24.IsGridTextBox = false;
            this._Text1_24.KillF7Default = false;
            this._Text1_24.Location = new System.Drawing.Point(565, 0);
            this._Text1_24.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_24.MaxLength = 0;
            this._Text1_24.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_24.Name = "_Text1_24";
            this._Text1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_24.SelectTextOnEnter = true;
            this._Text1_24.Size = new System.Drawing.Size(120, 23);
            this._Text1_24.SuppressMessages = false;
            this._Text1_24.SuppressSelectOnFocus = false;
            this._Text1_24.TabIndex = 45;
            this._Text1_24.TabStop = false;
            this._Text1_24.Tag = "";
            this._Text1_24.Text = "Taxable";
            this._Text1_24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_24.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_24.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_24.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_26
            // 
            this._Text1_26.AcceptsReturn = true;
            this._Text1_26.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_26.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_26.DataChanged = true;
            this._Text1_26.DataField = "rccrec.nontax";
            this._Text1_26.Enabled = false;
            this._Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_26.HasChangeHistory = false;
            this._Text1_26.HasSecurity = false;
            this._Text1_26.HideCaret = false;
            this._Text1_26.IsGridTextBox = false;
            this._Text1_26.KillF7Default = false;
            this._Text1_26.Location = new System.Drawing.Point(797, 0);
            this._Text1_26.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_26.MaxLength = 0;
            this._Text1_26.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_26.Name = "_Text1_26";
            this._Text1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_26.SelectTextOnEnter = true;
            this._Text1_26.Size = new System.Drawing.Size(120, 23);
            this._Text1_26.SuppressMessages = false;
            this._Text1_26.SuppressSelectOnFocus = false;
            this._Text1_26.TabIndex = 19;
            this._Text1_26.TabStop = false;
            this._Text1_26.Tag = "";
            this._Text1_26.Text = "Non-Taxable";
            this._Text1_26.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_26.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_26.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_26.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_26.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_26.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_19
            // 
            this._Text1_19.AcceptsReturn = true;
            this._Text1_19.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_19.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_19.DataChanged = true;
            this._Text1_19.DataField = "rccrec.dscavl";
            this._Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_19.HasChangeHistory = false;
            this._Text1_19.HasSecurity = false;
            this._Text1_19.HideCaret = false;
            this._Text1_19.IsGridTextBox = false;
            this._Text1_19.KillF7Default = false;
            this._Text1_19.Location = new System.Drawing.Point(565, 1);
            this._Text1_19.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_19.MaxLength = 0;
            this._Text1_19.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_19.Name = "_Text1_19";
            this._Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_19.SelectTextOnEnter = true;
            this._Text1_19.Size = new System.Drawing.Size(120, 23);
            this._Text1_19.SuppressMessages = false;
            this._Text1_19.SuppressSelectOnFocus = false;
            this._Text1_19.TabIndex = 16;
            this._Text1_19.Tag = "";
            this._Text1_19.Text = "Discount Available";
            this._Text1_19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_19.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_19.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_19.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_21
            // 
            this._Text1_21.AcceptsReturn = true;
            this._Text1_21.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_21.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_21.DataChanged = true;
            this._Text1_21.DataField = "";
            this._Text1_21.Enabled = false;
            this._Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_21.HasChangeHistory = false;
            this._Text1_21.HasSecurity = false;
            this._Text1_21.HideCaret = false;
            this._Text1_21.IsGridTextBox = false;
            this._Text1_21.KillF7Default = false;
            this._Text1_21.Location = new System.Drawing.Point(637, 1);
            this._Text1_21.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_21.MaxLength = 0;
            this._Text1_21.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_21.Name = "_Text1_21";
            this._Text1_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_21.SelectTextOnEnter = true;
            this._Text1_21.Size = new System.Drawing.Size(75, 23);
            this._Text1_21.SuppressMessages = false;
            this._Text1_21.SuppressSelectOnFocus = false;
            this._Text1_21.TabIndex = 54;
            this._Text1_21.TabStop = false;
            this._Text1_21.Tag = "ND";
            this._Text1_21.Text = "SlsTax(Invisible)";
            this._Text1_21.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_21.Visible = false;
            this._Text1_21.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_21.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_21.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_28
            // 
            this._Text1_28.AcceptsReturn = true;
            this._Text1_28.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_28.DataChanged = true;
            this._Text1_28.DataField = "rccrec.edtdte";
            this._Text1_28.Enabled = false;
            this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_28.HasChangeHistory = false;
            this._Text1_28.HasSecurity = false;
            this._Text1_28.HideCaret = false;
            this._Text1_28.IsGridTextBox = false;
            this._Text1_28.KillF7Default = false;
            this._Text1_28.Location = new System.Drawing.Point(107, 1);
            this._Text1_28.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_28.MaxLength = 0;
            this._Text1_28.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_28.Name = "_Text1_28";
            this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_28.SelectTextOnEnter = true;
            this._Text1_28.Size = new System.Drawing.Size(120, 23);
            this._Text1_28.SuppressMessages = false;
            this._Text1_28.SuppressSelectOnFocus = false;
            this._Text1_28.TabIndex = 46;
            this._Text1_28.TabStop = false;
            this._Text1_28.Tag = "";
            this._Text1_28.Text = "Edited";
            this._Text1_28.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_28.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_28.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_30
            // 
            this._Text1_30.AcceptsReturn = true;
            this._Text1_30.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_30.DataChanged = true;
            this._Text1_30.DataField = "rccrec.usrnme";
            this._Text1_30.Enabled = false;
            this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_30.HasChangeHistory = false;
            this._Text1_30.HasSecurity = false;
            this._Text1_30.HideCaret = false;
            this._Text1_30.IsGridTextBox = false;
            this._Text1_30.KillF7Default = false;
            this._Text1_30.Location = new System.Drawing.Point(337, 1);
            this._Text1_30.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_30.MaxLength = 0;
            this._Text1_30.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_30.Name = "_Text1_30";
            this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_30.SelectTextOnEnter = true;
            this._Text1_30.Size = new System.Drawing.Size(120, 23);
            this._Text1_30.SuppressMessages = false;
            this._Text1_30.SuppressSelectOnFocus = false;
            this._Text1_30.TabIndex = 47;
            this._Text1_30.TabStop = false;
            this._Text1_30.Tag = "";
            this._Text1_30.Text = "User Name";
            this._Text1_30.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_30.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_30.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_25
            // 
            this._Text1_25.AcceptsReturn = true;
            this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_25.DataChanged = true;
            this._Text1_25.DataField = "rccrec.invttl";
            this._Text1_25.Enabled = false;
            this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_25.HasChangeHistory = false;
            this._Text1_25.HasSecurity = false;
            this._Text1_25.HideCaret = false;
            this._Text1_25.IsGridTextBox = false;
            this._Text1_25.KillF7Default = false;
            this._Text1_25.Location = new System.Drawing.Point(797, 1);
            this._Text1_25.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_25.MaxLength = 0;
            this._Text1_25.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_25.Name = "_Text1_25";
            this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_25.SelectTextOnEnter = true;
            this._Text1_25.Size = new System.Drawing.Size(120, 23);
            this._Text1_25.SuppressMessages = false;
            this._Text1_25.SuppressSelectOnFocus = false;
            this._Text1_25.TabIndex = 18;
            this._Text1_25.TabStop = false;
            this._Text1_25.Tag = "";
            this._Text1_25.Text = "Invoice Total";
            this._Text1_25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_25.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_25.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "rccrec.recnum";
            this._Text1_0.Enabled = false;
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(0, 106);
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
            this._Text1_18.DataField = "rccrec.usrdf2";
            this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_18.HasChangeHistory = false;
            this._Text1_18.HasSecurity = false;
            this._Text1_18.HideCaret = false;
            this._Text1_18.IsGridTextBox = false;
            this._Text1_18.KillF7Default = false;
            this._Text1_18.Location = new System.Drawing.Point(700, 168);
            this._Text1_18.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_18.MaxLength = 0;
            this._Text1_18.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_18.Name = "_Text1_18";
            this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_18.SelectTextOnEnter = true;
            this._Text1_18.Size = new System.Drawing.Size(200, 23);
            this._Text1_18.SuppressMessages = false;
            this._Text1_18.SuppressSelectOnFocus = false;
            this._Text1_18.TabIndex = 14;
            this._Text1_18.Tag = " ";
            this._Text1_18.Text = "User Defined #2";
            this._Text1_18.UnderlineColor = System.Drawing.Color.Red;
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
            this._Text1_17.DataField = "rccrec.usrdf1";
            this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_17.HasChangeHistory = false;
            this._Text1_17.HasSecurity = false;
            this._Text1_17.HideCaret = false;
            this._Text1_17.IsGridTextBox = false;
            this._Text1_17.KillF7Default = false;
            this._Text1_17.Location = new System.Drawing.Point(700, 141);
            this._Text1_17.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_17.MaxLength = 0;
            this._Text1_17.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_17.Name = "_Text1_17";
            this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_17.SelectTextOnEnter = true;
            this._Text1_17.Size = new System.Drawing.Size(200, 23);
            this._Text1_17.SuppressMessages = false;
            this._Text1_17.SuppressSelectOnFocus = false;
            this._Text1_17.TabIndex = 13;
            this._Text1_17.Tag = " ";
            this._Text1_17.Text = "User Defined #1";
            this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_12
            // 
            this._Text1_12.AcceptsReturn = true;
            this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_12.DataChanged = true;
            this._Text1_12.DataField = "rccrec.dsctrm";
            this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_12.HasChangeHistory = false;
            this._Text1_12.HasSecurity = false;
            this._Text1_12.HideCaret = false;
            this._Text1_12.IsGridTextBox = false;
            this._Text1_12.KillF7Default = false;
            this._Text1_12.Location = new System.Drawing.Point(465, 141);
            this._Text1_12.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_12.MaxLength = 0;
            this._Text1_12.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_12.Name = "_Text1_12";
            this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_12.SelectTextOnEnter = true;
            this._Text1_12.Size = new System.Drawing.Size(125, 23);
            this._Text1_12.SuppressMessages = false;
            this._Text1_12.SuppressSelectOnFocus = false;
            this._Text1_12.TabIndex = 9;
            this._Text1_12.Tag = " ";
            this._Text1_12.Text = "Disc Terms";
            this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_11
            // 
            this._Text1_11.AcceptsReturn = true;
            this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_11.DataChanged = true;
            this._Text1_11.DataField = "rccrec.duetrm";
            this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_11.HasChangeHistory = false;
            this._Text1_11.HasSecurity = false;
            this._Text1_11.HideCaret = false;
            this._Text1_11.IsGridTextBox = false;
            this._Text1_11.KillF7Default = false;
            this._Text1_11.Location = new System.Drawing.Point(465, 114);
            this._Text1_11.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_11.MaxLength = 0;
            this._Text1_11.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_11.Name = "_Text1_11";
            this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_11.SelectTextOnEnter = true;
            this._Text1_11.Size = new System.Drawing.Size(125, 23);
            this._Text1_11.SuppressMessages = false;
            this._Text1_11.SuppressSelectOnFocus = false;
            this._Text1_11.TabIndex = 8;
            this._Text1_11.Tag = " ";
            this._Text1_11.Text = "Due Terms";
            this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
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
            this._Text1_7.DataField = "rccrec.dscrpt";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(100, 60);
            this._Text1_7.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(200, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 2;
            this._Text1_7.Tag = " ";
            this._Text1_7.Text = "Description";
            this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_8
            // 
            this._Text1_8.AcceptsReturn = true;
            this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_8.DataChanged = true;
            this._Text1_8.DataField = "rccrec.phsnum";
            this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HasSecurity = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new System.Drawing.Point(100, 114);
            this._Text1_8.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new System.Drawing.Size(200, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 4;
            this._Text1_8.Tag = " ";
            this._Text1_8.Text = "Phase";
            this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_3
            // 
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "rccrec.jobnum";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(100, 87);
            this._Text1_3.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(200, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 3;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "Job";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_9
            // 
            this._Text1_9.AcceptsReturn = true;
            this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_9.DataChanged = true;
            this._Text1_9.DataField = "rccrec.taxdst";
            this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_9.HasChangeHistory = false;
            this._Text1_9.HasSecurity = false;
            this._Text1_9.HideCaret = false;
            this._Text1_9.IsGridTextBox = false;
            this._Text1_9.KillF7Default = false;
            this._Text1_9.Location = new System.Drawing.Point(100, 141);
            this._Text1_9.MaximumSize = new System.Drawing.Size(250, 23);
            this._Text1_9.MaxLength = 0;
            this._Text1_9.MinimumSize = new System.Drawing.Size(150, 23);
            this._Text1_9.Name = "_Text1_9";
            this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_9.SelectTextOnEnter = true;
            this._Text1_9.Size = new System.Drawing.Size(200, 23);
            this._Text1_9.SuppressMessages = false;
            this._Text1_9.SuppressSelectOnFocus = false;
            this._Text1_9.TabIndex = 5;
            this._Text1_9.Tag = " ";
            this._Text1_9.Text = "Tax District";
            this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_2
            // 
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "rccrec.nxtdte";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(465, 60);
            this._Text1_2.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(125, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 6;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "Next Date";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new System.Drawing.Point(0, 431);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(934, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 65;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(863, 17);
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
            this.mbToolBar1.Size = new System.Drawing.Size(934, 27);
            this.mbToolBar1.TabIndex = 66;
            this.mbToolBar1.TabStop = false;
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this._Text1_19);
            this.pnlFooter.Controls.Add(this._Text1_21);
            this.pnlFooter.Controls.Add(this._Text1_28);
            this.pnlFooter.Controls.Add(this._Text1_25);
            this.pnlFooter.Controls.Add(this._Text1_30);
            this.pnlFooter.CurrentX = 0;
            this.pnlFooter.CurrentY = 0;
            this.pnlFooter.DataField = "";
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.DrawMode = ((VBRUN.DrawModeConstants)(0));
            this.pnlFooter.DrawStyle = ((VBRUN.DrawStyleConstants)(0));
            this.pnlFooter.DrawWidth = 1;
            this.pnlFooter.FillColor = System.Drawing.SystemColors.ControlText;
            this.pnlFooter.FillStyle = ((VBRUN.FillStyleConstants)(0));
            this.pnlFooter.Location = new System.Drawing.Point(0, 403);
            this.pnlFooter.MouseIcon = null;
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.PaintBackground = true;
            this.pnlFooter.Redraw = true;
            this.pnlFooter.Size = new System.Drawing.Size(934, 28);
            this.pnlFooter.TabIndex = 67;
            stringFormat11.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat11.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            stringFormat11.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat11.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat11.Trimming = System.Drawing.StringTrimming.None;
            this.pnlFooter.TextWidthStringFormat = stringFormat11;
            // 
            // Frame_Total_Canada
            // 
            this.Frame_Total_Canada.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Frame_Total_Canada.BackColor = System.Drawing.SystemColors.Control;
            this.Frame_Total_Canada.Controls.Add(this.label3);
            this.Frame_Total_Canada.Controls.Add(this.label2);
            this.Frame_Total_Canada.Controls.Add(this.label1);
            this.Frame_Total_Canada.Controls.Add(this._Text1_48);
            this.Frame_Total_Canada.Controls.Add(this._Text1_47);
            this.Frame_Total_Canada.Controls.Add(this._Text1_46);
            this.Frame_Total_Canada.Controls.Add(this._Text1_45);
            this.Frame_Total_Canada.Controls.Add(this._Text1_44);
            this.Frame_Total_Canada.Controls.Add(this._Text1_41);
            this.Frame_Total_Canada.Controls.Add(this._Text1_40);
            this.Frame_Total_Canada.Controls.Add(this._Text1_42);
            this.Frame_Total_Canada.CurrentX = 0;
            this.Frame_Total_Canada.CurrentY = 0;
            this.Frame_Total_Canada.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame_Total_Canada.DataField = "";
            this.Frame_Total_Canada.DrawMode = ((VBRUN.DrawModeConstants)(0));
            this.Frame_Total_Canada.DrawStyle = ((VBRUN.DrawStyleConstants)(0));
            this.Frame_Total_Canada.DrawWidth = 1;
            this.Frame_Total_Canada.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame_Total_Canada.FillStyle = ((VBRUN.FillStyleConstants)(0));
            this.Frame_Total_Canada.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame_Total_Canada.Location = new System.Drawing.Point(0, 350);
            this.Frame_Total_Canada.MouseIcon = null;
            this.Frame_Total_Canada.Name = "Frame_Total_Canada";
            this.Frame_Total_Canada.PaintBackground = true;
            this.Frame_Total_Canada.Redraw = true;
            this.Frame_Total_Canada.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame_Total_Canada.Size = new System.Drawing.Size(934, 53);
            this.Frame_Total_Canada.TabIndex = 68;
            this.Frame_Total_Canada.Text = "Frame2";
            stringFormat12.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat12.FormatFlags = ((System.Drawing.StringFormatFlags)(((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip)));
            stringFormat12.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat12.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat12.Trimming = System.Drawing.StringTrimming.None;
            this.Frame_Total_Canada.TextWidthStringFormat = stringFormat12;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(691, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(101, 18);
            this.label3.TabIndex = 54;
            this.label3.Text = "HST Amount";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(232, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(100, 18);
            this.label2.TabIndex = 53;
            this.label2.Text = "GST Amount";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(459, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(102, 18);
            this.label1.TabIndex = 52;
            this.label1.Text = "PST Amount";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Text1_48
            // 
            this._Text1_48.AcceptsReturn = true;
            this._Text1_48.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_48.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_48.DataChanged = true;
            this._Text1_48.DataField = "";
            this._Text1_48.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_48.HasChangeHistory = false;
            this._Text1_48.HasSecurity = false;
            this._Text1_48.HideCaret = false;
            this._Text1_48.IsGridTextBox = false;
            this._Text1_48.KillF7Default = false;
            this._Text1_48.Location = new System.Drawing.Point(797, 27);
            this._Text1_48.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_48.MaxLength = 0;
            this._Text1_48.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_48.Name = "_Text1_48";
            this._Text1_48.ReadOnly = true;
            this._Text1_48.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_48.SelectTextOnEnter = true;
            this._Text1_48.Size = new System.Drawing.Size(120, 23);
            this._Text1_48.SuppressMessages = false;
            this._Text1_48.SuppressSelectOnFocus = false;
            this._Text1_48.TabIndex = 51;
            this._Text1_48.TabStop = false;
            this._Text1_48.Tag = "";
            this._Text1_48.Text = "HST Amount ";
            this._Text1_48.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_48.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_48.Enter += new System.EventHandler(this.Text2_Enter);
            this._Text1_48.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_48.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_48.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_47
            // 
            this._Text1_47.AcceptsReturn = true;
            this._Text1_47.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_47.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_47.DataChanged = true;
            this._Text1_47.DataField = "";
            this._Text1_47.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_47.HasChangeHistory = false;
            this._Text1_47.HasSecurity = false;
            this._Text1_47.HideCaret = false;
            this._Text1_47.IsGridTextBox = false;
            this._Text1_47.KillF7Default = false;
            this._Text1_47.Location = new System.Drawing.Point(337, 27);
            this._Text1_47.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_47.MaxLength = 0;
            this._Text1_47.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_47.Name = "_Text1_47";
            this._Text1_47.ReadOnly = true;
            this._Text1_47.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_47.SelectTextOnEnter = true;
            this._Text1_47.Size = new System.Drawing.Size(120, 23);
            this._Text1_47.SuppressMessages = false;
            this._Text1_47.SuppressSelectOnFocus = false;
            this._Text1_47.TabIndex = 50;
            this._Text1_47.TabStop = false;
            this._Text1_47.Tag = "";
            this._Text1_47.Text = "GST Amount";
            this._Text1_47.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_47.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_47.Enter += new System.EventHandler(this.Text2_Enter);
            this._Text1_47.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_47.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_47.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_46
            // 
            this._Text1_46.AcceptsReturn = true;
            this._Text1_46.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_46.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_46.DataChanged = true;
            this._Text1_46.DataField = "";
            this._Text1_46.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_46.HasChangeHistory = false;
            this._Text1_46.HasSecurity = false;
            this._Text1_46.HideCaret = false;
            this._Text1_46.IsGridTextBox = false;
            this._Text1_46.KillF7Default = false;
            this._Text1_46.Location = new System.Drawing.Point(565, 27);
            this._Text1_46.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_46.MaxLength = 0;
            this._Text1_46.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_46.Name = "_Text1_46";
            this._Text1_46.ReadOnly = true;
            this._Text1_46.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_46.SelectTextOnEnter = true;
            this._Text1_46.Size = new System.Drawing.Size(120, 23);
            this._Text1_46.SuppressMessages = false;
            this._Text1_46.SuppressSelectOnFocus = false;
            this._Text1_46.TabIndex = 49;
            this._Text1_46.TabStop = false;
            this._Text1_46.Tag = "";
            this._Text1_46.Text = "PST Amount ";
            this._Text1_46.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_46.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_46.Enter += new System.EventHandler(this.Text2_Enter);
            this._Text1_46.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_46.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_46.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_45
            // 
            this._Text1_45.AcceptsReturn = true;
            this._Text1_45.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_45.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_45.DataChanged = true;
            this._Text1_45.DataField = "rccrec.hstsbj";
            this._Text1_45.Enabled = false;
            this._Text1_45.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_45.HasChangeHistory = false;
            this._Text1_45.HasSecurity = false;
            this._Text1_45.HideCaret = false;
            this._Text1_45.IsGridTextBox = false;
            this._Text1_45.KillF7Default = false;
            this._Text1_45.Location = new System.Drawing.Point(797, 0);
            this._Text1_45.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_45.MaxLength = 0;
            this._Text1_45.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_45.Name = "_Text1_45";
            this._Text1_45.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_45.SelectTextOnEnter = true;
            this._Text1_45.Size = new System.Drawing.Size(120, 23);
            this._Text1_45.SuppressMessages = false;
            this._Text1_45.SuppressSelectOnFocus = false;
            this._Text1_45.TabIndex = 48;
            this._Text1_45.TabStop = false;
            this._Text1_45.Tag = "";
            this._Text1_45.Text = "HST Taxable";
            this._Text1_45.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_45.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_45.Enter += new System.EventHandler(this.Text2_Enter);
            this._Text1_45.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_45.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_45.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_44
            // 
            this._Text1_44.AcceptsReturn = true;
            this._Text1_44.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_44.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_44.DataChanged = true;
            this._Text1_44.DataField = "rccrec.gstsbj";
            this._Text1_44.Enabled = false;
            this._Text1_44.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_44.HasChangeHistory = false;
            this._Text1_44.HasSecurity = false;
            this._Text1_44.HideCaret = false;
            this._Text1_44.IsGridTextBox = false;
            this._Text1_44.KillF7Default = false;
            this._Text1_44.Location = new System.Drawing.Point(337, 0);
            this._Text1_44.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_44.MaxLength = 0;
            this._Text1_44.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_44.Name = "_Text1_44";
            this._Text1_44.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_44.SelectTextOnEnter = true;
            this._Text1_44.Size = new System.Drawing.Size(120, 23);
            this._Text1_44.SuppressMessages = false;
            this._Text1_44.SuppressSelectOnFocus = false;
            this._Text1_44.TabIndex = 47;
            this._Text1_44.TabStop = false;
            this._Text1_44.Tag = "";
            this._Text1_44.Text = "GST Taxable";
            this._Text1_44.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_44.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_44.Enter += new System.EventHandler(this.Text2_Enter);
            this._Text1_44.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_44.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_44.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_41
            // 
            this._Text1_41.AcceptsReturn = true;
            this._Text1_41.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_41.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_41.DataChanged = true;
            this._Text1_41.DataField = "rccrec.hldamt";
            this._Text1_41.Enabled = false;
            this._Text1_41.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_41.HasChangeHistory = false;
            this._Text1_41.HasSecurity = false;
            this._Text1_41.HideCaret = false;
            this._Text1_41.IsGridTextBox = false;
            this._Text1_41.KillF7Default = false;
            this._Text1_41.Location = new System.Drawing.Point(107, 27);
            this._Text1_41.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_41.MaxLength = 0;
            this._Text1_41.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_41.Name = "_Text1_41";
            this._Text1_41.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_41.SelectTextOnEnter = true;
            this._Text1_41.Size = new System.Drawing.Size(120, 23);
            this._Text1_41.SuppressMessages = false;
            this._Text1_41.SuppressSelectOnFocus = false;
            this._Text1_41.TabIndex = 46;
            this._Text1_41.TabStop = false;
            this._Text1_41.Tag = "";
            this._Text1_41.Text = "Holdback";
            this._Text1_41.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_41.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_41.Enter += new System.EventHandler(this.Text2_Enter);
            this._Text1_41.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_41.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_41.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_40
            // 
            this._Text1_40.AcceptsReturn = true;
            this._Text1_40.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_40.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_40.DataChanged = true;
            this._Text1_40.DataField = "rccrec.subttl";
            this._Text1_40.Enabled = false;
            this._Text1_40.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_40.HasChangeHistory = false;
            this._Text1_40.HasSecurity = false;
            this._Text1_40.HideCaret = false;
            this._Text1_40.IsGridTextBox = false;
            this._Text1_40.KillF7Default = false;
            this._Text1_40.Location = new System.Drawing.Point(107, 0);
            this._Text1_40.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_40.MaxLength = 0;
            this._Text1_40.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_40.Name = "_Text1_40";
            this._Text1_40.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_40.SelectTextOnEnter = true;
            this._Text1_40.Size = new System.Drawing.Size(120, 23);
            this._Text1_40.SuppressMessages = false;
            this._Text1_40.SuppressSelectOnFocus = false;
            this._Text1_40.TabIndex = 45;
            this._Text1_40.TabStop = false;
            this._Text1_40.Tag = "";
            this._Text1_40.Text = "Total";
            this._Text1_40.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_40.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_40.Enter += new System.EventHandler(this.Text2_Enter);
            this._Text1_40.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_40.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_40.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_42
            // 
            this._Text1_42.AcceptsReturn = true;
            this._Text1_42.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_42.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_42.DataChanged = true;
            this._Text1_42.DataField = "rccrec.pstsbj";
            this._Text1_42.Enabled = false;
            this._Text1_42.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_42.HasChangeHistory = false;
            this._Text1_42.HasSecurity = false;
            this._Text1_42.HideCaret = false;
            this._Text1_42.IsGridTextBox = false;
            this._Text1_42.KillF7Default = false;
            this._Text1_42.Location = new System.Drawing.Point(565, 0);
            this._Text1_42.MaximumSize = new System.Drawing.Size(150, 23);
            this._Text1_42.MaxLength = 0;
            this._Text1_42.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_42.Name = "_Text1_42";
            this._Text1_42.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_42.SelectTextOnEnter = true;
            this._Text1_42.Size = new System.Drawing.Size(120, 23);
            this._Text1_42.SuppressMessages = false;
            this._Text1_42.SuppressSelectOnFocus = false;
            this._Text1_42.TabIndex = 19;
            this._Text1_42.TabStop = false;
            this._Text1_42.Tag = "";
            this._Text1_42.Text = "PST Taxable";
            this._Text1_42.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_42.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_42.Enter += new System.EventHandler(this.Text2_Enter);
            this._Text1_42.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_42.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_42.Leave += new System.EventHandler(this.Text1_Leave);

            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = ((System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right));
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(678, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 194;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // Frm3_11
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(934, 453);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this.Frame_Total);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this._Btn_Find_0);
            this.Controls.Add(this._Check1_3);
            this.Controls.Add(this._Text1_33);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this._Text1_9);
            this.Controls.Add(this._Text1_7);
            this.Controls.Add(this._Text1_8);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this._Text1_12);
            this.Controls.Add(this._Text1_11);
            this.Controls.Add(this._Text1_5);
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_18);
            this.Controls.Add(this._Text1_17);
            this.Controls.Add(this._ConTyp_0);
            this.Controls.Add(this._ConTyp_1);
            this.Controls.Add(this.Grid1);
            this.Controls.Add(this.Frame_Total_Canada);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));

            HelpContextID = 613;

            Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            Location = new System.Drawing.Point(9, 42);
            this.MinimumSize = new System.Drawing.Size(800, 400);
            this.Name = "Frm3_11";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm3_11";
            this.Text = "3-11 Recurring Receivables";

            Activated += new System.EventHandler(this.Frm3_11_Activated);
            Closed += new System.EventHandler(this.Frm3_11_Closed);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm3_11_FormClosing);
            Load += new System.EventHandler(this.Frm3_11_Load);
            Shown += new System.EventHandler(Frm3_11_Shown);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Frm3_11_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Frm3_11_DragEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm3_11_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm3_11_KeyPress);
            this.Resize += new System.EventHandler(this.Frm3_11_Resize);
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame_Total.ResumeLayout(false);
            this.Frame_Total.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            this.Frame_Total_Canada.ResumeLayout(false);
            this.Frame_Total_Canada.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
