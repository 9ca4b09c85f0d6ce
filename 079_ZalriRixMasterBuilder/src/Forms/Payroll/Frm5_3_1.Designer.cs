namespace ZalriRix.MasterBuilder.Forms.Payroll
{
	using ZalriRix.MasterBuilder.Properties;

	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Windows.Forms;

	using ZalriRix.MasterBuilder.CodePort.Controls;


	partial class Frm5_3_1 : VbxForm
	{
		[DebuggerStepThrough]
		private void InitializeComponent()
		{
			this.components = new Container();
			StringFormat @__TextWidthStringFormat = new StringFormat();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm5_3_1));
			StringFormat @__TextWidthStringFormat1 = new StringFormat();
			StringFormat @__TextWidthStringFormat2 = new StringFormat();
			StringFormat @__TextWidthStringFormat3 = new StringFormat();
			this.ToolTip1 = new ToolTip(this.components);
			this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
			this._Btn_Wnd_0 = new System.Windows.Forms.Button();
			this._Btn_Sht_0 = new System.Windows.Forms.Button();
			this.MainMenu1 = new MenuStrip();
			this.Mnu_File = new ToolStripMenuItem();
			this.Mnu_New = new ToolStripMenuItem();
			this.Mnu_Save = new ToolStripMenuItem();
			this.Mnu_Recall = new ToolStripMenuItem();
			this.Mnu_FileSep = new ToolStripSeparator();
			this.Mnu_Find = new ToolStripMenuItem();
			this.Mnu_Count = new ToolStripMenuItem();
			this.Mnu_FileSep2 = new ToolStripSeparator();
			this.Mnu_Print = new ToolStripMenuItem();
			this.toolStripSeparator1 = new ToolStripSeparator();
			this.Mnu_Exit = new ToolStripMenuItem();
			this.Mnu_Edit = new ToolStripMenuItem();
			this.Mnu_Delete = new ToolStripMenuItem();
			this.Mnu_Copy = new ToolStripMenuItem();
			this.Mnu_Paste = new ToolStripMenuItem();
			this.Mnu_EditSep = new ToolStripSeparator();
			this.Mnu_UserDefinedFields = new ToolStripMenuItem();
			this.Mnu_Notes = new ToolStripMenuItem();
			this.Mnu_Attachments = new ToolStripMenuItem();
			this.Mnu_EditSep2 = new ToolStripSeparator();
			this.Mnu_Undo = new ToolStripMenuItem();
			this.Mnu_View = new ToolStripMenuItem();
			this.Mnu_ViewRecordHistory = new ToolStripMenuItem();
			this.Mnu_ViewFieldHistory = new ToolStripMenuItem();
			this.toolStripSeparator2 = new ToolStripSeparator();
			this.Mnu_ViewSecurity = new ToolStripMenuItem();
			this.Mnu_Options = new ToolStripMenuItem();
			this.Mnu_StdCalcs = new ToolStripMenuItem();
			this.Mnu_Update = new ToolStripMenuItem();
			this.Mnu_UpdateRateMax = new ToolStripMenuItem();
			this.Mnu_UpdateAll = new ToolStripMenuItem();
			this.Mnu_AllEmpoly = new ToolStripMenuItem();
			this.Mnu_UpdateEmployees = new ToolStripMenuItem();
			this.Mnu_UpdateMaxOnly = new ToolStripMenuItem();
			this.Mnu_UpdateAllMaxOnly = new ToolStripMenuItem();
			this.Mnu_CurrentEmployeeMaxOnly = new ToolStripMenuItem();
			this.toolStripSeparator3 = new ToolStripSeparator();
			this.Mnu_AllowNonStandardExpenseAccounts = new ToolStripMenuItem();
			this.Mnu_Help = new ToolStripMenuItem();
			this.Mnu_Context = new ToolStripMenuItem();
			this._Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Check1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Check1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Combo1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Check1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Check1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Check1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Check1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Check1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Check1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Check1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Check1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Check1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Check1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Check1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Check1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Check1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Combo1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Combo1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_32 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Combo1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Combo1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Combo1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this._Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Label1_3 = new System.Windows.Forms.Label();
			this.StatusBar1 = new StatusStrip();
			this.StatuBar1 = new ToolStripStatusLabel();
			this.groupBox1 = new GroupBox();
			this._Check1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.groupBox2 = new GroupBox();
			this._Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Combo1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
			this.groupBox3 = new GroupBox();
			this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
			this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
			this.pnlCanada = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._Text1_19 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Check1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.pnlStateSickHours = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.groupBox4 = new GroupBox();
			this._Check1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Text1_23 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_21 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_22 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.pnlAccounts = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
			this.MainMenu1.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.pnlCanada.SuspendLayout();
			this.pnlStateSickHours.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.pnlAccounts.SuspendLayout();
			this.SuspendLayout();
			// 
			// _Btn_Find_0
			// 
			this._Btn_Find_0.BackColor = Color.FromArgb(255, 255, 128);
			this._Btn_Find_0.BorderStyle = BorderStyle.FixedSingle;
			this._Btn_Find_0.CurrentX = 0;
			this._Btn_Find_0.CurrentY = 0;
			this._Btn_Find_0.Cursor = Cursors.Default;
			this._Btn_Find_0.DataField = "";
			this._Btn_Find_0.DragIcon = null;
			this._Btn_Find_0.DrawMode = 0;
			this._Btn_Find_0.DrawStyle = 0;
			this._Btn_Find_0.DrawWidth = 1;
			this._Btn_Find_0.FillColor = Color.Empty;
			this._Btn_Find_0.FillStyle = 0;
			this._Btn_Find_0.Location = new System.Drawing.Point(55, 108);
			this._Btn_Find_0.MouseIcon = null;
			this._Btn_Find_0.Name = "_Btn_Find_0";
			this._Btn_Find_0.Redraw = true;
			this._Btn_Find_0.RightToLeft = RightToLeft.No;
			this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
			this._Btn_Find_0.TabIndex = 64;
			this._Btn_Find_0.TabStop = false;
			__TextWidthStringFormat.Alignment = StringAlignment.Near;
			__TextWidthStringFormat.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			__TextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			__TextWidthStringFormat.LineAlignment = StringAlignment.Near;
			__TextWidthStringFormat.Trimming = StringTrimming.None;
			this._Btn_Find_0.TextWidthStringFormat = __TextWidthStringFormat;
			this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
			this._Btn_Find_0.Visible = false;
			// 
			// _Btn_Wnd_0
			// 
			this._Btn_Wnd_0.BackColor = SystemColors.Control;
			this._Btn_Wnd_0.Cursor = Cursors.Default;
			this._Btn_Wnd_0.FlatAppearance.BorderColor = SystemColors.Control;
			this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
			this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
			this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
			this._Btn_Wnd_0.FlatStyle = FlatStyle.Flat;
			this._Btn_Wnd_0.ForeColor = SystemColors.ControlText;
			this._Btn_Wnd_0.Image = Resources.Lookup;
			this._Btn_Wnd_0.Location = new System.Drawing.Point(1, 108);
			this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
			this._Btn_Wnd_0.RightToLeft = RightToLeft.No;
			this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_0.TabIndex = 56;
			this._Btn_Wnd_0.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
			this._Btn_Wnd_0.UseVisualStyleBackColor = false;
			this._Btn_Wnd_0.Visible = false;
			this._Btn_Wnd_0.Click += new EventHandler(this.Btn_Wnd_Click);
			this._Btn_Wnd_0.MouseEnter += new EventHandler(this.Btn_Wnd_MouseEnter);
			this._Btn_Wnd_0.MouseLeave += new EventHandler(this.Btn_Wnd_MouseLeave);
			// 
			// _Btn_Sht_0
			// 
			this._Btn_Sht_0.BackColor = SystemColors.Control;
			this._Btn_Sht_0.Cursor = Cursors.Default;
			this._Btn_Sht_0.FlatAppearance.BorderColor = SystemColors.Control;
			this._Btn_Sht_0.FlatAppearance.BorderSize = 0;
			this._Btn_Sht_0.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
			this._Btn_Sht_0.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
			this._Btn_Sht_0.FlatStyle = FlatStyle.Flat;
			this._Btn_Sht_0.ForeColor = SystemColors.ControlText;
			this._Btn_Sht_0.Image = (Image)resources.GetObject("_Btn_Sht_0.Image");
			this._Btn_Sht_0.Location = new System.Drawing.Point(26, 108);
			this._Btn_Sht_0.Name = "_Btn_Sht_0";
			this._Btn_Sht_0.RightToLeft = RightToLeft.No;
			this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Sht_0.TabIndex = 55;
			this._Btn_Sht_0.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
			this._Btn_Sht_0.UseVisualStyleBackColor = false;
			this._Btn_Sht_0.Visible = false;
			this._Btn_Sht_0.Click += new EventHandler(this.Btn_Sht_Click);
			this._Btn_Sht_0.MouseEnter += new EventHandler(this.Btn_Sht_MouseEnter);
			this._Btn_Sht_0.MouseLeave += new EventHandler(this.Btn_Sht_MouseLeave);
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = SystemColors.MenuBar;
			this.MainMenu1.Items.AddRange(new ToolStripItem[] {this.Mnu_File, this.Mnu_Edit, this.Mnu_View, this.Mnu_Options, this.Mnu_Help});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(844, 24);
			this.MainMenu1.TabIndex = 72;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new ToolStripItem[] {this.Mnu_New, this.Mnu_Save, this.Mnu_Recall, this.Mnu_FileSep, this.Mnu_Find, this.Mnu_Count, this.Mnu_FileSep2, this.Mnu_Print, this.toolStripSeparator1, this.Mnu_Exit});
			this.Mnu_File.ForeColor = SystemColors.ControlText;
			this.Mnu_File.Name = "Mnu_File";
			this.Mnu_File.Size = new System.Drawing.Size(37, 20);
			this.Mnu_File.Text = "&File";
			// 
			// Mnu_New
			// 
			this.Mnu_New.Name = "Mnu_New";
			this.Mnu_New.ShortcutKeys = Keys.N | Keys.Control;
			this.Mnu_New.Size = new System.Drawing.Size(146, 22);
			this.Mnu_New.Text = "&New";
			this.Mnu_New.Click += new EventHandler(this.Mnu_New_Click);
			// 
			// Mnu_Save
			// 
			this.Mnu_Save.Name = "Mnu_Save";
			this.Mnu_Save.ShortcutKeys = Keys.S | Keys.Control;
			this.Mnu_Save.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Save.Text = "&Save";
			this.Mnu_Save.Click += new EventHandler(this.Mnu_Save_Click);
			// 
			// Mnu_Recall
			// 
			this.Mnu_Recall.Name = "Mnu_Recall";
			this.Mnu_Recall.ShortcutKeys = Keys.R | Keys.Control;
			this.Mnu_Recall.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Recall.Text = "&Recall";
			this.Mnu_Recall.Click += new EventHandler(this.Mnu_Recall_Click);
			// 
			// Mnu_FileSep
			// 
			this.Mnu_FileSep.Name = "Mnu_FileSep";
			this.Mnu_FileSep.Size = new System.Drawing.Size(143, 6);
			// 
			// Mnu_Find
			// 
			this.Mnu_Find.Name = "Mnu_Find";
			this.Mnu_Find.ShortcutKeys = Keys.F | Keys.Control;
			this.Mnu_Find.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Find.Text = "&Find";
			this.Mnu_Find.Click += new EventHandler(this.Mnu_Find_Click);
			// 
			// Mnu_Count
			// 
			this.Mnu_Count.Name = "Mnu_Count";
			this.Mnu_Count.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Count.Text = "&Count";
			this.Mnu_Count.Click += new EventHandler(this.Mnu_Count_Click);
			// 
			// Mnu_FileSep2
			// 
			this.Mnu_FileSep2.Name = "Mnu_FileSep2";
			this.Mnu_FileSep2.Size = new System.Drawing.Size(143, 6);
			// 
			// Mnu_Print
			// 
			this.Mnu_Print.Name = "Mnu_Print";
			this.Mnu_Print.ShortcutKeys = Keys.P | Keys.Control;
			this.Mnu_Print.Size = new System.Drawing.Size(146, 22);
			this.Mnu_Print.Text = "&Print";
			this.Mnu_Print.Click += new EventHandler(this.Mnu_Print_Click);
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
			this.Mnu_Exit.Click += new EventHandler(this.Mnu_Exit_Click);
			// 
			// Mnu_Edit
			// 
			this.Mnu_Edit.BackColor = SystemColors.Control;
			this.Mnu_Edit.DropDownItems.AddRange(new ToolStripItem[] {this.Mnu_Delete, this.Mnu_Copy, this.Mnu_Paste, this.Mnu_EditSep, this.Mnu_UserDefinedFields, this.Mnu_Notes, this.Mnu_Attachments, this.Mnu_EditSep2, this.Mnu_Undo});
			this.Mnu_Edit.ForeColor = SystemColors.ControlText;
			this.Mnu_Edit.Name = "Mnu_Edit";
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.Mnu_Edit.Text = "&Edit";
			// 
			// Mnu_Delete
			// 
			this.Mnu_Delete.Name = "Mnu_Delete";
			this.Mnu_Delete.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Delete.Text = "&Delete Calculation";
			this.Mnu_Delete.Click += new EventHandler(this.Mnu_Delete_Click);
			// 
			// Mnu_Copy
			// 
			this.Mnu_Copy.Name = "Mnu_Copy";
			this.Mnu_Copy.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Copy.Text = "&Copy Calculation";
			this.Mnu_Copy.Click += new EventHandler(this.Mnu_Copy_Click);
			// 
			// Mnu_Paste
			// 
			this.Mnu_Paste.Name = "Mnu_Paste";
			this.Mnu_Paste.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Paste.Text = "&Paste Calculation";
			this.Mnu_Paste.Click += new EventHandler(this.Mnu_Paste_Click);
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
			this.Mnu_UserDefinedFields.Click += new EventHandler(this.Mnu_UserDefinedFields_Click);
			// 
			// Mnu_Notes
			// 
			this.Mnu_Notes.Name = "Mnu_Notes";
			this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Notes.Text = "Calculation &Notes";
			this.Mnu_Notes.Click += new EventHandler(this.Mnu_Notes_Click);
			// 
			// Mnu_Attachments
			// 
			this.Mnu_Attachments.Name = "Mnu_Attachments";
			this.Mnu_Attachments.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Attachments.Text = "&Attachments";
			this.Mnu_Attachments.Click += new EventHandler(this.Mnu_Attachments_Click);
			// 
			// Mnu_EditSep2
			// 
			this.Mnu_EditSep2.Name = "Mnu_EditSep2";
			this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
			// 
			// Mnu_Undo
			// 
			this.Mnu_Undo.Name = "Mnu_Undo";
			this.Mnu_Undo.ShortcutKeys = Keys.Z | Keys.Control;
			this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Undo.Text = "&Undo Typing";
			this.Mnu_Undo.Click += new EventHandler(this.Mnu_Undo_Click);
			// 
			// Mnu_View
			// 
			this.Mnu_View.BackColor = SystemColors.Control;
			this.Mnu_View.DropDownItems.AddRange(new ToolStripItem[] {this.Mnu_ViewRecordHistory, this.Mnu_ViewFieldHistory, this.toolStripSeparator2, this.Mnu_ViewSecurity});
			this.Mnu_View.ForeColor = SystemColors.ControlText;
			this.Mnu_View.Name = "Mnu_View";
			this.Mnu_View.Size = new System.Drawing.Size(44, 20);
			this.Mnu_View.Text = "&View";
			// 
			// Mnu_ViewRecordHistory
			// 
			this.Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
			this.Mnu_ViewRecordHistory.Size = new System.Drawing.Size(152, 22);
			this.Mnu_ViewRecordHistory.Text = "&Record History";
			this.Mnu_ViewRecordHistory.Click += new EventHandler(this.Mnu_ViewRecordHistory_Click);
			// 
			// Mnu_ViewFieldHistory
			// 
			this.Mnu_ViewFieldHistory.CheckOnClick = true;
			this.Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
			this.Mnu_ViewFieldHistory.Size = new System.Drawing.Size(152, 22);
			this.Mnu_ViewFieldHistory.Text = "&Field History";
			this.Mnu_ViewFieldHistory.Click += new EventHandler(this.Mnu_ViewFieldHistory_Click);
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
			this.Mnu_ViewSecurity.Click += new EventHandler(this.Mnu_ViewSecurity_Click);
			// 
			// Mnu_Options
			// 
			this.Mnu_Options.BackColor = SystemColors.Control;
			this.Mnu_Options.DropDownItems.AddRange(new ToolStripItem[] {this.Mnu_StdCalcs, this.Mnu_Update, this.toolStripSeparator3, this.Mnu_AllowNonStandardExpenseAccounts});
			this.Mnu_Options.ForeColor = SystemColors.ControlText;
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			// 
			// Mnu_StdCalcs
			// 
			this.Mnu_StdCalcs.Name = "Mnu_StdCalcs";
			this.Mnu_StdCalcs.Size = new System.Drawing.Size(317, 22);
			this.Mnu_StdCalcs.Tag = "ADMINONLY";
			this.Mnu_StdCalcs.Text = "Create &Standard Calculations";
			this.Mnu_StdCalcs.Click += new EventHandler(this.Mnu_StdCalcs_Click);
			// 
			// Mnu_Update
			// 
			this.Mnu_Update.DropDownItems.AddRange(new ToolStripItem[] {this.Mnu_UpdateRateMax, this.Mnu_UpdateMaxOnly});
			this.Mnu_Update.Name = "Mnu_Update";
			this.Mnu_Update.Size = new System.Drawing.Size(317, 22);
			this.Mnu_Update.Text = "Save and &Update Employees";
			this.Mnu_Update.Click += new EventHandler(this.Mnu_Update_Click);
			// 
			// Mnu_UpdateRateMax
			// 
			this.Mnu_UpdateRateMax.DropDownItems.AddRange(new ToolStripItem[] {this.Mnu_UpdateAll, this.Mnu_AllEmpoly, this.Mnu_UpdateEmployees});
			this.Mnu_UpdateRateMax.Name = "Mnu_UpdateRateMax";
			this.Mnu_UpdateRateMax.Size = new System.Drawing.Size(260, 22);
			this.Mnu_UpdateRateMax.Text = "Update Default &Rate and Maximum";
			this.Mnu_UpdateRateMax.Click += new EventHandler(this.Mnu_UpdateRateMax_Click);
			// 
			// Mnu_UpdateAll
			// 
			this.Mnu_UpdateAll.Name = "Mnu_UpdateAll";
			this.Mnu_UpdateAll.Size = new System.Drawing.Size(242, 22);
			this.Mnu_UpdateAll.Tag = "mscfld.53100a";
			this.Mnu_UpdateAll.Text = "&ALL Employees";
			this.Mnu_UpdateAll.Click += new EventHandler(this.Mnu_UpdateAll_Click);
			// 
			// Mnu_AllEmpoly
			// 
			this.Mnu_AllEmpoly.Name = "Mnu_AllEmpoly";
			this.Mnu_AllEmpoly.Size = new System.Drawing.Size(242, 22);
			this.Mnu_AllEmpoly.Tag = "mscfld.53100b";
			this.Mnu_AllEmpoly.Text = "'&Current'  Employees";
			this.Mnu_AllEmpoly.Click += new EventHandler(this.Mnu_AllEmpoly_Click);
			// 
			// Mnu_UpdateEmployees
			// 
			this.Mnu_UpdateEmployees.Name = "Mnu_UpdateEmployees";
			this.Mnu_UpdateEmployees.Size = new System.Drawing.Size(242, 22);
			this.Mnu_UpdateEmployees.Tag = "mscfld.53100c";
			this.Mnu_UpdateEmployees.Text = "&Employees with this Calculation";
			this.Mnu_UpdateEmployees.Click += new EventHandler(this.Mnu_UpdateEmployees_Click);
			// 
			// Mnu_UpdateMaxOnly
			// 
			this.Mnu_UpdateMaxOnly.DropDownItems.AddRange(new ToolStripItem[] {this.Mnu_UpdateAllMaxOnly, this.Mnu_CurrentEmployeeMaxOnly});
			this.Mnu_UpdateMaxOnly.Name = "Mnu_UpdateMaxOnly";
			this.Mnu_UpdateMaxOnly.Size = new System.Drawing.Size(260, 22);
			this.Mnu_UpdateMaxOnly.Text = "Update &Maximum Only";
			this.Mnu_UpdateMaxOnly.Click += new EventHandler(this.Mnu_UpdateMaxOnly_Click);
			// 
			// Mnu_UpdateAllMaxOnly
			// 
			this.Mnu_UpdateAllMaxOnly.Name = "Mnu_UpdateAllMaxOnly";
			this.Mnu_UpdateAllMaxOnly.Size = new System.Drawing.Size(291, 22);
			this.Mnu_UpdateAllMaxOnly.Tag = "mscfld.53100d";
			this.Mnu_UpdateAllMaxOnly.Text = "&ALL Employees with this Calculation";
			this.Mnu_UpdateAllMaxOnly.Click += new EventHandler(this.Mnu_UpdateAllMaxOnly_Click);
			// 
			// Mnu_CurrentEmployeeMaxOnly
			// 
			this.Mnu_CurrentEmployeeMaxOnly.Name = "Mnu_CurrentEmployeeMaxOnly";
			this.Mnu_CurrentEmployeeMaxOnly.Size = new System.Drawing.Size(291, 22);
			this.Mnu_CurrentEmployeeMaxOnly.Tag = "mscfld.53100e";
			this.Mnu_CurrentEmployeeMaxOnly.Text = "'&Current' Employees with this Calculation";
			this.Mnu_CurrentEmployeeMaxOnly.Click += new EventHandler(this.Mnu_CurrentEmployeeMaxOnly_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(314, 6);
			// 
			// Mnu_AllowNonStandardExpenseAccounts
			// 
			this.Mnu_AllowNonStandardExpenseAccounts.Name = "Mnu_AllowNonStandardExpenseAccounts";
			this.Mnu_AllowNonStandardExpenseAccounts.Size = new System.Drawing.Size(317, 22);
			this.Mnu_AllowNonStandardExpenseAccounts.Text = "&Allow Use of Non-Standard Expense Accounts";
			this.Mnu_AllowNonStandardExpenseAccounts.Click += new EventHandler(this.Mnu_AllowNonStandardExpenseAccounts_Click);
			// 
			// Mnu_Help
			// 
			this.Mnu_Help.BackColor = SystemColors.Control;
			this.Mnu_Help.DropDownItems.AddRange(new ToolStripItem[] {this.Mnu_Context});
			this.Mnu_Help.ForeColor = SystemColors.ControlText;
			this.Mnu_Help.Name = "Mnu_Help";
			this.Mnu_Help.Size = new System.Drawing.Size(44, 20);
			this.Mnu_Help.Text = "&Help";
			this.Mnu_Help.Click += new EventHandler(this.mnu_Help_Click);
			// 
			// Mnu_Context
			// 
			this.Mnu_Context.Name = "Mnu_Context";
			this.Mnu_Context.ShortcutKeys = Keys.F1;
			this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
			this.Mnu_Context.Text = "&About this Window";
			this.Mnu_Context.Click += new EventHandler(this.mnu_Context_Click);
			// 
			// _Text1_14
			// 
			this._Text1_14.AcceptsReturn = true;
			this._Text1_14.BackColor = SystemColors.Window;
			this._Text1_14.Cursor = Cursors.IBeam;
			this._Text1_14.DataChanged = true;
			this._Text1_14.DataField = "payded.addexm";
			this._Text1_14.ForeColor = SystemColors.WindowText;
			this._Text1_14.HasChangeHistory = false;
			this._Text1_14.HasSecurity = false;
			this._Text1_14.HideCaret = false;
			this._Text1_14.IsGridTextBox = false;
			this._Text1_14.KillF7Default = false;
			this._Text1_14.Location = new System.Drawing.Point(217, 81);
			this._Text1_14.MaxLength = 0;
			this._Text1_14.Name = "_Text1_14";
			this._Text1_14.RightToLeft = RightToLeft.No;
			this._Text1_14.SelectTextOnEnter = true;
			this._Text1_14.Size = new System.Drawing.Size(98, 23);
			this._Text1_14.SuppressMessages = false;
			this._Text1_14.SuppressSelectOnFocus = false;
			this._Text1_14.TabIndex = 29;
			this._Text1_14.Tag = "ND";
			this._Text1_14.Text = "Exemption Amnt";
			this._Text1_14.TextAlign = HorizontalAlignment.Right;
			this._Text1_14.UnderlineColor = Color.Red;
			this._Text1_14.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_14.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_14.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_14.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Text1_13
			// 
			this._Text1_13.AcceptsReturn = true;
			this._Text1_13.BackColor = SystemColors.Window;
			this._Text1_13.Cursor = Cursors.IBeam;
			this._Text1_13.DataChanged = true;
			this._Text1_13.DataField = "payded.w2_cde";
			this._Text1_13.ForeColor = SystemColors.WindowText;
			this._Text1_13.HasChangeHistory = false;
			this._Text1_13.HasSecurity = false;
			this._Text1_13.HideCaret = false;
			this._Text1_13.IsGridTextBox = false;
			this._Text1_13.KillF7Default = false;
			this._Text1_13.Location = new System.Drawing.Point(239, 82);
			this._Text1_13.MaxLength = 0;
			this._Text1_13.Name = "_Text1_13";
			this._Text1_13.RightToLeft = RightToLeft.No;
			this._Text1_13.SelectTextOnEnter = true;
			this._Text1_13.Size = new System.Drawing.Size(75, 23);
			this._Text1_13.SuppressMessages = false;
			this._Text1_13.SuppressSelectOnFocus = false;
			this._Text1_13.TabIndex = 33;
			this._Text1_13.Tag = " ";
			this._Text1_13.Text = "W2 Code";
			this._Text1_13.UnderlineColor = Color.Red;
			this._Text1_13.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_13.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_13.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_13.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Text1_12
			// 
			this._Text1_12.AcceptsReturn = true;
			this._Text1_12.BackColor = SystemColors.Window;
			this._Text1_12.Cursor = Cursors.IBeam;
			this._Text1_12.DataChanged = true;
			this._Text1_12.DataField = "payded.w2_box";
			this._Text1_12.ForeColor = SystemColors.WindowText;
			this._Text1_12.HasChangeHistory = false;
			this._Text1_12.HasSecurity = false;
			this._Text1_12.HideCaret = false;
			this._Text1_12.IsGridTextBox = false;
			this._Text1_12.KillF7Default = false;
			this._Text1_12.Location = new System.Drawing.Point(115, 82);
			this._Text1_12.MaxLength = 0;
			this._Text1_12.Name = "_Text1_12";
			this._Text1_12.RightToLeft = RightToLeft.No;
			this._Text1_12.SelectTextOnEnter = true;
			this._Text1_12.Size = new System.Drawing.Size(40, 23);
			this._Text1_12.SuppressMessages = false;
			this._Text1_12.SuppressSelectOnFocus = false;
			this._Text1_12.TabIndex = 32;
			this._Text1_12.Tag = " ";
			this._Text1_12.Text = "W2 Box";
			this._Text1_12.TextAlign = HorizontalAlignment.Right;
			this._Text1_12.UnderlineColor = Color.Red;
			this._Text1_12.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_12.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_12.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_12.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Check1_14
			// 
			this._Check1_14.AutoSize = true;
			this._Check1_14.BackColor = SystemColors.Control;
			this._Check1_14.Cursor = Cursors.Default;
			this._Check1_14.DataChanged = false;
			this._Check1_14.DataField = "payded.dspinc";
			this._Check1_14.ForeColor = SystemColors.WindowText;
			this._Check1_14.HasChangeHistory = false;
			this._Check1_14.HasSecurity = false;
			this._Check1_14.Location = new System.Drawing.Point(636, 493);
			this._Check1_14.Name = "_Check1_14";
			this._Check1_14.RightToLeft = RightToLeft.No;
			this._Check1_14.Size = new System.Drawing.Size(131, 19);
			this._Check1_14.TabIndex = 37;
			this._Check1_14.Tag = "ND";
			this._Check1_14.Text = "Disposable earnings";
			this._Check1_14.UseVisualStyleBackColor = false;
			this._Check1_14.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_14.Click += new EventHandler(this.Check1_Click);

			this._Check1_14.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_14.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_14.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Text1_7
			// 
			this._Text1_7.AcceptsReturn = true;
			this._Text1_7.BackColor = SystemColors.Window;
			this._Text1_7.Cursor = Cursors.IBeam;
			this._Text1_7.DataChanged = true;
			this._Text1_7.DataField = "payded.exmdol";
			this._Text1_7.ForeColor = SystemColors.WindowText;
			this._Text1_7.HasChangeHistory = false;
			this._Text1_7.HasSecurity = false;
			this._Text1_7.HideCaret = false;
			this._Text1_7.IsGridTextBox = false;
			this._Text1_7.KillF7Default = false;
			this._Text1_7.Location = new System.Drawing.Point(115, 81);
			this._Text1_7.MaxLength = 0;
			this._Text1_7.Name = "_Text1_7";
			this._Text1_7.RightToLeft = RightToLeft.No;
			this._Text1_7.SelectTextOnEnter = true;
			this._Text1_7.Size = new System.Drawing.Size(98, 23);
			this._Text1_7.SuppressMessages = false;
			this._Text1_7.SuppressSelectOnFocus = false;
			this._Text1_7.TabIndex = 28;
			this._Text1_7.Tag = "ND";
			this._Text1_7.Text = "Exemption Amnt";
			this._Text1_7.TextAlign = HorizontalAlignment.Right;
			this._Text1_7.UnderlineColor = Color.Red;
			this._Text1_7.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_7.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_7.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_7.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Check1_13
			// 
			this._Check1_13.AutoSize = true;
			this._Check1_13.BackColor = SystemColors.Control;
			this._Check1_13.Cursor = Cursors.Default;
			this._Check1_13.DataChanged = false;
			this._Check1_13.DataField = "payded.dftact";
			this._Check1_13.ForeColor = SystemColors.WindowText;
			this._Check1_13.HasChangeHistory = false;
			this._Check1_13.HasSecurity = false;
			this._Check1_13.Location = new System.Drawing.Point(636, 516);
			this._Check1_13.Name = "_Check1_13";
			this._Check1_13.RightToLeft = RightToLeft.No;
			this._Check1_13.Size = new System.Drawing.Size(163, 19);
			this._Check1_13.TabIndex = 38;
			this._Check1_13.Tag = "ND";
			this._Check1_13.Text = "Default to new employees";
			this._Check1_13.UseVisualStyleBackColor = false;
			this._Check1_13.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_13.Click += new EventHandler(this.Check1_Click);

			this._Check1_13.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_13.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_13.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Combo1_8
			// 
			this._Combo1_8.BackColor = SystemColors.Window;
			this._Combo1_8.Cursor = Cursors.Default;
			this._Combo1_8.DataChanged = false;
			this._Combo1_8.DataField = "payded.bnftyp";
			this._Combo1_8.DropDownStyle = ComboBoxStyle.DropDownList;
			this._Combo1_8.DropDownStyleIsDropDown = false;
			this._Combo1_8.ForeColor = SystemColors.WindowText;
			this._Combo1_8.HasChangeHistory = false;
			this._Combo1_8.HasSecurity = false;
			this._Combo1_8.Location = new System.Drawing.Point(115, 54);
			this._Combo1_8.Name = "_Combo1_8";
			this._Combo1_8.RightToLeft = RightToLeft.No;
			this._Combo1_8.Size = new System.Drawing.Size(199, 23);
			this._Combo1_8.TabIndex = 31;
			this._Combo1_8.Tag = "";
			this._Combo1_8.SelectedIndexChanged += new EventHandler(this.combo1_SelectedIndexChanged);
			this._Combo1_8.Click += new EventHandler(this.combo1_Click);
			this._Combo1_8.Enter += new EventHandler(this.Combo1_Enter);
			this._Combo1_8.KeyDown += new KeyEventHandler(this.Combo1_KeyDown);
			this._Combo1_8.KeyPress += new KeyPressEventHandler(this.Combo1_KeyPress);
			this._Combo1_8.Leave += new EventHandler(this.Combo1_Leave);
			// 
			// _Text1_9
			// 
			this._Text1_9.AcceptsReturn = true;
			this._Text1_9.BackColor = SystemColors.Window;
			this._Text1_9.Cursor = Cursors.IBeam;
			this._Text1_9.DataChanged = true;
			this._Text1_9.DataField = "payded.taxste";
			this._Text1_9.ForeColor = SystemColors.WindowText;
			this._Text1_9.HasChangeHistory = false;
			this._Text1_9.HasSecurity = false;
			this._Text1_9.HideCaret = false;
			this._Text1_9.IsGridTextBox = false;
			this._Text1_9.KillF7Default = false;
			this._Text1_9.Location = new System.Drawing.Point(115, 27);
			this._Text1_9.MaxLength = 0;
			this._Text1_9.Name = "_Text1_9";
			this._Text1_9.RightToLeft = RightToLeft.No;
			this._Text1_9.SelectTextOnEnter = true;
			this._Text1_9.Size = new System.Drawing.Size(200, 23);
			this._Text1_9.SuppressMessages = false;
			this._Text1_9.SuppressSelectOnFocus = false;
			this._Text1_9.TabIndex = 26;
			this._Text1_9.Tag = " ";
			this._Text1_9.Text = "State";
			this._Text1_9.UnderlineColor = Color.Red;
			this._Text1_9.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_9.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_9.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_9.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Check1_12
			// 
			this._Check1_12.AutoSize = true;
			this._Check1_12.BackColor = SystemColors.Control;
			this._Check1_12.Cursor = Cursors.Default;
			this._Check1_12.DataChanged = false;
			this._Check1_12.DataField = "payded.empsub";
			this._Check1_12.ForeColor = SystemColors.WindowText;
			this._Check1_12.HasChangeHistory = false;
			this._Check1_12.HasSecurity = false;
			this._Check1_12.Location = new System.Drawing.Point(144, 204);
			this._Check1_12.Name = "_Check1_12";
			this._Check1_12.RightToLeft = RightToLeft.No;
			this._Check1_12.Size = new System.Drawing.Size(186, 19);
			this._Check1_12.TabIndex = 15;
			this._Check1_12.Tag = "ND";
			this._Check1_12.Text = "Use Employee# as subaccount";
			this._Check1_12.UseVisualStyleBackColor = false;
			this._Check1_12.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_12.Click += new EventHandler(this.Check1_Click);

			this._Check1_12.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_12.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_12.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Check1_11
			// 
			this._Check1_11.AutoSize = true;
			this._Check1_11.BackColor = SystemColors.Control;
			this._Check1_11.Cursor = Cursors.Default;
			this._Check1_11.DataChanged = false;
			this._Check1_11.DataField = "payded.dspchk";
			this._Check1_11.ForeColor = SystemColors.WindowText;
			this._Check1_11.HasChangeHistory = false;
			this._Check1_11.HasSecurity = false;
			this._Check1_11.Location = new System.Drawing.Point(448, 516);
			this._Check1_11.Name = "_Check1_11";
			this._Check1_11.RightToLeft = RightToLeft.No;
			this._Check1_11.Size = new System.Drawing.Size(115, 19);
			this._Check1_11.TabIndex = 35;
			this._Check1_11.Tag = "";
			this._Check1_11.Text = "Display on check";
			this._Check1_11.UseVisualStyleBackColor = false;
			this._Check1_11.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_11.Click += new EventHandler(this.Check1_Click);

			this._Check1_11.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_11.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_11.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Check1_10
			// 
			this._Check1_10.AutoSize = true;
			this._Check1_10.BackColor = SystemColors.Control;
			this._Check1_10.Cursor = Cursors.Default;
			this._Check1_10.DataChanged = false;
			this._Check1_10.DataField = "payded.benovr";
			this._Check1_10.ForeColor = SystemColors.WindowText;
			this._Check1_10.HasChangeHistory = false;
			this._Check1_10.HasSecurity = false;
			this._Check1_10.Location = new System.Drawing.Point(448, 493);
			this._Check1_10.Name = "_Check1_10";
			this._Check1_10.RightToLeft = RightToLeft.No;
			this._Check1_10.Size = new System.Drawing.Size(157, 19);
			this._Check1_10.TabIndex = 34;
			this._Check1_10.Tag = "ND";
			this._Check1_10.Text = "Use in Paygroup benefits";
			this._Check1_10.UseVisualStyleBackColor = false;
			this._Check1_10.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_10.Click += new EventHandler(this.Check1_Click);

			this._Check1_10.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_10.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_10.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Check1_9
			// 
			this._Check1_9.AutoSize = true;
			this._Check1_9.BackColor = SystemColors.Control;
			this._Check1_9.Cursor = Cursors.Default;
			this._Check1_9.DataChanged = false;
			this._Check1_9.DataField = "payded.loctax";
			this._Check1_9.ForeColor = SystemColors.WindowText;
			this._Check1_9.HasChangeHistory = false;
			this._Check1_9.HasSecurity = false;
			this._Check1_9.Location = new System.Drawing.Point(195, 120);
			this._Check1_9.Name = "_Check1_9";
			this._Check1_9.RightToLeft = RightToLeft.No;
			this._Check1_9.Size = new System.Drawing.Size(128, 19);
			this._Check1_9.TabIndex = 25;
			this._Check1_9.Tag = "ND";
			this._Check1_9.Text = "Local Income Taxes";
			this._Check1_9.UseVisualStyleBackColor = false;
			this._Check1_9.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_9.Click += new EventHandler(this.Check1_Click);

			this._Check1_9.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_9.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_9.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Check1_8
			// 
			this._Check1_8.AutoSize = true;
			this._Check1_8.BackColor = SystemColors.Control;
			this._Check1_8.Cursor = Cursors.Default;
			this._Check1_8.DataChanged = false;
			this._Check1_8.DataField = "payded.libins";
			this._Check1_8.ForeColor = SystemColors.WindowText;
			this._Check1_8.HasChangeHistory = false;
			this._Check1_8.HasSecurity = false;
			this._Check1_8.Location = new System.Drawing.Point(195, 97);
			this._Check1_8.Name = "_Check1_8";
			this._Check1_8.RightToLeft = RightToLeft.No;
			this._Check1_8.Size = new System.Drawing.Size(121, 19);
			this._Check1_8.TabIndex = 24;
			this._Check1_8.Tag = "ND";
			this._Check1_8.Text = "Liability Insurance";
			this._Check1_8.UseVisualStyleBackColor = false;
			this._Check1_8.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_8.Click += new EventHandler(this.Check1_Click);

			this._Check1_8.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_8.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_8.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Check1_7
			// 
			this._Check1_7.AutoSize = true;
			this._Check1_7.BackColor = SystemColors.Control;
			this._Check1_7.Cursor = Cursors.Default;
			this._Check1_7.DataChanged = false;
			this._Check1_7.DataField = "payded.wkrcmp";
			this._Check1_7.ForeColor = SystemColors.WindowText;
			this._Check1_7.HasChangeHistory = false;
			this._Check1_7.HasSecurity = false;
			this._Check1_7.Location = new System.Drawing.Point(195, 74);
			this._Check1_7.Name = "_Check1_7";
			this._Check1_7.RightToLeft = RightToLeft.No;
			this._Check1_7.Size = new System.Drawing.Size(153, 19);
			this._Check1_7.TabIndex = 23;
			this._Check1_7.Tag = "ND";
			this._Check1_7.Text = "Workers' Compensation";
			this._Check1_7.UseVisualStyleBackColor = false;
			this._Check1_7.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_7.Click += new EventHandler(this.Check1_Click);

			this._Check1_7.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_7.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_7.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Check1_6
			// 
			this._Check1_6.AutoSize = true;
			this._Check1_6.BackColor = SystemColors.Control;
			this._Check1_6.Cursor = Cursors.Default;
			this._Check1_6.DataChanged = false;
			this._Check1_6.DataField = "payded.stedsb";
			this._Check1_6.ForeColor = SystemColors.WindowText;
			this._Check1_6.HasChangeHistory = false;
			this._Check1_6.HasSecurity = false;
			this._Check1_6.Location = new System.Drawing.Point(195, 51);
			this._Check1_6.Name = "_Check1_6";
			this._Check1_6.RightToLeft = RightToLeft.No;
			this._Check1_6.Size = new System.Drawing.Size(103, 19);
			this._Check1_6.TabIndex = 22;
			this._Check1_6.Tag = "ND";
			this._Check1_6.Text = "State Disability";
			this._Check1_6.UseVisualStyleBackColor = false;
			this._Check1_6.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_6.Click += new EventHandler(this.Check1_Click);

			this._Check1_6.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_6.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_6.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Check1_5
			// 
			this._Check1_5.AutoSize = true;
			this._Check1_5.BackColor = SystemColors.Control;
			this._Check1_5.Cursor = Cursors.Default;
			this._Check1_5.DataChanged = false;
			this._Check1_5.DataField = "payded.steunp";
			this._Check1_5.ForeColor = SystemColors.WindowText;
			this._Check1_5.HasChangeHistory = false;
			this._Check1_5.HasSecurity = false;
			this._Check1_5.Location = new System.Drawing.Point(195, 28);
			this._Check1_5.Name = "_Check1_5";
			this._Check1_5.RightToLeft = RightToLeft.No;
			this._Check1_5.Size = new System.Drawing.Size(138, 19);
			this._Check1_5.TabIndex = 21;
			this._Check1_5.Tag = "ND";
			this._Check1_5.Text = "State Unemployment";
			this._Check1_5.UseVisualStyleBackColor = false;
			this._Check1_5.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_5.Click += new EventHandler(this.Check1_Click);

			this._Check1_5.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_5.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_5.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Check1_4
			// 
			this._Check1_4.AutoSize = true;
			this._Check1_4.BackColor = SystemColors.Control;
			this._Check1_4.Cursor = Cursors.Default;
			this._Check1_4.DataChanged = false;
			this._Check1_4.DataField = "payded.stetax";
			this._Check1_4.ForeColor = SystemColors.WindowText;
			this._Check1_4.HasChangeHistory = false;
			this._Check1_4.HasSecurity = false;
			this._Check1_4.Location = new System.Drawing.Point(28, 120);
			this._Check1_4.Name = "_Check1_4";
			this._Check1_4.RightToLeft = RightToLeft.No;
			this._Check1_4.Size = new System.Drawing.Size(115, 19);
			this._Check1_4.TabIndex = 20;
			this._Check1_4.Tag = "ND";
			this._Check1_4.Text = "State Income Tax";
			this._Check1_4.UseVisualStyleBackColor = false;
			this._Check1_4.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_4.Click += new EventHandler(this.Check1_Click);

			this._Check1_4.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_4.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_4.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Check1_3
			// 
			this._Check1_3.AutoSize = true;
			this._Check1_3.BackColor = SystemColors.Control;
			this._Check1_3.Cursor = Cursors.Default;
			this._Check1_3.DataChanged = false;
			this._Check1_3.DataField = "payded.ftatax";
			this._Check1_3.ForeColor = SystemColors.WindowText;
			this._Check1_3.HasChangeHistory = false;
			this._Check1_3.HasSecurity = false;
			this._Check1_3.Location = new System.Drawing.Point(28, 97);
			this._Check1_3.Name = "_Check1_3";
			this._Check1_3.RightToLeft = RightToLeft.No;
			this._Check1_3.Size = new System.Drawing.Size(150, 19);
			this._Check1_3.TabIndex = 19;
			this._Check1_3.Tag = "ND";
			this._Check1_3.Text = "Federal Unemployment";
			this._Check1_3.UseVisualStyleBackColor = false;
			this._Check1_3.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_3.Click += new EventHandler(this.Check1_Click);

			this._Check1_3.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_3.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_3.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Check1_2
			// 
			this._Check1_2.AutoSize = true;
			this._Check1_2.BackColor = SystemColors.Control;
			this._Check1_2.Cursor = Cursors.Default;
			this._Check1_2.DataChanged = false;
			this._Check1_2.DataField = "payded.fedtax";
			this._Check1_2.ForeColor = SystemColors.WindowText;
			this._Check1_2.HasChangeHistory = false;
			this._Check1_2.HasSecurity = false;
			this._Check1_2.Location = new System.Drawing.Point(28, 74);
			this._Check1_2.Name = "_Check1_2";
			this._Check1_2.RightToLeft = RightToLeft.No;
			this._Check1_2.Size = new System.Drawing.Size(127, 19);
			this._Check1_2.TabIndex = 18;
			this._Check1_2.Tag = "ND";
			this._Check1_2.Text = "Federal Income Tax";
			this._Check1_2.UseVisualStyleBackColor = false;
			this._Check1_2.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_2.Click += new EventHandler(this.Check1_Click);

			this._Check1_2.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_2.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_2.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Check1_1
			// 
			this._Check1_1.AutoSize = true;
			this._Check1_1.BackColor = SystemColors.Control;
			this._Check1_1.Cursor = Cursors.Default;
			this._Check1_1.DataChanged = false;
			this._Check1_1.DataField = "payded.medcre";
			this._Check1_1.ForeColor = SystemColors.WindowText;
			this._Check1_1.HasChangeHistory = false;
			this._Check1_1.HasSecurity = false;
			this._Check1_1.Location = new System.Drawing.Point(28, 51);
			this._Check1_1.Name = "_Check1_1";
			this._Check1_1.RightToLeft = RightToLeft.No;
			this._Check1_1.Size = new System.Drawing.Size(75, 19);
			this._Check1_1.TabIndex = 17;
			this._Check1_1.Tag = "ND";
			this._Check1_1.Text = "Medicare";
			this._Check1_1.UseVisualStyleBackColor = false;
			this._Check1_1.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_1.Click += new EventHandler(this.Check1_Click);

			this._Check1_1.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_1.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_1.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Check1_0
			// 
			this._Check1_0.AutoSize = true;
			this._Check1_0.BackColor = SystemColors.Control;
			this._Check1_0.Cursor = Cursors.Default;
			this._Check1_0.DataChanged = false;
			this._Check1_0.DataField = "payded.ssctax";
			this._Check1_0.ForeColor = SystemColors.WindowText;
			this._Check1_0.HasChangeHistory = false;
			this._Check1_0.HasSecurity = false;
			this._Check1_0.Location = new System.Drawing.Point(28, 28);
			this._Check1_0.Name = "_Check1_0";
			this._Check1_0.RightToLeft = RightToLeft.No;
			this._Check1_0.Size = new System.Drawing.Size(102, 19);
			this._Check1_0.TabIndex = 16;
			this._Check1_0.Tag = "ND";
			this._Check1_0.Text = "Social Security";
			this._Check1_0.UseVisualStyleBackColor = false;
			this._Check1_0.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_0.Click += new EventHandler(this.Check1_Click);

			this._Check1_0.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_0.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_0.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Text1_8
			// 
			this._Text1_8.AcceptsReturn = true;
			this._Text1_8.BackColor = SystemColors.Window;
			this._Text1_8.Cursor = Cursors.IBeam;
			this._Text1_8.DataChanged = true;
			this._Text1_8.DataField = "payded.crdsub";
			this._Text1_8.ForeColor = SystemColors.WindowText;
			this._Text1_8.HasChangeHistory = false;
			this._Text1_8.HasSecurity = false;
			this._Text1_8.HideCaret = false;
			this._Text1_8.IsGridTextBox = false;
			this._Text1_8.KillF7Default = false;
			this._Text1_8.Location = new System.Drawing.Point(143, 173);
			this._Text1_8.MaxLength = 0;
			this._Text1_8.Name = "_Text1_8";
			this._Text1_8.RightToLeft = RightToLeft.No;
			this._Text1_8.SelectTextOnEnter = true;
			this._Text1_8.Size = new System.Drawing.Size(244, 23);
			this._Text1_8.SuppressMessages = false;
			this._Text1_8.SuppressSelectOnFocus = false;
			this._Text1_8.TabIndex = 14;
			this._Text1_8.Tag = " ";
			this._Text1_8.Text = "Sub Account#";
			this._Text1_8.UnderlineColor = Color.Red;
			this._Text1_8.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_8.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_8.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_8.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Text1_6
			// 
			this._Text1_6.AcceptsReturn = true;
			this._Text1_6.BackColor = SystemColors.Window;
			this._Text1_6.Cursor = Cursors.IBeam;
			this._Text1_6.DataChanged = true;
			this._Text1_6.DataField = "payded.crdact";
			this._Text1_6.ForeColor = SystemColors.WindowText;
			this._Text1_6.HasChangeHistory = false;
			this._Text1_6.HasSecurity = false;
			this._Text1_6.HideCaret = false;
			this._Text1_6.IsGridTextBox = false;
			this._Text1_6.KillF7Default = false;
			this._Text1_6.Location = new System.Drawing.Point(143, 146);
			this._Text1_6.MaxLength = 0;
			this._Text1_6.Name = "_Text1_6";
			this._Text1_6.RightToLeft = RightToLeft.No;
			this._Text1_6.SelectTextOnEnter = true;
			this._Text1_6.Size = new System.Drawing.Size(244, 23);
			this._Text1_6.SuppressMessages = false;
			this._Text1_6.SuppressSelectOnFocus = false;
			this._Text1_6.TabIndex = 13;
			this._Text1_6.Tag = " ";
			this._Text1_6.Text = "Credit Account#";
			this._Text1_6.UnderlineColor = Color.Red;
			this._Text1_6.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_6.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_6.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_6.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Text1_5
			// 
			this._Text1_5.AcceptsReturn = true;
			this._Text1_5.BackColor = SystemColors.Window;
			this._Text1_5.Cursor = Cursors.IBeam;
			this._Text1_5.DataChanged = true;
			this._Text1_5.DataField = "payded.dbtadm";
			this._Text1_5.ForeColor = SystemColors.WindowText;
			this._Text1_5.HasChangeHistory = false;
			this._Text1_5.HasSecurity = false;
			this._Text1_5.HideCaret = false;
			this._Text1_5.IsGridTextBox = false;
			this._Text1_5.KillF7Default = false;
			this._Text1_5.Location = new System.Drawing.Point(144, 102);
			this._Text1_5.MaxLength = 0;
			this._Text1_5.Name = "_Text1_5";
			this._Text1_5.RightToLeft = RightToLeft.No;
			this._Text1_5.SelectTextOnEnter = true;
			this._Text1_5.Size = new System.Drawing.Size(244, 23);
			this._Text1_5.SuppressMessages = false;
			this._Text1_5.SuppressSelectOnFocus = false;
			this._Text1_5.TabIndex = 12;
			this._Text1_5.Tag = " ";
			this._Text1_5.Text = "Admin Account#";
			this._Text1_5.UnderlineColor = Color.Red;
			this._Text1_5.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_5.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_5.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_5.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Text1_4
			// 
			this._Text1_4.AcceptsReturn = true;
			this._Text1_4.BackColor = SystemColors.Window;
			this._Text1_4.Cursor = Cursors.IBeam;
			this._Text1_4.DataChanged = true;
			this._Text1_4.DataField = "payded.dbtovh";
			this._Text1_4.ForeColor = SystemColors.WindowText;
			this._Text1_4.HasChangeHistory = false;
			this._Text1_4.HasSecurity = false;
			this._Text1_4.HideCaret = false;
			this._Text1_4.IsGridTextBox = false;
			this._Text1_4.KillF7Default = false;
			this._Text1_4.Location = new System.Drawing.Point(144, 75);
			this._Text1_4.MaxLength = 0;
			this._Text1_4.Name = "_Text1_4";
			this._Text1_4.RightToLeft = RightToLeft.No;
			this._Text1_4.SelectTextOnEnter = true;
			this._Text1_4.Size = new System.Drawing.Size(244, 23);
			this._Text1_4.SuppressMessages = false;
			this._Text1_4.SuppressSelectOnFocus = false;
			this._Text1_4.TabIndex = 11;
			this._Text1_4.Tag = " ";
			this._Text1_4.Text = "Overhead Account#";
			this._Text1_4.UnderlineColor = Color.Red;
			this._Text1_4.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_4.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_4.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_4.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = SystemColors.Window;
			this._Text1_2.Cursor = Cursors.IBeam;
			this._Text1_2.DataChanged = true;
			this._Text1_2.DataField = "payded.dbtshp";
			this._Text1_2.ForeColor = SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HasSecurity = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(144, 48);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(244, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 10;
			this._Text1_2.Tag = " ";
			this._Text1_2.Text = "Shop Account#";
			this._Text1_2.UnderlineColor = Color.Red;
			this._Text1_2.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_2.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_2.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_2.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Combo1_5
			// 
			this._Combo1_5.BackColor = SystemColors.Window;
			this._Combo1_5.Cursor = Cursors.Default;
			this._Combo1_5.DataChanged = false;
			this._Combo1_5.DataField = "payded.maxtyp";
			this._Combo1_5.DropDownStyle = ComboBoxStyle.DropDownList;
			this._Combo1_5.DropDownStyleIsDropDown = false;
			this._Combo1_5.ForeColor = SystemColors.WindowText;
			this._Combo1_5.HasChangeHistory = false;
			this._Combo1_5.HasSecurity = false;
			this._Combo1_5.Location = new System.Drawing.Point(144, 283);
			this._Combo1_5.Name = "_Combo1_5";
			this._Combo1_5.RightToLeft = RightToLeft.No;
			this._Combo1_5.Size = new System.Drawing.Size(244, 23);
			this._Combo1_5.TabIndex = 8;
			this._Combo1_5.Tag = "";
			this._Combo1_5.SelectedIndexChanged += new EventHandler(this.combo1_SelectedIndexChanged);
			this._Combo1_5.Click += new EventHandler(this.combo1_Click);
			this._Combo1_5.Enter += new EventHandler(this.Combo1_Enter);
			this._Combo1_5.KeyDown += new KeyEventHandler(this.Combo1_KeyDown);
			this._Combo1_5.KeyPress += new KeyPressEventHandler(this.Combo1_KeyPress);
			this._Combo1_5.Leave += new EventHandler(this.Combo1_Leave);
			// 
			// _Combo1_4
			// 
			this._Combo1_4.BackColor = SystemColors.Window;
			this._Combo1_4.Cursor = Cursors.Default;
			this._Combo1_4.DataChanged = false;
			this._Combo1_4.DataField = "payded.bsdded";
			this._Combo1_4.DropDownStyle = ComboBoxStyle.DropDownList;
			this._Combo1_4.DropDownStyleIsDropDown = false;
			this._Combo1_4.Enabled = false;
			this._Combo1_4.ForeColor = SystemColors.WindowText;
			this._Combo1_4.HasChangeHistory = false;
			this._Combo1_4.HasSecurity = false;
			this._Combo1_4.Location = new System.Drawing.Point(144, 173);
			this._Combo1_4.Name = "_Combo1_4";
			this._Combo1_4.RightToLeft = RightToLeft.No;
			this._Combo1_4.Size = new System.Drawing.Size(244, 23);
			this._Combo1_4.TabIndex = 5;
			this._Combo1_4.Tag = "";
			this._Combo1_4.SelectedIndexChanged += new EventHandler(this.combo1_SelectedIndexChanged);
			this._Combo1_4.Click += new EventHandler(this.combo1_Click);
			this._Combo1_4.Enter += new EventHandler(this.Combo1_Enter);
			this._Combo1_4.KeyDown += new KeyEventHandler(this.Combo1_KeyDown);
			this._Combo1_4.KeyPress += new KeyPressEventHandler(this.Combo1_KeyPress);
			this._Combo1_4.Leave += new EventHandler(this.Combo1_Leave);
			// 
			// _Text1_3
			// 
			this._Text1_3.AcceptsReturn = true;
			this._Text1_3.BackColor = SystemColors.Window;
			this._Text1_3.Cursor = Cursors.IBeam;
			this._Text1_3.DataChanged = true;
			this._Text1_3.DataField = "payded.dbtact";
			this._Text1_3.ForeColor = SystemColors.WindowText;
			this._Text1_3.HasChangeHistory = false;
			this._Text1_3.HasSecurity = false;
			this._Text1_3.HideCaret = false;
			this._Text1_3.IsGridTextBox = false;
			this._Text1_3.KillF7Default = false;
			this._Text1_3.Location = new System.Drawing.Point(144, 21);
			this._Text1_3.MaxLength = 0;
			this._Text1_3.Name = "_Text1_3";
			this._Text1_3.RightToLeft = RightToLeft.No;
			this._Text1_3.SelectTextOnEnter = true;
			this._Text1_3.Size = new System.Drawing.Size(244, 23);
			this._Text1_3.SuppressMessages = false;
			this._Text1_3.SuppressSelectOnFocus = false;
			this._Text1_3.TabIndex = 9;
			this._Text1_3.Tag = " ";
			this._Text1_3.Text = "Direct Account#";
			this._Text1_3.UnderlineColor = Color.Red;
			this._Text1_3.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_3.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_3.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_3.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Text1_11
			// 
			this._Text1_11.AcceptsReturn = true;
			this._Text1_11.BackColor = SystemColors.Window;
			this._Text1_11.Cursor = Cursors.IBeam;
			this._Text1_11.DataChanged = true;
			this._Text1_11.DataField = "payded.dftmax";
			this._Text1_11.ForeColor = SystemColors.WindowText;
			this._Text1_11.HasChangeHistory = false;
			this._Text1_11.HasSecurity = false;
			this._Text1_11.HideCaret = false;
			this._Text1_11.IsGridTextBox = false;
			this._Text1_11.KillF7Default = false;
			this._Text1_11.Location = new System.Drawing.Point(144, 256);
			this._Text1_11.MaxLength = 0;
			this._Text1_11.Name = "_Text1_11";
			this._Text1_11.RightToLeft = RightToLeft.No;
			this._Text1_11.SelectTextOnEnter = true;
			this._Text1_11.Size = new System.Drawing.Size(244, 23);
			this._Text1_11.SuppressMessages = false;
			this._Text1_11.SuppressSelectOnFocus = false;
			this._Text1_11.TabIndex = 7;
			this._Text1_11.Tag = " ";
			this._Text1_11.Text = "Default Max";
			this._Text1_11.TextAlign = HorizontalAlignment.Right;
			this._Text1_11.UnderlineColor = Color.Red;
			this._Text1_11.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_11.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_11.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_11.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Text1_32
			// 
			this._Text1_32.AcceptsReturn = true;
			this._Text1_32.BackColor = SystemColors.Window;
			this._Text1_32.Cursor = Cursors.IBeam;
			this._Text1_32.DataChanged = true;
			this._Text1_32.DataField = "payded.ntetxt";
			this._Text1_32.ForeColor = SystemColors.WindowText;
			this._Text1_32.HasChangeHistory = false;
			this._Text1_32.HasSecurity = false;
			this._Text1_32.HideCaret = false;
			this._Text1_32.IsGridTextBox = false;
			this._Text1_32.KillF7Default = false;
			this._Text1_32.Location = new System.Drawing.Point(3, 227);
			this._Text1_32.MaxLength = 0;
			this._Text1_32.Multiline = true;
			this._Text1_32.Name = "_Text1_32";
			this._Text1_32.RightToLeft = RightToLeft.No;
			this._Text1_32.SelectTextOnEnter = true;
			this._Text1_32.Size = new System.Drawing.Size(38, 17);
			this._Text1_32.SuppressMessages = false;
			this._Text1_32.SuppressSelectOnFocus = false;
			this._Text1_32.TabIndex = 59;
			this._Text1_32.TabStop = false;
			this._Text1_32.Tag = " ND";
			this._Text1_32.Text = "Notes (Invisible)";
			this._Text1_32.UnderlineColor = Color.Red;
			this._Text1_32.Visible = false;
			this._Text1_32.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_32.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_32.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_32.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Combo1_3
			// 
			this._Combo1_3.BackColor = SystemColors.Window;
			this._Combo1_3.Cursor = Cursors.Default;
			this._Combo1_3.DataChanged = false;
			this._Combo1_3.DataField = "payded.clcmth";
			this._Combo1_3.DropDownStyle = ComboBoxStyle.DropDownList;
			this._Combo1_3.DropDownStyleIsDropDown = false;
			this._Combo1_3.ForeColor = SystemColors.WindowText;
			this._Combo1_3.HasChangeHistory = false;
			this._Combo1_3.HasSecurity = false;
			this._Combo1_3.Location = new System.Drawing.Point(144, 146);
			this._Combo1_3.Name = "_Combo1_3";
			this._Combo1_3.RightToLeft = RightToLeft.No;
			this._Combo1_3.Size = new System.Drawing.Size(244, 23);
			this._Combo1_3.TabIndex = 4;
			this._Combo1_3.Tag = "";
			this._Combo1_3.SelectedIndexChanged += new EventHandler(this.combo1_SelectedIndexChanged);
			this._Combo1_3.Click += new EventHandler(this.combo1_Click);
			this._Combo1_3.Enter += new EventHandler(this.Combo1_Enter);
			this._Combo1_3.KeyDown += new KeyEventHandler(this.Combo1_KeyDown);
			this._Combo1_3.KeyPress += new KeyPressEventHandler(this.Combo1_KeyPress);
			this._Combo1_3.Leave += new EventHandler(this.Combo1_Leave);
			// 
			// _Combo1_2
			// 
			this._Combo1_2.BackColor = SystemColors.Window;
			this._Combo1_2.Cursor = Cursors.Default;
			this._Combo1_2.DataChanged = false;
			this._Combo1_2.DataField = "payded.clctyp";
			this._Combo1_2.DropDownStyle = ComboBoxStyle.DropDownList;
			this._Combo1_2.DropDownStyleIsDropDown = false;
			this._Combo1_2.Enabled = false;
			this._Combo1_2.ForeColor = SystemColors.WindowText;
			this._Combo1_2.HasChangeHistory = false;
			this._Combo1_2.HasSecurity = false;
			this._Combo1_2.Location = new System.Drawing.Point(144, 119);
			this._Combo1_2.Name = "_Combo1_2";
			this._Combo1_2.RightToLeft = RightToLeft.No;
			this._Combo1_2.Size = new System.Drawing.Size(244, 23);
			this._Combo1_2.TabIndex = 3;
			this._Combo1_2.Tag = "";
			this._Combo1_2.SelectedIndexChanged += new EventHandler(this.combo1_SelectedIndexChanged);
			this._Combo1_2.SelectionChangeCommitted += new EventHandler(this.combo1_SelectionChangeCommitted);
			this._Combo1_2.Click += new EventHandler(this.combo1_Click);
			this._Combo1_2.Enter += new EventHandler(this.Combo1_Enter);
			this._Combo1_2.KeyDown += new KeyEventHandler(this.Combo1_KeyDown);
			this._Combo1_2.KeyPress += new KeyPressEventHandler(this.Combo1_KeyPress);
			this._Combo1_2.Leave += new EventHandler(this.Combo1_Leave);
			// 
			// _Combo1_1
			// 
			this._Combo1_1.BackColor = SystemColors.Window;
			this._Combo1_1.Cursor = Cursors.Default;
			this._Combo1_1.DataChanged = false;
			this._Combo1_1.DataField = "payded.taxtyp";
			this._Combo1_1.DropDownStyle = ComboBoxStyle.DropDownList;
			this._Combo1_1.DropDownStyleIsDropDown = false;
			this._Combo1_1.ForeColor = SystemColors.WindowText;
			this._Combo1_1.HasChangeHistory = false;
			this._Combo1_1.HasSecurity = false;
			this._Combo1_1.Location = new System.Drawing.Point(144, 92);
			this._Combo1_1.Name = "_Combo1_1";
			this._Combo1_1.RightToLeft = RightToLeft.No;
			this._Combo1_1.Size = new System.Drawing.Size(244, 23);
			this._Combo1_1.TabIndex = 2;
			this._Combo1_1.Tag = "TaxTyp";
			this._Combo1_1.SelectedIndexChanged += new EventHandler(this.combo1_SelectedIndexChanged);
			this._Combo1_1.SelectionChangeCommitted += new EventHandler(this.combo1_SelectionChangeCommitted);
			this._Combo1_1.Click += new EventHandler(this.combo1_Click);
			this._Combo1_1.Enter += new EventHandler(this.Combo1_Enter);
			this._Combo1_1.KeyDown += new KeyEventHandler(this.Combo1_KeyDown);
			this._Combo1_1.KeyPress += new KeyPressEventHandler(this.Combo1_KeyPress);
			this._Combo1_1.Leave += new EventHandler(this.Combo1_Leave);
			// 
			// _Text1_10
			// 
			this._Text1_10.AcceptsReturn = true;
			this._Text1_10.BackColor = SystemColors.Window;
			this._Text1_10.Cursor = Cursors.IBeam;
			this._Text1_10.DataChanged = true;
			this._Text1_10.DataField = "payded.dftrte";
			this._Text1_10.ForeColor = SystemColors.WindowText;
			this._Text1_10.HasChangeHistory = false;
			this._Text1_10.HasSecurity = false;
			this._Text1_10.HideCaret = false;
			this._Text1_10.IsGridTextBox = false;
			this._Text1_10.KillF7Default = false;
			this._Text1_10.Location = new System.Drawing.Point(144, 229);
			this._Text1_10.MaxLength = 0;
			this._Text1_10.Name = "_Text1_10";
			this._Text1_10.RightToLeft = RightToLeft.No;
			this._Text1_10.SelectTextOnEnter = true;
			this._Text1_10.Size = new System.Drawing.Size(244, 23);
			this._Text1_10.SuppressMessages = false;
			this._Text1_10.SuppressSelectOnFocus = false;
			this._Text1_10.TabIndex = 6;
			this._Text1_10.Tag = " ";
			this._Text1_10.Text = "Default Rate";
			this._Text1_10.TextAlign = HorizontalAlignment.Right;
			this._Text1_10.UnderlineColor = Color.Red;
			this._Text1_10.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_10.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_10.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_10.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Text1_1
			// 
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = SystemColors.Window;
			this._Text1_1.Cursor = Cursors.IBeam;
			this._Text1_1.DataChanged = true;
			this._Text1_1.DataField = "payded.clcnme";
			this._Text1_1.ForeColor = SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(144, 65);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(244, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 1;
			this._Text1_1.Tag = " ";
			this._Text1_1.Text = "Description";
			this._Text1_1.UnderlineColor = Color.Red;
			this._Text1_1.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Text1_0
			// 
			this._Text1_0.AcceptsReturn = true;
			this._Text1_0.BackColor = SystemColors.Window;
			this._Text1_0.Cursor = Cursors.IBeam;
			this._Text1_0.DataChanged = true;
			this._Text1_0.DataField = "payded.recnum";
			this._Text1_0.ForeColor = SystemColors.WindowText;
			this._Text1_0.HasChangeHistory = false;
			this._Text1_0.HasSecurity = false;
			this._Text1_0.HideCaret = false;
			this._Text1_0.IsGridTextBox = false;
			this._Text1_0.KillF7Default = false;
			this._Text1_0.Location = new System.Drawing.Point(3, 192);
			this._Text1_0.MaxLength = 0;
			this._Text1_0.Name = "_Text1_0";
			this._Text1_0.RightToLeft = RightToLeft.No;
			this._Text1_0.SelectTextOnEnter = true;
			this._Text1_0.Size = new System.Drawing.Size(38, 23);
			this._Text1_0.SuppressMessages = false;
			this._Text1_0.SuppressSelectOnFocus = false;
			this._Text1_0.TabIndex = 0;
			this._Text1_0.Tag = "ND";
			this._Text1_0.Text = "Record#";
			this._Text1_0.UnderlineColor = Color.Red;
			this._Text1_0.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_0.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_0.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_0.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Label1_3
			// 
			this._Label1_3.AutoSize = true;
			this._Label1_3.BackColor = SystemColors.Control;
			this._Label1_3.Cursor = Cursors.Default;
			this._Label1_3.Enabled = false;
			this._Label1_3.ForeColor = SystemColors.WindowText;
			this._Label1_3.Location = new System.Drawing.Point(28, 84);
			this._Label1_3.Name = "_Label1_3";
			this._Label1_3.RightToLeft = RightToLeft.No;
			this._Label1_3.Size = new System.Drawing.Size(84, 15);
			this._Label1_3.TabIndex = 65;
			this._Label1_3.Text = "Std/Add Allow";
			this._Label1_3.TextAlign = ContentAlignment.TopRight;
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = SystemColors.MenuBar;
			this.StatusBar1.Items.AddRange(new ToolStripItem[] {this.StatuBar1});
			this.StatusBar1.Location = new System.Drawing.Point(0, 575);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(844, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 73;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(829, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._Check1_15);
			this.groupBox1.Controls.Add(this._Text1_17);
			this.groupBox1.Controls.Add(this._Text1_12);
			this.groupBox1.Controls.Add(this._Text1_13);
			this.groupBox1.Controls.Add(this._Combo1_8);
			this.groupBox1.Controls.Add(this._Text1_18);
			this.groupBox1.ForeColor = SystemColors.ControlText;
			this.groupBox1.Location = new System.Drawing.Point(447, 360);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(372, 120);
			this.groupBox1.TabIndex = 30;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Reporting";
			// 
			// _Check1_15
			// 
			this._Check1_15.AutoSize = true;
			this._Check1_15.BackColor = SystemColors.Control;
			this._Check1_15.Cursor = Cursors.Default;
			this._Check1_15.DataChanged = false;
			this._Check1_15.DataField = "payded.t4skip";
			this._Check1_15.Enabled = false;
			this._Check1_15.ForeColor = SystemColors.WindowText;
			this._Check1_15.HasChangeHistory = false;
			this._Check1_15.HasSecurity = false;
			this._Check1_15.Location = new System.Drawing.Point(116, 112);
			this._Check1_15.Name = "_Check1_15";
			this._Check1_15.RightToLeft = RightToLeft.No;
			this._Check1_15.Size = new System.Drawing.Size(137, 19);
			this._Check1_15.TabIndex = 33;
			this._Check1_15.Tag = "ND";
			this._Check1_15.Text = "Exclude from T4 slips";
			this._Check1_15.UseVisualStyleBackColor = false;
			this._Check1_15.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_15.Click += new EventHandler(this.Check1_Click);

			this._Check1_15.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_15.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_15.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Text1_17
			// 
			this._Text1_17.AcceptsReturn = true;
			this._Text1_17.BackColor = SystemColors.Window;
			this._Text1_17.Cursor = Cursors.IBeam;
			this._Text1_17.DataChanged = true;
			this._Text1_17.DataField = "payded.uninum";
			this._Text1_17.ForeColor = SystemColors.WindowText;
			this._Text1_17.HasChangeHistory = false;
			this._Text1_17.HasSecurity = false;
			this._Text1_17.HideCaret = false;
			this._Text1_17.IsGridTextBox = false;
			this._Text1_17.KillF7Default = false;
			this._Text1_17.Location = new System.Drawing.Point(115, 27);
			this._Text1_17.MaxLength = 0;
			this._Text1_17.Name = "_Text1_17";
			this._Text1_17.RightToLeft = RightToLeft.No;
			this._Text1_17.SelectTextOnEnter = true;
			this._Text1_17.Size = new System.Drawing.Size(199, 23);
			this._Text1_17.SuppressMessages = false;
			this._Text1_17.SuppressSelectOnFocus = false;
			this._Text1_17.TabIndex = 30;
			this._Text1_17.Tag = " ";
			this._Text1_17.Text = "Union";
			this._Text1_17.UnderlineColor = Color.Red;
			this._Text1_17.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_17.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_17.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_17.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Text1_18
			// 
			this._Text1_18.AcceptsReturn = true;
			this._Text1_18.BackColor = SystemColors.Window;
			this._Text1_18.Cursor = Cursors.IBeam;
			this._Text1_18.DataChanged = true;
			this._Text1_18.DataField = "payded.t4_box";
			this._Text1_18.ForeColor = SystemColors.WindowText;
			this._Text1_18.HasChangeHistory = false;
			this._Text1_18.HasSecurity = false;
			this._Text1_18.HideCaret = false;
			this._Text1_18.IsGridTextBox = false;
			this._Text1_18.KillF7Default = false;
			this._Text1_18.Location = new System.Drawing.Point(115, 82);
			this._Text1_18.MaxLength = 0;
			this._Text1_18.Name = "_Text1_18";
			this._Text1_18.RightToLeft = RightToLeft.No;
			this._Text1_18.SelectTextOnEnter = true;
			this._Text1_18.Size = new System.Drawing.Size(199, 23);
			this._Text1_18.SuppressMessages = false;
			this._Text1_18.SuppressSelectOnFocus = false;
			this._Text1_18.TabIndex = 32;
			this._Text1_18.Tag = " ";
			this._Text1_18.Text = "Canada  T4 Box";
			this._Text1_18.UnderlineColor = Color.Red;
			this._Text1_18.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_18.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_18.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_18.Leave += new EventHandler(this.Text1_Leave);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this._Text1_16);
			this.groupBox2.Controls.Add(this._Label1_3);
			this.groupBox2.Controls.Add(this._Text1_7);
			this.groupBox2.Controls.Add(this._Text1_14);
			this.groupBox2.Controls.Add(this._Text1_9);
			this.groupBox2.ForeColor = SystemColors.ControlText;
			this.groupBox2.Location = new System.Drawing.Point(447, 229);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(372, 120);
			this.groupBox2.TabIndex = 26;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Tax Area";
			// 
			// _Text1_16
			// 
			this._Text1_16.AcceptsReturn = true;
			this._Text1_16.BackColor = SystemColors.Window;
			this._Text1_16.Cursor = Cursors.IBeam;
			this._Text1_16.DataChanged = true;
			this._Text1_16.DataField = "payded.taxloc";
			this._Text1_16.ForeColor = SystemColors.WindowText;
			this._Text1_16.HasChangeHistory = false;
			this._Text1_16.HasSecurity = false;
			this._Text1_16.HideCaret = false;
			this._Text1_16.IsGridTextBox = false;
			this._Text1_16.KillF7Default = false;
			this._Text1_16.Location = new System.Drawing.Point(115, 54);
			this._Text1_16.MaxLength = 0;
			this._Text1_16.Name = "_Text1_16";
			this._Text1_16.RightToLeft = RightToLeft.No;
			this._Text1_16.SelectTextOnEnter = true;
			this._Text1_16.Size = new System.Drawing.Size(200, 23);
			this._Text1_16.SuppressMessages = false;
			this._Text1_16.SuppressSelectOnFocus = false;
			this._Text1_16.TabIndex = 27;
			this._Text1_16.Tag = " ";
			this._Text1_16.Text = "Tax Locale";
			this._Text1_16.UnderlineColor = Color.Red;
			this._Text1_16.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_16.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_16.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_16.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Combo1_7
			// 
			this._Combo1_7.BackColor = SystemColors.Window;
			this._Combo1_7.Cursor = Cursors.Default;
			this._Combo1_7.DataChanged = false;
			this._Combo1_7.DataField = "payded.shrtyp";
			this._Combo1_7.DropDownStyle = ComboBoxStyle.DropDownList;
			this._Combo1_7.DropDownStyleIsDropDown = false;
			this._Combo1_7.Enabled = false;
			this._Combo1_7.ForeColor = SystemColors.WindowText;
			this._Combo1_7.HasChangeHistory = false;
			this._Combo1_7.HasSecurity = false;
			this._Combo1_7.Location = new System.Drawing.Point(115, 54);
			this._Combo1_7.Name = "_Combo1_7";
			this._Combo1_7.RightToLeft = RightToLeft.No;
			this._Combo1_7.Size = new System.Drawing.Size(199, 23);
			this._Combo1_7.TabIndex = 27;
			this._Combo1_7.Tag = "";
			this._Combo1_7.SelectedIndexChanged += new EventHandler(this.combo1_SelectedIndexChanged);
			this._Combo1_7.Click += new EventHandler(this.combo1_Click);
			this._Combo1_7.Enter += new EventHandler(this.Combo1_Enter);
			this._Combo1_7.KeyDown += new KeyEventHandler(this.Combo1_KeyDown);
			this._Combo1_7.KeyPress += new KeyPressEventHandler(this.Combo1_KeyPress);
			this._Combo1_7.Leave += new EventHandler(this.Combo1_Leave);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.ImportantNotes);
			this.groupBox3.Controls.Add(this._Check1_9);
			this.groupBox3.Controls.Add(this._Check1_8);
			this.groupBox3.Controls.Add(this._Check1_7);
			this.groupBox3.Controls.Add(this._Check1_6);
			this.groupBox3.Controls.Add(this._Check1_5);
			this.groupBox3.Controls.Add(this._Check1_4);
			this.groupBox3.Controls.Add(this._Check1_3);
			this.groupBox3.Controls.Add(this._Check1_2);
			this.groupBox3.Controls.Add(this._Check1_1);
			this.groupBox3.Controls.Add(this._Check1_0);
			this.groupBox3.ForeColor = SystemColors.ControlText;
			this.groupBox3.Location = new System.Drawing.Point(447, 66);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(372, 152);
			this.groupBox3.TabIndex = 16;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Subject to";
			// 
			// ImportantNotes
			// 
			this.ImportantNotes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			this.ImportantNotes.BorderStyle = BorderStyle.FixedSingle;
			this.ImportantNotes.Font = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.ImportantNotes.IsImportantNote = true;
			this.ImportantNotes.Location = new System.Drawing.Point(128, 0);
			this.ImportantNotes.Name = "ImportantNotes";
			this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
			this.ImportantNotes.TabIndex = 189;
			this.ImportantNotes.TabStop = false;
			this.ImportantNotes.Visible = false;
			this.ImportantNotes.VisibleChanged += new EventHandler(this.ImportantNotes_VisibleChanged);
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = SystemColors.MenuBar;
			this.mbToolBar1.Dock = DockStyle.Top;
			this.mbToolBar1.Font = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(844, 27);
			this.mbToolBar1.TabIndex = 74;
			this.mbToolBar1.TabStop = false;
			// 
			// pnlCanada
			// 
			this.pnlCanada.Controls.Add(this._Combo1_7);
			this.pnlCanada.CurrentX = 0;
			this.pnlCanada.CurrentY = 0;
			this.pnlCanada.DataField = "";
			this.pnlCanada.DrawMode = 0;
			this.pnlCanada.DrawStyle = 0;
			this.pnlCanada.DrawWidth = 1;
			this.pnlCanada.FillColor = SystemColors.ControlText;
			this.pnlCanada.FillStyle = 0;
			this.pnlCanada.Location = new System.Drawing.Point(447, 218);
			this.pnlCanada.MouseIcon = null;
			this.pnlCanada.Name = "pnlCanada";
			this.pnlCanada.PaintBackground = true;
			this.pnlCanada.Redraw = true;
			this.pnlCanada.Size = new System.Drawing.Size(372, 92);
			this.pnlCanada.TabIndex = 26;
			__TextWidthStringFormat1.Alignment = StringAlignment.Near;
			__TextWidthStringFormat1.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			__TextWidthStringFormat1.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			__TextWidthStringFormat1.LineAlignment = StringAlignment.Near;
			__TextWidthStringFormat1.Trimming = StringTrimming.None;
			this.pnlCanada.TextWidthStringFormat = __TextWidthStringFormat1;
			// 
			// _Text1_19
			// 
			this._Text1_19.AcceptsReturn = true;
			this._Text1_19.BackColor = SystemColors.Window;
			this._Text1_19.Cursor = Cursors.IBeam;
			this._Text1_19.DataChanged = true;
			this._Text1_19.DataField = "payded.bratalin";
			this._Text1_19.ForeColor = SystemColors.WindowText;
			this._Text1_19.HasChangeHistory = false;
			this._Text1_19.HasSecurity = false;
			this._Text1_19.HideCaret = false;
			this._Text1_19.IsGridTextBox = false;
			this._Text1_19.KillF7Default = false;
			this._Text1_19.Location = new System.Drawing.Point(3, 272);
			this._Text1_19.MaxLength = 0;
			this._Text1_19.Name = "_Text1_19";
			this._Text1_19.RightToLeft = RightToLeft.No;
			this._Text1_19.SelectTextOnEnter = true;
			this._Text1_19.Size = new System.Drawing.Size(90, 23);
			this._Text1_19.SuppressMessages = false;
			this._Text1_19.SuppressSelectOnFocus = false;
			this._Text1_19.TabIndex = 75;
			this._Text1_19.Tag = "ND";
			this._Text1_19.Text = "Bratalin PIM Code";
			this._Text1_19.TextAlign = HorizontalAlignment.Right;
			this._Text1_19.UnderlineColor = Color.Red;
			this._Text1_19.Visible = false;
			// 
			// _Check1_16
			// 
			this._Check1_16.AutoSize = true;
			this._Check1_16.BackColor = SystemColors.Control;
			this._Check1_16.Cursor = Cursors.Default;
			this._Check1_16.DataChanged = false;
			this._Check1_16.DataField = "payded.exdfrl";
			this._Check1_16.ForeColor = SystemColors.WindowText;
			this._Check1_16.HasChangeHistory = false;
			this._Check1_16.HasSecurity = false;
			this._Check1_16.Location = new System.Drawing.Point(448, 539);
			this._Check1_16.Name = "_Check1_16";
			this._Check1_16.RightToLeft = RightToLeft.No;
			this._Check1_16.Size = new System.Drawing.Size(384, 19);
			this._Check1_16.TabIndex = 39;
			this._Check1_16.Tag = "ND";
			this._Check1_16.Text = "Exclude 'Elective Deferrals' from taxable earnings for this calculation";
			this._Check1_16.UseVisualStyleBackColor = false;
			this._Check1_16.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_16.Click += new EventHandler(this.Check1_Click);

			this._Check1_16.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_16.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_16.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// pnlStateSickHours
			// 
			this.pnlStateSickHours.Controls.Add(this.groupBox4);
			this.pnlStateSickHours.CurrentX = 0;
			this.pnlStateSickHours.CurrentY = 0;
			this.pnlStateSickHours.DataField = "";
			this.pnlStateSickHours.DrawMode = 0;
			this.pnlStateSickHours.DrawStyle = 0;
			this.pnlStateSickHours.DrawWidth = 1;
			this.pnlStateSickHours.FillColor = SystemColors.ControlText;
			this.pnlStateSickHours.FillStyle = 0;
			this.pnlStateSickHours.Location = new System.Drawing.Point(1, 313);
			this.pnlStateSickHours.MouseIcon = null;
			this.pnlStateSickHours.Name = "pnlStateSickHours";
			this.pnlStateSickHours.PaintBackground = true;
			this.pnlStateSickHours.Redraw = true;
			this.pnlStateSickHours.Size = new System.Drawing.Size(438, 248);
			this.pnlStateSickHours.TabIndex = 9;
			__TextWidthStringFormat2.Alignment = StringAlignment.Near;
			__TextWidthStringFormat2.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			__TextWidthStringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			__TextWidthStringFormat2.LineAlignment = StringAlignment.Near;
			__TextWidthStringFormat2.Trimming = StringTrimming.None;
			this.pnlStateSickHours.TextWidthStringFormat = __TextWidthStringFormat2;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this._Check1_17);
			this.groupBox4.Controls.Add(this._Text1_23);
			this.groupBox4.Controls.Add(this._Text1_21);
			this.groupBox4.Controls.Add(this._Text1_22);
			this.groupBox4.Location = new System.Drawing.Point(41, 47);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(386, 148);
			this.groupBox4.TabIndex = 32;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "State Sick Hours";
			// 
			// _Check1_17
			// 
			this._Check1_17.AutoSize = true;
			this._Check1_17.BackColor = SystemColors.Control;
			this._Check1_17.Cursor = Cursors.Default;
			this._Check1_17.DataChanged = false;
			this._Check1_17.DataField = "payded.sckaco";
			this._Check1_17.ForeColor = SystemColors.WindowText;
			this._Check1_17.HasChangeHistory = false;
			this._Check1_17.HasSecurity = false;
			this._Check1_17.Location = new System.Drawing.Point(87, 84);
			this._Check1_17.Name = "_Check1_17";
			this._Check1_17.RightToLeft = RightToLeft.No;
			this._Check1_17.Size = new System.Drawing.Size(265, 19);
			this._Check1_17.TabIndex = 12;
			this._Check1_17.Tag = "ND";
			this._Check1_17.Text = "Allow carry over of unused hours to next year";
			this._Check1_17.UseVisualStyleBackColor = false;
			this._Check1_17.CheckStateChanged += new EventHandler(this.Check1_CheckStateChanged);
		this._Check1_17.Click += new EventHandler(this.Check1_Click);

			this._Check1_17.Enter += new EventHandler(this.Check1_Enter);
			this._Check1_17.KeyDown += new KeyEventHandler(this.Check1_KeyDown);
			this._Check1_17.KeyPress += new KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Text1_23
			// 
			this._Text1_23.AcceptsReturn = true;
			this._Text1_23.BackColor = SystemColors.Window;
			this._Text1_23.Cursor = Cursors.IBeam;
			this._Text1_23.DataChanged = true;
			this._Text1_23.DataField = "payded.sckcry";
			this._Text1_23.ForeColor = SystemColors.WindowText;
			this._Text1_23.HasChangeHistory = false;
			this._Text1_23.HasSecurity = false;
			this._Text1_23.HideCaret = false;
			this._Text1_23.IsGridTextBox = false;
			this._Text1_23.KillF7Default = false;
			this._Text1_23.Location = new System.Drawing.Point(275, 110);
			this._Text1_23.MaxLength = 0;
			this._Text1_23.Name = "_Text1_23";
			this._Text1_23.RightToLeft = RightToLeft.No;
			this._Text1_23.SelectTextOnEnter = true;
			this._Text1_23.Size = new System.Drawing.Size(71, 23);
			this._Text1_23.SuppressMessages = false;
			this._Text1_23.SuppressSelectOnFocus = false;
			this._Text1_23.TabIndex = 13;
			this._Text1_23.Tag = "";
			this._Text1_23.Text = "Carry Over Limit";
			this._Text1_23.TextAlign = HorizontalAlignment.Right;
			this._Text1_23.UnderlineColor = Color.Red;
			this._Text1_23.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_23.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_23.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_23.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Text1_21
			// 
			this._Text1_21.AcceptsReturn = true;
			this._Text1_21.BackColor = SystemColors.Window;
			this._Text1_21.Cursor = Cursors.IBeam;
			this._Text1_21.DataChanged = true;
			this._Text1_21.DataField = "payded.sckelg";
			this._Text1_21.ForeColor = SystemColors.WindowText;
			this._Text1_21.HasChangeHistory = false;
			this._Text1_21.HasSecurity = false;
			this._Text1_21.HideCaret = false;
			this._Text1_21.IsGridTextBox = false;
			this._Text1_21.KillF7Default = false;
			this._Text1_21.Location = new System.Drawing.Point(275, 27);
			this._Text1_21.MaxLength = 0;
			this._Text1_21.Name = "_Text1_21";
			this._Text1_21.RightToLeft = RightToLeft.No;
			this._Text1_21.SelectTextOnEnter = true;
			this._Text1_21.Size = new System.Drawing.Size(71, 23);
			this._Text1_21.SuppressMessages = false;
			this._Text1_21.SuppressSelectOnFocus = false;
			this._Text1_21.TabIndex = 10;
			this._Text1_21.Tag = "";
			this._Text1_21.Text = "Eligibility (days)";
			this._Text1_21.TextAlign = HorizontalAlignment.Right;
			this._Text1_21.UnderlineColor = Color.Red;
			this._Text1_21.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_21.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_21.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_21.Leave += new EventHandler(this.Text1_Leave);
			// 
			// _Text1_22
			// 
			this._Text1_22.AcceptsReturn = true;
			this._Text1_22.BackColor = SystemColors.Window;
			this._Text1_22.Cursor = Cursors.IBeam;
			this._Text1_22.DataChanged = true;
			this._Text1_22.DataField = "payded.sckmax";
			this._Text1_22.ForeColor = SystemColors.WindowText;
			this._Text1_22.HasChangeHistory = false;
			this._Text1_22.HasSecurity = false;
			this._Text1_22.HideCaret = false;
			this._Text1_22.IsGridTextBox = false;
			this._Text1_22.KillF7Default = false;
			this._Text1_22.Location = new System.Drawing.Point(275, 54);
			this._Text1_22.MaxLength = 0;
			this._Text1_22.Name = "_Text1_22";
			this._Text1_22.RightToLeft = RightToLeft.No;
			this._Text1_22.SelectTextOnEnter = true;
			this._Text1_22.Size = new System.Drawing.Size(71, 23);
			this._Text1_22.SuppressMessages = false;
			this._Text1_22.SuppressSelectOnFocus = false;
			this._Text1_22.TabIndex = 11;
			this._Text1_22.Tag = "";
			this._Text1_22.Text = "Total Accrual Max";
			this._Text1_22.TextAlign = HorizontalAlignment.Right;
			this._Text1_22.UnderlineColor = Color.Red;
			this._Text1_22.Enter += new EventHandler(this.Text1_Enter);
			this._Text1_22.KeyDown += new KeyEventHandler(this.Text1_KeyDown);
			this._Text1_22.KeyPress += new KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_22.Leave += new EventHandler(this.Text1_Leave);
			// 
			// pnlAccounts
			// 
			this.pnlAccounts.Controls.Add(this._Text1_3);
			this.pnlAccounts.Controls.Add(this._Text1_2);
			this.pnlAccounts.Controls.Add(this._Text1_4);
			this.pnlAccounts.Controls.Add(this._Text1_5);
			this.pnlAccounts.Controls.Add(this._Text1_6);
			this.pnlAccounts.Controls.Add(this._Text1_8);
			this.pnlAccounts.Controls.Add(this._Check1_12);
			this.pnlAccounts.CurrentX = 0;
			this.pnlAccounts.CurrentY = 0;
			this.pnlAccounts.DataField = "";
			this.pnlAccounts.DrawMode = 0;
			this.pnlAccounts.DrawStyle = 0;
			this.pnlAccounts.DrawWidth = 1;
			this.pnlAccounts.FillColor = SystemColors.ControlText;
			this.pnlAccounts.FillStyle = 0;
			this.pnlAccounts.Location = new System.Drawing.Point(0, 312);
			this.pnlAccounts.MouseIcon = null;
			this.pnlAccounts.Name = "pnlAccounts";
			this.pnlAccounts.PaintBackground = true;
			this.pnlAccounts.Redraw = true;
			this.pnlAccounts.Size = new System.Drawing.Size(438, 248);
			this.pnlAccounts.TabIndex = 9;
			__TextWidthStringFormat3.Alignment = StringAlignment.Near;
			__TextWidthStringFormat3.FormatFlags = StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip;
			__TextWidthStringFormat3.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			__TextWidthStringFormat3.LineAlignment = StringAlignment.Near;
			__TextWidthStringFormat3.Trimming = StringTrimming.None;
			this.pnlAccounts.TextWidthStringFormat = __TextWidthStringFormat3;
			// 
			// Frm5_3_1
			// 
			this.AllowDrop = true;
			this.BackColor = SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(844, 597);
			this.Controls.Add(this._Check1_16);
			this.Controls.Add(this._Text1_19);
			this.Controls.Add(this._Text1_32);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this._Text1_0);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.StatusBar1);
			this.Controls.Add(this._Check1_14);
			this.Controls.Add(this._Check1_13);
			this.Controls.Add(this._Btn_Find_0);
			this.Controls.Add(this._Check1_11);
			this.Controls.Add(this._Check1_10);
			this.Controls.Add(this._Btn_Wnd_0);
			this.Controls.Add(this._Btn_Sht_0);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this._Combo1_5);
			this.Controls.Add(this._Text1_11);
			this.Controls.Add(this._Text1_10);
			this.Controls.Add(this._Combo1_4);
			this.Controls.Add(this._Combo1_3);
			this.Controls.Add(this._Combo1_2);
			this.Controls.Add(this._Combo1_1);
			this.Controls.Add(this._Text1_1);
			this.Controls.Add(this.pnlCanada);
			this.Controls.Add(this.pnlStateSickHours);
			this.Controls.Add(this.pnlAccounts);
			this.Cursor = Cursors.Default;
			this.Font = new Font("Segoe UI", 9, FontStyle.Regular, GraphicsUnit.Point, 0);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.HelpContextID = 5533;
			this.Icon = Resources.ProductIcon;
			this.Location = new System.Drawing.Point(87, 45);
			this.MaximizeBox = false;
			this.MinimumSize = new System.Drawing.Size(800, 600);
			this.Name = "Frm5_3_1";
			this.RightToLeft = RightToLeft.No;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = FormStartPosition.Manual;
			this.Tag = "Frm5_3_1";
			this.Text = "5-3-1 Payroll Calculations";
			this.Activated += new EventHandler(this.Frm5_3_1_Activated);
			this.Closed += new EventHandler(this.Frm5_3_1_Closed);
			this.FormClosing += new FormClosingEventHandler(this.Frm5_3_1_FormClosing);
			this.Load += new EventHandler(this.Frm5_3_1_Load);
			this.Shown += new EventHandler(this.Frm5_3_1_Shown);
			this.LocationChanged += new EventHandler(this.Frm5_3_1_LocationChanged);
			this.DragDrop += new DragEventHandler(this.Frm5_3_1_DragDrop);
			this.DragEnter += new DragEventHandler(this.Frm5_3_1_DragEnter);
			this.KeyDown += new KeyEventHandler(this.Frm5_3_1_KeyDown);
			this.KeyPress += new KeyPressEventHandler(this.Frm5_3_1_KeyPress);
			this.Resize += new EventHandler(this.Frm5_3_1_Resize);
			((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.pnlCanada.ResumeLayout(false);
			this.pnlStateSickHours.ResumeLayout(false);
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.pnlAccounts.ResumeLayout(false);
			this.pnlAccounts.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
