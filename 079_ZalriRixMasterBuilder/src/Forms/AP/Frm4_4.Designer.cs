using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriRix.MasterBuilder.CodePort.Controls;

namespace ZalriRix.MasterBuilder.Forms.AP
{
    internal partial class Frm4_4 : VbxForm
    {
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            StringFormat findStringFormat = new StringFormat();
            StringFormat picture1StringFormat = new StringFormat();
            StringFormat picture2StringFormat = new StringFormat();
            StringFormat picture3StringFormat = new StringFormat();
            StringFormat picture4StringFormat = new StringFormat();
            StringFormat frameStringFormat = new StringFormat();
            StringFormat statusInactiveStringFormat = new StringFormat();
            StringFormat statusStringFormat = new StringFormat();
            StringFormat inactiveStringFormat = new StringFormat();
            ToolTip1 = new ToolTip(components);
            _Btn_Gtx_1 = new Button();
            _Cmb_Lst_4 = new Button();
            _Cmb_Lst_5 = new Button();
            _Cmb_Lst_2 = new Button();
            _Cmb_Lst_3 = new Button();
            _Btn_Find_0 = new VbxPictureBox();
            _Cmb_Lst_1 = new Button();
            _Btn_Wnd_0 = new Button();
            _Btn_Sht_0 = new Button();
            _Btn_View_9 = new Button();
            _Btn_View_8 = new Button();
            _Btn_View_7 = new Button();
            _Btn_View_6 = new Button();
            _Btn_View_4 = new Button();
            _Btn_View_5 = new Button();
            _Btn_View_2 = new Button();
            _Btn_View_3 = new Button();
            btnEditAchPaymentInfo = new Button();
            btnEditEftPaymentInfo = new Button();
            _Btn_View_10 = new Button();
            _Text1_44 = new VbxTextBox();
            _Text1_43 = new VbxTextBox();
            _Text1_42 = new VbxTextBox();
            _Text1_41 = new VbxTextBox();
            _Text1_40 = new VbxTextBox();
            Text2 = new VbxTextBox();
            Grid1 = new UIManagement.MBGrid();
            mbToolBar1 = new MBToolBar();
            SSTab1 = new MBTabControl();
            tabPage1 = new TabPage();
            Picture1 = new VbxPanel();
            _Text1_12 = new VbxTextBox();
            _Text1_4 = new VbxTextBox();
            _Text1_15 = new VbxTextBox();
            _Text1_19 = new VbxTextBox();
            _Combo1_3 = new VbxComboBox();
            _Text1_18 = new VbxTextBox();
            _Text1_5 = new VbxTextBox();
            _Text1_36 = new VbxTextBox();
            _Text1_25 = new VbxTextBox();
            _Text1_6 = new VbxTextBox();
            _Text1_7 = new VbxTextBox();
            _SSTab1_TabPage0 = new TabPage();
            Picture2 = new VbxPanel();
            _Check1_6 = new VbxCheckBox();
            _Text1_32 = new VbxTextBox();
            _Text1_34 = new VbxTextBox();
            _Text1_8 = new VbxTextBox();
            _Text1_33 = new VbxTextBox();
            _Combo1_2 = new VbxComboBox();
            _Text1_9 = new VbxTextBox();
            _Check1_0 = new VbxCheckBox();
            _Text1_11 = new VbxTextBox();
            _Text1_10 = new VbxTextBox();
            _Text1_26 = new VbxTextBox();
            _SSTab1_TabPage1 = new TabPage();
            Picture3 = new VbxPanel();
            _Combo1_9 = new VbxComboBox();
            _Check1_5 = new VbxCheckBox();
            _Check1_4 = new VbxCheckBox();
            _Text1_29 = new VbxTextBox();
            _Text1_27 = new VbxTextBox();
            _Text1_28 = new VbxTextBox();
            _Text1_37 = new VbxTextBox();
            _Check1_1 = new VbxCheckBox();
            _Combo1_5 = new VbxComboBox();
            _Combo1_4 = new VbxComboBox();
            _Text1_24 = new VbxTextBox();
            _Text1_23 = new VbxTextBox();
            _Combo1_6 = new VbxComboBox();
            _Text1_53 = new VbxTextBox();
            tabPage2 = new TabPage();
            Picture4 = new VbxPanel();
            _Combo1_10 = new VbxComboBox();
            _Text1_38 = new VbxTextBox();
            PchComb = new VbxComboBox();
            SubComb = new VbxComboBox();
            _Text1_21 = new VbxTextBox();
            _Text1_22 = new VbxTextBox();
            RFPCombo = new VbxComboBox();
            tabPage3 = new TabPage();
            panel3 = new Panel();
            _Text1_47 = new VbxTextBox();
            _Check1_2 = new VbxCheckBox();
            _Combo1_7 = new VbxComboBox();
            _Combo1_8 = new VbxComboBox();
            _Text1_46 = new VbxTextBox();
            _Text1_45 = new VbxTextBox();
            tabPage4 = new TabPage();
            panel1 = new Panel();
            _Text1_51 = new VbxTextBox();
            _Text1_48 = new VbxTextBox();
            _Text1_52 = new VbxTextBox();
            _Check1_3 = new VbxCheckBox();
            _Text1_50 = new VbxTextBox();
            _Text1_49 = new VbxTextBox();
            _Text1_0 = new VbxTextBox();
            _Text1_39 = new VbxTextBox();
            _Text1_35 = new VbxTextBox();
            _Combo1_1 = new VbxComboBox();
            MainMenu1 = new MenuStrip();
            Mnu_File = new ToolStripMenuItem();
            Mnu_Save = new ToolStripMenuItem();
            Mnu_New = new ToolStripMenuItem();
            Mnu_Recall = new ToolStripMenuItem();
            Mnu_FileSep2 = new ToolStripSeparator();
            Mnu_Find = new ToolStripMenuItem();
            Mnu_Count = new ToolStripMenuItem();
            Mnu_FileSep3 = new ToolStripSeparator();
            Mnu_Print = new ToolStripMenuItem();
            Mnu_FileSep = new ToolStripSeparator();
            Mnu_SaveTmpl = new ToolStripMenuItem();
            Mnu_Template = new ToolStripMenuItem();
            toolStripSeparator1 = new ToolStripSeparator();
            Mnu_Exit = new ToolStripMenuItem();
            Mnu_Edit = new ToolStripMenuItem();
            Mnu_Delete = new ToolStripMenuItem();
            Mnu_Copy = new ToolStripMenuItem();
            Mnu_Paste = new ToolStripMenuItem();
            Mnu_EditSep = new ToolStripSeparator();
            Mnu_UserDefinedFields = new ToolStripMenuItem();
            Mnu_Notes = new ToolStripMenuItem();
            Mnu_Attachments = new ToolStripMenuItem();
            Mnu_EditSep2 = new ToolStripSeparator();
            Mnu_Undo = new ToolStripMenuItem();
            toolStripSeparator4 = new ToolStripSeparator();
            Mnu_Inactive = new ToolStripMenuItem();
            Mnu_View = new ToolStripMenuItem();
            Mnu_ViewRecordHistory = new ToolStripMenuItem();
            Mnu_ViewFieldHistory = new ToolStripMenuItem();
            toolStripSeparator6 = new ToolStripSeparator();
            Mnu_ViewSecurity = new ToolStripMenuItem();
            Mnu_Options = new ToolStripMenuItem();
            Mnu_Contracts = new ToolStripMenuItem();
            Mnu_OpenPO = new ToolStripMenuItem();
            Mnu_ClosedPO = new ToolStripMenuItem();
            Mnu_OpenInvoice = new ToolStripMenuItem();
            Mnu_PaidInvoice = new ToolStripMenuItem();
            Mnu_InvoicePayments = new ToolStripMenuItem();
            Mnu_CreditCardPayments = new ToolStripMenuItem();
            Mnu_AllPayments = new ToolStripMenuItem();
            Mnu_Certification = new ToolStripMenuItem();
            Mnu_OptSep = new ToolStripSeparator();
            Mnu_EditDirectDepositInfo = new ToolStripMenuItem();
            toolStripSeparator7 = new ToolStripSeparator();
            Mnu_VendorRemit = new ToolStripMenuItem();
            Mnu_SetOverPOWarning = new ToolStripMenuItem();
            toolStripSeparator2 = new ToolStripSeparator();
            Mnu_InvoiceActivity = new ToolStripMenuItem();
            Mnu_View1099Balances = new ToolStripMenuItem();
            toolStripSeparator3 = new ToolStripSeparator();
            Mnu_Adjust1099Balance = new ToolStripMenuItem();
            toolStripSeparator5 = new ToolStripSeparator();
            Mnu_MergeVendors = new ToolStripMenuItem();
            Mnu_ViewDocumentHistory = new ToolStripMenuItem();
            Mnu_Help = new ToolStripMenuItem();
            Mnu_Context = new ToolStripMenuItem();
            Mnu_PopUp = new ToolStripMenuItem();
            _Mnu_Pop_0 = new ToolStripMenuItem();
            _Text1_2 = new VbxTextBox();
            _Text1_1 = new VbxTextBox();
            _Frame1_0 = new VbxPanel();
            pnlStatusInactive = new VbxPanel();
            pnlStatus = new VbxPanel();
            StatusBar1 = new StatusStrip();
            StatuBar1 = new ToolStripStatusLabel();
            pnlInactive = new VbxPanel();
            _Text1_54 = new VbxTextBox();
            ImportantNotes = new AlertNotes();
            ((System.ComponentModel.ISupportInitialize)_Btn_Find_0).BeginInit();
            SSTab1.SuspendLayout();
            tabPage1.SuspendLayout();
            Picture1.SuspendLayout();
            _SSTab1_TabPage0.SuspendLayout();
            Picture2.SuspendLayout();
            _SSTab1_TabPage1.SuspendLayout();
            Picture3.SuspendLayout();
            tabPage2.SuspendLayout();
            Picture4.SuspendLayout();
            tabPage3.SuspendLayout();
            panel3.SuspendLayout();
            tabPage4.SuspendLayout();
            panel1.SuspendLayout();
            MainMenu1.SuspendLayout();
            _Frame1_0.SuspendLayout();
            pnlStatusInactive.SuspendLayout();
            pnlStatus.SuspendLayout();
            StatusBar1.SuspendLayout();
            pnlInactive.SuspendLayout();
            SuspendLayout();
            // 
            // _Btn_Gtx_1
            // 
            _Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Gtx_1.Cursor = Cursors.Default;
            _Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            _Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            _Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            _Btn_Gtx_1.FlatStyle = FlatStyle.Flat;
            _Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Gtx_1.Image = Properties.Resources.Lookup;
            _Btn_Gtx_1.Location = new Point(332, 439);
            _Btn_Gtx_1.Name = "_Btn_Gtx_1";
            _Btn_Gtx_1.RightToLeft = RightToLeft.No;
            _Btn_Gtx_1.Size = new Size(17, 20);
            _Btn_Gtx_1.TabIndex = 159;
            _Btn_Gtx_1.TabStop = false;
            ToolTip1.SetToolTip(this._Btn_Gtx_1, "Display lookup window");
            _Btn_Gtx_1.UseVisualStyleBackColor = false;
            _Btn_Gtx_1.Click += new System.EventHandler(this.Btn_Gtx_Click);
            // 
            // _Cmb_Lst_4
            // 
            _Cmb_Lst_4.BackColor = System.Drawing.SystemColors.Control;
            _Cmb_Lst_4.Cursor = Cursors.Default;
            _Cmb_Lst_4.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            _Cmb_Lst_4.FlatAppearance.BorderSize = 0;
            _Cmb_Lst_4.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            _Cmb_Lst_4.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            _Cmb_Lst_4.FlatStyle = FlatStyle.Flat;
            _Cmb_Lst_4.ForeColor = System.Drawing.SystemColors.ControlText;
            _Cmb_Lst_4.Image = Properties.Resources.Shortcut;
            _Cmb_Lst_4.Location = new Point(659, 71);
            _Cmb_Lst_4.Name = "_Cmb_Lst_4";
            _Cmb_Lst_4.RightToLeft = RightToLeft.No;
            _Cmb_Lst_4.Size = new Size(20, 23);
            _Cmb_Lst_4.TabIndex = 108;
            _Cmb_Lst_4.TabStop = false;
            ToolTip1.SetToolTip(this._Cmb_Lst_4, "View/Add records");
            _Cmb_Lst_4.UseVisualStyleBackColor = false;
            _Cmb_Lst_4.Click += new System.EventHandler(this.Cmb_Lst_Click);
            // 
            // _Cmb_Lst_5
            // 
            _Cmb_Lst_5.BackColor = System.Drawing.SystemColors.Control;
            _Cmb_Lst_5.Cursor = Cursors.Default;
            _Cmb_Lst_5.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            _Cmb_Lst_5.FlatAppearance.BorderSize = 0;
            _Cmb_Lst_5.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            _Cmb_Lst_5.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            _Cmb_Lst_5.FlatStyle = FlatStyle.Flat;
            _Cmb_Lst_5.ForeColor = System.Drawing.SystemColors.ControlText;
            _Cmb_Lst_5.Image = Properties.Resources.Shortcut;
            _Cmb_Lst_5.Location = new Point(339, 16);
            _Cmb_Lst_5.Name = "_Cmb_Lst_5";
            _Cmb_Lst_5.RightToLeft = RightToLeft.No;
            _Cmb_Lst_5.Size = new Size(20, 23);
            _Cmb_Lst_5.TabIndex = 110;
            _Cmb_Lst_5.TabStop = false;
            ToolTip1.SetToolTip(this._Cmb_Lst_5, "View/Add records");
            _Cmb_Lst_5.UseVisualStyleBackColor = false;
            _Cmb_Lst_5.Click += new System.EventHandler(this.Cmb_Lst_Click);
            // 
            // _Cmb_Lst_2
            // 
            _Cmb_Lst_2.BackColor = System.Drawing.SystemColors.Control;
            _Cmb_Lst_2.Cursor = Cursors.Default;
            _Cmb_Lst_2.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            _Cmb_Lst_2.FlatAppearance.BorderSize = 0;
            _Cmb_Lst_2.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            _Cmb_Lst_2.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            _Cmb_Lst_2.FlatStyle = FlatStyle.Flat;
            _Cmb_Lst_2.ForeColor = System.Drawing.SystemColors.ControlText;
            _Cmb_Lst_2.Image = Properties.Resources.Shortcut;
            _Cmb_Lst_2.Location = new Point(339, 88);
            _Cmb_Lst_2.Name = "_Cmb_Lst_2";
            _Cmb_Lst_2.RightToLeft = RightToLeft.No;
            _Cmb_Lst_2.Size = new Size(20, 23);
            _Cmb_Lst_2.TabIndex = 106;
            _Cmb_Lst_2.TabStop = false;
            ToolTip1.SetToolTip(this._Cmb_Lst_2, "View/Add records");
            _Cmb_Lst_2.UseVisualStyleBackColor = false;
            _Cmb_Lst_2.Click += new System.EventHandler(this.Cmb_Lst_Click);
            // 
            // _Cmb_Lst_3
            // 
            _Cmb_Lst_3.BackColor = System.Drawing.SystemColors.Control;
            _Cmb_Lst_3.Cursor = Cursors.Default;
            _Cmb_Lst_3.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            _Cmb_Lst_3.FlatAppearance.BorderSize = 0;
            _Cmb_Lst_3.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            _Cmb_Lst_3.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            _Cmb_Lst_3.FlatStyle = FlatStyle.Flat;
            _Cmb_Lst_3.ForeColor = System.Drawing.SystemColors.ControlText;
            _Cmb_Lst_3.Image = Properties.Resources.Shortcut;
            _Cmb_Lst_3.Location = new Point(339, 160);
            _Cmb_Lst_3.Name = "_Cmb_Lst_3";
            _Cmb_Lst_3.RightToLeft = RightToLeft.No;
            _Cmb_Lst_3.Size = new Size(20, 23);
            _Cmb_Lst_3.TabIndex = 107;
            _Cmb_Lst_3.TabStop = false;
            ToolTip1.SetToolTip(this._Cmb_Lst_3, "View/Add records");
            _Cmb_Lst_3.UseVisualStyleBackColor = false;
            _Cmb_Lst_3.Click += new System.EventHandler(this.Cmb_Lst_Click);
            // 
            // _Btn_Find_0
            // 
            _Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            _Btn_Find_0.BorderStyle = BorderStyle.FixedSingle;
            _Btn_Find_0.CurrentX = 0;
            _Btn_Find_0.CurrentY = 0;
            _Btn_Find_0.Cursor = Cursors.Default;
            _Btn_Find_0.DataField = "";
            _Btn_Find_0.DragIcon = null;
            _Btn_Find_0.DrawMode = 0;
            _Btn_Find_0.DrawStyle = 0;
            _Btn_Find_0.DrawWidth = 1;
            _Btn_Find_0.FillColor = System.Drawing.Color.Empty;
            _Btn_Find_0.FillStyle = 0;
            _Btn_Find_0.ForeColor = System.Drawing.Color.FromArgb(255, 255, 128);
            _Btn_Find_0.Location = new Point(78, 65);
            _Btn_Find_0.MouseIcon = null;
            _Btn_Find_0.Name = "_Btn_Find_0";
            _Btn_Find_0.Redraw = true;
            _Btn_Find_0.RightToLeft = RightToLeft.No;
            _Btn_Find_0.Size = new Size(4, 20);
            _Btn_Find_0.TabIndex = 82;
            _Btn_Find_0.TabStop = false;
            findStringFormat.Alignment = StringAlignment.Near;
            findStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            findStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            findStringFormat.LineAlignment = StringAlignment.Near;
            findStringFormat.Trimming = System.Drawing.StringTrimming.None;
            _Btn_Find_0.TextWidthStringFormat = findStringFormat;
            ToolTip1.SetToolTip(this._Btn_Find_0, "Searchable field (use PgUp and PgDn)");
            _Btn_Find_0.Visible = false;
            // 
            // _Cmb_Lst_1
            // 
            _Cmb_Lst_1.BackColor = System.Drawing.SystemColors.Control;
            _Cmb_Lst_1.Cursor = Cursors.Default;
            _Cmb_Lst_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            _Cmb_Lst_1.FlatAppearance.BorderSize = 0;
            _Cmb_Lst_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            _Cmb_Lst_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            _Cmb_Lst_1.FlatStyle = FlatStyle.Flat;
            _Cmb_Lst_1.ForeColor = System.Drawing.SystemColors.ControlText;
            _Cmb_Lst_1.Image = Properties.Resources.Shortcut;
            _Cmb_Lst_1.Location = new Point(715, 60);
            _Cmb_Lst_1.Name = "_Cmb_Lst_1";
            _Cmb_Lst_1.RightToLeft = RightToLeft.No;
            _Cmb_Lst_1.Size = new Size(20, 23);
            _Cmb_Lst_1.TabIndex = 79;
            _Cmb_Lst_1.TabStop = false;
            ToolTip1.SetToolTip(this._Cmb_Lst_1, "View/Add records");
            _Cmb_Lst_1.UseVisualStyleBackColor = false;
            _Cmb_Lst_1.Click += new System.EventHandler(this.Cmb_Lst_Click);
            // 
            // _Btn_Wnd_0
            // 
            _Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Wnd_0.Cursor = Cursors.Default;
            _Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            _Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            _Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            _Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            _Btn_Wnd_0.FlatStyle = FlatStyle.Flat;
            _Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Wnd_0.Image = Properties.Resources.Lookup;
            _Btn_Wnd_0.Location = new Point(12, 65);
            _Btn_Wnd_0.Name = "_Btn_Wnd_0";
            _Btn_Wnd_0.RightToLeft = RightToLeft.No;
            _Btn_Wnd_0.Size = new Size(20, 23);
            _Btn_Wnd_0.TabIndex = 69;
            _Btn_Wnd_0.TabStop = false;
            ToolTip1.SetToolTip(this._Btn_Wnd_0, "Display lookup window");
            _Btn_Wnd_0.UseVisualStyleBackColor = false;
            _Btn_Wnd_0.Visible = false;
            _Btn_Wnd_0.Click += new System.EventHandler(this.Btn_Wnd_Click);
            _Btn_Wnd_0.MouseEnter += new System.EventHandler(this.Btn_Wnd_MouseEnter);
            _Btn_Wnd_0.MouseLeave += new System.EventHandler(this.Btn_Wnd_MouseLeave);
            // 
            // _Btn_Sht_0
            // 
            _Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Sht_0.Cursor = Cursors.Default;
            _Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            _Btn_Sht_0.FlatAppearance.BorderSize = 0;
            _Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            _Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            _Btn_Sht_0.FlatStyle = FlatStyle.Flat;
            _Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Sht_0.Image = Properties.Resources.Shortcut;
            _Btn_Sht_0.Location = new Point(45, 65);
            _Btn_Sht_0.Name = "_Btn_Sht_0";
            _Btn_Sht_0.RightToLeft = RightToLeft.No;
            _Btn_Sht_0.Size = new Size(20, 23);
            _Btn_Sht_0.TabIndex = 68;
            _Btn_Sht_0.TabStop = false;
            ToolTip1.SetToolTip(this._Btn_Sht_0, "View/Add records");
            _Btn_Sht_0.UseVisualStyleBackColor = false;
            _Btn_Sht_0.Visible = false;
            _Btn_Sht_0.Click += new System.EventHandler(this.Btn_Sht_Click);
            _Btn_Sht_0.MouseEnter += new System.EventHandler(this.Btn_Sht_MouseEnter);
            _Btn_Sht_0.MouseLeave += new System.EventHandler(this.Btn_Sht_MouseLeave);
            // 
            // _Btn_View_9
            // 
            _Btn_View_9.BackColor = System.Drawing.SystemColors.Control;
            _Btn_View_9.Cursor = Cursors.Default;
            _Btn_View_9.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_View_9.Location = new Point(630, 3);
            _Btn_View_9.Name = "_Btn_View_9";
            _Btn_View_9.RightToLeft = RightToLeft.No;
            _Btn_View_9.Size = new Size(90, 40);
            _Btn_View_9.TabIndex = 82;
            _Btn_View_9.TabStop = false;
            _Btn_View_9.Tag = "mscfld.44000g";
            _Btn_View_9.Text = "All\r\nPayments";
            ToolTip1.SetToolTip(this._Btn_View_9, "Displays history of all payments from accounting transactions");
            _Btn_View_9.UseVisualStyleBackColor = true;
            _Btn_View_9.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_8
            // 
            _Btn_View_8.BackColor = System.Drawing.SystemColors.Control;
            _Btn_View_8.Cursor = Cursors.Default;
            _Btn_View_8.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_View_8.Location = new Point(724, 3);
            _Btn_View_8.Name = "_Btn_View_8";
            _Btn_View_8.RightToLeft = RightToLeft.No;
            _Btn_View_8.Size = new Size(95, 40);
            _Btn_View_8.TabIndex = 81;
            _Btn_View_8.TabStop = false;
            _Btn_View_8.Tag = "mscfld.44000h";
            _Btn_View_8.Text = "Certificates";
            ToolTip1.SetToolTip(this._Btn_View_8, "Edit a list of licenses and certificates");
            _Btn_View_8.UseVisualStyleBackColor = true;
            _Btn_View_8.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_7
            // 
            _Btn_View_7.BackColor = System.Drawing.SystemColors.Control;
            _Btn_View_7.Cursor = Cursors.Default;
            _Btn_View_7.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_View_7.Location = new Point(443, 3);
            _Btn_View_7.Name = "_Btn_View_7";
            _Btn_View_7.RightToLeft = RightToLeft.No;
            _Btn_View_7.Size = new Size(90, 40);
            _Btn_View_7.TabIndex = 80;
            _Btn_View_7.TabStop = false;
            _Btn_View_7.Tag = "mscfld.44000f";
            _Btn_View_7.Text = "Invoice\r\nPayments";
            ToolTip1.SetToolTip(this._Btn_View_7, "Displays history of payments from invoice records");
            _Btn_View_7.UseVisualStyleBackColor = true;
            _Btn_View_7.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_6
            // 
            _Btn_View_6.BackColor = System.Drawing.SystemColors.Control;
            _Btn_View_6.Cursor = Cursors.Default;
            _Btn_View_6.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_View_6.Location = new Point(359, 3);
            _Btn_View_6.Name = "_Btn_View_6";
            _Btn_View_6.RightToLeft = RightToLeft.No;
            _Btn_View_6.Size = new Size(80, 40);
            _Btn_View_6.TabIndex = 78;
            _Btn_View_6.TabStop = false;
            _Btn_View_6.Tag = "mscfld.44000e";
            _Btn_View_6.Text = "Paid\r\nInvoices";
            ToolTip1.SetToolTip(this._Btn_View_6, "Displays the paid invoices");
            _Btn_View_6.UseVisualStyleBackColor = true;
            _Btn_View_6.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_4
            // 
            _Btn_View_4.BackColor = System.Drawing.SystemColors.Control;
            _Btn_View_4.Cursor = Cursors.Default;
            _Btn_View_4.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_View_4.Location = new Point(192, 3);
            _Btn_View_4.Name = "_Btn_View_4";
            _Btn_View_4.RightToLeft = RightToLeft.No;
            _Btn_View_4.Size = new Size(80, 40);
            _Btn_View_4.TabIndex = 77;
            _Btn_View_4.TabStop = false;
            _Btn_View_4.Tag = "mscfld.44000c";
            _Btn_View_4.Text = "Closed\r\nPOs";
            ToolTip1.SetToolTip(this._Btn_View_4, "Displays the closed purchase orders");
            _Btn_View_4.UseVisualStyleBackColor = true;
            _Btn_View_4.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_5
            // 
            _Btn_View_5.BackColor = System.Drawing.SystemColors.Control;
            _Btn_View_5.Cursor = Cursors.Default;
            _Btn_View_5.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_View_5.Location = new Point(276, 3);
            _Btn_View_5.Name = "_Btn_View_5";
            _Btn_View_5.RightToLeft = RightToLeft.No;
            _Btn_View_5.Size = new Size(80, 40);
            _Btn_View_5.TabIndex = 76;
            _Btn_View_5.TabStop = false;
            _Btn_View_5.Tag = "mscfld.44000d";
            _Btn_View_5.Text = "Open\r\nInvoices";
            ToolTip1.SetToolTip(this._Btn_View_5, "Displays the open invoices");
            _Btn_View_5.UseVisualStyleBackColor = true;
            _Btn_View_5.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_2
            // 
            _Btn_View_2.BackColor = System.Drawing.SystemColors.Control;
            _Btn_View_2.Cursor = Cursors.Default;
            _Btn_View_2.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_View_2.Location = new Point(5, 3);
            _Btn_View_2.Name = "_Btn_View_2";
            _Btn_View_2.RightToLeft = RightToLeft.No;
            _Btn_View_2.Size = new Size(100, 40);
            _Btn_View_2.TabIndex = 73;
            _Btn_View_2.TabStop = false;
            _Btn_View_2.Tag = "mscfld.44000a";
            _Btn_View_2.Text = "Subcontracts";
            ToolTip1.SetToolTip(this._Btn_View_2, "Displays the subcontracts");
            _Btn_View_2.UseVisualStyleBackColor = true;
            _Btn_View_2.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Btn_View_3
            // 
            _Btn_View_3.BackColor = System.Drawing.SystemColors.Control;
            _Btn_View_3.Cursor = Cursors.Default;
            _Btn_View_3.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_View_3.Location = new Point(108, 3);
            _Btn_View_3.Name = "_Btn_View_3";
            _Btn_View_3.RightToLeft = RightToLeft.No;
            _Btn_View_3.Size = new Size(80, 40);
            _Btn_View_3.TabIndex = 72;
            _Btn_View_3.TabStop = false;
            _Btn_View_3.Tag = "mscfld.44000b";
            _Btn_View_3.Text = "Open\r\nPOs";
            ToolTip1.SetToolTip(this._Btn_View_3, "Displays the open purchase orders");
            _Btn_View_3.UseVisualStyleBackColor = true;
            _Btn_View_3.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // btnEditAchPaymentInfo
            // 
            btnEditAchPaymentInfo.BackColor = System.Drawing.SystemColors.Control;
            btnEditAchPaymentInfo.Cursor = Cursors.Default;
            btnEditAchPaymentInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            btnEditAchPaymentInfo.Location = new Point(44, 44);
            btnEditAchPaymentInfo.Name = "btnEditAchPaymentInfo";
            btnEditAchPaymentInfo.RightToLeft = RightToLeft.No;
            btnEditAchPaymentInfo.Size = new Size(168, 25);
            btnEditAchPaymentInfo.TabIndex = 51;
            btnEditAchPaymentInfo.TabStop = false;
            btnEditAchPaymentInfo.Tag = "mscfld.44000n";
            btnEditAchPaymentInfo.Text = "Edit Banking Information";
            ToolTip1.SetToolTip(this.btnEditAchPaymentInfo, "Unlock the banking information for ACH payments");
            btnEditAchPaymentInfo.UseVisualStyleBackColor = true;
            btnEditAchPaymentInfo.Click += new System.EventHandler(this.btnEditDirectDepositPaymentInfo_Click);
            // 
            // btnEditEftPaymentInfo
            // 
            btnEditEftPaymentInfo.BackColor = System.Drawing.SystemColors.Control;
            btnEditEftPaymentInfo.Cursor = Cursors.Default;
            btnEditEftPaymentInfo.ForeColor = System.Drawing.SystemColors.ControlText;
            btnEditEftPaymentInfo.Location = new Point(44, 44);
            btnEditEftPaymentInfo.Name = "btnEditEftPaymentInfo";
            btnEditEftPaymentInfo.RightToLeft = RightToLeft.No;
            btnEditEftPaymentInfo.Size = new Size(168, 25);
            btnEditEftPaymentInfo.TabIndex = 61;
            btnEditEftPaymentInfo.TabStop = false;
            btnEditEftPaymentInfo.Tag = "mscfld.44000n";
            btnEditEftPaymentInfo.Text = "Edit Banking Information";
            ToolTip1.SetToolTip(this.btnEditEftPaymentInfo, "Unlock the banking information for EFT payments");
            btnEditEftPaymentInfo.UseVisualStyleBackColor = true;
            btnEditEftPaymentInfo.Click += new System.EventHandler(this.btnEditDirectDepositPaymentInfo_Click);
            // 
            // _Btn_View_10
            // 
            _Btn_View_10.BackColor = System.Drawing.SystemColors.Control;
            _Btn_View_10.Cursor = Cursors.Default;
            _Btn_View_10.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_View_10.Location = new Point(537, 3);
            _Btn_View_10.Name = "_Btn_View_10";
            _Btn_View_10.RightToLeft = RightToLeft.No;
            _Btn_View_10.Size = new Size(90, 40);
            _Btn_View_10.TabIndex = 83;
            _Btn_View_10.TabStop = false;
            _Btn_View_10.Tag = "mscfld.44000o";
            _Btn_View_10.Text = "Credit Card \r\nPayments";
            ToolTip1.SetToolTip(this._Btn_View_10, "Displays history of credit card payments from accounting transactions");
            _Btn_View_10.UseVisualStyleBackColor = true;
            _Btn_View_10.Click += new System.EventHandler(this.Btn_View_Click);
            // 
            // _Text1_44
            // 
            _Text1_44.AcceptsReturn = true;
            _Text1_44.BackColor = System.Drawing.SystemColors.Window;
            _Text1_44.Cursor = Cursors.IBeam;
            _Text1_44.DataChanged = false;
            _Text1_44.DataField = "actpay.tolexc";
            _Text1_44.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_44.HasChangeHistory = false;
            _Text1_44.HasSecurity = false;
            _Text1_44.HideCaret = false;
            _Text1_44.IsGridTextBox = false;
            _Text1_44.KillF7Default = false;
            _Text1_44.Location = new Point(639, 89);
            _Text1_44.MaxLength = 0;
            _Text1_44.Name = "_Text1_44";
            _Text1_44.RightToLeft = RightToLeft.No;
            _Text1_44.SelectTextOnEnter = true;
            _Text1_44.Size = new Size(35, 23);
            _Text1_44.SuppressMessages = false;
            _Text1_44.SuppressSelectOnFocus = false;
            _Text1_44.TabIndex = 165;
            _Text1_44.TabStop = false;
            _Text1_44.Tag = "ND";
            _Text1_44.UnderlineColor = System.Drawing.Color.Red;
            _Text1_44.Visible = false;
            _Text1_44.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_44.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_44.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_44.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_43
            // 
            _Text1_43.AcceptsReturn = true;
            _Text1_43.BackColor = System.Drawing.SystemColors.Window;
            _Text1_43.Cursor = Cursors.IBeam;
            _Text1_43.DataChanged = false;
            _Text1_43.DataField = "actpay.tolprc";
            _Text1_43.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_43.HasChangeHistory = false;
            _Text1_43.HasSecurity = false;
            _Text1_43.HideCaret = false;
            _Text1_43.IsGridTextBox = false;
            _Text1_43.KillF7Default = false;
            _Text1_43.Location = new Point(675, 91);
            _Text1_43.MaxLength = 0;
            _Text1_43.Name = "_Text1_43";
            _Text1_43.RightToLeft = RightToLeft.No;
            _Text1_43.SelectTextOnEnter = true;
            _Text1_43.Size = new Size(35, 23);
            _Text1_43.SuppressMessages = false;
            _Text1_43.SuppressSelectOnFocus = false;
            _Text1_43.TabIndex = 164;
            _Text1_43.TabStop = false;
            _Text1_43.Tag = "ND";
            _Text1_43.UnderlineColor = System.Drawing.Color.Red;
            _Text1_43.Visible = false;
            _Text1_43.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_43.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_43.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_43.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_42
            // 
            _Text1_42.AcceptsReturn = true;
            _Text1_42.BackColor = System.Drawing.SystemColors.Window;
            _Text1_42.Cursor = Cursors.IBeam;
            _Text1_42.DataChanged = false;
            _Text1_42.DataField = "actpay.tolamt";
            _Text1_42.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_42.HasChangeHistory = false;
            _Text1_42.HasSecurity = false;
            _Text1_42.HideCaret = false;
            _Text1_42.IsGridTextBox = false;
            _Text1_42.KillF7Default = false;
            _Text1_42.Location = new Point(693, 91);
            _Text1_42.MaxLength = 0;
            _Text1_42.Name = "_Text1_42";
            _Text1_42.RightToLeft = RightToLeft.No;
            _Text1_42.SelectTextOnEnter = true;
            _Text1_42.Size = new Size(35, 23);
            _Text1_42.SuppressMessages = false;
            _Text1_42.SuppressSelectOnFocus = false;
            _Text1_42.TabIndex = 163;
            _Text1_42.TabStop = false;
            _Text1_42.Tag = "ND";
            _Text1_42.UnderlineColor = System.Drawing.Color.Red;
            _Text1_42.Visible = false;
            _Text1_42.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_42.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_42.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_42.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_41
            // 
            _Text1_41.AcceptsReturn = true;
            _Text1_41.BackColor = System.Drawing.SystemColors.Window;
            _Text1_41.Cursor = Cursors.IBeam;
            _Text1_41.DataChanged = false;
            _Text1_41.DataField = "actpay.toltyp";
            _Text1_41.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_41.HasChangeHistory = false;
            _Text1_41.HasSecurity = false;
            _Text1_41.HideCaret = false;
            _Text1_41.IsGridTextBox = false;
            _Text1_41.KillF7Default = false;
            _Text1_41.Location = new Point(735, 91);
            _Text1_41.MaxLength = 0;
            _Text1_41.Name = "_Text1_41";
            _Text1_41.RightToLeft = RightToLeft.No;
            _Text1_41.SelectTextOnEnter = true;
            _Text1_41.Size = new Size(29, 23);
            _Text1_41.SuppressMessages = false;
            _Text1_41.SuppressSelectOnFocus = false;
            _Text1_41.TabIndex = 162;
            _Text1_41.TabStop = false;
            _Text1_41.Tag = "ND";
            _Text1_41.UnderlineColor = System.Drawing.Color.Red;
            _Text1_41.Visible = false;
            _Text1_41.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_41.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_41.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_41.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_40
            // 
            _Text1_40.AcceptsReturn = true;
            _Text1_40.BackColor = System.Drawing.SystemColors.Window;
            _Text1_40.Cursor = Cursors.IBeam;
            _Text1_40.DataChanged = false;
            _Text1_40.DataField = "actpay.pomesg";
            _Text1_40.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_40.HasChangeHistory = false;
            _Text1_40.HasSecurity = false;
            _Text1_40.HideCaret = false;
            _Text1_40.IsGridTextBox = false;
            _Text1_40.KillF7Default = false;
            _Text1_40.Location = new Point(735, 65);
            _Text1_40.MaxLength = 0;
            _Text1_40.Name = "_Text1_40";
            _Text1_40.RightToLeft = RightToLeft.No;
            _Text1_40.SelectTextOnEnter = true;
            _Text1_40.Size = new Size(29, 23);
            _Text1_40.SuppressMessages = false;
            _Text1_40.SuppressSelectOnFocus = false;
            _Text1_40.TabIndex = 161;
            _Text1_40.TabStop = false;
            _Text1_40.Tag = "ND";
            _Text1_40.UnderlineColor = System.Drawing.Color.Red;
            _Text1_40.Visible = false;
            _Text1_40.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_40.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_40.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_40.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // Text2
            // 
            Text2.AcceptsReturn = true;
            Text2.BackColor = System.Drawing.SystemColors.Window;
            Text2.BorderStyle = BorderStyle.None;
            Text2.Cursor = Cursors.IBeam;
            Text2.DataChanged = true;
            Text2.DataField = "";
            Text2.ForeColor = System.Drawing.SystemColors.WindowText;
            Text2.HasChangeHistory = false;
            Text2.HasSecurity = false;
            Text2.HideCaret = false;
            Text2.IsGridTextBox = true;
            Text2.KillF7Default = false;
            Text2.Location = new Point(74, 443);
            Text2.MaxLength = 0;
            Text2.Name = "Text2";
            Text2.RightToLeft = RightToLeft.No;
            Text2.SelectTextOnEnter = true;
            Text2.Size = new Size(216, 16);
            Text2.SuppressMessages = false;
            Text2.SuppressSelectOnFocus = false;
            Text2.TabIndex = 158;
            Text2.Text = "Text2";
            Text2.UnderlineColor = System.Drawing.Color.Red;
            Text2.Visible = false;
            Text2.TextChanged += new System.EventHandler(this.Text2_TextChanged);
            Text2.Enter += new System.EventHandler(this.Text2_Enter);
            Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text2_KeyDown);
            Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text2_KeyPress);
            Text2.Leave += new System.EventHandler(this.Text2_Leave);
            Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Text2_MouseDown);
            // 
            // Grid1
            // 
            Grid1.AllowBigSelection = false;
            Grid1.AllowColumnAccessToHiddenRows = false;
            Grid1.AllowUserToResizeColumns = true;
            Grid1.AllowUserToResizeRows = false;
            Grid1.AlternateGridColors = true;
            Grid1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            Grid1.BackColor = System.Drawing.SystemColors.Window;
            Grid1.BackColorBkg = System.Drawing.Color.Gray;
            Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            Grid1.BackColorSel = System.Drawing.Color.FromArgb(51, 153, 255);
            Grid1.BorderStyle = BorderStyle.FixedSingle;
            Grid1.Calendar = false;
            Grid1.CellAlignment = 1;
            Grid1.CellBackColor = System.Drawing.Color.White;
            Grid1.CellFontBold = false;
            Grid1.CellFontItalic = false;
            Grid1.CellFontName = "Segoe UI";
            Grid1.CellFontSize = 9.0f;
            Grid1.CellFontStrikeThrough = false;
            Grid1.CellFontUnderline = false;
            Grid1.CellFontWidth = 9.0f;
            Grid1.CellForeColor = System.Drawing.Color.Black;
            Grid1.CellHeaderPicture = null;
            Grid1.CellPicture = null;
            Grid1.CellPictureAlignment = 0;
            Grid1.Clip = "";
            Grid1.Col = 1;
            Grid1.Cols = 76;
            Grid1.ColSel = 1;
            Grid1.ColumnHeaderBackColor = System.Drawing.Color.Empty;
            Grid1.ColumnHeaderForeColor = System.Drawing.SystemColors.ControlText;
            Grid1.ColumnHeadersVisible = true;
            Grid1.ColumnHeaderText = "";
            Grid1.CtlBackColor = System.Drawing.SystemColors.Control;
            Grid1.CtlEnabled = true;
            Grid1.CtlForeColor = System.Drawing.SystemColors.WindowText;
            Grid1.CtlText = "";
            Grid1.CurrentCellEnabled = true;
            Grid1.CurrentCellHasChangeHistory = false;
            Grid1.CurrentCellOverridden = false;
            Grid1.CursorDirection = 0;
            Grid1.FillRepeat = false;
            Grid1.FixedCols = 1;
            Grid1.FixedRows = 1;
            Grid1.FocusRect = false;
            Grid1.FontWidth = 9.0f;
            Grid1.ForeColorFixed = System.Drawing.SystemColors.ControlText;
            Grid1.ForeColorSel = System.Drawing.Color.White;
            Grid1.FormatString = "";
            Grid1.GridColor = System.Drawing.Color.Silver;
            Grid1.GridColorFixed = System.Drawing.Color.Black;
            Grid1.GridLinesVisible = true;
            Grid1.GridLineWidth = 1;
            Grid1.HorisontalGridLinesVisibleOnly = true;
            Grid1.IsGridWorkingControl = false;
            Grid1.IsShowingChangeHistory = false;
            Grid1.KeepLineGuidsWithRowContent = false;
            Grid1.KillHighlight = false;
            Grid1.LeftCol = 1;
            Grid1.Location = new Point(0, 391);
            Grid1.Lookup = false;
            Grid1.MaxRows = 5000;
            Grid1.MouseIcon = null;
            Grid1.Name = "Grid1";
            Grid1.NoEditFlag = false;
            Grid1.Outlook = false;
            Grid1.Picklist = false;
            Grid1.PictureBackColor = System.Drawing.SystemColors.Control;
            Grid1.PictureType = 0;
            Grid1.Quicklist = false;
            Grid1.Redraw = false;
            Grid1.Row = 1;
            Grid1.RowHeadersVisible = true;
            Grid1.RowHeightMin = 0;
            Grid1.Rows = 21;
            Grid1.RowSel = 1;
            Grid1.ScrollBars = ScrollBars.Both;
            Grid1.ScrollTrack = false;
            Grid1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            Grid1.Shortcut = false;
            Grid1.Size = new Size(824, 102);
            Grid1.SortColumn = 0;
            Grid1.SortOrder = SortOrder.None;
            Grid1.SuppressEnterCell = false;
            Grid1.SuppressLeaveCell = false;
            Grid1.SupressDefault = false;
            Grid1.TabIndex = 52;
            Grid1.Tag = "vndcnt";
            Grid1.TextDefault = "";
            Grid1.TextDisplay = true;
            Grid1.TextOffset = 0;
            Grid1.TopRow = 1;
            Grid1.UserTag1 = "";
            Grid1.WordWrap = false;
            Grid1.ColResize += new UIManagement.MBGrid.ColResizeHandler(Grid1_ColResize);
            Grid1.DblClick += new UIManagement.MBGrid.DblClickHandler(Grid1_DblClick);
            Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(Grid1_KeyDownEvent);
            Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Grid1_KeyPressEvent);
            Grid1.ColumnHeaderDblClick += new UIManagement.MBGrid.ColumnHeaderDblClickHandler(Grid1_ColumnHeaderDblClick);
            Grid1.Leave += new System.EventHandler(Grid1_Leave);
            Grid1.Enter += new System.EventHandler(Grid1_Enter);
            Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(Grid1_MouseDownEvent);
            Grid1.LeaveCell += new UIManagement.MBGrid.LeaveCellHandler(Grid1_LeaveCell);
            Grid1.RowColChange += new UIManagement.MBGrid.RowColChangeHandler(Grid1_RowColChange);
            Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(Grid1_Scroll);
            // 
            // mbToolBar1
            // 
            mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            mbToolBar1.Dock = DockStyle.Top;
            mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            mbToolBar1.Location = new Point(0, 24);
            mbToolBar1.Name = "mbToolBar1";
            mbToolBar1.Size = new Size(824, 27);
            mbToolBar1.TabIndex = 160;
            mbToolBar1.TabStop = false;
            // 
            // SSTab1
            // 
            SSTab1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            SSTab1.Controls.Add(tabPage1);
            SSTab1.Controls.Add(_SSTab1_TabPage0);
            SSTab1.Controls.Add(_SSTab1_TabPage1);
            SSTab1.Controls.Add(tabPage2);
            SSTab1.Controls.Add(tabPage3);
            SSTab1.Controls.Add(tabPage4);
            SSTab1.ItemSize = new Size(102, 22);
            SSTab1.Location = new Point(12, 120);
            SSTab1.Multiline = true;
            SSTab1.Name = "SSTab1";
            SSTab1.SelectedIndex = 0;
            SSTab1.Size = new Size(802, 265);
            SSTab1.TabIndex = 4;
            SSTab1.TabStop = false;
            SSTab1.SelectedIndexChanged += new System.EventHandler(this.SSTab1_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            tabPage1.BackColor = System.Drawing.Color.Transparent;
            tabPage1.Controls.Add(Picture1);
            tabPage1.Location = new Point(4, 26);
            tabPage1.Name = "tabPage1";
            tabPage1.Size = new Size(794, 235);
            tabPage1.TabIndex = 3;
            tabPage1.Text = "General Information";
            tabPage1.UseVisualStyleBackColor = true;
            // 
            // Picture1
            // 
            Picture1.BackColor = System.Drawing.SystemColors.Control;
            Picture1.Controls.Add(_Text1_12);
            Picture1.Controls.Add(_Text1_4);
            Picture1.Controls.Add(_Text1_15);
            Picture1.Controls.Add(_Text1_19);
            Picture1.Controls.Add(_Combo1_3);
            Picture1.Controls.Add(_Text1_18);
            Picture1.Controls.Add(_Text1_5);
            Picture1.Controls.Add(_Text1_36);
            Picture1.Controls.Add(_Text1_25);
            Picture1.Controls.Add(_Text1_6);
            Picture1.Controls.Add(_Text1_7);
            Picture1.CurrentX = 0;
            Picture1.CurrentY = 0;
            Picture1.DataField = "";
            Picture1.Dock = DockStyle.Fill;
            Picture1.DrawMode = 0;
            Picture1.DrawStyle = 0;
            Picture1.DrawWidth = 1;
            Picture1.FillColor = System.Drawing.SystemColors.ControlText;
            Picture1.FillStyle = 0;
            Picture1.Location = new Point(0, 0);
            Picture1.MouseIcon = null;
            Picture1.Name = "Picture1";
            Picture1.PaintBackground = true;
            Picture1.Redraw = true;
            Picture1.Size = new Size(794, 235);
            Picture1.TabIndex = 18;
            picture1StringFormat.Alignment = StringAlignment.Near;
            picture1StringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            picture1StringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            picture1StringFormat.LineAlignment = StringAlignment.Near;
            picture1StringFormat.Trimming = System.Drawing.StringTrimming.None;
            Picture1.TextWidthStringFormat = picture1StringFormat;
            // 
            // _Text1_12
            // 
            _Text1_12.AcceptsReturn = true;
            _Text1_12.BackColor = System.Drawing.SystemColors.Window;
            _Text1_12.Cursor = Cursors.IBeam;
            _Text1_12.DataChanged = true;
            _Text1_12.DataField = "actpay.prmeml";
            _Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_12.HasChangeHistory = false;
            _Text1_12.HasSecurity = false;
            _Text1_12.HideCaret = false;
            _Text1_12.IsGridTextBox = false;
            _Text1_12.KillF7Default = false;
            _Text1_12.Location = new Point(110, 162);
            _Text1_12.MaxLength = 0;
            _Text1_12.Name = "_Text1_12";
            _Text1_12.RightToLeft = RightToLeft.No;
            _Text1_12.SelectTextOnEnter = true;
            _Text1_12.Size = new Size(200, 23);
            _Text1_12.SuppressMessages = false;
            _Text1_12.SuppressSelectOnFocus = false;
            _Text1_12.TabIndex = 11;
            _Text1_12.Tag = " ";
            _Text1_12.Text = "Primary Email";
            _Text1_12.UnderlineColor = System.Drawing.Color.Red;
            _Text1_12.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_12.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_4
            // 
            _Text1_4.AcceptsReturn = true;
            _Text1_4.BackColor = System.Drawing.SystemColors.Window;
            _Text1_4.Cursor = Cursors.IBeam;
            _Text1_4.DataChanged = true;
            _Text1_4.DataField = "actpay.addrs1";
            _Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_4.HasChangeHistory = false;
            _Text1_4.HasSecurity = false;
            _Text1_4.HideCaret = false;
            _Text1_4.IsGridTextBox = false;
            _Text1_4.KillF7Default = false;
            _Text1_4.Location = new Point(110, 54);
            _Text1_4.MaxLength = 0;
            _Text1_4.Name = "_Text1_4";
            _Text1_4.RightToLeft = RightToLeft.No;
            _Text1_4.SelectTextOnEnter = true;
            _Text1_4.Size = new Size(200, 23);
            _Text1_4.SuppressMessages = false;
            _Text1_4.SuppressSelectOnFocus = false;
            _Text1_4.TabIndex = 6;
            _Text1_4.Tag = " ";
            _Text1_4.Text = "Address";
            _Text1_4.UnderlineColor = System.Drawing.Color.Red;
            _Text1_4.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_4.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_15
            // 
            _Text1_15.AcceptsReturn = true;
            _Text1_15.BackColor = System.Drawing.SystemColors.Window;
            _Text1_15.Cursor = Cursors.IBeam;
            _Text1_15.DataChanged = true;
            _Text1_15.DataField = "actpay.ownnme";
            _Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_15.HasChangeHistory = false;
            _Text1_15.HasSecurity = false;
            _Text1_15.HideCaret = false;
            _Text1_15.IsGridTextBox = false;
            _Text1_15.KillF7Default = false;
            _Text1_15.Location = new Point(110, 17);
            _Text1_15.MaxLength = 0;
            _Text1_15.Name = "_Text1_15";
            _Text1_15.RightToLeft = RightToLeft.No;
            _Text1_15.SelectTextOnEnter = true;
            _Text1_15.Size = new Size(200, 23);
            _Text1_15.SuppressMessages = false;
            _Text1_15.SuppressSelectOnFocus = false;
            _Text1_15.TabIndex = 5;
            _Text1_15.Tag = " ";
            _Text1_15.Text = "Owner's Name";
            _Text1_15.UnderlineColor = System.Drawing.Color.Red;
            _Text1_15.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_15.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_19
            // 
            _Text1_19.AcceptsReturn = true;
            _Text1_19.BackColor = System.Drawing.SystemColors.Window;
            _Text1_19.Cursor = Cursors.IBeam;
            _Text1_19.DataChanged = true;
            _Text1_19.DataField = "actpay.usrdf2";
            _Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_19.HasChangeHistory = false;
            _Text1_19.HasSecurity = false;
            _Text1_19.HideCaret = false;
            _Text1_19.IsGridTextBox = false;
            _Text1_19.KillF7Default = false;
            _Text1_19.Location = new Point(473, 135);
            _Text1_19.MaxLength = 0;
            _Text1_19.Name = "_Text1_19";
            _Text1_19.RightToLeft = RightToLeft.No;
            _Text1_19.SelectTextOnEnter = true;
            _Text1_19.Size = new Size(200, 23);
            _Text1_19.SuppressMessages = false;
            _Text1_19.SuppressSelectOnFocus = false;
            _Text1_19.TabIndex = 15;
            _Text1_19.Tag = " ";
            _Text1_19.Text = "UserDef2";
            _Text1_19.UnderlineColor = System.Drawing.Color.Red;
            _Text1_19.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_19.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Combo1_3
            // 
            _Combo1_3.BackColor = System.Drawing.SystemColors.Window;
            _Combo1_3.Cursor = Cursors.Default;
            _Combo1_3.DataChanged = false;
            _Combo1_3.DataField = "actpay.minsts";
            _Combo1_3.DropDownStyle = ComboBoxStyle.DropDownList;
            _Combo1_3.DropDownStyleIsDropDown = false;
            _Combo1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            _Combo1_3.HasChangeHistory = false;
            _Combo1_3.HasSecurity = false;
            _Combo1_3.Location = new Point(473, 17);
            _Combo1_3.Name = "_Combo1_3";
            _Combo1_3.RightToLeft = RightToLeft.No;
            _Combo1_3.Size = new Size(200, 23);
            _Combo1_3.TabIndex = 12;
            _Combo1_3.Tag = "";
            _Combo1_3.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
            _Combo1_3.Click += new System.EventHandler(this.combo1_Click);
            _Combo1_3.Enter += new System.EventHandler(this.Combo1_Enter);
            _Combo1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo1_KeyDown);
            _Combo1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
            // 
            // _Text1_18
            // 
            _Text1_18.AcceptsReturn = true;
            _Text1_18.BackColor = System.Drawing.SystemColors.Window;
            _Text1_18.Cursor = Cursors.IBeam;
            _Text1_18.DataChanged = true;
            _Text1_18.DataField = "actpay.usrdf1";
            _Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_18.HasChangeHistory = false;
            _Text1_18.HasSecurity = false;
            _Text1_18.HideCaret = false;
            _Text1_18.IsGridTextBox = false;
            _Text1_18.KillF7Default = false;
            _Text1_18.Location = new Point(473, 108);
            _Text1_18.MaxLength = 0;
            _Text1_18.Name = "_Text1_18";
            _Text1_18.RightToLeft = RightToLeft.No;
            _Text1_18.SelectTextOnEnter = true;
            _Text1_18.Size = new Size(200, 23);
            _Text1_18.SuppressMessages = false;
            _Text1_18.SuppressSelectOnFocus = false;
            _Text1_18.TabIndex = 14;
            _Text1_18.Tag = " ";
            _Text1_18.Text = "UserDef1";
            _Text1_18.UnderlineColor = System.Drawing.Color.Red;
            _Text1_18.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_18.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_5
            // 
            _Text1_5.AcceptsReturn = true;
            _Text1_5.BackColor = System.Drawing.SystemColors.Window;
            _Text1_5.Cursor = Cursors.IBeam;
            _Text1_5.DataChanged = true;
            _Text1_5.DataField = "actpay.addrs2";
            _Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_5.HasChangeHistory = false;
            _Text1_5.HasSecurity = false;
            _Text1_5.HideCaret = false;
            _Text1_5.IsGridTextBox = false;
            _Text1_5.KillF7Default = false;
            _Text1_5.Location = new Point(110, 81);
            _Text1_5.MaxLength = 0;
            _Text1_5.Name = "_Text1_5";
            _Text1_5.RightToLeft = RightToLeft.No;
            _Text1_5.SelectTextOnEnter = true;
            _Text1_5.Size = new Size(200, 23);
            _Text1_5.SuppressMessages = false;
            _Text1_5.SuppressSelectOnFocus = false;
            _Text1_5.TabIndex = 7;
            _Text1_5.Tag = " ";
            _Text1_5.Text = "Address2";
            _Text1_5.UnderlineColor = System.Drawing.Color.Red;
            _Text1_5.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_5.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_36
            // 
            _Text1_36.AcceptsReturn = true;
            _Text1_36.BackColor = System.Drawing.SystemColors.Window;
            _Text1_36.Cursor = Cursors.IBeam;
            _Text1_36.DataChanged = true;
            _Text1_36.DataField = "actpay.taxdst";
            _Text1_36.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_36.HasChangeHistory = false;
            _Text1_36.HasSecurity = false;
            _Text1_36.HideCaret = false;
            _Text1_36.IsGridTextBox = false;
            _Text1_36.KillF7Default = false;
            _Text1_36.Location = new Point(473, 54);
            _Text1_36.MaxLength = 0;
            _Text1_36.Name = "_Text1_36";
            _Text1_36.RightToLeft = RightToLeft.No;
            _Text1_36.SelectTextOnEnter = true;
            _Text1_36.Size = new Size(200, 23);
            _Text1_36.SuppressMessages = false;
            _Text1_36.SuppressSelectOnFocus = false;
            _Text1_36.TabIndex = 13;
            _Text1_36.Tag = " ";
            _Text1_36.Text = "Tax District";
            _Text1_36.UnderlineColor = System.Drawing.Color.Red;
            _Text1_36.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_36.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_36.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_36.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_25
            // 
            _Text1_25.AcceptsReturn = true;
            _Text1_25.BackColor = System.Drawing.SystemColors.Window;
            _Text1_25.Cursor = Cursors.IBeam;
            _Text1_25.DataChanged = true;
            _Text1_25.DataField = "actpay.state_";
            _Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_25.HasChangeHistory = false;
            _Text1_25.HasSecurity = false;
            _Text1_25.HideCaret = false;
            _Text1_25.IsGridTextBox = false;
            _Text1_25.KillF7Default = false;
            _Text1_25.Location = new Point(110, 135);
            _Text1_25.MaxLength = 0;
            _Text1_25.Name = "_Text1_25";
            _Text1_25.RightToLeft = RightToLeft.No;
            _Text1_25.SelectTextOnEnter = true;
            _Text1_25.Size = new Size(40, 23);
            _Text1_25.SuppressMessages = false;
            _Text1_25.SuppressSelectOnFocus = false;
            _Text1_25.TabIndex = 9;
            _Text1_25.Tag = " ";
            _Text1_25.Text = "Ste";
            _Text1_25.UnderlineColor = System.Drawing.Color.Red;
            _Text1_25.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_25.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_6
            // 
            _Text1_6.AcceptsReturn = true;
            _Text1_6.BackColor = System.Drawing.SystemColors.Window;
            _Text1_6.Cursor = Cursors.IBeam;
            _Text1_6.DataChanged = true;
            _Text1_6.DataField = "actpay.ctynme";
            _Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_6.HasChangeHistory = false;
            _Text1_6.HasSecurity = false;
            _Text1_6.HideCaret = false;
            _Text1_6.IsGridTextBox = false;
            _Text1_6.KillF7Default = false;
            _Text1_6.Location = new Point(110, 108);
            _Text1_6.MaxLength = 0;
            _Text1_6.Name = "_Text1_6";
            _Text1_6.RightToLeft = RightToLeft.No;
            _Text1_6.SelectTextOnEnter = true;
            _Text1_6.Size = new Size(200, 23);
            _Text1_6.SuppressMessages = false;
            _Text1_6.SuppressSelectOnFocus = false;
            _Text1_6.TabIndex = 8;
            _Text1_6.Tag = " ";
            _Text1_6.Text = "City";
            _Text1_6.UnderlineColor = System.Drawing.Color.Red;
            _Text1_6.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_6.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_7
            // 
            _Text1_7.AcceptsReturn = true;
            _Text1_7.BackColor = System.Drawing.SystemColors.Window;
            _Text1_7.Cursor = Cursors.IBeam;
            _Text1_7.DataChanged = true;
            _Text1_7.DataField = "actpay.zipcde";
            _Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_7.HasChangeHistory = false;
            _Text1_7.HasSecurity = false;
            _Text1_7.HideCaret = false;
            _Text1_7.IsGridTextBox = false;
            _Text1_7.KillF7Default = false;
            _Text1_7.Location = new Point(220, 135);
            _Text1_7.MaxLength = 0;
            _Text1_7.Name = "_Text1_7";
            _Text1_7.RightToLeft = RightToLeft.No;
            _Text1_7.SelectTextOnEnter = true;
            _Text1_7.Size = new Size(90, 23);
            _Text1_7.SuppressMessages = false;
            _Text1_7.SuppressSelectOnFocus = false;
            _Text1_7.TabIndex = 10;
            _Text1_7.Tag = " ";
            _Text1_7.Text = "Zip";
            _Text1_7.UnderlineColor = System.Drawing.Color.Red;
            _Text1_7.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_7.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _SSTab1_TabPage0
            // 
            _SSTab1_TabPage0.BackColor = System.Drawing.Color.Transparent;
            _SSTab1_TabPage0.Controls.Add(Picture2);
            _SSTab1_TabPage0.Location = new Point(4, 26);
            _SSTab1_TabPage0.Name = "_SSTab1_TabPage0";
            _SSTab1_TabPage0.Size = new Size(794, 235);
            _SSTab1_TabPage0.TabIndex = 0;
            _SSTab1_TabPage0.Text = "Financial Information";
            _SSTab1_TabPage0.UseVisualStyleBackColor = true;
            // 
            // Picture2
            // 
            Picture2.BackColor = System.Drawing.SystemColors.Control;
            Picture2.Controls.Add(_Check1_6);
            Picture2.Controls.Add(_Text1_32);
            Picture2.Controls.Add(_Text1_34);
            Picture2.Controls.Add(_Text1_8);
            Picture2.Controls.Add(_Text1_33);
            Picture2.Controls.Add(_Combo1_2);
            Picture2.Controls.Add(_Text1_9);
            Picture2.Controls.Add(_Check1_0);
            Picture2.Controls.Add(_Text1_11);
            Picture2.Controls.Add(_Text1_10);
            Picture2.Controls.Add(_Text1_26);
            Picture2.CurrentX = 0;
            Picture2.CurrentY = 0;
            Picture2.Cursor = Cursors.Default;
            Picture2.DataField = "";
            Picture2.Dock = DockStyle.Fill;
            Picture2.DrawMode = 0;
            Picture2.DrawStyle = 0;
            Picture2.DrawWidth = 1;
            Picture2.FillColor = System.Drawing.SystemColors.ControlText;
            Picture2.FillStyle = 0;
            Picture2.ForeColor = System.Drawing.SystemColors.ControlText;
            Picture2.Location = new Point(0, 0);
            Picture2.MouseIcon = null;
            Picture2.Name = "Picture2";
            Picture2.PaintBackground = true;
            Picture2.Redraw = true;
            Picture2.RightToLeft = RightToLeft.No;
            Picture2.Size = new Size(794, 235);
            Picture2.TabIndex = 104;
            picture2StringFormat.Alignment = StringAlignment.Near;
            picture2StringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            picture2StringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            picture2StringFormat.LineAlignment = StringAlignment.Near;
            picture2StringFormat.Trimming = System.Drawing.StringTrimming.None;
            Picture2.TextWidthStringFormat = picture2StringFormat;
            // 
            // _Check1_6
            // 
            _Check1_6.AutoSize = true;
            _Check1_6.BackColor = System.Drawing.SystemColors.Control;
            _Check1_6.Cursor = Cursors.Default;
            _Check1_6.DataChanged = false;
            _Check1_6.DataField = "actpay.elc199";
            _Check1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_6.HasChangeHistory = false;
            _Check1_6.HasSecurity = false;
            _Check1_6.Location = new Point(473, 58);
            _Check1_6.Name = "_Check1_6";
            _Check1_6.RightToLeft = RightToLeft.No;
            _Check1_6.Size = new Size(170, 19);
            _Check1_6.TabIndex = 22;
            _Check1_6.Tag = "";
            _Check1_6.Text = "Consent for Electronic 1099";
            _Check1_6.UseVisualStyleBackColor = false;
            _Check1_6.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            _Check1_6.Click += new System.EventHandler(this.Check1_Click);
            _Check1_6.Enter += new System.EventHandler(this.Check1_Enter);
            _Check1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            _Check1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_32
            // 
            _Text1_32.AcceptsReturn = true;
            _Text1_32.BackColor = System.Drawing.SystemColors.Window;
            _Text1_32.Cursor = Cursors.IBeam;
            _Text1_32.DataChanged = true;
            _Text1_32.DataField = "actpay.eml199";
            _Text1_32.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_32.HasChangeHistory = false;
            _Text1_32.HasSecurity = false;
            _Text1_32.HideCaret = false;
            _Text1_32.IsGridTextBox = false;
            _Text1_32.KillF7Default = false;
            _Text1_32.Location = new Point(473, 81);
            _Text1_32.MaxLength = 0;
            _Text1_32.Name = "_Text1_32";
            _Text1_32.RightToLeft = RightToLeft.No;
            _Text1_32.SelectTextOnEnter = true;
            _Text1_32.Size = new Size(200, 23);
            _Text1_32.SuppressMessages = false;
            _Text1_32.SuppressSelectOnFocus = false;
            _Text1_32.TabIndex = 23;
            _Text1_32.Tag = " ";
            _Text1_32.Text = "Email Address";
            _Text1_32.UnderlineColor = System.Drawing.Color.Red;
            _Text1_32.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_32.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_32.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_32.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_34
            // 
            _Text1_34.AcceptsReturn = true;
            _Text1_34.BackColor = System.Drawing.SystemColors.Window;
            _Text1_34.Cursor = Cursors.IBeam;
            _Text1_34.DataChanged = true;
            _Text1_34.DataField = "actpay.endbal";
            _Text1_34.Enabled = false;
            _Text1_34.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_34.HasChangeHistory = false;
            _Text1_34.HasSecurity = false;
            _Text1_34.HideCaret = false;
            _Text1_34.IsGridTextBox = false;
            _Text1_34.KillF7Default = false;
            _Text1_34.Location = new Point(473, 189);
            _Text1_34.MaxLength = 0;
            _Text1_34.Name = "_Text1_34";
            _Text1_34.RightToLeft = RightToLeft.No;
            _Text1_34.SelectTextOnEnter = true;
            _Text1_34.Size = new Size(200, 23);
            _Text1_34.SuppressMessages = false;
            _Text1_34.SuppressSelectOnFocus = false;
            _Text1_34.TabIndex = 25;
            _Text1_34.TabStop = false;
            _Text1_34.Tag = " ";
            _Text1_34.Text = "Ending";
            _Text1_34.TextAlign = HorizontalAlignment.Right;
            _Text1_34.UnderlineColor = System.Drawing.Color.Red;
            _Text1_34.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_34.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_34.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_34.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_8
            // 
            _Text1_8.AcceptsReturn = true;
            _Text1_8.BackColor = System.Drawing.SystemColors.Window;
            _Text1_8.Cursor = Cursors.IBeam;
            _Text1_8.DataChanged = true;
            _Text1_8.DataField = "actpay.fedidn";
            _Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_8.HasChangeHistory = false;
            _Text1_8.HasSecurity = false;
            _Text1_8.HideCaret = false;
            _Text1_8.IsGridTextBox = false;
            _Text1_8.KillF7Default = false;
            _Text1_8.Location = new Point(110, 17);
            _Text1_8.MaxLength = 0;
            _Text1_8.Name = "_Text1_8";
            _Text1_8.RightToLeft = RightToLeft.No;
            _Text1_8.SelectTextOnEnter = true;
            _Text1_8.Size = new Size(200, 23);
            _Text1_8.SuppressMessages = false;
            _Text1_8.SuppressSelectOnFocus = false;
            _Text1_8.TabIndex = 15;
            _Text1_8.Tag = " ";
            _Text1_8.Text = "Federal ID#";
            _Text1_8.UnderlineColor = System.Drawing.Color.Red;
            _Text1_8.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_8.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_33
            // 
            _Text1_33.AcceptsReturn = true;
            _Text1_33.BackColor = System.Drawing.SystemColors.Window;
            _Text1_33.Cursor = Cursors.IBeam;
            _Text1_33.DataChanged = true;
            _Text1_33.DataField = "actpay.begbal";
            _Text1_33.Enabled = false;
            _Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_33.HasChangeHistory = false;
            _Text1_33.HasSecurity = false;
            _Text1_33.HideCaret = false;
            _Text1_33.IsGridTextBox = false;
            _Text1_33.KillF7Default = false;
            _Text1_33.Location = new Point(473, 162);
            _Text1_33.MaxLength = 0;
            _Text1_33.Name = "_Text1_33";
            _Text1_33.RightToLeft = RightToLeft.No;
            _Text1_33.SelectTextOnEnter = true;
            _Text1_33.Size = new Size(200, 23);
            _Text1_33.SuppressMessages = false;
            _Text1_33.SuppressSelectOnFocus = false;
            _Text1_33.TabIndex = 24;
            _Text1_33.TabStop = false;
            _Text1_33.Tag = " ";
            _Text1_33.Text = "Beginning";
            _Text1_33.TextAlign = HorizontalAlignment.Right;
            _Text1_33.UnderlineColor = System.Drawing.Color.Red;
            _Text1_33.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_33.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Combo1_2
            // 
            _Combo1_2.BackColor = System.Drawing.SystemColors.Window;
            _Combo1_2.Cursor = Cursors.Default;
            _Combo1_2.DataChanged = false;
            _Combo1_2.DataField = "actpay.prt199";
            _Combo1_2.DropDownStyle = ComboBoxStyle.DropDownList;
            _Combo1_2.DropDownStyleIsDropDown = false;
            _Combo1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            _Combo1_2.HasChangeHistory = false;
            _Combo1_2.HasSecurity = false;
            _Combo1_2.Location = new Point(473, 16);
            _Combo1_2.Name = "_Combo1_2";
            _Combo1_2.RightToLeft = RightToLeft.No;
            _Combo1_2.Size = new Size(200, 23);
            _Combo1_2.TabIndex = 21;
            _Combo1_2.Tag = "";
            _Combo1_2.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
            _Combo1_2.Click += new System.EventHandler(this.combo1_Click);
            _Combo1_2.Enter += new System.EventHandler(this.Combo1_Enter);
            _Combo1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo1_KeyDown);
            _Combo1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
            // 
            // _Text1_9
            // 
            _Text1_9.AcceptsReturn = true;
            _Text1_9.BackColor = System.Drawing.SystemColors.Window;
            _Text1_9.Cursor = Cursors.IBeam;
            _Text1_9.DataChanged = true;
            _Text1_9.DataField = "actpay.steidn";
            _Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_9.HasChangeHistory = false;
            _Text1_9.HasSecurity = false;
            _Text1_9.HideCaret = false;
            _Text1_9.IsGridTextBox = false;
            _Text1_9.KillF7Default = false;
            _Text1_9.Location = new Point(110, 44);
            _Text1_9.MaxLength = 0;
            _Text1_9.Name = "_Text1_9";
            _Text1_9.RightToLeft = RightToLeft.No;
            _Text1_9.SelectTextOnEnter = true;
            _Text1_9.Size = new Size(200, 23);
            _Text1_9.SuppressMessages = false;
            _Text1_9.SuppressSelectOnFocus = false;
            _Text1_9.TabIndex = 16;
            _Text1_9.Tag = " ";
            _Text1_9.Text = "State ID#";
            _Text1_9.UnderlineColor = System.Drawing.Color.Red;
            _Text1_9.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_9.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Check1_0
            // 
            _Check1_0.AutoSize = true;
            _Check1_0.BackColor = System.Drawing.SystemColors.Control;
            _Check1_0.Cursor = Cursors.Default;
            _Check1_0.DataChanged = false;
            _Check1_0.DataField = "actpay.intrnl";
            _Check1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_0.HasChangeHistory = false;
            _Check1_0.HasSecurity = false;
            _Check1_0.Location = new Point(110, 191);
            _Check1_0.Name = "_Check1_0";
            _Check1_0.RightToLeft = RightToLeft.No;
            _Check1_0.Size = new Size(106, 19);
            _Check1_0.TabIndex = 20;
            _Check1_0.Tag = "ND";
            _Check1_0.Text = "Internal Vendor";
            _Check1_0.UseVisualStyleBackColor = false;
            _Check1_0.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            _Check1_0.Click += new System.EventHandler(this.Check1_Click);
            _Check1_0.Enter += new System.EventHandler(this.Check1_Enter);
            _Check1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            _Check1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_11
            // 
            _Text1_11.AcceptsReturn = true;
            _Text1_11.BackColor = System.Drawing.SystemColors.Window;
            _Text1_11.Cursor = Cursors.IBeam;
            _Text1_11.DataChanged = true;
            _Text1_11.DataField = "actpay.actnum";
            _Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_11.HasChangeHistory = false;
            _Text1_11.HasSecurity = false;
            _Text1_11.HideCaret = false;
            _Text1_11.IsGridTextBox = false;
            _Text1_11.KillF7Default = false;
            _Text1_11.Location = new Point(110, 81);
            _Text1_11.MaxLength = 0;
            _Text1_11.Name = "_Text1_11";
            _Text1_11.RightToLeft = RightToLeft.No;
            _Text1_11.SelectTextOnEnter = true;
            _Text1_11.Size = new Size(200, 23);
            _Text1_11.SuppressMessages = false;
            _Text1_11.SuppressSelectOnFocus = false;
            _Text1_11.TabIndex = 17;
            _Text1_11.Tag = " ";
            _Text1_11.Text = "Account#";
            _Text1_11.UnderlineColor = System.Drawing.Color.Red;
            _Text1_11.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_11.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_10
            // 
            _Text1_10.AcceptsReturn = true;
            _Text1_10.BackColor = System.Drawing.SystemColors.Window;
            _Text1_10.Cursor = Cursors.IBeam;
            _Text1_10.DataChanged = true;
            _Text1_10.DataField = "actpay.resnum";
            _Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_10.HasChangeHistory = false;
            _Text1_10.HasSecurity = false;
            _Text1_10.HideCaret = false;
            _Text1_10.IsGridTextBox = false;
            _Text1_10.KillF7Default = false;
            _Text1_10.Location = new Point(110, 135);
            _Text1_10.MaxLength = 0;
            _Text1_10.Name = "_Text1_10";
            _Text1_10.RightToLeft = RightToLeft.No;
            _Text1_10.SelectTextOnEnter = true;
            _Text1_10.Size = new Size(200, 23);
            _Text1_10.SuppressMessages = false;
            _Text1_10.SuppressSelectOnFocus = false;
            _Text1_10.TabIndex = 19;
            _Text1_10.Tag = " ";
            _Text1_10.Text = "Resale#";
            _Text1_10.UnderlineColor = System.Drawing.Color.Red;
            _Text1_10.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_10.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_26
            // 
            _Text1_26.AcceptsReturn = true;
            _Text1_26.BackColor = System.Drawing.SystemColors.Window;
            _Text1_26.Cursor = Cursors.IBeam;
            _Text1_26.DataChanged = true;
            _Text1_26.DataField = "actpay.licnum";
            _Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_26.HasChangeHistory = false;
            _Text1_26.HasSecurity = false;
            _Text1_26.HideCaret = false;
            _Text1_26.IsGridTextBox = false;
            _Text1_26.KillF7Default = false;
            _Text1_26.Location = new Point(110, 108);
            _Text1_26.MaxLength = 0;
            _Text1_26.Name = "_Text1_26";
            _Text1_26.RightToLeft = RightToLeft.No;
            _Text1_26.SelectTextOnEnter = true;
            _Text1_26.Size = new Size(200, 23);
            _Text1_26.SuppressMessages = false;
            _Text1_26.SuppressSelectOnFocus = false;
            _Text1_26.TabIndex = 18;
            _Text1_26.Tag = " ";
            _Text1_26.Text = "License #";
            _Text1_26.UnderlineColor = System.Drawing.Color.Red;
            _Text1_26.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_26.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_26.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_26.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _SSTab1_TabPage1
            // 
            _SSTab1_TabPage1.BackColor = System.Drawing.Color.Transparent;
            _SSTab1_TabPage1.Controls.Add(Picture3);
            _SSTab1_TabPage1.Location = new Point(4, 26);
            _SSTab1_TabPage1.Name = "_SSTab1_TabPage1";
            _SSTab1_TabPage1.Size = new Size(794, 235);
            _SSTab1_TabPage1.TabIndex = 1;
            _SSTab1_TabPage1.Text = "Invoice Defaults";
            _SSTab1_TabPage1.UseVisualStyleBackColor = true;
            // 
            // Picture3
            // 
            Picture3.BackColor = System.Drawing.SystemColors.Control;
            Picture3.Controls.Add(_Combo1_9);
            Picture3.Controls.Add(_Check1_5);
            Picture3.Controls.Add(_Check1_4);
            Picture3.Controls.Add(_Text1_29);
            Picture3.Controls.Add(_Text1_27);
            Picture3.Controls.Add(_Text1_28);
            Picture3.Controls.Add(_Text1_37);
            Picture3.Controls.Add(_Check1_1);
            Picture3.Controls.Add(_Combo1_5);
            Picture3.Controls.Add(_Combo1_4);
            Picture3.Controls.Add(_Text1_24);
            Picture3.Controls.Add(_Text1_23);
            Picture3.Controls.Add(_Cmb_Lst_4);
            Picture3.Controls.Add(_Combo1_6);
            Picture3.Controls.Add(_Text1_53);
            Picture3.CurrentX = 0;
            Picture3.CurrentY = 0;
            Picture3.Cursor = Cursors.Default;
            Picture3.DataField = "";
            Picture3.Dock = DockStyle.Fill;
            Picture3.DrawMode = 0;
            Picture3.DrawStyle = 0;
            Picture3.DrawWidth = 1;
            Picture3.FillColor = System.Drawing.SystemColors.ControlText;
            Picture3.FillStyle = 0;
            Picture3.ForeColor = System.Drawing.SystemColors.ControlText;
            Picture3.Location = new Point(0, 0);
            Picture3.MouseIcon = null;
            Picture3.Name = "Picture3";
            Picture3.PaintBackground = true;
            Picture3.Redraw = true;
            Picture3.RightToLeft = RightToLeft.No;
            Picture3.Size = new Size(794, 235);
            Picture3.TabIndex = 103;
            picture3StringFormat.Alignment = StringAlignment.Near;
            picture3StringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            picture3StringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            picture3StringFormat.LineAlignment = StringAlignment.Near;
            picture3StringFormat.Trimming = System.Drawing.StringTrimming.None;
            Picture3.TextWidthStringFormat = picture3StringFormat;
            // 
            // _Combo1_9
            // 
            _Combo1_9.BackColor = System.Drawing.SystemColors.Window;
            _Combo1_9.Cursor = Cursors.Default;
            _Combo1_9.DataChanged = false;
            _Combo1_9.DataField = "actpay.utwarn";
            _Combo1_9.DropDownStyle = ComboBoxStyle.DropDownList;
            _Combo1_9.DropDownStyleIsDropDown = false;
            _Combo1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            _Combo1_9.HasChangeHistory = false;
            _Combo1_9.HasSecurity = false;
            _Combo1_9.Location = new Point(473, 138);
            _Combo1_9.Name = "_Combo1_9";
            _Combo1_9.RightToLeft = RightToLeft.No;
            _Combo1_9.Size = new Size(225, 23);
            _Combo1_9.TabIndex = 38;
            _Combo1_9.Tag = "";
            _Combo1_9.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
            _Combo1_9.Click += new System.EventHandler(this.combo1_Click);
            _Combo1_9.Enter += new System.EventHandler(this.Combo1_Enter);
            _Combo1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo1_KeyDown);
            _Combo1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
            // 
            // _Check1_5
            // 
            _Check1_5.AutoSize = true;
            _Check1_5.BackColor = System.Drawing.SystemColors.Control;
            _Check1_5.Cursor = Cursors.Default;
            _Check1_5.DataChanged = false;
            _Check1_5.DataField = "actpay.dupchk";
            _Check1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_5.HasChangeHistory = false;
            _Check1_5.HasSecurity = false;
            _Check1_5.Location = new Point(473, 177);
            _Check1_5.Name = "_Check1_5";
            _Check1_5.RightToLeft = RightToLeft.No;
            _Check1_5.Size = new Size(199, 19);
            _Check1_5.TabIndex = 39;
            _Check1_5.Tag = "ND";
            _Check1_5.Text = "Allow duplicate invoice numbers";
            _Check1_5.UseVisualStyleBackColor = false;
            _Check1_5.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            _Check1_5.Click += new System.EventHandler(this.Check1_Click);
            _Check1_5.Enter += new System.EventHandler(this.Check1_Enter);
            _Check1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            _Check1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Check1_4
            // 
            _Check1_4.AutoSize = true;
            _Check1_4.BackColor = System.Drawing.SystemColors.Control;
            _Check1_4.Cursor = Cursors.Default;
            _Check1_4.DataChanged = false;
            _Check1_4.DataField = "actpay.hotlst";
            _Check1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_4.HasChangeHistory = false;
            _Check1_4.HasSecurity = false;
            _Check1_4.Location = new Point(160, 204);
            _Check1_4.Name = "_Check1_4";
            _Check1_4.RightToLeft = RightToLeft.No;
            _Check1_4.Size = new Size(125, 19);
            _Check1_4.TabIndex = 33;
            _Check1_4.Tag = "ND";
            _Check1_4.Text = "Put on the Hot List";
            _Check1_4.UseVisualStyleBackColor = false;
            _Check1_4.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            _Check1_4.Click += new System.EventHandler(this.Check1_Click);
            _Check1_4.Enter += new System.EventHandler(this.Check1_Enter);
            _Check1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            _Check1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_29
            // 
            _Text1_29.AcceptsReturn = true;
            _Text1_29.BackColor = System.Drawing.SystemColors.Window;
            _Text1_29.Cursor = Cursors.IBeam;
            _Text1_29.DataChanged = true;
            _Text1_29.DataField = "actpay.dscrte";
            _Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_29.HasChangeHistory = false;
            _Text1_29.HasSecurity = false;
            _Text1_29.HideCaret = false;
            _Text1_29.IsGridTextBox = false;
            _Text1_29.KillF7Default = false;
            _Text1_29.Location = new Point(160, 71);
            _Text1_29.MaxLength = 0;
            _Text1_29.Name = "_Text1_29";
            _Text1_29.RightToLeft = RightToLeft.No;
            _Text1_29.SelectTextOnEnter = true;
            _Text1_29.Size = new Size(150, 23);
            _Text1_29.SuppressMessages = false;
            _Text1_29.SuppressSelectOnFocus = false;
            _Text1_29.TabIndex = 29;
            _Text1_29.Tag = " ";
            _Text1_29.Text = "Disc Rate";
            _Text1_29.TextAlign = HorizontalAlignment.Right;
            _Text1_29.UnderlineColor = System.Drawing.Color.Red;
            _Text1_29.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_29.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_29.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_29.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_27
            // 
            _Text1_27.AcceptsReturn = true;
            _Text1_27.BackColor = System.Drawing.SystemColors.Window;
            _Text1_27.Cursor = Cursors.IBeam;
            _Text1_27.DataChanged = true;
            _Text1_27.DataField = "actpay.dscdte";
            _Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_27.HasChangeHistory = false;
            _Text1_27.HasSecurity = false;
            _Text1_27.HideCaret = false;
            _Text1_27.IsGridTextBox = false;
            _Text1_27.KillF7Default = false;
            _Text1_27.Location = new Point(160, 44);
            _Text1_27.MaxLength = 0;
            _Text1_27.Name = "_Text1_27";
            _Text1_27.RightToLeft = RightToLeft.No;
            _Text1_27.SelectTextOnEnter = true;
            _Text1_27.Size = new Size(150, 23);
            _Text1_27.SuppressMessages = false;
            _Text1_27.SuppressSelectOnFocus = false;
            _Text1_27.TabIndex = 28;
            _Text1_27.Tag = " ";
            _Text1_27.Text = "Discount Date";
            _Text1_27.UnderlineColor = System.Drawing.Color.Red;
            _Text1_27.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_27.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_27.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_28
            // 
            _Text1_28.AcceptsReturn = true;
            _Text1_28.BackColor = System.Drawing.SystemColors.Window;
            _Text1_28.Cursor = Cursors.IBeam;
            _Text1_28.DataChanged = true;
            _Text1_28.DataField = "actpay.duedte";
            _Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_28.HasChangeHistory = false;
            _Text1_28.HasSecurity = false;
            _Text1_28.HideCaret = false;
            _Text1_28.IsGridTextBox = false;
            _Text1_28.KillF7Default = false;
            _Text1_28.Location = new Point(160, 17);
            _Text1_28.MaxLength = 0;
            _Text1_28.Name = "_Text1_28";
            _Text1_28.RightToLeft = RightToLeft.No;
            _Text1_28.SelectTextOnEnter = true;
            _Text1_28.Size = new Size(150, 23);
            _Text1_28.SuppressMessages = false;
            _Text1_28.SuppressSelectOnFocus = false;
            _Text1_28.TabIndex = 27;
            _Text1_28.Tag = " ";
            _Text1_28.Text = "Due Date";
            _Text1_28.UnderlineColor = System.Drawing.Color.Red;
            _Text1_28.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_28.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_37
            // 
            _Text1_37.AcceptsReturn = true;
            _Text1_37.BackColor = System.Drawing.SystemColors.Window;
            _Text1_37.Cursor = Cursors.IBeam;
            _Text1_37.DataChanged = true;
            _Text1_37.DataField = "actpay.cmprte";
            _Text1_37.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_37.HasChangeHistory = false;
            _Text1_37.HasSecurity = false;
            _Text1_37.HideCaret = false;
            _Text1_37.IsGridTextBox = false;
            _Text1_37.KillF7Default = false;
            _Text1_37.Location = new Point(160, 109);
            _Text1_37.MaxLength = 0;
            _Text1_37.Name = "_Text1_37";
            _Text1_37.RightToLeft = RightToLeft.No;
            _Text1_37.SelectTextOnEnter = true;
            _Text1_37.Size = new Size(150, 23);
            _Text1_37.SuppressMessages = false;
            _Text1_37.SuppressSelectOnFocus = false;
            _Text1_37.TabIndex = 30;
            _Text1_37.Tag = " ";
            _Text1_37.Text = "Comp Rte";
            _Text1_37.TextAlign = HorizontalAlignment.Right;
            _Text1_37.UnderlineColor = System.Drawing.Color.Red;
            _Text1_37.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_37.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_37.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_37.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Check1_1
            // 
            _Check1_1.AutoSize = true;
            _Check1_1.BackColor = System.Drawing.SystemColors.Control;
            _Check1_1.Cursor = Cursors.Default;
            _Check1_1.DataChanged = false;
            _Check1_1.DataField = "actpay.sepchk";
            _Check1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_1.HasChangeHistory = false;
            _Check1_1.HasSecurity = false;
            _Check1_1.Location = new Point(473, 202);
            _Check1_1.Name = "_Check1_1";
            _Check1_1.RightToLeft = RightToLeft.No;
            _Check1_1.Size = new Size(192, 19);
            _Check1_1.TabIndex = 40;
            _Check1_1.Tag = "";
            _Check1_1.Text = "Separate check for each invoice";
            _Check1_1.UseVisualStyleBackColor = false;
            _Check1_1.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            _Check1_1.Click += new System.EventHandler(this.Check1_Click);
            _Check1_1.Enter += new System.EventHandler(this.Check1_Enter);
            _Check1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            _Check1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Combo1_5
            // 
            _Combo1_5.BackColor = System.Drawing.SystemColors.Window;
            _Combo1_5.Cursor = Cursors.Default;
            _Combo1_5.DataChanged = false;
            _Combo1_5.DataField = "actpay.stsdft";
            _Combo1_5.DropDownStyle = ComboBoxStyle.DropDownList;
            _Combo1_5.DropDownStyleIsDropDown = false;
            _Combo1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            _Combo1_5.HasChangeHistory = false;
            _Combo1_5.HasSecurity = false;
            _Combo1_5.Location = new Point(160, 137);
            _Combo1_5.Name = "_Combo1_5";
            _Combo1_5.RightToLeft = RightToLeft.No;
            _Combo1_5.Size = new Size(150, 23);
            _Combo1_5.TabIndex = 31;
            _Combo1_5.Tag = "";
            _Combo1_5.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
            _Combo1_5.Click += new System.EventHandler(this.combo1_Click);
            _Combo1_5.Enter += new System.EventHandler(this.Combo1_Enter);
            _Combo1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo1_KeyDown);
            _Combo1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
            // 
            // _Combo1_4
            // 
            _Combo1_4.BackColor = System.Drawing.SystemColors.Window;
            _Combo1_4.Cursor = Cursors.Default;
            _Combo1_4.DataChanged = false;
            _Combo1_4.DataField = "actpay.typdft";
            _Combo1_4.DropDownStyle = ComboBoxStyle.DropDownList;
            _Combo1_4.DropDownStyleIsDropDown = false;
            _Combo1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            _Combo1_4.HasChangeHistory = false;
            _Combo1_4.HasSecurity = false;
            _Combo1_4.Location = new Point(473, 71);
            _Combo1_4.Name = "_Combo1_4";
            _Combo1_4.RightToLeft = RightToLeft.No;
            _Combo1_4.Size = new Size(225, 23);
            _Combo1_4.TabIndex = 36;
            _Combo1_4.Tag = "";
            _Combo1_4.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
            _Combo1_4.Click += new System.EventHandler(this.combo1_Click);
            _Combo1_4.Enter += new System.EventHandler(this.Combo1_Enter);
            _Combo1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo1_KeyDown);
            _Combo1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
            // 
            // _Text1_24
            // 
            _Text1_24.AcceptsReturn = true;
            _Text1_24.BackColor = System.Drawing.SystemColors.Window;
            _Text1_24.Cursor = Cursors.IBeam;
            _Text1_24.DataChanged = true;
            _Text1_24.DataField = "actpay.cdedft";
            _Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_24.HasChangeHistory = false;
            _Text1_24.HasSecurity = false;
            _Text1_24.HideCaret = false;
            _Text1_24.IsGridTextBox = false;
            _Text1_24.KillF7Default = false;
            _Text1_24.Location = new Point(473, 44);
            _Text1_24.MaxLength = 0;
            _Text1_24.Name = "_Text1_24";
            _Text1_24.RightToLeft = RightToLeft.No;
            _Text1_24.SelectTextOnEnter = true;
            _Text1_24.Size = new Size(225, 23);
            _Text1_24.SuppressMessages = false;
            _Text1_24.SuppressSelectOnFocus = false;
            _Text1_24.TabIndex = 35;
            _Text1_24.Tag = " ";
            _Text1_24.Text = "Cost Code Default";
            _Text1_24.UnderlineColor = System.Drawing.Color.Red;
            _Text1_24.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_24.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_23
            // 
            _Text1_23.AcceptsReturn = true;
            _Text1_23.BackColor = System.Drawing.SystemColors.Window;
            _Text1_23.Cursor = Cursors.IBeam;
            _Text1_23.DataChanged = true;
            _Text1_23.DataField = "actpay.lgrdft";
            _Text1_23.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_23.HasChangeHistory = false;
            _Text1_23.HasSecurity = false;
            _Text1_23.HideCaret = false;
            _Text1_23.IsGridTextBox = false;
            _Text1_23.KillF7Default = false;
            _Text1_23.Location = new Point(473, 17);
            _Text1_23.MaxLength = 0;
            _Text1_23.Name = "_Text1_23";
            _Text1_23.RightToLeft = RightToLeft.No;
            _Text1_23.SelectTextOnEnter = true;
            _Text1_23.Size = new Size(225, 23);
            _Text1_23.SuppressMessages = false;
            _Text1_23.SuppressSelectOnFocus = false;
            _Text1_23.TabIndex = 34;
            _Text1_23.Tag = " ";
            _Text1_23.Text = "Ledger Default";
            _Text1_23.UnderlineColor = System.Drawing.Color.Red;
            _Text1_23.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_23.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_23.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Combo1_6
            // 
            _Combo1_6.BackColor = System.Drawing.SystemColors.Window;
            _Combo1_6.Cursor = Cursors.Default;
            _Combo1_6.DataChanged = false;
            _Combo1_6.DataField = "actpay.wrndft";
            _Combo1_6.DropDownStyle = ComboBoxStyle.DropDownList;
            _Combo1_6.DropDownStyleIsDropDown = false;
            _Combo1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            _Combo1_6.HasChangeHistory = false;
            _Combo1_6.HasSecurity = false;
            _Combo1_6.Location = new Point(473, 109);
            _Combo1_6.Name = "_Combo1_6";
            _Combo1_6.RightToLeft = RightToLeft.No;
            _Combo1_6.Size = new Size(225, 23);
            _Combo1_6.TabIndex = 37;
            _Combo1_6.Tag = "";
            _Combo1_6.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
            _Combo1_6.Click += new System.EventHandler(this.combo1_Click);
            _Combo1_6.Enter += new System.EventHandler(this.Combo1_Enter);
            _Combo1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo1_KeyDown);
            _Combo1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
            // 
            // _Text1_53
            // 
            _Text1_53.AcceptsReturn = true;
            _Text1_53.BackColor = System.Drawing.SystemColors.Window;
            _Text1_53.Cursor = Cursors.IBeam;
            _Text1_53.DataChanged = true;
            _Text1_53.DataField = "actpay.taxcde";
            _Text1_53.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_53.HasChangeHistory = false;
            _Text1_53.HasSecurity = false;
            _Text1_53.HideCaret = false;
            _Text1_53.IsGridTextBox = false;
            _Text1_53.KillF7Default = false;
            _Text1_53.Location = new Point(160, 165);
            _Text1_53.MaxLength = 0;
            _Text1_53.Name = "_Text1_53";
            _Text1_53.RightToLeft = RightToLeft.No;
            _Text1_53.SelectTextOnEnter = true;
            _Text1_53.Size = new Size(150, 23);
            _Text1_53.SuppressMessages = false;
            _Text1_53.SuppressSelectOnFocus = false;
            _Text1_53.TabIndex = 32;
            _Text1_53.Tag = " ";
            _Text1_53.Text = "Tax Code";
            _Text1_53.UnderlineColor = System.Drawing.Color.Red;
            _Text1_53.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_53.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_53.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_53.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // tabPage2
            // 
            tabPage2.BackColor = System.Drawing.Color.Transparent;
            tabPage2.Controls.Add(Picture4);
            tabPage2.Location = new Point(4, 26);
            tabPage2.Name = "tabPage2";
            tabPage2.Size = new Size(794, 235);
            tabPage2.TabIndex = 4;
            tabPage2.Text = "Other Defaults";
            tabPage2.UseVisualStyleBackColor = true;
            // 
            // Picture4
            // 
            Picture4.BackColor = System.Drawing.SystemColors.Control;
            Picture4.Controls.Add(_Combo1_10);
            Picture4.Controls.Add(_Text1_38);
            Picture4.Controls.Add(PchComb);
            Picture4.Controls.Add(SubComb);
            Picture4.Controls.Add(_Text1_21);
            Picture4.Controls.Add(_Text1_22);
            Picture4.Controls.Add(_Cmb_Lst_5);
            Picture4.Controls.Add(_Cmb_Lst_2);
            Picture4.Controls.Add(_Cmb_Lst_3);
            Picture4.Controls.Add(RFPCombo);
            Picture4.CurrentX = 0;
            Picture4.CurrentY = 0;
            Picture4.DataField = "";
            Picture4.Dock = DockStyle.Fill;
            Picture4.DrawMode = 0;
            Picture4.DrawStyle = 0;
            Picture4.DrawWidth = 1;
            Picture4.FillColor = System.Drawing.SystemColors.ControlText;
            Picture4.FillStyle = 0;
            Picture4.Location = new Point(0, 0);
            Picture4.MouseIcon = null;
            Picture4.Name = "Picture4";
            Picture4.PaintBackground = true;
            Picture4.Redraw = true;
            Picture4.Size = new Size(794, 235);
            Picture4.TabIndex = 0;
            picture4StringFormat.Alignment = StringAlignment.Near;
            picture4StringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            picture4StringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            picture4StringFormat.LineAlignment = StringAlignment.Near;
            picture4StringFormat.Trimming = System.Drawing.StringTrimming.None;
            Picture4.TextWidthStringFormat = picture4StringFormat;
            // 
            // _Combo1_10
            // 
            _Combo1_10.BackColor = System.Drawing.SystemColors.Window;
            _Combo1_10.Cursor = Cursors.Default;
            _Combo1_10.DataChanged = false;
            _Combo1_10.DataField = "actpay.paymth";
            _Combo1_10.DropDownStyle = ComboBoxStyle.DropDownList;
            _Combo1_10.DropDownStyleIsDropDown = false;
            _Combo1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            _Combo1_10.HasChangeHistory = false;
            _Combo1_10.HasSecurity = false;
            _Combo1_10.Location = new Point(WM_PARENTNOTIFY, 17);
            _Combo1_10.Name = "_Combo1_10";
            _Combo1_10.RightToLeft = RightToLeft.No;
            _Combo1_10.Size = new Size(170, 23);
            _Combo1_10.TabIndex = 47;
            _Combo1_10.Tag = "";
            _Combo1_10.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
            _Combo1_10.Click += new System.EventHandler(this.combo1_Click);
            _Combo1_10.Enter += new System.EventHandler(this.Combo1_Enter);
            _Combo1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo1_KeyDown);
            _Combo1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
            // 
            // _Text1_38
            // 
            _Text1_38.AcceptsReturn = true;
            _Text1_38.BackColor = System.Drawing.SystemColors.Window;
            _Text1_38.Cursor = Cursors.IBeam;
            _Text1_38.DataChanged = true;
            _Text1_38.DataField = "actpay.rfpdsc";
            _Text1_38.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_38.HasChangeHistory = false;
            _Text1_38.HasSecurity = false;
            _Text1_38.HideCaret = false;
            _Text1_38.IsGridTextBox = false;
            _Text1_38.KillF7Default = false;
            _Text1_38.Location = new Point(138, 43);
            _Text1_38.MaxLength = 0;
            _Text1_38.Name = "_Text1_38";
            _Text1_38.RightToLeft = RightToLeft.No;
            _Text1_38.SelectTextOnEnter = true;
            _Text1_38.Size = new Size(200, 23);
            _Text1_38.SuppressMessages = false;
            _Text1_38.SuppressSelectOnFocus = false;
            _Text1_38.TabIndex = 42;
            _Text1_38.Tag = " ";
            _Text1_38.Text = "RFP Description";
            _Text1_38.UnderlineColor = System.Drawing.Color.Red;
            _Text1_38.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_38.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_38.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_38.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // PchComb
            // 
            PchComb.BackColor = System.Drawing.SystemColors.Window;
            PchComb.Cursor = Cursors.Default;
            PchComb.DataChanged = false;
            PchComb.DataField = "actpay.ordtyp";
            PchComb.DropDownStyle = ComboBoxStyle.DropDownList;
            PchComb.DropDownStyleIsDropDown = false;
            PchComb.ForeColor = System.Drawing.SystemColors.WindowText;
            PchComb.HasChangeHistory = false;
            PchComb.HasSecurity = false;
            PchComb.Location = new Point(138, 87);
            PchComb.Name = "PchComb";
            PchComb.RightToLeft = RightToLeft.No;
            PchComb.Size = new Size(200, 23);
            PchComb.TabIndex = 43;
            PchComb.Tag = "";
            PchComb.SelectedIndexChanged += new System.EventHandler(this.PchComb_SelectedIndexChanged);
            PchComb.Click += new System.EventHandler(this.PchComb_Click);
            PchComb.Enter += new System.EventHandler(this.PchComb_Enter);
            PchComb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.PchComb_KeyDown);
            PchComb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.PchComb_KeyPress);
            // 
            // SubComb
            // 
            SubComb.BackColor = System.Drawing.SystemColors.Window;
            SubComb.Cursor = Cursors.Default;
            SubComb.DataChanged = false;
            SubComb.DataField = "actpay.contyp";
            SubComb.DropDownStyle = ComboBoxStyle.DropDownList;
            SubComb.DropDownStyleIsDropDown = false;
            SubComb.ForeColor = System.Drawing.SystemColors.WindowText;
            SubComb.HasChangeHistory = false;
            SubComb.HasSecurity = false;
            SubComb.Location = new Point(138, 159);
            SubComb.Name = "SubComb";
            SubComb.RightToLeft = RightToLeft.No;
            SubComb.Size = new Size(200, 23);
            SubComb.TabIndex = 45;
            SubComb.Tag = "";
            SubComb.SelectedIndexChanged += new System.EventHandler(this.SubComb_SelectedIndexChanged);
            SubComb.Click += new System.EventHandler(this.SubComb_Click);
            SubComb.Enter += new System.EventHandler(this.SubComb_Enter);
            SubComb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SubComb_KeyDown);
            SubComb.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.SubComb_KeyPress);
            // 
            // _Text1_21
            // 
            _Text1_21.AcceptsReturn = true;
            _Text1_21.BackColor = System.Drawing.SystemColors.Window;
            _Text1_21.Cursor = Cursors.IBeam;
            _Text1_21.DataChanged = true;
            _Text1_21.DataField = "actpay.orddsc";
            _Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_21.HasChangeHistory = false;
            _Text1_21.HasSecurity = false;
            _Text1_21.HideCaret = false;
            _Text1_21.IsGridTextBox = false;
            _Text1_21.KillF7Default = false;
            _Text1_21.Location = new Point(138, 115);
            _Text1_21.MaxLength = 0;
            _Text1_21.Name = "_Text1_21";
            _Text1_21.RightToLeft = RightToLeft.No;
            _Text1_21.SelectTextOnEnter = true;
            _Text1_21.Size = new Size(200, 23);
            _Text1_21.SuppressMessages = false;
            _Text1_21.SuppressSelectOnFocus = false;
            _Text1_21.TabIndex = 44;
            _Text1_21.Tag = " ";
            _Text1_21.Text = "Purchase Order Description";
            _Text1_21.UnderlineColor = System.Drawing.Color.Red;
            _Text1_21.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_21.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_21.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_22
            // 
            _Text1_22.AcceptsReturn = true;
            _Text1_22.BackColor = System.Drawing.SystemColors.Window;
            _Text1_22.Cursor = Cursors.IBeam;
            _Text1_22.DataChanged = true;
            _Text1_22.DataField = "actpay.condsc";
            _Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_22.HasChangeHistory = false;
            _Text1_22.HasSecurity = false;
            _Text1_22.HideCaret = false;
            _Text1_22.IsGridTextBox = false;
            _Text1_22.KillF7Default = false;
            _Text1_22.Location = new Point(138, 187);
            _Text1_22.MaxLength = 0;
            _Text1_22.Name = "_Text1_22";
            _Text1_22.RightToLeft = RightToLeft.No;
            _Text1_22.SelectTextOnEnter = true;
            _Text1_22.Size = new Size(200, 23);
            _Text1_22.SuppressMessages = false;
            _Text1_22.SuppressSelectOnFocus = false;
            _Text1_22.TabIndex = 46;
            _Text1_22.Tag = " ";
            _Text1_22.Text = "Subcontract Description";
            _Text1_22.UnderlineColor = System.Drawing.Color.Red;
            _Text1_22.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_22.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_22.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // RFPCombo
            // 
            RFPCombo.BackColor = System.Drawing.SystemColors.Window;
            RFPCombo.Cursor = Cursors.Default;
            RFPCombo.DataChanged = false;
            RFPCombo.DataField = "actpay.rfptyp";
            RFPCombo.DropDownStyle = ComboBoxStyle.DropDownList;
            RFPCombo.DropDownStyleIsDropDown = false;
            RFPCombo.ForeColor = System.Drawing.SystemColors.WindowText;
            RFPCombo.HasChangeHistory = false;
            RFPCombo.HasSecurity = false;
            RFPCombo.Location = new Point(138, 16);
            RFPCombo.Name = "RFPCombo";
            RFPCombo.RightToLeft = RightToLeft.No;
            RFPCombo.Size = new Size(200, 23);
            RFPCombo.TabIndex = 41;
            RFPCombo.Tag = "";
            RFPCombo.SelectedIndexChanged += new System.EventHandler(this.RFPCombo_SelectedIndexChanged);
            RFPCombo.Click += new System.EventHandler(this.RFPCombo_Click);
            RFPCombo.Enter += new System.EventHandler(this.RFPCombo_Enter);
            RFPCombo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.RFPCombo_KeyDown);
            RFPCombo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.RFPCombo_KeyPress);
            // 
            // tabPage3
            // 
            tabPage3.Controls.Add(panel3);
            tabPage3.Location = new Point(4, 26);
            tabPage3.Name = "tabPage3";
            tabPage3.Size = new Size(794, 235);
            tabPage3.TabIndex = 5;
            tabPage3.Text = "ACH Payment Setup";
            tabPage3.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            panel3.BackColor = System.Drawing.SystemColors.Control;
            panel3.Controls.Add(btnEditAchPaymentInfo);
            panel3.Controls.Add(_Text1_47);
            panel3.Controls.Add(_Check1_2);
            panel3.Controls.Add(_Combo1_7);
            panel3.Controls.Add(_Combo1_8);
            panel3.Controls.Add(_Text1_46);
            panel3.Controls.Add(_Text1_45);
            panel3.Dock = DockStyle.Fill;
            panel3.Location = new Point(0, 0);
            panel3.Margin = new Padding(0);
            panel3.Name = "panel3";
            panel3.Size = new Size(794, 235);
            panel3.TabIndex = 56;
            // 
            // _Text1_47
            // 
            _Text1_47.AcceptsReturn = true;
            _Text1_47.BackColor = System.Drawing.SystemColors.Window;
            _Text1_47.Cursor = Cursors.IBeam;
            _Text1_47.DataChanged = true;
            _Text1_47.DataField = "actpay.acheml";
            _Text1_47.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_47.HasChangeHistory = false;
            _Text1_47.HasSecurity = false;
            _Text1_47.HideCaret = false;
            _Text1_47.IsGridTextBox = false;
            _Text1_47.KillF7Default = false;
            _Text1_47.Location = new Point(424, 166);
            _Text1_47.MaxLength = 0;
            _Text1_47.Name = "_Text1_47";
            _Text1_47.RightToLeft = RightToLeft.No;
            _Text1_47.SelectTextOnEnter = true;
            _Text1_47.Size = new Size(200, 23);
            _Text1_47.SuppressMessages = false;
            _Text1_47.SuppressSelectOnFocus = false;
            _Text1_47.TabIndex = 56;
            _Text1_47.Tag = " ";
            _Text1_47.Text = "Stub email address";
            _Text1_47.UnderlineColor = System.Drawing.Color.Red;
            _Text1_47.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_47.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_47.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_47.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Check1_2
            // 
            _Check1_2.AutoSize = true;
            _Check1_2.BackColor = System.Drawing.SystemColors.Control;
            _Check1_2.Cursor = Cursors.Default;
            _Check1_2.DataChanged = false;
            _Check1_2.DataField = "actpay.dirdep";
            _Check1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_2.HasChangeHistory = false;
            _Check1_2.HasSecurity = false;
            _Check1_2.Location = new Point(45, 18);
            _Check1_2.Name = "_Check1_2";
            _Check1_2.RightToLeft = RightToLeft.No;
            _Check1_2.Size = new Size(139, 19);
            _Check1_2.TabIndex = 50;
            _Check1_2.Tag = "";
            _Check1_2.Text = "Enable ACH payment";
            _Check1_2.UseVisualStyleBackColor = false;
            _Check1_2.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            _Check1_2.Click += new System.EventHandler(this.Check1_Click);
            _Check1_2.Enter += new System.EventHandler(this.Check1_Enter);
            _Check1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            _Check1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Combo1_7
            // 
            _Combo1_7.BackColor = System.Drawing.SystemColors.Window;
            _Combo1_7.Cursor = Cursors.Default;
            _Combo1_7.DataChanged = false;
            _Combo1_7.DataField = "actpay.prente";
            _Combo1_7.DropDownStyle = ComboBoxStyle.DropDownList;
            _Combo1_7.DropDownStyleIsDropDown = false;
            _Combo1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            _Combo1_7.HasChangeHistory = false;
            _Combo1_7.HasSecurity = false;
            _Combo1_7.Location = new Point(424, 44);
            _Combo1_7.Name = "_Combo1_7";
            _Combo1_7.RightToLeft = RightToLeft.No;
            _Combo1_7.Size = new Size(200, 23);
            _Combo1_7.TabIndex = 52;
            _Combo1_7.Tag = "";
            _Combo1_7.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
            _Combo1_7.Click += new System.EventHandler(this.combo1_Click);
            _Combo1_7.Enter += new System.EventHandler(this.Combo1_Enter);
            _Combo1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo1_KeyDown);
            _Combo1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
            // 
            // _Combo1_8
            // 
            _Combo1_8.BackColor = System.Drawing.SystemColors.Window;
            _Combo1_8.Cursor = Cursors.Default;
            _Combo1_8.DataChanged = false;
            _Combo1_8.DataField = "actpay.acttyp";
            _Combo1_8.DropDownStyle = ComboBoxStyle.DropDownList;
            _Combo1_8.DropDownStyleIsDropDown = false;
            _Combo1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            _Combo1_8.HasChangeHistory = false;
            _Combo1_8.HasSecurity = false;
            _Combo1_8.Location = new Point(424, 71);
            _Combo1_8.Name = "_Combo1_8";
            _Combo1_8.RightToLeft = RightToLeft.No;
            _Combo1_8.Size = new Size(200, 23);
            _Combo1_8.TabIndex = 53;
            _Combo1_8.Tag = "";
            _Combo1_8.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
            _Combo1_8.Click += new System.EventHandler(this.combo1_Click);
            _Combo1_8.Enter += new System.EventHandler(this.Combo1_Enter);
            _Combo1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo1_KeyDown);
            _Combo1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
            // 
            // _Text1_46
            // 
            _Text1_46.AcceptsReturn = true;
            _Text1_46.BackColor = System.Drawing.SystemColors.Window;
            _Text1_46.Cursor = Cursors.IBeam;
            _Text1_46.DataChanged = true;
            _Text1_46.DataField = "actpay.bnkact";
            _Text1_46.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_46.HasChangeHistory = false;
            _Text1_46.HasSecurity = false;
            _Text1_46.HideCaret = false;
            _Text1_46.IsGridTextBox = false;
            _Text1_46.KillF7Default = false;
            _Text1_46.Location = new Point(424, 125);
            _Text1_46.MaxLength = 0;
            _Text1_46.Name = "_Text1_46";
            _Text1_46.RightToLeft = RightToLeft.No;
            _Text1_46.SelectTextOnEnter = true;
            _Text1_46.Size = new Size(200, 23);
            _Text1_46.SuppressMessages = false;
            _Text1_46.SuppressSelectOnFocus = false;
            _Text1_46.TabIndex = 55;
            _Text1_46.Tag = "";
            _Text1_46.Text = "Bank Account Number";
            _Text1_46.UnderlineColor = System.Drawing.Color.Red;
            _Text1_46.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_46.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_46.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_46.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_45
            // 
            _Text1_45.AcceptsReturn = true;
            _Text1_45.BackColor = System.Drawing.SystemColors.Window;
            _Text1_45.Cursor = Cursors.IBeam;
            _Text1_45.DataChanged = true;
            _Text1_45.DataField = "actpay.rtnmbr";
            _Text1_45.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_45.HasChangeHistory = false;
            _Text1_45.HasSecurity = false;
            _Text1_45.HideCaret = false;
            _Text1_45.IsGridTextBox = false;
            _Text1_45.KillF7Default = false;
            _Text1_45.Location = new Point(424, 98);
            _Text1_45.MaxLength = 0;
            _Text1_45.Name = "_Text1_45";
            _Text1_45.RightToLeft = RightToLeft.No;
            _Text1_45.SelectTextOnEnter = true;
            _Text1_45.Size = new Size(200, 23);
            _Text1_45.SuppressMessages = false;
            _Text1_45.SuppressSelectOnFocus = false;
            _Text1_45.TabIndex = 54;
            _Text1_45.Tag = "";
            _Text1_45.Text = "R/T Number";
            _Text1_45.UnderlineColor = System.Drawing.Color.Red;
            _Text1_45.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_45.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_45.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_45.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // tabPage4
            // 
            tabPage4.Controls.Add(panel1);
            tabPage4.Location = new Point(4, 26);
            tabPage4.Name = "tabPage4";
            tabPage4.Size = new Size(794, 235);
            tabPage4.TabIndex = 6;
            tabPage4.Text = "EFT Payment Setup";
            tabPage4.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.SystemColors.Control;
            panel1.Controls.Add(btnEditEftPaymentInfo);
            panel1.Controls.Add(_Text1_51);
            panel1.Controls.Add(_Text1_48);
            panel1.Controls.Add(_Text1_52);
            panel1.Controls.Add(_Check1_3);
            panel1.Controls.Add(_Text1_50);
            panel1.Controls.Add(_Text1_49);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new Point(0, 0);
            panel1.Margin = new Padding(0);
            panel1.Name = "panel1";
            panel1.Size = new Size(794, 235);
            panel1.TabIndex = 57;
            // 
            // _Text1_51
            // 
            _Text1_51.AcceptsReturn = true;
            _Text1_51.BackColor = System.Drawing.SystemColors.Window;
            _Text1_51.Cursor = Cursors.IBeam;
            _Text1_51.DataChanged = true;
            _Text1_51.DataField = "actpay.eftcde";
            _Text1_51.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_51.HasChangeHistory = false;
            _Text1_51.HasSecurity = false;
            _Text1_51.HideCaret = false;
            _Text1_51.IsGridTextBox = false;
            _Text1_51.KillF7Default = false;
            _Text1_51.Location = new Point(424, 127);
            _Text1_51.MaxLength = 0;
            _Text1_51.Name = "_Text1_51";
            _Text1_51.RightToLeft = RightToLeft.No;
            _Text1_51.SelectTextOnEnter = true;
            _Text1_51.Size = new Size(200, 23);
            _Text1_51.SuppressMessages = false;
            _Text1_51.SuppressSelectOnFocus = false;
            _Text1_51.TabIndex = 65;
            _Text1_51.Tag = "";
            _Text1_51.Text = "Transaction Type";
            _Text1_51.UnderlineColor = System.Drawing.Color.Red;
            _Text1_51.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_51.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_51.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_51.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_48
            // 
            _Text1_48.AcceptsReturn = true;
            _Text1_48.BackColor = System.Drawing.SystemColors.Window;
            _Text1_48.Cursor = Cursors.IBeam;
            _Text1_48.DataChanged = true;
            _Text1_48.DataField = "actpay.eftiid";
            _Text1_48.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_48.HasChangeHistory = false;
            _Text1_48.HasSecurity = false;
            _Text1_48.HideCaret = false;
            _Text1_48.IsGridTextBox = false;
            _Text1_48.KillF7Default = false;
            _Text1_48.Location = new Point(424, 46);
            _Text1_48.MaxLength = 0;
            _Text1_48.Name = "_Text1_48";
            _Text1_48.RightToLeft = RightToLeft.No;
            _Text1_48.SelectTextOnEnter = true;
            _Text1_48.Size = new Size(200, 23);
            _Text1_48.SuppressMessages = false;
            _Text1_48.SuppressSelectOnFocus = false;
            _Text1_48.TabIndex = 62;
            _Text1_48.Tag = "";
            _Text1_48.Text = "Institution ID#";
            _Text1_48.UnderlineColor = System.Drawing.Color.Red;
            _Text1_48.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_48.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_48.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_48.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_52
            // 
            _Text1_52.AcceptsReturn = true;
            _Text1_52.BackColor = System.Drawing.SystemColors.Window;
            _Text1_52.Cursor = Cursors.IBeam;
            _Text1_52.DataChanged = true;
            _Text1_52.DataField = "actpay.efteml";
            _Text1_52.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_52.HasChangeHistory = false;
            _Text1_52.HasSecurity = false;
            _Text1_52.HideCaret = false;
            _Text1_52.IsGridTextBox = false;
            _Text1_52.KillF7Default = false;
            _Text1_52.Location = new Point(424, 168);
            _Text1_52.MaxLength = 0;
            _Text1_52.Name = "_Text1_52";
            _Text1_52.RightToLeft = RightToLeft.No;
            _Text1_52.SelectTextOnEnter = true;
            _Text1_52.Size = new Size(200, 23);
            _Text1_52.SuppressMessages = false;
            _Text1_52.SuppressSelectOnFocus = false;
            _Text1_52.TabIndex = 66;
            _Text1_52.Tag = " ";
            _Text1_52.Text = "Stub email address";
            _Text1_52.UnderlineColor = System.Drawing.Color.Red;
            _Text1_52.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_52.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_52.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_52.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Check1_3
            // 
            _Check1_3.AutoSize = true;
            _Check1_3.BackColor = System.Drawing.SystemColors.Control;
            _Check1_3.Cursor = Cursors.Default;
            _Check1_3.DataChanged = false;
            _Check1_3.DataField = "actpay.eftpay";
            _Check1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_3.HasChangeHistory = false;
            _Check1_3.HasSecurity = false;
            _Check1_3.Location = new Point(45, 18);
            _Check1_3.Name = "_Check1_3";
            _Check1_3.RightToLeft = RightToLeft.No;
            _Check1_3.Size = new Size(133, 19);
            _Check1_3.TabIndex = 60;
            _Check1_3.Tag = "";
            _Check1_3.Text = "Enable EFT payment";
            _Check1_3.UseVisualStyleBackColor = false;
            _Check1_3.CheckStateChanged += new System.EventHandler(this.Check1_CheckStateChanged);
            _Check1_3.Click += new System.EventHandler(this.Check1_Click);
            _Check1_3.Enter += new System.EventHandler(this.Check1_Enter);
            _Check1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Check1_KeyDown);
            _Check1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Check1_KeyPress);
            // 
            // _Text1_50
            // 
            _Text1_50.AcceptsReturn = true;
            _Text1_50.BackColor = System.Drawing.SystemColors.Window;
            _Text1_50.Cursor = Cursors.IBeam;
            _Text1_50.DataChanged = true;
            _Text1_50.DataField = "actpay.eftact";
            _Text1_50.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_50.HasChangeHistory = false;
            _Text1_50.HasSecurity = false;
            _Text1_50.HideCaret = false;
            _Text1_50.IsGridTextBox = false;
            _Text1_50.KillF7Default = false;
            _Text1_50.Location = new Point(424, 100);
            _Text1_50.MaxLength = 0;
            _Text1_50.Name = "_Text1_50";
            _Text1_50.RightToLeft = RightToLeft.No;
            _Text1_50.SelectTextOnEnter = true;
            _Text1_50.Size = new Size(200, 23);
            _Text1_50.SuppressMessages = false;
            _Text1_50.SuppressSelectOnFocus = false;
            _Text1_50.TabIndex = 64;
            _Text1_50.Tag = "";
            _Text1_50.Text = "Bank Account Number";
            _Text1_50.UnderlineColor = System.Drawing.Color.Red;
            _Text1_50.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_50.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_50.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_50.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_49
            // 
            _Text1_49.AcceptsReturn = true;
            _Text1_49.BackColor = System.Drawing.SystemColors.Window;
            _Text1_49.Cursor = Cursors.IBeam;
            _Text1_49.DataChanged = true;
            _Text1_49.DataField = "actpay.eftrtn";
            _Text1_49.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_49.HasChangeHistory = false;
            _Text1_49.HasSecurity = false;
            _Text1_49.HideCaret = false;
            _Text1_49.IsGridTextBox = false;
            _Text1_49.KillF7Default = false;
            _Text1_49.Location = new Point(424, 73);
            _Text1_49.MaxLength = 0;
            _Text1_49.Name = "_Text1_49";
            _Text1_49.RightToLeft = RightToLeft.No;
            _Text1_49.SelectTextOnEnter = true;
            _Text1_49.Size = new Size(200, 23);
            _Text1_49.SuppressMessages = false;
            _Text1_49.SuppressSelectOnFocus = false;
            _Text1_49.TabIndex = 63;
            _Text1_49.Tag = "";
            _Text1_49.Text = "R/T Number";
            _Text1_49.UnderlineColor = System.Drawing.Color.Red;
            _Text1_49.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_49.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_49.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_49.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_0
            // 
            _Text1_0.AcceptsReturn = true;
            _Text1_0.BackColor = System.Drawing.SystemColors.Window;
            _Text1_0.Cursor = Cursors.IBeam;
            _Text1_0.DataChanged = false;
            _Text1_0.DataField = "actpay.recnum";
            _Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_0.HasChangeHistory = false;
            _Text1_0.HasSecurity = false;
            _Text1_0.HideCaret = false;
            _Text1_0.IsGridTextBox = false;
            _Text1_0.KillF7Default = false;
            _Text1_0.Location = new Point(12, 91);
            _Text1_0.MaxLength = 0;
            _Text1_0.Name = "_Text1_0";
            _Text1_0.RightToLeft = RightToLeft.No;
            _Text1_0.SelectTextOnEnter = true;
            _Text1_0.Size = new Size(70, 23);
            _Text1_0.SuppressMessages = false;
            _Text1_0.SuppressSelectOnFocus = false;
            _Text1_0.TabIndex = 0;
            _Text1_0.Tag = "ND";
            _Text1_0.UnderlineColor = System.Drawing.Color.Red;
            _Text1_0.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_0.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_39
            // 
            _Text1_39.AcceptsReturn = true;
            _Text1_39.BackColor = System.Drawing.SystemColors.Window;
            _Text1_39.Cursor = Cursors.IBeam;
            _Text1_39.DataChanged = true;
            _Text1_39.DataField = "mscfld.fndcnt";
            _Text1_39.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            _Text1_39.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_39.HasChangeHistory = false;
            _Text1_39.HasSecurity = false;
            _Text1_39.HideCaret = false;
            _Text1_39.IsGridTextBox = false;
            _Text1_39.KillF7Default = false;
            _Text1_39.Location = new Point(341, 60);
            _Text1_39.MaxLength = 0;
            _Text1_39.Name = "_Text1_39";
            _Text1_39.RightToLeft = RightToLeft.No;
            _Text1_39.SelectTextOnEnter = true;
            _Text1_39.Size = new Size(86, 23);
            _Text1_39.SuppressMessages = false;
            _Text1_39.SuppressSelectOnFocus = false;
            _Text1_39.TabIndex = 55;
            _Text1_39.Tag = " ND";
            _Text1_39.Text = "Phone# search";
            _Text1_39.UnderlineColor = System.Drawing.Color.Red;
            _Text1_39.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_39.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_39.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_39.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_35
            // 
            _Text1_35.AcceptsReturn = true;
            _Text1_35.BackColor = System.Drawing.SystemColors.Window;
            _Text1_35.Cursor = Cursors.IBeam;
            _Text1_35.DataChanged = true;
            _Text1_35.DataField = "actpay.ntetxt";
            _Text1_35.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_35.HasChangeHistory = false;
            _Text1_35.HasSecurity = false;
            _Text1_35.HideCaret = false;
            _Text1_35.IsGridTextBox = false;
            _Text1_35.KillF7Default = false;
            _Text1_35.Location = new Point(341, 89);
            _Text1_35.MaxLength = 0;
            _Text1_35.Multiline = true;
            _Text1_35.Name = "_Text1_35";
            _Text1_35.RightToLeft = RightToLeft.No;
            _Text1_35.SelectTextOnEnter = true;
            _Text1_35.Size = new Size(37, 17);
            _Text1_35.SuppressMessages = false;
            _Text1_35.SuppressSelectOnFocus = false;
            _Text1_35.TabIndex = 75;
            _Text1_35.TabStop = false;
            _Text1_35.Tag = " ND";
            _Text1_35.Text = "Notes (Invisible)";
            _Text1_35.UnderlineColor = System.Drawing.Color.Red;
            _Text1_35.Visible = false;
            _Text1_35.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_35.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_35.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_35.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Combo1_1
            // 
            _Combo1_1.BackColor = System.Drawing.SystemColors.Window;
            _Combo1_1.Cursor = Cursors.Default;
            _Combo1_1.DataChanged = false;
            _Combo1_1.DataField = "actpay.vndtyp";
            _Combo1_1.DropDownStyle = ComboBoxStyle.DropDownList;
            _Combo1_1.DropDownStyleIsDropDown = false;
            _Combo1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            _Combo1_1.HasChangeHistory = false;
            _Combo1_1.HasSecurity = false;
            _Combo1_1.Location = new Point(489, 60);
            _Combo1_1.Name = "_Combo1_1";
            _Combo1_1.RightToLeft = RightToLeft.No;
            _Combo1_1.Size = new Size(225, 23);
            _Combo1_1.TabIndex = 3;
            _Combo1_1.Tag = "";
            _Combo1_1.SelectedIndexChanged += new System.EventHandler(this.combo1_SelectedIndexChanged);
            _Combo1_1.Click += new System.EventHandler(this.combo1_Click);
            _Combo1_1.Enter += new System.EventHandler(this.Combo1_Enter);
            _Combo1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Combo1_KeyDown);
            _Combo1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Combo1_KeyPress);
            // 
            // MainMenu1
            // 
            MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            MainMenu1.Items.AddRange(new ToolStripItem[] { Mnu_File, Mnu_Edit, Mnu_View, Mnu_Options, Mnu_Help, Mnu_PopUp });
            MainMenu1.Location = new Point(0, 0);
            MainMenu1.Name = "MainMenu1";
            MainMenu1.Size = new Size(824, 24);
            MainMenu1.TabIndex = 112;
            // 
            // Mnu_File
            // 
            Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            Mnu_File.DropDownItems.AddRange(new ToolStripItem[] { Mnu_Save, Mnu_New, Mnu_Recall, Mnu_FileSep2, Mnu_Find, Mnu_Count, Mnu_FileSep3, Mnu_Print, Mnu_FileSep, Mnu_SaveTmpl, Mnu_Template, toolStripSeparator1, Mnu_Exit });
            Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_File.Name = "Mnu_File";
            Mnu_File.Size = new Size(37, 20);
            Mnu_File.Text = "&File";
            // 
            // Mnu_Save
            // 
            Mnu_Save.Name = "Mnu_Save";
            Mnu_Save.ShortcutKeys = Keys.Control | Keys.S;
            Mnu_Save.Size = new Size(231, 22);
            Mnu_Save.Text = "&Save";
            Mnu_Save.Click += new System.EventHandler(this.Mnu_Save_Click);
            // 
            // Mnu_New
            // 
            Mnu_New.Name = "Mnu_New";
            Mnu_New.ShortcutKeys = Keys.Control | Keys.N;
            Mnu_New.Size = new Size(231, 22);
            Mnu_New.Text = "&New";
            Mnu_New.Click += new System.EventHandler(this.Mnu_New_Click);
            // 
            // Mnu_Recall
            // 
            Mnu_Recall.Name = "Mnu_Recall";
            Mnu_Recall.ShortcutKeys = Keys.Control | Keys.R;
            Mnu_Recall.Size = new Size(231, 22);
            Mnu_Recall.Text = "&Recall";
            Mnu_Recall.Click += new System.EventHandler(this.Mnu_Recall_Click);
            // 
            // Mnu_FileSep2
            // 
            Mnu_FileSep2.Name = "Mnu_FileSep2";
            Mnu_FileSep2.Size = new Size(228, 6);
            // 
            // Mnu_Find
            // 
            Mnu_Find.Name = "Mnu_Find";
            Mnu_Find.ShortcutKeys = Keys.Control | Keys.F;
            Mnu_Find.Size = new Size(231, 22);
            Mnu_Find.Text = "&Find";
            Mnu_Find.Click += new System.EventHandler(this.Mnu_Find_Click);
            // 
            // Mnu_Count
            // 
            Mnu_Count.Name = "Mnu_Count";
            Mnu_Count.Size = new Size(231, 22);
            Mnu_Count.Text = "&Count";
            Mnu_Count.Click += new System.EventHandler(this.Mnu_Count_Click);
            // 
            // Mnu_FileSep3
            // 
            Mnu_FileSep3.Name = "Mnu_FileSep3";
            Mnu_FileSep3.Size = new Size(228, 6);
            // 
            // Mnu_Print
            // 
            Mnu_Print.Name = "Mnu_Print";
            Mnu_Print.ShortcutKeys = Keys.Control | Keys.P;
            Mnu_Print.Size = new Size(231, 22);
            Mnu_Print.Text = "&Print";
            Mnu_Print.Click += new System.EventHandler(this.Mnu_Print_Click);
            // 
            // Mnu_FileSep
            // 
            Mnu_FileSep.Name = "Mnu_FileSep";
            Mnu_FileSep.Size = new Size(228, 6);
            // 
            // Mnu_SaveTmpl
            // 
            Mnu_SaveTmpl.Name = "Mnu_SaveTmpl";
            Mnu_SaveTmpl.Size = new Size(231, 22);
            Mnu_SaveTmpl.Text = "Save As &Template";
            Mnu_SaveTmpl.Click += new System.EventHandler(this.Mnu_SaveTmpl_Click);
            // 
            // Mnu_Template
            // 
            Mnu_Template.Name = "Mnu_Template";
            Mnu_Template.ShortcutKeys = Keys.Control | Keys.T;
            Mnu_Template.Size = new Size(231, 22);
            Mnu_Template.Text = "&Load/Delete Template";
            Mnu_Template.Click += new System.EventHandler(this.Mnu_Template_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(228, 6);
            // 
            // Mnu_Exit
            // 
            Mnu_Exit.Name = "Mnu_Exit";
            Mnu_Exit.Size = new Size(231, 22);
            Mnu_Exit.Text = "E&xit";
            Mnu_Exit.Click += new System.EventHandler(this.Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            Mnu_Edit.DropDownItems.AddRange(new ToolStripItem[] { Mnu_Delete, Mnu_Copy, Mnu_Paste, Mnu_EditSep, Mnu_UserDefinedFields, Mnu_Notes, Mnu_Attachments, Mnu_EditSep2, Mnu_Undo, toolStripSeparator4, Mnu_Inactive });
            Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Edit.Name = "Mnu_Edit";
            Mnu_Edit.Size = new Size(39, 20);
            Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Delete
            // 
            Mnu_Delete.Name = "Mnu_Delete";
            Mnu_Delete.Size = new Size(183, 22);
            Mnu_Delete.Text = "&Delete Vendor";
            Mnu_Delete.Click += new System.EventHandler(this.Mnu_Delete_Click);
            // 
            // Mnu_Copy
            // 
            Mnu_Copy.Name = "Mnu_Copy";
            Mnu_Copy.Size = new Size(183, 22);
            Mnu_Copy.Text = "&Copy Vendor";
            Mnu_Copy.Click += new System.EventHandler(this.Mnu_Copy_Click);
            // 
            // Mnu_Paste
            // 
            Mnu_Paste.Name = "Mnu_Paste";
            Mnu_Paste.Size = new Size(183, 22);
            Mnu_Paste.Text = "&Paste Vendor";
            Mnu_Paste.Click += new System.EventHandler(this.Mnu_Paste_Click);
            // 
            // Mnu_EditSep
            // 
            Mnu_EditSep.Name = "Mnu_EditSep";
            Mnu_EditSep.Size = new Size(180, 6);
            // 
            // Mnu_UserDefinedFields
            // 
            Mnu_UserDefinedFields.Name = "Mnu_UserDefinedFields";
            Mnu_UserDefinedFields.Size = new Size(183, 22);
            Mnu_UserDefinedFields.Text = "Custom &Fields";
            Mnu_UserDefinedFields.Click += new System.EventHandler(this.Mnu_UserDefinedFields_Click);
            // 
            // Mnu_Notes
            // 
            Mnu_Notes.Name = "Mnu_Notes";
            Mnu_Notes.Size = new Size(183, 22);
            Mnu_Notes.Text = "Vendor &Notes";
            Mnu_Notes.Click += new System.EventHandler(this.Mnu_Notes_Click);
            // 
            // Mnu_Attachments
            // 
            Mnu_Attachments.Name = "Mnu_Attachments";
            Mnu_Attachments.Size = new Size(183, 22);
            Mnu_Attachments.Text = "&Attachments";
            Mnu_Attachments.Click += new System.EventHandler(this.Mnu_Attachments_Click);
            // 
            // Mnu_EditSep2
            // 
            Mnu_EditSep2.Name = "Mnu_EditSep2";
            Mnu_EditSep2.Size = new Size(180, 6);
            // 
            // Mnu_Undo
            // 
            Mnu_Undo.Name = "Mnu_Undo";
            Mnu_Undo.ShortcutKeys = Keys.Control | Keys.Z;
            Mnu_Undo.Size = new Size(183, 22);
            Mnu_Undo.Text = "&Undo Typing";
            Mnu_Undo.Click += new System.EventHandler(this.Mnu_Undo_Click);
            // 
            // toolStripSeparator4
            // 
            toolStripSeparator4.Name = "toolStripSeparator4";
            toolStripSeparator4.Size = new Size(180, 6);
            // 
            // Mnu_Inactive
            // 
            Mnu_Inactive.Name = "Mnu_Inactive";
            Mnu_Inactive.Size = new Size(183, 22);
            Mnu_Inactive.Text = "I&nactive Record";
            Mnu_Inactive.Click += new System.EventHandler(this.Mnu_Inactive_Click);
            // 
            // Mnu_View
            // 
            Mnu_View.BackColor = System.Drawing.SystemColors.Control;
            Mnu_View.DropDownItems.AddRange(new ToolStripItem[] { Mnu_ViewRecordHistory, Mnu_ViewFieldHistory, toolStripSeparator6, Mnu_ViewSecurity });
            Mnu_View.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_View.Name = "Mnu_View";
            Mnu_View.Size = new Size(44, 20);
            Mnu_View.Text = "&View";
            // 
            // Mnu_ViewRecordHistory
            // 
            Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
            Mnu_ViewRecordHistory.Size = new Size(152, 22);
            Mnu_ViewRecordHistory.Text = "&Record History";
            Mnu_ViewRecordHistory.Click += new System.EventHandler(this.Mnu_ViewRecordHistory_Click);
            // 
            // Mnu_ViewFieldHistory
            // 
            Mnu_ViewFieldHistory.CheckOnClick = true;
            Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
            Mnu_ViewFieldHistory.Size = new Size(152, 22);
            Mnu_ViewFieldHistory.Text = "&Field History";
            Mnu_ViewFieldHistory.Click += new System.EventHandler(this.Mnu_ViewFieldHistory_Click);
            // 
            // toolStripSeparator6
            // 
            toolStripSeparator6.Name = "toolStripSeparator6";
            toolStripSeparator6.Size = new Size(149, 6);
            // 
            // Mnu_ViewSecurity
            // 
            Mnu_ViewSecurity.CheckOnClick = true;
            Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
            Mnu_ViewSecurity.Size = new Size(152, 22);
            Mnu_ViewSecurity.Text = "&Security";
            Mnu_ViewSecurity.Click += new System.EventHandler(this.Mnu_ViewSecurity_Click);
            // 
            // Mnu_Options
            // 
            Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            Mnu_Options.DropDownItems.AddRange(new ToolStripItem[] { Mnu_Contracts, Mnu_OpenPO, Mnu_ClosedPO, Mnu_OpenInvoice, Mnu_PaidInvoice, Mnu_InvoicePayments, Mnu_CreditCardPayments, Mnu_AllPayments, Mnu_Certification, Mnu_OptSep, Mnu_EditDirectDepositInfo, toolStripSeparator7, Mnu_VendorRemit, Mnu_SetOverPOWarning, toolStripSeparator2, Mnu_InvoiceActivity, Mnu_View1099Balances, toolStripSeparator3, Mnu_Adjust1099Balance, toolStripSeparator5, Mnu_MergeVendors, Mnu_ViewDocumentHistory });
            Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Options.Name = "Mnu_Options";
            Mnu_Options.Size = new Size(61, 20);
            Mnu_Options.Text = "&Options";
            // 
            // Mnu_Contracts
            // 
            Mnu_Contracts.Name = "Mnu_Contracts";
            Mnu_Contracts.ShortcutKeys = Keys.Control | Keys.F1;
            Mnu_Contracts.Size = new Size(250, 22);
            Mnu_Contracts.Tag = "mscfld.44000a";
            Mnu_Contracts.Text = "&Subcontracts";
            Mnu_Contracts.Click += new System.EventHandler(this.Mnu_Contracts_Click);
            // 
            // Mnu_OpenPO
            // 
            Mnu_OpenPO.Name = "Mnu_OpenPO";
            Mnu_OpenPO.ShortcutKeys = Keys.Control | Keys.F2;
            Mnu_OpenPO.Size = new Size(250, 22);
            Mnu_OpenPO.Tag = "mscfld.44000b";
            Mnu_OpenPO.Text = "&Open PO's";
            Mnu_OpenPO.Click += new System.EventHandler(this.Mnu_OpenPO_Click);
            // 
            // Mnu_ClosedPO
            // 
            Mnu_ClosedPO.Name = "Mnu_ClosedPO";
            Mnu_ClosedPO.ShortcutKeys = Keys.Control | Keys.F3;
            Mnu_ClosedPO.Size = new Size(250, 22);
            Mnu_ClosedPO.Tag = "mscfld.44000c";
            Mnu_ClosedPO.Text = "C&losed PO's";
            Mnu_ClosedPO.Click += new System.EventHandler(this.Mnu_ClosedPO_Click);
            // 
            // Mnu_OpenInvoice
            // 
            Mnu_OpenInvoice.Name = "Mnu_OpenInvoice";
            Mnu_OpenInvoice.ShortcutKeys = Keys.Control | Keys.F4;
            Mnu_OpenInvoice.Size = new Size(250, 22);
            Mnu_OpenInvoice.Tag = "mscfld.44000d";
            Mnu_OpenInvoice.Text = "Open &Invoices";
            Mnu_OpenInvoice.Click += new System.EventHandler(this.Mnu_OpenInvoice_Click);
            // 
            // Mnu_PaidInvoice
            // 
            Mnu_PaidInvoice.Name = "Mnu_PaidInvoice";
            Mnu_PaidInvoice.ShortcutKeys = Keys.Control | Keys.F5;
            Mnu_PaidInvoice.Size = new Size(250, 22);
            Mnu_PaidInvoice.Tag = "mscfld.44000e";
            Mnu_PaidInvoice.Text = "P&aid Invoices";
            Mnu_PaidInvoice.Click += new System.EventHandler(this.Mnu_PaidInvoice_Click);
            // 
            // Mnu_InvoicePayments
            // 
            Mnu_InvoicePayments.Name = "Mnu_InvoicePayments";
            Mnu_InvoicePayments.ShortcutKeys = Keys.Control | Keys.F6;
            Mnu_InvoicePayments.Size = new Size(250, 22);
            Mnu_InvoicePayments.Tag = "mscfld.44000f";
            Mnu_InvoicePayments.Text = "Invoice Pa&yments";
            Mnu_InvoicePayments.Click += new System.EventHandler(this.Mnu_InvoicePayments_Click);
            // 
            // Mnu_CreditCardPayments
            // 
            Mnu_CreditCardPayments.Name = "Mnu_CreditCardPayments";
            Mnu_CreditCardPayments.ShortcutKeys = Keys.Control | Keys.F7;
            Mnu_CreditCardPayments.Size = new Size(250, 22);
            Mnu_CreditCardPayments.Tag = "mscfld.44000o";
            Mnu_CreditCardPayments.Text = "Credit Ca&rd Payments";
            Mnu_CreditCardPayments.Click += new System.EventHandler(this.Mnu_CreditCardPayments_Click);
            // 
            // Mnu_AllPayments
            // 
            Mnu_AllPayments.Name = "Mnu_AllPayments";
            Mnu_AllPayments.ShortcutKeys = Keys.Control | Keys.F8;
            Mnu_AllPayments.Size = new Size(250, 22);
            Mnu_AllPayments.Tag = "mscfld.44000g";
            Mnu_AllPayments.Text = "All &Payments";
            Mnu_AllPayments.Click += new System.EventHandler(this.Mnu_AllPayments_Click);
            // 
            // Mnu_Certification
            // 
            Mnu_Certification.Name = "Mnu_Certification";
            Mnu_Certification.ShortcutKeys = Keys.Control | Keys.F9;
            Mnu_Certification.Size = new Size(250, 22);
            Mnu_Certification.Tag = "mscfld.44000h";
            Mnu_Certification.Text = "C&ertificates";
            Mnu_Certification.Click += new System.EventHandler(this.Mnu_Certification_Click);
            // 
            // Mnu_OptSep
            // 
            Mnu_OptSep.Name = "Mnu_OptSep";
            Mnu_OptSep.Size = new Size(247, 6);
            // 
            // Mnu_EditDirectDepositInfo
            // 
            Mnu_EditDirectDepositInfo.Name = "Mnu_EditDirectDepositInfo";
            Mnu_EditDirectDepositInfo.Size = new Size(250, 22);
            Mnu_EditDirectDepositInfo.Tag = "mscfld.44000n";
            Mnu_EditDirectDepositInfo.Text = "E&dit Banking Information";
            Mnu_EditDirectDepositInfo.Click += new System.EventHandler(this.Mnu_EditDirectDepositInfo_Click);
            // 
            // toolStripSeparator7
            // 
            toolStripSeparator7.Name = "toolStripSeparator7";
            toolStripSeparator7.Size = new Size(247, 6);
            // 
            // Mnu_VendorRemit
            // 
            Mnu_VendorRemit.Name = "Mnu_VendorRemit";
            Mnu_VendorRemit.Size = new Size(250, 22);
            Mnu_VendorRemit.Tag = "mscfld.44000i";
            Mnu_VendorRemit.Text = "&Vendor Remit";
            Mnu_VendorRemit.Click += new System.EventHandler(this.Mnu_VendorRemit_Click);
            // 
            // Mnu_SetOverPOWarning
            // 
            Mnu_SetOverPOWarning.Name = "Mnu_SetOverPOWarning";
            Mnu_SetOverPOWarning.Size = new Size(250, 22);
            Mnu_SetOverPOWarning.Tag = "mscfld.44000j";
            Mnu_SetOverPOWarning.Text = "Set Over PO &Warning";
            Mnu_SetOverPOWarning.Click += new System.EventHandler(this.Mnu_SetOverPOWarning_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(247, 6);
            // 
            // Mnu_InvoiceActivity
            // 
            Mnu_InvoiceActivity.Enabled = false;
            Mnu_InvoiceActivity.Name = "Mnu_InvoiceActivity";
            Mnu_InvoiceActivity.Size = new Size(250, 22);
            Mnu_InvoiceActivity.Tag = "mscfld.44000k";
            Mnu_InvoiceActivity.Text = "Invoi&ce Activity by Fiscal Year";
            Mnu_InvoiceActivity.Click += new System.EventHandler(this.Mnu_InvoiceActivity_Click);
            // 
            // Mnu_View1099Balances
            // 
            Mnu_View1099Balances.Enabled = false;
            Mnu_View1099Balances.Name = "Mnu_View1099Balances";
            Mnu_View1099Balances.Size = new Size(250, 22);
            Mnu_View1099Balances.Tag = "mscfld.44000l";
            Mnu_View1099Balances.Text = "1099 &Balances";
            Mnu_View1099Balances.Click += new System.EventHandler(this.Mnu_View1099Balances_Click);
            // 
            // toolStripSeparator3
            // 
            toolStripSeparator3.Name = "toolStripSeparator3";
            toolStripSeparator3.Size = new Size(247, 6);
            // 
            // Mnu_Adjust1099Balance
            // 
            Mnu_Adjust1099Balance.Enabled = false;
            Mnu_Adjust1099Balance.Name = "Mnu_Adjust1099Balance";
            Mnu_Adjust1099Balance.Size = new Size(250, 22);
            Mnu_Adjust1099Balance.Tag = "mscfld.44000m";
            Mnu_Adjust1099Balance.Text = "&1099 Balance Startup/Adjustment";
            Mnu_Adjust1099Balance.Click += new System.EventHandler(this.Mnu_Adjust1099Balance_Click);
            // 
            // toolStripSeparator5
            // 
            toolStripSeparator5.Name = "toolStripSeparator5";
            toolStripSeparator5.Size = new Size(247, 6);
            // 
            // Mnu_MergeVendors
            // 
            Mnu_MergeVendors.Name = "Mnu_MergeVendors";
            Mnu_MergeVendors.Size = new Size(250, 22);
            Mnu_MergeVendors.Tag = "ADMINONLY";
            Mnu_MergeVendors.Text = "&Merge Vendors";
            Mnu_MergeVendors.Click += new System.EventHandler(this.Mnu_MergeVendors_Click);
            // 
            // Mnu_ViewDocumentHistory
            // 
            Mnu_ViewDocumentHistory.Name = "Mnu_ViewDocumentHistory";
            Mnu_ViewDocumentHistory.Size = new Size(250, 22);
            Mnu_ViewDocumentHistory.Tag = "mscfld.44000p";
            Mnu_ViewDocumentHistory.Text = "Document Distribution &History";
            Mnu_ViewDocumentHistory.Click += new System.EventHandler(this.Mnu_ViewDocumentHistory_Click);
            // 
            // Mnu_Help
            // 
            Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            Mnu_Help.DropDownItems.AddRange(new ToolStripItem[] { Mnu_Context });
            Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Help.Name = "Mnu_Help";
            Mnu_Help.Size = new Size(44, 20);
            Mnu_Help.Text = "&Help";
            Mnu_Help.Click += new System.EventHandler(this.mnu_Help_Click);
            // 
            // Mnu_Context
            // 
            Mnu_Context.Name = "Mnu_Context";
            Mnu_Context.ShortcutKeys = Keys.F1;
            Mnu_Context.Size = new Size(195, 22);
            Mnu_Context.Text = "&About this Window";
            Mnu_Context.Click += new System.EventHandler(this.mnu_Context_Click);
            // 
            // Mnu_PopUp
            // 
            Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
            Mnu_PopUp.DropDownItems.AddRange(new ToolStripItem[] { _Mnu_Pop_0 });
            Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_PopUp.Name = "Mnu_PopUp";
            Mnu_PopUp.Size = new Size(85, 20);
            Mnu_PopUp.Text = "Mnu_PopUp";
            Mnu_PopUp.Visible = false;
            // 
            // _Mnu_Pop_0
            // 
            _Mnu_Pop_0.Name = "_Mnu_Pop_0";
            _Mnu_Pop_0.Size = new Size(202, 22);
            _Mnu_Pop_0.Text = "Display Lookup Window";
            _Mnu_Pop_0.Click += new System.EventHandler(this.Mnu_Pop_Click);
            // 
            // _Text1_2
            // 
            _Text1_2.AcceptsReturn = true;
            _Text1_2.BackColor = System.Drawing.SystemColors.Window;
            _Text1_2.Cursor = Cursors.IBeam;
            _Text1_2.DataChanged = true;
            _Text1_2.DataField = "actpay.vndnme";
            _Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_2.HasChangeHistory = false;
            _Text1_2.HasSecurity = false;
            _Text1_2.HideCaret = false;
            _Text1_2.IsGridTextBox = false;
            _Text1_2.KillF7Default = false;
            _Text1_2.Location = new Point(126, 60);
            _Text1_2.MaxLength = 0;
            _Text1_2.Name = "_Text1_2";
            _Text1_2.RightToLeft = RightToLeft.No;
            _Text1_2.SelectTextOnEnter = true;
            _Text1_2.Size = new Size(200, 23);
            _Text1_2.SuppressMessages = false;
            _Text1_2.SuppressSelectOnFocus = false;
            _Text1_2.TabIndex = 1;
            _Text1_2.Tag = " ";
            _Text1_2.Text = "Vendor Name";
            _Text1_2.UnderlineColor = System.Drawing.Color.Red;
            _Text1_2.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_2.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Text1_1
            // 
            _Text1_1.AcceptsReturn = true;
            _Text1_1.BackColor = System.Drawing.SystemColors.Window;
            _Text1_1.Cursor = Cursors.IBeam;
            _Text1_1.DataChanged = true;
            _Text1_1.DataField = "actpay.shtnme";
            _Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_1.HasChangeHistory = false;
            _Text1_1.HasSecurity = false;
            _Text1_1.HideCaret = false;
            _Text1_1.IsGridTextBox = false;
            _Text1_1.KillF7Default = false;
            _Text1_1.Location = new Point(126, 87);
            _Text1_1.MaxLength = 0;
            _Text1_1.Name = "_Text1_1";
            _Text1_1.RightToLeft = RightToLeft.No;
            _Text1_1.SelectTextOnEnter = true;
            _Text1_1.Size = new Size(200, 23);
            _Text1_1.SuppressMessages = false;
            _Text1_1.SuppressSelectOnFocus = false;
            _Text1_1.TabIndex = 2;
            _Text1_1.Tag = " ";
            _Text1_1.Text = "Short Name";
            _Text1_1.UnderlineColor = System.Drawing.Color.Red;
            _Text1_1.Enter += new System.EventHandler(this.Text1_Enter);
            _Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Text1_KeyDown);
            _Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Text1_KeyPress);
            _Text1_1.Leave += new System.EventHandler(this.Text1_Leave);
            // 
            // _Frame1_0
            // 
            _Frame1_0.BackColor = System.Drawing.SystemColors.MenuBar;
            _Frame1_0.Controls.Add(_Btn_View_10);
            _Frame1_0.Controls.Add(_Btn_View_9);
            _Frame1_0.Controls.Add(_Btn_View_8);
            _Frame1_0.Controls.Add(_Btn_View_7);
            _Frame1_0.Controls.Add(_Btn_View_6);
            _Frame1_0.Controls.Add(_Btn_View_4);
            _Frame1_0.Controls.Add(_Btn_View_5);
            _Frame1_0.Controls.Add(_Btn_View_2);
            _Frame1_0.Controls.Add(_Btn_View_3);
            _Frame1_0.CurrentX = 0;
            _Frame1_0.CurrentY = 0;
            _Frame1_0.Cursor = Cursors.Default;
            _Frame1_0.DataField = "";
            _Frame1_0.Dock = DockStyle.Bottom;
            _Frame1_0.DrawMode = 0;
            _Frame1_0.DrawStyle = 0;
            _Frame1_0.DrawWidth = 1;
            _Frame1_0.FillColor = System.Drawing.SystemColors.ControlText;
            _Frame1_0.FillStyle = 0;
            _Frame1_0.ForeColor = System.Drawing.SystemColors.ControlText;
            _Frame1_0.Location = new Point(0, 496);
            _Frame1_0.MouseIcon = null;
            _Frame1_0.Name = "_Frame1_0";
            _Frame1_0.PaintBackground = true;
            _Frame1_0.Redraw = true;
            _Frame1_0.RightToLeft = RightToLeft.No;
            _Frame1_0.Size = new Size(824, 43);
            _Frame1_0.TabIndex = 71;
            _Frame1_0.Text = "Frame1";
            frameStringFormat.Alignment = StringAlignment.Near;
            frameStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            frameStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            frameStringFormat.LineAlignment = StringAlignment.Near;
            frameStringFormat.Trimming = System.Drawing.StringTrimming.None;
            _Frame1_0.TextWidthStringFormat = frameStringFormat;
            // 
            // pnlStatusInactive
            // 
            pnlStatusInactive.Controls.Add(pnlStatus);
            pnlStatusInactive.Controls.Add(pnlInactive);
            pnlStatusInactive.CurrentX = 0;
            pnlStatusInactive.CurrentY = 0;
            pnlStatusInactive.DataField = "";
            pnlStatusInactive.Dock = DockStyle.Bottom;
            pnlStatusInactive.DrawMode = 0;
            pnlStatusInactive.DrawStyle = 0;
            pnlStatusInactive.DrawWidth = 1;
            pnlStatusInactive.FillColor = System.Drawing.SystemColors.ControlText;
            pnlStatusInactive.FillStyle = 0;
            pnlStatusInactive.Location = new Point(0, 539);
            pnlStatusInactive.Margin = new Padding(0);
            pnlStatusInactive.MouseIcon = null;
            pnlStatusInactive.Name = "pnlStatusInactive";
            pnlStatusInactive.PaintBackground = true;
            pnlStatusInactive.Redraw = true;
            pnlStatusInactive.Size = new Size(824, 22);
            pnlStatusInactive.TabIndex = 166;
            statusInactiveStringFormat.Alignment = StringAlignment.Near;
            statusInactiveStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            statusInactiveStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            statusInactiveStringFormat.LineAlignment = StringAlignment.Near;
            statusInactiveStringFormat.Trimming = System.Drawing.StringTrimming.None;
            pnlStatusInactive.TextWidthStringFormat = statusInactiveStringFormat;
            // 
            // pnlStatus
            // 
            pnlStatus.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            pnlStatus.Controls.Add(StatusBar1);
            pnlStatus.CurrentX = 0;
            pnlStatus.CurrentY = 0;
            pnlStatus.DataField = "";
            pnlStatus.DrawMode = 0;
            pnlStatus.DrawStyle = 0;
            pnlStatus.DrawWidth = 1;
            pnlStatus.FillColor = System.Drawing.SystemColors.ControlText;
            pnlStatus.FillStyle = 0;
            pnlStatus.Location = new Point(0, 0);
            pnlStatus.Margin = new Padding(0);
            pnlStatus.MouseIcon = null;
            pnlStatus.Name = "pnlStatus";
            pnlStatus.PaintBackground = true;
            pnlStatus.Redraw = true;
            pnlStatus.Size = new Size(760, 22);
            pnlStatus.TabIndex = 112;
            statusStringFormat.Alignment = StringAlignment.Near;
            statusStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            statusStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            statusStringFormat.LineAlignment = StringAlignment.Near;
            statusStringFormat.Trimming = System.Drawing.StringTrimming.None;
            pnlStatus.TextWidthStringFormat = statusStringFormat;
            // 
            // StatusBar1
            // 
            StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            StatusBar1.Dock = DockStyle.None;
            StatusBar1.Items.AddRange(new ToolStripItem[] { StatuBar1 });
            StatusBar1.Location = new Point(0, 0);
            StatusBar1.Name = "StatusBar1";
            StatusBar1.Size = new Size(135, 22);
            StatusBar1.SizingGrip = false;
            StatusBar1.TabIndex = 111;
            // 
            // StatuBar1
            // 
            StatuBar1.Name = "StatuBar1";
            StatuBar1.Size = new Size(120, 17);
            StatuBar1.Spring = true;
            StatuBar1.Text = "toolStripStatusLabel1";
            StatuBar1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // pnlInactive
            // 
            pnlInactive.Controls.Add(_Text1_54);
            pnlInactive.CurrentX = 0;
            pnlInactive.CurrentY = 0;
            pnlInactive.DataField = "";
            pnlInactive.Dock = DockStyle.Right;
            pnlInactive.DrawMode = 0;
            pnlInactive.DrawStyle = 0;
            pnlInactive.DrawWidth = 1;
            pnlInactive.FillColor = System.Drawing.SystemColors.ControlText;
            pnlInactive.FillStyle = 0;
            pnlInactive.Location = new Point(764, 0);
            pnlInactive.Margin = new Padding(0);
            pnlInactive.MouseIcon = null;
            pnlInactive.Name = "pnlInactive";
            pnlInactive.PaintBackground = true;
            pnlInactive.Redraw = true;
            pnlInactive.Size = new Size(60, 22);
            pnlInactive.TabIndex = 111;
            inactiveStringFormat.Alignment = StringAlignment.Near;
            inactiveStringFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            inactiveStringFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            inactiveStringFormat.LineAlignment = StringAlignment.Near;
            inactiveStringFormat.Trimming = System.Drawing.StringTrimming.None;
            pnlInactive.TextWidthStringFormat = inactiveStringFormat;
            // 
            // _Text1_54
            // 
            _Text1_54.AcceptsReturn = true;
            _Text1_54.BackColor = System.Drawing.SystemColors.Window;
            _Text1_54.BorderStyle = BorderStyle.None;
            _Text1_54.Cursor = Cursors.IBeam;
            _Text1_54.DataChanged = true;
            _Text1_54.DataField = "actpay.inactv";
            _Text1_54.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_54.HasChangeHistory = false;
            _Text1_54.HasSecurity = false;
            _Text1_54.HideCaret = false;
            _Text1_54.IsGridTextBox = false;
            _Text1_54.KillF7Default = false;
            _Text1_54.Location = new Point(0, 4);
            _Text1_54.Margin = new Padding(0, 3, 0, 2);
            _Text1_54.MaxLength = 0;
            _Text1_54.Name = "_Text1_54";
            _Text1_54.ReadOnly = true;
            _Text1_54.RightToLeft = RightToLeft.No;
            _Text1_54.SelectTextOnEnter = true;
            _Text1_54.Size = new Size(56, 16);
            _Text1_54.SuppressMessages = false;
            _Text1_54.SuppressSelectOnFocus = false;
            _Text1_54.TabIndex = 35;
            _Text1_54.TabStop = false;
            _Text1_54.Tag = " ";
            _Text1_54.Text = "Inactive";
            _Text1_54.TextAlign = HorizontalAlignment.Right;
            _Text1_54.UnderlineColor = System.Drawing.Color.Red;
            _Text1_54.Enter += new System.EventHandler(this.Text1_Enter);
            // 
            // ImportantNotes
            // 
            ImportantNotes.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            ImportantNotes.BorderStyle = BorderStyle.FixedSingle;
            ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            ImportantNotes.IsImportantNote = true;
            ImportantNotes.Location = new Point(566, 60);
            ImportantNotes.Name = "ImportantNotes";
            ImportantNotes.Size = new Size(244, 120);
            ImportantNotes.TabIndex = 190;
            ImportantNotes.TabStop = false;
            ImportantNotes.Visible = false;
            ImportantNotes.VisibleChanged += new System.EventHandler(this.ImportantNotes_VisibleChanged);
            // 
            // Frm4_4
            // 
            AllowDrop = true;
            BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new Size(824, 561);
            Controls.Add(ImportantNotes);
            Controls.Add(_Text1_44);
            Controls.Add(_Text1_43);
            Controls.Add(_Text1_42);
            Controls.Add(_Text1_41);
            Controls.Add(_Text1_40);
            Controls.Add(_Btn_Gtx_1);
            Controls.Add(Text2);
            Controls.Add(Grid1);
            Controls.Add(mbToolBar1);
            Controls.Add(SSTab1);
            Controls.Add(_Text1_0);
            Controls.Add(_Text1_39);
            Controls.Add(_Btn_Find_0);
            Controls.Add(_Cmb_Lst_1);
            Controls.Add(_Text1_35);
            Controls.Add(_Combo1_1);
            Controls.Add(_Btn_Wnd_0);
            Controls.Add(_Btn_Sht_0);
            Controls.Add(MainMenu1);
            Controls.Add(_Text1_2);
            Controls.Add(_Text1_1);
            Controls.Add(_Frame1_0);
            Controls.Add(pnlStatusInactive);
            Cursor = Cursors.Default;
            Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            HelpContextID = 1;
            Icon = Properties.Resources.ProductIcon;
            Location = new Point(23, 42);
            MinimumSize = new Size(840, 584);
            Name = "Frm4_4";
            RightToLeft = RightToLeft.No;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.Manual;
            Tag = "Frm4_4";
            Text = "4-4 Vendors (Accounts Payable)";
            Activated += new EventHandler(this.Frm4_4_Activated);
            Closed += new EventHandler(this.Frm4_4_Closed);
            FormClosing += new FormClosingEventHandler(this.Frm4_4_FormClosing);
            Load += new EventHandler(this.Frm4_4_Load);
            Shown += new EventHandler(this.Frm4_4_Shown);
            LocationChanged += new EventHandler(this.Frm4_4_LocationChanged);
            DragDrop += new DragEventHandler(this.Frm4_4_DragDrop);
            DragEnter += new DragEventHandler(this.Frm4_4_DragEnter);
            KeyDown += new KeyEventHandler(this.Frm4_4_KeyDown);
            KeyPress += new KeyPressEventHandler(this.Frm4_4_KeyPress);
            Resize += new EventHandler(this.Frm4_4_Resize);
            ((System.ComponentModel.ISupportInitialize)_Btn_Find_0).EndInit();
            SSTab1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            Picture1.ResumeLayout(false);
            Picture1.PerformLayout();
            _SSTab1_TabPage0.ResumeLayout(false);
            Picture2.ResumeLayout(false);
            Picture2.PerformLayout();
            _SSTab1_TabPage1.ResumeLayout(false);
            Picture3.ResumeLayout(false);
            Picture3.PerformLayout();
            tabPage2.ResumeLayout(false);
            Picture4.ResumeLayout(false);
            Picture4.PerformLayout();
            tabPage3.ResumeLayout(false);
            panel3.ResumeLayout(false);
            panel3.PerformLayout();
            tabPage4.ResumeLayout(false);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            MainMenu1.ResumeLayout(false);
            MainMenu1.PerformLayout();
            _Frame1_0.ResumeLayout(false);
            pnlStatusInactive.ResumeLayout(false);
            pnlStatus.ResumeLayout(false);
            pnlStatus.PerformLayout();
            StatusBar1.ResumeLayout(false);
            StatusBar1.PerformLayout();
            pnlInactive.ResumeLayout(false);
            pnlInactive.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
