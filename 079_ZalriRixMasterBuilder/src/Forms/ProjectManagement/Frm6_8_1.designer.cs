using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;
using ZalriRix.MasterBuilder.Properties;

namespace ZalriRix.MasterBuilder.Forms.ProjectManagement
{
    partial class Frm6_8_1 : VbxForm
    {
        [System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectManagement.Frm6_8_1));
            System.Drawing.StringFormat tmpStringFormat = new System.Drawing.StringFormat();
            System.Drawing.StringFormat tmpStringFormat2 = new System.Drawing.StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this._Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
            this.btn_CreateChangeOrder = new System.Windows.Forms.Button();
            this.StatusBar1 = new System.Windows.Forms.StatusStrip();
            this.StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_SavePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Edit = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Delete = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_EditSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Calculate = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ClcCost = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Pct = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Update = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_CreateChangeOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            this.Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            this.pnlOptionButtons = new System.Windows.Forms.Panel();
            this.lbl_AccruedLabor = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Label1_11 = new System.Windows.Forms.Label();
            this.lbl_PurchaseOrders = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Label1_10 = new System.Windows.Forms.Label();
            this.lbl_CommittedContracts = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Label1_8 = new System.Windows.Forms.Label();
            this.lbl_OvrUnd = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lbl_CstCmp = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lbl_ActCmp = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lbl_PrcntCmp = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lbl_CostDte = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this.lbl_Budget = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_30 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_28 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Label1_9 = new System.Windows.Forms.Label();
            this._Label1_7 = new System.Windows.Forms.Label();
            this._Label1_0 = new System.Windows.Forms.Label();
            this._Label1_1 = new System.Windows.Forms.Label();
            this._Label1_2 = new System.Windows.Forms.Label();
            this._Label1_3 = new System.Windows.Forms.Label();
            this._Label1_4 = new System.Windows.Forms.Label();
            this._Label1_6 = new System.Windows.Forms.Label();
            this.Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            this.CmpCombo = new ZalriRix.MasterBuilder.CodePort.Controls.VbxComboBox();
            this._Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            this._Check1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Check1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this._Check1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmd_Update = new System.Windows.Forms.Button();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
            this.StatusBar1.SuspendLayout();
            this.MainMenu1.SuspendLayout();
            this.Frame_Total.SuspendLayout();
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
            this._Btn_Gtx_1.Image = (System.Drawing.Image)resources.GetObject("_Btn_Gtx_1.Image");
            this._Btn_Gtx_1.Location = new System.Drawing.Point(303, 126);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 40;
            this._Btn_Gtx_1.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            this._Btn_Gtx_1.UseVisualStyleBackColor = false;
            this._Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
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
            this._Btn_Wnd_0.Image = (System.Drawing.Image)resources.GetObject("_Btn_Wnd_0.Image");
            this._Btn_Wnd_0.Location = new System.Drawing.Point(42, 63);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 12;
            this._Btn_Wnd_0.TabStop = false;
            this.ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            this._Btn_Wnd_0.UseVisualStyleBackColor = false;
            this._Btn_Wnd_0.Visible = false;
            this._Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            this._Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            this._Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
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
            this._Btn_Find_0.DrawMode = 0;
            this._Btn_Find_0.DrawStyle = 0;
            this._Btn_Find_0.DrawWidth = 1;
            this._Btn_Find_0.FillColor = System.Drawing.Color.Empty;
            this._Btn_Find_0.FillStyle = 0;
            this._Btn_Find_0.Location = new System.Drawing.Point(39, 66);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
            this._Btn_Find_0.TabIndex = 31;
            this._Btn_Find_0.TabStop = false;
            tmpStringFormat.Alignment = System.Drawing.StringAlignment.Near;
            tmpStringFormat.FormatFlags = System.Drawing.StringFormatFlags.NoClip | System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit;
            tmpStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            tmpStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            tmpStringFormat.Trimming = System.Drawing.StringTrimming.None;
            this._Btn_Find_0.TextWidthStringFormat = tmpStringFormat;
            this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
            this._Btn_Find_0.Visible = false;
            this._Btn_Find_0.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Btn_Find_MouseDown);
            // 
            // btn_CreateChangeOrder
            // 
            this.btn_CreateChangeOrder.BackColor = System.Drawing.SystemColors.Control;
            this.btn_CreateChangeOrder.Cursor = System.Windows.Forms.Cursors.Default;
            this.btn_CreateChangeOrder.Enabled = false;
            this.btn_CreateChangeOrder.ForeColor = System.Drawing.SystemColors.ControlText;
            this.btn_CreateChangeOrder.Location = new System.Drawing.Point(11, 0);
            this.btn_CreateChangeOrder.Name = "btn_CreateChangeOrder";
            this.btn_CreateChangeOrder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btn_CreateChangeOrder.Size = new System.Drawing.Size(150, 25);
            this.btn_CreateChangeOrder.TabIndex = 188;
            this.btn_CreateChangeOrder.Tag = "mscfld.62000h";
            this.btn_CreateChangeOrder.Text = "Create Change Order";
            this.ToolTip1.SetToolTip(this.btn_CreateChangeOrder, "Create a change order to the budget for the Over/(Under) amounts");
            this.btn_CreateChangeOrder.UseVisualStyleBackColor = true;
            this.btn_CreateChangeOrder.Click += new System.EventHandler(this.btn_CreateChangeOrder_Click);
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new System.Drawing.Point(0, 439);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(884, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 54;
            // 
            // StatuBar1
            // 
            this.StatuBar1.Name = "StatuBar1";
            this.StatuBar1.Size = new System.Drawing.Size(813, 17);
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
            this.MainMenu1.Size = new System.Drawing.Size(884, 24);
            this.MainMenu1.TabIndex = 42;
            // 
            // Mnu_File
            // 
            this.Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_New,
            this.Mnu_Save,
            this.Mnu_SavePrint,
            this.Mnu_Recall,
            this.Mnu_FileSep,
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
            this.Mnu_New.Size = new System.Drawing.Size(193, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.Mnu_Save.Size = new System.Drawing.Size(193, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // Mnu_SavePrint
            // 
            this.Mnu_SavePrint.Name = "Mnu_SavePrint";
            this.Mnu_SavePrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.Mnu_SavePrint.Size = new System.Drawing.Size(193, 22);
            this.Mnu_SavePrint.Text = "Save And Print";
            this.Mnu_SavePrint.Click += new System.EventHandler(this.Mnu_SavePrint_Click);
            // 
            // Mnu_Recall
            // 
            this.Mnu_Recall.Name = "Mnu_Recall";
            this.Mnu_Recall.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.Mnu_Recall.Size = new System.Drawing.Size(193, 22);
            this.Mnu_Recall.Text = "&Recall";
            this.Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
            // 
            // Mnu_FileSep
            // 
            this.Mnu_FileSep.Name = "Mnu_FileSep";
            this.Mnu_FileSep.Size = new System.Drawing.Size(190, 6);
            // 
            // Mnu_Print
            // 
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.Mnu_Print.Size = new System.Drawing.Size(193, 22);
            this.Mnu_Print.Text = "&Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(190, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(193, 22);
            this.Mnu_Exit.Text = "E&xit";
            this.Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            this.Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            this.Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_Delete,
            this.Mnu_EditSep,
            this.Mnu_Notes,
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
            this.Mnu_Delete.Size = new System.Drawing.Size(203, 22);
            this.Mnu_Delete.Text = "&Delete Cost to Complete";
            this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
            // 
            // Mnu_EditSep
            // 
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(200, 6);
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(203, 22);
            this.Mnu_Notes.Text = "Cost to Complete &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_EditSep2
            // 
            this.Mnu_EditSep2.Name = "Mnu_EditSep2";
            this.Mnu_EditSep2.Size = new System.Drawing.Size(200, 6);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.Mnu_Undo.Size = new System.Drawing.Size(203, 22);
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
            this.Mnu_Update,
            this.toolStripSeparator3,
            this.Mnu_CreateChangeOrder});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_Calculate
            // 
            this.Mnu_Calculate.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Mnu_ClcCost,
            this.Mnu_Pct});
            this.Mnu_Calculate.Name = "Mnu_Calculate";
            this.Mnu_Calculate.Size = new System.Drawing.Size(231, 22);
            this.Mnu_Calculate.Text = "&Calculate";
            // 
            // Mnu_ClcCost
            // 
            this.Mnu_ClcCost.Name = "Mnu_ClcCost";
            this.Mnu_ClcCost.Size = new System.Drawing.Size(258, 22);
            this.Mnu_ClcCost.Tag = "NOTSECURE";
            this.Mnu_ClcCost.Text = "&Cost to Complete from Percentage";
            this.Mnu_ClcCost.Click += new System.EventHandler(this.Mnu_ClcCost_Click);
            // 
            // Mnu_Pct
            // 
            this.Mnu_Pct.Name = "Mnu_Pct";
            this.Mnu_Pct.Size = new System.Drawing.Size(258, 22);
            this.Mnu_Pct.Tag = "NOTSECURE";
            this.Mnu_Pct.Text = "&Percentage from Cost to Complete";
            this.Mnu_Pct.Click += new System.EventHandler(this.Mnu_Pct_Click);
            // 
            // Mnu_Update
            // 
            this.Mnu_Update.Name = "Mnu_Update";
            this.Mnu_Update.Size = new System.Drawing.Size(231, 22);
            this.Mnu_Update.Tag = "NOTSECURE";
            this.Mnu_Update.Text = "&Update Costs From Budget ";
            this.Mnu_Update.Click += new System.EventHandler(this.Mnu_Update_Click);
            // 
            // Mnu_CreateChangeOrder
            // 
            this.Mnu_CreateChangeOrder.Enabled = false;
            this.Mnu_CreateChangeOrder.Name = "Mnu_CreateChangeOrder";
            this.Mnu_CreateChangeOrder.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
            this.Mnu_CreateChangeOrder.Size = new System.Drawing.Size(231, 22);
            this.Mnu_CreateChangeOrder.Tag = "mscfld.68100a";
            this.Mnu_CreateChangeOrder.Text = "Create Change &Order";
            this.Mnu_CreateChangeOrder.ToolTipText = "Create a change order to the budget for the Over/(Under) amounts";
            this.Mnu_CreateChangeOrder.Click += new System.EventHandler(this.Mnu_CreateChangeOrder_Click);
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
            this._Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
            this._Mnu_Pop_0.Text = "Display Lookup Window";
            this._Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(884, 27);
            this.mbToolBar1.TabIndex = 55;
            this.mbToolBar1.TabStop = false;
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
            this.Text2.Location = new System.Drawing.Point(63, 129);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(215, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 41;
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
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "cstcmp.recnum";
            this._Text1_0.Enabled = false;
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(63, 60);
            this._Text1_0.MaxLength = 0;
            this._Text1_0.Name = "_Text1_0";
            this._Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_0.SelectTextOnEnter = true;
            this._Text1_0.Size = new System.Drawing.Size(24, 23);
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
            // Frame_Total
            // 
            this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
            this.Frame_Total.Controls.Add(this.pnlOptionButtons);
            this.Frame_Total.Controls.Add(this.lbl_AccruedLabor);
            this.Frame_Total.Controls.Add(this._Label1_11);
            this.Frame_Total.Controls.Add(this.lbl_PurchaseOrders);
            this.Frame_Total.Controls.Add(this._Label1_10);
            this.Frame_Total.Controls.Add(this.lbl_CommittedContracts);
            this.Frame_Total.Controls.Add(this._Label1_8);
            this.Frame_Total.Controls.Add(this.lbl_OvrUnd);
            this.Frame_Total.Controls.Add(this.lbl_CstCmp);
            this.Frame_Total.Controls.Add(this.lbl_ActCmp);
            this.Frame_Total.Controls.Add(this.lbl_PrcntCmp);
            this.Frame_Total.Controls.Add(this.lbl_CostDte);
            this.Frame_Total.Controls.Add(this.lbl_Budget);
            this.Frame_Total.Controls.Add(this._Text1_30);
            this.Frame_Total.Controls.Add(this._Text1_28);
            this.Frame_Total.Controls.Add(this._Label1_9);
            this.Frame_Total.Controls.Add(this._Label1_7);
            this.Frame_Total.Controls.Add(this._Label1_0);
            this.Frame_Total.Controls.Add(this._Label1_1);
            this.Frame_Total.Controls.Add(this._Label1_2);
            this.Frame_Total.Controls.Add(this._Label1_3);
            this.Frame_Total.Controls.Add(this._Label1_4);
            this.Frame_Total.Controls.Add(this._Label1_6);
            this.Frame_Total.CurrentX = 0;
            this.Frame_Total.CurrentY = 0;
            this.Frame_Total.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame_Total.DataField = "";
            this.Frame_Total.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Frame_Total.DrawMode = 0;
            this.Frame_Total.DrawStyle = 0;
            this.Frame_Total.DrawWidth = 1;
            this.Frame_Total.FillColor = System.Drawing.Color.Empty;
            this.Frame_Total.FillStyle = 0;
            this.Frame_Total.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Frame_Total.Location = new System.Drawing.Point(0, 333);
            this.Frame_Total.MouseIcon = null;
            this.Frame_Total.Name = "Frame_Total";
            this.Frame_Total.PaintBackground = true;
            this.Frame_Total.Redraw = true;
            this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame_Total.Size = new System.Drawing.Size(884, 106);
            this.Frame_Total.TabIndex = 5;
            this.Frame_Total.Text = "Frame1";
            tmpStringFormat2.Alignment = System.Drawing.StringAlignment.Near;
            tmpStringFormat2.FormatFlags = System.Drawing.StringFormatFlags.NoClip | System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit;
            tmpStringFormat2.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            tmpStringFormat2.LineAlignment = System.Drawing.StringAlignment.Near;
            tmpStringFormat2.Trimming = System.Drawing.StringTrimming.None;
            this.Frame_Total.TextWidthStringFormat = tmpStringFormat2;
            // 
            // pnlOptionButtons
            // 
            this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
            this.pnlOptionButtons.Controls.Add(this.btn_CreateChangeOrder);
            this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOptionButtons.Location = new System.Drawing.Point(0, 78);
            this.pnlOptionButtons.Name = "pnlOptionButtons";
            this.pnlOptionButtons.Size = new System.Drawing.Size(884, 28);
            this.pnlOptionButtons.TabIndex = 191;
            // 
            // lbl_AccruedLabor
            // 
            this.lbl_AccruedLabor.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_AccruedLabor.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_AccruedLabor.DataChanged = true;
            this.lbl_AccruedLabor.DataField = "";
            this.lbl_AccruedLabor.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_AccruedLabor.HasChangeHistory = false;
            this.lbl_AccruedLabor.HasSecurity = false;
            this.lbl_AccruedLabor.HideCaret = false;
            this.lbl_AccruedLabor.IsGridTextBox = false;
            this.lbl_AccruedLabor.KillF7Default = false;
            this.lbl_AccruedLabor.Location = new System.Drawing.Point(779, 18);
            this.lbl_AccruedLabor.MaximumSize = new System.Drawing.Size(125, 23);
            this.lbl_AccruedLabor.MaxLength = 0;
            this.lbl_AccruedLabor.MinimumSize = new System.Drawing.Size(70, 23);
            this.lbl_AccruedLabor.Name = "lbl_AccruedLabor";
            this.lbl_AccruedLabor.ReadOnly = true;
            this.lbl_AccruedLabor.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_AccruedLabor.SelectTextOnEnter = true;
            this.lbl_AccruedLabor.Size = new System.Drawing.Size(92, 23);
            this.lbl_AccruedLabor.SuppressMessages = false;
            this.lbl_AccruedLabor.SuppressSelectOnFocus = false;
            this.lbl_AccruedLabor.TabIndex = 36;
            this.lbl_AccruedLabor.TabStop = false;
            this.lbl_AccruedLabor.Tag = "ND";
            this.lbl_AccruedLabor.Text = "Accrued Labor";
            this.lbl_AccruedLabor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_AccruedLabor.UnderlineColor = System.Drawing.Color.Red;
            // 
            // _Label1_11
            // 
            this._Label1_11.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_11.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_11.Location = new System.Drawing.Point(782, 1);
            this._Label1_11.Name = "_Label1_11";
            this._Label1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_11.Size = new System.Drawing.Size(92, 15);
            this._Label1_11.TabIndex = 35;
            this._Label1_11.Text = "Accrued Labor";
            this._Label1_11.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_PurchaseOrders
            // 
            this.lbl_PurchaseOrders.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_PurchaseOrders.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_PurchaseOrders.DataChanged = true;
            this.lbl_PurchaseOrders.DataField = "";
            this.lbl_PurchaseOrders.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_PurchaseOrders.HasChangeHistory = false;
            this.lbl_PurchaseOrders.HasSecurity = false;
            this.lbl_PurchaseOrders.HideCaret = false;
            this.lbl_PurchaseOrders.IsGridTextBox = false;
            this.lbl_PurchaseOrders.KillF7Default = false;
            this.lbl_PurchaseOrders.Location = new System.Drawing.Point(683, 18);
            this.lbl_PurchaseOrders.MaximumSize = new System.Drawing.Size(125, 23);
            this.lbl_PurchaseOrders.MaxLength = 0;
            this.lbl_PurchaseOrders.MinimumSize = new System.Drawing.Size(70, 23);
            this.lbl_PurchaseOrders.Name = "lbl_PurchaseOrders";
            this.lbl_PurchaseOrders.ReadOnly = true;
            this.lbl_PurchaseOrders.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_PurchaseOrders.SelectTextOnEnter = true;
            this.lbl_PurchaseOrders.Size = new System.Drawing.Size(92, 23);
            this.lbl_PurchaseOrders.SuppressMessages = false;
            this.lbl_PurchaseOrders.SuppressSelectOnFocus = false;
            this.lbl_PurchaseOrders.TabIndex = 34;
            this.lbl_PurchaseOrders.TabStop = false;
            this.lbl_PurchaseOrders.Tag = "ND";
            this.lbl_PurchaseOrders.Text = "Purchase Orders";
            this.lbl_PurchaseOrders.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_PurchaseOrders.UnderlineColor = System.Drawing.Color.Red;
            // 
            // _Label1_10
            // 
            this._Label1_10.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_10.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_10.Location = new System.Drawing.Point(684, 1);
            this._Label1_10.Name = "_Label1_10";
            this._Label1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_10.Size = new System.Drawing.Size(94, 15);
            this._Label1_10.TabIndex = 33;
            this._Label1_10.Text = "Purchase Orders";
            this._Label1_10.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_CommittedContracts
            // 
            this.lbl_CommittedContracts.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_CommittedContracts.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_CommittedContracts.DataChanged = true;
            this.lbl_CommittedContracts.DataField = "";
            this.lbl_CommittedContracts.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_CommittedContracts.HasChangeHistory = false;
            this.lbl_CommittedContracts.HasSecurity = false;
            this.lbl_CommittedContracts.HideCaret = false;
            this.lbl_CommittedContracts.IsGridTextBox = false;
            this.lbl_CommittedContracts.KillF7Default = false;
            this.lbl_CommittedContracts.Location = new System.Drawing.Point(587, 18);
            this.lbl_CommittedContracts.MaximumSize = new System.Drawing.Size(125, 23);
            this.lbl_CommittedContracts.MaxLength = 0;
            this.lbl_CommittedContracts.MinimumSize = new System.Drawing.Size(70, 23);
            this.lbl_CommittedContracts.Name = "lbl_CommittedContracts";
            this.lbl_CommittedContracts.ReadOnly = true;
            this.lbl_CommittedContracts.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_CommittedContracts.SelectTextOnEnter = true;
            this.lbl_CommittedContracts.Size = new System.Drawing.Size(92, 23);
            this.lbl_CommittedContracts.SuppressMessages = false;
            this.lbl_CommittedContracts.SuppressSelectOnFocus = false;
            this.lbl_CommittedContracts.TabIndex = 32;
            this.lbl_CommittedContracts.TabStop = false;
            this.lbl_CommittedContracts.Tag = "ND";
            this.lbl_CommittedContracts.Text = "Committed Contracts";
            this.lbl_CommittedContracts.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_CommittedContracts.UnderlineColor = System.Drawing.Color.Red;
            // 
            // _Label1_8
            // 
            this._Label1_8.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_8.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_8.Location = new System.Drawing.Point(590, 1);
            this._Label1_8.Name = "_Label1_8";
            this._Label1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_8.Size = new System.Drawing.Size(92, 15);
            this._Label1_8.TabIndex = 31;
            this._Label1_8.Text = "Contracts";
            this._Label1_8.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbl_OvrUnd
            // 
            this.lbl_OvrUnd.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_OvrUnd.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_OvrUnd.DataChanged = true;
            this.lbl_OvrUnd.DataField = "";
            this.lbl_OvrUnd.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_OvrUnd.HasChangeHistory = false;
            this.lbl_OvrUnd.HasSecurity = false;
            this.lbl_OvrUnd.HideCaret = false;
            this.lbl_OvrUnd.IsGridTextBox = false;
            this.lbl_OvrUnd.KillF7Default = false;
            this.lbl_OvrUnd.Location = new System.Drawing.Point(491, 18);
            this.lbl_OvrUnd.MaximumSize = new System.Drawing.Size(125, 23);
            this.lbl_OvrUnd.MaxLength = 0;
            this.lbl_OvrUnd.MinimumSize = new System.Drawing.Size(70, 23);
            this.lbl_OvrUnd.Name = "lbl_OvrUnd";
            this.lbl_OvrUnd.ReadOnly = true;
            this.lbl_OvrUnd.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_OvrUnd.SelectTextOnEnter = true;
            this.lbl_OvrUnd.Size = new System.Drawing.Size(92, 23);
            this.lbl_OvrUnd.SuppressMessages = false;
            this.lbl_OvrUnd.SuppressSelectOnFocus = false;
            this.lbl_OvrUnd.TabIndex = 30;
            this.lbl_OvrUnd.TabStop = false;
            this.lbl_OvrUnd.Tag = "ND";
            this.lbl_OvrUnd.Text = "Over/Under";
            this.lbl_OvrUnd.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_OvrUnd.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_CstCmp
            // 
            this.lbl_CstCmp.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_CstCmp.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_CstCmp.DataChanged = true;
            this.lbl_CstCmp.DataField = "";
            this.lbl_CstCmp.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_CstCmp.HasChangeHistory = false;
            this.lbl_CstCmp.HasSecurity = false;
            this.lbl_CstCmp.HideCaret = false;
            this.lbl_CstCmp.IsGridTextBox = false;
            this.lbl_CstCmp.KillF7Default = false;
            this.lbl_CstCmp.Location = new System.Drawing.Point(395, 18);
            this.lbl_CstCmp.MaximumSize = new System.Drawing.Size(125, 23);
            this.lbl_CstCmp.MaxLength = 0;
            this.lbl_CstCmp.MinimumSize = new System.Drawing.Size(70, 23);
            this.lbl_CstCmp.Name = "lbl_CstCmp";
            this.lbl_CstCmp.ReadOnly = true;
            this.lbl_CstCmp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_CstCmp.SelectTextOnEnter = true;
            this.lbl_CstCmp.Size = new System.Drawing.Size(92, 23);
            this.lbl_CstCmp.SuppressMessages = false;
            this.lbl_CstCmp.SuppressSelectOnFocus = false;
            this.lbl_CstCmp.TabIndex = 29;
            this.lbl_CstCmp.TabStop = false;
            this.lbl_CstCmp.Tag = "ND";
            this.lbl_CstCmp.Text = "Cost/Complete";
            this.lbl_CstCmp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_CstCmp.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_ActCmp
            // 
            this.lbl_ActCmp.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_ActCmp.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_ActCmp.DataChanged = true;
            this.lbl_ActCmp.DataField = "";
            this.lbl_ActCmp.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_ActCmp.HasChangeHistory = false;
            this.lbl_ActCmp.HasSecurity = false;
            this.lbl_ActCmp.HideCaret = false;
            this.lbl_ActCmp.IsGridTextBox = false;
            this.lbl_ActCmp.KillF7Default = false;
            this.lbl_ActCmp.Location = new System.Drawing.Point(299, 18);
            this.lbl_ActCmp.MaximumSize = new System.Drawing.Size(125, 23);
            this.lbl_ActCmp.MaxLength = 0;
            this.lbl_ActCmp.MinimumSize = new System.Drawing.Size(70, 23);
            this.lbl_ActCmp.Name = "lbl_ActCmp";
            this.lbl_ActCmp.ReadOnly = true;
            this.lbl_ActCmp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_ActCmp.SelectTextOnEnter = true;
            this.lbl_ActCmp.Size = new System.Drawing.Size(92, 23);
            this.lbl_ActCmp.SuppressMessages = false;
            this.lbl_ActCmp.SuppressSelectOnFocus = false;
            this.lbl_ActCmp.TabIndex = 28;
            this.lbl_ActCmp.TabStop = false;
            this.lbl_ActCmp.Tag = "ND";
            this.lbl_ActCmp.Text = "Act/Comp";
            this.lbl_ActCmp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_ActCmp.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_PrcntCmp
            // 
            this.lbl_PrcntCmp.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_PrcntCmp.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_PrcntCmp.DataChanged = true;
            this.lbl_PrcntCmp.DataField = "";
            this.lbl_PrcntCmp.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_PrcntCmp.HasChangeHistory = false;
            this.lbl_PrcntCmp.HasSecurity = false;
            this.lbl_PrcntCmp.HideCaret = false;
            this.lbl_PrcntCmp.IsGridTextBox = false;
            this.lbl_PrcntCmp.KillF7Default = false;
            this.lbl_PrcntCmp.Location = new System.Drawing.Point(203, 18);
            this.lbl_PrcntCmp.MaximumSize = new System.Drawing.Size(125, 23);
            this.lbl_PrcntCmp.MaxLength = 0;
            this.lbl_PrcntCmp.MinimumSize = new System.Drawing.Size(70, 23);
            this.lbl_PrcntCmp.Name = "lbl_PrcntCmp";
            this.lbl_PrcntCmp.ReadOnly = true;
            this.lbl_PrcntCmp.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_PrcntCmp.SelectTextOnEnter = true;
            this.lbl_PrcntCmp.Size = new System.Drawing.Size(92, 23);
            this.lbl_PrcntCmp.SuppressMessages = false;
            this.lbl_PrcntCmp.SuppressSelectOnFocus = false;
            this.lbl_PrcntCmp.TabIndex = 27;
            this.lbl_PrcntCmp.TabStop = false;
            this.lbl_PrcntCmp.Tag = "ND";
            this.lbl_PrcntCmp.Text = "% Comp";
            this.lbl_PrcntCmp.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_PrcntCmp.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_CostDte
            // 
            this.lbl_CostDte.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_CostDte.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_CostDte.DataChanged = true;
            this.lbl_CostDte.DataField = "";
            this.lbl_CostDte.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_CostDte.HasChangeHistory = false;
            this.lbl_CostDte.HasSecurity = false;
            this.lbl_CostDte.HideCaret = false;
            this.lbl_CostDte.IsGridTextBox = false;
            this.lbl_CostDte.KillF7Default = false;
            this.lbl_CostDte.Location = new System.Drawing.Point(107, 18);
            this.lbl_CostDte.MaximumSize = new System.Drawing.Size(125, 23);
            this.lbl_CostDte.MaxLength = 0;
            this.lbl_CostDte.MinimumSize = new System.Drawing.Size(70, 23);
            this.lbl_CostDte.Name = "lbl_CostDte";
            this.lbl_CostDte.ReadOnly = true;
            this.lbl_CostDte.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_CostDte.SelectTextOnEnter = true;
            this.lbl_CostDte.Size = new System.Drawing.Size(92, 23);
            this.lbl_CostDte.SuppressMessages = false;
            this.lbl_CostDte.SuppressSelectOnFocus = false;
            this.lbl_CostDte.TabIndex = 26;
            this.lbl_CostDte.TabStop = false;
            this.lbl_CostDte.Tag = "ND";
            this.lbl_CostDte.Text = "Cost/Date";
            this.lbl_CostDte.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_CostDte.UnderlineColor = System.Drawing.Color.Red;
            // 
            // lbl_Budget
            // 
            this.lbl_Budget.BackColor = System.Drawing.SystemColors.Window;
            this.lbl_Budget.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.lbl_Budget.DataChanged = true;
            this.lbl_Budget.DataField = "";
            this.lbl_Budget.ForeColor = System.Drawing.SystemColors.WindowText;
            this.lbl_Budget.HasChangeHistory = false;
            this.lbl_Budget.HasSecurity = false;
            this.lbl_Budget.HideCaret = false;
            this.lbl_Budget.IsGridTextBox = false;
            this.lbl_Budget.KillF7Default = false;
            this.lbl_Budget.Location = new System.Drawing.Point(11, 18);
            this.lbl_Budget.MaximumSize = new System.Drawing.Size(125, 23);
            this.lbl_Budget.MaxLength = 0;
            this.lbl_Budget.MinimumSize = new System.Drawing.Size(70, 23);
            this.lbl_Budget.Name = "lbl_Budget";
            this.lbl_Budget.ReadOnly = true;
            this.lbl_Budget.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.lbl_Budget.SelectTextOnEnter = true;
            this.lbl_Budget.Size = new System.Drawing.Size(92, 23);
            this.lbl_Budget.SuppressMessages = false;
            this.lbl_Budget.SuppressSelectOnFocus = false;
            this.lbl_Budget.TabIndex = 25;
            this.lbl_Budget.TabStop = false;
            this.lbl_Budget.Tag = "ND";
            this.lbl_Budget.Text = "Budget";
            this.lbl_Budget.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lbl_Budget.UnderlineColor = System.Drawing.Color.Red;
            // 
            // _Text1_30
            // 
            this._Text1_30.AcceptsReturn = true;
            this._Text1_30.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_30.DataChanged = true;
            this._Text1_30.DataField = "cstcmp.usrnme";
            this._Text1_30.Enabled = false;
            this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_30.HasChangeHistory = false;
            this._Text1_30.HasSecurity = false;
            this._Text1_30.HideCaret = false;
            this._Text1_30.IsGridTextBox = false;
            this._Text1_30.KillF7Default = false;
            this._Text1_30.Location = new System.Drawing.Point(299, 48);
            this._Text1_30.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_30.MaxLength = 0;
            this._Text1_30.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_30.Name = "_Text1_30";
            this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_30.SelectTextOnEnter = true;
            this._Text1_30.Size = new System.Drawing.Size(125, 23);
            this._Text1_30.SuppressMessages = false;
            this._Text1_30.SuppressSelectOnFocus = false;
            this._Text1_30.TabIndex = 23;
            this._Text1_30.TabStop = false;
            this._Text1_30.Tag = "ND";
            this._Text1_30.Text = "User Name";
            this._Text1_30.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_30.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_30.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_28
            // 
            this._Text1_28.AcceptsReturn = true;
            this._Text1_28.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_28.DataChanged = true;
            this._Text1_28.DataField = "cstcmp.edtdte";
            this._Text1_28.Enabled = false;
            this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_28.HasChangeHistory = false;
            this._Text1_28.HasSecurity = false;
            this._Text1_28.HideCaret = false;
            this._Text1_28.IsGridTextBox = false;
            this._Text1_28.KillF7Default = false;
            this._Text1_28.Location = new System.Drawing.Point(107, 48);
            this._Text1_28.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_28.MaxLength = 0;
            this._Text1_28.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_28.Name = "_Text1_28";
            this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_28.SelectTextOnEnter = true;
            this._Text1_28.Size = new System.Drawing.Size(125, 23);
            this._Text1_28.SuppressMessages = false;
            this._Text1_28.SuppressSelectOnFocus = false;
            this._Text1_28.TabIndex = 21;
            this._Text1_28.TabStop = false;
            this._Text1_28.Tag = "ND";
            this._Text1_28.Text = "Edited";
            this._Text1_28.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_28.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_28.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Label1_9
            // 
            this._Label1_9.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_9.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_9.Location = new System.Drawing.Point(194, 51);
            this._Label1_9.Name = "_Label1_9";
            this._Label1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_9.Size = new System.Drawing.Size(100, 15);
            this._Label1_9.TabIndex = 24;
            this._Label1_9.Text = "User";
            this._Label1_9.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_7
            // 
            this._Label1_7.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_7.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_7.Location = new System.Drawing.Point(51, 50);
            this._Label1_7.Name = "_Label1_7";
            this._Label1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_7.Size = new System.Drawing.Size(53, 15);
            this._Label1_7.TabIndex = 22;
            this._Label1_7.Text = "Edited";
            this._Label1_7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_0
            // 
            this._Label1_0.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_0.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_0.Location = new System.Drawing.Point(14, 1);
            this._Label1_0.Name = "_Label1_0";
            this._Label1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_0.Size = new System.Drawing.Size(92, 15);
            this._Label1_0.TabIndex = 11;
            this._Label1_0.Text = "Budget";
            this._Label1_0.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_1
            // 
            this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_1.Location = new System.Drawing.Point(110, 1);
            this._Label1_1.Name = "_Label1_1";
            this._Label1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_1.Size = new System.Drawing.Size(92, 15);
            this._Label1_1.TabIndex = 10;
            this._Label1_1.Text = "Cost to Date";
            this._Label1_1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_2
            // 
            this._Label1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_2.Location = new System.Drawing.Point(206, 1);
            this._Label1_2.Name = "_Label1_2";
            this._Label1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_2.Size = new System.Drawing.Size(92, 15);
            this._Label1_2.TabIndex = 9;
            this._Label1_2.Text = "% Comp";
            this._Label1_2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_3
            // 
            this._Label1_3.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_3.Location = new System.Drawing.Point(302, 1);
            this._Label1_3.Name = "_Label1_3";
            this._Label1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_3.Size = new System.Drawing.Size(92, 15);
            this._Label1_3.TabIndex = 8;
            this._Label1_3.Text = "% Actual";
            this._Label1_3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_4
            // 
            this._Label1_4.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_4.Location = new System.Drawing.Point(398, 1);
            this._Label1_4.Name = "_Label1_4";
            this._Label1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_4.Size = new System.Drawing.Size(92, 15);
            this._Label1_4.TabIndex = 7;
            this._Label1_4.Text = "Cost to Comp";
            this._Label1_4.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // _Label1_6
            // 
            this._Label1_6.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_6.Cursor = System.Windows.Forms.Cursors.Default;
            this._Label1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Label1_6.Location = new System.Drawing.Point(494, 1);
            this._Label1_6.Name = "_Label1_6";
            this._Label1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Label1_6.Size = new System.Drawing.Size(92, 15);
            this._Label1_6.TabIndex = 6;
            this._Label1_6.Text = "Over/(Under)";
            this._Label1_6.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // Grid1
            // 
            this.Grid1.AllowBigSelection = false;
            this.Grid1.AllowColumnAccessToHiddenRows = false;
            this.Grid1.AllowUserToResizeColumns = true;
            this.Grid1.AllowUserToResizeRows = false;
            this.Grid1.AlternateGridColors = true;
            this.Grid1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | (System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right))));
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
            this.Grid1.CursorDirection = ((short)(0));
            this.Grid1.FillRepeat = true;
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
            this.Grid1.Location = new System.Drawing.Point(0, 120);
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
            this.Grid1.RowHeightMin = ((short)(0));
            this.Grid1.Rows = 21;
            this.Grid1.RowSel = 1;
            this.Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.Grid1.ScrollTrack = false;
            this.Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.Grid1.Shortcut = false;
            this.Grid1.Size = new System.Drawing.Size(884, 207);
            this.Grid1.SortColumn = ((short)(0));
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 6;
            this.Grid1.Tag = "cscpln";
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
            // CmpCombo
            // 
            this.CmpCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.CmpCombo.BackColor = System.Drawing.SystemColors.Window;
            this.CmpCombo.Cursor = System.Windows.Forms.Cursors.Default;
            this.CmpCombo.DataChanged = false;
            this.CmpCombo.DataField = "cscpln.phsnum";
            this.CmpCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmpCombo.DropDownStyleIsDropDown = false;
            this.CmpCombo.Enabled = false;
            this.CmpCombo.ForeColor = System.Drawing.SystemColors.WindowText;
            this.CmpCombo.HasChangeHistory = false;
            this.CmpCombo.HasSecurity = false;
            this.CmpCombo.Location = new System.Drawing.Point(86, 60);
            this.CmpCombo.MaximumSize = new System.Drawing.Size(450, 0);
            this.CmpCombo.MinimumSize = new System.Drawing.Size(250, 0);
            this.CmpCombo.Name = "CmpCombo";
            this.CmpCombo.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.CmpCombo.Size = new System.Drawing.Size(350, 23);
            this.CmpCombo.TabIndex = 1;
            this.CmpCombo.Tag = "";
            this.CmpCombo.SelectedIndexChanged += new System.EventHandler(this.CmpCombo_SelectedIndexChanged);
            this.CmpCombo.Click += new System.EventHandler(this.CmpCombo_Click);
            this.CmpCombo.Enter += new System.EventHandler(this.CmpCombo_Enter);
            this.CmpCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CmpCombo_KeyDown);
            this.CmpCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CmpCombo_KeyPress);
            // 
            // _Text1_33
            // 
            this._Text1_33.AcceptsReturn = true;
            this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_33.DataChanged = true;
            this._Text1_33.DataField = "cstcmp.ntetxt";
            this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_33.HasChangeHistory = false;
            this._Text1_33.HasSecurity = false;
            this._Text1_33.HideCaret = false;
            this._Text1_33.IsGridTextBox = false;
            this._Text1_33.KillF7Default = false;
            this._Text1_33.Location = new System.Drawing.Point(3, 66);
            this._Text1_33.MaxLength = 0;
            this._Text1_33.Multiline = true;
            this._Text1_33.Name = "_Text1_33";
            this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_33.SelectTextOnEnter = true;
            this._Text1_33.Size = new System.Drawing.Size(28, 17);
            this._Text1_33.SuppressMessages = false;
            this._Text1_33.SuppressSelectOnFocus = false;
            this._Text1_33.TabIndex = 20;
            this._Text1_33.TabStop = false;
            this._Text1_33.Tag = "ND";
            this._Text1_33.Text = "Notes (Not visible)";
            this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_33.Visible = false;
            this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_1
            // 
            this._Text1_1.AcceptsReturn = true;
            this._Text1_1.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_1.DataChanged = true;
            this._Text1_1.DataField = "cstcmp.lbrbur";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(620, 91);
            this._Text1_1.MaxLength = 0;
            this._Text1_1.Name = "_Text1_1";
            this._Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_1.SelectTextOnEnter = true;
            this._Text1_1.Size = new System.Drawing.Size(100, 23);
            this._Text1_1.SuppressMessages = false;
            this._Text1_1.SuppressSelectOnFocus = false;
            this._Text1_1.TabIndex = 5;
            this._Text1_1.Tag = " ";
            this._Text1_1.Text = "Labor Burden";
            this._Text1_1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Check1_1
            // 
            this._Check1_1.AutoSize = true;
            this._Check1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_1.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_1.DataChanged = false;
            this._Check1_1.DataField = "cstcmp.opnchg";
            this._Check1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_1.HasChangeHistory = false;
            this._Check1_1.HasSecurity = false;
            this._Check1_1.Location = new System.Drawing.Point(242, 93);
            this._Check1_1.Name = "_Check1_1";
            this._Check1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_1.Size = new System.Drawing.Size(55, 19);
            this._Check1_1.TabIndex = 2;
            this._Check1_1.Tag = "ND";
            this._Check1_1.Text = "Open";
            this._Check1_1.UseVisualStyleBackColor = false;
            this._Check1_1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_1.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_1.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Check1_2
            // 
            this._Check1_2.AutoSize = true;
            this._Check1_2.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_2.DataChanged = false;
            this._Check1_2.DataField = "cstcmp.rvwchg";
            this._Check1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_2.HasChangeHistory = false;
            this._Check1_2.HasSecurity = false;
            this._Check1_2.Location = new System.Drawing.Point(303, 93);
            this._Check1_2.Name = "_Check1_2";
            this._Check1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_2.Size = new System.Drawing.Size(63, 19);
            this._Check1_2.TabIndex = 3;
            this._Check1_2.Tag = "ND";
            this._Check1_2.Text = "Review";
            this._Check1_2.UseVisualStyleBackColor = false;
            this._Check1_2.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_2.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_2.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Check1_3
            // 
            this._Check1_3.AutoSize = true;
            this._Check1_3.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_3.DataChanged = false;
            this._Check1_3.DataField = "cstcmp.dspchg";
            this._Check1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_3.HasChangeHistory = false;
            this._Check1_3.HasSecurity = false;
            this._Check1_3.Location = new System.Drawing.Point(371, 93);
            this._Check1_3.Name = "_Check1_3";
            this._Check1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_3.Size = new System.Drawing.Size(66, 19);
            this._Check1_3.TabIndex = 4;
            this._Check1_3.Tag = "ND";
            this._Check1_3.Text = "Dispute";
            this._Check1_3.UseVisualStyleBackColor = false;
            this._Check1_3.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            this._Check1_3.Click += new System.EventHandler(this.Check1_Click);
            this._Check1_3.Enter += new System.EventHandler(this.Check1_Enter);
            this._Check1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            this._Check1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.SystemColors.Control;
            this.label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.label2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label2.Location = new System.Drawing.Point(4, 94);
            this.label2.Name = "label2";
            this.label2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label2.Size = new System.Drawing.Size(227, 15);
            this.label2.TabIndex = 189;
            this.label2.Text = "Include change orders with status:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(628, 59);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 187;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // cmd_Update
            // 
            this.cmd_Update.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmd_Update.BackColor = System.Drawing.SystemColors.Control;
            this.cmd_Update.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmd_Update.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cmd_Update.Location = new System.Drawing.Point(695, 60);
            this.cmd_Update.Name = "cmd_Update";
            this.cmd_Update.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cmd_Update.Size = new System.Drawing.Size(175, 25);
            this.cmd_Update.TabIndex = 190;
            this.cmd_Update.Text = "Update Costs From Budget";
            this.cmd_Update.UseVisualStyleBackColor = true;
            this.cmd_Update.Click += new System.EventHandler(this.cmd_Update_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(228, 6);
            // 
            // Frm6_8_1
            // 
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.ScrollBar;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(884, 461);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this.cmd_Update);
            this.Controls.Add(this._Check1_3);
            this.Controls.Add(this._Check1_2);
            this.Controls.Add(this._Check1_1);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this.Frame_Total);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this.Grid1);
            this.Controls.Add(this._Btn_Find_0);
            this.Controls.Add(this.CmpCombo);
            this.Controls.Add(this._Text1_33);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Btn_Wnd_0);
            this.Controls.Add(this.MainMenu1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpContextID = 6062;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(4, 56);
            this.MinimumSize = new System.Drawing.Size(860, 400);
            this.Name = "Frm6_8_1";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm6_8_1";
            this.Text = "6-8-1 Cost to Complete";
            this.Activated += new System.EventHandler(this.Frm6_8_1_Activated);
            this.Closed += new System.EventHandler(this.Frm6_8_1_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm6_8_1_FormClosing);
            this.Load += new System.EventHandler(this.Frm6_8_1_Load);
            this.Shown += new System.EventHandler(this.Frm6_8_1_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm6_8_1_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm6_8_1_KeyPress);
            this.Resize += new System.EventHandler(this.Frm6_8_1_Resize);
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame_Total.ResumeLayout(false);
            this.Frame_Total.PerformLayout();
            this.pnlOptionButtons.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
