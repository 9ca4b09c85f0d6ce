/*
 * Builds the progress billing window's menus, grid, buttons and data-bound fields, and wires their
 * event handlers.
 */
namespace ZalriRix.MasterBuilder.Forms.AR
{
    internal partial class Frm3_7 : ZalriRix.MasterBuilder.CodePort.Controls.VbxForm
    {
        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm3_7));
            System.Drawing.StringFormat findButtonTextFormat = new System.Drawing.StringFormat();
            System.Drawing.StringFormat totalFrameTextFormat = new System.Drawing.StringFormat();
            System.Drawing.StringFormat canadaTotalFrameTextFormat = new System.Drawing.StringFormat();
            ToolTip1 = new System.Windows.Forms.ToolTip(components);
            _Btn_Gtx_1 = new System.Windows.Forms.Button();
            _Btn_Find_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPictureBox();
            _Btn_View_5 = new System.Windows.Forms.Button();
            _Btn_View_1 = new System.Windows.Forms.Button();
            _Btn_View_4 = new System.Windows.Forms.Button();
            _Btn_View_2 = new System.Windows.Forms.Button();
            _Btn_View_3 = new System.Windows.Forms.Button();
            _Btn_Sht_0 = new System.Windows.Forms.Button();
            _Btn_Wnd_0 = new System.Windows.Forms.Button();
            MainMenu1 = new System.Windows.Forms.MenuStrip();
            Mnu_File = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_New = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Save = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_SavePrint = new System.Windows.Forms.ToolStripMenuItem();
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
            Mnu_EditSep3 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_UserDefinedFields = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Notes = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Attachments = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_EditSep = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Period = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Undo = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_View = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_ViewRecordHistory = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_ViewFieldHistory = new System.Windows.Forms.ToolStripMenuItem();
            toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_ViewSecurity = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Options = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Calculate = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_OverrideSalesTaxRates = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_OptSep5 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Setup = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_OptSep2 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Submit = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Post = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Next = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_OptSep3 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Invoice = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_OptSep4 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Import = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Budget = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Proposal = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_ImpPrpCst = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_ImpPrpBid = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_OptSep6 = new System.Windows.Forms.ToolStripSeparator();
            Mnu_EditSched = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_AllowDirectVoidOfInvoice = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Update = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_UpdChanges = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_ChgExiLines = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_ChgAppend = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_CostUpd = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Total = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_UpdTtlCost = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_UpdTtlBilling = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_OptSep = new System.Windows.Forms.ToolStripSeparator();
            Mnu_Round = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_UpdSep = new System.Windows.Forms.ToolStripSeparator();
            Mnu_ReleaseRet = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Help = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_Context = new System.Windows.Forms.ToolStripMenuItem();
            Mnu_PopUp = new System.Windows.Forms.ToolStripMenuItem();
            _Mnu_Pop_0 = new System.Windows.Forms.ToolStripMenuItem();
            _Check1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            Text2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            Grid1 = new ZalriRix.MasterBuilder.UIManagement.MBGrid();
            _Check1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            _Text1_43 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_42 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_41 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_40 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_10 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_37 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_36 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            Frame3 = new System.Windows.Forms.GroupBox();
            _Option1_0 = new System.Windows.Forms.RadioButton();
            _Option1_1 = new System.Windows.Forms.RadioButton();
            _Text1_35 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_30 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_7 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_13 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_12 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_8 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            Frame_Total = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            _Text1_29 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_26 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_21 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_38 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_31 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_25 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_22 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_6 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_32 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_27 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_23 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_19 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_34 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_28 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_24 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_20 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_33 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_14 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_5 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_4 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_0 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_18 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_17 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_16 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_11 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_1 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_3 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_9 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_15 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_2 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_39 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            StatusBar1 = new System.Windows.Forms.StatusStrip();
            StatuBar1 = new System.Windows.Forms.ToolStripStatusLabel();
            toolStripStatusLabel_GridSum = new System.Windows.Forms.ToolStripStatusLabel();
            pnlOptionButtons = new System.Windows.Forms.Panel();
            mbToolBar1 = new ZalriRix.MasterBuilder.CodePort.Controls.MBToolBar();
            Frame_Total_Canada = new ZalriRix.MasterBuilder.CodePort.Controls.VbxPanel();
            _Text1_69 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_64 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_59 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_54 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_67 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_53 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_52 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_51 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_50 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_58 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_57 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_56 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_55 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_63 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_62 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_61 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_60 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_70 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_68 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_66 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_65 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_71 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_72 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_73 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            _Text1_74 = new ZalriRix.MasterBuilder.CodePort.Controls.VbxTextBox();
            ImportantNotes = new ZalriRix.MasterBuilder.CodePort.Controls.AlertNotes();
            chkRetentionTotalOverridden = new ZalriRix.MasterBuilder.CodePort.Controls.VbxCheckBox();
            ((System.ComponentModel.ISupportInitialize)_Btn_Find_0).BeginInit();
            MainMenu1.SuspendLayout();
            Frame3.SuspendLayout();
            Frame_Total.SuspendLayout();
            StatusBar1.SuspendLayout();
            pnlOptionButtons.SuspendLayout();
            Frame_Total_Canada.SuspendLayout();
            this.SuspendLayout();
            // 
            // _Btn_Gtx_1
            // 
            _Btn_Gtx_1.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Gtx_1.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_Gtx_1.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            _Btn_Gtx_1.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            _Btn_Gtx_1.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            _Btn_Gtx_1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            _Btn_Gtx_1.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Gtx_1.Image = (System.Drawing.Image)resources.GetObject("_Btn_Gtx_1.Image");
            _Btn_Gtx_1.Location = new System.Drawing.Point(341, 236);
            _Btn_Gtx_1.Name = "_Btn_Gtx_1";
            _Btn_Gtx_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Gtx_1.Size = new System.Drawing.Size(17, 20);
            _Btn_Gtx_1.TabIndex = 94;
            _Btn_Gtx_1.TabStop = false;
            ToolTip1.SetToolTip(_Btn_Gtx_1, "Display lookup window");
            _Btn_Gtx_1.UseVisualStyleBackColor = false;
            _Btn_Gtx_1.Click += new System.EventHandler(Btn_Gtx_Click);
            // 
            // _Btn_Find_0
            // 
            _Btn_Find_0.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            _Btn_Find_0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            _Btn_Find_0.CurrentX = 0;
            _Btn_Find_0.CurrentY = 0;
            _Btn_Find_0.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_Find_0.DataField = "";
            _Btn_Find_0.DragIcon = null;
            _Btn_Find_0.DrawMode = 0;
            _Btn_Find_0.DrawStyle = 0;
            _Btn_Find_0.DrawWidth = 1;
            _Btn_Find_0.FillColor = System.Drawing.Color.Empty;
            _Btn_Find_0.FillStyle = 0;
            _Btn_Find_0.Location = new System.Drawing.Point(60, 135);
            _Btn_Find_0.MouseIcon = null;
            _Btn_Find_0.Name = "_Btn_Find_0";
            _Btn_Find_0.Redraw = true;
            _Btn_Find_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Find_0.Size = new System.Drawing.Size(4, 20);
            _Btn_Find_0.TabIndex = 92;
            _Btn_Find_0.TabStop = false;
            findButtonTextFormat.Alignment = System.Drawing.StringAlignment.Near;
            findButtonTextFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            findButtonTextFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            findButtonTextFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            findButtonTextFormat.Trimming = System.Drawing.StringTrimming.None;
            _Btn_Find_0.TextWidthStringFormat = findButtonTextFormat;
            ToolTip1.SetToolTip(_Btn_Find_0, "Searchable field (use PgUp and PgDn)");
            _Btn_Find_0.Visible = false;
            // 
            // _Btn_View_5
            // 
            _Btn_View_5.BackColor = System.Drawing.SystemColors.Control;
            _Btn_View_5.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_View_5.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_View_5.Location = new System.Drawing.Point(341, 3);
            _Btn_View_5.Name = "_Btn_View_5";
            _Btn_View_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_View_5.Size = new System.Drawing.Size(105, 25);
            _Btn_View_5.TabIndex = 87;
            _Btn_View_5.TabStop = false;
            _Btn_View_5.Text = "Go to Invoice";
            ToolTip1.SetToolTip(_Btn_View_5, "Displays the  invoice");
            _Btn_View_5.UseVisualStyleBackColor = true;
            _Btn_View_5.Click += new System.EventHandler(Btn_View_Click);
            // 
            // _Btn_View_1
            // 
            _Btn_View_1.BackColor = System.Drawing.SystemColors.Control;
            _Btn_View_1.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_View_1.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_View_1.Location = new System.Drawing.Point(5, 3);
            _Btn_View_1.Name = "_Btn_View_1";
            _Btn_View_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_View_1.Size = new System.Drawing.Size(80, 25);
            _Btn_View_1.TabIndex = 81;
            _Btn_View_1.TabStop = false;
            _Btn_View_1.Tag = "mscfld.37000b";
            _Btn_View_1.Text = "Setup";
            ToolTip1.SetToolTip(_Btn_View_1, "Display Progress Billing Setup screen.");
            _Btn_View_1.UseVisualStyleBackColor = true;
            _Btn_View_1.Click += new System.EventHandler(Btn_View_Click);
            // 
            // _Btn_View_4
            // 
            _Btn_View_4.BackColor = System.Drawing.SystemColors.Control;
            _Btn_View_4.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_View_4.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_View_4.Location = new System.Drawing.Point(257, 3);
            _Btn_View_4.Name = "_Btn_View_4";
            _Btn_View_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_View_4.Size = new System.Drawing.Size(80, 25);
            _Btn_View_4.TabIndex = 80;
            _Btn_View_4.TabStop = false;
            _Btn_View_4.Tag = "mscfld.37000e";
            _Btn_View_4.Text = "Next";
            ToolTip1.SetToolTip(_Btn_View_4, "Prepares the next application");
            _Btn_View_4.UseVisualStyleBackColor = true;
            _Btn_View_4.Click += new System.EventHandler(Btn_View_Click);
            // 
            // _Btn_View_2
            // 
            _Btn_View_2.BackColor = System.Drawing.SystemColors.Control;
            _Btn_View_2.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_View_2.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_View_2.Location = new System.Drawing.Point(89, 3);
            _Btn_View_2.Name = "_Btn_View_2";
            _Btn_View_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_View_2.Size = new System.Drawing.Size(80, 25);
            _Btn_View_2.TabIndex = 79;
            _Btn_View_2.TabStop = false;
            _Btn_View_2.Tag = "mscfld.37000c";
            _Btn_View_2.Text = "Submit";
            ToolTip1.SetToolTip(_Btn_View_2, "Changes the application status to 2-Submitted");
            _Btn_View_2.UseVisualStyleBackColor = true;
            _Btn_View_2.Click += new System.EventHandler(Btn_View_Click);
            // 
            // _Btn_View_3
            // 
            _Btn_View_3.BackColor = System.Drawing.SystemColors.Control;
            _Btn_View_3.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_View_3.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_View_3.Location = new System.Drawing.Point(173, 3);
            _Btn_View_3.Name = "_Btn_View_3";
            _Btn_View_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_View_3.Size = new System.Drawing.Size(80, 25);
            _Btn_View_3.TabIndex = 23;
            _Btn_View_3.TabStop = false;
            _Btn_View_3.Tag = "mscfld.37000d";
            _Btn_View_3.Text = "Post";
            ToolTip1.SetToolTip(_Btn_View_3, "Posts invoice to the general ledger");
            _Btn_View_3.UseVisualStyleBackColor = true;
            _Btn_View_3.Click += new System.EventHandler(Btn_View_Click);
            // 
            // _Btn_Sht_0
            // 
            _Btn_Sht_0.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Sht_0.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_Sht_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            _Btn_Sht_0.FlatAppearance.BorderSize = 0;
            _Btn_Sht_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            _Btn_Sht_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            _Btn_Sht_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            _Btn_Sht_0.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Sht_0.Image = ZalriRix.MasterBuilder.Properties.Resources.Shortcut;
            _Btn_Sht_0.Location = new System.Drawing.Point(40, 135);
            _Btn_Sht_0.Name = "_Btn_Sht_0";
            _Btn_Sht_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Sht_0.Size = new System.Drawing.Size(20, 23);
            _Btn_Sht_0.TabIndex = 39;
            _Btn_Sht_0.TabStop = false;
            ToolTip1.SetToolTip(_Btn_Sht_0, "View/Add records");
            _Btn_Sht_0.UseVisualStyleBackColor = false;
            _Btn_Sht_0.Visible = false;
            _Btn_Sht_0.Click += new System.EventHandler(Btn_Sht_Click);
            _Btn_Sht_0.MouseEnter += new System.EventHandler(Btn_Sht_MouseEnter);
            _Btn_Sht_0.MouseLeave += new System.EventHandler(Btn_Sht_MouseLeave);
            // 
            // _Btn_Wnd_0
            // 
            _Btn_Wnd_0.BackColor = System.Drawing.SystemColors.Control;
            _Btn_Wnd_0.Cursor = System.Windows.Forms.Cursors.Default;
            _Btn_Wnd_0.FlatAppearance.BorderColor = System.Drawing.SystemColors.Control;
            _Btn_Wnd_0.FlatAppearance.BorderSize = 0;
            _Btn_Wnd_0.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.MenuBar;
            _Btn_Wnd_0.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuBar;
            _Btn_Wnd_0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            _Btn_Wnd_0.ForeColor = System.Drawing.SystemColors.ControlText;
            _Btn_Wnd_0.Image = (System.Drawing.Image)resources.GetObject("_Btn_Wnd_0.Image");
            _Btn_Wnd_0.Location = new System.Drawing.Point(16, 135);
            _Btn_Wnd_0.Name = "_Btn_Wnd_0";
            _Btn_Wnd_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Btn_Wnd_0.Size = new System.Drawing.Size(20, 23);
            _Btn_Wnd_0.TabIndex = 38;
            _Btn_Wnd_0.TabStop = false;
            ToolTip1.SetToolTip(_Btn_Wnd_0, "Display lookup window");
            _Btn_Wnd_0.UseVisualStyleBackColor = false;
            _Btn_Wnd_0.Visible = false;
            _Btn_Wnd_0.Click += new System.EventHandler(Btn_Wnd_Click);
            _Btn_Wnd_0.MouseEnter += new System.EventHandler(Btn_Wnd_MouseEnter);
            _Btn_Wnd_0.MouseLeave += new System.EventHandler(Btn_Wnd_MouseLeave);
            // 
            // MainMenu1
            // 
            MainMenu1.BackColor = System.Drawing.SystemColors.MenuBar;
            MainMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_File, Mnu_Edit, Mnu_View, Mnu_Options, Mnu_Update, Mnu_Help, Mnu_PopUp });
            MainMenu1.Location = new System.Drawing.Point(0, 0);
            MainMenu1.Name = "MainMenu1";
            MainMenu1.Size = new System.Drawing.Size(884, 24);
            MainMenu1.TabIndex = 95;
            // 
            // Mnu_File
            // 
            Mnu_File.BackColor = System.Drawing.SystemColors.Control;
            Mnu_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_New, Mnu_Save, Mnu_SavePrint, Mnu_Recall, Mnu_FileSep2, Mnu_Find, Mnu_Count, Mnu_FileSep3, Mnu_Print, Mnu_FileSep, Mnu_SaveTmpl, Mnu_Template, toolStripSeparator1, Mnu_Exit });
            Mnu_File.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_File.Name = "Mnu_File";
            Mnu_File.Size = new System.Drawing.Size(37, 20);
            Mnu_File.Text = "&File";
            // 
            // Mnu_New
            // 
            Mnu_New.Name = "Mnu_New";
            Mnu_New.ShortcutKeys = System.Windows.Forms.Keys.N | System.Windows.Forms.Keys.Control;
            Mnu_New.Size = new System.Drawing.Size(229, 22);
            Mnu_New.Text = "&New";
            Mnu_New.Click += new System.EventHandler(Mnu_New_Click);
            // 
            // Mnu_Save
            // 
            Mnu_Save.Name = "Mnu_Save";
            Mnu_Save.ShortcutKeys = System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control;
            Mnu_Save.Size = new System.Drawing.Size(229, 22);
            Mnu_Save.Text = "&Save";
            Mnu_Save.Click += new System.EventHandler(Mnu_Save_Click);
            // 
            // Mnu_SavePrint
            // 
            Mnu_SavePrint.Name = "Mnu_SavePrint";
            Mnu_SavePrint.ShortcutKeys = System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control;
            Mnu_SavePrint.Size = new System.Drawing.Size(229, 22);
            Mnu_SavePrint.Text = "Save &And Print";
            Mnu_SavePrint.Click += new System.EventHandler(Mnu_SavePrint_Click);
            // 
            // Mnu_Recall
            // 
            Mnu_Recall.Name = "Mnu_Recall";
            Mnu_Recall.ShortcutKeys = System.Windows.Forms.Keys.R | System.Windows.Forms.Keys.Control;
            Mnu_Recall.Size = new System.Drawing.Size(229, 22);
            Mnu_Recall.Text = "&Recall";
            Mnu_Recall.Click += new System.EventHandler(Mnu_Recall_Click);
            // 
            // Mnu_FileSep2
            // 
            Mnu_FileSep2.Name = "Mnu_FileSep2";
            Mnu_FileSep2.Size = new System.Drawing.Size(226, 6);
            // 
            // Mnu_Find
            // 
            Mnu_Find.Name = "Mnu_Find";
            Mnu_Find.ShortcutKeys = System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control;
            Mnu_Find.Size = new System.Drawing.Size(229, 22);
            Mnu_Find.Text = "&Find";
            Mnu_Find.Click += new System.EventHandler(Mnu_Find_Click);
            // 
            // Mnu_Count
            // 
            Mnu_Count.Name = "Mnu_Count";
            Mnu_Count.Size = new System.Drawing.Size(229, 22);
            Mnu_Count.Text = "&Count";
            Mnu_Count.Click += new System.EventHandler(Mnu_Count_Click);
            // 
            // Mnu_FileSep3
            // 
            Mnu_FileSep3.Name = "Mnu_FileSep3";
            Mnu_FileSep3.Size = new System.Drawing.Size(226, 6);
            // 
            // Mnu_Print
            // 
            Mnu_Print.Name = "Mnu_Print";
            Mnu_Print.ShortcutKeys = System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control;
            Mnu_Print.Size = new System.Drawing.Size(229, 22);
            Mnu_Print.Text = "&Print";
            Mnu_Print.Click += new System.EventHandler(Mnu_Print_Click);
            // 
            // Mnu_FileSep
            // 
            Mnu_FileSep.Name = "Mnu_FileSep";
            Mnu_FileSep.Size = new System.Drawing.Size(226, 6);
            // 
            // Mnu_SaveTmpl
            // 
            Mnu_SaveTmpl.Name = "Mnu_SaveTmpl";
            Mnu_SaveTmpl.Size = new System.Drawing.Size(229, 22);
            Mnu_SaveTmpl.Text = "Save As &Template";
            Mnu_SaveTmpl.Click += new System.EventHandler(Mnu_SaveTmpl_Click);
            // 
            // Mnu_Template
            // 
            Mnu_Template.Name = "Mnu_Template";
            Mnu_Template.ShortcutKeys = System.Windows.Forms.Keys.T | System.Windows.Forms.Keys.Control;
            Mnu_Template.Size = new System.Drawing.Size(229, 22);
            Mnu_Template.Text = "&Load/Delete Template";
            Mnu_Template.Click += new System.EventHandler(Mnu_Template_Click);
            // 
            // toolStripSeparator1
            // 
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new System.Drawing.Size(226, 6);
            // 
            // Mnu_Exit
            // 
            Mnu_Exit.Name = "Mnu_Exit";
            Mnu_Exit.Size = new System.Drawing.Size(229, 22);
            Mnu_Exit.Text = "E&xit";
            Mnu_Exit.Click += new System.EventHandler(Mnu_Exit_Click);
            // 
            // Mnu_Edit
            // 
            Mnu_Edit.BackColor = System.Drawing.SystemColors.Control;
            Mnu_Edit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Delete, Mnu_EditSep3, Mnu_UserDefinedFields, Mnu_Notes, Mnu_Attachments, Mnu_EditSep, Mnu_Period, Mnu_Undo });
            Mnu_Edit.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Edit.Name = "Mnu_Edit";
            Mnu_Edit.Size = new System.Drawing.Size(39, 20);
            Mnu_Edit.Text = "&Edit";
            // 
            // Mnu_Delete
            // 
            Mnu_Delete.Name = "Mnu_Delete";
            Mnu_Delete.Size = new System.Drawing.Size(182, 22);
            Mnu_Delete.Text = "&Void Application";
            Mnu_Delete.Click += new System.EventHandler(Mnu_Delete_Click);
            // 
            // Mnu_EditSep3
            // 
            Mnu_EditSep3.Name = "Mnu_EditSep3";
            Mnu_EditSep3.Size = new System.Drawing.Size(179, 6);
            // 
            // Mnu_UserDefinedFields
            // 
            Mnu_UserDefinedFields.Name = "Mnu_UserDefinedFields";
            Mnu_UserDefinedFields.Size = new System.Drawing.Size(182, 22);
            Mnu_UserDefinedFields.Text = "Custom &Fields";
            Mnu_UserDefinedFields.Click += new System.EventHandler(Mnu_UserDefinedFields_Click);
            // 
            // Mnu_Notes
            // 
            Mnu_Notes.Name = "Mnu_Notes";
            Mnu_Notes.Size = new System.Drawing.Size(182, 22);
            Mnu_Notes.Text = "Application &Notes";
            Mnu_Notes.Click += new System.EventHandler(Mnu_Notes_Click);
            // 
            // Mnu_Attachments
            // 
            Mnu_Attachments.Name = "Mnu_Attachments";
            Mnu_Attachments.Size = new System.Drawing.Size(182, 22);
            Mnu_Attachments.Text = "&Attachments";
            Mnu_Attachments.Click += new System.EventHandler(Mnu_Attachments_Click);
            // 
            // Mnu_EditSep
            // 
            Mnu_EditSep.Name = "Mnu_EditSep";
            Mnu_EditSep.Size = new System.Drawing.Size(179, 6);
            // 
            // Mnu_Period
            // 
            Mnu_Period.Name = "Mnu_Period";
            Mnu_Period.ShortcutKeys = System.Windows.Forms.Keys.M | System.Windows.Forms.Keys.Control;
            Mnu_Period.Size = new System.Drawing.Size(182, 22);
            Mnu_Period.Text = "P&eriod";
            Mnu_Period.Click += new System.EventHandler(Mnu_Period_Click);
            // 
            // Mnu_Undo
            // 
            Mnu_Undo.Name = "Mnu_Undo";
            Mnu_Undo.ShortcutKeys = System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control;
            Mnu_Undo.Size = new System.Drawing.Size(182, 22);
            Mnu_Undo.Text = "&Undo Typing";
            Mnu_Undo.Click += new System.EventHandler(Mnu_Undo_Click);
            // 
            // Mnu_View
            // 
            Mnu_View.BackColor = System.Drawing.SystemColors.Control;
            Mnu_View.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_ViewRecordHistory, Mnu_ViewFieldHistory, toolStripSeparator2, Mnu_ViewSecurity });
            Mnu_View.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_View.Name = "Mnu_View";
            Mnu_View.Size = new System.Drawing.Size(44, 20);
            Mnu_View.Text = "&View";
            // 
            // Mnu_ViewRecordHistory
            // 
            Mnu_ViewRecordHistory.Name = "Mnu_ViewRecordHistory";
            Mnu_ViewRecordHistory.Size = new System.Drawing.Size(152, 22);
            Mnu_ViewRecordHistory.Text = "&Record History";
            Mnu_ViewRecordHistory.Click += new System.EventHandler(Mnu_ViewRecordHistory_Click);
            // 
            // Mnu_ViewFieldHistory
            // 
            Mnu_ViewFieldHistory.CheckOnClick = true;
            Mnu_ViewFieldHistory.Name = "Mnu_ViewFieldHistory";
            Mnu_ViewFieldHistory.Size = new System.Drawing.Size(152, 22);
            Mnu_ViewFieldHistory.Text = "&Field History";
            Mnu_ViewFieldHistory.Click += new System.EventHandler(Mnu_ViewFieldHistory_Click);
            // 
            // toolStripSeparator2
            // 
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new System.Drawing.Size(149, 6);
            // 
            // Mnu_ViewSecurity
            // 
            Mnu_ViewSecurity.CheckOnClick = true;
            Mnu_ViewSecurity.Name = "Mnu_ViewSecurity";
            Mnu_ViewSecurity.Size = new System.Drawing.Size(152, 22);
            Mnu_ViewSecurity.Text = "&Security";
            Mnu_ViewSecurity.Click += new System.EventHandler(Mnu_ViewSecurity_Click);
            // 
            // Mnu_Options
            // 
            Mnu_Options.BackColor = System.Drawing.SystemColors.Control;
            Mnu_Options.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Calculate, Mnu_OverrideSalesTaxRates, Mnu_OptSep5, Mnu_Setup, Mnu_OptSep2, Mnu_Submit, Mnu_Post, Mnu_Next, Mnu_OptSep3, Mnu_Invoice, Mnu_OptSep4, Mnu_Import, Mnu_OptSep6, Mnu_EditSched, Mnu_AllowDirectVoidOfInvoice });
            Mnu_Options.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Options.Name = "Mnu_Options";
            Mnu_Options.Size = new System.Drawing.Size(61, 20);
            Mnu_Options.Text = "&Options";
            // 
            // Mnu_Calculate
            // 
            Mnu_Calculate.Name = "Mnu_Calculate";
            Mnu_Calculate.Size = new System.Drawing.Size(246, 22);
            Mnu_Calculate.Tag = "NOTSECURE";
            Mnu_Calculate.Text = "&Calculate";
            Mnu_Calculate.Click += new System.EventHandler(Mnu_Calculate_Click);
            // 
            // Mnu_OverrideSalesTaxRates
            // 
            Mnu_OverrideSalesTaxRates.Name = "Mnu_OverrideSalesTaxRates";
            Mnu_OverrideSalesTaxRates.Size = new System.Drawing.Size(246, 22);
            Mnu_OverrideSalesTaxRates.Tag = "mscfld.37000a";
            Mnu_OverrideSalesTaxRates.Text = "&Override Sales Tax Rates";
            Mnu_OverrideSalesTaxRates.Click += new System.EventHandler(Mnu_OverrideSalesTaxRates_Click);
            // 
            // Mnu_OptSep5
            // 
            Mnu_OptSep5.Name = "Mnu_OptSep5";
            Mnu_OptSep5.Size = new System.Drawing.Size(243, 6);
            // 
            // Mnu_Setup
            // 
            Mnu_Setup.Name = "Mnu_Setup";
            Mnu_Setup.ShortcutKeys = System.Windows.Forms.Keys.F1 | System.Windows.Forms.Keys.Control;
            Mnu_Setup.Size = new System.Drawing.Size(246, 22);
            Mnu_Setup.Tag = "mscfld.37000b";
            Mnu_Setup.Text = "S&etup";
            Mnu_Setup.Click += new System.EventHandler(Mnu_Setup_Click);
            // 
            // Mnu_OptSep2
            // 
            Mnu_OptSep2.Name = "Mnu_OptSep2";
            Mnu_OptSep2.Size = new System.Drawing.Size(243, 6);
            // 
            // Mnu_Submit
            // 
            Mnu_Submit.Name = "Mnu_Submit";
            Mnu_Submit.ShortcutKeys = System.Windows.Forms.Keys.F2 | System.Windows.Forms.Keys.Control;
            Mnu_Submit.Size = new System.Drawing.Size(246, 22);
            Mnu_Submit.Tag = "mscfld.37000c";
            Mnu_Submit.Text = "&Submit Application";
            Mnu_Submit.Click += new System.EventHandler(Mnu_Submit_Click);
            // 
            // Mnu_Post
            // 
            Mnu_Post.Name = "Mnu_Post";
            Mnu_Post.ShortcutKeys = System.Windows.Forms.Keys.F3 | System.Windows.Forms.Keys.Control;
            Mnu_Post.Size = new System.Drawing.Size(246, 22);
            Mnu_Post.Tag = "mscfld.37000d";
            Mnu_Post.Text = "&Post Application";
            Mnu_Post.Click += new System.EventHandler(Mnu_Post_Click);
            // 
            // Mnu_Next
            // 
            Mnu_Next.Name = "Mnu_Next";
            Mnu_Next.ShortcutKeys = System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Control;
            Mnu_Next.Size = new System.Drawing.Size(246, 22);
            Mnu_Next.Tag = "mscfld.37000e";
            Mnu_Next.Text = "Create &Next Application";
            Mnu_Next.Click += new System.EventHandler(Mnu_Next_Click);
            // 
            // Mnu_OptSep3
            // 
            Mnu_OptSep3.Name = "Mnu_OptSep3";
            Mnu_OptSep3.Size = new System.Drawing.Size(243, 6);
            // 
            // Mnu_Invoice
            // 
            Mnu_Invoice.Name = "Mnu_Invoice";
            Mnu_Invoice.ShortcutKeys = System.Windows.Forms.Keys.F5 | System.Windows.Forms.Keys.Control;
            Mnu_Invoice.Size = new System.Drawing.Size(246, 22);
            Mnu_Invoice.Tag = "NOTSECURE";
            Mnu_Invoice.Text = "Go to &Invoice";
            Mnu_Invoice.Click += new System.EventHandler(Mnu_Invoice_Click);
            // 
            // Mnu_OptSep4
            // 
            Mnu_OptSep4.Name = "Mnu_OptSep4";
            Mnu_OptSep4.Size = new System.Drawing.Size(243, 6);
            // 
            // Mnu_Import
            // 
            Mnu_Import.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Budget, Mnu_Proposal });
            Mnu_Import.Name = "Mnu_Import";
            Mnu_Import.Size = new System.Drawing.Size(246, 22);
            Mnu_Import.Text = "I&mport";
            // 
            // Mnu_Budget
            // 
            Mnu_Budget.Name = "Mnu_Budget";
            Mnu_Budget.Size = new System.Drawing.Size(159, 22);
            Mnu_Budget.Tag = "mscfld.37000f";
            Mnu_Budget.Text = "Import &Budget";
            Mnu_Budget.Click += new System.EventHandler(Mnu_Budget_Click);
            // 
            // Mnu_Proposal
            // 
            Mnu_Proposal.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_ImpPrpCst, Mnu_ImpPrpBid });
            Mnu_Proposal.Name = "Mnu_Proposal";
            Mnu_Proposal.Size = new System.Drawing.Size(159, 22);
            Mnu_Proposal.Tag = "";
            Mnu_Proposal.Text = "Import &Proposal";
            // 
            // Mnu_ImpPrpCst
            // 
            Mnu_ImpPrpCst.Name = "Mnu_ImpPrpCst";
            Mnu_ImpPrpCst.Size = new System.Drawing.Size(188, 22);
            Mnu_ImpPrpCst.Tag = "mscfld.37000g";
            Mnu_ImpPrpCst.Text = "Based on &Cost Codes ";
            Mnu_ImpPrpCst.Click += new System.EventHandler(Mnu_ImpPrpCst_Click);
            // 
            // Mnu_ImpPrpBid
            // 
            Mnu_ImpPrpBid.Name = "Mnu_ImpPrpBid";
            Mnu_ImpPrpBid.Size = new System.Drawing.Size(188, 22);
            Mnu_ImpPrpBid.Tag = "mscfld.37000h";
            Mnu_ImpPrpBid.Text = "Based on &Bid Items ";
            Mnu_ImpPrpBid.Click += new System.EventHandler(Mnu_ImpPrpBid_Click);
            // 
            // Mnu_OptSep6
            // 
            Mnu_OptSep6.Name = "Mnu_OptSep6";
            Mnu_OptSep6.Size = new System.Drawing.Size(243, 6);
            // 
            // Mnu_EditSched
            // 
            Mnu_EditSched.Name = "Mnu_EditSched";
            Mnu_EditSched.Size = new System.Drawing.Size(246, 22);
            Mnu_EditSched.Tag = "ADMINONLY";
            Mnu_EditSched.Text = "&Allow Editing Scheduled $";
            Mnu_EditSched.Click += new System.EventHandler(Mnu_EditSched_Click);
            // 
            // Mnu_AllowDirectVoidOfInvoice
            // 
            Mnu_AllowDirectVoidOfInvoice.Name = "Mnu_AllowDirectVoidOfInvoice";
            Mnu_AllowDirectVoidOfInvoice.Size = new System.Drawing.Size(246, 22);
            Mnu_AllowDirectVoidOfInvoice.Tag = "NOTSECURE";
            Mnu_AllowDirectVoidOfInvoice.Text = "Allow Direct &Void of Invoice";
            Mnu_AllowDirectVoidOfInvoice.Click += new System.EventHandler(Mnu_AllowDirectVoidOfInvoice_Click);
            // 
            // Mnu_Update
            // 
            Mnu_Update.BackColor = System.Drawing.SystemColors.Control;
            Mnu_Update.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_UpdChanges, Mnu_CostUpd, Mnu_Total, Mnu_OptSep, Mnu_Round, Mnu_UpdSep, Mnu_ReleaseRet });
            Mnu_Update.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Update.Name = "Mnu_Update";
            Mnu_Update.Size = new System.Drawing.Size(57, 20);
            Mnu_Update.Text = "&Update";
            // 
            // Mnu_UpdChanges
            // 
            Mnu_UpdChanges.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_ChgExiLines, Mnu_ChgAppend });
            Mnu_UpdChanges.Name = "Mnu_UpdChanges";
            Mnu_UpdChanges.Size = new System.Drawing.Size(264, 22);
            Mnu_UpdChanges.Text = "&Change Orders";
            // 
            // Mnu_ChgExiLines
            // 
            Mnu_ChgExiLines.Name = "Mnu_ChgExiLines";
            Mnu_ChgExiLines.Size = new System.Drawing.Size(187, 22);
            Mnu_ChgExiLines.Text = "Add to &Existing Lines";
            Mnu_ChgExiLines.Click += new System.EventHandler(Mnu_ChgExiLines_Click);
            // 
            // Mnu_ChgAppend
            // 
            Mnu_ChgAppend.Name = "Mnu_ChgAppend";
            Mnu_ChgAppend.Size = new System.Drawing.Size(187, 22);
            Mnu_ChgAppend.Text = "Append as &New Lines";
            Mnu_ChgAppend.Click += new System.EventHandler(Mnu_ChgAppend_Click);
            // 
            // Mnu_CostUpd
            // 
            Mnu_CostUpd.Name = "Mnu_CostUpd";
            Mnu_CostUpd.Size = new System.Drawing.Size(264, 22);
            Mnu_CostUpd.Text = "&Percent from Costs";
            Mnu_CostUpd.Click += new System.EventHandler(Mnu_CostUpd_Click);
            // 
            // Mnu_Total
            // 
            Mnu_Total.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_UpdTtlCost, Mnu_UpdTtlBilling });
            Mnu_Total.Name = "Mnu_Total";
            Mnu_Total.Size = new System.Drawing.Size(264, 22);
            Mnu_Total.Text = "&Total Completed";
            // 
            // Mnu_UpdTtlCost
            // 
            Mnu_UpdTtlCost.Name = "Mnu_UpdTtlCost";
            Mnu_UpdTtlCost.Size = new System.Drawing.Size(181, 22);
            Mnu_UpdTtlCost.Text = "From &Cost Amounts";
            Mnu_UpdTtlCost.Click += new System.EventHandler(Mnu_UpdTtlCost_Click);
            // 
            // Mnu_UpdTtlBilling
            // 
            Mnu_UpdTtlBilling.Name = "Mnu_UpdTtlBilling";
            Mnu_UpdTtlBilling.Size = new System.Drawing.Size(181, 22);
            Mnu_UpdTtlBilling.Text = "From &Billing Totals";
            Mnu_UpdTtlBilling.Click += new System.EventHandler(Mnu_UpdTtlBilling_Click);
            // 
            // Mnu_OptSep
            // 
            Mnu_OptSep.Name = "Mnu_OptSep";
            Mnu_OptSep.Size = new System.Drawing.Size(261, 6);
            // 
            // Mnu_Round
            // 
            Mnu_Round.Name = "Mnu_Round";
            Mnu_Round.Size = new System.Drawing.Size(264, 22);
            Mnu_Round.Text = "&Round Current Column to Nearest $";
            Mnu_Round.Click += new System.EventHandler(Mnu_Round_Click);
            // 
            // Mnu_UpdSep
            // 
            Mnu_UpdSep.Name = "Mnu_UpdSep";
            Mnu_UpdSep.Size = new System.Drawing.Size(261, 6);
            // 
            // Mnu_ReleaseRet
            // 
            Mnu_ReleaseRet.Name = "Mnu_ReleaseRet";
            Mnu_ReleaseRet.Size = new System.Drawing.Size(264, 22);
            Mnu_ReleaseRet.Text = "Re&lease Retention ";
            Mnu_ReleaseRet.Click += new System.EventHandler(Mnu_ReleaseRet_Click);
            // 
            // Mnu_Help
            // 
            Mnu_Help.BackColor = System.Drawing.SystemColors.Control;
            Mnu_Help.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { Mnu_Context });
            Mnu_Help.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_Help.Name = "Mnu_Help";
            Mnu_Help.Size = new System.Drawing.Size(44, 20);
            Mnu_Help.Text = "&Help";
            Mnu_Help.Click += new System.EventHandler(mnu_Help_Click);
            // 
            // Mnu_Context
            // 
            Mnu_Context.Name = "Mnu_Context";
            Mnu_Context.ShortcutKeys = System.Windows.Forms.Keys.F1;
            Mnu_Context.Size = new System.Drawing.Size(195, 22);
            Mnu_Context.Text = "&About this Window";
            Mnu_Context.Click += new System.EventHandler(mnu_Context_Click);
            // 
            // Mnu_PopUp
            // 
            Mnu_PopUp.BackColor = System.Drawing.SystemColors.Control;
            Mnu_PopUp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] { _Mnu_Pop_0 });
            Mnu_PopUp.ForeColor = System.Drawing.SystemColors.ControlText;
            Mnu_PopUp.Name = "Mnu_PopUp";
            Mnu_PopUp.Size = new System.Drawing.Size(85, 20);
            Mnu_PopUp.Text = "Mnu_PopUp";
            Mnu_PopUp.Visible = false;
            // 
            // _Mnu_Pop_0
            // 
            _Mnu_Pop_0.Name = "_Mnu_Pop_0";
            _Mnu_Pop_0.Size = new System.Drawing.Size(202, 22);
            _Mnu_Pop_0.Text = "Display Window Lookup";
            _Mnu_Pop_0.Click += new System.EventHandler(Mnu_Pop_Click);
            // 
            // _Check1_1
            // 
            _Check1_1.AutoSize = true;
            _Check1_1.BackColor = System.Drawing.SystemColors.Control;
            _Check1_1.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_1.DataChanged = false;
            _Check1_1.DataField = "aiafrm.cmbphs";
            _Check1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_1.HasChangeHistory = false;
            _Check1_1.HasSecurity = false;
            _Check1_1.Location = new System.Drawing.Point(116, 145);
            _Check1_1.Name = "_Check1_1";
            _Check1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_1.Size = new System.Drawing.Size(234, 19);
            _Check1_1.TabIndex = 4;
            _Check1_1.Tag = "ND";
            _Check1_1.Text = "Combine phases into single application";
            _Check1_1.UseVisualStyleBackColor = false;
            _Check1_1.CheckStateChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_1.Click += new System.EventHandler(Check1_Click);
            _Check1_1.Enter += new System.EventHandler(Check1_Enter);
            _Check1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // Text2
            // 
            Text2.AcceptsReturn = true;
            Text2.BackColor = System.Drawing.SystemColors.Window;
            Text2.BorderStyle = System.Windows.Forms.BorderStyle.None;
            Text2.Cursor = System.Windows.Forms.Cursors.IBeam;
            Text2.DataChanged = true;
            Text2.DataField = "";
            Text2.ForeColor = System.Drawing.SystemColors.WindowText;
            Text2.HasChangeHistory = false;
            Text2.HasSecurity = false;
            Text2.HideCaret = false;
            Text2.IsGridTextBox = true;
            Text2.KillF7Default = false;
            Text2.Location = new System.Drawing.Point(46, 236);
            Text2.MaxLength = 0;
            Text2.Name = "Text2";
            Text2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Text2.SelectTextOnEnter = true;
            Text2.Size = new System.Drawing.Size(216, 16);
            Text2.SuppressMessages = false;
            Text2.SuppressSelectOnFocus = false;
            Text2.TabIndex = 93;
            Text2.Text = "Text2";
            Text2.UnderlineColor = System.Drawing.Color.Red;
            Text2.Visible = false;
            Text2.TextChanged += new System.EventHandler(Text2_TextChanged);
            Text2.Enter += new System.EventHandler(Text2_Enter);
            Text2.KeyDown += new System.Windows.Forms.KeyEventHandler(Text2_KeyDown);
            Text2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text2_KeyPress);
            Text2.Leave += new System.EventHandler(Text2_Leave);
            Text2.MouseDown += new System.Windows.Forms.MouseEventHandler(Text2_MouseDown);
            // 
            // Grid1
            // 
            Grid1.AllowBigSelection = false;
            Grid1.AllowColumnAccessToHiddenRows = false;
            Grid1.AllowUserToResizeColumns = true;
            Grid1.AllowUserToResizeRows = false;
            Grid1.AlternateGridColors = true;
            Grid1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            Grid1.BackColor = System.Drawing.SystemColors.Window;
            Grid1.BackColorBkg = System.Drawing.Color.Gray;
            Grid1.BackColorFixed = System.Drawing.SystemColors.Control;
            Grid1.BackColorSel = System.Drawing.Color.FromArgb(51, 153, 255);
            Grid1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            Grid1.Calendar = false;
            Grid1.CellAlignment = 0;
            Grid1.CellBackColor = System.Drawing.Color.White;
            Grid1.CellFontBold = false;
            Grid1.CellFontItalic = false;
            Grid1.CellFontName = "Segoe UI";
            Grid1.CellFontSize = 9f;
            Grid1.CellFontStrikeThrough = false;
            Grid1.CellFontUnderline = false;
            Grid1.CellFontWidth = 9f;
            Grid1.CellForeColor = System.Drawing.Color.Black;
            Grid1.CellHeaderPicture = null;
            Grid1.CellPicture = null;
            Grid1.CellPictureAlignment = 0;
            Grid1.Clip = "";
            Grid1.Col = 1;
            Grid1.Cols = 41;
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
            Grid1.FocusRect = true;
            Grid1.FontWidth = 9f;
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
            Grid1.Location = new System.Drawing.Point(0, 197);
            Grid1.Lookup = false;
            Grid1.MaxRows = 5000;
            Grid1.MouseIcon = null;
            Grid1.Name = "Grid1";
            Grid1.NoEditFlag = false;
            Grid1.Outlook = false;
            Grid1.Picklist = false;
            Grid1.PictureBackColor = System.Drawing.SystemColors.Window;
            Grid1.PictureType = 0;
            Grid1.Quicklist = false;
            Grid1.Redraw = true;
            Grid1.Row = 1;
            Grid1.RowHeadersVisible = true;
            Grid1.RowHeightMin = 0;
            Grid1.Rows = 21;
            Grid1.RowSel = 1;
            Grid1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            Grid1.ScrollTrack = false;
            Grid1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            Grid1.Shortcut = false;
            Grid1.Size = new System.Drawing.Size(884, 147);
            Grid1.SortColumn = 0;
            Grid1.SortOrder = System.Windows.Forms.SortOrder.None;
            Grid1.SuppressEnterCell = false;
            Grid1.SuppressLeaveCell = false;
            Grid1.SupressDefault = false;
            Grid1.TabIndex = 14;
            Grid1.Tag = "aialin";
            Grid1.TextDefault = "";
            Grid1.TextDisplay = true;
            Grid1.TextOffset = 0;
            Grid1.TopRow = 1;
            Grid1.UserTag1 = "";
            Grid1.WordWrap = false;
            Grid1.ColResize += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColResizeHandler(Grid1_ColResize);
            Grid1.DblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.DblClickHandler(Grid1_DblClick);
            Grid1.KeyDown += new System.Windows.Forms.KeyEventHandler(Grid1_KeyDownEvent);
            Grid1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Grid1_KeyPressEvent);
            Grid1.ColumnHeaderDblClick += new ZalriRix.MasterBuilder.UIManagement.MBGrid.ColumnHeaderDblClickHandler(Grid1_ColumnHeaderDblClick);
            Grid1.Leave += new System.EventHandler(Grid1_Leave);
            Grid1.Enter += new System.EventHandler(Grid1_Enter);
            Grid1.MouseDown += new System.Windows.Forms.MouseEventHandler(Grid1_MouseDownEvent);
            Grid1.EnterCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.EnterCellHandler(Grid1_EnterCell);
            Grid1.LeaveCell += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellHandler(Grid1_LeaveCell);
            Grid1.RowColChange += new ZalriRix.MasterBuilder.UIManagement.MBGrid.RowColChangeHandler(Grid1_RowColChange);
            Grid1.Scroll += new System.Windows.Forms.ScrollEventHandler(Grid1_Scroll);
            Grid1.LeaveCellSpecial += new ZalriRix.MasterBuilder.UIManagement.MBGrid.LeaveCellSpecialHandler(Grid1_LeaveCellSpecial);
            Grid1.MultiCellSelectionChanged += new ZalriRix.MasterBuilder.UIManagement.MBGrid.MultiCellSelectionChangedHandler(Grid1_MultiCellSelectionChanged);
            // 
            // _Check1_3
            // 
            _Check1_3.AutoSize = true;
            _Check1_3.BackColor = System.Drawing.SystemColors.Control;
            _Check1_3.Cursor = System.Windows.Forms.Cursors.Default;
            _Check1_3.DataChanged = false;
            _Check1_3.DataField = "aiafrm.hotlst";
            _Check1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            _Check1_3.HasChangeHistory = false;
            _Check1_3.HasSecurity = false;
            _Check1_3.Location = new System.Drawing.Point(116, 170);
            _Check1_3.Name = "_Check1_3";
            _Check1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Check1_3.Size = new System.Drawing.Size(67, 19);
            _Check1_3.TabIndex = 5;
            _Check1_3.Tag = "";
            _Check1_3.Text = "Hot List";
            _Check1_3.UseVisualStyleBackColor = false;
            _Check1_3.CheckStateChanged += new System.EventHandler(Check1_CheckStateChanged);
            _Check1_3.Click += new System.EventHandler(Check1_Click);
            _Check1_3.Enter += new System.EventHandler(Check1_Enter);
            _Check1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(Check1_KeyDown);
            _Check1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Check1_KeyPress);
            // 
            // _Text1_43
            // 
            _Text1_43.AcceptsReturn = true;
            _Text1_43.BackColor = System.Drawing.SystemColors.Window;
            _Text1_43.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_43.DataChanged = true;
            _Text1_43.DataField = "aiafrm.ttlret";
            _Text1_43.Enabled = false;
            _Text1_43.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_43.HasChangeHistory = false;
            _Text1_43.HasSecurity = false;
            _Text1_43.HideCaret = false;
            _Text1_43.IsGridTextBox = false;
            _Text1_43.KillF7Default = false;
            _Text1_43.Location = new System.Drawing.Point(299, 242);
            _Text1_43.MaxLength = 0;
            _Text1_43.Name = "_Text1_43";
            _Text1_43.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_43.SelectTextOnEnter = true;
            _Text1_43.Size = new System.Drawing.Size(100, 23);
            _Text1_43.SuppressMessages = false;
            _Text1_43.SuppressSelectOnFocus = false;
            _Text1_43.TabIndex = 91;
            _Text1_43.TabStop = false;
            _Text1_43.Tag = "ND";
            _Text1_43.Text = "Total Retention";
            _Text1_43.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_43.UnderlineColor = System.Drawing.Color.Red;
            _Text1_43.Visible = false;
            _Text1_43.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_43.Enter += new System.EventHandler(Text1_Enter);
            _Text1_43.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_43.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_43.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_42
            // 
            _Text1_42.AcceptsReturn = true;
            _Text1_42.BackColor = System.Drawing.SystemColors.Window;
            _Text1_42.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_42.DataChanged = true;
            _Text1_42.DataField = "aiafrm.prmret";
            _Text1_42.Enabled = false;
            _Text1_42.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_42.HasChangeHistory = false;
            _Text1_42.HasSecurity = false;
            _Text1_42.HideCaret = false;
            _Text1_42.IsGridTextBox = false;
            _Text1_42.KillF7Default = false;
            _Text1_42.Location = new System.Drawing.Point(588, 233);
            _Text1_42.MaxLength = 0;
            _Text1_42.Name = "_Text1_42";
            _Text1_42.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_42.SelectTextOnEnter = true;
            _Text1_42.Size = new System.Drawing.Size(97, 23);
            _Text1_42.SuppressMessages = false;
            _Text1_42.SuppressSelectOnFocus = false;
            _Text1_42.TabIndex = 90;
            _Text1_42.TabStop = false;
            _Text1_42.Tag = "ND";
            _Text1_42.Text = "Primary Retention";
            _Text1_42.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_42.UnderlineColor = System.Drawing.Color.Red;
            _Text1_42.Visible = false;
            _Text1_42.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_42.Enter += new System.EventHandler(Text1_Enter);
            _Text1_42.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_42.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_42.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_41
            // 
            _Text1_41.AcceptsReturn = true;
            _Text1_41.BackColor = System.Drawing.SystemColors.Window;
            _Text1_41.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_41.DataChanged = true;
            _Text1_41.DataField = "aiafrm.secrte";
            _Text1_41.Enabled = false;
            _Text1_41.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_41.HasChangeHistory = false;
            _Text1_41.HasSecurity = false;
            _Text1_41.HideCaret = false;
            _Text1_41.IsGridTextBox = false;
            _Text1_41.KillF7Default = false;
            _Text1_41.Location = new System.Drawing.Point(463, 242);
            _Text1_41.MaxLength = 0;
            _Text1_41.Name = "_Text1_41";
            _Text1_41.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_41.SelectTextOnEnter = true;
            _Text1_41.Size = new System.Drawing.Size(93, 23);
            _Text1_41.SuppressMessages = false;
            _Text1_41.SuppressSelectOnFocus = false;
            _Text1_41.TabIndex = 89;
            _Text1_41.TabStop = false;
            _Text1_41.Tag = "ND";
            _Text1_41.Text = "Secondary Ret. %";
            _Text1_41.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_41.UnderlineColor = System.Drawing.Color.Red;
            _Text1_41.Visible = false;
            _Text1_41.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_41.Enter += new System.EventHandler(Text1_Enter);
            _Text1_41.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_41.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_41.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_40
            // 
            _Text1_40.AcceptsReturn = true;
            _Text1_40.BackColor = System.Drawing.SystemColors.Window;
            _Text1_40.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_40.DataChanged = true;
            _Text1_40.DataField = "aiafrm.prvbil";
            _Text1_40.Enabled = false;
            _Text1_40.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_40.HasChangeHistory = false;
            _Text1_40.HasSecurity = false;
            _Text1_40.HideCaret = false;
            _Text1_40.IsGridTextBox = false;
            _Text1_40.KillF7Default = false;
            _Text1_40.Location = new System.Drawing.Point(16, 242);
            _Text1_40.MaxLength = 0;
            _Text1_40.Name = "_Text1_40";
            _Text1_40.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_40.SelectTextOnEnter = true;
            _Text1_40.Size = new System.Drawing.Size(83, 23);
            _Text1_40.SuppressMessages = false;
            _Text1_40.SuppressSelectOnFocus = false;
            _Text1_40.TabIndex = 88;
            _Text1_40.TabStop = false;
            _Text1_40.Tag = "ND";
            _Text1_40.Text = "Previous Billed";
            _Text1_40.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_40.UnderlineColor = System.Drawing.Color.Red;
            _Text1_40.Visible = false;
            _Text1_40.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_40.Enter += new System.EventHandler(Text1_Enter);
            _Text1_40.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_40.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_40.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_10
            // 
            _Text1_10.AcceptsReturn = true;
            _Text1_10.BackColor = System.Drawing.SystemColors.Window;
            _Text1_10.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_10.DataChanged = true;
            _Text1_10.DataField = "aiafrm.bllcyc";
            _Text1_10.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_10.HasChangeHistory = false;
            _Text1_10.HasSecurity = false;
            _Text1_10.HideCaret = false;
            _Text1_10.IsGridTextBox = false;
            _Text1_10.KillF7Default = false;
            _Text1_10.Location = new System.Drawing.Point(490, 114);
            _Text1_10.MaximumSize = new System.Drawing.Size(150, 23);
            _Text1_10.MaxLength = 0;
            _Text1_10.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_10.Name = "_Text1_10";
            _Text1_10.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_10.SelectTextOnEnter = true;
            _Text1_10.Size = new System.Drawing.Size(125, 23);
            _Text1_10.SuppressMessages = false;
            _Text1_10.SuppressSelectOnFocus = false;
            _Text1_10.TabIndex = 8;
            _Text1_10.Tag = " ";
            _Text1_10.Text = "Billing Cycle";
            _Text1_10.UnderlineColor = System.Drawing.Color.Red;
            _Text1_10.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_10.Enter += new System.EventHandler(Text1_Enter);
            _Text1_10.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_10.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_10.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_37
            // 
            _Text1_37.AcceptsReturn = true;
            _Text1_37.BackColor = System.Drawing.SystemColors.Window;
            _Text1_37.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_37.DataChanged = true;
            _Text1_37.DataField = "aiafrm.balfin";
            _Text1_37.Enabled = false;
            _Text1_37.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_37.HasChangeHistory = false;
            _Text1_37.HasSecurity = false;
            _Text1_37.HideCaret = false;
            _Text1_37.IsGridTextBox = false;
            _Text1_37.KillF7Default = false;
            _Text1_37.Location = new System.Drawing.Point(390, 233);
            _Text1_37.MaxLength = 0;
            _Text1_37.Name = "_Text1_37";
            _Text1_37.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_37.SelectTextOnEnter = true;
            _Text1_37.Size = new System.Drawing.Size(83, 23);
            _Text1_37.SuppressMessages = false;
            _Text1_37.SuppressSelectOnFocus = false;
            _Text1_37.TabIndex = 84;
            _Text1_37.TabStop = false;
            _Text1_37.Tag = "ND";
            _Text1_37.Text = "Bal. To Finish";
            _Text1_37.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_37.UnderlineColor = System.Drawing.Color.Red;
            _Text1_37.Visible = false;
            _Text1_37.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_37.Enter += new System.EventHandler(Text1_Enter);
            _Text1_37.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_37.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_37.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_36
            // 
            _Text1_36.AcceptsReturn = true;
            _Text1_36.BackColor = System.Drawing.SystemColors.Window;
            _Text1_36.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_36.DataChanged = true;
            _Text1_36.DataField = "aiafrm.erlsrt";
            _Text1_36.Enabled = false;
            _Text1_36.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_36.HasChangeHistory = false;
            _Text1_36.HasSecurity = false;
            _Text1_36.HideCaret = false;
            _Text1_36.IsGridTextBox = false;
            _Text1_36.KillF7Default = false;
            _Text1_36.Location = new System.Drawing.Point(44, 242);
            _Text1_36.MaxLength = 0;
            _Text1_36.Name = "_Text1_36";
            _Text1_36.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_36.SelectTextOnEnter = true;
            _Text1_36.Size = new System.Drawing.Size(83, 23);
            _Text1_36.SuppressMessages = false;
            _Text1_36.SuppressSelectOnFocus = false;
            _Text1_36.TabIndex = 83;
            _Text1_36.TabStop = false;
            _Text1_36.Tag = "ND";
            _Text1_36.Text = "Earned Less Retain";
            _Text1_36.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_36.UnderlineColor = System.Drawing.Color.Red;
            _Text1_36.Visible = false;
            _Text1_36.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_36.Enter += new System.EventHandler(Text1_Enter);
            _Text1_36.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_36.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_36.Leave += new System.EventHandler(Text1_Leave);
            // 
            // Frame3
            // 
            Frame3.BackColor = System.Drawing.SystemColors.Control;
            Frame3.Controls.Add(_Option1_0);
            Frame3.Controls.Add(_Option1_1);
            Frame3.ForeColor = System.Drawing.SystemColors.ControlText;
            Frame3.Location = new System.Drawing.Point(671, 103);
            Frame3.Name = "Frame3";
            Frame3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Frame3.Size = new System.Drawing.Size(200, 88);
            Frame3.TabIndex = 12;
            Frame3.TabStop = false;
            Frame3.Text = "Billing Basis";
            // 
            // _Option1_0
            // 
            _Option1_0.AutoSize = true;
            _Option1_0.BackColor = System.Drawing.SystemColors.Control;
            _Option1_0.Checked = true;
            _Option1_0.Cursor = System.Windows.Forms.Cursors.Default;
            _Option1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            _Option1_0.Location = new System.Drawing.Point(35, 29);
            _Option1_0.Name = "_Option1_0";
            _Option1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Option1_0.Size = new System.Drawing.Size(116, 19);
            _Option1_0.TabIndex = 12;
            _Option1_0.TabStop = true;
            _Option1_0.Text = "Bill by cost codes";
            _Option1_0.UseVisualStyleBackColor = false;
            _Option1_0.CheckedChanged += new System.EventHandler(Option1_CheckedChanged);
            _Option1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Option1_KeyPress);
            // 
            // _Option1_1
            // 
            _Option1_1.AutoSize = true;
            _Option1_1.BackColor = System.Drawing.SystemColors.Control;
            _Option1_1.Cursor = System.Windows.Forms.Cursors.Default;
            _Option1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            _Option1_1.Location = new System.Drawing.Point(35, 54);
            _Option1_1.Name = "_Option1_1";
            _Option1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Option1_1.Size = new System.Drawing.Size(131, 19);
            _Option1_1.TabIndex = 13;
            _Option1_1.Text = "Bill by cost divisions";
            _Option1_1.UseVisualStyleBackColor = false;
            _Option1_1.CheckedChanged += new System.EventHandler(Option1_CheckedChanged);
            _Option1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Option1_KeyPress);
            // 
            // _Text1_35
            // 
            _Text1_35.AcceptsReturn = true;
            _Text1_35.BackColor = System.Drawing.SystemColors.Window;
            _Text1_35.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_35.DataChanged = true;
            _Text1_35.DataField = "aiafrm.status";
            _Text1_35.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_35.HasChangeHistory = false;
            _Text1_35.HasSecurity = false;
            _Text1_35.HideCaret = false;
            _Text1_35.IsGridTextBox = false;
            _Text1_35.KillF7Default = false;
            _Text1_35.Location = new System.Drawing.Point(745, 60);
            _Text1_35.MaximumSize = new System.Drawing.Size(150, 23);
            _Text1_35.MaxLength = 0;
            _Text1_35.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_35.Name = "_Text1_35";
            _Text1_35.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_35.SelectTextOnEnter = true;
            _Text1_35.Size = new System.Drawing.Size(125, 23);
            _Text1_35.SuppressMessages = false;
            _Text1_35.SuppressSelectOnFocus = false;
            _Text1_35.TabIndex = 11;
            _Text1_35.TabStop = false;
            _Text1_35.Tag = " ";
            _Text1_35.Text = "Status";
            _Text1_35.UnderlineColor = System.Drawing.Color.Red;
            _Text1_35.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_35.Enter += new System.EventHandler(Text1_Enter);
            _Text1_35.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_35.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_35.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_30
            // 
            _Text1_30.AcceptsReturn = true;
            _Text1_30.BackColor = System.Drawing.SystemColors.Window;
            _Text1_30.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_30.DataChanged = true;
            _Text1_30.DataField = "aiafrm.phsnum";
            _Text1_30.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_30.HasChangeHistory = false;
            _Text1_30.HasSecurity = false;
            _Text1_30.HideCaret = false;
            _Text1_30.IsGridTextBox = false;
            _Text1_30.KillF7Default = false;
            _Text1_30.Location = new System.Drawing.Point(115, 87);
            _Text1_30.MaximumSize = new System.Drawing.Size(250, 23);
            _Text1_30.MaxLength = 0;
            _Text1_30.MinimumSize = new System.Drawing.Size(150, 23);
            _Text1_30.Name = "_Text1_30";
            _Text1_30.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_30.SelectTextOnEnter = true;
            _Text1_30.Size = new System.Drawing.Size(200, 23);
            _Text1_30.SuppressMessages = false;
            _Text1_30.SuppressSelectOnFocus = false;
            _Text1_30.TabIndex = 2;
            _Text1_30.Tag = " ";
            _Text1_30.Text = "Phase#";
            _Text1_30.UnderlineColor = System.Drawing.Color.Red;
            _Text1_30.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_30.Enter += new System.EventHandler(Text1_Enter);
            _Text1_30.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_30.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_30.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_7
            // 
            _Text1_7.AcceptsReturn = true;
            _Text1_7.BackColor = System.Drawing.SystemColors.Window;
            _Text1_7.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_7.DataChanged = true;
            _Text1_7.DataField = "aiafrm.jobnum";
            _Text1_7.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_7.HasChangeHistory = false;
            _Text1_7.HasSecurity = false;
            _Text1_7.HideCaret = false;
            _Text1_7.IsGridTextBox = false;
            _Text1_7.KillF7Default = false;
            _Text1_7.Location = new System.Drawing.Point(115, 60);
            _Text1_7.MaximumSize = new System.Drawing.Size(250, 23);
            _Text1_7.MaxLength = 0;
            _Text1_7.MinimumSize = new System.Drawing.Size(150, 23);
            _Text1_7.Name = "_Text1_7";
            _Text1_7.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_7.SelectTextOnEnter = true;
            _Text1_7.Size = new System.Drawing.Size(200, 23);
            _Text1_7.SuppressMessages = false;
            _Text1_7.SuppressSelectOnFocus = false;
            _Text1_7.TabIndex = 1;
            _Text1_7.Tag = " ";
            _Text1_7.Text = "Job#";
            _Text1_7.UnderlineColor = System.Drawing.Color.Red;
            _Text1_7.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_7.Enter += new System.EventHandler(Text1_Enter);
            _Text1_7.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_7.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_7.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_13
            // 
            _Text1_13.AcceptsReturn = true;
            _Text1_13.BackColor = System.Drawing.SystemColors.Window;
            _Text1_13.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_13.DataChanged = true;
            _Text1_13.DataField = "aiafrm.appdte";
            _Text1_13.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_13.HasChangeHistory = false;
            _Text1_13.HasSecurity = false;
            _Text1_13.HideCaret = false;
            _Text1_13.IsGridTextBox = false;
            _Text1_13.KillF7Default = false;
            _Text1_13.Location = new System.Drawing.Point(490, 168);
            _Text1_13.MaximumSize = new System.Drawing.Size(150, 23);
            _Text1_13.MaxLength = 0;
            _Text1_13.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_13.Name = "_Text1_13";
            _Text1_13.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_13.SelectTextOnEnter = true;
            _Text1_13.Size = new System.Drawing.Size(125, 23);
            _Text1_13.SuppressMessages = false;
            _Text1_13.SuppressSelectOnFocus = false;
            _Text1_13.TabIndex = 10;
            _Text1_13.Tag = " ";
            _Text1_13.Text = "Approved";
            _Text1_13.UnderlineColor = System.Drawing.Color.Red;
            _Text1_13.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_13.Enter += new System.EventHandler(Text1_Enter);
            _Text1_13.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_13.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_13.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_12
            // 
            _Text1_12.AcceptsReturn = true;
            _Text1_12.BackColor = System.Drawing.SystemColors.Window;
            _Text1_12.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_12.DataChanged = true;
            _Text1_12.DataField = "aiafrm.subdte";
            _Text1_12.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_12.HasChangeHistory = false;
            _Text1_12.HasSecurity = false;
            _Text1_12.HideCaret = false;
            _Text1_12.IsGridTextBox = false;
            _Text1_12.KillF7Default = false;
            _Text1_12.Location = new System.Drawing.Point(490, 141);
            _Text1_12.MaximumSize = new System.Drawing.Size(150, 23);
            _Text1_12.MaxLength = 0;
            _Text1_12.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_12.Name = "_Text1_12";
            _Text1_12.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_12.SelectTextOnEnter = true;
            _Text1_12.Size = new System.Drawing.Size(125, 23);
            _Text1_12.SuppressMessages = false;
            _Text1_12.SuppressSelectOnFocus = false;
            _Text1_12.TabIndex = 9;
            _Text1_12.Tag = " ";
            _Text1_12.Text = "Submitted";
            _Text1_12.UnderlineColor = System.Drawing.Color.Red;
            _Text1_12.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_12.Enter += new System.EventHandler(Text1_Enter);
            _Text1_12.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_12.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_12.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_8
            // 
            _Text1_8.AcceptsReturn = true;
            _Text1_8.BackColor = System.Drawing.SystemColors.Window;
            _Text1_8.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_8.DataChanged = true;
            _Text1_8.DataField = "aiafrm.matret";
            _Text1_8.Enabled = false;
            _Text1_8.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_8.HasChangeHistory = false;
            _Text1_8.HasSecurity = false;
            _Text1_8.HideCaret = false;
            _Text1_8.IsGridTextBox = false;
            _Text1_8.KillF7Default = false;
            _Text1_8.Location = new System.Drawing.Point(633, 242);
            _Text1_8.MaxLength = 0;
            _Text1_8.Name = "_Text1_8";
            _Text1_8.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_8.SelectTextOnEnter = true;
            _Text1_8.Size = new System.Drawing.Size(52, 23);
            _Text1_8.SuppressMessages = false;
            _Text1_8.SuppressSelectOnFocus = false;
            _Text1_8.TabIndex = 20;
            _Text1_8.TabStop = false;
            _Text1_8.Tag = "ND";
            _Text1_8.Text = "Material%";
            _Text1_8.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_8.UnderlineColor = System.Drawing.Color.Red;
            _Text1_8.Visible = false;
            _Text1_8.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_8.Enter += new System.EventHandler(Text1_Enter);
            _Text1_8.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_8.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_8.Leave += new System.EventHandler(Text1_Leave);
            // 
            // Frame_Total
            // 
            Frame_Total.BackColor = System.Drawing.SystemColors.Control;
            Frame_Total.Controls.Add(_Text1_29);
            Frame_Total.Controls.Add(_Text1_26);
            Frame_Total.Controls.Add(_Text1_21);
            Frame_Total.Controls.Add(_Text1_38);
            Frame_Total.Controls.Add(_Text1_31);
            Frame_Total.Controls.Add(_Text1_25);
            Frame_Total.Controls.Add(_Text1_22);
            Frame_Total.Controls.Add(_Text1_6);
            Frame_Total.Controls.Add(_Text1_32);
            Frame_Total.Controls.Add(_Text1_27);
            Frame_Total.Controls.Add(_Text1_23);
            Frame_Total.Controls.Add(_Text1_19);
            Frame_Total.Controls.Add(_Text1_34);
            Frame_Total.Controls.Add(_Text1_28);
            Frame_Total.Controls.Add(_Text1_24);
            Frame_Total.Controls.Add(_Text1_20);
            Frame_Total.CurrentX = 0;
            Frame_Total.CurrentY = 0;
            Frame_Total.Cursor = System.Windows.Forms.Cursors.Default;
            Frame_Total.DataField = "";
            Frame_Total.Dock = System.Windows.Forms.DockStyle.Bottom;
            Frame_Total.DrawMode = 0;
            Frame_Total.DrawStyle = 0;
            Frame_Total.DrawWidth = 1;
            Frame_Total.FillColor = System.Drawing.SystemColors.ControlText;
            Frame_Total.FillStyle = 0;
            Frame_Total.ForeColor = System.Drawing.SystemColors.ControlText;
            Frame_Total.Location = new System.Drawing.Point(0, 404);
            Frame_Total.MouseIcon = null;
            Frame_Total.Name = "Frame_Total";
            Frame_Total.PaintBackground = true;
            Frame_Total.Redraw = true;
            Frame_Total.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Frame_Total.Size = new System.Drawing.Size(884, 108);
            Frame_Total.TabIndex = 48;
            Frame_Total.Text = "Frame1";
            totalFrameTextFormat.Alignment = System.Drawing.StringAlignment.Near;
            totalFrameTextFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            totalFrameTextFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            totalFrameTextFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            totalFrameTextFormat.Trimming = System.Drawing.StringTrimming.None;
            Frame_Total.TextWidthStringFormat = totalFrameTextFormat;
            // 
            // _Text1_29
            // 
            _Text1_29.AcceptsReturn = true;
            _Text1_29.BackColor = System.Drawing.SystemColors.Window;
            _Text1_29.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_29.DataChanged = true;
            _Text1_29.DataField = "aiafrm.slstax";
            _Text1_29.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_29.HasChangeHistory = false;
            _Text1_29.HasSecurity = false;
            _Text1_29.HideCaret = false;
            _Text1_29.IsGridTextBox = false;
            _Text1_29.KillF7Default = false;
            _Text1_29.Location = new System.Drawing.Point(116, 81);
            _Text1_29.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_29.MaxLength = 0;
            _Text1_29.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_29.Name = "_Text1_29";
            _Text1_29.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_29.SelectTextOnEnter = true;
            _Text1_29.Size = new System.Drawing.Size(100, 23);
            _Text1_29.SuppressMessages = false;
            _Text1_29.SuppressSelectOnFocus = false;
            _Text1_29.TabIndex = 71;
            _Text1_29.TabStop = false;
            _Text1_29.Tag = "";
            _Text1_29.Text = "Sales Tax";
            _Text1_29.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_29.UnderlineColor = System.Drawing.Color.Red;
            _Text1_29.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_29.Enter += new System.EventHandler(Text1_Enter);
            _Text1_29.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_29.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_29.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_26
            // 
            _Text1_26.AcceptsReturn = true;
            _Text1_26.BackColor = System.Drawing.SystemColors.Window;
            _Text1_26.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_26.DataChanged = true;
            _Text1_26.DataField = "aiafrm.pctcmp";
            _Text1_26.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_26.HasChangeHistory = false;
            _Text1_26.HasSecurity = false;
            _Text1_26.HideCaret = false;
            _Text1_26.IsGridTextBox = false;
            _Text1_26.KillF7Default = false;
            _Text1_26.Location = new System.Drawing.Point(116, 54);
            _Text1_26.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_26.MaxLength = 0;
            _Text1_26.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_26.Name = "_Text1_26";
            _Text1_26.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_26.SelectTextOnEnter = true;
            _Text1_26.Size = new System.Drawing.Size(100, 23);
            _Text1_26.SuppressMessages = false;
            _Text1_26.SuppressSelectOnFocus = false;
            _Text1_26.TabIndex = 64;
            _Text1_26.TabStop = false;
            _Text1_26.Tag = "";
            _Text1_26.Text = "% Complete";
            _Text1_26.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_26.UnderlineColor = System.Drawing.Color.Red;
            _Text1_26.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_26.Enter += new System.EventHandler(Text1_Enter);
            _Text1_26.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_26.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_26.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_21
            // 
            _Text1_21.AcceptsReturn = true;
            _Text1_21.BackColor = System.Drawing.SystemColors.Window;
            _Text1_21.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_21.DataChanged = true;
            _Text1_21.DataField = "aiafrm.prvttl";
            _Text1_21.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_21.HasChangeHistory = false;
            _Text1_21.HasSecurity = false;
            _Text1_21.HideCaret = false;
            _Text1_21.IsGridTextBox = false;
            _Text1_21.KillF7Default = false;
            _Text1_21.Location = new System.Drawing.Point(116, 27);
            _Text1_21.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_21.MaxLength = 0;
            _Text1_21.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_21.Name = "_Text1_21";
            _Text1_21.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_21.SelectTextOnEnter = true;
            _Text1_21.Size = new System.Drawing.Size(100, 23);
            _Text1_21.SuppressMessages = false;
            _Text1_21.SuppressSelectOnFocus = false;
            _Text1_21.TabIndex = 52;
            _Text1_21.TabStop = false;
            _Text1_21.Tag = " ";
            _Text1_21.Text = "Previous";
            _Text1_21.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_21.UnderlineColor = System.Drawing.Color.Red;
            _Text1_21.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_21.Enter += new System.EventHandler(Text1_Enter);
            _Text1_21.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_21.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_21.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_38
            // 
            _Text1_38.AcceptsReturn = true;
            _Text1_38.BackColor = System.Drawing.SystemColors.Window;
            _Text1_38.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_38.DataChanged = true;
            _Text1_38.DataField = "aiafrm.lgrrec";
            _Text1_38.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_38.HasChangeHistory = false;
            _Text1_38.HasSecurity = false;
            _Text1_38.HideCaret = false;
            _Text1_38.IsGridTextBox = false;
            _Text1_38.KillF7Default = false;
            _Text1_38.Location = new System.Drawing.Point(116, 0);
            _Text1_38.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_38.MaxLength = 0;
            _Text1_38.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_38.Name = "_Text1_38";
            _Text1_38.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_38.SelectTextOnEnter = true;
            _Text1_38.Size = new System.Drawing.Size(100, 23);
            _Text1_38.SuppressMessages = false;
            _Text1_38.SuppressSelectOnFocus = false;
            _Text1_38.TabIndex = 85;
            _Text1_38.TabStop = false;
            _Text1_38.Tag = " ";
            _Text1_38.Text = "Lgr Ref";
            _Text1_38.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_38.UnderlineColor = System.Drawing.Color.Red;
            _Text1_38.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_38.Enter += new System.EventHandler(Text1_Enter);
            _Text1_38.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_38.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_38.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_31
            // 
            _Text1_31.AcceptsReturn = true;
            _Text1_31.BackColor = System.Drawing.SystemColors.Window;
            _Text1_31.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_31.DataChanged = true;
            _Text1_31.DataField = "aiafrm.taxabl";
            _Text1_31.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_31.HasChangeHistory = false;
            _Text1_31.HasSecurity = false;
            _Text1_31.HideCaret = false;
            _Text1_31.IsGridTextBox = false;
            _Text1_31.KillF7Default = false;
            _Text1_31.Location = new System.Drawing.Point(342, 81);
            _Text1_31.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_31.MaxLength = 0;
            _Text1_31.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_31.Name = "_Text1_31";
            _Text1_31.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_31.SelectTextOnEnter = true;
            _Text1_31.Size = new System.Drawing.Size(100, 23);
            _Text1_31.SuppressMessages = false;
            _Text1_31.SuppressSelectOnFocus = false;
            _Text1_31.TabIndex = 73;
            _Text1_31.TabStop = false;
            _Text1_31.Tag = "";
            _Text1_31.Text = "Taxable";
            _Text1_31.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_31.UnderlineColor = System.Drawing.Color.Red;
            _Text1_31.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_31.Enter += new System.EventHandler(Text1_Enter);
            _Text1_31.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_31.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_31.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_25
            // 
            _Text1_25.AcceptsReturn = true;
            _Text1_25.BackColor = System.Drawing.SystemColors.Window;
            _Text1_25.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_25.DataChanged = true;
            _Text1_25.DataField = "aiafrm.balttl";
            _Text1_25.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_25.HasChangeHistory = false;
            _Text1_25.HasSecurity = false;
            _Text1_25.HideCaret = false;
            _Text1_25.IsGridTextBox = false;
            _Text1_25.KillF7Default = false;
            _Text1_25.Location = new System.Drawing.Point(342, 54);
            _Text1_25.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_25.MaxLength = 0;
            _Text1_25.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_25.Name = "_Text1_25";
            _Text1_25.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_25.SelectTextOnEnter = true;
            _Text1_25.Size = new System.Drawing.Size(100, 23);
            _Text1_25.SuppressMessages = false;
            _Text1_25.SuppressSelectOnFocus = false;
            _Text1_25.TabIndex = 63;
            _Text1_25.TabStop = false;
            _Text1_25.Tag = "";
            _Text1_25.Text = "To Complete";
            _Text1_25.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_25.UnderlineColor = System.Drawing.Color.Red;
            _Text1_25.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_25.Enter += new System.EventHandler(Text1_Enter);
            _Text1_25.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_25.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_25.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_22
            // 
            _Text1_22.AcceptsReturn = true;
            _Text1_22.BackColor = System.Drawing.SystemColors.Window;
            _Text1_22.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_22.DataChanged = true;
            _Text1_22.DataField = "aiafrm.curttl";
            _Text1_22.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_22.HasChangeHistory = false;
            _Text1_22.HasSecurity = false;
            _Text1_22.HideCaret = false;
            _Text1_22.IsGridTextBox = false;
            _Text1_22.KillF7Default = false;
            _Text1_22.Location = new System.Drawing.Point(342, 27);
            _Text1_22.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_22.MaxLength = 0;
            _Text1_22.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_22.Name = "_Text1_22";
            _Text1_22.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_22.SelectTextOnEnter = true;
            _Text1_22.Size = new System.Drawing.Size(100, 23);
            _Text1_22.SuppressMessages = false;
            _Text1_22.SuppressSelectOnFocus = false;
            _Text1_22.TabIndex = 53;
            _Text1_22.TabStop = false;
            _Text1_22.Tag = " ";
            _Text1_22.Text = "Current";
            _Text1_22.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_22.UnderlineColor = System.Drawing.Color.Red;
            _Text1_22.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_22.Enter += new System.EventHandler(Text1_Enter);
            _Text1_22.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_22.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_22.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_6
            // 
            _Text1_6.AcceptsReturn = true;
            _Text1_6.BackColor = System.Drawing.SystemColors.Window;
            _Text1_6.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_6.DataChanged = true;
            _Text1_6.DataField = "aiafrm.schttl";
            _Text1_6.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_6.HasChangeHistory = false;
            _Text1_6.HasSecurity = false;
            _Text1_6.HideCaret = false;
            _Text1_6.IsGridTextBox = false;
            _Text1_6.KillF7Default = false;
            _Text1_6.Location = new System.Drawing.Point(342, 0);
            _Text1_6.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_6.MaxLength = 0;
            _Text1_6.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_6.Name = "_Text1_6";
            _Text1_6.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_6.SelectTextOnEnter = true;
            _Text1_6.Size = new System.Drawing.Size(100, 23);
            _Text1_6.SuppressMessages = false;
            _Text1_6.SuppressSelectOnFocus = false;
            _Text1_6.TabIndex = 49;
            _Text1_6.TabStop = false;
            _Text1_6.Tag = " ";
            _Text1_6.Text = "Scheduled";
            _Text1_6.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_6.UnderlineColor = System.Drawing.Color.Red;
            _Text1_6.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_6.Enter += new System.EventHandler(Text1_Enter);
            _Text1_6.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_6.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_32
            // 
            _Text1_32.AcceptsReturn = true;
            _Text1_32.BackColor = System.Drawing.SystemColors.Window;
            _Text1_32.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_32.DataChanged = true;
            _Text1_32.DataField = "aiafrm.nontax";
            _Text1_32.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_32.HasChangeHistory = false;
            _Text1_32.HasSecurity = false;
            _Text1_32.HideCaret = false;
            _Text1_32.IsGridTextBox = false;
            _Text1_32.KillF7Default = false;
            _Text1_32.Location = new System.Drawing.Point(558, 81);
            _Text1_32.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_32.MaxLength = 0;
            _Text1_32.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_32.Name = "_Text1_32";
            _Text1_32.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_32.SelectTextOnEnter = true;
            _Text1_32.Size = new System.Drawing.Size(100, 23);
            _Text1_32.SuppressMessages = false;
            _Text1_32.SuppressSelectOnFocus = false;
            _Text1_32.TabIndex = 74;
            _Text1_32.TabStop = false;
            _Text1_32.Tag = "";
            _Text1_32.Text = "Non Tax";
            _Text1_32.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_32.UnderlineColor = System.Drawing.Color.Red;
            _Text1_32.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_32.Enter += new System.EventHandler(Text1_Enter);
            _Text1_32.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_32.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_32.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_27
            // 
            _Text1_27.AcceptsReturn = true;
            _Text1_27.BackColor = System.Drawing.SystemColors.Window;
            _Text1_27.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_27.DataChanged = true;
            _Text1_27.DataField = "aiafrm.retttl";
            _Text1_27.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_27.HasChangeHistory = false;
            _Text1_27.HasSecurity = false;
            _Text1_27.HideCaret = false;
            _Text1_27.IsGridTextBox = false;
            _Text1_27.KillF7Default = false;
            _Text1_27.Location = new System.Drawing.Point(558, 54);
            _Text1_27.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_27.MaxLength = 0;
            _Text1_27.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_27.Name = "_Text1_27";
            _Text1_27.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_27.SelectTextOnEnter = true;
            _Text1_27.Size = new System.Drawing.Size(100, 23);
            _Text1_27.SuppressMessages = false;
            _Text1_27.SuppressSelectOnFocus = false;
            _Text1_27.TabIndex = 67;
            _Text1_27.TabStop = false;
            _Text1_27.Tag = " ";
            _Text1_27.Text = "Retained";
            _Text1_27.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_27.UnderlineColor = System.Drawing.Color.Red;
            _Text1_27.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_27.Enter += new System.EventHandler(Text1_Enter);
            _Text1_27.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_27.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_27.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_23
            // 
            _Text1_23.AcceptsReturn = true;
            _Text1_23.BackColor = System.Drawing.SystemColors.Window;
            _Text1_23.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_23.DataChanged = true;
            _Text1_23.DataField = "aiafrm.strttl";
            _Text1_23.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_23.HasChangeHistory = false;
            _Text1_23.HasSecurity = false;
            _Text1_23.HideCaret = false;
            _Text1_23.IsGridTextBox = false;
            _Text1_23.KillF7Default = false;
            _Text1_23.Location = new System.Drawing.Point(558, 27);
            _Text1_23.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_23.MaxLength = 0;
            _Text1_23.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_23.Name = "_Text1_23";
            _Text1_23.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_23.SelectTextOnEnter = true;
            _Text1_23.Size = new System.Drawing.Size(100, 23);
            _Text1_23.SuppressMessages = false;
            _Text1_23.SuppressSelectOnFocus = false;
            _Text1_23.TabIndex = 54;
            _Text1_23.TabStop = false;
            _Text1_23.Tag = "";
            _Text1_23.Text = "Stored";
            _Text1_23.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_23.UnderlineColor = System.Drawing.Color.Red;
            _Text1_23.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_23.Enter += new System.EventHandler(Text1_Enter);
            _Text1_23.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_23.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_23.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_19
            // 
            _Text1_19.AcceptsReturn = true;
            _Text1_19.BackColor = System.Drawing.SystemColors.Window;
            _Text1_19.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_19.DataChanged = true;
            _Text1_19.DataField = "aiafrm.chgttl";
            _Text1_19.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_19.HasChangeHistory = false;
            _Text1_19.HasSecurity = false;
            _Text1_19.HideCaret = false;
            _Text1_19.IsGridTextBox = false;
            _Text1_19.KillF7Default = false;
            _Text1_19.Location = new System.Drawing.Point(558, 0);
            _Text1_19.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_19.MaxLength = 0;
            _Text1_19.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_19.Name = "_Text1_19";
            _Text1_19.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_19.SelectTextOnEnter = true;
            _Text1_19.Size = new System.Drawing.Size(100, 23);
            _Text1_19.SuppressMessages = false;
            _Text1_19.SuppressSelectOnFocus = false;
            _Text1_19.TabIndex = 50;
            _Text1_19.TabStop = false;
            _Text1_19.Tag = "";
            _Text1_19.Text = "Changes";
            _Text1_19.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_19.UnderlineColor = System.Drawing.Color.Red;
            _Text1_19.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_19.Enter += new System.EventHandler(Text1_Enter);
            _Text1_19.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_19.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_19.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_34
            // 
            _Text1_34.AcceptsReturn = true;
            _Text1_34.BackColor = System.Drawing.SystemColors.Window;
            _Text1_34.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_34.DataChanged = true;
            _Text1_34.DataField = "aiafrm.invttl";
            _Text1_34.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_34.HasChangeHistory = false;
            _Text1_34.HasSecurity = false;
            _Text1_34.HideCaret = false;
            _Text1_34.IsGridTextBox = false;
            _Text1_34.KillF7Default = false;
            _Text1_34.Location = new System.Drawing.Point(774, 81);
            _Text1_34.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_34.MaxLength = 0;
            _Text1_34.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_34.Name = "_Text1_34";
            _Text1_34.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_34.SelectTextOnEnter = true;
            _Text1_34.Size = new System.Drawing.Size(100, 23);
            _Text1_34.SuppressMessages = false;
            _Text1_34.SuppressSelectOnFocus = false;
            _Text1_34.TabIndex = 75;
            _Text1_34.TabStop = false;
            _Text1_34.Tag = "";
            _Text1_34.Text = "Inv Total";
            _Text1_34.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_34.UnderlineColor = System.Drawing.Color.Red;
            _Text1_34.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_34.Enter += new System.EventHandler(Text1_Enter);
            _Text1_34.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_34.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_34.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_28
            // 
            _Text1_28.AcceptsReturn = true;
            _Text1_28.BackColor = System.Drawing.SystemColors.Window;
            _Text1_28.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_28.DataChanged = true;
            _Text1_28.DataField = "aiafrm.crtdue";
            _Text1_28.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_28.HasChangeHistory = false;
            _Text1_28.HasSecurity = false;
            _Text1_28.HideCaret = false;
            _Text1_28.IsGridTextBox = false;
            _Text1_28.KillF7Default = false;
            _Text1_28.Location = new System.Drawing.Point(774, 54);
            _Text1_28.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_28.MaxLength = 0;
            _Text1_28.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_28.Name = "_Text1_28";
            _Text1_28.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_28.SelectTextOnEnter = true;
            _Text1_28.Size = new System.Drawing.Size(100, 23);
            _Text1_28.SuppressMessages = false;
            _Text1_28.SuppressSelectOnFocus = false;
            _Text1_28.TabIndex = 70;
            _Text1_28.TabStop = false;
            _Text1_28.Tag = " ";
            _Text1_28.Text = "Current Due";
            _Text1_28.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_28.UnderlineColor = System.Drawing.Color.Red;
            _Text1_28.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_28.Enter += new System.EventHandler(Text1_Enter);
            _Text1_28.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_28.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_28.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_24
            // 
            _Text1_24.AcceptsReturn = true;
            _Text1_24.BackColor = System.Drawing.SystemColors.Window;
            _Text1_24.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_24.DataChanged = true;
            _Text1_24.DataField = "aiafrm.cmpttl";
            _Text1_24.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_24.HasChangeHistory = false;
            _Text1_24.HasSecurity = false;
            _Text1_24.HideCaret = false;
            _Text1_24.IsGridTextBox = false;
            _Text1_24.KillF7Default = false;
            _Text1_24.Location = new System.Drawing.Point(774, 27);
            _Text1_24.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_24.MaxLength = 0;
            _Text1_24.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_24.Name = "_Text1_24";
            _Text1_24.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_24.SelectTextOnEnter = true;
            _Text1_24.Size = new System.Drawing.Size(100, 23);
            _Text1_24.SuppressMessages = false;
            _Text1_24.SuppressSelectOnFocus = false;
            _Text1_24.TabIndex = 55;
            _Text1_24.TabStop = false;
            _Text1_24.Tag = "";
            _Text1_24.Text = "Total";
            _Text1_24.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_24.UnderlineColor = System.Drawing.Color.Red;
            _Text1_24.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_24.Enter += new System.EventHandler(Text1_Enter);
            _Text1_24.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_24.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_24.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_20
            // 
            _Text1_20.AcceptsReturn = true;
            _Text1_20.BackColor = System.Drawing.SystemColors.Window;
            _Text1_20.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_20.DataChanged = true;
            _Text1_20.DataField = "aiafrm.conttl";
            _Text1_20.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_20.HasChangeHistory = false;
            _Text1_20.HasSecurity = false;
            _Text1_20.HideCaret = false;
            _Text1_20.IsGridTextBox = false;
            _Text1_20.KillF7Default = false;
            _Text1_20.Location = new System.Drawing.Point(774, 0);
            _Text1_20.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_20.MaxLength = 0;
            _Text1_20.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_20.Name = "_Text1_20";
            _Text1_20.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_20.SelectTextOnEnter = true;
            _Text1_20.Size = new System.Drawing.Size(100, 23);
            _Text1_20.SuppressMessages = false;
            _Text1_20.SuppressSelectOnFocus = false;
            _Text1_20.TabIndex = 51;
            _Text1_20.TabStop = false;
            _Text1_20.Tag = "";
            _Text1_20.Text = "Contract";
            _Text1_20.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_20.UnderlineColor = System.Drawing.Color.Red;
            _Text1_20.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_20.Enter += new System.EventHandler(Text1_Enter);
            _Text1_20.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_20.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_20.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_33
            // 
            _Text1_33.AcceptsReturn = true;
            _Text1_33.BackColor = System.Drawing.SystemColors.Window;
            _Text1_33.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_33.DataChanged = true;
            _Text1_33.DataField = "aiafrm.ntetxt";
            _Text1_33.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_33.HasChangeHistory = false;
            _Text1_33.HasSecurity = false;
            _Text1_33.HideCaret = false;
            _Text1_33.IsGridTextBox = false;
            _Text1_33.KillF7Default = false;
            _Text1_33.Location = new System.Drawing.Point(11, 112);
            _Text1_33.MaxLength = 0;
            _Text1_33.Multiline = true;
            _Text1_33.Name = "_Text1_33";
            _Text1_33.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_33.SelectTextOnEnter = true;
            _Text1_33.Size = new System.Drawing.Size(55, 17);
            _Text1_33.SuppressMessages = false;
            _Text1_33.SuppressSelectOnFocus = false;
            _Text1_33.TabIndex = 46;
            _Text1_33.TabStop = false;
            _Text1_33.Tag = "ND";
            _Text1_33.Text = "Notes (Not visible)";
            _Text1_33.UnderlineColor = System.Drawing.Color.Red;
            _Text1_33.Visible = false;
            _Text1_33.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_33.Enter += new System.EventHandler(Text1_Enter);
            _Text1_33.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_33.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_33.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_14
            // 
            _Text1_14.AcceptsReturn = true;
            _Text1_14.BackColor = System.Drawing.SystemColors.Window;
            _Text1_14.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_14.DataChanged = true;
            _Text1_14.DataField = "aiafrm.taxdst";
            _Text1_14.Enabled = false;
            _Text1_14.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_14.HasChangeHistory = false;
            _Text1_14.HasSecurity = false;
            _Text1_14.HideCaret = false;
            _Text1_14.IsGridTextBox = false;
            _Text1_14.KillF7Default = false;
            _Text1_14.Location = new System.Drawing.Point(186, 233);
            _Text1_14.MaxLength = 0;
            _Text1_14.Name = "_Text1_14";
            _Text1_14.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_14.SelectTextOnEnter = true;
            _Text1_14.Size = new System.Drawing.Size(149, 23);
            _Text1_14.SuppressMessages = false;
            _Text1_14.SuppressSelectOnFocus = false;
            _Text1_14.TabIndex = 26;
            _Text1_14.TabStop = false;
            _Text1_14.Tag = "ND";
            _Text1_14.Text = "Tax District";
            _Text1_14.UnderlineColor = System.Drawing.Color.Red;
            _Text1_14.Visible = false;
            _Text1_14.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_14.Enter += new System.EventHandler(Text1_Enter);
            _Text1_14.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_14.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_14.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_5
            // 
            _Text1_5.AcceptsReturn = true;
            _Text1_5.BackColor = System.Drawing.SystemColors.Window;
            _Text1_5.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_5.DataChanged = true;
            _Text1_5.DataField = "aiafrm.achnum";
            _Text1_5.Enabled = false;
            _Text1_5.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_5.HasChangeHistory = false;
            _Text1_5.HasSecurity = false;
            _Text1_5.HideCaret = false;
            _Text1_5.IsGridTextBox = false;
            _Text1_5.KillF7Default = false;
            _Text1_5.Location = new System.Drawing.Point(114, 242);
            _Text1_5.MaxLength = 0;
            _Text1_5.Name = "_Text1_5";
            _Text1_5.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_5.SelectTextOnEnter = true;
            _Text1_5.Size = new System.Drawing.Size(169, 23);
            _Text1_5.SuppressMessages = false;
            _Text1_5.SuppressSelectOnFocus = false;
            _Text1_5.TabIndex = 15;
            _Text1_5.TabStop = false;
            _Text1_5.Tag = "ND";
            _Text1_5.Text = "Architect";
            _Text1_5.UnderlineColor = System.Drawing.Color.Red;
            _Text1_5.Visible = false;
            _Text1_5.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_5.Enter += new System.EventHandler(Text1_Enter);
            _Text1_5.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_5.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_5.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_4
            // 
            _Text1_4.AcceptsReturn = true;
            _Text1_4.BackColor = System.Drawing.SystemColors.Window;
            _Text1_4.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_4.DataChanged = true;
            _Text1_4.DataField = "aiafrm.appnum";
            _Text1_4.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_4.HasChangeHistory = false;
            _Text1_4.HasSecurity = false;
            _Text1_4.HideCaret = false;
            _Text1_4.IsGridTextBox = false;
            _Text1_4.KillF7Default = false;
            _Text1_4.Location = new System.Drawing.Point(490, 60);
            _Text1_4.MaximumSize = new System.Drawing.Size(150, 23);
            _Text1_4.MaxLength = 0;
            _Text1_4.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_4.Name = "_Text1_4";
            _Text1_4.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_4.SelectTextOnEnter = true;
            _Text1_4.Size = new System.Drawing.Size(125, 23);
            _Text1_4.SuppressMessages = false;
            _Text1_4.SuppressSelectOnFocus = false;
            _Text1_4.TabIndex = 6;
            _Text1_4.Tag = " ";
            _Text1_4.Text = "Application#";
            _Text1_4.UnderlineColor = System.Drawing.Color.Red;
            _Text1_4.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_4.Enter += new System.EventHandler(Text1_Enter);
            _Text1_4.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_4.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_0
            // 
            _Text1_0.AcceptsReturn = true;
            _Text1_0.BackColor = System.Drawing.SystemColors.Window;
            _Text1_0.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_0.DataChanged = true;
            _Text1_0.DataField = "aiafrm.recnum";
            _Text1_0.Enabled = false;
            _Text1_0.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_0.HasChangeHistory = false;
            _Text1_0.HasSecurity = false;
            _Text1_0.HideCaret = false;
            _Text1_0.IsGridTextBox = false;
            _Text1_0.KillF7Default = false;
            _Text1_0.Location = new System.Drawing.Point(4, 90);
            _Text1_0.MaxLength = 0;
            _Text1_0.Name = "_Text1_0";
            _Text1_0.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_0.SelectTextOnEnter = true;
            _Text1_0.Size = new System.Drawing.Size(70, 23);
            _Text1_0.SuppressMessages = false;
            _Text1_0.SuppressSelectOnFocus = false;
            _Text1_0.TabIndex = 0;
            _Text1_0.Tag = "ND";
            _Text1_0.Text = "Record#";
            _Text1_0.UnderlineColor = System.Drawing.Color.Red;
            _Text1_0.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_0.Enter += new System.EventHandler(Text1_Enter);
            _Text1_0.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_0.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_0.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_18
            // 
            _Text1_18.AcceptsReturn = true;
            _Text1_18.BackColor = System.Drawing.SystemColors.Window;
            _Text1_18.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_18.DataChanged = true;
            _Text1_18.DataField = "aiafrm.usrdf2";
            _Text1_18.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_18.HasChangeHistory = false;
            _Text1_18.HasSecurity = false;
            _Text1_18.HideCaret = false;
            _Text1_18.IsGridTextBox = false;
            _Text1_18.KillF7Default = false;
            _Text1_18.Location = new System.Drawing.Point(671, 233);
            _Text1_18.MaxLength = 0;
            _Text1_18.Name = "_Text1_18";
            _Text1_18.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_18.SelectTextOnEnter = true;
            _Text1_18.Size = new System.Drawing.Size(147, 23);
            _Text1_18.SuppressMessages = false;
            _Text1_18.SuppressSelectOnFocus = false;
            _Text1_18.TabIndex = 18;
            _Text1_18.TabStop = false;
            _Text1_18.Tag = "ND";
            _Text1_18.Text = "User Defined #2";
            _Text1_18.UnderlineColor = System.Drawing.Color.Red;
            _Text1_18.Visible = false;
            _Text1_18.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_18.Enter += new System.EventHandler(Text1_Enter);
            _Text1_18.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_18.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_18.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_17
            // 
            _Text1_17.AcceptsReturn = true;
            _Text1_17.BackColor = System.Drawing.SystemColors.Window;
            _Text1_17.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_17.DataChanged = true;
            _Text1_17.DataField = "aiafrm.usrdf1";
            _Text1_17.Enabled = false;
            _Text1_17.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_17.HasChangeHistory = false;
            _Text1_17.HasSecurity = false;
            _Text1_17.HideCaret = false;
            _Text1_17.IsGridTextBox = false;
            _Text1_17.KillF7Default = false;
            _Text1_17.Location = new System.Drawing.Point(268, 242);
            _Text1_17.MaxLength = 0;
            _Text1_17.Name = "_Text1_17";
            _Text1_17.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_17.SelectTextOnEnter = true;
            _Text1_17.Size = new System.Drawing.Size(147, 23);
            _Text1_17.SuppressMessages = false;
            _Text1_17.SuppressSelectOnFocus = false;
            _Text1_17.TabIndex = 17;
            _Text1_17.TabStop = false;
            _Text1_17.Tag = "ND";
            _Text1_17.Text = "User Defined #1";
            _Text1_17.UnderlineColor = System.Drawing.Color.Red;
            _Text1_17.Visible = false;
            _Text1_17.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_17.Enter += new System.EventHandler(Text1_Enter);
            _Text1_17.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_17.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_17.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_16
            // 
            _Text1_16.AcceptsReturn = true;
            _Text1_16.BackColor = System.Drawing.SystemColors.Window;
            _Text1_16.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_16.DataChanged = true;
            _Text1_16.DataField = "aiafrm.incsub";
            _Text1_16.Enabled = false;
            _Text1_16.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_16.HasChangeHistory = false;
            _Text1_16.HasSecurity = false;
            _Text1_16.HideCaret = false;
            _Text1_16.IsGridTextBox = false;
            _Text1_16.KillF7Default = false;
            _Text1_16.Location = new System.Drawing.Point(505, 242);
            _Text1_16.MaxLength = 0;
            _Text1_16.Name = "_Text1_16";
            _Text1_16.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_16.SelectTextOnEnter = true;
            _Text1_16.Size = new System.Drawing.Size(136, 23);
            _Text1_16.SuppressMessages = false;
            _Text1_16.SuppressSelectOnFocus = false;
            _Text1_16.TabIndex = 25;
            _Text1_16.TabStop = false;
            _Text1_16.Tag = "ND";
            _Text1_16.Text = "SubAccount";
            _Text1_16.UnderlineColor = System.Drawing.Color.Red;
            _Text1_16.Visible = false;
            _Text1_16.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_16.Enter += new System.EventHandler(Text1_Enter);
            _Text1_16.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_16.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_16.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_11
            // 
            _Text1_11.AcceptsReturn = true;
            _Text1_11.BackColor = System.Drawing.SystemColors.Window;
            _Text1_11.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_11.DataChanged = true;
            _Text1_11.DataField = "aiafrm.period";
            _Text1_11.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_11.HasChangeHistory = false;
            _Text1_11.HasSecurity = false;
            _Text1_11.HideCaret = false;
            _Text1_11.IsGridTextBox = false;
            _Text1_11.KillF7Default = false;
            _Text1_11.Location = new System.Drawing.Point(490, 87);
            _Text1_11.MaximumSize = new System.Drawing.Size(150, 23);
            _Text1_11.MaxLength = 0;
            _Text1_11.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_11.Name = "_Text1_11";
            _Text1_11.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_11.SelectTextOnEnter = true;
            _Text1_11.Size = new System.Drawing.Size(125, 23);
            _Text1_11.SuppressMessages = false;
            _Text1_11.SuppressSelectOnFocus = false;
            _Text1_11.TabIndex = 7;
            _Text1_11.Tag = " ";
            _Text1_11.Text = "Period";
            _Text1_11.UnderlineColor = System.Drawing.Color.Red;
            _Text1_11.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_11.Enter += new System.EventHandler(Text1_Enter);
            _Text1_11.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_11.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_11.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_1
            // 
            _Text1_1.AcceptsReturn = true;
            _Text1_1.BackColor = System.Drawing.SystemColors.Window;
            _Text1_1.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_1.DataChanged = true;
            _Text1_1.DataField = "aiafrm.dscrpt";
            _Text1_1.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_1.HasChangeHistory = false;
            _Text1_1.HasSecurity = false;
            _Text1_1.HideCaret = false;
            _Text1_1.IsGridTextBox = false;
            _Text1_1.KillF7Default = false;
            _Text1_1.Location = new System.Drawing.Point(115, 114);
            _Text1_1.MaximumSize = new System.Drawing.Size(250, 23);
            _Text1_1.MaxLength = 0;
            _Text1_1.MinimumSize = new System.Drawing.Size(150, 23);
            _Text1_1.Name = "_Text1_1";
            _Text1_1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_1.SelectTextOnEnter = true;
            _Text1_1.Size = new System.Drawing.Size(200, 23);
            _Text1_1.SuppressMessages = false;
            _Text1_1.SuppressSelectOnFocus = false;
            _Text1_1.TabIndex = 3;
            _Text1_1.Tag = " ";
            _Text1_1.Text = "Description";
            _Text1_1.UnderlineColor = System.Drawing.Color.Red;
            _Text1_1.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_1.Enter += new System.EventHandler(Text1_Enter);
            _Text1_1.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_1.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_3
            // 
            _Text1_3.AcceptsReturn = true;
            _Text1_3.BackColor = System.Drawing.SystemColors.Window;
            _Text1_3.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_3.DataChanged = true;
            _Text1_3.DataField = "aiafrm.achjob";
            _Text1_3.Enabled = false;
            _Text1_3.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_3.HasChangeHistory = false;
            _Text1_3.HasSecurity = false;
            _Text1_3.HideCaret = false;
            _Text1_3.IsGridTextBox = false;
            _Text1_3.KillF7Default = false;
            _Text1_3.Location = new System.Drawing.Point(44, 242);
            _Text1_3.MaxLength = 0;
            _Text1_3.Name = "_Text1_3";
            _Text1_3.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_3.SelectTextOnEnter = true;
            _Text1_3.Size = new System.Drawing.Size(136, 23);
            _Text1_3.SuppressMessages = false;
            _Text1_3.SuppressSelectOnFocus = false;
            _Text1_3.TabIndex = 16;
            _Text1_3.TabStop = false;
            _Text1_3.Tag = "ND";
            _Text1_3.Text = "Architects Job#";
            _Text1_3.UnderlineColor = System.Drawing.Color.Red;
            _Text1_3.Visible = false;
            _Text1_3.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_3.Enter += new System.EventHandler(Text1_Enter);
            _Text1_3.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_3.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_9
            // 
            _Text1_9.AcceptsReturn = true;
            _Text1_9.BackColor = System.Drawing.SystemColors.Window;
            _Text1_9.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_9.DataChanged = true;
            _Text1_9.DataField = "aiafrm.maxret";
            _Text1_9.Enabled = false;
            _Text1_9.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_9.HasChangeHistory = false;
            _Text1_9.HasSecurity = false;
            _Text1_9.HideCaret = false;
            _Text1_9.IsGridTextBox = false;
            _Text1_9.KillF7Default = false;
            _Text1_9.Location = new System.Drawing.Point(186, 242);
            _Text1_9.MaxLength = 0;
            _Text1_9.Name = "_Text1_9";
            _Text1_9.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_9.SelectTextOnEnter = true;
            _Text1_9.Size = new System.Drawing.Size(83, 23);
            _Text1_9.SuppressMessages = false;
            _Text1_9.SuppressSelectOnFocus = false;
            _Text1_9.TabIndex = 22;
            _Text1_9.TabStop = false;
            _Text1_9.Tag = "ND";
            _Text1_9.Text = "Maximum Retention";
            _Text1_9.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_9.UnderlineColor = System.Drawing.Color.Red;
            _Text1_9.Visible = false;
            _Text1_9.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_9.Enter += new System.EventHandler(Text1_Enter);
            _Text1_9.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_9.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_9.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_15
            // 
            _Text1_15.AcceptsReturn = true;
            _Text1_15.BackColor = System.Drawing.SystemColors.Window;
            _Text1_15.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_15.DataChanged = true;
            _Text1_15.DataField = "aiafrm.incact";
            _Text1_15.Enabled = false;
            _Text1_15.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_15.HasChangeHistory = false;
            _Text1_15.HasSecurity = false;
            _Text1_15.HideCaret = false;
            _Text1_15.IsGridTextBox = false;
            _Text1_15.KillF7Default = false;
            _Text1_15.Location = new System.Drawing.Point(671, 242);
            _Text1_15.MaxLength = 0;
            _Text1_15.Name = "_Text1_15";
            _Text1_15.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_15.SelectTextOnEnter = true;
            _Text1_15.Size = new System.Drawing.Size(135, 23);
            _Text1_15.SuppressMessages = false;
            _Text1_15.SuppressSelectOnFocus = false;
            _Text1_15.TabIndex = 24;
            _Text1_15.TabStop = false;
            _Text1_15.Tag = "ND";
            _Text1_15.Text = "Income Account";
            _Text1_15.UnderlineColor = System.Drawing.Color.Red;
            _Text1_15.Visible = false;
            _Text1_15.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_15.Enter += new System.EventHandler(Text1_Enter);
            _Text1_15.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_15.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_15.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_2
            // 
            _Text1_2.AcceptsReturn = true;
            _Text1_2.BackColor = System.Drawing.SystemColors.Window;
            _Text1_2.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_2.DataChanged = true;
            _Text1_2.DataField = "aiafrm.retain";
            _Text1_2.Enabled = false;
            _Text1_2.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_2.HasChangeHistory = false;
            _Text1_2.HasSecurity = false;
            _Text1_2.HideCaret = false;
            _Text1_2.IsGridTextBox = false;
            _Text1_2.KillF7Default = false;
            _Text1_2.Location = new System.Drawing.Point(398, 242);
            _Text1_2.MaxLength = 0;
            _Text1_2.Name = "_Text1_2";
            _Text1_2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_2.SelectTextOnEnter = true;
            _Text1_2.Size = new System.Drawing.Size(75, 23);
            _Text1_2.SuppressMessages = false;
            _Text1_2.SuppressSelectOnFocus = false;
            _Text1_2.TabIndex = 19;
            _Text1_2.TabStop = false;
            _Text1_2.Tag = "ND";
            _Text1_2.Text = "Retention%";
            _Text1_2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_2.UnderlineColor = System.Drawing.Color.Red;
            _Text1_2.Visible = false;
            _Text1_2.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_2.Enter += new System.EventHandler(Text1_Enter);
            _Text1_2.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_2.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_39
            // 
            _Text1_39.AcceptsReturn = true;
            _Text1_39.BackColor = System.Drawing.SystemColors.Window;
            _Text1_39.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_39.DataChanged = true;
            _Text1_39.DataField = "aiafrm.prvret";
            _Text1_39.Enabled = false;
            _Text1_39.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_39.HasChangeHistory = false;
            _Text1_39.HasSecurity = false;
            _Text1_39.HideCaret = false;
            _Text1_39.IsGridTextBox = false;
            _Text1_39.KillF7Default = false;
            _Text1_39.Location = new System.Drawing.Point(441, 233);
            _Text1_39.MaxLength = 0;
            _Text1_39.Name = "_Text1_39";
            _Text1_39.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_39.SelectTextOnEnter = true;
            _Text1_39.Size = new System.Drawing.Size(83, 23);
            _Text1_39.SuppressMessages = false;
            _Text1_39.SuppressSelectOnFocus = false;
            _Text1_39.TabIndex = 21;
            _Text1_39.TabStop = false;
            _Text1_39.Tag = "ND";
            _Text1_39.Text = "Previous Retention";
            _Text1_39.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_39.UnderlineColor = System.Drawing.Color.Red;
            _Text1_39.Visible = false;
            _Text1_39.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_39.Enter += new System.EventHandler(Text1_Enter);
            _Text1_39.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_39.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_39.Leave += new System.EventHandler(Text1_Leave);
            // 
            // StatusBar1
            // 
            StatusBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            StatusBar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { StatuBar1, toolStripStatusLabel_GridSum });
            StatusBar1.Location = new System.Drawing.Point(0, 540);
            StatusBar1.Name = "StatusBar1";
            StatusBar1.Size = new System.Drawing.Size(884, 22);
            StatusBar1.SizingGrip = false;
            StatusBar1.TabIndex = 96;
            // 
            // StatuBar1
            // 
            StatuBar1.Name = "StatuBar1";
            StatuBar1.Size = new System.Drawing.Size(813, 17);
            StatuBar1.Spring = true;
            StatuBar1.Text = "toolStripStatusLabel1";
            StatuBar1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel_GridSum
            // 
            toolStripStatusLabel_GridSum.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            toolStripStatusLabel_GridSum.ForeColor = System.Drawing.SystemColors.GrayText;
            toolStripStatusLabel_GridSum.Name = "toolStripStatusLabel_GridSum";
            toolStripStatusLabel_GridSum.Size = new System.Drawing.Size(56, 17);
            toolStripStatusLabel_GridSum.Text = "Grid Sum";
            // 
            // pnlOptionButtons
            // 
            pnlOptionButtons.BackColor = System.Drawing.SystemColors.MenuBar;
            pnlOptionButtons.Controls.Add(_Btn_View_5);
            pnlOptionButtons.Controls.Add(_Btn_View_1);
            pnlOptionButtons.Controls.Add(_Btn_View_3);
            pnlOptionButtons.Controls.Add(_Btn_View_4);
            pnlOptionButtons.Controls.Add(_Btn_View_2);
            pnlOptionButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            pnlOptionButtons.Location = new System.Drawing.Point(0, 512);
            pnlOptionButtons.Name = "pnlOptionButtons";
            pnlOptionButtons.Size = new System.Drawing.Size(884, 28);
            pnlOptionButtons.TabIndex = 97;
            // 
            // mbToolBar1
            // 
            mbToolBar1.BackColor = System.Drawing.SystemColors.MenuBar;
            mbToolBar1.Dock = System.Windows.Forms.DockStyle.Top;
            mbToolBar1.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            mbToolBar1.Location = new System.Drawing.Point(0, 24);
            mbToolBar1.Name = "mbToolBar1";
            mbToolBar1.Size = new System.Drawing.Size(884, 27);
            mbToolBar1.TabIndex = 98;
            mbToolBar1.TabStop = false;
            // 
            // Frame_Total_Canada
            // 
            Frame_Total_Canada.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            Frame_Total_Canada.BackColor = System.Drawing.SystemColors.Control;
            Frame_Total_Canada.Controls.Add(_Text1_69);
            Frame_Total_Canada.Controls.Add(_Text1_64);
            Frame_Total_Canada.Controls.Add(_Text1_59);
            Frame_Total_Canada.Controls.Add(_Text1_54);
            Frame_Total_Canada.Controls.Add(_Text1_67);
            Frame_Total_Canada.Controls.Add(_Text1_53);
            Frame_Total_Canada.Controls.Add(_Text1_52);
            Frame_Total_Canada.Controls.Add(_Text1_51);
            Frame_Total_Canada.Controls.Add(_Text1_50);
            Frame_Total_Canada.Controls.Add(_Text1_58);
            Frame_Total_Canada.Controls.Add(_Text1_57);
            Frame_Total_Canada.Controls.Add(_Text1_56);
            Frame_Total_Canada.Controls.Add(_Text1_55);
            Frame_Total_Canada.Controls.Add(_Text1_63);
            Frame_Total_Canada.Controls.Add(_Text1_62);
            Frame_Total_Canada.Controls.Add(_Text1_61);
            Frame_Total_Canada.Controls.Add(_Text1_60);
            Frame_Total_Canada.Controls.Add(_Text1_70);
            Frame_Total_Canada.Controls.Add(_Text1_68);
            Frame_Total_Canada.Controls.Add(_Text1_66);
            Frame_Total_Canada.Controls.Add(_Text1_65);
            Frame_Total_Canada.CurrentX = 0;
            Frame_Total_Canada.CurrentY = 0;
            Frame_Total_Canada.Cursor = System.Windows.Forms.Cursors.Default;
            Frame_Total_Canada.DataField = "";
            Frame_Total_Canada.DrawMode = 0;
            Frame_Total_Canada.DrawStyle = 0;
            Frame_Total_Canada.DrawWidth = 1;
            Frame_Total_Canada.FillColor = System.Drawing.SystemColors.ControlText;
            Frame_Total_Canada.FillStyle = 0;
            Frame_Total_Canada.ForeColor = System.Drawing.SystemColors.ControlText;
            Frame_Total_Canada.Location = new System.Drawing.Point(1, 350);
            Frame_Total_Canada.MouseIcon = null;
            Frame_Total_Canada.Name = "Frame_Total_Canada";
            Frame_Total_Canada.PaintBackground = true;
            Frame_Total_Canada.Redraw = true;
            Frame_Total_Canada.RightToLeft = System.Windows.Forms.RightToLeft.No;
            Frame_Total_Canada.Size = new System.Drawing.Size(884, 162);
            Frame_Total_Canada.TabIndex = 99;
            Frame_Total_Canada.Text = "Frame1";
            canadaTotalFrameTextFormat.Alignment = System.Drawing.StringAlignment.Near;
            canadaTotalFrameTextFormat.FormatFlags = System.Drawing.StringFormatFlags.FitBlackBox | System.Drawing.StringFormatFlags.LineLimit | System.Drawing.StringFormatFlags.NoClip;
            canadaTotalFrameTextFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.None;
            canadaTotalFrameTextFormat.LineAlignment = System.Drawing.StringAlignment.Near;
            canadaTotalFrameTextFormat.Trimming = System.Drawing.StringTrimming.None;
            Frame_Total_Canada.TextWidthStringFormat = canadaTotalFrameTextFormat;
            Frame_Total_Canada.Visible = false;
            // 
            // _Text1_69
            // 
            _Text1_69.AcceptsReturn = true;
            _Text1_69.BackColor = System.Drawing.SystemColors.Window;
            _Text1_69.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_69.DataChanged = true;
            _Text1_69.DataField = "aiafrm.slstax";
            _Text1_69.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_69.HasChangeHistory = false;
            _Text1_69.HasSecurity = false;
            _Text1_69.HideCaret = false;
            _Text1_69.IsGridTextBox = false;
            _Text1_69.KillF7Default = false;
            _Text1_69.Location = new System.Drawing.Point(558, 135);
            _Text1_69.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_69.MaxLength = 0;
            _Text1_69.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_69.Name = "_Text1_69";
            _Text1_69.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_69.SelectTextOnEnter = true;
            _Text1_69.Size = new System.Drawing.Size(100, 23);
            _Text1_69.SuppressMessages = false;
            _Text1_69.SuppressSelectOnFocus = false;
            _Text1_69.TabIndex = 90;
            _Text1_69.TabStop = false;
            _Text1_69.Tag = "";
            _Text1_69.Text = "Sales Tax";
            _Text1_69.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_69.UnderlineColor = System.Drawing.Color.Red;
            _Text1_69.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_69.Enter += new System.EventHandler(Text1_Enter);
            _Text1_69.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_69.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_69.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_64
            // 
            _Text1_64.AcceptsReturn = true;
            _Text1_64.BackColor = System.Drawing.SystemColors.Window;
            _Text1_64.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_64.DataChanged = true;
            _Text1_64.DataField = "aiafrm.hstamt";
            _Text1_64.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_64.HasChangeHistory = false;
            _Text1_64.HasSecurity = false;
            _Text1_64.HideCaret = false;
            _Text1_64.IsGridTextBox = false;
            _Text1_64.KillF7Default = false;
            _Text1_64.Location = new System.Drawing.Point(774, 108);
            _Text1_64.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_64.MaxLength = 0;
            _Text1_64.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_64.Name = "_Text1_64";
            _Text1_64.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_64.SelectTextOnEnter = true;
            _Text1_64.Size = new System.Drawing.Size(100, 23);
            _Text1_64.SuppressMessages = false;
            _Text1_64.SuppressSelectOnFocus = false;
            _Text1_64.TabIndex = 89;
            _Text1_64.TabStop = false;
            _Text1_64.Tag = "";
            _Text1_64.Text = "HST Amount";
            _Text1_64.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_64.UnderlineColor = System.Drawing.Color.Red;
            _Text1_64.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_64.Enter += new System.EventHandler(Text1_Enter);
            _Text1_64.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_64.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_64.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_59
            // 
            _Text1_59.AcceptsReturn = true;
            _Text1_59.BackColor = System.Drawing.SystemColors.Window;
            _Text1_59.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_59.DataChanged = true;
            _Text1_59.DataField = "aiafrm.gstamt";
            _Text1_59.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_59.HasChangeHistory = false;
            _Text1_59.HasSecurity = false;
            _Text1_59.HideCaret = false;
            _Text1_59.IsGridTextBox = false;
            _Text1_59.KillF7Default = false;
            _Text1_59.Location = new System.Drawing.Point(342, 108);
            _Text1_59.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_59.MaxLength = 0;
            _Text1_59.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_59.Name = "_Text1_59";
            _Text1_59.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_59.SelectTextOnEnter = true;
            _Text1_59.Size = new System.Drawing.Size(100, 23);
            _Text1_59.SuppressMessages = false;
            _Text1_59.SuppressSelectOnFocus = false;
            _Text1_59.TabIndex = 88;
            _Text1_59.TabStop = false;
            _Text1_59.Tag = "";
            _Text1_59.Text = "GST Amount";
            _Text1_59.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_59.UnderlineColor = System.Drawing.Color.Red;
            _Text1_59.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_59.Enter += new System.EventHandler(Text1_Enter);
            _Text1_59.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_59.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_59.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_54
            // 
            _Text1_54.AcceptsReturn = true;
            _Text1_54.BackColor = System.Drawing.SystemColors.Window;
            _Text1_54.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_54.DataChanged = true;
            _Text1_54.DataField = "aiafrm.pstamt";
            _Text1_54.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_54.HasChangeHistory = false;
            _Text1_54.HasSecurity = false;
            _Text1_54.HideCaret = false;
            _Text1_54.IsGridTextBox = false;
            _Text1_54.KillF7Default = false;
            _Text1_54.Location = new System.Drawing.Point(558, 108);
            _Text1_54.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_54.MaxLength = 0;
            _Text1_54.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_54.Name = "_Text1_54";
            _Text1_54.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_54.SelectTextOnEnter = true;
            _Text1_54.Size = new System.Drawing.Size(100, 23);
            _Text1_54.SuppressMessages = false;
            _Text1_54.SuppressSelectOnFocus = false;
            _Text1_54.TabIndex = 87;
            _Text1_54.TabStop = false;
            _Text1_54.Tag = "";
            _Text1_54.Text = "PST Amount";
            _Text1_54.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_54.UnderlineColor = System.Drawing.Color.Red;
            _Text1_54.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_54.Enter += new System.EventHandler(Text1_Enter);
            _Text1_54.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_54.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_54.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_67
            // 
            _Text1_67.AcceptsReturn = true;
            _Text1_67.BackColor = System.Drawing.SystemColors.Window;
            _Text1_67.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_67.DataChanged = true;
            _Text1_67.DataField = "aiafrm.curhld";
            _Text1_67.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_67.HasChangeHistory = false;
            _Text1_67.HasSecurity = false;
            _Text1_67.HideCaret = false;
            _Text1_67.IsGridTextBox = false;
            _Text1_67.KillF7Default = false;
            _Text1_67.Location = new System.Drawing.Point(342, 135);
            _Text1_67.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_67.MaxLength = 0;
            _Text1_67.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_67.Name = "_Text1_67";
            _Text1_67.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_67.SelectTextOnEnter = true;
            _Text1_67.Size = new System.Drawing.Size(100, 23);
            _Text1_67.SuppressMessages = false;
            _Text1_67.SuppressSelectOnFocus = false;
            _Text1_67.TabIndex = 86;
            _Text1_67.TabStop = false;
            _Text1_67.Tag = " ";
            _Text1_67.Text = "Current Holdback";
            _Text1_67.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_67.UnderlineColor = System.Drawing.Color.Red;
            _Text1_67.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_67.Enter += new System.EventHandler(Text1_Enter);
            _Text1_67.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_67.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_67.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_53
            // 
            _Text1_53.AcceptsReturn = true;
            _Text1_53.BackColor = System.Drawing.SystemColors.Window;
            _Text1_53.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_53.DataChanged = true;
            _Text1_53.DataField = "aiafrm.pstsbj";
            _Text1_53.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_53.HasChangeHistory = false;
            _Text1_53.HasSecurity = false;
            _Text1_53.HideCaret = false;
            _Text1_53.IsGridTextBox = false;
            _Text1_53.KillF7Default = false;
            _Text1_53.Location = new System.Drawing.Point(558, 81);
            _Text1_53.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_53.MaxLength = 0;
            _Text1_53.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_53.Name = "_Text1_53";
            _Text1_53.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_53.SelectTextOnEnter = true;
            _Text1_53.Size = new System.Drawing.Size(100, 23);
            _Text1_53.SuppressMessages = false;
            _Text1_53.SuppressSelectOnFocus = false;
            _Text1_53.TabIndex = 71;
            _Text1_53.TabStop = false;
            _Text1_53.Tag = "";
            _Text1_53.Text = "PST Taxable";
            _Text1_53.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_53.UnderlineColor = System.Drawing.Color.Red;
            _Text1_53.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_53.Enter += new System.EventHandler(Text1_Enter);
            _Text1_53.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_53.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_53.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_52
            // 
            _Text1_52.AcceptsReturn = true;
            _Text1_52.BackColor = System.Drawing.SystemColors.Window;
            _Text1_52.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_52.DataChanged = true;
            _Text1_52.DataField = "aiafrm.pctcmp";
            _Text1_52.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_52.HasChangeHistory = false;
            _Text1_52.HasSecurity = false;
            _Text1_52.HideCaret = false;
            _Text1_52.IsGridTextBox = false;
            _Text1_52.KillF7Default = false;
            _Text1_52.Location = new System.Drawing.Point(342, 54);
            _Text1_52.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_52.MaxLength = 0;
            _Text1_52.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_52.Name = "_Text1_52";
            _Text1_52.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_52.SelectTextOnEnter = true;
            _Text1_52.Size = new System.Drawing.Size(100, 23);
            _Text1_52.SuppressMessages = false;
            _Text1_52.SuppressSelectOnFocus = false;
            _Text1_52.TabIndex = 64;
            _Text1_52.TabStop = false;
            _Text1_52.Tag = "";
            _Text1_52.Text = "% Complete";
            _Text1_52.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_52.UnderlineColor = System.Drawing.Color.Red;
            _Text1_52.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_52.Enter += new System.EventHandler(Text1_Enter);
            _Text1_52.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_52.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_52.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_51
            // 
            _Text1_51.AcceptsReturn = true;
            _Text1_51.BackColor = System.Drawing.SystemColors.Window;
            _Text1_51.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_51.DataChanged = true;
            _Text1_51.DataField = "aiafrm.prvttl";
            _Text1_51.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_51.HasChangeHistory = false;
            _Text1_51.HasSecurity = false;
            _Text1_51.HideCaret = false;
            _Text1_51.IsGridTextBox = false;
            _Text1_51.KillF7Default = false;
            _Text1_51.Location = new System.Drawing.Point(116, 27);
            _Text1_51.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_51.MaxLength = 0;
            _Text1_51.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_51.Name = "_Text1_51";
            _Text1_51.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_51.SelectTextOnEnter = true;
            _Text1_51.Size = new System.Drawing.Size(100, 23);
            _Text1_51.SuppressMessages = false;
            _Text1_51.SuppressSelectOnFocus = false;
            _Text1_51.TabIndex = 52;
            _Text1_51.TabStop = false;
            _Text1_51.Tag = " ";
            _Text1_51.Text = "Previous";
            _Text1_51.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_51.UnderlineColor = System.Drawing.Color.Red;
            _Text1_51.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_51.Enter += new System.EventHandler(Text1_Enter);
            _Text1_51.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_51.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_51.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_50
            // 
            _Text1_50.AcceptsReturn = true;
            _Text1_50.BackColor = System.Drawing.SystemColors.Window;
            _Text1_50.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_50.DataChanged = true;
            _Text1_50.DataField = "aiafrm.lgrrec";
            _Text1_50.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_50.HasChangeHistory = false;
            _Text1_50.HasSecurity = false;
            _Text1_50.HideCaret = false;
            _Text1_50.IsGridTextBox = false;
            _Text1_50.KillF7Default = false;
            _Text1_50.Location = new System.Drawing.Point(116, 0);
            _Text1_50.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_50.MaxLength = 0;
            _Text1_50.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_50.Name = "_Text1_50";
            _Text1_50.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_50.SelectTextOnEnter = true;
            _Text1_50.Size = new System.Drawing.Size(100, 23);
            _Text1_50.SuppressMessages = false;
            _Text1_50.SuppressSelectOnFocus = false;
            _Text1_50.TabIndex = 85;
            _Text1_50.TabStop = false;
            _Text1_50.Tag = " ";
            _Text1_50.Text = "Lgr Ref";
            _Text1_50.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_50.UnderlineColor = System.Drawing.Color.Red;
            _Text1_50.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_50.Enter += new System.EventHandler(Text1_Enter);
            _Text1_50.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_50.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_50.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_58
            // 
            _Text1_58.AcceptsReturn = true;
            _Text1_58.BackColor = System.Drawing.SystemColors.Window;
            _Text1_58.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_58.DataChanged = true;
            _Text1_58.DataField = "aiafrm.gstsbj";
            _Text1_58.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_58.HasChangeHistory = false;
            _Text1_58.HasSecurity = false;
            _Text1_58.HideCaret = false;
            _Text1_58.IsGridTextBox = false;
            _Text1_58.KillF7Default = false;
            _Text1_58.Location = new System.Drawing.Point(342, 81);
            _Text1_58.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_58.MaxLength = 0;
            _Text1_58.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_58.Name = "_Text1_58";
            _Text1_58.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_58.SelectTextOnEnter = true;
            _Text1_58.Size = new System.Drawing.Size(100, 23);
            _Text1_58.SuppressMessages = false;
            _Text1_58.SuppressSelectOnFocus = false;
            _Text1_58.TabIndex = 73;
            _Text1_58.TabStop = false;
            _Text1_58.Tag = "";
            _Text1_58.Text = "GST Taxable";
            _Text1_58.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_58.UnderlineColor = System.Drawing.Color.Red;
            _Text1_58.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_58.Enter += new System.EventHandler(Text1_Enter);
            _Text1_58.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_58.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_58.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_57
            // 
            _Text1_57.AcceptsReturn = true;
            _Text1_57.BackColor = System.Drawing.SystemColors.Window;
            _Text1_57.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_57.DataChanged = true;
            _Text1_57.DataField = "aiafrm.balttl";
            _Text1_57.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_57.HasChangeHistory = false;
            _Text1_57.HasSecurity = false;
            _Text1_57.HideCaret = false;
            _Text1_57.IsGridTextBox = false;
            _Text1_57.KillF7Default = false;
            _Text1_57.Location = new System.Drawing.Point(558, 54);
            _Text1_57.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_57.MaxLength = 0;
            _Text1_57.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_57.Name = "_Text1_57";
            _Text1_57.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_57.SelectTextOnEnter = true;
            _Text1_57.Size = new System.Drawing.Size(100, 23);
            _Text1_57.SuppressMessages = false;
            _Text1_57.SuppressSelectOnFocus = false;
            _Text1_57.TabIndex = 63;
            _Text1_57.TabStop = false;
            _Text1_57.Tag = "";
            _Text1_57.Text = "To Complete";
            _Text1_57.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_57.UnderlineColor = System.Drawing.Color.Red;
            _Text1_57.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_57.Enter += new System.EventHandler(Text1_Enter);
            _Text1_57.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_57.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_57.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_56
            // 
            _Text1_56.AcceptsReturn = true;
            _Text1_56.BackColor = System.Drawing.SystemColors.Window;
            _Text1_56.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_56.DataChanged = true;
            _Text1_56.DataField = "aiafrm.curttl";
            _Text1_56.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_56.HasChangeHistory = false;
            _Text1_56.HasSecurity = false;
            _Text1_56.HideCaret = false;
            _Text1_56.IsGridTextBox = false;
            _Text1_56.KillF7Default = false;
            _Text1_56.Location = new System.Drawing.Point(342, 27);
            _Text1_56.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_56.MaxLength = 0;
            _Text1_56.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_56.Name = "_Text1_56";
            _Text1_56.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_56.SelectTextOnEnter = true;
            _Text1_56.Size = new System.Drawing.Size(100, 23);
            _Text1_56.SuppressMessages = false;
            _Text1_56.SuppressSelectOnFocus = false;
            _Text1_56.TabIndex = 53;
            _Text1_56.TabStop = false;
            _Text1_56.Tag = " ";
            _Text1_56.Text = "Current";
            _Text1_56.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_56.UnderlineColor = System.Drawing.Color.Red;
            _Text1_56.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_56.Enter += new System.EventHandler(Text1_Enter);
            _Text1_56.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_56.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_56.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_55
            // 
            _Text1_55.AcceptsReturn = true;
            _Text1_55.BackColor = System.Drawing.SystemColors.Window;
            _Text1_55.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_55.DataChanged = true;
            _Text1_55.DataField = "aiafrm.schttl";
            _Text1_55.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_55.HasChangeHistory = false;
            _Text1_55.HasSecurity = false;
            _Text1_55.HideCaret = false;
            _Text1_55.IsGridTextBox = false;
            _Text1_55.KillF7Default = false;
            _Text1_55.Location = new System.Drawing.Point(342, 0);
            _Text1_55.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_55.MaxLength = 0;
            _Text1_55.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_55.Name = "_Text1_55";
            _Text1_55.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_55.SelectTextOnEnter = true;
            _Text1_55.Size = new System.Drawing.Size(100, 23);
            _Text1_55.SuppressMessages = false;
            _Text1_55.SuppressSelectOnFocus = false;
            _Text1_55.TabIndex = 49;
            _Text1_55.TabStop = false;
            _Text1_55.Tag = " ";
            _Text1_55.Text = "Scheduled";
            _Text1_55.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_55.UnderlineColor = System.Drawing.Color.Red;
            _Text1_55.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_55.Enter += new System.EventHandler(Text1_Enter);
            _Text1_55.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_55.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_55.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_63
            // 
            _Text1_63.AcceptsReturn = true;
            _Text1_63.BackColor = System.Drawing.SystemColors.Window;
            _Text1_63.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_63.DataChanged = true;
            _Text1_63.DataField = "aiafrm.hstsbj";
            _Text1_63.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_63.HasChangeHistory = false;
            _Text1_63.HasSecurity = false;
            _Text1_63.HideCaret = false;
            _Text1_63.IsGridTextBox = false;
            _Text1_63.KillF7Default = false;
            _Text1_63.Location = new System.Drawing.Point(774, 81);
            _Text1_63.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_63.MaxLength = 0;
            _Text1_63.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_63.Name = "_Text1_63";
            _Text1_63.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_63.SelectTextOnEnter = true;
            _Text1_63.Size = new System.Drawing.Size(100, 23);
            _Text1_63.SuppressMessages = false;
            _Text1_63.SuppressSelectOnFocus = false;
            _Text1_63.TabIndex = 74;
            _Text1_63.TabStop = false;
            _Text1_63.Tag = "";
            _Text1_63.Text = "HST Taxable";
            _Text1_63.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_63.UnderlineColor = System.Drawing.Color.Red;
            _Text1_63.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_63.Enter += new System.EventHandler(Text1_Enter);
            _Text1_63.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_63.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_63.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_62
            // 
            _Text1_62.AcceptsReturn = true;
            _Text1_62.BackColor = System.Drawing.SystemColors.Window;
            _Text1_62.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_62.DataChanged = true;
            _Text1_62.DataField = "aiafrm.retttl";
            _Text1_62.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_62.HasChangeHistory = false;
            _Text1_62.HasSecurity = false;
            _Text1_62.HideCaret = false;
            _Text1_62.IsGridTextBox = false;
            _Text1_62.KillF7Default = false;
            _Text1_62.Location = new System.Drawing.Point(774, 54);
            _Text1_62.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_62.MaxLength = 0;
            _Text1_62.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_62.Name = "_Text1_62";
            _Text1_62.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_62.SelectTextOnEnter = true;
            _Text1_62.Size = new System.Drawing.Size(100, 23);
            _Text1_62.SuppressMessages = false;
            _Text1_62.SuppressSelectOnFocus = false;
            _Text1_62.TabIndex = 67;
            _Text1_62.TabStop = false;
            _Text1_62.Tag = " ";
            _Text1_62.Text = "Total Holdback";
            _Text1_62.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_62.UnderlineColor = System.Drawing.Color.Red;
            _Text1_62.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_62.Enter += new System.EventHandler(Text1_Enter);
            _Text1_62.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_62.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_62.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_61
            // 
            _Text1_61.AcceptsReturn = true;
            _Text1_61.BackColor = System.Drawing.SystemColors.Window;
            _Text1_61.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_61.DataChanged = true;
            _Text1_61.DataField = "aiafrm.strttl";
            _Text1_61.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_61.HasChangeHistory = false;
            _Text1_61.HasSecurity = false;
            _Text1_61.HideCaret = false;
            _Text1_61.IsGridTextBox = false;
            _Text1_61.KillF7Default = false;
            _Text1_61.Location = new System.Drawing.Point(558, 27);
            _Text1_61.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_61.MaxLength = 0;
            _Text1_61.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_61.Name = "_Text1_61";
            _Text1_61.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_61.SelectTextOnEnter = true;
            _Text1_61.Size = new System.Drawing.Size(100, 23);
            _Text1_61.SuppressMessages = false;
            _Text1_61.SuppressSelectOnFocus = false;
            _Text1_61.TabIndex = 54;
            _Text1_61.TabStop = false;
            _Text1_61.Tag = "";
            _Text1_61.Text = "Stored";
            _Text1_61.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_61.UnderlineColor = System.Drawing.Color.Red;
            _Text1_61.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_61.Enter += new System.EventHandler(Text1_Enter);
            _Text1_61.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_61.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_61.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_60
            // 
            _Text1_60.AcceptsReturn = true;
            _Text1_60.BackColor = System.Drawing.SystemColors.Window;
            _Text1_60.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_60.DataChanged = true;
            _Text1_60.DataField = "aiafrm.chgttl";
            _Text1_60.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_60.HasChangeHistory = false;
            _Text1_60.HasSecurity = false;
            _Text1_60.HideCaret = false;
            _Text1_60.IsGridTextBox = false;
            _Text1_60.KillF7Default = false;
            _Text1_60.Location = new System.Drawing.Point(558, 0);
            _Text1_60.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_60.MaxLength = 0;
            _Text1_60.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_60.Name = "_Text1_60";
            _Text1_60.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_60.SelectTextOnEnter = true;
            _Text1_60.Size = new System.Drawing.Size(100, 23);
            _Text1_60.SuppressMessages = false;
            _Text1_60.SuppressSelectOnFocus = false;
            _Text1_60.TabIndex = 50;
            _Text1_60.TabStop = false;
            _Text1_60.Tag = "";
            _Text1_60.Text = "Changes";
            _Text1_60.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_60.UnderlineColor = System.Drawing.Color.Red;
            _Text1_60.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_60.Enter += new System.EventHandler(Text1_Enter);
            _Text1_60.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_60.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_60.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_70
            // 
            _Text1_70.AcceptsReturn = true;
            _Text1_70.BackColor = System.Drawing.SystemColors.Window;
            _Text1_70.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_70.DataChanged = true;
            _Text1_70.DataField = "aiafrm.invttl";
            _Text1_70.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_70.HasChangeHistory = false;
            _Text1_70.HasSecurity = false;
            _Text1_70.HideCaret = false;
            _Text1_70.IsGridTextBox = false;
            _Text1_70.KillF7Default = false;
            _Text1_70.Location = new System.Drawing.Point(774, 135);
            _Text1_70.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_70.MaxLength = 0;
            _Text1_70.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_70.Name = "_Text1_70";
            _Text1_70.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_70.SelectTextOnEnter = true;
            _Text1_70.Size = new System.Drawing.Size(100, 23);
            _Text1_70.SuppressMessages = false;
            _Text1_70.SuppressSelectOnFocus = false;
            _Text1_70.TabIndex = 75;
            _Text1_70.TabStop = false;
            _Text1_70.Tag = "";
            _Text1_70.Text = "Inv Total";
            _Text1_70.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_70.UnderlineColor = System.Drawing.Color.Red;
            _Text1_70.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_70.Enter += new System.EventHandler(Text1_Enter);
            _Text1_70.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_70.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_70.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_68
            // 
            _Text1_68.AcceptsReturn = true;
            _Text1_68.BackColor = System.Drawing.SystemColors.Window;
            _Text1_68.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_68.DataChanged = true;
            _Text1_68.DataField = "aiafrm.crtdue";
            _Text1_68.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_68.HasChangeHistory = false;
            _Text1_68.HasSecurity = false;
            _Text1_68.HideCaret = false;
            _Text1_68.IsGridTextBox = false;
            _Text1_68.KillF7Default = false;
            _Text1_68.Location = new System.Drawing.Point(116, 135);
            _Text1_68.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_68.MaxLength = 0;
            _Text1_68.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_68.Name = "_Text1_68";
            _Text1_68.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_68.SelectTextOnEnter = true;
            _Text1_68.Size = new System.Drawing.Size(100, 23);
            _Text1_68.SuppressMessages = false;
            _Text1_68.SuppressSelectOnFocus = false;
            _Text1_68.TabIndex = 70;
            _Text1_68.TabStop = false;
            _Text1_68.Tag = " ";
            _Text1_68.Text = "Current Due";
            _Text1_68.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_68.UnderlineColor = System.Drawing.Color.Red;
            _Text1_68.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_68.Enter += new System.EventHandler(Text1_Enter);
            _Text1_68.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_68.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_68.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_66
            // 
            _Text1_66.AcceptsReturn = true;
            _Text1_66.BackColor = System.Drawing.SystemColors.Window;
            _Text1_66.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_66.DataChanged = true;
            _Text1_66.DataField = "aiafrm.cmpttl";
            _Text1_66.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_66.HasChangeHistory = false;
            _Text1_66.HasSecurity = false;
            _Text1_66.HideCaret = false;
            _Text1_66.IsGridTextBox = false;
            _Text1_66.KillF7Default = false;
            _Text1_66.Location = new System.Drawing.Point(774, 27);
            _Text1_66.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_66.MaxLength = 0;
            _Text1_66.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_66.Name = "_Text1_66";
            _Text1_66.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_66.SelectTextOnEnter = true;
            _Text1_66.Size = new System.Drawing.Size(100, 23);
            _Text1_66.SuppressMessages = false;
            _Text1_66.SuppressSelectOnFocus = false;
            _Text1_66.TabIndex = 55;
            _Text1_66.TabStop = false;
            _Text1_66.Tag = "";
            _Text1_66.Text = "Total";
            _Text1_66.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_66.UnderlineColor = System.Drawing.Color.Red;
            _Text1_66.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_66.Enter += new System.EventHandler(Text1_Enter);
            _Text1_66.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_66.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_66.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_65
            // 
            _Text1_65.AcceptsReturn = true;
            _Text1_65.BackColor = System.Drawing.SystemColors.Window;
            _Text1_65.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_65.DataChanged = true;
            _Text1_65.DataField = "aiafrm.conttl";
            _Text1_65.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_65.HasChangeHistory = false;
            _Text1_65.HasSecurity = false;
            _Text1_65.HideCaret = false;
            _Text1_65.IsGridTextBox = false;
            _Text1_65.KillF7Default = false;
            _Text1_65.Location = new System.Drawing.Point(774, 0);
            _Text1_65.MaximumSize = new System.Drawing.Size(125, 23);
            _Text1_65.MaxLength = 0;
            _Text1_65.MinimumSize = new System.Drawing.Size(75, 23);
            _Text1_65.Name = "_Text1_65";
            _Text1_65.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_65.SelectTextOnEnter = true;
            _Text1_65.Size = new System.Drawing.Size(100, 23);
            _Text1_65.SuppressMessages = false;
            _Text1_65.SuppressSelectOnFocus = false;
            _Text1_65.TabIndex = 51;
            _Text1_65.TabStop = false;
            _Text1_65.Tag = "";
            _Text1_65.Text = "Contract";
            _Text1_65.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_65.UnderlineColor = System.Drawing.Color.Red;
            _Text1_65.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_65.Enter += new System.EventHandler(Text1_Enter);
            _Text1_65.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_65.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_65.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_71
            // 
            _Text1_71.AcceptsReturn = true;
            _Text1_71.BackColor = System.Drawing.SystemColors.Window;
            _Text1_71.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_71.DataChanged = true;
            _Text1_71.DataField = "aiafrm.pstrte";
            _Text1_71.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_71.HasChangeHistory = false;
            _Text1_71.HasSecurity = false;
            _Text1_71.HideCaret = false;
            _Text1_71.IsGridTextBox = false;
            _Text1_71.KillF7Default = false;
            _Text1_71.Location = new System.Drawing.Point(712, 236);
            _Text1_71.MaxLength = 0;
            _Text1_71.Name = "_Text1_71";
            _Text1_71.ReadOnly = true;
            _Text1_71.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_71.SelectTextOnEnter = true;
            _Text1_71.Size = new System.Drawing.Size(94, 23);
            _Text1_71.SuppressMessages = false;
            _Text1_71.SuppressSelectOnFocus = false;
            _Text1_71.TabIndex = 100;
            _Text1_71.TabStop = false;
            _Text1_71.Tag = " ND";
            _Text1_71.Text = "Submitted PST Rate";
            _Text1_71.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_71.UnderlineColor = System.Drawing.Color.Red;
            _Text1_71.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_71.Enter += new System.EventHandler(Text1_Enter);
            _Text1_71.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_71.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_71.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_72
            // 
            _Text1_72.AcceptsReturn = true;
            _Text1_72.BackColor = System.Drawing.SystemColors.Window;
            _Text1_72.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_72.DataChanged = true;
            _Text1_72.DataField = "aiafrm.gstrte";
            _Text1_72.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_72.HasChangeHistory = false;
            _Text1_72.HasSecurity = false;
            _Text1_72.HideCaret = false;
            _Text1_72.IsGridTextBox = false;
            _Text1_72.KillF7Default = false;
            _Text1_72.Location = new System.Drawing.Point(706, 236);
            _Text1_72.MaxLength = 0;
            _Text1_72.Name = "_Text1_72";
            _Text1_72.ReadOnly = true;
            _Text1_72.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_72.SelectTextOnEnter = true;
            _Text1_72.Size = new System.Drawing.Size(94, 23);
            _Text1_72.SuppressMessages = false;
            _Text1_72.SuppressSelectOnFocus = false;
            _Text1_72.TabIndex = 101;
            _Text1_72.TabStop = false;
            _Text1_72.Tag = " ND";
            _Text1_72.Text = "Submitted GST Rate";
            _Text1_72.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_72.UnderlineColor = System.Drawing.Color.Red;
            _Text1_72.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_72.Enter += new System.EventHandler(Text1_Enter);
            _Text1_72.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_72.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_72.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_73
            // 
            _Text1_73.AcceptsReturn = true;
            _Text1_73.BackColor = System.Drawing.SystemColors.Window;
            _Text1_73.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_73.DataChanged = true;
            _Text1_73.DataField = "aiafrm.hstrte";
            _Text1_73.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_73.HasChangeHistory = false;
            _Text1_73.HasSecurity = false;
            _Text1_73.HideCaret = false;
            _Text1_73.IsGridTextBox = false;
            _Text1_73.KillF7Default = false;
            _Text1_73.Location = new System.Drawing.Point(647, 242);
            _Text1_73.MaxLength = 0;
            _Text1_73.Name = "_Text1_73";
            _Text1_73.ReadOnly = true;
            _Text1_73.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_73.SelectTextOnEnter = true;
            _Text1_73.Size = new System.Drawing.Size(94, 23);
            _Text1_73.SuppressMessages = false;
            _Text1_73.SuppressSelectOnFocus = false;
            _Text1_73.TabIndex = 102;
            _Text1_73.TabStop = false;
            _Text1_73.Tag = " ND";
            _Text1_73.Text = "Submitted HST Rate";
            _Text1_73.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            _Text1_73.UnderlineColor = System.Drawing.Color.Red;
            _Text1_73.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_73.Enter += new System.EventHandler(Text1_Enter);
            _Text1_73.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_73.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_73.Leave += new System.EventHandler(Text1_Leave);
            // 
            // _Text1_74
            // 
            _Text1_74.AcceptsReturn = true;
            _Text1_74.BackColor = System.Drawing.SystemColors.Window;
            _Text1_74.Cursor = System.Windows.Forms.Cursors.IBeam;
            _Text1_74.DataChanged = true;
            _Text1_74.DataField = "aiafrm.pstcmp";
            _Text1_74.Enabled = false;
            _Text1_74.ForeColor = System.Drawing.SystemColors.WindowText;
            _Text1_74.HasChangeHistory = false;
            _Text1_74.HasSecurity = false;
            _Text1_74.HideCaret = false;
            _Text1_74.IsGridTextBox = false;
            _Text1_74.KillF7Default = false;
            _Text1_74.Location = new System.Drawing.Point(766, 236);
            _Text1_74.MaxLength = 0;
            _Text1_74.Name = "_Text1_74";
            _Text1_74.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _Text1_74.SelectTextOnEnter = true;
            _Text1_74.Size = new System.Drawing.Size(47, 23);
            _Text1_74.SuppressMessages = false;
            _Text1_74.SuppressSelectOnFocus = false;
            _Text1_74.TabIndex = 103;
            _Text1_74.TabStop = false;
            _Text1_74.Tag = "ND";
            _Text1_74.Text = "PST Compounded";
            _Text1_74.UnderlineColor = System.Drawing.Color.Red;
            _Text1_74.Visible = false;
            _Text1_74.TextChanged += new System.EventHandler(Text1_TextChanged);
            _Text1_74.Enter += new System.EventHandler(Text1_Enter);
            _Text1_74.KeyDown += new System.Windows.Forms.KeyEventHandler(Text1_KeyDown);
            _Text1_74.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Text1_KeyPress);
            _Text1_74.Leave += new System.EventHandler(Text1_Leave);
            // 
            // ImportantNotes
            // 
            ImportantNotes.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            ImportantNotes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            ImportantNotes.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            ImportantNotes.IsImportantNote = true;
            ImportantNotes.Location = new System.Drawing.Point(625, 60);
            ImportantNotes.Name = "ImportantNotes";
            ImportantNotes.Size = new System.Drawing.Size(244, 120);
            ImportantNotes.TabIndex = 190;
            ImportantNotes.TabStop = false;
            ImportantNotes.Visible = false;
            ImportantNotes.VisibleChanged += new System.EventHandler(ImportantNotes_VisibleChanged);
            // 
            // chkRetentionTotalOverridden
            // 
            chkRetentionTotalOverridden.AutoSize = true;
            chkRetentionTotalOverridden.DataChanged = false;
            chkRetentionTotalOverridden.DataField = "aiafrm.retovr";
            chkRetentionTotalOverridden.HasChangeHistory = false;
            chkRetentionTotalOverridden.HasSecurity = false;
            chkRetentionTotalOverridden.Location = new System.Drawing.Point(11, 161);
            chkRetentionTotalOverridden.Name = "chkRetentionTotalOverridden";
            chkRetentionTotalOverridden.Size = new System.Drawing.Size(153, 19);
            chkRetentionTotalOverridden.TabIndex = 191;
            chkRetentionTotalOverridden.TabStop = false;
            chkRetentionTotalOverridden.Tag = "";
            chkRetentionTotalOverridden.Text = "Retention Total Override";
            chkRetentionTotalOverridden.UseVisualStyleBackColor = true;
            chkRetentionTotalOverridden.Visible = false;
            // 
            // Frm3_7
            // 
            this.AllowDrop = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            ClientSize = new System.Drawing.Size(884, 562);
            this.Controls.Add(ImportantNotes);
            this.Controls.Add(Frame3);
            this.Controls.Add(mbToolBar1);
            this.Controls.Add(_Btn_Gtx_1);
            this.Controls.Add(Text2);
            this.Controls.Add(Grid1);
            this.Controls.Add(Frame_Total);
            this.Controls.Add(pnlOptionButtons);
            this.Controls.Add(StatusBar1);
            this.Controls.Add(_Text1_0);
            this.Controls.Add(_Check1_1);
            this.Controls.Add(_Check1_3);
            this.Controls.Add(_Btn_Find_0);
            this.Controls.Add(_Text1_43);
            this.Controls.Add(_Text1_42);
            this.Controls.Add(_Text1_41);
            this.Controls.Add(_Text1_40);
            this.Controls.Add(_Text1_37);
            this.Controls.Add(_Text1_36);
            this.Controls.Add(_Text1_8);
            this.Controls.Add(_Text1_33);
            this.Controls.Add(_Text1_14);
            this.Controls.Add(_Text1_5);
            this.Controls.Add(_Text1_18);
            this.Controls.Add(_Text1_17);
            this.Controls.Add(_Text1_16);
            this.Controls.Add(_Btn_Sht_0);
            this.Controls.Add(_Btn_Wnd_0);
            this.Controls.Add(_Text1_3);
            this.Controls.Add(_Text1_9);
            this.Controls.Add(_Text1_15);
            this.Controls.Add(_Text1_2);
            this.Controls.Add(_Text1_39);
            this.Controls.Add(MainMenu1);
            this.Controls.Add(_Text1_4);
            this.Controls.Add(_Text1_1);
            this.Controls.Add(_Text1_30);
            this.Controls.Add(_Text1_7);
            this.Controls.Add(_Text1_10);
            this.Controls.Add(_Text1_11);
            this.Controls.Add(_Text1_13);
            this.Controls.Add(_Text1_12);
            this.Controls.Add(_Text1_35);
            this.Controls.Add(_Text1_73);
            this.Controls.Add(_Text1_72);
            this.Controls.Add(_Text1_71);
            this.Controls.Add(_Text1_74);
            this.Controls.Add(Frame_Total_Canada);
            this.Controls.Add(chkRetentionTotalOverridden);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Font = new System.Drawing.Font("Segoe UI", 9f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            HelpContextID = 568;
            Icon = ZalriRix.MasterBuilder.Properties.Resources.ProductIcon;
            Location = new System.Drawing.Point(8, 55);
            this.MinimumSize = new System.Drawing.Size(800, 538);
            this.Name = "Frm3_7";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Tag = "Frm3_7";
            this.Text = "3-7 Progress Billing";
            Activated += new System.EventHandler(Frm3_7_Activated);
            Closed += new System.EventHandler(Frm3_7_Closed);
            FormClosing += new System.Windows.Forms.FormClosingEventHandler(Frm3_7_FormClosing);
            Load += new System.EventHandler(Frm3_7_Load);
            Shown += new System.EventHandler(Frm3_7_Shown);
            this.LocationChanged += new System.EventHandler(Frm3_7_LocationChanged);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(Frm3_7_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(Frm3_7_DragEnter);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(Frm3_7_KeyDown);
            this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Frm3_7_KeyPress);
            this.Resize += new System.EventHandler(Frm3_7_Resize);
            ((System.ComponentModel.ISupportInitialize)_Btn_Find_0).EndInit();
            MainMenu1.ResumeLayout(false);
            MainMenu1.PerformLayout();
            Frame3.ResumeLayout(false);
            Frame3.PerformLayout();
            Frame_Total.ResumeLayout(false);
            Frame_Total.PerformLayout();
            StatusBar1.ResumeLayout(false);
            StatusBar1.PerformLayout();
            pnlOptionButtons.ResumeLayout(false);
            Frame_Total_Canada.ResumeLayout(false);
            Frame_Total_Canada.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
