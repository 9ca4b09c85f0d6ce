namespace ZalriRix.MasterBuilder.Forms.ProjectManagement {
	partial class Frm6_11_6 {
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Drawing.StringFormat StringFormat1 = new System.Drawing.StringFormat();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm6_11_6));
			System.Drawing.StringFormat StringFormat2 = new System.Drawing.StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Gtx_1 = new System.Windows.Forms.Button();
			this._Btn_Gtx_2 = new System.Windows.Forms.Button();
			this._Btn_Gtx_3 = new System.Windows.Forms.Button();
			this._Btn_Gtx_4 = new System.Windows.Forms.Button();
			this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
			this._Command1_3 = new System.Windows.Forms.Button();
			this._Command1_1 = new System.Windows.Forms.Button();
			this._Command1_2 = new System.Windows.Forms.Button();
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
			this.Mnu_Sep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep3 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_SaveTmpl = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Template = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_UserDefinedFields = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Incidents = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Meetins = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Orders = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
			this.SSTab1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBTabControl();
			this._SSTab1_TabPage0 = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this._SSTab1_TabPage1 = new System.Windows.Forms.TabPage();
			this.panel2 = new System.Windows.Forms.Panel();
			this.Text3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Grid2 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this._SSTab1_TabPage2 = new System.Windows.Forms.TabPage();
			this.panel3 = new System.Windows.Forms.Panel();
			this.Text4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Grid3 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this._SSTab1_TabPage3 = new System.Windows.Forms.TabPage();
			this.panel4 = new System.Windows.Forms.Panel();
			this.Text5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Grid4 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this._Check1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Check1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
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
			this.SSTab1.SuspendLayout();
			this._SSTab1_TabPage0.SuspendLayout();
			this.panel1.SuspendLayout();
			this._SSTab1_TabPage1.SuspendLayout();
			this.panel2.SuspendLayout();
			this._SSTab1_TabPage2.SuspendLayout();
			this.panel3.SuspendLayout();
			this._SSTab1_TabPage3.SuspendLayout();
			this.panel4.SuspendLayout();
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
			this._Btn_Gtx_1.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Gtx_1.Location = new System.Drawing.Point(285, 44);
			this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
			this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_1.TabIndex = 50;
			this._Btn_Gtx_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
			this._Btn_Gtx_1.UseVisualStyleBackColor = false;
			this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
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
			this._Btn_Gtx_2.Location = new System.Drawing.Point(280, 33);
			this._Btn_Gtx_2.Name = "_Btn_Gtx_2";
			this._Btn_Gtx_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_2.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_2.TabIndex = 51;
			this._Btn_Gtx_2.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_2, "Display lookup window");
			this._Btn_Gtx_2.UseVisualStyleBackColor = false;
			this._Btn_Gtx_2.Click += new System.EventHandler(this.Btn_Gtx_Click);
			// 
			// _Btn_Gtx_3
			// 
			this._Btn_Gtx_3.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Gtx_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Gtx_3.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._Btn_Gtx_3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Gtx_3.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Gtx_3.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Gtx_3.Location = new System.Drawing.Point(288, 52);
			this._Btn_Gtx_3.Name = "_Btn_Gtx_3";
			this._Btn_Gtx_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_3.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_3.TabIndex = 52;
			this._Btn_Gtx_3.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_3, "Display lookup window");
			this._Btn_Gtx_3.UseVisualStyleBackColor = false;
			this._Btn_Gtx_3.Click += new System.EventHandler(this.Btn_Gtx_Click);
			// 
			// _Btn_Gtx_4
			// 
			this._Btn_Gtx_4.BackColor = System.Drawing.SystemColors.Control;
			this._Btn_Gtx_4.Cursor = System.Windows.Forms.Cursors.Default;
			this._Btn_Gtx_4.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
			this._Btn_Gtx_4.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_4.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
			this._Btn_Gtx_4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this._Btn_Gtx_4.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Btn_Gtx_4.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Lookup;
			this._Btn_Gtx_4.Location = new System.Drawing.Point(285, 45);
			this._Btn_Gtx_4.Name = "_Btn_Gtx_4";
			this._Btn_Gtx_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_4.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_4.TabIndex = 53;
			this._Btn_Gtx_4.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_4, "Display lookup window");
			this._Btn_Gtx_4.UseVisualStyleBackColor = false;
			this._Btn_Gtx_4.Click += new System.EventHandler(this.Btn_Gtx_Click);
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
			this._Btn_Find_0.Location = new System.Drawing.Point(36, 52);
			this._Btn_Find_0.MouseIcon = null;
			this._Btn_Find_0.Name = "_Btn_Find_0";
			this._Btn_Find_0.Redraw = true;
			this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
			this._Btn_Find_0.TabIndex = 41;
			this._Btn_Find_0.TabStop = false;
			StringFormat1.Alignment = System.Drawing.StringAlignment.Near;
			StringFormat1.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			StringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			StringFormat1.LineAlignment = System.Drawing.StringAlignment.Near;
			StringFormat1.Trimming = System.Drawing.StringTrimming.None;
			this._Btn_Find_0.TextWidthStringFormat = StringFormat1;
			this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
			this._Btn_Find_0.Visible = false;
			// 
			// _Command1_3
			// 
			this._Command1_3.BackColor = System.Drawing.SystemColors.Control;
			this._Command1_3.Cursor = System.Windows.Forms.Cursors.Default;
			this._Command1_3.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Command1_3.Location = new System.Drawing.Point(183, 2);
			this._Command1_3.Name = "_Command1_3";
			this._Command1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Command1_3.Size = new System.Drawing.Size(80, 25);
			this._Command1_3.TabIndex = 40;
			this._Command1_3.TabStop = false;
			this._Command1_3.Tag = "mscfld.61160c";
			this._Command1_3.Text = "Orders";
			this.ToolTip1.SetToolTip(this._Command1_3, "Edit field orders list");
			this._Command1_3.UseVisualStyleBackColor = true;
			this._Command1_3.Click += new System.EventHandler(this.Command1_Click);
			// 
			// _Command1_1
			// 
			this._Command1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Command1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Command1_1.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Command1_1.Location = new System.Drawing.Point(5, 2);
			this._Command1_1.Name = "_Command1_1";
			this._Command1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Command1_1.Size = new System.Drawing.Size(85, 25);
			this._Command1_1.TabIndex = 39;
			this._Command1_1.TabStop = false;
			this._Command1_1.Tag = "mscfld.61160a";
			this._Command1_1.Text = "Incidents";
			this.ToolTip1.SetToolTip(this._Command1_1, "Edit incidents list");
			this._Command1_1.UseVisualStyleBackColor = true;
			this._Command1_1.Click += new System.EventHandler(this.Command1_Click);
			// 
			// _Command1_2
			// 
			this._Command1_2.BackColor = System.Drawing.SystemColors.Control;
			this._Command1_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Command1_2.ForeColor = System.Drawing.SystemColors.ControlText;
			this._Command1_2.Location = new System.Drawing.Point(94, 2);
			this._Command1_2.Name = "_Command1_2";
			this._Command1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Command1_2.Size = new System.Drawing.Size(85, 25);
			this._Command1_2.TabIndex = 38;
			this._Command1_2.TabStop = false;
			this._Command1_2.Tag = "mscfld.61160b";
			this._Command1_2.Text = "Meetings";
			this.ToolTip1.SetToolTip(this._Command1_2, "Edit meetings list");
			this._Command1_2.UseVisualStyleBackColor = true;
			this._Command1_2.Click += new System.EventHandler(this.Command1_Click);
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
			this._Btn_Sht_0.Location = new System.Drawing.Point(46, 54);
			this._Btn_Sht_0.Name = "_Btn_Sht_0";
			this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Sht_0.TabIndex = 24;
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
			this._Btn_Wnd_0.Location = new System.Drawing.Point(10, 54);
			this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
			this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_0.TabIndex = 23;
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
			this.Mnu_Help,
			this.Mnu_PopUp});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(709, 24);
			this.MainMenu1.TabIndex = 55;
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
			this.Mnu_Sep,
			this.Mnu_Print,
			this.Mnu_FileSep3,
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
			this.Mnu_New.ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control;
			this.Mnu_New.Size = new System.Drawing.Size(229, 22);
			this.Mnu_New.Text = "&New";
			this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
			// 
			// Mnu_Save
			// 
			this.Mnu_Save.Name = "Mnu_Save";
			this.Mnu_Save.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
			this.Mnu_Save.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Save.Text = "&Save";
			this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
			// 
			// Mnu_Recall
			// 
			this.Mnu_Recall.Name = "Mnu_Recall";
			this.Mnu_Recall.ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control;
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
			this.Mnu_Find.ShortcutKeys = System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control;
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
			// Mnu_Sep
			// 
			this.Mnu_Sep.Name = "Mnu_Sep";
			this.Mnu_Sep.Size = new System.Drawing.Size(226, 6);
			// 
			// Mnu_Print
			// 
			this.Mnu_Print.Name = "Mnu_Print";
			this.Mnu_Print.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
			this.Mnu_Print.Size = new System.Drawing.Size(229, 22);
			this.Mnu_Print.Text = "&Print";
			this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
			// 
			// Mnu_FileSep3
			// 
			this.Mnu_FileSep3.Name = "Mnu_FileSep3";
			this.Mnu_FileSep3.Size = new System.Drawing.Size(226, 6);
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
			this.Mnu_Template.ShortcutKeys = System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control;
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
			this.Mnu_Delete,
			this.Mnu_Copy,
			this.Mnu_Paste,
			this.Mnu_EditSep,
			this.Mnu_UserDefinedFields,
			this.Mnu_Notes,
			this.Mnu_Attachments,
			this.Mnu_EditSep2,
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
			this.Mnu_Delete.Text = "&Delete Daily Report";
			this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
			// 
			// Mnu_Copy
			// 
			this.Mnu_Copy.Name = "Mnu_Copy";
			this.Mnu_Copy.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Copy.Text = "&Copy Daily Report";
			this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
			// 
			// Mnu_Paste
			// 
			this.Mnu_Paste.Name = "Mnu_Paste";
			this.Mnu_Paste.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Paste.Text = "&Paste Daily Report";
			this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
			// 
			// Mnu_EditSep
			// 
			this.Mnu_EditSep.Name = "Mnu_EditSep";
			this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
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
			this.Mnu_Notes.Text = "Daily Report &Notes";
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
			this.Mnu_Incidents,
			this.Mnu_Meetins,
			this.Mnu_Orders});
			this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			// 
			// Mnu_Incidents
			// 
			this.Mnu_Incidents.Name = "Mnu_Incidents";
			this.Mnu_Incidents.ShortcutKeys = System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Control;
			this.Mnu_Incidents.Size = new System.Drawing.Size(169, 22);
			this.Mnu_Incidents.Tag = "mscfld.61160a";
			this.Mnu_Incidents.Text = "&Incidents";
			this.Mnu_Incidents.Click += new System.EventHandler(this.Mnu_Incidents_Click);
			// 
			// Mnu_Meetins
			// 
			this.Mnu_Meetins.Name = "Mnu_Meetins";
			this.Mnu_Meetins.ShortcutKeys = System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Control;
			this.Mnu_Meetins.Size = new System.Drawing.Size(169, 22);
			this.Mnu_Meetins.Tag = "mscfld.61160b";
			this.Mnu_Meetins.Text = "&Meetings";
			this.Mnu_Meetins.Click += new System.EventHandler(this.Mnu_Meetins_Click);
			// 
			// Mnu_Orders
			// 
			this.Mnu_Orders.Name = "Mnu_Orders";
			this.Mnu_Orders.ShortcutKeys = System.Windows.Forms.Keys.F3 | System.Windows.Forms.Keys.Control;
			this.Mnu_Orders.Size = new System.Drawing.Size(169, 22);
			this.Mnu_Orders.Tag = "mscfld.61160c";
			this.Mnu_Orders.Text = "&Orders";
			this.Mnu_Orders.Click += new System.EventHandler(this.Mnu_Orders_Click);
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
			this.Mnu_Context.Click += new System.EventHandler(this.Mnu_Context_Click);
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
			this._Mnu_Pop_0.Text = "Display Lookup Window";
			this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
			// 
			// SSTab1
			// 
			this.SSTab1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.SSTab1.Controls.Add(this._SSTab1_TabPage0);
			this.SSTab1.Controls.Add(this._SSTab1_TabPage1);
			this.SSTab1.Controls.Add(this._SSTab1_TabPage2);
			this.SSTab1.Controls.Add(this._SSTab1_TabPage3);
			this.SSTab1.ItemSize = new System.Drawing.Size(152, 22);
			this.SSTab1.Location = new System.Drawing.Point(12, 197);
			this.SSTab1.Multiline = true;
			this.SSTab1.Name = "SSTab1";
			this.SSTab1.SelectedIndex = 3;
			this.SSTab1.Size = new System.Drawing.Size(685, 151);
			this.SSTab1.TabIndex = 12;
			this.SSTab1.TabStop = false;
			this.SSTab1.SelectedIndexChanged += new System.EventHandler(this.SSTab1_SelectedIndexChanged);
			// 
			// _SSTab1_TabPage0
			// 
			this._SSTab1_TabPage0.Controls.Add(this.panel1);
			this._SSTab1_TabPage0.Location = new System.Drawing.Point(4, 26);
			this._SSTab1_TabPage0.Margin = new System.Windows.Forms.Padding(0);
			this._SSTab1_TabPage0.Name = "_SSTab1_TabPage0";
			this._SSTab1_TabPage0.Size = new System.Drawing.Size(677, 121);
			this._SSTab1_TabPage0.TabIndex = 0;
			this._SSTab1_TabPage0.Text = "Employees";
			this._SSTab1_TabPage0.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.SystemColors.Control;
			this.panel1.Controls.Add(this._Btn_Gtx_1);
			this.panel1.Controls.Add(this.Text2);
			this.panel1.Controls.Add(this.Grid1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(677, 121);
			this.panel1.TabIndex = 51;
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
			this.Text2.Location = new System.Drawing.Point(74, 48);
			this.Text2.MaxLength = 0;
			this.Text2.Name = "Text2";
			this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text2.SelectTextOnEnter = true;
			this.Text2.Size = new System.Drawing.Size(182, 16);
			this.Text2.SuppressMessages = false;
			this.Text2.SuppressSelectOnFocus = false;
			this.Text2.TabIndex = 43;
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
			this.Grid1.CellAlignment = 1;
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
			this.Grid1.Cols = 27;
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
			this.Grid1.FocusRect = false;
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
			this.Grid1.PictureType = 0;
			this.Grid1.Quicklist = false;
			this.Grid1.Redraw = false;
			this.Grid1.Row = 1;
			this.Grid1.RowHeadersVisible = true;
			this.Grid1.RowHeightMin = 0;
			this.Grid1.Rows = 21;
			this.Grid1.RowSel = 1;
			this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.Grid1.ScrollTrack = false;
			this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.Grid1.Shortcut = false;
			this.Grid1.Size = new System.Drawing.Size(677, 109);
			this.Grid1.SortColumn = 0;
			this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid1.SuppressEnterCell = false;
			this.Grid1.SuppressLeaveCell = false;
			this.Grid1.SupressDefault = false;
			this.Grid1.TabIndex = 42;
			this.Grid1.Tag = "fdrpln";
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
			// _SSTab1_TabPage1
			// 
			this._SSTab1_TabPage1.Controls.Add(this.panel2);
			this._SSTab1_TabPage1.Location = new System.Drawing.Point(4, 26);
			this._SSTab1_TabPage1.Name = "_SSTab1_TabPage1";
			this._SSTab1_TabPage1.Size = new System.Drawing.Size(677, 121);
			this._SSTab1_TabPage1.TabIndex = 1;
			this._SSTab1_TabPage1.Text = "Subcontractors";
			this._SSTab1_TabPage1.UseVisualStyleBackColor = true;
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.Control;
			this.panel2.Controls.Add(this._Btn_Gtx_2);
			this.panel2.Controls.Add(this.Text3);
			this.panel2.Controls.Add(this.Grid2);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(0, 0);
			this.panel2.Margin = new System.Windows.Forms.Padding(0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(677, 121);
			this.panel2.TabIndex = 52;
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
			this.Text3.IsGridTextBox = true;
			this.Text3.KillF7Default = false;
			this.Text3.Location = new System.Drawing.Point(79, 33);
			this.Text3.MaxLength = 0;
			this.Text3.Name = "Text3";
			this.Text3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text3.SelectTextOnEnter = true;
			this.Text3.Size = new System.Drawing.Size(182, 16);
			this.Text3.SuppressMessages = false;
			this.Text3.SuppressSelectOnFocus = false;
			this.Text3.TabIndex = 45;
			this.Text3.Text = "Text3";
			this.Text3.UnderlineColor = System.Drawing.Color.Red;
			this.Text3.Visible = false;
			this.Text3.TextChanged += new System.EventHandler(this.Text3_TextChanged);
			this.Text3.Enter += new System.EventHandler(this.Text3_Enter);
			this.Text3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text3_KeyDown);
			this.Text3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text3_KeyPress);
			this.Text3.Leave += new System.EventHandler(this.Text3_Leave);
			this.Text3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text3_MouseDown);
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
			this.Grid2.CellAlignment = 1;
			this.Grid2.CellBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
			this.Grid2.CellFontBold = false;
			this.Grid2.CellFontItalic = false;
			this.Grid2.CellFontName = "Segoe UI";
			this.Grid2.CellFontSize = 9F;
			this.Grid2.CellFontStrikeThrough = false;
			this.Grid2.CellFontUnderline = false;
			this.Grid2.CellFontWidth = 9F;
			this.Grid2.CellForeColor = System.Drawing.Color.White;
			this.Grid2.CellHeaderPicture = null;
			this.Grid2.CellPicture = null;
			this.Grid2.CellPictureAlignment = 0;
			this.Grid2.Clip = "";
			this.Grid2.Col = 1;
			this.Grid2.Cols = 53;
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
			this.Grid2.CursorDirection = 0;
			this.Grid2.FillRepeat = false;
			this.Grid2.FixedCols = 1;
			this.Grid2.FixedRows = 1;
			this.Grid2.FocusRect = false;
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
			this.Grid2.PictureType = 0;
			this.Grid2.Quicklist = false;
			this.Grid2.Redraw = false;
			this.Grid2.Row = 1;
			this.Grid2.RowHeadersVisible = true;
			this.Grid2.RowHeightMin = 0;
			this.Grid2.Rows = 21;
			this.Grid2.RowSel = 1;
			this.Grid2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.Grid2.ScrollTrack = false;
			this.Grid2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.Grid2.Shortcut = false;
			this.Grid2.Size = new System.Drawing.Size(677, 109);
			this.Grid2.SortColumn = 0;
			this.Grid2.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid2.SuppressEnterCell = false;
			this.Grid2.SuppressLeaveCell = false;
			this.Grid2.SupressDefault = false;
			this.Grid2.TabIndex = 44;
			this.Grid2.Tag = "fdrpsb";
			this.Grid2.TextDefault = "";
			this.Grid2.TextDisplay = true;
			this.Grid2.TextOffset = 0;
			this.Grid2.TopRow = 1;
			this.Grid2.UserTag1 = "";
			this.Grid2.WordWrap = false;
			this.Grid2.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid2_ColResize);
			this.Grid2.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid2_DblClick);
			this.Grid2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid2_KeyDownEvent);
			this.Grid2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid2_KeyPressEvent);
			this.Grid2.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid2_ColumnHeaderDblClick);
			this.Grid2.Leave += new System.EventHandler(this.Grid2_Leave);
			this.Grid2.Enter += new System.EventHandler(this.Grid2_Enter);
			this.Grid2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid2_MouseDownEvent);
			this.Grid2.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid2_LeaveCell);
			this.Grid2.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid2_RowColChange);
			this.Grid2.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid2_MultiCellSelectionChanged);
			// 
			// _SSTab1_TabPage2
			// 
			this._SSTab1_TabPage2.Controls.Add(this.panel3);
			this._SSTab1_TabPage2.Location = new System.Drawing.Point(4, 26);
			this._SSTab1_TabPage2.Name = "_SSTab1_TabPage2";
			this._SSTab1_TabPage2.Size = new System.Drawing.Size(677, 121);
			this._SSTab1_TabPage2.TabIndex = 2;
			this._SSTab1_TabPage2.Text = "Equipment";
			this._SSTab1_TabPage2.UseVisualStyleBackColor = true;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.SystemColors.Control;
			this.panel3.Controls.Add(this._Btn_Gtx_3);
			this.panel3.Controls.Add(this.Text4);
			this.panel3.Controls.Add(this.Grid3);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Margin = new System.Windows.Forms.Padding(0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(677, 121);
			this.panel3.TabIndex = 53;
			// 
			// Text4
			// 
			this.Text4.AcceptsReturn = true;
			this.Text4.BackColor = System.Drawing.SystemColors.Window;
			this.Text4.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Text4.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.Text4.DataChanged = true;
			this.Text4.DataField = "";
			this.Text4.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Text4.HasChangeHistory = false;
			this.Text4.HasSecurity = false;
			this.Text4.HideCaret = false;
			this.Text4.IsGridTextBox = true;
			this.Text4.KillF7Default = false;
			this.Text4.Location = new System.Drawing.Point(84, 55);
			this.Text4.MaxLength = 0;
			this.Text4.Name = "Text4";
			this.Text4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text4.SelectTextOnEnter = true;
			this.Text4.Size = new System.Drawing.Size(182, 16);
			this.Text4.SuppressMessages = false;
			this.Text4.SuppressSelectOnFocus = false;
			this.Text4.TabIndex = 47;
			this.Text4.Text = "Text4";
			this.Text4.UnderlineColor = System.Drawing.Color.Red;
			this.Text4.Visible = false;
			this.Text4.TextChanged += new System.EventHandler(this.Text4_TextChanged);
			this.Text4.Enter += new System.EventHandler(this.Text4_Enter);
			this.Text4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text4_KeyDown);
			this.Text4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text4_KeyPress);
			this.Text4.Leave += new System.EventHandler(this.Text4_Leave);
			this.Text4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text4_MouseDown);
			// 
			// Grid3
			// 
			this.Grid3.AllowBigSelection = false;
			this.Grid3.AllowColumnAccessToHiddenRows = false;
			this.Grid3.AllowUserToResizeColumns = true;
			this.Grid3.AllowUserToResizeRows = false;
			this.Grid3.AlternateGridColors = true;
			this.Grid3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.Grid3.BackColor = System.Drawing.SystemColors.Window;
			this.Grid3.BackColorBkg = System.Drawing.Color.Gray;
			this.Grid3.BackColorFixed = System.Drawing.SystemColors.Control;
			this.Grid3.BackColorSel = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
			this.Grid3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Grid3.Calendar = false;
			this.Grid3.CellAlignment = 1;
			this.Grid3.CellBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
			this.Grid3.CellFontBold = false;
			this.Grid3.CellFontItalic = false;
			this.Grid3.CellFontName = "Segoe UI";
			this.Grid3.CellFontSize = 9F;
			this.Grid3.CellFontStrikeThrough = false;
			this.Grid3.CellFontUnderline = false;
			this.Grid3.CellFontWidth = 9F;
			this.Grid3.CellForeColor = System.Drawing.Color.White;
			this.Grid3.CellHeaderPicture = null;
			this.Grid3.CellPicture = null;
			this.Grid3.CellPictureAlignment = 0;
			this.Grid3.Clip = "";
			this.Grid3.Col = 1;
			this.Grid3.Cols = 53;
			this.Grid3.ColSel = 1;
			this.Grid3.ColumnHeaderBackColor = System.Drawing.Color.Empty;
			this.Grid3.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.Grid3.ColumnHeadersVisible = true;
			this.Grid3.ColumnHeaderText = "";
			this.Grid3.CtlBackColor = System.Drawing.SystemColors.Control;
			this.Grid3.CtlEnabled = true;
			this.Grid3.CtlForeColor = System.Drawing.SystemColors.WindowText;
			this.Grid3.CtlText = "";
			this.Grid3.CurrentCellEnabled = true;
			this.Grid3.CurrentCellHasChangeHistory = false;
			this.Grid3.CurrentCellOverridden = false;
			this.Grid3.CursorDirection = 0;
			this.Grid3.FillRepeat = false;
			this.Grid3.FixedCols = 1;
			this.Grid3.FixedRows = 1;
			this.Grid3.FocusRect = false;
			this.Grid3.FontWidth = 9F;
			this.Grid3.ForeColorFixed = System.Drawing.SystemColors.ControlText;
			this.Grid3.ForeColorSel = System.Drawing.Color.White;
			this.Grid3.FormatString = "";
			this.Grid3.GridColor = System.Drawing.Color.Silver;
			this.Grid3.GridColorFixed = System.Drawing.Color.Black;
			this.Grid3.GridLinesVisible = true;
			this.Grid3.GridLineWidth = 1;
			this.Grid3.HorisontalGridLinesVisibleOnly = true;
			this.Grid3.IsGridWorkingControl = false;
			this.Grid3.IsShowingChangeHistory = false;
			this.Grid3.KeepLineGuidsWithRowContent = false;
			this.Grid3.KillHighlight = false;
			this.Grid3.LeftCol = 1;
			this.Grid3.Location = new System.Drawing.Point(0, 6);
			this.Grid3.Lookup = false;
			this.Grid3.MaxRows = 5000;
			this.Grid3.MouseIcon = null;
			this.Grid3.Name = "Grid3";
			this.Grid3.NoEditFlag = false;
			this.Grid3.Outlook = false;
			this.Grid3.Picklist = false;
			this.Grid3.PictureBackColor = System.Drawing.SystemColors.Control;
			this.Grid3.PictureType = 0;
			this.Grid3.Quicklist = false;
			this.Grid3.Redraw = false;
			this.Grid3.Row = 1;
			this.Grid3.RowHeadersVisible = true;
			this.Grid3.RowHeightMin = 0;
			this.Grid3.Rows = 21;
			this.Grid3.RowSel = 1;
			this.Grid3.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.Grid3.ScrollTrack = false;
			this.Grid3.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.Grid3.Shortcut = false;
			this.Grid3.Size = new System.Drawing.Size(677, 109);
			this.Grid3.SortColumn = 0;
			this.Grid3.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid3.SuppressEnterCell = false;
			this.Grid3.SuppressLeaveCell = false;
			this.Grid3.SupressDefault = false;
			this.Grid3.TabIndex = 46;
			this.Grid3.Tag = "fdrpeq";
			this.Grid3.TextDefault = "";
			this.Grid3.TextDisplay = true;
			this.Grid3.TextOffset = 0;
			this.Grid3.TopRow = 1;
			this.Grid3.UserTag1 = "";
			this.Grid3.WordWrap = false;
			this.Grid3.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid3_ColResize);
			this.Grid3.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid3_DblClick);
			this.Grid3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid3_KeyDownEvent);
			this.Grid3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid3_KeyPressEvent);
			this.Grid3.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid3_ColumnHeaderDblClick);
			this.Grid3.Leave += new System.EventHandler(this.Grid3_Leave);
			this.Grid3.Enter += new System.EventHandler(this.Grid3_Enter);
			this.Grid3.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid3_MouseDownEvent);
			this.Grid3.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid3_LeaveCell);
			this.Grid3.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid3_RowColChange);
			this.Grid3.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid3_MultiCellSelectionChanged);
			// 
			// _SSTab1_TabPage3
			// 
			this._SSTab1_TabPage3.Controls.Add(this.panel4);
			this._SSTab1_TabPage3.Location = new System.Drawing.Point(4, 26);
			this._SSTab1_TabPage3.Name = "_SSTab1_TabPage3";
			this._SSTab1_TabPage3.Size = new System.Drawing.Size(677, 121);
			this._SSTab1_TabPage3.TabIndex = 3;
			this._SSTab1_TabPage3.Text = "Units";
			this._SSTab1_TabPage3.UseVisualStyleBackColor = true;
			// 
			// panel4
			// 
			this.panel4.BackColor = System.Drawing.SystemColors.Control;
			this.panel4.Controls.Add(this._Btn_Gtx_4);
			this.panel4.Controls.Add(this.Text5);
			this.panel4.Controls.Add(this.Grid4);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Margin = new System.Windows.Forms.Padding(0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(677, 121);
			this.panel4.TabIndex = 54;
			// 
			// Text5
			// 
			this.Text5.AcceptsReturn = true;
			this.Text5.BackColor = System.Drawing.SystemColors.Window;
			this.Text5.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.Text5.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.Text5.DataChanged = true;
			this.Text5.DataField = "";
			this.Text5.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Text5.HasChangeHistory = false;
			this.Text5.HasSecurity = false;
			this.Text5.HideCaret = false;
			this.Text5.IsGridTextBox = true;
			this.Text5.KillF7Default = false;
			this.Text5.Location = new System.Drawing.Point(76, 45);
			this.Text5.MaxLength = 0;
			this.Text5.Name = "Text5";
			this.Text5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text5.SelectTextOnEnter = true;
			this.Text5.Size = new System.Drawing.Size(182, 16);
			this.Text5.SuppressMessages = false;
			this.Text5.SuppressSelectOnFocus = false;
			this.Text5.TabIndex = 49;
			this.Text5.Text = "Text5";
			this.Text5.UnderlineColor = System.Drawing.Color.Red;
			this.Text5.Visible = false;
			this.Text5.TextChanged += new System.EventHandler(this.Text5_TextChanged);
			this.Text5.Enter += new System.EventHandler(this.Text5_Enter);
			this.Text5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text5_KeyDown);
			this.Text5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text5_KeyPress);
			this.Text5.Leave += new System.EventHandler(this.Text5_Leave);
			this.Text5.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text5_MouseDown);
			// 
			// Grid4
			// 
			this.Grid4.AllowBigSelection = false;
			this.Grid4.AllowColumnAccessToHiddenRows = false;
			this.Grid4.AllowUserToResizeColumns = true;
			this.Grid4.AllowUserToResizeRows = false;
			this.Grid4.AlternateGridColors = true;
			this.Grid4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.Grid4.BackColor = System.Drawing.SystemColors.Window;
			this.Grid4.BackColorBkg = System.Drawing.Color.Gray;
			this.Grid4.BackColorFixed = System.Drawing.SystemColors.Control;
			this.Grid4.BackColorSel = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
			this.Grid4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Grid4.Calendar = false;
			this.Grid4.CellAlignment = 1;
			this.Grid4.CellBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(51)))), ((int)(((byte)(153)))), ((int)(((byte)(255)))));
			this.Grid4.CellFontBold = false;
			this.Grid4.CellFontItalic = false;
			this.Grid4.CellFontName = "Segoe UI";
			this.Grid4.CellFontSize = 9F;
			this.Grid4.CellFontStrikeThrough = false;
			this.Grid4.CellFontUnderline = false;
			this.Grid4.CellFontWidth = 9F;
			this.Grid4.CellForeColor = System.Drawing.Color.White;
			this.Grid4.CellHeaderPicture = null;
			this.Grid4.CellPicture = null;
			this.Grid4.CellPictureAlignment = 0;
			this.Grid4.Clip = "";
			this.Grid4.Col = 1;
			this.Grid4.Cols = 53;
			this.Grid4.ColSel = 1;
			this.Grid4.ColumnHeaderBackColor = System.Drawing.Color.Empty;
			this.Grid4.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
			this.Grid4.ColumnHeadersVisible = true;
			this.Grid4.ColumnHeaderText = "";
			this.Grid4.CtlBackColor = System.Drawing.SystemColors.Control;
			this.Grid4.CtlEnabled = true;
			this.Grid4.CtlForeColor = System.Drawing.SystemColors.WindowText;
			this.Grid4.CtlText = "";
			this.Grid4.CurrentCellEnabled = true;
			this.Grid4.CurrentCellHasChangeHistory = false;
			this.Grid4.CurrentCellOverridden = false;
			this.Grid4.CursorDirection = 0;
			this.Grid4.FillRepeat = false;
			this.Grid4.FixedCols = 1;
			this.Grid4.FixedRows = 1;
			this.Grid4.FocusRect = false;
			this.Grid4.FontWidth = 9F;
			this.Grid4.ForeColorFixed = System.Drawing.SystemColors.ControlText;
			this.Grid4.ForeColorSel = System.Drawing.Color.White;
			this.Grid4.FormatString = "";
			this.Grid4.GridColor = System.Drawing.Color.Silver;
			this.Grid4.GridColorFixed = System.Drawing.Color.Black;
			this.Grid4.GridLinesVisible = true;
			this.Grid4.GridLineWidth = 1;
			this.Grid4.HorisontalGridLinesVisibleOnly = true;
			this.Grid4.IsGridWorkingControl = false;
			this.Grid4.IsShowingChangeHistory = false;
			this.Grid4.KeepLineGuidsWithRowContent = false;
			this.Grid4.KillHighlight = false;
			this.Grid4.LeftCol = 1;
			this.Grid4.Location = new System.Drawing.Point(0, 6);
			this.Grid4.Lookup = false;
			this.Grid4.MaxRows = 5000;
			this.Grid4.MouseIcon = null;
			this.Grid4.Name = "Grid4";
			this.Grid4.NoEditFlag = false;
			this.Grid4.Outlook = false;
			this.Grid4.Picklist = false;
			this.Grid4.PictureBackColor = System.Drawing.SystemColors.Control;
			this.Grid4.PictureType = 0;
			this.Grid4.Quicklist = false;
			this.Grid4.Redraw = false;
			this.Grid4.Row = 1;
			this.Grid4.RowHeadersVisible = true;
			this.Grid4.RowHeightMin = 0;
			this.Grid4.Rows = 21;
			this.Grid4.RowSel = 1;
			this.Grid4.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.Grid4.ScrollTrack = false;
			this.Grid4.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.Grid4.Shortcut = false;
			this.Grid4.Size = new System.Drawing.Size(677, 109);
			this.Grid4.SortColumn = 0;
			this.Grid4.SortOrder = System.Windows.Forms.SortOrder.None;
			this.Grid4.SuppressEnterCell = false;
			this.Grid4.SuppressLeaveCell = false;
			this.Grid4.SupressDefault = false;
			this.Grid4.TabIndex = 48;
			this.Grid4.Tag = "fdrpun";
			this.Grid4.TextDefault = "";
			this.Grid4.TextDisplay = true;
			this.Grid4.TextOffset = 0;
			this.Grid4.TopRow = 1;
			this.Grid4.UserTag1 = "";
			this.Grid4.WordWrap = false;
			this.Grid4.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid4_ColResize);
			this.Grid4.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid4_DblClick);
			this.Grid4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid4_KeyDownEvent);
			this.Grid4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid4_KeyPressEvent);
			this.Grid4.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(this.Grid4_ColumnHeaderDblClick);
			this.Grid4.Leave += new System.EventHandler(this.Grid4_Leave);
			this.Grid4.Enter += new System.EventHandler(this.Grid4_Enter);
			this.Grid4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid4_MouseDownEvent);
			this.Grid4.EnterCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.EnterCellHandler(this.Grid4_EnterCell);
			this.Grid4.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid4_LeaveCell);
			this.Grid4.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid4_RowColChange);
			this.Grid4.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid4_MultiCellSelectionChanged);
			// 
			// _Check1_2
			// 
			this._Check1_2.AutoSize = true;
			this._Check1_2.BackColor = System.Drawing.SystemColors.Control;
			this._Check1_2.Cursor = System.Windows.Forms.Cursors.Default;
			this._Check1_2.DataChanged = false;
			this._Check1_2.DataField = "fldrpt.lckedt";
			this._Check1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Check1_2.HasChangeHistory = false;
			this._Check1_2.HasSecurity = false;
			this._Check1_2.Location = new System.Drawing.Point(586, 172);
			this._Check1_2.Name = "_Check1_2";
			this._Check1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Check1_2.Size = new System.Drawing.Size(74, 19);
			this._Check1_2.TabIndex = 11;
			this._Check1_2.Tag = "";
			this._Check1_2.Text = "Lock Edit";
			this._Check1_2.UseVisualStyleBackColor = false;
			this._Check1_2.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
			this._Check1_2.Click += new System.EventHandler(this.Check1_Click);
			this._Check1_2.Enter += new System.EventHandler(this.Check1_Enter);
			this._Check1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this._Check1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Text1_5
			// 
			this._Text1_5.AcceptsReturn = true;
			this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_5.DataChanged = true;
			this._Text1_5.DataField = "fldrpt.tmptur";
			this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_5.HasChangeHistory = false;
			this._Text1_5.HasSecurity = false;
			this._Text1_5.HideCaret = false;
			this._Text1_5.IsGridTextBox = false;
			this._Text1_5.KillF7Default = false;
			this._Text1_5.Location = new System.Drawing.Point(455, 60);
			this._Text1_5.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_5.MaxLength = 0;
			this._Text1_5.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_5.Name = "_Text1_5";
			this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_5.SelectTextOnEnter = true;
			this._Text1_5.Size = new System.Drawing.Size(200, 23);
			this._Text1_5.SuppressMessages = false;
			this._Text1_5.SuppressSelectOnFocus = false;
			this._Text1_5.TabIndex = 6;
			this._Text1_5.Tag = " ";
			this._Text1_5.Text = "Temperature";
			this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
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
			this._Text1_4.DataField = "fldrpt.empnum";
			this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_4.HasChangeHistory = false;
			this._Text1_4.HasSecurity = false;
			this._Text1_4.HideCaret = false;
			this._Text1_4.IsGridTextBox = false;
			this._Text1_4.KillF7Default = false;
			this._Text1_4.Location = new System.Drawing.Point(105, 168);
			this._Text1_4.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_4.MaxLength = 0;
			this._Text1_4.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_4.Name = "_Text1_4";
			this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_4.SelectTextOnEnter = true;
			this._Text1_4.Size = new System.Drawing.Size(200, 23);
			this._Text1_4.SuppressMessages = false;
			this._Text1_4.SuppressSelectOnFocus = false;
			this._Text1_4.TabIndex = 5;
			this._Text1_4.Tag = " ";
			this._Text1_4.Text = "Reported by";
			this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_2.DataChanged = true;
			this._Text1_2.DataField = "fldrpt.wthcon";
			this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HasSecurity = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(455, 87);
			this._Text1_2.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(200, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 7;
			this._Text1_2.Tag = " ";
			this._Text1_2.Text = "Weather Conditions";
			this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_1
			// 
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_1.DataChanged = true;
			this._Text1_1.DataField = "fldrpt.rptdte";
			this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(105, 60);
			this._Text1_1.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(200, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 1;
			this._Text1_1.Tag = " ";
			this._Text1_1.Text = "Date";
			this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_14
			// 
			this._Text1_14.AcceptsReturn = true;
			this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_14.DataChanged = true;
			this._Text1_14.DataField = "fldrpt.ntetxt";
			this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_14.HasChangeHistory = false;
			this._Text1_14.HasSecurity = false;
			this._Text1_14.HideCaret = false;
			this._Text1_14.IsGridTextBox = false;
			this._Text1_14.KillF7Default = false;
			this._Text1_14.Location = new System.Drawing.Point(10, 116);
			this._Text1_14.MaxLength = 0;
			this._Text1_14.Multiline = true;
			this._Text1_14.Name = "_Text1_14";
			this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_14.SelectTextOnEnter = true;
			this._Text1_14.Size = new System.Drawing.Size(30, 17);
			this._Text1_14.SuppressMessages = false;
			this._Text1_14.SuppressSelectOnFocus = false;
			this._Text1_14.TabIndex = 37;
			this._Text1_14.TabStop = false;
			this._Text1_14.Tag = " ND";
			this._Text1_14.Text = "Notes";
			this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_14.Visible = false;
			this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Check1_1
			// 
			this._Check1_1.AutoSize = true;
			this._Check1_1.BackColor = System.Drawing.SystemColors.Control;
			this._Check1_1.Cursor = System.Windows.Forms.Cursors.Default;
			this._Check1_1.DataChanged = false;
			this._Check1_1.DataField = "fldrpt.hotlst";
			this._Check1_1.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Check1_1.HasChangeHistory = false;
			this._Check1_1.HasSecurity = false;
			this._Check1_1.Location = new System.Drawing.Point(456, 172);
			this._Check1_1.Name = "_Check1_1";
			this._Check1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Check1_1.Size = new System.Drawing.Size(67, 19);
			this._Check1_1.TabIndex = 10;
			this._Check1_1.Tag = "";
			this._Check1_1.Text = "Hot List";
			this._Check1_1.UseVisualStyleBackColor = false;
			this._Check1_1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
			this._Check1_1.Click += new System.EventHandler(this.Check1_Click);
			this._Check1_1.Enter += new System.EventHandler(this.Check1_Enter);
			this._Check1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this._Check1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// Frame_Total
			// 
			this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
			this.Frame_Total.Controls.Add(this._Text1_16);
			this.Frame_Total.Controls.Add(this._Text1_15);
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
			this.Frame_Total.Location = new System.Drawing.Point(0, 354);
			this.Frame_Total.MouseIcon = null;
			this.Frame_Total.Name = "Frame_Total";
			this.Frame_Total.PaintBackground = true;
			this.Frame_Total.Redraw = true;
			this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_Total.Size = new System.Drawing.Size(709, 26);
			this.Frame_Total.TabIndex = 32;
			StringFormat2.Alignment = System.Drawing.StringAlignment.Near;
			StringFormat2.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
			StringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			StringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
			StringFormat2.Trimming = System.Drawing.StringTrimming.None;
			this.Frame_Total.TextWidthStringFormat = StringFormat2;
			// 
			// _Text1_16
			// 
			this._Text1_16.AcceptsReturn = true;
			this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_16.DataChanged = true;
			this._Text1_16.DataField = "fldrpt.usrnme";
			this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_16.HasChangeHistory = false;
			this._Text1_16.HasSecurity = false;
			this._Text1_16.HideCaret = false;
			this._Text1_16.IsGridTextBox = false;
			this._Text1_16.KillF7Default = false;
			this._Text1_16.Location = new System.Drawing.Point(315, 0);
			this._Text1_16.MaxLength = 0;
			this._Text1_16.Name = "_Text1_16";
			this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_16.SelectTextOnEnter = true;
			this._Text1_16.Size = new System.Drawing.Size(100, 23);
			this._Text1_16.SuppressMessages = false;
			this._Text1_16.SuppressSelectOnFocus = false;
			this._Text1_16.TabIndex = 35;
			this._Text1_16.TabStop = false;
			this._Text1_16.Tag = "";
			this._Text1_16.Text = "User";
			this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_15
			// 
			this._Text1_15.AcceptsReturn = true;
			this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_15.DataChanged = true;
			this._Text1_15.DataField = "fldrpt.entdte";
			this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_15.HasChangeHistory = false;
			this._Text1_15.HasSecurity = false;
			this._Text1_15.HideCaret = false;
			this._Text1_15.IsGridTextBox = false;
			this._Text1_15.KillF7Default = false;
			this._Text1_15.Location = new System.Drawing.Point(115, 0);
			this._Text1_15.MaxLength = 0;
			this._Text1_15.Name = "_Text1_15";
			this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_15.SelectTextOnEnter = true;
			this._Text1_15.Size = new System.Drawing.Size(100, 23);
			this._Text1_15.SuppressMessages = false;
			this._Text1_15.SuppressSelectOnFocus = false;
			this._Text1_15.TabIndex = 33;
			this._Text1_15.TabStop = false;
			this._Text1_15.Tag = "";
			this._Text1_15.Text = "Entered";
			this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_0
			// 
			this._Text1_0.AcceptsReturn = true;
			this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_0.DataChanged = true;
			this._Text1_0.DataField = "fldrpt.recnum";
			this._Text1_0.Enabled = false;
			this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_0.HasChangeHistory = false;
			this._Text1_0.HasSecurity = false;
			this._Text1_0.HideCaret = false;
			this._Text1_0.IsGridTextBox = false;
			this._Text1_0.KillF7Default = false;
			this._Text1_0.Location = new System.Drawing.Point(4, 90);
			this._Text1_0.MaxLength = 0;
			this._Text1_0.Name = "_Text1_0";
			this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_0.SelectTextOnEnter = true;
			this._Text1_0.Size = new System.Drawing.Size(28, 23);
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
			this._Text1_18.DataField = "fldrpt.usrdf2";
			this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_18.HasChangeHistory = false;
			this._Text1_18.HasSecurity = false;
			this._Text1_18.HideCaret = false;
			this._Text1_18.IsGridTextBox = false;
			this._Text1_18.KillF7Default = false;
			this._Text1_18.Location = new System.Drawing.Point(455, 141);
			this._Text1_18.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_18.MaxLength = 0;
			this._Text1_18.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_18.Name = "_Text1_18";
			this._Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_18.SelectTextOnEnter = true;
			this._Text1_18.Size = new System.Drawing.Size(200, 23);
			this._Text1_18.SuppressMessages = false;
			this._Text1_18.SuppressSelectOnFocus = false;
			this._Text1_18.TabIndex = 9;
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
			this._Text1_17.DataField = "fldrpt.usrdf1";
			this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_17.HasChangeHistory = false;
			this._Text1_17.HasSecurity = false;
			this._Text1_17.HideCaret = false;
			this._Text1_17.IsGridTextBox = false;
			this._Text1_17.KillF7Default = false;
			this._Text1_17.Location = new System.Drawing.Point(455, 114);
			this._Text1_17.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_17.MaxLength = 0;
			this._Text1_17.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_17.Name = "_Text1_17";
			this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_17.SelectTextOnEnter = true;
			this._Text1_17.Size = new System.Drawing.Size(200, 23);
			this._Text1_17.SuppressMessages = false;
			this._Text1_17.SuppressSelectOnFocus = false;
			this._Text1_17.TabIndex = 8;
			this._Text1_17.Tag = " ";
			this._Text1_17.Text = "User Defined #1";
			this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
			this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_7
			// 
			this._Text1_7.AcceptsReturn = true;
			this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
			this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
			this._Text1_7.DataChanged = true;
			this._Text1_7.DataField = "fldrpt.dscrpt";
			this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_7.HasChangeHistory = false;
			this._Text1_7.HasSecurity = false;
			this._Text1_7.HideCaret = false;
			this._Text1_7.IsGridTextBox = false;
			this._Text1_7.KillF7Default = false;
			this._Text1_7.Location = new System.Drawing.Point(105, 141);
			this._Text1_7.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_7.MaxLength = 0;
			this._Text1_7.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_7.Name = "_Text1_7";
			this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_7.SelectTextOnEnter = true;
			this._Text1_7.Size = new System.Drawing.Size(200, 23);
			this._Text1_7.SuppressMessages = false;
			this._Text1_7.SuppressSelectOnFocus = false;
			this._Text1_7.TabIndex = 4;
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
			this._Text1_8.DataField = "fldrpt.phsnum";
			this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_8.HasChangeHistory = false;
			this._Text1_8.HasSecurity = false;
			this._Text1_8.HideCaret = false;
			this._Text1_8.IsGridTextBox = false;
			this._Text1_8.KillF7Default = false;
			this._Text1_8.Location = new System.Drawing.Point(105, 114);
			this._Text1_8.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_8.MaxLength = 0;
			this._Text1_8.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_8.Name = "_Text1_8";
			this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_8.SelectTextOnEnter = true;
			this._Text1_8.Size = new System.Drawing.Size(200, 23);
			this._Text1_8.SuppressMessages = false;
			this._Text1_8.SuppressSelectOnFocus = false;
			this._Text1_8.TabIndex = 3;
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
			this._Text1_3.DataField = "fldrpt.jobnum";
			this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
			this._Text1_3.HasChangeHistory = false;
			this._Text1_3.HasSecurity = false;
			this._Text1_3.HideCaret = false;
			this._Text1_3.IsGridTextBox = false;
			this._Text1_3.KillF7Default = false;
			this._Text1_3.Location = new System.Drawing.Point(105, 87);
			this._Text1_3.MaximumSize = new System.Drawing.Size(250, 23);
			this._Text1_3.MaxLength = 0;
			this._Text1_3.MinimumSize = new System.Drawing.Size(150, 23);
			this._Text1_3.Name = "_Text1_3";
			this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_3.SelectTextOnEnter = true;
			this._Text1_3.Size = new System.Drawing.Size(200, 23);
			this._Text1_3.SuppressMessages = false;
			this._Text1_3.SuppressSelectOnFocus = false;
			this._Text1_3.TabIndex = 2;
			this._Text1_3.Tag = " ";
			this._Text1_3.Text = "Job";
			this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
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
			this.StatusBar1.Location = new System.Drawing.Point(0, 408);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(709, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 56;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(638, 17);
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
			this.mbToolBar1.Size = new System.Drawing.Size(709, 27);
			this.mbToolBar1.TabIndex = 57;
			this.mbToolBar1.TabStop = false;
			// 
			// pnlOptionButtons
			// 
			this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
			this.pnlOptionButtons.Controls.Add(this._Command1_3);
			this.pnlOptionButtons.Controls.Add(this._Command1_1);
			this.pnlOptionButtons.Controls.Add(this._Command1_2);
			this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.pnlOptionButtons.Location = new System.Drawing.Point(0, 380);
			this.pnlOptionButtons.Name = "pnlOptionButtons";
			this.pnlOptionButtons.Size = new System.Drawing.Size(709, 28);
			this.pnlOptionButtons.TabIndex = 58;
			// 
			// Mnu_SavePrint
			// 
			this.Mnu_SavePrint.Name = "Mnu_SavePrint";
			this.Mnu_SavePrint.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
			this.Mnu_SavePrint.Size = new System.Drawing.Size(229, 22);
			this.Mnu_SavePrint.Text = "Save &And Print";
			// 
			// ImportantNotes
			// 
			this.ImportantNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.ImportantNotes.IsImportantNote = true;
			this.ImportantNotes.Location = new System.Drawing.Point(453, 60);
			this.ImportantNotes.Name = "ImportantNotes";
			this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
			this.ImportantNotes.TabIndex = 187;
			this.ImportantNotes.TabStop = false;
			this.ImportantNotes.Visible = false;
			this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
			// 
			// Frm6_11_6
			// 
			this.AllowDrop = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(709, 430);
			this.Controls.Add(this.ImportantNotes);
			this.Controls.Add(this.Frame_Total);
			this.Controls.Add(this.pnlOptionButtons);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this.SSTab1);
			this.Controls.Add(this._Btn_Find_0);
			this.Controls.Add(this._Text1_0);
			this.Controls.Add(this._Check1_2);
			this.Controls.Add(this._Text1_14);
			this.Controls.Add(this._Check1_1);
			this.Controls.Add(this._Btn_Sht_0);
			this.Controls.Add(this._Btn_Wnd_0);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this._Text1_4);
			this.Controls.Add(this._Text1_7);
			this.Controls.Add(this._Text1_8);
			this.Controls.Add(this._Text1_3);
			this.Controls.Add(this._Text1_1);
			this.Controls.Add(this._Text1_18);
			this.Controls.Add(this._Text1_17);
			this.Controls.Add(this._Text1_2);
			this.Controls.Add(this._Text1_5);
			this.Cursor = System.Windows.Forms.Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.HelpContextID = 6134;
			this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(9, 90);
			this.MinimumSize = new System.Drawing.Size(625, 450);
			this.Name = "Frm6_11_6";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Tag = "Frm6_11_6";
			this.Text = "6-11-6 Daily Field Reports";
			this.Activated += new System.EventHandler(this.Frm6_11_6_Activated);
			this.Closed += new System.EventHandler(this.Frm6_11_6_Closed);
			this.Deactivate += new System.EventHandler(this.Frm6_11_6_Deactivate);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm6_11_6_FormClosing);
			this.Load += new System.EventHandler(this.Frm6_11_6_Load);
			this.Shown += new System.EventHandler(this.Frm6_11_6_Shown);
			this.LocationChanged += new System.EventHandler(this.Frm6_11_6_LocationChanged);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Frm6_11_6_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Frm6_11_6_DragEnter);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm6_11_6_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm6_11_6_KeyPress);
			this.Resize += new System.EventHandler(this.Frm6_11_6_Resize);
			((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.SSTab1.ResumeLayout(false);
			this._SSTab1_TabPage0.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this._SSTab1_TabPage1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this._SSTab1_TabPage2.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this._SSTab1_TabPage3.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.panel4.PerformLayout();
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
