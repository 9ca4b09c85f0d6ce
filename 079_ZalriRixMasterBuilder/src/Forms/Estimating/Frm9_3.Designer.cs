using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	partial class Frm9_3 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
	{
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			this.components = new Container();
			StringFormat _Btn_Find_0_TextStringFormat = new StringFormat();
			StringFormat Frame_Total_TextStringFormat = new StringFormat();
			StringFormat _Picture1_TextStringFormat = new StringFormat();
			StringFormat _pnlStatusInactive_TextStringFormat = new StringFormat();
			StringFormat _pnlInactive_TextStringFormat = new StringFormat();
			StringFormat _pnlStatus_TextStringFormat = new StringFormat();
			this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
			this._Btn_Gtx_1 = new System.Windows.Forms.Button();
			this._Btn_Gtx_2 = new System.Windows.Forms.Button();
			this.btnCalcFlatRate = new System.Windows.Forms.Button();
			this._Btn_Sht_0 = new System.Windows.Forms.Button();
			this._Btn_Wnd_0 = new System.Windows.Forms.Button();
			this.MainMenu1 = new System.Windows.Forms.MenuStrip();
			this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep1 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_SaveTmpl = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Template = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_UserDefinedFields = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Image = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Inactive = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Calculate = new System.Windows.Forms.ToolStripMenuItem();
			this.mnu_IncFormula = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OptSep = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_CalcFlatRate = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_OptSep2 = new System.Windows.Forms.ToolStripSeparator();
			this.Mnu_Prt_Nte = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mnu_UpdateFlatRates = new System.Windows.Forms.ToolStripMenuItem();
			this.updateAllAssemblyPartCostsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
			this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
			this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
			this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._Text1_31 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_30 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_28 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_59 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_58 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_57 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_56 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_55 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_54 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_53 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_52 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_51 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Label2_9 = new System.Windows.Forms.Label();
			this._Label2_8 = new System.Windows.Forms.Label();
			this._Label2_7 = new System.Windows.Forms.Label();
			this._Label2_6 = new System.Windows.Forms.Label();
			this._Label2_5 = new System.Windows.Forms.Label();
			this._Label2_4 = new System.Windows.Forms.Label();
			this._Label2_3 = new System.Windows.Forms.Label();
			this._Label2_2 = new System.Windows.Forms.Label();
			this._Label2_1 = new System.Windows.Forms.Label();
			this.SSTab1 = new System.Windows.Forms.TabControl();
			this._SSTab1_TabPage0 = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this._SSTab1_TabPage1 = new System.Windows.Forms.TabPage();
			this.Picture1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.Text4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Grid2 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
			this.Check2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this.Check1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Text1_27 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.Check3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
			this._Label1_23 = new System.Windows.Forms.Label();
			this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
			this.pnlStatusInactive = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.pnlInactive = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this._Text1_40 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
			this.pnlStatus = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
			this.StatusBar1 = new System.Windows.Forms.StatusStrip();
			this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
			this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
			((System.ComponentModel.ISupportInitialize)this._Btn_Find_0).BeginInit();
			this.MainMenu1.SuspendLayout();
			this.Frame_Total.SuspendLayout();
			this.SSTab1.SuspendLayout();
			this._SSTab1_TabPage0.SuspendLayout();
			this.panel1.SuspendLayout();
			this._SSTab1_TabPage1.SuspendLayout();
			this.Picture1.SuspendLayout();
			this.pnlStatusInactive.SuspendLayout();
			this.pnlInactive.SuspendLayout();
			this.pnlStatus.SuspendLayout();
			this.StatusBar1.SuspendLayout();
			this.SuspendLayout();
			// 
			// _Btn_Find_0
			// 
			this._Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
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
			this._Btn_Find_0.Location = new System.Drawing.Point(34, 86);
			this._Btn_Find_0.MouseIcon = null;
			this._Btn_Find_0.Name = "_Btn_Find_0";
			this._Btn_Find_0.Redraw = true;
			this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
			this._Btn_Find_0.TabIndex = 79;
			this._Btn_Find_0.TabStop = false;
			_Btn_Find_0_TextStringFormat.Alignment = StringAlignment.Near;
			_Btn_Find_0_TextStringFormat.FormatFlags = ((StringFormatFlags)(StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip));
			_Btn_Find_0_TextStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			_Btn_Find_0_TextStringFormat.LineAlignment = StringAlignment.Near;
			_Btn_Find_0_TextStringFormat.Trimming = StringTrimming.None;
			this._Btn_Find_0.TextWidthStringFormat = _Btn_Find_0_TextStringFormat;
			this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
			this._Btn_Find_0.Visible = false;
			// 
			// _Btn_Gtx_1
			// 
			this._Btn_Gtx_1.BackColor = SystemColors.Control;
			this._Btn_Gtx_1.Cursor = Cursors.Default;
			this._Btn_Gtx_1.FlatAppearance.BorderColor = SystemColors.ControlDark;
			this._Btn_Gtx_1.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
			this._Btn_Gtx_1.FlatStyle = FlatStyle.Flat;
			this._Btn_Gtx_1.ForeColor = SystemColors.ControlText;
			this._Btn_Gtx_1.Image = (Image)Properties.Resources.Lookup;
			this._Btn_Gtx_1.Location = new System.Drawing.Point(388, 100);
			this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
			this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_1.TabIndex = 117;
			this._Btn_Gtx_1.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
			this._Btn_Gtx_1.UseVisualStyleBackColor = false;
			this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
			// 
			// _Btn_Gtx_2
			// 
			this._Btn_Gtx_2.BackColor = SystemColors.Control;
			this._Btn_Gtx_2.Cursor = Cursors.Default;
			this._Btn_Gtx_2.FlatAppearance.BorderColor = SystemColors.ControlDark;
			this._Btn_Gtx_2.FlatAppearance.MouseDownBackColor = SystemColors.MenuBar;
			this._Btn_Gtx_2.FlatAppearance.MouseOverBackColor = SystemColors.MenuBar;
			this._Btn_Gtx_2.FlatStyle = FlatStyle.Flat;
			this._Btn_Gtx_2.ForeColor = SystemColors.ControlText;
			this._Btn_Gtx_2.Image = (Image)Properties.Resources.Lookup;
			this._Btn_Gtx_2.Location = new System.Drawing.Point(356, 70);
			this._Btn_Gtx_2.Name = "_Btn_Gtx_2";
			this._Btn_Gtx_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Gtx_2.Size = new System.Drawing.Size(17, 20);
			this._Btn_Gtx_2.TabIndex = 115;
			this._Btn_Gtx_2.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Gtx_2, "Display lookup window");
			this._Btn_Gtx_2.UseVisualStyleBackColor = false;
			this._Btn_Gtx_2.Click += new System.EventHandler(this.Btn_Gtx_Click);
			// 
			// btnCalcFlatRate
			// 
			this.btnCalcFlatRate.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
			this.btnCalcFlatRate.BackColor = SystemColors.Control;
			this.btnCalcFlatRate.Cursor = Cursors.Default;
			this.btnCalcFlatRate.ForeColor = SystemColors.ControlText;
			this.btnCalcFlatRate.Location = new System.Drawing.Point(576, 283);
			this.btnCalcFlatRate.Name = "btnCalcFlatRate";
			this.btnCalcFlatRate.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.btnCalcFlatRate.Size = new System.Drawing.Size(130, 25);
			this.btnCalcFlatRate.TabIndex = 11;
			this.btnCalcFlatRate.Tag = "mscfld.93000a";
			this.btnCalcFlatRate.Text = "Calculate Flat Rate";
			this.ToolTip1.SetToolTip(this.btnCalcFlatRate, "Calculate the flat rate billing amount for this record");
			this.btnCalcFlatRate.UseVisualStyleBackColor = true;
			this.btnCalcFlatRate.Click += new System.EventHandler(this.btnCalcFlatRate_Click);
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
			this._Btn_Sht_0.Image = (Image)Properties.Resources.Shortcut;
			this._Btn_Sht_0.Location = new System.Drawing.Point(10, 83);
			this._Btn_Sht_0.Name = "_Btn_Sht_0";
			this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Sht_0.TabIndex = 50;
			this._Btn_Sht_0.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
			this._Btn_Sht_0.UseVisualStyleBackColor = false;
			this._Btn_Sht_0.Visible = false;
			this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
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
			this._Btn_Wnd_0.Image = (Image)Properties.Resources.Lookup;
			this._Btn_Wnd_0.Location = new System.Drawing.Point(40, 85);
			this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
			this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
			this._Btn_Wnd_0.TabIndex = 49;
			this._Btn_Wnd_0.TabStop = false;
			this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
			this._Btn_Wnd_0.UseVisualStyleBackColor = false;
			this._Btn_Wnd_0.Visible = false;
			this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
			// 
			// MainMenu1
			// 
			this.MainMenu1.BackColor = SystemColors.MenuBar;
			this.MainMenu1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_File,
            this.Mnu_Edit,
            this.Mnu_View,
            this.Mnu_Options,
            this.Mnu_Help,
            this.Mnu_PopUp});
			this.MainMenu1.Location = new System.Drawing.Point(0, 0);
			this.MainMenu1.Name = "MainMenu1";
			this.MainMenu1.Size = new System.Drawing.Size(895, 24);
			this.MainMenu1.TabIndex = 83;
			// 
			// Mnu_File
			// 
			this.Mnu_File.BackColor = SystemColors.Control;
			this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_Recall,
            this.Mnu_FileSep1,
            this.Mnu_Find,
            this.Mnu_Count,
            this.Mnu_FileSep2,
            this.Mnu_Print,
            this.Mnu_FileSep,
            this.Mnu_SaveTmpl,
            this.Mnu_Template,
            this.toolStripSeparator2,
            this.Mnu_Exit});
			this.Mnu_File.ForeColor = SystemColors.ControlText;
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
			// Mnu_FileSep1
			// 
			this.Mnu_FileSep1.Name = "Mnu_FileSep1";
			this.Mnu_FileSep1.Size = new System.Drawing.Size(226, 6);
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
			// Mnu_FileSep2
			// 
			this.Mnu_FileSep2.Name = "Mnu_FileSep2";
			this.Mnu_FileSep2.Size = new System.Drawing.Size(226, 6);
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
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(226, 6);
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
			this.Mnu_Edit.BackColor = SystemColors.Control;
			this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Delete,
            this.Mnu_Copy,
            this.Mnu_Paste,
            this.Mnu_EditSep2,
            this.Mnu_UserDefinedFields,
            this.Mnu_Notes,
            this.Mnu_Attachments,
            this.Mnu_Image,
            this.Mnu_EditSep,
            this.Mnu_Undo,
            this.toolStripSeparator3,
            this.Mnu_Inactive});
			this.Mnu_Edit.ForeColor = SystemColors.ControlText;
			this.Mnu_Edit.Name = "Mnu_Edit";
			this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
			this.Mnu_Edit.Text = "&Edit";
			// 
			// Mnu_Delete
			// 
			this.Mnu_Delete.Name = "Mnu_Delete";
			this.Mnu_Delete.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Delete.Text = "&Delete Assembly";
			this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
			// 
			// Mnu_Copy
			// 
			this.Mnu_Copy.Name = "Mnu_Copy";
			this.Mnu_Copy.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Copy.Text = "&Copy Assembly";
			this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
			// 
			// Mnu_Paste
			// 
			this.Mnu_Paste.Name = "Mnu_Paste";
			this.Mnu_Paste.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Paste.Text = "&Paste Assembly";
			this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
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
			this.Mnu_Notes.Text = "Assembly &Notes";
			this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
			// 
			// Mnu_Attachments
			// 
			this.Mnu_Attachments.Name = "Mnu_Attachments";
			this.Mnu_Attachments.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Attachments.Text = "&Attachments";
			this.Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
			// 
			// Mnu_Image
			// 
			this.Mnu_Image.Name = "Mnu_Image";
			this.Mnu_Image.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Image.Text = "&Image";
			this.Mnu_Image.Click += new System.EventHandler(this.Mnu_Image_Click);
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
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(179, 6);
			// 
			// Mnu_Inactive
			// 
			this.Mnu_Inactive.Name = "Mnu_Inactive";
			this.Mnu_Inactive.Size = new System.Drawing.Size(182, 22);
			this.Mnu_Inactive.Text = "I&nactive Record";
			this.Mnu_Inactive.Click += new System.EventHandler(this.Mnu_Inactive_Click);
			// 
			// Mnu_View
			// 
			this.Mnu_View.BackColor = SystemColors.Control;
			this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ViewRecordHistory,
            this.Mnu_ViewFieldHistory});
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
			// Mnu_Options
			// 
			this.Mnu_Options.BackColor = SystemColors.Control;
			this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Calculate,
            this.mnu_IncFormula,
            this.Mnu_OptSep,
            this.Mnu_CalcFlatRate,
            this.Mnu_OptSep2,
            this.Mnu_Prt_Nte,
            this.toolStripSeparator1,
            this.mnu_UpdateFlatRates,
            this.updateAllAssemblyPartCostsToolStripMenuItem});
			this.Mnu_Options.ForeColor = SystemColors.ControlText;
			this.Mnu_Options.Name = "Mnu_Options";
			this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
			this.Mnu_Options.Text = "&Options";
			// 
			// Mnu_Calculate
			// 
			this.Mnu_Calculate.Name = "Mnu_Calculate";
			this.Mnu_Calculate.Size = new System.Drawing.Size(241, 22);
			this.Mnu_Calculate.Tag = "NOTSECURE";
			this.Mnu_Calculate.Text = "&Calculate Assembly Totals";
			this.Mnu_Calculate.Click += new System.EventHandler(this.Mnu_Calculate_Click);
			// 
			// mnu_IncFormula
			// 
			this.mnu_IncFormula.Checked = true;
			this.mnu_IncFormula.CheckState = CheckState.Checked;
			this.mnu_IncFormula.Name = "mnu_IncFormula";
			this.mnu_IncFormula.Size = new System.Drawing.Size(241, 22);
			this.mnu_IncFormula.Tag = "NOTSECURE";
			this.mnu_IncFormula.Text = "&Include Formulas in Calculation";
			this.mnu_IncFormula.Click += new System.EventHandler(this.mnu_IncFormula_Click);
			// 
			// Mnu_OptSep
			// 
			this.Mnu_OptSep.Name = "Mnu_OptSep";
			this.Mnu_OptSep.Size = new System.Drawing.Size(238, 6);
			// 
			// Mnu_CalcFlatRate
			// 
			this.Mnu_CalcFlatRate.Name = "Mnu_CalcFlatRate";
			this.Mnu_CalcFlatRate.Size = new System.Drawing.Size(241, 22);
			this.Mnu_CalcFlatRate.Tag = "mscfld.93000a";
			this.Mnu_CalcFlatRate.Text = "Calculate &Flat Rate";
			this.Mnu_CalcFlatRate.Click += new System.EventHandler(this.Mnu_CalcFlatRate_Click);
			// 
			// Mnu_OptSep2
			// 
			this.Mnu_OptSep2.Name = "Mnu_OptSep2";
			this.Mnu_OptSep2.Size = new System.Drawing.Size(238, 6);
			// 
			// Mnu_Prt_Nte
			// 
			this.Mnu_Prt_Nte.Name = "Mnu_Prt_Nte";
			this.Mnu_Prt_Nte.Size = new System.Drawing.Size(241, 22);
			this.Mnu_Prt_Nte.Tag = "NOTSECURE";
			this.Mnu_Prt_Nte.Text = "&Include Part Notes";
			this.Mnu_Prt_Nte.Click += new System.EventHandler(this.mnu_Prt_Nte_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(238, 6);
			// 
			// mnu_UpdateFlatRates
			// 
			this.mnu_UpdateFlatRates.Name = "mnu_UpdateFlatRates";
			this.mnu_UpdateFlatRates.Size = new System.Drawing.Size(241, 22);
			this.mnu_UpdateFlatRates.Tag = "mscfld.93000b";
			this.mnu_UpdateFlatRates.Text = "&Update Flat Rate Assemblies";
			this.mnu_UpdateFlatRates.Click += new System.EventHandler(this.mnu_UpdateFlatRatePrices_Click);
			// 
			// updateAllAssemblyPartCostsToolStripMenuItem
			// 
			this.updateAllAssemblyPartCostsToolStripMenuItem.Name = "updateAllAssemblyPartCostsToolStripMenuItem";
			this.updateAllAssemblyPartCostsToolStripMenuItem.Size = new System.Drawing.Size(241, 22);
			this.updateAllAssemblyPartCostsToolStripMenuItem.Tag = "mscfld.93000c";
			this.updateAllAssemblyPartCostsToolStripMenuItem.Text = "Update &All Assembly Part Costs";
			this.updateAllAssemblyPartCostsToolStripMenuItem.Click += new System.EventHandler(this.updateAllAssemblyPartCostsToolStripMenuItem_Click);
			// 
			// Mnu_Help
			// 
			this.Mnu_Help.BackColor = SystemColors.Control;
			this.Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Context});
			this.Mnu_Help.ForeColor = SystemColors.ControlText;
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
			this.Mnu_PopUp.BackColor = SystemColors.Control;
			this.Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._Mnu_Pop_0});
			this.Mnu_PopUp.ForeColor = SystemColors.ControlText;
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
			// _Text1_0
			// 
			this._Text1_0.AcceptsReturn = true;
			this._Text1_0.BackColor = SystemColors.Window;
			this._Text1_0.Cursor = Cursors.IBeam;
			this._Text1_0.DataChanged = true;
			this._Text1_0.DataField = "assemb.recnum";
			this._Text1_0.Enabled = false;
			this._Text1_0.ForeColor = SystemColors.WindowText;
			this._Text1_0.HasChangeHistory = false;
			this._Text1_0.HasSecurity = false;
			this._Text1_0.HideCaret = false;
			this._Text1_0.IsGridTextBox = false;
			this._Text1_0.KillF7Default = false;
			this._Text1_0.Location = new System.Drawing.Point(5, 60);
			this._Text1_0.MaxLength = 0;
			this._Text1_0.Name = "_Text1_0";
			this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_0.SelectTextOnEnter = true;
			this._Text1_0.Size = new System.Drawing.Size(53, 23);
			this._Text1_0.SuppressMessages = false;
			this._Text1_0.SuppressSelectOnFocus = false;
			this._Text1_0.TabIndex = 0;
			this._Text1_0.Tag = "ND";
			this._Text1_0.Text = "Record#";
			this._Text1_0.UnderlineColor = Color.Red;
			this._Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_5
			// 
			this._Text1_5.AcceptsReturn = true;
			this._Text1_5.BackColor = SystemColors.Window;
			this._Text1_5.Cursor = Cursors.IBeam;
			this._Text1_5.DataChanged = true;
			this._Text1_5.DataField = "assemb.imgfle";
			this._Text1_5.ForeColor = SystemColors.WindowText;
			this._Text1_5.HasChangeHistory = false;
			this._Text1_5.HasSecurity = false;
			this._Text1_5.HideCaret = false;
			this._Text1_5.IsGridTextBox = false;
			this._Text1_5.KillF7Default = false;
			this._Text1_5.Location = new System.Drawing.Point(629, 114);
			this._Text1_5.MaxLength = 0;
			this._Text1_5.Name = "_Text1_5";
			this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_5.SelectTextOnEnter = true;
			this._Text1_5.Size = new System.Drawing.Size(40, 23);
			this._Text1_5.SuppressMessages = false;
			this._Text1_5.SuppressSelectOnFocus = false;
			this._Text1_5.TabIndex = 100;
			this._Text1_5.TabStop = false;
			this._Text1_5.Tag = "ND";
			this._Text1_5.Text = "Image Path";
			this._Text1_5.UnderlineColor = Color.Red;
			this._Text1_5.Visible = false;
			this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Frame_Total
			// 
			this.Frame_Total.BackColor = SystemColors.Control;
			this.Frame_Total.Controls.Add(this._Text1_31);
			this.Frame_Total.Controls.Add(this._Text1_30);
			this.Frame_Total.Controls.Add(this._Text1_28);
			this.Frame_Total.Controls.Add(this._Text1_59);
			this.Frame_Total.Controls.Add(this._Text1_58);
			this.Frame_Total.Controls.Add(this._Text1_57);
			this.Frame_Total.Controls.Add(this._Text1_56);
			this.Frame_Total.Controls.Add(this._Text1_55);
			this.Frame_Total.Controls.Add(this._Text1_54);
			this.Frame_Total.Controls.Add(this._Text1_53);
			this.Frame_Total.Controls.Add(this._Text1_52);
			this.Frame_Total.Controls.Add(this._Text1_51);
			this.Frame_Total.Controls.Add(this._Label2_9);
			this.Frame_Total.Controls.Add(this._Label2_8);
			this.Frame_Total.Controls.Add(this._Label2_7);
			this.Frame_Total.Controls.Add(this._Label2_6);
			this.Frame_Total.Controls.Add(this._Label2_5);
			this.Frame_Total.Controls.Add(this._Label2_4);
			this.Frame_Total.Controls.Add(this._Label2_3);
			this.Frame_Total.Controls.Add(this._Label2_2);
			this.Frame_Total.Controls.Add(this._Label2_1);
			this.Frame_Total.CurrentX = 0;
			this.Frame_Total.CurrentY = 0;
			Frame_Total_TextStringFormat.Alignment = StringAlignment.Near;
			Frame_Total_TextStringFormat.FormatFlags = ((StringFormatFlags)(StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip));
			Frame_Total_TextStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			Frame_Total_TextStringFormat.LineAlignment = StringAlignment.Near;
			Frame_Total_TextStringFormat.Trimming = StringTrimming.None;
			this.Frame_Total.TextWidthStringFormat = Frame_Total_TextStringFormat;
			this.Frame_Total.Cursor = Cursors.Default;
			this.Frame_Total.DataField = "";
			this.Frame_Total.Dock = DockStyle.Bottom;
			this.Frame_Total.DrawMode = 0;
			this.Frame_Total.DrawStyle = 0;
			this.Frame_Total.DrawWidth = 1;
			this.Frame_Total.FillColor = SystemColors.ControlText;
			this.Frame_Total.FillStyle = 0;
			this.Frame_Total.ForeColor = SystemColors.ControlText;
			this.Frame_Total.Location = new System.Drawing.Point(0, 496);
			this.Frame_Total.MouseIcon = null;
			this.Frame_Total.Name = "Frame_Total";
			this.Frame_Total.PaintBackground = true;
			this.Frame_Total.Redraw = true;
			this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Frame_Total.Size = new System.Drawing.Size(895, 74);
			this.Frame_Total.TabIndex = 54;
			this.Frame_Total.Text = "Frame2";
			// 
			// _Text1_31
			// 
			this._Text1_31.AcceptsReturn = true;
			this._Text1_31.BackColor = SystemColors.Window;
			this._Text1_31.Cursor = Cursors.IBeam;
			this._Text1_31.DataChanged = true;
			this._Text1_31.DataField = "assemb.ttlcst";
			this._Text1_31.Enabled = false;
			this._Text1_31.ForeColor = SystemColors.WindowText;
			this._Text1_31.HasChangeHistory = false;
			this._Text1_31.HasSecurity = false;
			this._Text1_31.HideCaret = false;
			this._Text1_31.IsGridTextBox = false;
			this._Text1_31.KillF7Default = false;
			this._Text1_31.Location = new System.Drawing.Point(843, 49);
			this._Text1_31.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_31.MaxLength = 0;
			this._Text1_31.MinimumSize = new System.Drawing.Size(80, 23);
			this._Text1_31.Name = "_Text1_31";
			this._Text1_31.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_31.SelectTextOnEnter = true;
			this._Text1_31.Size = new System.Drawing.Size(100, 23);
			this._Text1_31.SuppressMessages = false;
			this._Text1_31.SuppressSelectOnFocus = false;
			this._Text1_31.TabIndex = 61;
			this._Text1_31.TabStop = false;
			this._Text1_31.Tag = "";
			this._Text1_31.Text = "Total";
			this._Text1_31.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_31.UnderlineColor = Color.Red;
			this._Text1_31.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_31.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_31.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_31.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_30
			// 
			this._Text1_30.AcceptsReturn = true;
			this._Text1_30.BackColor = SystemColors.Window;
			this._Text1_30.Cursor = Cursors.IBeam;
			this._Text1_30.DataChanged = true;
			this._Text1_30.DataField = "assemb.usrnme";
			this._Text1_30.Enabled = false;
			this._Text1_30.ForeColor = SystemColors.WindowText;
			this._Text1_30.HasChangeHistory = false;
			this._Text1_30.HasSecurity = false;
			this._Text1_30.HideCaret = false;
			this._Text1_30.IsGridTextBox = false;
			this._Text1_30.KillF7Default = false;
			this._Text1_30.Location = new System.Drawing.Point(323, 49);
			this._Text1_30.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_30.MaxLength = 0;
			this._Text1_30.MinimumSize = new System.Drawing.Size(80, 23);
			this._Text1_30.Name = "_Text1_30";
			this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_30.SelectTextOnEnter = true;
			this._Text1_30.Size = new System.Drawing.Size(100, 23);
			this._Text1_30.SuppressMessages = false;
			this._Text1_30.SuppressSelectOnFocus = false;
			this._Text1_30.TabIndex = 60;
			this._Text1_30.TabStop = false;
			this._Text1_30.Tag = "";
			this._Text1_30.Text = "User Name";
			this._Text1_30.UnderlineColor = Color.Red;
			this._Text1_30.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_30.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_28
			// 
			this._Text1_28.AcceptsReturn = true;
			this._Text1_28.BackColor = SystemColors.Window;
			this._Text1_28.Cursor = Cursors.IBeam;
			this._Text1_28.DataChanged = true;
			this._Text1_28.DataField = "assemb.lstedt";
			this._Text1_28.Enabled = false;
			this._Text1_28.ForeColor = SystemColors.WindowText;
			this._Text1_28.HasChangeHistory = false;
			this._Text1_28.HasSecurity = false;
			this._Text1_28.HideCaret = false;
			this._Text1_28.IsGridTextBox = false;
			this._Text1_28.KillF7Default = false;
			this._Text1_28.Location = new System.Drawing.Point(115, 49);
			this._Text1_28.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_28.MaxLength = 0;
			this._Text1_28.MinimumSize = new System.Drawing.Size(80, 23);
			this._Text1_28.Name = "_Text1_28";
			this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_28.SelectTextOnEnter = true;
			this._Text1_28.Size = new System.Drawing.Size(100, 23);
			this._Text1_28.SuppressMessages = false;
			this._Text1_28.SuppressSelectOnFocus = false;
			this._Text1_28.TabIndex = 59;
			this._Text1_28.TabStop = false;
			this._Text1_28.Tag = "";
			this._Text1_28.Text = "Edit Date";
			this._Text1_28.UnderlineColor = Color.Red;
			this._Text1_28.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_28.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_59
			// 
			this._Text1_59.AcceptsReturn = true;
			this._Text1_59.BackColor = SystemColors.Window;
			this._Text1_59.Cursor = Cursors.IBeam;
			this._Text1_59.DataChanged = true;
			this._Text1_59.DataField = "";
			this._Text1_59.ForeColor = SystemColors.WindowText;
			this._Text1_59.HasChangeHistory = false;
			this._Text1_59.HasSecurity = false;
			this._Text1_59.HideCaret = false;
			this._Text1_59.IsGridTextBox = false;
			this._Text1_59.KillF7Default = false;
			this._Text1_59.Location = new System.Drawing.Point(843, 22);
			this._Text1_59.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_59.MaxLength = 0;
			this._Text1_59.MinimumSize = new System.Drawing.Size(80, 23);
			this._Text1_59.Name = "_Text1_59";
			this._Text1_59.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_59.SelectTextOnEnter = true;
			this._Text1_59.Size = new System.Drawing.Size(100, 23);
			this._Text1_59.SuppressMessages = false;
			this._Text1_59.SuppressSelectOnFocus = false;
			this._Text1_59.TabIndex = 71;
			this._Text1_59.TabStop = false;
			this._Text1_59.Tag = "ND";
			this._Text1_59.Text = "Cost Type 9";
			this._Text1_59.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_59.UnderlineColor = Color.Red;
			this._Text1_59.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_59.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_59.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_59.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_58
			// 
			this._Text1_58.AcceptsReturn = true;
			this._Text1_58.BackColor = SystemColors.Window;
			this._Text1_58.Cursor = Cursors.IBeam;
			this._Text1_58.DataChanged = true;
			this._Text1_58.DataField = "";
			this._Text1_58.ForeColor = SystemColors.WindowText;
			this._Text1_58.HasChangeHistory = false;
			this._Text1_58.HasSecurity = false;
			this._Text1_58.HideCaret = false;
			this._Text1_58.IsGridTextBox = false;
			this._Text1_58.KillF7Default = false;
			this._Text1_58.Location = new System.Drawing.Point(739, 22);
			this._Text1_58.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_58.MaxLength = 0;
			this._Text1_58.MinimumSize = new System.Drawing.Size(80, 23);
			this._Text1_58.Name = "_Text1_58";
			this._Text1_58.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_58.SelectTextOnEnter = true;
			this._Text1_58.Size = new System.Drawing.Size(100, 23);
			this._Text1_58.SuppressMessages = false;
			this._Text1_58.SuppressSelectOnFocus = false;
			this._Text1_58.TabIndex = 72;
			this._Text1_58.TabStop = false;
			this._Text1_58.Tag = "ND";
			this._Text1_58.Text = "Cost Type 8";
			this._Text1_58.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_58.UnderlineColor = Color.Red;
			this._Text1_58.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_58.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_58.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_58.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_57
			// 
			this._Text1_57.AcceptsReturn = true;
			this._Text1_57.BackColor = SystemColors.Window;
			this._Text1_57.Cursor = Cursors.IBeam;
			this._Text1_57.DataChanged = true;
			this._Text1_57.DataField = "";
			this._Text1_57.ForeColor = SystemColors.WindowText;
			this._Text1_57.HasChangeHistory = false;
			this._Text1_57.HasSecurity = false;
			this._Text1_57.HideCaret = false;
			this._Text1_57.IsGridTextBox = false;
			this._Text1_57.KillF7Default = false;
			this._Text1_57.Location = new System.Drawing.Point(635, 22);
			this._Text1_57.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_57.MaxLength = 0;
			this._Text1_57.MinimumSize = new System.Drawing.Size(80, 23);
			this._Text1_57.Name = "_Text1_57";
			this._Text1_57.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_57.SelectTextOnEnter = true;
			this._Text1_57.Size = new System.Drawing.Size(100, 23);
			this._Text1_57.SuppressMessages = false;
			this._Text1_57.SuppressSelectOnFocus = false;
			this._Text1_57.TabIndex = 73;
			this._Text1_57.TabStop = false;
			this._Text1_57.Tag = "ND";
			this._Text1_57.Text = "Cost Type 7";
			this._Text1_57.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_57.UnderlineColor = Color.Red;
			this._Text1_57.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_57.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_57.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_57.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_56
			// 
			this._Text1_56.AcceptsReturn = true;
			this._Text1_56.BackColor = SystemColors.Window;
			this._Text1_56.Cursor = Cursors.IBeam;
			this._Text1_56.DataChanged = true;
			this._Text1_56.DataField = "";
			this._Text1_56.ForeColor = SystemColors.WindowText;
			this._Text1_56.HasChangeHistory = false;
			this._Text1_56.HasSecurity = false;
			this._Text1_56.HideCaret = false;
			this._Text1_56.IsGridTextBox = false;
			this._Text1_56.KillF7Default = false;
			this._Text1_56.Location = new System.Drawing.Point(531, 22);
			this._Text1_56.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_56.MaxLength = 0;
			this._Text1_56.MinimumSize = new System.Drawing.Size(80, 23);
			this._Text1_56.Name = "_Text1_56";
			this._Text1_56.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_56.SelectTextOnEnter = true;
			this._Text1_56.Size = new System.Drawing.Size(100, 23);
			this._Text1_56.SuppressMessages = false;
			this._Text1_56.SuppressSelectOnFocus = false;
			this._Text1_56.TabIndex = 74;
			this._Text1_56.TabStop = false;
			this._Text1_56.Tag = "ND";
			this._Text1_56.Text = "Cost Type 6";
			this._Text1_56.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_56.UnderlineColor = Color.Red;
			this._Text1_56.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_56.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_56.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_56.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_55
			// 
			this._Text1_55.AcceptsReturn = true;
			this._Text1_55.BackColor = SystemColors.Window;
			this._Text1_55.Cursor = Cursors.IBeam;
			this._Text1_55.DataChanged = true;
			this._Text1_55.DataField = "";
			this._Text1_55.ForeColor = SystemColors.WindowText;
			this._Text1_55.HasChangeHistory = false;
			this._Text1_55.HasSecurity = false;
			this._Text1_55.HideCaret = false;
			this._Text1_55.IsGridTextBox = false;
			this._Text1_55.KillF7Default = false;
			this._Text1_55.Location = new System.Drawing.Point(427, 22);
			this._Text1_55.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_55.MaxLength = 0;
			this._Text1_55.MinimumSize = new System.Drawing.Size(80, 23);
			this._Text1_55.Name = "_Text1_55";
			this._Text1_55.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_55.SelectTextOnEnter = true;
			this._Text1_55.Size = new System.Drawing.Size(100, 23);
			this._Text1_55.SuppressMessages = false;
			this._Text1_55.SuppressSelectOnFocus = false;
			this._Text1_55.TabIndex = 62;
			this._Text1_55.TabStop = false;
			this._Text1_55.Tag = "ND";
			this._Text1_55.Text = "Cost Type 5";
			this._Text1_55.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_55.UnderlineColor = Color.Red;
			this._Text1_55.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_55.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_55.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_55.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_54
			// 
			this._Text1_54.AcceptsReturn = true;
			this._Text1_54.BackColor = SystemColors.Window;
			this._Text1_54.Cursor = Cursors.IBeam;
			this._Text1_54.DataChanged = true;
			this._Text1_54.DataField = "";
			this._Text1_54.ForeColor = SystemColors.WindowText;
			this._Text1_54.HasChangeHistory = false;
			this._Text1_54.HasSecurity = false;
			this._Text1_54.HideCaret = false;
			this._Text1_54.IsGridTextBox = false;
			this._Text1_54.KillF7Default = false;
			this._Text1_54.Location = new System.Drawing.Point(323, 22);
			this._Text1_54.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_54.MaxLength = 0;
			this._Text1_54.MinimumSize = new System.Drawing.Size(80, 23);
			this._Text1_54.Name = "_Text1_54";
			this._Text1_54.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_54.SelectTextOnEnter = true;
			this._Text1_54.Size = new System.Drawing.Size(100, 23);
			this._Text1_54.SuppressMessages = false;
			this._Text1_54.SuppressSelectOnFocus = false;
			this._Text1_54.TabIndex = 58;
			this._Text1_54.TabStop = false;
			this._Text1_54.Tag = "ND";
			this._Text1_54.Text = "Cost Type 4";
			this._Text1_54.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_54.UnderlineColor = Color.Red;
			this._Text1_54.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_54.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_54.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_54.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_53
			// 
			this._Text1_53.AcceptsReturn = true;
			this._Text1_53.BackColor = SystemColors.Window;
			this._Text1_53.Cursor = Cursors.IBeam;
			this._Text1_53.DataChanged = true;
			this._Text1_53.DataField = "";
			this._Text1_53.ForeColor = SystemColors.WindowText;
			this._Text1_53.HasChangeHistory = false;
			this._Text1_53.HasSecurity = false;
			this._Text1_53.HideCaret = false;
			this._Text1_53.IsGridTextBox = false;
			this._Text1_53.KillF7Default = false;
			this._Text1_53.Location = new System.Drawing.Point(219, 22);
			this._Text1_53.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_53.MaxLength = 0;
			this._Text1_53.MinimumSize = new System.Drawing.Size(80, 23);
			this._Text1_53.Name = "_Text1_53";
			this._Text1_53.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_53.SelectTextOnEnter = true;
			this._Text1_53.Size = new System.Drawing.Size(100, 23);
			this._Text1_53.SuppressMessages = false;
			this._Text1_53.SuppressSelectOnFocus = false;
			this._Text1_53.TabIndex = 57;
			this._Text1_53.TabStop = false;
			this._Text1_53.Tag = "ND";
			this._Text1_53.Text = "Cost Type 3";
			this._Text1_53.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_53.UnderlineColor = Color.Red;
			this._Text1_53.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_53.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_53.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_53.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_52
			// 
			this._Text1_52.AcceptsReturn = true;
			this._Text1_52.BackColor = SystemColors.Window;
			this._Text1_52.Cursor = Cursors.IBeam;
			this._Text1_52.DataChanged = true;
			this._Text1_52.DataField = "";
			this._Text1_52.ForeColor = SystemColors.WindowText;
			this._Text1_52.HasChangeHistory = false;
			this._Text1_52.HasSecurity = false;
			this._Text1_52.HideCaret = false;
			this._Text1_52.IsGridTextBox = false;
			this._Text1_52.KillF7Default = false;
			this._Text1_52.Location = new System.Drawing.Point(115, 22);
			this._Text1_52.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_52.MaxLength = 0;
			this._Text1_52.MinimumSize = new System.Drawing.Size(80, 23);
			this._Text1_52.Name = "_Text1_52";
			this._Text1_52.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_52.SelectTextOnEnter = true;
			this._Text1_52.Size = new System.Drawing.Size(100, 23);
			this._Text1_52.SuppressMessages = false;
			this._Text1_52.SuppressSelectOnFocus = false;
			this._Text1_52.TabIndex = 56;
			this._Text1_52.TabStop = false;
			this._Text1_52.Tag = "ND";
			this._Text1_52.Text = "Cost Type 2";
			this._Text1_52.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_52.UnderlineColor = Color.Red;
			this._Text1_52.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_52.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_52.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_52.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_51
			// 
			this._Text1_51.AcceptsReturn = true;
			this._Text1_51.BackColor = SystemColors.Window;
			this._Text1_51.Cursor = Cursors.IBeam;
			this._Text1_51.DataChanged = true;
			this._Text1_51.DataField = "";
			this._Text1_51.ForeColor = SystemColors.WindowText;
			this._Text1_51.HasChangeHistory = false;
			this._Text1_51.HasSecurity = false;
			this._Text1_51.HideCaret = false;
			this._Text1_51.IsGridTextBox = false;
			this._Text1_51.KillF7Default = false;
			this._Text1_51.Location = new System.Drawing.Point(11, 22);
			this._Text1_51.MaximumSize = new System.Drawing.Size(150, 23);
			this._Text1_51.MaxLength = 0;
			this._Text1_51.MinimumSize = new System.Drawing.Size(80, 23);
			this._Text1_51.Name = "_Text1_51";
			this._Text1_51.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_51.SelectTextOnEnter = true;
			this._Text1_51.Size = new System.Drawing.Size(100, 23);
			this._Text1_51.SuppressMessages = false;
			this._Text1_51.SuppressSelectOnFocus = false;
			this._Text1_51.TabIndex = 55;
			this._Text1_51.TabStop = false;
			this._Text1_51.Tag = "ND";
			this._Text1_51.Text = "Cost Type 1";
			this._Text1_51.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_51.UnderlineColor = Color.Red;
			this._Text1_51.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_51.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_51.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_51.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Label2_9
			// 
			this._Label2_9.BackColor = SystemColors.Control;
			this._Label2_9.Cursor = Cursors.Default;
			this._Label2_9.ForeColor = SystemColors.WindowText;
			this._Label2_9.Location = new System.Drawing.Point(843, 2);
			this._Label2_9.Name = "_Label2_9";
			this._Label2_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label2_9.Size = new System.Drawing.Size(103, 15);
			this._Label2_9.TabIndex = 78;
			this._Label2_9.Text = "Cost Type 9";
			this._Label2_9.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label2_8
			// 
			this._Label2_8.BackColor = SystemColors.Control;
			this._Label2_8.Cursor = Cursors.Default;
			this._Label2_8.ForeColor = SystemColors.WindowText;
			this._Label2_8.Location = new System.Drawing.Point(739, 2);
			this._Label2_8.Name = "_Label2_8";
			this._Label2_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label2_8.Size = new System.Drawing.Size(103, 15);
			this._Label2_8.TabIndex = 77;
			this._Label2_8.Text = "Cost Type 8";
			this._Label2_8.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label2_7
			// 
			this._Label2_7.BackColor = SystemColors.Control;
			this._Label2_7.Cursor = Cursors.Default;
			this._Label2_7.ForeColor = SystemColors.WindowText;
			this._Label2_7.Location = new System.Drawing.Point(635, 2);
			this._Label2_7.Name = "_Label2_7";
			this._Label2_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label2_7.Size = new System.Drawing.Size(103, 15);
			this._Label2_7.TabIndex = 76;
			this._Label2_7.Text = "Cost Type 7";
			this._Label2_7.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label2_6
			// 
			this._Label2_6.BackColor = SystemColors.Control;
			this._Label2_6.Cursor = Cursors.Default;
			this._Label2_6.ForeColor = SystemColors.WindowText;
			this._Label2_6.Location = new System.Drawing.Point(531, 2);
			this._Label2_6.Name = "_Label2_6";
			this._Label2_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label2_6.Size = new System.Drawing.Size(103, 15);
			this._Label2_6.TabIndex = 75;
			this._Label2_6.Text = "Cost Type 6";
			this._Label2_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label2_5
			// 
			this._Label2_5.BackColor = SystemColors.Control;
			this._Label2_5.Cursor = Cursors.Default;
			this._Label2_5.ForeColor = SystemColors.WindowText;
			this._Label2_5.Location = new System.Drawing.Point(427, 2);
			this._Label2_5.Name = "_Label2_5";
			this._Label2_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label2_5.Size = new System.Drawing.Size(103, 15);
			this._Label2_5.TabIndex = 70;
			this._Label2_5.Text = "Other";
			this._Label2_5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label2_4
			// 
			this._Label2_4.BackColor = SystemColors.Control;
			this._Label2_4.Cursor = Cursors.Default;
			this._Label2_4.ForeColor = SystemColors.WindowText;
			this._Label2_4.Location = new System.Drawing.Point(323, 2);
			this._Label2_4.Name = "_Label2_4";
			this._Label2_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label2_4.Size = new System.Drawing.Size(103, 15);
			this._Label2_4.TabIndex = 67;
			this._Label2_4.Text = "Subcontract";
			this._Label2_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label2_3
			// 
			this._Label2_3.BackColor = SystemColors.Control;
			this._Label2_3.Cursor = Cursors.Default;
			this._Label2_3.ForeColor = SystemColors.WindowText;
			this._Label2_3.Location = new System.Drawing.Point(219, 2);
			this._Label2_3.Name = "_Label2_3";
			this._Label2_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label2_3.Size = new System.Drawing.Size(103, 15);
			this._Label2_3.TabIndex = 69;
			this._Label2_3.Text = "Equipment";
			this._Label2_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label2_2
			// 
			this._Label2_2.BackColor = SystemColors.Control;
			this._Label2_2.Cursor = Cursors.Default;
			this._Label2_2.ForeColor = SystemColors.WindowText;
			this._Label2_2.Location = new System.Drawing.Point(115, 2);
			this._Label2_2.Name = "_Label2_2";
			this._Label2_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label2_2.Size = new System.Drawing.Size(103, 15);
			this._Label2_2.TabIndex = 64;
			this._Label2_2.Text = "Labor";
			this._Label2_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// _Label2_1
			// 
			this._Label2_1.BackColor = SystemColors.Control;
			this._Label2_1.Cursor = Cursors.Default;
			this._Label2_1.ForeColor = SystemColors.WindowText;
			this._Label2_1.Location = new System.Drawing.Point(11, 2);
			this._Label2_1.Name = "_Label2_1";
			this._Label2_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label2_1.Size = new System.Drawing.Size(103, 15);
			this._Label2_1.TabIndex = 63;
			this._Label2_1.Text = "Material";
			this._Label2_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// SSTab1
			// 
			this.SSTab1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.SSTab1.Controls.Add(this._SSTab1_TabPage0);
			this.SSTab1.Controls.Add(this._SSTab1_TabPage1);
			this.SSTab1.ForeColor = SystemColors.ControlText;
			this.SSTab1.ItemSize = new System.Drawing.Size(155, 22);
			this.SSTab1.Location = new System.Drawing.Point(12, 143);
			this.SSTab1.Multiline = true;
			this.SSTab1.Name = "SSTab1";
			this.SSTab1.SelectedIndex = 0;
			this.SSTab1.Size = new System.Drawing.Size(871, 347);
			this.SSTab1.TabIndex = 5;
			this.SSTab1.TabStop = false;
			this.SSTab1.SelectedIndexChanged += new System.EventHandler(this.SSTab1_SelectedIndexChanged);
			// 
			// _SSTab1_TabPage0
			// 
			this._SSTab1_TabPage0.Controls.Add(this.panel1);
			this._SSTab1_TabPage0.Location = new System.Drawing.Point(4, 26);
			this._SSTab1_TabPage0.Margin = new System.Windows.Forms.Padding(0);
			this._SSTab1_TabPage0.Name = "_SSTab1_TabPage0";
			this._SSTab1_TabPage0.Size = new System.Drawing.Size(863, 317);
			this._SSTab1_TabPage0.TabIndex = 0;
			this._SSTab1_TabPage0.Text = "Part Details";
			this._SSTab1_TabPage0.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.BackColor = SystemColors.Control;
			this.panel1.Controls.Add(this.Text2);
			this.panel1.Controls.Add(this._Btn_Gtx_1);
			this.panel1.Controls.Add(this.Grid1);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Margin = new System.Windows.Forms.Padding(0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(863, 317);
			this.panel1.TabIndex = 119;
			// 
			// Text2
			// 
			this.Text2.AcceptsReturn = true;
			this.Text2.BackColor = SystemColors.Window;
			this.Text2.BorderStyle = BorderStyle.None;
			this.Text2.Cursor = Cursors.IBeam;
			this.Text2.DataChanged = true;
			this.Text2.DataField = "";
			this.Text2.ForeColor = SystemColors.WindowText;
			this.Text2.HasChangeHistory = false;
			this.Text2.HasSecurity = false;
			this.Text2.HideCaret = false;
			this.Text2.IsGridTextBox = true;
			this.Text2.KillF7Default = false;
			this.Text2.Location = new System.Drawing.Point(171, 100);
			this.Text2.MaxLength = 0;
			this.Text2.Name = "Text2";
			this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text2.SelectTextOnEnter = true;
			this.Text2.Size = new System.Drawing.Size(216, 16);
			this.Text2.SuppressMessages = false;
			this.Text2.SuppressSelectOnFocus = false;
			this.Text2.TabIndex = 118;
			this.Text2.Text = "Text2";
			this.Text2.UnderlineColor = Color.Red;
			this.Text2.Visible = false;
			this.Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
			this.Text2.Enter += new System.EventHandler(this.Text2_Enter);
			this.Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
			this.Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
			this.Text2.Leave += new System.EventHandler(this.Text2_Leave);
			// 
			// Grid1
			// 
			this.Grid1.AllowBigSelection = false;
			this.Grid1.AllowColumnAccessToHiddenRows = false;
			this.Grid1.AllowUserToResizeColumns = true;
			this.Grid1.AllowUserToResizeRows = false;
			this.Grid1.AlternateGridColors = true;
			this.Grid1.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.Grid1.BackColor = SystemColors.Window;
			this.Grid1.BackColorBkg = Color.Gray;
			this.Grid1.BackColorFixed = SystemColors.Control;
			this.Grid1.BackColorSel = Color.FromArgb(51, 153, 255);
			this.Grid1.BorderStyle = BorderStyle.FixedSingle;
			this.Grid1.Calendar = false;
			this.Grid1.CellAlignment = 1;
			this.Grid1.CellBackColor = Color.White;
			this.Grid1.CellFontBold = false;
			this.Grid1.CellFontItalic = false;
			this.Grid1.CellFontName = "Segoe UI";
			this.Grid1.CellFontSize = 9F;
			this.Grid1.CellFontStrikeThrough = false;
			this.Grid1.CellFontUnderline = false;
			this.Grid1.CellFontWidth = 9F;
			this.Grid1.CellForeColor = Color.Black;
			this.Grid1.CellHeaderPicture = null;
			this.Grid1.CellPicture = null;
			this.Grid1.CellPictureAlignment = 0;
			this.Grid1.Clip = "";
			this.Grid1.Col = 1;
			this.Grid1.Cols = 28;
			this.Grid1.ColSel = 1;
			this.Grid1.ColumnHeaderBackColor = Color.Empty;
			this.Grid1.ColumnHeaderForeColor = SystemColors.ControlText;
			this.Grid1.ColumnHeadersVisible = true;
			this.Grid1.ColumnHeaderText = "";
			this.Grid1.CtlBackColor = SystemColors.Control;
			this.Grid1.CtlEnabled = true;
			this.Grid1.CtlForeColor = SystemColors.WindowText;
			this.Grid1.CtlText = "";
			this.Grid1.CurrentCellEnabled = true;
			this.Grid1.CurrentCellHasChangeHistory = false;
			this.Grid1.CurrentCellOverridden = false;
			this.Grid1.CursorDirection = 0;
			this.Grid1.FillRepeat = true;
			this.Grid1.FixedCols = 1;
			this.Grid1.FixedRows = 1;
			this.Grid1.FocusRect = false;
			this.Grid1.FontWidth = 9F;
			this.Grid1.ForeColorFixed = SystemColors.ControlText;
			this.Grid1.ForeColorSel = Color.White;
			this.Grid1.FormatString = "";
			this.Grid1.GridColor = Color.Silver;
			this.Grid1.GridColorFixed = Color.Black;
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
			this.Grid1.PictureBackColor = SystemColors.Control;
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
			this.Grid1.Size = new System.Drawing.Size(863, 305);
			this.Grid1.SortColumn = 0;
			this.Grid1.SortOrder = SortOrder.None;
			this.Grid1.SuppressEnterCell = false;
			this.Grid1.SuppressLeaveCell = false;
			this.Grid1.SupressDefault = false;
			this.Grid1.TabIndex = 5;
			this.Grid1.Tag = "asmprt";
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
			// _SSTab1_TabPage1
			// 
			this._SSTab1_TabPage1.Controls.Add(this.Picture1);
			this._SSTab1_TabPage1.Location = new System.Drawing.Point(4, 26);
			this._SSTab1_TabPage1.Name = "_SSTab1_TabPage1";
			this._SSTab1_TabPage1.Size = new System.Drawing.Size(863, 317);
			this._SSTab1_TabPage1.TabIndex = 1;
			this._SSTab1_TabPage1.Text = "Flat Rate";
			this._SSTab1_TabPage1.UseVisualStyleBackColor = true;
			// 
			// Picture1
			// 
			this.Picture1.BackColor = SystemColors.Control;
			this.Picture1.Controls.Add(this.Text4);
			this.Picture1.Controls.Add(this._Btn_Gtx_2);
			this.Picture1.Controls.Add(this.Grid2);
			this.Picture1.Controls.Add(this.btnCalcFlatRate);
			this.Picture1.Controls.Add(this.Check2);
			this.Picture1.Controls.Add(this.Check1);
			this.Picture1.Controls.Add(this._Text1_27);
			this.Picture1.Controls.Add(this.Check3);
			this.Picture1.Controls.Add(this._Label1_23);
			this.Picture1.CurrentX = 0;
			this.Picture1.CurrentY = 0;
			_Picture1_TextStringFormat.Alignment = StringAlignment.Near;
			_Picture1_TextStringFormat.FormatFlags = ((StringFormatFlags)(StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip));
			_Picture1_TextStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			_Picture1_TextStringFormat.LineAlignment = StringAlignment.Near;
			_Picture1_TextStringFormat.Trimming = StringTrimming.None;
			this.Picture1.TextWidthStringFormat = _Picture1_TextStringFormat;
			this.Picture1.Cursor = Cursors.Default;
			this.Picture1.DataField = "";
			this.Picture1.Dock = DockStyle.Fill;
			this.Picture1.DrawMode = 0;
			this.Picture1.DrawStyle = 0;
			this.Picture1.DrawWidth = 1;
			this.Picture1.FillColor = SystemColors.ControlText;
			this.Picture1.FillStyle = 0;
			this.Picture1.ForeColor = SystemColors.ControlText;
			this.Picture1.Location = new System.Drawing.Point(0, 0);
			this.Picture1.MouseIcon = null;
			this.Picture1.Name = "Picture1";
			this.Picture1.PaintBackground = true;
			this.Picture1.Redraw = true;
			this.Picture1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Picture1.Size = new System.Drawing.Size(863, 317);
			this.Picture1.TabIndex = 6;
			this.Picture1.TabStop = true;
			// 
			// Text4
			// 
			this.Text4.AcceptsReturn = true;
			this.Text4.BackColor = SystemColors.Window;
			this.Text4.BorderStyle = BorderStyle.None;
			this.Text4.Cursor = Cursors.IBeam;
			this.Text4.DataChanged = true;
			this.Text4.DataField = "";
			this.Text4.ForeColor = SystemColors.WindowText;
			this.Text4.HasChangeHistory = false;
			this.Text4.HasSecurity = false;
			this.Text4.HideCaret = false;
			this.Text4.IsGridTextBox = false;
			this.Text4.KillF7Default = false;
			this.Text4.Location = new System.Drawing.Point(160, 74);
			this.Text4.MaxLength = 0;
			this.Text4.Name = "Text4";
			this.Text4.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Text4.SelectTextOnEnter = true;
			this.Text4.Size = new System.Drawing.Size(180, 16);
			this.Text4.SuppressMessages = false;
			this.Text4.SuppressSelectOnFocus = false;
			this.Text4.TabIndex = 116;
			this.Text4.Text = "Text4";
			this.Text4.UnderlineColor = Color.Red;
			this.Text4.Visible = false;
			this.Text4.TextChanged += new System.EventHandler(this.Text4_TextChanged);
			this.Text4.Enter += new System.EventHandler(this.Text4_Enter);
			this.Text4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text4_KeyDown);
			this.Text4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text4_KeyPress);
			this.Text4.Leave += new System.EventHandler(this.Text4_Leave);
			this.Text4.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text4_MouseDown);
			// 
			// Grid2
			// 
			this.Grid2.AllowBigSelection = false;
			this.Grid2.AllowColumnAccessToHiddenRows = false;
			this.Grid2.AllowUserToResizeColumns = true;
			this.Grid2.AllowUserToResizeRows = false;
			this.Grid2.AlternateGridColors = true;
			this.Grid2.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom) 
            | AnchorStyles.Left)));
			this.Grid2.BackColor = SystemColors.Window;
			this.Grid2.BackColorBkg = Color.Gray;
			this.Grid2.BackColorFixed = SystemColors.Control;
			this.Grid2.BackColorSel = Color.FromArgb(51, 153, 255);
			this.Grid2.BorderStyle = BorderStyle.FixedSingle;
			this.Grid2.Calendar = false;
			this.Grid2.CellAlignment = 1;
			this.Grid2.CellBackColor = Color.White;
			this.Grid2.CellFontBold = false;
			this.Grid2.CellFontItalic = false;
			this.Grid2.CellFontName = "Segoe UI";
			this.Grid2.CellFontSize = 9F;
			this.Grid2.CellFontStrikeThrough = false;
			this.Grid2.CellFontUnderline = false;
			this.Grid2.CellFontWidth = 9F;
			this.Grid2.CellForeColor = Color.Black;
			this.Grid2.CellHeaderPicture = null;
			this.Grid2.CellPicture = null;
			this.Grid2.CellPictureAlignment = 0;
			this.Grid2.Clip = "";
			this.Grid2.Col = 1;
			this.Grid2.Cols = 7;
			this.Grid2.ColSel = 1;
			this.Grid2.ColumnHeaderBackColor = Color.Empty;
			this.Grid2.ColumnHeaderForeColor = SystemColors.ControlText;
			this.Grid2.ColumnHeadersVisible = true;
			this.Grid2.ColumnHeaderText = "Time";
			this.Grid2.CtlBackColor = SystemColors.Control;
			this.Grid2.CtlEnabled = true;
			this.Grid2.CtlForeColor = SystemColors.WindowText;
			this.Grid2.CtlText = "";
			this.Grid2.CurrentCellEnabled = true;
			this.Grid2.CurrentCellHasChangeHistory = false;
			this.Grid2.CurrentCellOverridden = false;
			this.Grid2.CursorDirection = 0;
			this.Grid2.FillRepeat = true;
			this.Grid2.FixedCols = 1;
			this.Grid2.FixedRows = 1;
			this.Grid2.FocusRect = false;
			this.Grid2.FontWidth = 9F;
			this.Grid2.ForeColorFixed = SystemColors.ControlText;
			this.Grid2.ForeColorSel = Color.White;
			this.Grid2.FormatString = "<Row                       |>Time         |>Cost              |>Markup %    |>Sell               |>Profit            |>Margin %    ";
			this.Grid2.GridColor = Color.Silver;
			this.Grid2.GridColorFixed = Color.Black;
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
			this.Grid2.MaxRows = 18;
			this.Grid2.MouseIcon = null;
			this.Grid2.Name = "Grid2";
			this.Grid2.NoEditFlag = false;
			this.Grid2.Outlook = false;
			this.Grid2.Picklist = false;
			this.Grid2.PictureBackColor = SystemColors.Control;
			this.Grid2.PictureType = 0;
			this.Grid2.Quicklist = false;
			this.Grid2.Redraw = false;
			this.Grid2.Row = 1;
			this.Grid2.RowHeadersVisible = true;
			this.Grid2.RowHeightMin = 0;
			this.Grid2.Rows = 19;
			this.Grid2.RowSel = 1;
			this.Grid2.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.Grid2.ScrollTrack = false;
			this.Grid2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
			this.Grid2.Shortcut = false;
			this.Grid2.Size = new System.Drawing.Size(568, 305);
			this.Grid2.SortColumn = 0;
			this.Grid2.SortOrder = SortOrder.None;
			this.Grid2.SuppressEnterCell = false;
			this.Grid2.SuppressLeaveCell = false;
			this.Grid2.SupressDefault = false;
			this.Grid2.TabIndex = 6;
			this.Grid2.Tag = "ND";
			this.Grid2.TextDefault = "";
			this.Grid2.TextDisplay = true;
			this.Grid2.TextOffset = 0;
			this.Grid2.TopRow = 1;
			this.Grid2.UserTag1 = "";
			this.Grid2.WordWrap = false;
			this.Grid2.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(this.Grid2_ColResize);
			this.Grid2.Click += new System.EventHandler(this.Grid2_ClickEvent);
			this.Grid2.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(this.Grid2_DblClick);
			this.Grid2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid2_KeyDownEvent);
			this.Grid2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid2_KeyPressEvent);
			this.Grid2.Leave += new System.EventHandler(this.Grid2_Leave);
			this.Grid2.Enter += new System.EventHandler(this.Grid2_Enter);
			this.Grid2.EnterCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.EnterCellHandler(this.Grid2_EnterCell);
			this.Grid2.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(this.Grid2_LeaveCell);
			this.Grid2.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(this.Grid2_RowColChange);
			this.Grid2.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(this.Grid2_MultiCellSelectionChanged);
			// 
			// Check2
			// 
			this.Check2.AutoSize = true;
			this.Check2.BackColor = SystemColors.Control;
			this.Check2.Cursor = Cursors.Default;
			this.Check2.DataChanged = false;
			this.Check2.DataField = "assemb.pntprt";
			this.Check2.ForeColor = SystemColors.WindowText;
			this.Check2.HasChangeHistory = false;
			this.Check2.HasSecurity = false;
			this.Check2.Location = new System.Drawing.Point(575, 50);
			this.Check2.Name = "Check2";
			this.Check2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Check2.Size = new System.Drawing.Size(112, 19);
			this.Check2.TabIndex = 8;
			this.Check2.Tag = "";
			this.Check2.Text = "Print part details";
			this.Check2.UseVisualStyleBackColor = false;
			this.Check2.CheckStateChanged += new System.EventHandler(this.Check2_CheckStateChanged);
			this.Check2.Click += new System.EventHandler(this.Check2_Click);
			this.Check2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check2_KeyDown);
			this.Check2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check2_KeyPress);
			// 
			// Check1
			// 
			this.Check1.AutoSize = true;
			this.Check1.BackColor = SystemColors.Control;
			this.Check1.Cursor = Cursors.Default;
			this.Check1.DataChanged = false;
			this.Check1.DataField = "assemb.pntbok";
			this.Check1.ForeColor = SystemColors.WindowText;
			this.Check1.HasChangeHistory = false;
			this.Check1.HasSecurity = false;
			this.Check1.Location = new System.Drawing.Point(575, 25);
			this.Check1.Name = "Check1";
			this.Check1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Check1.Size = new System.Drawing.Size(137, 19);
			this.Check1.TabIndex = 7;
			this.Check1.Tag = "";
			this.Check1.Text = "Include in price book";
			this.Check1.UseVisualStyleBackColor = false;
			this.Check1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
			this.Check1.Click += new System.EventHandler(this.Check1_Click);
			this.Check1.Enter += new System.EventHandler(this.Check1_Enter);
			this.Check1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
			this.Check1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
			// 
			// _Text1_27
			// 
			this._Text1_27.AcceptsReturn = true;
			this._Text1_27.BackColor = SystemColors.Window;
			this._Text1_27.Cursor = Cursors.IBeam;
			this._Text1_27.DataChanged = false;
			this._Text1_27.DataField = "assemb.condsc";
			this._Text1_27.ForeColor = SystemColors.WindowText;
			this._Text1_27.HasChangeHistory = false;
			this._Text1_27.HasSecurity = false;
			this._Text1_27.HideCaret = false;
			this._Text1_27.IsGridTextBox = false;
			this._Text1_27.KillF7Default = false;
			this._Text1_27.Location = new System.Drawing.Point(576, 170);
			this._Text1_27.MaxLength = 0;
			this._Text1_27.Name = "_Text1_27";
			this._Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_27.SelectTextOnEnter = true;
			this._Text1_27.Size = new System.Drawing.Size(130, 23);
			this._Text1_27.SuppressMessages = false;
			this._Text1_27.SuppressSelectOnFocus = false;
			this._Text1_27.TabIndex = 10;
			this._Text1_27.Tag = "ND";
			this._Text1_27.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_27.UnderlineColor = Color.Red;
			this._Text1_27.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_27.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_27.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// Check3
			// 
			this.Check3.AutoSize = true;
			this.Check3.BackColor = SystemColors.Control;
			this.Check3.Cursor = Cursors.Default;
			this.Check3.DataChanged = false;
			this.Check3.DataField = "assemb.taxabl";
			this.Check3.ForeColor = SystemColors.WindowText;
			this.Check3.HasChangeHistory = false;
			this.Check3.HasSecurity = false;
			this.Check3.Location = new System.Drawing.Point(575, 75);
			this.Check3.Name = "Check3";
			this.Check3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.Check3.Size = new System.Drawing.Size(92, 19);
			this.Check3.TabIndex = 9;
			this.Check3.Tag = "";
			this.Check3.Text = "Taxable item";
			this.Check3.UseVisualStyleBackColor = false;
			this.Check3.CheckStateChanged += new System.EventHandler(this.Check3_CheckStateChanged);
			this.Check3.Click += new System.EventHandler(this.Check3_Click);
			this.Check3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check3_KeyDown);
			this.Check3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check3_KeyPress);
			// 
			// _Label1_23
			// 
			this._Label1_23.AutoSize = true;
			this._Label1_23.BackColor = SystemColors.Control;
			this._Label1_23.Cursor = Cursors.Default;
			this._Label1_23.ForeColor = SystemColors.WindowText;
			this._Label1_23.Location = new System.Drawing.Point(573, 135);
			this._Label1_23.Name = "_Label1_23";
			this._Label1_23.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Label1_23.Size = new System.Drawing.Size(93, 30);
			this._Label1_23.TabIndex = 89;
			this._Label1_23.Text = "Service Contract\r\nDiscount Rate:";
			// 
			// _Text1_33
			// 
			this._Text1_33.AcceptsReturn = true;
			this._Text1_33.BackColor = SystemColors.Window;
			this._Text1_33.Cursor = Cursors.IBeam;
			this._Text1_33.DataChanged = true;
			this._Text1_33.DataField = "assemb.ntetxt";
			this._Text1_33.ForeColor = SystemColors.WindowText;
			this._Text1_33.HasChangeHistory = false;
			this._Text1_33.HasSecurity = false;
			this._Text1_33.HideCaret = false;
			this._Text1_33.IsGridTextBox = false;
			this._Text1_33.KillF7Default = false;
			this._Text1_33.Location = new System.Drawing.Point(567, 114);
			this._Text1_33.MaxLength = 0;
			this._Text1_33.Multiline = true;
			this._Text1_33.Name = "_Text1_33";
			this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_33.SelectTextOnEnter = true;
			this._Text1_33.Size = new System.Drawing.Size(41, 17);
			this._Text1_33.SuppressMessages = false;
			this._Text1_33.SuppressSelectOnFocus = false;
			this._Text1_33.TabIndex = 51;
			this._Text1_33.TabStop = false;
			this._Text1_33.Tag = "ND";
			this._Text1_33.Text = "Notes (Not visible)";
			this._Text1_33.UnderlineColor = Color.Red;
			this._Text1_33.Visible = false;
			this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_6
			// 
			this._Text1_6.AcceptsReturn = true;
			this._Text1_6.BackColor = SystemColors.Window;
			this._Text1_6.Cursor = Cursors.IBeam;
			this._Text1_6.DataChanged = true;
			this._Text1_6.DataField = "assemb.asmcls";
			this._Text1_6.ForeColor = SystemColors.WindowText;
			this._Text1_6.HasChangeHistory = false;
			this._Text1_6.HasSecurity = false;
			this._Text1_6.HideCaret = false;
			this._Text1_6.IsGridTextBox = false;
			this._Text1_6.KillF7Default = false;
			this._Text1_6.Location = new System.Drawing.Point(125, 87);
			this._Text1_6.MaxLength = 0;
			this._Text1_6.Name = "_Text1_6";
			this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_6.SelectTextOnEnter = true;
			this._Text1_6.Size = new System.Drawing.Size(375, 23);
			this._Text1_6.SuppressMessages = false;
			this._Text1_6.SuppressSelectOnFocus = false;
			this._Text1_6.TabIndex = 3;
			this._Text1_6.Tag = " ";
			this._Text1_6.Text = "Class";
			this._Text1_6.UnderlineColor = Color.Red;
			this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_3
			// 
			this._Text1_3.AcceptsReturn = true;
			this._Text1_3.BackColor = SystemColors.Window;
			this._Text1_3.Cursor = Cursors.IBeam;
			this._Text1_3.DataChanged = true;
			this._Text1_3.DataField = "assemb.asmfrm";
			this._Text1_3.ForeColor = SystemColors.WindowText;
			this._Text1_3.HasChangeHistory = false;
			this._Text1_3.HasSecurity = false;
			this._Text1_3.HideCaret = false;
			this._Text1_3.IsGridTextBox = false;
			this._Text1_3.KillF7Default = false;
			this._Text1_3.Location = new System.Drawing.Point(125, 114);
			this._Text1_3.MaxLength = 0;
			this._Text1_3.Name = "_Text1_3";
			this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_3.SelectTextOnEnter = true;
			this._Text1_3.Size = new System.Drawing.Size(375, 23);
			this._Text1_3.SuppressMessages = false;
			this._Text1_3.SuppressSelectOnFocus = false;
			this._Text1_3.TabIndex = 4;
			this._Text1_3.Tag = " ";
			this._Text1_3.Text = "Formula";
			this._Text1_3.UnderlineColor = Color.Red;
			this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_2
			// 
			this._Text1_2.AcceptsReturn = true;
			this._Text1_2.BackColor = SystemColors.Window;
			this._Text1_2.Cursor = Cursors.IBeam;
			this._Text1_2.DataChanged = true;
			this._Text1_2.DataField = "assemb.asmunt";
			this._Text1_2.ForeColor = SystemColors.WindowText;
			this._Text1_2.HasChangeHistory = false;
			this._Text1_2.HasSecurity = false;
			this._Text1_2.HideCaret = false;
			this._Text1_2.IsGridTextBox = false;
			this._Text1_2.KillF7Default = false;
			this._Text1_2.Location = new System.Drawing.Point(589, 60);
			this._Text1_2.MaxLength = 0;
			this._Text1_2.Name = "_Text1_2";
			this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_2.SelectTextOnEnter = true;
			this._Text1_2.Size = new System.Drawing.Size(150, 23);
			this._Text1_2.SuppressMessages = false;
			this._Text1_2.SuppressSelectOnFocus = false;
			this._Text1_2.TabIndex = 2;
			this._Text1_2.Tag = " ";
			this._Text1_2.Text = "Unit";
			this._Text1_2.UnderlineColor = Color.Red;
			this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// _Text1_1
			// 
			this._Text1_1.AcceptsReturn = true;
			this._Text1_1.BackColor = SystemColors.Window;
			this._Text1_1.Cursor = Cursors.IBeam;
			this._Text1_1.DataChanged = true;
			this._Text1_1.DataField = "assemb.asmnme";
			this._Text1_1.ForeColor = SystemColors.WindowText;
			this._Text1_1.HasChangeHistory = false;
			this._Text1_1.HasSecurity = false;
			this._Text1_1.HideCaret = false;
			this._Text1_1.IsGridTextBox = false;
			this._Text1_1.KillF7Default = false;
			this._Text1_1.Location = new System.Drawing.Point(125, 60);
			this._Text1_1.MaxLength = 0;
			this._Text1_1.Name = "_Text1_1";
			this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_1.SelectTextOnEnter = true;
			this._Text1_1.Size = new System.Drawing.Size(375, 23);
			this._Text1_1.SuppressMessages = false;
			this._Text1_1.SuppressSelectOnFocus = false;
			this._Text1_1.TabIndex = 1;
			this._Text1_1.Tag = " ";
			this._Text1_1.Text = "Assembly Name";
			this._Text1_1.UnderlineColor = Color.Red;
			this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
			this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
			this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
			this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
			// 
			// mbToolBar1
			// 
			this.mbToolBar1.BackColor = SystemColors.MenuBar;
			this.mbToolBar1.Dock = DockStyle.Top;
			this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
			this.mbToolBar1.Margin = new System.Windows.Forms.Padding(4);
			this.mbToolBar1.Name = "mbToolBar1";
			this.mbToolBar1.Size = new System.Drawing.Size(895, 27);
			this.mbToolBar1.TabIndex = 101;
			this.mbToolBar1.TabStop = false;
			// 
			// pnlStatusInactive
			// 
			this.pnlStatusInactive.Controls.Add(this.pnlInactive);
			this.pnlStatusInactive.Controls.Add(this.pnlStatus);
			this.pnlStatusInactive.CurrentX = 0;
			this.pnlStatusInactive.CurrentY = 0;
			this.pnlStatusInactive.DataField = "";
			this.pnlStatusInactive.Dock = DockStyle.Bottom;
			this.pnlStatusInactive.DrawMode = 0;
			this.pnlStatusInactive.DrawStyle = 0;
			this.pnlStatusInactive.DrawWidth = 1;
			this.pnlStatusInactive.FillColor = SystemColors.ControlText;
			this.pnlStatusInactive.FillStyle = 0;
			this.pnlStatusInactive.Location = new System.Drawing.Point(0, 570);
			this.pnlStatusInactive.Margin = new System.Windows.Forms.Padding(0);
			this.pnlStatusInactive.MouseIcon = null;
			this.pnlStatusInactive.Name = "pnlStatusInactive";
			this.pnlStatusInactive.PaintBackground = true;
			this.pnlStatusInactive.Redraw = true;
			this.pnlStatusInactive.Size = new System.Drawing.Size(895, 22);
			this.pnlStatusInactive.TabIndex = 169;
			_pnlStatusInactive_TextStringFormat.Alignment = StringAlignment.Near;
			_pnlStatusInactive_TextStringFormat.FormatFlags = ((StringFormatFlags)(StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip));
			_pnlStatusInactive_TextStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			_pnlStatusInactive_TextStringFormat.LineAlignment = StringAlignment.Near;
			_pnlStatusInactive_TextStringFormat.Trimming = StringTrimming.None;
			this.pnlStatusInactive.TextWidthStringFormat = _pnlStatusInactive_TextStringFormat;
			// 
			// pnlInactive
			// 
			this.pnlInactive.Controls.Add(this._Text1_40);
			this.pnlInactive.CurrentX = 0;
			this.pnlInactive.CurrentY = 0;
			this.pnlInactive.DataField = "";
			this.pnlInactive.Dock = DockStyle.Right;
			this.pnlInactive.DrawMode = 0;
			this.pnlInactive.DrawStyle = 0;
			this.pnlInactive.DrawWidth = 1;
			this.pnlInactive.FillColor = SystemColors.ControlText;
			this.pnlInactive.FillStyle = 0;
			this.pnlInactive.Location = new System.Drawing.Point(835, 0);
			this.pnlInactive.Margin = new System.Windows.Forms.Padding(0);
			this.pnlInactive.MouseIcon = null;
			this.pnlInactive.Name = "pnlInactive";
			this.pnlInactive.PaintBackground = true;
			this.pnlInactive.Redraw = true;
			this.pnlInactive.Size = new System.Drawing.Size(60, 22);
			this.pnlInactive.TabIndex = 111;
			_pnlInactive_TextStringFormat.Alignment = StringAlignment.Near;
			_pnlInactive_TextStringFormat.FormatFlags = ((StringFormatFlags)(StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip));
			_pnlInactive_TextStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			_pnlInactive_TextStringFormat.LineAlignment = StringAlignment.Near;
			_pnlInactive_TextStringFormat.Trimming = StringTrimming.None;
			this.pnlInactive.TextWidthStringFormat = _pnlInactive_TextStringFormat;
			// 
			// _Text1_40
			// 
			this._Text1_40.AcceptsReturn = true;
			this._Text1_40.BackColor = SystemColors.Window;
			this._Text1_40.BorderStyle = BorderStyle.None;
			this._Text1_40.Cursor = Cursors.IBeam;
			this._Text1_40.DataChanged = true;
			this._Text1_40.DataField = "assemb.inactv";
			this._Text1_40.ForeColor = SystemColors.WindowText;
			this._Text1_40.HasChangeHistory = false;
			this._Text1_40.HasSecurity = false;
			this._Text1_40.HideCaret = false;
			this._Text1_40.IsGridTextBox = false;
			this._Text1_40.KillF7Default = false;
			this._Text1_40.Location = new System.Drawing.Point(0, 4);
			this._Text1_40.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
			this._Text1_40.MaxLength = 0;
			this._Text1_40.Name = "_Text1_40";
			this._Text1_40.ReadOnly = true;
			this._Text1_40.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this._Text1_40.SelectTextOnEnter = true;
			this._Text1_40.Size = new System.Drawing.Size(56, 16);
			this._Text1_40.SuppressMessages = false;
			this._Text1_40.SuppressSelectOnFocus = false;
			this._Text1_40.TabIndex = 35;
			this._Text1_40.TabStop = false;
			this._Text1_40.Tag = " ";
			this._Text1_40.Text = "Inactive";
			this._Text1_40.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this._Text1_40.UnderlineColor = Color.Red;
			this._Text1_40.Enter += new System.EventHandler(this.Text1_Enter);
			// 
			// pnlStatus
			// 
			this.pnlStatus.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right)));
			this.pnlStatus.Controls.Add(this.StatusBar1);
			this.pnlStatus.CurrentX = 0;
			this.pnlStatus.CurrentY = 0;
			this.pnlStatus.DataField = "";
			this.pnlStatus.DrawMode = 0;
			this.pnlStatus.DrawStyle = 0;
			this.pnlStatus.DrawWidth = 1;
			this.pnlStatus.FillColor = SystemColors.ControlText;
			this.pnlStatus.FillStyle = 0;
			this.pnlStatus.Location = new System.Drawing.Point(0, 0);
			this.pnlStatus.Margin = new System.Windows.Forms.Padding(0);
			this.pnlStatus.MouseIcon = null;
			this.pnlStatus.Name = "pnlStatus";
			this.pnlStatus.PaintBackground = true;
			this.pnlStatus.Redraw = true;
			this.pnlStatus.Size = new System.Drawing.Size(832, 22);
			this.pnlStatus.TabIndex = 112;
			_pnlStatus_TextStringFormat.Alignment = StringAlignment.Near;
			_pnlStatus_TextStringFormat.FormatFlags = ((StringFormatFlags)(StringFormatFlags.FitBlackBox | StringFormatFlags.LineLimit | StringFormatFlags.NoClip));
			_pnlStatus_TextStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
			_pnlStatus_TextStringFormat.LineAlignment = StringAlignment.Near;
			_pnlStatus_TextStringFormat.Trimming = StringTrimming.None;
			this.pnlStatus.TextWidthStringFormat = _pnlStatus_TextStringFormat;
			// 
			// StatusBar1
			// 
			this.StatusBar1.BackColor = SystemColors.MenuBar;
			this.StatusBar1.Dock = DockStyle.Fill;
			this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
			this.StatusBar1.Location = new System.Drawing.Point(0, 0);
			this.StatusBar1.Name = "StatusBar1";
			this.StatusBar1.Size = new System.Drawing.Size(832, 22);
			this.StatusBar1.SizingGrip = false;
			this.StatusBar1.TabIndex = 111;
			// 
			// StatuBar1
			// 
			this.StatuBar1.Name = "StatuBar1";
			this.StatuBar1.Size = new System.Drawing.Size(761, 17);
			this.StatuBar1.Spring = true;
			this.StatuBar1.Text = "toolStripStatusLabel1";
			this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// toolStripStatusLabel_GridSum
			// 
			this.toolStripStatusLabel_GridSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
			this.toolStripStatusLabel_GridSum.ForeColor = SystemColors.GrayText;
			this.toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
			this.toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
			this.toolStripStatusLabel_GridSum.Text = "Grid Sum";
			// 
			// ImportantNotes
			// 
			this.ImportantNotes.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
			this.ImportantNotes.BorderStyle = BorderStyle.FixedSingle;
			this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.ImportantNotes.IsImportantNote = true;
			this.ImportantNotes.Location = new System.Drawing.Point(639, 60);
			this.ImportantNotes.Name = "ImportantNotes";
			this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
			this.ImportantNotes.TabIndex = 194;
			this.ImportantNotes.TabStop = false;
			this.ImportantNotes.Visible = false;
			this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
			// 
			// Frm9_3
			// 
			this.AllowDrop = true;
			this.BackColor = SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(895, 592);
			this.Controls.Add(this.ImportantNotes);
			this.Controls.Add(this.mbToolBar1);
			this.Controls.Add(this.Frame_Total);
			this.Controls.Add(this._Text1_0);
			this.Controls.Add(this._Text1_5);
			this.Controls.Add(this._Btn_Find_0);
			this.Controls.Add(this.SSTab1);
			this.Controls.Add(this._Text1_33);
			this.Controls.Add(this._Btn_Sht_0);
			this.Controls.Add(this._Btn_Wnd_0);
			this.Controls.Add(this.MainMenu1);
			this.Controls.Add(this._Text1_3);
			this.Controls.Add(this._Text1_2);
			this.Controls.Add(this._Text1_6);
			this.Controls.Add(this._Text1_1);
			this.Controls.Add(this.pnlStatusInactive);
			this.Cursor = Cursors.Default;
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
			this.HelpContextID = 2021;
			this.Icon = Properties.Resources.ProductIcon;
			this.Location = new System.Drawing.Point(18, 42);
			this.MinimumSize = new System.Drawing.Size(800, 630);
			this.Name = "Frm9_3";
			this.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.SizeGripStyle = SizeGripStyle.Hide;
			this.StartPosition = FormStartPosition.Manual;
			this.Tag = "Frm9_3";
			this.Text = "9-3 Assemblies";
			this.LocationChanged += new System.EventHandler(this.Frm9_3_LocationChanged);
			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Frm9_3_DragDrop);
			this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Frm9_3_DragEnter);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm9_3_KeyDown);
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm9_3_KeyPress);
			this.Resize += new System.EventHandler(this.Frm9_3_Resize);
			this.Load += new System.EventHandler(this.Frm9_3_Load);
			this.Shown += new System.EventHandler(this.Frm9_3_Shown);
			this.Activated += new EventHandler(this.Frm9_3_Activated);
			this.Closed += new EventHandler(this.Frm9_3_Closed);
			this.Deactivate += new EventHandler(this.Frm9_3_Deactivate);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm9_3_FormClosing);
			((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
			this.MainMenu1.ResumeLayout(false);
			this.MainMenu1.PerformLayout();
			this.Frame_Total.ResumeLayout(false);
			this.Frame_Total.PerformLayout();
			this.SSTab1.ResumeLayout(false);
			this._SSTab1_TabPage0.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this._SSTab1_TabPage1.ResumeLayout(false);
			this.Picture1.ResumeLayout(false);
			this.Picture1.PerformLayout();
			this.pnlStatusInactive.ResumeLayout(false);
			this.pnlInactive.ResumeLayout(false);
			this.pnlInactive.PerformLayout();
			this.pnlStatus.ResumeLayout(false);
			this.pnlStatus.PerformLayout();
			this.StatusBar1.ResumeLayout(false);
			this.StatusBar1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
