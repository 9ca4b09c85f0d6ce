using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;
using ZalriRix.MasterBuilder.UIManagement;

namespace ZalriRix.MasterBuilder.Forms.AR
{
    partial class Frm3_2
    {
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Frm3_2));
            StringFormat stringFormat13 = new StringFormat();
            StringFormat stringFormat = new StringFormat();
            StringFormat stringFormat8 = new StringFormat();
            StringFormat stringFormat18 = new StringFormat();
            this.ToolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this._Btn_Gtx_1 = new System.Windows.Forms.Button();
            this._Btn_Find_0 = new VbxPictureBox();
            this._Btn_View_4 = new System.Windows.Forms.Button();
            this._Btn_View_3 = new System.Windows.Forms.Button();
            this._Btn_View_2 = new System.Windows.Forms.Button();
            this._Btn_View_1 = new System.Windows.Forms.Button();
            this._Btn_Sht_0 = new System.Windows.Forms.Button();
            this._Btn_Wnd_0 = new System.Windows.Forms.Button();
            this.MainMenu1 = new System.Windows.Forms.MenuStrip();
            this.Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_SavePrint = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Recall = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Find = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Count = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep4 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_Print = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_FileSep = new System.Windows.Forms.ToolStripSeparator();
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
            this.Mnu_Image = new System.Windows.Forms.ToolStripMenuItem();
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
            this.Mnu_OverrideSalesTaxRates = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_OverrideSalesTaxAmount = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_OptSep = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_PayHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_TaxDtl = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ContractSummry = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_GoTrans = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewRelatedRecords = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_ViewEmailHistory = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_OptSep3 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_TMCosts = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_OptSep2 = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_ManfactDetails = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_HoldbackSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.Mnu_BillForHoldback = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Costs = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_JobCost = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Equipment = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            this.Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            this._Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            this.Text2 = new VbxTextBox();
            this.Grid1 = new MBGrid();
            this._Text1_6 = new VbxTextBox();
            this._Check1_3 = new VbxCheckBox();
            this._ConTyp_0 = new VbxComboBox();
            this._ConTyp_1 = new VbxComboBox();
            this._Text1_33 = new VbxTextBox();
            this.Frame_Total = new VbxPanel();
            this._Text1_22 = new VbxTextBox();
            this._Text1_19 = new VbxTextBox();
            this._Text1_23 = new VbxTextBox();
            this._Text1_20 = new VbxTextBox();
            this._Text1_13 = new VbxTextBox();
            this._Text1_21 = new VbxTextBox();
            this._Text1_26 = new VbxTextBox();
            this._Text1_24 = new VbxTextBox();
            this._Text1_32 = new VbxTextBox();
            this._Text1_27 = new VbxTextBox();
            this._Text1_25 = new VbxTextBox();
            this.label34 = new System.Windows.Forms.Label();
            this._Text1_34 = new VbxTextBox();
            this._Text1_28 = new VbxTextBox();
            this._Text1_30 = new VbxTextBox();
            this._Text1_35 = new VbxTextBox();
            this._Text1_31 = new VbxTextBox();
            this._Text1_14 = new VbxTextBox();
            this._Text1_0 = new VbxTextBox();
            this._Text1_18 = new VbxTextBox();
            this._Text1_17 = new VbxTextBox();
            this._Text1_12 = new VbxTextBox();
            this._Text1_11 = new VbxTextBox();
            this._Text1_10 = new VbxTextBox();
            this._Text1_7 = new VbxTextBox();
            this._Text1_8 = new VbxTextBox();
            this._Text1_3 = new VbxTextBox();
            this._Text1_9 = new VbxTextBox();
            this._Text1_2 = new VbxTextBox();
            this._Text1_1 = new VbxTextBox();
            this.StatusBar1 = new StatusStrip();
            this.StatuBar1 = new ToolStripStatusLabel();
            this.toolStripStatusLabel_GridSum = new ToolStripStatusLabel();
            this.pnlOptionButtons = new Panel();
            this._Text1_39 = new VbxTextBox();
            this._Text1_29 = new VbxTextBox();
            this.mbToolBar1 = new MBToolBar();
            this.Frame_Total_Canada = new VbxPanel();
            this._Text1_58 = new VbxTextBox();
            this._Text1_57 = new VbxTextBox();
            this._Text1_56 = new VbxTextBox();
            this._Text1_55 = new VbxTextBox();
            this._Text1_54 = new VbxTextBox();
            this._Text1_53 = new VbxTextBox();
            this._Text1_52 = new VbxTextBox();
            this._Text1_51 = new VbxTextBox();
            this._Text1_50 = new VbxTextBox();
            this._Text1_49 = new VbxTextBox();
            this._Text1_48 = new VbxTextBox();
            this._Text1_47 = new VbxTextBox();
            this._Text1_46 = new VbxTextBox();
            this._Text1_45 = new VbxTextBox();
            this._Text1_44 = new VbxTextBox();
            this._Text1_43 = new VbxTextBox();
            this._Text1_42 = new VbxTextBox();
            this._Text1_41 = new VbxTextBox();
            this.pnlFooter = new VbxPanel();
            this.ImportantNotes = new CodePort.Controls.AlertNotes();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).BeginInit();
            this.MainMenu1.SuspendLayout();
            this.Frame_Total.SuspendLayout();
            this.StatusBar1.SuspendLayout();
            this.pnlOptionButtons.SuspendLayout();
            this.Frame_Total_Canada.SuspendLayout();
            this.pnlFooter.SuspendLayout();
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
            this._Btn_Gtx_1.Location = new System.Drawing.Point(336, 257);
            this._Btn_Gtx_1.Name = "_Btn_Gtx_1";
            this._Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            this._Btn_Gtx_1.TabIndex = 78;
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
            this._Btn_Find_0.DrawMode = SageDataObject631.OLE.DrawMode.CopyPen;
            this._Btn_Find_0.DrawStyle = VbxPanel.DrawStyleConstants.Solid;
            this._Btn_Find_0.DrawWidth = 1;
            this._Btn_Find_0.FillColor = System.Drawing.Color.Empty;
            this._Btn_Find_0.FillStyle = VbxPanel.FillStyleConstants.Solid;
            this._Btn_Find_0.Location = new System.Drawing.Point(2, 57);
            this._Btn_Find_0.MouseIcon = null;
            this._Btn_Find_0.Name = "_Btn_Find_0";
            this._Btn_Find_0.Redraw = true;
            this._Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Find_0.Size = new System.Drawing.Size(4, 20);
            this._Btn_Find_0.TabIndex = 63;
            this._Btn_Find_0.TabStop = false;
            stringFormat13.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat13.FormatFlags = ((System.Drawing.StringFormatFlags)((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip));
            stringFormat13.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat13.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat13.Trimming = System.Drawing.StringTrimming.None;
            this._Btn_Find_0.TextWidthStringFormat = stringFormat13;
            this.ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
            this._Btn_Find_0.Visible = false;
            // 
            // _Btn_View_4
            // 
            this._Btn_View_4.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_4.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_4.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_4.Location = new System.Drawing.Point(357, 3);
            this._Btn_View_4.Name = "_Btn_View_4";
            this._Btn_View_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_4.Size = new System.Drawing.Size(125, 25);
            this._Btn_View_4.TabIndex = 62;
            this._Btn_View_4.TabStop = false;
            this._Btn_View_4.Tag = "NOTSECURE";
            this._Btn_View_4.Text = "Go to Transaction";
            this.ToolTip1.SetToolTip(this._Btn_View_4, "Displays the journal transaction");
            this._Btn_View_4.UseVisualStyleBackColor = true;
            this._Btn_View_4.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_3
            // 
            this._Btn_View_3.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_3.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_3.Location = new System.Drawing.Point(129, 3);
            this._Btn_View_3.Name = "_Btn_View_3";
            this._Btn_View_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_3.Size = new System.Drawing.Size(85, 25);
            this._Btn_View_3.TabIndex = 61;
            this._Btn_View_3.TabStop = false;
            this._Btn_View_3.Tag = "mscfld.32000b";
            this._Btn_View_3.Text = "Tax Detail";
            this.ToolTip1.SetToolTip(this._Btn_View_3, "Displays a sales tax recap");
            this._Btn_View_3.UseVisualStyleBackColor = true;
            this._Btn_View_3.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_2
            // 
            this._Btn_View_2.BackColor = System.Drawing.SystemColors.Control;
            this._Btn_View_2.Cursor = System.Windows.Forms.Cursors.Default;
            this._Btn_View_2.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Btn_View_2.Location = new System.Drawing.Point(218, 3);
            this._Btn_View_2.Name = "_Btn_View_2";
            this._Btn_View_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_View_2.Size = new System.Drawing.Size(135, 25);
            this._Btn_View_2.TabIndex = 20;
            this._Btn_View_2.TabStop = false;
            this._Btn_View_2.Tag = "mscfld.32000c";
            this._Btn_View_2.Text = "Contract Summary";
            this.ToolTip1.SetToolTip(this._Btn_View_2, "Displays a concise recap of the contract");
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
            this._Btn_View_1.Size = new System.Drawing.Size(120, 25);
            this._Btn_View_1.TabIndex = 19;
            this._Btn_View_1.TabStop = false;
            this._Btn_View_1.Tag = "mscfld.32000a";
            this._Btn_View_1.Text = "Payment History";
            this.ToolTip1.SetToolTip(this._Btn_View_1, "Displays a history of invoice payments");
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
            this._Btn_Sht_0.Image = global::ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
            this._Btn_Sht_0.Location = new System.Drawing.Point(48, 57);
            this._Btn_Sht_0.Name = "_Btn_Sht_0";
            this._Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Sht_0.TabIndex = 27;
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
            this._Btn_Wnd_0.Location = new System.Drawing.Point(12, 57);
            this._Btn_Wnd_0.Name = "_Btn_Wnd_0";
            this._Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            this._Btn_Wnd_0.TabIndex = 26;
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
            this.Mnu_Costs,
            this.Mnu_Help,
            this.Mnu_PopUp});
            this.MainMenu1.Location = new System.Drawing.Point(0, 0);
            this.MainMenu1.Name = "MainMenu1";
            this.MainMenu1.Size = new System.Drawing.Size(934, 24);
            this.MainMenu1.TabIndex = 81;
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
            this.Mnu_FileSep4,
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
            this.Mnu_New.Size = new System.Drawing.Size(228, 22);
            this.Mnu_New.Text = "&New";
            this.Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            // 
            // Mnu_Save
            // 
            this.Mnu_Save.Name = "Mnu_Save";
            this.Mnu_Save.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.Mnu_Save.Size = new System.Drawing.Size(228, 22);
            this.Mnu_Save.Text = "&Save";
            this.Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // Mnu_SavePrint
            // 
            this.Mnu_SavePrint.Name = "Mnu_SavePrint";
            this.Mnu_SavePrint.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.Mnu_SavePrint.Size = new System.Drawing.Size(228, 22);
            this.Mnu_SavePrint.Text = "Save &And Print";
            this.Mnu_SavePrint.Click += new System.EventHandler(this.Mnu_SavePrint_Click);
            // 
            // Mnu_Recall
            // 
            this.Mnu_Recall.Name = "Mnu_Recall";
            this.Mnu_Recall.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.R)));
            this.Mnu_Recall.Size = new System.Drawing.Size(228, 22);
            this.Mnu_Recall.Text = "&Recall";
            this.Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
            // 
            // Mnu_FileSep2
            // 
            this.Mnu_FileSep2.Name = "Mnu_FileSep2";
            this.Mnu_FileSep2.Size = new System.Drawing.Size(225, 6);
            // 
            // Mnu_Find
            // 
            this.Mnu_Find.Name = "Mnu_Find";
            this.Mnu_Find.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.Mnu_Find.Size = new System.Drawing.Size(228, 22);
            this.Mnu_Find.Text = "&Find";
            this.Mnu_Find.Click += new System.EventHandler(this.Mnu_Find_Click);
            // 
            // Mnu_Count
            // 
            this.Mnu_Count.Name = "Mnu_Count";
            this.Mnu_Count.Size = new System.Drawing.Size(228, 22);
            this.Mnu_Count.Text = "&Count";
            this.Mnu_Count.Click += new System.EventHandler(this.Mnu_Count_Click);
            // 
            // Mnu_FileSep4
            // 
            this.Mnu_FileSep4.Name = "Mnu_FileSep4";
            this.Mnu_FileSep4.Size = new System.Drawing.Size(225, 6);
            // 
            // Mnu_Print
            // 
            this.Mnu_Print.Name = "Mnu_Print";
            this.Mnu_Print.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.Mnu_Print.Size = new System.Drawing.Size(228, 22);
            this.Mnu_Print.Text = "&Print";
            this.Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
            // 
            // Mnu_FileSep
            // 
            this.Mnu_FileSep.Name = "Mnu_FileSep";
            this.Mnu_FileSep.Size = new System.Drawing.Size(225, 6);
            // 
            // Mnu_SaveTmpl
            // 
            this.Mnu_SaveTmpl.Name = "Mnu_SaveTmpl";
            this.Mnu_SaveTmpl.Size = new System.Drawing.Size(228, 22);
            this.Mnu_SaveTmpl.Text = "Save As &Template";
            this.Mnu_SaveTmpl.Click += new System.EventHandler(this.Mnu_SaveTmpl_Click);
            // 
            // Mnu_Template
            // 
            this.Mnu_Template.Name = "Mnu_Template";
            this.Mnu_Template.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
            this.Mnu_Template.Size = new System.Drawing.Size(228, 22);
            this.Mnu_Template.Text = "&Load/DeleteTemplate";
            this.Mnu_Template.Click += new System.EventHandler(this.Mnu_Template_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(225, 6);
            // 
            // Mnu_Exit
            // 
            this.Mnu_Exit.Name = "Mnu_Exit";
            this.Mnu_Exit.Size = new System.Drawing.Size(228, 22);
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
            this.Mnu_Image,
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
            this.Mnu_Delete.Size = new System.Drawing.Size(183, 22);
            this.Mnu_Delete.Text = "&Void Invoice";
            this.Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
            // 
            // Mnu_Copy
            // 
            this.Mnu_Copy.Name = "Mnu_Copy";
            this.Mnu_Copy.Size = new System.Drawing.Size(183, 22);
            this.Mnu_Copy.Text = "&Copy Invoice";
            this.Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
            // 
            // Mnu_Paste
            // 
            this.Mnu_Paste.Name = "Mnu_Paste";
            this.Mnu_Paste.Size = new System.Drawing.Size(183, 22);
            this.Mnu_Paste.Text = "&Paste Invoice";
            this.Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
            // 
            // Mnu_EditSep
            // 
            this.Mnu_EditSep.Name = "Mnu_EditSep";
            this.Mnu_EditSep.Size = new System.Drawing.Size(180, 6);
            // 
            // Mnu_UserDefinedFields
            // 
            this.Mnu_UserDefinedFields.Name = "Mnu_UserDefinedFields";
            this.Mnu_UserDefinedFields.Size = new System.Drawing.Size(183, 22);
            this.Mnu_UserDefinedFields.Text = "Custom &Fields";
            this.Mnu_UserDefinedFields.Click += new System.EventHandler(this.Mnu_UserDefinedFields_Click);
            // 
            // Mnu_Notes
            // 
            this.Mnu_Notes.Name = "Mnu_Notes";
            this.Mnu_Notes.Size = new System.Drawing.Size(183, 22);
            this.Mnu_Notes.Text = "Invoice &Notes";
            this.Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_Attachments
            // 
            this.Mnu_Attachments.Name = "Mnu_Attachments";
            this.Mnu_Attachments.Size = new System.Drawing.Size(183, 22);
            this.Mnu_Attachments.Text = "&Attachments";
            this.Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
            // 
            // Mnu_Image
            // 
            this.Mnu_Image.Name = "Mnu_Image";
            this.Mnu_Image.Size = new System.Drawing.Size(183, 22);
            this.Mnu_Image.Text = "&Image";
            this.Mnu_Image.Click += new System.EventHandler(this.Mnu_Image_Click);
            // 
            // Mnu_EditSep2
            // 
            this.Mnu_EditSep2.Name = "Mnu_EditSep2";
            this.Mnu_EditSep2.Size = new System.Drawing.Size(180, 6);
            // 
            // Mnu_Period
            // 
            this.Mnu_Period.Name = "Mnu_Period";
            this.Mnu_Period.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.Mnu_Period.Size = new System.Drawing.Size(183, 22);
            this.Mnu_Period.Text = "P&eriod";
            this.Mnu_Period.Click += new System.EventHandler(this.Mnu_Period_Click);
            // 
            // Mnu_Undo
            // 
            this.Mnu_Undo.Name = "Mnu_Undo";
            this.Mnu_Undo.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
            this.Mnu_Undo.Size = new System.Drawing.Size(183, 22);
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
            this.Mnu_OverrideSalesTaxRates,
            this.Mnu_OverrideSalesTaxAmount,
            this.Mnu_OptSep,
            this.Mnu_PayHistory,
            this.Mnu_TaxDtl,
            this.Mnu_ContractSummry,
            this.Mnu_GoTrans,
            this.toolStripSeparator3,
            this.Mnu_ViewRelatedRecords,
            this.Mnu_ViewEmailHistory,
            this.Mnu_OptSep3,
            this.Mnu_TMCosts,
            this.Mnu_OptSep2,
            this.Mnu_ManfactDetails,
            this.Mnu_HoldbackSeparator,
            this.Mnu_BillForHoldback});
            this.Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Mnu_Options.Name = "Mnu_Options";
            this.Mnu_Options.Size = new System.Drawing.Size(61, 20);
            this.Mnu_Options.Text = "&Options";
            // 
            // Mnu_Calculate
            // 
            this.Mnu_Calculate.Name = "Mnu_Calculate";
            this.Mnu_Calculate.Size = new System.Drawing.Size(236, 22);
            this.Mnu_Calculate.Tag = "NOTSECURE";
            this.Mnu_Calculate.Text = "&Calculate";
            this.Mnu_Calculate.Click += new System.EventHandler(this.Mnu_Calculate_Click);
            // 
            // Mnu_OverrideSalesTaxRates
            // 
            this.Mnu_OverrideSalesTaxRates.Name = "Mnu_OverrideSalesTaxRates";
            this.Mnu_OverrideSalesTaxRates.Size = new System.Drawing.Size(236, 22);
            this.Mnu_OverrideSalesTaxRates.Tag = "mscfld.32000e";
            this.Mnu_OverrideSalesTaxRates.Text = "&Override Sales Tax Rates";
            this.Mnu_OverrideSalesTaxRates.Click += new System.EventHandler(this.Mnu_OverrideSalesTaxRates_Click);
            // 
            // Mnu_OverrideSalesTaxAmount
            // 
            this.Mnu_OverrideSalesTaxAmount.Name = "Mnu_OverrideSalesTaxAmount";
            this.Mnu_OverrideSalesTaxAmount.Size = new System.Drawing.Size(236, 22);
            this.Mnu_OverrideSalesTaxAmount.Tag = "mscfld.32000f";
            this.Mnu_OverrideSalesTaxAmount.Text = "Override Sales Tax &Amount ";
            this.Mnu_OverrideSalesTaxAmount.Click += new System.EventHandler(this.Mnu_OverrideSalesTaxAmount_Click);
            // 
            // Mnu_OptSep
            // 
            this.Mnu_OptSep.Name = "Mnu_OptSep";
            this.Mnu_OptSep.Size = new System.Drawing.Size(233, 6);
            // 
            // Mnu_PayHistory
            // 
            this.Mnu_PayHistory.Name = "Mnu_PayHistory";
            this.Mnu_PayHistory.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F1)));
            this.Mnu_PayHistory.Size = new System.Drawing.Size(236, 22);
            this.Mnu_PayHistory.Tag = "mscfld.32000a";
            this.Mnu_PayHistory.Text = "&Payment History";
            this.Mnu_PayHistory.Click += new System.EventHandler(this.Mnu_PayHistory_Click);
            // 
            // Mnu_TaxDtl
            // 
            this.Mnu_TaxDtl.Name = "Mnu_TaxDtl";
            this.Mnu_TaxDtl.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F2)));
            this.Mnu_TaxDtl.Size = new System.Drawing.Size(236, 22);
            this.Mnu_TaxDtl.Tag = "mscfld.32000b";
            this.Mnu_TaxDtl.Text = "&Tax Detail";
            this.Mnu_TaxDtl.Click += new System.EventHandler(this.Mnu_TaxDtl_Click);
            // 
            // Mnu_ContractSummry
            // 
            this.Mnu_ContractSummry.Name = "Mnu_ContractSummry";
            this.Mnu_ContractSummry.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F3)));
            this.Mnu_ContractSummry.Size = new System.Drawing.Size(236, 22);
            this.Mnu_ContractSummry.Tag = "mscfld.32000c";
            this.Mnu_ContractSummry.Text = "Contract &Summary";
            this.Mnu_ContractSummry.Click += new System.EventHandler(this.Mnu_ContractSummry_Click);
            // 
            // Mnu_GoTrans
            // 
            this.Mnu_GoTrans.Name = "Mnu_GoTrans";
            this.Mnu_GoTrans.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4)));
            this.Mnu_GoTrans.Size = new System.Drawing.Size(236, 22);
            this.Mnu_GoTrans.Tag = "NOTSECURE";
            this.Mnu_GoTrans.Text = "&Go to Transaction";
            this.Mnu_GoTrans.Click += new System.EventHandler(this.Mnu_GoTrans_Click);
            // 
            // Mnu_ViewRelatedRecords
            // 
            this.Mnu_ViewRelatedRecords.Name = "Mnu_ViewRelatedRecords";
            this.Mnu_ViewRelatedRecords.Size = new System.Drawing.Size(236, 22);
            this.Mnu_ViewRelatedRecords.Tag = "mscfld.32000d";
            this.Mnu_ViewRelatedRecords.Text = "View &Related Records";
            this.Mnu_ViewRelatedRecords.Click += new System.EventHandler(this.Mnu_ViewRelatedRecords_Click);
            // 
            // Mnu_ViewEmailHistory
            // 
            this.Mnu_ViewEmailHistory.Name = "Mnu_ViewEmailHistory";
            this.Mnu_ViewEmailHistory.Size = new System.Drawing.Size(236, 22);
            this.Mnu_ViewEmailHistory.Tag = "mscfld.32000i";
            this.Mnu_ViewEmailHistory.Text = "Document Distribution &History";
            this.Mnu_ViewEmailHistory.Click += new System.EventHandler(this.Mnu_ViewEmailHistory_Click);
            // 
            // Mnu_OptSep3
            // 
            this.Mnu_OptSep3.Name = "Mnu_OptSep3";
            this.Mnu_OptSep3.Size = new System.Drawing.Size(233, 6);
            // 
            // Mnu_TMCosts
            // 
            this.Mnu_TMCosts.Name = "Mnu_TMCosts";
            this.Mnu_TMCosts.Size = new System.Drawing.Size(236, 22);
            this.Mnu_TMCosts.Tag = "mscfld.32000h";
            this.Mnu_TMCosts.Text = "T&&M &Job Costs";
            this.Mnu_TMCosts.Click += new System.EventHandler(this.Mnu_TMCosts_Click);
            // 
            // Mnu_OptSep2
            // 
            this.Mnu_OptSep2.Name = "Mnu_OptSep2";
            this.Mnu_OptSep2.Size = new System.Drawing.Size(233, 6);
            // 
            // Mnu_ManfactDetails
            // 
            this.Mnu_ManfactDetails.Name = "Mnu_ManfactDetails";
            this.Mnu_ManfactDetails.Size = new System.Drawing.Size(236, 22);
            this.Mnu_ManfactDetails.Tag = "NOTSECURE";
            this.Mnu_ManfactDetails.Text = "&Manufacturer Details";
            this.Mnu_ManfactDetails.Click += new System.EventHandler(this.Mnu_ManfactDetails_Click);
            // 
            // Mnu_HoldbackSeparator
            // 
            this.Mnu_HoldbackSeparator.Name = "Mnu_HoldbackSeparator";
            this.Mnu_HoldbackSeparator.Size = new System.Drawing.Size(233, 6);
            // 
            // Mnu_BillForHoldback
            // 
            this.Mnu_BillForHoldback.Name = "Mnu_BillForHoldback";
            this.Mnu_BillForHoldback.Size = new System.Drawing.Size(236, 22);
            this.Mnu_BillForHoldback.Tag = "mscfld.32000g";
            this.Mnu_BillForHoldback.Text = "Create &Holdback Billing";
            this.Mnu_BillForHoldback.Click += new System.EventHandler(this.Mnu_CreateHoldbackBilling_Click);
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
            this.Mnu_JobCost.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.J)));
            this.Mnu_JobCost.Size = new System.Drawing.Size(204, 22);
            this.Mnu_JobCost.Text = "&Job Costs";
            this.Mnu_JobCost.Click += new System.EventHandler(this.Mnu_JobCost_Click);
            // 
            // Mnu_Equipment
            // 
            this.Mnu_Equipment.Name = "Mnu_Equipment";
            this.Mnu_Equipment.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.E)));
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
            this._Mnu_Pop_0.Text = "Display Lookup Window";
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
            this.Text2.Location = new System.Drawing.Point(73, 257);
            this.Text2.MaxLength = 0;
            this.Text2.Name = "Text2";
            this.Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Text2.SelectTextOnEnter = true;
            this.Text2.Size = new System.Drawing.Size(216, 16);
            this.Text2.SuppressMessages = false;
            this.Text2.SuppressSelectOnFocus = false;
            this.Text2.TabIndex = 79;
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
            this.Grid1.Cols = 42;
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
            this.Grid1.CursorDirection = ZalriRix.MasterBuilder.UIManagement.MBGrid.CursorDirectionConstants.Right;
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
            this.Grid1.PictureType = MBGrid.PictureTypes.NormalBMP;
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
            this.Grid1.Size = new System.Drawing.Size(934, 212);
            this.Grid1.SortColumn = 0;
            this.Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            this.Grid1.SuppressEnterCell = false;
            this.Grid1.SuppressLeaveCell = false;
            this.Grid1.SupressDefault = false;
            this.Grid1.TabIndex = 16;
            this.Grid1.Tag = "arivln";
            this.Grid1.TextDefault = "";
            this.Grid1.TextDisplay = true;
            this.Grid1.TextOffset = 0;
            this.Grid1.TopRow = 1;
            this.Grid1.UserTag1 = "";
            this.Grid1.WordWrap = false;
            this.Grid1.ColResize += new MBGrid.ColResizeHandler(this.Grid1_ColResize);
            this.Grid1.DblClick += new MBGrid.DblClickHandler(this.Grid1_DblClick);
            this.Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Grid1_KeyDownEvent);
            this.Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Grid1_KeyPressEvent);
            this.Grid1.ColumnHeaderDblClick += new MBGrid.ColumnHeaderDblClickHandler(this.Grid1_ColumnHeaderDblClick);
            this.Grid1.Leave += new System.EventHandler(this.Grid1_Leave);
            this.Grid1.Enter += new System.EventHandler(this.Grid1_Enter);
            this.Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseDownEvent);
            this.Grid1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Grid1_MouseUp);
            this.Grid1.EnterCell += new MBGrid.EnterCellHandler(this.Grid1_EnterCell);
            this.Grid1.LeaveCell += new MBGrid.LeaveCellHandler(this.Grid1_LeaveCell);
            this.Grid1.RowColChange += new MBGrid.RowColChangeHandler(this.Grid1_RowColChange);
            this.Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.Grid1_Scroll);
            this.Grid1.LeaveCellSpecial += new MBGrid.LeaveCellSpecialHandler(this.Grid1_LeaveCellSpecial);
            this.Grid1.MultiCellSelectionChanged += new MBGrid.MultiCellSelectionChangedHandler(this.Grid1_MultiCellSelectionChanged);
            // 
            // _Text1_6
            // 
            this._Text1_6.AcceptsReturn = true;
            this._Text1_6.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_6.DataChanged = true;
            this._Text1_6.DataField = "acrinv.imgfle";
            this._Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_6.HasChangeHistory = false;
            this._Text1_6.HasSecurity = false;
            this._Text1_6.HideCaret = false;
            this._Text1_6.IsGridTextBox = false;
            this._Text1_6.KillF7Default = false;
            this._Text1_6.Location = new System.Drawing.Point(12, 129);
            this._Text1_6.MaxLength = 0;
            this._Text1_6.Name = "_Text1_6";
            this._Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_6.SelectTextOnEnter = true;
            this._Text1_6.Size = new System.Drawing.Size(51, 23);
            this._Text1_6.SuppressMessages = false;
            this._Text1_6.SuppressSelectOnFocus = false;
            this._Text1_6.TabIndex = 60;
            this._Text1_6.Tag = "ND";
            this._Text1_6.Text = "Images";
            this._Text1_6.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_6.Visible = false;
            this._Text1_6.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Check1_3
            // 
            this._Check1_3.AutoSize = true;
            this._Check1_3.BackColor = System.Drawing.SystemColors.Control;
            this._Check1_3.Cursor = System.Windows.Forms.Cursors.Default;
            this._Check1_3.DataChanged = false;
            this._Check1_3.DataField = "acrinv.hotlst";
            this._Check1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Check1_3.HasChangeHistory = false;
            this._Check1_3.HasSecurity = false;
            this._Check1_3.Location = new System.Drawing.Point(693, 170);
            this._Check1_3.Name = "_Check1_3";
            this._Check1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Check1_3.Size = new System.Drawing.Size(107, 19);
            this._Check1_3.TabIndex = 15;
            this._Check1_3.Tag = "";
            this._Check1_3.Text = "Project Hot List";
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
            this._ConTyp_0.DataField = "acrinv.invtyp";
            this._ConTyp_0.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ConTyp_0.DropDownStyleIsDropDown = false;
            this._ConTyp_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ConTyp_0.HasChangeHistory = false;
            this._ConTyp_0.HasSecurity = false;
            this._ConTyp_0.Location = new System.Drawing.Point(692, 87);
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
            this._ConTyp_1.DataField = "acrinv.status";
            this._ConTyp_1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._ConTyp_1.DropDownStyleIsDropDown = false;
            this._ConTyp_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._ConTyp_1.HasChangeHistory = false;
            this._ConTyp_1.HasSecurity = false;
            this._ConTyp_1.Location = new System.Drawing.Point(692, 60);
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
            // _Text1_33
            // 
            this._Text1_33.AcceptsReturn = true;
            this._Text1_33.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_33.DataChanged = true;
            this._Text1_33.DataField = "acrinv.ntetxt";
            this._Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_33.HasChangeHistory = false;
            this._Text1_33.HasSecurity = false;
            this._Text1_33.HideCaret = false;
            this._Text1_33.IsGridTextBox = false;
            this._Text1_33.KillF7Default = false;
            this._Text1_33.Location = new System.Drawing.Point(12, 112);
            this._Text1_33.MaxLength = 0;
            this._Text1_33.Multiline = true;
            this._Text1_33.Name = "_Text1_33";
            this._Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_33.SelectTextOnEnter = true;
            this._Text1_33.Size = new System.Drawing.Size(37, 17);
            this._Text1_33.SuppressMessages = false;
            this._Text1_33.SuppressSelectOnFocus = false;
            this._Text1_33.TabIndex = 58;
            this._Text1_33.Tag = "ND";
            this._Text1_33.Text = "Notes (Not visible)";
            this._Text1_33.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_33.Visible = false;
            this._Text1_33.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Frame_Total
            // 
            this.Frame_Total.BackColor = System.Drawing.SystemColors.Control;
            this.Frame_Total.Controls.Add(this._Text1_22);
            this.Frame_Total.Controls.Add(this._Text1_19);
            this.Frame_Total.Controls.Add(this._Text1_23);
            this.Frame_Total.Controls.Add(this._Text1_20);
            this.Frame_Total.Controls.Add(this._Text1_13);
            this.Frame_Total.Controls.Add(this._Text1_21);
            this.Frame_Total.Controls.Add(this._Text1_26);
            this.Frame_Total.Controls.Add(this._Text1_24);
            this.Frame_Total.Controls.Add(this._Text1_32);
            this.Frame_Total.Controls.Add(this._Text1_27);
            this.Frame_Total.Controls.Add(this._Text1_25);
            this.Frame_Total.CurrentX = 0;
            this.Frame_Total.CurrentY = 0;
            this.Frame_Total.Cursor = System.Windows.Forms.Cursors.Default;
            this.Frame_Total.DataField = "";
            this.Frame_Total.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.Frame_Total.DrawMode = SageDataObject631.OLE.DrawMode.CopyPen;
            this.Frame_Total.DrawStyle = VbxPanel.DrawStyleConstants.Solid;
            this.Frame_Total.DrawWidth = 1;
            this.Frame_Total.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame_Total.FillStyle = VbxPanel.FillStyleConstants.Solid;
            this.Frame_Total.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Frame_Total.Location = new System.Drawing.Point(0, 442);
            this.Frame_Total.MouseIcon = null;
            this.Frame_Total.Name = "Frame_Total";
            this.Frame_Total.PaintBackground = true;
            this.Frame_Total.Redraw = true;
            this.Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Frame_Total.Size = new System.Drawing.Size(934, 80);
            this.Frame_Total.TabIndex = 34;
            this.Frame_Total.Text = "Frame2";
            stringFormat.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat.FormatFlags = ((System.Drawing.StringFormatFlags)((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip));
            stringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat.Trimming = System.Drawing.StringTrimming.None;
            this.Frame_Total.TextWidthStringFormat = stringFormat;
            // 
            // _Text1_22
            // 
            this._Text1_22.AcceptsReturn = true;
            this._Text1_22.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_22.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_22.DataChanged = true;
            this._Text1_22.DataField = "acrinv.dsctkn";
            this._Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_22.HasChangeHistory = false;
            this._Text1_22.HasSecurity = false;
            this._Text1_22.HideCaret = false;
            this._Text1_22.IsGridTextBox = false;
            this._Text1_22.KillF7Default = false;
            this._Text1_22.Location = new System.Drawing.Point(82, 27);
            this._Text1_22.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_22.MaxLength = 0;
            this._Text1_22.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_22.Name = "_Text1_22";
            this._Text1_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_22.SelectTextOnEnter = true;
            this._Text1_22.Size = new System.Drawing.Size(100, 23);
            this._Text1_22.SuppressMessages = false;
            this._Text1_22.SuppressSelectOnFocus = false;
            this._Text1_22.TabIndex = 22;
            this._Text1_22.TabStop = false;
            this._Text1_22.Tag = "";
            this._Text1_22.Text = "Credit Taken";
            this._Text1_22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_22.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_22.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_22.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_22.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_22.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_19
            // 
            this._Text1_19.AcceptsReturn = true;
            this._Text1_19.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_19.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_19.DataChanged = true;
            this._Text1_19.DataField = "acrinv.dscavl";
            this._Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_19.HasChangeHistory = false;
            this._Text1_19.HasSecurity = false;
            this._Text1_19.HideCaret = false;
            this._Text1_19.IsGridTextBox = false;
            this._Text1_19.KillF7Default = false;
            this._Text1_19.Location = new System.Drawing.Point(82, 0);
            this._Text1_19.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_19.MaxLength = 0;
            this._Text1_19.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_19.Name = "_Text1_19";
            this._Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_19.SelectTextOnEnter = true;
            this._Text1_19.Size = new System.Drawing.Size(100, 23);
            this._Text1_19.SuppressMessages = false;
            this._Text1_19.SuppressSelectOnFocus = false;
            this._Text1_19.TabIndex = 17;
            this._Text1_19.Tag = "";
            this._Text1_19.Text = "Discount Available";
            this._Text1_19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_19.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_19.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_19.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_19.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_23
            // 
            this._Text1_23.AcceptsReturn = true;
            this._Text1_23.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_23.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_23.DataChanged = true;
            this._Text1_23.DataField = "acrinv.amtpad";
            this._Text1_23.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_23.HasChangeHistory = false;
            this._Text1_23.HasSecurity = false;
            this._Text1_23.HideCaret = false;
            this._Text1_23.IsGridTextBox = false;
            this._Text1_23.KillF7Default = false;
            this._Text1_23.Location = new System.Drawing.Point(262, 27);
            this._Text1_23.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_23.MaxLength = 0;
            this._Text1_23.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_23.Name = "_Text1_23";
            this._Text1_23.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_23.SelectTextOnEnter = true;
            this._Text1_23.Size = new System.Drawing.Size(100, 23);
            this._Text1_23.SuppressMessages = false;
            this._Text1_23.SuppressSelectOnFocus = false;
            this._Text1_23.TabIndex = 23;
            this._Text1_23.TabStop = false;
            this._Text1_23.Tag = "";
            this._Text1_23.Text = "Paid";
            this._Text1_23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_23.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_23.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_23.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_23.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_23.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_20
            // 
            this._Text1_20.AcceptsReturn = true;
            this._Text1_20.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_20.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_20.DataChanged = true;
            this._Text1_20.DataField = "acrinv.retain";
            this._Text1_20.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_20.HasChangeHistory = false;
            this._Text1_20.HasSecurity = false;
            this._Text1_20.HideCaret = false;
            this._Text1_20.IsGridTextBox = false;
            this._Text1_20.KillF7Default = false;
            this._Text1_20.Location = new System.Drawing.Point(262, 0);
            this._Text1_20.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_20.MaxLength = 0;
            this._Text1_20.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_20.Name = "_Text1_20";
            this._Text1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_20.SelectTextOnEnter = true;
            this._Text1_20.Size = new System.Drawing.Size(100, 23);
            this._Text1_20.SuppressMessages = false;
            this._Text1_20.SuppressSelectOnFocus = false;
            this._Text1_20.TabIndex = 18;
            this._Text1_20.Tag = "";
            this._Text1_20.Text = "Retention";
            this._Text1_20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_20.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_20.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_20.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_20.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_20.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_13
            // 
            this._Text1_13.AcceptsReturn = true;
            this._Text1_13.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_13.DataChanged = true;
            this._Text1_13.DataField = "acrinv.ttlpad";
            this._Text1_13.Enabled = false;
            this._Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_13.HasChangeHistory = false;
            this._Text1_13.HasSecurity = false;
            this._Text1_13.HideCaret = false;
            this._Text1_13.IsGridTextBox = false;
            this._Text1_13.KillF7Default = false;
            this._Text1_13.Location = new System.Drawing.Point(442, 27);
            this._Text1_13.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_13.MaxLength = 0;
            this._Text1_13.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_13.Name = "_Text1_13";
            this._Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_13.SelectTextOnEnter = true;
            this._Text1_13.Size = new System.Drawing.Size(100, 23);
            this._Text1_13.SuppressMessages = false;
            this._Text1_13.SuppressSelectOnFocus = false;
            this._Text1_13.TabIndex = 56;
            this._Text1_13.TabStop = false;
            this._Text1_13.Tag = "";
            this._Text1_13.Text = "Paid";
            this._Text1_13.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_13.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_13.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_13.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_13.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_21
            // 
            this._Text1_21.AcceptsReturn = true;
            this._Text1_21.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_21.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_21.DataChanged = true;
            this._Text1_21.DataField = "acrinv.slstax";
            this._Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_21.HasChangeHistory = false;
            this._Text1_21.HasSecurity = false;
            this._Text1_21.HideCaret = false;
            this._Text1_21.IsGridTextBox = false;
            this._Text1_21.KillF7Default = false;
            this._Text1_21.Location = new System.Drawing.Point(442, 0);
            this._Text1_21.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_21.MaxLength = 0;
            this._Text1_21.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_21.Name = "_Text1_21";
            this._Text1_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_21.SelectTextOnEnter = true;
            this._Text1_21.Size = new System.Drawing.Size(100, 23);
            this._Text1_21.SuppressMessages = false;
            this._Text1_21.SuppressSelectOnFocus = false;
            this._Text1_21.TabIndex = 21;
            this._Text1_21.TabStop = false;
            this._Text1_21.Tag = "";
            this._Text1_21.Text = "Sales Tax";
            this._Text1_21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_21.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_21.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_21.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_21.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_21.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_26
            // 
            this._Text1_26.AcceptsReturn = true;
            this._Text1_26.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_26.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_26.DataChanged = true;
            this._Text1_26.DataField = "acrinv.nontax";
            this._Text1_26.Enabled = false;
            this._Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_26.HasChangeHistory = false;
            this._Text1_26.HasSecurity = false;
            this._Text1_26.HideCaret = false;
            this._Text1_26.IsGridTextBox = false;
            this._Text1_26.KillF7Default = false;
            this._Text1_26.Location = new System.Drawing.Point(622, 27);
            this._Text1_26.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_26.MaxLength = 0;
            this._Text1_26.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_26.Name = "_Text1_26";
            this._Text1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_26.SelectTextOnEnter = true;
            this._Text1_26.Size = new System.Drawing.Size(100, 23);
            this._Text1_26.SuppressMessages = false;
            this._Text1_26.SuppressSelectOnFocus = false;
            this._Text1_26.TabIndex = 25;
            this._Text1_26.TabStop = false;
            this._Text1_26.Tag = "";
            this._Text1_26.Text = "Non-Taxable";
            this._Text1_26.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_26.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_26.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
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
            this._Text1_24.DataField = "acrinv.taxabl";
            this._Text1_24.Enabled = false;
            this._Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_24.HasChangeHistory = false;
            this._Text1_24.HasSecurity = false;
            this._Text1_24.HideCaret = false;
            this._Text1_24.IsGridTextBox = false;
            this._Text1_24.KillF7Default = false;
            this._Text1_24.Location = new System.Drawing.Point(622, 0);
            this._Text1_24.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_24.MaxLength = 0;
            this._Text1_24.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_24.Name = "_Text1_24";
            this._Text1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_24.SelectTextOnEnter = true;
            this._Text1_24.Size = new System.Drawing.Size(100, 23);
            this._Text1_24.SuppressMessages = false;
            this._Text1_24.SuppressSelectOnFocus = false;
            this._Text1_24.TabIndex = 43;
            this._Text1_24.TabStop = false;
            this._Text1_24.Tag = "";
            this._Text1_24.Text = "Taxable";
            this._Text1_24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_24.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_24.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_24.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_24.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_32
            // 
            this._Text1_32.AcceptsReturn = true;
            this._Text1_32.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_32.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_32.DataChanged = true;
            this._Text1_32.DataField = "acrinv.invnet";
            this._Text1_32.Enabled = false;
            this._Text1_32.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_32.HasChangeHistory = false;
            this._Text1_32.HasSecurity = false;
            this._Text1_32.HideCaret = false;
            this._Text1_32.IsGridTextBox = false;
            this._Text1_32.KillF7Default = false;
            this._Text1_32.Location = new System.Drawing.Point(820, 54);
            this._Text1_32.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_32.MaxLength = 0;
            this._Text1_32.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_32.Name = "_Text1_32";
            this._Text1_32.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_32.SelectTextOnEnter = true;
            this._Text1_32.Size = new System.Drawing.Size(100, 23);
            this._Text1_32.SuppressMessages = false;
            this._Text1_32.SuppressSelectOnFocus = false;
            this._Text1_32.TabIndex = 44;
            this._Text1_32.TabStop = false;
            this._Text1_32.Tag = "";
            this._Text1_32.Text = "Net Due";
            this._Text1_32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_32.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_32.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_32.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_32.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_32.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_32.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_27
            // 
            this._Text1_27.AcceptsReturn = true;
            this._Text1_27.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_27.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_27.DataChanged = true;
            this._Text1_27.DataField = "acrinv.invbal";
            this._Text1_27.Enabled = false;
            this._Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_27.HasChangeHistory = false;
            this._Text1_27.HasSecurity = false;
            this._Text1_27.HideCaret = false;
            this._Text1_27.IsGridTextBox = false;
            this._Text1_27.KillF7Default = false;
            this._Text1_27.Location = new System.Drawing.Point(820, 27);
            this._Text1_27.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_27.MaxLength = 0;
            this._Text1_27.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_27.Name = "_Text1_27";
            this._Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_27.SelectTextOnEnter = true;
            this._Text1_27.Size = new System.Drawing.Size(100, 23);
            this._Text1_27.SuppressMessages = false;
            this._Text1_27.SuppressSelectOnFocus = false;
            this._Text1_27.TabIndex = 45;
            this._Text1_27.TabStop = false;
            this._Text1_27.Tag = "";
            this._Text1_27.Text = "Balance";
            this._Text1_27.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_27.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_27.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_27.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_27.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_27.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_25
            // 
            this._Text1_25.AcceptsReturn = true;
            this._Text1_25.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_25.DataChanged = true;
            this._Text1_25.DataField = "acrinv.invttl";
            this._Text1_25.Enabled = false;
            this._Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_25.HasChangeHistory = false;
            this._Text1_25.HasSecurity = false;
            this._Text1_25.HideCaret = false;
            this._Text1_25.IsGridTextBox = false;
            this._Text1_25.KillF7Default = false;
            this._Text1_25.Location = new System.Drawing.Point(820, 0);
            this._Text1_25.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_25.MaxLength = 0;
            this._Text1_25.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_25.Name = "_Text1_25";
            this._Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_25.SelectTextOnEnter = true;
            this._Text1_25.Size = new System.Drawing.Size(100, 23);
            this._Text1_25.SuppressMessages = false;
            this._Text1_25.SuppressSelectOnFocus = false;
            this._Text1_25.TabIndex = 24;
            this._Text1_25.TabStop = false;
            this._Text1_25.Tag = "";
            this._Text1_25.Text = "Invoice Total";
            this._Text1_25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_25.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_25.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_25.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_25.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // label34
            // 
            this.label34.AutoSize = true;
            this.label34.ForeColor = System.Drawing.SystemColors.WindowText;
            this.label34.Location = new System.Drawing.Point(560, 4);
            this.label34.Name = "label34";
            this.label34.Size = new System.Drawing.Size(59, 15);
            this.label34.TabIndex = 65;
            this.label34.Text = "Edit Link#";
            // 
            // _Text1_34
            // 
            this._Text1_34.AcceptsReturn = true;
            this._Text1_34.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_34.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_34.DataChanged = true;
            this._Text1_34.DataField = "acrinv.vodrec";
            this._Text1_34.Enabled = false;
            this._Text1_34.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_34.HasChangeHistory = false;
            this._Text1_34.HasSecurity = false;
            this._Text1_34.HideCaret = false;
            this._Text1_34.IsGridTextBox = false;
            this._Text1_34.KillF7Default = false;
            this._Text1_34.Location = new System.Drawing.Point(622, 1);
            this._Text1_34.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_34.MaxLength = 0;
            this._Text1_34.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_34.Name = "_Text1_34";
            this._Text1_34.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_34.SelectTextOnEnter = true;
            this._Text1_34.Size = new System.Drawing.Size(100, 23);
            this._Text1_34.SuppressMessages = false;
            this._Text1_34.SuppressSelectOnFocus = false;
            this._Text1_34.TabIndex = 89;
            this._Text1_34.TabStop = false;
            this._Text1_34.Tag = "ND";
            this._Text1_34.Text = "VodRec";
            this._Text1_34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_34.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_34.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_34.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_34.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_34.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_34.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_28
            // 
            this._Text1_28.AcceptsReturn = true;
            this._Text1_28.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_28.DataChanged = true;
            this._Text1_28.DataField = "acrinv.entdte";
            this._Text1_28.Enabled = false;
            this._Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_28.HasChangeHistory = false;
            this._Text1_28.HasSecurity = false;
            this._Text1_28.HideCaret = false;
            this._Text1_28.IsGridTextBox = false;
            this._Text1_28.KillF7Default = false;
            this._Text1_28.Location = new System.Drawing.Point(82, 1);
            this._Text1_28.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_28.MaxLength = 0;
            this._Text1_28.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_28.Name = "_Text1_28";
            this._Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_28.SelectTextOnEnter = true;
            this._Text1_28.Size = new System.Drawing.Size(100, 23);
            this._Text1_28.SuppressMessages = false;
            this._Text1_28.SuppressSelectOnFocus = false;
            this._Text1_28.TabIndex = 86;
            this._Text1_28.TabStop = false;
            this._Text1_28.Tag = "";
            this._Text1_28.Text = "Entered";
            this._Text1_28.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_28.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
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
            this._Text1_30.DataField = "acrinv.usrnme";
            this._Text1_30.Enabled = false;
            this._Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_30.HasChangeHistory = false;
            this._Text1_30.HasSecurity = false;
            this._Text1_30.HideCaret = false;
            this._Text1_30.IsGridTextBox = false;
            this._Text1_30.KillF7Default = false;
            this._Text1_30.Location = new System.Drawing.Point(262, 1);
            this._Text1_30.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_30.MaxLength = 0;
            this._Text1_30.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_30.Name = "_Text1_30";
            this._Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_30.SelectTextOnEnter = true;
            this._Text1_30.Size = new System.Drawing.Size(100, 23);
            this._Text1_30.SuppressMessages = false;
            this._Text1_30.SuppressSelectOnFocus = false;
            this._Text1_30.TabIndex = 87;
            this._Text1_30.TabStop = false;
            this._Text1_30.Tag = "";
            this._Text1_30.Text = "User Name";
            this._Text1_30.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_30.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_30.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_30.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_35
            // 
            this._Text1_35.AcceptsReturn = true;
            this._Text1_35.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_35.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_35.DataChanged = true;
            this._Text1_35.DataField = "mscfld.postpr";
            this._Text1_35.Enabled = false;
            this._Text1_35.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_35.HasChangeHistory = false;
            this._Text1_35.HasSecurity = false;
            this._Text1_35.HideCaret = false;
            this._Text1_35.IsGridTextBox = false;
            this._Text1_35.KillF7Default = false;
            this._Text1_35.Location = new System.Drawing.Point(442, 1);
            this._Text1_35.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_35.MaxLength = 0;
            this._Text1_35.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_35.Name = "_Text1_35";
            this._Text1_35.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_35.SelectTextOnEnter = true;
            this._Text1_35.Size = new System.Drawing.Size(100, 23);
            this._Text1_35.SuppressMessages = false;
            this._Text1_35.SuppressSelectOnFocus = false;
            this._Text1_35.TabIndex = 88;
            this._Text1_35.TabStop = false;
            this._Text1_35.Tag = "recnum,postyr,actper";
            this._Text1_35.Text = "Period";
            this._Text1_35.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_35.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_35.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_35.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_35.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_35.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_31
            // 
            this._Text1_31.AcceptsReturn = true;
            this._Text1_31.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_31.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_31.DataChanged = true;
            this._Text1_31.DataField = "acrinv.lgrrec";
            this._Text1_31.Enabled = false;
            this._Text1_31.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_31.HasChangeHistory = false;
            this._Text1_31.HasSecurity = false;
            this._Text1_31.HideCaret = false;
            this._Text1_31.IsGridTextBox = false;
            this._Text1_31.KillF7Default = false;
            this._Text1_31.Location = new System.Drawing.Point(820, 1);
            this._Text1_31.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_31.MaxLength = 0;
            this._Text1_31.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_31.Name = "_Text1_31";
            this._Text1_31.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_31.SelectTextOnEnter = true;
            this._Text1_31.Size = new System.Drawing.Size(100, 23);
            this._Text1_31.SuppressMessages = false;
            this._Text1_31.SuppressSelectOnFocus = false;
            this._Text1_31.TabIndex = 90;
            this._Text1_31.TabStop = false;
            this._Text1_31.Tag = "";
            this._Text1_31.Text = "LgrRef";
            this._Text1_31.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_31.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_31.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_31.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_31.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_31.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_31.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_14
            // 
            this._Text1_14.AcceptsReturn = true;
            this._Text1_14.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_14.DataChanged = true;
            this._Text1_14.DataField = "acrinv.refnum";
            this._Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_14.HasChangeHistory = false;
            this._Text1_14.HasSecurity = false;
            this._Text1_14.HideCaret = false;
            this._Text1_14.IsGridTextBox = false;
            this._Text1_14.KillF7Default = false;
            this._Text1_14.Location = new System.Drawing.Point(460, 168);
            this._Text1_14.MaximumSize = new System.Drawing.Size(175, 23);
            this._Text1_14.MaxLength = 0;
            this._Text1_14.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_14.Name = "_Text1_14";
            this._Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_14.SelectTextOnEnter = true;
            this._Text1_14.Size = new System.Drawing.Size(125, 23);
            this._Text1_14.SuppressMessages = false;
            this._Text1_14.SuppressSelectOnFocus = false;
            this._Text1_14.TabIndex = 10;
            this._Text1_14.Tag = " ";
            this._Text1_14.Text = "Reference#";
            this._Text1_14.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_14.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_14.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_14.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_0
            // 
            this._Text1_0.AcceptsReturn = true;
            this._Text1_0.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_0.DataChanged = true;
            this._Text1_0.DataField = "acrinv.recnum";
            this._Text1_0.Enabled = false;
            this._Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_0.HasChangeHistory = false;
            this._Text1_0.HasSecurity = false;
            this._Text1_0.HideCaret = false;
            this._Text1_0.IsGridTextBox = false;
            this._Text1_0.KillF7Default = false;
            this._Text1_0.Location = new System.Drawing.Point(12, 86);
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
            this._Text1_0.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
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
            this._Text1_18.DataField = "acrinv.usrdf2";
            this._Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_18.HasChangeHistory = false;
            this._Text1_18.HasSecurity = false;
            this._Text1_18.HideCaret = false;
            this._Text1_18.IsGridTextBox = false;
            this._Text1_18.KillF7Default = false;
            this._Text1_18.Location = new System.Drawing.Point(692, 141);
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
            this._Text1_18.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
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
            this._Text1_17.DataField = "acrinv.usrdf1";
            this._Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_17.HasChangeHistory = false;
            this._Text1_17.HasSecurity = false;
            this._Text1_17.HideCaret = false;
            this._Text1_17.IsGridTextBox = false;
            this._Text1_17.KillF7Default = false;
            this._Text1_17.Location = new System.Drawing.Point(692, 114);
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
            this._Text1_17.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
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
            this._Text1_12.DataField = "acrinv.dscdte";
            this._Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_12.HasChangeHistory = false;
            this._Text1_12.HasSecurity = false;
            this._Text1_12.HideCaret = false;
            this._Text1_12.IsGridTextBox = false;
            this._Text1_12.KillF7Default = false;
            this._Text1_12.Location = new System.Drawing.Point(460, 114);
            this._Text1_12.MaximumSize = new System.Drawing.Size(175, 23);
            this._Text1_12.MaxLength = 0;
            this._Text1_12.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_12.Name = "_Text1_12";
            this._Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_12.SelectTextOnEnter = true;
            this._Text1_12.Size = new System.Drawing.Size(125, 23);
            this._Text1_12.SuppressMessages = false;
            this._Text1_12.SuppressSelectOnFocus = false;
            this._Text1_12.TabIndex = 8;
            this._Text1_12.Tag = " ";
            this._Text1_12.Text = "Dsc Date";
            this._Text1_12.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_12.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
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
            this._Text1_11.DataField = "acrinv.duedte";
            this._Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_11.HasChangeHistory = false;
            this._Text1_11.HasSecurity = false;
            this._Text1_11.HideCaret = false;
            this._Text1_11.IsGridTextBox = false;
            this._Text1_11.KillF7Default = false;
            this._Text1_11.Location = new System.Drawing.Point(460, 87);
            this._Text1_11.MaximumSize = new System.Drawing.Size(175, 23);
            this._Text1_11.MaxLength = 0;
            this._Text1_11.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_11.Name = "_Text1_11";
            this._Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_11.SelectTextOnEnter = true;
            this._Text1_11.Size = new System.Drawing.Size(125, 23);
            this._Text1_11.SuppressMessages = false;
            this._Text1_11.SuppressSelectOnFocus = false;
            this._Text1_11.TabIndex = 7;
            this._Text1_11.Tag = " ";
            this._Text1_11.Text = "Due Date";
            this._Text1_11.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_11.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_10
            // 
            this._Text1_10.AcceptsReturn = true;
            this._Text1_10.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_10.DataChanged = true;
            this._Text1_10.DataField = "acrinv.pchord";
            this._Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_10.HasChangeHistory = false;
            this._Text1_10.HasSecurity = false;
            this._Text1_10.HideCaret = false;
            this._Text1_10.IsGridTextBox = false;
            this._Text1_10.KillF7Default = false;
            this._Text1_10.Location = new System.Drawing.Point(460, 141);
            this._Text1_10.MaximumSize = new System.Drawing.Size(175, 23);
            this._Text1_10.MaxLength = 0;
            this._Text1_10.MinimumSize = new System.Drawing.Size(75, 23);
            this._Text1_10.Name = "_Text1_10";
            this._Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_10.SelectTextOnEnter = true;
            this._Text1_10.Size = new System.Drawing.Size(125, 23);
            this._Text1_10.SuppressMessages = false;
            this._Text1_10.SuppressSelectOnFocus = false;
            this._Text1_10.TabIndex = 9;
            this._Text1_10.Tag = " ";
            this._Text1_10.Text = "Client PO";
            this._Text1_10.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_10.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_7
            // 
            this._Text1_7.AcceptsReturn = true;
            this._Text1_7.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_7.DataChanged = true;
            this._Text1_7.DataField = "acrinv.dscrpt";
            this._Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_7.HasChangeHistory = false;
            this._Text1_7.HasSecurity = false;
            this._Text1_7.HideCaret = false;
            this._Text1_7.IsGridTextBox = false;
            this._Text1_7.KillF7Default = false;
            this._Text1_7.Location = new System.Drawing.Point(100, 87);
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
            this._Text1_7.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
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
            this._Text1_8.DataField = "acrinv.phsnum";
            this._Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_8.HasChangeHistory = false;
            this._Text1_8.HasSecurity = false;
            this._Text1_8.HideCaret = false;
            this._Text1_8.IsGridTextBox = false;
            this._Text1_8.KillF7Default = false;
            this._Text1_8.Location = new System.Drawing.Point(100, 141);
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
            this._Text1_8.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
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
            this._Text1_3.DataField = "acrinv.jobnum";
            this._Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_3.HasChangeHistory = false;
            this._Text1_3.HasSecurity = false;
            this._Text1_3.HideCaret = false;
            this._Text1_3.IsGridTextBox = false;
            this._Text1_3.KillF7Default = false;
            this._Text1_3.Location = new System.Drawing.Point(100, 114);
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
            this._Text1_3.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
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
            this._Text1_9.DataField = "acrinv.taxdst";
            this._Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_9.HasChangeHistory = false;
            this._Text1_9.HasSecurity = false;
            this._Text1_9.HideCaret = false;
            this._Text1_9.IsGridTextBox = false;
            this._Text1_9.KillF7Default = false;
            this._Text1_9.Location = new System.Drawing.Point(100, 168);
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
            this._Text1_9.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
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
            this._Text1_2.DataField = "acrinv.invdte";
            this._Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_2.HasChangeHistory = false;
            this._Text1_2.HasSecurity = false;
            this._Text1_2.HideCaret = false;
            this._Text1_2.IsGridTextBox = false;
            this._Text1_2.KillF7Default = false;
            this._Text1_2.Location = new System.Drawing.Point(460, 60);
            this._Text1_2.MaximumSize = new System.Drawing.Size(175, 23);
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
            this._Text1_2.Text = "Invoice Date";
            this._Text1_2.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_2.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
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
            this._Text1_1.DataField = "acrinv.invnum";
            this._Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_1.HasChangeHistory = false;
            this._Text1_1.HasSecurity = false;
            this._Text1_1.HideCaret = false;
            this._Text1_1.IsGridTextBox = false;
            this._Text1_1.KillF7Default = false;
            this._Text1_1.Location = new System.Drawing.Point(100, 60);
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
            this._Text1_1.Text = "Invoice#";
            this._Text1_1.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_1.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // StatusBar1
            // 
            this.StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatuBar1,
            this.toolStripStatusLabel_GridSum});
            this.StatusBar1.Location = new System.Drawing.Point(0, 578);
            this.StatusBar1.Name = "StatusBar1";
            this.StatusBar1.Size = new System.Drawing.Size(934, 22);
            this.StatusBar1.SizingGrip = false;
            this.StatusBar1.TabIndex = 82;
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
            // pnlOptionButtons
            // 
            this.pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
            this.pnlOptionButtons.Controls.Add(this._Text1_39);
            this.pnlOptionButtons.Controls.Add(this._Btn_View_2);
            this.pnlOptionButtons.Controls.Add(this._Text1_29);
            this.pnlOptionButtons.Controls.Add(this._Btn_View_1);
            this.pnlOptionButtons.Controls.Add(this._Btn_View_4);
            this.pnlOptionButtons.Controls.Add(this._Btn_View_3);
            this.pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOptionButtons.Location = new System.Drawing.Point(0, 550);
            this.pnlOptionButtons.Name = "pnlOptionButtons";
            this.pnlOptionButtons.Size = new System.Drawing.Size(934, 28);
            this.pnlOptionButtons.TabIndex = 83;
            // 
            // _Text1_39
            // 
            this._Text1_39.AcceptsReturn = true;
            this._Text1_39.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_39.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_39.DataChanged = true;
            this._Text1_39.DataField = "acrinv.postyr";
            this._Text1_39.Enabled = false;
            this._Text1_39.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_39.HasChangeHistory = false;
            this._Text1_39.HasSecurity = false;
            this._Text1_39.HideCaret = false;
            this._Text1_39.IsGridTextBox = false;
            this._Text1_39.KillF7Default = false;
            this._Text1_39.Location = new System.Drawing.Point(524, 4);
            this._Text1_39.MaxLength = 0;
            this._Text1_39.Name = "_Text1_39";
            this._Text1_39.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_39.SelectTextOnEnter = true;
            this._Text1_39.Size = new System.Drawing.Size(48, 23);
            this._Text1_39.SuppressMessages = false;
            this._Text1_39.SuppressSelectOnFocus = false;
            this._Text1_39.TabIndex = 90;
            this._Text1_39.TabStop = false;
            this._Text1_39.Tag = "ND";
            this._Text1_39.Text = "Year";
            this._Text1_39.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_39.Visible = false;
            // 
            // _Text1_29
            // 
            this._Text1_29.AcceptsReturn = true;
            this._Text1_29.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_29.Cursor = System.Windows.Forms.Cursors.IBeam;
            this._Text1_29.DataChanged = true;
            this._Text1_29.DataField = "acrinv.actper";
            this._Text1_29.Enabled = false;
            this._Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_29.HasChangeHistory = false;
            this._Text1_29.HasSecurity = false;
            this._Text1_29.HideCaret = false;
            this._Text1_29.IsGridTextBox = false;
            this._Text1_29.KillF7Default = false;
            this._Text1_29.Location = new System.Drawing.Point(487, 4);
            this._Text1_29.MaxLength = 0;
            this._Text1_29.Name = "_Text1_29";
            this._Text1_29.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this._Text1_29.SelectTextOnEnter = true;
            this._Text1_29.Size = new System.Drawing.Size(32, 23);
            this._Text1_29.SuppressMessages = false;
            this._Text1_29.SuppressSelectOnFocus = false;
            this._Text1_29.TabIndex = 89;
            this._Text1_29.TabStop = false;
            this._Text1_29.Tag = "ND";
            this._Text1_29.Text = "Period";
            this._Text1_29.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_29.Visible = false;
            // 
            // mbToolBar1
            // 
            this.mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            this.mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            this.mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mbToolBar1.Location = new System.Drawing.Point(0, 24);
            this.mbToolBar1.Name = "mbToolBar1";
            this.mbToolBar1.Size = new System.Drawing.Size(934, 27);
            this.mbToolBar1.TabIndex = 84;
            this.mbToolBar1.TabStop = false;
            // 
            // Frame_Total_Canada
            // 
            this.Frame_Total_Canada.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Frame_Total_Canada.Controls.Add(this._Text1_58);
            this.Frame_Total_Canada.Controls.Add(this._Text1_57);
            this.Frame_Total_Canada.Controls.Add(this._Text1_56);
            this.Frame_Total_Canada.Controls.Add(this._Text1_55);
            this.Frame_Total_Canada.Controls.Add(this._Text1_54);
            this.Frame_Total_Canada.Controls.Add(this._Text1_53);
            this.Frame_Total_Canada.Controls.Add(this._Text1_52);
            this.Frame_Total_Canada.Controls.Add(this._Text1_51);
            this.Frame_Total_Canada.Controls.Add(this._Text1_50);
            this.Frame_Total_Canada.Controls.Add(this._Text1_49);
            this.Frame_Total_Canada.Controls.Add(this._Text1_48);
            this.Frame_Total_Canada.Controls.Add(this._Text1_47);
            this.Frame_Total_Canada.Controls.Add(this._Text1_46);
            this.Frame_Total_Canada.Controls.Add(this._Text1_45);
            this.Frame_Total_Canada.Controls.Add(this._Text1_44);
            this.Frame_Total_Canada.Controls.Add(this._Text1_43);
            this.Frame_Total_Canada.Controls.Add(this._Text1_42);
            this.Frame_Total_Canada.Controls.Add(this._Text1_41);
            this.Frame_Total_Canada.CurrentX = 0;
            this.Frame_Total_Canada.CurrentY = 0;
            this.Frame_Total_Canada.DataField = "";
            this.Frame_Total_Canada.DrawMode = SageDataObject631.OLE.DrawMode.CopyPen;
            this.Frame_Total_Canada.DrawStyle = VbxPanel.DrawStyleConstants.Solid;
            this.Frame_Total_Canada.DrawWidth = 1;
            this.Frame_Total_Canada.FillColor = System.Drawing.SystemColors.ControlText;
            this.Frame_Total_Canada.FillStyle = VbxPanel.FillStyleConstants.Solid;
            this.Frame_Total_Canada.Location = new System.Drawing.Point(0, 415);
            this.Frame_Total_Canada.MouseIcon = null;
            this.Frame_Total_Canada.Name = "Frame_Total_Canada";
            this.Frame_Total_Canada.PaintBackground = true;
            this.Frame_Total_Canada.Redraw = true;
            this.Frame_Total_Canada.Size = new System.Drawing.Size(934, 107);
            this.Frame_Total_Canada.TabIndex = 41;
            stringFormat8.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat8.FormatFlags = ((System.Drawing.StringFormatFlags)((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip));
            stringFormat8.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat8.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat8.Trimming = System.Drawing.StringTrimming.None;
            this.Frame_Total_Canada.TextWidthStringFormat = stringFormat8;
            // 
            // _Text1_58
            // 
            this._Text1_58.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_58.DataChanged = true;
            this._Text1_58.DataField = "acrinv.amtpad";
            this._Text1_58.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_58.HasChangeHistory = false;
            this._Text1_58.HasSecurity = false;
            this._Text1_58.HideCaret = false;
            this._Text1_58.IsGridTextBox = false;
            this._Text1_58.KillF7Default = false;
            this._Text1_58.Location = new System.Drawing.Point(442, 81);
            this._Text1_58.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_58.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_58.Name = "_Text1_58";
            this._Text1_58.SelectTextOnEnter = true;
            this._Text1_58.Size = new System.Drawing.Size(100, 23);
            this._Text1_58.SuppressMessages = false;
            this._Text1_58.SuppressSelectOnFocus = false;
            this._Text1_58.TabIndex = 51;
            this._Text1_58.Tag = " ";
            this._Text1_58.Text = "Paid";
            this._Text1_58.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_58.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_58.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_58.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_58.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_58.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_58.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_57
            // 
            this._Text1_57.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_57.DataChanged = true;
            this._Text1_57.DataField = "acrinv.dsctkn";
            this._Text1_57.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_57.HasChangeHistory = false;
            this._Text1_57.HasSecurity = false;
            this._Text1_57.HideCaret = false;
            this._Text1_57.IsGridTextBox = false;
            this._Text1_57.KillF7Default = false;
            this._Text1_57.Location = new System.Drawing.Point(262, 81);
            this._Text1_57.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_57.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_57.Name = "_Text1_57";
            this._Text1_57.SelectTextOnEnter = true;
            this._Text1_57.Size = new System.Drawing.Size(100, 23);
            this._Text1_57.SuppressMessages = false;
            this._Text1_57.SuppressSelectOnFocus = false;
            this._Text1_57.TabIndex = 48;
            this._Text1_57.Tag = " ";
            this._Text1_57.Text = "Disc Taken";
            this._Text1_57.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_57.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_57.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_57.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_57.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_57.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_57.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_56
            // 
            this._Text1_56.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_56.DataChanged = true;
            this._Text1_56.DataField = "acrinv.invbal";
            this._Text1_56.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_56.HasChangeHistory = false;
            this._Text1_56.HasSecurity = false;
            this._Text1_56.HideCaret = false;
            this._Text1_56.IsGridTextBox = false;
            this._Text1_56.KillF7Default = false;
            this._Text1_56.Location = new System.Drawing.Point(820, 81);
            this._Text1_56.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_56.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_56.Name = "_Text1_56";
            this._Text1_56.SelectTextOnEnter = true;
            this._Text1_56.Size = new System.Drawing.Size(100, 23);
            this._Text1_56.SuppressMessages = false;
            this._Text1_56.SuppressSelectOnFocus = false;
            this._Text1_56.TabIndex = 58;
            this._Text1_56.TabStop = false;
            this._Text1_56.Tag = " ";
            this._Text1_56.Text = "Balance";
            this._Text1_56.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_56.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_56.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_56.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_56.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_56.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_56.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_55
            // 
            this._Text1_55.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_55.DataChanged = true;
            this._Text1_55.DataField = "acrinv.invttl";
            this._Text1_55.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_55.HasChangeHistory = false;
            this._Text1_55.HasSecurity = false;
            this._Text1_55.HideCaret = false;
            this._Text1_55.IsGridTextBox = false;
            this._Text1_55.KillF7Default = false;
            this._Text1_55.Location = new System.Drawing.Point(820, 54);
            this._Text1_55.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_55.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_55.Name = "_Text1_55";
            this._Text1_55.SelectTextOnEnter = true;
            this._Text1_55.Size = new System.Drawing.Size(100, 23);
            this._Text1_55.SuppressMessages = false;
            this._Text1_55.SuppressSelectOnFocus = false;
            this._Text1_55.TabIndex = 57;
            this._Text1_55.TabStop = false;
            this._Text1_55.Tag = " ";
            this._Text1_55.Text = "Invoice Total";
            this._Text1_55.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_55.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_55.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_55.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_55.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_55.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_55.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_54
            // 
            this._Text1_54.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_54.DataChanged = true;
            this._Text1_54.DataField = "acrinv.slstax";
            this._Text1_54.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_54.HasChangeHistory = false;
            this._Text1_54.HasSecurity = false;
            this._Text1_54.HideCaret = false;
            this._Text1_54.IsGridTextBox = false;
            this._Text1_54.KillF7Default = false;
            this._Text1_54.Location = new System.Drawing.Point(820, 27);
            this._Text1_54.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_54.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_54.Name = "_Text1_54";
            this._Text1_54.SelectTextOnEnter = true;
            this._Text1_54.Size = new System.Drawing.Size(100, 23);
            this._Text1_54.SuppressMessages = false;
            this._Text1_54.SuppressSelectOnFocus = false;
            this._Text1_54.TabIndex = 56;
            this._Text1_54.TabStop = false;
            this._Text1_54.Tag = " ";
            this._Text1_54.Text = "Sales Tax";
            this._Text1_54.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_54.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_54.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_54.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_54.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_54.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_54.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_53
            // 
            this._Text1_53.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_53.DataChanged = true;
            this._Text1_53.DataField = "acrinv.invamt";
            this._Text1_53.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_53.HasChangeHistory = false;
            this._Text1_53.HasSecurity = false;
            this._Text1_53.HideCaret = false;
            this._Text1_53.IsGridTextBox = false;
            this._Text1_53.KillF7Default = false;
            this._Text1_53.Location = new System.Drawing.Point(820, 0);
            this._Text1_53.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_53.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_53.Name = "_Text1_53";
            this._Text1_53.SelectTextOnEnter = true;
            this._Text1_53.Size = new System.Drawing.Size(100, 23);
            this._Text1_53.SuppressMessages = false;
            this._Text1_53.SuppressSelectOnFocus = false;
            this._Text1_53.TabIndex = 55;
            this._Text1_53.TabStop = false;
            this._Text1_53.Tag = " ";
            this._Text1_53.Text = "Invoice Amount";
            this._Text1_53.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_53.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_53.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_53.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_53.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_53.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_53.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_52
            // 
            this._Text1_52.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_52.DataChanged = true;
            this._Text1_52.DataField = "acrinv.ttlpad";
            this._Text1_52.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_52.HasChangeHistory = false;
            this._Text1_52.HasSecurity = false;
            this._Text1_52.HideCaret = false;
            this._Text1_52.IsGridTextBox = false;
            this._Text1_52.KillF7Default = false;
            this._Text1_52.Location = new System.Drawing.Point(622, 81);
            this._Text1_52.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_52.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_52.Name = "_Text1_52";
            this._Text1_52.SelectTextOnEnter = true;
            this._Text1_52.Size = new System.Drawing.Size(100, 23);
            this._Text1_52.SuppressMessages = false;
            this._Text1_52.SuppressSelectOnFocus = false;
            this._Text1_52.TabIndex = 54;
            this._Text1_52.TabStop = false;
            this._Text1_52.Tag = " ";
            this._Text1_52.Text = "Total Paid";
            this._Text1_52.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_52.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_52.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_52.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_52.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_52.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_52.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_51
            // 
            this._Text1_51.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_51.DataChanged = true;
            this._Text1_51.DataField = "acrinv.hstamt";
            this._Text1_51.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_51.HasChangeHistory = false;
            this._Text1_51.HasSecurity = false;
            this._Text1_51.HideCaret = false;
            this._Text1_51.IsGridTextBox = false;
            this._Text1_51.KillF7Default = false;
            this._Text1_51.Location = new System.Drawing.Point(622, 27);
            this._Text1_51.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_51.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_51.Name = "_Text1_51";
            this._Text1_51.SelectTextOnEnter = true;
            this._Text1_51.Size = new System.Drawing.Size(100, 23);
            this._Text1_51.SuppressMessages = false;
            this._Text1_51.SuppressSelectOnFocus = false;
            this._Text1_51.TabIndex = 53;
            this._Text1_51.TabStop = false;
            this._Text1_51.Tag = " ";
            this._Text1_51.Text = "HST Amount";
            this._Text1_51.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_51.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_51.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_51.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_51.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_51.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_51.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_50
            // 
            this._Text1_50.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_50.DataChanged = true;
            this._Text1_50.DataField = "acrinv.hstsbj";
            this._Text1_50.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_50.HasChangeHistory = false;
            this._Text1_50.HasSecurity = false;
            this._Text1_50.HideCaret = false;
            this._Text1_50.IsGridTextBox = false;
            this._Text1_50.KillF7Default = false;
            this._Text1_50.Location = new System.Drawing.Point(622, 0);
            this._Text1_50.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_50.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_50.Name = "_Text1_50";
            this._Text1_50.SelectTextOnEnter = true;
            this._Text1_50.Size = new System.Drawing.Size(100, 23);
            this._Text1_50.SuppressMessages = false;
            this._Text1_50.SuppressSelectOnFocus = false;
            this._Text1_50.TabIndex = 52;
            this._Text1_50.TabStop = false;
            this._Text1_50.Tag = " ";
            this._Text1_50.Text = "HST Taxable";
            this._Text1_50.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_50.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_50.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_50.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_50.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_50.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_50.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_49
            // 
            this._Text1_49.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_49.DataChanged = true;
            this._Text1_49.DataField = "acrinv.dscavl";
            this._Text1_49.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_49.HasChangeHistory = false;
            this._Text1_49.HasSecurity = false;
            this._Text1_49.HideCaret = false;
            this._Text1_49.IsGridTextBox = false;
            this._Text1_49.KillF7Default = false;
            this._Text1_49.Location = new System.Drawing.Point(262, 54);
            this._Text1_49.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_49.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_49.Name = "_Text1_49";
            this._Text1_49.SelectTextOnEnter = true;
            this._Text1_49.Size = new System.Drawing.Size(100, 23);
            this._Text1_49.SuppressMessages = false;
            this._Text1_49.SuppressSelectOnFocus = false;
            this._Text1_49.TabIndex = 47;
            this._Text1_49.Tag = " ";
            this._Text1_49.Text = "Disc Avail";
            this._Text1_49.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_49.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_49.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_49.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_49.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_49.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_49.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_48
            // 
            this._Text1_48.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_48.DataChanged = true;
            this._Text1_48.DataField = "acrinv.gstamt";
            this._Text1_48.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_48.HasChangeHistory = false;
            this._Text1_48.HasSecurity = false;
            this._Text1_48.HideCaret = false;
            this._Text1_48.IsGridTextBox = false;
            this._Text1_48.KillF7Default = false;
            this._Text1_48.Location = new System.Drawing.Point(262, 27);
            this._Text1_48.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_48.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_48.Name = "_Text1_48";
            this._Text1_48.SelectTextOnEnter = true;
            this._Text1_48.Size = new System.Drawing.Size(100, 23);
            this._Text1_48.SuppressMessages = false;
            this._Text1_48.SuppressSelectOnFocus = false;
            this._Text1_48.TabIndex = 46;
            this._Text1_48.TabStop = false;
            this._Text1_48.Tag = " ";
            this._Text1_48.Text = "GST Amount";
            this._Text1_48.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_48.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_48.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_48.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_48.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_48.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_48.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_47
            // 
            this._Text1_47.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_47.DataChanged = true;
            this._Text1_47.DataField = "acrinv.gstsbj";
            this._Text1_47.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_47.HasChangeHistory = false;
            this._Text1_47.HasSecurity = false;
            this._Text1_47.HideCaret = false;
            this._Text1_47.IsGridTextBox = false;
            this._Text1_47.KillF7Default = false;
            this._Text1_47.Location = new System.Drawing.Point(262, 0);
            this._Text1_47.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_47.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_47.Name = "_Text1_47";
            this._Text1_47.SelectTextOnEnter = true;
            this._Text1_47.Size = new System.Drawing.Size(100, 23);
            this._Text1_47.SuppressMessages = false;
            this._Text1_47.SuppressSelectOnFocus = false;
            this._Text1_47.TabIndex = 45;
            this._Text1_47.TabStop = false;
            this._Text1_47.Tag = " ";
            this._Text1_47.Text = "GST Taxable";
            this._Text1_47.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_47.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_47.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_47.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_47.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_47.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_47.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_46
            // 
            this._Text1_46.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_46.DataChanged = true;
            this._Text1_46.DataField = "acrinv.pstamt";
            this._Text1_46.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_46.HasChangeHistory = false;
            this._Text1_46.HasSecurity = false;
            this._Text1_46.HideCaret = false;
            this._Text1_46.IsGridTextBox = false;
            this._Text1_46.KillF7Default = false;
            this._Text1_46.Location = new System.Drawing.Point(442, 27);
            this._Text1_46.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_46.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_46.Name = "_Text1_46";
            this._Text1_46.SelectTextOnEnter = true;
            this._Text1_46.Size = new System.Drawing.Size(100, 23);
            this._Text1_46.SuppressMessages = false;
            this._Text1_46.SuppressSelectOnFocus = false;
            this._Text1_46.TabIndex = 50;
            this._Text1_46.TabStop = false;
            this._Text1_46.Tag = " ";
            this._Text1_46.Text = "PST Amount";
            this._Text1_46.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_46.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_46.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_46.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_46.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_46.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_46.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_45
            // 
            this._Text1_45.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_45.DataChanged = true;
            this._Text1_45.DataField = "acrinv.pstsbj";
            this._Text1_45.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_45.HasChangeHistory = false;
            this._Text1_45.HasSecurity = false;
            this._Text1_45.HideCaret = false;
            this._Text1_45.IsGridTextBox = false;
            this._Text1_45.KillF7Default = false;
            this._Text1_45.Location = new System.Drawing.Point(442, 0);
            this._Text1_45.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_45.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_45.Name = "_Text1_45";
            this._Text1_45.SelectTextOnEnter = true;
            this._Text1_45.Size = new System.Drawing.Size(100, 23);
            this._Text1_45.SuppressMessages = false;
            this._Text1_45.SuppressSelectOnFocus = false;
            this._Text1_45.TabIndex = 49;
            this._Text1_45.TabStop = false;
            this._Text1_45.Tag = " ";
            this._Text1_45.Text = "PST Taxable";
            this._Text1_45.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_45.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_45.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_45.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_45.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_45.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_45.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_44
            // 
            this._Text1_44.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_44.DataChanged = true;
            this._Text1_44.DataField = "acrinv.hldrem";
            this._Text1_44.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_44.HasChangeHistory = false;
            this._Text1_44.HasSecurity = false;
            this._Text1_44.HideCaret = false;
            this._Text1_44.IsGridTextBox = false;
            this._Text1_44.KillF7Default = false;
            this._Text1_44.Location = new System.Drawing.Point(82, 81);
            this._Text1_44.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_44.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_44.Name = "_Text1_44";
            this._Text1_44.SelectTextOnEnter = true;
            this._Text1_44.Size = new System.Drawing.Size(100, 23);
            this._Text1_44.SuppressMessages = false;
            this._Text1_44.SuppressSelectOnFocus = false;
            this._Text1_44.TabIndex = 44;
            this._Text1_44.TabStop = false;
            this._Text1_44.Tag = " ";
            this._Text1_44.Text = "Holdback Remaining";
            this._Text1_44.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_44.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_44.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_44.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_44.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_44.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_44.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_43
            // 
            this._Text1_43.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_43.DataChanged = true;
            this._Text1_43.DataField = "acrinv.hldbll";
            this._Text1_43.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_43.HasChangeHistory = false;
            this._Text1_43.HasSecurity = false;
            this._Text1_43.HideCaret = false;
            this._Text1_43.IsGridTextBox = false;
            this._Text1_43.KillF7Default = false;
            this._Text1_43.Location = new System.Drawing.Point(82, 54);
            this._Text1_43.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_43.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_43.Name = "_Text1_43";
            this._Text1_43.SelectTextOnEnter = true;
            this._Text1_43.Size = new System.Drawing.Size(100, 23);
            this._Text1_43.SuppressMessages = false;
            this._Text1_43.SuppressSelectOnFocus = false;
            this._Text1_43.TabIndex = 43;
            this._Text1_43.TabStop = false;
            this._Text1_43.Tag = " ";
            this._Text1_43.Text = "Holdback Billed";
            this._Text1_43.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_43.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_43.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_43.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_43.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_43.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_43.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_42
            // 
            this._Text1_42.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_42.DataChanged = true;
            this._Text1_42.DataField = "acrinv.hldamt";
            this._Text1_42.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_42.HasChangeHistory = false;
            this._Text1_42.HasSecurity = false;
            this._Text1_42.HideCaret = false;
            this._Text1_42.IsGridTextBox = false;
            this._Text1_42.KillF7Default = false;
            this._Text1_42.Location = new System.Drawing.Point(82, 27);
            this._Text1_42.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_42.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_42.Name = "_Text1_42";
            this._Text1_42.SelectTextOnEnter = true;
            this._Text1_42.Size = new System.Drawing.Size(100, 23);
            this._Text1_42.SuppressMessages = false;
            this._Text1_42.SuppressSelectOnFocus = false;
            this._Text1_42.TabIndex = 42;
            this._Text1_42.TabStop = false;
            this._Text1_42.Tag = " ";
            this._Text1_42.Text = "Holdback Amount";
            this._Text1_42.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_42.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_42.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_42.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_42.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_42.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_42.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_41
            // 
            this._Text1_41.BackColor = System.Drawing.SystemColors.Window;
            this._Text1_41.DataChanged = true;
            this._Text1_41.DataField = "acrinv.subttl";
            this._Text1_41.ForeColor = System.Drawing.SystemColors.WindowText;
            this._Text1_41.HasChangeHistory = false;
            this._Text1_41.HasSecurity = false;
            this._Text1_41.HideCaret = false;
            this._Text1_41.IsGridTextBox = false;
            this._Text1_41.KillF7Default = false;
            this._Text1_41.Location = new System.Drawing.Point(82, 0);
            this._Text1_41.MaximumSize = new System.Drawing.Size(125, 23);
            this._Text1_41.MinimumSize = new System.Drawing.Size(50, 23);
            this._Text1_41.Name = "_Text1_41";
            this._Text1_41.SelectTextOnEnter = true;
            this._Text1_41.Size = new System.Drawing.Size(100, 23);
            this._Text1_41.SuppressMessages = false;
            this._Text1_41.SuppressSelectOnFocus = false;
            this._Text1_41.TabIndex = 41;
            this._Text1_41.TabStop = false;
            this._Text1_41.Tag = " ";
            this._Text1_41.Text = "Total";
            this._Text1_41.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this._Text1_41.UnderlineColor = System.Drawing.Color.Red;
            this._Text1_41.DoubleClick += new System.EventHandler(this.Text1_DoubleClick);
            this._Text1_41.Enter += new System.EventHandler(this.Text1_Enter);
            this._Text1_41.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            this._Text1_41.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            this._Text1_41.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // pnlFooter
            // 
            this.pnlFooter.Controls.Add(this.label34);
            this.pnlFooter.Controls.Add(this._Text1_30);
            this.pnlFooter.Controls.Add(this._Text1_34);
            this.pnlFooter.Controls.Add(this._Text1_31);
            this.pnlFooter.Controls.Add(this._Text1_28);
            this.pnlFooter.Controls.Add(this._Text1_35);
            this.pnlFooter.CurrentX = 0;
            this.pnlFooter.CurrentY = 0;
            this.pnlFooter.DataField = "";
            this.pnlFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlFooter.DrawMode = SageDataObject631.OLE.DrawMode.CopyPen;
            this.pnlFooter.DrawStyle = VbxPanel.DrawStyleConstants.Solid;
            this.pnlFooter.DrawWidth = 1;
            this.pnlFooter.FillColor = System.Drawing.SystemColors.ControlText;
            this.pnlFooter.FillStyle = VbxPanel.FillStyleConstants.Solid;
            this.pnlFooter.Location = new System.Drawing.Point(0, 522);
            this.pnlFooter.MouseIcon = null;
            this.pnlFooter.Name = "pnlFooter";
            this.pnlFooter.PaintBackground = true;
            this.pnlFooter.Redraw = true;
            this.pnlFooter.Size = new System.Drawing.Size(934, 28);
            this.pnlFooter.TabIndex = 86;
            stringFormat18.Alignment = System.Drawing.StringAlignment.Near;
            stringFormat18.FormatFlags = ((System.Drawing.StringFormatFlags)((System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit) 
            | System.Drawing.StringFormatFlags.NoClip));
            stringFormat18.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            stringFormat18.LineAlignment = System.Drawing.StringAlignment.Near;
            stringFormat18.Trimming = System.Drawing.StringTrimming.None;
            this.pnlFooter.TextWidthStringFormat = stringFormat18;
            // 
            // ImportantNotes
            // 
            this.ImportantNotes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ImportantNotes.IsImportantNote = true;
            this.ImportantNotes.Location = new System.Drawing.Point(678, 60);
            this.ImportantNotes.Name = "ImportantNotes";
            this.ImportantNotes.Size = new System.Drawing.Size(244, 120);
            this.ImportantNotes.TabIndex = 190;
            this.ImportantNotes.TabStop = false;
            this.ImportantNotes.Visible = false;
            this.ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(233, 6);
            // 
            // Frm3_2
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(934, 600);
            this.Controls.Add(this.ImportantNotes);
            this.Controls.Add(this.Frame_Total);
            this.Controls.Add(this.pnlFooter);
            this.Controls.Add(this.mbToolBar1);
            this.Controls.Add(this.pnlOptionButtons);
            this.Controls.Add(this._Btn_Gtx_1);
            this.Controls.Add(this.Text2);
            this.Controls.Add(this.StatusBar1);
            this.Controls.Add(this._Text1_0);
            this.Controls.Add(this.Grid1);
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
            this.Controls.Add(this._Text1_2);
            this.Controls.Add(this._Text1_1);
            this.Controls.Add(this._Text1_12);
            this.Controls.Add(this._Text1_11);
            this.Controls.Add(this._Text1_10);
            this.Controls.Add(this._Text1_14);
            this.Controls.Add(this._ConTyp_0);
            this.Controls.Add(this._ConTyp_1);
            this.Controls.Add(this._Text1_6);
            this.Controls.Add(this._Text1_18);
            this.Controls.Add(this._Text1_17);
            this.Controls.Add(this.Frame_Total_Canada);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.HelpContextID = 521;
            this.Icon = global::ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            this.Location = new System.Drawing.Point(14, 67);
            this.MinimumSize = new System.Drawing.Size(800, 515);
            this.Name = "Frm3_2";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm3_2";
            this.Text = "3-2 Receivable Invoices/Credits";
            this.Activated += new System.EventHandler(this.Frm3_2_Activated);
            this.Closed += new System.EventHandler(this.Frm3_2_Closed);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Frm3_2_FormClosing);
            this.Load += new System.EventHandler(this.Frm3_2_Load);
            this.Shown += new System.EventHandler(this.Frm3_2_Shown);
            this.LocationChanged += new System.EventHandler(this.Frm3_2_LocationChanged);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Frm3_2_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.Frm3_2_DragEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Frm3_2_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Frm3_2_KeyPress);
            this.Resize += new System.EventHandler(this.Frm3_2_Resize);
            ((System.ComponentModel.ISupportInitialize)(this._Btn_Find_0)).EndInit();
            this.MainMenu1.ResumeLayout(false);
            this.MainMenu1.PerformLayout();
            this.Frame_Total.ResumeLayout(false);
            this.Frame_Total.PerformLayout();
            this.StatusBar1.ResumeLayout(false);
            this.StatusBar1.PerformLayout();
            this.pnlOptionButtons.ResumeLayout(false);
            this.pnlOptionButtons.PerformLayout();
            this.Frame_Total_Canada.ResumeLayout(false);
            this.Frame_Total_Canada.PerformLayout();
            this.pnlFooter.ResumeLayout(false);
            this.pnlFooter.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
