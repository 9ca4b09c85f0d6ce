using System;
using ZalriRix.MasterBuilder.CodePort.Controls;
using System.Windows.Forms;

namespace ZalriRix.MasterBuilder.Forms.Estimating
{
	internal partial class Frm9_2 : VbxForm
	{
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Drawing.StringFormat _Btn_Find_0_GrTextWidthStringFormat = new System.Drawing.StringFormat();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm9_2));
            System.Drawing.StringFormat Picture4_GrTextWidthStringFormat = new System.Drawing.StringFormat();
            System.Drawing.StringFormat Picture3_GrTextWidthStringFormat = new System.Drawing.StringFormat();
            System.Drawing.StringFormat Frame1_GrTextWidthStringFormat = new System.Drawing.StringFormat();
            System.Drawing.StringFormat pnlStatusInactive_GrTextWidthStringFormat = new System.Drawing.StringFormat();
            System.Drawing.StringFormat pnlStatus_GrTextWidthStringFormat = new System.Drawing.StringFormat();
            System.Drawing.StringFormat pnlInactive_GrTextWidthStringFormat = new System.Drawing.StringFormat();
            ToolTip1 = new ToolTip(components);
            _Btn_Find_0 = new VbxPictureBox();
            Cmb_Lst = new System.Windows.Forms.Button();
            _Btn_View_3 = new System.Windows.Forms.Button();
            _Btn_View_2 = new System.Windows.Forms.Button();
            _Btn_View_1 = new System.Windows.Forms.Button();
            _Btn_Sht_0 = new System.Windows.Forms.Button();
            _Btn_View_4 = new System.Windows.Forms.Button();
            MainMenu1 = new System.Windows.Forms.MenuStrip();
            Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_FileSep3 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
            Mnu_SaveTmpl = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Template = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Copy = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Paste = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_UserDefinedFields = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Image = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Inactive = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Vendor = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Inventory = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Serial = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_RecentPurchaseHistory = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_OptSep = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Barcode = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_BarcodeFormat = new System.Windows.Forms.ToolStripMenuItem();
            MNu_Help = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            _Text1_0 = new VbxTextBox();
            _Text1_28 = new VbxTextBox();
            _Text1_30 = new VbxTextBox();
            _Text1_31 = new VbxTextBox();
            _Text1_32 = new VbxTextBox();
            _Text1_29 = new VbxTextBox();
            _Check1_0 = new VbxCheckBox();
            _Text1_15 = new VbxTextBox();
            _Text1_14 = new VbxTextBox();
            _Text1_24 = new VbxTextBox();
            _Text1_13 = new VbxTextBox();
            _Text1_12 = new VbxTextBox();
            _Text1_2 = new VbxTextBox();
            _Text1_25 = new VbxTextBox();
            _Check1_3 = new VbxCheckBox();
            _Check1_1 = new VbxCheckBox();
            Picture4 = new VbxPanel();
            _Text1_34 = new VbxTextBox();
            Check2 = new VbxCheckBox();
            Picture3 = new VbxPanel();
            Label1 = new System.Windows.Forms.Label();
            _Text1_20 = new VbxTextBox();
            _Text1_33 = new VbxTextBox();
            _Text1_16 = new VbxTextBox();
            _Text1_6 = new VbxTextBox();
            _Text1_27 = new VbxTextBox();
            _CostTyp_1 = new VbxComboBox();
            _Text1_17 = new VbxTextBox();
            _Text1_7 = new VbxTextBox();
            _Text1_26 = new VbxTextBox();
            _Text1_39 = new VbxTextBox();
            Frame1 = new VbxPanel();
            _Text1_11 = new VbxTextBox();
            _Text1_10 = new VbxTextBox();
            _Text1_9 = new VbxTextBox();
            _Text1_8 = new VbxTextBox();
            _Text1_3 = new VbxTextBox();
            _Text1_1 = new VbxTextBox();
            _Text1_4 = new VbxTextBox();
            _Text1_5 = new VbxTextBox();
            _Btn_Wnd_0 = new System.Windows.Forms.Button();
            mbToolBar1 = new MBToolBar();
            tabControl1 = new System.Windows.Forms.TabControl();
            tabPage0 = new System.Windows.Forms.TabPage();
            panel3 = new System.Windows.Forms.Panel();
            chkSubjectToPST = new VbxCheckBox();
            tabPage1 = new System.Windows.Forms.TabPage();
            panel1 = new System.Windows.Forms.Panel();
            groupBox1 = new System.Windows.Forms.GroupBox();
            tabPage2 = new System.Windows.Forms.TabPage();
            tabPage3 = new System.Windows.Forms.TabPage();
            panel2 = new System.Windows.Forms.Panel();
            _Text1_35 = new VbxTextBox();
            tabPage4 = new System.Windows.Forms.TabPage();
            pnlStatusInactive = new VbxPanel();
            pnlStatus = new VbxPanel();
            StatusBar1 = new System.Windows.Forms.StatusStrip();
            StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            pnlInactive = new VbxPanel();
            _Text1_40 = new VbxTextBox();
            ImportantNotes = new AlertNotes();
            ((System.ComponentModel.ISupportInitialize)_Btn_Find_0).BeginInit();
            MainMenu1.SuspendLayout();
            Picture4.SuspendLayout();
            Picture3.SuspendLayout();
            Frame1.SuspendLayout();
            tabControl1.SuspendLayout();
            tabPage0.SuspendLayout();
            panel3.SuspendLayout();
            tabPage1.SuspendLayout();
            panel1.SuspendLayout();
            groupBox1.SuspendLayout();
            tabPage2.SuspendLayout();
            tabPage3.SuspendLayout();
            panel2.SuspendLayout();
            tabPage4.SuspendLayout();
            pnlStatusInactive.SuspendLayout();
            pnlStatus.SuspendLayout();
            StatusBar1.SuspendLayout();
            pnlInactive.SuspendLayout();
            this.SuspendLayout();
            //
            //_Btn_Find_0
            //
            this._Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)255))), ((int)(((byte)255))), ((int)(((byte)128))));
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
            this._Btn_Find_0.Location = new System.Drawing.Point(35, 89);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
            this._Btn_Find_0.TabIndex = 53;
            this._Btn_Find_0.TabStop = false;
            _Btn_Find_0_GrTextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            _Btn_Find_0_GrTextWidthStringFormat.FormatFlags = ((((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) | System.Drawing.StringFormatFlags.NoClip)));
            _Btn_Find_0_GrTextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            _Btn_Find_0_GrTextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            _Btn_Find_0_GrTextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this._Btn_Find_0.TextWidthStringFormat = _Btn_Find_0_GrTextWidthStringFormat;
            this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
            this._Btn_Find_0.Visible = false;
            //
            //Cmb_Lst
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
            this.Cmb_Lst.Location = new System.Drawing.Point(339, 98);
            this.Cmb_Lst.Name = "Cmb_Lst";
            this.Cmb_Lst.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Cmb_Lst.Size = new System.Drawing.Size(20, 23);
            this.Cmb_Lst.TabIndex = 3;
            this.Cmb_Lst.TabStop = false;
            this.ToolTip1.SetToolTip(this.Cmb_Lst, "View/Add records");
            this.Cmb_Lst.UseVisualStyleBackColor = false;
            this.Cmb_Lst.Click += new System.EventHandler(this.Cmb_Lst_Click);
            //
            //_Btn_View_3
            //
            this._Btn_View_3.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_3.Location = new System.Drawing.Point(183, 3);
            this._Btn_View_3.Name = "_Btn_View_3";
            this._Btn_View_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_3.Size = new System.Drawing.Size(80, 25);
            this._Btn_View_3.TabIndex = 69;
            this._Btn_View_3.TabStop = false;
            this._Btn_View_3.Tag = "mscfld.92000c";
            this._Btn_View_3.Text = "Serial #";
            this.ToolTip1.SetToolTip(this._Btn_View_3, "Display inventory serial numbers");
            this._Btn_View_3.UseVisualStyleBackColor = true;
            this._Btn_View_3.Click += new System.EventHandler(this.Btn_View_Click);
            //
            //_Btn_View_2
            //
            this._Btn_View_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_2.Location = new System.Drawing.Point(89, 3);
            this._Btn_View_2.Name = "_Btn_View_2";
            this._Btn_View_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_2.Size = new System.Drawing.Size(90, 25);
            this._Btn_View_2.TabIndex = 51;
            this._Btn_View_2.TabStop = false;
            this._Btn_View_2.Tag = "mscfld.92000b";
            this._Btn_View_2.Text = "Inventory";
            this.ToolTip1.SetToolTip(this._Btn_View_2, "Display inventory");
            this._Btn_View_2.UseVisualStyleBackColor = true;
            this._Btn_View_2.Click += new System.EventHandler(this.Btn_View_Click);
            //
            //_Btn_View_1
            //
            this._Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_1.Location = new System.Drawing.Point(5, 3);
            this._Btn_View_1.Name = "_Btn_View_1";
            this._Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_1.Size = new System.Drawing.Size(80, 25);
            this._Btn_View_1.TabIndex = 48;
            this._Btn_View_1.TabStop = false;
            this._Btn_View_1.Tag = "mscfld.92000a";
            this._Btn_View_1.Text = "Vendors";
            this.ToolTip1.SetToolTip(this._Btn_View_1, "Display vendor pricing");
            this._Btn_View_1.UseVisualStyleBackColor = true;
            this._Btn_View_1.Click += new System.EventHandler(this.Btn_View_Click);
            //
            //_Btn_Sht_0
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
            this._Btn_Sht_0.Location = new System.Drawing.Point(47, 88);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 45;
            this._Btn_Sht_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
            this._Btn_Sht_0.UseVisualStyleBackColor = false;
            this._Btn_Sht_0.Visible = false;
            this._Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
            this._Btn_Sht_0.Leave += new System.EventHandler(this.Btn_Sht_Leave);
            this._Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
            this._Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
            //
            //_Btn_View_4
            //
            this._Btn_View_4.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_4.Location = new System.Drawing.Point(267, 3);
            this._Btn_View_4.Name = "_Btn_View_4";
            this._Btn_View_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_4.Size = new System.Drawing.Size(130, 25);
            this._Btn_View_4.TabIndex = 70;
            this._Btn_View_4.TabStop = false;
            this._Btn_View_4.Tag = "mscfld.92000d";
            this._Btn_View_4.Text = "Purchase History";
            this.ToolTip1.SetToolTip(this._Btn_View_4, "Display recent purchase history");
            this._Btn_View_4.UseVisualStyleBackColor = true;
            this._Btn_View_4.Click += new System.EventHandler(this.Btn_View_Click);
            //
            //MainMenu1
            //
            this.MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.MainMenu1.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.Mnu_File, this.Mnu_Edit, this.Mnu_View, this.Mnu_Options, this.MNu_Help});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(783, 24);
            this.MainMenu1.TabIndex = 72;
            //
            //Mnu_File
            //
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.Mnu_New, this.Mnu_Save, this.Mnu_Recall, this.Mnu_FileSep2, this.Mnu_Find, this.Mnu_Count, this.Mnu_FileSep3, this.Mnu_Print, this.Mnu_FileSep, this.Mnu_SaveTmpl, this.Mnu_Template, this.toolStripSeparator1, this.Mnu_Exit});
            this.Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_File.Name = "Mnu_File";
            this.Mnu_File.Size = new System.Drawing.Size(37, 20);
            this.Mnu_File.Text = "&File";
            //
            //Mnu_New
            //
            this.Mnu_New.Name = "Mnu_New";
            this.Mnu_New.ShortcutKeys = (System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N);
            this.Mnu_New.Size = new System.Drawing.Size(229, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            //
            //Mnu_Save
            //
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = (System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S);
            this.Mnu_Save.Size = new System.Drawing.Size(229, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            //
            //Mnu_Recall
            //
            this.Mnu_Recall.Name = "Mnu_Recall";
            this.Mnu_Recall.ShortcutKeys = (System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R);
            this.Mnu_Recall.Size = new System.Drawing.Size(229, 22);
            this.Mnu_Recall.Text = "&Recall";
            this.Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
            //
            //Mnu_FileSep2
            //
            this.Mnu_FileSep2.Name = "Mnu_FileSep2";
            this.Mnu_FileSep2.Size = new System.Drawing.Size(226, 6);
            //
            //Mnu_Find
            //
            this.Mnu_Find.Name = "Mnu_Find";
            this.Mnu_Find.ShortcutKeys = (System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F);
            this.Mnu_Find.Size = new System.Drawing.Size(229, 22);
            this.Mnu_Find.Text = "&Find";
            this.Mnu_Find.Click += new System.EventHandler(this.Mnu_Find_Click);
            //
            //Mnu_Count
            //
            this.Mnu_Count.Name = "Mnu_Count";
            this.Mnu_Count.Size = new System.Drawing.Size(229, 22);
            this.Mnu_Count.Text = "&Count";
            this.Mnu_Count.Click += new System.EventHandler(this.Mnu_Count_Click);
            //
            //Mnu_FileSep3
            //
            this.Mnu_FileSep3.Name = "Mnu_FileSep3";
            this.Mnu_FileSep3.Size = new System.Drawing.Size(226, 6);
            //
            //Mnu_Print
            //
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = (System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P);
            this.Mnu_Print.Size = new System.Drawing.Size(229, 22);
            this.Mnu_Print.Text = "&Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
            //
            //Mnu_FileSep
            //
            this.Mnu_FileSep.Name = "Mnu_FileSep";
            this.Mnu_FileSep.Size = new System.Drawing.Size(226, 6);
            //
            //Mnu_SaveTmpl
            //
            this.Mnu_SaveTmpl.Name = "Mnu_SaveTmpl";
            this.Mnu_SaveTmpl.Size = new System.Drawing.Size(229, 22);
            this.Mnu_SaveTmpl.Text = "Save As &Template";
            this.Mnu_SaveTmpl.Click += new System.EventHandler(this.Mnu_SaveTmpl_Click);
            //
            //Mnu_Template
            //
            this.Mnu_Template.Name = "Mnu_Template";
            this.Mnu_Template.ShortcutKeys = (System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T);
            this.Mnu_Template.Size = new System.Drawing.Size(229, 22);
            this.Mnu_Template.Text = "&Load/Delete Template";
            this.Mnu_Template.Click += new System.EventHandler(this.Mnu_Template_Click);
            //
            //toolStripSeparator1
            //
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(226, 6);
            //
            //Mnu_Exit
            //
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(229, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            //
            //Mnu_Edit
            //
            this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.Mnu_Delete, this.Mnu_Copy, this.Mnu_Paste, this.Mnu_EditSep2, this.Mnu_UserDefinedFields, this.Mnu_Notes, this.Mnu_Attachments, this.Mnu_Image, this.Mnu_EditSep, this.Mnu_Undo, this.toolStripSeparator2, this.Mnu_Inactive});
            this.Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Edit.Name = "Mnu_Edit";
            this.Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            this.Mnu_Edit.Text = "&Edit";
            //
            //Mnu_Delete
            //
            this.Mnu_Delete.Name = "Mnu_Delete";
            this.Mnu_Delete.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Delete.Text = "&Delete Part";
            this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
            //
            //Mnu_Copy
            //
            this.Mnu_Copy.Name = "Mnu_Copy";
            this.Mnu_Copy.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Copy.Text = "&Copy Part";
            this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
            //
            //Mnu_Paste
            //
            this.Mnu_Paste.Name = "Mnu_Paste";
            this.Mnu_Paste.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Paste.Text = "&Paste Part";
            this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
            //
            //Mnu_EditSep2
            //
            this.Mnu_EditSep2.Name = "Mnu_EditSep2";
            this.Mnu_EditSep2.Size = new System.Drawing.Size(179, 6);
            //
            //Mnu_UserDefinedFields
            //
            this.Mnu_UserDefinedFields.Name = "Mnu_UserDefinedFields";
            this.Mnu_UserDefinedFields.Size = new System.Drawing.Size(182, 22);
            this.Mnu_UserDefinedFields.Text = "Custom &Fields";
            this.Mnu_UserDefinedFields.Click += new System.EventHandler(this.Mnu_UserDefinedFields_Click);
            //
            //Mnu_Notes
            //
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Notes.Text = "Part &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            //
            //Mnu_Attachments
            //
            this.Mnu_Attachments.Name = "Mnu_Attachments";
            this.Mnu_Attachments.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Attachments.Text = "&Attachments";
            this.Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
            //
            //Mnu_Image
            //
            this.Mnu_Image.Name = "Mnu_Image";
            this.Mnu_Image.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Image.Text = "&Image";
            this.Mnu_Image.Click += new System.EventHandler(this.Mnu_Image_Click);
            //
            //Mnu_EditSep
            //
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
            //
            //Mnu_Undo
            //
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = (System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z);
            this.Mnu_Undo.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Undo.Text = "&Undo Typing";
            this.Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
            //
            //toolStripSeparator2
            //
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(179, 6);
            //
            //Mnu_Inactive
            //
            this.Mnu_Inactive.Name = "Mnu_Inactive";
            this.Mnu_Inactive.Size = new System.Drawing.Size(182, 22);
            this.Mnu_Inactive.Text = "I&nactive Record";
            this.Mnu_Inactive.Click += new System.EventHandler(this.Mnu_Inactive_Click);
            //
            //Mnu_View
            //
            this.Mnu_View.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.Mnu_ViewRecordHistory, this.Mnu_ViewFieldHistory});
            this.Mnu_View.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_View.Name = "Mnu_View";
            this.Mnu_View.Size = new System.Drawing.Size(44, 20);
            this.Mnu_View.Text = "&View";
            //
            //Mnu_ViewRecordHistory
            //
            this.Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
            this.Mnu_ViewRecordHistory.Size = new System.Drawing.Size(152, 22);
            this.Mnu_ViewRecordHistory.Text = "&Record History";
            this.Mnu_ViewRecordHistory.Click += new System.EventHandler(this.Mnu_ViewRecordHistory_Click);
            //
            //Mnu_ViewFieldHistory
            //
            this.Mnu_ViewFieldHistory.CheckOnClick = true;
            this.Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
            this.Mnu_ViewFieldHistory.Size = new System.Drawing.Size(152, 22);
            this.Mnu_ViewFieldHistory.Text = "&Field History";
            this.Mnu_ViewFieldHistory.Click += new System.EventHandler(this.Mnu_ViewFieldHistory_Click);
            //
            //Mnu_Options
            //
            this.Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.Mnu_Vendor, this.Mnu_Inventory, this.Mnu_Serial, this.Mnu_RecentPurchaseHistory, this.Mnu_OptSep, this.Mnu_Barcode, this.Mnu_BarcodeFormat});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Tag = "mscfld.92000b";
            this.Mnu_Options.Text = "&Options";
            //
            //Mnu_Vendor
            //
            this.Mnu_Vendor.Name = "Mnu_Vendor";
            this.Mnu_Vendor.ShortcutKeys = (System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1);
            this.Mnu_Vendor.Size = new System.Drawing.Size(209, 22);
            this.Mnu_Vendor.Tag = "mscfld.92000a";
            this.Mnu_Vendor.Text = "&Vendors";
            this.Mnu_Vendor.Click += new System.EventHandler(this.Mnu_Vendor_Click);
            //
            //Mnu_Inventory
            //
            this.Mnu_Inventory.Name = "Mnu_Inventory";
            this.Mnu_Inventory.ShortcutKeys = (System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2);
            this.Mnu_Inventory.Size = new System.Drawing.Size(209, 22);
            this.Mnu_Inventory.Tag = "mscfld.92000b";
            this.Mnu_Inventory.Text = "&Inventory";
            this.Mnu_Inventory.Click += new System.EventHandler(this.Mnu_Inventory_Click);
            //
            //Mnu_Serial
            //
            this.Mnu_Serial.Name = "Mnu_Serial";
            this.Mnu_Serial.ShortcutKeys = (System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F3);
            this.Mnu_Serial.Size = new System.Drawing.Size(209, 22);
            this.Mnu_Serial.Tag = "mscfld.92000c";
            this.Mnu_Serial.Text = "&Serial Numbers";
            this.Mnu_Serial.Click += new System.EventHandler(this.Mnu_Serial_Click);
            //
            //Mnu_RecentPurchaseHistory
            //
            this.Mnu_RecentPurchaseHistory.Name = "Mnu_RecentPurchaseHistory";
            this.Mnu_RecentPurchaseHistory.ShortcutKeys = (System.Windows.Forms.Keys)(System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4);
            this.Mnu_RecentPurchaseHistory.Size = new System.Drawing.Size(209, 22);
            this.Mnu_RecentPurchaseHistory.Tag = "mscfld.92000d";
            this.Mnu_RecentPurchaseHistory.Text = "Purchase &History";
            this.Mnu_RecentPurchaseHistory.Click += new System.EventHandler(this.Mnu_RecentPurchaseHistory_Click);
            //
            //Mnu_OptSep
            //
            this.Mnu_OptSep.Name = "Mnu_OptSep";
            this.Mnu_OptSep.Size = new System.Drawing.Size(206, 6);
            //
            //Mnu_Barcode
            //
            this.Mnu_Barcode.Name = "Mnu_Barcode";
            this.Mnu_Barcode.Size = new System.Drawing.Size(209, 22);
            this.Mnu_Barcode.Tag = "mscfld.92000e";
            this.Mnu_Barcode.Text = "Vie&w Barcode";
            this.Mnu_Barcode.Click += new System.EventHandler(this.Mnu_Barcode_Click);
            //
            //Mnu_BarcodeFormat
            //
            this.Mnu_BarcodeFormat.Name = "Mnu_BarcodeFormat";
            this.Mnu_BarcodeFormat.Size = new System.Drawing.Size(209, 22);
            this.Mnu_BarcodeFormat.Tag = "mscfld.92000f";
            this.Mnu_BarcodeFormat.Text = "&Default Barcode Format";
            this.Mnu_BarcodeFormat.Click += new System.EventHandler(this.Mnu_BarcodeFormat_Click);
            //
            //MNu_Help
            //
            this.MNu_Help.BackColor = System.Drawing.SystemColors.Control;
            this.MNu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {this.Mnu_Context});
            this.MNu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            this.MNu_Help.Name = "MNu_Help";
            this.MNu_Help.Size = new System.Drawing.Size(44, 20);
            this.MNu_Help.Text = "&Help";
            //
            //Mnu_Context
            //
            this.Mnu_Context.Name = "Mnu_Context";
            this.Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.Mnu_Context.Size = new System.Drawing.Size(195, 22);
            this.Mnu_Context.Text = "&About this Window";
            this.Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
            //
            //_Text1_0
            //
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "tkfprt.recnum";
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(10, 60);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(48, 23);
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
            //_Text1_28
            //
            this._Text1_28.AcceptsReturn = true;
            this._Text1_28.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_28.DataChanged = true;
            this._Text1_28.DataField = "tkfprt.avgcst";
            this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_28.HasChangeHistory = false;
            this._Text1_28.HasSecurity = false;
            this._Text1_28.HideCaret = false;
            this._Text1_28.IsGridTextBox = false;
            this._Text1_28.KillF7Default = false;
            this._Text1_28.Location = new System.Drawing.Point(114, 155);
            this._Text1_28.MaxLength = 0;
            this._Text1_28.Name = "_Text1_28";
            this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_28.SelectTextOnEnter = true;
            this._Text1_28.Size = new System.Drawing.Size(125, 23);
            this._Text1_28.SuppressMessages = false;
            this._Text1_28.SuppressSelectOnFocus = false;
            this._Text1_28.TabIndex = 21;
            this._Text1_28.TabStop = false;
            this._Text1_28.Tag = " ";
            this._Text1_28.Text = "Average Cost";
            this._Text1_28.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_28.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_28.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_28.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_30
            //
            this._Text1_30.AcceptsReturn = true;
            this._Text1_30.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_30.DataChanged = true;
            this._Text1_30.DataField = "tkfprt.prtbil";
            this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_30.HasChangeHistory = false;
            this._Text1_30.HasSecurity = false;
            this._Text1_30.HideCaret = false;
            this._Text1_30.IsGridTextBox = false;
            this._Text1_30.KillF7Default = false;
            this._Text1_30.Location = new System.Drawing.Point(114, 113);
            this._Text1_30.MaxLength = 0;
            this._Text1_30.Name = "_Text1_30";
            this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_30.SelectTextOnEnter = true;
            this._Text1_30.Size = new System.Drawing.Size(125, 23);
            this._Text1_30.SuppressMessages = false;
            this._Text1_30.SuppressSelectOnFocus = false;
            this._Text1_30.TabIndex = 20;
            this._Text1_30.Tag = " ";
            this._Text1_30.Text = "Billing Amount";
            this._Text1_30.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_30.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_30.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_30.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_31
            //
            this._Text1_31.AcceptsReturn = true;
            this._Text1_31.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_31.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_31.DataChanged = true;
            this._Text1_31.DataField = "tkfprt.mrkupr";
            this._Text1_31.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_31.HasChangeHistory = false;
            this._Text1_31.HasSecurity = false;
            this._Text1_31.HideCaret = false;
            this._Text1_31.IsGridTextBox = false;
            this._Text1_31.KillF7Default = false;
            this._Text1_31.Location = new System.Drawing.Point(114, 86);
            this._Text1_31.MaxLength = 0;
            this._Text1_31.Name = "_Text1_31";
            this._Text1_31.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_31.SelectTextOnEnter = true;
            this._Text1_31.Size = new System.Drawing.Size(125, 23);
            this._Text1_31.SuppressMessages = false;
            this._Text1_31.SuppressSelectOnFocus = false;
            this._Text1_31.TabIndex = 19;
            this._Text1_31.Tag = " ";
            this._Text1_31.Text = "Markup";
            this._Text1_31.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_31.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_31.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_31.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_31.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_31.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_32
            //
            this._Text1_32.AcceptsReturn = true;
            this._Text1_32.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_32.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_32.DataChanged = true;
            this._Text1_32.DataField = "tkfprt.lstupd";
            this._Text1_32.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_32.HasChangeHistory = false;
            this._Text1_32.HasSecurity = false;
            this._Text1_32.HideCaret = false;
            this._Text1_32.IsGridTextBox = false;
            this._Text1_32.KillF7Default = false;
            this._Text1_32.Location = new System.Drawing.Point(114, 44);
            this._Text1_32.MaxLength = 0;
            this._Text1_32.Name = "_Text1_32";
            this._Text1_32.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_32.SelectTextOnEnter = true;
            this._Text1_32.Size = new System.Drawing.Size(125, 23);
            this._Text1_32.SuppressMessages = false;
            this._Text1_32.SuppressSelectOnFocus = false;
            this._Text1_32.TabIndex = 18;
            this._Text1_32.Tag = " ";
            this._Text1_32.Text = "Last Updated";
            this._Text1_32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_32.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_32.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_32.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_32.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_32.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_29
            //
            this._Text1_29.AcceptsReturn = true;
            this._Text1_29.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_29.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_29.DataChanged = true;
            this._Text1_29.DataField = "tkfprt.prtcst";
            this._Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_29.HasChangeHistory = false;
            this._Text1_29.HasSecurity = false;
            this._Text1_29.HideCaret = false;
            this._Text1_29.IsGridTextBox = false;
            this._Text1_29.KillF7Default = false;
            this._Text1_29.Location = new System.Drawing.Point(114, 17);
            this._Text1_29.MaxLength = 0;
            this._Text1_29.Name = "_Text1_29";
            this._Text1_29.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_29.SelectTextOnEnter = true;
            this._Text1_29.Size = new System.Drawing.Size(125, 23);
            this._Text1_29.SuppressMessages = false;
            this._Text1_29.SuppressSelectOnFocus = false;
            this._Text1_29.TabIndex = 17;
            this._Text1_29.Tag = " ";
            this._Text1_29.Text = "Last Cost";
            this._Text1_29.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_29.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_29.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_29.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_29.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_29.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Check1_0
            //
            this._Check1_0.AutoSize = true;
            this._Check1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_0.DataChanged = false;
            this._Check1_0.DataField = "tkfprt.stkitm";
            this._Check1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_0.HasChangeHistory = false;
            this._Check1_0.HasSecurity = false;
            this._Check1_0.Location = new System.Drawing.Point(29, 19);
            this._Check1_0.Name = "_Check1_0";
            this._Check1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_0.Size = new System.Drawing.Size(82, 19);
            this._Check1_0.TabIndex = 31;
            this._Check1_0.Tag = " ";
            this._Check1_0.Text = "Stock Item";
            this._Check1_0.UseVisualStyleBackColor = false;
            this._Check1_0.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_0.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_0.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            //
            //_Text1_15
            //
            this._Text1_15.AcceptsReturn = true;
            this._Text1_15.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_15.DataChanged = true;
            this._Text1_15.DataField = "tkfprt.qtyohn";
            this._Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_15.HasChangeHistory = false;
            this._Text1_15.HasSecurity = false;
            this._Text1_15.HideCaret = false;
            this._Text1_15.IsGridTextBox = false;
            this._Text1_15.KillF7Default = false;
            this._Text1_15.Location = new System.Drawing.Point(292, 126);
            this._Text1_15.MaxLength = 0;
            this._Text1_15.Name = "_Text1_15";
            this._Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_15.SelectTextOnEnter = true;
            this._Text1_15.Size = new System.Drawing.Size(175, 23);
            this._Text1_15.SuppressMessages = false;
            this._Text1_15.SuppressSelectOnFocus = false;
            this._Text1_15.TabIndex = 37;
            this._Text1_15.TabStop = false;
            this._Text1_15.Tag = " ";
            this._Text1_15.Text = "Quantity on Hand";
            this._Text1_15.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_15.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_14
            //
            this._Text1_14.AcceptsReturn = true;
            this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_14.DataChanged = true;
            this._Text1_14.DataField = "tkfprt.prtwgt";
            this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_14.HasChangeHistory = false;
            this._Text1_14.HasSecurity = false;
            this._Text1_14.HideCaret = false;
            this._Text1_14.IsGridTextBox = false;
            this._Text1_14.KillF7Default = false;
            this._Text1_14.Location = new System.Drawing.Point(150, 78);
            this._Text1_14.MaxLength = 0;
            this._Text1_14.Name = "_Text1_14";
            this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_14.SelectTextOnEnter = true;
            this._Text1_14.Size = new System.Drawing.Size(125, 23);
            this._Text1_14.SuppressMessages = false;
            this._Text1_14.SuppressSelectOnFocus = false;
            this._Text1_14.TabIndex = 24;
            this._Text1_14.Tag = " ";
            this._Text1_14.Text = "Weight";
            this._Text1_14.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_24
            //
            this._Text1_24.AcceptsReturn = true;
            this._Text1_24.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_24.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_24.DataChanged = true;
            this._Text1_24.DataField = "tkfprt.pkgqty";
            this._Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_24.HasChangeHistory = false;
            this._Text1_24.HasSecurity = false;
            this._Text1_24.HideCaret = false;
            this._Text1_24.IsGridTextBox = false;
            this._Text1_24.KillF7Default = false;
            this._Text1_24.Location = new System.Drawing.Point(150, 51);
            this._Text1_24.MaxLength = 0;
            this._Text1_24.Name = "_Text1_24";
            this._Text1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_24.SelectTextOnEnter = true;
            this._Text1_24.Size = new System.Drawing.Size(125, 23);
            this._Text1_24.SuppressMessages = false;
            this._Text1_24.SuppressSelectOnFocus = false;
            this._Text1_24.TabIndex = 23;
            this._Text1_24.Tag = " ";
            this._Text1_24.Text = "Package Quantity";
            this._Text1_24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_24.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_24.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_24.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_13
            //
            this._Text1_13.AcceptsReturn = true;
            this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_13.DataChanged = true;
            this._Text1_13.DataField = "tkfprt.minord";
            this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_13.HasChangeHistory = false;
            this._Text1_13.HasSecurity = false;
            this._Text1_13.HideCaret = false;
            this._Text1_13.IsGridTextBox = false;
            this._Text1_13.KillF7Default = false;
            this._Text1_13.Location = new System.Drawing.Point(150, 24);
            this._Text1_13.MaxLength = 0;
            this._Text1_13.Name = "_Text1_13";
            this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_13.SelectTextOnEnter = true;
            this._Text1_13.Size = new System.Drawing.Size(125, 23);
            this._Text1_13.SuppressMessages = false;
            this._Text1_13.SuppressSelectOnFocus = false;
            this._Text1_13.TabIndex = 22;
            this._Text1_13.Tag = " ";
            this._Text1_13.Text = "Minimum Order";
            this._Text1_13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_13.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_13.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_12
            //
            this._Text1_12.AcceptsReturn = true;
            this._Text1_12.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_12.DataChanged = true;
            this._Text1_12.DataField = "tkfprt.reordr";
            this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_12.HasChangeHistory = false;
            this._Text1_12.HasSecurity = false;
            this._Text1_12.HideCaret = false;
            this._Text1_12.IsGridTextBox = false;
            this._Text1_12.KillF7Default = false;
            this._Text1_12.Location = new System.Drawing.Point(292, 85);
            this._Text1_12.MaxLength = 0;
            this._Text1_12.Name = "_Text1_12";
            this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_12.SelectTextOnEnter = true;
            this._Text1_12.Size = new System.Drawing.Size(175, 23);
            this._Text1_12.SuppressMessages = false;
            this._Text1_12.SuppressSelectOnFocus = false;
            this._Text1_12.TabIndex = 36;
            this._Text1_12.Tag = " ";
            this._Text1_12.Text = "Reorder Quantity";
            this._Text1_12.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_2
            //
            this._Text1_2.AcceptsReturn = true;
            this._Text1_2.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_2.DataChanged = true;
            this._Text1_2.DataField = "tkfprt.binnum";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(292, 44);
            this._Text1_2.MaxLength = 0;
            this._Text1_2.Name = "_Text1_2";
            this._Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_2.SelectTextOnEnter = true;
            this._Text1_2.Size = new System.Drawing.Size(175, 23);
            this._Text1_2.SuppressMessages = false;
            this._Text1_2.SuppressSelectOnFocus = false;
            this._Text1_2.TabIndex = 35;
            this._Text1_2.Tag = " ";
            this._Text1_2.Text = "Bin Number";
            this._Text1_2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_25
            //
            this._Text1_25.AcceptsReturn = true;
            this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_25.DataChanged = true;
            this._Text1_25.DataField = "tkfprt.dftloc";
            this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_25.HasChangeHistory = false;
            this._Text1_25.HasSecurity = false;
            this._Text1_25.HideCaret = false;
            this._Text1_25.IsGridTextBox = false;
            this._Text1_25.KillF7Default = false;
            this._Text1_25.Location = new System.Drawing.Point(292, 17);
            this._Text1_25.MaxLength = 0;
            this._Text1_25.Name = "_Text1_25";
            this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_25.SelectTextOnEnter = true;
            this._Text1_25.Size = new System.Drawing.Size(175, 23);
            this._Text1_25.SuppressMessages = false;
            this._Text1_25.SuppressSelectOnFocus = false;
            this._Text1_25.TabIndex = 34;
            this._Text1_25.Tag = " ";
            this._Text1_25.Text = "Default Location";
            this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_25.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_25.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Check1_3
            //
            this._Check1_3.AutoSize = true;
            this._Check1_3.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_3.DataChanged = false;
            this._Check1_3.DataField = "tkfprt.reqivt";
            this._Check1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_3.HasChangeHistory = false;
            this._Check1_3.HasSecurity = false;
            this._Check1_3.Location = new System.Drawing.Point(29, 73);
            this._Check1_3.Name = "_Check1_3";
            this._Check1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_3.Size = new System.Drawing.Size(124, 19);
            this._Check1_3.TabIndex = 33;
            this._Check1_3.Tag = " ";
            this._Check1_3.Text = "Required from Inv.";
            this._Check1_3.UseVisualStyleBackColor = false;
            this._Check1_3.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_3.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_3.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            //
            //_Check1_1
            //
            this._Check1_1.AutoSize = true;
            this._Check1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_1.DataChanged = false;
            this._Check1_1.DataField = "tkfprt.serinv";
            this._Check1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_1.HasChangeHistory = false;
            this._Check1_1.HasSecurity = false;
            this._Check1_1.Location = new System.Drawing.Point(29, 46);
            this._Check1_1.Name = "_Check1_1";
            this._Check1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_1.Size = new System.Drawing.Size(102, 19);
            this._Check1_1.TabIndex = 32;
            this._Check1_1.Tag = " ";
            this._Check1_1.Text = "Serialized Item";
            this._Check1_1.UseVisualStyleBackColor = false;
            this._Check1_1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_1.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_1.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            //
            //Picture4
            //
            this.Picture4.BackColor = System.Drawing.SystemColors.Control;
            this.Picture4.Controls.Add(this._Text1_34);
            this.Picture4.Controls.Add(this.Check2);
            this.Picture4.CurrentX = 0;
            this.Picture4.CurrentY = 0;
            this.Picture4.Cursor = System.Windows.Forms.Cursors.Default;
            this.Picture4.DataField = "";
            this.Picture4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Picture4.DrawMode = 0;
            this.Picture4.DrawStyle = 0;
            this.Picture4.DrawWidth = 1;
            this.Picture4.FillColor = System.Drawing.SystemColors.ControlText;
            this.Picture4.FillStyle = 0;
            this.Picture4.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Picture4.Location = new System.Drawing.Point(0, 0);
            this.Picture4.Margin = new System.Windows.Forms.Padding(0);
            this.Picture4.MouseIcon = null;
            this.Picture4.Name = "Picture4";
            this.Picture4.PaintBackground = true;
            this.Picture4.Redraw = true;
            this.Picture4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Picture4.Size = new System.Drawing.Size(752, 206);
            this.Picture4.TabIndex = 0;
            Picture4_GrTextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            Picture4_GrTextWidthStringFormat.FormatFlags = ((((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) | System.Drawing.StringFormatFlags.NoClip)));
            Picture4_GrTextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            Picture4_GrTextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            Picture4_GrTextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.Picture4.TextWidthStringFormat = Picture4_GrTextWidthStringFormat;
            //
            //_Text1_34
            //
            this._Text1_34.AcceptsReturn = true;
            this._Text1_34.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_34.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_34.DataChanged = false;
            this._Text1_34.DataField = "tkfprt.oemdur";
            this._Text1_34.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_34.HasChangeHistory = false;
            this._Text1_34.HasSecurity = false;
            this._Text1_34.HideCaret = false;
            this._Text1_34.IsGridTextBox = false;
            this._Text1_34.KillF7Default = false;
            this._Text1_34.Location = new System.Drawing.Point(234, 54);
            this._Text1_34.MaxLength = 0;
            this._Text1_34.Name = "_Text1_34";
            this._Text1_34.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_34.SelectTextOnEnter = true;
            this._Text1_34.Size = new System.Drawing.Size(105, 23);
            this._Text1_34.SuppressMessages = false;
            this._Text1_34.SuppressSelectOnFocus = false;
            this._Text1_34.TabIndex = 42;
            this._Text1_34.Tag = " ";
            this._Text1_34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_34.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_34.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_34.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_34.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_34.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //Check2
            //
            this.Check2.AutoSize = true;
            this.Check2.BackColor = System.Drawing.SystemColors.Control;
            this.Check2.Cursor = System.Windows.Forms.Cursors.Default;
            this.Check2.DataChanged = false;
            this.Check2.DataField = "tkfprt.srvprt";
            this.Check2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Check2.HasChangeHistory = false;
            this.Check2.HasSecurity = false;
            this.Check2.Location = new System.Drawing.Point(29, 19);
            this.Check2.Name = "Check2";
            this.Check2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Check2.Size = new System.Drawing.Size(151, 19);
            this.Check2.TabIndex = 41;
            this.Check2.Tag = "";
            this.Check2.Text = "Service Equipment Item";
            this.Check2.UseVisualStyleBackColor = false;
            this.Check2.CheckedChanged += new System.EventHandler(this.Check2_CheckedChanged);
            this.Check2.Enter += new System.EventHandler(this.Check2_Enter);
            this.Check2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check2_KeyDown);
            this.Check2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check2_KeyPress);
            //
            //Picture3
            //
            this.Picture3.BackColor = System.Drawing.SystemColors.Control;
            this.Picture3.Controls.Add(this.Label1);
            this.Picture3.Controls.Add(this._Text1_20);
            this.Picture3.Controls.Add(this._Text1_33);
            this.Picture3.Controls.Add(this._Text1_16);
            this.Picture3.CurrentX = 0;
            this.Picture3.CurrentY = 0;
            this.Picture3.Cursor = System.Windows.Forms.Cursors.Default;
            this.Picture3.DataField = "";
            this.Picture3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Picture3.DrawMode = 0;
            this.Picture3.DrawStyle = 0;
            this.Picture3.DrawWidth = 1;
            this.Picture3.FillColor = System.Drawing.SystemColors.ControlText;
            this.Picture3.FillStyle = 0;
            this.Picture3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Picture3.Location = new System.Drawing.Point(0, 0);
            this.Picture3.Margin = new System.Windows.Forms.Padding(0);
            this.Picture3.MouseIcon = null;
            this.Picture3.Name = "Picture3";
            this.Picture3.PaintBackground = true;
            this.Picture3.Redraw = true;
            this.Picture3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Picture3.Size = new System.Drawing.Size(752, 206);
            this.Picture3.TabIndex = 0;
            Picture3_GrTextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            Picture3_GrTextWidthStringFormat.FormatFlags = ((((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) | System.Drawing.StringFormatFlags.NoClip)));
            Picture3_GrTextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            Picture3_GrTextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            Picture3_GrTextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.Picture3.TextWidthStringFormat = Picture3_GrTextWidthStringFormat;
            //
            //Label1
            //
            this.Label1.AutoSize = true;
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Label1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Label1.Location = new System.Drawing.Point(35, 47);
            this.Label1.Name = "Label1";
            this.Label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Label1.Size = new System.Drawing.Size(62, 15);
            this.Label1.TabIndex = 71;
            this.Label1.Text = "Labor Unit";
            this.Label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            //
            //_Text1_20
            //
            this._Text1_20.AcceptsReturn = true;
            this._Text1_20.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_20.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_20.DataChanged = true;
            this._Text1_20.DataField = "tkfprt.labunt";
            this._Text1_20.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_20.HasChangeHistory = false;
            this._Text1_20.HasSecurity = false;
            this._Text1_20.HideCaret = false;
            this._Text1_20.IsGridTextBox = false;
            this._Text1_20.KillF7Default = false;
            this._Text1_20.Location = new System.Drawing.Point(99, 71);
            this._Text1_20.MaxLength = 0;
            this._Text1_20.Name = "_Text1_20";
            this._Text1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_20.SelectTextOnEnter = true;
            this._Text1_20.Size = new System.Drawing.Size(240, 23);
            this._Text1_20.SuppressMessages = false;
            this._Text1_20.SuppressSelectOnFocus = false;
            this._Text1_20.TabIndex = 29;
            this._Text1_20.Tag = " ";
            this._Text1_20.Text = "Labor Qty";
            this._Text1_20.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_20.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_20.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_20.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_33
            //
            this._Text1_33.AcceptsReturn = true;
            this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_33.DataChanged = true;
            this._Text1_33.DataField = "";
            this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_33.HasChangeHistory = false;
            this._Text1_33.HasSecurity = false;
            this._Text1_33.HideCaret = false;
            this._Text1_33.IsGridTextBox = false;
            this._Text1_33.KillF7Default = false;
            this._Text1_33.Location = new System.Drawing.Point(99, 44);
            this._Text1_33.MaxLength = 0;
            this._Text1_33.Name = "_Text1_33";
            this._Text1_33.ReadOnly = true;
            this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_33.SelectTextOnEnter = true;
            this._Text1_33.Size = new System.Drawing.Size(240, 23);
            this._Text1_33.SuppressMessages = false;
            this._Text1_33.SuppressSelectOnFocus = false;
            this._Text1_33.TabIndex = 28;
            this._Text1_33.TabStop = false;
            this._Text1_33.Tag = " ";
            this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_16
            //
            this._Text1_16.AcceptsReturn = true;
            this._Text1_16.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_16.DataChanged = true;
            this._Text1_16.DataField = "tkfprt.labnum";
            this._Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_16.HasChangeHistory = false;
            this._Text1_16.HasSecurity = false;
            this._Text1_16.HideCaret = false;
            this._Text1_16.IsGridTextBox = false;
            this._Text1_16.KillF7Default = false;
            this._Text1_16.Location = new System.Drawing.Point(99, 17);
            this._Text1_16.MaxLength = 0;
            this._Text1_16.Name = "_Text1_16";
            this._Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_16.SelectTextOnEnter = true;
            this._Text1_16.Size = new System.Drawing.Size(240, 23);
            this._Text1_16.SuppressMessages = false;
            this._Text1_16.SuppressSelectOnFocus = false;
            this._Text1_16.TabIndex = 27;
            this._Text1_16.Tag = " ";
            this._Text1_16.Text = "Labor Part";
            this._Text1_16.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_16.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_16.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_6
            //
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "tkfprt.prtspc";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HasSecurity = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(472, 98);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(240, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 13;
            this._Text1_6.Tag = " ";
            this._Text1_6.Text = "Specification File";
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_27
            //
            this._Text1_27.AcceptsReturn = true;
            this._Text1_27.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_27.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_27.DataChanged = true;
            this._Text1_27.DataField = "tkfprt.imgfle";
            this._Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_27.HasChangeHistory = false;
            this._Text1_27.HasSecurity = false;
            this._Text1_27.HideCaret = false;
            this._Text1_27.IsGridTextBox = false;
            this._Text1_27.KillF7Default = false;
            this._Text1_27.Location = new System.Drawing.Point(389, 60);
            this._Text1_27.MaxLength = 0;
            this._Text1_27.Name = "_Text1_27";
            this._Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_27.SelectTextOnEnter = true;
            this._Text1_27.Size = new System.Drawing.Size(57, 23);
            this._Text1_27.SuppressMessages = false;
            this._Text1_27.SuppressSelectOnFocus = false;
            this._Text1_27.TabIndex = 70;
            this._Text1_27.TabStop = false;
            this._Text1_27.Text = "Image File";
            this._Text1_27.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_27.Visible = false;
            this._Text1_27.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_27.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_CostTyp_1
            //
            this._CostTyp_1.BackColor = System.Drawing.SystemColors.Window;
            this._CostTyp_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._CostTyp_1.DataChanged = false;
            this._CostTyp_1.DataField = "tkfprt.csttyp";
            this._CostTyp_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._CostTyp_1.DropDownStyleIsDropDown = false;
            this._CostTyp_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._CostTyp_1.HasChangeHistory = false;
            this._CostTyp_1.HasSecurity = false;
            this._CostTyp_1.Location = new System.Drawing.Point(99, 98);
            this._CostTyp_1.Name = "_CostTyp_1";
            this._CostTyp_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._CostTyp_1.Size = new System.Drawing.Size(240, 23);
            this._CostTyp_1.TabIndex = 7;
            this._CostTyp_1.Tag = "";
            this._CostTyp_1.SelectedIndexChanged += new System.EventHandler(this.CostTyp_SelectedIndexChanged);
            this._CostTyp_1.Enter += new System.EventHandler(this.CostTyp_Enter);
            this._CostTyp_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CostTyp_KeyDown);
            this._CostTyp_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CostTyp_KeyPress);
            //
            //_Text1_17
            //
            this._Text1_17.AcceptsReturn = true;
            this._Text1_17.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_17.DataChanged = true;
            this._Text1_17.DataField = "tkfprt.mannme";
            this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_17.HasChangeHistory = false;
            this._Text1_17.HasSecurity = false;
            this._Text1_17.HideCaret = false;
            this._Text1_17.IsGridTextBox = false;
            this._Text1_17.KillF7Default = false;
            this._Text1_17.Location = new System.Drawing.Point(472, 17);
            this._Text1_17.MaxLength = 0;
            this._Text1_17.Name = "_Text1_17";
            this._Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_17.SelectTextOnEnter = true;
            this._Text1_17.Size = new System.Drawing.Size(240, 23);
            this._Text1_17.SuppressMessages = false;
            this._Text1_17.SuppressSelectOnFocus = false;
            this._Text1_17.TabIndex = 10;
            this._Text1_17.Tag = " ";
            this._Text1_17.Text = "Manufacturer";
            this._Text1_17.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_17.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_17.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_7
            //
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "tkfprt.alpnum";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(115, 87);
            this._Text1_7.MaxLength = 0;
            this._Text1_7.Name = "_Text1_7";
            this._Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_7.SelectTextOnEnter = true;
            this._Text1_7.Size = new System.Drawing.Size(240, 23);
            this._Text1_7.SuppressMessages = false;
            this._Text1_7.SuppressSelectOnFocus = false;
            this._Text1_7.TabIndex = 2;
            this._Text1_7.Tag = " ";
            this._Text1_7.Text = "Alpha#";
            this._Text1_7.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_26
            //
            this._Text1_26.AcceptsReturn = true;
            this._Text1_26.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_26.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_26.DataChanged = true;
            this._Text1_26.DataField = "tkfprt.prtcls";
            this._Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_26.HasChangeHistory = false;
            this._Text1_26.HasSecurity = false;
            this._Text1_26.HideCaret = false;
            this._Text1_26.IsGridTextBox = false;
            this._Text1_26.KillF7Default = false;
            this._Text1_26.Location = new System.Drawing.Point(99, 17);
            this._Text1_26.MaxLength = 0;
            this._Text1_26.Name = "_Text1_26";
            this._Text1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_26.SelectTextOnEnter = true;
            this._Text1_26.Size = new System.Drawing.Size(240, 23);
            this._Text1_26.SuppressMessages = false;
            this._Text1_26.SuppressSelectOnFocus = false;
            this._Text1_26.TabIndex = 5;
            this._Text1_26.Tag = " ";
            this._Text1_26.Text = "Part Class";
            this._Text1_26.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_26.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_26.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_26.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_26.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_39
            //
            this._Text1_39.AcceptsReturn = true;
            this._Text1_39.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_39.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_39.DataChanged = true;
            this._Text1_39.DataField = "tkfprt.ntetxt";
            this._Text1_39.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_39.HasChangeHistory = false;
            this._Text1_39.HasSecurity = false;
            this._Text1_39.HideCaret = false;
            this._Text1_39.IsGridTextBox = false;
            this._Text1_39.KillF7Default = false;
            this._Text1_39.Location = new System.Drawing.Point(389, 87);
            this._Text1_39.MaxLength = 0;
            this._Text1_39.Multiline = true;
            this._Text1_39.Name = "_Text1_39";
            this._Text1_39.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_39.SelectTextOnEnter = true;
            this._Text1_39.Size = new System.Drawing.Size(49, 17);
            this._Text1_39.SuppressMessages = false;
            this._Text1_39.SuppressSelectOnFocus = false;
            this._Text1_39.TabIndex = 50;
            this._Text1_39.TabStop = false;
            this._Text1_39.Tag = "ND";
            this._Text1_39.Text = "Notes";
            this._Text1_39.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_39.Visible = false;
            this._Text1_39.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_39.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_39.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_39.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //Frame1
            //
            this.Frame1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.Frame1.Controls.Add(this._Btn_View_4);
            this.Frame1.Controls.Add(this._Btn_View_3);
            this.Frame1.Controls.Add(this._Btn_View_2);
            this.Frame1.Controls.Add(this._Btn_View_1);
            this.Frame1.CurrentX = 0;
            this.Frame1.CurrentY = 0;
            this.Frame1.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame1.DataField = "";
            this.Frame1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Frame1.DrawMode = 0;
            this.Frame1.DrawStyle = 0;
            this.Frame1.DrawWidth = 1;
            this.Frame1.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.FillStyle = 0;
            this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame1.Location = new System.Drawing.Point(0, 368);
            this.Frame1.MouseIcon = null;
            this.Frame1.Name = "Frame1";
            this.Frame1.PaintBackground = true;
            this.Frame1.Redraw = true;
            this.Frame1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame1.Size = new System.Drawing.Size(783, 28);
            this.Frame1.TabIndex = 47;
            this.Frame1.Text = "Frame1";
            Frame1_GrTextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            Frame1_GrTextWidthStringFormat.FormatFlags = ((((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) | System.Drawing.StringFormatFlags.NoClip)));
            Frame1_GrTextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            Frame1_GrTextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            Frame1_GrTextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.Frame1.TextWidthStringFormat = Frame1_GrTextWidthStringFormat;
            //
            //_Text1_11
            //
            this._Text1_11.AcceptsReturn = true;
            this._Text1_11.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_11.DataChanged = true;
            this._Text1_11.DataField = "tkfprt.prttsk";
            this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_11.HasChangeHistory = false;
            this._Text1_11.HasSecurity = false;
            this._Text1_11.HideCaret = false;
            this._Text1_11.IsGridTextBox = false;
            this._Text1_11.KillF7Default = false;
            this._Text1_11.Location = new System.Drawing.Point(99, 167);
            this._Text1_11.MaxLength = 0;
            this._Text1_11.Name = "_Text1_11";
            this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_11.SelectTextOnEnter = true;
            this._Text1_11.Size = new System.Drawing.Size(240, 23);
            this._Text1_11.SuppressMessages = false;
            this._Text1_11.SuppressSelectOnFocus = false;
            this._Text1_11.TabIndex = 8;
            this._Text1_11.Tag = " ";
            this._Text1_11.Text = "Task";
            this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_10
            //
            this._Text1_10.AcceptsReturn = true;
            this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_10.DataChanged = true;
            this._Text1_10.DataField = "tkfprt.cstcde";
            this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_10.HasChangeHistory = false;
            this._Text1_10.HasSecurity = false;
            this._Text1_10.HideCaret = false;
            this._Text1_10.IsGridTextBox = false;
            this._Text1_10.KillF7Default = false;
            this._Text1_10.Location = new System.Drawing.Point(99, 71);
            this._Text1_10.MaxLength = 0;
            this._Text1_10.Name = "_Text1_10";
            this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_10.SelectTextOnEnter = true;
            this._Text1_10.Size = new System.Drawing.Size(240, 23);
            this._Text1_10.SuppressMessages = false;
            this._Text1_10.SuppressSelectOnFocus = false;
            this._Text1_10.TabIndex = 6;
            this._Text1_10.Tag = " ";
            this._Text1_10.Text = "Cost Code";
            this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_9
            //
            this._Text1_9.AcceptsReturn = true;
            this._Text1_9.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_9.DataChanged = true;
            this._Text1_9.DataField = "tkfprt.usrdf1";
            this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_9.HasChangeHistory = false;
            this._Text1_9.HasSecurity = false;
            this._Text1_9.HideCaret = false;
            this._Text1_9.IsGridTextBox = false;
            this._Text1_9.KillF7Default = false;
            this._Text1_9.Location = new System.Drawing.Point(472, 140);
            this._Text1_9.MaxLength = 0;
            this._Text1_9.Name = "_Text1_9";
            this._Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_9.SelectTextOnEnter = true;
            this._Text1_9.Size = new System.Drawing.Size(240, 23);
            this._Text1_9.SuppressMessages = false;
            this._Text1_9.SuppressSelectOnFocus = false;
            this._Text1_9.TabIndex = 14;
            this._Text1_9.Tag = " ";
            this._Text1_9.Text = "User Def1";
            this._Text1_9.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_8
            //
            this._Text1_8.AcceptsReturn = true;
            this._Text1_8.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_8.DataChanged = true;
            this._Text1_8.DataField = "tkfprt.usrdf2";
            this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HasSecurity = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new System.Drawing.Point(472, 167);
            this._Text1_8.MaxLength = 0;
            this._Text1_8.Name = "_Text1_8";
            this._Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_8.SelectTextOnEnter = true;
            this._Text1_8.Size = new System.Drawing.Size(240, 23);
            this._Text1_8.SuppressMessages = false;
            this._Text1_8.SuppressSelectOnFocus = false;
            this._Text1_8.TabIndex = 15;
            this._Text1_8.Tag = " ";
            this._Text1_8.Text = "User Def2";
            this._Text1_8.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_3
            //
            this._Text1_3.AcceptsReturn = true;
            this._Text1_3.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_3.DataChanged = true;
            this._Text1_3.DataField = "tkfprt.prtunt";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(488, 60);
            this._Text1_3.MaxLength = 0;
            this._Text1_3.Name = "_Text1_3";
            this._Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_3.SelectTextOnEnter = true;
            this._Text1_3.Size = new System.Drawing.Size(240, 23);
            this._Text1_3.SuppressMessages = false;
            this._Text1_3.SuppressSelectOnFocus = false;
            this._Text1_3.TabIndex = 3;
            this._Text1_3.Tag = " ";
            this._Text1_3.Text = "Unit Name";
            this._Text1_3.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_3.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_3.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_1
            //
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "tkfprt.prtnme";
            this._Text1_1.Enabled = false;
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
            this._Text1_1.Size = new System.Drawing.Size(240, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 1;
            this._Text1_1.Tag = " ";
            this._Text1_1.Text = "Part Name";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_4
            //
            this._Text1_4.AcceptsReturn = true;
            this._Text1_4.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_4.DataChanged = true;
            this._Text1_4.DataField = "tkfprt.msdsnm";
            this._Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_4.HasChangeHistory = false;
            this._Text1_4.HasSecurity = false;
            this._Text1_4.HideCaret = false;
            this._Text1_4.IsGridTextBox = false;
            this._Text1_4.KillF7Default = false;
            this._Text1_4.Location = new System.Drawing.Point(472, 71);
            this._Text1_4.MaxLength = 0;
            this._Text1_4.Name = "_Text1_4";
            this._Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_4.SelectTextOnEnter = true;
            this._Text1_4.Size = new System.Drawing.Size(240, 23);
            this._Text1_4.SuppressMessages = false;
            this._Text1_4.SuppressSelectOnFocus = false;
            this._Text1_4.TabIndex = 12;
            this._Text1_4.Tag = " ";
            this._Text1_4.Text = "MSDS Number";
            this._Text1_4.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Text1_5
            //
            this._Text1_5.AcceptsReturn = true;
            this._Text1_5.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_5.DataChanged = true;
            this._Text1_5.DataField = "tkfprt.mannum";
            this._Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_5.HasChangeHistory = false;
            this._Text1_5.HasSecurity = false;
            this._Text1_5.HideCaret = false;
            this._Text1_5.IsGridTextBox = false;
            this._Text1_5.KillF7Default = false;
            this._Text1_5.Location = new System.Drawing.Point(472, 44);
            this._Text1_5.MaxLength = 0;
            this._Text1_5.Name = "_Text1_5";
            this._Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_5.SelectTextOnEnter = true;
            this._Text1_5.Size = new System.Drawing.Size(240, 23);
            this._Text1_5.SuppressMessages = false;
            this._Text1_5.SuppressSelectOnFocus = false;
            this._Text1_5.TabIndex = 11;
            this._Text1_5.Tag = " ";
            this._Text1_5.Text = "Manufacturer#";
            this._Text1_5.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //_Btn_Wnd_0
            //
            this._Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            this._Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            this._Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            this._Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_Wnd_0.Image = ZalriRix.MasterBuilder.Properties.Resources.Lookup;
            this._Btn_Wnd_0.Location = new System.Drawing.Point(5, 89);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 46;
            this._Btn_Wnd_0.TabStop = false;
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.Enter += new System.EventHandler(this.Btn_Wnd_Enter);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            //
            //mbToolBar1
            //
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Margin = new System.Windows.Forms.Padding(4);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(783, 27);
            this.mbToolBar1.TabIndex = 74;
            this.mbToolBar1.TabStop = false;
            //
            //tabControl1
            //
            this.tabControl1.Controls.Add(this.tabPage0);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.ItemSize = new System.Drawing.Size(118, 22);
            this.tabControl1.Location = new System.Drawing.Point(12, 118);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(760, 236);
            this.tabControl1.TabIndex = 4;
            this.tabControl1.TabStop = false;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            //
            //tabPage0
            //
            this.tabPage0.Controls.Add(this.panel3);
            this.tabPage0.Location = new System.Drawing.Point(4, 26);
            this.tabPage0.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage0.Name = "tabPage0";
            this.tabPage0.Size = new System.Drawing.Size(752, 206);
            this.tabPage0.TabIndex = 0;
            this.tabPage0.Text = "General Information";
            this.tabPage0.UseVisualStyleBackColor = true;
            //
            //panel3
            //
            this.panel3.BackColor = System.Drawing.SystemColors.Control;
            this.panel3.Controls.Add(this.chkSubjectToPST);
            this.panel3.Controls.Add(this._Text1_5);
            this.panel3.Controls.Add(this._Text1_17);
            this.panel3.Controls.Add(this._Text1_8);
            this.panel3.Controls.Add(this._Text1_9);
            this.panel3.Controls.Add(this._CostTyp_1);
            this.panel3.Controls.Add(this._Text1_26);
            this.panel3.Controls.Add(this._Text1_10);
            this.panel3.Controls.Add(this._Text1_11);
            this.panel3.Controls.Add(this._Text1_6);
            this.panel3.Controls.Add(this._Text1_4);
            this.panel3.Controls.Add(this.Cmb_Lst);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(752, 206);
            this.panel3.TabIndex = 0;
            //
            //chkSubjectToPST
            //
            this.chkSubjectToPST.AutoSize = true;
            this.chkSubjectToPST.DataChanged = false;
            this.chkSubjectToPST.DataField = "tkfprt.sbjpst";
            this.chkSubjectToPST.ForeColor = System.Drawing.SystemColors.WindowText;
            this.chkSubjectToPST.HasChangeHistory = false;
            this.chkSubjectToPST.HasSecurity = false;
            this.chkSubjectToPST.Location = new System.Drawing.Point(100, 128);
            this.chkSubjectToPST.Name = "chkSubjectToPST";
            this.chkSubjectToPST.Size = new System.Drawing.Size(167, 19);
            this.chkSubjectToPST.TabIndex = 17;
            this.chkSubjectToPST.Tag = "";
            this.chkSubjectToPST.Text = "Subject to PST in Estimates";
            this.chkSubjectToPST.UseVisualStyleBackColor = true;
            this.chkSubjectToPST.CheckedChanged += new System.EventHandler(this.chkSubjectToPST_CheckedChanged);
            this.chkSubjectToPST.Enter += new System.EventHandler(this.chkSubjectToPST_Enter);
            this.chkSubjectToPST.KeyDown += new System.Windows.Forms.KeyEventHandler(this.chkSubjectToPST_KeyDown);
            this.chkSubjectToPST.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.chkSubjectToPST_KeyPress);
            //
            //tabPage1
            //
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new System.Drawing.Point(4, 26);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(752, 206);
            this.tabPage1.TabIndex = 1;
            this.tabPage1.Text = "Cost, Billing and Ordering";
            this.tabPage1.UseVisualStyleBackColor = true;
            //
            //panel1
            //
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Controls.Add(this._Text1_28);
            this.panel1.Controls.Add(this._Text1_30);
            this.panel1.Controls.Add(this._Text1_31);
            this.panel1.Controls.Add(this._Text1_29);
            this.panel1.Controls.Add(this._Text1_32);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(752, 206);
            this.panel1.TabIndex = 0;
            //
            //groupBox1
            //
            this.groupBox1.Controls.Add(this._Text1_24);
            this.groupBox1.Controls.Add(this._Text1_13);
            this.groupBox1.Controls.Add(this._Text1_14);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.groupBox1.Location = new System.Drawing.Point(322, 20);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(304, 116);
            this.groupBox1.TabIndex = 22;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Ordering Information";
            //
            //tabPage2
            //
            this.tabPage2.Controls.Add(this.Picture3);
            this.tabPage2.Location = new System.Drawing.Point(4, 26);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(752, 206);
            this.tabPage2.TabIndex = 2;
            this.tabPage2.Text = "Labor";
            this.tabPage2.UseVisualStyleBackColor = true;
            //
            //tabPage3
            //
            this.tabPage3.Controls.Add(this.panel2);
            this.tabPage3.Location = new System.Drawing.Point(4, 26);
            this.tabPage3.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(752, 206);
            this.tabPage3.TabIndex = 3;
            this.tabPage3.Text = "Inventory";
            this.tabPage3.UseVisualStyleBackColor = true;
            //
            //panel2
            //
            this.panel2.BackColor = System.Drawing.SystemColors.Control;
            this.panel2.Controls.Add(this._Text1_35);
            this.panel2.Controls.Add(this._Check1_0);
            this.panel2.Controls.Add(this._Text1_15);
            this.panel2.Controls.Add(this._Text1_25);
            this.panel2.Controls.Add(this._Check1_1);
            this.panel2.Controls.Add(this._Check1_3);
            this.panel2.Controls.Add(this._Text1_2);
            this.panel2.Controls.Add(this._Text1_12);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(752, 206);
            this.panel2.TabIndex = 0;
            //
            //_Text1_35
            //
            this._Text1_35.AcceptsReturn = true;
            this._Text1_35.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_35.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_35.DataChanged = true;
            this._Text1_35.DataField = "tkfprt.avgcst";
            this._Text1_35.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_35.HasChangeHistory = false;
            this._Text1_35.HasSecurity = false;
            this._Text1_35.HideCaret = false;
            this._Text1_35.IsGridTextBox = false;
            this._Text1_35.KillF7Default = false;
            this._Text1_35.Location = new System.Drawing.Point(292, 153);
            this._Text1_35.MaxLength = 0;
            this._Text1_35.Name = "_Text1_35";
            this._Text1_35.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_35.SelectTextOnEnter = true;
            this._Text1_35.Size = new System.Drawing.Size(175, 23);
            this._Text1_35.SuppressMessages = false;
            this._Text1_35.SuppressSelectOnFocus = false;
            this._Text1_35.TabIndex = 38;
            this._Text1_35.TabStop = false;
            this._Text1_35.Tag = " ";
            this._Text1_35.Text = "Average Cost";
            this._Text1_35.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_35.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_35.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_35.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_35.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_35.Leave += new System.EventHandler(this.Text1_Leave);
            //
            //tabPage4
            //
            this.tabPage4.Controls.Add(this.Picture4);
            this.tabPage4.Location = new System.Drawing.Point(4, 26);
            this.tabPage4.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(752, 206);
            this.tabPage4.TabIndex = 4;
            this.tabPage4.Text = "Service Equipment";
            this.tabPage4.UseVisualStyleBackColor = true;
            //
            //pnlStatusInactive
            //
            this.pnlStatusInactive.Controls.Add(this.pnlStatus);
            this.pnlStatusInactive.Controls.Add(this.pnlInactive);
            this.pnlStatusInactive.CurrentX = 0;
            this.pnlStatusInactive.CurrentY = 0;
            this.pnlStatusInactive.DataField = "";
            this.pnlStatusInactive.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlStatusInactive.DrawMode = 0;
            this.pnlStatusInactive.DrawStyle = 0;
            this.pnlStatusInactive.DrawWidth = 1;
            this.pnlStatusInactive.FillColor = System.Drawing.SystemColors.ControlText;
            this.pnlStatusInactive.FillStyle = 0;
            this.pnlStatusInactive.Location = new System.Drawing.Point(0, 396);
            this.pnlStatusInactive.Margin = new System.Windows.Forms.Padding(0);
            this.pnlStatusInactive.MouseIcon = null;
            this.pnlStatusInactive.Name = "pnlStatusInactive";
            this.pnlStatusInactive.PaintBackground = true;
            this.pnlStatusInactive.Redraw = true;
            this.pnlStatusInactive.Size = new System.Drawing.Size(783, 22);
            this.pnlStatusInactive.TabIndex = 168;
            pnlStatusInactive_GrTextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            pnlStatusInactive_GrTextWidthStringFormat.FormatFlags = ((((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) | System.Drawing.StringFormatFlags.NoClip)));
            pnlStatusInactive_GrTextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            pnlStatusInactive_GrTextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            pnlStatusInactive_GrTextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.pnlStatusInactive.TextWidthStringFormat = pnlStatusInactive_GrTextWidthStringFormat;
            //
            //pnlStatus
            //
            this.pnlStatus.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pnlStatus.Controls.Add(this.StatusBar1);
            this.pnlStatus.CurrentX = 0;
            this.pnlStatus.CurrentY = 0;
            this.pnlStatus.DataField = "";
            this.pnlStatus.DrawMode = 0;
            this.pnlStatus.DrawStyle = 0;
            this.pnlStatus.DrawWidth = 1;
            this.pnlStatus.FillColor = System.Drawing.SystemColors.ControlText;
            this.pnlStatus.FillStyle = 0;
            this.pnlStatus.Location = new System.Drawing.Point(0, 0);
            this.pnlStatus.Margin = new System.Windows.Forms.Padding(0);
            this.pnlStatus.MouseIcon = null;
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.PaintBackground = true;
            this.pnlStatus.Redraw = true;
            this.pnlStatus.Size = new System.Drawing.Size(720, 22);
            this.pnlStatus.TabIndex = 112;
            pnlStatus_GrTextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            pnlStatus_GrTextWidthStringFormat.FormatFlags = ((((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) | System.Drawing.StringFormatFlags.NoClip)));
            pnlStatus_GrTextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            pnlStatus_GrTextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            pnlStatus_GrTextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.pnlStatus.TextWidthStringFormat = pnlStatus_GrTextWidthStringFormat;
            //
            //StatusBar1
            //
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Dock = System.Windows.Forms.DockStyle.None;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {this.StatuBar1});
            this.StatusBar1.Location = new System.Drawing.Point(0, 0);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(135, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 111;
            //
            //StatuBar1
            //
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(120, 17);
            this.StatuBar1.Spring = true;
            this.StatuBar1.Text = "toolStripStatusLabel1";
            this.StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            //pnlInactive
            //
            this.pnlInactive.Controls.Add(this._Text1_40);
            this.pnlInactive.CurrentX = 0;
            this.pnlInactive.CurrentY = 0;
            this.pnlInactive.DataField = "";
            this.pnlInactive.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlInactive.DrawMode = 0;
            this.pnlInactive.DrawStyle = 0;
            this.pnlInactive.DrawWidth = 1;
            this.pnlInactive.FillColor = System.Drawing.SystemColors.ControlText;
            this.pnlInactive.FillStyle = 0;
            this.pnlInactive.Location = new System.Drawing.Point(723, 0);
            this.pnlInactive.Margin = new System.Windows.Forms.Padding(0);
            this.pnlInactive.MouseIcon = null;
            this.pnlInactive.Name = "pnlInactive";
            this.pnlInactive.PaintBackground = true;
            this.pnlInactive.Redraw = true;
            this.pnlInactive.Size = new System.Drawing.Size(60, 22);
            this.pnlInactive.TabIndex = 111;
            pnlInactive_GrTextWidthStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            pnlInactive_GrTextWidthStringFormat.FormatFlags = ((((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) | System.Drawing.StringFormatFlags.NoClip)));
            pnlInactive_GrTextWidthStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            pnlInactive_GrTextWidthStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            pnlInactive_GrTextWidthStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.pnlInactive.TextWidthStringFormat = pnlInactive_GrTextWidthStringFormat;
            //
            //_Text1_40
            //
            this._Text1_40.AcceptsReturn = true;
            this._Text1_40.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_40.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._Text1_40.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_40.DataChanged = true;
            this._Text1_40.DataField = "tkfprt.inactv";
            this._Text1_40.ForeColor = System.Drawing.SystemColors.WindowText;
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
            this._Text1_40.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_40.Enter += new System.EventHandler(this.Text1_Enter);
            //
            //ImportantNotes
            //
            this.ImportantNotes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(525, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 193;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            //
            //Frm9_2
            //
            this.AllowDrop = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(783, 418);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.Frame1);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this._Text1_27);
            this.Controls.Add(this._Btn_Find_0);
            this.Controls.Add(this._Text1_39);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this._Btn_Sht_0);
            this.Controls.Add(this.MainMenu1);
            this.Controls.Add(this._Text1_3);
            this.Controls.Add(this._Text1_7);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this.pnlStatusInactive);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9.0F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpContextID = 2002;
            this.Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(52, 42);
            this.Name = "Frm9_2";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm9_2";
            this.Text = "9-2 Parts";
            this.Activated += new System.EventHandler(this.Frm9_2_Activated);
            this.Closed += new System.EventHandler(this.Frm9_2_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm9_2_FormClosing);
            this.Load += new System.EventHandler(this.Frm9_2_Load);
            this.Shown += new System.EventHandler(this.Frm9_2_Shown);
            this.LocationChanged += new System.EventHandler(this.Frm9_2_LocationChanged);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Frm9_2_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Frm9_2_DragEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm9_2_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm9_2_KeyPress);
            this.Resize += new System.EventHandler(this.Frm9_2_Resize);
            ((System.ComponentModel.ISupportInitialize)_Btn_Find_0).EndInit();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Picture4.ResumeLayout(false);
            this.Picture4.PerformLayout();
            this.Picture3.ResumeLayout(false);
            this.Picture3.PerformLayout();
            this.Frame1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage0.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.pnlStatusInactive.ResumeLayout(false);
            this.pnlStatus.ResumeLayout(false);
            this.pnlStatus.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.pnlInactive.ResumeLayout(false);
            this.pnlInactive.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
	}
}
